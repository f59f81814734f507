/*
 * Defines the event argument objects passed with account, contact, participant, history,
 * media-session and messaging events. Most are plain carriers whose constructors fill a subset of
 * public fields and leave the rest at defaults, so which fields mean something depends on the
 * overload used. The NetworkOperationEventArgs family wraps a NetworkOperation: state, account,
 * parameters and results are read through it when one is present, and one constructor writes the
 * reported state back into the operation. Derived classes add the actions, session or messages
 * involved, and several pass a null operation when no network operation backs the event.
 */
using System;
using System.Collections.Generic;

namespace CoreTypes {
  public class DefaultEventArgs: EventArgs {
    public readonly Object EventData;

    public DefaultEventArgs(Object e) {
      EventData = e;
    }
  }

  public class AccountAddedEventArgs: EventArgs {
    public Account Account;
    public Boolean IsNew;
    public Boolean Activated;

    public AccountAddedEventArgs(Account account, Boolean isNew, Boolean activated) {
      Account = account;
      IsNew = isNew;
      Activated = activated;
    }
  }

  public class StatusChangedEventArgs: EventArgs {
    public Account Account;
    public Status Status;

    public StatusChangedEventArgs(Account account, Status status) {
      Account = account;
      Status = status;
    }
  }

  public class AccountRemovedEventArgs: EventArgs {
    public Account Account;
    public Boolean Dropped;
    public Boolean Deactivated;

    public AccountRemovedEventArgs(Account account, Boolean dropped, Boolean deactivated) {
      Account = account;
      Dropped = dropped;
      Deactivated = deactivated;
    }
  }

  public class ContactsLoadedEventArgs: EventArgs {
    public Account Owner;
    public Boolean Remote;

    public ContactsLoadedEventArgs(Account owner, Boolean remote) {
      Owner = owner;
      Remote = remote;
    }
  }

  public class MessageAcceptedEventArgs: EventArgs {
    public readonly ServiceMessage Message;

    public MessageAcceptedEventArgs(ServiceMessage message) {
      Message = message;
    }
  }

  /// <summary>
  /// Each constructor fills only its own group of fields, so a receiver tells a finish notice, an
  /// error and a delivered portion apart by which of Finished, Error or Messages is set; the unset
  /// ones stay false, zero or null.
  /// </summary>
  public class RetriveHistoryEventArgs: EventArgs {
    public readonly int PortionId;
    public readonly Boolean Finished;
    public readonly int ActualCount;
    public readonly Contact Contact;
    public readonly System.Exception Error;
    public readonly IEnumerable<ChatMessage> Messages;

    public RetriveHistoryEventArgs(Contact contact, Boolean finished) {
      Contact = contact;
      Finished = finished;
    }
    public RetriveHistoryEventArgs(Contact contact, System.Exception error) {
      Contact = contact;
      Error = error;
    }
    public RetriveHistoryEventArgs(Contact contact, IEnumerable<ChatMessage> messages, int portionId, int actualCount) {
      Contact = contact;
      Messages = messages;
      PortionId = portionId;
      ActualCount = actualCount;
    }
  }

  public class ContactsChangedEventArgs: EventArgs {
    public string Name;
    public Account Owner;
    public Contact Contact;
    public ContactGroup Group;
    public ActionSource ActionSource;
    public ContactsChangedActions Actions;

