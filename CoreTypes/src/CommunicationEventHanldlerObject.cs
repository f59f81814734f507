/*
 * Relays messaging and account notifications to this object's subscribers and turns any exception
 * thrown during that relay into an UnhandledError notification. Each virtual On... method ignores
 * its sender argument and raises the event of the matching name with this object as sender,
 * passing the incoming args on unchanged. When LogEvents is set, the messaging handlers first
 * append a ServiceMessage to the shared Events collection. Outgoing handlers record only in the
 * DataSending state, while incoming ones always record. The Fire... methods raise the error events
 * directly and do not catch exceptions thrown by their subscribers.
 */
namespace CoreTypes
{
    using System;
    using System.Collections.ObjectModel;

    public abstract class CommunicationEventHanldlerObject : ICommunicationEventObject, ICommunicationEventHanldlerObject
    {
        /// <summary>
        /// Defaults to false, so no message is recorded in Events until a caller switches it on.
        /// </summary>
        private bool FLogEvents;
        /// <summary>
        /// Created once with the object and never replaced, so every reader of Events shares this
        /// one list; entries are only ever added here, never removed.
        /// </summary>
        private Collection<ServiceMessage> FEvents = new Collection<ServiceMessage>();

        /// <summary>
        /// Changing the flag affects only later notifications; entries already recorded stay in
        /// Events when logging is turned off.
        /// </summary>
        public bool LogEvents
        {
            get
            {
                return FLogEvents;
            }
            set
            {
                FLogEvents = value;
            }
        }

        /// <summary>
        /// Returns the live collection rather than a copy, so callers see later additions and can
        /// clear it themselves.
        /// </summary>
        public Collection<ServiceMessage> Events
        {
            get { return this.FEvents; }
        }

        #region Exceptions

        /// <summary>
        /// Occures when unhandled error happens
        /// </summary>
        public event EventHandler<System.IO.ErrorEventArgs> UnhandledError;

        /// <summary>
        /// Occures when invalid argument error happens
        /// </summary>
        public event EventHandler<System.IO.ErrorEventArgs> InvalidArgumentError;

        /// <summary>
        /// Occured when service operation error happens
        /// </summary>
        public event EventHandler<System.IO.ErrorEventArgs> ServiceOperationError;

        /// <summary>
        /// Occures when invalid message receved
        /// </summary>
        public event EventHandler<MessagingOperationEventArgs> InvalidMessageEvent;

        /// <summary>
        /// Called by every On... handler's catch block. It has no try/catch of its own, so an
        /// exception thrown by an UnhandledError subscriber escapes to whoever triggered the
        /// original notification. With no subscribers, the error is silently dropped.
        /// </summary>
        public void FireUnhandledErrorEvent( Exception error )
        {
            if ( null != this.UnhandledError )
                this.UnhandledError( this, new System.IO.ErrorEventArgs( error ) );

            return;
        }

        /// <summary>
        /// Forwards the caller's args as they are, without wrapping them or recording anything in
        /// Events, even when LogEvents is set.
        /// </summary>
        public void FireInvalidMessageEvent( MessagingOperationEventArgs args )
        {
            if ( this.InvalidMessageEvent != null )
                this.InvalidMessageEvent( this, args );

            return;
        }

        /// <summary>
        /// Wraps the ServiceOperationException in an ErrorEventArgs so it travels on the same
        /// handler type as UnhandledError. Subscriber exceptions are not caught.
        /// </summary>
        public void FireServiceOperationErrorEvent( ServiceOperationException error )
        {
            if ( null != this.ServiceOperationError )
                this.ServiceOperationError( this, new System.IO.ErrorEventArgs( error ) );

            return;
        }

        #endregion // Exceptions

        #region Service notifications

        #region Notifications

        /// <summary>
        /// Each event in this region is raised only by the On... method of the same name, which
        /// re-sends the incoming args with this object as sender.
        /// </summary>
        public event EventHandler<NetworkOperationEventArgs> LogonState;

        public event EventHandler<NetworkOperationEventArgs> SeekUsersState;

        public event EventHandler<NetworkOperationEventArgs> DropAccountState;

        public event EventHandler<NetworkOperationEventArgs> SyncContactsState;

        public event EventHandler<NetworkOperationEventArgs> CreateAccountState;

        public event EventHandler<NetworkOperationEventArgs> NotifyPresenceState;

        public event EventHandler<NetworkOperationEventArgs> RequestUserInfoState;

        public event EventHandler<SaveAccountDataEventArgs> SaveAccountDataState;

        public event EventHandler<NetworkOperationEventArgs> LoadAccountDataState;

        public event EventHandler<SaveMediaSessionEventArgs> SaveMediaSessionState;

        public event EventHandler<MessagingOperationEventArgs> SendInvitationState;

        public event EventHandler<MessagingOperationEventArgs> SendChatMessageState;

