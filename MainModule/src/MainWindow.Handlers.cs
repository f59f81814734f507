using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Custom.Window;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using CoreTypes;
using CoreTypes.Internet;
using CustomControls;

namespace MainModule
{
    /// <summary> The handlers of the main window's controls. </summary>
    public partial class MainWindow
    {
        private void controlButton_Paint(object sender, PaintEventArgs e)
        {
            // The drop-down buttons draw their own arrow: down, or up while their menu is open
            var button = (ToolStripDropDownItem)sender;
            var image = button.DropDown.Visible ? FArrowUpImage : FArrowDownImage;
            e.Graphics.DrawImage(image, button.Width - image.Width, button.Height - image.Height, image.Width, image.Height);
        }

        private void itemAbout_Click(object sender, EventArgs e)
        {
            FCommunicator.ShowMessage(FCommunicator.AppName + " " + Application.ProductVersion + "\r\n" + string.Join("\r\n",
                FCommunicator.Drivers.Select(d => d.AssemblyName + ": " + string.Join(", ", d.Services.Select(s => s.ServiceName)))), false);
        }

        private void itemAccountProperties_Click(object sender, EventArgs e)
        {
            if (FCommunicator.CurrentAccount != null)
                new AccountProperties(FCommunicator.CurrentAccount).Show();
        }

        private void itemAddAccount_Click(object sender, EventArgs e)
        {
            var account = AskNewAccount();
            if (account == null)
                return;
            BuildContactList(account);
            FCommunicator.CurrentAccount = account;
        }

        private void itemAddContact_Click(object sender, EventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            if (account != null && InputDialog.Show(itemAddContact.Text.TrimEnd('.'), account.ServiceConfig.Service.LoginAlias + ":", "") == DialogResult.OK)
                AddContact(account, InputDialog.Value);
        }

        private void itemApplyStylesToMenus_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ApplyStylesToMenus = !Properties.Settings.Default.ApplyStylesToMenus;
            ApplyView(FCommunicator.ColorTheme, FCommunicator.RenderMode);
        }

        private void itemContactsView_Click(object sender, EventArgs e)
        {
            var settings = Properties.Settings.Default;
            if (sender == itemShowGroups)
                settings.ShowContactGroups = !settings.ShowContactGroups;
            else if (sender == itemShowOfflineContacts)
                settings.ShowOfflineContacts = !settings.ShowOfflineContacts;
            else
                settings.ShowHiddenContacts = !settings.ShowHiddenContacts;
            foreach (var account in FCommunicator.Accounts)
                BuildContactList(account);
        }

        private void itemCreateGroup_Click(object sender, EventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            if (account == null || InputDialog.Show(itemCreateGroup.Text.TrimEnd('.'), "Name:", "") != DialogResult.OK)
                return;
            FCommunicator.AddContactGroup(InputDialog.Value, null, account);
            BuildContactList(account);
            FCommunicator.SaveAccounts();
        }

