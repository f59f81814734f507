/*
 * Runs the account dialog: LoadAccountView fills the controls from the account's info, settings
 * and password, and SaveAccount writes them back, saves all accounts through the shared
 * communicator and, while the account is connected, sends the profile to the service. Replies to
 * load and save arrive as communicator events, which may come from another thread and are posted
 * back to the window before they touch controls. The privacy combo boxes are bound to data tables
 * that the constructor fills with enum names as values, and their handlers write each choice
 * straight into FSettings, which SaveAccount assigns back to the account. FUpdating keeps the
 * Block check boxes from changing the rule combo boxes while the controls are being filled.
 */
using System;
using System.ComponentModel;
using System.Custom;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using CoreTypes;
using CoreTypes.Internet;

namespace MainModule
{
    /// <summary>
    /// The account's properties: its profile (vCard), privacy rules, password and presence
    /// settings. Save keeps them in the account, saves the accounts and sends the profile to the
    /// service; Refresh reads the profile back from the service.
    /// </summary>
    public partial class AccountProperties : System.Custom.Window.Window
    {
        #region Controls

        /// <summary>
        /// Holds the designer's components, which Dispose disposes.
        /// </summary>
        private IContainer components;
        private TabControl tabControl;
        private TabPage tabPageSummary;
        private Panel panelSummary;
        private Panel panelSummaryBodyBorder;
        private Panel panelSummaryBody;
        private Panel paneSummaryTextBoxBase;
        private RichTextBox richTextBoxSummary;
        private Panel paneSummaryPictureBoxBase;
        private Label labelProfileUrl;
        private Button buttonZoom;
        private Panel paneSummaryPictureBoxBorder1;
        private Panel paneSummaryPictureBoxBorder2;
        private PictureBox pictureBox2;
        private Panel panelSummaryHeaderBorder;
        private Panel panelSummaryHeader;
        private Label labelSummaryButton;
        private Label labelSummaryCaption;
        private TabPage tabPageInfo;
        private Panel panelMiscInfo;
        private Panel panelMiscInfoBodyBorder;
        private Panel panelMiscInfoBody;
        private GroupBox groupBoxAbout;
        private TextBox textBoxAbout;
        private Panel panelMiscInfoHeaderBorder;
        private Panel panelMiscInfoHeader;
        private Label labelMiscInfoButton;
        private Label labelMiscInfoCaption;
        private Panel panelWorkInfo;
        private Panel panelWorkInfoBodyBorder;
        private Panel panelWorkInfoBody;
        private TextBox textBoxRole;
        private TextBox textBoxDepartment;
        private Label labelRole;
        private Label labelDepartment;
        private TextBox textBoxOrganization;
        private Label labelOrganization;
        private ComboBox comboBoxWorkCountry;
        private Label labelWorkCountry;
        private TextBox textBoxWorkUrl;
        private Label labelWorkAddress;
        private Label labelWorkCity;
        private Label labelWorkUrl;
        private TextBox textBoxWorkAddress;
        private TextBox textBoxWorkCity;
        private TextBox textBoxFax;
        private Label labelFax;
        private TextBox textBoxWorkPhone;
        private Label labelWorkPhone;
        private TextBox textBoxWorkEmail;
        private Label labelWorkEmail;
        private Panel panelWorkInfoHeaderBorder;
        private Panel panelWorkInfoHeader;
        private Label labelWorkInfoButton;
        private Label labelWorkInfoCaption;
        private Panel panelPersonalInfo;
        private Panel panelPersonalInfoBodyBorder;
        private Panel panelPersonalInfoBody;
        private Button buttonResetUserpic;
        private Label labelWebEdit;
        private Panel panePictureBoxBorder1;
        private Panel panePictureBoxBorder2;
        private PictureBox pictureBox1;
        private ComboBox comboBoxGender;
        private Label labelGender;
        private TextBox textBoxNickname;
        private ComboBox comboBoxYear;
        private Label labelNickname;
        private ComboBox comboBoxCountry;
        private TextBox textBoxCustomName;
        private Label labelLogin;
        private Label labelEditConfig;
        private ComboBox comboBoxLanguage;
        private ComboBox comboBoxMonth;
        private Label labelLanguage;
        private Label labelCountry;
        private TextBox textBoxUrl;
        private ComboBox comboBoxDay;
        private Label labelCity;
        private Label labelBirthday;
        private Label labelUrl;
        private TextBox textBoxCity;
        private TextBox textBoxFullName;
        private TextBox textBoxPhone;
        private Label labelFullName;
        private Label labelPhone;
        private TextBox textBoxEmail;
        private Label labelEmail;
        private TextBox textBoxLogin;
        private Panel panelPersonalInfoHeaderBorder;
        private Panel panelPersonalInfoHeader;
        private Label labelPersonalInfoButton;
        private Label labelPersonalInfoCaption;
        private TabPage tabPagePrivacy;
        private Panel panelPasswordSettings;
        private Panel panelPasswordSettingsBodyBorder;
        private Panel panelPasswordSettingsBody;
        private Panel panelPasswordSettingsChangePassword;
        private Button buttonCancelChangePassword;
        private TextBox textBoxOldPassword;
        private Label labelOldPassword;
        private TextBox textBoxNewPassword;
        private Label labelNewPassword;
        private Label labelPasswordComment;
        private TextBox textBoxConfirmPassword;
        private Label labelConfirmPassword;
        private Panel panelPasswordSettingsMain;
        private CheckBox checkBoxRememberPassword;
        private Button buttonChangePassword;
        private TextBox textBoxPassword;
        private Label labelPassword;
        private Panel panelPasswordSettingsHeaderBorder;
        private Panel panelPasswordSettingsHeader;
        private Label labelPasswordSettingsButton;
        private Label labelPasswordSettingsCaption;
        private Panel panelContactsPolicy;
        private Panel panelContactsPolicyBodyBorder;
        private Panel panelContactsPolicyBody;
        private GroupBox groupBoxVipContactsPolicy;
        private ComboBox comboBoxVipInvitationRule;
        private BindingSource bindingVipInvitationRule;
        private DataSet dataSetComboValues;
        private DataTable dataTablePolicyValues;
        private DataColumn dataColumnPolicyValue;
        private DataColumn dataColumnPolicyText;
        private DataTable dataTablePrivacyValues;
        private DataColumn dataColumnPrivacyValue;
        private DataColumn dataColumnPrivacyText;
        private DataTable dataTableStatusValues;
        private DataColumn dataColumnStatusValue;
        private DataColumn dataColumnStatusText;
        private Label labelVipContactsRule;
        private GroupBox groupBoxMyContactsPolicy;
        private ComboBox comboBoxMyContactsInvitationRule;
        private BindingSource bindingMyContactsInvitationRule;
        private ComboBox comboBoxMyContactsMessageRule;
        private BindingSource bindingMyContactsMessageRule;
        private Label labelMyContactsInteraction;
        private Label labelMyContactsMessage;
        private GroupBox groupBoxUnknownUsersPolicy;
        private ComboBox comboBoxUnknownUserInvitationRule;
        private BindingSource bindingUnknownUserInvitationRule;
        private ComboBox comboBoxUnknownUserMessageRule;
        private BindingSource bindingUnknownUserMessageRule;
        private Label labelUnknownUserInteraction;
        private Label labelUnknownUserMessage;
        private Panel panelContactsPolicyBasics;
        private Label labelCommonPrivacy;
        private Label linkPrivacyDetails;
        private CheckBox checkBoxInvitationRuleBlock;
        private CheckBox checkBoxOverrideCommonPrivacy;
        private CheckBox checkBoxMessageRuleBlock;
        private Panel panelContactsPolicyHeaderBorder;
        private Panel panelContactsPolicyHeader;
        private Label labelContactsPolicyCaption;
        private TabPage tabPageSettings;
        private Panel panelEditConfig;
        private Panel panelEditConfigBodyBorder;
        private Panel panelEditConfigBody;
        private Button buttonEditConfig;
        private Label labelEditConfigComment;
        private Panel panelEditConfigHeaderBorder;
        private Panel panelEditConfigHeader;
        private Label labelEditConfigCaption;
        private Panel panelPresence;
        private Panel panelPresenceBodyBorder;
        private Panel panelPresenceBody;
        private Label labelUseCommonSettings;
        private Label labelStartupStatus;
        private Label labelNaTimeoutMinutes;
        private Label labelAwayTimeoutMinutes;
        private Label labelLogonDelayMinutes;
        private ComboBox comboBoxStartupStatus;
        private BindingSource bindingStatus;
        private ComboBox comboBoxNaTimeout;
        private ComboBox comboBoxAwayTimeout;
        private ComboBox comboBoxLogonDelay;
        private CheckBox checkBoxNaTimeout;
        private CheckBox checkBoxAwayTimeout;
        private CheckBox checkBoxLogonDelay;
        private CheckBox checkBoxAutoLogon;
        private Panel panelPresenceHeaderBorder;
        private Panel panelPresenceHeader;
        private Label labelPresenceCaption;
        private BindingSource bindingShowEmail;
        private BindingSource bindingShowPhone;
        private BindingSource bindingShowBirthday;
        private BindingSource bindingShowFullName;
        private BindingSource bindingShowPresence;
        private BindingSource bindingShowFamilyStatus;
        private Button buttonClose;
        private Button buttonRefresh;
        private Panel panelBottom;
        private Panel panelSaving;
        private Button buttonSave;
        private Panel panelBase;
        private Panel panelTab;
        #endregion

