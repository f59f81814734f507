/*
 * Declares the managed view of the component's coclasses: each interface pairs a default COM
 * interface with the properties its callers use. solmenixXMPPCom also inherits the event
 * interface, so one reference both drives the session and receives its events.
 * _IwodXMPPComEvents_Event presents each component event as a .NET event, and the event provider
 * implements it explicitly by forwarding every add and remove to its add_ and remove_ methods. The
 * provider's finalizer and Release detach the remaining sinks from the connection point and
 * release it. IPictureDisp gives the vCard photo a type.
 */
namespace CydeRix
{
    using System;
    using System.Runtime.InteropServices;
    using stdole;

    /// <summary>
    /// The coclass interfaces: each joins its default interface (and, for the component, its
    /// events) with the properties its callers read and set. The transport holds the objects by
    /// these types.
    /// </summary>
    public interface solmenixXMPPCom : IwodXMPPCom, _IwodXMPPComEvents_Event
    {
        /// <summary>
        /// These are plain read-write COM properties; the interface adds no check or default, so
        /// whatever is set goes straight to the component.
        /// </summary>
        string Login { get; set; }
        string Password { get; set; }
        int Port { get; set; }
        string Resource { get; set; }
        /// <summary>
        /// Priority is a 16-bit short, so only values from -32768 to 32767 can be set.
        /// </summary>
        short Priority { get; set; }
        SecurityEnum Security { get; set; }
        AuthenticationsEnum Authentication { get; set; }
        /// <summary>
        /// False keeps Connect from sending the initial presence.
        /// </summary>
        bool AutoVisible { get; set; }
        ProxyTypes ProxyType { get; set; }
        string ProxyHostname { get; set; }
        int ProxyPort { get; set; }
        string ProxyLogin { get; set; }
        string ProxyPassword { get; set; }
        string DebugFile { get; set; }
        /// <summary>
        /// State, Status, LastError and LastErrorText have getters only, so callers can read them
        /// but cannot set them through this interface.
        /// </summary>
        StatesEnum State { get; }
        StatusEnum Status { get; }
        int LastError { get; }
        string LastErrorText { get; }
        /// <summary>
        /// Contacts, VCard, ChatRooms and Services return child objects typed as the coclass
        /// interfaces declared below, so callers reach their properties without a cast.
        /// </summary>
        XMPPContacts Contacts { get; }
        XMPPVCard VCard { get; }
        XMPPChatRooms ChatRooms { get; }
        XMPPServices Services { get; }
    }

    /// <summary>
    /// Group holds several groups separated by '|'.
    /// </summary>
    public interface XMPPContact : IXMPPContact
    {
        /// <summary>
        /// JID, Subscription, Status, StatusText and ServerName are read-only; only Group, Nick and
        /// Name can be changed through this interface.
        /// </summary>
        string JID { get; }
        string Group { get; set; }
        string Nick { get; set; }
        string Name { get; set; }
        SubscriptionsEnum Subscription { get; }
        StatusEnum Status { get; }
        string StatusText { get; }
        string ServerName { get; }
        XMPPVCard VCard { get; }
    }

    public interface XMPPContacts : IXMPPContacts
    {
        /// <summary>
        /// Count is the only member this interface adds to IXMPPContacts.
        /// </summary>
        int Count { get; }
    }

    public interface XMPPChatRoom : IXMPPChatRoom
    {
    }

    public interface XMPPChatRooms : IXMPPChatRooms
    {
        /// <summary>
        /// The indexed Room property, by room name or JID.
        /// </summary>
        XMPPChatRoom get_Room(string Name);
    }

    public interface XMPPService : IXMPPService
    {
        string JID { get; }
        /// <summary>
        /// Identity returns the XMPPIdentities collection, not a single XMPPIdentity, despite its
        /// singular name.
        /// </summary>
        XMPPIdentities Identity { get; }
    }

