/*
 * Holds the state of one messaging session between the local account and other users, and passes
 * its outgoing sends, saves and listener requests to the account's service driver. Both
 * constructors put the account itself into the participant list first, then take the other
 * settings either from an XSession element or from arguments. Owner-only setters raise
 * ParamsChanged, while AddParticipant, RemoveParticipant, BlockUser and UnblockUser raise
 * ParticipantsChanged. The On* callbacks move State between Establishing, Sending, Sent, Ready and
 * Closed as invitations, chat messages and acknowledgements progress, and Close detaches the
 * session from each participating contact before disposing the visualizer.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using System.Custom;
using System.Custom.Window;
using System.Media;

namespace CoreTypes
{
	/// <summary>
	/// Show and Start call Visualizer members right after InitializeMedia, so a derived class's
	/// InitializeMedia has to assign FVisualizer.
	/// </summary>
	public abstract class MediaSession : CommunicationEventHanldlerObject, IMediaSession
	{
		protected object FTag;
		protected string FName;
		
		/// <summary>
		/// Null means no id yet; the Gsid getter reports that as an empty string.
		/// </summary>
		protected string FGsid;
		protected string FSubject;
		protected string FJoinKey;
		protected int FIdleTimeout;
		
		protected Account FAccount;
		/// <summary>
		/// Compared with Account to decide whether owner-only setters, Start, SendInvitation and
		/// SaveMediaSession may run.
		/// </summary>
		protected User FSessionOwner;
		protected bool FRemoveOnIdle;
		protected bool FIsEstablished;
		protected SessionState FState;
		protected int FParticipantsLimit;
		protected string FInvitationText;
		protected SessionSubtype FSubtype;
		protected SessionJoinFilter FJoinFilter;
		protected SessionVisibility FVisibility;
		
		/// <summary>
		/// Can be replaced only while State is Closed; see HostingSession.
		/// </summary>
		protected ServiceSession FHostingSession;
		protected ISessionVisualizer FVisualizer;
		protected IBaseCommunicator FCommunicator;

		/// <summary>
		/// Set by OnInvitationReceived and OnChatMessageReceived.
		/// </summary>
		protected ServiceMessage FLastIncomingMessage;
		/// <summary>
		/// Set when an invitation or chat send reports DataSending; while it is still null,
		/// SendChatMessage stamps the account status onto the message.
		/// </summary>
		protected ServiceMessage FLastOutgoingMessage;

		#region Events
		/// <summary>
		/// Backing delegate for Closed; the public accessors are Synchronized, so adding and
		/// removing handlers locks this instance.
		/// </summary>
		event EventHandler FClosed;
		public event EventHandler Closed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FClosed += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FClosed -= value;
			}
		}

		event EventHandler FActivated;
		public event EventHandler Activated
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FActivated += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FActivated -= value;
			}
		}

		event EventHandler<CancelEventArgs> FClosing;
		public event EventHandler<CancelEventArgs> Closing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FClosing += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FClosing -= value;
			}
		}

		event PropertyChangedEventHandler FParamsChanged;
		public event PropertyChangedEventHandler ParamsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FParamsChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FParamsChanged -= value;
			}
		}


		event EventHandler<ParticipantsChangedEventArgs> FParticipantsChanged;
		public event EventHandler<ParticipantsChangedEventArgs> ParticipantsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FParticipantsChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FParticipantsChanged -= value;
			}
		}


		/// <summary>
		/// The delegate is copied to a local before the test, so a handler removed on another
		/// thread in between cannot leave a null delegate to invoke; the event args passed are
		/// null.
		/// </summary>
		public void FireActivatedEvent()
		{
			var handler = FActivated;
			if(handler != null)
				handler(this, null);
		}

		public void FireParamsChangedEvent(string name)
		{
			var handler = FParamsChanged;
			if(handler != null)
				handler(this, new PropertyChangedEventArgs(name));
		}

		public void FireParticipantsChangedEvent(ParticipantsChangedEventArgs args)
		{
			var handler = FParticipantsChanged;
			if(handler != null)
				handler(this, args);
		}

		#endregion
		
		/// <summary>
		/// Users asked to join but not yet in; AddParticipant moves a user out of here into
		/// FParticipants.
		/// </summary>
		protected Collection<User> FInvitees = new Collection<User>();
		/// <summary>
		/// Holds participants only; blocking does not remove anyone from FParticipants.
		/// </summary>
		protected Collection<User> FBlockedUsers = new Collection<User>();
		/// <summary>
		/// When non-empty, this selection replaces the participant list as Recipients.
		/// </summary>
		protected Collection<User> FSelectedUsers = new Collection<User>();
		/// <summary>
		/// Index 0 is the account in both constructors; Interlocutor reads index 1.
		/// </summary>
		protected Collection<User> FParticipants = new Collection<User>();
		/// <summary>
		/// Time each user was added; RemoveParticipant leaves the entry in place.
		/// </summary>
		protected Dictionary<User, DateTime> FJoinTimeStamps = new Dictionary<User, DateTime>();
		
		/// <summary>
		/// Rebuilds a session from its XSession form; State starts as Ready, so IsActive is true
		/// and Visibility and HostingSession cannot be changed afterwards.
		/// </summary>
		public MediaSession(Account account, XElement xData, IEnumerable<User> users)
		{
			FSubject = "";

			FAccount = account;
			FInvitationText = "";
			FState = SessionState.Ready;
			FSubtype = SessionSubtype.Conference;
			FCommunicator = account.ServiceDriver.Communicator;

			FParticipants.Add(account);
			FJoinTimeStamps[account] = DateTime.Now;

			// Loading the XML must come before reading the owner, who is the participant the XML
			// names as Owner, or the account.
			XObject = xData;
			// Falls back to the account when no loaded participant's Identifier equals the Owner
			// attribute value.
			FSessionOwner = FParticipants.FirstOrDefault(user => user.Identifier == (string)xData.Attribute("Owner")) ?? account;

			// Invitees are added as given, with no check for duplicates or existing participants.
			if(users != null)
				foreach(User user in users)
					FInvitees.Add(user);
		}
		
		/// <summary>
		/// Creates a session that has not started: State is Closed, so Visibility and
		/// HostingSession stay settable until Start.
		/// </summary>
		public MediaSession(Account account, User owner, IEnumerable<User> users, ServiceSession hostingSession, SessionVisibility visibility, SessionSubtype subtype)
		{
			FAccount = account;
			FState = SessionState.Closed;
			FSubtype = SessionSubtype.Conference;
			FCommunicator = account.ServiceDriver.Communicator;
			// Assigning null through the property generates a fresh GUID string as the Gsid.
			Gsid = null;

			FSubject = "";
			// This replaces the Conference value set above before AddParticipant runs, so the
			// owner's automatic selection below follows the real subtype.
			FSubtype = subtype;
			FInvitationText = "";
			FVisibility = visibility;
			FHostingSession = hostingSession;
			FSessionOwner = owner;

			FParticipants.Add(account);
			FJoinTimeStamps[account] = DateTime.Now;
			// A Contact owner becomes the second participant, which Interlocutor returns, and
			// joins without being shown.
			if(owner is Contact)
				AddParticipant(owner, false);

			if(users != null)
				foreach(User user in users)
					FInvitees.Add(user);
		}

		public object Tag
		{
			get { return FTag; }
			set { FTag = value; }
		}
		
		public string Name
		{
			get { return FName; }
			set { FName = value; }
		}
	
		#region Abstract Members

		public abstract void InitializeMedia();

		/// <summary>
		/// Disposes the visualizer as a Windows Forms UserControl and clears the field, so a later
		/// Show builds a new one through InitializeMedia.
		/// </summary>
		public virtual void CleanupMedia()
		{
			if(FVisualizer != null)
				(FVisualizer as UserControl).Dispose();
			FVisualizer = null;
		}

		#endregion

		#region IMediaSession Members

		public string Gsid
		{
			get { return FGsid != null ? FGsid : ""; }
			set { FGsid = value != null ? value : Guid.NewGuid().ToString(); }
		}
		
		public bool IsActive
		{
			// Every state but Closed counts as active, including the Ready state the XML
			// constructor starts in.
			get { return FState != SessionState.Closed; }
		}
		
		public string JoinKey
		{
			get { return FJoinKey; }
			set { FJoinKey = value; }
		}

		public string Subject
		{
			get { return FSubject; }
			set
			{
				// The equality check runs before the owner check, so re-assigning the current
				// subject is allowed for any account, unlike the other owner-only setters.
				if(FSubject == value) return;
				if(Account != SessionOwner) throw new Exception("Subject can be changed only by session owner.");
				FSubject = value;
				FireParamsChangedEvent("Subject");
			}
		}

		public int IdleTimeout
		{
			get { return FIdleTimeout; }
			set
			{
				if(Account != SessionOwner) throw new Exception("IdleTimeout can be changed only by session owner.");
				if(FIdleTimeout == value) return;
				FIdleTimeout = value;
				FireParamsChangedEvent("IdleTimeout");
			}
		}

		public bool IsPersonal
		{
			get { return FSubtype == SessionSubtype.Personal; }
		}

		public Account Account
		{
			get { return FAccount; }
			set { FAccount = value; }
		}
		
		/// <summary>
		/// The getter's XSession element is what the setter and the XML constructor read back.
		/// </summary>
		public XElement XObject
		{
			get
			{
				XElement result = new XElement("XSession");

				result.SetAttributeValue("Gsid", Gsid);
				result.SetAttributeValue("Subject", Subject);
				result.SetAttributeValue("Owner", SessionOwner.Identifier);
				result.SetAttributeValue("Subtype", Subtype);
				result.SetAttributeValue("Type", GetType().Name);
				result.SetAttributeValue("Visibility", Visibility);
				result.SetAttributeValue("JoinFilter", JoinFilter);
				result.SetAttributeValue("IdleTimeout", IdleTimeout);
				result.SetAttributeValue("RemoveOnIdle", RemoveOnIdle);
				result.SetAttributeValue("InvitationText", InvitationText);
				result.SetAttributeValue("ParticipantsLimit", ParticipantsLimit);

				// Each user becomes element content through its string form, and the setter
				// rebuilds users with new User(x.Value), so that string has to be one the User
				// constructor accepts.
				result.Add(new XElement("Participants", FParticipants.Select(user => new XElement("User", user))));
				result.Add(new XElement("Invitees", FInvitees.Select(user => new XElement("User", user))));

				return result;
			}
			set
			{
				// Missing attributes leave their fields unchanged; present ones go straight into
				// the fields, bypassing the owner checks and ParamsChanged events of the
				// properties.
				XAttribute agsid = value.Attribute("Gsid");
				XAttribute asubject = value.Attribute("Subject");
				XAttribute asubtype = value.Attribute("Subtype");
				XAttribute avis = value.Attribute("Visibility");
				XAttribute ajoinFilter = value.Attribute("JoinFilter");
				XAttribute aidleTimeoout = value.Attribute("IdleTimeout");
				XAttribute aremoveOnIdle = value.Attribute("RemoveOnIdle");
				XAttribute ainvite = value.Attribute("InvitationText");
				XAttribute alimit = value.Attribute("ParticipantsLimit");

				if(agsid != null) FGsid = (string)agsid;
				if(asubject != null) FSubject = (string)asubject;
				if(aidleTimeoout != null) FIdleTimeout = (int)aidleTimeoout;
				if(aremoveOnIdle != null) FRemoveOnIdle = (bool)aremoveOnIdle;
				if(ainvite != null) FInvitationText = (string)ainvite;
				if(alimit != null) FParticipantsLimit = (int)alimit;
				// The getter writes these enums through SetAttributeValue, which stores their
				// names, so Enum.Parse can read them back; an unknown name throws.
				if(asubtype != null) FSubtype = (SessionSubtype)Enum.Parse(typeof(SessionSubtype), (string)asubtype);
				if(avis != null) FVisibility = (SessionVisibility)Enum.Parse(typeof(SessionVisibility), (string)avis);
				if(ajoinFilter != null) FJoinFilter = (SessionJoinFilter)Enum.Parse(typeof(SessionJoinFilter), (string)ajoinFilter);

				// The Participants and Invitees elements must exist, since Element returns null
				// otherwise; the account's own entry is skipped because it is already at index 0.
				foreach(User user in value.Element("Participants").Elements().Select(x => new User(x.Value)))
					if(user.Identifier != Account.Identifier)
					{
						Contact contact = Account.GetContact(user.Identifier);
						// Using the account's stored Contact when one exists lets AddParticipant
						// register this session in that contact's MediaSessions.
						AddParticipant(contact == null ? user : contact, true);
					}

				foreach(User user in value.Element("Invitees").Elements().Select(x => new User(x.Value)))
					if(user.Identifier != Account.Identifier)
					{
						Contact contact = Account.GetContact(user.Identifier);
						Invitees.Add(contact == null ? user : contact);
					}
			}
		}
		
		public User SessionOwner
		{
			get { return FSessionOwner; }
		}

		public bool RemoveOnIdle
		{
			get { return FRemoveOnIdle; }
			set
			{
				if(Account != SessionOwner) throw new Exception("RemoveOnIdle can be changed only by session owner.");
				if(FRemoveOnIdle == value) return;
				FRemoveOnIdle = value;
				FireParamsChangedEvent("RemoveOnIdle");
			}
		}

		public bool IsConference
		{
			get { return FSubtype == SessionSubtype.Conference; }
		}
		
		public bool IsEstablished
		{
			get { return FIsEstablished; }
		}
		
		public SessionState State
		{
			get { return FState; }
			// Raises ParamsChanged("State") only on a real change; Close writes FState directly
			// and so raises no State event.
			private set
			{
				if(FState == value) return;
				FState = value;
				FireParamsChangedEvent("State");
			}
		}
		
		public Contact Interlocutor
		{
			// Relies on the account being at index 0, so the second participant is taken as the
			// other party.
			get { return FParticipants.Count > 1 ? (Contact)FParticipants[1] : null; }
		}
		
		public int ParticipantsLimit
		{
			get { return FParticipantsLimit; }
			set
			{
				if(Account != SessionOwner) throw new Exception("This property can be changed only by session owner.");
				if(FParticipantsLimit == value) return;
				// Example: with the account plus two others, Count - 1 is 2, so a value of 3 is
				// stored while 2 or less is not, yet ParamsChanged still fires.
				if(value >= FParticipants.Count - 1 && value > FParticipants.Count - 1)
					FParticipantsLimit = value;
				FireParamsChangedEvent("ParticipantsLimit");
			}
		}

		public string InvitationText
		{
			get { return FInvitationText; }
			set
			{
				if(Account != SessionOwner) throw new Exception("InvitationText can be changed only by session owner.");
				if(FInvitationText == value) return;
				FInvitationText = value;
				FireParamsChangedEvent("InvitationText");
			}
		}
		
		public string RecipientsNames
		{
			// Union drops a user who is both a recipient and an invitee, so each name appears
			// once, as in "Ann, Bob".
			get { return (from user in Recipients.Union(Invitees) select user.CustomName).Join(", "); }
		}

		public virtual string Caption
		{
			get
			{
				string recip = RecipientsNames;
				// With no subject and nobody to name, a personal session reads "No Recipients -
				// Personal".
				if(recip.Length == 0) recip = "No Recipients";
				string subtype = Subtype.ToString();
				string subject = String.IsNullOrEmpty(FSubject) ? "" : FSubject + " - ";
				// e.g. "Topic - Ann, Bob - Conference".
				return subject + recip + " - " + subtype;
			}
		}
		
		public SessionSubtype Subtype
		{
			get { return FSubtype; }
			protected set
			{
				if(Account != SessionOwner) throw new Exception("This property can be changed only by session owner.");
				if(FSubtype == value) return;
				FSubtype = value;
				FireParamsChangedEvent("Subtype");
			}
		}

		public IList<User> Recipients
		{
			// Both branches return new lists; without a selection the account is excluded because
			// it is an Account.
			get { return FSelectedUsers.Count > 0 ? FSelectedUsers.ToList() : FParticipants.Where(user => !(user is Account)).ToList(); }
		}
		
		public bool IsVisibleAndActive
		{
			// True only when this session is the active session of an active media window.
			get { return Visualizer != null && Visualizer.MediaWindow != null && Visualizer.MediaWindow.IsActive && Visualizer.MediaWindow.ActiveMediaSession == this; }
		}
		
		public IList<User> Participants
		{
			// Returns a copy, which lets Close and RemoveAllParticipants loop over it while
			// participants are removed.
			get { return FParticipants.ToList(); }
		}

		public Collection<User> Invitees
		{
			// Returns the live collection, so callers' changes affect the session directly.
			get { return FInvitees; }
		}
		
		public SessionVisibility Visibility
		{
			get { return FVisibility; }
			set
			{
				if(Account != SessionOwner) throw new Exception("Visibility can be changed only by session owner.");
				// Changes are ignored silently once the session is active, i.e. any state but
				// Closed.
				if(IsActive || FVisibility == value) return;
				FVisibility = value;
				FireParamsChangedEvent("Visibility");
			}
		}

		public SessionJoinFilter JoinFilter
		{
			get { return FJoinFilter; }
			set
			{
				if(Account != SessionOwner) throw new Exception("JoinFilter can be changed only by session owner.");
				if(FJoinFilter == value) return;
				FJoinFilter = value;
				FireParamsChangedEvent("JoinFilter");
			}
		}

		public ISessionVisualizer Visualizer
		{
			get { return FVisualizer; }
		}
		
		public ServiceSession HostingSession
		{
			get { return FHostingSession; }
			set
			{
				// Ignored while the session is active.
				if(IsActive) return;
				FHostingSession = value;
			}
		}
		
		public IBaseCommunicator Communicator
		{
			get { return FCommunicator; }
		}
		
		public ServiceMessage LastOutgoingMessage
		{
			get { return FLastOutgoingMessage; }
		}

		public ServiceMessage LastIncomingMessage
		{
			get { return FLastIncomingMessage; }
		}

		internal Dictionary<User, DateTime> JoinTimeStamps
		{
			get { return FJoinTimeStamps; }
		}

		public void Show()
		{
			// The visualizer is created on first use.
			if(FVisualizer == null)
				InitializeMedia();
			FVisualizer.Visualize();
		}

		public void Hide()
		{
			if(FVisualizer != null)
				FVisualizer.Conceal();
		}
		
		public void Start()
		{
			// Owner-only and only from Closed, the state the argument constructor leaves; a
			// personal session goes straight to Ready, others become Establishing and are saved
			// with the Update action.
			if(SessionOwner != Account) throw new Exception("Session can be started by the owner only.");
			if(FState != SessionState.Closed) throw new Exception("This session already started.");
			if(Visualizer == null)
				InitializeMedia();
			if(IsPersonal)
				State = SessionState.Ready;
			else
			{
				State = SessionState.Establishing;
				FCommunicator.SaveMediaSession(this, SaveMediaSessionActions.Update);
			}
		}

		public void Close()
		{
			CancelEventArgs args = null;
			// Args stay null when nobody handles Closing, so only a handler that sets Cancel can
			// stop the close.
			if(FClosing != null)
				FClosing(this, args = new CancelEventArgs());
			if(args != null && args.Cancel)
				return;

			// Iterates a copy of the participants and only detaches contacts from their session
			// lists; FParticipants itself is kept.
			foreach(User user in Participants)
				if(user is Contact)
					(user as Contact).MediaSessions.Remove(this);

			// Written to the field, so no ParamsChanged("State") is raised; Closed is the
			// notification for this change.
			FState = SessionState.Closed;
			if(FClosed != null)
				FClosed(this, null);
			CleanupMedia();
			GC.Collect(GC.GetGeneration(this));
		}

		#endregion
		
		#region IMediaSession Members


		public void Shutdown()
		{
		}
		
		public void Activate()
		{
			// Shows first, so Activated handlers find the visualizer already created and visible.
			Show();
			FireActivatedEvent();
		}
		
		public void SelectAll()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public void Deselect(User user)
		{
			FSelectedUsers.Remove(user);
		}
		
		public void BlockUser(User user)
		{
			// Only a participant not already blocked is added and reported; the user stays a
			// participant.
			if(IsParticipant(user) && !FBlockedUsers.Contains(user))
			{
				FBlockedUsers.Add(user);
				if(FParticipantsChanged != null)
					FParticipantsChanged(this, new ParticipantsChangedEventArgs(user, Account, false, true, true));
			}
		}
		
		public bool IsInvited(User user)
		{
			return FInvitees.Contains(user);
		}
		
		public bool IsSelected(User user)
		{
			// A null user asks whether anything at all is selected.
			return user == null ? FSelectedUsers.Count > 0 : FSelectedUsers.Contains(user);
		}
		
		public void UnblockUser(User user)
		{
			// Raises the event only when the user was actually blocked.
			if(FBlockedUsers.Remove(user) && FParticipantsChanged != null)
				FParticipantsChanged(this, new ParticipantsChangedEventArgs(user, Account, false, false, false));
		}
		
		public void RemoveAllParticipants()
		{
			// Iterates a copy and skips the account; in a personal session the first removal
			// already closes the session.
			foreach(User user in Participants)
				if(user is Contact)
					RemoveParticipant(user as Contact);
		}
		
		public bool IsParticipant(User user)
		{
			return FParticipants.Contains(user);
		}
		
		public bool NeedInvitation(User user)
		{
			return !IsParticipant(user) && !IsInvited(user);
		}
		
		public User GetParticipant(string id)
		{
			return FParticipants.FirstOrDefault(user => user.Identifier == id);
		}
		
		/// <summary>
		/// Removes a participant, or else a pending invitee, and raises ParticipantsChanged either
		/// way; a user who is neither is ignored.
		/// </summary>
		public void RemoveParticipant(User user)
		{
			if(IsParticipant(user))
			{
				FParticipants.Remove(user);
				if(!IsConference)
					Deselect(user);

				if(user is Contact)
					(user as Contact).MediaSessions.Remove(this);

				if(FParticipantsChanged != null)
					FParticipantsChanged(this, new ParticipantsChangedEventArgs(user, Account, true, false, false));
				// Losing any participant closes a personal session, unless a Closing handler
				// cancels it.
				if(IsPersonal)
					Close();
			}
			else if(IsInvited(user))
			{
				FInvitees.Remove(user);
				if(FParticipantsChanged != null)
					FParticipantsChanged(this, new ParticipantsChangedEventArgs(user, Account, true, false, false));
			}
		}
		
		public void Select(User user, bool exclusive)
		{
			// An exclusive selection clears the set even when the user turns out not to be a
			// participant and is not added.
			if(user == null)
				FSelectedUsers.Clear();
			else
			{
				if(exclusive)
					FSelectedUsers.Clear();
				if(!IsParticipant(user))
					return;
				if(!IsSelected(user))
					FSelectedUsers.Add(user);
			}
		}
		
		/// <summary>
		/// Returns false without raising events when the user is already a participant; in a
		/// non-conference session the new participant is also selected, which narrows Recipients.
		/// </summary>
		public bool AddParticipant(User user, bool show)
		{
			if(IsParticipant(user))
				return false;
			FParticipants.Add(user);
			FInvitees.Remove(user);
			if(!IsConference)
				Select(user, false);

			if(user is Contact)
				(user as Contact).MediaSessions.Add(this);

			FireParticipantsChangedEvent(new ParticipantsChangedEventArgs(user, Account, show));
			// Stamped after the event, so ParticipantsChanged handlers do not yet see this join
			// time.
			FJoinTimeStamps[user] = DateTime.Now;
			return true;
		}

		public override string ToString()
		{
			return Caption + " {" + Gsid + "}";
		}

		#endregion

		#region IService Members

		/// <summary>
		/// Failures are shown to the user; like the other callbacks, it forwards with this session
		/// as sender.
		/// </summary>
		public override void OnSaveMediaSessionState(object sender, SaveMediaSessionEventArgs e)
		{
			if(e.Error != null)
				FCommunicator.ShowError("Session update failed.", e.Error);
			base.OnSaveMediaSessionState(this, e);
		}

		public override void OnSendInvitationState(object sender, MessagingOperationEventArgs e)
		{
			// A failed invitation send closes the session; any other report keeps it Establishing.
			if(e.Error != null)
				State = SessionState.Closed;
			else
			{
				State = SessionState.Establishing;
				if(e.State == OperationState.DataSending)
					FLastOutgoingMessage = e.EventMessage;
			}
			base.OnSendInvitationState(this, e);
		}

		public override void OnSendChatMessageState(object sender, MessagingOperationEventArgs e)
		{
			// Error returns to Ready; DataSending records the message and goes to Sending;
			// DataSent goes to Sent unless no acknowledgements are expected; Completed returns to
			// Ready.
			if(e.Error != null)
				State = SessionState.Ready;
			else if(e.State == OperationState.DataSending)
			{
				FLastOutgoingMessage = e.EventMessage;
				State = SessionState.Sending;
			}
			else if(e.State == OperationState.DataSent)
				State = e.EventMessage.NoAcknowledges ? SessionState.Ready : SessionState.Sent;
			else if (e.State == OperationState.Completed)
				State = SessionState.Ready;
			base.OnSendChatMessageState(this, e);
		}

		public override void OnUpdateChatMessageState(object sender, MessagingOperationEventArgs e)
		{
			base.OnUpdateChatMessageState(this, e);
		}

		public override void OnPresenceNotified(object sender, MessagingOperationEventArgs e)
		{
			// Tags the message with this session only when LogEvents is set.
			if(LogEvents)
				e.EventMessage.MediaSession = this;
			base.OnPresenceNotified(this, e);
		}
		
		public override void OnInvitationReceived(object sender, MessagingOperationEventArgs e)
		{
			if(LogEvents)
				e.EventMessage.MediaSession = this;
			FLastIncomingMessage = e.EventMessage;
			base.OnInvitationReceived(this, e);
		}

		public override void OnChatMessageReceived(object sender, MessagingOperationEventArgs e)
		{
			if(LogEvents)
				e.EventMessage.MediaSession = this;
			FLastIncomingMessage = e.EventMessage;
			base.OnChatMessageReceived(this, e);
		}

		public override void OnAcknowledgeReceived(object sender, MessagingOperationEventArgs e)
		{
			// Error or a fully acknowledged request returns to Ready; a Callback state waits in
			// Sent while acknowledgements are expected.
			if(e.Error != null)
				State = SessionState.Ready;
			else if(e.State == OperationState.Callback)
				State = e.EventMessage.NoAcknowledges ? SessionState.Ready : SessionState.Sent;
			else if (e.State == OperationState.Completed || e.RequestMessage.IsFullyAcknowledged)
				State = SessionState.Ready;

			base.OnAcknowledgeReceived(this, e);
		}

		public override void OnMediaSessionUpdated(object sender, MediaSessionUpdateEventArgs e)
		{
			base.OnMediaSessionUpdated(this, e);
		}

		public override void OnInvitationReplyReceived(object sender, MessagingOperationEventArgs e)
		{
			if((MessagingOperationResult)e.ReplyMessage.Result == MessagingOperationResult.Accepted)
				AddParticipant(e.ReplyMessage.Sender, true);
			// Each reply counts, accepted or not. Example: with three recipients, the third reply
			// makes ReplyCount 3 and sets State to Ready.
			if(++(e.RequestMessage as SessionInvitation).ReplyCount == e.RequestMessage.Recipients.Count())
				State = SessionState.Ready;
			base.OnInvitationReplyReceived(this, e);
		}

		public override void OnChatMessageUpdateReceived(object sender, MessagingOperationEventArgs e)
		{
			base.OnChatMessageUpdateReceived(this, e);
		}

		#endregion

		#region IBaseCommunicator Members

		public int ListenPort
		{
			// Read from the account's service driver each time.
			get { return Account.ServiceDriver.ListenPort; }
		}
		
		public CoreTypes.ServiceInfo ServiceInfo
		{
			get { return null; }
		}
		
		public void Logoff(Account account)
		{
			throw new NotImplementedException("MediaSession.Logoff");
		}
		
		public void DropAccount(Account account)
		{
			throw new NotImplementedException();
		}
		
		public void SyncContacts(Account account)
		{
			throw new NotImplementedException();
		}
		
		public void LoadAccountData(Account account)
		{
			throw new NotImplementedException();
		}
		
		public void CreateAccount(RegistrationInfo info)
		{
			throw new NotImplementedException();
		}
		
		public void SendChatMessage(ChatMessage message)
		{
			// Only the first message sent, before any send callback has recorded one, carries the
			// account status.
			if(FLastOutgoingMessage == null)
				message.Status = Account.Status;
			Account.ServiceDriver.SendChatMessage(message);
		}
		
		public void UpdateMessage(ServiceMessage message)
		{
			throw new NotImplementedException();
		}
		
		public void Logon(Account account, Status status)
		{
			throw new NotImplementedException();
		}
		
		public void SeekUsers(string query, IWindow sender)
		{
			throw new NotImplementedException();
		}
		
		public void SendAcknowledge(ServiceMessage message)
		{
			throw new NotImplementedException();
		}

		public void SendInvitation(SessionInvitation message)
		{
			// With no invitees nothing is sent and no owner check runs; a null message is replaced
			// by an invitation built from this session.
			if(FInvitees.Count == 0) return;
			if(SessionOwner != Account) throw new Exception("Session can be started by the owner only.");
			if(message == null)
				message = new SessionInvitation(this);
			Account.ServiceDriver.SendInvitation(message);
		}

		public void RequestUserInfo(User user, bool shortInfo)
		{
			throw new NotImplementedException();
		}
		
		public void SendInvitationReply(ServiceMessage message)
		{
			// The owner does not reply to invitations for its own session.
			if(SessionOwner == FAccount)
				return;
			FAccount.ServiceDriver.SendInvitationReply(message);
		}
		
		public void RetriveServerHistory(Contact contact, int count)
		{
		}
		
		public void NotifyPresence(Account account, User user, Status status)
		{
			throw new NotImplementedException();
		}
		
		public void ChangePrivateData(Account account, string password, string mail)
		{
			throw new NotImplementedException();
		}
		
		public void SaveAccountData(Account account, SaveAccountActions actions, params object[] data)
		{
			throw new NotImplementedException();
		}
		
		public void SaveMediaSession(IMediaSession session, SaveMediaSessionActions actions, params object[] data)
		{
			// Owner-only; the driver is handed this session together with the actions and data.
			if(SessionOwner != Account) throw new Exception("Session can be updated by the owner only.");
			FAccount.ServiceDriver.SaveMediaSession(this, actions, data);
		}
		
		public void SetPermissions(Account account, object target, PolicyRule message, PolicyRule invitation, PolicyRule visibility)
		{
			throw new NotImplementedException();
		}
		
		public bool IsConnected(Account account)
		{
			return false;
		}
		
		public bool IsLogonInProgress(Account account)
		{
			return false;
		}
		
		public ushort AddListener(string name, ushort port)
		{
			// The driver returns the port number as the result.
			return Account.ServiceDriver.AddListener(name, port);
		}
		
		#endregion
	}
}
