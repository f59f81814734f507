/*
 * Receives the event callbacks of the _IwodXMPPComEvents interface and passes each one on to a
 * matching public delegate field. Each interface method checks its own field and, when a handler
 * is set, calls it with the same arguments in the same order; when the field is null the event is
 * dropped and the method returns at once. Outside code subscribes by assigning or combining
 * delegates into these fields, since nothing else stores handlers. Arguments passed by ref let a
 * handler change a value that the caller then reads back.
 */
namespace CydeRix
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach this object only through _IwodXMPPComEvents; FHidden marks the type as hidden in the
    /// type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IwodXMPPComEvents_SinkHelper : _IwodXMPPComEvents
    {
        /// <summary>
        /// One field per event, each public so outside code can set or combine handlers directly. A
        /// null field means no subscriber. Because delegates are multicast, combining several
        /// handlers into one field makes every one of them run on a single callback.
        /// </summary>
        public _IwodXMPPComEvents_ConnectedEventHandler m_ConnectedDelegate;
        public _IwodXMPPComEvents_DisconnectedEventHandler m_DisconnectedDelegate;
        public _IwodXMPPComEvents_StateChangeEventHandler m_StateChangeDelegate;
        public _IwodXMPPComEvents_PreTranslateCommandEventHandler m_PreTranslateCommandDelegate;
        public _IwodXMPPComEvents_PreTranslateReplyEventHandler m_PreTranslateReplyDelegate;
        public _IwodXMPPComEvents_ContactAuthRequestEventHandler m_ContactAuthRequestDelegate;
        public _IwodXMPPComEvents_ContactStatusChangeEventHandler m_ContactStatusChangeDelegate;
        public _IwodXMPPComEvents_IncomingMessageEventHandler m_IncomingMessageDelegate;
        public _IwodXMPPComEvents_HostCertificateEventHandler m_HostCertificateDelegate;
        public _IwodXMPPComEvents_ServiceStatusChangeEventHandler m_ServiceStatusChangeDelegate;
        public _IwodXMPPComEvents_ServiceRegisterEventHandler m_ServiceRegisterDelegate;
        public _IwodXMPPComEvents_IncomingNotificationEventHandler m_IncomingNotificationDelegate;
        public _IwodXMPPComEvents_ContactListEventHandler m_ContactListDelegate;
        public _IwodXMPPComEvents_VCardDetailsEventHandler m_VCardDetailsDelegate;
        public _IwodXMPPComEvents_PongEventHandler m_PongDelegate;
        public _IwodXMPPComEvents_ChatRoomListDoneEventHandler m_ChatRoomListDoneDelegate;
        public _IwodXMPPComEvents_ErrorEventHandler m_ErrorDelegate;
        public _IwodXMPPComEvents_FileTransferStartEventHandler m_FileTransferStartDelegate;
        public _IwodXMPPComEvents_FileTransferProgressEventHandler m_FileTransferProgressDelegate;
        public _IwodXMPPComEvents_FileTransferEndEventHandler m_FileTransferEndDelegate;
        public _IwodXMPPComEvents_UnhandledIQEventHandler m_UnhandledIQDelegate;
        public _IwodXMPPComEvents_PrivateDataEventHandler m_PrivateDataDelegate;
        public _IwodXMPPComEvents_ChatRoomDataEventHandler m_ChatRoomDataDelegate;
        public _IwodXMPPComEvents_ContactSearchDoneEventHandler m_ContactSearchDoneDelegate;
        /// <summary>
        /// Starts at zero and nothing in this class reads or changes it; any value it carries is
        /// set from outside.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly can create the helper. Every delegate field
        /// starts null, so until a handler is attached each callback does nothing but return.
        /// </summary>
        internal _IwodXMPPComEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ConnectedDelegate = null;
            this.m_DisconnectedDelegate = null;
            this.m_StateChangeDelegate = null;
            this.m_PreTranslateCommandDelegate = null;
            this.m_PreTranslateReplyDelegate = null;
            this.m_ContactAuthRequestDelegate = null;
            this.m_ContactStatusChangeDelegate = null;
            this.m_IncomingMessageDelegate = null;
            this.m_HostCertificateDelegate = null;
            this.m_ServiceStatusChangeDelegate = null;
            this.m_ServiceRegisterDelegate = null;
            this.m_IncomingNotificationDelegate = null;
            this.m_ContactListDelegate = null;
            this.m_VCardDetailsDelegate = null;
            this.m_PongDelegate = null;
            this.m_ChatRoomListDoneDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_FileTransferStartDelegate = null;
            this.m_FileTransferProgressDelegate = null;
            this.m_FileTransferEndDelegate = null;
            this.m_UnhandledIQDelegate = null;
            this.m_PrivateDataDelegate = null;
            this.m_ChatRoomDataDelegate = null;
            this.m_ContactSearchDoneDelegate = null;
        }

        /// <summary>
        /// Takes no data; it only tells the subscriber, if any, that the event fired.
        /// </summary>
        public void Connected()
        {
            if (this.m_ConnectedDelegate != null)
            {
                this.m_ConnectedDelegate();
            }
        }

        /// <summary>
        /// Forwards the numeric code and its text unchanged; this class does not interpret either
        /// value.
        /// </summary>
        public void Disconnected(int ErrorCode, string ErrorText)
        {
            if (this.m_DisconnectedDelegate != null)
            {
                this.m_DisconnectedDelegate(ErrorCode, ErrorText);
            }
        }

        /// <summary>
        /// Passes only the state being left; a handler that needs the new state must read it from
        /// elsewhere.
        /// </summary>
        public void StateChange(StatesEnum OldState)
        {
            if (this.m_StateChangeDelegate != null)
            {
                this.m_StateChangeDelegate(OldState);
            }
        }

        /// <summary>
        /// Command is passed by ref, so a handler may replace the string and the caller reads back
        /// the new value. With no handler set, Command comes back exactly as it was passed in.
        /// </summary>
        public void PreTranslateCommand(ref string Command)
        {
            if (this.m_PreTranslateCommandDelegate != null)
            {
                this.m_PreTranslateCommandDelegate(ref Command);
            }
        }

        /// <summary>
        /// Same ref pattern as PreTranslateCommand: a handler may rewrite Reply before the caller
        /// uses it, and with no handler the text is left as given.
        /// </summary>
        public void PreTranslateReply(ref string Reply)
        {
            if (this.m_PreTranslateReplyDelegate != null)
            {
                this.m_PreTranslateReplyDelegate(ref Reply);
            }
        }

        /// <summary>
        /// Action is the handler's answer to the request. Whatever value the caller put in Action
        /// stays in place when no handler is attached, so that value acts as the default decision.
        /// </summary>
        public void ContactAuthRequest(XMPPContact Contact, ref XMPPActionsEnum Action)
        {
            if (this.m_ContactAuthRequestDelegate != null)
            {
                this.m_ContactAuthRequestDelegate(Contact, ref Action);
            }
        }

        public void ContactStatusChange(XMPPContact Contact, XMPPChatRoom ChatRoom, StatusEnum NewStatus, StatusEnum OldStatus)
        {
            if (this.m_ContactStatusChangeDelegate != null)
            {
                this.m_ContactStatusChangeDelegate(Contact, ChatRoom, NewStatus, OldStatus);
            }
        }

        public void IncomingMessage(XMPPContact Contact, XMPPChatRoom ChatRoom, XMPPMessage Message)
        {
            if (this.m_IncomingMessageDelegate != null)
            {
                this.m_IncomingMessageDelegate(Contact, ChatRoom, Message);
            }
        }

        /// <summary>
        /// Cert, ErrorCode and ErrorText describe the certificate check, and the handler writes its
        /// decision into Action by ref. Without a handler, Action keeps the value the caller
        /// supplied.
        /// </summary>
        public void HostCertificate(ICertificate Cert, int ErrorCode, string ErrorText, ref XMPPActionsEnum Action)
        {
            if (this.m_HostCertificateDelegate != null)
            {
                this.m_HostCertificateDelegate(Cert, ErrorCode, ErrorText, ref Action);
            }
        }

        public void ServiceStatusChange(XMPPService Service)
        {
            if (this.m_ServiceStatusChangeDelegate != null)
            {
                this.m_ServiceStatusChangeDelegate(Service);
            }
        }

        public void ServiceRegister(XMPPService Service, bool success, string Instructions)
        {
            if (this.m_ServiceRegisterDelegate != null)
            {
                this.m_ServiceRegisterDelegate(Service, success, Instructions);
            }
        }

        /// <summary>
        /// Data is typed as object, so its runtime type depends on the caller and NotifyID; this
        /// method passes it through without casting.
        /// </summary>
        public void IncomingNotification(XMPPContact Contact, ContactNotifyEnum NotifyID, object Data)
        {
            if (this.m_IncomingNotificationDelegate != null)
            {
                this.m_IncomingNotificationDelegate(Contact, NotifyID, Data);
            }
        }

        public void ContactList()
        {
            if (this.m_ContactListDelegate != null)
            {
                this.m_ContactListDelegate();
            }
        }

        /// <summary>
        /// Partial is forwarded as given, so the handler tells whether it received complete
        /// details.
        /// </summary>
        public void VCardDetails(XMPPContact Contact, bool Partial)
        {
            if (this.m_VCardDetailsDelegate != null)
            {
                this.m_VCardDetailsDelegate(Contact, Partial);
            }
        }

        public void Pong(XMPPContact Contact, int ErrorCode, string ErrorText)
        {
            if (this.m_PongDelegate != null)
            {
                this.m_PongDelegate(Contact, ErrorCode, ErrorText);
            }
        }

        public void ChatRoomListDone(XMPPService Service)
        {
            if (this.m_ChatRoomListDoneDelegate != null)
            {
                this.m_ChatRoomListDoneDelegate(Service);
            }
        }

        public void Error(XMPPContact Contact, XMPPChatRoom ChatRoom, XMPPService Service, int ErrorCode, string ErrorText)
        {
            if (this.m_ErrorDelegate != null)
            {
                this.m_ErrorDelegate(Contact, ChatRoom, Service, ErrorCode, ErrorText);
            }
        }

        /// <summary>
        /// Like HostCertificate, the handler answers through the ref Action; when no handler is set
        /// the caller's own value for Action decides what happens to the transfer.
        /// </summary>
        public void FileTransferStart(XMPPContact Contact, XMPPFile File, ref XMPPActionsEnum Action)
        {
            if (this.m_FileTransferStartDelegate != null)
            {
                this.m_FileTransferStartDelegate(Contact, File, ref Action);
            }
        }

        /// <summary>
        /// Position is an int passed straight through; this class keeps no running total, so each
        /// call stands alone.
        /// </summary>
        public void FileTransferProgress(XMPPContact Contact, XMPPFile File, int Position)
        {
            if (this.m_FileTransferProgressDelegate != null)
            {
                this.m_FileTransferProgressDelegate(Contact, File, Position);
            }
        }

        /// <summary>
        /// Reports completion with an error code and text; the handler must read these values to
        /// tell whether the transfer succeeded.
        /// </summary>
        public void FileTransferEnd(XMPPContact Contact, XMPPFile File, int ErrorCode, string ErrorText)
        {
            if (this.m_FileTransferEndDelegate != null)
            {
                this.m_FileTransferEndDelegate(Contact, File, ErrorCode, ErrorText);
            }
        }

        /// <summary>
        /// Hands the raw JID, IQ type, ID and XMPPTag to the handler without any parsing.
        /// </summary>
        public void UnhandledIQ(string JID, IqTypes IqType, string ID, XMPPTag Tag)
        {
            if (this.m_UnhandledIQDelegate != null)
            {
                this.m_UnhandledIQDelegate(JID, IqType, ID, Tag);
            }
        }

        public void PrivateData(string Name, string Value)
        {
            if (this.m_PrivateDataDelegate != null)
            {
                this.m_PrivateDataDelegate(Name, Value);
            }
        }

        public void ChatRoomData(XMPPChatRoom Room)
        {
            if (this.m_ChatRoomDataDelegate != null)
            {
                this.m_ChatRoomDataDelegate(Room);
            }
        }

        /// <summary>
        /// Last of the forwarding methods; Items holds the search results and is passed on as
        /// received.
        /// </summary>
        public void ContactSearchDone(XMPPService Service, XMPPVars Items)
        {
            if (this.m_ContactSearchDoneDelegate != null)
            {
                this.m_ContactSearchDoneDelegate(Service, Items);
            }
        }
    }
}
