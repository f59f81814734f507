// Managed replacement of the native XMPP COM component that CydeRix declares: the objects the
// component hands out (contacts, vCards, chat rooms, services, identities, messages, search
// fields), replacing its [ComImport] coclasses. Interface members the replacement does not
// support throw NotSupportedException.
namespace CydeRix
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using stdole;

    public class XMPPContactClass : XMPPContact
    {
        private readonly solmenixXMPPComClass FOwner;
        private XMPPVCardClass FVCard;
        private string FNick;
        internal string FGroup = "";
        internal string FName = "";
        internal bool FAsk;
        internal SubscriptionsEnum FSubscription;
        internal StatusEnum FStatus = StatusEnum.Offline;
        internal string FStatusText;

        internal XMPPContactClass(solmenixXMPPComClass owner, string jid)
        {
            FOwner = owner;
            JID = jid;
        }

        public string JID { get; private set; }
        public string ServerName { get { return solmenixXMPPComClass.Bare(JID).Substring(JID.IndexOf('@') + 1); } }
        public SubscriptionsEnum Subscription { get { return FSubscription; } }
        /// <summary>
        /// Requested while our subscription request waits for an answer.
        /// </summary>
        public StatusEnum Status { get { return FStatus == StatusEnum.Offline && FAsk ? StatusEnum.Requested : FStatus; } }
        public string StatusText { get { return FStatusText ?? Status.ToString(); } }
        public XMPPVCard VCard { get { return FVCard ?? (FVCard = new XMPPVCardClass(FOwner, this)); } }

        /// <summary>
        /// The local nick: the roster name, else the user part of the JID, until set.
        /// </summary>
        public string Nick
        {
            get { return FNick ?? (FName != "" ? FName : JID.Substring(0, Math.Max(0, JID.IndexOf('@')))); }
            set { FNick = value; }
        }

        public string Name
        {
            get { return FName; }
            set { FName = value ?? ""; Save(); }
        }

        public string Group
        {
            get { return FGroup; }
            set { FGroup = value ?? ""; Save(); }
        }

        private void Save()
        {
            FOwner.SendIq("set", null, new XElement(solmenixXMPPComClass.NsRoster + "query", Item()), result =>
            {
                if (solmenixXMPPComClass.IsError(result))
                    FOwner.RaiseError(this, null, null, result);
            });
        }

        internal XElement Item()
        {
            var ns = solmenixXMPPComClass.NsRoster;
            return new XElement(ns + "item", new XAttribute("jid", JID), FName == "" ? null : new XAttribute("name", FName),
                FGroup.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(g => new XElement(ns + "group", g)));
        }

        public void Subscribe()
        {
            FOwner.Send(new XElement("presence", new XAttribute("to", JID), new XAttribute("type", "subscribe")));
        }

        /// <summary>
        /// Ends the subscription both ways: to the contact's presence and the contact's to ours.
        /// </summary>
        public void Unsubscribe()
        {
            FOwner.Send(new XElement("presence", new XAttribute("to", JID), new XAttribute("type", "unsubscribe")));
            FOwner.Send(new XElement("presence", new XAttribute("to", JID), new XAttribute("type", "unsubscribed")));
        }

        public void SendMessage(XMPPMessage Message)
        {
            FOwner.SendMessage(JID, Message);
        }

        public void Notify(ContactNotifyEnum NotifyID, object Data)
        {
            FOwner.Notify(JID, NotifyID, Data);
        }
    }

    /// <summary>
    /// The roster. Add and Remove change it on the server at once; the server's pushes update it.
    /// </summary>
    public class XMPPContactsClass : XMPPContacts
    {
        private readonly solmenixXMPPComClass FOwner;
        private readonly List<XMPPContactClass> FList = new List<XMPPContactClass>();

        internal XMPPContactsClass(solmenixXMPPComClass owner)
        {
            FOwner = owner;
        }

        public int Count { get { return FList.Count; } }

        public IEnumerator GetEnumerator()
        {
            return FList.ToList().GetEnumerator();
        }

        internal XMPPContactClass Find(string jid)
        {
            jid = solmenixXMPPComClass.Bare(jid).ToLower();
            return FList.FirstOrDefault(c => c.JID.ToLower() == jid);
        }

        internal void Update(XElement item)
        {
            var contact = Find((string)item.Attribute("jid"));
            if ((string)item.Attribute("subscription") == "remove")
            {
                FList.Remove(contact);
                return;
            }
            if (contact == null)
                FList.Add(contact = new XMPPContactClass(FOwner, (string)item.Attribute("jid")));
            contact.FName = (string)item.Attribute("name") ?? "";
            contact.FGroup = string.Join("|", item.Elements(solmenixXMPPComClass.NsRoster + "group").Select(g => g.Value));
            contact.FAsk = (string)item.Attribute("ask") == "subscribe";
            contact.FSubscription = (string)item.Attribute("subscription") == "both" ? SubscriptionsEnum.SubscriptionBoth
                : (string)item.Attribute("subscription") == "to" ? SubscriptionsEnum.SubscriptionTo
                : (string)item.Attribute("subscription") == "from" ? SubscriptionsEnum.SubscriptionFrom : SubscriptionsEnum.SubscriptionNone;
        }

        public XMPPContact Add(string Contact)
        {
            var contact = Find(Contact);
            if (contact != null)
                return contact;
            FList.Add(contact = new XMPPContactClass(FOwner, solmenixXMPPComClass.Bare(Contact)));
            contact.Group = "";
            return contact;
        }

        /// <summary>
        /// Contact is an XMPPContact or a JID.
        /// </summary>
        public void Remove(object Contact)
        {
            var contact = Find(Contact is XMPPContact ? ((XMPPContact)Contact).JID : (string)Contact);
            if (contact == null)
                return;
            FList.Remove(contact);
            FOwner.SendIq("set", null, new XElement(solmenixXMPPComClass.NsRoster + "query",
                new XElement(solmenixXMPPComClass.NsRoster + "item", new XAttribute("jid", contact.JID), new XAttribute("subscription", "remove"))), null);
        }

        public void RemoveAll()
        {
            foreach (var contact in FList.ToList())
                Remove(contact);
        }

        /// <summary>
        /// XEP-0055 against the directory Service (an XMPPService or its JID). A null Query asks
        /// for the search fields; a Query sends its filled fields. ContactSearchDone answers with
        /// the fields, or with the results: per user found a "jid" field, then its fields, all of
        /// Type VarReport.
        /// </summary>
        public void Search(object Service, XMPPVars Query)
        {
            var service = Service as XMPPService ?? Services().FirstOrDefault(s => s.JID == (string)Service) ?? new XMPPServiceClass((string)Service, "");
            var ns = solmenixXMPPComClass.NsSearch;
            var query = new XElement(ns + "query");
            if (Query != null)
                foreach (XMPPVar field in Query)
                    if (field.Type != VariableTypesEnum.VarLabel && field.Type != VariableTypesEnum.VarReport && !string.IsNullOrEmpty(field.Value))
                        query.Add(new XElement(ns + field.Name, field.Value));
            FOwner.SendIq(Query == null ? "get" : "set", service.JID, query, result =>
            {
                if (solmenixXMPPComClass.IsError(result))
                {
                    FOwner.RaiseError(null, null, service, result);
                    return;
                }
                var items = new XMPPVarsClass();
                // Only the fixed fields of XEP-0055 are read. A reply that answers with a
                // jabber:x:data form gives no items from that form, because its x element is in
                // another namespace and matches neither branch, whereas the standard allows data
                // forms here.
                foreach (var e in result.Elements(ns + "query").Elements())
                    if (e.Name.LocalName == "item")
                    {
                        items.FList.Add(new XMPPVarClass("jid", (string)e.Attribute("jid"), VariableTypesEnum.VarReport));
                        foreach (var f in e.Elements())
                            items.FList.Add(new XMPPVarClass(f.Name.LocalName, f.Value, VariableTypesEnum.VarReport));
                    } else if (e.Name.Namespace == ns)
                        items.FList.Add(new XMPPVarClass(e.Name.LocalName, e.Value, e.Name.LocalName == "instructions" ? VariableTypesEnum.VarLabel
                            : e.Name.LocalName == "key" ? VariableTypesEnum.VarHidden : VariableTypesEnum.VarString));
                FOwner.RaiseContactSearchDone(service, items);
            });
        }

        private IEnumerable<XMPPService> Services()
        {
            return FOwner.Services.Cast<XMPPService>();
        }
    }

    /// <summary>
    /// A vCard (vcard-temp): the account's own (contact null) or a contact's.
    /// </summary>
    public class XMPPVCardClass : XMPPVCard
    {
        private static readonly XNamespace Ns = solmenixXMPPComClass.NsVCard;
        private readonly solmenixXMPPComClass FOwner;
        private readonly XMPPContactClass FContact;
        private XElement FCard = new XElement(Ns + "vCard");

        internal XMPPVCardClass(solmenixXMPPComClass owner, XMPPContactClass contact)
        {
            FOwner = owner;
            FContact = contact;
        }

        public string NickName { get { return Get("NICKNAME"); } set { Set("NICKNAME", value); } }
        public string FullName { get { return Get("FN"); } set { Set("FN", value); } }
        public string Email { get { return Get("EMAIL USERID"); } set { Set("EMAIL USERID", value); } }
        public string URL { get { return Get("URL"); } set { Set("URL", value); } }
        public string Description { get { return Get("DESC"); } set { Set("DESC", value); } }
        public string HomeCity { get { return Get("ADR HOME LOCALITY"); } set { Set("ADR HOME LOCALITY", value); } }
        public string HomeCountry { get { return Get("ADR HOME CTRY"); } set { Set("ADR HOME CTRY", value); } }
        public string HomePhone { get { return Get("TEL HOME VOICE NUMBER"); } set { Set("TEL HOME VOICE NUMBER", value); } }
        public string HomeCellPhone { get { return Get("TEL HOME CELL NUMBER"); } set { Set("TEL HOME CELL NUMBER", value); } }
        public string WorkAddress { get { return Get("ADR WORK STREET"); } set { Set("ADR WORK STREET", value); } }
        public string WorkCity { get { return Get("ADR WORK LOCALITY"); } set { Set("ADR WORK LOCALITY", value); } }
        public string WorkCountry { get { return Get("ADR WORK CTRY"); } set { Set("ADR WORK CTRY", value); } }
        public string WorkPhone { get { return Get("TEL WORK VOICE NUMBER"); } set { Set("TEL WORK VOICE NUMBER", value); } }
        public string WorkCellPhone { get { return Get("TEL WORK CELL NUMBER"); } set { Set("TEL WORK CELL NUMBER", value); } }
        public string WorkFax { get { return Get("TEL WORK FAX NUMBER"); } set { Set("TEL WORK FAX NUMBER", value); } }
        public string OrganizationName { get { return Get("ORG ORGNAME"); } set { Set("ORG ORGNAME", value); } }
        public string OrganizationUnit { get { return Get("ORG ORGUNIT"); } set { Set("ORG ORGUNIT", value); } }

        public DateTime BirthDay
        {
            get
            {
                DateTime date;
                return DateTime.TryParseExact(Get("BDAY"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.FromOADate(0);
            }
            set { Set("BDAY", value == DateTime.FromOADate(0) ? "" : value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)); }
        }

        public IPictureDisp Photo
        {
            get
            {
                try
                {
                    return Get("PHOTO BINVAL") == "" ? null : new Picture(Convert.FromBase64String(Get("PHOTO BINVAL")), Get("PHOTO TYPE"));
                } catch (FormatException) { return null; }
            }
            set
            {
                FCard.Elements(Ns + "PHOTO").Remove();
                var picture = value as Picture;
                if (picture != null)
                    FCard.Add(new XElement(Ns + "PHOTO", new XElement(Ns + "TYPE", picture.Type), new XElement(Ns + "BINVAL", Convert.ToBase64String(picture.Data))));
            }
        }

        /// <summary>
        /// A field by path: the element, the type tags it must hold (HOME, WORK, CELL ...), the
        /// child holding the value.
        /// </summary>
        private XElement Find(string[] path, bool create)
        {
            var tags = path.Skip(1).Take(path.Length - 2).ToArray();
            var element = FCard.Elements(Ns + path[0]).FirstOrDefault(e => tags.All(t => e.Element(Ns + t) != null));
            if (element == null && create)
                FCard.Add(element = new XElement(Ns + path[0], tags.Select(t => new XElement(Ns + t))));
            return element;
        }

        private string Get(string path)
        {
            var parts = path.Split(' ');
            var element = Find(parts, false);
            if (element != null && parts.Length > 1)
                element = element.Element(Ns + parts[parts.Length - 1]);
            return element == null ? "" : element.Value;
        }

        private void Set(string path, string value)
        {
            var parts = path.Split(' ');
            if (string.IsNullOrEmpty(value) && Find(parts, false) == null)
                return;
            var element = Find(parts, true);
            if (parts.Length > 1)
                element.SetElementValue(Ns + parts[parts.Length - 1], value ?? "");
            else
                element.Value = value ?? "";
        }

        /// <summary>
        /// Asks the server for this card; VCardDetails (the contact, or null for the own card)
        /// follows, or Error. A user without a card (item-not-found) has an empty one.
        /// </summary>
        public void Receive()
        {
            FOwner.SendIq("get", FContact == null ? null : FContact.JID, new XElement(Ns + "vCard"), result =>
            {
                if (solmenixXMPPComClass.IsError(result) && solmenixXMPPComClass.Code(result) != 404)
                    FOwner.RaiseError(FContact, null, null, result);
                else
                {
                    FCard = result.Element(Ns + "vCard") ?? new XElement(Ns + "vCard");
                    FOwner.RaiseVCardDetails(FContact);
                }
            });
        }

        /// <summary>
        /// Stores this card as the account's own; a refusal raises Error.
        /// </summary>
        public void Send()
        {
            FOwner.SendIq("set", null, new XElement(FCard), result =>
            {
                if (solmenixXMPPComClass.IsError(result))
                    FOwner.RaiseError(null, null, null, result);
            });
        }

        public string ToXML(bool WithPhoto)
        {
            var card = new XElement(FCard);
            if (!WithPhoto)
                card.Elements(Ns + "PHOTO").Remove();
            return card.ToString(SaveOptions.DisableFormatting);
        }

        public void FromXml(string XmlData)
        {
            FCard = XElement.Parse(XmlData);
        }

        public void let_Photo(IPictureDisp pVal)
        {
            Photo = pVal;
        }

        public Array get_PhotoData()
        {
            var picture = Photo as Picture;
            return picture == null ? new byte[0] : picture.Data;
        }

        public void set_PhotoData(ref Array ret)
        {
            Photo = new Picture((byte[])ret, "image/png");
        }
    }

    public class XMPPChatRoomClass : XMPPChatRoom
    {
        private readonly solmenixXMPPComClass FOwner;
        private readonly Dictionary<string, XMPPContactClass> FOccupants = new Dictionary<string, XMPPContactClass>();
        internal string Nick;
        internal string Password;

        internal XMPPChatRoomClass(solmenixXMPPComClass owner, string name, string jid)
        {
            FOwner = owner;
            Name = name;
            JID = jid;
        }

        internal string Name { get; private set; }
        internal string JID { get; private set; }

        /// <summary>
        /// The occupant a room/nick JID stands for.
        /// </summary>
        internal XMPPContactClass Occupant(string jid)
        {
            XMPPContactClass occupant;
            if (!FOccupants.TryGetValue(jid, out occupant))
                FOccupants[jid] = occupant = new XMPPContactClass(FOwner, jid) { Nick = jid.Substring(jid.IndexOf('/') + 1) };
            return occupant;
        }

        /// <summary>
        /// Enters the room as room@service/Nick (XEP-0045).
        /// </summary>
        public void Join()
        {
            FOwner.Send(new XElement("presence", new XAttribute("to", JID + "/" + Nick),
                new XElement(solmenixXMPPComClass.NsMuc + "x", string.IsNullOrEmpty(Password) ? null : new XElement(solmenixXMPPComClass.NsMuc + "password", Password))));
        }

        public void Leave()
        {
            FOwner.Send(new XElement("presence", new XAttribute("to", JID + "/" + Nick), new XAttribute("type", "unavailable")));
        }

        public void SendMessage(XMPPMessage Message)
        {
            FOwner.Send(new XElement("message", new XAttribute("to", JID), new XAttribute("type", "groupchat"), new XElement("body", Message.Text)));
        }

        public void SetStatus(StatusEnum NewStatus, string Description) { throw new NotSupportedException(); }
        public void GetSettings() { throw new NotSupportedException(); }
        public void SaveSettings() { throw new NotSupportedException(); }
    }

    public class XMPPChatRoomsClass : XMPPChatRooms
    {
        private readonly solmenixXMPPComClass FOwner;
        private readonly List<XMPPChatRoomClass> FList = new List<XMPPChatRoomClass>();

        internal XMPPChatRoomsClass(solmenixXMPPComClass owner)
        {
            FOwner = owner;
        }

        /// <summary>
        /// The room by name or JID; null when there is none.
        /// </summary>
        public XMPPChatRoom get_Room(string Name)
        {
            return FList.FirstOrDefault(r => r.Name == Name || r.JID == solmenixXMPPComClass.Bare(Name).ToLower());
        }

        /// <summary>
        /// Service is the conference XMPPService or its JID; a null one is the first conference
        /// service discovered.
        /// </summary>
        public XMPPChatRoom Add(string Name, object Service)
        {
            var service = Service is XMPPService ? ((XMPPService)Service).JID : (string)Service;
            if (service == null)
                service = FOwner.get_ServicesFiltered(IdentityCategoryEnum.CatConference).Cast<XMPPService>().Select(s => s.JID).FirstOrDefault();
            if (service == null && Name.IndexOf('@') < 0)
                throw new ArgumentException("No conference service for room " + Name);
            var room = new XMPPChatRoomClass(FOwner, Name, (Name.IndexOf('@') < 0 ? Name + "@" + service : Name).ToLower());
            FList.Add(room);
            return room;
        }

        public void Join(string RoomName, string Nick, string Password, object Service)
        {
            var room = (XMPPChatRoomClass)(get_Room(RoomName) ?? Add(RoomName, Service));
            room.Nick = string.IsNullOrEmpty(Nick) ? FOwner.Login.Substring(0, FOwner.Login.IndexOf('@')) : Nick;
            room.Password = Password;
            room.Join();
        }

        public void Leave(object ID)
        {
            var room = ID as XMPPChatRoom ?? get_Room((string)ID);
            if (room != null)
                room.Leave();
        }

        public void Remove(object ChatRoom)
        {
            var room = ChatRoom as XMPPChatRoomClass ?? get_Room((string)ChatRoom) as XMPPChatRoomClass;
            if (room != null && room.Nick != null)
                room.Leave();
            FList.Remove(room);
        }

        public void RemoveAll()
        {
            foreach (var room in FList.ToList())
                Remove(room);
        }

        public void List(object Service) { throw new NotSupportedException(); }
    }

    public class XMPPServiceClass : XMPPService
    {
        internal readonly XMPPIdentitiesClass FIdentities = new XMPPIdentitiesClass();

        internal XMPPServiceClass(string jid, string name)
        {
            JID = jid;
            Name = name;
        }

        public string JID { get; private set; }
        internal string Name { get; private set; }
        public XMPPIdentities Identity { get { return FIdentities; } }

        public void Register() { throw new NotSupportedException(); }
        public void Unregister() { throw new NotSupportedException(); }
        public void RegisterInfo() { throw new NotSupportedException(); }
    }

    public class XMPPServicesClass : XMPPServices
    {
        private readonly solmenixXMPPComClass FOwner;
        internal readonly List<XMPPService> FList = new List<XMPPService>();

        internal XMPPServicesClass(solmenixXMPPComClass owner)
        {
            FOwner = owner;
        }

        public IEnumerator GetEnumerator()
        {
            return FList.ToList().GetEnumerator();
        }

        public XMPPService Add(string Service)
        {
            var service = new XMPPServiceClass(Service, "");
            FList.Add(service);
            return service;
        }

        public void Remove(object Service)
        {
            FList.RemoveAll(s => s == Service || s.JID == Service as string);
        }

        public void RemoveAll()
        {
            FList.Clear();
        }

        /// <summary>
        /// Lists the items of the server (disco#items) afresh; each raises ServiceStatusChange,
        /// Detailed after its disco#info has filled its identities.
        /// </summary>
        public void Discover(bool Detailed)
        {
            FList.Clear();
            FOwner.SendIq("get", FOwner.Domain, new XElement(solmenixXMPPComClass.NsDiscoItems + "query"), items =>
            {
                if (solmenixXMPPComClass.IsError(items))
                {
                    FOwner.RaiseError(null, null, null, items);
                    return;
                }
                foreach (var item in items.Descendants(solmenixXMPPComClass.NsDiscoItems + "item"))
                {
                    var service = new XMPPServiceClass((string)item.Attribute("jid"), (string)item.Attribute("name") ?? "");
                    FList.Add(service);
                    if (!Detailed)
                        FOwner.RaiseServiceStatusChange(service);
                    else
                        FOwner.SendIq("get", service.JID, new XElement(solmenixXMPPComClass.NsDiscoInfo + "query"), info =>
                        {
                            foreach (var identity in info.Descendants(solmenixXMPPComClass.NsDiscoInfo + "identity"))
                                service.FIdentities.FList.Add(new XMPPIdentityClass((string)identity.Attribute("category"),
                                    (string)identity.Attribute("type"), (string)identity.Attribute("name")));
                            FOwner.RaiseServiceStatusChange(service);
                        });
                }
            });
        }
    }

    public class XMPPIdentityClass : XMPPIdentity
    {
        internal XMPPIdentityClass(string category, string type, string name)
        {
            IdentityCategoryEnum value;
            Category = Enum.TryParse("Cat" + category, true, out value) ? value : IdentityCategoryEnum.CatUnknown;
            Type = type ?? "";
            Name = name ?? "";
        }

        public string Name { get; private set; }
        public IdentityCategoryEnum Category { get; private set; }
        public string Type { get; private set; }
    }

    public class XMPPIdentitiesClass : XMPPIdentities
    {
        internal readonly List<XMPPIdentity> FList = new List<XMPPIdentity>();

        public IEnumerator GetEnumerator()
        {
            return FList.GetEnumerator();
        }
    }

    public class XMPPMessageClass : XMPPMessage
    {
        internal int FErrorCode;
        internal string FErrorText = "";

        public MessageTypesEnum Type { get; set; }
        public string Text { get; set; }
        public int ErrorCode { get { return FErrorCode; } }
        public string ErrorText { get { return FErrorText; } }
    }

    public class XMPPVarClass : XMPPVar
    {
        internal XMPPVarClass(string name, string value, VariableTypesEnum type)
        {
            Name = name;
            Label = name;
            Value = value;
            Type = type;
        }

        public string Name { get; private set; }
        public string Label { get; private set; }
        public string Value { get; set; }
        public VariableTypesEnum Type { get; private set; }

        public string get_OptionValue(int Index) { throw new NotSupportedException(); }
        public void set_OptionValue(int Index, string pVal) { throw new NotSupportedException(); }
        public bool get_OptionSelected(int Index) { throw new NotSupportedException(); }
        public void set_OptionSelected(int Index, bool pVal) { throw new NotSupportedException(); }
        public string get_SubValue(int Index) { throw new NotSupportedException(); }
        public void set_SubValue(int Index, string pVal) { throw new NotSupportedException(); }
    }

    public class XMPPVarsClass : XMPPVars
    {
        internal readonly List<XMPPVar> FList = new List<XMPPVar>();

        public IEnumerator GetEnumerator()
        {
            return FList.ToList().GetEnumerator();
        }

        public XMPPVar Add(string Variable)
        {
            var field = new XMPPVarClass(Variable, "", VariableTypesEnum.VarString);
            FList.Add(field);
            return field;
        }

        public void Remove(object Variable)
        {
            FList.RemoveAll(v => v == Variable || v.Name == Variable as string);
        }

        public void RemoveAll()
        {
            FList.Clear();
        }

        public bool Show(string Title, object OwnerHwnd) { throw new NotSupportedException(); }
    }
}
