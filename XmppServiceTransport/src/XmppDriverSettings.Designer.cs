namespace XmppServiceTransport
{
  partial class XmppDriverSettings
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmppDriverSettings));
      this.textBoxHost = new System.Windows.Forms.TextBox();
      this.textBoxPort = new System.Windows.Forms.TextBox();
      this.buttonSave = new System.Windows.Forms.Button();
      this.buttonClose = new System.Windows.Forms.Button();
      this.labelHost = new System.Windows.Forms.Label();
      this.labelPort = new System.Windows.Forms.Label();
      this.buttonProxy = new System.Windows.Forms.Button();
      this.comboBoxConfig = new System.Windows.Forms.ComboBox();
      this.labelConfig = new System.Windows.Forms.Label();
      this.buttonCreate = new System.Windows.Forms.Button();
      this.buttonDelete = new System.Windows.Forms.Button();
      this.groupBoxServer = new System.Windows.Forms.GroupBox();
      this.checkBoxGateway = new System.Windows.Forms.CheckBox();
      this.buttonDiscover = new System.Windows.Forms.Button();
      this.labelTargetService = new System.Windows.Forms.Label();
      this.comboBoxService = new System.Windows.Forms.ComboBox();
      this.groupBoxClient = new System.Windows.Forms.GroupBox();
      this.numericPriority = new System.Windows.Forms.NumericUpDown();
      this.checkBoxResource = new System.Windows.Forms.CheckBox();
      this.labelAuth = new System.Windows.Forms.Label();
      this.labelSecurity = new System.Windows.Forms.Label();
      this.textBoxResource = new System.Windows.Forms.TextBox();
      this.comboBoxAuth = new System.Windows.Forms.ComboBox();
      this.comboBoxSecurity = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.labelResource = new System.Windows.Forms.Label();
      this.buttonCopy = new System.Windows.Forms.Button();
      this.groupBoxServer.SuspendLayout();
      this.groupBoxClient.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericPriority)).BeginInit();
      this.SuspendLayout();
      // 
      // textBoxHost
      // 
      resources.ApplyResources(this.textBoxHost, "textBoxHost");
      this.textBoxHost.BackColor = System.Drawing.Color.White;
      this.textBoxHost.ForeColor = System.Drawing.SystemColors.ControlText;
      this.textBoxHost.Name = "textBoxHost";
      // 
      // textBoxPort
      // 
      resources.ApplyResources(this.textBoxPort, "textBoxPort");
      this.textBoxPort.BackColor = System.Drawing.Color.White;
      this.textBoxPort.ForeColor = System.Drawing.SystemColors.ControlText;
      this.textBoxPort.Name = "textBoxPort";
      // 
      // buttonSave
      // 
      resources.ApplyResources(this.buttonSave, "buttonSave");
      this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.UseVisualStyleBackColor = true;
      this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // buttonClose
      // 
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // labelHost
      // 
      resources.ApplyResources(this.labelHost, "labelHost");
      this.labelHost.ForeColor = System.Drawing.SystemColors.ControlText;
      this.labelHost.Name = "labelHost";
      // 
      // labelPort
      // 
      resources.ApplyResources(this.labelPort, "labelPort");
      this.labelPort.ForeColor = System.Drawing.SystemColors.ControlText;
      this.labelPort.Name = "labelPort";
      // 
      // buttonProxy
      // 
      resources.ApplyResources(this.buttonProxy, "buttonProxy");
      this.buttonProxy.Name = "buttonProxy";
      this.buttonProxy.UseVisualStyleBackColor = true;
      this.buttonProxy.Click += new System.EventHandler(this.buttonProxy_Click);
      // 
      // comboBoxConfig
      // 
      resources.ApplyResources(this.comboBoxConfig, "comboBoxConfig");
      this.comboBoxConfig.FormattingEnabled = true;
      this.comboBoxConfig.Name = "comboBoxConfig";
      this.comboBoxConfig.SelectedIndexChanged += new System.EventHandler(this.comboBoxConfig_SelectedIndexChanged);
      // 
      // labelConfig
      // 
      resources.ApplyResources(this.labelConfig, "labelConfig");
      this.labelConfig.BackColor = System.Drawing.Color.Transparent;
      this.labelConfig.Name = "labelConfig";
      // 
      // buttonCreate
      // 
      resources.ApplyResources(this.buttonCreate, "buttonCreate");
      this.buttonCreate.Name = "buttonCreate";
      this.buttonCreate.UseVisualStyleBackColor = true;
      this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
      // 
      // buttonDelete
      // 
      resources.ApplyResources(this.buttonDelete, "buttonDelete");
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.UseVisualStyleBackColor = true;
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      // 
      // groupBoxServer
      // 
      resources.ApplyResources(this.groupBoxServer, "groupBoxServer");
      this.groupBoxServer.Controls.Add(this.textBoxHost);
      this.groupBoxServer.Controls.Add(this.checkBoxGateway);
      this.groupBoxServer.Controls.Add(this.textBoxPort);
      this.groupBoxServer.Controls.Add(this.labelHost);
      this.groupBoxServer.Controls.Add(this.labelPort);
      this.groupBoxServer.Controls.Add(this.buttonDiscover);
      this.groupBoxServer.Name = "groupBoxServer";
      this.groupBoxServer.TabStop = false;
      // 
      // checkBoxGateway
      // 
      resources.ApplyResources(this.checkBoxGateway, "checkBoxGateway");
      this.checkBoxGateway.ForeColor = System.Drawing.SystemColors.ControlText;
      this.checkBoxGateway.Name = "checkBoxGateway";
      this.checkBoxGateway.UseVisualStyleBackColor = true;
      // 
      // buttonDiscover
      // 
      resources.ApplyResources(this.buttonDiscover, "buttonDiscover");
      this.buttonDiscover.ForeColor = System.Drawing.SystemColors.ControlText;
      this.buttonDiscover.Name = "buttonDiscover";
      this.buttonDiscover.UseVisualStyleBackColor = true;
      // 
      // labelTargetService
      // 
      resources.ApplyResources(this.labelTargetService, "labelTargetService");
      this.labelTargetService.Name = "labelTargetService";
      // 
      // comboBoxService
      // 
      resources.ApplyResources(this.comboBoxService, "comboBoxService");
      this.comboBoxService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxService.FormattingEnabled = true;
      this.comboBoxService.Name = "comboBoxService";
      this.comboBoxService.SelectedIndexChanged += new System.EventHandler(this.comboBoxService_SelectedIndexChanged);
      // 
      // groupBoxClient
      // 
      resources.ApplyResources(this.groupBoxClient, "groupBoxClient");
      this.groupBoxClient.Controls.Add(this.numericPriority);
      this.groupBoxClient.Controls.Add(this.checkBoxResource);
      this.groupBoxClient.Controls.Add(this.labelAuth);
      this.groupBoxClient.Controls.Add(this.labelSecurity);
      this.groupBoxClient.Controls.Add(this.textBoxResource);
      this.groupBoxClient.Controls.Add(this.comboBoxAuth);
      this.groupBoxClient.Controls.Add(this.comboBoxSecurity);
      this.groupBoxClient.Controls.Add(this.label1);
      this.groupBoxClient.Controls.Add(this.labelResource);
      this.groupBoxClient.Name = "groupBoxClient";
      this.groupBoxClient.TabStop = false;
      // 
      // numericPriority
      // 
      resources.ApplyResources(this.numericPriority, "numericPriority");
      this.numericPriority.ForeColor = System.Drawing.SystemColors.ControlText;
      this.numericPriority.Name = "numericPriority";
      this.numericPriority.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
      // 
      // checkBoxResource
      // 
      resources.ApplyResources(this.checkBoxResource, "checkBoxResource");
      this.checkBoxResource.Checked = true;
      this.checkBoxResource.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxResource.ForeColor = System.Drawing.SystemColors.ControlText;
      this.checkBoxResource.Name = "checkBoxResource";
      this.checkBoxResource.UseVisualStyleBackColor = true;
      this.checkBoxResource.CheckedChanged += new System.EventHandler(this.checkBoxResource_CheckedChanged);
      // 
      // labelAuth
      // 
      resources.ApplyResources(this.labelAuth, "labelAuth");
      this.labelAuth.BackColor = System.Drawing.Color.Transparent;
      this.labelAuth.ForeColor = System.Drawing.SystemColors.ControlText;
      this.labelAuth.Name = "labelAuth";
      // 
      // labelSecurity
      // 
      resources.ApplyResources(this.labelSecurity, "labelSecurity");
      this.labelSecurity.BackColor = System.Drawing.Color.Transparent;
      this.labelSecurity.ForeColor = System.Drawing.SystemColors.ControlText;
      this.labelSecurity.Name = "labelSecurity";
      // 
      // textBoxResource
      // 
      resources.ApplyResources(this.textBoxResource, "textBoxResource");
      this.textBoxResource.BackColor = System.Drawing.Color.White;
      this.textBoxResource.ForeColor = System.Drawing.SystemColors.ControlText;
      this.textBoxResource.Name = "textBoxResource";
      // 
      // comboBoxAuth
      // 
      this.comboBoxAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.comboBoxAuth, "comboBoxAuth");
      this.comboBoxAuth.ForeColor = System.Drawing.SystemColors.ControlText;
      this.comboBoxAuth.FormattingEnabled = true;
      this.comboBoxAuth.Name = "comboBoxAuth";
      // 
      // comboBoxSecurity
      // 
      this.comboBoxSecurity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.comboBoxSecurity, "comboBoxSecurity");
      this.comboBoxSecurity.ForeColor = System.Drawing.SystemColors.ControlText;
      this.comboBoxSecurity.FormattingEnabled = true;
      this.comboBoxSecurity.Name = "comboBoxSecurity";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.label1.Name = "label1";
      // 
      // labelResource
      // 
      resources.ApplyResources(this.labelResource, "labelResource");
      this.labelResource.ForeColor = System.Drawing.SystemColors.ControlText;
      this.labelResource.Name = "labelResource";
      // 
      // buttonCopy
      // 
      resources.ApplyResources(this.buttonCopy, "buttonCopy");
      this.buttonCopy.Name = "buttonCopy";
      this.buttonCopy.UseVisualStyleBackColor = true;
      this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
      // 
      // XmppDriverSettings
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBoxClient);
      this.Controls.Add(this.groupBoxServer);
      this.Controls.Add(this.labelConfig);
      this.Controls.Add(this.comboBoxConfig);
      this.Controls.Add(this.labelTargetService);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonSave);
      this.Controls.Add(this.buttonCopy);
      this.Controls.Add(this.comboBoxService);
      this.Controls.Add(this.buttonDelete);
      this.Controls.Add(this.buttonCreate);
      this.Controls.Add(this.buttonProxy);
      this.DisposeOnClose = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "XmppDriverSettings";
      this.ScreenSnap = false;
      this.groupBoxServer.ResumeLayout(false);
      this.groupBoxServer.PerformLayout();
      this.groupBoxClient.ResumeLayout(false);
      this.groupBoxClient.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericPriority)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.Button buttonSave;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.Label labelHost;
    private System.Windows.Forms.Label labelPort;
    internal System.Windows.Forms.TextBox textBoxHost;
    internal System.Windows.Forms.TextBox textBoxPort;
    private System.Windows.Forms.Button buttonProxy;
    private System.Windows.Forms.ComboBox comboBoxConfig;
    private System.Windows.Forms.Label labelConfig;
    private System.Windows.Forms.Button buttonCreate;
    private System.Windows.Forms.Button buttonDelete;
    private System.Windows.Forms.GroupBox groupBoxServer;
    private System.Windows.Forms.GroupBox groupBoxClient;
    private System.Windows.Forms.CheckBox checkBoxResource;
    internal System.Windows.Forms.TextBox textBoxResource;
    private System.Windows.Forms.Label labelResource;
    private System.Windows.Forms.NumericUpDown numericPriority;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label labelSecurity;
    private System.Windows.Forms.ComboBox comboBoxSecurity;
    private System.Windows.Forms.Button buttonCopy;
    private System.Windows.Forms.Label labelAuth;
    private System.Windows.Forms.ComboBox comboBoxAuth;
    private System.Windows.Forms.Label labelTargetService;
    private System.Windows.Forms.ComboBox comboBoxService;
    private System.Windows.Forms.CheckBox checkBoxGateway;
    private System.Windows.Forms.Button buttonDiscover;
  }
}
