/*
 * Represents one contact in an account's contact list and converts it to and from a "Contact" XML
 * element. The XObject setter restores the names, flags, group membership and nested settings, and
 * it needs Owner, the settings object and the group list to be in place first, so the public
 * constructor assigns it last. The Status setter records whether the latest change was a sign-on
 * or a sign-off. Service name, config and driver are all read through the owning Account.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Design;

namespace CoreTypes
{
	[DataContract(Namespace = "CoreTypes")]
	public class Contact : User
	{
		Account FOwner;
		XElement FXSettings;
		ContactSettings FSettings;
		/// <summary>
		/// Set by the Status setter; true only when the latest change went from Offline to another
		/// status.
		/// </summary>
		bool signed_on;
		/// <summary>
		/// Set by the Status setter; true only when the latest change went from another status to
		/// Offline.
		/// </summary>
		bool signed_off;
		ServiceSession FServiceSession;
		MediaSessionSet FMediaSessions;
		/// <summary>
		/// The first entry is the contact's main group, as returned by Group.
		/// </summary>
		Collection<ContactGroup> FGroups;
	
		public bool Visible {get; internal set;}
		
		public bool IsLocal {get; internal set;}

		public bool SignedOn
		{
			get { return signed_on; }
			private set
			{
				signed_on = value;
			}
		}
		
		public bool SignedOff
		{
			get { return signed_off; }
			private set
			{
				signed_off = value;
			}
		}

		public ushort PeerPort { get; set; }
		
		public string PeerAddr { get; set; }
		
		public string ServiceName
		{
			get{return FOwner.ServiceName;}
		}

		public bool IsUnknownPerson {get; internal set;}
		
		public string StatusMessage 
		{get{return (this.Status.IsAway())? Status.ToShortString() : PublicMessage ?? "";} }

		public Account Owner
		{
			get { return FOwner; }
			internal set { FOwner = value; }
		}
		///<summary>Returns or modifies current contact status</summary>
		public override Status Status
		{
			set
			{
				// Both flags compare the current status with the new one, so they must be computed
				// before base.Status is assigned. Status equality checks only the code, so going
				// from Online to SeemsAway leaves both flags false.
				signed_on = Status == CoreTypes.Status.Offline && value != CoreTypes.Status.Offline;
				signed_off = Status != CoreTypes.Status.Offline && value == CoreTypes.Status.Offline;
				base.Status = value;
			}
		}
		
		public override ServiceConfig ServiceConfig
		{
			get { return FOwner.ServiceConfig; }
			set
			{
				// A contact always uses its owner's service config, so assigning one always fails.
				throw new InvalidOperationException("Changing user service is not allowed.");
			}
		}
		
		/// <summary>Gets of sets user XML object associated with this contact</summary>
		public XElement XObject
		{
			get
			{
				//create XElement entry
				XElement xObject = new XElement("Contact");
				xObject.SetAttributeValue("Login", Login);

				//if this contact is unvisible, add that status to xml
				if(Visible == false) xObject.SetAttributeValue("Visible", 0);
				// Only non-default flags are written, so Visible=true and IsUnknownPerson=false
				// produce no attribute.
				if(IsUnknownPerson) xObject.SetAttributeValue("IsUnknownPerson", 1);
				//if custom name and buddy name match, set nickname, otherwise set custom name
				if(Nickname == CustomName) xObject.SetAttributeValue("Nickname", Nickname);
				else xObject.SetAttributeValue("CustomName", CustomName);
				//if there is public message, add it also
				if(string.IsNullOrEmpty(PublicMessage) == false) xObject.SetAttributeValue("PublicMessage", PublicMessage);
				//if this contact has group set, add it too
				if(FGroups.Count > 0) xObject.SetAttributeValue("Groups", 
					"{" + string.Join("} {", FGroups.Select(delegate (ContactGroup g) {return g.Name;}).ToArray()) + "}");
				//if settings has been set, add it too
				if(XSettings.HasAttributes) xObject.Add(XSettings);

				// For Login "bob" in groups Friends and Work, with Nickname equal to CustomName
				// "Bob", the result is <Contact Login="bob" Nickname="Bob" Groups="{Friends}
				// {Work}" /> plus a Settings child when that element has attributes.
				return xObject;
			}
			set
			{
				//restore stored values
				XAttribute Old_Visible = value.Attribute("Visible");
				XAttribute Old_Nickname = value.Attribute("Nickname");
				XAttribute Old_CustomName = value.Attribute("CustomName");
				XAttribute Old_PublicMessage = value.Attribute("PublicMessage");
				XAttribute Old_IsUnknownPerson = value.Attribute("IsUnknownPerson");
				XAttribute Old_Groups = value.Attribute("Groups");

				// An attribute that is missing leaves the current value of its property unchanged.
				if(Old_Nickname != null)
					Nickname = (string)Old_Nickname;
				if(Old_CustomName != null)
					CustomName = (string)Old_CustomName;
				if(Old_PublicMessage != null)
					PublicMessage = (string)Old_PublicMessage;
				if(Old_Visible != null)
					Visible = Old_Visible.ToString().Length > 1 ? (bool)Old_Visible : (int)Old_Visible != 0;
				if(Old_IsUnknownPerson != null)
					IsUnknownPerson = Old_IsUnknownPerson.ToString().Length > 1 ? (bool)Old_IsUnknownPerson : (int)Old_IsUnknownPerson != 0;
				// When the element is nested inside a Group element, the group is found by that
				// parent's Name attribute and the Groups attribute is ignored. If no owner group
				// has that name, the list ends up empty and the default group is used below.
				if(value.Parent.Name == "Group")
				{
					Group = FOwner.Groups.FirstOrDefault(delegate (ContactGroup g) {return g.Name == (string)value.Parent.Attribute("Name");});
				}
				else if(Old_Groups != null)
				{
					if(IsUnknownPerson == false)
					{
						// Outer braces are trimmed and the rest is split on any of the listed
						// separators. For example "{Friends} {Work}" becomes "Friends} {Work" and
						// then ["Friends", "Work"]; "Friends|Work" gives the same result.
						string[] groupNames = ((string)Old_Groups).Trim(new char[]{'{', '}'})
							.Split(new string[]{"|", "} {","}{", "},{", "}, {"}, StringSplitOptions.RemoveEmptyEntries);
						FGroups.Clear();
						foreach(string groupName in groupNames)
						{
							ContactGroup g = FOwner.Groups.FirstOrDefault(delegate (ContactGroup gr) {return gr.Name == groupName;});
							// Names with no matching owner group are skipped, and a repeated name
							// is added only once.
							if(g != null && !FGroups.Contains(g)) FGroups.Add(g);
						}
					}
				}

				// A contact is never left without a group: an unknown person, or one with no
				// matching names, falls back to the owner's default group.
				if(FGroups.Count == 0) FGroups.Add(FOwner.DefaultGroup);
				// When there is no Settings child this passes null, which clears the stored
				// settings element.
				XSettings = value.Element("Settings");
			}
		}

		public XElement XSettings
		{
			get
			{
				// The same element is reused. Its attributes are rebuilt from FSettings on every
				// read, so FSettings is the source of truth.
				if(FXSettings == null) FXSettings = new XElement("Settings");
				else FXSettings.RemoveAttributes();

				//add chat settings
				FXSettings.SetAttributeValue("NewWindow", FSettings.NewWindow);
				// Colors are written in HTML form. Assigning a null value removes the attribute,
				// so an unset color or NewWindow writes nothing.
				FXSettings.SetAttributeValue("NameColor", FSettings.NameColor.HasValue ? ColorTranslator.ToHtml(FSettings.NameColor.Value) : null);
				FXSettings.SetAttributeValue("TextColor", FSettings.TextColor.HasValue ? ColorTranslator.ToHtml(FSettings.TextColor.Value) : null);

				// A rule is written only when it differs from None, so a contact with default
				// rules gets no rule attributes.
				if(FSettings.MessageRule != PolicyRule.None)
					FXSettings.SetAttributeValue("MessageRule", FSettings.MessageRule);
				if(FSettings.InvitationRule != PolicyRule.None)
					FXSettings.SetAttributeValue("InvitationRule", FSettings.InvitationRule);
				if(FSettings.VisibilityRule != PolicyRule.None)
					FXSettings.SetAttributeValue("VisibilityRule", FSettings.VisibilityRule);
				return FXSettings;
			}
			set
			{
				if(value != null)
				{
					XAttribute NewWindow = value.Attribute("NewWindow");
					XAttribute NameColor = value.Attribute("NameColor");
					XAttribute TextColor = value.Attribute("TextColor");
					XAttribute MessageRule = value.Attribute("MessageRule");
					XAttribute InvitationRule = value.Attribute("InvitationRule");
					XAttribute VisibilityRule = value.Attribute("VisibilityRule");


					// Attributes are applied one at a time. If a later one fails to parse, the
					// values already applied stay in FSettings.
					try
					{
						if(NewWindow != null)
							FSettings.NewWindow = (bool?)NewWindow;
						if(NameColor != null)
							FSettings.NameColor = ColorTranslator.FromHtml((string)NameColor);
						if(TextColor != null)
							FSettings.TextColor = ColorTranslator.FromHtml((string)TextColor);
						if(MessageRule != null)
							FSettings.MessageRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)MessageRule, true);
						if(InvitationRule != null)
							FSettings.InvitationRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)InvitationRule, true);
						if(VisibilityRule != null)
							FSettings.VisibilityRule = (PolicyRule)Enum.Parse(typeof(PolicyRule), (string)VisibilityRule, true);
					}
					catch
					{
						// On any parse failure the stored element is dropped instead of keeping
						// the invalid input.
						FXSettings = null;
						return;
					}
				}
				FXSettings = value;
			}
		}

		/// <summary>Gets or sets group this contact is member of.</summary>
		public ContactGroup Group
		{
			get
			{
				if(FGroups.Count == 0) return null;
				// With several groups only the first is reported. The setter replaces the whole
				// list with a single group, or with none when given null.
				return FGroups[0];
			}
			internal set
			{
				FGroups.Clear();
				if(value != null)
					FGroups.Add(value);
			}
		}
		
		public ContactSettings Settings
		{
			get{return FSettings;}
			set{FSettings = value;}
		}

		public ServiceSession ServiceSession
		{
			get{return FServiceSession;}
			set{FServiceSession = value;}
		}
		
		public MediaSessionSet MediaSessions
		{
			get
			{
				// Created on first access and cached for later calls.
				if(FMediaSessions == null)
					FMediaSessions = new MediaSessionSet(true);
				return FMediaSessions;
			}
		}

		
		public Collection<ContactGroup> Groups {get{return FGroups;}}

		/// <summary>
		/// Gets a reference to the communication service object handling this contact.
		/// </summary>
		public ICommunicationServiceObject ServiceDriver
		{
			get
			{
				if(FOwner != null)
					return FOwner.ServiceDriver;
				// Returns null while the contact has no owner.
				return null;
			}
		}

		/// <summary>
		/// The Nickname attribute feeds the base constructor before any other step runs.
		/// </summary>
		public Contact(Account owner, string id, XElement xObject) :base(id, (string)xObject.Attribute("Nickname"))
		{
			Owner = owner;
			Status = Status.Offline;
			FSettings = new ContactSettings();
			FGroups = new Collection<ContactGroup>();

			Visible = true;

			FSettings.MessageRule = PolicyRule.None;
			FSettings.InvitationRule = PolicyRule.None;
			FSettings.VisibilityRule = PolicyRule.None;

			// Must come last: the XObject setter reads FOwner.Groups and DefaultGroup, fills
			// FGroups and writes FSettings.
			XObject = xObject;
		}
		
		internal Contact(Account owner, string id, string nick, string customName, ContactGroup group): base(id, nick)
		{
			FOwner = owner;
			Status = Status.Offline;
			CustomName = customName;
			FSettings = new ContactSettings();
			FGroups = new Collection<ContactGroup>();
			// A null group leaves the list empty here. Unlike the XObject setter, no default group
			// is added.
			Group = group;
			Visible = true;

			FSettings.MessageRule = PolicyRule.None;
			FSettings.InvitationRule = PolicyRule.None;
			FSettings.VisibilityRule = PolicyRule.None;
		}
		
	}
}