    /// <summary>
    /// Rename form: Name holds the group's name before the change, and group must be non-null
    /// because its Owner is read.
    /// </summary>
    public ContactsChangedEventArgs(ContactGroup group, string oldName) {
      Group = group;
      Name = oldName;
      Owner = group.Owner;
      Actions = ContactsChangedActions.Modify;
    }
    public ContactsChangedEventArgs(ContactGroup group, ContactsChangedActions actions) {
      Group = group;
      Owner = group.Owner;
      Actions = actions;
    }
    /// <summary>
    /// Takes both owner and group from the contact, so contact must be non-null.
    /// </summary>
    public ContactsChangedEventArgs(Contact contact, ContactsChangedActions actions) {
      Contact = contact;
      Owner = contact.Owner;
      Group = contact.Group;
      Actions = actions;
    }
    /// <summary>
    /// Owner is passed in rather than read from the contact, and Group is left null.
    /// </summary>
    public ContactsChangedEventArgs(Contact contact, Account owner, Boolean remove, Boolean block) {
      Owner = owner;
      Contact = contact;
      // Actions starts at the enum's default, so the flags accumulate: block true and remove true
      // yields Block | Remove, while block false and remove false yields Add alone.
      if(block) {
        Actions |= ContactsChangedActions.Block;
      }
      Actions |= remove ? ContactsChangedActions.Remove : ContactsChangedActions.Add;
    }
    /// <summary>
    /// Group here holds the old group passed in, not contact.Group, and the source is recorded
    /// alongside the Move action.
    /// </summary>
    public ContactsChangedEventArgs(Contact contact, ContactGroup oldGroup, ActionSource source) {
      Group = oldGroup;
      Contact = contact;
      Owner = contact.Owner;
      ActionSource = source;
      Actions = ContactsChangedActions.Move;
    }
  }

  /// <summary>
  /// Base for events tied to a NetworkOperation; the operation may be null, and each accessor falls
  /// back accordingly.
  /// </summary>
  public class NetworkOperationEventArgs: EventArgs {
    protected OperationState FState;
    protected NetworkOperation FOperation;
    protected ServiceOperationException FError;

    public Account Account {
      get {
        if(FOperation == null) {
          return null;
        }
        return FOperation.Account;
      }
    }
    /// <summary>
    /// When an operation exists, its current State wins over the value captured at construction;
    /// FState is used only when there is no operation.
    /// </summary>
    public OperationState State {
      get {
        if(FOperation != null) {
          return FOperation.State;
        } else {
          return FState;
        }
      }
    }
    public NetworkOperation Operation {
      get { return FOperation; }
    }
    public ServiceOperationException Error {
      get { return FError; }
    }

    /// <summary>
    /// A missing key, a stored null or no operation at all each return the caller's empty value, so
    /// a null entry cannot be told apart from an absent one.
    /// </summary>
    public Object GetParam(String name, Object empty) {
      Object result = null;

      if(FOperation != null) {
        FOperation.Params.TryGetValue(name, out result);
      }
      if(result != null) {
        return result;
      } else {
        return empty;
      }
    }
    /// <summary>
    /// Same lookup as GetParam, but over the operation's Results.
    /// </summary>
    public Object GetResult(String name, Object empty) {
      Object result = null;

      if(FOperation != null) {
        FOperation.Results.TryGetValue(name, out result);
      }
      if(result != null) {
        return result;
      } else {
        return empty;
      }
    }

    /// <summary>
    /// Leaves FState at its default, so State reports the operation's own state, or that default if
    /// operation is null.
    /// </summary>
    public NetworkOperationEventArgs(NetworkOperation operation, ServiceOperationException error) {
      FError = error;
      FOperation = operation;
    }
    public NetworkOperationEventArgs(NetworkOperation operation, OperationState state, ServiceOperationException error = null) {
      FError = error;
      FState = state;
      FOperation = operation;
      // Constructing these args sets the operation's State, so raising the event also records the
      // new state on the operation.
      if(operation != null) {
        operation.State = state;
      }
    }
  }

  public class ParticipantsChangedEventArgs: EventArgs {
    public User User;
    public Account Owner;
    public Boolean Add;
    public Boolean Show;
    public Boolean Block;
    public Boolean Remove;

    /// <summary>
    /// Add form: sets Add and clears Block and Remove.
    /// </summary>
    public ParticipantsChangedEventArgs(User user, Account owner, Boolean show) {
      User = user;
      Owner = owner;
      Add = true;
      Show = show;
      Block = false;
      Remove = false;
    }
    /// <summary>
    /// Non-add form: Add is false and remove and block are taken as given, so both can be false at
    /// once.
    /// </summary>
    public ParticipantsChangedEventArgs(User user, Account owner, Boolean remove, Boolean block, Boolean show) {
      User = user;
      Owner = owner;
      Add = false;
      Show = show;
      Block = block;
      Remove = remove;
    }
  }

