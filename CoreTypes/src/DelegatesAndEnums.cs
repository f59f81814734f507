/*
 * Declares the shared vocabulary of the CoreTypes namespace: five callback delegates for selection
 * and operation reports, and the enums that name actions, states, codes and fields passed between
 * services, sessions and windows. Enums marked Flags are bit sets meant to be combined with |. The
 * rest are single values, several with explicit codes or with aliases that share a value. No type
 * here holds state or runs logic; the code that uses these values decides what they mean.
 */
using System;
using System.Windows.Forms;

namespace CoreTypes
{
	/// <summary>
	/// The exclusive flag travels with selected, so a single callback can report a plain toggle and
	/// a select-only-this request. UserSelectHandler and SessionSelectHandler share this shape,
	/// while SessionTypeSelectHandler drops the flag.
	/// </summary>
	public delegate void	UserSelectHandler(Contact user, bool selected, bool exclusive);
	public delegate void	SessionSelectHandler(IMediaSession session, bool selected, bool exclusive);
	public delegate void	SessionTypeSelectHandler(Type type, bool selected);
	/// <summary>
	/// These two have the same shape as EventHandler&lt;MessagingOperationEventArgs&gt; and
	/// EventHandler&lt;NetworkOperationEventArgs&gt;, so a method written for one of those events
	/// also matches these delegates.
	/// </summary>
	public delegate void	MessagingOperationDelegate(object sender, MessagingOperationEventArgs e);
	public delegate void	NetworkOperationDelegate(object sender, NetworkOperationEventArgs e);
	
	[Flags]
	public enum SaveMediaSessionActions
	{
		/// <summary>
		/// Update is 0, the empty set, so Enum.HasFlag(Update) is true for every value. A plain
		/// update is a value with no bits set, and ChangeSubject | AddParticipant gives 0x03.
		/// </summary>
		Update						= 0x00,
		ChangeSubject				= 0x01,
		AddParticipant				= 0x02,		
		RemoveParticipant			= 0x04,
		BlockParticipant			= 0x08,
		UnblockParticipant			= 0x10,
	}

	[Flags]
	public enum SaveAccountActions
	{
		/// <summary>
		/// Fifteen distinct bits run from 0x01 to 0x4000, so any mix fits in an int. For example,
		/// AddContact | MoveContact is 0x18.
		/// </summary>
		None						= 0x00,
		SaveInfo					= 0x01,
		AddGroup					= 0x02,
		MoveGroup					= 0x04,
		AddContact					= 0x08,
		MoveContact					= 0x10,
		RemoveGroup					= 0x20,
		SaveContacts				= 0x40,
		SaveSettings				= 0x80,
		RemoveContact				= 0x100,
		UploadUserpic				= 0x200,
		ChangePassword				= 0x400,
		ModifyContact				= 0x800,
		RenameContactsItem			= 0x1000,
		Vendor						= 0x2000,
		Privacy						= 0x4000,
		/// <summary>
		/// These six aliases reuse existing bits rather than adding new ones, so Info == SaveInfo
		/// and AddToGroup == MoveContact. ToString on such a value may print either name.
		/// </summary>
		Info						= SaveInfo,
		Password					= ChangePassword,
		Userpic						= UploadUserpic,
		RemoveFromList				= RemoveContact,
		AddToGroup					= MoveContact,
		RenameItem					= RenameContactsItem,
	}

	public enum InfoStrings
	{
		/// <summary>
		/// These are plain ordinals 0 to 7 with no Flags attribute, so exactly one layout is picked
		/// per value.
		/// </summary>
		EmailLike					= 0,
		NameStatus					= 1,
		NameService					= 2,
		ServiceUsername				= 3,
		NameServiceLogin			= 4,
		NameServiceStatus			= 5,
		ServiceUsernameStatus		= 6,
		NameServiceFullStatus		= 7,
	}

	public enum LogViewStyle
	{
		Simple = 0,
		Standard = 1,
	}

	public enum MessageUpdateOptions
	{
		/// <summary>
		/// These are sequential codes 0 to 6, not bits, so each value names one kind of update and
		/// values cannot be OR-ed together.
		/// </summary>
		Mark				= 0,
		Content				= 1,
		Acknowledges		= 2,
		PeerTimestamp		= 3,
		LocalTimestamp		= 4,
		ServerInTimestamp	= 5,
		ServerOutTimestamp	= 6,
	}

