/*
 * Holds one messaging account: login and messages, privacy and timing settings, its contact groups
 * and contacts. It saves all of this to XML elements and loads it back. XObject and XSettings
 * carry the account itself, and GetXContacts and SetXContacts carry the contact list. SetXContacts
 * merges incoming groups and contacts into the in-memory lists, then calls EvalDefaultGroup to
 * choose a default group from the group names and from how many contacts each group holds.
 * Connection state, the communicator and the service driver are all reached through ServiceConfig,
 * so most live operations depend on that being set.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Custom;
using System.Runtime.Serialization;
using CoreTypes.Properties;

namespace CoreTypes
{
    [DataContract(Namespace = "CoreTypes")]
    public class Account : User
    {
        /// <summary>
        /// Cached settings element. The XSettings getter reuses it and rebuilds its attributes on
        /// each read; the XSettings setter replaces it or clears it to null.
        /// </summary>
        private XElement FXSettings;
        private ContactList FContacts = new ContactList();
        private AccountSettings FSettings = new AccountSettings();
        private List<ContactGroup> FGroups = new List<ContactGroup>();
        private bool FRememberPassword;
        /// <summary>
        /// Group name read from the DefaultGroup attribute by SetXContacts; EvalDefaultGroup
        /// matches it against group names.
        /// </summary>
        private string FDefaultGroupName;
        private ContactGroup FRootGroup;
        private ContactGroup FDefaultGroup;
        private ContactsState FContactsState;

        public bool IsValid
        {
            // Counts as valid only while the owning communicator's account collection contains
            // this instance.
            get { return Communicator.Accounts.Contains(this); }
        }
        public bool Connected
        {
            // False when no driver is reachable through ServiceConfig; otherwise the driver
            // decides.
            get { return ServiceDriver != null && ServiceDriver.IsConnected(this); }
        }
        public bool AutoLogon { get; set; }  // flag means this account is expected to connect automaticaly
        public string Password { get; set; }
        public string LoginEmail { get; set; }
        public String ServiceName
        {
            get { return ServiceConfig.Service.ServiceName; }
        }
        public String AwayMessage { get; set; }
        public int ContactsVersion { get; set; }

        public String StatusMessage
        {
            get
            {
                // The current status picks which message is read. A null message comes back as an
                // empty string, so callers never get null.
                string message = Status.IsAway() ? AwayMessage : PublicMessage;
                return message == null ? "" : message;
            }
            set
            {
                // Writes go to whichever message the current status selects, so setting this while
                // away leaves PublicMessage unchanged.
                if (Status.IsAway())
                    AwayMessage = value;
                else
                    PublicMessage = value;
            }        
        }
        public bool RememberPassword
        {
            get { return FRememberPassword; }
            set
            {
                FRememberPassword = value;
                // Turning the flag off also wipes the stored password, so it cannot be saved later
                // by XObject.
                if (!FRememberPassword)
                    Password = "";
            }
        }
        public override string LoginPrefix
        {
            get
            {
                // The service's prefix wins when a config exists; this prefix also builds contact
                // identifiers in SetXContacts.
                return ServiceConfig != null ? ServiceConfig.Service.LoginPrefix : base.LoginPrefix;
            }
        }
        public XElement XObject
        {
            get
            {
                XElement xAccount = new XElement("Account");
                xAccount.SetAttributeValue("Login", Login);
                xAccount.SetAttributeValue("Nickname", Nickname);
                xAccount.SetAttributeValue("Transport", ServiceConfig.TransportString);
                // CustomName is written only when it differs from Login, so an unchanged name is
                // not stored twice.
                if (Login != CustomName)
                    xAccount.SetAttributeValue("CustomName", CustomName);
                if (!String.IsNullOrEmpty(LoginEmail))
                    xAccount.SetAttributeValue("LoginEmail", LoginEmail);
                if (!String.IsNullOrEmpty(PublicMessage))
                    xAccount.SetAttributeValue("PublicMessage", PublicMessage);
                if (!String.IsNullOrEmpty(AwayMessage))
                    xAccount.SetAttributeValue("AwayMessage", AwayMessage);
                xAccount.SetAttributeValue("AutoLogon", AutoLogon);
                // The password is stored only when remembering is on and a value exists.
                if (RememberPassword && !String.IsNullOrEmpty(Password))
                    xAccount.SetAttributeValue("Password", Password);

                // Reading XSettings rebuilds its attributes from FSettings. It is attached only if
                // at least one setting differs from its default, so an all-default account writes
                // no Settings child.
                if (XSettings.HasAttributes)
                    xAccount.Add(XSettings);
                return xAccount;
            }
            set
            {
                XAttribute xCN = value.Attribute("CustomName");
                XAttribute xLE = value.Attribute("LoginEmail");
                XAttribute xAM = value.Attribute("AwayMessage");
                XAttribute xPM = value.Attribute("PublicMessage");
                // The Greeting attribute is used as the public message only when PublicMessage is
                // absent.
                if (xPM == null)
                    xPM = value.Attribute("Greeting");

                if (xCN != null)
                    CustomName = (string)xCN;
                if (xLE != null)
                    LoginEmail = (string)xLE;
                if (xAM != null)
                    AwayMessage = (string)xAM;
                if (xPM != null)
                    PublicMessage = (string)xPM;
                if (value.Attribute("AutoLogon") != null)
                    AutoLogon = (bool)value.Attribute("AutoLogon");
                // A missing Password attribute yields null. RememberPassword then becomes false,
                // and its setter replaces the null with an empty string. A stored password instead
                // leaves both the value and the flag set.
                Password = (string)value.Attribute("Password");
                RememberPassword = Password != null;

                // A missing Settings child passes null, which the XSettings setter simply stores
                // without touching FSettings.
                XSettings = value.Element("Settings");
            }
        }
        public XElement XContacts
        {
            get { return GetXContacts(); }
        }
        public XElement XSettings
        {
            get
            {
                // The first read creates the element. Later reads strip the old attributes, so
                // settings that went back to their defaults do not linger.
                if (FXSettings == null)
                    FXSettings = new XElement("Settings");
                else
                    FXSettings.RemoveAttributes();

                // Each attribute is written only when it differs from the constructors' defaults:
                // None for rules, Online for startup status, negative timeouts and a zero logon
                // delay.
                if (FSettings.MyContactMessageRule != PolicyRule.None)
                    FXSettings.SetAttributeValue("MyContactMessageRule", FSettings.MyContactMessageRule.ToString());
                if (FSettings.MyContactInvitationRule != PolicyRule.None)
                    FXSettings.SetAttributeValue("MyContactInvitationRule", FSettings.MyContactInvitationRule.ToString());
                if (FSettings.VipContactInvitationRule != PolicyRule.None)
                    FXSettings.SetAttributeValue("VipContactInvitationRule", FSettings.VipContactInvitationRule.ToString());
                if (FSettings.UnknownUserMessageRule != PolicyRule.None)
                    FXSettings.SetAttributeValue("UnknownUserMessageRule", FSettings.UnknownUserMessageRule.ToString());
                if (FSettings.UnknownUserInvitationRule != PolicyRule.None)
                    FXSettings.SetAttributeValue("UnknownUserInvitationRule", FSettings.UnknownUserInvitationRule.ToString());

                if (FSettings.StartupStatus != StatusCodes.Online)
                    FXSettings.SetAttributeValue("StartupStatus", FSettings.StartupStatus.ToString());
                // The default of -1 means "not set". A value of 0 is still written, but LogonDelay
                // is written only when it is above zero.
                if (FSettings.AwayTimeout >= 0)
                    FXSettings.SetAttributeValue("AwayTimeout", FSettings.AwayTimeout);
                if (FSettings.LogonDelay > 0)
                    FXSettings.SetAttributeValue("LogonDelay", FSettings.LogonDelay);
                if (FSettings.NATimeout >= 0)
                    FXSettings.SetAttributeValue("NATimeout", FSettings.NATimeout);

                return FXSettings;
            }
            set
            {
                if (value != null)
                {
                    XAttribute xMCMR = value.Attribute("MyContactMessageRule");
                    XAttribute xMCIR = value.Attribute("MyContactInvitationRule");
                    XAttribute xVCIR = value.Attribute("VipContactInvitationRule");
                    XAttribute xUCMR = value.Attribute("UnknownUserMessageRule");
                    XAttribute xUCIR = value.Attribute("UnknownUserInvitationRule");

                    XAttribute xSS = value.Attribute("StartupStatus");
                    XAttribute xAT = value.Attribute("AwayTimeout");
                    XAttribute xLD = value.Attribute("LogonDelay");
                    XAttribute xNAT = value.Attribute("NATimeout");
                    // Attributes are applied in order. If a parse or int conversion throws, the
                    // values applied before it stay in FSettings, and the cached element is
                    // dropped instead of replaced.
                    try
                    {
                        if (xMCMR != null)
                            FSettings.MyContactMessageRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)xMCMR, true);
                        if (xMCIR != null)
                            FSettings.MyContactInvitationRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)xMCIR, true);
                        if (xVCIR != null)
                            FSettings.VipContactInvitationRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)xVCIR, true);
                        if (xUCMR != null)
                            FSettings.UnknownUserMessageRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)xUCMR, true);
                        if (xUCIR != null)
                            FSettings.UnknownUserInvitationRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)xUCIR, true);

                        if (xSS != null)
                            FSettings.StartupStatus = (StatusCodes)Enum.Parse(typeof(StatusCodes), (string)xSS, true);
                        if (xAT != null)
                            FSettings.AwayTimeout = (int)xAT;
                        if (xLD != null)
                            FSettings.LogonDelay = (int)xLD;
                        if (xNAT != null)
                            FSettings.NATimeout = (int)xNAT;
                    }
                    catch
                    {
                        FXSettings = null;
                        return;
                    }
                }
                // Reached for a null value too, which clears the cache so the next read builds a
                // fresh element.
                FXSettings = value;
            }
        }
        public Contact[] Contacts
        {
            // Returns a copy, so callers can iterate while the account adds or removes contacts.
            get { return FContacts.ToArray(); }
        }
        public ContactGroup[] Groups
        {
            get { return FGroups.ToArray(); }
        }
        public ContactGroup RootGroup
        {
            get { return FRootGroup; }
        }
        public AccountSettings Settings
        {
            get { return FSettings; }
            set { FSettings = value; }
        }        
        public ContactGroup DefaultGroup
        {
            get { return FDefaultGroup; }
            private set 
            {
                // The group is assigned first and then registered unless it is already listed or
                // is the root group. The constructors pass RootGroup, so FGroups starts empty.
                FDefaultGroup = value;
                if (!FGroups.Contains(value) && value != FRootGroup)
                    AddGroup(value);
            }
        }
        public ContactsState ContactsState
        {
            get { return FContactsState; }
            set { FContactsState = value; }
        }

        internal IBaseCommunicator Communicator
        {
            get { return ServiceConfig == null ? null : ServiceConfig.Service.Driver.Communicator; }
        }

        /// <summary>
        /// Picks the default group from non-system groups only. It first looks for a name match
        /// against FDefaultGroupName, then falls back as described below; it writes FDefaultGroup
        /// directly except when it has to create a group.
        /// </summary>
        internal void EvalDefaultGroup()
        {
            IEnumerable<ContactGroup> groups;
            // A lazy query over FGroups, so the sort below changes what ElementAt(0) returns.
            groups = FGroups.Where(g => !g.IsSystem);
            // A group matches when, ignoring case, its name contains the SubstrBefore(" ") part of
            // the stored name, or the stored name contains that part of the group's name. The
            // first match in list order wins.
            FDefaultGroup = String.IsNullOrEmpty(FDefaultGroupName) ? null : 
                groups.FirstOrDefault(g => g.Name.ToLower().Contains(FDefaultGroupName.SubstrBefore(" ").ToLower()) ||
                    FDefaultGroupName.ToLower().Contains(g.Name.SubstrBefore(" ").ToLower()));
            if (FDefaultGroup == null)
            {
                // With no user groups, a new group is created only while connected. It goes
                // through the DefaultGroup setter so it is also added to FGroups; offline, the
                // default stays null.
                if (groups.Count() == 0)
                {
                    if (Connected)
                        DefaultGroup = Communicator.AddContactGroup(Resources.S_General_contacts, null, this);
                }
                else
                {
                    // Sorts in descending order of member count. For example, group A with 3
                    // contacts and group B with 5 compare as 5 - 3 = 2 > 0, so B comes first and
                    // becomes the default.
                    if (groups.Count() > 1)  // look for group used by most contacts
                        FGroups.Sort((g1, g2) => FContacts.Count(c => c.Groups.Contains(g2)) - FContacts.Count(c => c.Groups.Contains(g1)));
                    FDefaultGroup = groups.ElementAt(0);
                }
            }
        }
        internal void AddGroup(ContactGroup group)
        {
            // Groups belong to exactly one account; adding another account's group throws before
            // the list changes.
            if (group.Owner != this)
                throw new InvalidOperationException("Cannot add group from another account.");
            FGroups.Add(group);
        }
        internal Contact AddContact(string id, string nick, string customName, ContactGroup group, bool myInitiative)
        {
            Contact contact = new Contact(this, id, nick, customName, group);
            // A contact with no group is placed in the current default group, which may be null if
            // none has been chosen yet.
            if (group == null)
                contact.Group = DefaultGroup;
            // Contacts the user did not add are flagged unknown, and IsUnknownContact reports this
            // flag.
            contact.IsUnknownPerson = !myInitiative;
            FContacts.Add(contact);
            return contact;
        }

        public XElement GetXContacts()  // used to store contacts into local file
        {
            // Returns null when there are no contacts and no groups, so nothing is written for an
            // empty account.
            if (FContacts.Count > 0 || FGroups.Count > 0)
            {
                XElement xContacts = new XElement("Contacts");
                xContacts.SetAttributeValue("Owner", Identifier);
                xContacts.SetAttributeValue("Version", ContactsVersion);
                // The default group is stored by name, and SetXContacts reads it back into
                // FDefaultGroupName.
                if (FDefaultGroup != null)
                    xContacts.SetAttributeValue("DefaultGroup", FDefaultGroup.Name);
                // Top-level user groups are written first, so that child groups in the next loop
                // can find their parent element.
                foreach (ContactGroup group in FGroups.Where(g => !g.IsSystem && String.IsNullOrEmpty(g.ParentName)))
                    xContacts.Add(group.XObject);
                foreach (ContactGroup group in FGroups.Where(g => !g.IsSystem && !String.IsNullOrEmpty(g.ParentName)))
                {
                    // A child nests under the first Group element anywhere in the tree with its
                    // parent's name. If the parent has not been written yet, for example a system
                    // group or a child listed later, the child goes to the top level.
                    XElement xGroup = xContacts.Descendants("Group").FirstOrDefault(x => (string)x.Attribute("Name") == group.ParentName);
                    if (xGroup != null)
                        xGroup.Add(group.XObject);
                    else
                        xContacts.Add(group.XObject);
                }
                foreach (Contact contact in FContacts)
                    xContacts.Add(contact.XObject);
                                
                return xContacts;
            }
            return null;                         
        }
        public void ClearLocalContacts()
        {
                // Iterates a snapshot array, so removing items does not alter the collection being
                // walked. Contacts become local when a remote load in SetXContacts leaves them
                // out.
                foreach (Contact contact in FContacts.ToArray())
                    if (contact.IsLocal)
                        FContacts.Remove(contact);
        }
        public bool IsContact(User user)
        {
            return user is Contact && FContacts.Contains((Contact)user);
        }
        public bool IsContact(string identifier)
        {
            return FContacts.Contains(identifier);
        }
        public void BlockContact(Contact contact)
        {
            // Settings is read, changed and assigned back, so the change always goes through the
            // Settings setter.
            ContactSettings settings = contact.Settings;
            settings.MessageRule = PolicyRule.Block;
            settings.InvitationRule = PolicyRule.Block;                
            settings.VisibilityRule = PolicyRule.Block; 
            contact.Settings = settings;            
        }
        public void RemoveGroup(ContactGroup group)
        {
            // Membership is removed from every contact before the group itself is dropped, so no
            // contact keeps a reference to it.
            foreach (Contact contact in FContacts)
                contact.Groups.Remove(group);
            FGroups.Remove(group);
        }
        public bool IsVipContact(string identifier)
        {
            Contact contact = GetContact(identifier);
            if (contact == null)
                return false;
            ContactSettings settings = contact.Settings;
            // Any single Allow rule is enough to make a contact VIP; an identifier with no contact
            // is never VIP.
            return (settings.MessageRule == PolicyRule.Allow ||
                    settings.InvitationRule == PolicyRule.Allow ||
                    settings.VisibilityRule == PolicyRule.Allow);
        }
        public Contact GetContact(string identifier)
        {
            return FContacts.GetItemById(identifier);
        }
        public bool IsUnknownContact(string identifier)
        {
            Contact contact = GetContact(identifier);
            // An identifier with no contact counts as unknown, just like a contact flagged as an
            // unknown person.
            return contact == null || contact.IsUnknownPerson;
        }
        public IEnumerable<Contact> OnlineContacts
        {
            get
            {
                // Evaluated lazily on each enumeration; any status other than Offline counts as
                // online.
                return FContacts.Where(contact => contact.Status.Value != StatusCodes.Offline);
            }
        }
        public IEnumerable<Contact> ActiveContacts
        {
            get
            {
                // A contact must be visible and have no Deny or Block visibility rule.
                return FContacts.Where(contact => contact.Visible && !IsBlockedContact(contact.Identifier, PrivacyType.BlockVisibility));
            }
        }

        /// <summary>
        /// Merges a contacts element into the account. When remote is true, the element is treated
        /// as the full list, and any existing contact missing from it is marked local.
        /// </summary>
        public void SetXContacts(XElement xml, bool remote)
        {    
            // Descendants finds nested groups and contacts too, not only direct children.
            IEnumerable<XElement> xGroups = xml.Descendants("Group");
            IEnumerable<XElement> xContacts = xml.Descendants("Contact");
            XAttribute xVersion = xml.Attribute("Version");
            XAttribute xDefault = xml.Attribute("DefaultGroup");

            if (xVersion != null)
                ContactsVersion = (int)xVersion;
            if (xDefault != null)
                FDefaultGroupName = (string)xDefault;

            // A group is added only when no group of the same name exists yet, so repeated loads
            // do not duplicate groups.
            foreach (XElement xGroup in xGroups)
                if (FGroups.Count(g => g.Name == (string)xGroup.Attribute("Name")) == 0)
                    FGroups.Add(new ContactGroup(this, xGroup, 0, false));
            // Runs once before contacts are merged, then again afterwards, so the second pass can
            // rank groups by the new memberships.
            EvalDefaultGroup();

            // remote contact list cleanup
            List<Contact> currentContacts = null;
            if (remote)
                currentContacts = new List<Contact>();

            foreach (XElement xContact in xContacts)
            {
                // Identifiers are LoginPrefix, a colon and the stored Login; for example, prefix p
                // and Login bob give p:bob.
                string identifier = LoginPrefix + ":" + (string)xContact.Attribute("Login");
                Contact contact = FContacts.GetItemById(identifier);
                // New identifiers create contacts, and known ones are updated in place so existing
                // references stay valid.
                if (contact == null)
                    FContacts.Add(contact = new Contact(this, identifier, xContact));
                else
                    contact.XObject = xContact;
                if (remote)
                    currentContacts.Add(contact);                
            }
            
            // remote contact list cleanup part 2
            if (remote) 
                foreach (Contact contact in FContacts.Except(currentContacts))
                    contact.IsLocal = true;

            EvalDefaultGroup();
        }
        public void RemoveContact(Contact contact, bool block)
        {
            // Contacts of other accounts, and non-contacts, are ignored silently.
            if (!IsContact(contact))
                return;
            FContacts.Remove(contact);
            if (block)
                BlockContact(contact);
            // exit all sessions
            foreach (IMediaSession session in contact.MediaSessions.ToArray())
                session.RemoveParticipant(contact);
            // The owner is cleared last, after blocking and leaving sessions, which still run
            // while the contact is attached to this account.
            contact.Owner = null;
        }
        public void MoveContact(Contact contact, ContactGroup group)
        {
            if (!IsContact(contact))
                return;
            // Moving is allowed only for a contact in at most one group, because setting Group
            // replaces membership with a single group.
            if (contact.Groups.Count > 1)
                throw new InvalidOperationException(Resources.S_This_contact_exist_in_more_than_one_group);
            contact.Group = group;
        }

        public bool IsBlockedContact(String identifier, PrivacyType type)
        {
            Contact contact = GetContact(identifier);
            if (contact == null)
                return false;
            ContactSettings settings = contact.Settings;
            int count = 0;
            // PrivacyType.None checks all three rules; otherwise only the flags set in type are
            // checked. For example, BlockMessage with MessageRule Deny gives true.
            if (type == PrivacyType.None || (type & PrivacyType.BlockInvitation) == PrivacyType.BlockInvitation)
                if (settings.InvitationRule == PolicyRule.Deny || settings.InvitationRule == PolicyRule.Block)
                    count++;
            if (type == PrivacyType.None || (type & PrivacyType.BlockMessage) == PrivacyType.BlockMessage)
                if (settings.MessageRule == PolicyRule.Deny || settings.MessageRule == PolicyRule.Block)
                    count++;
            if (type == PrivacyType.None || (type & PrivacyType.BlockVisibility) == PrivacyType.BlockVisibility)
                if (settings.VisibilityRule == PolicyRule.Deny || settings.VisibilityRule == PolicyRule.Block)
                    count++;
            // Any single Deny or Block rule among the checked kinds is enough; an unknown
            // identifier is never blocked.
            return (count > 0);
        }
        public override ServiceConfig ServiceConfig
        {
            get { return base.ServiceConfig; }
            set 
            { 
                // A null config is ignored, so the current config stays in place.
                if (value == null)
                    return;
                // The config may be replaced only with one for the same service; switching service
                // throws.
                if (ServiceConfig != null && ServiceConfig.Service != value.Service)
                    throw new InvalidOperationException("Changing user service is not allowed.");
                base.ServiceConfig = value; 
            }
        }
        public CommunicationServiceObjectBase ServiceDriver
        {
            get { return ServiceConfig == null ? null : ServiceConfig.Service.Driver; }
        }
        public Account(string identifier, string nick, ServiceConfig config)
            : base(identifier, nick)
        {
            // This constructor refuses a null config. The XML constructor below does not check for
            // one.
            if (config == null)
                throw new Exception(Resources.S_Account_can_not_be_created_with_empty_configuration);
            // The base property is set directly, skipping the same-service check, since no earlier
            // config exists.
            base.ServiceConfig = config;
            AutoLogon = true;
            RememberPassword = true;
            Status = CoreTypes.Status.AutoOffline;
            // The root group is built for this account but never added to FGroups, so it is
            // excluded from saving and from the default-group search.
            FRootGroup = new ContactGroup(Resources.S_All_contacts, null, this, true, 0, true);
            DefaultGroup = RootGroup;
            // These defaults match the "not set" values that the XSettings getter skips, so a new
            // account writes no Settings attributes.
            FSettings.NATimeout = -1;
            FSettings.LogonDelay = 0;
            FSettings.AwayTimeout = -1;
            FSettings.StartupStatus = StatusCodes.Online;
            FSettings.MyContactMessageRule = PolicyRule.None;
            FSettings.MyContactInvitationRule = PolicyRule.None;
            FSettings.VipContactInvitationRule = PolicyRule.None;
            FSettings.UnknownUserMessageRule = PolicyRule.None;
            FSettings.UnknownUserInvitationRule = PolicyRule.None;
        }
        public Account(string identifier, XElement xObject, ServiceConfig config)
            : base(identifier, (string)xObject.Attribute("Nickname"))
        {
            base.ServiceConfig = config;
            AutoLogon = true;
            RememberPassword = true;
            Status = CoreTypes.Status.AutoOffline;
            FRootGroup = new ContactGroup(Resources.S_All_contacts, null, this, true, 0, true);
            DefaultGroup = RootGroup;
            FSettings.NATimeout = -1;
            FSettings.LogonDelay = 0;
            FSettings.AwayTimeout = -1;
            FSettings.StartupStatus = StatusCodes.Online;
            FSettings.MyContactMessageRule = PolicyRule.None;
            FSettings.MyContactInvitationRule = PolicyRule.None;
            FSettings.VipContactInvitationRule = PolicyRule.None;
            FSettings.UnknownUserMessageRule = PolicyRule.None;
            FSettings.UnknownUserInvitationRule = PolicyRule.None;
            // Defaults are applied first and the stored XML last, so any attribute present in the
            // element overrides them.
            XObject = xObject;            
        }
    }
}