    public interface XMPPServices : IXMPPServices
    {
    }

    /// <summary>
    /// Unlike its neighbours, this interface derives from no I-prefixed interface, so its three
    /// read-only members are all it offers.
    /// </summary>
    public interface XMPPIdentity
    {
        string Name { get; }
        IdentityCategoryEnum Category { get; }
        string Type { get; }
    }

    public interface XMPPIdentities : IXMPPIdentities
    {
    }

    public interface XMPPMessage
    {
        /// <summary>
        /// Type and Text can be set, while ErrorCode and ErrorText are read-only.
        /// </summary>
        MessageTypesEnum Type { get; set; }
        string Text { get; set; }
        int ErrorCode { get; }
        string ErrorText { get; }
    }

    /// <summary>
    /// An empty BirthDay is the OLE zero date, 30 Dec 1899.
    /// </summary>
    public interface XMPPVCard : IXMPPVCard
    {
        string NickName { get; set; }
        string FullName { get; set; }
        string Email { get; set; }
        string URL { get; set; }
        string Description { get; set; }
        DateTime BirthDay { get; set; }
        string HomeCity { get; set; }
        string HomeCountry { get; set; }
        string HomePhone { get; set; }
        string HomeCellPhone { get; set; }
        string WorkAddress { get; set; }
        string WorkCity { get; set; }
        string WorkCountry { get; set; }
        string WorkPhone { get; set; }
        string WorkCellPhone { get; set; }
        string WorkFax { get; set; }
        string OrganizationName { get; set; }
        string OrganizationUnit { get; set; }
        /// <summary>
        /// Photo uses the IPictureDisp interface from the stdole namespace declared at the end of
        /// this file.
        /// </summary>
        IPictureDisp Photo { get; set; }
    }

    /// <summary>
    /// A field of a search form or of its results (Type VarReport).
    /// </summary>
    public interface XMPPVar : IXMPPVar
    {
        string Name { get; }
        string Label { get; }
        /// <summary>
        /// Only Value is writable, so a caller fills a form by setting values on the fields it
        /// received; Name, Label and Type stay as given.
        /// </summary>
        string Value { get; set; }
        VariableTypesEnum Type { get; }
    }

    public interface XMPPVars : IXMPPVars
    {
    }

    /// <summary>
    /// XMPPTag declares no members, so a holder can only pass a tag along through this interface.
    /// </summary>
    public interface XMPPTag
    {
    }

    public interface XMPPFile : IXMPPFile
    {
    }

    public interface XMPPFiles : IXMPPFiles
    {
    }

    public interface XMPPFeatures : IXMPPFeatures
    {
    }

    /// <summary>
    /// The component's events as .NET events, one per method of _IwodXMPPComEvents.
    /// </summary>
    [ComVisible(false)]
    public interface _IwodXMPPComEvents_Event
    {
        /// <summary>
        /// Each delegate type is named after its event, and subscribing through this interface
        /// lands in the provider's explicit implementation below.
        /// </summary>
        event _IwodXMPPComEvents_ConnectedEventHandler Connected;
        event _IwodXMPPComEvents_DisconnectedEventHandler Disconnected;
        event _IwodXMPPComEvents_StateChangeEventHandler StateChange;
        event _IwodXMPPComEvents_PreTranslateCommandEventHandler PreTranslateCommand;
        event _IwodXMPPComEvents_PreTranslateReplyEventHandler PreTranslateReply;
        event _IwodXMPPComEvents_ContactAuthRequestEventHandler ContactAuthRequest;
        event _IwodXMPPComEvents_ContactStatusChangeEventHandler ContactStatusChange;
        event _IwodXMPPComEvents_IncomingMessageEventHandler IncomingMessage;
        event _IwodXMPPComEvents_HostCertificateEventHandler HostCertificate;
        event _IwodXMPPComEvents_ServiceStatusChangeEventHandler ServiceStatusChange;
        event _IwodXMPPComEvents_ServiceRegisterEventHandler ServiceRegister;
        event _IwodXMPPComEvents_IncomingNotificationEventHandler IncomingNotification;
        event _IwodXMPPComEvents_ContactListEventHandler ContactList;
        event _IwodXMPPComEvents_VCardDetailsEventHandler VCardDetails;
        event _IwodXMPPComEvents_PongEventHandler Pong;
        event _IwodXMPPComEvents_ChatRoomListDoneEventHandler ChatRoomListDone;
        event _IwodXMPPComEvents_ErrorEventHandler Error;
        event _IwodXMPPComEvents_FileTransferStartEventHandler FileTransferStart;
        event _IwodXMPPComEvents_FileTransferProgressEventHandler FileTransferProgress;
        event _IwodXMPPComEvents_FileTransferEndEventHandler FileTransferEnd;
        event _IwodXMPPComEvents_UnhandledIQEventHandler UnhandledIQ;
        event _IwodXMPPComEvents_PrivateDataEventHandler PrivateData;
        event _IwodXMPPComEvents_ChatRoomDataEventHandler ChatRoomData;
        event _IwodXMPPComEvents_ContactSearchDoneEventHandler ContactSearchDone;
    }

