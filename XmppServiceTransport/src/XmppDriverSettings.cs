using System;
using System.Custom.Window;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CoreTypes;
using CydeRix;
using XmppServiceTransport.Properties;

namespace XmppServiceTransport
{
  /// <summary>
  /// A <see cref="Window"/> implementation used to configure the XMPP protocol.
  /// </summary>
  public partial class XmppDriverSettings : Window
  {
    CoreTypes.Account FAccount;
    bool FAssigningConfig;
    XmppServiceConfig FSelectedConfig;
    CommunicationServiceObject FServiceDriver;

    /// <summary>
    /// Creates this form to configure the protocol of the specified driver.
    /// </summary>
    public XmppDriverSettings(CommunicationServiceObject driver)
    {
      InitializeComponent();

      FServiceDriver= driver;
      comboBoxSecurity.Items.AddRange(Enum.GetValues(typeof(SecurityEnum)).Cast<Object>().ToArray());
      comboBoxAuth.Items.AddRange(Enum.GetValues(typeof(AuthenticationsEnum)).Cast<Object>().ToArray());
      comboBoxService.Items.Clear();
      comboBoxService.Items.AddRange(FServiceDriver.Services);

      Icon= (Icon)ResourceWrapper.GetObject("Gear");
    }

    /// <summary>
    /// Shows the form to edit the configuration for the specified account.
    /// </summary>
    internal void Show(Account account, String configName)
    {
      FAccount= account;

      // list all the existing configurations.
      comboBoxConfig.Items.Clear();
      var config = FServiceDriver.Configurations;
      if( config.Count() > 0 )
        comboBoxConfig.Items.AddRange(config.ToArray());
      // Without an account, the profile is looked up by name. With an account, the account's
      // current profile is shown.
      SelectedConfig= (account == null)? (XmppServiceConfig)FServiceDriver.GetConfig(configName) : (XmppServiceConfig)account.ServiceConfig;

      Show();
    }

    internal XmppServiceConfig SelectedConfig
    {
      get
      {
        return FSelectedConfig;
      }
      set
      {
        // The flag stays set while the controls are filled, so the SelectedIndexChanged handlers
        // below ignore the events these assignments raise. Without it, setting the profile combo's
        // text would reload a profile mid-update, and setting the service would overwrite the
        // gateway box.
        FAssigningConfig= true;
        try
        {
          if( value == null || value == FServiceDriver.DefaultConfig )
          {
            // The shared default profile is never edited in place. A null or default value becomes
            // a fresh copy named New_Configuration, and that copy passes back through this setter.
            this.buttonCreate_Click(this, null);
          }
          else
          {
            FSelectedConfig= value;
            comboBoxConfig.Text= FSelectedConfig.ToString();
            textBoxHost.Text= FSelectedConfig.Host;
            textBoxPort.Text= FSelectedConfig.Port.ToString();
            checkBoxGateway.Checked= FSelectedConfig.ViaGateway;
            comboBoxService.SelectedItem= FSelectedConfig.Service;
            textBoxResource.Text= FSelectedConfig.Resource;
            numericPriority.Value= FSelectedConfig.Priority;
            // Checking the box raises CheckedChanged, which replaces the resource text set above
            // with the default resource name and locks the field.
            checkBoxResource.Checked= (FSelectedConfig.Resource == XmppServiceConfig.DefaultResourceName);
            comboBoxSecurity.SelectedItem= FSelectedConfig.Security;
            comboBoxAuth.SelectedItem= FSelectedConfig.Authentication;
            textBoxHost.ReadOnly= FSelectedConfig.ReadOnly;
            textBoxPort.ReadOnly= FSelectedConfig.ReadOnly;
            buttonDelete.Enabled= !FSelectedConfig.ReadOnly;
            checkBoxGateway.Enabled= !FSelectedConfig.ReadOnly;
            comboBoxService.Enabled=!FSelectedConfig.ReadOnly;
          }
        }
        finally
        {
          FAssigningConfig= false;
        }
      }
    } // SelectedConfig

    private void buttonCopy_Click(object sender, EventArgs e)
    {
      // The copy starts from the profile currently shown and is not saved until Save is pressed.
      SelectedConfig= new XmppServiceConfig(SelectedConfig, true);
    }

