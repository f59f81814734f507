using System;
using System.ComponentModel;
using System.Custom.Window;
using System.Linq;
using System.Windows.Forms;

using CoreTypes;

namespace MainModule
{
    /// <summary> The handlers of the main window's controls. </summary>
    public partial class MainWindow
    {
        private void controlButton_Paint(object sender, PaintEventArgs e)
        {
        }

        private void itemAbout_Click(object sender, EventArgs e)
        {
        }

        private void itemAccountProperties_Click(object sender, EventArgs e)
        {
        }

        private void itemAddAccount_Click(object sender, EventArgs e)
        {
        }

        private void itemAddContact_Click(object sender, EventArgs e)
        {
        }

        private void itemApplyStylesToMenus_Click(object sender, EventArgs e)
        {
        }

        private void itemContactsView_Click(object sender, EventArgs e)
        {
        }

        private void itemCreateGroup_Click(object sender, EventArgs e)
        {
        }

        private void itemDockWindow_Click(object sender, EventArgs e)
        {
        }

        private void itemExit_Click(object sender, EventArgs e)
        {
        }

        private void itemFindPerson_Click(object sender, EventArgs e)
        {
        }

        private void itemGlobalStatus_Click(object sender, EventArgs e)
        {
        }

        private void itemImportProfile_Click(object sender, EventArgs e)
        {
        }

        private void itemLogonAs_Click(object sender, EventArgs e)
        {
        }

        private void itemManageProfile_Click(object sender, EventArgs e)
        {
        }

        private void itemMoreOptions_Click(object sender, EventArgs e)
        {
        }

        private void itemPeopleSearch_Click(object sender, EventArgs e)
        {
        }

        private void itemRemoveAccount_Click(object sender, EventArgs e)
        {
        }

        private void itemRenderMode_Click(object sender, EventArgs e)
        {
        }

        private void itemRenderMode_MouseEnter(object sender, EventArgs e)
        {
        }

        private void itemShowToolBar_Click(object sender, EventArgs e)
        {
        }

        private void itemStatus_Click(object sender, EventArgs e)
        {
        }

        private void itemSystemLog_Click(object sender, EventArgs e)
        {
        }

        private void itemWebsite_Click(object sender, EventArgs e)
        {
        }

        private void itemWindowDockSide_Click(object sender, EventArgs e)
        {
        }

        private void labelAccountName_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void labelStatusMessage_Click(object sender, EventArgs e)
        {
        }

        private void labelStatusMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void labelStatusMessage_TextChanged(object sender, EventArgs e)
        {
        }

        private void labelUserpic_Click(object sender, EventArgs e)
        {
        }

        private void menuAppMain_Paint(object sender, PaintEventArgs e)
        {
        }

        private void menuThemes_MouseLeave(object sender, EventArgs e)
        {
        }

        private void menu_Opening(object sender, CancelEventArgs e)
        {
        }

        private void menu_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panelInfoBar_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panelUserpic_BackgroundImageChanged(object sender, EventArgs e)
        {
        }

        private void statusBarImage_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void statusBarLabel_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void statusBarLabel_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void statusBar_Paint(object sender, PaintEventArgs e)
        {
        }

        private void textBoxStatusMessage_Leave(object sender, EventArgs e)
        {
        }

        private void toolStripLabel_MouseEnter(object sender, EventArgs e)
        {
        }

        private void toolStripLabel_MouseLeave(object sender, EventArgs e)
        {
        }

        private void toolStrip_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void toolStrip_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void toolStrip_Paint(object sender, PaintEventArgs e)
        {
        }

        private void toolTipUser_Popup(object sender, PopupEventArgs e)
        {
        }

        private void window_Closing(object sender, FormClosingEventArgs e)
        {
        }

        private void window_Deactivation(object sender, ActivationEventArgs e)
        {
        }

        private void window_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void window_Load(object sender, EventArgs e)
        {
            Opacity = 1;
            foreach (var account in FCommunicator.Accounts)
                BuildContactList(account);
            UpdateAccountView(null);
        }

        private void window_LocationChanged(object sender, EventArgs e)
        {
        }

        private void window_NCLMouseDClick(object sender, EventArgs e)
        {
        }

        private void window_Shown(object sender, EventArgs e)
        {
            // Accounts log on at start with their startup status
            foreach (var account in FCommunicator.Accounts.Where(a => a.AutoLogon && a.Settings.StartupStatus != StatusCodes.Offline))
                FCommunicator.Logon(account, new Status(account.Settings.StartupStatus));
        }

        private void window_SystemMenu(object sender, CancelEventArgs e)
        {
        }

        private void window_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void window_WindowsThemeChanged(object sender, EventArgs e)
        {
        }
    }
}