        public event EventHandler<MessagingOperationEventArgs> SendAcknowledgeState;

        public event EventHandler<MessagingOperationEventArgs> UpdateChatMessageState;

        public event EventHandler<MessagingOperationEventArgs> SendInvitationReplyState;

        public event EventHandler<MessagingOperationEventArgs> PresenceNotified;

        public event EventHandler<MessagingOperationEventArgs> InvitationReceived;

        public event EventHandler<MessagingOperationEventArgs> ChatMessageReceived;

        public event EventHandler<RetriveHistoryEventArgs> RetriveHistoryProgress;

        public event EventHandler<MessagingOperationEventArgs> AcknowledgeReceived;

        public event EventHandler<MediaSessionUpdateEventArgs> MediaSessionUpdated;

        public event EventHandler<MessagingOperationEventArgs> InvitationReplyReceived;

        public event EventHandler<MessagingOperationEventArgs> ChatMessageUpdateReceived;

        #endregion Notifications

        /// <summary>
        /// Mirrors every handler below. If one LogonState subscriber throws, the remaining
        /// delegates in the invocation list are not called, and the exception is passed to
        /// FireUnhandledErrorEvent instead of reaching the caller.
        /// </summary>
        public virtual void OnLogonState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.LogonState != null)
                    LogonState(this, e);
            }
            catch (Exception ex)
            {
                // Runs outside the try, so a throwing UnhandledError subscriber is not caught
                // here.
                FireUnhandledErrorEvent(ex);
            }
        } // OnLogonState

        /// <summary>
        /// Pure pass-through with no logging, like every handler that takes
        /// NetworkOperationEventArgs.
        /// </summary>
        public virtual void OnSeekUsersState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.SeekUsersState != null)
                    SeekUsersState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
        } // OnSeekUsersState

        public virtual void OnDropAccountState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.DropAccountState != null)
                    DropAccountState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
        } // OnDropAccountState

        public virtual void OnSyncContactsState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.SyncContactsState != null)
                    SyncContactsState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
        } // OnSyncContactsState

        /// <summary>
        /// Same relay-and-catch pattern as OnLogonState; nothing is added to Events.
        /// </summary>
        public virtual void OnCreateAccountState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.CreateAccountState != null)
                    this.CreateAccountState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnCreateAccountState

        /// <summary>
        /// Relays save-media-session progress without logging. SaveMediaSessionEventArgs is not
        /// inspected here.
        /// </summary>
        public virtual void OnSaveMediaSessionState(object sender, SaveMediaSessionEventArgs e)
        {
            try
            {
                if (this.SaveMediaSessionState != null)
                    this.SaveMediaSessionState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnSaveMediaSessionState

        public virtual void OnNotifyPresenceState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.NotifyPresenceState != null)
                    this.NotifyPresenceState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnNotifyPresenceState

        public virtual void OnRequestUserInfoState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.RequestUserInfoState != null)
                    this.RequestUserInfoState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnRequestUserInfoState

        /// <summary>
        /// Relays with SaveAccountDataEventArgs unchanged and records nothing in Events.
        /// </summary>
        public virtual void OnSaveAccountDataState(object sender, SaveAccountDataEventArgs e)
        {
            try
            {
                if (this.SaveAccountDataState != null)
                    this.SaveAccountDataState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnSaveAccountDataState

        public virtual void OnLoadAccountDataState(object sender, NetworkOperationEventArgs e)
        {
            try
            {
                if (this.LoadAccountDataState != null)
                    this.LoadAccountDataState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnLoadAccountDataState

        #region For Instant Messager / SendKey client

        /// <summary>
        /// Records e.RequestMessage, while the other outgoing handlers record e.EventMessage. A
        /// send that reports DataSending once and then later states adds exactly one entry.
        /// </summary>
        public virtual void OnSendChatMessageState(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                // The LogEvents test comes first, so when logging is off e.State is never read. A
                // null e then only fails at the raise, if there are subscribers, and that failure
                // still goes to UnhandledError.
                if (this.LogEvents && e.State == OperationState.DataSending)
                    this.Events.Add(e.RequestMessage);

                if (this.SendChatMessageState != null)
                    this.SendChatMessageState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnSendChatMessageState

        /// <summary>
        /// Records e.EventMessage only in the DataSending state, then relays. Other states pass
        /// through without touching Events.
        /// </summary>
        public virtual void OnUpdateChatMessageState(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents && e.State == OperationState.DataSending)
                    this.Events.Add(e.EventMessage);

                if (this.UpdateChatMessageState != null)
                    this.UpdateChatMessageState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnUpdateChatMessageState

        /// <summary>
        /// Records the outgoing invitation once, at DataSending, before subscribers run, so the
        /// entry exists even if a subscriber throws.
        /// </summary>
        public virtual void OnSendInvitationState(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents && e.State == OperationState.DataSending)
                    this.Events.Add(e.EventMessage);

                if (this.SendInvitationState != null)
                    this.SendInvitationState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnSendInvitationState

        /// <summary>
        /// Same DataSending-only recording as the other outgoing handlers, applied to
        /// acknowledgements.
        /// </summary>
        public virtual void OnSendAcknowledgeState(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents && e.State == OperationState.DataSending)
                    this.Events.Add(e.EventMessage);

                if (this.SendAcknowledgeState != null)
                    this.SendAcknowledgeState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnSendAcknowledgeState

        /// <summary>
        /// Records the outgoing reply message at DataSending and relays every state.
        /// </summary>
        public virtual void OnSendInvitationReplyState(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents && e.State == OperationState.DataSending)
                    this.Events.Add(e.EventMessage);

                if (this.SendInvitationReplyState != null)
                    this.SendInvitationReplyState(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnSendInvitationReplyState

        #endregion // For Instant Messager / SendKey client

        #region For IMWim / Instant Messager client

        /// <summary>
        /// Incoming handlers record in every state, not just DataSending. The receipt stamp is
        /// applied before logging and raising, so both the recorded entry and subscribers see it.
        /// </summary>
        public virtual void OnChatMessageReceived(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                // Overwrites any existing TsLocal with the current UTC time, not local clock time.
                // A null EventMessage throws here, and the exception is routed to UnhandledError
                // without recording or raising.
                e.EventMessage.TsLocal = DateTime.UtcNow;

                if (this.LogEvents)
                    this.Events.Add(e.EventMessage);

                if (this.ChatMessageReceived != null)
                    this.ChatMessageReceived(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnChatMessageReceived

        /// <summary>
        /// Stamps TsLocal with the UTC receipt time, records the message when logging is on, then
        /// relays, in the same order as OnChatMessageReceived.
        /// </summary>
        public virtual void OnPresenceNotified(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                e.EventMessage.TsLocal = DateTime.UtcNow;

                if (this.LogEvents)
                    this.Events.Add(e.EventMessage);

                if (this.PresenceNotified != null)
                    PresenceNotified(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnPresenceNotified

        /// <summary>
        /// Same stamp, record, relay order as the other two stamping receive handlers.
        /// </summary>
        public virtual void OnInvitationReceived(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                e.EventMessage.TsLocal = DateTime.UtcNow;

                if (this.LogEvents)
                    this.Events.Add(e.EventMessage);

                if (this.InvitationReceived != null)
                    this.InvitationReceived(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnInvitationReceived

        /// <summary>
        /// Progress args are relayed as they are. History retrieval adds nothing to Events.
        /// </summary>
        public virtual void OnRetriveHistoryProgress(object sender, RetriveHistoryEventArgs e)
        {
            try
            {
                if (this.RetriveHistoryProgress != null)
                    this.RetriveHistoryProgress(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnRetriveHistoryProgress

        /// <summary>
        /// Unlike chat, presence and invitation receipts, acknowledgements are recorded without a
        /// TsLocal stamp.
        /// </summary>
        public virtual void OnAcknowledgeReceived(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents)
                    this.Events.Add(e.EventMessage);

                if (this.AcknowledgeReceived != null)
                    this.AcknowledgeReceived(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnAcknowledgeReceived

        /// <summary>
        /// Relays media session updates only; MediaSessionUpdateEventArgs is never added to Events.
        /// </summary>
        public virtual void OnMediaSessionUpdated(object sender, MediaSessionUpdateEventArgs e)
        {
            try
            {
                if (this.MediaSessionUpdated != null)
                    this.MediaSessionUpdated(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnMediaSessionUpdated

        /// <summary>
        /// Records the update without stamping TsLocal, then relays. When LogEvents is set, a null
        /// EventMessage is added to Events as it is rather than failing.
        /// </summary>
        public virtual void OnChatMessageUpdateReceived(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents)
                    this.Events.Add(e.EventMessage);

                if (this.ChatMessageUpdateReceived != null)
                    ChatMessageUpdateReceived(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        }

        /// <summary>
        /// Records the incoming reply whenever logging is on, without stamping, then relays it to
        /// InvitationReplyReceived subscribers.
        /// </summary>
        public virtual void OnInvitationReplyReceived(object sender, MessagingOperationEventArgs e)
        {
            try
            {
                if (this.LogEvents)
                    this.Events.Add(e.EventMessage);

                if (this.InvitationReplyReceived != null)
                    this.InvitationReplyReceived(this, e);
            }
            catch (Exception ex)
            {
                FireUnhandledErrorEvent(ex);
            }
            return;
        } // OnInvitationReplyReceived

        #endregion // For IMWim / Instant Messager client

        #endregion // Service notifications

    } // CommunicationEventHanldlerObject

} // CoreTypes