        #region Fields

        /// <summary>
        /// The one communicator shared by the program; the constructor attaches four handlers to
        /// its events and Dispose detaches them.
        /// </summary>
        InternetCommunicator FCommunicator = InternetCommunicator.Self;
        /// <summary>
        /// The account being edited; the window reads from it and writes to it, and it is never
        /// replaced.
        /// </summary>
        Account FAccount;
        /// <summary>
        /// The account's settings as edited here: the privacy combo boxes write into it as soon as
        /// they change, and SaveAccount assigns it back to the account.
        /// </summary>
        AccountSettings FSettings;
        /// <summary>
        /// The userpic shown in both picture boxes; it reaches the account's info only when
        /// FUserpicChanged is set.
        /// </summary>
        Image FUserpic;
        /// <summary>
        /// Set by SetUserpic and cleared by LoadAccountView and SaveAccount; it decides whether
        /// Save copies the picture and whether the service is asked to save the userpic too.
        /// </summary>
        bool FUserpicChanged;
        /// <summary>
        /// True while the controls are being filled, so the Block check box handlers leave the rule
        /// combo boxes as they are.
        /// </summary>
        bool FUpdating;
        /// <summary>
        /// The header whose panel is drawn pressed; it is null while no left button is held on a
        /// header.
        /// </summary>
        Control FPressedHeader;
        /// <summary>
        /// The open zoom window, or null; while it is set, buttonZoom_Click opens no second one.
        /// </summary>
        Form FZoomWindow;

