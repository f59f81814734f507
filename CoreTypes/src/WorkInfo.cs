//
// Implements known standard vCard fields only
// http://www.ietf.org/rfc/rfc2426.txt
//

using System.Runtime.Serialization;

namespace CoreTypes
{
	[DataContract(Namespace = "CoreTypes")]
	public class WorkInfo
	{
		//////////////////////////////////////////////////////////////
		// Properties, probably no needs in changings for descendant classes.
		//
		// The last non-empty value. Use it for disallow losing of data.
		// For ensuring in connection about this, for example for ICQ (losing icq:status_message/fullname),
		// im/protocol has the safe class(es)/call(s) for handling of service returned info.
		private string FUrl = null;
		private string FFax = null;
		private string FRole = null;
		private string FEmail = null;
		private string FPhone = null;
		private string FCity = null;
		private string FCountry = null;
		private string FAddress = null;
		private string FDepartment = null;
		private string FOrganization = null;

		[DataMember]
		public string Email
		{
			get
			{ return FEmail != null ? FEmail : ""; }
			set { FEmail = value; }
		}

		[DataMember]
		public string Phone
		{
			get
			{ return FPhone != null ? FPhone : ""; }
			set { FPhone = value; }
		}

		[DataMember]
		public string City
		{
			get
			{ return FCity != null ? FCity : ""; }
			set { FCity = value; }
		}

		[DataMember]
		public string Country
		{
			get
			{ return FCountry != null ? FCountry : ""; }
			set { FCountry = value; }
		}

		[DataMember]
		public string Address
		{
			get
			{ return FAddress != null ? FAddress : ""; }
			set { FAddress = value; }
		}

		[DataMember]
		public string Url
		{
			get
			{ return FUrl != null ? FUrl : ""; }
			set { FUrl = value; }
		}

		[DataMember]
		public string Fax
		{
			get
			{ return FFax != null ? FFax : ""; }
			set { FFax = value; }
		}

		[DataMember]
		public string Role
		{
			get
			{ return FRole != null ? FRole : ""; }
			set { FRole = value; }
		}

		[DataMember]
		public string Department
		{
			get
			{ return FDepartment != null ? FDepartment : ""; }
			set { FDepartment = value; }
		}

		[DataMember]
		public string Organization
		{
			get
			{ return FOrganization != null ? FOrganization : ""; }
			set { FOrganization = value; }
		}

		// next property is for fast checking if work info is present
		public bool IsPresent
		{
			get
			{
				// Reads the fields directly, so IsPresent is true only when at least one field is
				// non-null and non-empty.
				return !(string.IsNullOrEmpty(FUrl) && string.IsNullOrEmpty(FFax) && string.IsNullOrEmpty(FRole) &&
					string.IsNullOrEmpty(FEmail) && string.IsNullOrEmpty(FPhone) &&
					string.IsNullOrEmpty(FCity) && string.IsNullOrEmpty(FCountry) &&
					string.IsNullOrEmpty(FAddress) && string.IsNullOrEmpty(FDepartment) && string.IsNullOrEmpty(FOrganization));
			}
		}

		/// <summary>
		/// One shared instance with public setters, so writing through Empty changes it for every
		/// reader.
		/// </summary>
		public static WorkInfo Empty
		{ get { return FEmpty; } }

		//////////////////////////////////////////////////////////////
		// Methods and fields
		//
		private static WorkInfo FEmpty = new WorkInfo();

		/// <summary>
		/// All fields start null, and each getter turns null into an empty string, so the
		/// properties never return null.
		/// </summary>
		public WorkInfo() { }
	}
}
