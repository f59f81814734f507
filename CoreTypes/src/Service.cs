/*
 * Defines the message types a communication service exchanges and the base that service drivers
 * build on. SessionInvitation keeps its session details in an XML element, and
 * PresenceNotification mirrors its status and endpoint into XML attributes and parses them back.
 * SystemEvent turns a log entry into XML-like text. NetworkOperation is a named, timed unit of
 * work. The abstract service base keeps these operations in one lock-guarded set, and a one-second
 * timer faults and removes expired ones; the base also loads, compares and resets per-service XML
 * network settings and builds driver error exceptions.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Custom;
using CoreTypes.Properties;
using System.Custom.Window;

#endregion

namespace CoreTypes
{
	/// <summary>
	/// An invitation whose details live in SessionData. The Gsid, type, subtype, visibility,
	/// invitee and participant properties all read SessionData directly, so they need it to be set;
	/// check IsExpired first.
	/// </summary>
	[Serializable]
	public class SessionInvitation : ServiceMessage
	{
		/// <summary>
		/// Only stores the XML through the XObject setter. This constructor does not set
		/// SessionData itself.
		/// </summary>
		public SessionInvitation(XElement xMessage) { XObject = xMessage; }
		/// <summary>
		/// Copies the session's XML as SessionData, marks the message as a SESSIONREQ and builds
		/// recipients from each invitee's ToString text.
		/// </summary>
		public SessionInvitation(CoreTypes.IMediaSession session) : base(session)
		{
			SessionData = session.XObject; FAction = ServiceActions.SESSIONREQ;
			Recipients = session.Invitees.Select(user => user.ToString());
		}
		/// <summary>
		/// Looks for the SessionData entry by walking the stream instead of calling GetValue, which
		/// would throw when the name is absent. GetObjectData writes this entry only when
		/// SessionData is non-null.
		/// </summary>
		protected SessionInvitation(SerializationInfo info, StreamingContext context) : base(info, context)
		{ foreach (SerializationEntry entry in info) if (entry.Name == "SessionData") SessionData = (XElement)entry.Value; }

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
			SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// SessionData is written only when it is present, and read back only when written.
			if (SessionData != null)
				info.AddValue("SessionData", SessionData, typeof(XElement));
		}

		/// <summary>
		/// Not written by GetObjectData here, so a deserialized invitation starts with a count of
		/// zero.
		/// </summary>
		private int FReplyCount;
		public int ReplyCount { get { return FReplyCount; } set { FReplyCount = value; } }

		/// <summary>
		/// True when either the base's media session link or SessionData is missing; Text checks it
		/// before touching SessionData.
		/// </summary>
		public bool IsExpired { get { return (MediaSession == null) || (SessionData == null); } }
		public string SessionGsid { get { return (string)SessionData.Attribute("Gsid"); } }
		public string SessionType { get { return (string)SessionData.Attribute("Type"); } }
		public XElement SessionData { get; set; }

	    /// <summary>
	    /// Combines the session type cut with SubstrBefore("Session"), the lowercased subtype and
	    /// the recipients joined by ", ".
	    /// </summary>
	    public override string Text
	    {
	        get
	        {
	            string msg = "";
	            if (IsExpired)
	                msg = "Invitation was expired.";
	            else 
	                msg = SessionType.SubstrBefore("Session") + " " +
                        SessionSubtype.ToString().ToLower() + " invitation. Invited persons: " + Recipients.Join(", ");
	            return msg;
	        }
	    }

	    /// <summary>
	    /// Each child element of Invitees (or Participants, below) becomes a User built from the
	    /// element's text. The named child element must exist, since Elements is called on its
	    /// result.
	    /// </summary>
	    public IEnumerable<User> Invitees { get { return SessionData.Element("Invitees").Elements().Select(x => new User(x.Value)); } }
		public IEnumerable<User> Participants { get { return SessionData.Element("Participants").Elements().Select(x => new User(x.Value)); } }
		/// <summary>
		/// Parses the Subtype attribute by enum name when present and falls back to Conference when
		/// absent. Enum.Parse throws on a name the enum does not define.
		/// </summary>
		public SessionSubtype SessionSubtype { get { return (SessionData.Attributes().Count(attr => attr.Name == "Subtype") > 0) ?
			(SessionSubtype)Enum.Parse(typeof(SessionSubtype), (string)SessionData.Attribute("Subtype")) : SessionSubtype.Conference; } }
		public CoreTypes.ServiceSession HostingSession { get { throw new NotImplementedException("HostingSession"); } }

		/// <summary>
		/// Same pattern as SessionSubtype, with Private as the default when the Visibility
		/// attribute is missing.
		/// </summary>
		public SessionVisibility SessionVisibility { get { return (SessionData.Attributes().Count(attr => attr.Name == "Visibility") > 0) ?
			(SessionVisibility)Enum.Parse(typeof(SessionVisibility), (string)
            SessionData.Attribute("Visibility")) : SessionVisibility.Private; } }

		public override XElement XObject { get { return base.XObject; } protected internal set { base.XObject = value; } }
        /// <summary>
        /// Appends Text directly after the base text with no separator; PresenceNotification
        /// inserts a space.
        /// </summary>
        public override string ToString() { return base.ToString() + Text + "\r\n"; }
	}
	/// <summary>
	/// A STATUS message carrying a Status and an optional endpoint. Both are written into the XML
	/// when it is read and parsed back from it when it is assigned.
	/// </summary>
	[Serializable]
	public class PresenceNotification : ServiceMessage
	{
		/// <summary>
		/// Assigning XObject also fills Status and EndPoint from the element's attributes.
		/// </summary>
		public PresenceNotification(XElement xMessage) { XObject = xMessage; }
		public PresenceNotification(StatusCodes status, string message, User sender, User recipient, ServiceInfo serviceInfo) :
            base(ServiceActions.STATUS, serviceInfo, 0, sender, recipient, 0, "") { Status = new Status(status, message); }
		/// <summary>
		/// Action is set after the base constructor, so it replaces whatever action the base
		/// assigned.
		/// </summary>
		public PresenceNotification(Status status, IPEndPoint endPoint, User sender, IEnumerable<string> recipients)
            : base(sender, recipients) { Status = status; EndPoint = endPoint; Action = ServiceActions.STATUS; }
		/// <summary>
		/// Reads both entries unconditionally, matching GetObjectData, which always writes both,
		/// even a null EndPoint. OldStatus is not serialized.
		/// </summary>
		protected PresenceNotification(SerializationInfo info, StreamingContext context) : base(info, context) 
		{ Status = (Status)info.GetValue("Status", typeof(Status)); EndPoint = (IPEndPoint)info.GetValue("EndPoint", typeof(IPEndPoint)); }

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
			SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Status", Status, typeof(Status));
			info.AddValue("EndPoint", EndPoint, typeof(IPEndPoint));
		}

		public Status Status { get; set; }
		/// <summary>
		/// Previous status, used only by Text. It is not part of the XML or of serialization.
		/// </summary>
		public Status? OldStatus { get; set; }
		public IPEndPoint EndPoint { get; set; }

	    public override string Text
	    {
	        get
	        {
	            // For example, it shows "User changed status: <old> -> <new>" when OldStatus is
	            // set, otherwise "User status: <status>".
	            return OldStatus != null ? ("User changed status: " + OldStatus.Value.ToLongString() + " -> " + Status.ToLongString()) 
                    : ("User status: " + Status.ToLongString());
	        }
	    }

        public override XElement XObject
        {
            // Writes the current Status value into the base element on every read. The EndPoint
            // attribute is added only when an endpoint exists.
            get
            {
                XElement xMessage = base.XObject;
                xMessage.SetAttributeValue("Status", Status.Value);
                if (EndPoint != null) xMessage.SetAttributeValue("EndPoint", EndPoint.ToString());
                return xMessage;
            }
            // Calls the base first, then parses. A missing attribute leaves the current Status or
            // EndPoint unchanged.
            protected internal set
            {
                base.XObject = value;
                var status = (string)value.Attribute("Status");
                var endpoint = (string)value.Attribute("EndPoint");
                // The attribute must be a StatusCodes member name.
                if (status != null) Status = new Status((StatusCodes)Enum.Parse(typeof(StatusCodes), status));
                if (endpoint != null) EndPoint = new IPEndPoint(IPAddress.Parse(endpoint.SubstrBefore(":")),
                    Convert.ToInt32(endpoint.SubstrAfter(":")));
            }
        }

	    public override string ToString() { return base.ToString() + " " + Text + "\r\n"; }
	}
    /// <summary>
    /// A log entry. Its Title is the name of the XML element it was read from or is written as.
    /// </summary>
    public class SystemEvent
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string DateTime { get; set; }

        public SystemEvent(XElement xEvent)
        {
            Title = xEvent.Name.LocalName; DateTime = (string)xEvent.Attribute("Time"); Message = (string)xEvent.Attribute("Message");
            // The stack trace comes from an optional Stack child element and stays null without
            // one.
            XElement xStack = xEvent.Element("Stack"); if (xStack != null) StackTrace = xStack.Value;
        }
        public SystemEvent(string title, string timestamp, string message, string stackTrace)
        {
            Title = title; DateTime = timestamp; Message = message; StackTrace = stackTrace;
        }
        /// <summary>
        /// Builds the element text by hand. Only Message and StackTrace pass through
        /// SecurityElement.Escape.
        /// </summary>
        public override string ToString()
        {
            string line = "<" + Title;
            line += " Time=\"" + DateTime + '\"';
            line += " Message=\"" + SecurityElement.Escape(Message) + '\"';
            // With no stack trace the element is self-closing, for example <Error Time="t"
            // Message="m" />. With one, a Stack child goes on its own lines before the closing
            // tag.
            if (string.IsNullOrEmpty(StackTrace)) line += " />";
            else
            {
                line += ">\r\n  <Stack>" + SecurityElement.Escape(StackTrace) + "\r\n  </Stack>";
                line += "</" + Title + ">";
            }
            return line;
        }
    }

    #region Networking Core
    /// <summary>
    /// One tracked request. The timer handler times it out once Timeout seconds have passed since
    /// StartTime, and a Timeout of zero or less never expires.
    /// </summary>
    public class NetworkOperation
	{
		private int FId;
		private int FTimeout;
		private string FName;
		private Account FAccount;
		private int FAttemptCount;
		private DateTime FStartTime;
		private OperationState FState;
		private ServiceEntrance FEntrance;
		private ServiceSession FServiceSession;
		private Dictionary<string, object> FParams;
		private Dictionary<string, object> FResults;

		/// <summary>
		/// Shared by all instances and advanced atomically in GetNextId, so the first generated Id
		/// is 1.
		/// </summary>
		private static int FNextId;

		public int Id { get { return FId; } }
		/// <summary>
		/// Setting Timeout also restarts StartTime. For example, assigning 30 gives 30 more seconds
		/// counted from now.
		/// </summary>
		public int Timeout { get { return FTimeout; } set { FTimeout = value; FStartTime = DateTime.Now; } }
		public string Name { get { return FName; } }
		public Account Account { get { return FAccount; } set { FAccount = value; } }
		public int AttemptCount { get { return FAttemptCount; } set { FAttemptCount = value; } }
		public DateTime StartTime { get { return FStartTime; } }
		public bool KeepConnection { get; set; }
		public OperationState State { get { return FState; } set { FState = value; } }
		public ServiceEntrance Entrance { get { return FEntrance; } set { FEntrance = value; } }
        public ServiceSession ServiceSession { get { return FServiceSession; } set { FServiceSession = value; } } 
		public Dictionary<string, object> Params { get { return FParams; } }
		public Dictionary<string, object> Results { get { return FResults; } }

		/// <summary>
		/// On timeout, the handler calls NetworkOperationCallback if it is set and calls
		/// MessagingOperationCallback only otherwise.
		/// </summary>
		public NetworkOperationDelegate NetworkOperationCallback { get; set; }
		public MessagingOperationDelegate MessagingOperationCallback { get; set; }
        
		private static int GetNextId() { return Interlocked.Increment(ref FNextId); }
		/// <summary>
		/// args are key/value pairs: ("Message", msg, "Count", 3) sets Params["Message"]=msg and
		/// Params["Count"]=3. An odd last argument is ignored because Length/2 rounds down, a
		/// repeated key keeps the last value, and keys come from ToString.
		/// </summary>
		public NetworkOperation(string name, int timeout, ServiceSession session, params object[] args)
		{
			FName = name;
			FId = GetNextId();
			FTimeout = timeout;
			KeepConnection = true;
			FStartTime = DateTime.Now;
			FServiceSession = session;
			FParams = new Dictionary<string, object>();
			FResults = new Dictionary<string, object>();
			for (int i = 0; i < args.Length / 2; i++)
				FParams[args[i * 2].ToString()] = args[i * 2 + 1];
		}
		/// <summary>
		/// Takes the Id from the caller and does not advance FNextId; the argument pairs are
		/// handled as in the other constructor.
		/// </summary>
		public NetworkOperation(int id, string name, int timeout, ServiceSession session, params object[] args)
		{
			FId = id;
			FName = name;
			FTimeout = timeout;
			KeepConnection = true;
			FStartTime = DateTime.Now;
			FServiceSession = session;
			FParams = new Dictionary<string, object>();
			FResults = new Dictionary<string, object>();
			for (int i = 0; i < args.Length / 2; i++)
				FParams[args[i * 2].ToString()] = args[i * 2 + 1];
		}
		public override string ToString() { return Name; }
	}

	/// <summary>
	/// Immutable description that pairs a media session type with its visualizer type, caption and
	/// image.
	/// </summary>
	public class MediaSessionTypeInfo
	{
		public readonly Image Image;
        public readonly string Caption;
        public readonly Type SessionType;
		public readonly Type VisualizerType;

		public MediaSessionTypeInfo(Type sessionType, Type visualizerType, string caption, Image image)
		{
            Image = image; Caption = caption; SessionType = sessionType; VisualizerType = visualizerType;
		}
	}

    public abstract class CommunicationServiceObjectBase : CommunicationEventHanldlerObject, ICommunicationServiceObject
    {
        /// <summary>
        /// Timeout defaults for derived drivers; nothing in this class reads them.
        /// </summary>
        protected int FListenPort, FTimeout = 20, FLongTimeout = 40, FLogonTimeout = 120;
        protected string FAssemblyName;
        protected ContextMenuStrip FMenu;
        protected string FDriverErrorPrefix;
        protected XElement FDefaultXSettings;
        protected List<ServiceInfo> FServices;
        protected ServiceConfig FDefaultConfig;
        protected IBaseCommunicator FCommunicator;
        protected System.Threading.Timer FTimeoutTimer;
        protected NetworkOperationSet FNetworkOperations;

        public abstract void Logoff(Account account);
        public abstract void DropAccount(Account account);
        public abstract void SyncContacts(Account account);
        public abstract void LoadAccountData(Account account);
        public abstract void CreateAccount(RegistrationInfo info);
        public abstract void SendChatMessage(ChatMessage message);
        public abstract void UpdateMessage(ServiceMessage message);
        public abstract void Logon(Account account, Status status);
        public abstract void SeekUsers(string query, IWindow sender);
        public abstract void SendAcknowledge(ServiceMessage message);
        public abstract void SendInvitation(SessionInvitation message);
        public abstract void RequestUserInfo(User user, bool shortInfo);
        public abstract void SendInvitationReply(ServiceMessage message);
        public abstract void NotifyPresence(Account account, User user, Status status);
        public abstract void ChangePrivateData(Account account, string password, string mail);
        public abstract void SaveAccountData(Account account, SaveAccountActions actions, params object[] data);
        public abstract void SaveMediaSession(IMediaSession session, SaveMediaSessionActions actions, params object[] data);
        public abstract void SetPermissions(Account account, object target, PolicyRule message, PolicyRule invitation, PolicyRule visibility);

        public abstract bool IsConnected(Account account);
        public abstract ushort AddListener(string name, ushort port);
        public abstract IRegisterWidget CreateRegisterWidget(ServiceConfig config);

        public abstract void ShowDriverSettings(Account account, string configName);

        protected abstract void CreateDefaultConfig();
        protected abstract string GetDefaultNetworkSettings();
        
        public CommunicationServiceObjectBase(string assemblyName, IBaseCommunicator owner)
        {
            FCommunicator = owner;
            FAssemblyName = assemblyName;
            FServices = new List<ServiceInfo>();
            FNetworkOperations = new NetworkOperationSet();
            FDriverErrorPrefix = Resources.S_Network_driver_error;
            // Fires one second after construction and every second after that on a thread-pool
            // thread, which is why every access to FNetworkOperations takes its lock.
            FTimeoutTimer = new System.Threading.Timer(OperationTimeoutTimerHandler, null, 1000, 1000);

            // Four menu items, each calling GoVendorPage for its vendor page with a null tag.
            FMenu = new ContextMenuStrip();
            var homePage = new ToolStripMenuItem(Resources.S_Home_page, Resources.HomeHS, (s, e) => GoVendorPage(VendorPage.Home, null));
            homePage.Name = "homePage";
            var browseImg = ResourceWrapper.GetImage("Earth_16");
            FMenu.Items.AddRange(new[] { homePage, new ToolStripMenuItem(Resources.S_Personal_page, browseImg, (s, e) => GoVendorPage(VendorPage.Account, null)), 
                new ToolStripMenuItem(Resources.S_Registration_page, browseImg, (s, e) => GoVendorPage(VendorPage.Register, null)), new ToolStripMenuItem(
                Resources.S_Restore_password_page, browseImg, (s, e) => GoVendorPage(VendorPage.Password, null)) });
        }

        ~CommunicationServiceObjectBase() { FTimeoutTimer.Dispose(); }

        public int ListenPort { get { return FListenPort; } }
        public ContextMenuStrip Menu { get { return FMenu; } }
        public IBaseCommunicator Communicator { get { return FCommunicator; } }
        public virtual void RetriveServerHistory(Contact contact, int count) { /* Service type specified */ }

        /// <summary>
        /// An account counts as logging on while an operation named "&lt;login&gt;.LOGON" is
        /// registered; for login "bob" that name is "bob.LOGON".
        /// </summary>
        public virtual bool IsLogonInProgress(Account account) { lock (FNetworkOperations) return FNetworkOperations.ContainsName(account.Login + ".LOGON"); }
        public virtual void GoVendorPage(VendorPage page, object tag)
        {
            // Uses the current account's configuration when there is one, otherwise DefaultConfig.
            // The tag argument is not used.
            var config = FCommunicator.CurrentAccount != null ? FCommunicator.CurrentAccount.ServiceConfig : DefaultConfig;
            config.Service.GoVendorPage(page);
        }

	    public event EventHandler SettingsChanged;
        public void FireSettingsChanged() { if (SettingsChanged != null) SettingsChanged(this, EventArgs.Empty); }

        /// <summary>
        /// Replaces a null name with an empty string on first read, so the getter never returns
        /// null.
        /// </summary>
        public string AssemblyName { get { if(FAssemblyName == null) FAssemblyName = ""; return FAssemblyName; } internal set { FAssemblyName = value; } }
        public ServiceInfo[] Services { get { return FServices.ToArray(); } }
        public XElement DefaultXSettings
        {
            // Loads the default settings on first read through ResetNetworkSettings.
            get { if (FDefaultXSettings == null) ResetNetworkSettings(); return FDefaultXSettings; }
            set { ModifyDefaultNetworkSettings(value); }
        }
        public virtual XElement XSettings
        {
            // Writes only what differs from the defaults. A service absent from the defaults is
            // written whole, a service identical to its default is left out, and a changed service
            // is written through GetXLiteObject.
            get
            {
                var xSettings = new XElement(AssemblyName);
                foreach (var service in FServices)
                {
                    var xService = service.XObject; XElement xDefaultService;
                    if ((FDefaultXSettings == null) || 
                        ((xDefaultService = FDefaultXSettings.Elements("Service").
                        FirstOrDefault(x => (string)x.Attribute("Name") == service.ServiceName)) == null)) xSettings.Add(xService);
                    else
                    {
                        if (xDefaultService.ToString() != xService.ToString())
                        {
                            var xConfigs = xDefaultService.Elements("Configuration");
                            // Keeps only configurations whose Name matches no default
                            // Configuration's Name attribute. For example, with defaults X and Y
                            // and current X, Y and Z, only Z is written.
                            xSettings.Add(service.GetXLiteObject(service.Configurations.Where(
                                c => xConfigs.Count(x => c.Name.EqualsIgnoreNull((string)x.Attribute("Name"))) == 0)));
                        }
                    }
                }
                return xSettings;
            }
            set
            {
                // Merges rather than replaces: an existing ServiceInfo with the same name is
                // reused, and a new one is created otherwise.
                if (value == null) return;
                try
                {
                    foreach (var xService in value.Elements("Service"))
                    {
                        var info = FServices.FirstOrDefault(svc => svc.ServiceName == (string)xService.Attribute("Name"));
                        if (info == null) FServices.Add(info = new ServiceInfo(this, xService));
                        // Every child element, not only Configuration elements, goes through
                        // CreateConfig, which derived drivers can override.
                        foreach (var xConfig in xService.Elements()) info.AddConfig(CreateConfig(xConfig, info));
                    }
                }
                catch (Exception error) { FCommunicator.ShowError("Unable to parse network settings.", error); }
            }
        }
        /// <summary>
        /// CreateDefaultConfig must assign FDefaultConfig, or this getter returns null.
        /// </summary>
        public ServiceConfig DefaultConfig { get { if (FDefaultConfig == null) CreateDefaultConfig(); return FDefaultConfig; } }
        public List<ServiceConfig> Configurations
        {
            // Builds a new flat list on each read, so changing it does not change any service.
            get { var configs = new List<ServiceConfig>(); foreach (var info in FServices) configs.AddRange(info.Configurations); return configs; }
        }
        public virtual bool SupportsLocalNetworks { get { return false; } }
        
        /// <summary>
        /// The template may quote attributes with single quotes; these become double quotes before
        /// parsing, so &lt;Service Name='A'/&gt; is read as &lt;Service Name="A"/&gt;.
        /// </summary>
        public void ResetNetworkSettings() { ModifyDefaultNetworkSettings(XElement.Parse(GetDefaultNetworkSettings().Replace('\'', '"'))); }

        public void AddConfig(ServiceConfig config) { config.Service.AddConfig(config); }
        public void RemoveConfig(ServiceConfig config) { config.Service.RemoveConfig(config); }
        /// <summary>
        /// Matches by the configuration's ToString text. When no match is found, returns
        /// DefaultConfig.
        /// </summary>
        public ServiceConfig GetConfig(string configName)
        {
            // Returns the first match, with services searched in list order.
            ServiceConfig config = null;
            foreach (var info in FServices)
                if ((config = info.Configurations.FirstOrDefault
                    (conf => conf.ToString() == configName)) != null) break;
            if (config != null) return config;
            return DefaultConfig;
        }

        public virtual ServiceConfig GetLocalNetworkConfig(bool getDefault) { return null; }
        public virtual ServiceConfig CreateConfig(XElement xConfig, ServiceInfo info) { return new ServiceConfig(xConfig, info); }

        /// <summary>
        /// Order matters here. The services are cleared and reloaded first, and only then is
        /// FDefaultXSettings rebuilt from them, so right after a reset the XSettings getter finds
        /// no differences.
        /// </summary>
        private void ModifyDefaultNetworkSettings(XElement value)
        {
            FServices.Clear(); XSettings = value;
            FDefaultXSettings = new XElement(AssemblyName);
            foreach (var service in FServices) FDefaultXSettings.Add(service.XObject);
        }

        /// <summary>
        /// A null error yields null, so callers can pass an optional exception straight through.
        /// </summary>
        protected ServiceOperationException GetOperationFault(Exception error)
        {
            return error == null ? null : new ServiceOperationException(FDriverErrorPrefix, error);
        }
        protected ServiceOperationException GetOperationFault(ErrorReasonCode reason)
        {
            return new ServiceOperationException(reason, FDriverErrorPrefix);
        }
        protected ServiceOperationException GetOperationFault(ErrorReasonCode reason, string message, string tag)
        {
            // When no message is given, a text is chosen by reason. For example, reason Timeout
            // with tag "bob" becomes "Timeout: <tag>", then "Timeout: bob" after the driver prefix
            // is added.
            if (string.IsNullOrEmpty(message))
            {
                switch (reason)
                {
                    case ErrorReasonCode.NotSupported: message = Resources.S_This_feature_is_not_available_on_the_server_side; break;
                    case ErrorReasonCode.ExistAlready: message = Resources.S_This_operation_has_been_already_started; break;
                    default: message = reason + (string.IsNullOrEmpty(tag) ? "" : ": <tag>"); break;
                }
            }

            // A caller's own message may also contain the <tag> placeholder; it is replaced here
            // as well.
            return new ServiceOperationException(reason, FDriverErrorPrefix + message.Replace("<tag>", tag));
        }

        /// <summary>
        /// Removes whatever operation GetItemByName returns for this name, if any.
        /// </summary>
        protected virtual void RemoveOperation(string name)
        {
            lock (FNetworkOperations)
            {
                NetworkOperation nwo = FNetworkOperations.GetItemByName(name);
                if (nwo != null) FNetworkOperations.Remove(nwo);
            }
        }
        /// <summary>
        /// Becomes false once the operation is removed, for example by the timeout handler.
        /// </summary>
        protected bool IsOperationValid(NetworkOperation nwo)
        {
            lock (FNetworkOperations) return FNetworkOperations.Contains(nwo);
        }
        protected NetworkOperation GetOperationByName(string name)
        {
            lock (FNetworkOperations) return FNetworkOperations.GetItemByName(name);
        }
        protected virtual void RemoveOperation(NetworkOperation nwo)
        {
            lock (FNetworkOperations) if (nwo != null) FNetworkOperations.Remove(nwo);
        }

        /// <summary>
        /// The duplicate check and the insert happen under one lock, so two threads cannot both
        /// register the same unique name; a duplicate gives null.
        /// </summary>
        protected NetworkOperation CreateOperation(string name, bool unique, Account account, int timeout, ServiceSession session, params object[] args)
        {
            NetworkOperation nwo = null;
            lock (FNetworkOperations)
            {
                if (unique && FNetworkOperations.ContainsName(name))
                    return null;

                nwo = new NetworkOperation(name, timeout, session, args);
                nwo.Account = account; FNetworkOperations.AddItem(nwo);
            }
            return nwo;
        }

        /// <summary>
        /// Handles at most one expired operation per tick; others wait for the next second. For
        /// example, an operation with Timeout 20 started at 10:00:00 expires on the first tick at
        /// or after 10:00:20.
        /// </summary>
        private void OperationTimeoutTimerHandler(object sender)
        {
            lock (FNetworkOperations)
            {
                NetworkOperation nwo = null;
                foreach (NetworkOperation item in FNetworkOperations)
                {
                    if (item.Timeout <= 0) continue;
                    if (DateTime.Now.Subtract(item.StartTime).TotalSeconds >= item.Timeout)
                    {
                        nwo = item;
                        // Callbacks run while the lock is held. RemoveOperation below takes the
                        // same lock again, which a Monitor allows on the same thread.
                        if(item.NetworkOperationCallback != null) item.NetworkOperationCallback(this, new NetworkOperationEventArgs(
                            item, new ServiceOperationException(ErrorReasonCode.Timeout)));
                        else if(item.MessagingOperationCallback != null)
                            item.MessagingOperationCallback(this, new MessagingOperationEventArgs((item.Params.ContainsKey("Message") ? item.Params["Message"] : null) as ServiceMessage,
                                item, OperationState.Faulted, new ServiceOperationException(ErrorReasonCode.Timeout)));
                        break;
                    }
                }
                if (nwo != null) RemoveOperation(nwo);
            }
        }
    }
    #endregion

    /// <summary>
    /// Gives a display caption for a PolicyRule: Ask shows as "Ask Me", and any value not listed
    /// gives an empty string.
    /// </summary>
    public class PolicyRuleHelper
    {
        public PolicyRule Rule { get; set; }
        public string Caption
        {
            get
            {
                switch (Rule) 
                {
                    case PolicyRule.Allow: return "Allow";
                    case PolicyRule.Block: return "Block";
                    case PolicyRule.Deny: return "Deny";
                    case PolicyRule.Ignore: return "Ignore";
                    case PolicyRule.Ask: return "Ask Me";
                    default: return "";
                }
            }
        }

        public PolicyRuleHelper(PolicyRule rule) { Rule = rule; }
    }
}
