/*
 * Declares the contracts for messaging services, media sessions and their windows.
 * ICommunicationEventObject exposes an event log and the service events, and
 * ICommunicationServiceObject adds the operations on top, so every service is first of all an
 * event source. IMediaSession extends the service contract with session state, participant
 * handling and its own lifecycle events. IMediaWindow and ISessionVisualizer present sessions, and
 * IRegisterWidget steps through a multistep flow. Only signatures appear here, so the behaviour
 * comes from the implementing classes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Custom.Window;
using CustomControls;

namespace CoreTypes
{	
	public interface ICommunicationEventObject
	{
		/// <summary>
		/// LogEvents is a settable switch next to the read-only Events collection of
		/// ServiceMessage. Callers can inspect and change the collection's contents but cannot
		/// replace it.
		/// </summary>
		bool									LogEvents {get; set;}
		Collection<ServiceMessage>				Events {get;}
		
		/// <summary>
		/// The three ErrorEventArgs events split failures into unhandled errors, bad arguments and
		/// failed service operations.
		/// </summary>
		event EventHandler<ErrorEventArgs>		UnhandledError;
		event EventHandler<ErrorEventArgs>		InvalidArgumentError;
		event EventHandler<ErrorEventArgs>		ServiceOperationError;
		event EventHandler<MessagingOperationEventArgs>	InvalidMessageEvent;
		/// <summary>
		/// The events from here through SendInvitationReplyState end in State and mostly share
		/// names with operations on ICommunicationServiceObject, such as LogonState with Logon.
		/// SaveAccountDataState and SaveMediaSessionState carry their own args types.
		/// </summary>
		event EventHandler<NetworkOperationEventArgs>	LogonState;
		event EventHandler<NetworkOperationEventArgs>	SeekUsersState;
		event EventHandler<NetworkOperationEventArgs>	DropAccountState;
		event EventHandler<NetworkOperationEventArgs>	SyncContactsState;
		event EventHandler<NetworkOperationEventArgs>	CreateAccountState;
		event EventHandler<NetworkOperationEventArgs>	NotifyPresenceState;
		event EventHandler<NetworkOperationEventArgs>	RequestUserInfoState;
		event EventHandler<SaveAccountDataEventArgs>	SaveAccountDataState;
		event EventHandler<NetworkOperationEventArgs>	LoadAccountDataState;
		event EventHandler<SaveMediaSessionEventArgs>	SaveMediaSessionState;
		event EventHandler<MessagingOperationEventArgs>	SendInvitationState;
		event EventHandler<MessagingOperationEventArgs>	SendChatMessageState;
		event EventHandler<MessagingOperationEventArgs>	SendAcknowledgeState;
		event EventHandler<MessagingOperationEventArgs>	UpdateChatMessageState;
		event EventHandler<MessagingOperationEventArgs>	SendInvitationReplyState;
		
		/// <summary>
		/// From here the events are named for items arriving from outside rather than for
		/// operations this object starts.
		/// </summary>
		event EventHandler<MessagingOperationEventArgs>	PresenceNotified;
		event EventHandler<MessagingOperationEventArgs>	InvitationReceived;
		event EventHandler<MessagingOperationEventArgs>	ChatMessageReceived;
		event EventHandler<RetriveHistoryEventArgs>		RetriveHistoryProgress;
		event EventHandler<MessagingOperationEventArgs>	AcknowledgeReceived;
		event EventHandler<MediaSessionUpdateEventArgs>	MediaSessionUpdated;
		event EventHandler<MessagingOperationEventArgs>	InvitationReplyReceived;
		event EventHandler<MessagingOperationEventArgs>	ChatMessageUpdateReceived;
	}
	
	public interface ICommunicationServiceObject: ICommunicationEventObject
	{
		/// <summary>
		/// ListenPort is read-only here; AddListener below takes a name and a port and returns a
		/// ushort port.
		/// </summary>
		int							ListenPort {get;}
		IBaseCommunicator			Communicator {get;}

		/// <summary>
		/// Every operation except the three queries at the end returns void, so a caller cannot
		/// read an outcome from the return value. The inherited events are where such outcomes can
		/// surface.
		/// </summary>
		void	Logoff(Account account);
		void	DropAccount(Account account);
		void	SyncContacts(Account account);
		void	LoadAccountData(Account account);
		void	CreateAccount(RegistrationInfo info);
		void	SendChatMessage(ChatMessage message);
		void	UpdateMessage(ServiceMessage message);
		void	Logon(Account account, Status status);
		void	SeekUsers(string query, IWindow sender);
		void	SendAcknowledge(ServiceMessage message);
		void	SendInvitation(SessionInvitation message);
		void	RequestUserInfo(User user, bool shortInfo);
		void	SendInvitationReply(ServiceMessage message);
		void	RetriveServerHistory(Contact contact, int count);
		void	NotifyPresence(Account account, User user, Status status);
		void	ChangePrivateData(Account account, string password, string mail);
		/// <summary>
		/// The actions argument is a SaveAccountActions or SaveMediaSessionActions bit set, and the
		/// params array carries the matching payload. Its layout is not fixed by this signature.
		/// </summary>
		void	SaveAccountData(	Account account, SaveAccountActions actions, params object[] data);
		void	SaveMediaSession(	IMediaSession session, SaveMediaSessionActions actions, params object[] data);
		
		/// <summary>
		/// SetPermissions takes one PolicyRule per channel, for messages, invitations and
		/// visibility, for a target typed only as object.
		/// </summary>
		void	SetPermissions(Account account, object target, PolicyRule message, PolicyRule invitation, PolicyRule visibility);

		bool	IsConnected(Account account);
		bool	IsLogonInProgress(Account account);
		ushort	AddListener(string name, ushort port);
	}

	/// <summary>
	/// IMainWindow combines IWindow with ICommunicationEventHanldlerObject, and GetContactsView
	/// returns one ItemView per owning Account.
	/// </summary>
	public interface IMainWindow : IWindow, ICommunicationEventHanldlerObject
	{
		ItemView	GetContactsView(Account owner);
		bool		CanBeDeactivated {get;}
	}
	
	/// <summary>
	/// A session is itself a full ICommunicationServiceObject and an event handler object. Code
	/// holding an IMediaSession can call every service operation on it as well as the session
	/// members below.
	/// </summary>
	public interface IMediaSession: ICommunicationServiceObject, ICommunicationEventHanldlerObject
	{
		object						Tag {get; set;}
		string						Name {get; set;}
		string						Gsid {get; set;}
		bool						IsActive {get;}
		string						JoinKey {get;set;}
		string						Subject {get;set;}
		string						Caption {get;}
		int							IdleTimeout {get; set;}
		Account						Account {get; set;}
		bool 						IsPersonal {get;}
		User						SessionOwner {get;}
		XElement					XObject {get;set;}
		bool						RemoveOnIdle {get; set;}
		bool						IsEstablished {get;}
		SessionState				State {get;}
		Contact						Interlocutor {get;}
		int 						ParticipantsLimit {get;set;}
		string 						InvitationText {get;set;}
		string						RecipientsNames {get;}
		SessionSubtype				Subtype {get;}
		IList<User>					Recipients {get;}
		bool 						IsVisibleAndActive {get;}
		IList<User>					Participants {get;}
		Collection<User>			Invitees {get;}
		SessionVisibility 			Visibility {get;set;}
		SessionJoinFilter 			JoinFilter {get;set;}
		/// <summary>
		/// HostingSession is settable and typed ServiceSession, while Visualizer is read-only, so
		/// the session decides which visualizer it exposes.
		/// </summary>
		ServiceSession				HostingSession {get;set;}
		ISessionVisualizer			Visualizer{ get;}
		ServiceMessage				LastOutgoingMessage {get;}
		ServiceMessage				LastIncomingMessage {get;}

		void	Show();
		void	Hide();
		void	Start();
		void	Close();
		void	Activate();
		void	Shutdown();
		void	SelectAll();
		void	CleanupMedia();
		void	InitializeMedia();
		void	Deselect(User user);
		void	BlockUser(User user);
		bool	IsInvited(User user);
		bool	IsSelected(User user);
		void	UnblockUser(User user);
		void	RemoveAllParticipants();
		bool	IsParticipant(User user);
		bool	NeedInvitation(User user);
		User	GetParticipant(string id);
		void	RemoveParticipant(User user);
		/// <summary>
		/// Select takes the same exclusive flag as UserSelectHandler. AddParticipant returns bool
		/// and has a show argument, unlike RemoveParticipant.
		/// </summary>
		void	Select(User user, bool exclusive);
		bool	AddParticipant(User user, bool show);

		event EventHandler						Closed;
		event EventHandler						Activated;
		event EventHandler<CancelEventArgs>		Closing;
		event PropertyChangedEventHandler		ParamsChanged;
		event EventHandler<ParticipantsChangedEventArgs>	ParticipantsChanged;
		
		/// <summary>
		/// These public Fire methods let code outside the session raise its Activated,
		/// ParamsChanged and ParticipantsChanged events. FireParamsChangedEvent takes the property
		/// name for the PropertyChangedEventHandler.
		/// </summary>
		void	FireActivatedEvent();
		void	FireParamsChangedEvent(string name);
		void	FireParticipantsChangedEvent(ParticipantsChangedEventArgs args);
	}

	public interface IMediaWindow : IWindow, ICommunicationEventHanldlerObject
	{
		string							SearchString {get;}
		bool							TextSearchVisible {get;}
		bool							ExclusiveSessionMode {get;}
		/// <summary>
		/// ActiveMediaSession is settable, and sessions are bound with AttachSession and
		/// DetachSession, so one window can hold several sessions and mark one of them active.
		/// </summary>
		IMediaSession					ActiveMediaSession {get; set;}
		void							HideTextSearch();
		void							ShowTextSearch(bool filtered);
		void							AttachSession(IMediaSession session);
		void							DetachSession(IMediaSession session);
		void							ShowAddParticipant(IMediaSession session);
		void							ComposeReply(ChatMessage message, string reply);
	}

	public interface IRegisterWidget
	{
		/// <summary>
		/// Start begins the flow and Next returns bool while Back does not, so only moving forward
		/// reports whether the step was accepted. IsFinished and the events expose the progress.
		/// </summary>
		void	Start();
		bool	Next();
		void	Back();
		bool	IsFinished {get;}
		event EventHandler	Started;
		event EventHandler	Faulted;
		event EventHandler	Progress;
		event EventHandler	Finished;
		event EventHandler	NextAllowed;
		event EventHandler	NextBlocked;
	}

	public interface ISessionVisualizer : IVisualRegion
	{
		bool				ParamsEnabled {get; set;}
		/// <summary>
		/// Both MediaWindow and Session are settable, linking a visualizer to its window and to the
		/// session it shows. IMediaSession.Visualizer offers only the reverse link, read-only.
		/// </summary>
		IMediaWindow		MediaWindow {get; set;}
		IMediaSession		Session {get; set;}
		string				SessionCaption {get; set;}
		string				SessionSubject {get; set;}
		string				SessionTypeTag {get;}
		string				SessionDescription {get; set;}
		string				SessionFullTypeTag {get;}
		Type				SessionType {get; set;}
		string				SessionHost {get; set;}
		int					SessionIdleTimeout {get; set;}
		bool				SessionRemoveOnIdle {get; set;}
		IItemView			SessionUsers {get;}
		int					SessionParticipantsLimit {get;set;}
		string				SessionInvitationText {get;set;}
		SessionSubtype		SessionSubtype {get;set;}
		IItemView			AccountContacts {get;}
		SessionVisibility 	SessionVisibility {get;set;}
		SessionJoinFilter 	SessionJoinFilter {get;set;}
		/// <summary>
		/// SessionHostingType chooses among None, Local, Custom and Default. SessionHost is a
		/// separate string setting.
		/// </summary>
		SessionHostingType	SessionHostingType {get;set;}

		void	ClearView();
		void	RefreshView();
		void	ShowMainPage();
		void	ShowStartPage(bool settings);
		/// <summary>
		/// ShowSessionParams takes the session explicitly even though Session is a property, and
		/// the settings flag matches the one on ShowStartPage.
		/// </summary>
		void	ShowSessionParams(IMediaSession session, bool settings);

		event EventHandler	ApplyPressed;
	}
}
