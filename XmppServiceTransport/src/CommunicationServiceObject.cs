/*
 * Drives XMPP accounts through solmenixXMPPComClass sessions, one per account in FXmppSessions,
 * and turns the communicator's requests and the sessions' events into named network operations
 * such as "<login>.LOGON" or "<jid>.REQUESTUSERINFO". A request creates its operation and calls
 * the session, and the matching session event later finds the operation by name, reports its state
 * and removes it. Logon runs through Logon, then LookupLogonHost on a background worker, then
 * session.Connect and session_Connected, and it ends in UpdateContactList when the roster arrives.
 * Roster rebuilds are gated per session by ContactListUpdateDenyObject, while delayed steps such
 * as resends and subscription repair run through DelayedAction.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Custom;
using System.Custom.Dns;
using System.Custom.Window;
using CoreTypes;
using CydeRix;

namespace XmppServiceTransport
{
   public partial class CommunicationServiceObject : CommunicationServiceObjectBase
   {
      /// <summary>
      /// Static, yet assigned by every constructor call, so with several driver instances it holds
      /// the owner of the one built last.
      /// </summary>
      internal static IBaseCommunicator _Communicator;
      /// <summary>
      /// When true, UpdateSession points each session's DebugFile at a log under the startup folder
      /// that is named with the communicator's instance number.
      /// </summary>
      private static bool _debugLog = false;
      /// <summary>
      /// Milliseconds to wait after a send or resend before reporting the chat message as sent,
      /// unless an error message cleared the operation's EnableMessageSentEvent flag first.
      /// </summary>
      private static int FMessageSentTimeout = 1500;
      /// <summary>
      /// Milliseconds between an error message for a sent text and the resend of that text in
      /// session_IncomingMessage.
      /// </summary>
      private static int FMessageAttemtsTimeout = 4000;

      /// <summary>
      /// The XML that GetDefaultNetworkSettings hands to the base class. Each Service element
      /// describes a network, and its Configuration and Supports children give the preset host and
      /// space-separated lists of supported features. CreateDefaultConfig needs the entry named
      /// "Jabber" and GetLocalNetworkConfig looks up the entry named "Local Network", so renaming
      /// either entry changes those lookups. Entries without a Configuration element carry no
      /// preset host.
      /// </summary>
      public const string DefaultNetworkSettings =
@"<XmppServiceTransport>

      <Service Name='Jabber'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginAlias='Jabber ID'
         HomePage='http://www.jabber.org/'
         AccountUrl='http://www.jabber.org/'
         RegisterUrl='http://register.jabber.org/'
         PasswordUrl='http://www.jabber.org/lost-password/'
         Description='The jabber.org IM service is a key node on the world’s largest network of open instant messaging services.'>
         <Configuration Name='Jabber.org'
                        Host='jabber.org'
                        UserDefined='false'
                        ReadOnly='true'>
            <Supports Actions='Password'
                      Features='BlockList AddGroup RemoveGroup AddContact'
                      GettingOf='Nickname FullName FirstName LastName Email Country City'
                      SettingOf='Nickname FullName FirstName LastName Email Country City'
                      SearchBy='' />
         </Configuration>
      </Service>

      <Service Name='GTalk'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginAlias='Jabber ID'
         LoginCaption='Gmail'
         HomePage='http://www.gmail.com/'
         AccountUrl='https://www.google.com/accounts/ManageAccount'
         RegisterUrl='https://www.google.com/accounts/NewAccount'
         PasswordUrl='https://www.google.com/accounts/ForgotPasswd'
         Description='Google Jabber service. Talk with millions of users who have a Gmail account.'>
         <Configuration Host='talk.google.com'
                        UserDefined='false'
                        ReadOnly='true'>
             <Supports Features='BlockList AddGroup RemoveGroup AddContact'
                       GettingOf='Nickname FullName Userpic'
                       SettingOf='Userpic'
                       Actions=''
                       SearchBy='' />
        </Configuration>
      </Service>

      <Service Name='VKontakte'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginCaption='ID страницы или логин'
         LoginAlias='Jabber ID'
         LoginSample='id000@vk.com (*НЕ* e-mail) или wasya@vk.com'
         Culture='RU'
         HomePage='http://www.vkontakte.ru/'
         AccountUrl='http://www.vkontakte.ru/'
         RegisterUrl='http://www.vkontakte.ru/'
         ProfileUrl='http://vkontakte.ru/%id%'
         PasswordUrl='http://vkontakte.ru/login.php?op=forgot'
         Description='Jabber сервер самой популярной в России социальной сети для молодежи VKontakte.ru'>
         <Configuration Host='vkmessenger.com'
                        UserDefined='false'
                        ReadOnly='true'>
            <Supports Features=''
                      Actions=''
                      GettingOf='Userpic Nickname Email FullName WebAddress Birthday City Country Description'
                      SettingOf='' 
                      SearchBy='' />
        </Configuration>
      </Service>

      <Service Name='Jabber.ru'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginAlias='Jabber ID'
         Culture='RU'
         HomePage='http://www.jabber.ru/'
         AccountUrl='http://www.jabber.ru/'
         RegisterUrl='http://reg.jabber.ru/xreg/'
         PasswordUrl='http://reg.jabber.ru/xremind/'
         Description='Один из самых популярных Jabber серверов в России.'>
         <Configuration Host='jabber.ru'
                        UserDefined='false'
                        ReadOnly='true'>
            <Supports Features='BlockList AddGroup RemoveGroup AddContact FindPerson PeopleSearch SearchByMask'
                      Actions='Password'
                      GettingOf='Userpic Nickname FullName FirstName LastName Email Country City'
                      SettingOf='Userpic Nickname FullName FirstName LastName Email Country City' 
                      SearchBy='Id Email FirstName FullName MiddleName LastName Nickname Birthday Country City Organization Department' />
        </Configuration>
      </Service>

      <Service Name='VK'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginCaption='ID of the page or login'
         LoginAlias='Jabber ID'
         LoginSample='id000@vk.com (*NOT* e-mail) or john@vk.com'
         HomePage='http://www.vk.com/'
         AccountUrl='http://www.vk.com/'
         ProfileUrl='http://vk.com/%id%'
         RegisterUrl='http://www.vk.com/'
         PasswordUrl='http://vk.com/login.php?op=forgot'
         Description='Jabber server of the vk.com social network. Originated from Russian network vkontakte.ru'>
         <Configuration Host='vkmessenger.com'
                        UserDefined='false'
                        ReadOnly='true'>
            <Supports Features=''
                      Actions=''
                      GettingOf='Userpic Nickname Email FullName WebAddress Birthday City Country Description'
                      SettingOf='' 
                      SearchBy='' />
        </Configuration>
      </Service>

      <Service Name='LJ Talk'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginAlias='Jabber ID'
         LoginCaption='LiveJournal'
         HomePage='http://www.livejournal.com/'
         AccountUrl='https://www.livejournal.com/login.bml'
         RegisterUrl='https://www.livejournal.com/create.bml'
         PasswordUrl='http://www.livejournal.com/lostinfo.bml'
         Description='Post to your journal by sending message to Frank :) IM with your LJ friends!'>
         <Configuration Host='livejournal.com'
                        UserDefined='false'
                        ReadOnly='true'>
             <Supports Features='BlockList AddGroup RemoveGroup AddContact'
                       Actions=''
                       SettingOf='Userpic'
                       GettingOf='Userpic Nickname FullName Birthday WebAddress City Country' />
        </Configuration>
      </Service>

      <Service Name='Local Network'
         ProtocolName='XMPP'
         ProtocolVersion='1'
         LoginPrefix='JID'
         LoginAlias='Jabber ID'
         Description='Local network XMPP messaging service.'>
      </Service>

      <Service Name='MSN'
         ProtocolName='MSNP'
         ProtocolVersion='15'
         LoginPrefix='LiveId'
         LoginAlias='Live ID'
         HomePage='http://www.live.com/'
         AccountUrl='https://account.live.com/'
         RegisterUrl='https://signup.live.com/'
         PasswordUrl='https://login.live.com/'
         Description='Microsoft Live messaging service.'>
      </Service>

</XmppServiceTransport>";

      /// <summary>
      /// Codes that session_Error does not log when no operation matches the error. Code 0 means no
      /// error, and 501 and 503 map to NotSupported in GetOperationFault.
      /// </summary>
      private static int[] FNotLoggingErrors = new int[] { 0, 501, 503 };
      /// <summary>
      /// Holds one entry per identity of each service discovered on a session.
      /// session_ServiceStatusChange adds the entries and session_Connected clears a session's
      /// entries before discovery runs again. SeekUsers looks up the directory entry here and
      /// SaveMediaSession the conference entry.
      /// </summary>
      private List<XMPPServiceEntry> FXmppServices = new List<XMPPServiceEntry>();
      /// <summary>
      /// Keyed by Account object. GetXmppSession also matches a session by login, and
      /// GetAccountBySession searches the values to find the owning account.
      /// </summary>
      private Dictionary<Account, solmenixXMPPComClass> FXmppSessions = new Dictionary<Account, solmenixXMPPComClass>();
      /// <summary>
      /// Contacts to whom a subscribe request was sent by a repair. The Auto resolution in
      /// SetupSubscription checks this list so a pending request is not sent again. Logoff clears
      /// it for every account, not just the one logging off.
      /// </summary>
      private List<Contact> FSubscriptionRequestedList = new List<Contact>();
      // One per session: an account's own roster edits hold off only its own list's rebuilds.
      private ConditionalWeakTable<solmenixXMPPComClass, ContactListUpdateDenyObject> FContactListUpdateDenyObjects =
         new ConditionalWeakTable<solmenixXMPPComClass, ContactListUpdateDenyObject>();

      public CommunicationServiceObject(string assemblyName, IBaseCommunicator owner) : base(assemblyName, owner)
      {
         _Communicator = owner;
         // The base prefix carries a "<network>" placeholder, so every fault built by
         // GetOperationFault starts with the XMPP network name.
         FDriverErrorPrefix = FDriverErrorPrefix.Replace("<network>", "XMPP");
      }

      private bool IsValidJID(string jid)
      {
         return !string.IsNullOrEmpty(jid);
      }

      /// <summary>
      /// An Account maps to itself and a Contact to its owner cast to Account, which gives null if
      /// the owner is not an Account. Any other user falls back to the communicator's current
      /// account.
      /// </summary>
      protected Account GetAccount(User user)
      {
         return user is Account ? (user as Account) : user is Contact ? ((user as Contact).Owner as Account) : FCommunicator.CurrentAccount;
      }

      /// <summary>
      /// Reduces a JID to its bare form: trailing NULs are trimmed, the resource after "/" is
      /// dropped, and "\20" escapes become spaces. A null JID yields "" so comparisons never throw.
      /// </summary>
      internal static string _JID(string jid)
      {
         if (jid == null)
            return "";
         return jid.TrimEnd('\0').SubstrBefore("/").Replace("\\20", " ");
      }

      /// <summary>
      /// Copies port, security, resource, priority, authentication and password from the account's
      /// XmppServiceConfig onto its session before each logon. The login is also set here, and
      /// GetLogonDomain later reads its domain part.
      /// </summary>
      private void UpdateSession(Account account)
      {
         solmenixXMPPComClass session = null;
         // The session must already be registered for the account; a missing entry leaves session
         // null and the first assignment throws.
         FXmppSessions.TryGetValue(account, out session);
         var xmppConfig = (account.ServiceConfig as XmppServiceConfig);
         session.Port = (int)xmppConfig.Port;
         session.Security = xmppConfig.Security;
         session.Resource = xmppConfig.Resource;
         session.Priority = xmppConfig.Priority;
         session.Password = account.Password;
         // The empty host is written back as null on the account's configuration itself. The
         // session gets no host here, because LookupLogonHost resolves it.
         if (xmppConfig.Host == "")
            xmppConfig.Host = null;
         session.Authentication = xmppConfig.Authentication;
         // A login without "@" is sent as-is, except for GTalk accounts, which get "@gmail.com"
         // appended.
         session.Login = account.Login.Contains('@')
            ? account.Login
            : account.IsGtalk() ? account.Login + "@gmail.com" : account.Login;
         // The result is ignored, so with no proxy type configured the session keeps whatever
         // proxy settings it already had.
         SetProxySettings(session);
         if (_debugLog)
            session.DebugFile = Application.StartupPath + @"\solmenixXMPP." + FCommunicator.InstanceNumber + ".log";
      }

      /// <summary>
      /// Maps a field name from a directory search result to the communicator's field name, or
      /// returns null. The name is lowered before parsing because the enum members are lowercase,
      /// so "FN" parses as fn and gives "FullName". A name with no such member makes Enum.Parse
      /// throw, and the catch turns that into null.
      /// </summary>
      private string XmppToStdField(string fieldName)
      {
         if (string.IsNullOrEmpty(fieldName))
            return null;
         try
         {
            var field = (XmppServiceFields)Enum.Parse(typeof(XmppServiceFields),
               fieldName.ToLower());
            switch (field)
            {
            // "search" maps to the literal "Query", which is not a ServiceFields member. Pairs
            // such as user and username, or nick and nickname, map to the same field.
            case XmppServiceFields.search:
               return "Query";
            case XmppServiceFields.jid:
               return ServiceFields.Id.ToString();
            case XmppServiceFields.name:
               return ServiceFields.CustomName.ToString();
            case XmppServiceFields.user:
               return ServiceFields.Login.ToString();
            case XmppServiceFields.username:
               return ServiceFields.Login.ToString();
            case XmppServiceFields.fn:
               return ServiceFields.FullName.ToString();
            case XmppServiceFields.first:
               return ServiceFields.FirstName.ToString();
            case XmppServiceFields.middle:
               return ServiceFields.MiddleName.ToString();
            case XmppServiceFields.last:
               return ServiceFields.LastName.ToString();
            case XmppServiceFields.nick:
               return ServiceFields.Nickname.ToString();
            case XmppServiceFields.nickname:
               return ServiceFields.Nickname.ToString();
            case XmppServiceFields.bday:
               return ServiceFields.Birthday.ToString();
            case XmppServiceFields.ctry:
               return ServiceFields.Country.ToString();
            case XmppServiceFields.locality:
               return ServiceFields.City.ToString();
            case XmppServiceFields.email:
               return ServiceFields.Email.ToString();
            case XmppServiceFields.orgname:
               return ServiceFields.OrgName.ToString();
            case XmppServiceFields.orgunit:
               return ServiceFields.OrgUnit.ToString();
            default:
               return null;
            }
         } catch { }
         return null;
      }

      /// <summary>
      /// Maps the communicator's proxy type text, compared in lower case, onto the session. Both
      /// "socks" and "socks5" choose SOCKS5, and any text containing "http" chooses the web proxy.
      /// "none" is a recognised type, so it still copies the host, credentials and port. The method
      /// returns false when no proxy type is set.
      /// </summary>
      private bool SetProxySettings(solmenixXMPPComClass s)
      {
         if (string.IsNullOrEmpty(FCommunicator.ProxyType))
            return false;

         if (FCommunicator.ProxyType.ToLower() == "none")
            s.ProxyType = CydeRix.ProxyTypes.ProxyNone;
         else if (FCommunicator.ProxyType.ToLower() == "socks")
            s.ProxyType = CydeRix.ProxyTypes.ProxySocks5;
         else if (FCommunicator.ProxyType.ToLower() == "socks4")
            s.ProxyType = CydeRix.ProxyTypes.ProxySocks4;
         else if (FCommunicator.ProxyType.ToLower() == "socks4a")
            s.ProxyType = CydeRix.ProxyTypes.ProxySocks4a;
         else if (FCommunicator.ProxyType.ToLower() == "socks5")
            s.ProxyType = CydeRix.ProxyTypes.ProxySocks5;
         else if (FCommunicator.ProxyType.ToLower().Contains("http"))
            s.ProxyType = CydeRix.ProxyTypes.ProxyWEBStandard;
         else
            return false;
         s.ProxyHostname = FCommunicator.ProxyHost;
         // An unrecognised proxy type leaves the session's proxy settings unchanged. A non-numeric
         // port becomes 0.
         s.ProxyLogin = FCommunicator.ProxyUsername;
         s.ProxyPassword = FCommunicator.ProxyPassword;
         int port = 0;
         int.TryParse(FCommunicator.ProxyPort, out port);
         s.ProxyPort = port;
         return true;
      }

      private string GetLogonDomain(NetworkOperation nwo)
      {
         var jid = _JID((nwo.Params["Session"] as solmenixXMPPComClass).Login);
         return jid.SubstrAfterLast("@");
      }

      /// <summary>
      /// Reports Looking, then resolves and probes the host on a BackgroundWorker, and on
      /// completion connects the session to the first address that accepted. Logon calls it first,
      /// and session_Disconnected calls it again to retry after an error.
      /// </summary>
      private void LookupLogonHost(NetworkOperation nwo)
      {
         OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Looking));

         var thread = new BackgroundWorker();
         // DoWork writes this captured variable and the completion handler reads it. Left empty,
         // it means no address accepted a connection.
         var address = "";
         var domain = GetLogonDomain(nwo);
         // The host is read once, before the worker starts. An SRV answer is stored back into the
         // account's configuration, so a later logon uses that host directly instead of asking DNS
         // again.
         var hostName = nwo.Account.ServiceConfig.Host;
         thread.DoWork += (o, e) =>
         {
            if (string.IsNullOrEmpty(hostName))
            {
               if (string.IsNullOrEmpty(domain))
                  domain = (nwo.Account.ServiceConfig as XmppServiceConfig).Domain;
               // With no configured host, the host and port come from the first SRV record for the
               // login domain. The configured domain is the fallback when the login has no "@".
               var req = new DnsRequest(@"_xmpp-client._tcp." + domain);
               var response = req.GetResponse(DnsRecordType.SRV);
               if (response.SRVRecords.Length > 0)
               {
                  // Example: an SRV record for xmpp.example.org on port 5222 sets Host to
                  // xmpp.example.org and Port to 5222. A record with port 0 keeps the configured
                  // port.
                  hostName = nwo.Account.ServiceConfig.Host = response.SRVRecords[0].NameNext;
                  if (response.SRVRecords[0].Port > 0)
                     nwo.Account.ServiceConfig.Port = response.SRVRecords[0].Port;
               }
            }

            // Only IPv4 addresses are tried, because the probe socket is created for InterNetwork.
            var addr = Dns.GetHostAddresses(hostName).Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            Exception ex = null;
            // With no IPv4 address, ex stays null, so the check below throws "Host address not
            // found." instead of a connect error.
            if (addr.Count() > 0)
            {
               var s = new System.Net.Sockets.Socket(
                  System.Net.Sockets.AddressFamily.InterNetwork,
                  System.Net.Sockets.SocketType.Stream,
                  System.Net.Sockets.ProtocolType.Tcp);
               // Each address is probed with a plain TCP connect, and the first one that accepts
               // is the one handed to the session. If none accepts, the last connect error is
               // rethrown.
               foreach (var ip in addr)
               {
                  try
                  {
                     s.Connect(ip, (int)nwo.Account.ServiceConfig.Port);
                     s.Close(0);
                     address = ip.ToString();
                     break;
                  } catch (Exception we) { ex = we; }
               }
            }
            // Runs on the worker thread; an exception thrown here reaches RunWorkerCompleted as
            // e.Error.
            if (address == "")
            {
               if (ex == null)
                  throw new InvalidOperationException("Host address not found.");
               else
                  throw ex;
            }
         };
         // BackgroundWorker raises this on the thread that started it when that thread has a
         // synchronization context, so Connect and the state events run on the caller's thread,
         // not the worker's.
         thread.RunWorkerCompleted += (o, e) =>
         {
            var s = nwo.Params["Session"] as solmenixXMPPComClass;
            try
            {
               // The completion is ignored if the logon operation was aborted or removed while the
               // lookup ran.
               if (IsOperationValid(nwo))
               {
                  if (e.Error != null)
                  {
                     // A lookup or probe failure ends the logon as Offline with
                     // ErrorConnectingToHost and keeps the exception inside the fault.
                     OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Offline, GetOperationFault(ErrorReasonCode.ErrorConnectingToHost, e.Error)));
                     RemoveOperation(nwo);
                  } else
                  {
                     // The address is stored so that session_Disconnected can reconnect straight
                     // to it after error 30010 without another lookup.
                     nwo.Params["Address"] = address;
                     s.Port = (int)nwo.Account.ServiceConfig.Port;
                     // Avoiding sending initial presence in Connected event
                     if (((Status)nwo.Params["Status"]).Value == StatusCodes.Invisible)
                        s.AutoVisible = false;
                     OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Connecting));
                     s.Connect(address);
                     // Connected only means the socket is up. The logon is reported Succeeded
                     // later, when the roster reaches UpdateContactList.
                     OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Connected));
                  }
                  thread.Dispose();
               }
            } catch
            {
               // A failure inside s.Connect is reported with the session's own error code and
               // text.
               OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Closed, GetOperationFault(s.LastError, s.LastErrorText, "")));
               RemoveOperation(nwo);
               thread.Dispose();
            }
         };
         thread.RunWorkerAsync();
      }

      private static string EvalXmppLogin(Account account)
      {
         return (account.Login.Contains('@') ? account.Login
            : account.IsGtalk() ? account.Login + "@gmail.com" : account.Login).ToLower();
      }

      /// <summary>
      /// Returns null for a session that was never registered, which is the reverse lookup every
      /// event handler uses.
      /// </summary>
      private Account GetAccountBySession(solmenixXMPPComClass s)
      {
         if (!FXmppSessions.ContainsValue(s))
            return null;
         // SingleOrDefault assumes each session belongs to exactly one account.
         return FXmppSessions.SingleOrDefault(pair => pair.Value == s).Key;
      }

      /// <summary>
      /// Returns the first account holding a session whose Username equals the given text, or null
      /// when none does.
      /// </summary>
      protected Account GetAccountByUsername(string username)
      {
         return FXmppSessions.Keys.FirstOrDefault(a => a.Username == username);
      }

      /// <summary>
      /// Turns the session roster into a "&lt;Contacts&gt;" document, hands it with a new version
      /// number to the LOGON operation or a new CONTACTLIST operation, and reports the sync. It
      /// then replays presences and removes the operation. session_ContactList calls it after a
      /// delay, and SyncContacts calls it directly once the deny window is cleared.
      /// </summary>
      private void UpdateContactList(solmenixXMPPComClass session)
      {
         // Skips the rebuild while the deny window set by roster edits, subscription repair or
         // vCard replies is still open for this contact count.
         if (!FContactListUpdateDenyObjects.GetOrCreateValue(session).UpdateAllowed(session.Contacts.Count))
            return;
         var account = GetAccountBySession(session);
         // During logon the roster result completes the LOGON operation; otherwise a separate
         // CONTACTLIST operation carries it.
         var nwo = GetOperationByName(account.Login + ".LOGON");
         if (nwo == null)
            nwo = CreateOperation(account.Login + ".CONTACTLIST", true, account, 0, null);

         var doc = new XmlDocument();
         doc.LoadXml("<Contacts />");

         var groups = new Collection<string>();
         // The first pass only collects distinct group names, so every Group element precedes the
         // Contact elements. A contact's group field may list several groups separated by '|'.
         foreach (XMPPContact xmppContact in session.Contacts)
         {
            // The account's own JID can appear in its roster and is not listed as a contact.
            if (_JID(xmppContact.JID) == _JID(session.Login)) continue;
            if (TextSvc.IsReadable(xmppContact.Group))
            {
               foreach (var g in xmppContact.Group.Split('|'))
               {
                  if (!groups.Contains(g))
                  {
                     groups.Add(g);
                     var gr = doc.CreateElement("Group");
                     gr.SetAttribute("Name", g);
                     doc.DocumentElement.AppendChild(gr);
                  }
               }
            }
         }
         foreach (XMPPContact xmppContact in session.Contacts)
         {
            var jid = _JID(xmppContact.JID);
            if (jid == _JID(session.Login)) continue;
            var contact = nwo.Account.GetContact(nwo.Account.LoginPrefix + ":" + jid);
            // When the server nick equals the plain name, the locally stored custom name takes
            // precedence.
            if (contact != null && xmppContact.Nick == xmppContact.Name)
               xmppContact.Nick = contact.CustomName;
            var c = doc.CreateElement("Contact");
            c.SetAttribute("Login", jid);
            c.SetAttribute("CustomName", xmppContact.Nick);
            // The raw '|'-separated group string is kept as it is, so a contact in two groups
            // lists both in one attribute.
            c.SetAttribute("Groups", xmppContact.Group);
            doc.DocumentElement.AppendChild(c);
         }
         // Each rebuild bumps the version by one, e.g. stored version 7 produces 8.
         nwo.Results["Version"] = nwo.Account.ContactsVersion + 1;
         // The finished XML travels as a string in the operation's results. The receiver of the
         // sync event reads it there together with Version.
         nwo.Results["XContacts"] = doc.DocumentElement.OuterXml;

         // An account without an identifier takes one from the bare JID the server accepted.
         if (!account.IsValid)
            account.Identifier = account.LoginPrefix + ":" + _JID(session.Login);

         // Only a LOGON operation also reports logon success, and that comes before the sync
         // event.
         if (nwo.ToString().Contains(".LOGON"))
            OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Succeeded));
         OnSyncContactsState(this, new NetworkOperationEventArgs(nwo, OperationState.Succeeded));
         // Presences that came before the roster was handed on found no contact: the contacts on
         // line are told again
         foreach (XMPPContact xmppContact in session.Contacts)
            if (xmppContact.Status != StatusEnum.Offline && xmppContact.Status != StatusEnum.Requested)
               session_ContactStatusChange(session, xmppContact, null, xmppContact.Status, StatusEnum.Offline);

         // Removing the LOGON operation makes later lookups of it return null, so a later
         // disconnect is reported as a logoff and a late Connected event is dropped.
         RemoveOperation(nwo);
      }

      /// <summary>
      /// Copies the vCard into a UserInfo with each text trimmed. The birthday is set only when it
      /// normalizes to a non-empty string, so otherwise the earlier value stays. The userpic is
      /// always replaced by the converted photo.
      /// </summary>
      private void MarshalUserInfo(UserInfo info, XMPPVCard vCard)
      {
         info.Email = vCard.Email.TrimIgnoreNull();
         info.City = vCard.HomeCity.TrimIgnoreNull();
         info.WebAddress = vCard.URL.TrimIgnoreNull();
         info.FullName = vCard.FullName.TrimIgnoreNull();
         info.Country = vCard.HomeCountry.TrimIgnoreNull();
         info.Description = vCard.Description.TrimIgnoreNull();
         // The cell phone takes precedence over the home phone, while for work the desk phone
         // takes precedence over the work cell.
         info.Phone = string.IsNullOrEmpty(vCard.HomeCellPhone.TrimIgnoreNull())
            ? vCard.HomePhone.TrimIgnoreNull()
            : vCard.HomeCellPhone.TrimIgnoreNull();
         // The vCard date is formatted and parsed again in the current culture before the sentinel
         // check.
         string birthday = NormalizeBirthdayString(vCard.BirthDay.ToShortDateString());
         if (birthday != "")
            info.Birthday = birthday;
         // These work fields mirror the ones SaveInfo writes, so saving and reading back give the
         // same values.
         info.Work.City = vCard.WorkCity.TrimIgnoreNull();
         info.Work.Address = vCard.WorkAddress.TrimIgnoreNull();
         info.Work.Country = vCard.WorkCountry.TrimIgnoreNull();
         info.Work.Department = vCard.OrganizationUnit.TrimIgnoreNull();
         info.Work.Organization = vCard.OrganizationName.TrimIgnoreNull();
         info.Work.Phone = string.IsNullOrEmpty(vCard.WorkPhone.TrimIgnoreNull())
            ? vCard.WorkCellPhone.TrimIgnoreNull()
            : vCard.WorkPhone.TrimIgnoreNull();
         info.Work.Fax = vCard.WorkFax.TrimIgnoreNull();
         info.Userpic = OleImageConverter.PictureDispToImage(vCard.Photo);
      }

      /// <summary>
      /// Returns "" when GetBirthdayAsDate cannot parse the text. Otherwise the date is formatted
      /// again in the current culture's short date form, e.g. a parsed 14 March 1985 comes back as
      /// that culture's short date.
      /// </summary>
      private static string NormalizeBirthdayString(string birthday)
      {
         DateTime? dtBirthday = UserInfo.GetBirthdayAsDate(birthday, true, true, true);
         // The dates 1 Jan 1901 and 30 Dec 1899 are treated as "no birthday" and give "", so no
         // Birthday is set.
         birthday = !dtBirthday.HasValue || dtBirthday.Value.Year == 1901 && dtBirthday.Value.Month == 1 && dtBirthday.Value.Day == 1
            || dtBirthday.Value.Year == 1899 && dtBirthday.Value.Month == 12 && dtBirthday.Value.Day == 30
            ? ""
            : dtBirthday.Value.ToShortDateString();
         return birthday;
      }

      /// <summary>
      /// Finds the roster item by linear search with both sides reduced to bare JIDs, so resources
      /// and trailing NULs do not matter. Returns null when the JID is not on the roster.
      /// </summary>
      private XMPPContact GetXmppContact(solmenixXMPPComClass s, string jid)
      {
         jid = _JID(jid);
         foreach (XMPPContact contact in s.Contacts)
            if (jid == _JID(contact.JID))
               return contact;
         return null;
      }

      /// <summary>
      /// Writes the account's info into the session vCard and sends it, then reports Connected and
      /// Succeeded at once on a SAVEACCOUNTDATA operation without waiting for a server reply. It
      /// does nothing when the account has no session.
      /// </summary>
      private void SaveInfo(Account account, SaveAccountActions actions)
      {
         var session = GetXmppSession(account, false);
         if (session == null) return;
         var nwo = CreateOperation(account.Login + ".SAVEACCOUNTDATA", true, account, FTimeout, null, "Actions", actions);
         try
         {
            session.VCard.Email = account.Info.Email;
            session.VCard.NickName = account.Nickname;
            session.VCard.FullName = account.Info.FullName;
            session.VCard.HomeCity = account.Info.City;
            session.VCard.URL = account.Info.WebAddress;
            session.VCard.HomeCountry = account.Info.Country;
            session.VCard.Description = account.Info.Description;
            // The phone is written as the home cell phone. MarshalUserInfo prefers the cell phone
            // when reading back, so the value survives a round trip.
            session.VCard.HomeCellPhone = account.Info.Phone;
            session.VCard.WorkCity = account.Info.Work.City;
            session.VCard.WorkAddress = account.Info.Work.Address;
            session.VCard.WorkCountry = account.Info.Work.Country;
            session.VCard.OrganizationUnit = account.Info.Work.Department;
            session.VCard.OrganizationName = account.Info.Work.Organization;
            session.VCard.WorkPhone = account.Info.Work.Phone;
            session.VCard.WorkFax = account.Info.Work.Fax;
            DateTime birthday;
            // An unparseable birthday leaves the vCard's BirthDay as it was.
            if (DateTime.TryParse(account.Info.Birthday, out birthday))
               session.VCard.BirthDay = birthday;
            var photo = account.Info.Userpic;
            // The converter runs before the image is disposed; the image is not used after this
            // point.
            session.VCard.Photo = OleImageConverter.ImageToPictureDisp(photo);
            if (photo != null)
               photo.Dispose();
            // Send is the only step here that talks to the server, so a failure in the field
            // assignments above also lands in the catch.
            session.VCard.Send();
            OnSaveAccountDataState(this, new SaveAccountDataEventArgs(actions, nwo, OperationState.Connected));
            OnSaveAccountDataState(this, new SaveAccountDataEventArgs(actions, nwo, OperationState.Succeeded));
         } catch (Exception ex)
         {
            // A positive LastError means the session knows the cause, so its code and text are
            // used. Otherwise the exception itself becomes an Unknown fault.
            if (session.LastError > 0)
               OnSaveAccountDataState(this, new SaveAccountDataEventArgs(actions, nwo, OperationState.Closed, GetOperationFault(session.LastError, session.LastErrorText, "")));
            else
               OnSaveAccountDataState(this, new SaveAccountDataEventArgs(actions, nwo, OperationState.Closed, GetOperationFault(ErrorReasonCode.Unknown, ex)));
         }
         RemoveOperation(nwo);
      }

      /// <summary>
      /// Any exception from get_Room counts as "no such room". SaveMediaSession relies on that null
      /// to decide to join.
      /// </summary>
      private XMPPChatRoom GetXMPPChatRoom(solmenixXMPPComClass s, string jid)
      {
         try
         {
            return s.ChatRooms.get_Room(jid);
         } catch { return null; }
      }

      /// <summary>
      /// Looks the session up by account key first, then by any session whose login equals
      /// EvalXmppLogin(account), so another Account object with the same login shares the session.
      /// Only when both fail, and create is true, is a new session made.
      /// </summary>
      private solmenixXMPPComClass GetXmppSession(Account account, bool create)
      {
         solmenixXMPPComClass session = null;
         FXmppSessions.TryGetValue(account, out session);
         // A session found by login stays registered under its first account, so
         // GetAccountBySession keeps answering with that account.
         if (session == null)
            session = FXmppSessions.Values.FirstOrDefault(s => s.Login.ToLower() == EvalXmppLogin(account));
         if (session == null)
         {
            if (!create)
               return null;
            return CreateXmppSession(account);
         }
         return session;
      }

      /// <summary>
      /// The component raises its events on the thread that creates it, so it is created on the UI
      /// thread.
      /// </summary>
      private solmenixXMPPComClass CreateXmppSession(Account account)
      {
         // The session is registered before any handler is attached, so an event raised at once
         // can already be traced back to its account.
         var s = new solmenixXMPPComClass();
         FXmppSessions[account] = s;
         // Each lambda captures s and passes it on, so every handler knows its session and finds
         // the account through GetAccountBySession.
         s.Connected += () => session_Connected(s);
         s.Disconnected += (code, text) => session_Disconnected(s, code, text);
         s.ContactList += () => session_ContactList(s);
         s.ContactAuthRequest += (XMPPContact c, ref XMPPActionsEnum x) => session_ContactAuthRequest(s, c, ref x);
         s.ContactStatusChange += (c, room, newStatus, oldStatus) => session_ContactStatusChange(s, c, room, newStatus, oldStatus);
         s.IncomingMessage += (c, room, m) => session_IncomingMessage(s, c, room, m);
         s.IncomingNotification += (c, id, data) => session_IncomingNotification(s, c, id, data);
         s.VCardDetails += (c, partial) => session_VCardDetails(s, c, partial);
         s.ServiceStatusChange += service => session_ServiceStatusChange(s, service);
         s.ContactSearchDone += (service, items) => session_ContactSearchDone(s, service, items);
         s.Error += (c, room, service, code, text) => session_Error(s, c, room, service, code, text);
         return s;
      }

      /// <summary>
      /// Builds the identifier from the service's login prefix and the bare JID. Returns null when
      /// the contact is not in the account's list, which the error-message branch of
      /// session_IncomingMessage checks.
      /// </summary>
      private Contact GetContact(solmenixXMPPComClass s, XMPPContact xmppContact)
      {
         var account = GetAccountBySession(s);
         return account.GetContact(account.ServiceConfig.Service.LoginPrefix + ":" +
            _JID(xmppContact.JID));
      }

      private IEnumerable<NetworkOperation> FindOperation(string key, string exclude)
      {
         // The lock covers only building the query. The LINQ result is lazy and reads
         // FNetworkOperations later, when it is enumerated.
         lock (FNetworkOperations)
            if (string.IsNullOrEmpty(exclude))
               return
                  from nwo in FNetworkOperations
                  where nwo.Name.Contains(key)
                  select nwo;
            else
               return
                  from nwo in FNetworkOperations
                  where nwo.Name.Contains(key) && !nwo.Name.Contains(exclude)
                  select nwo;
      }

      /// <summary>
      /// Yields roster items whose '|'-separated group list holds the exact name, so "Work" does
      /// not match "Workmates". Callers copy the result with ToList before editing Group.
      /// </summary>
      private IEnumerable<XMPPContact> GetXmppContacts(solmenixXMPPComClass s, string group)
      {
         foreach (XMPPContact contact in s.Contacts)
            if (contact.Group.Split('|').Contains(group))
               yield return contact;
      }

      /// <summary>
      /// Turns a numeric error into a fault. 501 and 503 map to NotSupported with default text, 401
      /// to InvalidLogin, 30010 to InvalidParams, and every other code, 502 included, to
      /// ErrorConnectingToHost. Example: 501 with empty text and tag "People search" gives the
      /// prefix plus "This feature (People search) is not available on the server side (501)".
      /// </summary>
      private ServiceOperationException GetOperationFault(int errno, string message, string tag)
      {
         // Error code 0 means no fault, so callers can pass LastError unconditionally.
         if (errno == 0)
            return null;
         if (message == null) message = "";
         ErrorReasonCode reason = ErrorReasonCode.ErrorConnectingToHost;
         switch (errno)
         {
            case 501:
               reason = ErrorReasonCode.NotSupported;
               if (message == "")
                  message = "This feature (<tag>) is not available on the server side (501)";
               break;
            case 503:
               reason = ErrorReasonCode.NotSupported;
               if (message == "")
                  message = "Service is unavailable (503)";
               break;
            case 401:
               reason = ErrorReasonCode.InvalidLogin;
               break;
            case 30010:
               reason = ErrorReasonCode.InvalidParams;
               break;
            case 502:
               break;
         }
         return new ServiceOperationException(reason, FDriverErrorPrefix + message.Replace("<tag>", tag));
      }

      /// <summary>
      /// Returns null for a null error, so callers can pass an optional exception unchecked.
      /// Otherwise the message gets the driver prefix and the exception is kept as the inner one.
      /// </summary>
      private ServiceOperationException GetOperationFault(ErrorReasonCode reason, Exception error)
      {
         if (error == null)
            return null;
         return new ServiceOperationException(reason, FDriverErrorPrefix + error.Message, error);
      }

      /// <summary>
      /// Applies a subscription change to one contact and returns the action it resolved to, or
      /// None when the session is missing or not connected. Auto is turned into a concrete action
      /// first from the roster item's subscription state, who started it, the pending-request list
      /// and the owner's block list.
      /// </summary>
      private SubscriptionAction SetupSubscription(Contact contact, SubscriptionAction action, bool initByMe)
      {
         var session = GetXmppSession(contact.Owner, false);
         if (session == null || session.State != StatesEnum.Connected)
            return SubscriptionAction.None;

         // An unknown contact is added to the roster first, so every action below has an item to
         // act on.
         XMPPContact xmppContact = GetXmppContact(session, contact.Login);
         // The new item gets the contact's group, so it shows in the right group on the next
         // rebuild.
         if (xmppContact == null)
         {
            xmppContact = session.Contacts.Add(contact.Login);
            xmppContact.Group = contact.Group.Name;
         }

         if (action == SubscriptionAction.Auto)
         {
            // Example: with mutual subscription and status Online, Auto becomes None. With status
            // Offline or Requested it stays Auto, which none of the branches below handles, so
            // nothing is sent and Auto is returned.
            if (xmppContact.Subscription == SubscriptionsEnum.SubscriptionBoth)
            {
               if (xmppContact.Status != CydeRix.StatusEnum.Requested
                  && xmppContact.Status != CydeRix.StatusEnum.Offline)
                  action = SubscriptionAction.None;
            } else if (xmppContact.Subscription == SubscriptionsEnum.SubscriptionNone)
            {
               // When neither side is subscribed, a request started here is not repeated if one is
               // already pending or the contact is message-blocked. An incoming request is denied
               // when invitations from that contact are blocked.
               if (initByMe)
                  action = FSubscriptionRequestedList.Contains(contact) || contact.Owner.IsBlockedContact(contact.Identifier, PrivacyType.Message)
                     ? SubscriptionAction.None
                     : SubscriptionAction.Subscribe;
               else
                  action = contact.Owner.IsBlockedContact(contact.Identifier, PrivacyType.Invitation)
                     ? SubscriptionAction.Deny
                     : FSubscriptionRequestedList.Contains(contact)
                        ? SubscriptionAction.None
                        : SubscriptionAction.Subscribe;
            } else
               action = initByMe ? SubscriptionAction.Unsubscribe : SubscriptionAction.Subscribe;
         }

         if (action == SubscriptionAction.Repair)
         {
            // Repair holds off roster rebuilds for 10 seconds while the contact is removed and
            // re-added.
            FContactListUpdateDenyObjects.GetOrCreateValue(session).MarkAccess(-1,
               ContactListUpdateDenyObject.RepairAuthorisationTimeout);
            // Without any subscription a plain subscribe is enough, and the contact is remembered
            // so Auto does not ask again.
            if (xmppContact.Subscription == SubscriptionsEnum.SubscriptionNone)
            {
               xmppContact.Subscribe();
               if (!FSubscriptionRequestedList.Contains(contact))
                  FSubscriptionRequestedList.Add(contact);
            } else
            {
               // An item that already has some subscription is first unsubscribed, and the delayed
               // steps below remove it and add it back fresh.
               xmppContact.Unsubscribe();
               // Each delayed step looks the roster item up again, because the one captured
               // earlier may be gone after the unsubscribe. The two 2000 ms delays space out
               // unsubscribe, remove and re-add.
               DelayedAction.Do(() =>
               {
                  xmppContact = GetXmppContact(session, contact.Login);
                  if (xmppContact != null)
                     session.Contacts.Remove(xmppContact);
                  DelayedAction.Do(() =>
                  {
                     xmppContact = session.Contacts.Add(contact.Login);
                     xmppContact.Group = contact.Group.Name;
                     xmppContact.Subscribe();
                     if (!FSubscriptionRequestedList.Contains(contact))
                        FSubscriptionRequestedList.Add(contact);
                     // The re-add is the last roster change of the repair, so the rebuild that
                     // follows is allowed straight away.
                     FContactListUpdateDenyObjects.GetOrCreateValue(session).AllowUpdate();
                  }, 2000);
               }, 2000);
            }
         } else if (action == SubscriptionAction.Remove)
         {
            // The single-argument overload holds rebuilds off for DefaultDenyTimeout, 2 seconds.
            FContactListUpdateDenyObjects.GetOrCreateValue(session).MarkAccess(-1);
            // Always true here, because an unknown contact was added to the roster above.
            if (xmppContact != null)
            {
               // The unsubscribe goes out at once, and the roster item is removed a second later
               // after being looked up again by JID.
               xmppContact.Unsubscribe();
               DelayedAction.Do(() =>
               {
                  xmppContact = GetXmppContact(session, contact.Login);
                  if (xmppContact != null)
                     session.Contacts.Remove(xmppContact);
               }, 1000);
            }
         } else if (action == SubscriptionAction.Subscribe)
         {
            if (xmppContact != null)
            {
               xmppContact.Subscribe();
            }
         } else if (action == SubscriptionAction.Unsubscribe)
         {
            if (xmppContact != null)
               xmppContact.Unsubscribe();
         }
         // The resolved action is returned rather than the requested one, so
         // session_ContactAuthRequest can tell when Auto became Deny.
         return action;
      }

      /// <summary>
      /// Uses the presence status, not the connection State, so a session that exists but is
      /// Offline counts as not connected.
      /// </summary>
      public override bool IsConnected(Account account)
      {
         var session = GetXmppSession(account, false);
         return (session != null && session.Status != CydeRix.StatusEnum.Offline);
      }

      /// <summary>
      /// The driver opens no listeners, so AddListener always throws NotSupportedException.
      /// </summary>
      public override ushort AddListener(string name, ushort port)
      {
         throw new NotSupportedException("Add Listener");
      }

      /// <summary>
      /// Disconnects the session if there is one. A logon in progress is reported as Aborted, and
      /// otherwise a LOGOFF operation reports Offline presence. Either operation is removed
      /// afterwards.
      /// </summary>
      public override void Logoff(Account account)
      {
         var session = GetXmppSession(account, false);
         if (session != null)
            session.Disconnect();
         // An aborted LOGON makes session_Connected drop a connection that completes afterwards.
         var nwo = GetOperationByName(account.Login + ".LOGON");
         if (nwo != null)
            OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Aborted));
         else
         {
            nwo = CreateOperation(account.Login + ".LOGOFF", true, account, 0, null,
               "Status", CoreTypes.Status.Offline);
            OnNotifyPresenceState(this, new NetworkOperationEventArgs(nwo, OperationState.Connected));
         }
         RemoveOperation(nwo);
         FSubscriptionRequestedList.Clear();
      }

      public override void DropAccount(Account account)
      {
         throw new NotSupportedException("Drop Account");
      }

      /// <summary>
      /// A forced sync runs only on a connected session. Without one it reports Closed with
      /// MissingData and a null operation.
      /// </summary>
      public override void SyncContacts(Account account)
      {
         var session = GetXmppSession(account, false);
         if (session == null || session.State != StatesEnum.Connected)
         {
            OnSyncContactsState(this, new NetworkOperationEventArgs(null, OperationState.Closed,
               GetOperationFault(ErrorReasonCode.MissingData)));
            return;
         }
         // Clears any deny window left by roster edits so the rebuild below is not skipped.
         FContactListUpdateDenyObjects.GetOrCreateValue(session).AllowUpdate();
         UpdateContactList(session);
      }

      /// <summary>
      /// Loads the account's own vCard through the full user-info path, which completes in
      /// session_VCardDetails.
      /// </summary>
      public override void LoadAccountData(Account account)
      {
         RequestUserInfo(account, false);
      }

      public override void CreateAccount(RegistrationInfo info)
      {
         throw new NotSupportedException("Create Account");
      }

      public override void UpdateMessage(ServiceMessage message)
      {
         throw new NotSupportedException("Update Message");
      }

      /// <summary>
      /// Starts or retries a logon. A LOGON operation that is still running rejects the call with
      /// OperationInProgress. One that already Succeeded or was Aborted is reused, and only when
      /// none exists is a new one created and announced as Resolving. The session is then created
      /// or updated and handed to LookupLogonHost.
      /// </summary>
      public override void Logon(Account account, Status status)
      {
         var nwo = GetOperationByName(account.Login + ".LOGON");
         if (nwo != null && nwo.State != CoreTypes.OperationState.Succeeded
            && nwo.State != CoreTypes.OperationState.Aborted)
         {
            OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Closed,
               GetOperationFault(ErrorReasonCode.OperationInProgress, "", "LOGON")));
            return;
         } else if (nwo == null)
         {
            nwo = CreateOperation(account.Login + ".LOGON", true, account, FLogonTimeout, null,
               "Status", status);
            OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Resolving));
            // A Resolving handler may abort the operation, and then logon stops before any session
            // is touched.
            if (nwo.State == OperationState.Aborted)
            {
               OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Aborted));
               RemoveOperation(nwo);
               return;
            }
         }

         // Creates and wires a session on the first logon of an account, and UpdateSession then
         // copies the current settings onto it.
         var session = GetXmppSession(account, true);
         if (session != null)
            UpdateSession(account);
         else
         {
            OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Offline,
               GetOperationFault(ErrorReasonCode.InternalError, "", "Fail to load XMPP driver.")));
            RemoveOperation(nwo);
            return;
         }
         // A session in Invalid status is treated as a rejected login and ends the logon at once.
         if (session.Status == CydeRix.StatusEnum.Invalid)
         {
            OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Closed,
               GetOperationFault(ErrorReasonCode.InvalidLogin, "", "")));
            RemoveOperation(nwo);
            return;
         }
         // Stored for GetLogonDomain and for the worker's completion handler, both of which read
         // it from the operation.
         nwo.Params["Session"] = session;
         LookupLogonHost(nwo);
      }

      /// <summary>
      /// XMPP messages need no acknowledge, so there is nothing to send.
      /// </summary>
      public override void SendAcknowledge(ServiceMessage message)
      {
         OnSendAcknowledgeState(this, new MessagingOperationEventArgs(message, null, null, OperationState.Succeeded));
      }

      /// <summary>
      /// A typing notification goes as a chat state. A text is reported sent when no error message
      /// came back within FMessageSentTimeout; session_IncomingMessage resends it on an error.
      /// </summary>
      public override void SendChatMessage(ChatMessage message)
      {
         // Reports Closed with MissingData when the sender's account has no session or that
         // session is offline.
         var account = GetAccount(message.Sender);
         var session = GetXmppSession(account, false);
         if (session == null || session.Status == CydeRix.StatusEnum.Offline)
         {
            OnSendChatMessageState(this, new MessagingOperationEventArgs(message, null, null, OperationState.Closed,
               GetOperationFault(ErrorReasonCode.MissingData)));
            return;
         }
         // Typing notifications go out as chat states and create no operation, so no Succeeded
         // state is reported for them.
         if (message is TypingNotification)
         {
            // Paused is negated, so a paused notification turns the typing state off.
            session.Notify(message.Recipient.Login, ContactNotifyEnum.UserTyping, !(message as TypingNotification).Paused);
            return;
         }
         // The name "<account>-><recipient>.CHATMESSAGE" is what session_IncomingMessage looks up
         // when an error comes back. The EnableMessageSentEvent parameter is the switch shared by
         // the sent timer and the resend logic.
         var nwo = CreateOperation(account.Login + "->" + message.Recipient.Login + ".CHATMESSAGE", false, account, 0, null,
            "Message", message, "EnableMessageSentEvent", true);
         session.SendText(message.Recipient.Login, message.Text);
         OnSendChatMessageState(this, new MessagingOperationEventArgs(message, null, nwo, OperationState.DataSending));
         // If an error message clears the flag within FMessageSentTimeout, the success report is
         // skipped here and the resend path reports instead.
         DelayedAction.Do(() =>
         {
            if ((bool)nwo.Params["EnableMessageSentEvent"])
            {
               OnSendChatMessageState(this, new MessagingOperationEventArgs(message, null, nwo, OperationState.Succeeded));
               RemoveOperation(nwo);
            }
         }, FMessageSentTimeout);
      }

      /// <summary>
      /// Asks the directory service found at logon; session_ContactSearchDone gives the users found.
      /// </summary>
      public override void SeekUsers(string query, IWindow sender)
      {
         // Searches only through the current account's session. With no current account the
         // session is null, and the search is then refused because no directory can match.
         var account = FCommunicator.CurrentAccount;
         var session = account == null ? null : GetXmppSession(account, false);
         // The directory comes from service discovery on this session, as recorded in
         // FXmppServices after logon.
         var directory = FXmppServices.FirstOrDefault(svc => svc.Session == session && svc.Identity.Category == IdentityCategoryEnum.CatDirectory);
         if (directory == null)
         {
            OnSeekUsersState(this, new NetworkOperationEventArgs(null, OperationState.Closed,
               GetOperationFault(ErrorReasonCode.NotSupported, "", "People search")));
            return;
         }
         // Only one search per account can run at a time, because CreateOperation returns null for
         // a name already in use.
         var key = account.Login + ".SEEKUSERS";
         var nwo = CreateOperation(key, true, account, FTimeout, null, "Query", query, "Sender", sender);
         if (nwo == null)
         {
            // The fault goes to this search's window, not to the pending search's.
            OnSeekUsersState(this, new NetworkOperationEventArgs(new NetworkOperation(key, 0, null, "Sender", sender) { Account = account },
               OperationState.Closed, GetOperationFault(ErrorReasonCode.OperationInProgress, "", "SEEKUSERS")));
            return;
         }
         // A search with no answer ends with the timeout error, posted to the caller's (UI) thread.
         var context = System.Threading.SynchronizationContext.Current ?? new System.Threading.SynchronizationContext();
         nwo.NetworkOperationCallback = (s, e) => context.Post(state => OnSeekUsersState(s, e), null);
         // The directory finds a user whose nick or email holds any of the filled fields.
         var fields = new XMPPVarsClass();
         fields.Add(XmppServiceFields.nick.ToString()).Value = query;
         fields.Add(XmppServiceFields.email.ToString()).Value = query;
         // The answer arrives in session_ContactSearchDone, and a server error for it arrives in
         // session_Error.
         session.Contacts.Search(directory.Service, fields);
         OnSeekUsersState(this, new NetworkOperationEventArgs(nwo, OperationState.Connecting));
      }

      /// <summary>
      /// The vCard of the account itself or of another user; session_VCardDetails completes it. A
      /// user out of the roster is added for the request and removed with its answer.
      /// </summary>
      public override void RequestUserInfo(User user, bool shortInfo)
      {
         // Fails with MissingData when the owning account's session is missing or offline.
         var account = GetAccount(user);
         var session = GetXmppSession(account, false);
         if (session == null || session.Status == CydeRix.StatusEnum.Offline)
         {
            OnRequestUserInfoState(this, new NetworkOperationEventArgs(null, OperationState.Closed,
               GetOperationFault(ErrorReasonCode.MissingData)));
            return;
         }
         // The key uses the bare JID, which is the same form session_VCardDetails builds from the
         // roster item.
         var key = _JID(user.Login) + ".REQUESTUSERINFO";
         var nwo = CreateOperation(key, true, account, FTimeout, null, "User", user);
         if (nwo == null)
         {
            OnRequestUserInfoState(this, new NetworkOperationEventArgs(GetOperationByName(key), OperationState.Closed,
               GetOperationFault(ErrorReasonCode.OperationInProgress, "", "REQUESTUSERINFO")));
            return;
         }
         // A reference comparison: only the Account object itself asks for the session's own
         // vCard.
         if (user == account)
            session.VCard.Receive();
         else
         {
            // The vCard is requested through a roster item, so a user who is not on the roster
            // gets a temporary one.
            var xmppContact = GetXmppContact(session, user.Login);
            if (xmppContact == null)
            {
               // The 2-second window stops the temporary roster add from causing a rebuild.
               // "$contact$" remembers the JID so session_VCardDetails can remove the item.
               FContactListUpdateDenyObjects.GetOrCreateValue(session).MarkAccess(-1);
               xmppContact = session.Contacts.Add(_JID(user.Login));
               nwo.Params["$contact$"] = xmppContact.JID;
            }
            xmppContact.VCard.Receive();
         }
         OnRequestUserInfoState(this, new NetworkOperationEventArgs(nwo, OperationState.Connecting));
      }

      public override void SendInvitation(SessionInvitation message)
      {
         var session = GetXmppSession(message.Sender as Account, false);
         foreach (User user in message.MediaSession.Invitees)
         {
         }
      }

      public override void SendInvitationReply(ServiceMessage message)
      {
         throw new NotSupportedException("Send Invitation Reply");
      }

      /// <summary>
      /// An Unknown status logs off and an offline session is logged on with the asked status.
      /// Otherwise the status is set at once and reported Connected on a short NOTIFYPRESENCE
      /// operation.
      /// </summary>
      public override void NotifyPresence(Account account, User user, Status status)
      {
         if (status.Value == CoreTypes.StatusCodes.Unknown)
         {
            Logoff(account);
            return;
         }

         var session = GetXmppSession(account, false);
         if (session == null || session.Status == CydeRix.StatusEnum.Offline)
         {
            Logon(account, status);
            return;
         }

         // A second presence change while the first operation is still listed is rejected with
         // OperationInProgress.
         var key = account.Login + ".NOTIFYPRESENCE";
         var nwo = CreateOperation(key, true, account, FTimeout, null, "Status", status);
         if (nwo == null)
         {
            OnNotifyPresenceState(this, new NetworkOperationEventArgs(GetOperationByName(key), OperationState.Closed,
               GetOperationFault(ErrorReasonCode.OperationInProgress, "", "NOTIFYPRESENCE")));
            return;
         }
         session.SetStatus(TypeMap.MarshalStatus(status.Value), status.Message);
         OnNotifyPresenceState(this, new NetworkOperationEventArgs(nwo, OperationState.Connected));
         RemoveOperation(nwo);
      }

      public override void ChangePrivateData(Account account, string password, string mail)
      {
         throw new NotSupportedException("Change Private Data");
      }

      /// <summary>
      /// Applies account saves and roster edits. The data array depends on the action:
      /// RemoveFromList takes a Contact, RemoveGroup a ContactGroup, and AddToGroup a Contact and a
      /// ContactGroup. RenameItem takes either a Contact whose CustomName becomes the item name, or
      /// a ContactGroup with its new name plus the old group name as a string.
      /// </summary>
      public override void SaveAccountData(Account account, SaveAccountActions actions, params object[] data)
      {
         // None is ignored without any state event.
         if (actions == SaveAccountActions.None)
            return;

         var session = GetXmppSession(account, false);
         if (session == null || session.Status == CydeRix.StatusEnum.Offline)
         {
            OnSaveAccountDataState(this, new SaveAccountDataEventArgs(actions, null, CoreTypes.OperationState.Succeeded,
               GetOperationFault(ErrorReasonCode.MissingData)));
            return;
         }

         var done = false;

         // Info/Vendor saving runs before the roster actions below. Only the first matching roster
         // action in the else-chain is applied.
         if ((actions & SaveAccountActions.Info) == SaveAccountActions.Info
            || (actions & SaveAccountActions.Vendor) == SaveAccountActions.Vendor)
         {
            done = true;
            SaveInfo(account, actions);
         }
         // Password and Userpic only count as handled here. The userpic is sent only through
         // SaveInfo, when Info or Vendor is also set.
         if ((actions & SaveAccountActions.Password) == SaveAccountActions.Password)
            done = true;
         else if ((actions & SaveAccountActions.Userpic) == SaveAccountActions.Userpic)
            done = true;
         else if ((actions & SaveAccountActions.RemoveFromList) == SaveAccountActions.RemoveFromList)
         {
            done = true;
            if (data.Length < 1)
               throw new Exception("Invalid params count for SaveAccountData." + SaveAccountActions.RemoveFromList);
            // Removal unsubscribes at once and deletes the roster item a second later.
            SetupSubscription((Contact)data[0], SubscriptionAction.Remove, true);
         } else if ((actions & SaveAccountActions.RemoveGroup) == SaveAccountActions.RemoveGroup)
         {
            done = true;
            if (data.Length < 1)
               throw new Exception("Invalid params count for SaveAccountData." + SaveAccountActions.RemoveGroup);
            if (!(data[0] is ContactGroup))
               throw new Exception("Invalid param type for SaveAccountData." + SaveAccountActions.RemoveGroup);
            // Example: removing group "Work" turns an item's "Friends|Work" into "Friends", and an
            // item only in "Work" ends with an empty group.
            foreach (var item in GetXmppContacts(session, (data[0] as ContactGroup).Name).ToList())
               item.Group = string.Join("|", item.Group.Split('|').Where(g => g != (data[0] as ContactGroup).Name));
         } else if ((actions & SaveAccountActions.AddToGroup) == SaveAccountActions.AddToGroup)
         {
            done = true;
            if (data.Length < 2)
               throw new Exception("Invalid params count for SaveAccountData." + SaveAccountActions.AddToGroup);
            if (!(data[1] is ContactGroup))
               throw new Exception("Invalid param type for SaveAccountData." + SaveAccountActions.AddToGroup);

            var contact = (Contact)data[0];
            // AddToGroup replaces the item's whole group list with the single new group name. A
            // contact not on the roster is left alone.
            var item = GetXmppContact(session, contact.Login);
            if (item != null)
               item.Group = (data[1] as ContactGroup).Name;
         } else if ((actions & SaveAccountActions.RenameItem) == SaveAccountActions.RenameItem)
         {
            done = true;
            if (data.Length < 1)
               throw new Exception("Invalid params count for SaveAccountData." + SaveAccountActions.RenameItem);
            // For a contact, the roster item's Name takes the contact's CustomName.
            if (data[0] is Contact)
            {
               var contact = (Contact)data[0];
               var item = GetXmppContact(session, contact.Login);
               if (item != null)
                  item.Name = contact.CustomName;
            } else if (data[0] is ContactGroup)
            {
               if (data.Length < 2)
                  throw new Exception("Invalid params count for SaveAccountData." + SaveAccountActions.RenameItem);
               if (!(data[1] is string))
                  throw new Exception("Invalid param type for SaveAccountData." + SaveAccountActions.RenameItem);
               // Example: renaming "Work" to "Jobs" turns "Friends|Work" into "Friends|Jobs" and
               // leaves the other names in place.
               foreach (var item in GetXmppContacts(session, (string)data[1]).ToList())
                  item.Group = string.Join("|", item.Group.Split('|').Select(g => g == (string)data[1] ? (data[0] as ContactGroup).Name : g));
            } else
               throw new Exception("Invalid param type for SaveAccountData." + SaveAccountActions.RenameItem);
         }
         // Roster edits block rebuilds for 3 seconds so their echo is not reported as a sync.
         if (done)
            FContactListUpdateDenyObjects.GetOrCreateValue(session).MarkAccess(-1, 3);
         else
            OnSaveAccountDataState(this, new SaveAccountDataEventArgs(actions, null, CoreTypes.OperationState.Closed,
               GetOperationFault(ErrorReasonCode.BadTransport, "", actions.ToString())));
      }

      /// <summary>
      /// The only change handled is joining a chat room named by the session's Gsid that the XMPP
      /// session does not have yet. It is added and joined with the account's nickname and the join
      /// key, and reported as Connecting.
      /// </summary>
      public override void SaveMediaSession(IMediaSession session, SaveMediaSessionActions actions, params object[] data)
      {
         var xmppSession = GetXmppSession(session.Account, false);
         if (xmppSession == null || xmppSession.Status == CydeRix.StatusEnum.Offline)
         {
            OnSaveMediaSessionState(this, new SaveMediaSessionEventArgs(session, actions, null,
               CoreTypes.OperationState.Closed, GetOperationFault(ErrorReasonCode.MissingData)));
            return;
         }

         var done = false;
         try
         {
            // A room that already exists leaves done false, so the request ends Closed with
            // BadTransport.
            XMPPChatRoom chatRoom = GetXMPPChatRoom(xmppSession, session.Gsid);
            if (chatRoom == null)
            {
               done = true;
               var key = "{" + session.Gsid + "}.SAVESESSION";
               var nwo = CreateOperation(key, true,
                  session.Account, FLongTimeout, null, "Actions", actions, "Data", data);
               if (nwo == null)
                  OnSaveMediaSessionState(this, new SaveMediaSessionEventArgs(session, actions, GetOperationByName(key),
                     CoreTypes.OperationState.Closed, new ServiceOperationException(ErrorReasonCode.OperationInProgress)));
               else
               {
                  // The conference service comes from discovery. Without one, null is passed, so
                  // the room JID itself has to name its server.
                  var svc = FXmppServices
                     .FirstOrDefault(entry => entry.Session == xmppSession && entry.Identity.Category == IdentityCategoryEnum.CatConference);
                  xmppSession.ChatRooms.Add(session.Gsid, svc == null ? null : svc.Service);
                  xmppSession.ChatRooms.Join(session.Gsid, session.Account.Nickname, session.JoinKey, svc == null ? null : svc.Service);
                  OnSaveMediaSessionState(this, new SaveMediaSessionEventArgs(session, actions, nwo, CoreTypes.OperationState.Connecting));
               }
            }
         } catch (Exception)
         {
            throw;
         }
         if (!done)
            OnSaveMediaSessionState(this, new SaveMediaSessionEventArgs(session, actions, null,
               CoreTypes.OperationState.Closed, new ServiceOperationException(ErrorReasonCode.BadTransport)));
      }

      /// <summary>
      /// Only a Contact target is handled, and only the visibility rule is acted on.
      /// </summary>
      public override void SetPermissions(Account account, object target, PolicyRule message, PolicyRule invitation, PolicyRule visibility)
      {
         var session = GetXmppSession(account, false);
         if (session == null || session.Status == CydeRix.StatusEnum.Offline)
         {
            OnSaveAccountDataState(this, new SaveAccountDataEventArgs(SaveAccountActions.Privacy, null,
               CoreTypes.OperationState.Succeeded, GetOperationFault(ErrorReasonCode.MissingData)));
            return;
         }

         if (target is Contact)
         {
            var contact = (Contact)target;
            // cv is the contact's stored visibility rule, read before anything is changed.
            var cv = contact.Settings.VisibilityRule;
            // Hiding from a contact removes its subscription, so it stops receiving this account's
            // presence.
            if (visibility == PolicyRule.MembersOnly
               || visibility == PolicyRule.Deny)
            {
               SetupSubscription(contact, SubscriptionAction.Unsubscribe, true);
            } else if (cv == PolicyRule.MembersOnly || cv == PolicyRule.Deny)
            {
               // Moving from a restrictive stored rule to an open one rebuilds the subscription
               // through the repair sequence.
               SetupSubscription(contact, SubscriptionAction.Repair, true);
            }
         }
      }

      /// <summary>
      /// Tells the base class that a local-network configuration is available through
      /// GetLocalNetworkConfig.
      /// </summary>
      public override bool SupportsLocalNetworks { get { return true; } }

      protected override void CreateDefaultConfig()
      {
         // First throws if the loaded services have no "Jabber" entry, so the default XML has to
         // keep one.
         FDefaultConfig = new XmppServiceConfig(FServices.First(s => s.ServiceName == "Jabber"));
      }

      protected override string GetDefaultNetworkSettings()
      {
         return DefaultNetworkSettings;
      }

      public override void ShowDriverSettings(Account account, string configName)
      {
         new XmppDriverSettings(this).Show(account, configName);
      }

      /// <summary>
      /// Register always opens the communicator's own registration window for the configuration.
      /// Other pages go to the base handler for hosts containing "jabber.org", and otherwise the
      /// host name is opened with Shell.OpenUrl.
      /// </summary>
      public override void GoVendorPage(VendorPage page, object tag)
      {
         if (tag is XmppServiceConfig)
         {
            var cfg = tag as XmppServiceConfig;
            if (page == VendorPage.Register)
               FCommunicator.ShowRegisterAccount(cfg);
            else if (cfg.Host.Contains("jabber.org"))
               base.GoVendorPage(page, tag);
            else
               Shell.OpenUrl(cfg.Host, "");
         } else
            base.GoVendorPage(page, tag);
      }

      /// <summary>
      /// Static, so one default local-network configuration is shared by every driver instance and
      /// added once.
      /// </summary>
      private static XmppServiceConfig FDefaultLocalNetworkConfig = null;

      /// <summary>
      /// With getDefault, returns the shared default built on first use. Otherwise it returns the
      /// first configuration of the "Local Network" service, which the default XML does not define,
      /// giving null. It also gives null when no such service is loaded.
      /// </summary>
      public override ServiceConfig GetLocalNetworkConfig(bool getDefault)
      {
         XmppServiceConfig config = null;
         var info = FServices.FirstOrDefault(s => s.ServiceName == "Local Network");
         if (info != null)
         {
            if (getDefault)
            {
               if (FDefaultLocalNetworkConfig == null)
               {
                  FDefaultLocalNetworkConfig = new XmppServiceConfig(info);
                  FDefaultLocalNetworkConfig.Authentication = AuthenticationsEnum.AuthAutomatic;
                  // The default local-network configuration is created once and shared across
                  // instances; it is named after the first label of the user's domain.
                  FDefaultLocalNetworkConfig.Name = Environment.UserDomainName.SubstrBefore(".");
                  AddConfig(FDefaultLocalNetworkConfig);
               }
               config = FDefaultLocalNetworkConfig;
            } else
               config = info.Configurations.FirstOrDefault() as XmppServiceConfig;
         }
         return config;
      }

      /// <summary>
      /// The widget gets the configuration as XmppServiceConfig and fills its parent.
      /// </summary>
      public override IRegisterWidget CreateRegisterWidget(ServiceConfig config)
      {
         return new RegisterWidget(config as XmppServiceConfig) { Dock = DockStyle.Fill };
      }

      /// <summary>
      /// Builds a configuration from one Configuration element of a service.
      /// </summary>
      public override ServiceConfig CreateConfig(XElement xConfig, ServiceInfo info)
      {
         return new XmppServiceConfig(xConfig, info);
      }
      private void session_Connected(solmenixXMPPComClass session)
      {
         // A connection that arrives with no active LOGON operation, or an aborted one, is dropped
         // at once.
         var nwo = GetOperationByName(GetAccountBySession(session).Login + ".LOGON");
         if (nwo == null)
         {
            session.Disconnect();
            return;
         } else if (nwo.State == CoreTypes.OperationState.Aborted)
         {
            session.Disconnect();
            return;
         }

         // Discovered services are per session, so stale entries are cleared before discovery runs
         // again.
         FXmppServices.RemoveAll(svc => svc.Session == session);
         // Discovery answers come back through session_ServiceStatusChange, one call per service.
         session.Services.Discover(true);
         // The initial presence is plain Online (or none for Invisible): the asked status and
         // message follow it
         var status = (Status)nwo.Params["Status"];
         session.SetStatus(TypeMap.MarshalStatus(status.Value), status.Message);

         // The sync is announced as Connecting here, and UpdateContactList reports it Succeeded
         // once the roster arrives.
         OnSyncContactsState(this, new NetworkOperationEventArgs(nwo, OperationState.Connecting));
      }

      private void session_ContactList(solmenixXMPPComClass session)
      {
         // Avoiding many calls of this event
         DelayedAction.Do(session, () => UpdateContactList(session), 1000, true);
      }

      /// <summary>
      /// Records each identity of a discovered service for this session. For a user directory it
      /// asks for the search form with null fields, and session_ContactSearchDone ignores the form
      /// when it arrives.
      /// </summary>
      private void session_ServiceStatusChange(solmenixXMPPComClass session, XMPPService service)
      {
         foreach (XMPPIdentity identity in service.Identity)
         {
            FXmppServices.Add(new XMPPServiceEntry { Session = session, Service = service, Identity = identity });
            if (identity.Type == "user" && identity.Category == IdentityCategoryEnum.CatDirectory)
               session.Contacts.Search(service, null);
         }
      }

      /// <summary>
      /// The results of SeekUsers: a "jid" field starts each user. The search form asked for at
      /// logon is no result.
      /// </summary>
      private void session_ContactSearchDone(solmenixXMPPComClass session, XMPPService service, XMPPVars items)
      {
         var account = GetAccountBySession(session);
         var nwo = GetOperationByName(account.Login + ".SEEKUSERS");
         // A result holding any variable that is not a report is a form, not found users, so it is
         // dropped and the search stays pending.
         if (nwo == null || items.Cast<XMPPVar>().Any(v => v.Type != VariableTypesEnum.VarReport))
            return;
         var users = new List<User>();
         // Example: jid=a@x, nick=Al, jid=b@x, first=Bo, last=Li gives two users. The first is
         // nicknamed Al, and the second has full name "Bo Li", built from the name parts in
         // arrival order. Fields before the first jid, and empty values, are skipped.
         foreach (XMPPVar item in items)
         {
            var field = XmppToStdField(item.Name);
            if (field == ServiceFields.Id.ToString())
               users.Add(new User(account.LoginPrefix + ":" + _JID(item.Value)));
            else if (users.Count == 0 || string.IsNullOrEmpty(item.Value))
               continue;
            else if (field == ServiceFields.Nickname.ToString())
               users.Last().Nickname = item.Value;
            else if (field == ServiceFields.Email.ToString())
               users.Last().Info.Email = item.Value;
            else if (field == ServiceFields.FullName.ToString() || field == ServiceFields.FirstName.ToString()
               || field == ServiceFields.MiddleName.ToString() || field == ServiceFields.LastName.ToString())
               users.Last().Info.FullName = (users.Last().Info.FullName + " " + item.Value).Trim();
         }
         // The found users travel in the operation's results, and the operation is removed after
         // Succeeded is reported.
         nwo.Results["Users"] = users;
         OnSeekUsersState(this, new NetworkOperationEventArgs(nwo, OperationState.Succeeded));
         RemoveOperation(nwo);
      }

      /// <summary>
      /// Example: error 30010 during logon raises AttemptCount from 0 to 1 and reconnects to the
      /// stored address. A second error raises it to 2 and ends the logon as Offline.
      /// </summary>
      private void session_Disconnected(solmenixXMPPComClass session, int errorCode, string errorText)
      {
         var account = GetAccountBySession(session);
         var nwo = GetOperationByName(account.Login + ".LOGON");
         if (nwo != null)
         {
            // A disconnect with an error is retried once; a second one, or one without an error,
            // ends the logon.
            if (errorCode > 0 && (++nwo.AttemptCount) <= 1)
            {
               // Error 30010 reconnects to the address already resolved, while any other error
               // resolves the host again.
               if (errorCode == 30010)
                  session.Connect(nwo.Params["Address"]);
               else
                  LookupLogonHost(nwo);
            } else
            {
               OnLogonState(this, new NetworkOperationEventArgs(nwo, OperationState.Offline,
                  GetOperationFault(errorCode, errorText, "")));
               RemoveOperation(nwo);
            }
         } else if (nwo == null)
         {
            // A drop outside logon is reported as a presence change to Offline, with a null fault
            // when errorCode is 0.
            nwo = CreateOperation(account.Login + ".LOGOFF", true, account, 0, null, "Status", CoreTypes.Status.Offline);
            OnNotifyPresenceState(this, new NetworkOperationEventArgs(nwo, OperationState.Closed, GetOperationFault(errorCode, errorText, "")));
            RemoveOperation(nwo);
         }
      }

      /// <summary>
      /// Completes the REQUESTUSERINFO operation that matches the vCard. A null contact means the
      /// account's own card, and otherwise the contact's bare JID names the operation.
      /// </summary>
      private void session_VCardDetails(solmenixXMPPComClass session, XMPPContact xmppContact, bool partial)
      {
         if (xmppContact == null)
         {
            // A null contact means the account's own vCard arrived.
            FContactListUpdateDenyObjects.GetOrCreateValue(session).MarkAccess(session.Contacts.Count);
            // The own-card key uses the account's login as stored, while RequestUserInfo builds it
            // from the bare login.
            string login = GetAccountBySession(session).Login;
            var nwo = GetOperationByName(login + ".REQUESTUSERINFO");
            if (nwo != null)
            {
               var user = (nwo.Params["User"] as User);
               MarshalUserInfo(user.Info, session.VCard);
               if (!string.IsNullOrEmpty(session.VCard.NickName.TrimIgnoreNull()))
                  user.Nickname = session.VCard.NickName.TrimIgnoreNull();
               nwo.Results["User"] = user;
               OnRequestUserInfoState(this, new NetworkOperationEventArgs(nwo, OperationState.Succeeded));
               RemoveOperation(nwo);
            }
         } else
         {
            string jid = _JID(xmppContact.JID);
            var nwo = GetOperationByName(jid + ".REQUESTUSERINFO");
            if (nwo != null)
            {
               // A temporary roster entry added only to fetch this vCard is removed. The count is
               // then recorded so that removal does not trigger a rebuild.
               if (nwo.Params.ContainsKey("$contact$"))
                  session.Contacts.Remove((string)nwo.Params["$contact$"]);
               FContactListUpdateDenyObjects.GetOrCreateValue(session).MarkAccess(session.Contacts.Count);
               var user = (nwo.Params["User"] as User);
               user.CustomName = xmppContact.Nick;
               MarshalUserInfo(user.Info, xmppContact.VCard);
               if (!string.IsNullOrEmpty(xmppContact.VCard.NickName.TrimIgnoreNull()))
                  user.Nickname = xmppContact.VCard.NickName.TrimIgnoreNull();
               nwo.Results["User"] = user;
               OnRequestUserInfoState(this, new NetworkOperationEventArgs(nwo, OperationState.Succeeded));
               RemoveOperation(nwo);
            }
         }
      }

      /// <summary>
      /// Decides how to answer an incoming subscription request. The request is raised as a
      /// SubscriptionRequest chat message so the handlers can resolve the sender and return the
      /// applied privacy rule in the event arguments.
      /// </summary>
      private void session_ContactAuthRequest(solmenixXMPPComClass session, XMPPContact xmppContact, ref XMPPActionsEnum action)
      {
         string jid = _JID(xmppContact.JID);
         // The sender is built only from the bare JID. The handler of the message is expected to
         // replace it with the matching Contact, which is read back below.
         var message = new ChatMessage(ServiceActions.SubscriptionRequest, "", new User(jid), new User(_JID(session.Login)), GetAccountBySession(session).ServiceConfig.Service, true);
         var e = new MessagingOperationEventArgs(message);
         OnChatMessageReceived(this, e);
         var sender = message.Sender as Contact;
         // Only an unsubscribed requester is checked against the privacy rule returned by the
         // message handler. Known requesters are accepted, but are blocked if SetupSubscription
         // answers Deny.
         if (xmppContact.Subscription == SubscriptionsEnum.SubscriptionNone)
            action = e.AppliedRule == PolicyRule.Deny || e.AppliedRule == PolicyRule.MembersOnly ? XMPPActionsEnum.Deny : XMPPActionsEnum.Allow;
         else
            action = XMPPActionsEnum.Allow;
         if (action == XMPPActionsEnum.Allow)
            if (SetupSubscription(sender, SubscriptionAction.Auto, false) == SubscriptionAction.Deny)
               action = XMPPActionsEnum.SilentDeny;
      }

      /// <summary>
      /// Only typing notifications are passed on, and other notification kinds are ignored.
      /// </summary>
      private void session_IncomingNotification(solmenixXMPPComClass session, XMPPContact xmppContact, ContactNotifyEnum notifyID, object data)
      {
         if (notifyID == ContactNotifyEnum.UserTyping)
         {
            OnChatMessageReceived(this, new MessagingOperationEventArgs(
               new TypingNotification(false, !(bool)data, new User(_JID(xmppContact.JID)), new User (_JID(session.Login)), GetAccountBySession(session).ServiceConfig.Service)));
         }
      }

      /// <summary>
      /// Plain and chat messages are delivered as chat messages, and error messages drive the
      /// resend logic for texts sent earlier. Other message types, and the room argument, are
      /// ignored.
      /// </summary>
      private void session_IncomingMessage(solmenixXMPPComClass session, XMPPContact xmppContact, XMPPChatRoom chatRoom, XMPPMessage message)
      {
         switch (message.Type)
         {
            case MessageTypesEnum.MsgNormal:
            case MessageTypesEnum.MsgChat:
               {
                  var account = GetAccountBySession(session);
                  // While contacts are still loading, delivery waits 10 seconds so that messages
                  // arriving in a burst at sign-in reach a ready contact list.
                  DelayedAction.Do(() => OnChatMessageReceived(this, new MessagingOperationEventArgs(
                     new ChatMessage(message.Text, new User(_JID(xmppContact.JID)), new User(_JID(session.Login)), account.ServiceConfig.Service))),
                     account.ContactsState == ContactsState.Enabled ? 0 : 10000); // Avoiding receiving time bursts messages
               }
               break;

            case MessageTypesEnum.MsgError:
               {
                  // An error from a JID not in the contact list is dropped without any report.
                  var srcContact = GetContact(session, xmppContact);
                  if (srcContact == null)
                     return;
                  var account = srcContact.Owner;
                  // Substr(0, 30) keeps the quoted text of the failed message short in the error
                  // description.
                  var msg = message.Text.Substr(0, 30);
                  var error = "Message \"" + msg + "\" was not delivered to \"" + srcContact + "\"." + (message.ErrorText != "" ? "\r\nError message: " + message.ErrorText : "");
                  NetworkOperation nwo = GetOperationByName(account.Login + "->" + srcContact.Login + ".CHATMESSAGE");
                  var srcMessage = nwo == null ? null : nwo.Params["Message"] as ChatMessage;
                  // This flag stops an earlier resend's pending "sent" confirmation from firing
                  // after a new error arrives.
                  if (nwo != null)
                     nwo.Params["EnableMessageSentEvent"] = false;
                  // Up to three resends happen after 4 s each. On the fourth error, or if no
                  // operation is tracked, delivery failure is reported.
                  if (nwo == null || (++nwo.AttemptCount) > 3)
                  {
                     // The failure is reported as a TransferFailed service message from "system@"
                     // plus the contact's server, with the server's error code and text.
                     var eventMessage = new ServiceMessage(ServiceActions.TransferFailed,
                        account.ServiceConfig.Service, 0,
                        new User("system@" + xmppContact.ServerName),
                        account, message.ErrorCode, message.ErrorText);
                     eventMessage.TsLocal = DateTime.UtcNow;
                     // A positive code is mapped by GetOperationFault. Without one the reason is
                     // NoStandardFields.
                     if (message.ErrorCode > 0)
                        OnAcknowledgeReceived(this, new MessagingOperationEventArgs(srcMessage, eventMessage, nwo, CoreTypes.OperationState.Closing,
                              GetOperationFault(message.ErrorCode, error, "")));
                     else
                        OnAcknowledgeReceived(this, new MessagingOperationEventArgs(srcMessage, eventMessage, nwo, CoreTypes.OperationState.Closing,
                           GetOperationFault(ErrorReasonCode.NoStandardFields, error, "")));
                     RemoveOperation(nwo);
                  } else
                     DelayedAction.Do(() =>
                     {
                        // The resend uses the text stored with the operation and sets the flag
                        // again, so only a later error can stop its sent report.
                        session.SendText(srcContact.Login, srcMessage.Text);
                        nwo.Params["EnableMessageSentEvent"] = true;
                        DelayedAction.Do(() =>
                        {
                           // Sent is reported 1.5 s after a resend, unless another error cleared
                           // the flag in the meantime.
                           if ((bool)nwo.Params["EnableMessageSentEvent"])
                           {
                              OnSendChatMessageState(this, new MessagingOperationEventArgs(srcMessage, null, nwo, OperationState.Connected));
                              RemoveOperation(nwo);
                           }
                        }, FMessageSentTimeout);
                     }, FMessageAttemtsTimeout);
               }
               break;
            default:
               break;
         }
      }

      /// <summary>
      /// Closes a pending user-info request or people search that an error answers. Errors that
      /// match no operation are logged unless their code is in FNotLoggingErrors.
      /// </summary>
      private void session_Error(solmenixXMPPComClass session, XMPPContact xmppContact, XMPPChatRoom chatRoom, XMPPService service, int errorCode, string errorText)
      {
         var jid = _JID(session.Login);
         var key = xmppContact == null ? (service == null ? jid : _JID(service.JID)) : _JID(xmppContact.JID);
         // Errors on the account's own JID match all of its operations. For a contact, operations
         // whose name also holds the account JID are excluded. A service's error answers the
         // account's people search, the one request sent to a service.
         var result = (jid == key) ? FindOperation(jid, null) : service != null ? FindOperation(jid + ".SEEKUSERS", null) : FindOperation(key, jid);
         // A match of some other kind, such as a chat message, closes nothing and is not logged.
         if (result.Count() > 0)
         {
            foreach (var nwo in result)
            {
               if (nwo.Name.Contains("REQUESTUSERINFO"))
               {
                  // Each branch removes the operation and then breaks at once, because the lazy
                  // query reads FNetworkOperations again if enumeration continues.
                  RemoveOperation(nwo);
                  OnRequestUserInfoState(this, new NetworkOperationEventArgs(
                     nwo, OperationState.Closed, GetOperationFault(errorCode, errorText, "Request user info")));
                  break;
               }
               if (nwo.Name.Contains("SEEKUSERS"))
               {
                  RemoveOperation(nwo);
                  OnSeekUsersState(this, new NetworkOperationEventArgs(
                     nwo, OperationState.Closed, GetOperationFault(errorCode, errorText, "People search")));
                  break;
               }
            }
         } else if (!FNotLoggingErrors.Contains(errorCode))
            FCommunicator.Log(GetOperationFault(errorCode, errorText, ""), false);
      }

      /// <summary>
      /// Forwards a roster or room presence as a PresenceNotification. UpdateContactList also calls
      /// it to replay the presences of contacts already online.
      /// </summary>
      private void session_ContactStatusChange(solmenixXMPPComClass session, XMPPContact xmppContact, XMPPChatRoom chatRoom,
         StatusEnum newStatus, StatusEnum oldStatus)
      {
         var account = GetAccountBySession(session);
         // The status text is dropped when it only repeats the status name, e.g. text "Offline"
         // with status Offline gives an empty message.
         var eventArgs = new MessagingOperationEventArgs(new PresenceNotification(TypeMap.MarshalStatus(newStatus),
            xmppContact.StatusText != xmppContact.Status.ToString() ? xmppContact.StatusText : "",
            new User(_JID(xmppContact.JID)), new User(_JID(session.Login)), account.ServiceConfig.Service));
         OnPresenceNotified(this, eventArgs);
      }

      /// <summary>
      /// Suppresses contact-list rebuilds for a short window after this code itself changes the
      /// roster, so the echo of its own edits is not reported as a fresh sync.
      /// </summary>
      private class ContactListUpdateDenyObject
      {
         /// <summary>
         /// Seconds used by the single-argument MarkAccess.
         /// </summary>
         internal static int DefaultDenyTimeout = 2;
         /// <summary>
         /// Seconds a subscription repair holds off rebuilds while the item is removed and
         /// re-added.
         /// </summary>
         internal static int RepairAuthorisationTimeout = 10;

         /// <summary>
         /// Seconds after AccessTime during which a matching update is refused. -1 lets the next
         /// update through at once.
         /// </summary>
         internal int DenyTimeout;
         /// <summary>
         /// The roster size recorded when access was marked. -1 blocks every update until the
         /// timeout, whatever the size.
         /// </summary>
         internal int ContactsCount;
         /// <summary>
         /// A fresh object has DateTime.MinValue here, so its first UpdateAllowed call passes.
         /// </summary>
         internal DateTime AccessTime;

         /// <summary>
         /// Example: MarkAccess(5) blocks updates for 2 seconds while the roster still holds 5
         /// items, but an update with 4 or 6 items passes at once.
         /// </summary>
         internal void MarkAccess(int contactsCount)
         {
            AccessTime = DateTime.Now;
            ContactsCount = contactsCount;
            DenyTimeout = DefaultDenyTimeout;
         }

         /// <summary>
         /// Like the other overload but with a chosen window, e.g. MarkAccess(-1, 3) after roster
         /// edits or 10 seconds for a repair.
         /// </summary>
         internal void MarkAccess(int contactsCount, int denySeconds)
         {
            AccessTime = DateTime.Now;
            DenyTimeout = denySeconds;
            ContactsCount = contactsCount;
         }

         internal void AllowUpdate()
         {
            // A negative timeout makes the elapsed-seconds test pass immediately, so the next
            // UpdateContactList runs.
            DenyTimeout = -1;
            ContactsCount = 0;
            AccessTime = DateTime.Now;
         }

         /// <summary>
         /// Updates are gated only while the stored count is negative (forced by MarkAccess(-1,
         /// ...)) or equals the session's current contact count; then they pass once DenyTimeout
         /// seconds have elapsed since AccessTime. A different count lets an update through at
         /// once. Example: MarkAccess(-1, 3) at 12:00:00 blocks every update until after 12:00:03.
         /// </summary>
         internal bool UpdateAllowed(int contactsCount)
         {
            if (ContactsCount < 0 || ContactsCount == contactsCount)
               return (DateTime.Now - AccessTime).TotalSeconds > DenyTimeout;
            return true;
         }
      }
   }
}
