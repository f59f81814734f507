/*
 * Exercises the core types against real files in fresh temporary folders, using a test driver. It
 * covers the event log's system log and per-contact pages, the moving of cleared logs to a
 * freedesktop trash redirected into a temp folder, round trips of accounts and contacts through
 * XML, binary serialization of messages, the driver's operation table with its timeout and
 * in-progress checks, e-mail validation, and status names and images. A static constructor
 * registers a fake image resource manager once, before any test. Each test builds its own objects,
 * apart from the shared driver used for configurations.
 */
using System;
using System.Custom.Window;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Linq;
using CoreTypes;
using Xunit;

namespace Tests
{
    // CoreTypes: event log, contact history, account and contact XML, statuses, error paths; needs DISPLAY.
    public class CoreTypesTests
    {
        // The program registers its images with ResourceWrapper; here each image is a bitmap as wide as its name.
        class Images : ResourceManager
        {
            /// <summary>
            /// Only names starting with Status, plus Earth_16, get an image; any other name gives
            /// null.
            /// </summary>
            public override object GetObject(string name) { return name.StartsWith("Status") || name == "Earth_16" ? new Bitmap(name.Length, 1) : null; }
            public override object GetObject(string name, CultureInfo culture) { return GetObject(name); }
        }

        // A driver doing nothing but what CommunicationServiceObjectBase itself does.
        static readonly TestDriver drv;
        /// <summary>
        /// A static constructor runs once, before the first test touches the class, so
        /// ResourceWrapper sees these images in every test.
        /// </summary>
        static CoreTypesTests() { ResourceWrapper.AddResourceManager(new Images(), false); drv = new TestDriver(null); }

        static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "coretypes-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // The freedesktop trash that Shell.MoveToTrash uses on Linux, moved into a temp folder
        // (SystemCustomTests moves it too, so it is read again where it matters).
        static string UseTempTrash()
        {
            // Trash() is evaluated after the variable is set, because LocalApplicationData follows
            // XDG_DATA_HOME on Linux.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", TempDir());
            return Trash();
        }

