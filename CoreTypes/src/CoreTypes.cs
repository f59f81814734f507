/*
 * Defines the enums, data-contract settings and session records, and keyed collections that the
 * rest of the application shares, plus EventLog, which keeps a system event log and per-contact
 * and per-media-session message logs as .xlog files in one directory. The keyed collections index
 * their items by identifier, name, Gsid or operation Id, and their GetItem lookups return null
 * instead of throwing when nothing matches. EventLog caches one auto-flushing StreamWriter per log
 * in a dictionary: Write opens a writer on first use, and the Load and Remove methods close the
 * matching writer before touching its file, so the next Write reopens it. Contact logs are
 * numbered files that roll over to the next index once MaxSize is reached, and GetFilesNames
 * parses those names back to find pages and date ranges. Shutdown closes everything and stops all
 * later writing for the life of the object.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;

using System.Xml.Linq;

using System.Custom;
using System.Custom.Window;

namespace CoreTypes
{
    /***************************************************************************
        
        Enum Types
        
     **************************************************************************/

    public enum ContentType
    {
        /// <summary>
        /// Text is 0 and carries no bit; every later member is a distinct power of two from 1 to
        /// 128.
        /// </summary>
        Text = 0,
        Html = 1,
        Wake = 2,
        Alarm = 4,
        Sound = 8,
        Video = 16,
        RichText = 32,
        Emoticon = 64,
        Animation = 128
    }

    public enum ActionSource
    {
        Unknown,
        User,
        Code
    }

    public enum ErrorReasonCode
    {
        Unknown,
        Timeout,
        Network,
        DriverFault,
        Credentials,
        ExistAlready,
        NotSupported,
        DeliverFailed,
        ServerInternal,
        ServiceFailure,
        EmptyArguments,
        LoggedInAlready,
        InvalidArguments,
        NoMeaningfulResult,
        ConnectionRequired,
        OperationInProgress,
        BadTransport,
        NoStandardFields,
        /// <summary>
        /// The names from here on are aliases that share a value with an earlier member, so
        /// InvalidLogin == Credentials is true, a switch cannot list both, and ToString on such a
        /// value may print either name.
        /// </summary>
        ErrorConnectingToHost = Network,
        CommunicationFailed = Network,
        InvalidParams = InvalidArguments,
        InvalidLogin = Credentials,
        MissingData = EmptyArguments,
        InternalError = DriverFault
    }

    /// <summary>
    /// Members are single bits so several actions combine in one value; for example Add | Move is
    /// 5, and None (0) marks no change.
    /// </summary>
    [Flags]
    public enum ContactsChangedActions
    {
        None = 0,
        Add = 1,
        Modify = 2,
        Move = 4,
        Hide = 8,
        Block = 16,
        Remove = 32,
        RemoveContents = 64
    }

    public enum ContactsState
    {
        Initial,
        Updated,
        StatusUpdated,
        /// <summary>
        /// Enabled is another name for Updated and compares equal to it.
        /// </summary>
        Enabled = Updated
    }

    public enum ContactsSortStyle
    {
        Caption,
        CaptionWidth
    }

    public enum ColorThemeObject
    {
        Menu,
        Area,
        Hint,
        PanelH,
        PanelV,
        Header,
        Header2,
        Button,
        Window,
        AppMenu,
        Pattern,
        MenuItem,
        ToolStrip,
        Background,
        StatusStrip,
        ControlPanel,
        ToolStripButton,
        AppMenuWithToolStrip,
        ToolStripWithAppMenu,
        CL_OWN,
        TableHead,
        SelectControlBackground,
        MainWindowDialog,
        MainWindowDialogBevelLine,
        /// <summary>
        /// Toolbar and ApplicationBackground carry the same values as ToolStrip and Background, so
        /// they select the same theme part.
        /// </summary>
        Toolbar = ToolStrip,
        ApplicationBackground = Background
    }

    /***************************************************************************
 
        Helper Types
    
    **************************************************************************/

    public class PrivacyRuleHelper
    {
        public PrivacyRule Rule { get; set; }

        /// <summary>
        /// Maps Rule to display text; any value outside the four listed cases yields an empty
        /// string rather than an exception.
        /// </summary>
        public string Caption
        {
            get
            {
                switch (Rule)
                {
                    case PrivacyRule.Anyone: 
                        return "Anyone";
                    case PrivacyRule.MyContats:
                        return "My Contats Only";
                    case PrivacyRule.VipContacts:
                        return "Vip Contacts Only";
                    case PrivacyRule.Nobody:
                        return "Nobody";
                    default:
                        return "";
                }
            }
            
        }

        public PrivacyRuleHelper(PrivacyRule rule)
        {
            this.Rule = rule;
        }
    }

    public static class XElementWrapHelper
    {
        public static void ClosePreviosOpenedXmlDocument()
        {
            // An XElement keeps no document open, so there is nothing to close.
        }
    }

    /***************************************************************************
        
        DataContract Types
        
    **************************************************************************/

    [DataContract(Namespace = "CoreTypes")]
    public struct ContactSettings
    {
        /// <summary>
        /// The bool? fields are three-state, so null, true and false are all different values when
        /// Equals compares them.
        /// </summary>
        [DataMember]
        public bool? NewWindow;

        [DataMember]
        public bool? P2PAllowed;

        [DataMember]
        public Color? TextColor;

        [DataMember]
        public Color? NameColor;

        [DataMember]
        public bool? CheckSlang;

        [DataMember]
        public bool? SaveHistory;

        [DataMember]
        public PolicyRule MessageRule;

        [DataMember]
        public PolicyRule InvitationRule;

        [DataMember]
        public PolicyRule VisibilityRule;

        /// <summary>
        /// Compares the four bool? flags and the three policy rules with the lifted == operator,
        /// where two nulls are equal but null and false are not; for example NewWindow null against
        /// NewWindow false makes the two settings unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ContactSettings other = (ContactSettings)obj;
            return (NewWindow == other.NewWindow
                    && P2PAllowed == other.P2PAllowed
                    && CheckSlang == other.CheckSlang
                    && SaveHistory == other.SaveHistory
                    && MessageRule == other.MessageRule
                    && InvitationRule == other.InvitationRule
                    && VisibilityRule == other.VisibilityRule); 
        }

        /// <summary>
        /// Both operators route through Equals, so they compare exactly the fields Equals compares.
        /// </summary>
        public static bool operator ==(ContactSettings a, ContactSettings b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ContactSettings a, ContactSettings b)
        {
            return !a.Equals(b);
        }
    }

    [DataContract(Namespace = "CoreTypes")]
    public class ServiceSession
    {
        /// <summary>
        /// Only the members marked DataMember (Port, Host, Token, Secret) take part in
        /// data-contract serialization; KeepConnection, NodeType and Service stay out of it.
        /// </summary>
        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public decimal Token { get; set; }

        [DataMember]
        public string Secret { get; set; }

        public bool KeepConnection { get; set; }

        public ServiceNodeType NodeType { get; set; }

        public ICommunicationServiceObject Service { get; set; }

        /// <summary>
        /// Sets the four serialized values and turns KeepConnection on; NodeType and Service keep
        /// their defaults until assigned.
        /// </summary>
        public ServiceSession( string host, int port, decimal token, string secret )
        {
            this.Host = host;
            this.Port = port;
            this.Token = token;
            this.Secret = secret;
            this.KeepConnection = true;
        }
    }

    [DataContract(Namespace = "CoreTypes")]
    public class RegistrationInfo
    {
        [DataMember]
        public long RegId { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string Nickname { get; set; }

        [DataMember]
        public string LoginEmail { get; set; }

        [DataMember]
        public string DesiredLogin { get; set; }

        [DataMember]
        public Image HumanCheckImage { get; set; }

        [DataMember]
        public string HumanCheckCode { get; set; }

        [DataMember]
        public string DesiredPassword { get; set; }

        /// <summary>
        /// Without a DataMember attribute, ServiceConfig is not written by the data-contract
        /// serializer.
        /// </summary>
        public ServiceConfig ServiceConfig { get; set; }
    }

    [DataContract(Namespace = "CoreTypes")]
    public class ServiceEntrance
    {
        [DataMember]
        public string Code;

        [DataMember]
        public string Addr;

        [DataMember]
        public string Host;

        [DataMember]
        public ushort Port;

        [DataMember]
        public string Desc;

        [DataMember]
        public string EntranceName;

        [DataMember]
        public ServerType ServerType;

        [DataMember]
        public Collection<ServiceRole> Roles;

        /// <summary>
        /// FailsCount has no DataMember attribute, so it is left out of serialization.
        /// </summary>
        public short FailsCount;

        public ServiceEntrance(string code, ushort port, ServerType type, string host, string name, string desc, bool readOnly)
        {
            this.Code = code;
            this.Port = port;
            this.Host = host;
            this.Desc = desc;
            this.FailsCount = 0;
            this.Addr = "0.0.0.0";
            this.ServerType = type;
            this.EntranceName = name;
        }
    }

    /***************************************************************************
        
        BusinessObject Types
        
    **************************************************************************/

    public class AccountSet : KeyedCollection<string, Account>
    {
        /// <summary>
        /// Accounts are keyed by Identifier, so two accounts with the same Identifier cannot both
        /// be held; the base Add throws on a duplicate key.
        /// </summary>
        public AccountSet()
            : base()
        {

        }

        protected override string GetKeyForItem(Account item)
        {
            return item.Identifier;
        }

        /// <summary>
        /// Returns null for a null id or a missing key. Dictionary is null until the first item is
        /// added, because KeyedCollection builds its lookup table lazily, hence the check before
        /// TryGetValue.
        /// </summary>
        public Account GetItemById(string id) 
        {
            if (id == null)
                return null;

            Account acc = null;
            if (Dictionary != null)
                Dictionary.TryGetValue(id, out acc);

            return acc;
        }
    }

    public class ContactList : KeyedCollection<string, Contact>
    {
        public ContactList()
            : base()
        {

        }

        /// <summary>
        /// Same lookup as AccountSet.GetItemById, keyed by Contact.Identifier.
        /// </summary>
        public Contact GetItemById(string id)
        {
            if (id == null)
                return null;

            Contact contact = null;
            if (Dictionary != null)
                Dictionary.TryGetValue(id, out contact);

            return contact;
        }

        protected override string GetKeyForItem(Contact item)
        {
            return item.Identifier;
        }
    }

    public class ColorThemes : KeyedCollection<string, ColorTheme>
    {
        public ColorThemes()
            : base()
        {

        }

        public ColorTheme GetItemById(string id)
        {
            if (id == null)
                return null;

            ColorTheme theme = null;
            if (Dictionary != null)
                Dictionary.TryGetValue(id, out theme);

            return theme;
        }

        /// <summary>
        /// Themes are keyed by Name, so GetItemById expects a theme name.
        /// </summary>
        protected override string GetKeyForItem(ColorTheme item)
        {
            return item.Name;
        }
    }

    public class MediaSessionSet : KeyedCollection<string, IMediaSession>
    {
        /// <summary>
        /// When true, the set holds at most one session for each combination of runtime type name
        /// and subtype.
        /// </summary>
        private bool FExclusiveTypes;

        public MediaSessionSet(bool exclusiveTypes)
            : base()
        {
            this.FExclusiveTypes = exclusiveTypes;
        }

        private bool ExclusiveTypes
        {
            get { return this.FExclusiveTypes; }
        }
        
        protected override string GetKeyForItem(IMediaSession item)
        {
            return item.Gsid;
        }

        /// <summary>
        /// Adds the session only if its Gsid is not already present and, for an exclusive set, no
        /// session with the same type name and subtype exists; for example a second session of the
        /// same class and subtype returns false even with a new Gsid. The result tells the caller
        /// whether the add happened.
        /// </summary>
        public bool AddItem(string key, IMediaSession newItem) 
        {
            if (GetItemById(newItem.Gsid) == null)
                if (!ExclusiveTypes || GetItemByFullType(newItem.GetType().Name, newItem.Subtype) == null)
                {
                    base.Add(newItem);
                    return true;
                }
            
            return false;
        }

        public IMediaSession GetItemById(string gsid) 
        {
            if (gsid == null)
                return null;

            IMediaSession session = null;
            if (base.Dictionary != null)
                base.Dictionary.TryGetValue(gsid, out session);

            return session;
        }

        /// <summary>
        /// Matches on GetType().Name, the short class name without namespace, and returns the first
        /// match in collection order or null.
        /// </summary>
        public IMediaSession GetItemByFullType(string typeName, SessionSubtype subtype)
        {
            return (from session in this
                     where session.GetType().Name == typeName && session.Subtype == subtype
                     select session)
                     .FirstOrDefault();
        }

        /// <summary>
        /// ChangeItemKey runs while the session still reports its old Gsid, because the collection
        /// finds the stored entry through the item's current key; assigning Gsid first would make
        /// that lookup fail. It throws if the session is not in this set.
        /// </summary>
        public bool ChangeSessionGsid(IMediaSession session, string newGsid)
        {
            base.ChangeItemKey(session, newGsid);
            session.Gsid = newGsid;
            return true;
        }
    }

    public class NetworkOperationSet : KeyedCollection<string, NetworkOperation>
    {
        public NetworkOperationSet()
            : base()
        {

        }

        /// <summary>
        /// Lowers both sides, so names match regardless of case.
        /// </summary>
        public bool ContainsName(string name)
        {
            return ((from op in this where op.Name.ToLower() == name.ToLower() select op).Count() > 0);
        }

        /// <summary>
        /// Operations are keyed by Id.ToString(); an Id already present yields false instead of the
        /// exception the base Add would raise.
        /// </summary>
        public bool AddItem(NetworkOperation item)
        {
            if (base.Contains(item.Id.ToString()))
                return false;

            base.Add(item);
            return true;
        }

        public NetworkOperation GetItemById(string id) 
        {
            if (id == null)
                return null;

            NetworkOperation op = null;
            if (Dictionary != null)
                Dictionary.TryGetValue(id, out op);

            return op;
        }

        /// <summary>
        /// Returns null for a null name; otherwise the first operation whose name matches ignoring
        /// case.
        /// </summary>
        public NetworkOperation GetItemByName(string name)
        {
            if (name == null)
                return null;

            return (from op in this
                    where op.Name.ToLower() == name.ToLower()
                    select op)
                   .FirstOrDefault();
        }

        protected override string GetKeyForItem(NetworkOperation item)
        {
            return item.Id.ToString();
        }
    }

    /***************************************************************************
        
        EventLog Class
        
    **************************************************************************/

    public class EventLog
    {
        /// <summary>
        /// Always ends with exactly one directory separator, so file names are appended to it
        /// directly.
        /// </summary>
        private string FLogsDir;
        /// <summary>
        /// Set by Shutdown and never cleared; the create and write paths check it and return
        /// without doing anything afterwards.
        /// </summary>
        private bool FShutdowned;

        /// <summary>
        /// Writer for Sys.xlog, opened lazily by Write(SystemEvent) and closed by CloseAll,
        /// ClearSystemLog and LoadSystemLog.
        /// </summary>
        private StreamWriter FEventWriter;
        /// <summary>
        /// One cached writer per contact log and per media session log; contact entries use the key
        /// "contact identifier&lt;-&gt;owner identifier" and session entries use the Gsid, so every
        /// Get, Create and Close method must build the same key.
        /// </summary>
        private Dictionary<string, StreamWriter> FMessageWriters = new Dictionary<string, StreamWriter>();

        /// <summary>
        /// Trims trailing separators and appends one, so "logs/" and "logs" both become "logs/"
        /// when '/' is the separator; the directory is created if absent.
        /// </summary>
        public EventLog(string dir)
        {
            this.FLogsDir = dir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(FLogsDir);
        }

        public string LogsDir
        {
            get { return FLogsDir; }
            // A new directory first closes every open writer, since they point at files in the old
            // directory; later writes reopen them under the new one. Setting the same path after
            // normalization does nothing.
            set 
            {
                value = value.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (FLogsDir == value)
                    return;

                CloseAll();

                Directory.CreateDirectory(value);
                FLogsDir = value;
            }
        }

        /// <summary>
        /// Size limit in bytes, compared with FileInfo.Length: a contact log at or above it rolls
        /// over to the next numbered file, and a session log at or above it is started again from
        /// empty.
        /// </summary>
        public static int MaxSize
        {
            get
            {
                return 100000;
            }
        }

        /***********************************************************************
            
            Private Methods
        
         **********************************************************************/

        private void CloseSystemLog()
        {
            if (FEventWriter != null)
            {
                FEventWriter.Close();
                FEventWriter.Dispose();
                FEventWriter = null;
            }
        }

        /// <summary>
        /// Appends to Sys.xlog with AutoFlush on, so each event reaches the file as soon as it is
        /// written.
        /// </summary>
        private void CreateSystemLog()
        {
            if (FShutdowned)
                return;

            FEventWriter = new StreamWriter(LogsDir + "Sys.xlog", true);
            FEventWriter.AutoFlush = true;
        }

        /// <summary>
        /// Disposes and forgets the cached writer for this contact pair, if any, so the file is
        /// released and the next write goes through CreateWriter again.
        /// </summary>
        private void CloseWriter(Contact contact)
        {
            StreamWriter writer;

            string key = contact.Identifier + "<->" + contact.Owner.Identifier;
            if (FMessageWriters.TryGetValue(key, out writer))
            {
                writer.Close();
                writer.Dispose();

                FMessageWriters.Remove(key);
            }
        }

        private void CloseWriter(MediaSession session)
        {
            StreamWriter writer;
            
            string key = session.Gsid;
            if (FMessageWriters.TryGetValue(key, out writer))
            {
                writer.Close();
                writer.Dispose();

                FMessageWriters.Remove(key);
            }
        }

        private StreamWriter GetWriter(Contact contact)
        {
            StreamWriter writer;
            string key = contact.Identifier + "<->" + contact.Owner.Identifier;
            FMessageWriters.TryGetValue(key, out writer);
            return writer;
        }

        private StreamWriter GetWriter(MediaSession session)
        {
            StreamWriter writer;            
            string key = session.Gsid;
            FMessageWriters.TryGetValue(key, out writer);
            return writer;
        }

        /// <summary>
        /// Resolves filename inside LogsDir and checks that the result's directory equals the logs
        /// directory itself, found by resolving the probe name "_" there; a name such as
        /// "..\x.xlog" resolves to another directory and raises ArgumentException. The comparison
        /// ignores case.
        /// </summary>
        private string GetLogPath(string filename)
        {
            string path = Path.GetFullPath(LogsDir + filename);
            string dir = Path.GetDirectoryName(Path.GetFullPath(LogsDir + "_"));

            if (!string.Equals(Path.GetDirectoryName(path), dir, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid log file name: " + filename);

            return path;
        }

        /// <summary>
        /// Collects top-level .xlog files whose lowercased names contain the account's filename
        /// token followed by ").[", the marker that closes the owner part of a contact log name
        /// built by EvalLogFileName.
        /// </summary>
        private Collection<string> RetrieveLogFiles(Account account)
        {
            string[] files = Directory.GetFiles(FLogsDir, "*.xlog", SearchOption.TopDirectoryOnly);
            Collection<string> result = new Collection<string>();

            string token = User.GetUserFilenameToken(account) + ").[";
            foreach (string path in files)
                if (Path.GetFileName(path).ToLower().Contains(token.ToLower()))
                    result.Add(path);

            return result;
        }

        /// <summary>
        /// A session log is the single file "&lt;Gsid&gt;.xlog". It is appended to only when it
        /// exists and is below MaxSize; otherwise the writer opens without append and starts the
        /// file empty. Any earlier writer for the Gsid is closed first so the file is not opened
        /// twice.
        /// </summary>
        private StreamWriter CreateWriter(MediaSession session)
        {
            if (FShutdowned)
                return null;

            CloseWriter(session);

            string filename = session.Gsid + ".xlog";
            FileInfo info = new FileInfo(GetLogPath(filename));

            StreamWriter writer = new StreamWriter(
                info.FullName, info.Exists && info.Length < EventLog.MaxSize);

            writer.AutoFlush = true;
            return FMessageWriters[session.Gsid] = writer;
        }

        /// <summary>
        /// Picks the contact's highest-numbered log, or index 0 with a newly built name when none
        /// exists. With ifAlive set, the log is reopened only if it exists and TimeSpan.Days since
        /// its last write is at most 2, so three whole days or more returns null and Write drops
        /// the message. A file at MaxSize or larger moves to the next index, e.g. from "[4]" to
        /// "[5]", and an existing file with that new name raises an exception.
        /// </summary>
        private StreamWriter CreateWriter(Contact contact, bool ifAlive)
        {
            if (FShutdowned)
                return null;

            CloseWriter(contact);

            Dictionary<int, string> names = GetFilesNames(contact, DateTime.MinValue, DateTime.MaxValue);
            int index = (names.Count > 0 ? names.Keys.Max() : 0);

            string filename = "";
            if (!names.TryGetValue(index, out filename))
                filename = EvalLogFileName(contact, index);

            FileInfo info = new FileInfo(GetLogPath(filename));

            if (ifAlive) // if its last use time has no running close 
                if (!info.Exists || DateTime.UtcNow.Subtract(info.LastWriteTimeUtc).Days > 2)
                    return null;

            if (info.Exists && info.Length >= EventLog.MaxSize)
            {
                filename = EvalLogFileName(contact, ++index);
                if (File.Exists(GetLogPath(filename)))
                    throw new ApplicationException("This name of the log file already exist: " + filename);
            }

            StreamWriter writer = new StreamWriter(GetLogPath(filename), true);
            writer.AutoFlush = true;
            // The writer is cached under the same contact-pair key that GetWriter and CloseWriter
            // build.
            return FMessageWriters[contact.Identifier + "<->" + contact.Owner.Identifier] = writer;
        }

        /***********************************************************************
            
            Public Methods
        
         **********************************************************************/

        public void CloseAll()
        {
            // Releases every message log and the system log but leaves FShutdowned unset, so later
            // writes reopen files on demand.
            foreach (var writer in FMessageWriters.Values)
            {
                writer.Close();
                writer.Dispose();
            }

            FMessageWriters.Clear();

            CloseSystemLog();
        }

        /// <summary>
        /// After CloseAll the flag stops all further writer creation and writes; nothing in this
        /// class resets it.
        /// </summary>
        public void Shutdown()
        {
            CloseAll();
            this.FShutdowned = true;
        }

        public void ClearSystemLog()
        {
            CloseSystemLog();

            // The writer is closed first and the trash move is delayed 500 ms, so the file handle
            // is released before the shell moves it.
            // A log with no file leaves nothing to move.
            DelayedAction.Do(delegate()
            {
                if (File.Exists(LogsDir + "Sys.xlog"))
                    Shell.MoveToTrash(LogsDir + "Sys.xlog");
            }, 500);
        }

        /// <summary>
        /// Closes the system writer so the file can be read, then wraps its contents in one
        /// "&lt;log&gt;" root element; a missing file gives "&lt;log&gt;&lt;/log&gt;". The next
        /// Write(SystemEvent) reopens the writer.
        /// </summary>
        public string LoadSystemLog()
        {
            CloseSystemLog();
            return "<log>" 
                + (File.Exists(LogsDir + "Sys.xlog") 
                ? File.ReadAllText(LogsDir + "Sys.xlog") 
                : "")
                + "</log>";
        }

        /// <summary>
        /// Counts the contact's numbered log files across all dates.
        /// </summary>
        public int GetFilesCount(Contact contact)
        {
            return GetFilesNames(contact, DateTime.MinValue, DateTime.MaxValue).Count;
        }

        /// <summary>
        /// A session log is the single "&lt;Gsid&gt;.xlog" file, so the count is fixed at one.
        /// </summary>
        public int GetFilesCount(MediaSession session)
        {
            return 1;
        }

        /// <summary>
        /// Closes the cached writer before removing so the file is not in use, then moves each
        /// numbered file to the trash or deletes it, as trash selects.
        /// </summary>
        public void RemoveLog(Contact contact, bool trash)
        {
            CloseWriter(contact);

            Dictionary<int, string> names = GetFilesNames(contact, DateTime.MinValue, DateTime.MaxValue);
            foreach (string filename in names.Values)
                if (trash)
                    Shell.MoveToTrash(LogsDir + filename);
                else
                    File.Delete(LogsDir + filename);
        }

        /// <summary>
        /// Closes the writers of every contact of the account, then removes each file matched by
        /// RetrieveLogFiles, trashing or deleting as trash selects.
        /// </summary>
        public void RemoveLogs(Account account, bool trash)
        {
            foreach (Contact contact in account.Contacts)
                CloseWriter(contact);

            RetrieveLogFiles(account).ForEach(delegate(string path)
            {
                if (trash)
                    Shell.MoveToTrash(path);
                else
                    File.Delete(path);
            });
        }

        /// <summary>
        /// Returns the name one past the highest existing index, or index 0 when the contact has no
        /// logs; existing indexes 0, 1 and 4 give the "[5]" name.
        /// </summary>
        public string EvalNextLogFileName(Contact contact)
        {
            Dictionary<int, string> names = GetFilesNames(contact, DateTime.MinValue, DateTime.MaxValue);
            return EvalLogFileName(contact, names.Count > 0 ? names.Keys.Max() + 1 : 0);
        }

        /// <summary>
        /// Builds "&lt;contact text&gt; (&lt;owner identifier&gt;).[&lt;index&gt;].xlog"; a
        /// negative index leaves only "&lt;contact text&gt; (&lt;owner identifier&gt;)". Each ':'
        /// becomes a space, so contact text "a:b" with owner "o" and index 2 gives "a b
        /// (o).[2].xlog".
        /// </summary>
        public string EvalLogFileName(Contact contact, int index)
        {
            string filename =
                contact.ToString() + " (" + contact.Owner.Identifier + ")"
                + (index < 0 ? "" : ".[" + index + "].xlog");

            return filename.Replace(':', ' ');
        }

        /// <summary>
        /// Splits each top-level .xlog name at its last "(", last ").[" and last ".[" into contact
        /// part, owner part and index. A file counts when the index parses as an integer and the
        /// contact and owner parts contain the matching filename tokens, compared in lower case,
        /// and its last write date lies between d1 and d2 in UTC. The result maps index to file
        /// name; two files with the same index keep the one scanned last.
        /// </summary>
        public Dictionary<int, string> GetFilesNames(Contact contact, DateTime d1, DateTime d2)
        {
            IEnumerable<string> files = Directory.GetFiles(FLogsDir, "*.xlog", SearchOption.TopDirectoryOnly);
            Dictionary<int, string> result = new Dictionary<int, string>();

            int index = 0;
            string filename, prefix, suffix;

            string contactToken = User.GetUserFilenameToken(contact).ToLower();
            string ownerToken = User.GetUserFilenameToken(contact.Owner).ToLower();

            foreach (string path in files)
            {
                filename = Path.GetFileName(path);

                prefix = filename.SubstrBeforeLast("(").ToLower();
                suffix = filename.SubstrAfterLast("(").SubstrBeforeLast(").[").ToLower();

                if (int.TryParse(filename.SubstrAfterLast(".[").SubstrBeforeLast("]"), out index)
                    && prefix.Contains(contactToken)
                    && suffix.Contains(ownerToken))
                {
                    // Only the date part is kept, so d2 set to midnight of a day still includes
                    // files written later that day.
                    DateTime datetime = File.GetLastWriteTime(path).ToUniversalTime().Date;

                    if (datetime >= d1.ToUniversalTime() && datetime <= d2.ToUniversalTime())
                        result[index] = filename;
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the system log on first use; each event is written as its ToString() text followed
        /// by CRLF.
        /// </summary>
        public void Write(SystemEvent @event)
        {
            if(FShutdowned)
                return;

            if (FEventWriter == null)
                CreateSystemLog();

            FEventWriter.Write(@event.ToString() + "\r\n");
        }

        /// <summary>
        /// Messages with no media session or in a personal session go to the other party's contact
        /// log: the recipient for outgoing messages, the sender for incoming ones. When
        /// CreateWriter returns null, as with ifAlive on a stale or missing log, the message is
        /// dropped. Other messages go to the session's own log, opened on demand.
        /// </summary>
        public void Write(ServiceMessage message, bool ifAlive)
        {
            if (FShutdowned)
                return;

            StreamWriter writer = null;
            if (message.MediaSession == null || message.MediaSession.IsPersonal)
            {
                Contact contact = (message.IsOutgoing 
                    ? message.Recipient as Contact : message.Sender as Contact);

                writer = GetWriter(contact);
                if (writer == null)
                    writer = CreateWriter(contact, ifAlive);

                if (writer == null)
                    return;
            }
            else 
            {
                MediaSession session = (message.MediaSession as MediaSession);
                
                writer = GetWriter(session);
                if (writer == null)
                    writer = CreateWriter(session);
            }

            // Each entry is the message's XML followed by CRLF, so a log file is a run of elements
            // with no common root; the Load methods add the "<log>" wrapper.
            writer.Write(message.XObject.ToString() + "\r\n");
        }

        /// <summary>
        /// Closes the cached writer so the file can be read, then returns page pageIndex wrapped in
        /// "&lt;log&gt;", or null when no file has that index. The next write reopens the writer
        /// through CreateWriter.
        /// </summary>
        public string Load(Contact contact, int pageIndex)
        {
            CloseWriter(contact); 

            Dictionary<int, string> dict = GetFilesNames(contact, DateTime.MinValue, DateTime.MaxValue);

            string filename = "";
            if (!dict.TryGetValue(pageIndex, out filename))
                return null;

            return "<log>" + File.ReadAllText(LogsDir + filename) + "</log>";
        }

        /// <summary>
        /// Closes the session's writer and reads its single "&lt;Gsid&gt;.xlog" file;
        /// File.ReadAllText throws when that file does not exist.
        /// </summary>
        public string Load(MediaSession session, int pageIndex)
        {
            CloseWriter(session);

            string filename = session.Gsid + ".xlog";

            return "<log>" + File.ReadAllText(GetLogPath(filename)) + "</log>";
        }

        /// <summary>
        /// Reads up to count files from the highest index down, then reverses them so the text
        /// comes out in ascending index order; a count of zero or less is treated as one. With
        /// files 0 to 5 and count 3, files 3, 4 and 5 are joined in that order. Returns null when
        /// the contact has no logs.
        /// </summary>
        public string Load(Contact contact, int count, bool fromEnd)
        {
            CloseWriter(contact);

            Dictionary<int, string> dict = GetFilesNames(contact, DateTime.MinValue, DateTime.MaxValue);

            var ks = dict.OrderByDescending(pair => pair.Key);
            List<string> list = new List<string>();

            if (count <= 0)
                count = 1;

            foreach (KeyValuePair<int, string> pair in ks)
            {
                if (count == 0)
                    break;
                
                list.Add(File.ReadAllText(LogsDir + pair.Value));
                count--;
            }

            list.Reverse();

            if (list.Count <= 0)
                return null;

            return "<log>" + list.Join("\r\n") + "</log>";
        }

        /// <summary>
        /// Joins every file whose last write date falls in the range, in ascending index order,
        /// inside one "&lt;log&gt;" element; returns null when none match.
        /// </summary>
        public string Load(Contact contact, DateTime begin, DateTime end)
        {            
            CloseWriter(contact);

            var dict = GetFilesNames(contact, begin, end);

            var ks = dict.OrderBy(pair => pair.Key);
            List<string> list = new List<string>();

            foreach (KeyValuePair<int, string> pair in ks)
                list.Add(File.ReadAllText(LogsDir + pair.Value));

            if (list.Count <= 0)
                return null;

            return "<log>" + list.Join("\r\n") + "</log>";
        }
    }

    /***************************************************************************
        
        Interfaces Types
        
    **************************************************************************/

    public interface IBaseCommunicator : ICommunicationServiceObject, ICommunicationEventObject
    {
        string AppName { get; }

        string ProxyType { get; set; }
        string ProxyHost { get; set; }
        string ProxyPort { get; set; }
        string ProxyUsername { get; set; }
        string ProxyPassword { get; set; }

        EventLog EventLog { get; }
        int InstanceNumber { get; }

        AccountSet Accounts { get; }
        ColorTheme ColorTheme { get; set; }

        IMainWindow MainWindow { get; }

        Account CurrentAccount { get; set; }

        string SelectedLogStyle { get; }
        string SelectedMessageTemplate { get; }

        ToolStripRenderMode RenderMode { get; set; }

        SortedList<string, Image> ContactsViewImages { get; }
        Dictionary<Type, MediaSessionTypeInfo> SupportedMediaSessionTypes { get; }

        event PropertyChangedEventHandler PropertyChanged;

        void OptimizeMemorySize();
        void NormalizeMessage(ServiceMessage message);

        void Log(Exception error, bool save);

        ContactGroup AddContactGroup(string name, string parent, Account owner);

        void ShowCssEditWindow();
        void ShowUserMenu(User user);
        void ShowSettings(string page);
        void ShowMessage(string message, bool once);
        void ShowRegisterAccount(ServiceConfig config);
        void ShowError(string message, Exception error);

        /// <summary>
        /// One overload creates a session from a type name with an owner contact, the other from a
        /// MediaSessionTypeInfo with invited users and a hosting type.
        /// </summary>
        IMediaSession CreateMediaSession(
            string typeName, Account account, Contact owner,
            SessionVisibility visibility, ServiceSession hostingSession, 
            SessionSubtype subtype);

        IMediaSession CreateMediaSession(
            MediaSessionTypeInfo typeInfo, Account owner, IEnumerable<User> invitedUsers,
            SessionVisibility visibility, SessionHostingType hostingType, 
            ServiceSession hostingSession, SessionSubtype subtype);

        void DrawTheme(ColorTheme theme, Graphics g, Rectangle r, ColorThemeObject t);
    }

    public interface ICommunicationEventHanldlerObject
    {
        void OnLogonState(object sender, NetworkOperationEventArgs e);
        void OnSeekUsersState(object sender, NetworkOperationEventArgs e);
        void OnDropAccountState(object sender, NetworkOperationEventArgs e);
        void OnSyncContactsState(object sender, NetworkOperationEventArgs e);
        void OnCreateAccountState(object sender, NetworkOperationEventArgs e);
        void OnSaveMediaSessionState(object sender, SaveMediaSessionEventArgs e);
        void OnNotifyPresenceState(object sender, NetworkOperationEventArgs e);
        void OnRequestUserInfoState(object sender, NetworkOperationEventArgs e);
        void OnSaveAccountDataState(object sender, SaveAccountDataEventArgs e);
        void OnLoadAccountDataState(object sender, NetworkOperationEventArgs e);
        void OnSendInvitationState(object sender, MessagingOperationEventArgs e);
        void OnSendChatMessageState(object sender, MessagingOperationEventArgs e);
        void OnSendAcknowledgeState(object sender, MessagingOperationEventArgs e);
        void OnUpdateChatMessageState(object sender, MessagingOperationEventArgs e);
        void OnSendInvitationReplyState(object sender, MessagingOperationEventArgs e);
        void OnPresenceNotified(object sender, MessagingOperationEventArgs e);
        void OnInvitationReceived(object sender, MessagingOperationEventArgs e);
        void OnChatMessageReceived(object sender, MessagingOperationEventArgs e);
        void OnAcknowledgeReceived(object sender, MessagingOperationEventArgs e);
        void OnMediaSessionUpdated(object sender, MediaSessionUpdateEventArgs e);
        void OnRetriveHistoryProgress(object sender, RetriveHistoryEventArgs e);
        void OnInvitationReplyReceived(object sender, MessagingOperationEventArgs e);
        void OnChatMessageUpdateReceived(object sender, MessagingOperationEventArgs e);
    }

    /***************************************************************************
        
        Internal Types
        
    **************************************************************************/

    [DataContract(Namespace = "CoreTypes")]
    public struct AccountSettings
    {
        /// <summary>
        /// Every field is a DataMember, and as a value type the whole settings set is copied on
        /// assignment.
        /// </summary>
        [DataMember]
        public int LogonDelay;

        [DataMember]
        public int NATimeout;

        [DataMember]
        public int AwayTimeout;

        [DataMember]
        public StatusCodes StartupStatus;

        [DataMember]
        public PolicyRule MyContactMessageRule;

        [DataMember]
        public PolicyRule MyContactInvitationRule;

        [DataMember]
        public PolicyRule VipContactInvitationRule;

        [DataMember]
        public PolicyRule UnknownUserMessageRule;

        [DataMember]
        public PolicyRule UnknownUserInvitationRule;
    }
}
