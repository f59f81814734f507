// Managed replacement of the native XMPP COM component (coclass solmenixXMPPComClass) that
// CydeRix declares; it is compiled into the CydeRix assembly in place of the [ComImport]
// coclasses. A small XMPP client over TCP with System.Xml (RFC 6120/6121 stream, STARTTLS, SASL
// PLAIN, bind, roster, presence, messages; XEP-0085 chat states, XEP-0054 vCards, XEP-0030 disco,
// XEP-0045 rooms, XEP-0055 search), written from the calls of the XMPP transport (XmppServiceTransport) only.
// Like the STA COM object it replaces, it raises its events on the thread that created it (that
// thread's SynchronizationContext, or directly when there is none); Connect returns at once.
namespace CydeRix
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    public class solmenixXMPPComClass : solmenixXMPPCom
    {
        internal static readonly XNamespace NsClient = "jabber:client", NsStream = "http://etherx.jabber.org/streams",
            NsTls = "urn:ietf:params:xml:ns:xmpp-tls", NsSasl = "urn:ietf:params:xml:ns:xmpp-sasl",
            NsBind = "urn:ietf:params:xml:ns:xmpp-bind", NsSession = "urn:ietf:params:xml:ns:xmpp-session",
            NsStanzas = "urn:ietf:params:xml:ns:xmpp-stanzas", NsRoster = "jabber:iq:roster",
            NsChatStates = "http://jabber.org/protocol/chatstates", NsVCard = "vcard-temp",
            NsDiscoItems = "http://jabber.org/protocol/disco#items", NsDiscoInfo = "http://jabber.org/protocol/disco#info",
            NsSearch = "jabber:iq:search", NsMuc = "http://jabber.org/protocol/muc";

        // Legacy error codes of the stanza error conditions (XEP-0086)
        private static readonly string FLegacyCodes = "bad-request 400 conflict 409 feature-not-implemented 501 forbidden 403 gone 302 " +
            "internal-server-error 500 item-not-found 404 jid-malformed 400 not-acceptable 406 not-allowed 405 not-authorized 401 " +
            "payment-required 402 recipient-unavailable 404 redirect 302 registration-required 407 remote-server-not-found 404 " +
            "remote-server-timeout 504 resource-constraint 500 service-unavailable 503 subscription-required 407 unexpected-request 400";

        private readonly SynchronizationContext FContext = SynchronizationContext.Current;
        private readonly object FWriteLock = new object();
        private readonly Dictionary<string, Action<XElement>> FPending = new Dictionary<string, Action<XElement>>();
        private TcpClient FClient;
        private Stream FStream;
        private XmlReader FReader;
        private int FConnection;
        private int FNextId;
        private StatusEnum FStatus = StatusEnum.Offline;
        private string FStatusText;
        private bool FVisible;

        public solmenixXMPPComClass()
        {
            Port = 5222;
            AutoVisible = true;
            Security = SecurityEnum.SecurityAllowed;
            Contacts = new XMPPContactsClass(this);
            VCard = new XMPPVCardClass(this, null);
            ChatRooms = new XMPPChatRoomsClass(this);
            Services = new XMPPServicesClass(this);
        }

        public string Login { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public string Resource { get; set; }
        public short Priority { get; set; }
        public SecurityEnum Security { get; set; }
        /// <summary>
        /// The replacement speaks SASL PLAIN whatever is chosen here.
        /// </summary>
        public AuthenticationsEnum Authentication { get; set; }
        public bool AutoVisible { get; set; }
        public ProxyTypes ProxyType { get; set; }
        public string ProxyHostname { get; set; }
        public int ProxyPort { get; set; }
        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }
        public string DebugFile { get; set; }
        public StatesEnum State { get; private set; }
        public StatusEnum Status { get { return Domain == "" || Login.IndexOf('@') < 1 ? StatusEnum.Invalid : FStatus; } }
        public int LastError { get; private set; }
        public string LastErrorText { get; private set; }
        public XMPPContacts Contacts { get; private set; }
        public XMPPVCard VCard { get; private set; }
        public XMPPChatRooms ChatRooms { get; private set; }
        public XMPPServices Services { get; private set; }

        /// <summary>
        /// Of these events, only Connected, Disconnected, ContactAuthRequest, ContactStatusChange,
        /// IncomingMessage, IncomingNotification, ContactList, VCardDetails, Error,
        /// ServiceStatusChange and ContactSearchDone are ever raised in this stub. StateChange,
        /// HostCertificate, Pong, ServiceRegister, ChatRoomListDone, UnhandledIQ, PrivateData,
        /// ChatRoomData, the PreTranslate events and the three file-transfer events are declared to
        /// fit the component's interface but stay silent. For example, State moves through
        /// Connecting, Encrypting, LogonInProgress and Connected without any StateChange call.
        /// </summary>
        public event _IwodXMPPComEvents_ConnectedEventHandler Connected;
        public event _IwodXMPPComEvents_DisconnectedEventHandler Disconnected;
        public event _IwodXMPPComEvents_StateChangeEventHandler StateChange;
        public event _IwodXMPPComEvents_PreTranslateCommandEventHandler PreTranslateCommand;
        public event _IwodXMPPComEvents_PreTranslateReplyEventHandler PreTranslateReply;
        public event _IwodXMPPComEvents_ContactAuthRequestEventHandler ContactAuthRequest;
        public event _IwodXMPPComEvents_ContactStatusChangeEventHandler ContactStatusChange;
        public event _IwodXMPPComEvents_IncomingMessageEventHandler IncomingMessage;
        public event _IwodXMPPComEvents_HostCertificateEventHandler HostCertificate;
        public event _IwodXMPPComEvents_ServiceStatusChangeEventHandler ServiceStatusChange;
        public event _IwodXMPPComEvents_ServiceRegisterEventHandler ServiceRegister;
        public event _IwodXMPPComEvents_IncomingNotificationEventHandler IncomingNotification;
        public event _IwodXMPPComEvents_ContactListEventHandler ContactList;
        public event _IwodXMPPComEvents_VCardDetailsEventHandler VCardDetails;
        public event _IwodXMPPComEvents_PongEventHandler Pong;
        public event _IwodXMPPComEvents_ChatRoomListDoneEventHandler ChatRoomListDone;
        public event _IwodXMPPComEvents_ErrorEventHandler Error;
        public event _IwodXMPPComEvents_FileTransferStartEventHandler FileTransferStart;
        public event _IwodXMPPComEvents_FileTransferProgressEventHandler FileTransferProgress;
        public event _IwodXMPPComEvents_FileTransferEndEventHandler FileTransferEnd;
        public event _IwodXMPPComEvents_UnhandledIQEventHandler UnhandledIQ;
        public event _IwodXMPPComEvents_PrivateDataEventHandler PrivateData;
        public event _IwodXMPPComEvents_ChatRoomDataEventHandler ChatRoomData;
        public event _IwodXMPPComEvents_ContactSearchDoneEventHandler ContactSearchDone;

        /// <summary>
        /// The domain of Login, which the stream is opened to.
        /// </summary>
        internal string Domain { get { return Bare(Login).Substring(Bare(Login).IndexOf('@') + 1); } }

        internal static string Bare(string jid)
        {
            jid = jid ?? "";
            return jid.IndexOf('/') < 0 ? jid : jid.Substring(0, jid.IndexOf('/'));
        }

        /// <summary>
        /// Opens the connection to Hostname (the domain of Login when missing) in the background;
        /// Connected and ContactList follow the roster, Disconnected a failure.
        /// </summary>
        public void Connect(object Hostname)
        {
            var host = Hostname as string;
            var connection = ++FConnection;
            LastError = 0;
            LastErrorText = "";
            State = StatesEnum.Connecting;
            new Thread(() => Run(connection, string.IsNullOrEmpty(host) ? Domain : host)) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            if (State == StatesEnum.Disconnected)
                return;
            FConnection++;
            try
            {
                Write("<presence type='unavailable'/></stream:stream>");
            } catch { }
            Close(0, "");
        }

        public void RawSend(string Text)
        {
            Write(Text);
        }

        /// <summary>
        /// Offline and Invisible send unavailable presence: contacts see the account offline.
        /// </summary>
        public void SetStatus(StatusEnum NewStatus, object Description)
        {
            FStatus = NewStatus;
            FStatusText = Description as string;
            if (State == StatesEnum.Connected)
                SendPresence();
        }

        public void SendMessage(string JID, XMPPMessage Message)
        {
            var type = new[] { "normal", "chat", "groupchat", "headline" }[(int)Message.Type > 3 ? 0 : (int)Message.Type];
            Send(new XElement("message", new XAttribute("to", JID), new XAttribute("type", type), new XElement("body", Message.Text)));
        }

        public void SendText(string JID, string Text)
        {
            Send(new XElement("message", new XAttribute("to", JID), new XAttribute("type", "chat"),
                new XElement("body", Text), new XElement(NsChatStates + "active")));
        }

        /// <summary>
        /// UserTyping: Data true (or missing) sends composing, false paused (XEP-0085).
        /// </summary>
        public void Notify(string JID, ContactNotifyEnum NotifyID, object Data)
        {
            // In this stub every notification kind other than UserTyping throws
            // NotSupportedException, even though the component's interface takes any
            // ContactNotifyEnum value.
            if (NotifyID != ContactNotifyEnum.UserTyping)
                throw new NotSupportedException();
            Send(new XElement("message", new XAttribute("to", JID), new XAttribute("type", "chat"),
                new XElement(NsChatStates + (Data is bool && !(bool)Data ? "paused" : "composing"))));
        }

        public XMPPServices get_ServicesFiltered(IdentityCategoryEnum Category)
        {
            var result = new XMPPServicesClass(this);
            foreach (XMPPService service in Services)
                if (service.Identity.Cast<XMPPIdentity>().Any(i => i.Category == Category))
                    result.FList.Add(service);
            return result;
        }

        /// <summary>
        /// In this stub these members of the component's interface are not carried out: each only
        /// throws NotSupportedException. A caller of About, Ping, SendInvitation, SendFile,
        /// ServeFile, ChangePassword, private data or Parse gets an exception, and no request goes
        /// to the server.
        /// </summary>
        public void About() { throw new NotSupportedException(); }
        public string get_StatusText(object StatusId) { throw new NotSupportedException(); }
        public void Ping(string JID) { throw new NotSupportedException(); }
        public void SendInvitation(string RoomJID, string JID, string Reason) { throw new NotSupportedException(); }
        public XMPPFile SendFile(object Contact, string Filename, string Description) { throw new NotSupportedException(); }
        public XMPPFile ServeFile(string Filename, int MaxConn) { throw new NotSupportedException(); }
        public void ChangePassword(string NewPassword) { throw new NotSupportedException(); }
        public void SavePrivateData(string Name, string Value) { throw new NotSupportedException(); }
        public string LoadPrivateData(string Name) { throw new NotSupportedException(); }
        public void Parse(string Xml) { throw new NotSupportedException(); }

        private void Run(int connection, string host)
        {
            try
            {
                FClient = new TcpClient();
                var proxied = ProxyType != ProxyTypes.ProxyNone && !string.IsNullOrEmpty(ProxyHostname);
                FClient.Connect(proxied ? ProxyHostname : host, proxied ? ProxyPort : Port);
                Stream stream = FClient.GetStream();
                if (proxied)
                    Proxy.Open(stream, ProxyType, host, Port, ProxyLogin, ProxyPassword);
                if (Security == SecurityEnum.SecurityImplicit)
                    stream = StartTls(stream);
                var features = OpenStream(stream);
                if (features.Element(NsTls + "starttls") != null && Security != SecurityEnum.SecurityNone && !(stream is SslStream))
                {
                    State = StatesEnum.Encrypting;
                    Write("<starttls xmlns='urn:ietf:params:xml:ns:xmpp-tls'/>");
                    if (ReadElement().Name != NsTls + "proceed")
                        throw new XmppException(501, "STARTTLS failed");
                    features = OpenStream(stream = StartTls(stream));
                }
                if (Security == SecurityEnum.SecurityRequired && !(stream is SslStream))
                    throw new XmppException(501, "The server offers no TLS");
                State = StatesEnum.LogonInProgress;
                if (!features.Elements(NsSasl + "mechanisms").Elements().Any(m => m.Value == "PLAIN"))
                    throw new XmppException(501, "The server offers no PLAIN authentication");
                var user = Bare(Login).Substring(0, Bare(Login).IndexOf('@'));
                Send(new XElement(NsSasl + "auth", new XAttribute("mechanism", "PLAIN"),
                    Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + user + "\0" + Password))));
                var answer = ReadElement();
                if (answer.Name != NsSasl + "success")
                    throw new XmppException(Code(answer), "Authentication failed (" + answer.Elements().Select(e => e.Name.LocalName).FirstOrDefault() + ")");
                features = OpenStream(stream);
                Query(new XElement(NsBind + "bind", string.IsNullOrEmpty(Resource) ? null : new XElement(NsBind + "resource", Resource)));
                if (features.Element(NsSession + "session") != null)
                    Query(new XElement(NsSession + "session"));
                SendIq("get", null, new XElement(NsRoster + "query"), result => OnRoster(result));
                FStatus = AutoVisible ? StatusEnum.Online : StatusEnum.Invisible;
                FStatusText = null;
                SendPresence();
                while (true)
                {
                    var element = ReadElement();
                    if (element.Name == NsStream + "error")
                        throw new XmppException(Code(element), "Stream error (" + element.Elements().Select(x => x.Name.LocalName).FirstOrDefault() + ")");
                    Dispatch(connection, () => Handle(element));
                }
            } catch (Exception ex)
            {
                var code = ex is XmppException ? ((XmppException)ex).Code : ex is SocketException ? (int)((SocketException)ex).SocketErrorCode : (int)SocketError.ConnectionReset;
                Dispatch(connection, () => Close(code, ex.Message));
            }
        }

        private Stream StartTls(Stream stream)
        {
            // As the component did with no HostCertificate answer, the server's certificate is accepted.
            var ssl = new SslStream(stream, false, (s, cert, chain, errors) => true);
            ssl.AuthenticateAsClient(Domain);
            return ssl;
        }

        private XElement OpenStream(Stream stream)
        {
            FStream = stream;
            Write("<?xml version='1.0'?><stream:stream to='" + Domain + "' xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' version='1.0'>");
            FReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit });
            FReader.MoveToContent();
            var features = ReadElement();
            if (features.Name != NsStream + "features")
                throw new XmppException(Code(features), "The server refused the stream");
            return features;
        }

        /// <summary>
        /// The next top-level element of the stream, read without reading past it.
        /// </summary>
        private XElement ReadElement()
        {
            while (FReader.Read() && FReader.NodeType != XmlNodeType.EndElement)
            {
                if (FReader.NodeType == XmlNodeType.Element)
                    using (var element = FReader.ReadSubtree())
                    {
                        var result = XElement.Load(element);
                        Log("RECV ", result.ToString(SaveOptions.DisableFormatting));
                        return result;
                    }
            }
            throw new XmppException((int)SocketError.ConnectionReset, "The server closed the stream");
        }

        /// <summary>
        /// An iq set during the logon, answered before anything else arrives.
        /// </summary>
        private void Query(XElement payload)
        {
            SendIq("set", null, payload, null);
            var answer = ReadElement();
            if ((string)answer.Attribute("type") != "result")
                throw new XmppException(Code(answer), "The server refused the " + payload.Name.LocalName);
        }

        private void Dispatch(int connection, Action action)
        {
            SendOrPostCallback run = state => { if (connection == FConnection) action(); };
            if (FContext != null)
                FContext.Post(run, null);
            else
                run(null);
        }

        private void Close(int code, string text)
        {
            if (code != 0)
            {
                LastError = code;
                LastErrorText = text;
            }
            try
            {
                FClient.Close();
            } catch { }
            lock (FPending)
                FPending.Clear();
            State = StatesEnum.Disconnected;
            FStatus = StatusEnum.Offline;
            FVisible = false;
            foreach (XMPPContactClass contact in Contacts)
                contact.FStatus = StatusEnum.Offline;
            Disconnected?.Invoke(code, text);
        }

        private void Log(string direction, string text)
        {
            if (!string.IsNullOrEmpty(DebugFile))
                lock (FWriteLock)
                    File.AppendAllText(DebugFile, direction + text + Environment.NewLine);
        }

        private void Write(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            lock (FWriteLock)
            {
                Log("SEND ", text);
                FStream.Write(bytes, 0, bytes.Length);
                FStream.Flush();
            }
        }

        internal void Send(XElement stanza)
        {
            Write(stanza.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Sends an iq; onResult gets its result or error stanza.
        /// </summary>
        internal void SendIq(string type, string to, XElement payload, Action<XElement> onResult)
        {
            string id;
            lock (FPending)
            {
                id = "c" + (++FNextId);
                if (onResult != null)
                    FPending[id] = onResult;
            }
            Send(new XElement("iq", new XAttribute("type", type), new XAttribute("id", id), to == null ? null : new XAttribute("to", to), payload));
        }

        internal void SendPresence()
        {
            if (FStatus == StatusEnum.Offline || FStatus == StatusEnum.Invisible)
            {
                if (FVisible)
                    Send(new XElement("presence", new XAttribute("type", "unavailable"), FStatusText == null ? null : new XElement("status", FStatusText)));
                FVisible = false;
                return;
            }
            var show = new Dictionary<StatusEnum, string> { { StatusEnum.Away, "away" }, { StatusEnum.Chat, "chat" },
                { StatusEnum.DoNotDisturb, "dnd" }, { StatusEnum.ExtendedAway, "xa" } };
            Send(new XElement("presence", show.ContainsKey(FStatus) ? new XElement("show", show[FStatus]) : null,
                string.IsNullOrEmpty(FStatusText) ? null : new XElement("status", FStatusText), new XElement("priority", Priority)));
            FVisible = true;
        }

        /// <summary>
        /// The legacy code of a stanza, stream or SASL error: its code attribute or its condition's.
        /// </summary>
        internal static int Code(XElement stanza)
        {
            var error = stanza.Element(NsClient + "error") ?? stanza;
            int code;
            if (int.TryParse((string)error.Attribute("code"), out code))
                return code;
            var condition = error.Elements().Select(e => e.Name.LocalName).FirstOrDefault(n => n != "text") ?? "";
            var i = Array.IndexOf(FLegacyCodes.Split(' '), condition);
            return i < 0 ? 500 : int.Parse(FLegacyCodes.Split(' ')[i + 1]);
        }

        internal static string ErrorText(XElement stanza)
        {
            var error = stanza.Element(NsClient + "error");
            return error == null ? "" : (string)error.Element(NsStanzas + "text") ?? error.Elements().Select(e => e.Name.LocalName).FirstOrDefault() ?? "";
        }

        internal static bool IsError(XElement stanza)
        {
            return (string)stanza.Attribute("type") == "error";
        }

        internal void RaiseError(XMPPContact contact, XMPPChatRoom room, XMPPService service, XElement stanza)
        {
            Error?.Invoke(contact, room, service, Code(stanza), ErrorText(stanza));
        }

        internal void RaiseVCardDetails(XMPPContact contact)
        {
            VCardDetails?.Invoke(contact, false);
        }

        internal void RaiseServiceStatusChange(XMPPService service)
        {
            ServiceStatusChange?.Invoke(service);
        }

        internal void RaiseContactSearchDone(XMPPService service, XMPPVars items)
        {
            ContactSearchDone?.Invoke(service, items);
        }

        private void OnRoster(XElement result)
        {
            if (!IsError(result))
                foreach (var item in result.Elements(NsRoster + "query").Elements(NsRoster + "item"))
                    ((XMPPContactsClass)Contacts).Update(item);
            State = StatesEnum.Connected;
            Connected?.Invoke();
            ContactList?.Invoke();
        }

        private void Handle(XElement stanza)
        {
            var from = (string)stanza.Attribute("from");
            var type = (string)stanza.Attribute("type");
            if (stanza.Name == NsClient + "iq")
            {
                Action<XElement> onResult = null;
                lock (FPending)
                    if ((type == "result" || type == "error") && FPending.TryGetValue((string)stanza.Attribute("id") ?? "", out onResult))
                        FPending.Remove((string)stanza.Attribute("id"));
                if (onResult != null)
                    onResult(stanza);
                else if (type == "set" && stanza.Element(NsRoster + "query") != null && (from == null || Bare(from) == Bare(Login)))
                {
                    foreach (var item in stanza.Element(NsRoster + "query").Elements(NsRoster + "item"))
                        ((XMPPContactsClass)Contacts).Update(item);
                    Send(new XElement("iq", new XAttribute("type", "result"), new XAttribute("id", (string)stanza.Attribute("id"))));
                    ContactList?.Invoke();
                } else if (type == "get" || type == "set")
                    Send(new XElement("iq", new XAttribute("type", "error"), new XAttribute("id", (string)stanza.Attribute("id")), new XAttribute("to", from ?? Domain),
                        new XElement("error", new XAttribute("type", "cancel"), new XElement(NsStanzas + "service-unavailable"))));
                return;
            }
            var room = ((XMPPChatRoomsClass)ChatRooms).get_Room(Bare(from)) as XMPPChatRoomClass;
            var contact = room != null ? room.Occupant(from) : ((XMPPContactsClass)Contacts).Find(from);
            if (stanza.Name == NsClient + "presence")
                OnPresence(stanza, type, room, contact ?? new XMPPContactClass(this, Bare(from)), contact != null);
            else if (stanza.Name == NsClient + "message")
                OnMessage(stanza, type ?? "normal", room, contact ?? new XMPPContactClass(this, Bare(from)));
        }

        private void OnPresence(XElement presence, string type, XMPPChatRoomClass room, XMPPContactClass contact, bool known)
        {
            if (type == "error")
                RaiseError(room == null ? contact : null, room, null, presence);
            else if (type == "subscribe")
            {
                var action = XMPPActionsEnum.SilentDeny;
                ContactAuthRequest?.Invoke(contact, ref action);
                if (action != XMPPActionsEnum.SilentDeny)
                    Send(new XElement("presence", new XAttribute("to", contact.JID),
                        new XAttribute("type", action == XMPPActionsEnum.Deny ? "unsubscribed" : "subscribed")));
            } else if ((type == null || type == "unavailable") && known)
            {
                var old = contact.FStatus;
                var show = (string)presence.Element(NsClient + "show");
                contact.FStatus = type != null ? StatusEnum.Offline : show == "away" ? StatusEnum.Away : show == "chat" ? StatusEnum.Chat
                    : show == "dnd" ? StatusEnum.DoNotDisturb : show == "xa" ? StatusEnum.ExtendedAway : StatusEnum.Online;
                contact.FStatusText = (string)presence.Element(NsClient + "status");
                // A new room answers its creator with status 201 and stays locked until configured:
                // it is made an instant room (XEP-0045 10.1.2) before the creator is reported in.
                if (room != null && presence.Descendants().Any(e => e.Name.LocalName == "status" && (string)e.Attribute("code") == "201"))
                    SendIq("set", room.JID, new XElement(XName.Get("query", NsMuc.NamespaceName + "#owner"),
                        new XElement(XName.Get("x", "jabber:x:data"), new XAttribute("type", "submit"))),
                        result => ContactStatusChange?.Invoke(contact, room, contact.FStatus, old));
                else
                    ContactStatusChange?.Invoke(contact, room, contact.FStatus, old);
            }
        }

        private void OnMessage(XElement message, string type, XMPPChatRoomClass room, XMPPContactClass contact)
        {
            var state = message.Elements().FirstOrDefault(e => e.Name.Namespace == NsChatStates);
            if (state != null && type != "error")
                IncomingNotification?.Invoke(contact, ContactNotifyEnum.UserTyping, state.Name.LocalName == "composing");
            var body = (string)message.Element(NsClient + "body");
            if (body == null && type != "error")
                return;
            var types = new[] { "normal", "chat", "groupchat", "headline", "error" };
            var result = new XMPPMessageClass { Type = Array.IndexOf(types, type) < 0 ? MessageTypesEnum.MsgUnknown : (MessageTypesEnum)Array.IndexOf(types, type), Text = body ?? "" };
            if (type == "error")
            {
                result.FErrorCode = Code(message);
                result.FErrorText = ErrorText(message);
            }
            IncomingMessage?.Invoke(contact, room, result);
        }
    }

    internal class XmppException : Exception
    {
        internal readonly int Code;

        internal XmppException(int code, string message) : base(message)
        {
            Code = code;
        }
    }
}
