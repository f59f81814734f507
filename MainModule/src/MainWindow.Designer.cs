namespace MainModule
{
    partial class MainWindow
    {
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.menuCreateSession = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tableLayoutMainView = new System.Windows.Forms.TableLayoutPanel();
            this.itemViewControl = new CustomControls.ItemViewSet();
            this.panelAccountBar = new System.Windows.Forms.Panel();
            this.tableLayoutAccountBar = new System.Windows.Forms.TableLayoutPanel();
            this.panelInfoBar = new System.Windows.Forms.Panel();
            this.labelStatusMessage = new System.Windows.Forms.LinkLabel();
            this.textBoxStatusMessage = new System.Windows.Forms.TextBox();
            this.labelAccountName = new System.Windows.Forms.LinkLabel();
            this.panelUserpic = new System.Windows.Forms.Panel();
            this.labelUserpic = new System.Windows.Forms.Label();
            this.menuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.itemAddAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.itemManageAccounts = new System.Windows.Forms.ToolStripMenuItem();
            this.itemRemoveAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemLogonAs = new System.Windows.Forms.ToolStripMenuItem();
            this.itemImportProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonProfile = new System.Windows.Forms.ToolStripDropDownButton();
            this.itemAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.itemServiceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itemContacts = new System.Windows.Forms.ToolStripMenuItem();
            this.menuContacts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemAddContact = new System.Windows.Forms.ToolStripMenuItem();
            this.itemFindPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.itemPeopleSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.itemCreateGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonContactList = new System.Windows.Forms.ToolStripDropDownButton();
            this.itemPresence = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGlobalPresence = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemAccountPresence = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPresence = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemStatusOnline = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStatusAway = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStatusInvisible = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStatusPhantom = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStatusNA = new System.Windows.Forms.ToolStripMenuItem();
            this.itemStatusOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemGlobalStatusOnline = new System.Windows.Forms.ToolStripMenuItem();
            this.itemGlobalStatusAway = new System.Windows.Forms.ToolStripMenuItem();
            this.itemGlobalStatusInvisible = new System.Windows.Forms.ToolStripMenuItem();
            this.itemGlobalStatusPhantom = new System.Windows.Forms.ToolStripMenuItem();
            this.itemGlobalStatusNA = new System.Windows.Forms.ToolStripMenuItem();
            this.itemGlobalStatusOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExit2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPresence = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemShowMenuBar = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowAccountBar = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowTopToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowBottomToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.itemLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLayout = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemViewLeftSide = new System.Windows.Forms.ToolStripMenuItem();
            this.itemViewRightSide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.itemFloatingPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemClosurePanel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemEmbeddedPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemClassicWindowLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.itemClassicWindowNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.itemThemes = new System.Windows.Forms.ToolStripMenuItem();
            this.menuThemes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSystemTheme = new System.Windows.Forms.ToolStripMenuItem();
            this.itemFillStyles = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFillStyles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemApplyStylesToMenus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.itemRenderMode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRenderMode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemRenderModeSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemRenderModeOffice2003 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemContactsView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuContactsView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemShowGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowOfflineContacts = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShowHiddenContacts = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.itemAppSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSessions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.itemEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemJoinUs = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOurWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.itemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemContacts = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonPresence = new System.Windows.Forms.ToolStripDropDownButton();
            this.itemMainMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonServiceMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.menuItemPersonal = new System.Windows.Forms.ToolStripMenuItem();
            this.itemNewChat = new System.Windows.Forms.ToolStripMenuItem();
            this.itemNewVoiceCall = new System.Windows.Forms.ToolStripMenuItem();
            this.itemNewVideoCall = new System.Windows.Forms.ToolStripMenuItem();
            this.itemNewPhoneCall = new System.Windows.Forms.ToolStripMenuItem();
            this.itemNewDesktopShare = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.itemNewVideoTranslation = new System.Windows.Forms.ToolStripMenuItem();
            this.itemNewRadioTranslation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.labelAccount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripBottom = new System.Windows.Forms.ToolStrip();
            this.buttonSearch = new System.Windows.Forms.ToolStripButton();
            this.menuAppMain = new System.Windows.Forms.MenuStrip();
            this.menuItemEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusBarImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTipUser = new System.Windows.Forms.ToolTip(this.components);
            this.panelAppMenuBar = new System.Windows.Forms.Panel();
            this.panelTopToolbar = new System.Windows.Forms.Panel();
            this.panelBottomToolbar = new System.Windows.Forms.Panel();
            this.tableLayoutMainView.SuspendLayout();
            this.panelAccountBar.SuspendLayout();
            this.tableLayoutAccountBar.SuspendLayout();
            this.panelInfoBar.SuspendLayout();
            this.panelUserpic.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.menuProfile.SuspendLayout();
            this.menuContacts.SuspendLayout();
            this.menuGlobalPresence.SuspendLayout();
            this.menuPresence.SuspendLayout();
            this.menuOptions.SuspendLayout();
            this.menuView.SuspendLayout();
            this.menuLayout.SuspendLayout();
            this.menuThemes.SuspendLayout();
            this.menuFillStyles.SuspendLayout();
            this.menuRenderMode.SuspendLayout();
            this.menuContactsView.SuspendLayout();
            this.menuHelp.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.toolStripBottom.SuspendLayout();
            this.menuAppMain.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.panelAppMenuBar.SuspendLayout();
            this.panelTopToolbar.SuspendLayout();
            this.panelBottomToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuCreateSession
            // 
            resources.ApplyResources(this.menuCreateSession, "menuCreateSession");
            this.menuCreateSession.Name = "menuCreateSession";
            this.menuCreateSession.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuCreateSession.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // tableLayoutMainView
            // 
            this.tableLayoutMainView.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutMainView, "tableLayoutMainView");
            this.tableLayoutMainView.Controls.Add(this.itemViewControl, 0, 0);
            this.tableLayoutMainView.Name = "tableLayoutMainView";
            // 
            // itemViewControl
            // 
            this.itemViewControl.AllBorderWidth = 0;
            this.itemViewControl.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.itemViewControl, "itemViewControl");
            this.itemViewControl.BottomBorderWidth = 0;
            this.itemViewControl.FlatBorderColor = System.Drawing.Color.Silver;
            this.itemViewControl.HeadersBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.itemViewControl.HeadersBackground = null;
            this.itemViewControl.HeadersForeColor = System.Drawing.Color.DarkSlateGray;
            this.itemViewControl.HeadersHeight = 15;
            this.itemViewControl.LeftBorderWidth = 0;
            this.itemViewControl.Name = "itemViewControl";
            this.itemViewControl.RightBorderWidth = 0;
            this.itemViewControl.TopBorderWidth = 0;
            this.itemViewControl.ViewsBackColor = System.Drawing.Color.White;
            // 
            // panelAccountBar
            // 
            this.panelAccountBar.BackColor = System.Drawing.Color.Silver;
            this.panelAccountBar.Controls.Add(this.tableLayoutAccountBar);
            resources.ApplyResources(this.panelAccountBar, "panelAccountBar");
            this.panelAccountBar.MaximumSize = new System.Drawing.Size(0, 61);
            this.panelAccountBar.Name = "panelAccountBar";
            // 
            // tableLayoutAccountBar
            // 
            this.tableLayoutAccountBar.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.tableLayoutAccountBar, "tableLayoutAccountBar");
            this.tableLayoutAccountBar.Controls.Add(this.panelInfoBar, 1, 0);
            this.tableLayoutAccountBar.Controls.Add(this.panelUserpic, 0, 0);
            this.tableLayoutAccountBar.Name = "tableLayoutAccountBar";
            // 
            // panelInfoBar
            // 
            this.panelInfoBar.BackColor = System.Drawing.SystemColors.Info;
            this.panelInfoBar.Controls.Add(this.labelStatusMessage);
            this.panelInfoBar.Controls.Add(this.textBoxStatusMessage);
            this.panelInfoBar.Controls.Add(this.labelAccountName);
            resources.ApplyResources(this.panelInfoBar, "panelInfoBar");
            this.panelInfoBar.Name = "panelInfoBar";
            this.panelInfoBar.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBar_Paint);
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoEllipsis = true;
            this.labelStatusMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelStatusMessage.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.labelStatusMessage, "labelStatusMessage");
            this.labelStatusMessage.ForeColor = System.Drawing.Color.LightSteelBlue;
            this.labelStatusMessage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelStatusMessage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(100)))), ((int)(((byte)(255)))));
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.TabStop = true;
            this.labelStatusMessage.TextChanged += new System.EventHandler(this.labelStatusMessage_TextChanged);
            this.labelStatusMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelStatusMessage_LinkClicked);
            this.labelStatusMessage.Click += new System.EventHandler(this.labelStatusMessage_Click);
            // 
            // textBoxStatusMessage
            // 
            this.textBoxStatusMessage.BackColor = System.Drawing.Color.GhostWhite;
            this.textBoxStatusMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxStatusMessage, "textBoxStatusMessage");
            this.textBoxStatusMessage.Name = "textBoxStatusMessage";
            this.textBoxStatusMessage.Leave += new System.EventHandler(this.textBoxStatusMessage_Leave);
            // 
            // labelAccountName
            // 
            this.labelAccountName.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.labelAccountName.AutoEllipsis = true;
            this.labelAccountName.BackColor = System.Drawing.Color.Transparent;
            this.labelAccountName.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelAccountName, "labelAccountName");
            this.labelAccountName.ForeColor = System.Drawing.Color.DimGray;
            this.labelAccountName.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelAccountName.LinkColor = System.Drawing.Color.DimGray;
            this.labelAccountName.Name = "labelAccountName";
            this.labelAccountName.TabStop = true;
            this.labelAccountName.UseCompatibleTextRendering = true;
            this.labelAccountName.VisitedLinkColor = System.Drawing.Color.DimGray;
            this.labelAccountName.Click += new System.EventHandler(this.itemAccountProperties_Click);
            // 
            // panelUserpic
            // 
            this.panelUserpic.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelUserpic, "panelUserpic");
            this.panelUserpic.Controls.Add(this.labelUserpic);
            this.panelUserpic.Name = "panelUserpic";
            this.panelUserpic.BackgroundImageChanged += new System.EventHandler(this.panelUserpic_BackgroundImageChanged);
            // 
            // labelUserpic
            // 
            this.labelUserpic.AutoEllipsis = true;
            this.labelUserpic.BackColor = System.Drawing.Color.Transparent;
            this.labelUserpic.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelUserpic, "labelUserpic");
            this.labelUserpic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelUserpic.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.labelUserpic.Name = "labelUserpic";
            this.labelUserpic.Click += new System.EventHandler(this.labelUserpic_Click);
            // 
            // menuMain
            // 
            resources.ApplyResources(this.menuMain, "menuMain");
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemProfile,
            this.itemAccount,
            this.itemSeparator7,
            this.itemServiceMenu,
            this.itemContacts,
            this.itemPresence,
            this.itemOptions,
            this.itemSessions,
            this.itemEventLog,
            this.itemSupport,
            this.toolStripSeparator18,
            this.itemExit});
            this.menuMain.Name = "menuMain";
            this.menuMain.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuMain.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemProfile
            // 
            this.itemProfile.DropDown = this.menuProfile;
            this.itemProfile.Image = global::MainModule.Properties.Resources.Users2_S_18;
            resources.ApplyResources(this.itemProfile, "itemProfile");
            this.itemProfile.Name = "itemProfile";
            // 
            // menuProfile
            // 
            this.menuProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator7,
            this.itemAddAccount,
            this.itemManageAccounts,
            this.itemRemoveAccount,
            this.toolStripSeparator3,
            this.itemLogonAs,
            this.itemImportProfile});
            this.menuProfile.Name = "menuProfile";
            this.menuProfile.OwnerItem = this.menuItemProfile;
            resources.ApplyResources(this.menuProfile, "menuProfile");
            this.menuProfile.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuProfile.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // itemAddAccount
            // 
            this.itemAddAccount.Image = global::MainModule.Properties.Resources.Plus2_S16;
            resources.ApplyResources(this.itemAddAccount, "itemAddAccount");
            this.itemAddAccount.Name = "itemAddAccount";
            this.itemAddAccount.Click += new System.EventHandler(this.itemAddAccount_Click);
            // 
            // itemManageAccounts
            // 
            this.itemManageAccounts.Name = "itemManageAccounts";
            resources.ApplyResources(this.itemManageAccounts, "itemManageAccounts");
            this.itemManageAccounts.Click += new System.EventHandler(this.itemManageProfile_Click);
            // 
            // itemRemoveAccount
            // 
            this.itemRemoveAccount.Image = global::MainModule.Properties.Resources.RecycleBin_16;
            this.itemRemoveAccount.Name = "itemRemoveAccount";
            resources.ApplyResources(this.itemRemoveAccount, "itemRemoveAccount");
            this.itemRemoveAccount.Click += new System.EventHandler(this.itemRemoveAccount_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // itemLogonAs
            // 
            resources.ApplyResources(this.itemLogonAs, "itemLogonAs");
            this.itemLogonAs.Name = "itemLogonAs";
            this.itemLogonAs.Click += new System.EventHandler(this.itemLogonAs_Click);
            // 
            // itemImportProfile
            // 
            resources.ApplyResources(this.itemImportProfile, "itemImportProfile");
            this.itemImportProfile.Name = "itemImportProfile";
            this.itemImportProfile.Click += new System.EventHandler(this.itemImportProfile_Click);
            // 
            // buttonProfile
            // 
            this.buttonProfile.AutoToolTip = false;
            this.buttonProfile.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonProfile, "buttonProfile");
            this.buttonProfile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonProfile.DropDown = this.menuProfile;
            this.buttonProfile.Image = global::MainModule.Properties.Resources.Users2_S_18;
            this.buttonProfile.Margin = new System.Windows.Forms.Padding(0);
            this.buttonProfile.Name = "buttonProfile";
            this.buttonProfile.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.buttonProfile.Padding = new System.Windows.Forms.Padding(1, 0, 2, 0);
            this.buttonProfile.Paint += new System.Windows.Forms.PaintEventHandler(this.controlButton_Paint);
            // 
            // itemAccount
            // 
            resources.ApplyResources(this.itemAccount, "itemAccount");
            this.itemAccount.Name = "itemAccount";
            // 
            // itemSeparator7
            // 
            this.itemSeparator7.Name = "itemSeparator7";
            resources.ApplyResources(this.itemSeparator7, "itemSeparator7");
            // 
            // itemServiceMenu
            // 
            this.itemServiceMenu.Image = global::MainModule.Properties.Resources.Earth_16;
            this.itemServiceMenu.Name = "itemServiceMenu";
            resources.ApplyResources(this.itemServiceMenu, "itemServiceMenu");
            // 
            // itemContacts
            // 
            this.itemContacts.DropDown = this.menuContacts;
            resources.ApplyResources(this.itemContacts, "itemContacts");
            this.itemContacts.Name = "itemContacts";
            // 
            // menuContacts
            // 
            resources.ApplyResources(this.menuContacts, "menuContacts");
            this.menuContacts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemAddContact,
            this.itemFindPerson,
            this.itemPeopleSearch,
            this.toolStripSeparator15,
            this.itemCreateGroup});
            this.menuContacts.Name = "menuContacts";
            this.menuContacts.OwnerItem = this.buttonContactList;
            this.menuContacts.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuContacts.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemAddContact
            // 
            this.itemAddContact.Image = global::MainModule.Properties.Resources.Plus2_S16;
            resources.ApplyResources(this.itemAddContact, "itemAddContact");
            this.itemAddContact.Name = "itemAddContact";
            this.itemAddContact.Click += new System.EventHandler(this.itemAddContact_Click);
            // 
            // itemFindPerson
            // 
            this.itemFindPerson.Name = "itemFindPerson";
            resources.ApplyResources(this.itemFindPerson, "itemFindPerson");
            this.itemFindPerson.Click += new System.EventHandler(this.itemFindPerson_Click);
            // 
            // itemPeopleSearch
            // 
            this.itemPeopleSearch.Image = global::MainModule.Properties.Resources.Magnifier_H16;
            resources.ApplyResources(this.itemPeopleSearch, "itemPeopleSearch");
            this.itemPeopleSearch.Name = "itemPeopleSearch";
            this.itemPeopleSearch.Click += new System.EventHandler(this.itemPeopleSearch_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // itemCreateGroup
            // 
            this.itemCreateGroup.Name = "itemCreateGroup";
            resources.ApplyResources(this.itemCreateGroup, "itemCreateGroup");
            this.itemCreateGroup.Click += new System.EventHandler(this.itemCreateGroup_Click);
            // 
            // buttonContactList
            // 
            this.buttonContactList.AutoToolTip = false;
            this.buttonContactList.BackColor = System.Drawing.Color.Transparent;
            this.buttonContactList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonContactList.DropDown = this.menuContacts;
            this.buttonContactList.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.buttonContactList.Image = global::MainModule.Properties.Resources.Plus2_S16;
            resources.ApplyResources(this.buttonContactList, "buttonContactList");
            this.buttonContactList.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.buttonContactList.Name = "buttonContactList";
            this.buttonContactList.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonContactList.Paint += new System.Windows.Forms.PaintEventHandler(this.controlButton_Paint);
            // 
            // itemPresence
            // 
            this.itemPresence.DropDown = this.menuGlobalPresence;
            this.itemPresence.Image = global::MainModule.Properties.Resources.GrayCheck_14;
            resources.ApplyResources(this.itemPresence, "itemPresence");
            this.itemPresence.Name = "itemPresence";
            // 
            // menuGlobalPresence
            // 
            resources.ApplyResources(this.menuGlobalPresence, "menuGlobalPresence");
            this.menuGlobalPresence.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemAccountPresence,
            this.toolStripSeparator1,
            this.itemGlobalStatusOnline,
            this.itemGlobalStatusAway,
            this.itemGlobalStatusInvisible,
            this.itemGlobalStatusPhantom,
            this.itemGlobalStatusNA,
            this.itemGlobalStatusOffline,
            this.toolStripSeparator4,
            this.itemExit2});
            this.menuGlobalPresence.Name = "menuGlobalPresence";
            this.menuGlobalPresence.OwnerItem = this.buttonPresence;
            this.menuGlobalPresence.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuGlobalPresence.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemAccountPresence
            // 
            this.itemAccountPresence.DropDown = this.menuPresence;
            this.itemAccountPresence.Image = global::MainModule.Properties.Resources.GrayCheck_14;
            resources.ApplyResources(this.itemAccountPresence, "itemAccountPresence");
            this.itemAccountPresence.Name = "itemAccountPresence";
            // 
            // menuPresence
            // 
            resources.ApplyResources(this.menuPresence, "menuPresence");
            this.menuPresence.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemStatusOnline,
            this.itemStatusAway,
            this.itemStatusInvisible,
            this.itemStatusPhantom,
            this.itemStatusNA,
            this.itemStatusOffline});
            this.menuPresence.Name = "menuPresence";
            this.menuPresence.OwnerItem = this.itemAccountPresence;
            this.menuPresence.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuPresence.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemStatusOnline
            // 
            this.itemStatusOnline.Image = global::MainModule.Properties.Resources.CheckedCircleGreen_15;
            resources.ApplyResources(this.itemStatusOnline, "itemStatusOnline");
            this.itemStatusOnline.Name = "itemStatusOnline";
            this.itemStatusOnline.Tag = "Online";
            this.itemStatusOnline.Click += new System.EventHandler(this.itemStatus_Click);
            // 
            // itemStatusAway
            // 
            this.itemStatusAway.Image = global::MainModule.Properties.Resources.CheckedCircleOrange_15;
            resources.ApplyResources(this.itemStatusAway, "itemStatusAway");
            this.itemStatusAway.Name = "itemStatusAway";
            this.itemStatusAway.Tag = "SeemsAway";
            this.itemStatusAway.Click += new System.EventHandler(this.itemStatus_Click);
            // 
            // itemStatusInvisible
            // 
            this.itemStatusInvisible.Image = global::MainModule.Properties.Resources.CheckedCircleLiteGreen_15;
            resources.ApplyResources(this.itemStatusInvisible, "itemStatusInvisible");
            this.itemStatusInvisible.Name = "itemStatusInvisible";
            this.itemStatusInvisible.Tag = "Invisible";
            this.itemStatusInvisible.Click += new System.EventHandler(this.itemStatus_Click);
            // 
            // itemStatusPhantom
            // 
            this.itemStatusPhantom.Image = global::MainModule.Properties.Resources.CheckedCircleLiteGray_15;
            resources.ApplyResources(this.itemStatusPhantom, "itemStatusPhantom");
            this.itemStatusPhantom.Name = "itemStatusPhantom";
            this.itemStatusPhantom.Tag = "Phantom";
            this.itemStatusPhantom.Click += new System.EventHandler(this.itemStatus_Click);
            // 
            // itemStatusNA
            // 
            this.itemStatusNA.Image = global::MainModule.Properties.Resources.CheckedCircleWeakOrange_15;
            resources.ApplyResources(this.itemStatusNA, "itemStatusNA");
            this.itemStatusNA.Name = "itemStatusNA";
            this.itemStatusNA.Tag = "NotAvailable";
            this.itemStatusNA.Click += new System.EventHandler(this.itemStatus_Click);
            // 
            // itemStatusOffline
            // 
            this.itemStatusOffline.Image = global::MainModule.Properties.Resources.CheckedCircleGray_15;
            resources.ApplyResources(this.itemStatusOffline, "itemStatusOffline");
            this.itemStatusOffline.Name = "itemStatusOffline";
            this.itemStatusOffline.Tag = "Offline";
            this.itemStatusOffline.Click += new System.EventHandler(this.itemStatus_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // itemGlobalStatusOnline
            // 
            this.itemGlobalStatusOnline.Image = global::MainModule.Properties.Resources.CheckedCircleGreen_15;
            resources.ApplyResources(this.itemGlobalStatusOnline, "itemGlobalStatusOnline");
            this.itemGlobalStatusOnline.Name = "itemGlobalStatusOnline";
            this.itemGlobalStatusOnline.Tag = "Online";
            this.itemGlobalStatusOnline.Click += new System.EventHandler(this.itemGlobalStatus_Click);
            // 
            // itemGlobalStatusAway
            // 
            this.itemGlobalStatusAway.Image = global::MainModule.Properties.Resources.CheckedCircleOrange_15;
            resources.ApplyResources(this.itemGlobalStatusAway, "itemGlobalStatusAway");
            this.itemGlobalStatusAway.Name = "itemGlobalStatusAway";
            this.itemGlobalStatusAway.Tag = "SeemsAway";
            this.itemGlobalStatusAway.Click += new System.EventHandler(this.itemGlobalStatus_Click);
            // 
            // itemGlobalStatusInvisible
            // 
            this.itemGlobalStatusInvisible.Image = global::MainModule.Properties.Resources.CheckedCircleLiteGreen_15;
            resources.ApplyResources(this.itemGlobalStatusInvisible, "itemGlobalStatusInvisible");
            this.itemGlobalStatusInvisible.Name = "itemGlobalStatusInvisible";
            this.itemGlobalStatusInvisible.Tag = "Invisible";
            this.itemGlobalStatusInvisible.Click += new System.EventHandler(this.itemGlobalStatus_Click);
            // 
            // itemGlobalStatusPhantom
            // 
            this.itemGlobalStatusPhantom.Image = global::MainModule.Properties.Resources.CheckedCircleLiteGray_15;
            resources.ApplyResources(this.itemGlobalStatusPhantom, "itemGlobalStatusPhantom");
            this.itemGlobalStatusPhantom.Name = "itemGlobalStatusPhantom";
            this.itemGlobalStatusPhantom.Tag = "Phantom";
            this.itemGlobalStatusPhantom.Click += new System.EventHandler(this.itemGlobalStatus_Click);
            // 
            // itemGlobalStatusNA
            // 
            this.itemGlobalStatusNA.Image = global::MainModule.Properties.Resources.CheckedCircleWeakOrange_15;
            resources.ApplyResources(this.itemGlobalStatusNA, "itemGlobalStatusNA");
            this.itemGlobalStatusNA.Name = "itemGlobalStatusNA";
            this.itemGlobalStatusNA.Tag = "NotAvailable";
            this.itemGlobalStatusNA.Click += new System.EventHandler(this.itemGlobalStatus_Click);
            // 
            // itemGlobalStatusOffline
            // 
            this.itemGlobalStatusOffline.Image = global::MainModule.Properties.Resources.CheckedCircleGray_15;
            resources.ApplyResources(this.itemGlobalStatusOffline, "itemGlobalStatusOffline");
            this.itemGlobalStatusOffline.Name = "itemGlobalStatusOffline";
            this.itemGlobalStatusOffline.Tag = "Offline";
            this.itemGlobalStatusOffline.Click += new System.EventHandler(this.itemGlobalStatus_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // itemExit2
            // 
            this.itemExit2.Image = global::MainModule.Properties.Resources.Close_14;
            resources.ApplyResources(this.itemExit2, "itemExit2");
            this.itemExit2.Name = "itemExit2";
            this.itemExit2.Click += new System.EventHandler(this.itemExit_Click);
            // 
            // menuItemPresence
            // 
            this.menuItemPresence.DropDown = this.menuGlobalPresence;
            this.menuItemPresence.Name = "menuItemPresence";
            this.menuItemPresence.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemPresence, "menuItemPresence");
            // 
            // itemOptions
            // 
            this.itemOptions.DropDown = this.menuOptions;
            resources.ApplyResources(this.itemOptions, "itemOptions");
            this.itemOptions.Name = "itemOptions";
            // 
            // menuOptions
            // 
            resources.ApplyResources(this.menuOptions, "menuOptions");
            this.menuOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemView,
            this.itemLayout,
            this.itemThemes,
            this.itemFillStyles,
            this.itemRenderMode,
            this.itemContactsView,
            this.toolStripSeparator13,
            this.itemAppSettings});
            this.menuOptions.Name = "menuOptions";
            this.menuOptions.OwnerItem = this.itemOptions;
            this.menuOptions.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuOptions.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemView
            // 
            this.itemView.DropDown = this.menuView;
            this.itemView.Name = "itemView";
            resources.ApplyResources(this.itemView, "itemView");
            // 
            // menuView
            // 
            resources.ApplyResources(this.menuView, "menuView");
            this.menuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemShowMenuBar,
            this.itemShowAccountBar,
            this.itemShowTopToolbar,
            this.itemShowBottomToolbar});
            this.menuView.Name = "menuView";
            this.menuView.OwnerItem = this.itemView;
            this.menuView.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuView.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemShowMenuBar
            // 
            this.itemShowMenuBar.Name = "itemShowMenuBar";
            resources.ApplyResources(this.itemShowMenuBar, "itemShowMenuBar");
            this.itemShowMenuBar.Click += new System.EventHandler(this.itemShowToolBar_Click);
            // 
            // itemShowAccountBar
            // 
            this.itemShowAccountBar.Checked = true;
            this.itemShowAccountBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemShowAccountBar.Name = "itemShowAccountBar";
            resources.ApplyResources(this.itemShowAccountBar, "itemShowAccountBar");
            this.itemShowAccountBar.Click += new System.EventHandler(this.itemShowToolBar_Click);
            // 
            // itemShowTopToolbar
            // 
            this.itemShowTopToolbar.Name = "itemShowTopToolbar";
            resources.ApplyResources(this.itemShowTopToolbar, "itemShowTopToolbar");
            this.itemShowTopToolbar.Click += new System.EventHandler(this.itemShowToolBar_Click);
            // 
            // itemShowBottomToolbar
            // 
            this.itemShowBottomToolbar.Name = "itemShowBottomToolbar";
            resources.ApplyResources(this.itemShowBottomToolbar, "itemShowBottomToolbar");
            this.itemShowBottomToolbar.Click += new System.EventHandler(this.itemShowToolBar_Click);
            // 
            // itemLayout
            // 
            this.itemLayout.DropDown = this.menuLayout;
            resources.ApplyResources(this.itemLayout, "itemLayout");
            this.itemLayout.Name = "itemLayout";
            // 
            // menuLayout
            // 
            resources.ApplyResources(this.menuLayout, "menuLayout");
            this.menuLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemViewLeftSide,
            this.itemViewRightSide,
            this.toolStripSeparator10,
            this.itemFloatingPanel,
            this.itemClosurePanel,
            this.itemEmbeddedPanel,
            this.itemClassicWindowLarge,
            this.itemClassicWindowNormal});
            this.menuLayout.Name = "menuView";
            this.menuLayout.OwnerItem = this.itemLayout;
            this.menuLayout.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuLayout.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemViewLeftSide
            // 
            this.itemViewLeftSide.CheckOnClick = true;
            this.itemViewLeftSide.Name = "itemViewLeftSide";
            resources.ApplyResources(this.itemViewLeftSide, "itemViewLeftSide");
            this.itemViewLeftSide.Click += new System.EventHandler(this.itemWindowDockSide_Click);
            // 
            // itemViewRightSide
            // 
            this.itemViewRightSide.Checked = true;
            this.itemViewRightSide.CheckOnClick = true;
            this.itemViewRightSide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemViewRightSide.Name = "itemViewRightSide";
            resources.ApplyResources(this.itemViewRightSide, "itemViewRightSide");
            this.itemViewRightSide.Click += new System.EventHandler(this.itemWindowDockSide_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // itemFloatingPanel
            // 
            this.itemFloatingPanel.Name = "itemFloatingPanel";
            resources.ApplyResources(this.itemFloatingPanel, "itemFloatingPanel");
            this.itemFloatingPanel.Tag = "1";
            this.itemFloatingPanel.Click += new System.EventHandler(this.itemDockWindow_Click);
            // 
            // itemClosurePanel
            // 
            resources.ApplyResources(this.itemClosurePanel, "itemClosurePanel");
            this.itemClosurePanel.Name = "itemClosurePanel";
            // 
            // itemEmbeddedPanel
            // 
            resources.ApplyResources(this.itemEmbeddedPanel, "itemEmbeddedPanel");
            this.itemEmbeddedPanel.Name = "itemEmbeddedPanel";
            // 
            // itemClassicWindowLarge
            // 
            this.itemClassicWindowLarge.Name = "itemClassicWindowLarge";
            resources.ApplyResources(this.itemClassicWindowLarge, "itemClassicWindowLarge");
            this.itemClassicWindowLarge.Click += new System.EventHandler(this.itemDockWindow_Click);
            // 
            // itemClassicWindowNormal
            // 
            this.itemClassicWindowNormal.Checked = true;
            this.itemClassicWindowNormal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemClassicWindowNormal.Name = "itemClassicWindowNormal";
            resources.ApplyResources(this.itemClassicWindowNormal, "itemClassicWindowNormal");
            this.itemClassicWindowNormal.Click += new System.EventHandler(this.itemDockWindow_Click);
            // 
            // itemThemes
            // 
            this.itemThemes.DropDown = this.menuThemes;
            this.itemThemes.Name = "itemThemes";
            resources.ApplyResources(this.itemThemes, "itemThemes");
            // 
            // menuThemes
            // 
            resources.ApplyResources(this.menuThemes, "menuThemes");
            this.menuThemes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSystemTheme});
            this.menuThemes.Name = "menuRenderMode";
            this.menuThemes.OwnerItem = this.itemThemes;
            this.menuThemes.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            this.menuThemes.MouseLeave += new System.EventHandler(this.menuThemes_MouseLeave);
            // 
            // itemSystemTheme
            // 
            this.itemSystemTheme.Name = "itemSystemTheme";
            resources.ApplyResources(this.itemSystemTheme, "itemSystemTheme");
            // 
            // itemFillStyles
            // 
            this.itemFillStyles.DropDown = this.menuFillStyles;
            this.itemFillStyles.Name = "itemFillStyles";
            resources.ApplyResources(this.itemFillStyles, "itemFillStyles");
            // 
            // menuFillStyles
            // 
            resources.ApplyResources(this.menuFillStyles, "menuFillStyles");
            this.menuFillStyles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemApplyStylesToMenus,
            this.toolStripSeparator12});
            this.menuFillStyles.Name = "menuRenderMode";
            this.menuFillStyles.OwnerItem = this.itemFillStyles;
            this.menuFillStyles.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuFillStyles.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            this.menuFillStyles.MouseLeave += new System.EventHandler(this.menuThemes_MouseLeave);
            // 
            // itemApplyStylesToMenus
            // 
            this.itemApplyStylesToMenus.Name = "itemApplyStylesToMenus";
            resources.ApplyResources(this.itemApplyStylesToMenus, "itemApplyStylesToMenus");
            this.itemApplyStylesToMenus.Click += new System.EventHandler(this.itemApplyStylesToMenus_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // itemRenderMode
            // 
            this.itemRenderMode.DropDown = this.menuRenderMode;
            this.itemRenderMode.Name = "itemRenderMode";
            resources.ApplyResources(this.itemRenderMode, "itemRenderMode");
            // 
            // menuRenderMode
            // 
            resources.ApplyResources(this.menuRenderMode, "menuRenderMode");
            this.menuRenderMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemRenderModeSystem,
            this.itemRenderModeOffice2003});
            this.menuRenderMode.Name = "menuRenderMode";
            this.menuRenderMode.OwnerItem = this.itemRenderMode;
            this.menuRenderMode.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuRenderMode.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            this.menuRenderMode.MouseLeave += new System.EventHandler(this.menuThemes_MouseLeave);
            // 
            // itemRenderModeSystem
            // 
            this.itemRenderModeSystem.Name = "itemRenderModeSystem";
            resources.ApplyResources(this.itemRenderModeSystem, "itemRenderModeSystem");
            this.itemRenderModeSystem.MouseEnter += new System.EventHandler(this.itemRenderMode_MouseEnter);
            this.itemRenderModeSystem.Click += new System.EventHandler(this.itemRenderMode_Click);
            // 
            // itemRenderModeOffice2003
            // 
            this.itemRenderModeOffice2003.Checked = true;
            this.itemRenderModeOffice2003.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemRenderModeOffice2003.Name = "itemRenderModeOffice2003";
            resources.ApplyResources(this.itemRenderModeOffice2003, "itemRenderModeOffice2003");
            this.itemRenderModeOffice2003.MouseEnter += new System.EventHandler(this.itemRenderMode_MouseEnter);
            this.itemRenderModeOffice2003.Click += new System.EventHandler(this.itemRenderMode_Click);
            // 
            // itemContactsView
            // 
            this.itemContactsView.DropDown = this.menuContactsView;
            this.itemContactsView.Name = "itemContactsView";
            resources.ApplyResources(this.itemContactsView, "itemContactsView");
            // 
            // menuContactsView
            // 
            resources.ApplyResources(this.menuContactsView, "menuContactsView");
            this.menuContactsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemShowGroups,
            this.itemShowOfflineContacts,
            this.itemShowHiddenContacts});
            this.menuContactsView.Name = "menuRenderMode";
            this.menuContactsView.OwnerItem = this.itemContactsView;
            this.menuContactsView.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuContactsView.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemShowGroups
            // 
            this.itemShowGroups.Checked = true;
            this.itemShowGroups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemShowGroups.Name = "itemShowGroups";
            resources.ApplyResources(this.itemShowGroups, "itemShowGroups");
            this.itemShowGroups.Click += new System.EventHandler(this.itemContactsView_Click);
            // 
            // itemShowOfflineContacts
            // 
            this.itemShowOfflineContacts.Checked = true;
            this.itemShowOfflineContacts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemShowOfflineContacts.Name = "itemShowOfflineContacts";
            resources.ApplyResources(this.itemShowOfflineContacts, "itemShowOfflineContacts");
            this.itemShowOfflineContacts.Click += new System.EventHandler(this.itemContactsView_Click);
            // 
            // itemShowHiddenContacts
            // 
            this.itemShowHiddenContacts.Checked = true;
            this.itemShowHiddenContacts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemShowHiddenContacts.Name = "itemShowHiddenContacts";
            resources.ApplyResources(this.itemShowHiddenContacts, "itemShowHiddenContacts");
            this.itemShowHiddenContacts.Click += new System.EventHandler(this.itemContactsView_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // itemAppSettings
            // 
            this.itemAppSettings.Image = global::MainModule.Properties.Resources.Gear16_3;
            resources.ApplyResources(this.itemAppSettings, "itemAppSettings");
            this.itemAppSettings.Name = "itemAppSettings";
            this.itemAppSettings.Click += new System.EventHandler(this.itemMoreOptions_Click);
            // 
            // menuItemOptions
            // 
            this.menuItemOptions.DropDown = this.menuOptions;
            this.menuItemOptions.Name = "menuItemOptions";
            this.menuItemOptions.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemOptions, "menuItemOptions");
            // 
            // itemSessions
            // 
            this.itemSessions.DropDown = this.menuSessions;
            resources.ApplyResources(this.itemSessions, "itemSessions");
            this.itemSessions.Name = "itemSessions";
            // 
            // menuSessions
            // 
            resources.ApplyResources(this.menuSessions, "menuSessions");
            this.menuSessions.Name = "menuRenderMode";
            this.menuSessions.OwnerItem = this.itemSessions;
            this.menuSessions.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuSessions.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // menuItemSessions
            // 
            this.menuItemSessions.DropDown = this.menuSessions;
            resources.ApplyResources(this.menuItemSessions, "menuItemSessions");
            this.menuItemSessions.Name = "menuItemSessions";
            this.menuItemSessions.Padding = new System.Windows.Forms.Padding(0);
            // 
            // itemEventLog
            // 
            this.itemEventLog.Image = global::MainModule.Properties.Resources.HistoryFolder_S_18;
            resources.ApplyResources(this.itemEventLog, "itemEventLog");
            this.itemEventLog.Name = "itemEventLog";
            this.itemEventLog.Click += new System.EventHandler(this.itemSystemLog_Click);
            // 
            // itemSupport
            // 
            this.itemSupport.DropDown = this.menuHelp;
            resources.ApplyResources(this.itemSupport, "itemSupport");
            this.itemSupport.Name = "itemSupport";
            // 
            // menuHelp
            // 
            resources.ApplyResources(this.menuHelp, "menuHelp");
            this.menuHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemJoinUs,
            this.itemOurWebsite,
            this.itemSeparator19,
            this.itemAbout});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.OwnerItem = this.itemSupport;
            this.menuHelp.Paint += new System.Windows.Forms.PaintEventHandler(this.menu_Paint);
            this.menuHelp.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // itemJoinUs
            // 
            this.itemJoinUs.Image = global::MainModule.Properties.Resources.Favourite_S_16;
            resources.ApplyResources(this.itemJoinUs, "itemJoinUs");
            this.itemJoinUs.Name = "itemJoinUs";
            this.itemJoinUs.Click += new System.EventHandler(this.itemWebsite_Click);
            // 
            // itemOurWebsite
            // 
            this.itemOurWebsite.Image = global::MainModule.Properties.Resources.Earth_16;
            resources.ApplyResources(this.itemOurWebsite, "itemOurWebsite");
            this.itemOurWebsite.Name = "itemOurWebsite";
            this.itemOurWebsite.Click += new System.EventHandler(this.itemWebsite_Click);
            // 
            // itemSeparator19
            // 
            this.itemSeparator19.Name = "itemSeparator19";
            resources.ApplyResources(this.itemSeparator19, "itemSeparator19");
            // 
            // itemAbout
            // 
            resources.ApplyResources(this.itemAbout, "itemAbout");
            this.itemAbout.Name = "itemAbout";
            this.itemAbout.Click += new System.EventHandler(this.itemAbout_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DropDown = this.menuHelp;
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // itemExit
            // 
            this.itemExit.Image = global::MainModule.Properties.Resources.Close_14;
            resources.ApplyResources(this.itemExit, "itemExit");
            this.itemExit.Name = "itemExit";
            this.itemExit.Click += new System.EventHandler(this.itemExit_Click);
            // 
            // menuItemProfile
            // 
            this.menuItemProfile.DropDown = this.menuProfile;
            this.menuItemProfile.Name = "menuItemProfile";
            this.menuItemProfile.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemProfile, "menuItemProfile");
            // 
            // menuItemContacts
            // 
            this.menuItemContacts.DropDown = this.menuContacts;
            this.menuItemContacts.Name = "menuItemContacts";
            this.menuItemContacts.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemContacts, "menuItemContacts");
            // 
            // buttonPresence
            // 
            this.buttonPresence.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonPresence.AutoToolTip = false;
            this.buttonPresence.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonPresence, "buttonPresence");
            this.buttonPresence.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonPresence.DropDown = this.menuGlobalPresence;
            this.buttonPresence.Image = global::MainModule.Properties.Resources.GrayCheck_14;
            this.buttonPresence.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPresence.Name = "buttonPresence";
            this.buttonPresence.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.buttonPresence.Padding = new System.Windows.Forms.Padding(1, 0, 2, 0);
            this.buttonPresence.Paint += new System.Windows.Forms.PaintEventHandler(this.controlButton_Paint);
            // 
            // itemMainMenu
            // 
            this.itemMainMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.itemMainMenu.DropDown = this.menuMain;
            this.itemMainMenu.Image = global::MainModule.Properties.Resources.DropDownArrow2;
            resources.ApplyResources(this.itemMainMenu, "itemMainMenu");
            this.itemMainMenu.Name = "itemMainMenu";
            this.itemMainMenu.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            // 
            // buttonServiceMenu
            // 
            this.buttonServiceMenu.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.buttonServiceMenu.AutoToolTip = false;
            this.buttonServiceMenu.BackColor = System.Drawing.Color.Transparent;
            this.buttonServiceMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonServiceMenu.Image = global::MainModule.Properties.Resources.Earth_16;
            resources.ApplyResources(this.buttonServiceMenu, "buttonServiceMenu");
            this.buttonServiceMenu.Margin = new System.Windows.Forms.Padding(0);
            this.buttonServiceMenu.Name = "buttonServiceMenu";
            this.buttonServiceMenu.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonServiceMenu.Paint += new System.Windows.Forms.PaintEventHandler(this.controlButton_Paint);
            // 
            // menuItemPersonal
            // 
            this.menuItemPersonal.Name = "menuItemPersonal";
            this.menuItemPersonal.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemPersonal, "menuItemPersonal");
            // 
            // itemNewChat
            // 
            this.itemNewChat.Name = "itemNewChat";
            resources.ApplyResources(this.itemNewChat, "itemNewChat");
            // 
            // itemNewVoiceCall
            // 
            this.itemNewVoiceCall.Name = "itemNewVoiceCall";
            resources.ApplyResources(this.itemNewVoiceCall, "itemNewVoiceCall");
            // 
            // itemNewVideoCall
            // 
            this.itemNewVideoCall.Name = "itemNewVideoCall";
            resources.ApplyResources(this.itemNewVideoCall, "itemNewVideoCall");
            // 
            // itemNewPhoneCall
            // 
            this.itemNewPhoneCall.Name = "itemNewPhoneCall";
            resources.ApplyResources(this.itemNewPhoneCall, "itemNewPhoneCall");
            // 
            // itemNewDesktopShare
            // 
            this.itemNewDesktopShare.Name = "itemNewDesktopShare";
            resources.ApplyResources(this.itemNewDesktopShare, "itemNewDesktopShare");
            // 
            // itemSeparator5
            // 
            this.itemSeparator5.Name = "itemSeparator5";
            resources.ApplyResources(this.itemSeparator5, "itemSeparator5");
            // 
            // itemNewVideoTranslation
            // 
            this.itemNewVideoTranslation.Name = "itemNewVideoTranslation";
            resources.ApplyResources(this.itemNewVideoTranslation, "itemNewVideoTranslation");
            // 
            // itemNewRadioTranslation
            // 
            this.itemNewRadioTranslation.Name = "itemNewRadioTranslation";
            resources.ApplyResources(this.itemNewRadioTranslation, "itemNewRadioTranslation");
            // 
            // toolStripTop
            // 
            resources.ApplyResources(this.toolStripTop, "toolStripTop");
            this.toolStripTop.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::MainModule.Properties.Settings.Default, "ShowMainWindowTopToolbar", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStripTop.Enabled = global::MainModule.Properties.Settings.Default.ShowMainWindowTopToolbar;
            this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonProfile,
            this.buttonPresence,
            this.labelAccount});
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.ShowItemToolTips = false;
            this.toolStripTop.Stretch = true;
            this.toolStripTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseUp);
            this.toolStripTop.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_Paint);
            this.toolStripTop.EnabledChanged += new System.EventHandler(this.toolStrip_EnabledChanged);
            // 
            // labelAccount
            // 
            this.labelAccount.ActiveLinkColor = System.Drawing.Color.Blue;
            this.labelAccount.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelAccount, "labelAccount");
            this.labelAccount.ForeColor = System.Drawing.Color.LightSlateGray;
            this.labelAccount.LinkColor = System.Drawing.Color.LightSlateGray;
            this.labelAccount.Margin = new System.Windows.Forms.Padding(3, 4, 0, 2);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.VisitedLinkColor = System.Drawing.Color.LightSlateGray;
            this.labelAccount.MouseEnter += new System.EventHandler(this.toolStripLabel_MouseEnter);
            this.labelAccount.MouseLeave += new System.EventHandler(this.toolStripLabel_MouseLeave);
            this.labelAccount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelAccountName_MouseDown);
            // 
            // toolStripBottom
            // 
            resources.ApplyResources(this.toolStripBottom, "toolStripBottom");
            this.toolStripBottom.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::MainModule.Properties.Settings.Default, "ShowMainWindowBottomToolbar", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStripBottom.Enabled = global::MainModule.Properties.Settings.Default.ShowMainWindowBottomToolbar;
            this.toolStripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonContactList,
            this.buttonSearch,
            this.buttonServiceMenu});
            this.toolStripBottom.Name = "toolStripBottom";
            this.toolStripBottom.ShowItemToolTips = false;
            this.toolStripBottom.Stretch = true;
            this.toolStripBottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseUp);
            this.toolStripBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_Paint);
            this.toolStripBottom.EnabledChanged += new System.EventHandler(this.toolStrip_EnabledChanged);
            // 
            // buttonSearch
            // 
            this.buttonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonSearch.Image = global::MainModule.Properties.Resources.Magnifier_S_H18;
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.buttonSearch.Click += new System.EventHandler(this.itemPeopleSearch_Click);
            // 
            // menuAppMain
            // 
            this.menuAppMain.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", global::MainModule.Properties.Settings.Default, "ShowMainWindowMenuBar", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.menuAppMain.Enabled = global::MainModule.Properties.Settings.Default.ShowMainWindowMenuBar;
            this.menuAppMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemMainMenu,
            this.menuItemProfile,
            this.menuItemPersonal,
            this.menuItemContacts,
            this.menuItemOptions,
            this.menuItemPresence,
            this.menuItemSessions,
            this.menuItemEventLog,
            this.menuItemHelp});
            resources.ApplyResources(this.menuAppMain, "menuAppMain");
            this.menuAppMain.Name = "menuAppMain";
            this.menuAppMain.Paint += new System.Windows.Forms.PaintEventHandler(this.menuAppMain_Paint);
            this.menuAppMain.EnabledChanged += new System.EventHandler(this.toolStrip_EnabledChanged);
            this.menuAppMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseUp);
            // 
            // menuItemEventLog
            // 
            this.menuItemEventLog.Name = "menuItemEventLog";
            this.menuItemEventLog.Padding = new System.Windows.Forms.Padding(0);
            resources.ApplyResources(this.menuItemEventLog, "menuItemEventLog");
            this.menuItemEventLog.Click += new System.EventHandler(this.itemSystemLog_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarImage,
            this.statusBarLabel});
            this.statusBar.Name = "statusBar";
            this.statusBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseUp);
            this.statusBar.Paint += new System.Windows.Forms.PaintEventHandler(this.statusBar_Paint);
            // 
            // statusBarImage
            // 
            this.statusBarImage.BackColor = System.Drawing.Color.Transparent;
            this.statusBarImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.statusBarImage.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.statusBarImage.Image = global::MainModule.Properties.Resources.CheckedCircleGray_S_18_14_;
            resources.ApplyResources(this.statusBarImage, "statusBarImage");
            this.statusBarImage.Margin = new System.Windows.Forms.Padding(1, 2, 0, 1);
            this.statusBarImage.Name = "statusBarImage";
            this.statusBarImage.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.statusBarImage_MouseUp);
            // 
            // statusBarLabel
            // 
            this.statusBarLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusBarLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusBarLabel.ForeColor = System.Drawing.Color.DarkSlateGray;
            resources.ApplyResources(this.statusBarLabel, "statusBarLabel");
            this.statusBarLabel.Margin = new System.Windows.Forms.Padding(1, 2, 0, 1);
            this.statusBarLabel.Name = "statusBarLabel";
            this.statusBarLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusBarLabel.Spring = true;
            this.statusBarLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.statusBarLabel_MouseUp);
            this.statusBarLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusBarLabel_MouseDown);
            // 
            // toolTipUser
            // 
            this.toolTipUser.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipUser.ToolTipTitle = "Information";
            this.toolTipUser.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipUser_Popup);
            // 
            // panelAppMenuBar
            // 
            this.panelAppMenuBar.BackColor = System.Drawing.Color.Transparent;
            this.panelAppMenuBar.Controls.Add(this.menuAppMain);
            resources.ApplyResources(this.panelAppMenuBar, "panelAppMenuBar");
            this.panelAppMenuBar.MaximumSize = new System.Drawing.Size(0, 24);
            this.panelAppMenuBar.Name = "panelAppMenuBar";
            this.panelAppMenuBar.Paint += new System.Windows.Forms.PaintEventHandler(this.menuAppMain_Paint);
            // 
            // panelTopToolbar
            // 
            this.panelTopToolbar.BackColor = System.Drawing.Color.Transparent;
            this.panelTopToolbar.Controls.Add(this.toolStripTop);
            resources.ApplyResources(this.panelTopToolbar, "panelTopToolbar");
            this.panelTopToolbar.MaximumSize = new System.Drawing.Size(0, 29);
            this.panelTopToolbar.Name = "panelTopToolbar";
            this.panelTopToolbar.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_Paint);
            // 
            // panelBottomToolbar
            // 
            this.panelBottomToolbar.BackColor = System.Drawing.Color.Transparent;
            this.panelBottomToolbar.Controls.Add(this.toolStripBottom);
            resources.ApplyResources(this.panelBottomToolbar, "panelBottomToolbar");
            this.panelBottomToolbar.MaximumSize = new System.Drawing.Size(0, 29);
            this.panelBottomToolbar.Name = "panelBottomToolbar";
            this.panelBottomToolbar.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_Paint);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutMainView);
            this.Controls.Add(this.panelAccountBar);
            this.Controls.Add(this.panelTopToolbar);
            this.Controls.Add(this.panelAppMenuBar);
            this.Controls.Add(this.panelBottomToolbar);
            this.Controls.Add(this.statusBar);
            this.DataBindings.Add(new System.Windows.Forms.Binding("ScreenSnap", global::MainModule.Properties.Settings.Default, "ScreenSnap", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuAppMain;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainWindow";
            this.Opacity = 0D;
            this.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ScreenSnap = global::MainModule.Properties.Settings.Default.ScreenSnap;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.window_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.window_Closing);
            this.WindowsThemeChanged += new System.EventHandler(this.window_WindowsThemeChanged);
            this.NCLMouseDClick += new System.EventHandler(this.window_NCLMouseDClick);
            this.LocationChanged += new System.EventHandler(this.window_LocationChanged);
            this.SystemMenu += new System.ComponentModel.CancelEventHandler(this.window_SystemMenu);
            this.VisibleChanged += new System.EventHandler(this.window_VisibleChanged);
            this.Deactivation += new System.EventHandler<System.Custom.Window.ActivationEventArgs>(this.window_Deactivation);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.window_KeyDown);
            this.Shown += new System.EventHandler(this.window_Shown);
            this.tableLayoutMainView.ResumeLayout(false);
            this.panelAccountBar.ResumeLayout(false);
            this.tableLayoutAccountBar.ResumeLayout(false);
            this.panelInfoBar.ResumeLayout(false);
            this.panelInfoBar.PerformLayout();
            this.panelUserpic.ResumeLayout(false);
            this.menuMain.ResumeLayout(false);
            this.menuProfile.ResumeLayout(false);
            this.menuContacts.ResumeLayout(false);
            this.menuGlobalPresence.ResumeLayout(false);
            this.menuPresence.ResumeLayout(false);
            this.menuOptions.ResumeLayout(false);
            this.menuView.ResumeLayout(false);
            this.menuLayout.ResumeLayout(false);
            this.menuThemes.ResumeLayout(false);
            this.menuFillStyles.ResumeLayout(false);
            this.menuRenderMode.ResumeLayout(false);
            this.menuContactsView.ResumeLayout(false);
            this.menuHelp.ResumeLayout(false);
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.toolStripBottom.ResumeLayout(false);
            this.toolStripBottom.PerformLayout();
            this.menuAppMain.ResumeLayout(false);
            this.menuAppMain.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.panelAppMenuBar.ResumeLayout(false);
            this.panelAppMenuBar.PerformLayout();
            this.panelTopToolbar.ResumeLayout(false);
            this.panelBottomToolbar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
