#pragma warning disable 1591

namespace CydeRix
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event sink interface; the component finds each handler by its DispId, not its name, so
    /// DispIds must stay as they are and every method must keep its exact parameter list and
    /// marshaling.
    /// </summary>
    [ComImport()]
    [System.Reflection.DefaultMember("Connected")]
    [Guid("5DD76E18-F448-41FE-9C79-71F3CC34B6F9")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IwodXMPPNotify
    {
        
        [DispId(0)]
        void Connected([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner);
        
        [DispId(1)]
        void Disconnected([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, int ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
        
        [DispId(2)]
        void StateChange([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, StatesEnum OldState);
        
        [DispId(3)]
        void PreTranslateCommand([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.BStr)] ref string Command);
        
        [DispId(4)]
        void PreTranslateReply([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.BStr)] ref string Reply);
        
        [DispId(5)]
        void ContactAuthRequest([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, ref XMPPActionsEnum Action);
        
        [DispId(6)]
        void ContactStatusChange([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, [MarshalAs(UnmanagedType.Interface)] XMPPChatRoom ChatRoom, StatusEnum NewStatus, StatusEnum OldStatus);
        
        [DispId(7)]
        void IncomingMessage([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, [MarshalAs(UnmanagedType.Interface)] XMPPChatRoom ChatRoom, [MarshalAs(UnmanagedType.Interface)] XMPPMessage Message);
        
        [DispId(8)]
        void HostCertificate([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] ICertificate Cert, int ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText, ref XMPPActionsEnum Action);
        
        [DispId(9)]
        void ServiceStatusChange([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPService Service);
        
        [DispId(10)]
        void ServiceRegister([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPService Service, bool success, [MarshalAs(UnmanagedType.BStr)] string Instructions);
        
        [DispId(11)]
        void IncomingNotification([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, ContactNotifyEnum NotifyID, [MarshalAs(UnmanagedType.Struct)] object Data);
        
        [DispId(12)]
        void ContactList([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner);
        
        [DispId(13)]
        void VCardDetails([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, bool Partial);
        
        [DispId(14)]
        void Pong([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, int ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
        
        [DispId(15)]
        void ChatRoomListDone([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPService Service);
        
        [DispId(16)]
        void Error([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, [MarshalAs(UnmanagedType.Interface)] XMPPChatRoom ChatRoom, [MarshalAs(UnmanagedType.Interface)] XMPPService Service, int ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
        
        [DispId(17)]
        void FileTransferStart([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, [MarshalAs(UnmanagedType.Interface)] XMPPFile File, ref XMPPActionsEnum Action);
        
        [DispId(18)]
        void FileTransferProgress([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, [MarshalAs(UnmanagedType.Interface)] XMPPFile File, int Position);
        
        [DispId(19)]
        void FileTransferEnd([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPContact Contact, [MarshalAs(UnmanagedType.Interface)] XMPPFile File, int ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
        
        [DispId(20)]
        void UnhandledIQ([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.BStr)] string JID, IqTypes IqType, [MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.Interface)] XMPPTag Tags);
        
        [DispId(21)]
        void PrivateData([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [DispId(22)]
        void ChatRoomData([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPChatRoom Room);
        
        [DispId(23)]
        void ContactSearchDone([MarshalAs(UnmanagedType.Interface)] solmenixXMPPCom Owner, [MarshalAs(UnmanagedType.Interface)] XMPPService Service, [MarshalAs(UnmanagedType.Interface)] XMPPVars Items);
    }
    
    /// <summary>
    /// LanguageEnum
    /// </summary>
    public enum LanguageEnum
    {

        /// <summary>
        /// Values other than zero are Windows language identifiers; 1031 is German and 1050 is
        /// Croatian.
        /// </summary>
        lngEnglish = 0,

        lngGerman = 1031,

        lngCroatian = 1050,
    }
    
    /// <summary>
    /// MessageTypesEnum
    /// </summary>
    public enum MessageTypesEnum
    {

        MsgNormal = 0,

        MsgChat = 1,

        MsgGroupChat = 2,

        MsgHeadline = 3,

        MsgError = 4,

        MsgInvite = 5,

        /// <summary>
        /// 99 is outside the numbered run, so code that treats these values as a range must handle
        /// it on its own.
        /// </summary>
        MsgUnknown = 99,
    }
    
    /// <summary>
    /// ProxyTypes
    /// </summary>
    public enum ProxyTypes
    {

        ProxyNone = 0,

        ProxySocks4 = 1,

        ProxySocks5 = 2,

        ProxyWEBStandard = 3,

        ProxyRelay = 4,

        ProxySocks4a = 5,

        ProxyWindows = 6,
    }
    
    /// <summary>
    /// RolesEnum
    /// </summary>
    public enum RolesEnum
    {

        NoRole = 0,

        VisitorRole = 1,

        ParticipantRole = 2,

        ModeratorRole = 3,
    }
    
    /// <summary>
    /// SecurityEnum
    /// </summary>
    public enum SecurityEnum
    {

        SecurityNone = 0,

        SecurityAllowed = 1,

        SecurityRequired = 2,

        SecurityImplicit = 3,
    }
    
    /// <summary>
    /// StatesEnum
    /// </summary>
    public enum StatesEnum
    {

        Disconnected = 0,

        Connecting = 1,

        Registering = 2,

        Encrypting = 3,

        LogonInProgress = 4,

        Connected = 5,

        Receiving = 6,

        Sending = 7,

        Executing = 8,

        Disconnecting = 9,

        Resolving = 10,
    }
    
    /// <summary>
    /// StatusEnum
    /// </summary>
    public enum StatusEnum
    {

        Offline = 0,

        Online = 1,

        Away = 2,

        Chat = 3,

        DoNotDisturb = 4,

        ExtendedAway = 5,

        Invisible = 6,

        Requested = 7,

        Unsubscribed = 8,

        /// <summary>
        /// A session whose Login is no JID (user@domain) cannot log on; the managed component
        /// reports it so.
        /// </summary>
        Invalid = 9,
    }
    
    /// <summary>
    /// SubscriptionsEnum
    /// </summary>
    public enum SubscriptionsEnum
    {

        SubscriptionNone = 0,

        SubscriptionFrom = 1,

        SubscriptionTo = 2,

        SubscriptionBoth = 3,

        SubscriptionRequested = 4,
    }
    
    /// <summary>
    /// VariableTypesEnum
    /// </summary>
    public enum VariableTypesEnum
    {

        VarBoolean = 0,

        VarString = 1,

        VarPassword = 2,

        VarOptionSingle = 3,

        VarOptionMulti = 4,

        VarStringMulti = 5,

        /// <summary>
        /// The values jump to 97-99 and then 1000-1001, so they are not contiguous and must not be
        /// used as array indexes.
        /// </summary>
        VarLabel = 97,

        VarHidden = 98,

        VarUnknown = 99,

        VarForm = 1000,

        VarReport = 1001,
    }
    
    /// <summary>
    /// XMPPActionsEnum
    /// </summary>
    public enum XMPPActionsEnum
    {

        /// <summary>
        /// The Silent variants carry the same decision as Deny and Allow; they are listed as
        /// separate values.
        /// </summary>
        Deny = 0,

        Allow = 1,

        SilentDeny = 2,

        SilentAllow = 3,
    }
    
#if !CYDERIX_MANAGED // these coclasses are replaced by the managed component in stubs/CydeRix
    /// <summary>
    /// XMPPChatRoom Class
    /// </summary>
    [ComImport()]
    [System.Reflection.DefaultMember("Name")]
    [Guid("BCE362EF-4FE4-497F-B806-95B2DC646318")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPChatRoomClass : IXMPPChatRoom, XMPPChatRoom
    {
        
        [DispId(1)]
        public virtual extern void Leave();
        
        [DispId(5)]
        public virtual extern void Join();
        
        [DispId(9)]
        public virtual extern void SetStatus(StatusEnum NewStatus, [MarshalAs(UnmanagedType.BStr)] string Description);
        
        [DispId(13)]
        public virtual extern void SendMessage([MarshalAs(UnmanagedType.Interface)] XMPPMessage Message);
        
        [DispId(16)]
        public virtual extern void GetSettings();
        
        [DispId(17)]
        public virtual extern void SaveSettings();
    }
    
    /// <summary>
    /// XMPPChatRooms Class
    /// </summary>
    [ComImport()]
    [Guid("2135E90D-6A5F-48A7-B979-500F44E37F84")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPChatRoomsClass : IXMPPChatRooms, XMPPChatRooms
    {
        
        [DispId(1)]
        public virtual extern void Join([MarshalAs(UnmanagedType.BStr)] string RoomName, [MarshalAs(UnmanagedType.BStr)] string Nick, [MarshalAs(UnmanagedType.BStr)] string Password, [Optional()] [MarshalAs(UnmanagedType.Struct)] object Service);
        
        [DispId(2)]
        public virtual extern void Leave([MarshalAs(UnmanagedType.Struct)] object ID);
        
        [DispId(5)]
        public virtual extern void List([Optional()] [MarshalAs(UnmanagedType.Struct)] object Service);
        
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern XMPPChatRoom Add([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct)] object Service);
        
        [DispId(7)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct)] object ChatRoom);
        
        [DispId(8)]
        public virtual extern void RemoveAll();
    }
    
    /// <summary>
    /// XMPPContact Class
    /// </summary>
    [ComImport()]
    [System.Reflection.DefaultMember("JID")]
    [Guid("CC6C1C4B-B6BA-4DBC-87CF-83513E2E71C7")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPContactClass : IXMPPContact, XMPPContact
    {
        
        [DispId(9)]
        public virtual extern void Subscribe();
        
        [DispId(10)]
        public virtual extern void Unsubscribe();
        
        [DispId(11)]
        public virtual extern void SendMessage([MarshalAs(UnmanagedType.Interface)] XMPPMessage Message);
        
        [DispId(12)]
        public virtual extern void Notify(ContactNotifyEnum NotifyID, [Optional()] [MarshalAs(UnmanagedType.Struct)] object Data);
    }
    
    /// <summary>
    /// XMPPContacts Class
    /// </summary>
    [ComImport()]
    [Guid("26ED5BA6-AED6-405A-8659-831C951C6957")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPContactsClass : IXMPPContacts, XMPPContacts, System.Collections.IEnumerable
    {
        
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern XMPPContact Add([MarshalAs(UnmanagedType.BStr)] string Contact);
        
        [DispId(2)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct)] object Contact);

        [DispId(4)]
        public virtual extern void RemoveAll();

        [DispId(5)]
        public virtual extern void Search([MarshalAs(UnmanagedType.Struct)] object Service, [MarshalAs(UnmanagedType.Interface)] XMPPVars Query);

        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, so COM's _NewEnum is exposed as GetEnumerator and foreach
        /// over this collection works; the custom marshaler turns the returned IEnumVARIANT into an
        /// IEnumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short)(1)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
#endif
    
    /// <summary>
    /// XMPPFeatures Class
    /// </summary>
    [ComImport()]
    [Guid("94C335E7-919C-4E5D-AADD-E5119F30A9AD")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPFeaturesClass : IXMPPFeatures, XMPPFeatures, System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DispId -4 maps the COM _NewEnum member onto GetEnumerator, which lets foreach iterate
        /// the features through the IEnumVARIANT-to-IEnumerator marshaler.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short)(1)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// XMPPFile Class
    /// </summary>
    [ComImport()]
    [System.Reflection.DefaultMember("Name")]
    [Guid("0DFCF8C8-CBCA-4319-A57B-D69E6D4EA307")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPFileClass : IXMPPFile, XMPPFile
    {
        
        [DispId(2)]
        public virtual extern void Abort();
    }
    
    /// <summary>
    /// XMPPFiles Class
    /// </summary>
    [ComImport()]
    [Guid("58C6FC57-DA94-48A0-ACE0-9DF1B64D7DD1")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPFilesClass : IXMPPFiles, XMPPFiles, System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DispId -4 maps the COM _NewEnum member onto GetEnumerator, which lets foreach iterate
        /// the files through the IEnumVARIANT-to-IEnumerator marshaler.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short)(1)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
#if !CYDERIX_MANAGED // these coclasses are replaced by the managed component in stubs/CydeRix
    /// <summary>
    /// XMPPIdentities Class
    /// </summary>
    [ComImport()]
    [Guid("F305093F-D8E2-4FB9-BF5E-984E3B017D3D")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPIdentitiesClass : IXMPPIdentities, XMPPIdentities, System.Collections.IEnumerable
    {
        
        /// <summary>
        /// DispId -4 maps the COM _NewEnum member onto GetEnumerator, which lets foreach iterate
        /// the identities through the IEnumVARIANT-to-IEnumerator marshaler.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(((short)(1)))]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// XMPPService Class
    /// </summary>
    [ComImport()]
    [System.Reflection.DefaultMember("JID")]
    [Guid("395117F4-9CB2-47AA-989B-7FDB9F15FE9C")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class XMPPServiceClass : IXMPPService, XMPPService
    {
        
        [DispId(2)]
        public virtual extern void Register();
        
        [DispId(3)]
        public virtual extern void Unregister();
        
        [DispId(10)]
        public virtual extern void RegisterInfo();
    }
#endif
}
#pragma warning restore 1591
