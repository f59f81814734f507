/*
 * Shows a chat session as a message log in an HtmlView, with a box below it for writing messages.
 * Setting Session moves the event handlers from the old session to the new one. Messages received,
 * sent or read from the event log's XML all go through AddEntry. AddEntry fills in the template's
 * parts, and entries in a row with the same kind and name share one group. The typing state is
 * sent to the interlocutor only when the box goes from empty to non-empty, or back to empty.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml.Linq;

using CoreTypes;
using HtmlViewControl;
using MainModule.Properties;

namespace MainModule
{
    /// <summary>
    /// The view of a chat session: its message log, shown in an HtmlView through the message
    /// template, and the box to write in. Sent and received messages, the typing notice, delivery
    /// failures and the history read back from the event log go to the log.
    /// </summary>
    public class ChatControl : SessionVisualizer
    {
        #region Components

        private ToolStrip toolStrip;
        private ToolStripButton buttonHistory;
        private ToolStripButton buttonClear;
        private HtmlView htmlLog;
        private Label labelState;
        private Panel panelInput;
        private TextBox textBoxMessage;
        private Button buttonSend;
        private ContextMenuStrip menuEdit;

        /// <summary>
        /// Each edit menu item is named after its resource key, and menuEdit_Click switches on that
        /// name.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ChatControl));

            toolStrip = new ToolStrip();
            buttonHistory = new ToolStripButton();
            buttonClear = new ToolStripButton();
            htmlLog = new HtmlView();
            labelState = new Label();
            panelInput = new Panel();
            textBoxMessage = new TextBox();
            buttonSend = new Button();
            menuEdit = new ContextMenuStrip();

            panelMainPage.SuspendLayout();

            // toolStrip
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] { buttonHistory, buttonClear });
            toolStrip.Name = "toolStrip";

            // buttonHistory
            buttonHistory.Image = Resources.HistoryFolder_S_18;
            buttonHistory.Name = "buttonHistory";
            resources.ApplyResources(buttonHistory, "buttonHistory");
            buttonHistory.Click += buttonHistory_Click;

            // buttonClear
            buttonClear.Image = Resources.Delete_S;
            buttonClear.Name = "buttonClear";
            resources.ApplyResources(buttonClear, "buttonClear");
            buttonClear.Click += buttonClear_Click;

            // htmlLog
            htmlLog.Name = "htmlLog";

            // labelState
            labelState.Dock = DockStyle.Bottom;
            labelState.Name = "labelState";
            labelState.Height = 18;

            // panelInput
            panelInput.Dock = DockStyle.Bottom;
            panelInput.Height = 64;
            panelInput.Name = "panelInput";
            panelInput.Controls.Add(textBoxMessage);
            panelInput.Controls.Add(buttonSend);

            // textBoxMessage
            textBoxMessage.Multiline = true;
            textBoxMessage.AcceptsReturn = true;
            textBoxMessage.Dock = DockStyle.Fill;
            textBoxMessage.ScrollBars = ScrollBars.Vertical;
            textBoxMessage.Name = "textBoxMessage";
            textBoxMessage.ContextMenuStrip = menuEdit;
            textBoxMessage.KeyDown += textBoxMessage_KeyDown;
            textBoxMessage.TextChanged += textBoxMessage_TextChanged;

            // buttonSend
            buttonSend.Dock = DockStyle.Right;
            buttonSend.Width = 80;
            buttonSend.Name = "buttonSend";
            resources.ApplyResources(buttonSend, "buttonSend");
            buttonSend.Click += buttonSend_Click;

            // menuEdit
            menuEdit.Name = "menuEdit";
            foreach (var name in new[] { "S_Undo", "S_Cut", "S_Copy", "S_Paste", "S_Delete", "S_Select_all" })
                menuEdit.Items.Add(ResourceWrapper.GetString(name), null, menuEdit_Click).Name = name;

            panelMainPage.Controls.Add(htmlLog);
            panelMainPage.Controls.Add(toolStrip);
            panelMainPage.Controls.Add(labelState);
            panelMainPage.Controls.Add(panelInput);
            panelMainPage.ResumeLayout(false);
            ActiveControl = textBoxMessage;
            FTypingText = resources.GetString("S_is_typing");
        }

        #endregion

        /// <summary>
        /// This is a format string whose {0} is filled in with the sender's name when a typing
        /// notice arrives.
        /// </summary>
        string FTypingText;
        /// <summary>
        /// Holds the "kind name" key of the last entry. ShowLog resets it to null so that the next
        /// entry always opens a new group.
        /// </summary>
        string FLastGroup;
        /// <summary>
        /// ShowLog never resets this counter, so group ids stay unique across reloads of the log.
        /// </summary>
        int FGroups;
        /// <summary>
        /// This is true once the interlocutor has been told that writing started and has not since
        /// been told that it stopped.
        /// </summary>
        bool FTyping;
        MessageTemplateParts FTemplate;

        public ChatControl(IBaseCommunicator communicator, ChatSession session) : base(communicator)
        {
            InitializeComponent();
            // The template must be ready before the Session setter subscribes to events, because
            // any message that arrives is rendered through it.
            FTemplate = new MessageTemplateParts(communicator.SelectedMessageTemplate);
            Session = session;
            ShowLog(null, 0);
        }

        public override IMediaSession Session
        {
            get { return base.Session; }
            set
            {
                // Handlers are taken off the old session first, so that replacing the session does
                // not leave this view listening to two of them.
                if (FSession != null)
                {
                    FSession.ChatMessageReceived -= session_ChatMessageReceived;
                    FSession.SendChatMessageState -= session_SendChatMessageState;
                    FSession.AcknowledgeReceived -= session_AcknowledgeReceived;
                    FSession.ParticipantsChanged -= session_ParticipantsChanged;
                }
                base.Session = value;
                if (FSession != null)
                {
                    FSession.ChatMessageReceived += session_ChatMessageReceived;
                    FSession.SendChatMessageState += session_SendChatMessageState;
                    FSession.AcknowledgeReceived += session_AcknowledgeReceived;
                    FSession.ParticipantsChanged += session_ParticipantsChanged;
                }
            }
        }

        /// <summary> A chat has no settings page: it always shows its log. </summary>
        public override void Visualize()
        {
            base.Visualize();
            ShowMainPage();
        }

        public override void ClearView()
        {
            ShowLog(null, 0);
        }

        /// <summary>
        /// Shows a page of the history that the event log keeps for the interlocutor: a negative page
        /// is the newest one, and with fromEnd the pages count back from the newest.
        /// </summary>
        public void ShowHistoryPage(int page, bool fromEnd, bool scroll)
        {
            var log = FCommunicator.EventLog;
            var contact = FSession.Interlocutor;
            // With fromEnd, the page counts back from the last file: with 5 files, page 0 loads
            // file 4 and page 1 loads file 3.
            if (page < 0)
                ShowLog(log.Load(contact, 1, true), 0);
            else
                ShowLog(log.Load(contact, fromEnd ? log.GetFilesCount(contact) - 1 - page : page), 0);
            if (scroll)
                htmlLog.ScrollToEnd(false);
        }

        /// <summary>
        /// Starts the log afresh with the chat messages of an event log text ("&lt;log&gt;…"), the last
        /// count of them (all with 0); a null log leaves it empty.
        /// </summary>
        public void ShowLog(string log, int count)
        {
            // Reloading the page drops every entry shown so far and applies the currently selected
            // log style.
            htmlLog.LoadHtml("<html><head><style type=\"text/css\">" + FCommunicator.SelectedLogStyle
                + "</style></head><body><div id=\"log\"></div></body></html>", "");
            FLastGroup = null;
            if (log == null)
                return;
            // Entries that are not chat messages are dropped by OfType.
            var messages = XElement.Parse(log).Elements().Select(x => ServiceMessage.Create(x)).OfType<ChatMessage>().ToList();
            // With 10 messages and count 3, the first 7 are skipped; with count 20 or 0, none are
            // skipped.
            foreach (var message in messages.Skip(count > 0 ? Math.Max(0, messages.Count - count) : 0))
                ShowMessage(message, false);
        }

        /// <summary> Sends the text written to the session's recipients; an empty text sends nothing. </summary>
        public void Send()
        {
            // Because the text is trimmed, text of only whitespace counts as empty.
            var text = textBoxMessage.Text.Trim();
            if (text.Length == 0)
                return;
            var message = new ChatMessage(text, FSession) { TsLocal = DateTime.UtcNow };
            // FTyping is cleared before Clear fires TextChanged. The handler then finds the state
            // unchanged and sends no "stopped" notice after a send.
            FTyping = false;
            textBoxMessage.Clear();
            // The message is shown in the log before it is handed to the communicator, so a later
            // delivery failure appears after it.
            ShowMessage(message, true);
            FCommunicator.SendChatMessage(message);
        }

        /// <summary> Puts a text in the box to write in, e.g. a reply to edit and send. </summary>
        public void Compose(string text)
        {
            textBoxMessage.Text = text;
            textBoxMessage.Select(text.Length, 0);
        }

        /// <summary> Finds the text in the messages of the log, onwards from the last match. </summary>
        public void FindText(string text, bool forward)
        {
            htmlLog.FindText(text, "div.text", forward);
        }

        void ShowMessage(ChatMessage message, bool scroll)
        {
            // Ownership is decided by comparing the sender's identifier with the session account's
            // identifier.
            var own = message.Sender.Identifier == FSession.Account.Identifier;
            // A TsActual of DateTime.MinValue means no time was set, so the current time is shown.
            AddEntry(own ? "outgoing" : "incoming", own ? ResourceWrapper.GetString("S_You") : message.Sender.CustomName,
                message.TsActual == DateTime.MinValue ? DateTime.Now : message.TsActual, message.Text, scroll);
        }

        /// <summary>
        /// Adds an entry through the message template: a new group (caption, content and close) when
        /// the kind or the name changes, else only the content into the last group.
        /// </summary>
        void AddEntry(string kind, string name, DateTime time, string text, bool scroll)
        {
            var key = kind + " " + name;
            // The counter moves only when a new group starts, so every entry in a run shares the
            // same group number.
            if (key != FLastGroup)
                FGroups++;
            // The template sees {0} kind, {1} name, {2} time, {3} text and {4} group id. Times
            // from today use "T"; older ones use "g". Escaping happens before newlines become
            // <br/>, so the tags survive.
            var args = new object[] { kind, SecurityElement.Escape(name), time.ToString(time.Date == DateTime.Today ? "T" : "g"),
                SecurityElement.Escape(text).Replace("\r\n", "\n").Replace("\n", "<br/>"), "group" + FGroups };
            // A continuing entry is added into the element whose id is "group" plus the counter.
            // This requires the caption part to create that element from {4}.
            if (key == FLastGroup)
                htmlLog.AddHtml("group" + FGroups, string.Format(FTemplate.Content, args), scroll);
            else
                htmlLog.AddHtml("log", string.Format(FTemplate.Caption + FTemplate.Content + FTemplate.Close, args), scroll);
            FLastGroup = key;
        }

        void ShowFailure(MessagingOperationEventArgs e)
        {
            // The error's message is shown when there is one; otherwise the information text of
            // the event message is shown.
            AddEntry("failed", ResourceWrapper.GetString("S_Message_deliver_failed"), DateTime.Now,
                e.Error != null ? e.Error.Message : e.EventMessage.Information, true);
        }

        #region Session events

        private void session_ChatMessageReceived(object sender, MessagingOperationEventArgs e)
        {
            var message = e.EventMessage as ChatMessage;
            // A paused notice clears the state line, while any other typing notice shows who is
            // writing.
            if (message is TypingNotification)
                labelState.Text = (message as TypingNotification).Paused ? "" : string.Format(FTypingText, message.Sender.CustomName);
            else if (message != null && message.Action == ServiceActions.TXTMSG)
            {
                labelState.Text = "";
                ShowMessage(message, true);
            }
        }

        private void session_SendChatMessageState(object sender, MessagingOperationEventArgs e)
        {
            // Failed typing notifications are not reported; only failures of real messages are.
            if (e.Error != null && !(e.EventMessage is TypingNotification))
                ShowFailure(e);
        }

        private void session_AcknowledgeReceived(object sender, MessagingOperationEventArgs e)
        {
            // A failure is reported when there is an error, or when the acknowledgement itself
            // says the transfer failed.
            if (e.Error != null || e.EventMessage.Action == ServiceActions.TransferFailed)
                ShowFailure(e);
        }

        private void session_ParticipantsChanged(object sender, ParticipantsChangedEventArgs e)
        {
            // Only participants who were added and marked to be shown get a system entry.
            if (e.Add && e.Show)
                AddEntry("system", ResourceWrapper.GetString("S_Participant"), DateTime.Now,
                    e.User.CustomName + " " + ResourceWrapper.GetString("S_joined_at") + " " + DateTime.Now.ToString("T"), true);
        }

        #endregion

        #region Controls' events

        private void buttonSend_Click(object sender, EventArgs e)
        {
            Send();
            textBoxMessage.Focus();
        }

        private void textBoxMessage_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter sends, Shift+Enter starts a new line.
            if (e.KeyCode == Keys.Enter && !e.Shift)
            {
                // Suppressing the key press keeps Enter from adding a newline to the box after the
                // send.
                e.SuppressKeyPress = true;
                Send();
            }
        }

        private void textBoxMessage_TextChanged(object sender, EventArgs e)
        {
            // The interlocutor is told when writing starts and when the text is erased.
            if (FTyping == textBoxMessage.TextLength > 0 || FSession.Interlocutor == null)
                return;
            FTyping = !FTyping;
            // The first two arguments are the negation of the new state: both are false when
            // writing starts and true when the text is erased.
            FCommunicator.SendChatMessage(new TypingNotification(!FTyping, !FTyping, FSession.Account, FSession.Interlocutor,
                FSession.Account.ServiceConfig.Service));
        }

        private void buttonHistory_Click(object sender, EventArgs e)
        {
            // A page of -1 loads the newest history page, and the log is then scrolled to its end.
            ShowHistoryPage(-1, false, true);
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            ShowLog(null, 0);
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            // The item names are the resource keys assigned when the menu was built.
            switch ((sender as ToolStripItem).Name)
            {
                case "S_Undo": textBoxMessage.Undo(); break;
                case "S_Cut": textBoxMessage.Cut(); break;
                case "S_Copy": textBoxMessage.Copy(); break;
                case "S_Paste": textBoxMessage.Paste(); break;
                case "S_Delete": textBoxMessage.SelectedText = ""; break;
                case "S_Select_all": textBoxMessage.SelectAll(); break;
            }
        }

        #endregion
    }
}
