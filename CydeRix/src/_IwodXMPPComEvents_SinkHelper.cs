namespace CydeRix
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IwodXMPPComEvents_SinkHelper : _IwodXMPPComEvents
    {
        /// <summary>
        /// One delegate per event. A null field means no handler is attached, and that event is
        /// then silently ignored. Fields are public so the code that wires up subscriptions can
        /// combine and remove delegates directly.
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
        /// Cookie returned when this sink is advised on the connection point; it must be kept to
        /// unadvise later. Zero means the sink is not registered.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Starts with no cookie and no handlers; subscribers fill in fields after construction.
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
        /// Each forwarding method checks for null before invoking, so an event the host never
        /// subscribed to costs nothing and raises no NullReferenceException back into the COM
        /// caller.
        /// </summary>
        public void Connected()
        {
            if (this.m_ConnectedDelegate != null)
            {
                this.m_ConnectedDelegate();
            }
        }

        public void Disconnected(int a, string b)
        {
            if (this.m_DisconnectedDelegate != null)
            {
                this.m_DisconnectedDelegate(a, b);
            }
        }

        public void StateChange(StatesEnum a)
        {
            if (this.m_StateChangeDelegate != null)
            {
                this.m_StateChangeDelegate(a);
            }
        }

        /// <summary>
        /// The command string is passed by reference, so a handler may replace it and the altered
        /// value flows back to the component through the ref parameter. With no handler attached,
        /// the string is returned unchanged.
        /// </summary>
        public void PreTranslateCommand(ref string a)
        {
            if (this.m_PreTranslateCommandDelegate != null)
            {
                this.m_PreTranslateCommandDelegate(ref a);
            }
        }

        /// <summary>
        /// Same as PreTranslateCommand: a handler may rewrite the reply text, and the change is
        /// passed back by reference.
        /// </summary>
        public void PreTranslateReply(ref string a)
        {
            if (this.m_PreTranslateReplyDelegate != null)
            {
                this.m_PreTranslateReplyDelegate(ref a);
            }
        }

        /// <summary>
        /// The action is an in/out value. Whatever the handler leaves in it is returned to the
        /// component as the decision on the request. With no handler, the value the component
        /// passed in stays unchanged.
        /// </summary>
        public void ContactAuthRequest(XMPPContact a, ref XMPPActionsEnum b)
        {
            if (this.m_ContactAuthRequestDelegate != null)
            {
                this.m_ContactAuthRequestDelegate(a, ref b);
            }
        }

        public void ContactStatusChange(XMPPContact a, XMPPChatRoom b, StatusEnum c, StatusEnum d)
        {
            if (this.m_ContactStatusChangeDelegate != null)
            {
                this.m_ContactStatusChangeDelegate(a, b, c, d);
            }
        }

        public void IncomingMessage(XMPPContact a, XMPPChatRoom b, XMPPMessage c)
        {
            if (this.m_IncomingMessageDelegate != null)
            {
                this.m_IncomingMessageDelegate(a, b, c);
            }
        }

        /// <summary>
        /// Certificate decision flows back through the ref action parameter. If no handler is
        /// attached, the component keeps whatever action it supplied.
        /// </summary>
        public void HostCertificate(ICertificate a, int b, string c, ref XMPPActionsEnum d)
        {
            if (this.m_HostCertificateDelegate != null)
            {
                this.m_HostCertificateDelegate(a, b, c, ref d);
            }
        }

        public void ServiceStatusChange(XMPPService a)
        {
            if (this.m_ServiceStatusChangeDelegate != null)
            {
                this.m_ServiceStatusChangeDelegate(a);
            }
        }

        public void ServiceRegister(XMPPService a, bool b, string c)
        {
            if (this.m_ServiceRegisterDelegate != null)
            {
                this.m_ServiceRegisterDelegate(a, b, c);
            }
        }

        /// <summary>
        /// The third argument is an untyped object, so a handler has to inspect it according to the
        /// notification kind.
        /// </summary>
        public void IncomingNotification(XMPPContact a, ContactNotifyEnum b, object c)
        {
            if (this.m_IncomingNotificationDelegate != null)
            {
                this.m_IncomingNotificationDelegate(a, b, c);
            }
        }

        public void ContactList()
        {
            if (this.m_ContactListDelegate != null)
            {
                this.m_ContactListDelegate();
            }
        }

        public void VCardDetails(XMPPContact a, bool b)
        {
            if (this.m_VCardDetailsDelegate != null)
            {
                this.m_VCardDetailsDelegate(a, b);
            }
        }

        public void Pong(XMPPContact a, int b, string c)
        {
            if (this.m_PongDelegate != null)
            {
                this.m_PongDelegate(a, b, c);
            }
        }

        public void ChatRoomListDone(XMPPService a)
        {
            if (this.m_ChatRoomListDoneDelegate != null)
            {
                this.m_ChatRoomListDoneDelegate(a);
            }
        }

        public void Error(XMPPContact a, XMPPChatRoom b, XMPPService c, int d, string e)
        {
            if (this.m_ErrorDelegate != null)
            {
                this.m_ErrorDelegate(a, b, c, d, e);
            }
        }

        /// <summary>
        /// Whether a transfer proceeds is decided by the value the handler writes into the ref
        /// action. With no handler, the incoming value is returned untouched.
        /// </summary>
        public void FileTransferStart(XMPPContact a, XMPPFile b, ref XMPPActionsEnum c)
        {
            if (this.m_FileTransferStartDelegate != null)
            {
                this.m_FileTransferStartDelegate(a, b, ref c);
            }
        }

        public void FileTransferProgress(XMPPContact a, XMPPFile b, int c)
        {
            if (this.m_FileTransferProgressDelegate != null)
            {
                this.m_FileTransferProgressDelegate(a, b, c);
            }
        }

        public void FileTransferEnd(XMPPContact a, XMPPFile b, int c, string d)
        {
            if (this.m_FileTransferEndDelegate != null)
            {
                this.m_FileTransferEndDelegate(a, b, c, d);
            }
        }

        /// <summary>
        /// Receives IQ stanzas the component did not process itself; the arguments are forwarded
        /// unchanged.
        /// </summary>
        public void UnhandledIQ(string a, IqTypes b, string c, XMPPTag d)
        {
            if (this.m_UnhandledIQDelegate != null)
            {
                this.m_UnhandledIQDelegate(a, b, c, d);
            }
        }

        public void PrivateData(string a, string b)
        {
            if (this.m_PrivateDataDelegate != null)
            {
                this.m_PrivateDataDelegate(a, b);
            }
        }

        public void ChatRoomData(XMPPChatRoom a)
        {
            if (this.m_ChatRoomDataDelegate != null)
            {
                this.m_ChatRoomDataDelegate(a);
            }
        }

        public void ContactSearchDone(XMPPService a, XMPPVars b)
        {
            if (this.m_ContactSearchDoneDelegate != null)
            {
                this.m_ContactSearchDoneDelegate(a, b);
            }
        }
    }
}