    /// <summary>
    /// Saves and applies the configuration, then closes this dialog.
    /// </summary>
    private void buttonSave_Click(object sender, EventArgs e)
    {
      // Read-only profiles keep their name, host, port, gateway and service. Only the client
      // fields below are written back to them.
      if ( !FSelectedConfig.ReadOnly )
      {
        // UInt16.Parse throws on empty or non-numeric text and on values above 65535, so the port
        // is read before the profile is touched: a refused Save changes nothing.
        var port= UInt16.Parse(textBoxPort.Text);
        FSelectedConfig.Host= textBoxHost.Text;
        FSelectedConfig.Name= comboBoxConfig.Text;
        FSelectedConfig.Port= port;
        FSelectedConfig.ViaGateway= checkBoxGateway.Checked;
        if( comboBoxService.SelectedIndex >= 0 )
          FSelectedConfig.Service= comboBoxService.SelectedItem as ServiceInfo;
      }
      FSelectedConfig.Resource= textBoxResource.Text;
      FSelectedConfig.Priority= (Int16)numericPriority.Value;
      FSelectedConfig.Security= (SecurityEnum)comboBoxSecurity.SelectedItem;
      FSelectedConfig.Authentication= (AuthenticationsEnum) comboBoxAuth.SelectedItem;

      // update all service settings.
      var configs = FServiceDriver.Configurations;
      // A new or copied profile is registered and listed first. The pruning loop below would
      // otherwise treat it as unlinked and remove it.
      if( !configs.Contains(FSelectedConfig) )
      {
        FServiceDriver.AddConfig(FSelectedConfig);
        comboBoxConfig.Items.Insert(0, FSelectedConfig);
      }
      // remove the unlinked configurations.
      foreach( var config in configs )
      {
        // Any driver profile no longer in the list was deleted in this dialog, so it is removed
        // here.
        if( !comboBoxConfig.Items.Contains(config) )
          FServiceDriver.RemoveConfig(config);
      }
      // asign the selected configuration to the account.
      if ( FAccount != null )
        FAccount.ServiceConfig= FSelectedConfig;
      // Listeners are notified only after profiles are added, removed and assigned, so they see
      // the final state.
      FServiceDriver.FireSettingsChanged();
      Close();
    } // buttonSave_Click

    private void buttonProxy_Click(object sender, EventArgs e)
    {
      FServiceDriver.Communicator.ShowSettings("Network");
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    // Deletes the current configuration.
    private void buttonDelete_Click(object sender, EventArgs e)
    {
      if( !FSelectedConfig.ReadOnly )
      {
        if( MessageBox.Show(Resources.S_Delete_config.Replace("<config>", FSelectedConfig.Name), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
        {
          // Deleting only removes the entry from the list. The driver drops the profile when Save
          // finds it missing from the list.
          comboBoxConfig.Items.Remove(SelectedConfig);
          // try to select the first configuration.
          if( comboBoxConfig.Items.Count > 0 )
            comboBoxConfig.SelectedIndex= 0;
          else
            SelectedConfig= null;
        }
      }
    }

    private void buttonCreate_Click(object sender, EventArgs e)
    {
      var config= new XmppServiceConfig(FServiceDriver.DefaultConfig as XmppServiceConfig, true);
      config.Name= "New_Configuration";
      SelectedConfig= config;
    }

    private void checkBoxResource_CheckedChanged(object sender, EventArgs e)
    {
      if( checkBoxResource.Checked )
      {
        textBoxResource.Enabled= false;
        textBoxResource.Text= XmppServiceConfig.DefaultResourceName;
      }
      else
      {
        textBoxResource.Enabled= true;
      }
    }

    private void comboBoxConfig_SelectedIndexChanged(object sender, EventArgs e)
    {
      if( !FAssigningConfig )
        SelectedConfig= comboBoxConfig.SelectedItem as XmppServiceConfig;
    }

    private void comboBoxService_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The gateway is set automatically only when the user picks a service, not while a profile
      // is loaded.
      if( !FAssigningConfig && comboBoxService.SelectedItem is ServiceInfo )
        // a service using another protocol than XMPP goes via a gateway.
        checkBoxGateway.Checked= (comboBoxService.SelectedItem as ServiceInfo).ProtocolName != "XMPP";
    }
  } // XmppDriverSettings
} // XmppServiceTransport