        static string Trash() { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash", "files"); }

        /// <summary>
        /// Carol is hidden and sits in group Close, which is nested in Friends. Bob belongs to two
        /// groups written as braced names and has two colors, one in hex and one named. The
        /// round-trip test checks each of these.
        /// </summary>
        const string XContacts = @"<Contacts Version='7' DefaultGroup='Work'>
            <Group Name='Friends'><Group Name='Close'><Contact Login='carol@localhost' CustomName='Caz' Visible='0'/></Group></Group>
            <Group Name='Work'/>
            <Contact Login='bob@localhost' Nickname='Bob' Groups='{Friends} {Work}'><Settings NameColor='#123456' TextColor='Red'/></Contact>
          </Contacts>";

        static Account NewAccount()
        {
            var account = new Account("xmpp:Alice@localhost", "Alice Smith", drv.GetConfig("Home"));
            account.SetXContacts(XElement.Parse(XContacts), false);
            return account;
        }

        [Fact]
        public void EventLogWritesReadsAndClearsSystemEvents()
        {
            UseTempTrash();
            var dir = TempDir();
            var log = new EventLog(Path.Combine(dir, "a"));
            log.Write(new SystemEvent("Info", "10:00", "started", null));
            Assert.True(File.Exists(Path.Combine(dir, "a", "Sys.xlog")));
            // Changing LogsDir sends the next write to the new folder, which then gets its own
            // Sys.xlog.
            log.LogsDir = Path.Combine(dir, "b");
            log.Write(new SystemEvent("Error", "10:01", "a < b & c", "at Main()"));
            var sys = Path.Combine(dir, "b", "Sys.xlog");
            Assert.True(File.Exists(sys));

            var ev = new SystemEvent(XElement.Parse(log.LoadSystemLog()).Elements().Single());
            Assert.Equal("Error", ev.Title);
            // The text with < and & comes back unchanged, so the writer escaped it as XML.
            Assert.Equal("a < b & c", ev.Message);
            Assert.Equal("10:01", ev.DateTime);

            // the log goes to the trash on a WinForms timer
            log.ClearSystemLog();
            var watch = Stopwatch.StartNew();
            // DoEvents pumps the message loop so the WinForms timer can fire; the loop ends when
            // the file is gone or after 5 seconds.
            while (File.Exists(sys) && watch.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            Assert.Equal("<log></log>", log.LoadSystemLog());
            Assert.True(File.Exists(Path.Combine(Trash(), "Sys.xlog")));

            // a log with no file is cleared as well
            log.ClearSystemLog();
            watch.Restart();
            // With no file to move, the loop simply pumps for 700 ms so any timer can fire, and
            // the log must still read empty.
            while (watch.ElapsedMilliseconds < 700)
                Application.DoEvents();
            Assert.Equal("<log></log>", log.LoadSystemLog());
        }

        [Fact]
        public void ContactHistoryLoadsBackByCountAndByDateAndIsRemoved()
        {
            var trash = UseTempTrash();
            var account = NewAccount();
            var bob = account.GetContact("xmpp:bob@localhost");
            var log = new EventLog(TempDir());
            log.Write(new ChatMessage(new string('x', EventLog.MaxSize), bob, account, null), false);
            // the writer is closed by a read; the full first page makes the next write open page 1
            log.CloseAll();
            var reply = new ChatMessage("hi", account, bob, null);
            reply.Recipients = new[] { bob.ToString(), "Carol xmpp:carol@localhost" };
            log.Write(reply, false);
            Assert.Equal(2, log.GetFilesCount(bob));
            // Page 0 is dated ten days back so the date ranges below can tell the pages apart:
            // -2..+2 days finds only the reply, -12..-8 only the long message, and -30..-20 finds
            // nothing, which gives null.
            File.SetLastWriteTime(Path.Combine(log.LogsDir, log.EvalLogFileName(bob, 0)), DateTime.Now.AddDays(-10));

            // Each loaded text is cut to its first two characters, so the long message reads as
            // xx.
            Func<string, string[]> texts = xml => XElement.Parse(xml).Elements()
                .Select(x => ((ChatMessage)ServiceMessage.Create(x)).Text.Substring(0, 2)).ToArray();
            // A count of 1 gives only the newest message; a count of 5 gives both, oldest first.
            Assert.Equal(new[] { "hi" }, texts(log.Load(bob, 1, true)));
            Assert.Equal(new[] { "xx", "hi" }, texts(log.Load(bob, 5, true)));
            Assert.Equal(new[] { "hi" }, texts(log.Load(bob, DateTime.Now.AddDays(-2), DateTime.Now.AddDays(2))));
            Assert.Equal(new[] { "xx" }, texts(log.Load(bob, DateTime.Now.AddDays(-12), DateTime.Now.AddDays(-8))));
            Assert.Null(log.Load(bob, DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-20)));
            var loaded = ServiceMessage.Create(XElement.Parse(log.Load(bob, 1, true)).Elements().Single());
            // Both recipients, including the one written as a name followed by an address, survive
            // the write and the read back.
            Assert.Equal(reply.Recipients, loaded.Recipients);

            // removing the account's logs without the trash deletes them
            log.RemoveLogs(account, false);
            Assert.Equal(0, log.GetFilesCount(bob));
            // The trash folder was never created, so nothing was moved there.
            Assert.False(Directory.Exists(trash));
        }

        [Fact]
        public void AccountAndContactsRoundTripThroughXml()
        {
            var account = NewAccount();
            account.PublicMessage = "at work";
            var settings = account.Settings;
            settings.AwayTimeout = 300;
            settings.StartupStatus = StatusCodes.Offline;
            account.Settings = settings;

            // as the accounts file is read back: the configuration is found by the name in Transport
            var xAccount = account.XObject;
            // Transport holds ';'-separated parts; the third is the configuration name, and
            // looking it up must give back the same configuration object.
            var config = drv.GetConfig(((string)xAccount.Attribute("Transport")).Split(';')[2]);
            Assert.Same(account.ServiceConfig, config);
            var copy = new Account(account.Identifier, xAccount, config);
            copy.SetXContacts(account.GetXContacts(), false);

            Assert.Equal("Alice Smith", copy.Nickname);
            Assert.Equal("at work", copy.PublicMessage);
            Assert.Equal(300, copy.Settings.AwayTimeout);
            Assert.Equal(StatusCodes.Offline, copy.Settings.StartupStatus);
            Assert.Equal(7, copy.ContactsVersion);
            Assert.Equal("Work", copy.DefaultGroup.Name);
            Assert.Equal("Friends", copy.Groups.Single(g => g.Name == "Close").ParentName);

            var bob = copy.GetContact("xmpp:bob@localhost");
            Assert.Equal("Bob", bob.Nickname);
            Assert.Equal(new[] { "Friends", "Work" }, bob.Groups.Select(g => g.Name));
            // #123456 is read as red 0x12, green 0x34 and blue 0x56; ToArgb compares the colors by
            // value, not by name.
            Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56).ToArgb(), bob.Settings.NameColor.Value.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bob.Settings.TextColor.Value.ToArgb());
            var carol = copy.GetContact("xmpp:carol@localhost");
            Assert.Equal("Caz", carol.CustomName);
            Assert.False(carol.Visible);
            Assert.Equal("Close", carol.Group.Name);

            // a configuration that is gone falls back to the driver's default
            Assert.Same(config, drv.GetConfig("Removed"));

            // an account read with no configuration takes one later; a group read alone has no parent
            var bare = new Account(account.Identifier, xAccount, null);
            bare.ServiceConfig = config;
            Assert.Same(config, bare.ServiceConfig);
            Assert.Null(new ContactGroup(bare, XElement.Parse("<Group Name='Solo'/>"), 0, false).ParentName);
        }