	public enum OperationState
	{
		/// <summary>
		/// None is 0, so default(OperationState) reads as None.
		/// </summary>
		None			= 0,
		Faulted			= 1,
		DataSent		= 2,
		Callback		= 3,
		Completed		= 4,
		Cancelled		= 5,
		HostLookup		= 6,
		DataSending		= 7,
		Initialization	= 8,
		/// <summary>
		/// Looking, Succeeded and Aborted are aliases, equal to 6, 4 and 5, so comparing Completed
		/// with Succeeded gives true. New codes continue at 9, which keeps 0 to 16 free of gaps.
		/// </summary>
		Looking			= HostLookup,
		Succeeded		= Completed,
		Aborted			= Cancelled,
		Offline			= 9,
		Connecting		= 10,
		Connected		= 11,
		Closed			= 12,
		Resolving		= 13,
		Closing			= 14,
		Started			= 15,
		Finished		= 16,
	}

	public enum ServerType
	{
		Native			= 0,
		Global			= 1,
		Satellite		= 2,
		Local			= 3,
	}

	public enum ServiceNodeType
	{
		None   	    	= 0,
		Peer			= 1,
		Server			= 2,
		Global			= 3,
	}

	public enum SessionHostingType
	{
		None 			= 0,
		Local			= 1,
		Custom			= 2,
		Default			= 3,
	}

	public enum SessionState 
	{
		Ready			= 0,
		Closed			= 1,
		Waiting			= 2,
		Sending			= 3,
		Establishing	= 4,
		Synchronizing	= 5,
		Sent			= 6,
	}

	public enum StatusCodes
	{
		/// <summary>
		/// Declaration order is not numeric order: Online 0, Invisible 1, SeemsAway 2, NotAvailable
		/// 3, Phantom 4, Offline 10, NotSupported 11, with Unknown at -1. Any &lt; or &gt;
		/// comparison uses these numbers, so Phantom &lt; Offline holds. default(StatusCodes) is
		/// Online.
		/// </summary>
		Online			= 0,
		Offline			= 10,
		Phantom			= 4,
		Invisible		= 1,
		SeemsAway		= 2,
		NotAvailable	= 3,
		NotSupported	= 11,
		Unknown			= -1,
	}

	[Flags]
	public enum PrivacyType
	{
		/// <summary>
		/// All and None are both 0, the empty set. Only the three Block bits are real flags, so
		/// BlockMessage | BlockVisibility is 5, and Message and Invitation are aliases of the first
		/// two bits.
		/// </summary>
		All				= 0,
		BlockMessage	= 1,
		BlockInvitation = 2,
		BlockVisibility	= 4,
		None			= All,
		Message			= BlockMessage,
		Invitation		= BlockInvitation,
	}

	public enum PrivacyLevel
	{
		Low				= 0,
		Medium			= 1,
		High			= 2,
		Strong			= 3,
	}

	public enum PrivacyRule
	{
		None			= 0,
		Anyone			= 1,
		/// <summary>
		/// MyContats is 2 and is used with this spelling; renaming it would break every reference
		/// to it.
		/// </summary>
		MyContats		= 2,
		VipContacts		= 3,
		Nobody			= 4,
	}

	public enum PolicyRule
	{
		None			= 0,
		Allow			= 1,
		Ignore			= 2,
		Block			= 3,
		Deny			= 4,
		Ask				= 5,
		MembersOnly		= 6,
	}

	public enum SessionAcceptResult
	{
		/// <summary>
		/// OK is 0, so an unset SessionAcceptResult reads as OK.
		/// </summary>
		OK				= 0,
		Wait			= 1,
		Deny			= 2,
		TypeMissed		= 3,
		ExistAlready	= 4,
	}