        #endregion

        public AccountProperties(Account account)
        {
            // Set before InitializeComponent, so CheckedChanged events raised while the designer
            // sets up the controls are ignored; LoadAccountView clears it.
            FUpdating = true;
            InitializeComponent();
            FAccount = account;
            // Mono drops the DataMember that the designer sets before the DataSource
            foreach (BindingSource binding in new[] { bindingVipInvitationRule, bindingMyContactsInvitationRule,
                bindingMyContactsMessageRule, bindingUnknownUserInvitationRule, bindingUnknownUserMessageRule })
                binding.DataMember = "PolicyValues";
            bindingStatus.DataMember = "StatusValues";
            // The tables are filled before LoadAccountView, because that method selects rows by
            // value and a value missing from a table selects nothing.
            foreach (PolicyRule rule in Enum.GetValues(typeof(PolicyRule)))
            {
                string caption = new PolicyRuleHelper(rule).Caption;
                // The enum name is the row's value, which GetRule parses back; a rule whose
                // caption is empty shows its name instead, so no row is blank.
                dataTablePolicyValues.Rows.Add(rule.ToString(), caption == "" ? rule.ToString() : caption);
            }
            foreach (PrivacyRule rule in Enum.GetValues(typeof(PrivacyRule)))
                dataTablePrivacyValues.Rows.Add(rule.ToString(), new PrivacyRuleHelper(rule).Caption);
            // Only these six codes can be chosen as the startup status, each one shown by its
            // sign.
            foreach (StatusCodes code in new[] { StatusCodes.Online, StatusCodes.SeemsAway, StatusCodes.NotAvailable,
                StatusCodes.Invisible, StatusCodes.Phantom, StatusCodes.Offline })
                dataTableStatusValues.Rows.Add(code.ToString(), new Status(code).Sign);
            ColorTheme = FCommunicator.ColorTheme;
            LoadAccountView();
            UpdatewWindowView();
            // LoadAccountDataState and RequestUserInfoState share one handler, so a reply to
            // Refresh reloads the view in either case.
            FCommunicator.PropertyChanged += communicator_PropertyChanged;
            FCommunicator.RequestUserInfoState += communicator_RequestUserInfoState;
            FCommunicator.LoadAccountDataState += communicator_RequestUserInfoState;
            FCommunicator.SaveAccountDataState += communicator_SaveAccountDataState;
            // The profile is shown as the server keeps it
            if (FAccount.Connected)
                buttonRefresh_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// The communicator handlers are detached on every call, even when disposing is false, so
        /// the shared communicator keeps no reference to a closed window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            FCommunicator.PropertyChanged -= communicator_PropertyChanged;
            FCommunicator.RequestUserInfoState -= communicator_RequestUserInfoState;
            FCommunicator.LoadAccountDataState -= communicator_RequestUserInfoState;
            FCommunicator.SaveAccountDataState -= communicator_SaveAccountDataState;
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        public override void Translate(CultureInfo culture)
        {
            base.Translate(culture);
            UpdatewWindowView();
        }

        protected override void UpdatewWindowView()
        {
            // After the first replace the caption holds no "<account>" any more, so a later call
            // changes Text only when the caption holds it again.
            Text = Text.Replace("<account>", FAccount.ToString());
            UpdateSummary();
        }

        #region Account data

        /// <summary> Fills the controls from the account. </summary>
        void LoadAccountView()
        {
            // Setting the Block check boxes below raises CheckedChanged; with the flag set, their
            // handlers don't write back into the rule combo boxes.
            FUpdating = true;
            UserInfo info = FAccount.Info;
            textBoxLogin.Text = FAccount.Login;
            textBoxNickname.Text = FAccount.Nickname;
            textBoxCustomName.Text = FAccount.CustomName;
            textBoxFullName.Text = info.FullName;
            textBoxEmail.Text = info.Email;
            textBoxPhone.Text = info.Phone;
            textBoxUrl.Text = info.WebAddress;
            textBoxCity.Text = info.City;
            comboBoxCountry.Text = info.Country;
            comboBoxLanguage.Text = info.Language;
            // Index 0 stands for no gender, so a stored gender n takes index n + 1; for example, 0
            // selects index 1, and SaveAccount subtracts 1 again.
            comboBoxGender.SelectedIndex = info.Gender == null ? 0 : (int)info.Gender + 1;
            int year, month, day;
            // A birthday that is not in the "year.month.day" form falls back to the date the info
            // can give; when it gives none, all three parts become 0.
            if (!UserInfo.ParseBirthday(info.Birthday, out year, out month, out day))
            {
                DateTime? birthday = info.GetBirthdayAsDate(false, false, false);
                year = birthday == null ? 0 : birthday.Value.Year;
                month = birthday == null ? 0 : birthday.Value.Month;
                day = birthday == null ? 0 : birthday.Value.Day;
            }
            // A year missing from the list makes IndexOf return -1, so Max selects index 0, the
            // not-chosen entry; a year of 0 is handled the same way.
            comboBoxYear.SelectedIndex = Math.Max(0, comboBoxYear.Items.IndexOf(year.ToString()));
            // The month and day are used as indexes directly, so index 0 means not chosen and
            // index 5 is month 5; GetBirthday reads them back the same way.
            comboBoxMonth.SelectedIndex = month;
            comboBoxDay.SelectedIndex = day;
            textBoxAbout.Text = info.Description;
            textBoxOrganization.Text = info.Work.Organization;
            textBoxDepartment.Text = info.Work.Department;
            textBoxRole.Text = info.Work.Role;
            textBoxWorkEmail.Text = info.Work.Email;
            textBoxWorkPhone.Text = info.Work.Phone;
            textBoxFax.Text = info.Work.Fax;
            textBoxWorkUrl.Text = info.Work.Url;
            comboBoxWorkCountry.Text = info.Work.Country;
            textBoxWorkCity.Text = info.Work.City;
            textBoxWorkAddress.Text = info.Work.Address;
            FUserpic = info.Userpic;
            // The freshly loaded picture counts as unchanged, so a later Save does not send it
            // back unless the user picks another one.
            FUserpicChanged = false;
            pictureBox1.Image = pictureBox2.Image = FUserpic;

            textBoxPassword.Text = FAccount.Password;
            checkBoxRememberPassword.Checked = FAccount.RememberPassword;
            // The password box can be edited only when the password is remembered.
            textBoxPassword.Enabled = FAccount.RememberPassword;

            FSettings = FAccount.Settings;
            // Rows are selected by their enum name; each change raises the combo box's
            // SelectedIndexChanged, which writes the same rule back into FSettings.
            comboBoxVipInvitationRule.SelectedValue = FSettings.VipContactInvitationRule.ToString();
            comboBoxMyContactsInvitationRule.SelectedValue = FSettings.MyContactInvitationRule.ToString();
            comboBoxMyContactsMessageRule.SelectedValue = FSettings.MyContactMessageRule.ToString();
            comboBoxUnknownUserInvitationRule.SelectedValue = FSettings.UnknownUserInvitationRule.ToString();
            comboBoxUnknownUserMessageRule.SelectedValue = FSettings.UnknownUserMessageRule.ToString();
            checkBoxInvitationRuleBlock.Checked = FSettings.UnknownUserInvitationRule == PolicyRule.Block;
            checkBoxMessageRuleBlock.Checked = FSettings.UnknownUserMessageRule == PolicyRule.Block;
            // Own rules are in use when any of the five rules is not None; when all five are None,
            // the common privacy settings apply.
            checkBoxOverrideCommonPrivacy.Checked = FSettings.VipContactInvitationRule != PolicyRule.None || FSettings.MyContactInvitationRule != PolicyRule.None ||
                FSettings.MyContactMessageRule != PolicyRule.None || FSettings.UnknownUserInvitationRule != PolicyRule.None || FSettings.UnknownUserMessageRule != PolicyRule.None;
            // Called directly, because assigning Checked its current value raises no
            // CheckedChanged, and the group boxes would then keep a stale Enabled state.
            checkBoxOverrideCommonPrivacy_CheckedChanged(this, EventArgs.Empty);

            comboBoxStartupStatus.SelectedValue = FSettings.StartupStatus.ToString();
            checkBoxAutoLogon.Checked = FAccount.AutoLogon;
            // A timeout below 1 is not set: its box is unchecked
            SetTimeout(checkBoxAwayTimeout, comboBoxAwayTimeout, FSettings.AwayTimeout);
            SetTimeout(checkBoxNaTimeout, comboBoxNaTimeout, FSettings.NATimeout);
            SetTimeout(checkBoxLogonDelay, comboBoxLogonDelay, FSettings.LogonDelay);
            // Cleared before UpdateSummary, so changes the user makes from here on reach the
            // settings again.
            FUpdating = false;
            UpdateSummary();
        }

        void SetTimeout(CheckBox checkBox, ComboBox comboBox, int minutes)
        {
            // A value of 0 or less leaves the box unchecked and the combo text as it was; for
            // example, 5 checks the box and shows "5".
            checkBox.Checked = minutes > 0;
            if (minutes > 0)
                comboBox.Text = minutes.ToString();
            comboBox.Enabled = checkBox.Checked;
        }

        int GetTimeout(CheckBox checkBox, ComboBox comboBox, int unset)
        {
            int minutes;
            // Gives unset when the box is unchecked or the text is not an integer, such as "abc";
            // any integer text, "0" included, is returned as it stands.
            return checkBox.Checked && int.TryParse(comboBox.Text, out minutes) ? minutes : unset;
        }

        static PolicyRule GetRule(ComboBox comboBox)
        {
            // While the list is being bound the value may be a row yet
            string value = comboBox.SelectedValue as string;
            // Enum.Parse throws on a name that is not a PolicyRule; the bound values are always
            // names taken from Enum.GetValues.
            return value == null ? PolicyRule.None : (PolicyRule)Enum.Parse(typeof(PolicyRule), value);
        }

        /// <summary>
        /// The birthday the combo boxes give as "year.month.day", 0 for a part not chosen, null
        /// when none is chosen.
        /// </summary>
        string GetBirthday()
        {
            if (comboBoxYear.SelectedIndex <= 0 && comboBoxMonth.SelectedIndex <= 0 && comboBoxDay.SelectedIndex <= 0)
                return null;
            // A part not chosen becomes 0: year not chosen, month 3, day 0 gives "0.3.0", and year
            // 1990 with day 15 and no month gives "1990.0.15".
            return (comboBoxYear.SelectedIndex <= 0 ? "0" : comboBoxYear.Text) + "." + Math.Max(0, comboBoxMonth.SelectedIndex) + "." + Math.Max(0, comboBoxDay.SelectedIndex);
        }

        /// <summary>
        /// Writes the controls into the account, saves the accounts and sends the profile to the
        /// service when the account is connected. An invalid birthday is refused.
        /// </summary>
        void SaveAccount()
        {
            int year, month, day;
            string birthday = GetBirthday();
            // The check comes first, so a refused birthday leaves the account and its settings
            // untouched.
            if (birthday != null && !UserInfo.ParseBirthday(birthday, out year, out month, out day))
            {
                // The label's text names the field, so the message follows the window's language.
                MessageBox.Show(this, labelBirthday.Text + " not a valid date.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The values are written straight into the account's own info object.
            UserInfo info = FAccount.Info;
            FAccount.Nickname = textBoxNickname.Text;
            FAccount.CustomName = textBoxCustomName.Text;
            info.FullName = textBoxFullName.Text;
            info.Email = textBoxEmail.Text;
            info.Phone = textBoxPhone.Text;
            info.WebAddress = textBoxUrl.Text;
            info.City = textBoxCity.Text;
            info.Country = comboBoxCountry.Text;
            info.Language = comboBoxLanguage.Text;
            // The reverse of the load: index 2 stores gender 1, and index 0 stores null.
            info.Gender = comboBoxGender.SelectedIndex <= 0 ? (int?)null : comboBoxGender.SelectedIndex - 1;
            info.Birthday = birthday;
            info.Description = textBoxAbout.Text;
            info.Work.Organization = textBoxOrganization.Text;
            info.Work.Department = textBoxDepartment.Text;
            info.Work.Role = textBoxRole.Text;
            info.Work.Email = textBoxWorkEmail.Text;
            info.Work.Phone = textBoxWorkPhone.Text;
            info.Work.Fax = textBoxFax.Text;
            info.Work.Url = textBoxWorkUrl.Text;
            info.Work.Country = comboBoxWorkCountry.Text;
            info.Work.City = textBoxWorkCity.Text;
            info.Work.Address = textBoxWorkAddress.Text;
            if (FUserpicChanged)
                info.Userpic = FUserpic == null ? null : new Bitmap(FUserpic);

            FAccount.RememberPassword = checkBoxRememberPassword.Checked;
            // When the password is not remembered, the stored password is left as it was.
            if (FAccount.RememberPassword)
                FAccount.Password = textBoxPassword.Text;
            FAccount.AutoLogon = checkBoxAutoLogon.Checked;

            AccountSettings settings = FSettings;
            // The five rules already hold whatever the combo boxes chose; without own rules they
            // all become None, so the common rules apply.
            if (!checkBoxOverrideCommonPrivacy.Checked)
            {
                settings.VipContactInvitationRule = settings.MyContactInvitationRule = settings.MyContactMessageRule = PolicyRule.None;
                settings.UnknownUserInvitationRule = settings.UnknownUserMessageRule = PolicyRule.None;
            }
            // Not a string while nothing is selected, and the stored startup status is then kept.
            if (comboBoxStartupStatus.SelectedValue is string)
                settings.StartupStatus = (StatusCodes)Enum.Parse(typeof(StatusCodes), (string)comboBoxStartupStatus.SelectedValue);
            // An unchecked or unreadable timeout is stored as -1 for away and not available, and
            // as 0 for the logon delay; SetTimeout reads all of these back as unset.
            settings.AwayTimeout = GetTimeout(checkBoxAwayTimeout, comboBoxAwayTimeout, -1);
            settings.NATimeout = GetTimeout(checkBoxNaTimeout, comboBoxNaTimeout, -1);
            settings.LogonDelay = GetTimeout(checkBoxLogonDelay, comboBoxLogonDelay, 0);
            FAccount.Settings = settings;
            // All accounts are saved locally, whether or not the account is connected.
            FCommunicator.SaveAccounts();

            if (FAccount.Connected)
            {
                // The saving panel stays up until communicator_SaveAccountDataState gets a state
                // other than Connected.
                panelSaving.Visible = true;
                // The userpic is sent only when it changed since the last load or save.
                FCommunicator.SaveAccountData(FAccount, FUserpicChanged ? SaveAccountActions.Info | SaveAccountActions.Userpic : SaveAccountActions.Info);
            }
            // Cleared after the request, so the next Save does not send the same picture again.
            FUserpicChanged = false;
            UpdatewWindowView();
        }

        /// <summary> Shows the account's profile as text with its userpic on the summary page. </summary>
        void UpdateSummary()
        {
            UserInfo info = FAccount.Info;
            // The summary starts with the nickname and the service username, followed by a blank
            // line.
            StringBuilder summary = new StringBuilder(FAccount.Nickname + " (" + FAccount.ToString(InfoStrings.ServiceUsername) + ")\n\n");
            // Each value is paired with its field's label, so the summary uses the window's
            // current language; only values equal to "" are left out.
            foreach (var line in new[] { Tuple.Create((Control)labelFullName, info.FullName), Tuple.Create((Control)labelEmail, info.Email),
                Tuple.Create((Control)labelPhone, info.Phone), Tuple.Create((Control)labelUrl, info.WebAddress), Tuple.Create((Control)labelCity, info.City),
                Tuple.Create((Control)labelCountry, info.Country), Tuple.Create((Control)labelLanguage, info.Language),
                Tuple.Create((Control)labelBirthday, info.GetBirthdayAsString(true)), Tuple.Create((Control)labelGender, UserInfo.GetGenderAsString(info.Gender, true)),
                Tuple.Create((Control)labelOrganization, info.Work.Organization), Tuple.Create((Control)labelDepartment, info.Work.Department),
                Tuple.Create((Control)labelRole, info.Work.Role), Tuple.Create((Control)labelWorkEmail, info.Work.Email),
                Tuple.Create((Control)labelWorkPhone, info.Work.Phone), Tuple.Create((Control)labelWorkCity, info.Work.City) })
                if (line.Item2 != "")
                    summary.AppendLine(line.Item1.Text + " " + line.Item2);
            // The description goes last, after an empty line.
            if (info.Description != "")
                summary.Append("\n" + info.Description);
            richTextBoxSummary.Text = summary.ToString();
            // The profile link is shown only when the account has a profile address.
            labelProfileUrl.Visible = FAccount.ProfileUrl != "";
            // The summary reads the account's saved info, so unsaved edits don't show in its text,
            // while the userpic shown is the one currently chosen here.
            pictureBox2.Image = FUserpic;
        }

        void SetUserpic(Image userpic)
        {
            // Null means no userpic; either way the picture is marked as changed, so Save stores
            // and sends it.
            FUserpic = userpic;
            FUserpicChanged = true;
            pictureBox1.Image = pictureBox2.Image = userpic;
        }

        #endregion

        #region Communicator events

        void communicator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the window in step with the program's color theme and language.
            if (e.PropertyName == "ColorTheme")
                ColorTheme = FCommunicator.ColorTheme;
            else
                if (e.PropertyName == "Culture")
                    Translate(FCommunicator.Culture);
        }

        /// <summary> The service's answer to Refresh: the account's info as the server keeps it. </summary>
        void communicator_RequestUserInfoState(object sender, NetworkOperationEventArgs e)
        {
            // Only the answer about this account itself, not about one of its contacts
            if (e.GetParam("User", e.Account) != FAccount)
                return;
            // The event can be raised off the UI thread; the same arguments are posted to the
            // window, and the handler runs again there and passes the account check again.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<NetworkOperationEventArgs>(communicator_RequestUserInfoState), sender, e);
                return;
            }
            if (e.State == OperationState.Succeeded)
                LoadAccountView();
            if (e.Error != null)
                FCommunicator.ShowError(buttonRefresh.Text, e.Error);
        }

        void communicator_SaveAccountDataState(object sender, SaveAccountDataEventArgs e)
        {
            // Saves of other accounts are ignored.
            if (e.Account != FAccount)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<SaveAccountDataEventArgs>(communicator_SaveAccountDataState), sender, e);
                return;
            }
            // The saving panel stays visible only while the state is Connected.
            if (e.State != OperationState.Connected)
                panelSaving.Visible = false;
            if (e.Error != null)
                FCommunicator.ShowError(buttonSave.Text, e.Error);
        }

