/*
 * Runs end-to-end tests of the XMPP transport. xUnit builds a new instance for each test, so every
 * test gets two fresh communicators with their own data directories and empty event lists. Users
 * are registered on the local server through prosodyctl. A test then calls the communicator and
 * waits in Until, which runs the posted UI callbacks and WinForms messages until the collected
 * events show the expected outcome. The later tests drive the driver settings form, the register
 * widget and the sign-up wizard by finding controls by name and pressing their buttons.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CoreTypes;
using CoreTypes.Internet;
using Xunit;

namespace Tests
{
    // The XMPP transport (XmppServiceTransport) as the program drives it: the real InternetCommunicator (MainModule) loads it by
    // its name, and its accounts log on to the prosody that .ci/run starts (127.0.0.1:5222, users
    // registered here with prosodyctl); needs DISPLAY.
    public class XmppTransportTests
    {
        // The component raises its events through the context of the thread that logs on, as on the
        // program's UI thread: here they run, with the WinForms timers, while the test waits.
        class UiContext : SynchronizationContext
        {
            /// <summary>
            /// Callbacks can be posted from network threads while the test thread drains them, so
            /// the queue has to be concurrent.
            /// </summary>
            readonly ConcurrentQueue<Action> FQueue = new ConcurrentQueue<Action>();
            /// <summary>
            /// Post only queues the callback; nothing runs until Run is called from Until.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { FQueue.Enqueue(() => d(state)); }
            /// <summary>
            /// Drains until the queue is empty, so callbacks queued by a running callback also run
            /// in the same call.
            /// </summary>
            public void Run() { Action a; while (FQueue.TryDequeue(out a)) a(); }
        }

        // One program of each user: a communicator with its own transport and a "Local Network"
        // configuration on 127.0.0.1.
        class Program
        {
            public InternetCommunicator Comm;
            public CommunicationServiceObjectBase Driver;
            public ServiceConfig Config;
        }

        /// <summary>
        /// One context is shared by both programs, so a single Run call delivers the events of
        /// both.
        /// </summary>
        readonly UiContext ui = new UiContext();
        readonly Program one, two;
        /// <summary>
        /// Logon, sync and search states from both programs, in the order they arrive. Tests read
        /// Last() from this list, so order matters.
        /// </summary>
        readonly List<NetworkOperationEventArgs> states = new List<NetworkOperationEventArgs>();
        /// <summary>
        /// Chat messages and presence notices received by either program.
        /// </summary>
        readonly List<ServiceMessage> received = new List<ServiceMessage>();

        public XmppTransportTests()
        {
            one = Start();
            two = Start();
        }

        Program Start()
        {
            // Each program gets its own temporary directory, so the accounts and configuration
            // files of the two programs never mix.
            var dir = Path.Combine(Path.GetTempPath(), "xmpp-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // An empty account list, so the communicator starts with no accounts.
            File.WriteAllText(Path.Combine(dir, "Accounts.xml"), "<Accounts/>");
            var p = new Program { Comm = new InternetCommunicator(dir) };
            p.Driver = p.Comm.GetDriver("XmppServiceTransport");
            p.Config = p.Driver.CreateConfig(XElement.Parse("<Configuration Name='Local' Host='127.0.0.1' UserDefined='true'/>"),
                p.Driver.Services.First(s => s.ServiceName == "Local Network"));
            p.Driver.AddConfig(p.Config);
            // The handlers only append to the shared lists. They run on whichever thread raises
            // the event, which is the test thread when the event comes through the UI context.
            p.Comm.LogonState += (s, e) => states.Add(e);
            p.Comm.SyncContactsState += (s, e) => states.Add(e);
            p.Comm.SeekUsersState += (s, e) => states.Add(e);
            p.Comm.ChatMessageReceived += (s, e) => received.Add(e.EventMessage);
            p.Comm.PresenceNotified += (s, e) => received.Add(e.EventMessage);
            return p;
        }

        /// <summary>
        /// Polls for up to 15 seconds. Each round runs the queued callbacks and pending WinForms
        /// messages, then sleeps 10 ms. The final assert checks done once more, so a timeout fails
        /// the test instead of hanging it.
        /// </summary>
        void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 15000)
            {
                ui.Run();
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        static string Register()
        {
            // "u" followed by 10 hex digits, different on every run, so tests never share a user
            // on the server.
            var login = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var root = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test binary's folder to the folder that holds IMClient.slnx.
            // TrimEnd('/') makes GetDirectoryName drop a whole level rather than only a trailing
            // slash. If no folder has the file, the root eventually becomes null and Path.Combine
            // throws.
            while (!File.Exists(Path.Combine(root, "IMClient.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            // Waits for the command to exit so the user exists before the logon; the exit code is
            // not checked.
            Process.Start(new ProcessStartInfo("prosodyctl", "--config " + Path.Combine(root, "stubs/prosody/prosody.cfg.lua") +
                " register " + login + " localhost secret") { UseShellExecute = false }).WaitForExit();
            return login + "@localhost";
        }

        Account LogOn(Program program, string login, string password = "secret")
        {
            // The context has to be set before Logon, because the component raises its events
            // through the context of the thread that logs on.
            SynchronizationContext.SetSynchronizationContext(ui);
            var account = program.Comm.AddAccount(program.Config, login, password);
            program.Comm.Logon(account, Status.Online);
            // Waits for either success or any error for this account and asserts neither, so a
            // failing logon also returns here.
            Until(() => states.Any(e => e.Account == account && (e.State == OperationState.Succeeded || e.Error != null)));
            return account;
        }

        static Contact ContactOf(Account account, Account other)
        {
            // Contacts are looked up by the account's login prefix, a colon and the other user's
            // login.
            return account.GetContact(account.LoginPrefix + ":" + other.Login);
        }

        static Contact List(Account account, Account other, PolicyRule visibility)
        {
            // Replaces the account's contact list with a single entry for the other user that
            // carries the given visibility rule.
            account.SetXContacts(new XElement("Contacts", new XElement("Contact", new XAttribute("Login", other.Login),
                new XElement("Settings", new XAttribute("VisibilityRule", visibility)))), false);
            return ContactOf(account, other);
        }

        [Fact]
        public void AddsAContactBothWaysAndFollowsItsPresence()
        {
            var alice = LogOn(one, Register());
            var bob = LogOn(two, Register());
            Assert.True(states.Any(e => e.Account == alice && e.State == OperationState.Succeeded && e.Operation.Name.EndsWith(".LOGON")));

            // as the program's Add contact does: listed, not yet a member, then allowed
            one.Comm.SetPermissions(alice, List(alice, bob, PolicyRule.MembersOnly), PolicyRule.Allow, PolicyRule.Allow, PolicyRule.Allow);
            // The subscription request has to reach bob first. After that, both rosters must list
            // each other as Online.
            Until(() => received.Any(m => m.Action == ServiceActions.SubscriptionRequest && m.Recipient == bob));
            Until(() => ContactOf(bob, alice) != null && ContactOf(alice, bob) != null && ContactOf(alice, bob).Status.Value == StatusCodes.Online
                && ContactOf(bob, alice).Status.Value == StatusCodes.Online);

            // Bob's program announces SeemsAway while still connected; alice's copy of bob must
            // follow.
            two.Comm.NotifyPresence(bob, null, Status.SeemsAway);
            Until(() => ContactOf(alice, bob).Status.Value == StatusCodes.SeemsAway);
            // After the logoff, alice sees bob as Offline, and bob's own copy of alice is reset to
            // Offline as well.
            two.Comm.Logoff(bob);
            Until(() => ContactOf(alice, bob).Status.Value == StatusCodes.Offline);
            Assert.False(two.Driver.IsConnected(bob));
            Assert.Equal(StatusCodes.Offline, ContactOf(bob, alice).Status.Value);

            // a logon with a status and its message
            two.Comm.Logon(bob, new Status(StatusCodes.NotAvailable, "Back at 3"));
            Until(() => ContactOf(alice, bob).Status.Value == StatusCodes.NotAvailable && ContactOf(alice, bob).Status.Message == "Back at 3");
        }

        [Fact]
        public void AddingAContactLeavesTheRosterOfTheProgramsOtherAccountUpdating()
        {
            var alice = LogOn(one, Register());
            var bob = LogOn(one, Register());
            // Both accounts belong to the same program. Bob's roster must still receive alice
            // while alice's request is being handled.
            one.Comm.SetPermissions(alice, List(alice, bob, PolicyRule.MembersOnly), PolicyRule.Allow, PolicyRule.Allow, PolicyRule.Allow);
            Until(() => ContactOf(bob, alice) != null);
        }

        [Fact]
        public void ExchangesChatMessagesAndTyping()
        {
            var alice = LogOn(one, Register());
            var bob = LogOn(two, Register());
            var sent = new List<MessagingOperationEventArgs>();
            one.Comm.SendChatMessageState += (s, e) => sent.Add(e);
            // A listed contact with visibility None is enough to address messages; no subscription
            // is made.
            var contact = List(alice, bob, PolicyRule.None);
            one.Comm.SendChatMessage(new TypingNotification(false, false, alice, contact, alice.ServiceConfig.Service));
            // The receiving side must get the typing notice with Paused false.
            Until(() => received.OfType<TypingNotification>().Any(m => m.Recipient == bob && !m.Paused));
            one.Comm.SendChatMessage(new ChatMessage("Hello, Bob", alice, contact, alice.ServiceConfig.Service));
            Until(() => received.Any(m => m.Action == ServiceActions.TXTMSG && m.Recipient == bob && m.Text == "Hello, Bob"
                && m.Sender.Login == alice.Login));
            // The sender's own success state is reported separately from the delivery, so it is
            // awaited on its own.
            Until(() => sent.Any(e => e.State == OperationState.Succeeded && e.EventMessage.Text == "Hello, Bob"));
        }

        [Fact]
        public void SavesAndReadsVCardsAndFindsUsersInTheDirectory()
        {
            var alice = LogOn(one, Register());
            var bob = LogOn(two, Register());
            // Taking characters 1 to 8 of the random login makes the nickname unique, so the
            // directory search below can expect exactly one match.
            bob.Nickname = "Bobby" + bob.Login.Substring(1, 8);
            bob.Info.FullName = "Robert Smith";
            bob.Info.City = "Springfield";
            bob.Info.Work.Fax = "+1 555 0198";
            two.Comm.SaveAccountData(bob, SaveAccountActions.Info);

            var info = new User(bob.Identifier);
            // RequestUserInfo and SeekUsers go through the communicator's current account, so it
            // is set to alice first.
            one.Comm.CurrentAccount = alice;
            one.Comm.RequestUserInfo(info, false);
            Until(() => info.Info.City == "Springfield");
            Assert.Equal(bob.Nickname, info.Nickname);
            Assert.Equal("Robert Smith", info.Info.FullName);
            Assert.Equal("+1 555 0198", info.Info.Work.Fax);
            // Reading bob's vCard must not add bob to alice's contacts.
            Assert.DoesNotContain(ContactOf(alice, bob), alice.Contacts);

            // Searches with the lowercased nickname; the Single() below then requires the
            // directory to match regardless of case.
            one.Comm.SeekUsers(bob.Nickname.ToLower(), null);
            Until(() => states.Any(e => e.State == OperationState.Succeeded && e.Operation.Results.ContainsKey("Users")));
            // The result list is stored under "Users" in the latest succeeded operation.
            var found = (IEnumerable<User>)states.Last(e => e.State == OperationState.Succeeded).Operation.Results["Users"];
            Assert.Equal(bob.Nickname, found.Single().Nickname);
            Assert.Equal(bob.Identifier, found.Single().Identifier);
        }

        [Fact]
        public void ASearchEndsWithTheDirectorysErrorOrItsTimeout()
        {
            var alice = LogOn(one, Register());
            one.Comm.CurrentAccount = alice;
            // An empty query must end in an error from the directory.
            one.Comm.SeekUsers("", null);
            Until(() => states.Any(e => e.Error != null && e.Operation.Name.EndsWith(".SEEKUSERS")));
            one.Comm.SeekUsers(alice.Login, null);
            // Takes the newest state, which this search call has just reported, and shortens that
            // operation's timeout.
            states.Last().Operation.Timeout = 1;
            // Sleeps without running messages, so the timeout has passed before any answer can be
            // handled.
            Thread.Sleep(2500);
            Until(() => states.Last().Error != null);
            Assert.Equal(ErrorReasonCode.Timeout, states.Last().Error.ReasonCode);
        }

        [Fact]
        public void AWrongPasswordFailsTheLogonWithItsReason()
        {
            // LogOn also returns on an error, so the failure can be read from the states.
            var alice = LogOn(one, Register(), "wrong");
            var fault = states.Last(e => e.Account == alice).Error;
            Assert.Equal(ErrorReasonCode.InvalidLogin, fault.ReasonCode);
            // A failed logon must not leave the account marked as logging on.
            Assert.False(one.Driver.IsLogonInProgress(alice));
        }
    
        /// <summary>
        /// Searches all descendants; indexing [0] throws if no control has that name.
        /// </summary>
        static Control Find(Control parent, string name) { return parent.Controls.Find(name, true)[0]; }

        /// <summary>
        /// Every descendant of the parent, children listed before their parents.
        /// </summary>
        static IEnumerable<Control> All(Control parent) { return parent.Controls.Cast<Control>().SelectMany(c => All(c).Concat(new[] { c })); }

        // Runs the action, closing each message box it shows; gives how many were shown.
        static int MessageBoxes(Action action)
        {
            // A WinForms timer ticks only while a message loop runs, which includes the modal loop
            // of a message box. Each tick closes any open box so the action can return.
            var shown = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The boxes are copied into a list first, because closing a form changes
                // OpenForms.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown++;
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void DriverSettingsEditAndSaveTheAccountsConfiguration()
        {
            // The account is never logged on, so these settings tests need no server.
            var account = one.Comm.AddAccount(one.Config, "carol@localhost", "secret");
            one.Driver.ShowDriverSettings(account, null);
            // Last picks the newest settings form, since forms from earlier tests may still be
            // open.
            var form = Application.OpenForms.Cast<Form>().Last(f => f.Name == "XmppDriverSettings");
            Find(form, "textBoxHost").Text = "localhost";
            Find(form, "textBoxPort").Text = "5223";
            ((CheckBox)Find(form, "checkBoxResource")).Checked = true;
            // Checking the resource box fills in the default resource name. Unchecking it then
            // lets a custom name be typed.
            Assert.Equal(XmppServiceTransport.XmppServiceConfig.DefaultResourceName, Find(form, "textBoxResource").Text);
            ((CheckBox)Find(form, "checkBoxResource")).Checked = false;
            Find(form, "textBoxResource").Text = "desk";
            ((ComboBox)Find(form, "comboBoxSecurity")).SelectedItem = CydeRix.SecurityEnum.SecurityNone;
            ((ComboBox)Find(form, "comboBoxAuth")).SelectedItem = CydeRix.AuthenticationsEnum.AuthDigest;
            ((Button)Find(form, "buttonSave")).PerformClick();

            // Save has to edit the account's own configuration object, not replace it.
            Assert.Same(one.Config, account.ServiceConfig);
            var saved = XElement.Load(Path.Combine(one.Comm.DataDir, "XmppServiceTransport.xml")).Descendants("Configuration").Single(x => (string)x.Attribute("Name") == "Local");
            // Host, port, resource, security and authentication, read from the saved file and
            // joined in that order.
            Assert.Equal("localhost|5223|desk|SecurityNone|AuthDigest", string.Join("|", new[] { "Host", "Port", "Resource", "Security", "Authentication" }.Select(a => (string)saved.Attribute(a))));
        }

        [Fact]
        public void DriverSettingsSaveRefusedForItsPortChangesNothing()
        {
            one.Driver.ShowDriverSettings(one.Comm.AddAccount(one.Config, "carol@localhost", "secret"), null);
            var form = Application.OpenForms.Cast<Form>().Last(f => f.Name == "XmppDriverSettings");
            Find(form, "comboBoxConfig").Text = "Renamed";
            Find(form, "textBoxHost").Text = "127.0.0.9";
            // A port that is not a number makes Save throw FormatException. The checks after it
            // show that the new name and host were not applied either.
            Find(form, "textBoxPort").Text = "52x2";
            Assert.Throws<FormatException>(() => ((Button)Find(form, "buttonSave")).PerformClick());
            form.Close();
            Assert.Equal("Local 127.0.0.1", one.Config.Name + " " + one.Config.Host);
        }

        [Fact]
        public void AccountKeepsTheConfigurationTheSettingsNameAtTheNextStart()
        {
            // an unnamed configuration, as the program's Add account makes one, is named by Save
            var config = one.Driver.CreateConfig(XElement.Parse("<Configuration Host='127.0.0.1'/>"), one.Config.Service);
            one.Driver.AddConfig(config);
            one.Driver.ShowDriverSettings(one.Comm.AddAccount(config, "carol@localhost", "secret"), null);
            ((Button)Find(Application.OpenForms.Cast<Form>().Last(f => f.Name == "XmppDriverSettings"), "buttonSave")).PerformClick();
            // A new communicator reading the same data directory must still load the account, so
            // the account has to keep the configuration under the name Save gave it.
            Assert.Equal("carol@localhost", new InternetCommunicator(one.Comm.DataDir).Accounts.Single().Login);
        }

        [Fact]
        public void CaptionsOfTheConnectionSettingsAndTheSignUpHaveRoomForTheirText()
        {
            // No account, only the name of the configuration to edit.
            one.Driver.ShowDriverSettings(null, "Local");
            var settings = Application.OpenForms.Cast<Form>().Last(f => f.Name == "XmppDriverSettings");
            foreach (var label in All(settings).Concat(All((Control)one.Driver.CreateRegisterWidget(one.Config))).OfType<Label>())
                Assert.True(TextRenderer.MeasureText(label.Text, label.Font, new Size(label.Width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPadding).Height <= label.Height, label.Name);
            settings.Close();
        }

        [Fact]
        public void SignUpWizardGoesBackToItsFormWithTheTransportsAnswer()
        {
            var window = new MainModule.RegisterAccountWindow(one.Config);
            // FNext is a private field, read through reflection.
            var next = (Button)typeof(MainModule.RegisterAccountWindow).GetField("FNext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            var onForm = false;
            EventHandler idle = null;
            // Runs once the wizard's message loop has started and removes itself first, so it runs
            // only once. The first click reaches the data form. The second, with data filled in,
            // gets the transport's answer shown in message boxes that are closed. The wizard must
            // then still show the data panel with Next enabled.
            idle = (s, e) =>
            {
                Application.Idle -= idle;
                next.PerformClick();
                Find(window, "textBoxJid").Text = "dave";
                Find(window, "textBoxPassword").Text = Find(window, "textBoxConfirmPassword").Text = "secret";
                MessageBoxes(() => next.PerformClick());
                onForm = Find(window, "panelData").Visible && next.Enabled;
                window.Close();
            };
            Application.Idle += idle;
            window.Start();
            // Start returns only after the idle handler closes the window, so onForm is set by
            // then.
            Assert.True(onForm);
        }

        [Fact]
        public void RegisterWidgetChecksItsDataAndShowsTheTransportsAnswer()
        {
            var widget = one.Driver.CreateRegisterWidget(one.Config);
            var form = new Form();
            // The widget is shown in a plain form, so its controls can be found through the form.
            form.Controls.Add((Control)widget);
            form.Show();
            widget.Start();
            Assert.True(widget.Next());
            Assert.True(Find(form, "panelData").Visible);
            // Empty data gives exactly one message box and leaves the widget on its page.
            Assert.Equal(1, MessageBoxes(() => Assert.False(widget.Next())));
            Find(form, "textBoxJid").Text = "dave";
            Find(form, "textBoxPassword").Text = "secret";
            Find(form, "textBoxConfirmPassword").Text = "secrets";
            // Mismatched passwords also give exactly one message box and keep the data panel
            // shown.
            Assert.Equal(1, MessageBoxes(() => Assert.False(widget.Next())));
            Assert.True(Find(form, "panelData").Visible);

            Find(form, "textBoxConfirmPassword").Text = "secret";
            // With valid data, Next fails with an exception whose message names the Create Account
            // operation.
            Assert.Contains("Create Account", Assert.ThrowsAny<ServiceOperationException>(() => widget.Next()).Message);
            // A Finished create-account state is raised through the communicator, and the widget
            // must then report that it is finished.
            one.Comm.OnCreateAccountState(one.Driver, new NetworkOperationEventArgs(null, OperationState.Finished, null));
            Assert.True(widget.IsFinished);
        }
    }
}