	/// <summary>
	/// Codes run from 1000 to 1039 without gaps. NONE is 1000, so default(ServiceActions), which is
	/// 0, matches no member.
	/// </summary>
	public enum ServiceActions
	{
		NONE			= 1000,
		RESULT	    	= 1001,
		PREREGISTER		= 1002,
		REGISTER		= 1003,
		LOGON	    	= 1004,
		LOGOFF			= 1005,
		STATUS			= 1006,
		SEEKUSERS		= 1007,
		TXTMSG			= 1008,
		MSGACK			= 1009,
		MSGUPD			= 1010,
		MSGTYPING		= 1011,
		SESSIONREQ		= 1012,
		SESSIONACK		= 1013,
		SESSIONUPD		= 1014,
		SAVEINFO		= 1015,
		SAVEINFOEX		= 1016,
		AUTHREQ			= 1017,
		AUTHRESP		= 1018,
		SHOWINFO		= 1019,
		SHOWINFOEX		= 1020,
		SHOWPICT		= 1021,
		SAVECL			= 1022,
		LOADCL			= 1023,
		SAVESETT		= 1024,
		LOADSETT		= 1025,
		LOADSTRS		= 1026,
		PEERREQ			= 1027,
		SERVREQ			= 1028,
		PUTFILEREQ		= 1029,
		GETFILEREQ		= 1030,
		PRELOGON		= 1031,
		GETCTRLIMG		= 1032,
		DISCOVERSVC		= 1033,
		PASSWORD		= 1034,
		SETPERMISSIONS	= 1035,
		SubscriptionRequest	= 1036,
		TransferFailed	= 1037,
		StatusChanged	= 1038,
		Subscribe		= 1039,
	}

	public enum ServiceFeatures
	{
		/// <summary>
		/// These are ordinals 0 to 18 without Flags, so a value names one feature and a set of
		/// features cannot be packed into a single value.
		/// </summary>
		AddGroup		= 0,
		AllowList		= 1,
		BlockList		= 2,
		AddContact		= 3,
		FindPerson		= 4,
		AddSubgroup		= 5,
		RemoveGroup		= 6,
		PeopleSearch	= 7,
		SearchByMask	= 8,
		AuthCurrentUser	= 9,
		Invitation		= 10,
		Participants	= 11,
		Subscription	= 12,
		OptionsForm		= 13,
		SessionParts	= 14,
		CustomFormattedMessages	= 15,
		PlusMessages	= 16,
		OfflineMessages	= 17,
		Conferencing	= 18,
	}	

	public enum ServiceRole
	{
		/// <summary>
		/// The values are powers of two, but the enum has no Flags attribute. A bitwise mix such as
		/// Authorise | Messaging still holds 3, but ToString prints "3" instead of the names.
		/// </summary>
		Default			= 0x00,
		Authorise		= 0x01,
		Messaging		= 0x02,
		UserCatalog		= 0x04,
		MediaHosting	= 0x08,
		UpdatesDownload = 0x10,
	}	

	public enum SystemFieldCodes
	{
		/// <summary>
		/// Codes run from 1 to 24 with no gaps. Zero has no member, so default(SystemFieldCodes)
		/// matches no field.
		/// </summary>
		PROTOIDENT		= 1,
		PROTOVERSION	= 2,
		INVOKECODE		= 3,
		OPERATION		= 4,
		MESSAGENUMBER	= 5,
		STEPNUMBER		= 6,
		SENDER			= 7,
		RECIPIENT		= 8,
		DATASIZE		= 9,
		ERRNUM			= 10,
		ERRMSG			= 11,
		ERRDSC			= 12,
		RESULT			= 13,
		NUMBER			= 14,
		STRING			= 15,
		FLAG			= 16,
		TEXT			= 17,
		LANG		    = 18,
		RPCFUNCTION		= 19,
		RPCMODULE		= 20,
		TIMESTAMP		= 21,
		TYPE		    = 22,
		LENGTH			= 23,
		VALUE			= 24,
	}

	public enum VendorPage 
	{
		/// <summary>
		/// These have no explicit values, so they number 0 upward in declaration order and the
		/// first member is the default. Inserting a member shifts the ones after it.
		/// </summary>
		Home,
		Account,
		Register,
		Password,
	}

	public enum WindowDockType
	{
		FloatPanel,
		ClosurePanel,
		EmbeddedPanel,
		ClassicWindowLarge,
		ClassicWindowNormal,
	}
	
