/*
 * Tests the chat path end to end. Each test builds a fresh communicator over its own temporary
 * folder, with one account, Alice, who has one contact, Bob, and a test driver that records what
 * it is asked to send. Outgoing chat goes through ChatControl's Compose and Send. Incoming traffic
 * is pushed through the communicator's received and acknowledge handlers, as a driver would report
 * it. Results are read back from the session's htmlLog view and its state label.
 */
using System;
using System.Collections.Generic;
using System.Custom.Window;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CoreTypes;
using CoreTypes.Internet;
using HtmlViewControl;
using MainModule;
using Xunit;

namespace Tests
{
    // The chat (MainModule): ChatSession, ChatControl, the media window and the communicator's routing, over a
    // driver that keeps what it is given to send; needs DISPLAY.
    public class ChatTests
    {
        readonly InternetCommunicator comm;
        readonly TestDriver drv;
        readonly Account alice;
        readonly Contact bob;

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts with its
        /// own folder, account and contact.
        /// </summary>
        public ChatTests()
        {
            var dir = Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Accounts.xml"), "<Accounts/>");
            comm = new InternetCommunicator(dir);
            drv = new TestDriver(comm);
            alice = new Account("xmpp:alice@localhost", "Alice", drv.GetConfig("Home"));
            alice.SetXContacts(XElement.Parse("<Contacts><Contact Login='bob@localhost' Nickname='Bob'/></Contacts>"), false);
            comm.Accounts.Add(alice);
            bob = alice.Contacts.First();
        }

        /// <summary>
        /// Joins the text of every div.message in the session's htmlLog view with '|', so one
        /// string or regex can check the messages and their order.
        /// </summary>
        static string Log(IMediaSession session)
        {
            var view = (HtmlView)(session.Visualizer as Control).Controls.Find("htmlLog", true)[0];
            return string.Join("|", view.SelectElements("div.message").Cast<HTMLayout.Element>().Select(e => (string)e.Value));
        }

        void Receive(ChatMessage message)
        {
            comm.OnChatMessageReceived(drv, new MessagingOperationEventArgs(message));
        }

        [Fact]
        public void SendsToTheSessionsRecipientsAndReadsTheHistoryBack()
        {
            var chat = comm.OpenChat(bob).Visualizer as ChatControl;
            // A message of only spaces is not sent: no TXTMSG reaches the driver.
            chat.Compose("  ");
            chat.Send();
            Assert.Empty(drv.Sent.Where(m => m.Action == ServiceActions.TXTMSG));
            chat.Compose("Hello <Bob>");
            chat.Send();
            var sent = drv.Sent.Last();
            Assert.Equal(new[] { bob.ToString() }, sent.Recipients);
            Assert.Same(bob, sent.Recipient);
            // Sending also produced a typing notification addressed to Bob.
            Assert.True(drv.Sent.OfType<TypingNotification>().First().Recipient == bob);
            Assert.Same(comm.OpenChat(bob), sent.MediaSession);

            // Clearing the view first means that what Log reads afterwards comes only from the
            // history page just shown.
            chat.ClearView();
            chat.ShowHistoryPage(-1, false, true);
            Assert.StartsWith("You", Log(sent.MediaSession));
            // The angle brackets come back as text, not as markup.
            Assert.EndsWith("Hello <Bob>", Log(sent.MediaSession));
        }

        [Fact]
        public void RoutesIncomingMessagesTypingAndFailuresToTheContactsChat()
        {
            Receive(new ChatMessage("hi", new User("xmpp:bob@localhost"), new User("xmpp:alice@localhost"), null));
            var session = bob.MediaSessions.Single();
            // The first message from Bob opens one session for him and makes it the media window's
            // active session.
            Assert.Same(session, comm.MediaWindow.ActiveMediaSession);
            Receive(new TypingNotification(false, false, new User("xmpp:bob@localhost"), new User("xmpp:alice@localhost"), null));
            Assert.Contains("Bob is typing", (session.Visualizer as Control).Controls.Find("labelState", true)[0].Text);
            Receive(new ChatMessage("there", new User("xmpp:bob@localhost"), new User("xmpp:alice@localhost"), null));
            Assert.Same(session, bob.MediaSessions.Single());
            Assert.Matches("^Bob.*hi.*there$", Log(session));
            // Two messages from carol, who is not in the contacts, still produce only one session
            // for her.
            for (int i = 0; i < 2; i++)
                Receive(new ChatMessage("from a stranger", new User("xmpp:carol@localhost"), new User("xmpp:alice@localhost"), null));
            Assert.Single(comm.MediaSessions, s => s.Interlocutor.Login == "carol@localhost");

            var sent = new ChatMessage("lost", session);
            // A TransferFailed acknowledgement with a DeliverFailed error for a sent message adds
            // the error text as the last entry in that session's log.
            var failure = new ServiceMessage(ServiceActions.TransferFailed, null, 0, new User("system@localhost"), alice, 503, "gone");
            comm.OnAcknowledgeReceived(drv, new MessagingOperationEventArgs(sent, failure, null, OperationState.Closing,
                new ServiceOperationException(ErrorReasonCode.DeliverFailed, "not delivered")));
            Assert.Contains("not delivered", Log(session).Split('|').Last());

            // a session given a new Gsid is found under it
            Assert.True(bob.MediaSessions.ChangeSessionGsid(session, "renamed"));
            Assert.Same(session, bob.MediaSessions.GetItemById("renamed"));
        }
    }
}