        #endregion

        #region Buttons and links

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveAccount();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Offline, the account's own data is shown again and unsaved changes are dropped
            if (FAccount.Connected)
                FCommunicator.LoadAccountData(FAccount);
            else
                LoadAccountView();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonChangePassword_Click(object sender, EventArgs e)
        {
            // The first button opens the fields of the new password, the apply button changes it
            if (sender == buttonChangePassword)
            {
                panelPasswordSettingsChangePassword.Visible = true;
                textBoxOldPassword.Focus();
                return;
            }
            // Refused when the new password is empty or differs from its confirmation, or when a
            // password is stored and the old one typed does not match it; with no stored password,
            // the old one is not checked.
            if (textBoxNewPassword.Text == "" || textBoxNewPassword.Text != textBoxConfirmPassword.Text ||
                !string.IsNullOrEmpty(FAccount.Password) && textBoxOldPassword.Text != FAccount.Password)
            {
                MessageBox.Show(this, labelPasswordComment.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // If the service call throws, the error is shown and the fields stay open with their
            // text.
            try
            {
                FCommunicator.ChangePrivateData(FAccount, textBoxNewPassword.Text, null);
            }
            catch (Exception error)
            {
                FCommunicator.ShowError(labelPasswordSettingsCaption.Text, error);
                return;
            }
            // The box shows the new password, but the account keeps it only when it is remembered.
            textBoxPassword.Text = textBoxNewPassword.Text;
            if (FAccount.RememberPassword)
                FAccount.Password = textBoxNewPassword.Text;
            // Clears the three fields and hides them again.
            buttonCancelChangePassword_Click(sender, e);
        }

        private void buttonCancelChangePassword_Click(object sender, EventArgs e)
        {
            // The password fields are emptied so no typed password stays in the hidden panel.
            textBoxOldPassword.Text = textBoxNewPassword.Text = textBoxConfirmPassword.Text = "";
            panelPasswordSettingsChangePassword.Visible = false;
        }

        private void textBoxPassword_Enter(object sender, EventArgs e)
        {
            textBoxPassword.SelectAll();
        }

        private void textBoxPassword_Leave(object sender, EventArgs e)
        {
            // A password that is not remembered is asked at logon
            textBoxPassword.Enabled = checkBoxRememberPassword.Checked;
        }

        private void buttonResetUserpic_Click(object sender, EventArgs e)
        {
            SetUserpic(null);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // The filter lists image types first and all files second.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp|*.*|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // The image is copied into a new Bitmap and the loaded one is disposed at
                    // once, which releases the file, since GDI+ keeps a file loaded by
                    // Image.FromFile locked.
                    using (Image image = Image.FromFile(dialog.FileName))
                        SetUserpic(new Bitmap(image));
                }
                catch (Exception error)
                {
                    // A file that cannot be read as an image shows an error named by the file and
                    // leaves the userpic as it was.
                    FCommunicator.ShowError(dialog.FileName, error);
                }
            }
        }

