/*
 * Acts as the hub between the user interface and the network transports. The constructor prepares
 * the data folder, event log, status images and the chat session type. It then loads settings and
 * accounts, which creates transport drivers through GetDriver, and builds the main window last, so
 * the window finds the accounts already in place. Service calls go out from here to the driver of
 * the account that owns the message or user. Driver events come back through the handlers wired in
 * Subscribe, which normalize messages, update accounts and files, and pass each event to the main
 * window and to the matching media session. Accounts, drivers, sessions and settings live in
 * fields here and are kept as XML files in the data folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Custom;
using System.Diagnostics;
using System.Custom.Window;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

using MainModule;
using MainModule.Properties;

namespace CoreTypes.Internet
{
    /// <summary>
    /// The program's central object. It loads the transports and the accounts from the user's data
    /// folder, forwards the service calls to each account's driver, and fans the drivers' events out
    /// to the main window and to the media sessions.
    /// </summary>
    public class InternetCommunicator : CommunicationEventHanldlerObject, IBaseCommunicator
    {
        /// <summary> The transport loaded at the first start, when no account names one. </summary>
        public const string DefaultTransport = "XmppServiceTransport";

        /// <summary>
        /// Set by each constructor to the instance it builds, so a later instance replaces an
        /// earlier one for all code that reads Self.
        /// </summary>
        public static InternetCommunicator Self;

        string FDataDir;
        EventLog FEventLog;
        MainWindow FMainWindow;
        MediaWindow FMediaWindow;
        Account FCurrentAccount;
        ColorTheme FColorTheme;
        /// <summary>
        /// Starts as the current UI culture; only the Culture setter changes it afterwards.
        /// </summary>
        CultureInfo FCulture = CultureInfo.CurrentUICulture;
        ToolStripRenderMode FRenderMode = ToolStripRenderMode.ManagerRenderMode;
        AccountSet FAccounts = new AccountSet();
        /// <summary>
        /// Holds the open sessions keyed by Gsid; entries leave through the Closed handler attached
        /// in AddMediaSession.
        /// </summary>
        MediaSessionSet FMediaSessions = new MediaSessionSet(false);
        /// <summary>
        /// One driver per transport assembly; GetDriver is the only code that adds to it, so each
        /// assembly is loaded and subscribed once.
        /// </summary>
        List<CommunicationServiceObjectBase> FDrivers = new List<CommunicationServiceObjectBase>();
        /// <summary>
        /// Status images keyed by the StatusCodes name; the constructor fills it, e.g.
        /// StatusCodes.Online gives key "Online" and the resource image "StatusOnline".
        /// </summary>
        SortedList<string, Image> FContactsViewImages = new SortedList<string, Image>();
        /// <summary>
        /// Session types keyed by their session class; CreateMediaSession(string, ...) searches the
        /// values by the class's short name.
        /// </summary>
        Dictionary<Type, MediaSessionTypeInfo> FSupportedMediaSessionTypes = new Dictionary<Type, MediaSessionTypeInfo>();

        public event EventHandler<DefaultEventArgs> LogEvent;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses a folder named after the application inside the user's roaming application data
        /// folder.
        /// </summary>
        public InternetCommunicator()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppInfo.Name))
        {
        }

        public InternetCommunicator(string dataDir)
        {
            // Assigned before any loading step, so anything reached from the steps below that
            // reads Self already sees this instance.
            Self = this;
            FDataDir = dataDir;
            // CreateDirectory does nothing when the folder exists, so the loads and saves that
            // follow always have a folder to use.
            Directory.CreateDirectory(dataDir);
            FEventLog = new EventLog(Path.Combine(dataDir, "Logs"));
            ResourceWrapper.AddResourceManager(Resources.ResourceManager, false);
            Status.SetupImages();
            foreach (StatusCodes code in new[] { StatusCodes.Online, StatusCodes.Offline, StatusCodes.Phantom,
                StatusCodes.Invisible, StatusCodes.SeemsAway, StatusCodes.NotAvailable })
                FContactsViewImages[code.ToString()] = ResourceWrapper.GetImage("Status" + code);
            // Chat is the only session type registered here; its control type and display name
            // travel with it in MediaSessionTypeInfo.
            FSupportedMediaSessionTypes[typeof(ChatSession)] = new MediaSessionTypeInfo(typeof(ChatSession),
                typeof(ChatControl), Resources.S_Personal_chat, null);
            // Set through the property, which raises PropertyChanged; no outside handler can be
            // attached yet at this point.
            ColorTheme = ColorTheme.Default;
            // Settings come before accounts, and the main window is created only after the
            // accounts and their drivers exist.
            LoadSettings();
            LoadAccounts();
            FMainWindow = new MainWindow();
        }

        #region Properties

        public string AppName { get { return AppInfo.Name; } }
        public string DataDir { get { return FDataDir; } }
        /// <summary>
        /// Counts running processes with this process's name, this one included, so a single
        /// running copy gives 1.
        /// </summary>
        public int InstanceNumber { get { return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length; } }
        public EventLog EventLog { get { return FEventLog; } }
        public AccountSet Accounts { get { return FAccounts; } }
        public IMainWindow MainWindow { get { return FMainWindow; } }
        public int ListenPort { get { return 0; } }
        public IBaseCommunicator Communicator { get { return this; } }
        public MediaSessionSet MediaSessions { get { return FMediaSessions; } }
        public IEnumerable<CommunicationServiceObjectBase> Drivers { get { return FDrivers; } }
        public SortedList<string, Image> ContactsViewImages { get { return FContactsViewImages; } }
        public Dictionary<Type, MediaSessionTypeInfo> SupportedMediaSessionTypes { get { return FSupportedMediaSessionTypes; } }
        public string SelectedLogStyle { get { return Resources.CommonLogStyle; } }
        public string SelectedMessageTemplate { get { return Resources.T_ChatMessage; } }

        /// <summary>
        /// Proxy values are kept as plain strings; LoadSettings and SaveSettings move them to and
        /// from attributes of the Network element.
        /// </summary>
        public string ProxyType { get; set; }
        public string ProxyHost { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged; LoadAccounts writes the field directly and so raises
        /// nothing.
        /// </summary>
        public Account CurrentAccount
        {
            get { return FCurrentAccount; }
            set
            {
                FCurrentAccount = value;
                FirePropertyChanged("CurrentAccount");
            }
        }

        public ColorTheme ColorTheme
        {
            get { return FColorTheme; }
            set
            {
                FColorTheme = value;
                FirePropertyChanged("ColorTheme");
            }
        }

        /// <summary>
        /// A new array on every read, listing the themes in the order they are offered.
        /// </summary>
        public IEnumerable<ColorTheme> ColorThemes
        {
            get { return new[] { ColorTheme.Standard, ColorTheme.System, ColorTheme.BlueXP, ColorTheme.OliveXP, ColorTheme.SilverXP, ColorTheme.Lime }; }
        }

        public ToolStripRenderMode RenderMode
        {
            get { return FRenderMode; }
            set
            {
                FRenderMode = value;
                FirePropertyChanged("RenderMode");
            }
        }

        public CultureInfo Culture
        {
            get { return FCulture; }
            set
            {
                FCulture = value;
                FirePropertyChanged("Culture");
            }
        }

        #endregion

        #region Transports and accounts

        /// <summary>
        /// Raises PropertyChanged with the property's name, and does nothing while no handler is
        /// attached.
        /// </summary>
        void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The file LoadAccounts reads by default and SaveAccounts always writes.
        /// </summary>
        string AccountsFile { get { return Path.Combine(FDataDir, "Accounts.xml"); } }

        /// <summary>
        /// Loads the transport assembly by name once, creates its driver with the settings kept in
        /// the data folder and subscribes to its events.
        /// </summary>
        public CommunicationServiceObjectBase GetDriver(string assemblyName)
        {
            // Drivers are matched by AssemblyName, so a second call for the same transport returns
            // the driver made the first time.
            var driver = FDrivers.FirstOrDefault(d => d.AssemblyName == assemblyName);
            if (driver != null)
                return driver;
            // The driver class must be CommunicationServiceObject in the namespace named like the
            // assembly, e.g. "XmppServiceTransport" gives
            // "XmppServiceTransport.CommunicationServiceObject"; the true argument makes a missing
            // type throw rather than return null.
            var type = Assembly.Load(assemblyName).GetType(assemblyName + ".CommunicationServiceObject", true);
            // The driver constructor used takes the assembly name and this communicator, in that
            // order.
            driver = (CommunicationServiceObjectBase)Activator.CreateInstance(type, assemblyName, this);
            var defaults = driver.DefaultXSettings;
            var settingsFile = Path.Combine(FDataDir, assemblyName + ".xml");
            // Without a saved file the driver keeps the settings it was created with.
            if (File.Exists(settingsFile))
                driver.XSettings = XElement.Load(settingsFile);
            // The accounts name their configurations, which the settings may have renamed
            driver.SettingsChanged += (s, e) => { driver.XSettings.Save(settingsFile); SaveAccounts(); };
            // Subscribing and adding come after loading and creating, so a failure above throws
            // before the driver is wired or listed, and a later call tries again.
            Subscribe(driver);
            FDrivers.Add(driver);
            return driver;
        }

        /// <summary> The configuration that a transport string "Service;Assembly;Config" names. </summary>
        public ServiceConfig GetConfig(string transport)
        {
            // Example: "Chat;XmppServiceTransport;Work" gives service "Chat", assembly
            // "XmppServiceTransport" and configuration "Work". A string without a semicolon makes
            // parts[1] throw, and a null string throws on Split.
            var parts = transport.Split(';');
            var service = GetDriver(parts[1]).Services.FirstOrDefault(s => s.ServiceName == parts[0]);
            if (service == null)
                return null;
            // A null configuration name counts as empty, so with only two parts the unnamed
            // configuration is chosen.
            return service.Configurations.FirstOrDefault(c => (c.Name ?? "") == (parts.Length > 2 ? parts[2] : ""));
        }

        /// <summary>
        /// Wires every driver event to this object's handlers; the two error events are only logged
        /// and saved, without showing anything.
        /// </summary>
        void Subscribe(CommunicationServiceObjectBase driver)
        {
            driver.LogonState += OnLogonState;
            driver.SeekUsersState += OnSeekUsersState;
            driver.DropAccountState += OnDropAccountState;
            driver.SyncContactsState += OnSyncContactsState;
            driver.CreateAccountState += OnCreateAccountState;
            driver.NotifyPresenceState += OnNotifyPresenceState;
            driver.RequestUserInfoState += OnRequestUserInfoState;
            driver.SaveAccountDataState += OnSaveAccountDataState;
            driver.LoadAccountDataState += OnLoadAccountDataState;
            driver.SaveMediaSessionState += OnSaveMediaSessionState;
            driver.SendInvitationState += OnSendInvitationState;
            driver.SendChatMessageState += OnSendChatMessageState;
            driver.SendAcknowledgeState += OnSendAcknowledgeState;
            driver.UpdateChatMessageState += OnUpdateChatMessageState;
            driver.SendInvitationReplyState += OnSendInvitationReplyState;
            driver.PresenceNotified += OnPresenceNotified;
            driver.InvitationReceived += OnInvitationReceived;
            driver.ChatMessageReceived += OnChatMessageReceived;
            driver.RetriveHistoryProgress += OnRetriveHistoryProgress;
            driver.AcknowledgeReceived += OnAcknowledgeReceived;
            driver.MediaSessionUpdated += OnMediaSessionUpdated;
            driver.InvitationReplyReceived += OnInvitationReplyReceived;
            driver.ChatMessageUpdateReceived += OnChatMessageUpdateReceived;
            driver.UnhandledError += (s, e) => Log(e.GetException(), true);
            driver.ServiceOperationError += (s, e) => Log(e.GetException(), true);
        }

        /// <summary>
        /// Reads the accounts file of the data folder (or the given file, for an imported profile)
        /// and adds its accounts with their contacts. With no account the default transport is
        /// loaded, so its services can be chosen for a new account.
        /// </summary>
        public void LoadAccounts(string file = null)
        {
            // An imported profile's accounts join those already loaded; SaveAccounts later writes
            // them all to the data folder's own file, not back to the file passed.
            file = file ?? AccountsFile;
            if (File.Exists(file))
                foreach (var xAccount in XElement.Load(file).Elements("Account"))
                    try
                    {
                        // Each account is read in its own try, so one that cannot be resolved is
                        // logged and the rest still load.
                        var config = GetConfig((string)xAccount.Attribute("Transport"));
                        if (config == null)
                            throw new Exception("No configuration " + (string)xAccount.Attribute("Transport"));
                        var login = (string)xAccount.Attribute("Login");
                        // Account ids are the service's LoginPrefix, a colon and the login; an id
                        // already present is skipped, so importing a file twice adds nothing.
                        if (FAccounts.GetItemById(config.Service.LoginPrefix + ":" + login) != null)
                            continue;
                        var account = new Account(config.Service.LoginPrefix + ":" + login, xAccount, config);
                        if (xAccount.Element("Contacts") != null)
                            account.SetXContacts(xAccount.Element("Contacts"), false);
                        FAccounts.Add(account);
                    }
                    catch (Exception error)
                    {
                        Log(error, true);
                    }
            // Only when no account brought a driver in; otherwise the transports named by the
            // accounts are the ones loaded.
            if (FDrivers.Count == 0)
                GetDriver(DefaultTransport);
            // Written to the field, so PropertyChanged is not raised; the first account becomes
            // current only when none was current before.
            if (FCurrentAccount == null)
                FCurrentAccount = FAccounts.FirstOrDefault();
        }

        /// <summary> Writes every account with its contacts to the accounts file of the data folder. </summary>
        public void SaveAccounts()
        {
            // The whole file is rebuilt from memory on each save and overwrites the previous one.
            var xAccounts = new XElement("Accounts");
            foreach (var account in FAccounts)
            {
                // Each account element gets its contacts as a child; LoadAccounts reads them back
                // from a child named Contacts.
                var xAccount = account.XObject;
                var xContacts = account.GetXContacts();
                if (xContacts != null)
                    xAccount.Add(xContacts);
                xAccounts.Add(xAccount);
            }
            xAccounts.Save(AccountsFile);
        }

        /// <summary> Adds a new account on the configuration and saves the accounts. </summary>
        public Account AddAccount(ServiceConfig config, string login, string password)
        {
            // The id is built as in LoadAccounts, e.g. prefix "xmpp" and login "bob" give
            // "xmpp:bob".
            var account = new Account(config.Service.LoginPrefix + ":" + login, login, config);
            account.Password = password;
            FAccounts.Add(account);
            // Saved before becoming current, so the file already holds the account when
            // PropertyChanged is raised.
            SaveAccounts();
            if (FCurrentAccount == null)
                CurrentAccount = account;
            return account;
        }

        /// <summary> Logs the account off, removes it with its contacts and saves the accounts. </summary>
        public void RemoveAccount(Account account)
        {
            // Logged off first, so the driver is not left holding a connection for an account that
            // is no longer in the set.
            if (account.ServiceDriver.IsConnected(account))
                account.ServiceDriver.Logoff(account);
            FAccounts.Remove(account);
            SaveAccounts();
            // The next remaining account becomes current, or null when the set is now empty.
            if (FCurrentAccount == account)
                CurrentAccount = FAccounts.FirstOrDefault();
        }

        /// <summary> The account of the driver's user that a message is addressed to or comes from. </summary>
        public Account GetAccount(ServiceMessage message)
        {
            // The local side is the sender of an outgoing message and the recipient of an incoming
            // one.
            var own = message.IsOutgoing ? message.Sender : message.Recipient;
            if (own is Account)
                return own as Account;
            // Otherwise matched by login, and also by service when the message names one; the
            // first match wins, and a null local user gives null.
            return FAccounts.FirstOrDefault(a => own != null && a.Login == own.Login
                && (message.ServiceInfo == null || a.ServiceConfig.Service == message.ServiceInfo));
        }

        /// <summary>
        /// Puts the account and the account's contact in place of the plain users a driver gives a
        /// message; an unknown sender becomes a contact of the account (not shown in its list).
        /// </summary>
        public void NormalizeMessage(ServiceMessage message)
        {
            // Messages that belong to no known account are left unchanged.
            var account = GetAccount(message);
            if (account == null)
                return;
            var other = message.IsOutgoing ? message.Recipient : message.Sender;
            if (other != null && !(other is Contact))
            {
                // An existing contact is found by its prefixed id, e.g. "xmpp:alice"; failing
                // that, a contact is built from a one-off Contact element with Visible false.
                var contact = account.GetContact(account.LoginPrefix + ":" + other.Login)
                    ?? new Contact(account, account.LoginPrefix + ":" + other.Login, new XElement("Contacts", new XElement("Contact",
                        new XAttribute("Login", other.Login), new XAttribute("Visible", false))).Element("Contact"));
                if (message.IsOutgoing)
                    message.Recipient = contact;
                else
                    message.Sender = contact;
            }
            // The account replaces the local side even when it already was one, so after this call
            // the sender or recipient is always the account found.
            if (message.IsOutgoing)
                message.Sender = account;
            else
                message.Recipient = account;
        }

        #endregion

        #region Media sessions

        /// <summary> The open session a message belongs to: by its Gsid, else the personal chat with its contact. </summary>
        public IMediaSession GetMediaSession(ServiceMessage message)
        {
            // A session already attached to the message wins over any lookup.
            if (message.MediaSession != null)
                return message.MediaSession;
            var session = FMediaSessions.GetItemById(message.Gsid);
            var contact = (message.IsOutgoing ? message.Recipient : message.Sender) as Contact;
            // Without a Gsid match, the personal session of the same account with this contact as
            // interlocutor is used; with neither, the result is null.
            if (session == null && contact != null)
                session = FMediaSessions.FirstOrDefault(s => s.IsPersonal && s.Account == contact.Owner
                    && s.Interlocutor != null && s.Interlocutor.Identifier == contact.Identifier);
            return session;
        }

        public IMediaSession CreateMediaSession(string typeName, Account account, Contact owner,
            SessionVisibility visibility, ServiceSession hostingSession, SessionSubtype subtype)
        {
            // First throws when no registered type has that class name; with only ChatSession
            // registered, "ChatSession" is the name that resolves.
            var typeInfo = FSupportedMediaSessionTypes.Values.First(t => t.SessionType.Name == typeName);
            // The session constructor receives account, owner, invited users, hosting session,
            // visibility and subtype in that order; with no contact the account itself is the
            // owner and the invited list is null.
            var session = (IMediaSession)Activator.CreateInstance(typeInfo.SessionType, account, (User)owner ?? account,
                owner == null ? null : new User[] { owner }, hostingSession, visibility, subtype);
            return AddMediaSession(session);
        }

        public IMediaSession CreateMediaSession(MediaSessionTypeInfo typeInfo, Account owner, IEnumerable<User> invitedUsers,
            SessionVisibility visibility, SessionHostingType hostingType, ServiceSession hostingSession, SessionSubtype subtype)
        {
            // The owning account fills both the account and the owner arguments.
            var session = (IMediaSession)Activator.CreateInstance(typeInfo.SessionType, owner, owner, invitedUsers,
                hostingSession, visibility, subtype);
            return AddMediaSession(session);
        }

        /// <summary>
        /// Keeps a new session until it closes and shows it in the media window; a chat shows there
        /// the history of its contact.
        /// </summary>
        IMediaSession AddMediaSession(IMediaSession session)
        {
            // Keyed by Gsid so GetMediaSession can find the session from a message.
            FMediaSessions.AddItem(session.Gsid, session);
            // The Closed handler is how a session leaves the set in this code, so sessions stay
            // listed until they close.
            session.Closed += (s, e) => FMediaSessions.Remove(session);
            // Reading MediaWindow creates the window if none is open or the last one was disposed.
            MediaWindow.AttachSession(session);
            if (session is ChatSession)
                (session as ChatSession).Show(true);
            return session;
        }

        /// <summary> The window of the open sessions, created on first use. </summary>
        public MediaWindow MediaWindow
        {
            get
            {
                // A disposed window, for instance one the user closed, is replaced by a new one on
                // the next read.
                if (FMediaWindow == null || FMediaWindow.IsDisposed)
                    FMediaWindow = new MediaWindow();
                return FMediaWindow;
            }
        }

        /// <summary> Opens the personal chat with the contact, or brings up the one open, in the media window. </summary>
        public IMediaSession OpenChat(Contact contact)
        {
            // Reuses the contact's first personal session; otherwise a public personal chat is
            // created on the contact's owner account.
            var session = contact.MediaSessions.FirstOrDefault(s => s.IsPersonal)
                ?? CreateMediaSession(typeof(ChatSession).Name, contact.Owner as Account, contact, SessionVisibility.Public, null, SessionSubtype.Personal);
            // Making the session active brings it to the front in the media window, whether new or
            // reused.
            MediaWindow.ActiveMediaSession = session;
            return session;
        }

        /// <summary> Writes a chat message sent or received to the history in the event log, with the time it passed. </summary>
        void LogMessage(ServiceMessage message)
        {
            // Only text chat messages go to the history; other actions, other message types and
            // null are ignored.
            if (!(message is ChatMessage) || message.Action != ServiceActions.TXTMSG)
                return;
            // A message without a local time is stamped with the current UTC time before it is
            // written.
            if (message.TsLocal == null)
                message.TsLocal = DateTime.UtcNow;
            FEventLog.Write(message, false);
        }

        #endregion

        #region Logging and messages

        /// <summary>
        /// Records the exception type name, the local time in the sortable "s" format, the message
        /// and the stack trace, which is empty for an exception that was never thrown.
        /// </summary>
        public void Log(Exception error, bool save)
        {
            var systemEvent = new SystemEvent(error.GetType().Name, DateTime.Now.ToString("s"), error.Message, error.StackTrace ?? "");
            // Written to the event log only when save is set; LogEvent listeners are told in both
            // cases.
            if (save)
                FEventLog.Write(systemEvent);
            if (LogEvent != null)
                LogEvent(this, new DefaultEventArgs(systemEvent));
        }

        /// <summary>
        /// The error is logged and saved before the box blocks the caller.
        /// </summary>
        public void ShowError(string message, Exception error)
        {
            Log(error, true);
            MessageBox.Show(message + "\r\n" + error.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Messages already shown, in order of showing; entries are only ever added.
        /// </summary>
        List<string> FShownMessages = new List<string>();

        /// <summary> Shows a message to the user; with once set, a message already shown is not repeated. </summary>
        public void ShowMessage(string message, bool once)
        {
            // With once unset the message is always shown, and it still counts as shown for later
            // calls that set once.
            if (once && FShownMessages.Contains(message))
                return;
            FShownMessages.Add(message);
            MessageBox.Show(message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void OptimizeMemorySize()
        {
            // Forces a full garbage collection of all generations.
            GC.Collect();
        }

        #endregion

        #region Drawing

        /// <summary> Paints a part of a window with the theme's colours and fill style. </summary>
        public void DrawTheme(ColorTheme theme, Graphics g, Rectangle r, ColorThemeObject t)
        {
            // An empty or negative rectangle paints nothing; LinearGradientBrush cannot be built
            // on a rectangle with zero width or height.
            if (r.Width <= 0 || r.Height <= 0)
                return;
            Color dark, light;
            // Each kind of window part picks a dark and light pair from the theme; kinds not
            // listed use the control colours.
            switch (t)
            {
                case ColorThemeObject.Menu:
                case ColorThemeObject.MenuItem:
                    dark = theme[ColorThemeColors.MenuDark]; light = theme[ColorThemeColors.MenuLight]; break;
                case ColorThemeObject.AppMenu:
                case ColorThemeObject.AppMenuWithToolStrip:
                    dark = theme[ColorThemeColors.AppMenuDark]; light = theme[ColorThemeColors.AppMenuLight]; break;
                case ColorThemeObject.Area:
                case ColorThemeObject.SelectControlBackground:
                    dark = theme[ColorThemeColors.AreaDark]; light = theme[ColorThemeColors.AreaLight]; break;
                case ColorThemeObject.PanelH:
                case ColorThemeObject.PanelV:
                case ColorThemeObject.ControlPanel:
                case ColorThemeObject.CL_OWN:
                    dark = theme[ColorThemeColors.PanelDark]; light = theme[ColorThemeColors.PanelLight]; break;
                case ColorThemeObject.Header:
                case ColorThemeObject.Header2:
                case ColorThemeObject.TableHead:
                    dark = theme[ColorThemeColors.HeaderDark]; light = theme[ColorThemeColors.HeaderLight]; break;
                case ColorThemeObject.Pattern:
                case ColorThemeObject.Hint:
                    dark = theme[ColorThemeColors.PatternDark]; light = theme[ColorThemeColors.PatternLight]; break;
                case ColorThemeObject.Background:
                case ColorThemeObject.Window:
                case ColorThemeObject.MainWindowDialog:
                    dark = theme[ColorThemeColors.BackgroundDark]; light = theme[ColorThemeColors.BackgroundLight]; break;
                // The bevel line is painted apart: system control colour with a line along the top
                // edge in the theme's dark control colour, ignoring the fill style.
                case ColorThemeObject.MainWindowDialogBevelLine:
                    g.FillRectangle(SystemBrushes.Control, r);
                    using (var pen = new Pen(theme[ColorThemeColors.ControlDark]))
                        g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                    return;
                default:
                    dark = theme[ColorThemeColors.ControlDark]; light = theme[ColorThemeColors.ControlLight]; break;
            }
            // Only PanelV runs its gradient left to right; every other part runs top to bottom.
            bool vertical = t == ColorThemeObject.PanelV;
            // A solid fill uses only the light colour.
            if (theme.FillStyle == ColorFillStyle.Solid)
                using (var brush = new SolidBrush(light))
                    g.FillRectangle(brush, r);
            else
                using (var brush = new LinearGradientBrush(r, light, dark, vertical ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
                {
                    // A triangular blend with focus 0.5 puts the dark colour in the middle and
                    // light at both edges, which gives the Glass look.
                    if (theme.FillStyle == ColorFillStyle.Glass)
                        brush.SetBlendTriangularShape(0.5f);
                    g.FillRectangle(brush, r);
                }
        }

        /// <summary> Paints a status bar: its background and, by the theme's decoration, a top shadow. </summary>
        public void DrawStatusBar(ColorTheme theme, StatusStrip statusBar, Graphics g)
        {
            // The shadow is a line across the top edge of the bar in the theme's dark control
            // colour.
            if (theme.StatusBarDecoration == StatusBarDecoration.TopShadow)
                using (var pen = new Pen(theme[ColorThemeColors.ControlDark]))
                    g.DrawLine(pen, 0, 0, statusBar.Width, 0);
            // The sizing grip is shown only with the classic grip style.
            statusBar.SizingGrip = theme.StatusGripStyle == StatusGripStyle.Classic;
        }

        #endregion

        #region Service calls

        /// <summary> Logs the account on; a password that is not remembered is asked first (InputDialog). </summary>
        public void Logon(Account account, Status status)
        {
            // With a remembered password the stored one is sent as it is; cancelling the dialog
            // calls no driver and leaves the account offline.
            if (!account.RememberPassword)
            {
                if (InputDialog.Show(account.ToString(), "Password:", "", true) != DialogResult.OK)
                    return;
                // The typed password is kept on the account before the driver is called.
                account.Password = InputDialog.Value;
            }
            account.ServiceDriver.Logon(account, status);
        }
        public void Logoff(Account account) { account.ServiceDriver.Logoff(account); }
        public void DropAccount(Account account) { account.ServiceDriver.DropAccount(account); }
        public void SyncContacts(Account account) { account.ServiceDriver.SyncContacts(account); }
        public void LoadAccountData(Account account) { account.ServiceDriver.LoadAccountData(account); }
        public void CreateAccount(RegistrationInfo info) { info.ServiceConfig.Service.Driver.CreateAccount(info); }
        /// <summary>
        /// The message goes to the history first, which also stamps its local time before the
        /// driver sees it.
        /// </summary>
        public void SendChatMessage(ChatMessage message) { LogMessage(message); GetAccount(message).ServiceDriver.SendChatMessage(message); }
        public void UpdateMessage(ServiceMessage message) { GetAccount(message).ServiceDriver.UpdateMessage(message); }
        public void SendAcknowledge(ServiceMessage message) { GetAccount(message).ServiceDriver.SendAcknowledge(message); }
        public void SendInvitation(SessionInvitation message) { GetAccount(message).ServiceDriver.SendInvitation(message); }
        public void SendInvitationReply(ServiceMessage message) { GetAccount(message).ServiceDriver.SendInvitationReply(message); }
        public void RetriveServerHistory(Contact contact, int count) { contact.ServiceDriver.RetriveServerHistory(contact, count); }
        public void NotifyPresence(Account account, User user, Status status) { account.ServiceDriver.NotifyPresence(account, user, status); }
        public void ChangePrivateData(Account account, string password, string mail) { account.ServiceDriver.ChangePrivateData(account, password, mail); }
        public void SaveAccountData(Account account, SaveAccountActions actions, params object[] data) { account.ServiceDriver.SaveAccountData(account, actions, data); }
        public void SaveMediaSession(IMediaSession session, SaveMediaSessionActions actions, params object[] data) { session.Account.ServiceDriver.SaveMediaSession(session, actions, data); }
        public void SetPermissions(Account account, object target, PolicyRule message, PolicyRule invitation, PolicyRule visibility) { account.ServiceDriver.SetPermissions(account, target, message, invitation, visibility); }
        public bool IsConnected(Account account) { return account.ServiceDriver.IsConnected(account); }
        public bool IsLogonInProgress(Account account) { return account.ServiceDriver.IsLogonInProgress(account); }
        public ushort AddListener(string name, ushort port) { return port; }

        /// <summary> Asks the current account's driver, the sender being the window that shows the results. </summary>
        public void SeekUsers(string query, IWindow sender) { CurrentAccount.ServiceDriver.SeekUsers(query, sender); }

        /// <summary> Asks the driver of the user's account (or of the current account) for the user's info. </summary>
        public void RequestUserInfo(User user, bool shortInfo)
        {
            // An account asks for itself, a contact asks through its owner, and any other user
            // asks through the current account.
            var account = user is Account ? user as Account : user is Contact ? (user as Contact).Owner as Account : CurrentAccount;
            account.ServiceDriver.RequestUserInfo(user, shortInfo);
        }

        /// <summary> Adds a contact group to the account's list; the service learns of it with its first contact. </summary>
        public ContactGroup AddContactGroup(string name, string parent, Account owner)
        {
            // The group is merged into the list through the same XML path as loaded contacts, with
            // ParentName left out for a top-level group; First then throws if no group of that
            // name results.
            owner.SetXContacts(new XElement("Contacts", new XElement("Group", new XAttribute("Name", name),
                parent == null ? null : new XAttribute("ParentName", parent))), false);
            return owner.Groups.First(g => g.Name == name);
        }

        #endregion

        #region Events

        /// <summary> Applies the account's privacy rules to a subscription request before the driver answers it. </summary>
        void ApplySubscriptionRule(ServiceMessage message, MessagingOperationEventArgs e)
        {
            // Only requests from a Contact to a known account get a rule; otherwise e.AppliedRule
            // stays as the driver set it.
            var account = GetAccount(message);
            var contact = message.Sender as Contact;
            if (account == null || contact == null)
                return;
            // A contact's own rule wins when set; otherwise the account's rule for contacts
            // already in its list or for unknown users applies.
            var rule = contact.Settings.InvitationRule != PolicyRule.None ? contact.Settings.InvitationRule
                : account.IsContact(contact) ? account.Settings.MyContactInvitationRule : account.Settings.UnknownUserInvitationRule;
            // "Ask Me" leaves the answer to the user; "Block" refuses as Deny does
            if (rule == PolicyRule.Ask)
                rule = MessageBox.Show(contact.Login + " asks to add " + account.Login + " to the contact list. Accept?", AppName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? PolicyRule.Allow : PolicyRule.Deny;
            // Block is turned into Deny, so the driver only ever receives Allow, Deny or a rule
            // passed through unchanged.
            e.AppliedRule = rule == PolicyRule.Block ? PolicyRule.Deny : rule;
        }

        /// <summary> Gives a messaging event to the main window and to the media session of its message. </summary>
        void Dispatch(MessagingOperationEventArgs e, Action<ICommunicationEventHanldlerObject> handler)
        {
            // The event's message is preferred, else the request message; it is normalized before
            // any handler sees it, so handlers get Account and Contact objects.
            var message = e.EventMessage ?? e.RequestMessage;
            if (message != null)
                NormalizeMessage(message);
            // The main window always gets the event first, even when the event carries no message.
            handler(FMainWindow);
            // The session is looked up from the chosen message and, failing that, from the request
            // message; a session that does not handle events is skipped.
            var session = (message == null ? null : GetMediaSession(message) ?? (e.RequestMessage == null ? null
                : GetMediaSession(e.RequestMessage))) as ICommunicationEventHanldlerObject;
            if (session != null)
                handler(session);
        }

        /// <summary>
        /// Forwarding handlers call the main window before the base class, so the window sees each
        /// event before the base handling runs.
        /// </summary>
        public override void OnLogonState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnLogonState(sender, e); base.OnLogonState(sender, e); }

        public override void OnSyncContactsState(object sender, NetworkOperationEventArgs e)
        {
            // Only a successful sync for a known account changes the list; a failed one is still
            // passed on to the window.
            if (e.State == OperationState.Succeeded && e.Account != null)
            {
                object xContacts;
                // The XContacts result is a string holding XML and is parsed before it is applied
                // to the account.
                if (e.Operation.Results.TryGetValue("XContacts", out xContacts))
                    e.Account.SetXContacts(XElement.Parse((string)xContacts), true);
                e.Account.ContactsState = ContactsState.Updated;
                // Saved so the synced list is still there after a restart.
                SaveAccounts();
            }
            FMainWindow.OnSyncContactsState(sender, e);
            base.OnSyncContactsState(sender, e);
        }

        public override void OnSeekUsersState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnSeekUsersState(sender, e); base.OnSeekUsersState(sender, e); }
        public override void OnDropAccountState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnDropAccountState(sender, e); base.OnDropAccountState(sender, e); }
        public override void OnCreateAccountState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnCreateAccountState(sender, e); base.OnCreateAccountState(sender, e); }
        public override void OnNotifyPresenceState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnNotifyPresenceState(sender, e); base.OnNotifyPresenceState(sender, e); }
        public override void OnRequestUserInfoState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnRequestUserInfoState(sender, e); base.OnRequestUserInfoState(sender, e); }
        public override void OnLoadAccountDataState(object sender, NetworkOperationEventArgs e) { FMainWindow.OnLoadAccountDataState(sender, e); base.OnLoadAccountDataState(sender, e); }
        public override void OnSaveAccountDataState(object sender, SaveAccountDataEventArgs e) { FMainWindow.OnSaveAccountDataState(sender, e); base.OnSaveAccountDataState(sender, e); }
        public override void OnRetriveHistoryProgress(object sender, RetriveHistoryEventArgs e) { FMainWindow.OnRetriveHistoryProgress(sender, e); base.OnRetriveHistoryProgress(sender, e); }

        public override void OnSaveMediaSessionState(object sender, SaveMediaSessionEventArgs e)
        {
            FMainWindow.OnSaveMediaSessionState(sender, e);
            // These events name their session directly, so it is taken from the event rather than
            // looked up from a message.
            var session = e.Session as ICommunicationEventHanldlerObject;
            if (session != null)
                session.OnSaveMediaSessionState(sender, e);
            base.OnSaveMediaSessionState(sender, e);
        }

        public override void OnMediaSessionUpdated(object sender, MediaSessionUpdateEventArgs e)
        {
            FMainWindow.OnMediaSessionUpdated(sender, e);
            // As above, the session comes from the event; one that does not handle events is
            // skipped.
            var session = e.Session as ICommunicationEventHanldlerObject;
            if (session != null)
                session.OnMediaSessionUpdated(sender, e);
            base.OnMediaSessionUpdated(sender, e);
        }

        public override void OnChatMessageReceived(object sender, MessagingOperationEventArgs e)
        {
            // A subscription request is normalized first, so ApplySubscriptionRule sees the
            // Contact and the Account and sets the rule before the window and session handlers
            // run; the second normalization in Dispatch then changes nothing.
            if (e.EventMessage != null && e.EventMessage.Action == ServiceActions.SubscriptionRequest)
            {
                NormalizeMessage(e.EventMessage);
                ApplySubscriptionRule(e.EventMessage, e);
            }
            Dispatch(e, h => h.OnChatMessageReceived(sender, e));
            // History is written after the handlers; LogMessage ignores everything except text
            // chat messages, including a null event message.
            LogMessage(e.EventMessage);
            base.OnChatMessageReceived(sender, e);
        }

        /// <summary>
        /// Messaging events go through Dispatch, so each reaches the main window and the session of
        /// its message before the base class.
        /// </summary>
        public override void OnSendInvitationState(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnSendInvitationState(sender, e)); base.OnSendInvitationState(sender, e); }
        public override void OnSendChatMessageState(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnSendChatMessageState(sender, e)); base.OnSendChatMessageState(sender, e); }
        public override void OnSendAcknowledgeState(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnSendAcknowledgeState(sender, e)); base.OnSendAcknowledgeState(sender, e); }
        public override void OnUpdateChatMessageState(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnUpdateChatMessageState(sender, e)); base.OnUpdateChatMessageState(sender, e); }
        public override void OnSendInvitationReplyState(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnSendInvitationReplyState(sender, e)); base.OnSendInvitationReplyState(sender, e); }
        public override void OnPresenceNotified(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnPresenceNotified(sender, e)); base.OnPresenceNotified(sender, e); }
        public override void OnInvitationReceived(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnInvitationReceived(sender, e)); base.OnInvitationReceived(sender, e); }
        public override void OnAcknowledgeReceived(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnAcknowledgeReceived(sender, e)); base.OnAcknowledgeReceived(sender, e); }
        public override void OnInvitationReplyReceived(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnInvitationReplyReceived(sender, e)); base.OnInvitationReplyReceived(sender, e); }
        public override void OnChatMessageUpdateReceived(object sender, MessagingOperationEventArgs e) { Dispatch(e, h => h.OnChatMessageUpdateReceived(sender, e)); base.OnChatMessageUpdateReceived(sender, e); }

        #endregion

        #region Windows

        /// <summary> Nothing edits the styles: this shows the log style in use. </summary>
        public void ShowCssEditWindow() { ShowMessage(SelectedLogStyle, false); }

        /// <summary>
        /// The context menu of a user at the mouse: open a chat, the user's info and, for a contact,
        /// rename, move to a group and remove.
        /// </summary>
        public void ShowUserMenu(User user)
        {
            // Items for chats, renaming, moving and removal appear only for a Contact; any user
            // gets the info item.
            var contact = user as Contact;
            var menu = new ContextMenuStrip();
            if (contact != null)
                menu.Items.Add("Open chat", null, (s, e) => OpenChat(contact));
            menu.Items.Add("User info", null, (s, e) => new UserInfoWindow(user).ShowInfo());
            if (contact != null)
            {
                menu.Items.Add("Rename...", null, (s, e) => RenameContact(contact));
                var move = new ToolStripMenuItem("Move to group");
                // System groups are left out; each item is ticked when the contact already belongs
                // to that group.
                foreach (var group in contact.Owner.Groups.Where(g => !g.IsSystem))
                {
                    // A per-item local, captured by the handler, so each menu item moves the
                    // contact to its own group.
                    var target = group;
                    move.DropDownItems.Add(new ToolStripMenuItem(group.Name, null, (s, e) => MoveContact(contact, target))
                        { Checked = contact.Groups.Contains(group) });
                }
                // The submenu is disabled when the account has no group to offer.
                move.Enabled = move.DropDownItems.Count > 0;
                menu.Items.Add(move);
                menu.Items.Add("Remove...", null, (s, e) => RemoveContact(contact));
            }
            // Shown at the mouse pointer's screen position.
            menu.Show(Cursor.Position);
        }

        /// <summary> Asks the contact's new name (InputDialog), gives it to the service and shows it. </summary>
        public void RenameContact(Contact contact)
        {
            // Cancelling keeps the old name and saves nothing.
            if (InputDialog.Show("Rename " + contact.Login, "Name:", contact.CustomName) != DialogResult.OK)
                return;
            contact.CustomName = InputDialog.Value;
            // The service is told only while the owner is connected; the local name and the
            // accounts file change either way.
            if (contact.Owner.Connected)
                SaveAccountData(contact.Owner, SaveAccountActions.RenameItem, contact);
            // The contacts view is indexed by identifier and gives null for a contact not shown.
            var item = FMainWindow.GetContactsView(contact.Owner)[contact.Identifier];
            if (item != null)
                item.Text = contact.CustomName;
            SaveAccounts();
        }

        /// <summary> Moves the contact to the group, in the list and on the service. </summary>
        public void MoveContact(Contact contact, ContactGroup group)
        {
            // The local list changes first, whether or not the owner is online.
            contact.Owner.MoveContact(contact, group);
            if (contact.Owner.Connected)
                SaveAccountData(contact.Owner, SaveAccountActions.AddToGroup, contact, group);
            var view = FMainWindow.GetContactsView(contact.Owner);
            var item = view[contact.Identifier];
            // The item moves in the view only when both it and the group's node are present.
            if (item != null && view[group.Name] != null)
                view.MoveItem(item, view[group.Name], CustomControls.DropResults.AppendChild);
            SaveAccounts();
        }

        /// <summary>
        /// Asks how to remove the contact (RemoveContactWindow) and carries out the answer: hides it,
        /// or removes it from the list on the service, blocking it and clearing its history if asked.
        /// </summary>
        public RemoveContactResult RemoveContact(Contact contact)
        {
            RemoveContactResult result;
            using (var window = new RemoveContactWindow())
                result = window.Show(contact);
            var account = contact.Owner;
            // None means nothing was chosen: nothing changes and nothing is saved.
            if (result == RemoveContactResult.None)
                return result;
            // The result is a set of flags, e.g. Remove with Block removes the contact from the
            // service list, denies messages, invitations and visibility, and removes it locally
            // with the block flag set.
            if ((result & RemoveContactResult.Clear) != 0)
                FEventLog.RemoveLog(contact, true);
            if ((result & RemoveContactResult.Block) != 0 && account.Connected)
                SetPermissions(account, contact, PolicyRule.Deny, PolicyRule.Deny, PolicyRule.Deny);
            if ((result & RemoveContactResult.Remove) != 0)
            {
                if (account.Connected)
                    SaveAccountData(account, SaveAccountActions.RemoveFromList, contact);
                account.RemoveContact(contact, (result & RemoveContactResult.Block) != 0);
            }
            else
            {
                // Without Remove the contact stays, written back with Visible 0, the same
                // attribute NormalizeMessage sets on unknown senders.
                var xContact = contact.XObject;
                xContact.SetAttributeValue("Visible", 0);
                account.SetXContacts(new XElement("Contacts", xContact), false);
            }
            // The view follows the list: a removed contact leaves it, a hidden one leaves it
            // unless hidden contacts are shown.
            var view = FMainWindow.GetContactsView(account);
            var item = view[contact.Identifier];
            // A hidden contact stays, greyed, while hidden contacts are shown, as the list builds it
            if (item != null && (result & RemoveContactResult.Remove) == 0 && Settings.Default.ShowHiddenContacts)
                item.Hidden = true;
            else if (item != null)
                view.RemoveItem(item);
            // Saved last, after the list and the view agree.
            SaveAccounts();
            return result;
        }

        string SettingsFile { get { return Path.Combine(FDataDir, "Settings.xml"); } }

        /// <summary> Reads the application settings that the data folder keeps: the proxy of the network page. </summary>
        void LoadSettings()
        {
            // A missing file or one without a Network element leaves every proxy value as it was,
            // null at start-up.
            var xNetwork = File.Exists(SettingsFile) ? XElement.Load(SettingsFile).Element("Network") : null;
            if (xNetwork == null)
                return;
            ProxyType = (string)xNetwork.Attribute("ProxyType");
            ProxyHost = (string)xNetwork.Attribute("ProxyHost");
            ProxyPort = (string)xNetwork.Attribute("ProxyPort");
            ProxyUsername = (string)xNetwork.Attribute("ProxyUsername");
            ProxyPassword = (string)xNetwork.Attribute("ProxyPassword");
        }

        /// <summary> Writes the application settings to the data folder. </summary>
        public void SaveSettings()
        {
            // SetAttributeValue with a null value writes no attribute, so unset proxy fields are
            // absent from the file and read back as null.
            var xNetwork = new XElement("Network");
            xNetwork.SetAttributeValue("ProxyType", ProxyType);
            xNetwork.SetAttributeValue("ProxyHost", ProxyHost);
            xNetwork.SetAttributeValue("ProxyPort", ProxyPort);
            xNetwork.SetAttributeValue("ProxyUsername", ProxyUsername);
            xNetwork.SetAttributeValue("ProxyPassword", ProxyPassword);
            // The whole file is rewritten and holds only the Network element.
            new XElement("Settings", xNetwork).Save(SettingsFile);
        }

        /// <summary> The application settings window, opened on the named page (e.g. "Network"). </summary>
        public void ShowSettings(string page)
        {
            // Shown modally; the window is disposed once it closes.
            using (var window = new SettingsWindow(page))
                window.ShowDialog();
        }

        /// <summary> The sign-up wizard of the configuration's driver. </summary>
        public void ShowRegisterAccount(ServiceConfig config)
        {
            // The window is disposed once Start returns.
            using (var window = new RegisterAccountWindow(config))
                window.Start();
        }

        #endregion

        /// <summary> Runs the main window until the program ends, then closes the logs. </summary>
        public void Run()
        {
            // Blocks until the main window closes; everything after it runs at shutdown.
            Application.Run(FMainWindow);
            // The connected accounts are copied to an array before any is logged off, so logging
            // off does not change the sequence being read.
            foreach (var account in FAccounts.Where(a => a.Connected).ToArray())
                account.ServiceDriver.Logoff(account);
            // Accounts are saved after the logoffs, and the event log is shut down last.
            SaveAccounts();
            FEventLog.Shutdown();
        }
    }
}
