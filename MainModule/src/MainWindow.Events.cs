using System;
using System.Linq;
using System.Windows.Forms;

using CoreTypes;
using CoreTypes.Internet;
using CustomControls;

namespace MainModule
{
    /// <summary>
    /// The main window's side of the communicator: its contact views and the handlers of the
    /// drivers' events that the communicator hands on.
    /// </summary>
    public partial class MainWindow
    {
        InternetCommunicator FCommunicator = InternetCommunicator.Self;

        public MainWindow()
        {
            InitializeComponent();
        }

        #region IMainWindow

        /// <summary> Whether the window may hide when it loses the focus: not while a menu of it is open. </summary>
        public bool CanBeDeactivated
        {
            get { return !menuMain.Visible && !menuPresence.Visible && !menuGlobalPresence.Visible && !menuProfile.Visible; }
        }

        /// <summary> The account's view in the contact list, created on first use. </summary>
        public ItemView GetContactsView(Account owner)
        {
            var view = itemViewControl[owner.Identifier];
            if (view == null)
            {
                view = itemViewControl.AddItemView(owner.Identifier, owner.ToString(), "", ViewStyle.Tree);
                view.SmallImageList = FCommunicator.ContactsViewImages;
                // An activated contact opens its chat; a right click shows its menu
                view.ItemActivated += (s, e) =>
                {
                    if (e.Item[typeof(Contact)] is Contact)
                        FCommunicator.OpenChat((Contact)e.Item[typeof(Contact)]);
                };
                view.ItemContextMenu += (s, e) =>
                {
                    if (e.Item[typeof(Contact)] is Contact)
                        FCommunicator.ShowUserMenu((Contact)e.Item[typeof(Contact)]);
                };
            }
            return view;
        }

        /// <summary> Fills the account's view with its groups and its visible contacts. </summary>
        void BuildContactList(Account account)
        {
            var view = GetContactsView(account);
            var settings = Properties.Settings.Default;
            view.ViewControl.MouseMove -= contactsView_MouseMove;
            view.ViewControl.MouseMove += contactsView_MouseMove;
            // The groups stay as the user left them open or closed
            foreach (var group in account.Groups.Where(g => view[g.Name] != null && view[g.Name].ChildCount > 0))
                group.Expanded = view[group.Name].Expanded;
            view.BeginUpdate();
            view.Clear();
            if (settings.ShowContactGroups)
                foreach (var group in account.Groups.Where(g => !g.IsSystem))
                    view.AddGroup(group.Name, (DataItem)null, group.Name, "", "", group);
            // Hidden contacts show greyed and offline ones only when the view options say so
            foreach (var contact in account.Contacts.Where(c => (c.Visible || settings.ShowHiddenContacts)
                && (settings.ShowOfflineContacts || c.Status.Value != StatusCodes.Offline)))
            {
                var group = contact.Groups.FirstOrDefault(g => view[g.Name] != null);
                view.AddItem(contact.Identifier, group == null ? null : view[group.Name], contact.CustomName,
                    contact.Status.Message, contact.Status.Value.ToString(), contact).Hidden = !contact.Visible;
            }
            var expanded = account.Groups.Where(g => g.Expanded && view[g.Name] != null).Select(g => g.Name).ToArray();
            if (expanded.Length > 0)
                view.Expand(expanded);
            view.EndUpdate();
        }

        /// <summary> Shows the current account and its status on the account bar and the status bar. </summary>
        void UpdateAccountView(string state)
        {
            var account = FCommunicator.CurrentAccount;
            labelAccountName.Text = account == null ? "" : account.ToString();
            statusBarLabel.Text = account == null ? "" : account + ": " + (state ?? account.Status.Sign);
            if (account != null)
                buttonPresence.Image = account.Status.Image;
        }

        #endregion

        #region Driver events

        public void OnLogonState(object sender, NetworkOperationEventArgs e)
        {
            if (e.Error != null)
                FCommunicator.Log(e.Error, true);
            if (e.Account == FCommunicator.CurrentAccount)
                UpdateAccountView(e.Error != null ? e.Error.Message : e.State == OperationState.Succeeded ? null : e.State.ToString());
            if (e.State == OperationState.Closed || e.State == OperationState.Offline)
                SetContactsOffline(e.Account);
        }

        /// <summary> Shows the contacts of an account that is off line as Offline. </summary>
        void SetContactsOffline(Account account)
        {
            foreach (var contact in account.Contacts)
                contact.Status = Status.Offline;
            BuildContactList(account);
        }

        public void OnSyncContactsState(object sender, NetworkOperationEventArgs e)
        {
            if (e.Error != null)
                FCommunicator.Log(e.Error, true);
            else if (e.State == OperationState.Succeeded)
                BuildContactList(e.Account);
        }

        public void OnPresenceNotified(object sender, MessagingOperationEventArgs e)
        {
            var presence = e.EventMessage as PresenceNotification;
            var contact = presence == null ? null : presence.Sender as Contact;
            if (contact == null)
                return;
            contact.Status = presence.Status;
            var item = GetContactsView(contact.Owner as Account)[contact.Identifier];
            if (item != null)
            {
                item.ImageName = presence.Status.Value.ToString();
                item.Comment = presence.Status.Message;
            }
        }

        /// <summary> Hands an incoming chat message to its session, opening a personal chat for a new one. </summary>
        public void OnChatMessageReceived(object sender, MessagingOperationEventArgs e)
        {
            var message = e.EventMessage as ChatMessage;
            var contact = message == null ? null : message.Sender as Contact;
            if (contact == null || message.Action != ServiceActions.TXTMSG || FCommunicator.GetMediaSession(message) != null)
                return;
            var session = FCommunicator.CreateMediaSession(typeof(ChatSession).Name, contact.Owner as Account, contact,
                SessionVisibility.Public, null, SessionSubtype.Personal);
            message.MediaSession = session;
        }

        /// <summary> Logs an operation's fault and shows it on the status bar. </summary>
        void ShowOperationError(Exception error)
        {
            if (error != null)
            {
                FCommunicator.Log(error, true);
                statusBarLabel.Text = error.Message;
            }
        }

        public void OnNotifyPresenceState(object sender, NetworkOperationEventArgs e)
        {
            ShowOperationError(e.Error);
            if (e.Error == null && e.Account == FCommunicator.CurrentAccount)
                UpdateAccountView(null);
            // A log off or a dropped connection takes the contacts off with the account
            if (!e.Account.Connected)
                SetContactsOffline(e.Account);
        }

        public void OnSeekUsersState(object sender, NetworkOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnDropAccountState(object sender, NetworkOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnCreateAccountState(object sender, NetworkOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnRequestUserInfoState(object sender, NetworkOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnLoadAccountDataState(object sender, NetworkOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnSaveAccountDataState(object sender, SaveAccountDataEventArgs e) { ShowOperationError(e.Error); }
        public void OnSaveMediaSessionState(object sender, SaveMediaSessionEventArgs e) { ShowOperationError(e.Error); }

        public void OnSendInvitationState(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnSendChatMessageState(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnSendAcknowledgeState(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnUpdateChatMessageState(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnSendInvitationReplyState(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnInvitationReceived(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnAcknowledgeReceived(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnInvitationReplyReceived(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnChatMessageUpdateReceived(object sender, MessagingOperationEventArgs e) { ShowOperationError(e.Error); }
        public void OnMediaSessionUpdated(object sender, MediaSessionUpdateEventArgs e) { }
        public void OnRetriveHistoryProgress(object sender, RetriveHistoryEventArgs e) { }

        #endregion
    }
}
