/*
 * Declares managed views of COM interfaces for a certificate object, an XMPP chat room, a
 * collection of chat rooms and an XMPP contact, plus three enums whose values cross that boundary.
 * Each interface is ComImport and its members are InternalCall with Runtime code type, so no
 * managed bodies exist and the runtime forwards each call to the COM object behind the interface
 * identified by its Guid. Data crosses as BSTR strings, VARIANT-marshalled objects, interface
 * pointers, dates and enum integers. IXMPPChatRooms.Add returns an XMPPChatRoom, and room and
 * contact SendMessage both take an XMPPMessage, so these declarations are used together with those
 * types.
 */
namespace CydeRix
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID used when the runtime queries the COM object, so changing it
    /// makes every cast to ICertificate fail; the type-library flags are passed as a raw number and
    /// must match the registered library.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10c0)]
    [Guid("98D91670-2BF1-441C-8997-650087E9F3AA")]
    public interface ICertificate
    {
        /// <summary>
        /// Members are mapped to COM slots in declaration order, not by DispId, which is why
        /// ValidFrom (DispId 9) sits between DispIds 3 and 4; sorting or inserting members here
        /// would send calls to the wrong slot, while DispIds still govern late-bound calls.
        /// </summary>
        [DispId(1)]
        string Country { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        string State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        string Locality { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// DateTime is marshalled as a COM DATE value, so sub-millisecond precision may not survive
        /// a set then get.
        /// </summary>
        [DispId(9)]
        DateTime ValidFrom { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)] [param: In] set; }
        [DispId(4)]
        string Organization { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5)]
        string Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6)]
        string CommonName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(7)]
        string Email { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(12)]
        DateTime ValidTo { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(12)] [param: In] set; }
        /// <summary>
        /// Read-only and returned as an interface pointer, so the issuer comes back as another
        /// ICertificate wrapper whose setters, if called, act on that separate object.
        /// </summary>
        [DispId(13)]
        ICertificate Issuer { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(14)]
        int Version { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)] [param: In] set; }
        /// <summary>
        /// A 32-bit int, so any serial number wider than that can only be read exactly through
        /// SerialNumberHex or SerialNumberDec below.
        /// </summary>
        [DispId(15)]
        int SerialNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)] [param: In] set; }
        [DispId(17)]
        short BitCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)] [param: In] set; }
        [DispId(22)]
        string FriendlyName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(22)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(22)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Declared as a 32-bit int rather than an IntPtr, so the value is passed as-is without
        /// pointer-size conversion.
        /// </summary>
        [DispId(25)]
        int Handle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(25)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(25)] [param: In] set; }
        [DispId(28)]
        string Text { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(28)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(28)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Exposed as a BSTR like the other text properties; HasPrivateKey further down is the
        /// separate check for whether a key is present.
        /// </summary>
        [DispId(29)]
        string PrivateKey { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(29)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(29)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(30)]
        string PublicKey { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(30)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(30), TypeLibFunc(0x41)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(31)]
        string Data { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(31)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(31)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Several public-key renderings are get-only; only PublicKey itself is settable.
        /// </summary>
        [DispId(32)]
        string PublicKeyOpenSSH { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(32)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(33)]
        string PublicKeySSH { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(33)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// A bool on a COM interface marshals as VARIANT_BOOL by default, so the component's
        /// true/false maps directly to C# true/false.
        /// </summary>
        [DispId(34)]
        bool HasPrivateKey { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(34)] get; }
        [DispId(35)]
        string PublicKeyRSA1 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(35)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The negative DispId is the COM standard ID reserved for an about-box method rather than
        /// one of this component's own numbered members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-552)]
        void About();

        /// <summary>
        /// Password is marshalled as a VARIANT and marked Optional, so callers may leave it out and
        /// the component receives a missing argument instead of a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)]
        void Load([MarshalAs(UnmanagedType.BStr)] string Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(11)]
        void Save([MarshalAs(UnmanagedType.BStr)] string Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password);
        /// <summary>
        /// Shares the Filename-plus-optional-Password shape of Load, Save, SaveKey and Export, each
        /// taking the name as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x10)]
        void LoadKey([MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
        /// <summary>
        /// KeyType is an untyped VARIANT, so whatever value the caller passes is handed over
        /// without any managed-side checking.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x12)]
        void GenerateKey([In, Optional, MarshalAs(UnmanagedType.Struct)] object KeyType);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x13)]
        void Request([MarshalAs(UnmanagedType.BStr)] string Filename);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(20)]
        void SaveKey([MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x15)]
        void Export([MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x17)]
        void Generate();
        /// <summary>
        /// OwnerHwnd is an optional VARIANT rather than an IntPtr, so a window handle must be boxed
        /// by the caller before it is passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x18)]
        void Show([MarshalAs(UnmanagedType.BStr)] string Title, [Optional, In, MarshalAs(UnmanagedType.Struct)] object OwnerHwnd);

        /// <summary>
        /// SerialNumberHex and SerialNumberDec are get-only string forms of the serial number and
        /// have no setters.
        /// </summary>
        [DispId(0x24)]
        string SerialNumberHex { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x24)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x25)]
        string SerialNumberDec { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x25)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The Issuer* string properties are get-only counterparts of the subject fields above;
        /// IssuerText matches Text.
        /// </summary>
        [DispId(0x26)]
        string IssuerCountry { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x26)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x27)]
        string IssuerState { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x27)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(40)]
        string IssuerLocality { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x29)]
        string IssuerOrganization { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x29)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2a)]
        string IssuerUnit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2a)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2b)]
        string IssuerCommonName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2b)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2c)]
        string IssuerEmail { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2c)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x2d)]
        string IssuerText { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2d)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// DefaultMember names the member late-bound callers reach when they use the object without
    /// naming a member; its DispIds restart at 1, since DispIds are scoped to each interface.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10c0), DefaultMember("Name"), Guid("0A926B2C-CB45-4312-B6D2-E29085500DE2")]
    public interface IXMPPChatRoom
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Leave();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void Join();
        /// <summary>
        /// StatusEnum travels as its underlying integer, so the component interprets the number,
        /// not the C# name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void SetStatus(StatusEnum NewStatus, [MarshalAs(UnmanagedType.BStr)] string Description);
        /// <summary>
        /// Takes the message as an interface pointer, so a null argument reaches the component as a
        /// null pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        void SendMessage([MarshalAs(UnmanagedType.Interface)] XMPPMessage Message);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        void GetSettings();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        void SaveSettings();
    }

    /// <summary>
    /// Like the other interfaces here, its members are bound to COM slots in declaration order, so
    /// the existing order must be kept.
    /// </summary>
    [ComImport, Guid("C144B018-679B-43C3-8C70-BF9F61B90171"), TypeLibType((short) 0x10c0)]
    public interface IXMPPChatRooms
    {
        /// <summary>
        /// Name, nick and password are required BSTRs; only Service is optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Join([MarshalAs(UnmanagedType.BStr)] string RoomName, [MarshalAs(UnmanagedType.BStr)] string Nick, [MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.Struct), Optional] object Service);
        /// <summary>
        /// ID is a VARIANT, so any boxed value reaches the component unchanged and its meaning is
        /// decided there.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Leave([MarshalAs(UnmanagedType.Struct)] object ID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void List([In, Optional, MarshalAs(UnmanagedType.Struct)] object Service);
        /// <summary>
        /// Returns the new room as an interface pointer typed as XMPPChatRoom; Service is required
        /// here, unlike in Join and List.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XMPPChatRoom Add([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct)] object Service);
        /// <summary>
        /// ChatRoom is passed as a VARIANT rather than as an XMPPChatRoom interface, so a room
        /// object is boxed before it crosses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void Remove([MarshalAs(UnmanagedType.Struct)] object ChatRoom);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void RemoveAll();
    }

    /// <summary>
    /// DefaultMember names JID as the member late-bound callers get when they use the contact
    /// without naming a member.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10c0), DefaultMember("JID"), Guid("5697811A-E580-441F-8E53-01D57DA9B512")]
    public interface IXMPPContact
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void Subscribe();
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Unsubscribe();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void SendMessage([MarshalAs(UnmanagedType.Interface)] XMPPMessage Message);
        /// <summary>
        /// NotifyID crosses as an integer; Data is an optional VARIANT, so a notification that
        /// carries no data can omit it.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Notify(ContactNotifyEnum NotifyID, [In, MarshalAs(UnmanagedType.Struct), Optional] object Data);
    }

    /// <summary>
    /// Values are implicit and run from 0, so NoAffiliation is 0 and OwnerAffiliation is 4;
    /// reordering or inserting members changes the numbers the COM side receives.
    /// </summary>
    public enum AffiliationsEnum
    {
        NoAffiliation,
        OutcastAffiliation,
        MemberAffiliation,
        AdminAffiliation,
        OwnerAffiliation
    }

    /// <summary>
    /// AuthAutomatic is 0, so default(AuthenticationsEnum) is also AuthAutomatic;
    /// AuthNTLMCurrentUser is 4.
    /// </summary>
    public enum AuthenticationsEnum
    {
        AuthAutomatic,
        AuthPlain,
        AuthDigest,
        AuthNTLM,
        AuthNTLMCurrentUser
    }

    /// <summary>
    /// No member has the value 0, so default(ContactNotifyEnum) is an unnamed 0 that matches
    /// neither UserTyping nor PasswordChanged.
    /// </summary>
    public enum ContactNotifyEnum
    {
        /// <summary>
        /// Given explicitly so the numbers stay at 1 and 2 even if members are reordered.
        /// </summary>
        UserTyping = 1,
        PasswordChanged = 2
    }
}