        private void buttonZoom_Click(object sender, EventArgs e)
        {
            // The userpic in a larger size next to the mouse, until the mouse leaves the picture
            if (FUserpic == null || FZoomWindow != null)
                return;
            FZoomWindow = new Form();
            FZoomWindow.FormBorderStyle = FormBorderStyle.None;
            FZoomWindow.ShowInTaskbar = false;
            FZoomWindow.StartPosition = FormStartPosition.Manual;
            FZoomWindow.BackgroundImage = FUserpic;
            FZoomWindow.BackgroundImageLayout = ImageLayout.Zoom;
            // The window is 240 by 240 pixels and opens 16 pixels to the right of the cursor, so
            // it does not cover the pointer.
            FZoomWindow.Bounds = new Rectangle(Cursor.Position.X + 16, Cursor.Position.Y, 240, 240);
            // Clicking the zoom window closes it as well.
            FZoomWindow.Click += pictureBox_MouseLeave;
            FZoomWindow.Show(this);
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            // Clearing the field lets the next zoom open a new window.
            if (FZoomWindow != null)
                FZoomWindow.Dispose();
            FZoomWindow = null;
        }

        private void labelProfileUrl_Click(object sender, EventArgs e)
        {
            // The Shell helper opens the account's profile address.
            Shell.OpenUrl(FAccount.ProfileUrl);
        }

