//
// Implements known standard vCard fields only
// http://www.ietf.org/rfc/rfc2426.txt
//

using System;
using System.Custom;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace CoreTypes
{
	[DataContract(Namespace = "CoreTypes")]
	public class UserInfo
	{
		//////////////////////////////////////////////////////////////
		// Properties, probably no needs in changings for descendant classes.
		//

		// The last non-empty value. Use it for disallow losing of data.
		// For ensuring in connection about this, for example for ICQ (losing icq:status_message/fullname),
		// im/protocol has the safe class(es)/call(s) for handling of service returned info.
		private Image FUserpic = null;
		private string FFullName = null;
		private string FEmail = null;
		private string FPhone = null;
		private string FCity = null;
		private string FCountry = null;
		private string FLanguage = null;
		private string FWebAddress = null;
		private string FDescription = null;
		private string FPublicMessage = null; // contact public message (last message) property

		[DataMember]
		public string FullName
		{
			get
			{ return FFullName != null ? FFullName : ""; }
			set { FFullName = value; }
		}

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
		public string Language
		{
			get
			{ return FLanguage != null ? FLanguage : ""; }
			set { FLanguage = value; }
		}

		[DataMember]
		public string WebAddress
		{
			get
			{ return FWebAddress != null ? FWebAddress : ""; }
			set { FWebAddress = value; }
		}

		[DataMember]
		public string Description
		{
			get
			{ return FDescription != null ? FDescription : ""; }
			set { FDescription = value; }
		}

		// value is null, male, female
		[DataMember]
		public int? Gender { get; set; }

		// For all next 
		// value either null (unknown), integer value or uint/null if hide present
		[DataMember]
		public int? Height { get; set; }

		[DataMember]
		public int? Weight { get; set; }

		// Format: 1988.11.17, 1988/11/17 or 11.17
		// For user service specific standard formatted, not empty values only
		[DataMember]
		public string Birthday { get; set; }

		// value either null (unknown), unmarried(0), married(1)
		[DataMember]
		public int? FamilyStatus { get; set; }

		[DataMember]
		public WorkInfo Work
		{ get { return FWork; } }

		// Age is a calculating value, it is readonly
		public string Age
		{
			get
			{
				DateTime? birthday = GetBirthdayAsDate(false, true, true);
				// Whole years, one less while this year's birthday is still ahead. A missing
				// month or day counts as January or the 1st, and a missing year makes the year 4,
				// which gives an age over 100.
				int age = birthday == null ? -1 : DateTime.Now.Year - ((DateTime)birthday).Year;
				if (birthday != null && DateTime.Now < ((DateTime)birthday).AddYears(age)) age--;
				// An age of 0 or over 100, or an unreadable birthday (-1), shows as an empty
				// string.
				if (age > 0 && age <= 100)
					return age.ToString();
				else
					return "";
			}
		}

		// Also may need the system/XXX/X.accountpic if exist for social network API
		public Image Userpic
		{
			get
			{
				// important HasUserpic check - null is senseless to use
				// also, need return bitmap copy, otherwise caller dispose the bitmap and lost it
				if (HasUserpic) return new Bitmap(FUserpic);
				return null;
			}
			set
			{
				// The old image is disposed, so a caller must not keep using an image it assigned
				// earlier.
				if (HasUserpic) FUserpic.Dispose();

				FUserpic = value;
			}
		}

		// Is userpic assigned and not empty
		public bool HasUserpic
		{ get { return FUserpic != null; } }

		/// <summary>
		/// One shared instance; its setters are public, so writing to it changes it for every user
		/// of Empty.
		/// </summary>
		public static UserInfo Empty
		{ get { return FEmpty; } }

		//////////////////////////////////////////////////////////////
		// Methods and fields
		//
		private static UserInfo FEmpty = new UserInfo();
		private WorkInfo FWork = new WorkInfo();

		public UserInfo() { }

		public UserInfo(string name, int? gender, string language, string country, string city, string birthday, string description)
		{
			FullName = name;
			City = city;
			Gender = gender;
			Country = country;
			Language = language;
			Birthday = birthday;
			Description = description;
		}

		public UserInfo(string name, string email, int? gender,
			string language, string country, string city, string birthday, string phone, string webAddress, string description,
			int? height, int? weight, int? familyStatus)
		{
			FullName = name;
			City = city;
			Email = email;
			Phone = phone;
			Gender = gender;
			Height = height;
			Weight = weight;
			Country = country;
			Language = language;
			Birthday = birthday;
			WebAddress = webAddress;
			Description = description;
			FamilyStatus = familyStatus;
		}

		public static bool IsValidEmail(string str)
		{
			// False for null, shorter than 3 characters, no "@", or dots placed only before the
			// first "@".
			return
				!(string.IsNullOrEmpty(str) || // empty
				str.Length < 3 || // at least, m@b
				!str.Contains('@') || // obligatorily
				str.Contains('.') && str.LastIndexOf('.') < str.IndexOf('@')); // a.ru@localhost
		}

		public string GetBirthdayAsString(bool full)
		{
			DateTime? birthday = GetBirthdayAsDate(false, false, false);
			if (birthday != null)
				return full ? ((DateTime)birthday).ToLongDateString() : ((DateTime)birthday).ToShortDateString();
			else
				return "";
		}

		public string GetWeightAsString(bool metric)
		{
			// The metric flag is not read; the stored number is returned unchanged.
			if (Weight != null) return Weight.ToString();
			return "";
		}

		public string GetHeightAsString(bool metric)
		{
			if (Height != null) return Height.ToString();
			return "";
		}

		public static string GetGenderAsString(int? gender, bool full)
		{
			// 1 is Male and 0 is Female; any other value gives an empty string.
			if (gender != null)
				switch (gender)
				{
					case 1: return full ? "Male" : "M";
					case 0: return full ? "Female" : "F";
				}

			return "";
		}

		public static string GetFamilyStatusAsString(int? familyStatus, bool full)
		{
			// 0 is Unmarried and 1 is Married; any other value gives an empty string.
			if (familyStatus != null)
				switch (familyStatus)
				{
					case 0: return full ? "Unmarried" : "U";
					case 1: return full ? "Married" : "M";
				}

			return "";
		}

		public DateTime? GetBirthdayAsDate(bool fakeYear, bool fakeMonth, bool fakeDay)
		{
			return GetBirthdayAsDate(Birthday, fakeYear, fakeMonth, fakeDay);
		}

		public static bool ParseBirthday(string birthday, out int year, out int month, out int day)
		{
			year = 0; month = 0; day = 0;
			// The out values are zeroed first, so they read 0 whenever false is returned.
			if (string.IsNullOrEmpty(birthday)) return false;

			string[] parts = birthday.Split('.', '/');
			// The two-part "11.17" form is read as an unknown year.
			if (parts.Length == 2) parts = new[] { "0", parts[0], parts[1] };
			if (parts.Length != 3) return false;

			// 1988.11.17 or 1988/11/17
			try { year = Convert.ToInt32(parts[0]); }
			catch { return false; }

			// if value may be zero, it unsed, do not ignore
			// this fix from months day is possible to save
			if (year != 0) { if (year < 1900 || year > DateTime.Now.Year) return false; }

			try { month = Convert.ToInt32(parts[1]); }
			catch { return false; }

			if (month != 0) { if (month < 0 || month > 12) return false; }

			try { day = Convert.ToInt32(parts[2]); }
			catch { return false; }

			if (day != 0) { if (day < 0 || day > 31) return false; }

			if (month > 0 && day > 0)
			{
				// Year 4 is a leap year, so 29 Feb passes the check when the year is unknown.
				try { DateTime bday = new DateTime(year > 0 ? year : 4 /*year with 29 Feb*/, month, day); }
				catch { return false; }
			}
			else
				if (month == 0 && day != 0) return false;

			return true;
		}

		public static DateTime? GetBirthdayAsDate(string birthday, bool fakeYear, bool fakeMonth, bool fakeDay)
		{
			DateTime bday;
			// DateTime.Parse("09.11.1988") = "09/11/1988 00:00:00"
			// DateTime.Parse("1988.11.17") = "17.11.1988 00:00:00"
			if (DateTime.TryParse(birthday, out bday)) return bday;

			int year, month, day;
			if (ParseBirthday(birthday, out year, out month, out day))
			{
				// When a part is unknown and its fake flag is off, 0 is passed, DateTime throws,
				// and null is returned.
				try { return new DateTime(year > 0 ? year : (fakeYear ? 4 /*year with Feb29*/ : 0), month > 0 ? month : (fakeMonth ? 1 : 0), day > 0 ? day : (fakeDay ? 1 : 0)); }
				catch { return null; }
			}
			else
				return null;
		}
	}
}
