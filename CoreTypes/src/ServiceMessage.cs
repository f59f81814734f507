/*
 * Base message passed between interface modules and services: sender, recipients, action, result,
 * information text, channel Gsid and four optional timestamps. It has two persisted forms: binary
 * serialization, through GetObjectData and the protected constructor, and a Message XML element
 * through XObject. Create reads the XML Action attribute and chooses ChatMessage,
 * PresenceNotification, SessionInvitation or this class. A process-wide counter gives each
 * initialized message a LocalId, while deserialized messages start at -1 so that LocalId can be
 * assigned once later. Recipient and Recipients share one string list, which the Recipient setter
 * keeps in sync, and acknowledgement state is held in AckCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;
using System.Custom;

namespace CoreTypes
{
    /// <summary>
    /// Represents message that is being handled by interface modules and services.
    /// <para/>
    /// In Network Communications basis message is a piece of information that is being 
    /// transmitted by client programs to server (and vice versa). Each message includes 
    /// special service information like sender address, recipient address, date/time etc.
    /// </summary>
    [Serializable]
	public class ServiceMessage : ISerializable
	{
	    /// <summary>
	    /// Shared by all instances; each Initialize call takes the current value and increments it,
	    /// so ids start at 0.
	    /// </summary>
	    private static int FNextId;

        protected int FSyncId;
        protected int FLocalId;
        /// <summary>
        /// Stays -1 until known. It is written as "Id" only when non-negative, and it is filled
        /// from the first LocalId assignment while still unset.
        /// </summary>
        protected int FOriginalId;
        protected int FOperationId;
        protected int FResult;

        protected string FGsid;
        protected int FAckCount;

        /// <summary>
        /// Set by the Result setter or by a deserialized Result entry; only then is Result
        /// serialized, even when it is 0.
        /// </summary>
        protected bool FAddResult;
        protected string FInformation;
        protected IntPtr FTag;

        protected User FSender;
        protected User FRecipient;
        protected ServiceActions FAction;

        protected ServiceInfo FServiceInfo;
        protected ContentType FContentType;
        protected List<string> FRecipients;
        protected IMediaSession FMediaSession;
        protected List<string> FHiddenRecipients;

        private void Initialize()
        {
            // Runs from every constructor except the deserializing one, and again from the XObject
            // setter, so parsing XML also takes a fresh LocalId.
            FLocalId = FNextId++;
            FOriginalId = -1;
            FOperationId = 0;
            FAction = ServiceActions.NONE;
            // Both lists are created here; the Recipient, Recipients and HiddenRecipients members
            // depend on them being non-null.
            FRecipients = new List<string>();
            FHiddenRecipients = new List<string>();
            TsLocal = null;
            TsRemote = null;
            TsServerIn = null;
            TsServerOut = null;
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object
        /// </summary>
        /// <param name="info">The target SerializationInfo to populate.</param>
        /// <param name="context">The destination context of the serialization.</param>
    	[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The action is written as its enum name, and sender and recipient as strings; the
            // reading constructor rebuilds them with Enum.Parse and new User(...).
            info.AddValue("Action", FAction.ToString());
            if (FSender != null)    info.AddValue("Sender", FSender.ToString());
            if (FRecipient != null) info.AddValue("Recipient", FRecipient.ToString());
            // Empty lists are left out; the reading constructor then creates empty ones.
            if (FRecipients != null && FRecipients.Count > 0)
                info.AddValue("Recipients", FRecipients);
            if (FHiddenRecipients != null && FHiddenRecipients.Count > 0)
                info.AddValue("HiddenRecipients", FHiddenRecipients);
            if (!String.IsNullOrEmpty(FInformation))
                info.AddValue("Information", FInformation);
            if (FOperationId != 0) info.AddValue("OperationId", FOperationId);
            if (!String.IsNullOrEmpty(FGsid)) info.AddValue("Gsid", FGsid);
            if (FOriginalId >= 0) info.AddValue("Id", FOriginalId);
            if (FAddResult) info.AddValue("Result", FResult);
            // Timestamps are written in UTC round-trip format. The local send time is written as
            // "UserTime", which the reading side loads into TsRemote; TsRemote itself is not
            // written.
            if (TsLocal != null)
                info.AddValue("UserTime", TsLocal.Value.ToUniversalTime().ToString("O"));
            if (TsServerIn != null)
                info.AddValue("ServerInTime", TsServerIn.Value.ToUniversalTime().ToString("O"));
            if (TsServerOut != null)
                info.AddValue("ServerOutTime", TsServerOut.Value.ToUniversalTime().ToString("O"));
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServiceMessage class.
        /// </summary>
        public ServiceMessage() 
        {
            Initialize();

        }

        public ServiceMessage(XElement xMessage)
        {
            XObject = xMessage;
        }

        public ServiceMessage(IMediaSession session)
        {
            Initialize();
            FMediaSession = session;

            // The session must be non-null. Recipients comes from the session's users, and
            // Recipient falls back to the sender when there are none; its setter keeps it in the
            // list.
            FSender = session.Account;
            var recipients = session.Recipients;
            Recipients = recipients.Select(user => user.ToString());
            Recipient = recipients.Count > 0 ? recipients[0] : FSender;

            if (!session.IsPersonal)
                FGsid = session.Gsid;
        }

        public ServiceMessage(User sender, IEnumerable<string> recipients)
        {
            Initialize();

            Sender = sender;
            // recipients must be non-null; the setter copies its strings into the list that
            // Initialize created.
            Recipients = recipients;
        }

        /// <summary>
        /// Initializes a new instance of the ServiceMessage class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
    	protected ServiceMessage(SerializationInfo info, StreamingContext context)
        {
            // -1 lets LocalId be assigned once after deserialization; an absent "Id" leaves the
            // original id unset, so that assignment sets it too.
            FLocalId = -1;
            FOriginalId = -1;
            // Entries are matched by name, so absent ones keep the defaults set above. The action
            // name is parsed case-sensitively, and the times are adjusted to UTC, with the
            // sender's UserTime stored as TsRemote.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if (enumerator.Name == "Gsid")
                    FGsid = enumerator.Value.ToString();
                else if (enumerator.Name == "Id")
                    FOriginalId = (int)enumerator.Value;
                else if (enumerator.Name == "OperationId")
                    FOperationId = (int)enumerator.Value;
                else if (enumerator.Name == "Information")
                    FInformation = enumerator.Value.ToString();
                else if (enumerator.Name == "Sender")
                    FSender = new User(enumerator.Value.ToString());
                else if (enumerator.Name == "Recipient")
                    FRecipient = new User(enumerator.Value.ToString());
                else if (enumerator.Name == "Recipients")
                    FRecipients = (List<string>)info.GetValue("Recipients", typeof(List<string>));
                else if (enumerator.Name == "HiddenRecipients")
                    FHiddenRecipients = (List<string>)info.GetValue("HiddenRecipients", typeof(List<string>));
                else if (enumerator.Name == "Result")
                {
                    FResult = (int)enumerator.Value;
                    FAddResult = true;
                }
                else if (enumerator.Name == "Action")
                    FAction = (ServiceActions)Enum.Parse(typeof(ServiceActions), (string)enumerator.Value);
                else if (enumerator.Name == "UserTime")
                    TsRemote = DateTime.Parse(enumerator.Value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                else if (enumerator.Name == "ServerInTime")
                    TsServerIn = DateTime.Parse(enumerator.Value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                else if (enumerator.Name == "ServerOutTime")
                    TsServerOut = DateTime.Parse(enumerator.Value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            }

            // Guarantees non-null lists, as Initialize does for the other constructors.
            if (FRecipients == null)
                FRecipients = new List<string>();

            if (FHiddenRecipients == null)
                FHiddenRecipients = new List<string>();
        }

        public ServiceMessage(ServiceActions action, ServiceInfo serviceInfo, int operationId, 
            User sender, User recipient, int result, string information)
        {
            Initialize();
            FAction = action;
            Sender = sender;
            // Goes through the Result setter, so the result is always serialized, even when it is
            // 0.
            Result = result;
            // A null recipient leaves the list empty; otherwise the setter adds it to Recipients.
            Recipient = recipient;
            Information = information;
            FServiceInfo = serviceInfo;
            FOperationId = operationId;
        }

        #endregion

        #region Message Factory

        public static ServiceMessage Create(XElement xMessage)
        {
            XAttribute xAction = xMessage.Attribute("Action");
            // Without an Action attribute a plain ServiceMessage is built; a name that is not a
            // ServiceActions member makes Enum.Parse throw.
            ServiceActions action = (xAction == null) ? ServiceActions.NONE :
                (ServiceActions)Enum.Parse(typeof(ServiceActions), (string)xAction);


            switch (action)
            {
                case ServiceActions.TXTMSG: 
                    return new ChatMessage(xMessage);
                case ServiceActions.STATUS:
                    return new PresenceNotification(xMessage);
                case ServiceActions.SESSIONREQ:
                    return new SessionInvitation(xMessage);

                default:
                    return new ServiceMessage(xMessage);
            }
        }

        #endregion

	    public int SyncId
	    {
	        get { return FSyncId; }
	        set { FSyncId = value; }
	    }

	    public int LocalId
        {
            get { return FLocalId; }
            set
            {
                // A message without an original id takes this value as its original id as well,
                // before the once-only check.
                if (FOriginalId < 0)
                    FOriginalId = value;

                // Messages built normally already hold a LocalId of 0 or more from Initialize, so
                // for them this throws. Only a deserialized message, which starts at -1, accepts
                // one assignment; a second assignment throws.
                if (FLocalId < 0)
                    FLocalId = value;
                else
                    throw new Exception("Message Id can be assigned only once.");
            }
        }

        public int OriginalId
        {
            get { return FOriginalId; }
        }

        /// <summary>
        /// Gets/sets the operation identifier.
        /// </summary>
        public int OperationId
        {
            get { return FOperationId; }
            set { FOperationId = value; }
        }

        /// <summary>
        /// Gets/sets tag object.
        /// </summary>
        public IntPtr Tag
        {
            get { return FTag; }
            set { FTag = value; }
        }

        /// <summary>
        /// Gets/sets an operation result code.
        /// </summary>
        public int Result
        {
            get { return FResult; }
            set
            {
                FResult = value;
                FAddResult = true;
            }
        }

        /// <summary>
        /// Gets/sets a GSID of the message channel.
        /// </summary>
        public string Gsid
        {
            get { return FGsid; }
            set { FGsid = value; }
        }

        /// <summary>
        /// Gets/sets a count of recipients that already have received the message.
        /// </summary>
        public int AckCount
        {
            get { return FAckCount; }
            set
            {
                // Negative counts are clamped to 0, so the -1 marker can only be set through
                // NoAcknowledges.
                if (value < 0) value = 0;
                FAckCount = value;
            }
        }

        /// <summary>
        /// Gets whether the message is incoming one.
        /// </summary>
        public bool IsIncoming
        {
            // Both flags depend only on the runtime type of the sender, so a sender of any other
            // type makes both false.
            get { return FSender is Contact; }
        }

        /// <summary>
        /// Gets whether the message is outgoing one.
        /// </summary>
        public bool IsOutgoing
        {
            get { return FSender is Account; }
        }

        /// <summary>
        /// Gets/sets the information.
        /// </summary>
        public string Information
        {
            get { return FInformation; }
            set { FInformation = value; }
        }

        /// <summary>
        /// Gets whether the message was sent to all recipients with a few requests.
        /// </summary>
        public bool NoAcknowledges
        {
            get { return FAckCount < 0; }
            set
            {
                // True marks the message with a count of -1; false clears that mark.
                FAckCount = value ? -1 : Math.Max(FAckCount, 0);
            }
        }

        /// <summary>
        /// Gets whether the message was sent to all recipients by one request.
        /// </summary>
        public bool IsFullyAcknowledged
        {
            // Compares AckCount with the recipient count plus 2: with three recipients AckCount
            // must be exactly 5. The -1 NoAcknowledges marker never matches.
            get { return FAckCount == FRecipients.Count + 2; }
        }

        /// <summary>
        /// The base text is the Information field; ChatMessage overrides this with its own field.
        /// </summary>
        public virtual string Text
        {
            get { return FInformation; }
            set { FInformation = value; }
        }

        public ContentType ContentType
        {
            get { return FContentType; }
        }

        public virtual XElement XObject
        {
            get
            {
                // Needs a non-null Sender. Recipients are joined with ", " and split back on ','
                // or ';' and trimmed, so "a, b" reads back as "a" and "b".
                XElement xMsg = new XElement("Message");
                xMsg.SetAttributeValue("Gsid", Gsid);
                xMsg.SetAttributeValue("Action", Action.ToString());
                xMsg.SetAttributeValue("Sender", Sender.ToString());
                xMsg.SetAttributeValue("Recipients", Recipients.Join(", "));
                if (TsLocal != null)
                    xMsg.SetAttributeValue("LocalTime", TsLocal.Value.ToUniversalTime().ToString("O"));
                if (TsRemote != null)
                    xMsg.SetAttributeValue("UserTime", TsRemote.Value.ToUniversalTime().ToString("O"));
                if (TsServerIn != null)
                    xMsg.SetAttributeValue("ServerInTime", TsServerIn.Value.ToUniversalTime().ToString("O"));
                if (TsServerOut != null)
                    xMsg.SetAttributeValue("ServerOutTime", TsServerOut.Value.ToUniversalTime().ToString("O"));
                // Result is always written; Gsid and Information are omitted when null, because
                // SetAttributeValue skips null values.
                xMsg.SetAttributeValue("Result", FResult.ToString());
                xMsg.SetAttributeValue("Information", Information);

                return xMsg;
            }
            protected internal set
            {
                if (value == null)
                    return;
                
                // Reinitializing resets action, recipients and timestamps and takes a new LocalId
                // before the attributes are read.
                Initialize();

                XAttribute xGsid = value.Attribute("Gsid");
                XAttribute xAction = value.Attribute("Action");
                XAttribute xResult = value.Attribute("Result");
                XAttribute xSender = value.Attribute("Sender");
                XAttribute xReciptn = value.Attribute("Recipients");
                XAttribute xInfo = value.Attribute("Information");
                XAttribute xLocal = value.Attribute("LocalTime");
                XAttribute xUser = value.Attribute("UserTime");
                XAttribute xServerIn = value.Attribute("ServerInTime");
                XAttribute xServerOut = value.Attribute("ServerOutTime");

                if (xGsid != null)   FGsid = (string)xGsid;
                // Result is assigned to the field directly, so FAddResult stays false and binary
                // serialization leaves it out.
                if (xResult != null) FResult = (int)xResult;
                if (xSender != null) FSender = new User((string)xSender);
                if (xInfo != null)   FInformation = (string)xInfo;

                if (xAction != null) 
                    FAction = (ServiceActions)Enum.Parse(typeof(ServiceActions), (string)xAction);
                if (xReciptn != null)
                {
                    // An empty attribute gives one empty entry; the first entry becomes Recipient.
                    FRecipients = xReciptn.Value.Split(new[] { ',', ';' }).Select(r => r.Trim()).ToList();
                    if (FRecipients.Count > 0)
                        FRecipient = new User(FRecipients[0]);
                }
                // LocalTime maps back to TsLocal and UserTime to TsRemote, which differs from
                // binary serialization.
                if (xLocal != null) TsLocal = (DateTime)xLocal;
                if (xUser != null) TsRemote = (DateTime)xUser;
                if (xServerIn != null) TsServerIn = (DateTime)xServerIn;
                if (xServerOut != null) TsServerOut = (DateTime)xServerOut;
            }
        }

        public IMediaSession MediaSession
        {
            get { return FMediaSession; }
            set
            {
                // Can be set only once: the same value or null is always accepted, but replacing
                // one session with another throws.
                if (FMediaSession == value) return;
                if (FMediaSession != null && value != null)
                    throw new Exception("MediaSession property is already set. It cannot be set more than one time.");

                FMediaSession = value; 
            }
        }

        public User Sender
        {
            get { return FSender; }
            set
            {
                // Throws only when the current sender is a Contact whose Owner still lists it as a
                // contact and the new value differs. Otherwise any sender, including null, is
                // accepted.
                if (FSender != null && FSender != value && FSender is Contact &&
                    (FSender as Contact).Owner != null &&
                    (FSender as Contact).Owner.IsContact(FSender))
                    throw new Exception("The sender of the message cannot be changed.");

                FSender = value;
            }
        }

        public User Recipient 
        { 
            get { return FRecipient; }
            set
            {
                FRecipient = value;
                if (value != null)
                {
                    // NOTE: to cut out DOMAIN name, reconstruct User
                    var recipient = value.ToString();
                    // The form built from Login alone is removed before the full form is added, so
                    // the list never holds both. When both strings are equal, the entry is removed
                    // and added again, so it moves to the end of the list.
                    var plainRecipient = new User(value.Login).ToString();
                    if (FRecipients.Contains(plainRecipient))
                        FRecipients.Remove(plainRecipient);
                    if (!FRecipients.Contains(recipient))
                        FRecipients.Add(recipient);
                }
            }
        }

        public string Header
        {
            // Sender's CustomName, a space, the local send time in full date/time pattern, then
            // the server-in time in brackets; with no sender and no times it is a single space.
            get { return (Sender == null ? "" : Sender.CustomName) + " " + 
                    (TsLocal.HasValue ? TsLocal.Value.ToLocalTime().ToString("F") : "") +
                    (TsServerIn.HasValue ? " [" + TsServerIn.Value.ToLocalTime().ToString("F") + "]" : ""); }
        }

        public ServiceActions Action 
        { 
            get { return FAction; }
            set { FAction = value; }
        }

        public ServiceInfo ServiceInfo
        {
            get { return FServiceInfo; }
            set { FServiceInfo = value; }
        }

        public IEnumerable<string> Recipients
        {
            // Returns a copy, so callers cannot change the list through it.
            get { return FRecipients.ToArray(); }
            set
            {
                // Replaces the contents in place; value must be non-null.
                FRecipients.Clear();
                foreach (string r in value) FRecipients.Add(r);
            }
        }

        public IEnumerable<string> HiddenRecipients
        {
            get { return FHiddenRecipients.ToArray(); }
            set
            {
                FHiddenRecipients.Clear();
                foreach (string r in value) FHiddenRecipients.Add(r);
            }
        }

        public DateTime? TsLocal { get; set; }
        public DateTime? TsRemote { get; set; }
        public DateTime? TsServerIn { get; set; }
        public DateTime? TsServerOut { get; set; }
        public DateTime TsActual
        {
            // Prefers the server receive time, then the local time, both converted to local time;
            // with neither it returns DateTime.MinValue.
            get { return TsServerIn != null ? TsServerIn.Value.ToLocalTime() :
                TsLocal != null ? TsLocal.Value.ToLocalTime() : DateTime.MinValue; }
        }

        internal void ClearRecipients()
        {
            // Also drops the single Recipient, which the Recipients setter does not do.
            FRecipient = null;
            FRecipients.Clear();
            FHiddenRecipients.Clear();
        }

        public override string ToString()
        {
            return Header;
        }
    }
}