        private void itemDockWindow_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.WindowDockType = (sender == itemFloatingPanel ? WindowDockType.FloatPanel
                : sender == itemClassicWindowLarge ? WindowDockType.ClassicWindowLarge : WindowDockType.ClassicWindowNormal).ToString();
            ApplyDockType();
        }

        private void itemExit_Click(object sender, EventArgs e)
        {
            foreach (var account in FCommunicator.Accounts.Where(a => a.Connected).ToArray())
                FCommunicator.Logoff(account);
            FCommunicator.SaveAccounts();
            SaveSettings();
            Application.Exit();
        }

        private void itemFindPerson_Click(object sender, EventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            if (account == null || InputDialog.Show(itemFindPerson.Text, "Name:", "") != DialogResult.OK)
                return;
            var view = GetContactsView(account);
            var item = view.AllItems.FirstOrDefault(i => i[typeof(Contact)] is Contact
                && i[typeof(Contact)].ToString().IndexOf(InputDialog.Value, StringComparison.OrdinalIgnoreCase) >= 0);
            if (item == null)
            {
                statusBarLabel.Text = itemFindPerson.Text + ": " + InputDialog.Value + " ?";
                return;
            }
            ((TreeView)view.ViewControl).SelectedNode = (TreeNode)item.UiElement;
            ((TreeNode)item.UiElement).EnsureVisible();
            view.ViewControl.Focus();
        }

        private void itemGlobalStatus_Click(object sender, EventArgs e)
        {
            var code = (StatusCodes)Enum.Parse(typeof(StatusCodes), (string)((ToolStripItem)sender).Tag);
            foreach (var account in FCommunicator.Accounts.ToArray())
                SetStatus(account, code);
        }

        private void itemImportProfile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "XML (*.xml)|*.xml" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                FCommunicator.LoadAccounts(dialog.FileName);
            }
            FCommunicator.SaveAccounts();
            foreach (var account in FCommunicator.Accounts)
                BuildContactList(account);
            ShowCurrentAccount();
        }

        private void itemLogonAs_Click(object sender, EventArgs e)
        {
            // Another login on the current account's configuration: an account of it, or a new one
            var current = FCommunicator.CurrentAccount;
            var caption = itemLogonAs.Text.TrimEnd('.');
            if (current == null || InputDialog.Show(caption, current.ServiceConfig.Service.LoginAlias + ":", current.Login) != DialogResult.OK)
                return;
            var login = InputDialog.Value;
            var account = FCommunicator.Accounts.FirstOrDefault(a => a.ServiceConfig == current.ServiceConfig && a.Login == login);
            if (account == null)
            {
                if (InputDialog.Show(caption, "Password:", "", true) != DialogResult.OK)
                    return;
                account = FCommunicator.AddAccount(current.ServiceConfig, login, InputDialog.Value);
                BuildContactList(account);
            }
            FCommunicator.CurrentAccount = account;
            SetStatus(account, StatusCodes.Online);
        }

        private void itemManageProfile_Click(object sender, EventArgs e)
        {
            itemAccountProperties_Click(sender, e);
        }

        private void itemMoreOptions_Click(object sender, EventArgs e)
        {
            FCommunicator.ShowSettings(null);
        }

        private void itemPeopleSearch_Click(object sender, EventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            if (account != null && InputDialog.Show(itemPeopleSearch.Text.TrimEnd('.'), "Name:", "") == DialogResult.OK)
                new PeopleSearchWindow(user => AddContact(account, user.Login)).Search(InputDialog.Value);
        }

        private void itemRemoveAccount_Click(object sender, EventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            if (account == null || MessageBox.Show(this, itemRemoveAccount.Text + " " + account + "?", FCommunicator.AppName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The communicator logs it off, removes it and saves the accounts
            FCommunicator.RemoveAccount(account);
            var view = itemViewControl[account.Identifier];
            if (view != null)
            {
                itemViewControl.Views.Remove(view);
                view.Dispose();
            }
            ShowCurrentAccount();
        }

        private void itemRenderMode_Click(object sender, EventArgs e)
        {
            FCommunicator.RenderMode = sender == itemRenderModeSystem ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
            Properties.Settings.Default.RenderModeName = FCommunicator.RenderMode.ToString();
        }

        private void itemRenderMode_MouseEnter(object sender, EventArgs e)
        {
            // A preview: the mode set stays in the communicator until one is clicked
            ApplyView(FCommunicator.ColorTheme, sender == itemRenderModeSystem ? ToolStripRenderMode.System : ToolStripRenderMode.Professional);
        }

        private void itemShowToolBar_Click(object sender, EventArgs e)
        {
            // The bars' Enabled is bound to their settings; toolStrip_EnabledChanged shows or hides them
            var settings = Properties.Settings.Default;
            if (sender == itemShowMenuBar)
                menuAppMain.Enabled = settings.ShowMainWindowMenuBar = !settings.ShowMainWindowMenuBar;
            else if (sender == itemShowTopToolbar)
                toolStripTop.Enabled = settings.ShowMainWindowTopToolbar = !settings.ShowMainWindowTopToolbar;
            else if (sender == itemShowBottomToolbar)
                toolStripBottom.Enabled = settings.ShowMainWindowBottomToolbar = !settings.ShowMainWindowBottomToolbar;
            else
                panelAccountBar.Visible = settings.ShowMainWindowAccountBar = !settings.ShowMainWindowAccountBar;
        }

        private void itemStatus_Click(object sender, EventArgs e)
        {
            if (FCommunicator.CurrentAccount != null)
                SetStatus(FCommunicator.CurrentAccount, (StatusCodes)Enum.Parse(typeof(StatusCodes), (string)((ToolStripItem)sender).Tag));
        }

        private void itemSystemLog_Click(object sender, EventArgs e)
        {
            var viewer = Application.OpenForms.OfType<EventViewer>().FirstOrDefault() ?? new EventViewer();
            viewer.Show();
            viewer.Activate();
        }

        private void itemWebsite_Click(object sender, EventArgs e)
        {
            // The pages of the current account's service: its home page, or its sign-up to join
            var config = FCommunicator.CurrentAccount != null ? FCommunicator.CurrentAccount.ServiceConfig : FCommunicator.Drivers.First().DefaultConfig;
            config.Service.Driver.GoVendorPage(sender == itemJoinUs ? VendorPage.Register : VendorPage.Home, config);
        }

        private void itemWindowDockSide_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.WindowDockRight = sender == itemViewRightSide;
            SlideTo(GetDockBounds(false));
        }

        private void labelAccountName_MouseDown(object sender, MouseEventArgs e)
        {
            // The account switcher: the accounts, the current one checked
            var menu = new ContextMenuStrip { RenderMode = FCommunicator.RenderMode, ShowCheckMargin = true };
            FillAccountsMenu(menu.Items);
            menu.Closed += (s, a) => BeginInvoke(new Action(menu.Dispose));
            menu.Show(toolStripTop, labelAccount.Bounds.Left, labelAccount.Bounds.Bottom);
        }

        private void labelStatusMessage_Click(object sender, EventArgs e)
        {
            // The message is edited in place of the label; leaving the box sends it
            var account = FCommunicator.CurrentAccount;
            if (account == null)
                return;
            textBoxStatusMessage.Text = account.StatusMessage;
            labelStatusMessage.Visible = false;
            textBoxStatusMessage.Visible = true;
            textBoxStatusMessage.Focus();
        }

        private void labelStatusMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            labelStatusMessage_Click(sender, e);
        }

        private void labelStatusMessage_TextChanged(object sender, EventArgs e)
        {
            // A message reads as a link; the hint shown without one does not
            var account = FCommunicator.CurrentAccount;
            labelStatusMessage.LinkArea = new LinkArea(0, account != null && account.StatusMessage != "" ? labelStatusMessage.Text.Length : 0);
        }

        private void labelUserpic_Click(object sender, EventArgs e)
        {
            itemAccountProperties_Click(sender, e);
        }

        private void menuAppMain_Paint(object sender, PaintEventArgs e)
        {
            FCommunicator.DrawTheme(ColorTheme, e.Graphics, ((Control)sender).ClientRectangle, ColorThemeObject.AppMenu);
        }

        private void menuThemes_MouseLeave(object sender, EventArgs e)
        {
            // The previews end: the theme and mode set come back
            ApplyView(FCommunicator.ColorTheme, FCommunicator.RenderMode);
        }

        private void menu_Opening(object sender, CancelEventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            var settings = Properties.Settings.Default;
            if (sender == menuMain)
                FillAccountsMenu(itemAccount.DropDownItems);
            else if (sender == menuProfile)
                itemRemoveAccount.Enabled = itemLogonAs.Enabled = account != null;
            else if (sender == menuContacts)
            {
                itemFindPerson.Enabled = itemCreateGroup.Enabled = account != null;
                itemAddContact.Enabled = itemPeopleSearch.Enabled = account != null && account.Connected;
            }
            else if (sender == menuPresence || sender == menuGlobalPresence)
            {
                itemAccountPresence.Enabled = account != null;
                foreach (var item in ((ToolStrip)sender).Items.OfType<ToolStripMenuItem>().Where(i => i.Tag is string))
                {
                    var accounts = sender == menuPresence ? (account == null ? new Account[0] : new[] { account }) : FCommunicator.Accounts.ToArray();
                    item.Enabled = accounts.Length > 0;
                    item.Checked = item.Enabled && accounts.All(a => a.Status.Value.ToString() == (string)item.Tag);
                }
            }
            else if (sender == menuView)
            {
                itemShowMenuBar.Checked = settings.ShowMainWindowMenuBar;
                itemShowAccountBar.Checked = settings.ShowMainWindowAccountBar;
                itemShowTopToolbar.Checked = settings.ShowMainWindowTopToolbar;
                itemShowBottomToolbar.Checked = settings.ShowMainWindowBottomToolbar;
            }
            else if (sender == menuLayout)
            {
                itemViewRightSide.Checked = settings.WindowDockRight;
                itemViewLeftSide.Checked = !settings.WindowDockRight;
                itemFloatingPanel.Checked = DockType == WindowDockType.FloatPanel;
                itemClassicWindowLarge.Checked = DockType == WindowDockType.ClassicWindowLarge;
                itemClassicWindowNormal.Checked = DockType == WindowDockType.ClassicWindowNormal;
                // Closure and embedded panels have no window to dock into
                itemClosurePanel.Enabled = itemEmbeddedPanel.Enabled = false;
            }
            else if (sender == menuThemes)
            {
                // The system theme follows the Windows colours; then the communicator's themes
                while (menuThemes.Items.Count > 1)
                    menuThemes.Items.RemoveAt(1);
                itemSystemTheme.Tag = ColorTheme.ThemeXP;
                itemSystemTheme.Checked = settings.ColorThemeName == "";
                foreach (var theme in FCommunicator.ColorThemes)
                    AddMenuItem(menuThemes, theme.Name, theme, settings.ColorThemeName == theme.Name, itemTheme_Click, itemTheme_MouseEnter);
            }
            else if (sender == menuFillStyles)
            {
                itemApplyStylesToMenus.Checked = settings.ApplyStylesToMenus;
                while (menuFillStyles.Items.Count > 2)
                    menuFillStyles.Items.RemoveAt(2);
                foreach (ColorFillStyle style in Enum.GetValues(typeof(ColorFillStyle)))
                    AddMenuItem(menuFillStyles, style.ToString(), style.ToString(), FCommunicator.ColorTheme.FillStyle == style, itemFillStyle_Click, itemFillStyle_MouseEnter);
            }
            else if (sender == menuRenderMode)
            {
                itemRenderModeSystem.Checked = FCommunicator.RenderMode == ToolStripRenderMode.System;
                itemRenderModeOffice2003.Checked = !itemRenderModeSystem.Checked;
            }
            else if (sender == menuContactsView)
            {
                itemShowGroups.Checked = settings.ShowContactGroups;
                itemShowOfflineContacts.Checked = settings.ShowOfflineContacts;
                itemShowHiddenContacts.Checked = settings.ShowHiddenContacts;
            }
            else if (sender == menuSessions)
            {
                // The open sessions; a click brings one up in the media window
                menuSessions.Items.Clear();
                foreach (var session in FCommunicator.MediaSessions.ToArray())
                    AddMenuItem(menuSessions, session.Caption, session, session == FCommunicator.MediaWindow.ActiveMediaSession,
                        (s, a) => FCommunicator.MediaWindow.ActiveMediaSession = (IMediaSession)((ToolStripItem)s).Tag, null);
            }
        }

        private void menu_Paint(object sender, PaintEventArgs e)
        {
            if (Properties.Settings.Default.ApplyStylesToMenus)
                FCommunicator.DrawTheme(ColorTheme, e.Graphics, ((Control)sender).ClientRectangle, ColorThemeObject.Menu);
        }

        private void panelInfoBar_Paint(object sender, PaintEventArgs e)
        {
            FCommunicator.DrawTheme(ColorTheme, e.Graphics, panelInfoBar.ClientRectangle, ColorThemeObject.CL_OWN);
        }

        private void panelUserpic_BackgroundImageChanged(object sender, EventArgs e)
        {
            // The caption stands in for a missing picture
            labelUserpic.Text = panelUserpic.BackgroundImage == null ? GetText("labelUserpic") : "";
        }

        private void statusBarImage_MouseUp(object sender, MouseEventArgs e)
        {
            menuGlobalPresence.Show(Cursor.Position);
        }

        private void statusBarLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // A floating panel has no caption: it moves along its screen edge by the status bar
            FFloatingMoveDelta = Cursor.Position.Y - Top;
        }

        private void statusBarLabel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            var area = Screen.FromControl(this).WorkingArea;
            if (DockType == WindowDockType.FloatPanel && Cursor.Position.Y - Top != FFloatingMoveDelta)
                Top = Math.Max(area.Top, Math.Min(area.Bottom - Height, Cursor.Position.Y - FFloatingMoveDelta));
            else if (FSignedOnNotifications.Count > 0)
            {
                // A click on a sign-on shown here opens the chat with its contact
                var contact = (Contact)FSignedOnNotifications.Last().Sender;
                FSignedOnNotifications.Clear();
                UpdateAccountView(null);
                FCommunicator.OpenChat(contact);
            }
        }

        private void statusBar_Paint(object sender, PaintEventArgs e)
        {
            FCommunicator.DrawTheme(ColorTheme, e.Graphics, statusBar.ClientRectangle, ColorThemeObject.StatusStrip);
            FCommunicator.DrawStatusBar(ColorTheme, statusBar, e.Graphics);
        }

        private void textBoxStatusMessage_Leave(object sender, EventArgs e)
        {
            var account = FCommunicator.CurrentAccount;
            if (!textBoxStatusMessage.Visible || account == null)
                return;
            textBoxStatusMessage.Visible = false;
            labelStatusMessage.Visible = true;
            if (textBoxStatusMessage.Text == account.StatusMessage)
                return;
            // The message goes with the status the account has on line
            account.StatusMessage = textBoxStatusMessage.Text;
            ShowStatusMessage();
            if (account.Connected)
                FCommunicator.NotifyPresence(account, null, new Status(account.Status.Value, account.StatusMessage));
            FCommunicator.SaveAccounts();
        }

        private void toolStripLabel_MouseEnter(object sender, EventArgs e)
        {
            labelAccount.Font = FLabelFontU;
        }

        private void toolStripLabel_MouseLeave(object sender, EventArgs e)
        {
            labelAccount.Font = FLabelFont;
        }

        private void toolStrip_EnabledChanged(object sender, EventArgs e)
        {
            // A bar is shown while it is enabled (its setting), not while the window is disabled under a
            // dialog; the designer sets it before the bar has its panel
            var strip = (Control)sender;
            if (strip.Parent != null && Enabled)
                strip.Parent.Visible = strip.Enabled;
        }

        private void toolStrip_MouseUp(object sender, MouseEventArgs e)
        {
            // The bars' own menu: which of them to show
            if (e.Button == MouseButtons.Right)
                menuView.Show(Cursor.Position);
        }

        private void toolStrip_Paint(object sender, PaintEventArgs e)
        {
            FCommunicator.DrawTheme(ColorTheme, e.Graphics, ((Control)sender).ClientRectangle, ColorThemeObject.ToolStrip);
        }

        private void toolTipUser_Popup(object sender, PopupEventArgs e)
        {
            // The tip belongs to the contact under the mouse (contactsView_MouseMove), which sets its title
            e.Cancel = !(toolTipUser.Tag is Contact);
        }

        private void window_Closing(object sender, FormClosingEventArgs e)
        {
            FDockingTimer.Stop();
            SaveSettings();
            FCommunicator.SaveAccounts();
        }

        private void window_Deactivation(object sender, ActivationEventArgs e)
        {
            // A floating panel hides at its screen edge when the user turns away, unless a menu of it is open
            if (DockType == WindowDockType.FloatPanel && Visible && CanBeDeactivated)
                SlideTo(GetDockBounds(true));
        }

        private void window_KeyDown(object sender, KeyEventArgs e)
        {
            if (textBoxStatusMessage.Focused && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape))
            {
                // Enter sends the status message, Escape drops the change
                if (e.KeyCode == Keys.Escape)
                    textBoxStatusMessage.Text = FCommunicator.CurrentAccount.StatusMessage;
                textBoxStatusMessage_Leave(sender, e);
                e.Handled = e.SuppressKeyPress = true;
            }
            else if (e.Control && e.KeyCode == Keys.F)
                itemFindPerson_Click(sender, e);
        }

        private void window_Load(object sender, EventArgs e)
        {
            Opacity = 1;
            // Closing the main window ends the program: there is no tray icon to come back from
            DisposeOnClose = true;
            FLabelFont = labelAccount.Font;
            FLabelFontU = new Font(FLabelFont, FontStyle.Underline);
            FPadding = new Padding(3);
            FNormalSize = Size;
            FSignedOnNotifications = new Collection<PresenceNotification>();
            FArrowDownImage = Properties.Resources.DropDownArrow2;
            FArrowUpImage = (Image)FArrowDownImage.Clone();
            FArrowUpImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
            foreach (var button in new[] { buttonProfile, buttonPresence, buttonContactList, buttonServiceMenu })
                button.ShowDropDownArrow = false;
            FDockTimerControlInterval = 250;
            FDockTimerAnimationInterval = 15;
            FDockingTimer = new Timer(components);
            FDockingTimer.Tick += dockingTimer_Tick;
            // A floating panel shows its contacts' tips while the mouse alone brings it out
            toolTipUser.ShowAlways = true;
            // Mono leaves a menu with the last item given it and fails to paint it when that item is
            // not on screen (menu bar items that do not fit): the main menu's items own their menus
            foreach (var item in menuMain.Items.OfType<ToolStripDropDownItem>().Where(i => i.HasDropDownItems))
                item.DropDown.OwnerItem = item;
            itemSystemTheme.Click += itemTheme_Click;
            itemSystemTheme.MouseEnter += itemTheme_MouseEnter;

            // The look and the bars as the settings keep them
            var settings = Properties.Settings.Default;
            FCommunicator.ColorTheme = WithFillStyle(FCommunicator.ColorThemes.FirstOrDefault(t => t.Name == settings.ColorThemeName)
                ?? ColorTheme.ThemeXP, settings.ColorFillStyle);
            FCommunicator.RenderMode = (ToolStripRenderMode)Enum.Parse(typeof(ToolStripRenderMode), settings.RenderModeName);
            ApplyView(FCommunicator.ColorTheme, FCommunicator.RenderMode);
            panelAppMenuBar.Visible = menuAppMain.Enabled;
            panelTopToolbar.Visible = toolStripTop.Enabled;
            panelBottomToolbar.Visible = toolStripBottom.Enabled;
            panelAccountBar.Visible = settings.ShowMainWindowAccountBar;

            FCommunicator.PropertyChanged += communicator_PropertyChanged;
            FCommunicator.LogonState += communicator_StatusState;
            FCommunicator.NotifyPresenceState += communicator_StatusState;
            FCommunicator.PresenceNotified += communicator_PresenceNotified;
            foreach (var account in FCommunicator.Accounts)
                BuildContactList(account);
            UpdateAccountView(null);
            ShowCurrentAccount();
        }

        private void window_LocationChanged(object sender, EventArgs e)
        {
            // A classic window moved to a screen edge by the user takes that side
            if (FDockingTimer == null || FDockingTimer.Enabled || !Visible || DockType == WindowDockType.FloatPanel)
                return;
            var area = Screen.FromControl(this).WorkingArea;
            if (Left == area.Left || Right == area.Right)
                Properties.Settings.Default.WindowDockRight = Right == area.Right;
        }

        private void window_NCLMouseDClick(object sender, EventArgs e)
        {
            // A double click on the caption switches the classic window between normal and large
            if (DockType != WindowDockType.FloatPanel)
                itemDockWindow_Click(DockType == WindowDockType.ClassicWindowLarge ? itemClassicWindowNormal : itemClassicWindowLarge, e);
        }

        private void window_Shown(object sender, EventArgs e)
        {
            // Accounts log on at start with their startup status and its message
            foreach (var account in FCommunicator.Accounts.Where(a => a.AutoLogon && a.Settings.StartupStatus != StatusCodes.Offline))
                SetStatus(account, account.Settings.StartupStatus);
            // The window takes its place by its dock type; a floating panel stays out of the taskbar
            ShowInTaskbar = DockType != WindowDockType.FloatPanel;
            ApplyDockType();
        }

        private void window_SystemMenu(object sender, CancelEventArgs e)
        {
            // The program's main menu stands for the system menu
            e.Cancel = true;
            menuMain.Show(Cursor.Position);
        }

        private void window_VisibleChanged(object sender, EventArgs e)
        {
            // The docking timer watches a floating panel only while it is shown
            if (FDockingTimer == null)
                return;
            if (!Visible)
                FDockingTimer.Stop();
            else if (DockType == WindowDockType.FloatPanel)
                SlideTo(GetDockBounds(false));
        }

        private void window_WindowsThemeChanged(object sender, EventArgs e)
        {
            // The system theme follows the new Windows colours
            if (Properties.Settings.Default.ColorThemeName == "")
                FCommunicator.ColorTheme = WithFillStyle(ColorTheme.ThemeXP, Properties.Settings.Default.ColorFillStyle);
        }

        #region Helpers of the handlers

        /// <summary>
        /// Saves the user settings. Mono writes a setting not assigned in this run as an empty value
        /// (lost at the next start), so each one is given its own value first.
        /// </summary>
        static void SaveSettings()
        {
            var settings = Properties.Settings.Default;
            foreach (SettingsProperty property in settings.Properties)
                settings[property.Name] = settings[property.Name];
            settings.Save();
        }

        Size FNormalSize;
        Rectangle FDockBounds;

        /// <summary> A text of the window's resources in the current culture, e.g. the hint of an empty label. </summary>
        string GetText(string control)
        {
            return new ComponentResourceManager(typeof(MainWindow)).GetString(control + ".Text", FCommunicator.Culture);
        }

        static void AddMenuItem(ToolStrip menu, string text, object tag, bool check, EventHandler click, EventHandler enter)
        {
            var item = new ToolStripMenuItem(text, null, click) { Tag = tag, Checked = check };
            if (enter != null)
                item.MouseEnter += enter;
            menu.Items.Add(item);
        }

        /// <summary> The accounts to switch to, the current one checked. </summary>
        void FillAccountsMenu(ToolStripItemCollection items)
        {
            items.Clear();
            foreach (var account in FCommunicator.Accounts)
            {
                var item = new ToolStripMenuItem(account.ToString(InfoStrings.NameServiceStatus), Status.GetImage(account.Status.Value),
                    (s, e) => FCommunicator.CurrentAccount = (Account)((ToolStripItem)s).Tag) { Tag = account };
                item.Checked = account == FCommunicator.CurrentAccount;
                items.Add(item);
            }
        }

        /// <summary> Shows the current account: its contact list, name, status, message, picture and service menu. </summary>
        void ShowCurrentAccount()
        {
            var account = FCommunicator.CurrentAccount;
            if (account != null)
            {
                itemViewControl.SelectEntry("", GetContactsView(account).Name);
                buttonServiceMenu.DropDown = account.ServiceDriver.Menu;
                itemServiceMenu.DropDown = account.ServiceDriver.Menu;
            }
            ShowStatusMessage();
            var userpic = panelUserpic.BackgroundImage;
            panelUserpic.BackgroundImage = account == null ? null : account.Info.Userpic;
            if (userpic != null)
                userpic.Dispose();
            UpdateAccountView(null);
            ShowStatusImage();
        }

        /// <summary> The current account's message for its status, or the hint to set one. </summary>
        void ShowStatusMessage()
        {
            var account = FCommunicator.CurrentAccount;
            labelStatusMessage.Text = account == null || account.StatusMessage == "" ? GetText("labelStatusMessage") : account.StatusMessage;
        }

        void ShowStatusImage()
        {
            var account = FCommunicator.CurrentAccount;
            if (account != null)
                buttonPresence.Image = statusBarImage.Image = Status.GetImage(account.Status.Value);
        }

        /// <summary>
        /// Asks for a new account: a service and configuration of the loaded transports (a service
        /// without one gets a new configuration), the host of a configuration that may be changed,
        /// the login and the password. The configuration is kept with the transport's settings.
        /// </summary>
        Account AskNewAccount()
        {
            using (var form = new Form { Text = itemAddAccount.Text.TrimEnd('.'), FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(300, 185), MaximizeBox = false, MinimizeBox = false })
            {
                var service = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                var config = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                var host = new TextBox();
                var login = new TextBox();
                var password = new TextBox { UseSystemPasswordChar = true };
                var fields = new Control[] { service, config, host, login, password };
                var captions = new[] { "Service:", "Configuration:", "Host:", "Login:", "Password:" };
                for (int i = 0; i < fields.Length; i++)
                {
                    form.Controls.Add(new Label { Text = captions[i], Location = new Point(10, 13 + i * 28), AutoSize = true });
                    fields[i].SetBounds(100, 10 + i * 28, 190, 21);
                    form.Controls.Add(fields[i]);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(215, 152, 75, 23) };
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                service.SelectedIndexChanged += (s, e) =>
                {
                    var info = (ServiceInfo)service.SelectedItem;
                    config.Items.Clear();
                    config.Items.AddRange(info.Configurations.Length > 0 ? info.Configurations
                        : new[] { info.Driver.CreateConfig(new XElement("Configuration"), info) });
                    config.SelectedIndex = 0;
                };
                config.SelectedIndexChanged += (s, e) =>
                {
                    host.Text = ((ServiceConfig)config.SelectedItem).Host;
                    host.Enabled = !((ServiceConfig)config.SelectedItem).ReadOnly;
                };
                service.Items.AddRange(FCommunicator.Drivers.SelectMany(d => d.Services).ToArray());
                service.SelectedIndex = 0;
                if (form.ShowDialog(this) != DialogResult.OK || login.Text == "")
                    return null;
                var selected = (ServiceConfig)config.SelectedItem;
                if (FCommunicator.Accounts.Contains(selected.Service.LoginPrefix + ":" + login.Text))
                {
                    FCommunicator.ShowMessage(login.Text + ": " + selected, false);
                    return null;
                }
                selected.Host = host.Text;
                if (!selected.Service.Configurations.Contains(selected))
                    selected.Service.Driver.AddConfig(selected);
                selected.Service.Driver.FireSettingsChanged();
                return FCommunicator.AddAccount(selected, login.Text, password.Text);
            }
        }

        /// <summary>
        /// Puts the login in the account's list (shown again if it was hidden) and asks the service
        /// for the subscription: the contact comes in as not yet a member (visibility MembersOnly)
        /// and gets Allow rules, which the transport answers by adding it to the roster and
        /// subscribing to it.
        /// </summary>
        void AddContact(Account account, string login)
        {
            if (!account.Connected)
            {
                statusBarLabel.Text = account + ": " + account.Status.Sign;
                return;
            }
            account.SetXContacts(new XElement("Contacts", new XElement("Contact", new XAttribute("Login", login), new XAttribute("Visible", true),
                new XElement("Settings", new XAttribute("VisibilityRule", PolicyRule.MembersOnly)))), false);
            var contact = account.GetContact(account.LoginPrefix + ":" + login);
            FCommunicator.SetPermissions(account, contact, PolicyRule.Allow, PolicyRule.Allow, PolicyRule.Allow);
            var settings = contact.Settings;
            settings.VisibilityRule = PolicyRule.None;
            contact.Settings = settings;
            BuildContactList(account);
            FCommunicator.SaveAccounts();
        }

        /// <summary>
        /// Logs the account on with the status, changes the status of an account on line, or logs
        /// it off; the status carries the account's message for it (away or public).
        /// </summary>
        void SetStatus(Account account, StatusCodes code)
        {
            var status = new Status(code, (Status.IsAway(code) ? account.AwayMessage : account.PublicMessage) ?? "");
            if (code == StatusCodes.Offline)
                FCommunicator.Logoff(account);
            else if (account.Connected)
                FCommunicator.NotifyPresence(account, null, status);
            else
                FCommunicator.Logon(account, status);
        }

        /// <summary>
        /// The account takes the status its logon or presence change asked for when the service
        /// has done it, and Offline when the logon fails or the account logs off.
        /// </summary>
        void communicator_StatusState(object sender, NetworkOperationEventArgs e)
        {
            var status = e.GetParam("Status", null);
            if (e.Account == null)
                return;
            if (e.State == OperationState.Closed || e.State == OperationState.Offline || e.State == OperationState.Aborted)
                e.Account.Status = Status.Offline;
            else if ((e.State == OperationState.Succeeded || e.State == OperationState.Connected) && status is Status)
                e.Account.Status = (Status)status;
            else
                return;
            if (e.Account != FCommunicator.CurrentAccount)
                return;
            if (e.Error == null)
                UpdateAccountView(null);
            ShowStatusImage();
            ShowStatusMessage();
        }

        /// <summary>
        /// Keeps the contact list right while offline contacts are not shown, and tells the sign-ons
        /// in the status bar (a click there opens the chat).
        /// </summary>
        void communicator_PresenceNotified(object sender, MessagingOperationEventArgs e)
        {
            var presence = e.EventMessage as PresenceNotification;
            var contact = presence == null ? null : presence.Sender as Contact;
            if (contact == null || contact.Owner == null)
                return;
            if (!Properties.Settings.Default.ShowOfflineContacts && (contact.SignedOn || contact.SignedOff))
                BuildContactList(contact.Owner);
            if (contact.SignedOn)
            {
                FSignedOnNotifications.Add(presence);
                statusBarLabel.Text = contact.CustomName + ": " + presence.Status.Sign;
            }
        }

        void communicator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentAccount")
                ShowCurrentAccount();
            else if (e.PropertyName == "ColorTheme" || e.PropertyName == "RenderMode")
                ApplyView(FCommunicator.ColorTheme, FCommunicator.RenderMode);
            else if (e.PropertyName == "Culture")
            {
                Translate(FCommunicator.Culture);
                ShowCurrentAccount();
            }
        }

        /// <summary>
        /// The contact under the mouse gets the tooltip: its login and status. (Mono's tree raises
        /// no NodeMouseHover, so the list's ItemHover never comes: the mouse is followed here.)
        /// </summary>
        void contactsView_MouseMove(object sender, MouseEventArgs e)
        {
            var node = ((TreeView)sender).GetNodeAt(e.Location);
            var contact = node == null ? null : ((DataItem)node.Tag)[typeof(Contact)] as Contact;
            if (contact == toolTipUser.Tag)
                return;
            toolTipUser.Tag = contact;
            // The title too: a tip already up takes only the new text
            toolTipUser.ToolTipTitle = contact == null ? null : contact.CustomName;
            toolTipUser.SetToolTip((Control)sender, contact == null ? null : contact.Login + "\r\n" + contact.Status.ToLongString());
        }

        /// <summary> Paints the window with the theme and renders its bars and menus in the mode. </summary>
        void ApplyView(ColorTheme theme, ToolStripRenderMode mode)
        {
            ColorTheme = theme;
            RenderMode = mode;
            foreach (var strip in new ToolStrip[] { menuAppMain, toolStripTop, toolStripBottom, statusBar }
                .Concat(components.Components.OfType<ContextMenuStrip>()))
                strip.RenderMode = mode;
            Refresh();
            // Under Mono, Refresh does not reach the info bar under its opaque parent panels.
            panelInfoBar.Invalidate();
        }

        /// <summary> The theme with another fill style: a copy of its colours and styles. </summary>
        static ColorTheme WithFillStyle(ColorTheme theme, string style)
        {
            if (style == "" || style == theme.FillStyle.ToString())
                return theme;
            return new ColorTheme(theme.Name, new XElement("ColorTheme", new XAttribute("ColorType", style),
                new XAttribute("StatusGripStyle", theme.StatusGripStyle), new XAttribute("StatusBarDecoration", theme.StatusBarDecoration),
                theme.Colors.Select(c => new XAttribute(c.Key.ToString(), c.Value.R + " " + c.Value.G + " " + c.Value.B))));
        }

        void itemTheme_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ColorThemeName = sender == itemSystemTheme ? "" : ((ColorTheme)((ToolStripItem)sender).Tag).Name;
            FCommunicator.ColorTheme = WithFillStyle((ColorTheme)((ToolStripItem)sender).Tag, Properties.Settings.Default.ColorFillStyle);
        }

        void itemTheme_MouseEnter(object sender, EventArgs e)
        {
            ApplyView(WithFillStyle((ColorTheme)((ToolStripItem)sender).Tag, Properties.Settings.Default.ColorFillStyle), FCommunicator.RenderMode);
        }

        void itemFillStyle_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ColorFillStyle = (string)((ToolStripItem)sender).Tag;
            FCommunicator.ColorTheme = WithFillStyle(FCommunicator.ColorTheme, Properties.Settings.Default.ColorFillStyle);
        }

        void itemFillStyle_MouseEnter(object sender, EventArgs e)
        {
            ApplyView(WithFillStyle(FCommunicator.ColorTheme, (string)((ToolStripItem)sender).Tag), FCommunicator.RenderMode);
        }

        WindowDockType DockType
        {
            get { return (WindowDockType)Enum.Parse(typeof(WindowDockType), Properties.Settings.Default.WindowDockType); }
        }

        /// <summary>
        /// Gives the window the frame of its dock type and slides it to its screen side: a floating
        /// panel is a frameless window on top of the others, a large classic window takes the
        /// screen's height, a normal one its first size.
        /// </summary>
        void ApplyDockType()
        {
            FormBorderStyle = DockType == WindowDockType.FloatPanel ? FormBorderStyle.None : FormBorderStyle.Sizable;
            TopMost = DockType == WindowDockType.FloatPanel;
            Padding = DockType == WindowDockType.FloatPanel ? FPadding : Padding.Empty;
            if (DockType == WindowDockType.ClassicWindowNormal)
                Size = FNormalSize;
            SlideTo(GetDockBounds(false));
        }

        /// <summary> The window's place at its screen side; a collapsed floating panel leaves only a strip of its frame on the screen. </summary>
        Rectangle GetDockBounds(bool collapsed)
        {
            var area = Screen.FromControl(this).WorkingArea;
            var bounds = new Rectangle(Left, Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)), Width, Math.Min(Height, area.Height));
            if (DockType == WindowDockType.ClassicWindowLarge)
                bounds = new Rectangle(Left, area.Top, Width, area.Height);
            var shown = collapsed && DockType == WindowDockType.FloatPanel ? FPadding.Horizontal : Width;
            bounds.X = Properties.Settings.Default.WindowDockRight ? area.Right - shown : area.Left - Width + shown;
            return bounds;
        }

        void SlideTo(Rectangle bounds)
        {
            FDockBounds = bounds;
            SetBounds(Left, bounds.Top, bounds.Width, bounds.Height);
            FDockingTimer.Interval = FDockTimerAnimationInterval;
            FDockingTimer.Start();
        }

        /// <summary>
        /// Slides the window a step nearer its place. Then a floating panel is watched: hidden at
        /// the edge it comes out when the mouse reaches its strip, and out it goes back when the
        /// mouse leaves it while another window is active.
        /// </summary>
        void dockingTimer_Tick(object sender, EventArgs e)
        {
            if (FDockingTimer.Interval == FDockTimerAnimationInterval)
            {
                var distance = FDockBounds.X - Left;
                Left += Math.Abs(distance) < 4 ? distance : distance / 3;
                if (Left != FDockBounds.X && Left != FDockBounds.X - distance)
                    return;
                if (DockType == WindowDockType.FloatPanel)
                    FDockingTimer.Interval = FDockTimerControlInterval;
                else
                    FDockingTimer.Stop();
            }
            else
            {
                var inside = Bounds.Contains(Cursor.Position);
                var expanded = GetDockBounds(false);
                if (Left != expanded.X && inside)
                    SlideTo(expanded);
                else if (Left == expanded.X && !inside && !IsActive && CanBeDeactivated)
                    SlideTo(GetDockBounds(true));
            }
        }

        #endregion
    }
}
