/*
 * Drives MainWindow's private handlers by reflection, passing the sender and arguments the
 * designer's wiring would pass. The assertions read TestDriver's Calls, where each request is
 * recorded as one line of text. Every test starts from a fresh folder and two accounts: alice, who
 * is current and has a Friends group holding bob and dave, and carol. The window is shown and the
 * setup's calls are cleared, so each assertion sees only what the test itself caused. Dialogs are
 * answered by Forms timers that tick inside the modal loops; Dispose closes the window after every
 * test.
 */
using System;
using System.Collections.Generic;
using System.Custom.Window;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CoreTypes;
using CoreTypes.Internet;
using MainModule;
using Xunit;

namespace Tests
{
    // The main window's handlers (MainModule) as the designer joins them, over a driver that records what it
    // is asked; needs DISPLAY.
    public class MainWindowTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "main-" + Guid.NewGuid());
        readonly InternetCommunicator comm;
        readonly TestDriver drv;
        readonly Account alice, carol;
        readonly MainWindow window;

        public MainWindowTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Accounts.xml"), "<Accounts/>");
            comm = new InternetCommunicator(dir);
            // The driver starts disconnected. Tests set Connected to true to take the Presence
            // path; while disconnected, a status change becomes a Logon instead.
            drv = new TestDriver(comm) { Connected = false };
            alice = new Account("xmpp:alice@localhost", "Alice", drv.GetConfig("Home"));
            alice.SetXContacts(XElement.Parse("<Contacts><Group Name='Friends'/><Contact Login='bob@localhost' Groups='{Friends}'/>"
                + "<Contact Login='dave@localhost' Groups='{Friends}'/></Contacts>"), false);
            carol = new Account("xmpp:carol@localhost", "Carol", drv.GetConfig("Home"));
            comm.Accounts.Add(alice);
            comm.Accounts.Add(carol);
            comm.CurrentAccount = alice;
            window = (MainWindow)comm.MainWindow;
            window.Show();
            // Clearing after Show drops the calls made while the window started up.
            drv.Calls.Clear();
        }

        public void Dispose()
        {
            window.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of MainWindow; a wrong name makes GetField return null
        /// and the call throw.
        /// </summary>
        object Field(string name)
        {
            return typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        void Call(string method, params object[] args)
        {
            typeof(MainWindow).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, args);
        }

        /// <summary>
        /// Passes the named field as sender, as its Click event would, so a handler that reads the
        /// status from the sender's Tag gets the right one.
        /// </summary>
        void Click(string handler, string item)
        {
            Call(handler, Field(item), EventArgs.Empty);
        }

        [Fact]
        public void StatusItemsSendTheStatusOfTheirTag()
        {
            // While disconnected, Away logs on with SeemsAway. Once connected, Invisible becomes a
            // Presence for alice, the global NA item sends NotAvailable for alice and carol, and
            // Offline logs off. The trailing space on each line is the empty status message.
            Click("itemStatus_Click", "itemStatusAway");
            drv.Connected = true;
            Click("itemStatus_Click", "itemStatusInvisible");
            Click("itemGlobalStatus_Click", "itemGlobalStatusNA");
            Click("itemStatus_Click", "itemStatusOffline");
            Assert.Equal(new[] { "Logon alice@localhost SeemsAway ", "Presence alice@localhost Invisible ", "Presence alice@localhost NotAvailable ",
                "Presence carol@localhost NotAvailable ", "Logoff alice@localhost" }, drv.Calls);

            // The account takes the status once the service has set it
            var operation = new NetworkOperation("alice.NOTIFYPRESENCE", 0, null, "Status", Status.NotAvailable) { Account = alice };
            // alice.Status changes only when the service reports the NOTIFYPRESENCE operation as
            // Connected.
            comm.OnNotifyPresenceState(drv, new NetworkOperationEventArgs(operation, OperationState.Connected));
            Assert.Equal(StatusCodes.NotAvailable, alice.Status.Value);
        }

        // Answers the input dialogs in turn; tells for each whether it hid what was typed
        List<bool> AnswerInputs(Action action, params string[] answers)
        {
            var hidden = new List<bool>();
            // A Forms timer ticks on the UI thread, so it keeps firing inside each dialog's modal
            // loop while action blocks. hidden.Count is also the index of the next answer, and
            // answering stops once every answer is given.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<InputDialog>().FirstOrDefault();
                if (dialog == null || hidden.Count == answers.Length) return;
                var box = (TextBox)dialog.Controls.Find("textBoxParameter", true)[0];
                box.Text = answers[hidden.Count];
                hidden.Add(box.UseSystemPasswordChar);
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            action();
            timer.Dispose();
            return hidden;
        }

        [Fact]
        public void LogonAsksThePasswordNotRememberedHiddenAndUsesIt()
        {
            alice.RememberPassword = false;
            // With RememberPassword off, logon asks for the password in a hidden box. The recorded
            // line has an empty message between "Online" and the password appended after it.
            var hidden = AnswerInputs(() => Click("itemStatus_Click", "itemStatusOnline"), "secret");
            Assert.Equal(new[] { true }, hidden);
            Assert.Equal("Logon alice@localhost Online  secret", drv.Calls.Single() + " " + alice.Password);
        }

        [Fact]
        public void LogOnAsAsksANewLoginsPasswordHiddenAndLogsTheNewAccountOn()
        {
            // The login is asked first in a plain box, then the password in a hidden one, and the
            // new account becomes current.
            var hidden = AnswerInputs(() => Click("itemLogonAs_Click", "itemLogonAs"), "dan@localhost", "secret");
            Assert.Equal(new[] { false, true }, hidden);
            var dan = comm.Accounts.Single(a => a.Login == "dan@localhost");
            Assert.Same(dan, comm.CurrentAccount);
            Assert.Equal("Logon dan@localhost Online  secret", drv.Calls.Last() + " " + dan.Password);
        }

        [Fact]
        public void RemoveAccountAsksThenLogsOffRemovesAndSaves()
        {
            drv.Connected = true;
            var answer = DialogResult.No;
            var timer = new Timer { Interval = 300 };
            // Setting DialogResult on a modal form closes it. The first click is answered No and
            // alice stays; the second is answered Yes, which logs alice off, removes her, rewrites
            // Accounts.xml without her and leaves carol current.
            timer.Tick += (s, e) => { var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal); if (box != null) box.DialogResult = answer; };
            timer.Start();
            Click("itemRemoveAccount_Click", "itemRemoveAccount");
            Assert.Contains(alice, comm.Accounts);
            answer = DialogResult.Yes;
            Click("itemRemoveAccount_Click", "itemRemoveAccount");
            timer.Dispose();
            Assert.DoesNotContain(alice, comm.Accounts);
            Assert.Contains("Logoff alice@localhost", drv.Calls);
            Assert.DoesNotContain("alice@localhost", File.ReadAllText(Path.Combine(dir, "Accounts.xml")));
            Assert.Same(carol, comm.CurrentAccount);
        }

        [Fact]
        public void ContactListHidesOfflineContactsAndGroupsOnRequest()
        {
            // Only bob is online. Each click toggles its option. After the first two clicks, dave
            // (offline) and the Friends group are gone and bob sits at the top level; the second
            // two bring both back, with dave under Friends again.
            alice.Contacts.First(c => c.Login == "bob@localhost").Status = Status.Online;
            var view = window.GetContactsView(alice);
            Click("itemContactsView_Click", "itemShowOfflineContacts");
            Click("itemContactsView_Click", "itemShowGroups");
            var bob = view["xmpp:bob@localhost"];
            var dave = view["xmpp:dave@localhost"];
            var friends = view["Friends"];
            Click("itemContactsView_Click", "itemShowOfflineContacts");
            Click("itemContactsView_Click", "itemShowGroups");
            Assert.Null(dave);
            Assert.Null(friends);
            Assert.Null(bob.Parent);
            Assert.Same(view["Friends"], view["xmpp:dave@localhost"].Parent);
        }

        [Fact]
        public void AccountsLogOnAtStartWithTheStartupStatusAndItsMessage()
        {
            alice.PublicMessage = "Lunch until 2";
            carol.AutoLogon = false;
            // Calls the Shown handler directly. carol is not set to log on at start, so the single
            // Logon is alice's, carrying her public message.
            Call("window_Shown", window, EventArgs.Empty);
            Assert.Equal("Logon alice@localhost Online Lunch until 2", drv.Calls.Single());
        }

        [Fact]
        public void StatusMessageGoesWithThePresenceAndIsKept()
        {
            drv.Connected = true;
            alice.Status = Status.Online;
            // The label's click opens the message box for editing and its Leave handler commits
            // the text. The result is one Presence line, and the message is saved into
            // Accounts.xml as PublicMessage.
            Click("labelStatusMessage_Click", "labelStatusMessage");
            ((TextBox)Field("textBoxStatusMessage")).Text = "At lunch";
            Click("textBoxStatusMessage_Leave", "textBoxStatusMessage");
            Assert.Equal("Presence alice@localhost Online At lunch", drv.Calls.Single());
            Assert.Contains("PublicMessage=\"At lunch\"", File.ReadAllText(Path.Combine(dir, "Accounts.xml")));
        }

        [Fact]
        public void AddedContactIsListedAndAskedForSubscription()
        {
            drv.Connected = true;
            // AddContact is private and takes the account and a login. It must send one
            // Permissions request and list erin under Friends.
            Call("AddContact", alice, "erin@localhost");
            Assert.Equal("Permissions erin@localhost MembersOnly>Allow", drv.Calls.Single());
            Assert.Same(window.GetContactsView(alice)["Friends"], window.GetContactsView(alice)["xmpp:erin@localhost"].Parent);
        }

        [Fact]
        public void SubscriptionRequestIsRefusedWhenBlockedAndAskedWhenAskMe()
        {
            // The settings are read, changed and assigned back, so the account takes the new rule
            // through its setter. Block denies whatever the answer is; Ask follows the answer, No
            // denying and Yes allowing.
            Func<PolicyRule, DialogResult, PolicyRule> request = (rule, answer) =>
            {
                var settings = alice.Settings;
                settings.UnknownUserInvitationRule = rule;
                alice.Settings = settings;
                var e = new MessagingOperationEventArgs(new ChatMessage(ServiceActions.SubscriptionRequest, "", new User("erin@localhost"), new User("alice@localhost"), null, true));
                var timer = new Timer { Interval = 300 };
                timer.Tick += (s, a) => { var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal); if (box != null) box.DialogResult = answer; };
                timer.Start();
                comm.OnChatMessageReceived(drv, e);
                timer.Dispose();
                return e.AppliedRule;
            };
            Assert.Equal(PolicyRule.Deny, request(PolicyRule.Block, DialogResult.Yes));
            Assert.Equal(PolicyRule.Deny, request(PolicyRule.Ask, DialogResult.No));
            Assert.Equal(PolicyRule.Allow, request(PolicyRule.Ask, DialogResult.Yes));
        }

        [Fact]
        public void RenamedAndHiddenContactsKeepTheirRows()
        {
            var dave = alice.Contacts.First(c => c.Login == "dave@localhost");
            var view = window.GetContactsView(alice);
            // One timer serves both prompts: the rename dialog gets the new name, and any other
            // modal window, here the remove window, gets Hide before accepting.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box is InputDialog)
                    box.Controls.Find("textBoxParameter", true)[0].Text = "Dave D.";
                else if (box != null)
                    ((RadioButton)box.Controls.Find("radioButtonHide", true)[0]).Checked = true;
                if (box != null)
                    ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();
            comm.RenameContact(dave);
            comm.RemoveContact(dave);
            timer.Dispose();
            // The row is still there after the rename and the hide, with the new text and its
            // Hidden flag set.
            Assert.Equal("Dave D.", view["xmpp:dave@localhost"].Text);
            Assert.True(view["xmpp:dave@localhost"].Hidden);
        }

        [Fact]
        public void TooltipTitleFollowsTheContactUnderTheMouse()
        {
            var view = window.GetContactsView(alice);
            var tree = (TreeView)view.ViewControl;
            // Expanding Friends gives the children real bounds. The mouse then passes over bob and
            // then dave, and the title must follow the last one.
            view.Expand(new[] { "Friends" });
            foreach (var login in new[] { "xmpp:bob@localhost", "xmpp:dave@localhost" })
            {
                var bounds = ((TreeNode)view[login].UiElement).Bounds;
                Call("contactsView_MouseMove", tree, new MouseEventArgs(MouseButtons.None, 0, bounds.X + 2, bounds.Y + 2, 0));
            }
            Assert.Equal(alice.Contacts.First(c => c.Login == "dave@localhost").CustomName, ((ToolTip)Field("toolTipUser")).ToolTipTitle);
        }
    }
}