        private void buttonGoToVendorEditPage_Click(object sender, EventArgs e)
        {
            // The service driver opens the vendor's account page for this account's service
            // configuration.
            FAccount.ServiceDriver.GoVendorPage(VendorPage.Account, FAccount.ServiceConfig);
        }

        private void richTextBoxSummary_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Links in the summary open through the Shell helper.
            Shell.OpenUrl(e.LinkText);
        }

        private void richTextBoxSummary_MouseUp(object sender, MouseEventArgs e)
        {
            // The right button copies the selected text
            if (e.Button == MouseButtons.Right && richTextBoxSummary.SelectionLength > 0)
                richTextBoxSummary.Copy();
        }

        #endregion

        #region Privacy

        private void comboBoxVipInvitationRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every change is written into FSettings at once; it reaches the account only when the
            // user saves.
            FSettings.VipContactInvitationRule = GetRule(comboBoxVipInvitationRule);
        }

        private void comboBoxMyContactsInvitationRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            FSettings.MyContactInvitationRule = GetRule(comboBoxMyContactsInvitationRule);
        }

        private void comboBoxMyContactsMessageRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            FSettings.MyContactMessageRule = GetRule(comboBoxMyContactsMessageRule);
        }

        private void comboBoxUnknownUserInvitationRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Block check box follows the rule, so choosing Block in the list checks the box
            // and choosing any other rule unchecks it.
            FSettings.UnknownUserInvitationRule = GetRule(comboBoxUnknownUserInvitationRule);
            checkBoxInvitationRuleBlock.Checked = FSettings.UnknownUserInvitationRule == PolicyRule.Block;
        }

        private void comboBoxUnknownUserMessageRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            FSettings.UnknownUserMessageRule = GetRule(comboBoxUnknownUserMessageRule);
            checkBoxMessageRuleBlock.Checked = FSettings.UnknownUserMessageRule == PolicyRule.Block;
        }

        private void checkBoxInvitationRuleBlock_CheckedChanged(object sender, EventArgs e)
        {
            // The box blocks invitations of unknown users; unchecked it clears the Block rule
            if (!FUpdating && checkBoxInvitationRuleBlock.Checked != (FSettings.UnknownUserInvitationRule == PolicyRule.Block))
                comboBoxUnknownUserInvitationRule.SelectedValue = (checkBoxInvitationRuleBlock.Checked ? PolicyRule.Block : PolicyRule.None).ToString();
        }

        private void checkBoxMessageRuleBlock_CheckedChanged(object sender, EventArgs e)
        {
            // Works like the invitation box, but for the unknown users' message rule.
            if (!FUpdating && checkBoxMessageRuleBlock.Checked != (FSettings.UnknownUserMessageRule == PolicyRule.Block))
                comboBoxUnknownUserMessageRule.SelectedValue = (checkBoxMessageRuleBlock.Checked ? PolicyRule.Block : PolicyRule.None).ToString();
        }

        private void checkBoxOverrideCommonPrivacy_CheckedChanged(object sender, EventArgs e)
        {
            // Without own rules the account keeps none (PolicyRule.None) and the common ones apply
            groupBoxVipContactsPolicy.Enabled = groupBoxMyContactsPolicy.Enabled = groupBoxUnknownUsersPolicy.Enabled =
                checkBoxInvitationRuleBlock.Enabled = checkBoxMessageRuleBlock.Enabled = checkBoxOverrideCommonPrivacy.Checked;
        }

        private void labelCommonPrivacy_Click(object sender, EventArgs e)
        {
            // Opens the program's settings at the "Privacy" page, where the common rules are kept.
            FCommunicator.ShowSettings("Privacy");
        }

        private void linkPrivacyDetails_Click(object sender, EventArgs e)
        {
            // Passing no button means no arrow image is turned.
            TogglePanel(panelContactsPolicy, null);
        }

        #endregion

        #region Settings

        private void buttonEditConfig_Click(object sender, EventArgs e)
        {
            // The service driver shows its own settings for this account's configuration.
            FAccount.ServiceDriver.ShowDriverSettings(FAccount, FAccount.ServiceConfig.Name);
        }

        private void checkBoxTimeout_CheckedChanged(object sender, EventArgs e)
        {
            // One handler serves all three check boxes, so each combo box is enabled exactly while
            // its box is checked.
            comboBoxNaTimeout.Enabled = checkBoxNaTimeout.Checked;
            comboBoxAwayTimeout.Enabled = checkBoxAwayTimeout.Checked;
            comboBoxLogonDelay.Enabled = checkBoxLogonDelay.Checked;
        }

        private void labelUseCommonSettings_Click(object sender, EventArgs e)
        {
            // No timeouts of the account's own: they are saved as not set
            checkBoxNaTimeout.Checked = checkBoxAwayTimeout.Checked = checkBoxLogonDelay.Checked = false;
        }

        #endregion

        #region Panels and painting

        /// <summary> Collapses the panel to its header (MinimumSize) or expands it again. </summary>
        void TogglePanel(Panel panel, Label button)
        {
            // The height is kept in Tag before collapsing and restored from it; a panel never
            // collapsed here opens to its MaximumSize height. For example, a 300-pixel panel with
            // a minimum of 24 collapses to 24, keeping 300 in Tag, and opens again to 300.
            if (panel.Height > panel.MinimumSize.Height)
            {
                panel.Tag = panel.Height;
                panel.Height = panel.MinimumSize.Height;
            }
            else
                panel.Height = panel.Tag is int ? (int)panel.Tag : panel.MaximumSize.Height;
            if (button != null)
            {
                // The arrow image is turned in place, so it points the other way after each
                // toggle.
                button.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                button.Invalidate();
            }
        }

        private void labelPersonalInfoCaption_Click(object sender, EventArgs e)
        {
            TogglePanel(panelPersonalInfo, labelPersonalInfoButton);
        }

        private void labelWorkInfoCaption_Click(object sender, EventArgs e)
        {
            TogglePanel(panelWorkInfo, labelWorkInfoButton);
        }

        private void labelMiscInfoCaption_Click(object sender, EventArgs e)
        {
            TogglePanel(panelMiscInfo, labelMiscInfoButton);
        }

        private void labelPasswordSettingsCaption_Click(object sender, EventArgs e)
        {
            TogglePanel(panelPasswordSettings, labelPasswordSettingsButton);
        }

        private void panelHeader_MouseUpDown(object sender, MouseEventArgs e)
        {
            // A header looks pressed while the left button is down on it or on its caption
            Control header = sender is Label ? (sender as Control).Parent : sender as Control;
            // Control.MouseButtons gives the buttons held right now, so on mouse up the left
            // button is no longer down and the pressed header is cleared.
            FPressedHeader = Control.MouseButtons == MouseButtons.Left ? header : null;
            // True repaints the header's child labels too, so they pick up the new background.
            header.Invalidate(true);
        }

        private void panelInfoHeader_Paint(object sender, PaintEventArgs e)
        {
            // The pressed header is drawn with the PanelH look, and every other header with the
            // Header look.
            FCommunicator.DrawTheme(FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle,
                sender == FPressedHeader ? ColorThemeObject.PanelH : ColorThemeObject.Header);
        }

        private void panelInfoBody_Paint(object sender, PaintEventArgs e)
        {
            // All info panel bodies share one themed background.
            FCommunicator.DrawTheme(FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.SelectControlBackground);
        }

        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            // Under the glass effect the bottom panel stays clear
            if (!AeroGlassEnabled)
                FCommunicator.DrawTheme(FCommunicator.ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.MainWindowDialogBevelLine);
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The summary is rebuilt each time its page is shown, from the account's saved info.
            if (tabControl.SelectedTab == tabPageSummary)
                UpdateSummary();
        }

        private void tabPageInfo_Click(object sender, EventArgs e)
        {
            // The countries are listed when the info page is first used
            if (comboBoxCountry.Items.Count == 0)
            {
                string[] countries = Cultures.Countries;
                comboBoxCountry.Items.AddRange(countries);
                comboBoxWorkCountry.Items.AddRange(countries);
            }
        }

        private void window_SizeChanged(object sender, EventArgs e)
        {
            // The themed gradients are painted for the whole size again
            Invalidate(true);
        }

        private void window_AeroGlassEffectChanged(object sender, EventArgs e)
        {
            // The bottom panel is painted again so it follows the new glass state.
            panelBottom.Invalidate();
        }

        #endregion
    }
}
