/*
 * Gives the tests a transport that uses no network. The overrides that matter record what they are
 * handed in public fields, where a test can inspect them, and every other override returns at
 * once. Its network settings are a fixed XML text with one Jabber service that has one Home
 * configuration on 127.0.0.1.
 */
using System.Collections.Generic;
using System.Custom.Window;
using CoreTypes;

namespace Tests
{
    /// <summary>
    /// A transport for the tests of the program's own code: it keeps the messages it is given to send,
    /// the last account data it is given to save and the presence calls it gets, and does nothing else.
    /// </summary>
    public class TestDriver : CommunicationServiceObjectBase
    {
        /// <summary>
        /// Every message passed to SendChatMessage, in call order.
        /// </summary>
        public List<ChatMessage> Sent = new List<ChatMessage>();
        /// <summary>
        /// Only the latest SaveAccountData call is kept: each call overwrites both this field and
        /// SavedAccount.
        /// </summary>
        public SaveAccountActions Actions;
        public Account SavedAccount;
        /// <summary>
        /// IsConnected returns this for every account, so a test can switch the reported connection
        /// state; it starts as true.
        /// </summary>
        public bool Connected = true;
        /// <summary>
        /// One string per Logon, Logoff, NotifyPresence or SetPermissions call: the call's name,
        /// the account or contact login, then the status value and message or the rules, joined
        /// with spaces.
        /// </summary>
        public List<string> Calls = new List<string>();

        /// <summary>
        /// Calls ResetNetworkSettings as soon as the base constructor returns, before a test can
        /// reach Services.
        /// </summary>
        public TestDriver(IBaseCommunicator c) : base("TestTransport", c) { ResetNetworkSettings(); }
        protected override string GetDefaultNetworkSettings() { return "<TestTransport><Service Name='Jabber' LoginPrefix='xmpp'><Configuration Name='Home' Host='127.0.0.1'/></Service></TestTransport>"; }
        /// <summary>
        /// Takes the first configuration of the first service; with the default settings text
        /// above, that is the Home configuration of the Jabber service.
        /// </summary>
        protected override void CreateDefaultConfig() { FDefaultConfig = Services[0].Configurations[0]; }
        /// <summary>
        /// Exposes the protected CreateOperation so a test can start an operation by name; the
        /// other arguments are fixed.
        /// </summary>
        public NetworkOperation Start(string name) { return CreateOperation(name, true, null, 0, null); }
        /// <summary>
        /// Builds an operation fault from the reason and tag, with an empty second argument; it is
        /// returned, not thrown.
        /// </summary>
        public ServiceOperationException Fault(ErrorReasonCode reason, string tag) { return GetOperationFault(reason, "", tag); }
        public override void SendChatMessage(ChatMessage m) { Sent.Add(m); }
        public override void SaveAccountData(Account a, SaveAccountActions x, params object[] d) { Actions = x; SavedAccount = a; }
        public override bool IsConnected(Account a) { return Connected; }
        public override void Logoff(Account a) { Calls.Add("Logoff " + a.Login); }
        public override void DropAccount(Account a) { }
        public override void SyncContacts(Account a) { }
        public override void LoadAccountData(Account a) { }
        public override void CreateAccount(RegistrationInfo i) { }
        public override void UpdateMessage(ServiceMessage m) { }
        public override void Logon(Account a, Status s) { Calls.Add("Logon " + a.Login + " " + s.Value + " " + s.Message); }
        public override void SeekUsers(string q, IWindow w) { }
        public override void SendAcknowledge(ServiceMessage m) { }
        public override void SendInvitation(SessionInvitation m) { }
        public override void RequestUserInfo(User u, bool s) { }
        public override void SendInvitationReply(ServiceMessage m) { }
        public override void NotifyPresence(Account a, User u, Status s) { Calls.Add("Presence " + a.Login + " " + s.Value + " " + s.Message); }
        public override void ChangePrivateData(Account a, string p, string m) { }
        public override void SaveMediaSession(IMediaSession s, SaveMediaSessionActions x, params object[] d) { }
        /// <summary>
        /// Throws InvalidCastException unless t is a Contact. The entry shows the contact's current
        /// visibility rule, then '&gt;', then the requested visibility v.
        /// </summary>
        public override void SetPermissions(Account a, object t, PolicyRule m, PolicyRule i, PolicyRule v) { Calls.Add("Permissions " + ((Contact)t).Login + " " + ((Contact)t).Settings.VisibilityRule + ">" + v); }
        /// <summary>
        /// Returns the requested port unchanged and opens nothing.
        /// </summary>
        public override ushort AddListener(string n, ushort p) { return p; }
        public override IRegisterWidget CreateRegisterWidget(ServiceConfig c) { return null; }
        public override void ShowDriverSettings(Account a, string c) { }
    }
}
