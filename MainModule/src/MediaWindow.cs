/*
 * Hosts the open media sessions as tabs in one window, and each tab's Tag holds its session so
 * GetPage can find the tab by reference. AttachSession builds a tab, subscribes to the session's
 * Closed and ChatMessageReceived events and shows the window. DetachSession undoes each of those
 * steps, runs when a session closes, and hides the window once the last tab is gone. Driver events
 * reaching the window are passed on only to sessions that have a tab here, matched either through
 * the event's message or by a test over the attached sessions. A search box, toggled from the tool
 * bar, sends text searches to the active chat.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Custom.Window;
using System.Linq;
using System.Windows.Forms;

using CoreTypes;
using CoreTypes.Internet;
using MainModule.Properties;

namespace MainModule
{
    /// <summary>
    /// The window of the open media sessions: one tab per session showing its visualizer, and a tool
    /// bar to close the active session and to find text in its log.
    /// </summary>
    public class MediaWindow : Window, IMediaWindow
    {
        #region Components

        /// <summary>
        /// Layout of the window: a hidden search box and a tool strip above the tab control that
        /// holds one page per session.
        /// </summary>
        private ToolStrip toolStrip;
        private ToolStripButton buttonCloseSession;
        private ToolStripButton buttonFind;
        private TextBox textBoxSearch;
        private TabControl tabSessions;

        /// <summary>
        /// The fill-docked tab control is added first and the top-docked controls after it, so
        /// docking gives the tool strip and search box their space at the top before the tabs fill
        /// the rest.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MediaWindow));

            toolStrip = new ToolStrip();
            buttonCloseSession = new ToolStripButton();
            buttonFind = new ToolStripButton();
            textBoxSearch = new TextBox();
            tabSessions = new TabControl();

            SuspendLayout();

            // toolStrip
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] { buttonCloseSession, buttonFind });
            toolStrip.Name = "toolStrip";

            // buttonCloseSession
            buttonCloseSession.Image = Resources.Close_14;
            buttonCloseSession.Name = "buttonCloseSession";
            resources.ApplyResources(buttonCloseSession, "buttonCloseSession");
            buttonCloseSession.Click += buttonCloseSession_Click;

            // buttonFind
            buttonFind.Image = Resources.Magnifier_H16;
            buttonFind.Name = "buttonFind";
            resources.ApplyResources(buttonFind, "buttonFind");
            buttonFind.Click += buttonFind_Click;

            // textBoxSearch
            textBoxSearch.Dock = DockStyle.Top;
            textBoxSearch.Name = "textBoxSearch";
            textBoxSearch.Visible = false;
            textBoxSearch.KeyDown += textBoxSearch_KeyDown;

            // tabSessions
            tabSessions.Dock = DockStyle.Fill;
            tabSessions.Name = "tabSessions";

            // Window
            resources.ApplyResources(this, "$this");
            Controls.Add(tabSessions);
            Controls.Add(textBoxSearch);
            Controls.Add(toolStrip);
            Name = "MediaWindow";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public MediaWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ToArray takes a snapshot, so a handler that detaches a session and removes its tab while
        /// Forward is looping does not change the sequence being iterated.
        /// </summary>
        IEnumerable<IMediaSession> Sessions
        {
            get { return tabSessions.TabPages.Cast<TabPage>().Select(page => page.Tag as IMediaSession).ToArray(); }
        }

        /// <summary>
        /// Tag and session are compared by reference; returns null when the session has no tab
        /// here, which is how the rest of the class tests whether a session is attached.
        /// </summary>
        TabPage GetPage(IMediaSession session)
        {
            return tabSessions.TabPages.Cast<TabPage>().FirstOrDefault(page => page.Tag == session);
        }

        #region IMediaWindow

        public string SearchString { get { return textBoxSearch.Text; } }
        public bool TextSearchVisible { get { return textBoxSearch.Visible; } }
        /// <summary>
        /// Always false: this window keeps several sessions side by side.
        /// </summary>
        public bool ExclusiveSessionMode { get { return false; } }

        /// <summary> The session of the selected tab; setting it attaches the session if need be and brings the window up. </summary>
        public IMediaSession ActiveMediaSession
        {
            // Null when there are no tabs.
            get { return tabSessions.SelectedTab == null ? null : tabSessions.SelectedTab.Tag as IMediaSession; }
            set
            {
                // Attaching first guarantees GetPage finds a tab to select; attaching an already
                // attached session only shows the window again.
                AttachSession(value);
                tabSessions.SelectedTab = GetPage(value);
                Activate();
                (value.Visualizer as Control).Select();
            }
        }

        /// <summary> Shows the session's visualizer on a tab of its own and the window with it. </summary>
        public void AttachSession(IMediaSession session)
        {
            // Guards against a second tab and a second subscription to the same events, so
            // AttachSession can be called on every activation.
            if (GetPage(session) == null)
            {
                // Media is initialized before the visualizer is placed on the new page.
                session.InitializeMedia();
                var page = new TabPage(session.Caption) { Tag = session };
                page.Controls.Add(session.Visualizer as Control);
                tabSessions.TabPages.Add(page);
                session.Closed += session_Closed;
                session.ChatMessageReceived += session_ChatMessageReceived;
                session.Show();
            }
            Show();
        }

        /// <summary> Removes the session's tab; the window hides with the last one. </summary>
        public void DetachSession(IMediaSession session)
        {
            // Detaching a session with no tab here does nothing.
            var page = GetPage(session);
            if (page == null)
                return;
            // Handlers come off first, so a closed session raises no more events into this window.
            session.Closed -= session_Closed;
            session.ChatMessageReceived -= session_ChatMessageReceived;
            // The visualizer is taken off the page before the page is disposed, because disposing
            // a control also disposes its child controls.
            page.Controls.Clear();
            tabSessions.TabPages.Remove(page);
            page.Dispose();
            if (tabSessions.TabCount == 0)
                Hide();
        }

        /// <summary>
        /// Focus moves to the box so typing goes straight into the search string.
        /// </summary>
        public void ShowTextSearch(bool filtered)
        {
            textBoxSearch.Visible = true;
            textBoxSearch.Focus();
        }

        public void HideTextSearch()
        {
            textBoxSearch.Visible = false;
        }

        /// <summary>
        /// Selects the session, attaching it if needed, before asking its visualizer for the start
        /// page.
        /// </summary>
        public void ShowAddParticipant(IMediaSession session)
        {
            ActiveMediaSession = session;
            session.Visualizer.ShowStartPage(true);
        }

        /// <summary> Opens the chat with the message's sender with the reply written in, to edit and send. </summary>
        public void ComposeReply(ChatMessage message, string reply)
        {
            (InternetCommunicator.Self.OpenChat(message.Sender as Contact).Visualizer as ChatControl).Compose(reply);
        }

        #endregion

        #region Events

        /// <summary>
        /// The sender is the session that closed; detaching removes its tab and unsubscribes from
        /// it.
        /// </summary>
        private void session_Closed(object sender, EventArgs e)
        {
            DetachSession(sender as IMediaSession);
        }

        /// <summary>
        /// Messages with any other action leave a hidden window hidden.
        /// </summary>
        private void session_ChatMessageReceived(object sender, MessagingOperationEventArgs e)
        {
            // A message coming into a session brings the hidden window back.
            if (e.EventMessage.Action == ServiceActions.TXTMSG && !Visible)
                Show();
        }

        /// <summary>
        /// Removal of the tab happens only through session_Closed, when the session raises Closed.
        /// </summary>
        private void buttonCloseSession_Click(object sender, EventArgs e)
        {
            if (ActiveMediaSession != null)
                ActiveMediaSession.Close();
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            if (TextSearchVisible)
                HideTextSearch();
            else
                ShowTextSearch(false);
        }

        /// <summary>
        /// Enter searches only when the active visualizer is a ChatControl, and otherwise does
        /// nothing. The second argument is !Shift, so Shift+Enter passes false. Escape hides the
        /// box whatever is active.
        /// </summary>
        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            var chat = ActiveMediaSession == null ? null : ActiveMediaSession.Visualizer as ChatControl;
            if (e.KeyCode == Keys.Enter && chat != null)
                chat.FindText(SearchString, !e.Shift);
            else if (e.KeyCode == Keys.Escape)
                HideTextSearch();
        }

        #endregion

        #region Driver events, each handed to the session concerned

        /// <summary>
        /// Finds the session from the request message, falling back to the event message. The
        /// handler runs only if that session has a tab here; for example, a message for a session
        /// whose tab was closed is dropped.
        /// </summary>
        void Forward(MessagingOperationEventArgs e, Action<ICommunicationEventHanldlerObject> handler)
        {
            var message = e.RequestMessage ?? e.EventMessage;
            var session = message == null ? null : InternetCommunicator.Self.GetMediaSession(message);
            if (session != null && GetPage(session) != null)
                handler(session);
        }

        /// <summary>
        /// Runs the handler for every attached session that passes the test, which may be none or
        /// several.
        /// </summary>
        void Forward(Func<IMediaSession, bool> concerned, Action<ICommunicationEventHanldlerObject> handler)
        {
            foreach (var session in Sessions.Where(concerned))
                handler(session);
        }

        /// <summary>
        /// Account-level results go to every attached session on the same account.
        /// </summary>
        public void OnLogonState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnLogonState(sender, e)); }
        public void OnSeekUsersState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnSeekUsersState(sender, e)); }
        public void OnDropAccountState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnDropAccountState(sender, e)); }
        public void OnSyncContactsState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnSyncContactsState(sender, e)); }
        public void OnCreateAccountState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnCreateAccountState(sender, e)); }
        public void OnNotifyPresenceState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnNotifyPresenceState(sender, e)); }
        public void OnRequestUserInfoState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnRequestUserInfoState(sender, e)); }
        public void OnSaveAccountDataState(object sender, SaveAccountDataEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnSaveAccountDataState(sender, e)); }
        public void OnLoadAccountDataState(object sender, NetworkOperationEventArgs e) { Forward(s => s.Account == e.Account, h => h.OnLoadAccountDataState(sender, e)); }
        /// <summary>
        /// Session updates reach only the tab holding that exact session instance.
        /// </summary>
        public void OnSaveMediaSessionState(object sender, SaveMediaSessionEventArgs e) { Forward(s => s == e.Session, h => h.OnSaveMediaSessionState(sender, e)); }
        public void OnMediaSessionUpdated(object sender, MediaSessionUpdateEventArgs e) { Forward(s => s == e.Session, h => h.OnMediaSessionUpdated(sender, e)); }
        /// <summary>
        /// History progress goes to the sessions whose interlocutor is the contact concerned.
        /// </summary>
        public void OnRetriveHistoryProgress(object sender, RetriveHistoryEventArgs e) { Forward(s => s.Interlocutor == e.Contact, h => h.OnRetriveHistoryProgress(sender, e)); }
        /// <summary>
        /// Messaging events are routed through the message they carry.
        /// </summary>
        public void OnSendInvitationState(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnSendInvitationState(sender, e)); }
        public void OnSendChatMessageState(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnSendChatMessageState(sender, e)); }
        public void OnSendAcknowledgeState(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnSendAcknowledgeState(sender, e)); }
        public void OnUpdateChatMessageState(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnUpdateChatMessageState(sender, e)); }
        public void OnSendInvitationReplyState(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnSendInvitationReplyState(sender, e)); }
        public void OnPresenceNotified(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnPresenceNotified(sender, e)); }
        public void OnInvitationReceived(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnInvitationReceived(sender, e)); }
        public void OnChatMessageReceived(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnChatMessageReceived(sender, e)); }
        public void OnAcknowledgeReceived(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnAcknowledgeReceived(sender, e)); }
        public void OnInvitationReplyReceived(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnInvitationReplyReceived(sender, e)); }
        public void OnChatMessageUpdateReceived(object sender, MessagingOperationEventArgs e) { Forward(e, h => h.OnChatMessageUpdateReceived(sender, e)); }

        #endregion
    }
}