  public class MediaSessionTypeAddedEventArgs: EventArgs {
    public readonly MediaSessionTypeInfo TypeInfo;

    public MediaSessionTypeAddedEventArgs(MediaSessionTypeInfo typeInfo) {
      TypeInfo = typeInfo;
    }
  }

  public class SaveAccountDataEventArgs: NetworkOperationEventArgs {
    public readonly SaveAccountActions Actions;

    public SaveAccountDataEventArgs(SaveAccountActions actions, NetworkOperation operation, OperationState state, ServiceOperationException error = null): base(operation, state, error) {
      Actions = actions;
    }
  }

  public class SaveMediaSessionEventArgs: NetworkOperationEventArgs {
    public readonly IMediaSession Session;
    public readonly SaveMediaSessionActions Actions;

    public SaveMediaSessionEventArgs(IMediaSession session, SaveMediaSessionActions actions, NetworkOperation operation, OperationState state, ServiceOperationException error = null): base(operation, state, error) {
      Session = session;
      Actions = actions;
    }
  }

  public class MediaSessionUpdateEventArgs: NetworkOperationEventArgs {
    public readonly object Target;
    public readonly IMediaSession Session;
    public readonly SaveMediaSessionActions Actions;

    /// <summary>
    /// No network operation backs a session update, so the base gets null and OperationState.None,
    /// and State reports None.
    /// </summary>
    public MediaSessionUpdateEventArgs(IMediaSession session, SaveMediaSessionActions actions, object target): base(null, OperationState.None, null) {
      Target = target;
      Session = session;
      Actions = actions;
    }
  }

  public class MessagingOperationEventArgs: NetworkOperationEventArgs {
    private ServiceMessage FEventMessage;
    private ServiceMessage FReplyMessage;
    private ServiceMessage FRequestMessage;

    private PolicyRule FAppliedRule;
    public PolicyRule AppliedRule {
      get { return FAppliedRule; }
      set { FAppliedRule = value; }
    }

    /// <summary>
    /// Falls back from the event message to the reply, then to the request; for example, a
    /// request/reply pair with no event message returns the reply, and the result is null only when
    /// all three are null.
    /// </summary>
    public ServiceMessage EventMessage {
      get {
        if(FEventMessage == null) {
          if(FReplyMessage == null) {
            return FRequestMessage;
          } else {
            return FReplyMessage;
          }
        } else {
          return FEventMessage;
        }
      }
    }
    public ServiceMessage ReplyMessage {
      get { return FReplyMessage; }
    }
    public ServiceMessage RequestMessage {
      get { return FRequestMessage; }
    }

    /// <summary>
    /// All three messages stay null here, so EventMessage returns null and callers must read the
    /// operation instead.
    /// </summary>
    public MessagingOperationEventArgs(NetworkOperation operation, ServiceOperationException error): base(operation, error) {
      FEventMessage = null;
    }
    public MessagingOperationEventArgs(ServiceMessage eventMessage): base(null, OperationState.None, null) {
      FEventMessage = eventMessage;
    }
    /// <summary>
    /// For a completed exchange with no operation; EventMessage yields replyMessage, or
    /// requestMessage if the reply is null.
    /// </summary>
    public MessagingOperationEventArgs(ServiceMessage requestMessage, ServiceMessage replyMessage): base(null, OperationState.None, null) {
      FReplyMessage = replyMessage;
      FRequestMessage = requestMessage;
    }
    public MessagingOperationEventArgs(ServiceMessage eventMessage, NetworkOperation operation, OperationState state, ServiceOperationException error): base(operation, state, error) {
      FEventMessage = eventMessage;
    }
    public MessagingOperationEventArgs(ServiceMessage requestMessage, ServiceMessage replyMessage, NetworkOperation operation, OperationState state, ServiceOperationException error = null): base(operation, state, error) {
      FReplyMessage = replyMessage;
      FRequestMessage = requestMessage;
    }
  }
}
