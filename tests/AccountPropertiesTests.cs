using System;
using System.Custom.Window;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CoreTypes;
using CoreTypes.Internet;
using MainModule;
using Xunit;

namespace Tests
{
    // AccountProperties (005): Save writes the edited profile into the account, sends it to the service
    // (SaveAccountData Info) and keeps the privacy rule and the NA timeout in the account's settings; needs DISPLAY.
    public class AccountPropertiesTests
    {
        class Driver : CommunicationServiceObjectBase
        {
            public SaveAccountActions Actions;
            public string Saved;
            public Driver(IBaseCommunicator c) : base("TestTransport", c) { ResetNetworkSettings(); }
            protected override string GetDefaultNetworkSettings() { return "<TestTransport><Service Name='Jabber' LoginPrefix='xmpp'><Configuration Name='Home' Host='127.0.0.1'/></Service></TestTransport>"; }
            protected override void CreateDefaultConfig() { FDefaultConfig = Services[0].Configurations[0]; }
            public override void SaveAccountData(Account a, SaveAccountActions x, params object[] d) { Actions = x; Saved = a.Nickname + "|" + a.Info.FullName + "|" + a.Info.City + "|" + a.Info.Work.Organization; }
            public override bool IsConnected(Account a) { return true; }
            public override void Logoff(Account a) { }
            public override void DropAccount(Account a) { }
            public override void SyncContacts(Account a) { }
            public override void LoadAccountData(Account a) { }
            public override void CreateAccount(RegistrationInfo i) { }
            public override void SendChatMessage(ChatMessage m) { }
            public override void UpdateMessage(ServiceMessage m) { }
            public override void Logon(Account a, Status s) { }
            public override void SeekUsers(string q, IWindow w) { }
            public override void SendAcknowledge(ServiceMessage m) { }
            public override void SendInvitation(SessionInvitation m) { }
            public override void RequestUserInfo(User u, bool s) { }
            public override void SendInvitationReply(ServiceMessage m) { }
            public override void NotifyPresence(Account a, User u, Status s) { }
            public override void ChangePrivateData(Account a, string p, string m) { }
            public override void SaveMediaSession(IMediaSession s, SaveMediaSessionActions x, params object[] d) { }
            public override void SetPermissions(Account a, object t, PolicyRule m, PolicyRule i, PolicyRule v) { }
            public override ushort AddListener(string n, ushort p) { return p; }
            public override IRegisterWidget CreateRegisterWidget(ServiceConfig c) { return null; }
            public override void ShowDriverSettings(Account a, string c) { }
        }

        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

        [Fact]
        public void SaveSendsTheProfileAndKeepsTheRules()
        {
            var dir = Path.Combine(Path.GetTempPath(), "accprops-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Accounts.xml"), "<Accounts/>");
            var drv = new Driver(new InternetCommunicator(dir));
            var account = new Account("xmpp:alice@localhost", "alice", drv.GetConfig("Home"));
            var window = new AccountProperties(account);
            Get<TextBox>(window, "textBoxNickname").Text = "Ally";
            Get<TextBox>(window, "textBoxFullName").Text = "Alice Liddell";
            Get<TextBox>(window, "textBoxCity").Text = "Oxford";
            Get<TextBox>(window, "textBoxOrganization").Text = "Wonderland";
            Get<CheckBox>(window, "checkBoxOverrideCommonPrivacy").Checked = true;
            Get<CheckBox>(window, "checkBoxInvitationRuleBlock").Checked = true;
            Get<CheckBox>(window, "checkBoxNaTimeout").Checked = true;
            Get<ComboBox>(window, "comboBoxNaTimeout").Text = "30";
            typeof(AccountProperties).GetMethod("buttonSave_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
            Assert.Equal(SaveAccountActions.Info, drv.Actions);
            Assert.Equal("Ally|Alice Liddell|Oxford|Wonderland", drv.Saved);
            Assert.Equal("<Settings UnknownUserInvitationRule=\"Block\" StartupStatus=\"Online\" NATimeout=\"30\" />", account.XSettings.ToString());
            window.Dispose();
        }
    }
}
