/*
 * Declares the managed view of a COM automation library for XMPP messaging: one main component
 * interface, collection interfaces for contacts, services, features, identities, files and
 * variables, per-item interfaces, and two enumerations. Every method body is supplied by the
 * runtime's COM wrapper, so each call is forwarded to the underlying COM object with strings
 * marshalled as BSTRs and object parameters as VARIANTs. For these dual interfaces the wrapper
 * binds by vtable slot in declaration order, so members must not be reordered. Data also moves
 * between interfaces, for example an XMPPVars collection passed as a search query and an
 * IdentityCategoryEnum value used to filter services.
 */
namespace CydeRix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using stdole;

    /// <summary>
    /// TypeLibType 4288 combines the TypeLibTypeFlags values FDispatchable, FDual and
    /// FNonExtensible, so the interface is callable both through its vtable and through IDispatch.
    /// </summary>
    [ComImport, Guid("4BD81A52-CB9E-4113-8637-6CC7288D8125"), TypeLibType((short) 4288)]
    public interface IXMPPContacts : IEnumerable
    {
        /// <summary>
        /// The contact string goes out as a BSTR, and the returned COM interface pointer is wrapped
        /// as an XMPPContact.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)]
        XMPPContact Add([MarshalAs(UnmanagedType.BStr)] string Contact);
        /// <summary>
        /// The argument is marshalled as a VARIANT, so any automation value can be passed; how it
        /// selects the entry to remove is decided by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Remove([MarshalAs(UnmanagedType.Struct)] object Contact);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void RemoveAll();
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, and TypeLibFunc 1 marks it restricted. The
        /// custom marshaler turns the returned IEnumVARIANT into an IEnumerator, and "new" hides
        /// IEnumerable.GetEnumerator so foreach uses this member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Service is passed as a VARIANT and Query as an XMPPVars interface, tying the contact
        /// search to the variable collection declared below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void Search([MarshalAs(UnmanagedType.Struct)] object Service, [MarshalAs(UnmanagedType.Interface)] XMPPVars Query);
    }

    /// <summary>
    /// Exposes only enumeration, so features can be read with foreach but not changed through this
    /// interface.
    /// </summary>
    [ComImport, TypeLibType((short) 4288), Guid("7856392D-4A6E-4C18-AC38-9866E7DF17A1")]
    public interface IXMPPFeatures : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// 4160 is FDispatchable with FDual but without FNonExtensible. DefaultMember makes "Name" the
    /// member used when a late-bound caller reads the object without naming a member.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), DefaultMember("Name"), Guid("A5EBE308-F70A-442B-8EA6-5C346501B9E5")]
    public interface IXMPPFile
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Abort();
    }

    [ComImport, TypeLibType((short) 4160), Guid("F5EBE6A5-102C-45AE-A636-52CCC96FD331")]
    public interface IXMPPFiles : IEnumerable
    {
        /// <summary>
        /// Same NEWENUM pattern as the other collections: the custom marshaler adapts the COM
        /// enumerator so foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [ComImport, TypeLibType((short) 4288), Guid("21C5C512-B669-4922-943F-2097D85711F3")]
    public interface IXMPPIdentities : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Late-bound callers reading the object without a member name get "JID", as set by
    /// DefaultMember.
    /// </summary>
    [ComImport, TypeLibType((short) 4288), Guid("D817880C-0944-4CF8-9FB0-78E186FA2569"), DefaultMember("JID")]
    public interface IXMPPService
    {
        /// <summary>
        /// Register, Unregister and RegisterInfo take no arguments and return nothing, so any
        /// result or failure surfaces only as a COM exception or through state on the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Register();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void Unregister();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void RegisterInfo();
    }

    [ComImport, Guid("C192172A-664F-4897-942B-1EA4073CDC65"), TypeLibType((short) 4288)]
    public interface IXMPPServices : IEnumerable
    {
        /// <summary>
        /// Mirrors IXMPPContacts.Add: the name goes out as a BSTR and the result comes back wrapped
        /// as an XMPPService.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)]
        XMPPService Add([MarshalAs(UnmanagedType.BStr)] string Service);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Remove([MarshalAs(UnmanagedType.Struct)] object Service);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void RemoveAll();
        /// <summary>
        /// Detailed is a plain bool, which COM interop marshals as VARIANT_BOOL by default in
        /// interface methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void Discover(bool Detailed);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// FullName is the default member for late-bound access.
    /// </summary>
    [ComImport, DefaultMember("FullName"), TypeLibType((short) 4288), Guid("1EB5FD5B-0378-4AA9-A97F-BCD1C415ACFE")]
    public interface IXMPPVCard
    {
        /// <summary>
        /// Marked SpecialName, this is the by-value put accessor of the Photo property, taking an
        /// OLE picture through the stdole IPictureDisp interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(33)]
        void let_Photo([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] IPictureDisp pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(38)]
        void Receive();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(39)]
        void Send();
        /// <summary>
        /// ToXML and FromXml form a round trip of the card as XML text. WithPhoto chooses whether
        /// photo data is written into the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)] [return: MarshalAs(UnmanagedType.BStr)]
        string ToXML([In] bool WithPhoto);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(41)]
        void FromXml([MarshalAs(UnmanagedType.BStr)] string XmlData);
        /// <summary>
        /// Both accessors share DispId 42, so together they form the PhotoData property. The setter
        /// passes the array by reference in both directions, so the COM side may replace the
        /// caller's array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(42)]
        Array get_PhotoData();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(42)]
        void set_PhotoData([In, Out] ref Array ret);
    }

    [ComImport, TypeLibType((short) 4288), Guid("EF8BE313-66D7-4D30-9C87-404F235698B1")]
    public interface IXMPPVar
    {
        /// <summary>
        /// Each property here is indexed by an int: the getter and setter share a DispId and take
        /// Index first, so OptionValue(i), OptionSelected(i) and SubValue(i) address one option
        /// slot. The valid index range is set by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(8)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_OptionValue(int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(8)]
        void set_OptionValue(int Index, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(9)]
        bool get_OptionSelected(int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(9)]
        void set_OptionSelected(int Index, [In] bool pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(11)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_SubValue(int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(11)]
        void set_SubValue(int Index, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
    }

    [ComImport, Guid("04DF5E2D-F7DB-4632-B91F-1A05BAD83D5C"), TypeLibType((short) 4288)]
    public interface IXMPPVars : IEnumerable
    {
        /// <summary>
        /// New variables are created by name, and the returned XMPPVar gives indexed access to
        /// option values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.Interface)]
        XMPPVar Add([MarshalAs(UnmanagedType.BStr)] string Variable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Remove([MarshalAs(UnmanagedType.Struct)] object Variable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void RemoveAll();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// OwnerHwnd is optional. When it is omitted, COM interop passes a missing-parameter
        /// VARIANT, so no owner window is given. The bool result is returned as reported by the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        bool Show([MarshalAs(UnmanagedType.BStr)] string Title, [In, MarshalAs(UnmanagedType.Struct), Optional] object OwnerHwnd);
    }

    /// <summary>
    /// Values run from 0 to 15 in sequence, with CatUnknown as zero. This type is the filter
    /// argument of get_ServicesFiltered.
    /// </summary>
    public enum IdentityCategoryEnum
    {
        CatUnknown = 0,
        CatAccount = 1,
        CatAuth = 2,
        CatAutomation = 3,
        CatClient = 4,
        CatCollaboration = 5,
        CatComponent = 6,
        CatConference = 7,
        CatDirectory = 8,
        CatGateway = 9,
        CatHeadline = 10,
        CatHierarchy = 11,
        CatProxy = 12,
        CatPubsub = 13,
        CatServer = 14,
        CatStore = 15
    }

    /// <summary>
    /// Each nonzero member is a distinct power of two (1, 2, 4, 8), so the bits never overlap;
    /// IqUnknown is zero.
    /// </summary>
    public enum IqTypes
    {
        IqUnknown = 0,
        IqGet = 1,
        IqSet = 2,
        IqResult = 4,
        IqError = 8
    }

    /// <summary>
    /// Main component interface. Connection, presence, messaging, file transfer, private storage
    /// and raw XML all go through this one COM object.
    /// </summary>
    [ComImport, Guid("D79294AB-FB41-43DF-A625-885D4E2E8AAC"), TypeLibType((short) 4288)]
    public interface IwodXMPPCom
    {
        /// <summary>
        /// Hostname is an optional VARIANT, so Connect() with no argument is valid at the call
        /// site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void Connect([In, MarshalAs(UnmanagedType.Struct), Optional] object Hostname);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void Disconnect();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void RawSend([MarshalAs(UnmanagedType.BStr)] string Text);
        /// <summary>
        /// NewStatus is a typed StatusEnum, while Description is an optional VARIANT that may be
        /// left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        void SetStatus([In] StatusEnum NewStatus, [In, MarshalAs(UnmanagedType.Struct), Optional] object Description);
        /// <summary>
        /// DispId -552 is the standard DISPID_ABOUTBOX used by automation hosts for an About
        /// command.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-552)]
        void About();
        /// <summary>
        /// A SpecialName getter with an argument, so it acts as an indexed StatusText property.
        /// StatusId is optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(25)] [return: MarshalAs(UnmanagedType.BStr)]
        string get_StatusText([In, MarshalAs(UnmanagedType.Struct), Optional] object StatusId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(26)]
        void Ping([MarshalAs(UnmanagedType.BStr)] string JID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(27)]
        void SendMessage([MarshalAs(UnmanagedType.BStr)] string JID, [MarshalAs(UnmanagedType.Interface)] XMPPMessage Message);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(53)]
        void SendInvitation([MarshalAs(UnmanagedType.BStr)] string RoomJID, [MarshalAs(UnmanagedType.BStr)] string JID, [MarshalAs(UnmanagedType.BStr)] string Reason);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(31)]
        void SendText([MarshalAs(UnmanagedType.BStr)] string JID, [MarshalAs(UnmanagedType.BStr)] string Text);
        /// <summary>
        /// Contact is a VARIANT, while Filename and Description are BSTRs. The returned XMPPFile
        /// can later be aborted through IXMPPFile.Abort.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(36)] [return: MarshalAs(UnmanagedType.Interface)]
        XMPPFile SendFile([MarshalAs(UnmanagedType.Struct)] object Contact, [MarshalAs(UnmanagedType.BStr)] string Filename, [MarshalAs(UnmanagedType.BStr)] string Description);
        /// <summary>
        /// MaxConn is passed unchanged as a 32-bit int; its meaning and any limits are enforced by
        /// the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(37)] [return: MarshalAs(UnmanagedType.Interface)]
        XMPPFile ServeFile([MarshalAs(UnmanagedType.BStr)] string Filename, int MaxConn);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(38)]
        void ChangePassword([MarshalAs(UnmanagedType.BStr)] string NewPassword);
        /// <summary>
        /// SavePrivateData and LoadPrivateData form a name/value pair: a value stored under Name is
        /// read back by passing the same Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(45)]
        void SavePrivateData([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(46)] [return: MarshalAs(UnmanagedType.BStr)]
        string LoadPrivateData([MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// NotifyID is a typed ContactNotifyEnum, while the optional Data VARIANT carries any extra
        /// payload for that notification.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(49)]
        void Notify([MarshalAs(UnmanagedType.BStr)] string JID, ContactNotifyEnum NotifyID, [In, MarshalAs(UnmanagedType.Struct), Optional] object Data);
        /// <summary>
        /// Returns the services collection narrowed by one IdentityCategoryEnum value, as a getter
        /// of an indexed ServicesFiltered property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(50)] [return: MarshalAs(UnmanagedType.Interface)]
        XMPPServices get_ServicesFiltered(IdentityCategoryEnum Category);
        /// <summary>
        /// Takes XML as a BSTR; together with RawSend it gives text-level access beside the typed
        /// methods above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(52)]
        void Parse([MarshalAs(UnmanagedType.BStr)] string Xml);
    }
}
