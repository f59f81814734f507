/*
 * Builds a named contact group of an Account and keeps it as a "Group" XML element, with Name and
 * Expanded making the round trip through XObject. One constructor reads name, expansion and parent
 * name from an element. The other sets them directly. ToString returns Name.
 */
using System;
using System.Xml.Linq;
using System.Runtime.Serialization;


namespace CoreTypes
{
	[DataContract(Namespace = "CoreTypes")]
	public class ContactGroup
	{
		public string Name {get; internal set;}
		public int SortTag {get; private set;}
		public bool IsSystem {get; private set;}
		public Account Owner {get; private set;}
		public bool Expanded { get; set; }
		public XElement XObject
		{
			get 
			{
				XElement xObject = new XElement("Group");
				xObject.SetAttributeValue("Name", Name);
				// Expanded is written only when true, and it reads back as false when absent.
				if(Expanded) xObject.SetAttributeValue("Expanded", true);
				return xObject;
			}
			set 
			{
				XAttribute Old_Name = value.Attribute("Name");
				XAttribute Old_Expanded = value.Attribute("Expanded");

				// A missing Name attribute leaves Name null rather than throwing.
				Name = (string)Old_Name;
				Expanded = Old_Expanded != null && (bool)Old_Expanded;
				// A group nested in another Group element records that group's Name as ParentName.
				if(value.Parent != null && value.Parent.Name == "Group")
					this.ParentName = (string)value.Parent.Attribute("Name");
			}
		}
		public string ParentName { get; private set; }

		/// <summary>
		/// SortTag and IsSystem are never written to or read from XML, so they come only from these
		/// arguments.
		/// </summary>
		public ContactGroup(Account owner, XElement xElement, int sortTag, bool isSystem)
		{
			Owner = owner;
			SortTag = sortTag;
			IsSystem = isSystem;
			XObject = xElement;
		}
		public ContactGroup(string name, string parent, Account owner, bool expanded, int sortTag, bool isSystem)
		{
			Name = name;
			Owner = owner;
			SortTag = sortTag;
			ParentName = parent;
			Expanded = expanded;
			IsSystem = isSystem;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
