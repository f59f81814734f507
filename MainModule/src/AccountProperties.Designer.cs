namespace MainModule {
    public partial class AccountProperties {
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

            System.Windows.Forms.Button buttonApplyPassword;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountProperties));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSummary = new System.Windows.Forms.TabPage();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.panelSummaryBodyBorder = new System.Windows.Forms.Panel();
            this.panelSummaryBody = new System.Windows.Forms.Panel();
            this.paneSummaryTextBoxBase = new System.Windows.Forms.Panel();
            this.richTextBoxSummary = new System.Windows.Forms.RichTextBox();
            this.paneSummaryPictureBoxBase = new System.Windows.Forms.Panel();
            this.labelProfileUrl = new System.Windows.Forms.Label();
            this.buttonZoom = new System.Windows.Forms.Button();
            this.paneSummaryPictureBoxBorder1 = new System.Windows.Forms.Panel();
            this.paneSummaryPictureBoxBorder2 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelSummaryHeaderBorder = new System.Windows.Forms.Panel();
            this.panelSummaryHeader = new System.Windows.Forms.Panel();
            this.labelSummaryButton = new System.Windows.Forms.Label();
            this.labelSummaryCaption = new System.Windows.Forms.Label();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.panelMiscInfo = new System.Windows.Forms.Panel();
            this.panelMiscInfoBodyBorder = new System.Windows.Forms.Panel();
            this.panelMiscInfoBody = new System.Windows.Forms.Panel();
            this.groupBoxAbout = new System.Windows.Forms.GroupBox();
            this.textBoxAbout = new System.Windows.Forms.TextBox();
            this.panelMiscInfoHeaderBorder = new System.Windows.Forms.Panel();
            this.panelMiscInfoHeader = new System.Windows.Forms.Panel();
            this.labelMiscInfoButton = new System.Windows.Forms.Label();
            this.labelMiscInfoCaption = new System.Windows.Forms.Label();
            this.panelWorkInfo = new System.Windows.Forms.Panel();
            this.panelWorkInfoBodyBorder = new System.Windows.Forms.Panel();
            this.panelWorkInfoBody = new System.Windows.Forms.Panel();
            this.textBoxRole = new System.Windows.Forms.TextBox();
            this.textBoxDepartment = new System.Windows.Forms.TextBox();
            this.labelRole = new System.Windows.Forms.Label();
            this.labelDepartment = new System.Windows.Forms.Label();
            this.textBoxOrganization = new System.Windows.Forms.TextBox();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.comboBoxWorkCountry = new System.Windows.Forms.ComboBox();
            this.labelWorkCountry = new System.Windows.Forms.Label();
            this.textBoxWorkUrl = new System.Windows.Forms.TextBox();
            this.labelWorkAddress = new System.Windows.Forms.Label();
            this.labelWorkCity = new System.Windows.Forms.Label();
            this.labelWorkUrl = new System.Windows.Forms.Label();
            this.textBoxWorkAddress = new System.Windows.Forms.TextBox();
            this.textBoxWorkCity = new System.Windows.Forms.TextBox();
            this.textBoxFax = new System.Windows.Forms.TextBox();
            this.labelFax = new System.Windows.Forms.Label();
            this.textBoxWorkPhone = new System.Windows.Forms.TextBox();
            this.labelWorkPhone = new System.Windows.Forms.Label();
            this.textBoxWorkEmail = new System.Windows.Forms.TextBox();
            this.labelWorkEmail = new System.Windows.Forms.Label();
            this.panelWorkInfoHeaderBorder = new System.Windows.Forms.Panel();
            this.panelWorkInfoHeader = new System.Windows.Forms.Panel();
            this.labelWorkInfoButton = new System.Windows.Forms.Label();
            this.labelWorkInfoCaption = new System.Windows.Forms.Label();
            this.panelPersonalInfo = new System.Windows.Forms.Panel();
            this.panelPersonalInfoBodyBorder = new System.Windows.Forms.Panel();
            this.panelPersonalInfoBody = new System.Windows.Forms.Panel();
            this.buttonResetUserpic = new System.Windows.Forms.Button();
            this.labelWebEdit = new System.Windows.Forms.Label();
            this.panePictureBoxBorder1 = new System.Windows.Forms.Panel();
            this.panePictureBoxBorder2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBoxGender = new System.Windows.Forms.ComboBox();
            this.labelGender = new System.Windows.Forms.Label();
            this.textBoxNickname = new System.Windows.Forms.TextBox();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.labelNickname = new System.Windows.Forms.Label();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.textBoxCustomName = new System.Windows.Forms.TextBox();
            this.labelLogin = new System.Windows.Forms.Label();
            this.labelEditConfig = new System.Windows.Forms.Label();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.comboBoxMonth = new System.Windows.Forms.ComboBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.labelCountry = new System.Windows.Forms.Label();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.comboBoxDay = new System.Windows.Forms.ComboBox();
            this.labelCity = new System.Windows.Forms.Label();
            this.labelBirthday = new System.Windows.Forms.Label();
            this.labelUrl = new System.Windows.Forms.Label();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.textBoxFullName = new System.Windows.Forms.TextBox();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.labelFullName = new System.Windows.Forms.Label();
            this.labelPhone = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxLogin = new System.Windows.Forms.TextBox();
            this.panelPersonalInfoHeaderBorder = new System.Windows.Forms.Panel();
            this.panelPersonalInfoHeader = new System.Windows.Forms.Panel();
            this.labelPersonalInfoButton = new System.Windows.Forms.Label();
            this.labelPersonalInfoCaption = new System.Windows.Forms.Label();
            this.tabPagePrivacy = new System.Windows.Forms.TabPage();
            this.panelPasswordSettings = new System.Windows.Forms.Panel();
            this.panelPasswordSettingsBodyBorder = new System.Windows.Forms.Panel();
            this.panelPasswordSettingsBody = new System.Windows.Forms.Panel();
            this.panelPasswordSettingsChangePassword = new System.Windows.Forms.Panel();
            this.buttonCancelChangePassword = new System.Windows.Forms.Button();
            this.textBoxOldPassword = new System.Windows.Forms.TextBox();
            this.labelOldPassword = new System.Windows.Forms.Label();
            this.textBoxNewPassword = new System.Windows.Forms.TextBox();
            this.labelNewPassword = new System.Windows.Forms.Label();
            this.labelPasswordComment = new System.Windows.Forms.Label();
            this.textBoxConfirmPassword = new System.Windows.Forms.TextBox();
            this.labelConfirmPassword = new System.Windows.Forms.Label();
            this.panelPasswordSettingsMain = new System.Windows.Forms.Panel();
            this.checkBoxRememberPassword = new System.Windows.Forms.CheckBox();
            this.buttonChangePassword = new System.Windows.Forms.Button();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.panelPasswordSettingsHeaderBorder = new System.Windows.Forms.Panel();
            this.panelPasswordSettingsHeader = new System.Windows.Forms.Panel();
            this.labelPasswordSettingsButton = new System.Windows.Forms.Label();
            this.labelPasswordSettingsCaption = new System.Windows.Forms.Label();
            this.panelContactsPolicy = new System.Windows.Forms.Panel();
            this.panelContactsPolicyBodyBorder = new System.Windows.Forms.Panel();
            this.panelContactsPolicyBody = new System.Windows.Forms.Panel();
            this.groupBoxVipContactsPolicy = new System.Windows.Forms.GroupBox();
            this.comboBoxVipInvitationRule = new System.Windows.Forms.ComboBox();
            this.bindingVipInvitationRule = new System.Windows.Forms.BindingSource(this.components);
            this.dataSetComboValues = new System.Data.DataSet();
            this.dataTablePolicyValues = new System.Data.DataTable();
            this.dataColumnPolicyValue = new System.Data.DataColumn();
            this.dataColumnPolicyText = new System.Data.DataColumn();
            this.dataTablePrivacyValues = new System.Data.DataTable();
            this.dataColumnPrivacyValue = new System.Data.DataColumn();
            this.dataColumnPrivacyText = new System.Data.DataColumn();
            this.dataTableStatusValues = new System.Data.DataTable();
            this.dataColumnStatusValue = new System.Data.DataColumn();
            this.dataColumnStatusText = new System.Data.DataColumn();
            this.labelVipContactsRule = new System.Windows.Forms.Label();
            this.groupBoxMyContactsPolicy = new System.Windows.Forms.GroupBox();
            this.comboBoxMyContactsInvitationRule = new System.Windows.Forms.ComboBox();
            this.bindingMyContactsInvitationRule = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxMyContactsMessageRule = new System.Windows.Forms.ComboBox();
            this.bindingMyContactsMessageRule = new System.Windows.Forms.BindingSource(this.components);
            this.labelMyContactsInteraction = new System.Windows.Forms.Label();
            this.labelMyContactsMessage = new System.Windows.Forms.Label();
            this.groupBoxUnknownUsersPolicy = new System.Windows.Forms.GroupBox();
            this.comboBoxUnknownUserInvitationRule = new System.Windows.Forms.ComboBox();
            this.bindingUnknownUserInvitationRule = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxUnknownUserMessageRule = new System.Windows.Forms.ComboBox();
            this.bindingUnknownUserMessageRule = new System.Windows.Forms.BindingSource(this.components);
            this.labelUnknownUserInteraction = new System.Windows.Forms.Label();
            this.labelUnknownUserMessage = new System.Windows.Forms.Label();
            this.panelContactsPolicyBasics = new System.Windows.Forms.Panel();
            this.labelCommonPrivacy = new System.Windows.Forms.Label();
            this.linkPrivacyDetails = new System.Windows.Forms.Label();
            this.checkBoxInvitationRuleBlock = new System.Windows.Forms.CheckBox();
            this.checkBoxOverrideCommonPrivacy = new System.Windows.Forms.CheckBox();
            this.checkBoxMessageRuleBlock = new System.Windows.Forms.CheckBox();
            this.panelContactsPolicyHeaderBorder = new System.Windows.Forms.Panel();
            this.panelContactsPolicyHeader = new System.Windows.Forms.Panel();
            this.labelContactsPolicyCaption = new System.Windows.Forms.Label();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.panelEditConfig = new System.Windows.Forms.Panel();
            this.panelEditConfigBodyBorder = new System.Windows.Forms.Panel();
            this.panelEditConfigBody = new System.Windows.Forms.Panel();
            this.buttonEditConfig = new System.Windows.Forms.Button();
            this.labelEditConfigComment = new System.Windows.Forms.Label();
            this.panelEditConfigHeaderBorder = new System.Windows.Forms.Panel();
            this.panelEditConfigHeader = new System.Windows.Forms.Panel();
            this.labelEditConfigCaption = new System.Windows.Forms.Label();
            this.panelPresence = new System.Windows.Forms.Panel();
            this.panelPresenceBodyBorder = new System.Windows.Forms.Panel();
            this.panelPresenceBody = new System.Windows.Forms.Panel();
            this.labelUseCommonSettings = new System.Windows.Forms.Label();
            this.labelStartupStatus = new System.Windows.Forms.Label();
            this.labelNaTimeoutMinutes = new System.Windows.Forms.Label();
            this.labelAwayTimeoutMinutes = new System.Windows.Forms.Label();
            this.labelLogonDelayMinutes = new System.Windows.Forms.Label();
            this.comboBoxStartupStatus = new System.Windows.Forms.ComboBox();
            this.bindingStatus = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxNaTimeout = new System.Windows.Forms.ComboBox();
            this.comboBoxAwayTimeout = new System.Windows.Forms.ComboBox();
            this.comboBoxLogonDelay = new System.Windows.Forms.ComboBox();
            this.checkBoxNaTimeout = new System.Windows.Forms.CheckBox();
            this.checkBoxAwayTimeout = new System.Windows.Forms.CheckBox();
            this.checkBoxLogonDelay = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoLogon = new System.Windows.Forms.CheckBox();
            this.panelPresenceHeaderBorder = new System.Windows.Forms.Panel();
            this.panelPresenceHeader = new System.Windows.Forms.Panel();
            this.labelPresenceCaption = new System.Windows.Forms.Label();
            this.bindingShowEmail = new System.Windows.Forms.BindingSource(this.components);
            this.bindingShowPhone = new System.Windows.Forms.BindingSource(this.components);
            this.bindingShowBirthday = new System.Windows.Forms.BindingSource(this.components);
            this.bindingShowFullName = new System.Windows.Forms.BindingSource(this.components);
            this.bindingShowPresence = new System.Windows.Forms.BindingSource(this.components);
            this.bindingShowFamilyStatus = new System.Windows.Forms.BindingSource(this.components);
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelSaving = new System.Windows.Forms.Panel();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panelBase = new System.Windows.Forms.Panel();
            this.panelTab = new System.Windows.Forms.Panel();
            buttonApplyPassword = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageSummary.SuspendLayout();
            this.panelSummary.SuspendLayout();
            this.panelSummaryBodyBorder.SuspendLayout();
            this.panelSummaryBody.SuspendLayout();
            this.paneSummaryTextBoxBase.SuspendLayout();
            this.paneSummaryPictureBoxBase.SuspendLayout();
            this.paneSummaryPictureBoxBorder1.SuspendLayout();
            this.paneSummaryPictureBoxBorder2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelSummaryHeaderBorder.SuspendLayout();
            this.panelSummaryHeader.SuspendLayout();
            this.tabPageInfo.SuspendLayout();
            this.panelMiscInfo.SuspendLayout();
            this.panelMiscInfoBodyBorder.SuspendLayout();
            this.panelMiscInfoBody.SuspendLayout();
            this.groupBoxAbout.SuspendLayout();
            this.panelMiscInfoHeaderBorder.SuspendLayout();
            this.panelMiscInfoHeader.SuspendLayout();
            this.panelWorkInfo.SuspendLayout();
            this.panelWorkInfoBodyBorder.SuspendLayout();
            this.panelWorkInfoBody.SuspendLayout();
            this.panelWorkInfoHeaderBorder.SuspendLayout();
            this.panelWorkInfoHeader.SuspendLayout();
            this.panelPersonalInfo.SuspendLayout();
            this.panelPersonalInfoBodyBorder.SuspendLayout();
            this.panelPersonalInfoBody.SuspendLayout();
            this.panePictureBoxBorder1.SuspendLayout();
            this.panePictureBoxBorder2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelPersonalInfoHeaderBorder.SuspendLayout();
            this.panelPersonalInfoHeader.SuspendLayout();
            this.tabPagePrivacy.SuspendLayout();
            this.panelPasswordSettings.SuspendLayout();
            this.panelPasswordSettingsBodyBorder.SuspendLayout();
            this.panelPasswordSettingsBody.SuspendLayout();
            this.panelPasswordSettingsChangePassword.SuspendLayout();
            this.panelPasswordSettingsMain.SuspendLayout();
            this.panelPasswordSettingsHeaderBorder.SuspendLayout();
            this.panelPasswordSettingsHeader.SuspendLayout();
            this.panelContactsPolicy.SuspendLayout();
            this.panelContactsPolicyBodyBorder.SuspendLayout();
            this.panelContactsPolicyBody.SuspendLayout();
            this.groupBoxVipContactsPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingVipInvitationRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetComboValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTablePolicyValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTablePrivacyValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableStatusValues)).BeginInit();
            this.groupBoxMyContactsPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingMyContactsInvitationRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingMyContactsMessageRule)).BeginInit();
            this.groupBoxUnknownUsersPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingUnknownUserInvitationRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingUnknownUserMessageRule)).BeginInit();
            this.panelContactsPolicyBasics.SuspendLayout();
            this.panelContactsPolicyHeaderBorder.SuspendLayout();
            this.panelContactsPolicyHeader.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.panelEditConfig.SuspendLayout();
            this.panelEditConfigBodyBorder.SuspendLayout();
            this.panelEditConfigBody.SuspendLayout();
            this.panelEditConfigHeaderBorder.SuspendLayout();
            this.panelEditConfigHeader.SuspendLayout();
            this.panelPresence.SuspendLayout();
            this.panelPresenceBodyBorder.SuspendLayout();
            this.panelPresenceBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingStatus)).BeginInit();
            this.panelPresenceHeaderBorder.SuspendLayout();
            this.panelPresenceHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowPhone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowBirthday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowFullName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowPresence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowFamilyStatus)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panelBase.SuspendLayout();
            this.panelTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonApplyPassword
            // 
            resources.ApplyResources(buttonApplyPassword, "buttonApplyPassword");
            buttonApplyPassword.AutoEllipsis = true;
            buttonApplyPassword.BackColor = System.Drawing.SystemColors.Control;
            buttonApplyPassword.Name = "buttonApplyPassword";
            buttonApplyPassword.UseVisualStyleBackColor = true;
            buttonApplyPassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSummary);
            this.tabControl.Controls.Add(this.tabPageInfo);
            this.tabControl.Controls.Add(this.tabPagePrivacy);
            this.tabControl.Controls.Add(this.tabPageSettings);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageSummary
            // 
            resources.ApplyResources(this.tabPageSummary, "tabPageSummary");
            this.tabPageSummary.Controls.Add(this.panelSummary);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // panelSummary
            // 
            this.panelSummary.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelSummary, "panelSummary");
            this.panelSummary.Controls.Add(this.panelSummaryBodyBorder);
            this.panelSummary.Controls.Add(this.panelSummaryHeaderBorder);
            this.panelSummary.Name = "panelSummary";
            // 
            // panelSummaryBodyBorder
            // 
            this.panelSummaryBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelSummaryBodyBorder.Controls.Add(this.panelSummaryBody);
            resources.ApplyResources(this.panelSummaryBodyBorder, "panelSummaryBodyBorder");
            this.panelSummaryBodyBorder.Name = "panelSummaryBodyBorder";
            // 
            // panelSummaryBody
            // 
            this.panelSummaryBody.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelSummaryBody.Controls.Add(this.paneSummaryTextBoxBase);
            this.panelSummaryBody.Controls.Add(this.paneSummaryPictureBoxBase);
            resources.ApplyResources(this.panelSummaryBody, "panelSummaryBody");
            this.panelSummaryBody.Name = "panelSummaryBody";
            // 
            // paneSummaryTextBoxBase
            // 
            this.paneSummaryTextBoxBase.BackColor = System.Drawing.Color.Transparent;
            this.paneSummaryTextBoxBase.Controls.Add(this.richTextBoxSummary);
            resources.ApplyResources(this.paneSummaryTextBoxBase, "paneSummaryTextBoxBase");
            this.paneSummaryTextBoxBase.Name = "paneSummaryTextBoxBase";
            // 
            // richTextBoxSummary
            // 
            this.richTextBoxSummary.BackColor = System.Drawing.Color.WhiteSmoke;
            this.richTextBoxSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.richTextBoxSummary, "richTextBoxSummary");
            this.richTextBoxSummary.HideSelection = false;
            this.richTextBoxSummary.Name = "richTextBoxSummary";
            this.richTextBoxSummary.ReadOnly = true;
            this.richTextBoxSummary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.richTextBoxSummary_MouseUp);
            this.richTextBoxSummary.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBoxSummary_LinkClicked);
            // 
            // paneSummaryPictureBoxBase
            // 
            this.paneSummaryPictureBoxBase.BackColor = System.Drawing.Color.Transparent;
            this.paneSummaryPictureBoxBase.Controls.Add(this.labelProfileUrl);
            this.paneSummaryPictureBoxBase.Controls.Add(this.buttonZoom);
            this.paneSummaryPictureBoxBase.Controls.Add(this.paneSummaryPictureBoxBorder1);
            resources.ApplyResources(this.paneSummaryPictureBoxBase, "paneSummaryPictureBoxBase");
            this.paneSummaryPictureBoxBase.Name = "paneSummaryPictureBoxBase";
            // 
            // labelProfileUrl
            // 
            resources.ApplyResources(this.labelProfileUrl, "labelProfileUrl");
            this.labelProfileUrl.BackColor = System.Drawing.Color.Transparent;
            this.labelProfileUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelProfileUrl.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelProfileUrl.Name = "labelProfileUrl";
            this.labelProfileUrl.Click += new System.EventHandler(this.labelProfileUrl_Click);
            // 
            // buttonZoom
            // 
            this.buttonZoom.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonZoom.FlatAppearance.BorderSize = 0;
            this.buttonZoom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.buttonZoom, "buttonZoom");
            this.buttonZoom.Image = global::MainModule.Properties.Resources.ZoomIn;
            this.buttonZoom.Name = "buttonZoom";
            this.buttonZoom.UseVisualStyleBackColor = false;
            this.buttonZoom.Click += new System.EventHandler(this.buttonZoom_Click);
            // 
            // paneSummaryPictureBoxBorder1
            // 
            this.paneSummaryPictureBoxBorder1.BackColor = System.Drawing.Color.Silver;
            this.paneSummaryPictureBoxBorder1.Controls.Add(this.paneSummaryPictureBoxBorder2);
            resources.ApplyResources(this.paneSummaryPictureBoxBorder1, "paneSummaryPictureBoxBorder1");
            this.paneSummaryPictureBoxBorder1.Name = "paneSummaryPictureBoxBorder1";
            // 
            // paneSummaryPictureBoxBorder2
            // 
            this.paneSummaryPictureBoxBorder2.BackColor = System.Drawing.Color.LightGray;
            this.paneSummaryPictureBoxBorder2.Controls.Add(this.pictureBox2);
            resources.ApplyResources(this.paneSummaryPictureBoxBorder2, "paneSummaryPictureBoxBorder2");
            this.paneSummaryPictureBoxBorder2.Name = "paneSummaryPictureBoxBorder2";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.pictureBox2.MouseHover += new System.EventHandler(this.buttonZoom_Click);
            // 
            // panelSummaryHeaderBorder
            // 
            this.panelSummaryHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelSummaryHeaderBorder.Controls.Add(this.panelSummaryHeader);
            resources.ApplyResources(this.panelSummaryHeaderBorder, "panelSummaryHeaderBorder");
            this.panelSummaryHeaderBorder.Name = "panelSummaryHeaderBorder";
            // 
            // panelSummaryHeader
            // 
            this.panelSummaryHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelSummaryHeader, "panelSummaryHeader");
            this.panelSummaryHeader.Controls.Add(this.labelSummaryButton);
            this.panelSummaryHeader.Controls.Add(this.labelSummaryCaption);
            this.panelSummaryHeader.Name = "panelSummaryHeader";
            this.panelSummaryHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            // 
            // labelSummaryButton
            // 
            this.labelSummaryButton.BackColor = System.Drawing.Color.Transparent;
            this.labelSummaryButton.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelSummaryButton, "labelSummaryButton");
            this.labelSummaryButton.Image = global::MainModule.Properties.Resources.Collapse_large;
            this.labelSummaryButton.Name = "labelSummaryButton";
            // 
            // labelSummaryCaption
            // 
            resources.ApplyResources(this.labelSummaryCaption, "labelSummaryCaption");
            this.labelSummaryCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelSummaryCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelSummaryCaption.Name = "labelSummaryCaption";
            // 
            // tabPageInfo
            // 
            resources.ApplyResources(this.tabPageInfo, "tabPageInfo");
            this.tabPageInfo.Controls.Add(this.panelMiscInfo);
            this.tabPageInfo.Controls.Add(this.panelWorkInfo);
            this.tabPageInfo.Controls.Add(this.panelPersonalInfo);
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.UseVisualStyleBackColor = true;
            this.tabPageInfo.Click += new System.EventHandler(this.tabPageInfo_Click);
            this.tabPageInfo.Enter += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // panelMiscInfo
            // 
            this.panelMiscInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelMiscInfo, "panelMiscInfo");
            this.panelMiscInfo.Controls.Add(this.panelMiscInfoBodyBorder);
            this.panelMiscInfo.Controls.Add(this.panelMiscInfoHeaderBorder);
            this.panelMiscInfo.MaximumSize = new System.Drawing.Size(0, 249);
            this.panelMiscInfo.MinimumSize = new System.Drawing.Size(0, 29);
            this.panelMiscInfo.Name = "panelMiscInfo";
            this.panelMiscInfo.Click += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // panelMiscInfoBodyBorder
            // 
            this.panelMiscInfoBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelMiscInfoBodyBorder.Controls.Add(this.panelMiscInfoBody);
            resources.ApplyResources(this.panelMiscInfoBodyBorder, "panelMiscInfoBodyBorder");
            this.panelMiscInfoBodyBorder.Name = "panelMiscInfoBodyBorder";
            // 
            // panelMiscInfoBody
            // 
            this.panelMiscInfoBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelMiscInfoBody.Controls.Add(this.groupBoxAbout);
            resources.ApplyResources(this.panelMiscInfoBody, "panelMiscInfoBody");
            this.panelMiscInfoBody.Name = "panelMiscInfoBody";
            this.panelMiscInfoBody.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            this.panelMiscInfoBody.Click += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // groupBoxAbout
            // 
            this.groupBoxAbout.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxAbout.Controls.Add(this.textBoxAbout);
            resources.ApplyResources(this.groupBoxAbout, "groupBoxAbout");
            this.groupBoxAbout.Name = "groupBoxAbout";
            this.groupBoxAbout.TabStop = false;
            // 
            // textBoxAbout
            // 
            this.textBoxAbout.CausesValidation = false;
            resources.ApplyResources(this.textBoxAbout, "textBoxAbout");
            this.textBoxAbout.Name = "textBoxAbout";
            // 
            // panelMiscInfoHeaderBorder
            // 
            this.panelMiscInfoHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelMiscInfoHeaderBorder.Controls.Add(this.panelMiscInfoHeader);
            resources.ApplyResources(this.panelMiscInfoHeaderBorder, "panelMiscInfoHeaderBorder");
            this.panelMiscInfoHeaderBorder.Name = "panelMiscInfoHeaderBorder";
            // 
            // panelMiscInfoHeader
            // 
            this.panelMiscInfoHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelMiscInfoHeader, "panelMiscInfoHeader");
            this.panelMiscInfoHeader.Controls.Add(this.labelMiscInfoButton);
            this.panelMiscInfoHeader.Controls.Add(this.labelMiscInfoCaption);
            this.panelMiscInfoHeader.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelMiscInfoHeader.Name = "panelMiscInfoHeader";
            this.panelMiscInfoHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            this.panelMiscInfoHeader.Click += new System.EventHandler(this.labelMiscInfoCaption_Click);
            this.panelMiscInfoHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.panelMiscInfoHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // labelMiscInfoButton
            // 
            this.labelMiscInfoButton.BackColor = System.Drawing.Color.Transparent;
            this.labelMiscInfoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelMiscInfoButton, "labelMiscInfoButton");
            this.labelMiscInfoButton.Image = global::MainModule.Properties.Resources.Collapse_large;
            this.labelMiscInfoButton.Name = "labelMiscInfoButton";
            this.labelMiscInfoButton.Click += new System.EventHandler(this.labelMiscInfoCaption_Click);
            // 
            // labelMiscInfoCaption
            // 
            resources.ApplyResources(this.labelMiscInfoCaption, "labelMiscInfoCaption");
            this.labelMiscInfoCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelMiscInfoCaption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMiscInfoCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelMiscInfoCaption.Name = "labelMiscInfoCaption";
            this.labelMiscInfoCaption.Click += new System.EventHandler(this.labelMiscInfoCaption_Click);
            this.labelMiscInfoCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.labelMiscInfoCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // panelWorkInfo
            // 
            this.panelWorkInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelWorkInfo, "panelWorkInfo");
            this.panelWorkInfo.Controls.Add(this.panelWorkInfoBodyBorder);
            this.panelWorkInfo.Controls.Add(this.panelWorkInfoHeaderBorder);
            this.panelWorkInfo.MaximumSize = new System.Drawing.Size(0, 353);
            this.panelWorkInfo.MinimumSize = new System.Drawing.Size(0, 29);
            this.panelWorkInfo.Name = "panelWorkInfo";
            this.panelWorkInfo.Click += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // panelWorkInfoBodyBorder
            // 
            this.panelWorkInfoBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelWorkInfoBodyBorder.Controls.Add(this.panelWorkInfoBody);
            resources.ApplyResources(this.panelWorkInfoBodyBorder, "panelWorkInfoBodyBorder");
            this.panelWorkInfoBodyBorder.Name = "panelWorkInfoBodyBorder";
            // 
            // panelWorkInfoBody
            // 
            this.panelWorkInfoBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelWorkInfoBody.Controls.Add(this.textBoxRole);
            this.panelWorkInfoBody.Controls.Add(this.textBoxDepartment);
            this.panelWorkInfoBody.Controls.Add(this.labelRole);
            this.panelWorkInfoBody.Controls.Add(this.labelDepartment);
            this.panelWorkInfoBody.Controls.Add(this.textBoxOrganization);
            this.panelWorkInfoBody.Controls.Add(this.labelOrganization);
            this.panelWorkInfoBody.Controls.Add(this.comboBoxWorkCountry);
            this.panelWorkInfoBody.Controls.Add(this.labelWorkCountry);
            this.panelWorkInfoBody.Controls.Add(this.textBoxWorkUrl);
            this.panelWorkInfoBody.Controls.Add(this.labelWorkAddress);
            this.panelWorkInfoBody.Controls.Add(this.labelWorkCity);
            this.panelWorkInfoBody.Controls.Add(this.labelWorkUrl);
            this.panelWorkInfoBody.Controls.Add(this.textBoxWorkAddress);
            this.panelWorkInfoBody.Controls.Add(this.textBoxWorkCity);
            this.panelWorkInfoBody.Controls.Add(this.textBoxFax);
            this.panelWorkInfoBody.Controls.Add(this.labelFax);
            this.panelWorkInfoBody.Controls.Add(this.textBoxWorkPhone);
            this.panelWorkInfoBody.Controls.Add(this.labelWorkPhone);
            this.panelWorkInfoBody.Controls.Add(this.textBoxWorkEmail);
            this.panelWorkInfoBody.Controls.Add(this.labelWorkEmail);
            resources.ApplyResources(this.panelWorkInfoBody, "panelWorkInfoBody");
            this.panelWorkInfoBody.Name = "panelWorkInfoBody";
            this.panelWorkInfoBody.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            this.panelWorkInfoBody.Click += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // textBoxRole
            // 
            resources.ApplyResources(this.textBoxRole, "textBoxRole");
            this.textBoxRole.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxRole.Name = "textBoxRole";
            // 
            // textBoxDepartment
            // 
            resources.ApplyResources(this.textBoxDepartment, "textBoxDepartment");
            this.textBoxDepartment.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDepartment.Name = "textBoxDepartment";
            // 
            // labelRole
            // 
            this.labelRole.AutoEllipsis = true;
            this.labelRole.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelRole, "labelRole");
            this.labelRole.Name = "labelRole";
            // 
            // labelDepartment
            // 
            this.labelDepartment.AutoEllipsis = true;
            this.labelDepartment.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelDepartment, "labelDepartment");
            this.labelDepartment.Name = "labelDepartment";
            // 
            // textBoxOrganization
            // 
            resources.ApplyResources(this.textBoxOrganization, "textBoxOrganization");
            this.textBoxOrganization.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxOrganization.Name = "textBoxOrganization";
            // 
            // labelOrganization
            // 
            this.labelOrganization.AutoEllipsis = true;
            this.labelOrganization.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelOrganization, "labelOrganization");
            this.labelOrganization.Name = "labelOrganization";
            // 
            // comboBoxWorkCountry
            // 
            resources.ApplyResources(this.comboBoxWorkCountry, "comboBoxWorkCountry");
            this.comboBoxWorkCountry.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxWorkCountry.FormattingEnabled = true;
            this.comboBoxWorkCountry.Name = "comboBoxWorkCountry";
            // 
            // labelWorkCountry
            // 
            this.labelWorkCountry.AutoEllipsis = true;
            this.labelWorkCountry.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkCountry, "labelWorkCountry");
            this.labelWorkCountry.Name = "labelWorkCountry";
            // 
            // textBoxWorkUrl
            // 
            resources.ApplyResources(this.textBoxWorkUrl, "textBoxWorkUrl");
            this.textBoxWorkUrl.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxWorkUrl.Name = "textBoxWorkUrl";
            // 
            // labelWorkAddress
            // 
            this.labelWorkAddress.AutoEllipsis = true;
            this.labelWorkAddress.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkAddress, "labelWorkAddress");
            this.labelWorkAddress.Name = "labelWorkAddress";
            // 
            // labelWorkCity
            // 
            this.labelWorkCity.AutoEllipsis = true;
            this.labelWorkCity.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkCity, "labelWorkCity");
            this.labelWorkCity.Name = "labelWorkCity";
            // 
            // labelWorkUrl
            // 
            this.labelWorkUrl.AutoEllipsis = true;
            this.labelWorkUrl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkUrl, "labelWorkUrl");
            this.labelWorkUrl.Name = "labelWorkUrl";
            // 
            // textBoxWorkAddress
            // 
            resources.ApplyResources(this.textBoxWorkAddress, "textBoxWorkAddress");
            this.textBoxWorkAddress.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxWorkAddress.CausesValidation = false;
            this.textBoxWorkAddress.Name = "textBoxWorkAddress";
            // 
            // textBoxWorkCity
            // 
            resources.ApplyResources(this.textBoxWorkCity, "textBoxWorkCity");
            this.textBoxWorkCity.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxWorkCity.CausesValidation = false;
            this.textBoxWorkCity.Name = "textBoxWorkCity";
            // 
            // textBoxFax
            // 
            resources.ApplyResources(this.textBoxFax, "textBoxFax");
            this.textBoxFax.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFax.Name = "textBoxFax";
            // 
            // labelFax
            // 
            this.labelFax.AutoEllipsis = true;
            this.labelFax.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelFax, "labelFax");
            this.labelFax.Name = "labelFax";
            // 
            // textBoxWorkPhone
            // 
            resources.ApplyResources(this.textBoxWorkPhone, "textBoxWorkPhone");
            this.textBoxWorkPhone.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxWorkPhone.Name = "textBoxWorkPhone";
            // 
            // labelWorkPhone
            // 
            this.labelWorkPhone.AutoEllipsis = true;
            this.labelWorkPhone.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkPhone, "labelWorkPhone");
            this.labelWorkPhone.Name = "labelWorkPhone";
            // 
            // textBoxWorkEmail
            // 
            resources.ApplyResources(this.textBoxWorkEmail, "textBoxWorkEmail");
            this.textBoxWorkEmail.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxWorkEmail.Name = "textBoxWorkEmail";
            // 
            // labelWorkEmail
            // 
            this.labelWorkEmail.AutoEllipsis = true;
            this.labelWorkEmail.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkEmail, "labelWorkEmail");
            this.labelWorkEmail.Name = "labelWorkEmail";
            // 
            // panelWorkInfoHeaderBorder
            // 
            this.panelWorkInfoHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelWorkInfoHeaderBorder.Controls.Add(this.panelWorkInfoHeader);
            resources.ApplyResources(this.panelWorkInfoHeaderBorder, "panelWorkInfoHeaderBorder");
            this.panelWorkInfoHeaderBorder.Name = "panelWorkInfoHeaderBorder";
            // 
            // panelWorkInfoHeader
            // 
            this.panelWorkInfoHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelWorkInfoHeader, "panelWorkInfoHeader");
            this.panelWorkInfoHeader.Controls.Add(this.labelWorkInfoButton);
            this.panelWorkInfoHeader.Controls.Add(this.labelWorkInfoCaption);
            this.panelWorkInfoHeader.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelWorkInfoHeader.Name = "panelWorkInfoHeader";
            this.panelWorkInfoHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            this.panelWorkInfoHeader.Click += new System.EventHandler(this.labelWorkInfoCaption_Click);
            this.panelWorkInfoHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.panelWorkInfoHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // labelWorkInfoButton
            // 
            this.labelWorkInfoButton.BackColor = System.Drawing.Color.Transparent;
            this.labelWorkInfoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelWorkInfoButton, "labelWorkInfoButton");
            this.labelWorkInfoButton.Image = global::MainModule.Properties.Resources.Collapse_large;
            this.labelWorkInfoButton.Name = "labelWorkInfoButton";
            this.labelWorkInfoButton.Click += new System.EventHandler(this.labelWorkInfoCaption_Click);
            // 
            // labelWorkInfoCaption
            // 
            resources.ApplyResources(this.labelWorkInfoCaption, "labelWorkInfoCaption");
            this.labelWorkInfoCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelWorkInfoCaption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelWorkInfoCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelWorkInfoCaption.Name = "labelWorkInfoCaption";
            this.labelWorkInfoCaption.Click += new System.EventHandler(this.labelWorkInfoCaption_Click);
            this.labelWorkInfoCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.labelWorkInfoCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // panelPersonalInfo
            // 
            this.panelPersonalInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelPersonalInfo, "panelPersonalInfo");
            this.panelPersonalInfo.Controls.Add(this.panelPersonalInfoBodyBorder);
            this.panelPersonalInfo.Controls.Add(this.panelPersonalInfoHeaderBorder);
            this.panelPersonalInfo.MaximumSize = new System.Drawing.Size(0, 441);
            this.panelPersonalInfo.MinimumSize = new System.Drawing.Size(0, 29);
            this.panelPersonalInfo.Name = "panelPersonalInfo";
            this.panelPersonalInfo.Click += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // panelPersonalInfoBodyBorder
            // 
            this.panelPersonalInfoBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelPersonalInfoBodyBorder.Controls.Add(this.panelPersonalInfoBody);
            resources.ApplyResources(this.panelPersonalInfoBodyBorder, "panelPersonalInfoBodyBorder");
            this.panelPersonalInfoBodyBorder.Name = "panelPersonalInfoBodyBorder";
            // 
            // panelPersonalInfoBody
            // 
            this.panelPersonalInfoBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPersonalInfoBody.Controls.Add(this.buttonResetUserpic);
            this.panelPersonalInfoBody.Controls.Add(this.labelWebEdit);
            this.panelPersonalInfoBody.Controls.Add(this.panePictureBoxBorder1);
            this.panelPersonalInfoBody.Controls.Add(this.comboBoxGender);
            this.panelPersonalInfoBody.Controls.Add(this.labelGender);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxNickname);
            this.panelPersonalInfoBody.Controls.Add(this.comboBoxYear);
            this.panelPersonalInfoBody.Controls.Add(this.labelNickname);
            this.panelPersonalInfoBody.Controls.Add(this.comboBoxCountry);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxCustomName);
            this.panelPersonalInfoBody.Controls.Add(this.labelLogin);
            this.panelPersonalInfoBody.Controls.Add(this.labelEditConfig);
            this.panelPersonalInfoBody.Controls.Add(this.comboBoxLanguage);
            this.panelPersonalInfoBody.Controls.Add(this.comboBoxMonth);
            this.panelPersonalInfoBody.Controls.Add(this.labelLanguage);
            this.panelPersonalInfoBody.Controls.Add(this.labelCountry);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxUrl);
            this.panelPersonalInfoBody.Controls.Add(this.comboBoxDay);
            this.panelPersonalInfoBody.Controls.Add(this.labelCity);
            this.panelPersonalInfoBody.Controls.Add(this.labelBirthday);
            this.panelPersonalInfoBody.Controls.Add(this.labelUrl);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxCity);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxFullName);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxPhone);
            this.panelPersonalInfoBody.Controls.Add(this.labelFullName);
            this.panelPersonalInfoBody.Controls.Add(this.labelPhone);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxEmail);
            this.panelPersonalInfoBody.Controls.Add(this.labelEmail);
            this.panelPersonalInfoBody.Controls.Add(this.textBoxLogin);
            resources.ApplyResources(this.panelPersonalInfoBody, "panelPersonalInfoBody");
            this.panelPersonalInfoBody.Name = "panelPersonalInfoBody";
            this.panelPersonalInfoBody.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            this.panelPersonalInfoBody.Click += new System.EventHandler(this.tabPageInfo_Click);
            // 
            // buttonResetUserpic
            // 
            this.buttonResetUserpic.BackColor = System.Drawing.Color.Transparent;
            this.buttonResetUserpic.FlatAppearance.BorderSize = 0;
            this.buttonResetUserpic.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            this.buttonResetUserpic.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.buttonResetUserpic, "buttonResetUserpic");
            this.buttonResetUserpic.Image = global::MainModule.Properties.Resources.Delete_S;
            this.buttonResetUserpic.Name = "buttonResetUserpic";
            this.buttonResetUserpic.UseVisualStyleBackColor = false;
            this.buttonResetUserpic.Click += new System.EventHandler(this.buttonResetUserpic_Click);
            // 
            // labelWebEdit
            // 
            resources.ApplyResources(this.labelWebEdit, "labelWebEdit");
            this.labelWebEdit.BackColor = System.Drawing.Color.Transparent;
            this.labelWebEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelWebEdit.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelWebEdit.Name = "labelWebEdit";
            this.labelWebEdit.Click += new System.EventHandler(this.buttonGoToVendorEditPage_Click);
            // 
            // panePictureBoxBorder1
            // 
            this.panePictureBoxBorder1.BackColor = System.Drawing.Color.Silver;
            this.panePictureBoxBorder1.Controls.Add(this.panePictureBoxBorder2);
            resources.ApplyResources(this.panePictureBoxBorder1, "panePictureBoxBorder1");
            this.panePictureBoxBorder1.Name = "panePictureBoxBorder1";
            // 
            // panePictureBoxBorder2
            // 
            this.panePictureBoxBorder2.BackColor = System.Drawing.Color.LightGray;
            this.panePictureBoxBorder2.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panePictureBoxBorder2, "panePictureBoxBorder2");
            this.panePictureBoxBorder2.Name = "panePictureBoxBorder2";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Gainsboro;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // comboBoxGender
            // 
            resources.ApplyResources(this.comboBoxGender, "comboBoxGender");
            this.comboBoxGender.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGender.FormattingEnabled = true;
            this.comboBoxGender.Items.AddRange(new object[] {
            resources.GetString("comboBoxGender.Items"),
            resources.GetString("comboBoxGender.Items1"),
            resources.GetString("comboBoxGender.Items2")});
            this.comboBoxGender.Name = "comboBoxGender";
            // 
            // labelGender
            // 
            this.labelGender.AutoEllipsis = true;
            this.labelGender.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelGender, "labelGender");
            this.labelGender.Name = "labelGender";
            // 
            // textBoxNickname
            // 
            resources.ApplyResources(this.textBoxNickname, "textBoxNickname");
            this.textBoxNickname.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxNickname.Name = "textBoxNickname";
            // 
            // comboBoxYear
            // 
            resources.ApplyResources(this.comboBoxYear, "comboBoxYear");
            this.comboBoxYear.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxYear.DropDownHeight = 120;
            this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.Items.AddRange(new object[] {
            resources.GetString("comboBoxYear.Items"),
            resources.GetString("comboBoxYear.Items1"),
            resources.GetString("comboBoxYear.Items2"),
            resources.GetString("comboBoxYear.Items3"),
            resources.GetString("comboBoxYear.Items4"),
            resources.GetString("comboBoxYear.Items5"),
            resources.GetString("comboBoxYear.Items6"),
            resources.GetString("comboBoxYear.Items7"),
            resources.GetString("comboBoxYear.Items8"),
            resources.GetString("comboBoxYear.Items9"),
            resources.GetString("comboBoxYear.Items10"),
            resources.GetString("comboBoxYear.Items11"),
            resources.GetString("comboBoxYear.Items12"),
            resources.GetString("comboBoxYear.Items13"),
            resources.GetString("comboBoxYear.Items14"),
            resources.GetString("comboBoxYear.Items15"),
            resources.GetString("comboBoxYear.Items16"),
            resources.GetString("comboBoxYear.Items17"),
            resources.GetString("comboBoxYear.Items18"),
            resources.GetString("comboBoxYear.Items19"),
            resources.GetString("comboBoxYear.Items20"),
            resources.GetString("comboBoxYear.Items21"),
            resources.GetString("comboBoxYear.Items22"),
            resources.GetString("comboBoxYear.Items23"),
            resources.GetString("comboBoxYear.Items24"),
            resources.GetString("comboBoxYear.Items25"),
            resources.GetString("comboBoxYear.Items26"),
            resources.GetString("comboBoxYear.Items27"),
            resources.GetString("comboBoxYear.Items28"),
            resources.GetString("comboBoxYear.Items29"),
            resources.GetString("comboBoxYear.Items30"),
            resources.GetString("comboBoxYear.Items31"),
            resources.GetString("comboBoxYear.Items32"),
            resources.GetString("comboBoxYear.Items33"),
            resources.GetString("comboBoxYear.Items34"),
            resources.GetString("comboBoxYear.Items35"),
            resources.GetString("comboBoxYear.Items36"),
            resources.GetString("comboBoxYear.Items37"),
            resources.GetString("comboBoxYear.Items38"),
            resources.GetString("comboBoxYear.Items39"),
            resources.GetString("comboBoxYear.Items40"),
            resources.GetString("comboBoxYear.Items41"),
            resources.GetString("comboBoxYear.Items42"),
            resources.GetString("comboBoxYear.Items43"),
            resources.GetString("comboBoxYear.Items44"),
            resources.GetString("comboBoxYear.Items45"),
            resources.GetString("comboBoxYear.Items46"),
            resources.GetString("comboBoxYear.Items47"),
            resources.GetString("comboBoxYear.Items48"),
            resources.GetString("comboBoxYear.Items49"),
            resources.GetString("comboBoxYear.Items50")});
            this.comboBoxYear.Name = "comboBoxYear";
            // 
            // labelNickname
            // 
            this.labelNickname.AutoEllipsis = true;
            this.labelNickname.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelNickname, "labelNickname");
            this.labelNickname.Name = "labelNickname";
            // 
            // comboBoxCountry
            // 
            resources.ApplyResources(this.comboBoxCountry, "comboBoxCountry");
            this.comboBoxCountry.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Name = "comboBoxCountry";
            // 
            // textBoxCustomName
            // 
            resources.ApplyResources(this.textBoxCustomName, "textBoxCustomName");
            this.textBoxCustomName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCustomName.Name = "textBoxCustomName";
            // 
            // labelLogin
            // 
            this.labelLogin.AutoEllipsis = true;
            this.labelLogin.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelLogin, "labelLogin");
            this.labelLogin.Name = "labelLogin";
            // 
            // labelEditConfig
            // 
            this.labelEditConfig.AutoEllipsis = true;
            this.labelEditConfig.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelEditConfig, "labelEditConfig");
            this.labelEditConfig.Name = "labelEditConfig";
            // 
            // comboBoxLanguage
            // 
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Items.AddRange(new object[] {
            resources.GetString("comboBoxLanguage.Items"),
            resources.GetString("comboBoxLanguage.Items1"),
            resources.GetString("comboBoxLanguage.Items2")});
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            // 
            // comboBoxMonth
            // 
            resources.ApplyResources(this.comboBoxMonth, "comboBoxMonth");
            this.comboBoxMonth.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxMonth.DropDownHeight = 120;
            this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonth.FormattingEnabled = true;
            this.comboBoxMonth.Items.AddRange(new object[] {
            resources.GetString("comboBoxMonth.Items"),
            resources.GetString("comboBoxMonth.Items1"),
            resources.GetString("comboBoxMonth.Items2"),
            resources.GetString("comboBoxMonth.Items3"),
            resources.GetString("comboBoxMonth.Items4"),
            resources.GetString("comboBoxMonth.Items5"),
            resources.GetString("comboBoxMonth.Items6"),
            resources.GetString("comboBoxMonth.Items7"),
            resources.GetString("comboBoxMonth.Items8"),
            resources.GetString("comboBoxMonth.Items9"),
            resources.GetString("comboBoxMonth.Items10"),
            resources.GetString("comboBoxMonth.Items11"),
            resources.GetString("comboBoxMonth.Items12")});
            this.comboBoxMonth.Name = "comboBoxMonth";
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoEllipsis = true;
            this.labelLanguage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelLanguage, "labelLanguage");
            this.labelLanguage.Name = "labelLanguage";
            // 
            // labelCountry
            // 
            this.labelCountry.AutoEllipsis = true;
            this.labelCountry.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelCountry, "labelCountry");
            this.labelCountry.Name = "labelCountry";
            // 
            // textBoxUrl
            // 
            resources.ApplyResources(this.textBoxUrl, "textBoxUrl");
            this.textBoxUrl.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxUrl.Name = "textBoxUrl";
            // 
            // comboBoxDay
            // 
            this.comboBoxDay.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxDay.DropDownHeight = 120;
            this.comboBoxDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDay.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDay, "comboBoxDay");
            this.comboBoxDay.Items.AddRange(new object[] {
            resources.GetString("comboBoxDay.Items"),
            resources.GetString("comboBoxDay.Items1"),
            resources.GetString("comboBoxDay.Items2"),
            resources.GetString("comboBoxDay.Items3"),
            resources.GetString("comboBoxDay.Items4"),
            resources.GetString("comboBoxDay.Items5"),
            resources.GetString("comboBoxDay.Items6"),
            resources.GetString("comboBoxDay.Items7"),
            resources.GetString("comboBoxDay.Items8"),
            resources.GetString("comboBoxDay.Items9"),
            resources.GetString("comboBoxDay.Items10"),
            resources.GetString("comboBoxDay.Items11"),
            resources.GetString("comboBoxDay.Items12"),
            resources.GetString("comboBoxDay.Items13"),
            resources.GetString("comboBoxDay.Items14"),
            resources.GetString("comboBoxDay.Items15"),
            resources.GetString("comboBoxDay.Items16"),
            resources.GetString("comboBoxDay.Items17"),
            resources.GetString("comboBoxDay.Items18"),
            resources.GetString("comboBoxDay.Items19"),
            resources.GetString("comboBoxDay.Items20"),
            resources.GetString("comboBoxDay.Items21"),
            resources.GetString("comboBoxDay.Items22"),
            resources.GetString("comboBoxDay.Items23"),
            resources.GetString("comboBoxDay.Items24"),
            resources.GetString("comboBoxDay.Items25"),
            resources.GetString("comboBoxDay.Items26"),
            resources.GetString("comboBoxDay.Items27"),
            resources.GetString("comboBoxDay.Items28"),
            resources.GetString("comboBoxDay.Items29"),
            resources.GetString("comboBoxDay.Items30"),
            resources.GetString("comboBoxDay.Items31")});
            this.comboBoxDay.Name = "comboBoxDay";
            // 
            // labelCity
            // 
            this.labelCity.AutoEllipsis = true;
            this.labelCity.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelCity, "labelCity");
            this.labelCity.Name = "labelCity";
            // 
            // labelBirthday
            // 
            this.labelBirthday.AutoEllipsis = true;
            this.labelBirthday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelBirthday, "labelBirthday");
            this.labelBirthday.Name = "labelBirthday";
            // 
            // labelUrl
            // 
            this.labelUrl.AutoEllipsis = true;
            this.labelUrl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelUrl, "labelUrl");
            this.labelUrl.Name = "labelUrl";
            // 
            // textBoxCity
            // 
            resources.ApplyResources(this.textBoxCity, "textBoxCity");
            this.textBoxCity.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCity.CausesValidation = false;
            this.textBoxCity.Name = "textBoxCity";
            // 
            // textBoxFullName
            // 
            resources.ApplyResources(this.textBoxFullName, "textBoxFullName");
            this.textBoxFullName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFullName.CausesValidation = false;
            this.textBoxFullName.Name = "textBoxFullName";
            // 
            // textBoxPhone
            // 
            resources.ApplyResources(this.textBoxPhone, "textBoxPhone");
            this.textBoxPhone.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxPhone.Name = "textBoxPhone";
            // 
            // labelFullName
            // 
            this.labelFullName.AutoEllipsis = true;
            this.labelFullName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelFullName, "labelFullName");
            this.labelFullName.Name = "labelFullName";
            // 
            // labelPhone
            // 
            this.labelPhone.AutoEllipsis = true;
            this.labelPhone.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelPhone, "labelPhone");
            this.labelPhone.Name = "labelPhone";
            // 
            // textBoxEmail
            // 
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxEmail.Name = "textBoxEmail";
            // 
            // labelEmail
            // 
            this.labelEmail.AutoEllipsis = true;
            this.labelEmail.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelEmail, "labelEmail");
            this.labelEmail.Name = "labelEmail";
            // 
            // textBoxLogin
            // 
            resources.ApplyResources(this.textBoxLogin, "textBoxLogin");
            this.textBoxLogin.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxLogin.CausesValidation = false;
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.ReadOnly = true;
            // 
            // panelPersonalInfoHeaderBorder
            // 
            this.panelPersonalInfoHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelPersonalInfoHeaderBorder.Controls.Add(this.panelPersonalInfoHeader);
            resources.ApplyResources(this.panelPersonalInfoHeaderBorder, "panelPersonalInfoHeaderBorder");
            this.panelPersonalInfoHeaderBorder.Name = "panelPersonalInfoHeaderBorder";
            // 
            // panelPersonalInfoHeader
            // 
            this.panelPersonalInfoHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelPersonalInfoHeader, "panelPersonalInfoHeader");
            this.panelPersonalInfoHeader.Controls.Add(this.labelPersonalInfoButton);
            this.panelPersonalInfoHeader.Controls.Add(this.labelPersonalInfoCaption);
            this.panelPersonalInfoHeader.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelPersonalInfoHeader.Name = "panelPersonalInfoHeader";
            this.panelPersonalInfoHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            this.panelPersonalInfoHeader.Click += new System.EventHandler(this.labelPersonalInfoCaption_Click);
            this.panelPersonalInfoHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.panelPersonalInfoHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // labelPersonalInfoButton
            // 
            this.labelPersonalInfoButton.BackColor = System.Drawing.Color.Transparent;
            this.labelPersonalInfoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelPersonalInfoButton, "labelPersonalInfoButton");
            this.labelPersonalInfoButton.Image = global::MainModule.Properties.Resources.Collapse_large;
            this.labelPersonalInfoButton.Name = "labelPersonalInfoButton";
            this.labelPersonalInfoButton.Click += new System.EventHandler(this.labelPersonalInfoCaption_Click);
            // 
            // labelPersonalInfoCaption
            // 
            resources.ApplyResources(this.labelPersonalInfoCaption, "labelPersonalInfoCaption");
            this.labelPersonalInfoCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelPersonalInfoCaption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelPersonalInfoCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelPersonalInfoCaption.Name = "labelPersonalInfoCaption";
            this.labelPersonalInfoCaption.Click += new System.EventHandler(this.labelPersonalInfoCaption_Click);
            this.labelPersonalInfoCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.labelPersonalInfoCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // tabPagePrivacy
            // 
            resources.ApplyResources(this.tabPagePrivacy, "tabPagePrivacy");
            this.tabPagePrivacy.Controls.Add(this.panelPasswordSettings);
            this.tabPagePrivacy.Controls.Add(this.panelContactsPolicy);
            this.tabPagePrivacy.Name = "tabPagePrivacy";
            this.tabPagePrivacy.UseVisualStyleBackColor = true;
            // 
            // panelPasswordSettings
            // 
            this.panelPasswordSettings.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelPasswordSettings, "panelPasswordSettings");
            this.panelPasswordSettings.Controls.Add(this.panelPasswordSettingsBodyBorder);
            this.panelPasswordSettings.Controls.Add(this.panelPasswordSettingsHeaderBorder);
            this.panelPasswordSettings.MinimumSize = new System.Drawing.Size(0, 29);
            this.panelPasswordSettings.Name = "panelPasswordSettings";
            // 
            // panelPasswordSettingsBodyBorder
            // 
            this.panelPasswordSettingsBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelPasswordSettingsBodyBorder.Controls.Add(this.panelPasswordSettingsBody);
            resources.ApplyResources(this.panelPasswordSettingsBodyBorder, "panelPasswordSettingsBodyBorder");
            this.panelPasswordSettingsBodyBorder.Name = "panelPasswordSettingsBodyBorder";
            // 
            // panelPasswordSettingsBody
            // 
            this.panelPasswordSettingsBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPasswordSettingsBody.Controls.Add(this.panelPasswordSettingsChangePassword);
            this.panelPasswordSettingsBody.Controls.Add(this.panelPasswordSettingsMain);
            resources.ApplyResources(this.panelPasswordSettingsBody, "panelPasswordSettingsBody");
            this.panelPasswordSettingsBody.Name = "panelPasswordSettingsBody";
            // 
            // panelPasswordSettingsChangePassword
            // 
            this.panelPasswordSettingsChangePassword.Controls.Add(buttonApplyPassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.buttonCancelChangePassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.textBoxOldPassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.labelOldPassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.textBoxNewPassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.labelNewPassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.labelPasswordComment);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.textBoxConfirmPassword);
            this.panelPasswordSettingsChangePassword.Controls.Add(this.labelConfirmPassword);
            resources.ApplyResources(this.panelPasswordSettingsChangePassword, "panelPasswordSettingsChangePassword");
            this.panelPasswordSettingsChangePassword.Name = "panelPasswordSettingsChangePassword";
            this.panelPasswordSettingsChangePassword.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            // 
            // buttonCancelChangePassword
            // 
            this.buttonCancelChangePassword.AutoEllipsis = true;
            this.buttonCancelChangePassword.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonCancelChangePassword, "buttonCancelChangePassword");
            this.buttonCancelChangePassword.Name = "buttonCancelChangePassword";
            this.buttonCancelChangePassword.UseVisualStyleBackColor = true;
            this.buttonCancelChangePassword.Click += new System.EventHandler(this.buttonCancelChangePassword_Click);
            // 
            // textBoxOldPassword
            // 
            resources.ApplyResources(this.textBoxOldPassword, "textBoxOldPassword");
            this.textBoxOldPassword.Name = "textBoxOldPassword";
            // 
            // labelOldPassword
            // 
            this.labelOldPassword.AutoEllipsis = true;
            this.labelOldPassword.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelOldPassword, "labelOldPassword");
            this.labelOldPassword.Name = "labelOldPassword";
            // 
            // textBoxNewPassword
            // 
            resources.ApplyResources(this.textBoxNewPassword, "textBoxNewPassword");
            this.textBoxNewPassword.Name = "textBoxNewPassword";
            // 
            // labelNewPassword
            // 
            this.labelNewPassword.AutoEllipsis = true;
            this.labelNewPassword.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelNewPassword, "labelNewPassword");
            this.labelNewPassword.Name = "labelNewPassword";
            // 
            // labelPasswordComment
            // 
            resources.ApplyResources(this.labelPasswordComment, "labelPasswordComment");
            this.labelPasswordComment.BackColor = System.Drawing.Color.Transparent;
            this.labelPasswordComment.ForeColor = System.Drawing.Color.Gray;
            this.labelPasswordComment.Name = "labelPasswordComment";
            // 
            // textBoxConfirmPassword
            // 
            resources.ApplyResources(this.textBoxConfirmPassword, "textBoxConfirmPassword");
            this.textBoxConfirmPassword.Name = "textBoxConfirmPassword";
            // 
            // labelConfirmPassword
            // 
            this.labelConfirmPassword.AutoEllipsis = true;
            this.labelConfirmPassword.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelConfirmPassword, "labelConfirmPassword");
            this.labelConfirmPassword.Name = "labelConfirmPassword";
            // 
            // panelPasswordSettingsMain
            // 
            this.panelPasswordSettingsMain.Controls.Add(this.checkBoxRememberPassword);
            this.panelPasswordSettingsMain.Controls.Add(this.buttonChangePassword);
            this.panelPasswordSettingsMain.Controls.Add(this.textBoxPassword);
            this.panelPasswordSettingsMain.Controls.Add(this.labelPassword);
            resources.ApplyResources(this.panelPasswordSettingsMain, "panelPasswordSettingsMain");
            this.panelPasswordSettingsMain.Name = "panelPasswordSettingsMain";
            this.panelPasswordSettingsMain.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            // 
            // checkBoxRememberPassword
            // 
            resources.ApplyResources(this.checkBoxRememberPassword, "checkBoxRememberPassword");
            this.checkBoxRememberPassword.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxRememberPassword.Name = "checkBoxRememberPassword";
            this.checkBoxRememberPassword.UseVisualStyleBackColor = false;
            this.checkBoxRememberPassword.CheckedChanged += new System.EventHandler(this.textBoxPassword_Leave);
            // 
            // buttonChangePassword
            // 
            resources.ApplyResources(this.buttonChangePassword, "buttonChangePassword");
            this.buttonChangePassword.AutoEllipsis = true;
            this.buttonChangePassword.BackColor = System.Drawing.SystemColors.Control;
            this.buttonChangePassword.Name = "buttonChangePassword";
            this.buttonChangePassword.UseVisualStyleBackColor = true;
            this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.BackColor = System.Drawing.Color.Transparent;
            this.labelPassword.Name = "labelPassword";
            // 
            // panelPasswordSettingsHeaderBorder
            // 
            this.panelPasswordSettingsHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelPasswordSettingsHeaderBorder.Controls.Add(this.panelPasswordSettingsHeader);
            resources.ApplyResources(this.panelPasswordSettingsHeaderBorder, "panelPasswordSettingsHeaderBorder");
            this.panelPasswordSettingsHeaderBorder.Name = "panelPasswordSettingsHeaderBorder";
            // 
            // panelPasswordSettingsHeader
            // 
            this.panelPasswordSettingsHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelPasswordSettingsHeader, "panelPasswordSettingsHeader");
            this.panelPasswordSettingsHeader.Controls.Add(this.labelPasswordSettingsButton);
            this.panelPasswordSettingsHeader.Controls.Add(this.labelPasswordSettingsCaption);
            this.panelPasswordSettingsHeader.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelPasswordSettingsHeader.Name = "panelPasswordSettingsHeader";
            this.panelPasswordSettingsHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            this.panelPasswordSettingsHeader.Click += new System.EventHandler(this.labelPasswordSettingsCaption_Click);
            this.panelPasswordSettingsHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.panelPasswordSettingsHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // labelPasswordSettingsButton
            // 
            this.labelPasswordSettingsButton.BackColor = System.Drawing.Color.Transparent;
            this.labelPasswordSettingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.labelPasswordSettingsButton, "labelPasswordSettingsButton");
            this.labelPasswordSettingsButton.Image = global::MainModule.Properties.Resources.Collapse_large;
            this.labelPasswordSettingsButton.Name = "labelPasswordSettingsButton";
            this.labelPasswordSettingsButton.Click += new System.EventHandler(this.labelPasswordSettingsCaption_Click);
            // 
            // labelPasswordSettingsCaption
            // 
            resources.ApplyResources(this.labelPasswordSettingsCaption, "labelPasswordSettingsCaption");
            this.labelPasswordSettingsCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelPasswordSettingsCaption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelPasswordSettingsCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelPasswordSettingsCaption.Name = "labelPasswordSettingsCaption";
            this.labelPasswordSettingsCaption.Click += new System.EventHandler(this.labelPasswordSettingsCaption_Click);
            this.labelPasswordSettingsCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            this.labelPasswordSettingsCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUpDown);
            // 
            // panelContactsPolicy
            // 
            this.panelContactsPolicy.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelContactsPolicy, "panelContactsPolicy");
            this.panelContactsPolicy.Controls.Add(this.panelContactsPolicyBodyBorder);
            this.panelContactsPolicy.Controls.Add(this.panelContactsPolicyHeaderBorder);
            this.panelContactsPolicy.MaximumSize = new System.Drawing.Size(0, 471);
            this.panelContactsPolicy.MinimumSize = new System.Drawing.Size(0, 180);
            this.panelContactsPolicy.Name = "panelContactsPolicy";
            // 
            // panelContactsPolicyBodyBorder
            // 
            this.panelContactsPolicyBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelContactsPolicyBodyBorder.Controls.Add(this.panelContactsPolicyBody);
            resources.ApplyResources(this.panelContactsPolicyBodyBorder, "panelContactsPolicyBodyBorder");
            this.panelContactsPolicyBodyBorder.Name = "panelContactsPolicyBodyBorder";
            // 
            // panelContactsPolicyBody
            // 
            this.panelContactsPolicyBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelContactsPolicyBody.Controls.Add(this.groupBoxVipContactsPolicy);
            this.panelContactsPolicyBody.Controls.Add(this.groupBoxMyContactsPolicy);
            this.panelContactsPolicyBody.Controls.Add(this.groupBoxUnknownUsersPolicy);
            this.panelContactsPolicyBody.Controls.Add(this.panelContactsPolicyBasics);
            resources.ApplyResources(this.panelContactsPolicyBody, "panelContactsPolicyBody");
            this.panelContactsPolicyBody.Name = "panelContactsPolicyBody";
            this.panelContactsPolicyBody.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            // 
            // groupBoxVipContactsPolicy
            // 
            this.groupBoxVipContactsPolicy.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxVipContactsPolicy.Controls.Add(this.comboBoxVipInvitationRule);
            this.groupBoxVipContactsPolicy.Controls.Add(this.labelVipContactsRule);
            resources.ApplyResources(this.groupBoxVipContactsPolicy, "groupBoxVipContactsPolicy");
            this.groupBoxVipContactsPolicy.ForeColor = System.Drawing.Color.DimGray;
            this.groupBoxVipContactsPolicy.Name = "groupBoxVipContactsPolicy";
            this.groupBoxVipContactsPolicy.TabStop = false;
            // 
            // comboBoxVipInvitationRule
            // 
            resources.ApplyResources(this.comboBoxVipInvitationRule, "comboBoxVipInvitationRule");
            this.comboBoxVipInvitationRule.DataSource = this.bindingVipInvitationRule;
            this.comboBoxVipInvitationRule.DisplayMember = "PolicyText";
            this.comboBoxVipInvitationRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVipInvitationRule.DropDownWidth = 200;
            this.comboBoxVipInvitationRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxVipInvitationRule.FormattingEnabled = true;
            this.comboBoxVipInvitationRule.Name = "comboBoxVipInvitationRule";
            this.comboBoxVipInvitationRule.ValueMember = "PolicyValue";
            this.comboBoxVipInvitationRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxVipInvitationRule_SelectedIndexChanged);
            // 
            // bindingVipInvitationRule
            // 
            this.bindingVipInvitationRule.DataMember = "PolicyValues";
            this.bindingVipInvitationRule.DataSource = this.dataSetComboValues;
            this.bindingVipInvitationRule.Filter = "PolicyValue=\'None\' OR PolicyValue=\'Ask\' OR PolicyValue=\'Allow\'";
            // 
            // dataSetComboValues
            // 
            this.dataSetComboValues.DataSetName = "ComboValues";
            this.dataSetComboValues.Locale = new System.Globalization.CultureInfo("en");
            this.dataSetComboValues.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTablePolicyValues,
            this.dataTablePrivacyValues,
            this.dataTableStatusValues});
            // 
            // dataTablePolicyValues
            // 
            this.dataTablePolicyValues.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnPolicyValue,
            this.dataColumnPolicyText});
            this.dataTablePolicyValues.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "PolicyValue"}, true)});
            this.dataTablePolicyValues.Locale = new System.Globalization.CultureInfo("en");
            this.dataTablePolicyValues.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumnPolicyValue};
            this.dataTablePolicyValues.TableName = "PolicyValues";
            // 
            // dataColumnPolicyValue
            // 
            this.dataColumnPolicyValue.AllowDBNull = false;
            this.dataColumnPolicyValue.ColumnName = "PolicyValue";
            // 
            // dataColumnPolicyText
            // 
            this.dataColumnPolicyText.ColumnName = "PolicyText";
            // 
            // dataTablePrivacyValues
            // 
            this.dataTablePrivacyValues.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnPrivacyValue,
            this.dataColumnPrivacyText});
            this.dataTablePrivacyValues.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "PrivacyValue"}, true)});
            this.dataTablePrivacyValues.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumnPrivacyValue};
            this.dataTablePrivacyValues.TableName = "PrivacyValues";
            // 
            // dataColumnPrivacyValue
            // 
            this.dataColumnPrivacyValue.AllowDBNull = false;
            this.dataColumnPrivacyValue.ColumnName = "PrivacyValue";
            // 
            // dataColumnPrivacyText
            // 
            this.dataColumnPrivacyText.ColumnName = "PrivacyText";
            // 
            // dataTableStatusValues
            // 
            this.dataTableStatusValues.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnStatusValue,
            this.dataColumnStatusText});
            this.dataTableStatusValues.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "StatusValue"}, true)});
            this.dataTableStatusValues.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumnStatusValue};
            this.dataTableStatusValues.TableName = "StatusValues";
            // 
            // dataColumnStatusValue
            // 
            this.dataColumnStatusValue.AllowDBNull = false;
            this.dataColumnStatusValue.ColumnName = "StatusValue";
            // 
            // dataColumnStatusText
            // 
            this.dataColumnStatusText.ColumnName = "StatusText";
            // 
            // labelVipContactsRule
            // 
            this.labelVipContactsRule.AutoEllipsis = true;
            resources.ApplyResources(this.labelVipContactsRule, "labelVipContactsRule");
            this.labelVipContactsRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelVipContactsRule.Name = "labelVipContactsRule";
            // 
            // groupBoxMyContactsPolicy
            // 
            this.groupBoxMyContactsPolicy.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxMyContactsPolicy.Controls.Add(this.comboBoxMyContactsInvitationRule);
            this.groupBoxMyContactsPolicy.Controls.Add(this.comboBoxMyContactsMessageRule);
            this.groupBoxMyContactsPolicy.Controls.Add(this.labelMyContactsInteraction);
            this.groupBoxMyContactsPolicy.Controls.Add(this.labelMyContactsMessage);
            resources.ApplyResources(this.groupBoxMyContactsPolicy, "groupBoxMyContactsPolicy");
            this.groupBoxMyContactsPolicy.ForeColor = System.Drawing.Color.DimGray;
            this.groupBoxMyContactsPolicy.Name = "groupBoxMyContactsPolicy";
            this.groupBoxMyContactsPolicy.TabStop = false;
            // 
            // comboBoxMyContactsInvitationRule
            // 
            resources.ApplyResources(this.comboBoxMyContactsInvitationRule, "comboBoxMyContactsInvitationRule");
            this.comboBoxMyContactsInvitationRule.DataSource = this.bindingMyContactsInvitationRule;
            this.comboBoxMyContactsInvitationRule.DisplayMember = "PolicyText";
            this.comboBoxMyContactsInvitationRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMyContactsInvitationRule.DropDownWidth = 200;
            this.comboBoxMyContactsInvitationRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxMyContactsInvitationRule.FormattingEnabled = true;
            this.comboBoxMyContactsInvitationRule.Name = "comboBoxMyContactsInvitationRule";
            this.comboBoxMyContactsInvitationRule.ValueMember = "PolicyValue";
            this.comboBoxMyContactsInvitationRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxMyContactsInvitationRule_SelectedIndexChanged);
            // 
            // bindingMyContactsInvitationRule
            // 
            this.bindingMyContactsInvitationRule.DataMember = "PolicyValues";
            this.bindingMyContactsInvitationRule.DataSource = this.dataSetComboValues;
            // 
            // comboBoxMyContactsMessageRule
            // 
            resources.ApplyResources(this.comboBoxMyContactsMessageRule, "comboBoxMyContactsMessageRule");
            this.comboBoxMyContactsMessageRule.DataSource = this.bindingMyContactsMessageRule;
            this.comboBoxMyContactsMessageRule.DisplayMember = "PolicyText";
            this.comboBoxMyContactsMessageRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMyContactsMessageRule.DropDownWidth = 200;
            this.comboBoxMyContactsMessageRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxMyContactsMessageRule.FormattingEnabled = true;
            this.comboBoxMyContactsMessageRule.Name = "comboBoxMyContactsMessageRule";
            this.comboBoxMyContactsMessageRule.ValueMember = "PolicyValue";
            this.comboBoxMyContactsMessageRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxMyContactsMessageRule_SelectedIndexChanged);
            // 
            // bindingMyContactsMessageRule
            // 
            this.bindingMyContactsMessageRule.DataMember = "PolicyValues";
            this.bindingMyContactsMessageRule.DataSource = this.dataSetComboValues;
            // 
            // labelMyContactsInteraction
            // 
            this.labelMyContactsInteraction.AutoEllipsis = true;
            this.labelMyContactsInteraction.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelMyContactsInteraction, "labelMyContactsInteraction");
            this.labelMyContactsInteraction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelMyContactsInteraction.Name = "labelMyContactsInteraction";
            // 
            // labelMyContactsMessage
            // 
            this.labelMyContactsMessage.AutoEllipsis = true;
            this.labelMyContactsMessage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelMyContactsMessage, "labelMyContactsMessage");
            this.labelMyContactsMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelMyContactsMessage.Name = "labelMyContactsMessage";
            // 
            // groupBoxUnknownUsersPolicy
            // 
            this.groupBoxUnknownUsersPolicy.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxUnknownUsersPolicy.Controls.Add(this.comboBoxUnknownUserInvitationRule);
            this.groupBoxUnknownUsersPolicy.Controls.Add(this.comboBoxUnknownUserMessageRule);
            this.groupBoxUnknownUsersPolicy.Controls.Add(this.labelUnknownUserInteraction);
            this.groupBoxUnknownUsersPolicy.Controls.Add(this.labelUnknownUserMessage);
            resources.ApplyResources(this.groupBoxUnknownUsersPolicy, "groupBoxUnknownUsersPolicy");
            this.groupBoxUnknownUsersPolicy.ForeColor = System.Drawing.Color.DimGray;
            this.groupBoxUnknownUsersPolicy.Name = "groupBoxUnknownUsersPolicy";
            this.groupBoxUnknownUsersPolicy.TabStop = false;
            // 
            // comboBoxUnknownUserInvitationRule
            // 
            resources.ApplyResources(this.comboBoxUnknownUserInvitationRule, "comboBoxUnknownUserInvitationRule");
            this.comboBoxUnknownUserInvitationRule.DataSource = this.bindingUnknownUserInvitationRule;
            this.comboBoxUnknownUserInvitationRule.DisplayMember = "PolicyText";
            this.comboBoxUnknownUserInvitationRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnknownUserInvitationRule.DropDownWidth = 200;
            this.comboBoxUnknownUserInvitationRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxUnknownUserInvitationRule.FormattingEnabled = true;
            this.comboBoxUnknownUserInvitationRule.Name = "comboBoxUnknownUserInvitationRule";
            this.comboBoxUnknownUserInvitationRule.ValueMember = "PolicyValue";
            this.comboBoxUnknownUserInvitationRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnknownUserInvitationRule_SelectedIndexChanged);
            // 
            // bindingUnknownUserInvitationRule
            // 
            this.bindingUnknownUserInvitationRule.DataMember = "PolicyValues";
            this.bindingUnknownUserInvitationRule.DataSource = this.dataSetComboValues;
            this.bindingUnknownUserInvitationRule.Filter = "PolicyValue=\'None\' OR PolicyValue=\'Ask\' OR PolicyValue=\'Block\'";
            // 
            // comboBoxUnknownUserMessageRule
            // 
            resources.ApplyResources(this.comboBoxUnknownUserMessageRule, "comboBoxUnknownUserMessageRule");
            this.comboBoxUnknownUserMessageRule.DataSource = this.bindingUnknownUserMessageRule;
            this.comboBoxUnknownUserMessageRule.DisplayMember = "PolicyText";
            this.comboBoxUnknownUserMessageRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnknownUserMessageRule.DropDownWidth = 200;
            this.comboBoxUnknownUserMessageRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBoxUnknownUserMessageRule.FormattingEnabled = true;
            this.comboBoxUnknownUserMessageRule.Name = "comboBoxUnknownUserMessageRule";
            this.comboBoxUnknownUserMessageRule.ValueMember = "PolicyValue";
            this.comboBoxUnknownUserMessageRule.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnknownUserMessageRule_SelectedIndexChanged);
            // 
            // bindingUnknownUserMessageRule
            // 
            this.bindingUnknownUserMessageRule.DataMember = "PolicyValues";
            this.bindingUnknownUserMessageRule.DataSource = this.dataSetComboValues;
            this.bindingUnknownUserMessageRule.Filter = "PolicyValue=\'None\' OR PolicyValue=\'Ask\' OR PolicyValue=\'Allow\' OR PolicyValue=\'Block\'";
            // 
            // labelUnknownUserInteraction
            // 
            this.labelUnknownUserInteraction.AutoEllipsis = true;
            this.labelUnknownUserInteraction.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelUnknownUserInteraction, "labelUnknownUserInteraction");
            this.labelUnknownUserInteraction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelUnknownUserInteraction.Name = "labelUnknownUserInteraction";
            // 
            // labelUnknownUserMessage
            // 
            this.labelUnknownUserMessage.AutoEllipsis = true;
            this.labelUnknownUserMessage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelUnknownUserMessage, "labelUnknownUserMessage");
            this.labelUnknownUserMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelUnknownUserMessage.Name = "labelUnknownUserMessage";
            // 
            // panelContactsPolicyBasics
            // 
            this.panelContactsPolicyBasics.BackColor = System.Drawing.Color.Transparent;
            this.panelContactsPolicyBasics.Controls.Add(this.labelCommonPrivacy);
            this.panelContactsPolicyBasics.Controls.Add(this.linkPrivacyDetails);
            this.panelContactsPolicyBasics.Controls.Add(this.checkBoxInvitationRuleBlock);
            this.panelContactsPolicyBasics.Controls.Add(this.checkBoxOverrideCommonPrivacy);
            this.panelContactsPolicyBasics.Controls.Add(this.checkBoxMessageRuleBlock);
            resources.ApplyResources(this.panelContactsPolicyBasics, "panelContactsPolicyBasics");
            this.panelContactsPolicyBasics.Name = "panelContactsPolicyBasics";
            // 
            // labelCommonPrivacy
            // 
            resources.ApplyResources(this.labelCommonPrivacy, "labelCommonPrivacy");
            this.labelCommonPrivacy.AutoEllipsis = true;
            this.labelCommonPrivacy.BackColor = System.Drawing.Color.Transparent;
            this.labelCommonPrivacy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelCommonPrivacy.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelCommonPrivacy.Name = "labelCommonPrivacy";
            this.labelCommonPrivacy.TabStop = true;
            this.labelCommonPrivacy.Click += new System.EventHandler(this.labelCommonPrivacy_Click);
            // 
            // linkPrivacyDetails
            // 
            resources.ApplyResources(this.linkPrivacyDetails, "linkPrivacyDetails");
            this.linkPrivacyDetails.AutoEllipsis = true;
            this.linkPrivacyDetails.BackColor = System.Drawing.Color.Transparent;
            this.linkPrivacyDetails.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkPrivacyDetails.ForeColor = System.Drawing.Color.SteelBlue;
            this.linkPrivacyDetails.Name = "linkPrivacyDetails";
            this.linkPrivacyDetails.TabStop = true;
            this.linkPrivacyDetails.Click += new System.EventHandler(this.linkPrivacyDetails_Click);
            // 
            // checkBoxInvitationRuleBlock
            // 
            resources.ApplyResources(this.checkBoxInvitationRuleBlock, "checkBoxInvitationRuleBlock");
            this.checkBoxInvitationRuleBlock.AutoEllipsis = true;
            this.checkBoxInvitationRuleBlock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxInvitationRuleBlock.Name = "checkBoxInvitationRuleBlock";
            this.checkBoxInvitationRuleBlock.UseVisualStyleBackColor = true;
            this.checkBoxInvitationRuleBlock.CheckedChanged += new System.EventHandler(this.checkBoxInvitationRuleBlock_CheckedChanged);
            // 
            // checkBoxOverrideCommonPrivacy
            // 
            resources.ApplyResources(this.checkBoxOverrideCommonPrivacy, "checkBoxOverrideCommonPrivacy");
            this.checkBoxOverrideCommonPrivacy.AutoEllipsis = true;
            this.checkBoxOverrideCommonPrivacy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxOverrideCommonPrivacy.Name = "checkBoxOverrideCommonPrivacy";
            this.checkBoxOverrideCommonPrivacy.UseVisualStyleBackColor = true;
            this.checkBoxOverrideCommonPrivacy.CheckedChanged += new System.EventHandler(this.checkBoxOverrideCommonPrivacy_CheckedChanged);
            // 
            // checkBoxMessageRuleBlock
            // 
            resources.ApplyResources(this.checkBoxMessageRuleBlock, "checkBoxMessageRuleBlock");
            this.checkBoxMessageRuleBlock.AutoEllipsis = true;
            this.checkBoxMessageRuleBlock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxMessageRuleBlock.Name = "checkBoxMessageRuleBlock";
            this.checkBoxMessageRuleBlock.UseVisualStyleBackColor = true;
            this.checkBoxMessageRuleBlock.CheckedChanged += new System.EventHandler(this.checkBoxMessageRuleBlock_CheckedChanged);
            // 
            // panelContactsPolicyHeaderBorder
            // 
            this.panelContactsPolicyHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelContactsPolicyHeaderBorder.Controls.Add(this.panelContactsPolicyHeader);
            resources.ApplyResources(this.panelContactsPolicyHeaderBorder, "panelContactsPolicyHeaderBorder");
            this.panelContactsPolicyHeaderBorder.Name = "panelContactsPolicyHeaderBorder";
            // 
            // panelContactsPolicyHeader
            // 
            this.panelContactsPolicyHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelContactsPolicyHeader, "panelContactsPolicyHeader");
            this.panelContactsPolicyHeader.Controls.Add(this.labelContactsPolicyCaption);
            this.panelContactsPolicyHeader.Name = "panelContactsPolicyHeader";
            this.panelContactsPolicyHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            // 
            // labelContactsPolicyCaption
            // 
            resources.ApplyResources(this.labelContactsPolicyCaption, "labelContactsPolicyCaption");
            this.labelContactsPolicyCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelContactsPolicyCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelContactsPolicyCaption.Name = "labelContactsPolicyCaption";
            // 
            // tabPageSettings
            // 
            resources.ApplyResources(this.tabPageSettings, "tabPageSettings");
            this.tabPageSettings.Controls.Add(this.panelEditConfig);
            this.tabPageSettings.Controls.Add(this.panelPresence);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // panelEditConfig
            // 
            this.panelEditConfig.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelEditConfig, "panelEditConfig");
            this.panelEditConfig.Controls.Add(this.panelEditConfigBodyBorder);
            this.panelEditConfig.Controls.Add(this.panelEditConfigHeaderBorder);
            this.panelEditConfig.Name = "panelEditConfig";
            // 
            // panelEditConfigBodyBorder
            // 
            this.panelEditConfigBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelEditConfigBodyBorder.Controls.Add(this.panelEditConfigBody);
            resources.ApplyResources(this.panelEditConfigBodyBorder, "panelEditConfigBodyBorder");
            this.panelEditConfigBodyBorder.Name = "panelEditConfigBodyBorder";
            // 
            // panelEditConfigBody
            // 
            this.panelEditConfigBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelEditConfigBody.Controls.Add(this.buttonEditConfig);
            this.panelEditConfigBody.Controls.Add(this.labelEditConfigComment);
            resources.ApplyResources(this.panelEditConfigBody, "panelEditConfigBody");
            this.panelEditConfigBody.Name = "panelEditConfigBody";
            this.panelEditConfigBody.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            // 
            // buttonEditConfig
            // 
            this.buttonEditConfig.AutoEllipsis = true;
            this.buttonEditConfig.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonEditConfig, "buttonEditConfig");
            this.buttonEditConfig.Name = "buttonEditConfig";
            this.buttonEditConfig.UseVisualStyleBackColor = true;
            this.buttonEditConfig.Click += new System.EventHandler(this.buttonEditConfig_Click);
            // 
            // labelEditConfigComment
            // 
            resources.ApplyResources(this.labelEditConfigComment, "labelEditConfigComment");
            this.labelEditConfigComment.BackColor = System.Drawing.Color.Transparent;
            this.labelEditConfigComment.Name = "labelEditConfigComment";
            // 
            // panelEditConfigHeaderBorder
            // 
            this.panelEditConfigHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelEditConfigHeaderBorder.Controls.Add(this.panelEditConfigHeader);
            resources.ApplyResources(this.panelEditConfigHeaderBorder, "panelEditConfigHeaderBorder");
            this.panelEditConfigHeaderBorder.Name = "panelEditConfigHeaderBorder";
            // 
            // panelEditConfigHeader
            // 
            this.panelEditConfigHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelEditConfigHeader, "panelEditConfigHeader");
            this.panelEditConfigHeader.Controls.Add(this.labelEditConfigCaption);
            this.panelEditConfigHeader.Name = "panelEditConfigHeader";
            this.panelEditConfigHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            // 
            // labelEditConfigCaption
            // 
            resources.ApplyResources(this.labelEditConfigCaption, "labelEditConfigCaption");
            this.labelEditConfigCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelEditConfigCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelEditConfigCaption.Name = "labelEditConfigCaption";
            // 
            // panelPresence
            // 
            this.panelPresence.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelPresence, "panelPresence");
            this.panelPresence.Controls.Add(this.panelPresenceBodyBorder);
            this.panelPresence.Controls.Add(this.panelPresenceHeaderBorder);
            this.panelPresence.Name = "panelPresence";
            // 
            // panelPresenceBodyBorder
            // 
            this.panelPresenceBodyBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelPresenceBodyBorder.Controls.Add(this.panelPresenceBody);
            resources.ApplyResources(this.panelPresenceBodyBorder, "panelPresenceBodyBorder");
            this.panelPresenceBodyBorder.Name = "panelPresenceBodyBorder";
            // 
            // panelPresenceBody
            // 
            this.panelPresenceBody.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPresenceBody.Controls.Add(this.labelUseCommonSettings);
            this.panelPresenceBody.Controls.Add(this.labelStartupStatus);
            this.panelPresenceBody.Controls.Add(this.labelNaTimeoutMinutes);
            this.panelPresenceBody.Controls.Add(this.labelAwayTimeoutMinutes);
            this.panelPresenceBody.Controls.Add(this.labelLogonDelayMinutes);
            this.panelPresenceBody.Controls.Add(this.comboBoxStartupStatus);
            this.panelPresenceBody.Controls.Add(this.comboBoxNaTimeout);
            this.panelPresenceBody.Controls.Add(this.comboBoxAwayTimeout);
            this.panelPresenceBody.Controls.Add(this.comboBoxLogonDelay);
            this.panelPresenceBody.Controls.Add(this.checkBoxNaTimeout);
            this.panelPresenceBody.Controls.Add(this.checkBoxAwayTimeout);
            this.panelPresenceBody.Controls.Add(this.checkBoxLogonDelay);
            this.panelPresenceBody.Controls.Add(this.checkBoxAutoLogon);
            resources.ApplyResources(this.panelPresenceBody, "panelPresenceBody");
            this.panelPresenceBody.Name = "panelPresenceBody";
            this.panelPresenceBody.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBody_Paint);
            // 
            // labelUseCommonSettings
            // 
            resources.ApplyResources(this.labelUseCommonSettings, "labelUseCommonSettings");
            this.labelUseCommonSettings.BackColor = System.Drawing.Color.Transparent;
            this.labelUseCommonSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelUseCommonSettings.ForeColor = System.Drawing.Color.SteelBlue;
            this.labelUseCommonSettings.Name = "labelUseCommonSettings";
            this.labelUseCommonSettings.Click += new System.EventHandler(this.labelUseCommonSettings_Click);
            // 
            // labelStartupStatus
            // 
            resources.ApplyResources(this.labelStartupStatus, "labelStartupStatus");
            this.labelStartupStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelStartupStatus.Name = "labelStartupStatus";
            // 
            // labelNaTimeoutMinutes
            // 
            resources.ApplyResources(this.labelNaTimeoutMinutes, "labelNaTimeoutMinutes");
            this.labelNaTimeoutMinutes.BackColor = System.Drawing.Color.Transparent;
            this.labelNaTimeoutMinutes.Name = "labelNaTimeoutMinutes";
            // 
            // labelAwayTimeoutMinutes
            // 
            resources.ApplyResources(this.labelAwayTimeoutMinutes, "labelAwayTimeoutMinutes");
            this.labelAwayTimeoutMinutes.BackColor = System.Drawing.Color.Transparent;
            this.labelAwayTimeoutMinutes.Name = "labelAwayTimeoutMinutes";
            // 
            // labelLogonDelayMinutes
            // 
            resources.ApplyResources(this.labelLogonDelayMinutes, "labelLogonDelayMinutes");
            this.labelLogonDelayMinutes.BackColor = System.Drawing.Color.Transparent;
            this.labelLogonDelayMinutes.Name = "labelLogonDelayMinutes";
            // 
            // comboBoxStartupStatus
            // 
            resources.ApplyResources(this.comboBoxStartupStatus, "comboBoxStartupStatus");
            this.comboBoxStartupStatus.DataSource = this.bindingStatus;
            this.comboBoxStartupStatus.DisplayMember = "StatusText";
            this.comboBoxStartupStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStartupStatus.FormattingEnabled = true;
            this.comboBoxStartupStatus.Name = "comboBoxStartupStatus";
            this.comboBoxStartupStatus.ValueMember = "StatusValue";
            // 
            // bindingStatus
            // 
            this.bindingStatus.DataMember = "StatusValues";
            this.bindingStatus.DataSource = this.dataSetComboValues;
            // 
            // comboBoxNaTimeout
            // 
            resources.ApplyResources(this.comboBoxNaTimeout, "comboBoxNaTimeout");
            this.comboBoxNaTimeout.BackColor = System.Drawing.Color.White;
            this.comboBoxNaTimeout.FormattingEnabled = true;
            this.comboBoxNaTimeout.Items.AddRange(new object[] {
            resources.GetString("comboBoxNaTimeout.Items"),
            resources.GetString("comboBoxNaTimeout.Items1"),
            resources.GetString("comboBoxNaTimeout.Items2"),
            resources.GetString("comboBoxNaTimeout.Items3"),
            resources.GetString("comboBoxNaTimeout.Items4"),
            resources.GetString("comboBoxNaTimeout.Items5"),
            resources.GetString("comboBoxNaTimeout.Items6")});
            this.comboBoxNaTimeout.Name = "comboBoxNaTimeout";
            // 
            // comboBoxAwayTimeout
            // 
            resources.ApplyResources(this.comboBoxAwayTimeout, "comboBoxAwayTimeout");
            this.comboBoxAwayTimeout.BackColor = System.Drawing.Color.White;
            this.comboBoxAwayTimeout.FormattingEnabled = true;
            this.comboBoxAwayTimeout.Items.AddRange(new object[] {
            resources.GetString("comboBoxAwayTimeout.Items"),
            resources.GetString("comboBoxAwayTimeout.Items1"),
            resources.GetString("comboBoxAwayTimeout.Items2"),
            resources.GetString("comboBoxAwayTimeout.Items3"),
            resources.GetString("comboBoxAwayTimeout.Items4"),
            resources.GetString("comboBoxAwayTimeout.Items5")});
            this.comboBoxAwayTimeout.Name = "comboBoxAwayTimeout";
            // 
            // comboBoxLogonDelay
            // 
            resources.ApplyResources(this.comboBoxLogonDelay, "comboBoxLogonDelay");
            this.comboBoxLogonDelay.BackColor = System.Drawing.Color.White;
            this.comboBoxLogonDelay.FormattingEnabled = true;
            this.comboBoxLogonDelay.Items.AddRange(new object[] {
            resources.GetString("comboBoxLogonDelay.Items"),
            resources.GetString("comboBoxLogonDelay.Items1"),
            resources.GetString("comboBoxLogonDelay.Items2"),
            resources.GetString("comboBoxLogonDelay.Items3")});
            this.comboBoxLogonDelay.Name = "comboBoxLogonDelay";
            // 
            // checkBoxNaTimeout
            // 
            resources.ApplyResources(this.checkBoxNaTimeout, "checkBoxNaTimeout");
            this.checkBoxNaTimeout.AutoEllipsis = true;
            this.checkBoxNaTimeout.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxNaTimeout.Checked = true;
            this.checkBoxNaTimeout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNaTimeout.Name = "checkBoxNaTimeout";
            this.checkBoxNaTimeout.UseVisualStyleBackColor = false;
            this.checkBoxNaTimeout.CheckedChanged += new System.EventHandler(this.checkBoxTimeout_CheckedChanged);
            // 
            // checkBoxAwayTimeout
            // 
            resources.ApplyResources(this.checkBoxAwayTimeout, "checkBoxAwayTimeout");
            this.checkBoxAwayTimeout.AutoEllipsis = true;
            this.checkBoxAwayTimeout.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAwayTimeout.Checked = true;
            this.checkBoxAwayTimeout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAwayTimeout.Name = "checkBoxAwayTimeout";
            this.checkBoxAwayTimeout.UseVisualStyleBackColor = false;
            this.checkBoxAwayTimeout.CheckedChanged += new System.EventHandler(this.checkBoxTimeout_CheckedChanged);
            // 
            // checkBoxLogonDelay
            // 
            resources.ApplyResources(this.checkBoxLogonDelay, "checkBoxLogonDelay");
            this.checkBoxLogonDelay.AutoEllipsis = true;
            this.checkBoxLogonDelay.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxLogonDelay.Checked = true;
            this.checkBoxLogonDelay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLogonDelay.Name = "checkBoxLogonDelay";
            this.checkBoxLogonDelay.UseVisualStyleBackColor = false;
            this.checkBoxLogonDelay.CheckedChanged += new System.EventHandler(this.checkBoxTimeout_CheckedChanged);
            // 
            // checkBoxAutoLogon
            // 
            resources.ApplyResources(this.checkBoxAutoLogon, "checkBoxAutoLogon");
            this.checkBoxAutoLogon.AutoEllipsis = true;
            this.checkBoxAutoLogon.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAutoLogon.Checked = true;
            this.checkBoxAutoLogon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoLogon.Name = "checkBoxAutoLogon";
            this.checkBoxAutoLogon.UseVisualStyleBackColor = false;
            // 
            // panelPresenceHeaderBorder
            // 
            this.panelPresenceHeaderBorder.BackColor = System.Drawing.Color.LightGray;
            this.panelPresenceHeaderBorder.Controls.Add(this.panelPresenceHeader);
            resources.ApplyResources(this.panelPresenceHeaderBorder, "panelPresenceHeaderBorder");
            this.panelPresenceHeaderBorder.Name = "panelPresenceHeaderBorder";
            // 
            // panelPresenceHeader
            // 
            this.panelPresenceHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.panelPresenceHeader, "panelPresenceHeader");
            this.panelPresenceHeader.Controls.Add(this.labelPresenceCaption);
            this.panelPresenceHeader.Name = "panelPresenceHeader";
            this.panelPresenceHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoHeader_Paint);
            // 
            // labelPresenceCaption
            // 
            resources.ApplyResources(this.labelPresenceCaption, "labelPresenceCaption");
            this.labelPresenceCaption.BackColor = System.Drawing.Color.Transparent;
            this.labelPresenceCaption.ForeColor = System.Drawing.Color.DimGray;
            this.labelPresenceCaption.Name = "labelPresenceCaption";
            // 
            // bindingShowEmail
            // 
            this.bindingShowEmail.DataMember = "PrivacyValues";
            this.bindingShowEmail.DataSource = this.dataSetComboValues;
            // 
            // bindingShowPhone
            // 
            this.bindingShowPhone.DataMember = "PrivacyValues";
            this.bindingShowPhone.DataSource = this.dataSetComboValues;
            // 
            // bindingShowBirthday
            // 
            this.bindingShowBirthday.DataMember = "PrivacyValues";
            this.bindingShowBirthday.DataSource = this.dataSetComboValues;
            // 
            // bindingShowFullName
            // 
            this.bindingShowFullName.DataMember = "PrivacyValues";
            this.bindingShowFullName.DataSource = this.dataSetComboValues;
            // 
            // bindingShowPresence
            // 
            this.bindingShowPresence.DataMember = "PrivacyValues";
            this.bindingShowPresence.DataSource = this.dataSetComboValues;
            // 
            // bindingShowFamilyStatus
            // 
            this.bindingShowFamilyStatus.DataMember = "PrivacyValues";
            this.bindingShowFamilyStatus.DataSource = this.dataSetComboValues;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.AutoEllipsis = true;
            this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.AutoEllipsis = true;
            this.buttonRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.panelSaving);
            this.panelBottom.Controls.Add(this.buttonSave);
            this.panelBottom.Controls.Add(this.buttonClose);
            this.panelBottom.Controls.Add(this.buttonRefresh);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // panelSaving
            // 
            resources.ApplyResources(this.panelSaving, "panelSaving");
            this.panelSaving.BackColor = System.Drawing.Color.Transparent;
            this.panelSaving.BackgroundImage = global::MainModule.Properties.Resources.saveHS;
            this.panelSaving.Name = "panelSaving";
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.AutoEllipsis = true;
            this.buttonSave.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panelBase
            // 
            this.panelBase.BackColor = System.Drawing.Color.Transparent;
            this.panelBase.Controls.Add(this.panelTab);
            resources.ApplyResources(this.panelBase, "panelBase");
            this.panelBase.Name = "panelBase";
            // 
            // panelTab
            // 
            this.panelTab.Controls.Add(this.tabControl);
            resources.ApplyResources(this.panelTab, "panelTab");
            this.panelTab.Name = "panelTab";
            // 
            // AccountProperties
            // 
            this.AeroGlassEnabled = global::MainModule.Properties.Settings.Default.MaxAeroGlassEffect;
            this.AeroGlassExcludeControl = this.panelTab;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.panelBase);
            this.Controls.Add(this.panelBottom);
            this.DataBindings.Add(new System.Windows.Forms.Binding("ScreenSnap", global::MainModule.Properties.Settings.Default, "ScreenSnap", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DataBindings.Add(new System.Windows.Forms.Binding("AeroGlassEnabled", global::MainModule.Properties.Settings.Default, "MaxAeroGlassEffect", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DisposeOnClose = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountProperties";
            this.ScreenSnap = global::MainModule.Properties.Settings.Default.ScreenSnap;
            this.SizeChanged += new System.EventHandler(this.window_SizeChanged);
            this.AeroGlassEffectChanged += new System.EventHandler(this.window_AeroGlassEffectChanged);
            this.tabControl.ResumeLayout(false);
            this.tabPageSummary.ResumeLayout(false);
            this.panelSummary.ResumeLayout(false);
            this.panelSummaryBodyBorder.ResumeLayout(false);
            this.panelSummaryBody.ResumeLayout(false);
            this.paneSummaryTextBoxBase.ResumeLayout(false);
            this.paneSummaryPictureBoxBase.ResumeLayout(false);
            this.paneSummaryPictureBoxBase.PerformLayout();
            this.paneSummaryPictureBoxBorder1.ResumeLayout(false);
            this.paneSummaryPictureBoxBorder2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelSummaryHeaderBorder.ResumeLayout(false);
            this.panelSummaryHeader.ResumeLayout(false);
            this.panelSummaryHeader.PerformLayout();
            this.tabPageInfo.ResumeLayout(false);
            this.panelMiscInfo.ResumeLayout(false);
            this.panelMiscInfoBodyBorder.ResumeLayout(false);
            this.panelMiscInfoBody.ResumeLayout(false);
            this.groupBoxAbout.ResumeLayout(false);
            this.groupBoxAbout.PerformLayout();
            this.panelMiscInfoHeaderBorder.ResumeLayout(false);
            this.panelMiscInfoHeader.ResumeLayout(false);
            this.panelMiscInfoHeader.PerformLayout();
            this.panelWorkInfo.ResumeLayout(false);
            this.panelWorkInfoBodyBorder.ResumeLayout(false);
            this.panelWorkInfoBody.ResumeLayout(false);
            this.panelWorkInfoBody.PerformLayout();
            this.panelWorkInfoHeaderBorder.ResumeLayout(false);
            this.panelWorkInfoHeader.ResumeLayout(false);
            this.panelWorkInfoHeader.PerformLayout();
            this.panelPersonalInfo.ResumeLayout(false);
            this.panelPersonalInfoBodyBorder.ResumeLayout(false);
            this.panelPersonalInfoBody.ResumeLayout(false);
            this.panelPersonalInfoBody.PerformLayout();
            this.panePictureBoxBorder1.ResumeLayout(false);
            this.panePictureBoxBorder2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelPersonalInfoHeaderBorder.ResumeLayout(false);
            this.panelPersonalInfoHeader.ResumeLayout(false);
            this.panelPersonalInfoHeader.PerformLayout();
            this.tabPagePrivacy.ResumeLayout(false);
            this.panelPasswordSettings.ResumeLayout(false);
            this.panelPasswordSettingsBodyBorder.ResumeLayout(false);
            this.panelPasswordSettingsBody.ResumeLayout(false);
            this.panelPasswordSettingsChangePassword.ResumeLayout(false);
            this.panelPasswordSettingsChangePassword.PerformLayout();
            this.panelPasswordSettingsMain.ResumeLayout(false);
            this.panelPasswordSettingsMain.PerformLayout();
            this.panelPasswordSettingsHeaderBorder.ResumeLayout(false);
            this.panelPasswordSettingsHeader.ResumeLayout(false);
            this.panelPasswordSettingsHeader.PerformLayout();
            this.panelContactsPolicy.ResumeLayout(false);
            this.panelContactsPolicyBodyBorder.ResumeLayout(false);
            this.panelContactsPolicyBody.ResumeLayout(false);
            this.groupBoxVipContactsPolicy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingVipInvitationRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetComboValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTablePolicyValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTablePrivacyValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableStatusValues)).EndInit();
            this.groupBoxMyContactsPolicy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingMyContactsInvitationRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingMyContactsMessageRule)).EndInit();
            this.groupBoxUnknownUsersPolicy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingUnknownUserInvitationRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingUnknownUserMessageRule)).EndInit();
            this.panelContactsPolicyBasics.ResumeLayout(false);
            this.panelContactsPolicyHeaderBorder.ResumeLayout(false);
            this.panelContactsPolicyHeader.ResumeLayout(false);
            this.panelContactsPolicyHeader.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.panelEditConfig.ResumeLayout(false);
            this.panelEditConfigBodyBorder.ResumeLayout(false);
            this.panelEditConfigBody.ResumeLayout(false);
            this.panelEditConfigBody.PerformLayout();
            this.panelEditConfigHeaderBorder.ResumeLayout(false);
            this.panelEditConfigHeader.ResumeLayout(false);
            this.panelEditConfigHeader.PerformLayout();
            this.panelPresence.ResumeLayout(false);
            this.panelPresenceBodyBorder.ResumeLayout(false);
            this.panelPresenceBody.ResumeLayout(false);
            this.panelPresenceBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingStatus)).EndInit();
            this.panelPresenceHeaderBorder.ResumeLayout(false);
            this.panelPresenceHeader.ResumeLayout(false);
            this.panelPresenceHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowPhone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowBirthday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowFullName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowPresence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingShowFamilyStatus)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelBase.ResumeLayout(false);
            this.panelTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