        /// <summary>
        /// Serializes the message into memory with BinaryFormatter and deserializes it, so the
        /// result is a new object rebuilt only from the serialized state.
        /// </summary>
        static T RoundTrip<T>(T message)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, message);
            stream.Position = 0;
            return (T)new BinaryFormatter().Deserialize(stream);
        }

        [Fact]
        public void MessagesSurviveXmlAndSerialization()
        {
            var message = new ChatMessage("hi", new User("xmpp:bob@localhost"), new User("xmpp:alice@localhost"), null) { Subject = "plans" };
            Assert.Equal("plans", ((ChatMessage)ServiceMessage.Create(message.XObject)).Subject);

            // a message with no text and no original id
            var copy = RoundTrip(new ChatMessage());
            // A message created with no text comes back with an empty string, not null; with no
            // original id set, OriginalId follows LocalId.
            Assert.Equal("", copy.Text);
            copy.LocalId = 5;
            Assert.Equal(5, copy.OriginalId);
            Assert.NotNull(new ServiceMessage().ToString());

            // an invitation with no session data
            var invitation = RoundTrip(new SessionInvitation(XElement.Parse("<Message Action='SESSIONREQ' Sender='xmpp:bob@localhost'/>")));
            Assert.True(invitation.IsExpired);
        }

        [Fact]
        public void ATimedOutSendWithoutItsMessageEndsAndIsRemoved()
        {
            var driver = new TestDriver(null);
            var operation = driver.Start("alice@localhost.SEND");
            MessagingOperationEventArgs ended = null;
            operation.MessagingOperationCallback = (s, e) => ended = e;
            operation.Timeout = 1;
            // Moving FStartTime a minute back, with a Timeout of 1, makes the operation overdue;
            // invoking the timer handler directly runs the timeout check at once instead of
            // waiting for the timer.
            typeof(NetworkOperation).GetField("FStartTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(operation, DateTime.Now.AddMinutes(-1));
            typeof(CommunicationServiceObjectBase).GetMethod("OperationTimeoutTimerHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(driver, new object[] { null });
            Assert.Null(ended.EventMessage);
            Assert.Equal(ErrorReasonCode.Timeout, ended.Error.ReasonCode);
            // the operation is gone, so the same one can start again
            Assert.NotNull(driver.Start("alice@localhost.SEND"));
        }

        [Fact]
        public void EmailsWithDotsBeforeTheAtAreValid()
        {
            Assert.True(UserInfo.IsValidEmail("john.doe@example.com"));
            // The second address also has a dot before the @, yet it is rejected, so a dot there
            // does not by itself make an address valid.
            Assert.False(UserInfo.IsValidEmail("a.ru@localhost"));
        }

        [Fact]
        public void StatusNamesAndImagesResolve()
        {
            Assert.Equal("Away", Status.AutoAway.Sign);
            Assert.Equal("Not available", new Status(StatusCodes.NotAvailable).Sign);
            // A custom text is followed by the status sign in parentheses; with no custom text, as
            // for Online, the long string is the sign alone.
            Assert.Equal("Out to lunch (Away)", new Status(StatusCodes.SeemsAway, "Out to lunch").ToLongString());
            Assert.Equal("Online", Status.Online.ToLongString());
            // each status takes the image registered under its own name (here: as wide as the name)
            Status.SetupImages();
            // StatusSeemsAway is 15 characters long, so its image is 15 pixels wide; an image
            // taken under any other name of a different length would not match.
            Assert.Equal(ResourceWrapper.GetImage("StatusSeemsAway").Width, Status.GetImage(StatusCodes.SeemsAway).Width);
            Assert.Equal(ResourceWrapper.GetImage("StatusOnline").Width, new Status(StatusCodes.Online).Image.Width);
        }

        [Fact]
        public void EmptyConfigurationAndOperationInProgressRaiseWhatTheCodeSays()
        {
            var e = Assert.Throws<Exception>(() => new Account("xmpp:bob@localhost", "Bob", null));
            Assert.Equal("Account can not be created with empty configuration", e.Message);

            var driver = new TestDriver(null);
            var account = new Account("xmpp:Alice@localhost", "Alice", driver.GetConfig("Home"));
            // Operation keys are the login, a dot, then the action name.
            Assert.NotNull(driver.Start(account.Login + ".LOGON"));
            Assert.True(driver.IsLogonInProgress(account));
            // a second logon of the same account, in whatever case, is refused
            Assert.Null(driver.Start("ALICE@localhost.logon"));
            // The fault's message names the reason code and then the argument, giving
            // "OperationInProgress: LOGON".
            var fault = driver.Fault(ErrorReasonCode.OperationInProgress, "LOGON");
            Assert.Equal(ErrorReasonCode.OperationInProgress, fault.ReasonCode);
            Assert.Contains("OperationInProgress: LOGON", fault.Message);
            Assert.Contains("This operation has been already started", driver.Fault(ErrorReasonCode.ExistAlready, null).Message);
        }
    }
}