    /// <summary>
    /// The provider's events map onto its add_/remove_ methods; its finalizer unadvises every sink
    /// still attached.
    /// </summary>
    internal sealed partial class _IwodXMPPComEvents_EventProvider
    {
        /// <summary>
        /// These are explicit implementations, so the events are reachable only through an
        /// _IwodXMPPComEvents_Event reference. Each add or remove forwards the delegate unchanged
        /// to the matching add_ or remove_ method.
        /// </summary>
        event _IwodXMPPComEvents_ConnectedEventHandler _IwodXMPPComEvents_Event.Connected { add { add_Connected(value); } remove { remove_Connected(value); } }
        event _IwodXMPPComEvents_DisconnectedEventHandler _IwodXMPPComEvents_Event.Disconnected { add { add_Disconnected(value); } remove { remove_Disconnected(value); } }
        event _IwodXMPPComEvents_StateChangeEventHandler _IwodXMPPComEvents_Event.StateChange { add { add_StateChange(value); } remove { remove_StateChange(value); } }
        event _IwodXMPPComEvents_PreTranslateCommandEventHandler _IwodXMPPComEvents_Event.PreTranslateCommand { add { add_PreTranslateCommand(value); } remove { remove_PreTranslateCommand(value); } }
        event _IwodXMPPComEvents_PreTranslateReplyEventHandler _IwodXMPPComEvents_Event.PreTranslateReply { add { add_PreTranslateReply(value); } remove { remove_PreTranslateReply(value); } }
        event _IwodXMPPComEvents_ContactAuthRequestEventHandler _IwodXMPPComEvents_Event.ContactAuthRequest { add { add_ContactAuthRequest(value); } remove { remove_ContactAuthRequest(value); } }
        event _IwodXMPPComEvents_ContactStatusChangeEventHandler _IwodXMPPComEvents_Event.ContactStatusChange { add { add_ContactStatusChange(value); } remove { remove_ContactStatusChange(value); } }
        event _IwodXMPPComEvents_IncomingMessageEventHandler _IwodXMPPComEvents_Event.IncomingMessage { add { add_IncomingMessage(value); } remove { remove_IncomingMessage(value); } }
        event _IwodXMPPComEvents_HostCertificateEventHandler _IwodXMPPComEvents_Event.HostCertificate { add { add_HostCertificate(value); } remove { remove_HostCertificate(value); } }
        event _IwodXMPPComEvents_ServiceStatusChangeEventHandler _IwodXMPPComEvents_Event.ServiceStatusChange { add { add_ServiceStatusChange(value); } remove { remove_ServiceStatusChange(value); } }
        event _IwodXMPPComEvents_ServiceRegisterEventHandler _IwodXMPPComEvents_Event.ServiceRegister { add { add_ServiceRegister(value); } remove { remove_ServiceRegister(value); } }
        event _IwodXMPPComEvents_IncomingNotificationEventHandler _IwodXMPPComEvents_Event.IncomingNotification { add { add_IncomingNotification(value); } remove { remove_IncomingNotification(value); } }
        event _IwodXMPPComEvents_ContactListEventHandler _IwodXMPPComEvents_Event.ContactList { add { add_ContactList(value); } remove { remove_ContactList(value); } }
        event _IwodXMPPComEvents_VCardDetailsEventHandler _IwodXMPPComEvents_Event.VCardDetails { add { add_VCardDetails(value); } remove { remove_VCardDetails(value); } }
        event _IwodXMPPComEvents_PongEventHandler _IwodXMPPComEvents_Event.Pong { add { add_Pong(value); } remove { remove_Pong(value); } }
        event _IwodXMPPComEvents_ChatRoomListDoneEventHandler _IwodXMPPComEvents_Event.ChatRoomListDone { add { add_ChatRoomListDone(value); } remove { remove_ChatRoomListDone(value); } }
        event _IwodXMPPComEvents_ErrorEventHandler _IwodXMPPComEvents_Event.Error { add { add_Error(value); } remove { remove_Error(value); } }
        event _IwodXMPPComEvents_FileTransferStartEventHandler _IwodXMPPComEvents_Event.FileTransferStart { add { add_FileTransferStart(value); } remove { remove_FileTransferStart(value); } }
        event _IwodXMPPComEvents_FileTransferProgressEventHandler _IwodXMPPComEvents_Event.FileTransferProgress { add { add_FileTransferProgress(value); } remove { remove_FileTransferProgress(value); } }
        event _IwodXMPPComEvents_FileTransferEndEventHandler _IwodXMPPComEvents_Event.FileTransferEnd { add { add_FileTransferEnd(value); } remove { remove_FileTransferEnd(value); } }
        event _IwodXMPPComEvents_UnhandledIQEventHandler _IwodXMPPComEvents_Event.UnhandledIQ { add { add_UnhandledIQ(value); } remove { remove_UnhandledIQ(value); } }
        event _IwodXMPPComEvents_PrivateDataEventHandler _IwodXMPPComEvents_Event.PrivateData { add { add_PrivateData(value); } remove { remove_PrivateData(value); } }
        event _IwodXMPPComEvents_ChatRoomDataEventHandler _IwodXMPPComEvents_Event.ChatRoomData { add { add_ChatRoomData(value); } remove { remove_ChatRoomData(value); } }
        event _IwodXMPPComEvents_ContactSearchDoneEventHandler _IwodXMPPComEvents_Event.ContactSearchDone { add { add_ContactSearchDone(value); } remove { remove_ContactSearchDone(value); } }

        /// <summary>
        /// The finalizer runs on the finalizer thread when the provider is collected, so sinks that
        /// were never removed still get unadvised.
        /// </summary>
        ~_IwodXMPPComEvents_EventProvider()
        {
            this.Release();
        }

        private void Release()
        {
            // The lock keeps two concurrent calls from both passing the null check and unadvising
            // the same cookies.
            lock (this)
            {
                // After a first Release both fields are null, so a repeated call returns here
                // instead of unadvising again.
                if (this.m_ConnectionPoint == null)
                    return;
                // Each helper's m_dwCookie identifies its advise connection, and Unadvise with
                // that cookie detaches the helper's sink from the connection point.
                foreach (_IwodXMPPComEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                // ReleaseComObject drops this wrapper's reference to the connection point; nulling
                // both fields afterwards marks the provider as released.
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
            }
        }
    }
}

namespace stdole
{
    /// <summary>
    /// OLE's picture object, which the vCard photo travels as.
    /// </summary>
    public interface IPictureDisp
    {
    }
}