	[Flags]
	public enum MessageTypes
	{
		/// <summary>
		/// None is 0, so a test such as (value &amp; ChatMessage) != 0 works for each single bit. A
		/// value like ChatMessage | PresenceNotified is 0x05.
		/// </summary>
		None                		= 0x00,
		ChatMessage					= 0x01,
		SessionInvitation			= 0x02,
		PresenceNotification		= 0x04,
	}

	public enum SessionSubtype
	{
		Personal,
		Conference,
		Translation,
		Multicast,
	}

	public enum SessionVisibility
	{
		Public,
		Private,
		Protected,
	}
	
	/// <summary>
	/// The Result of a reply to an invitation.
	/// </summary>
	public enum MessagingOperationResult
	{
		/// <summary>
		/// Declared 0 and 1 explicitly, so default(MessagingOperationResult) is Declined.
		/// </summary>
		Declined		= 0,
		Accepted		= 1,
	}

	public enum SessionJoinFilter
	{
		/// <summary>
		/// These numbers follow declaration order (Ask 0 to Keyed 3), so reordering changes any
		/// value that was stored as a number.
		/// </summary>
		Ask,
		Auto,
		Deny,
		Keyed,
	}
	
	public enum TargetWindow
	{
		Default,
		Blank,
		Existing,
	}

	/// <summary>
	/// Unknown is -1 and the named fields run from 1000 to 1083. Zero has no member, so
	/// default(ServiceFields) is neither Unknown nor a field.
	/// </summary>
	public enum ServiceFields
	{
		Unknown				= -1,
		//identification
		Id					= 1000,
		Name				= 1001,
		Email				= 1002,
		Username			= 1003,
		Nickname			= 1004,
		//personal data
		FullName		    = 1005,
		FirstName			= 1006,
		MiddleName			= 1007,
		LastName			= 1008,
		Birthday			= 1009,
		Age					= 1010,
		WebAddress			= 1011,
		Address				= 1012,
		CellPhone			= 1013,
		City				= 1014,
		Country				= 1015,
		Language			= 1016,
		Fax					= 1017,
		Phone				= 1018,
		State				= 1019,
		Zip					= 1020,
		Userpic				= 1021,
		Gender				= 1022,
		Height				= 1023,
		Weight				= 1024,
		Blood				= 1025,
		//personal info
		Keywords			= 1026,
		Description			= 1027,
		Organization		= 1028,
		Department			= 1029,
		Role				= 1030,
		WorkUrl				= 1031,
		WorkEmail			= 1032,
		WorkAddress			= 1033,
		WorkCellPhone		= 1034,
		WorkCity			= 1035,
		WorkCountry			= 1036,
		WorkFax				= 1037,
		WorkPhone			= 1038,
		WorkState			= 1039,
		WorkZip				= 1040,
		//status
		NetworkStatus		= 1041,
		//driver fields
		CustomName			= 1042,
		Login				= 1043,
		OrgName				= 1044,
		OrgUnit				= 1045,
		search_User			= 1046,
		search_Group		= 1047,
		search_Email		= 1048,
		search_FirstName	= 1049,
		search_LastName		= 1050,
		search_Country		= 1051,
		search_Locality		= 1052,
		search_OrgName		= 1053,
		search_OrgUnit		= 1054,
		search_User_Identifier	= 1055,
		search_User_Status	= 1056,
		search_User_Subscribed	= 1057,
		search_User_Name	= 1058,
		search_User_Nickname	= 1059,
		search_User_Birthday	= 1060,
		search_User_Language	= 1061,
		search_User_Notes	= 1062,
		search_User_LastSeen	= 1063,
		search_User_Email	= 1064,
		search_User_Address	= 1065,
		search_User_Organization	= 1066,
		search_User_Picture	= 1067,
		search_Session_Identifier	= 1068,
		search_Session_Status	= 1069,
		search_Session_Category	= 1070,
		search_Session_ParticipantType	= 1071,
		search_Session_Tag	= 1072,
		search_Session_Admin	= 1073,
		search_Session_Owner	= 1074,
		search_Session_Notes	= 1075,
		fEmailAddress		= 1076,
		fContactIdentity	= 1077,
		fContactNickname	= 1078,
		fStatus				= 1079,
		fAutoReply			= 1080,
		fContactMobileDevice	= 1081,
		fGroupName			= 1082,
		fIgnoredList		= 1083,
	}
}
