using System;
using System.Custom;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace CoreTypes
{
	[DataContract(Namespace = "CoreTypes")]
	public class User
	{
		[DataMember(IsRequired = false)]
		public UserInfo Info
		{
			get { return FInfo; }
			set { FInfo = value; }
		}

		// User's public message in IM's (last message).
		public string PublicMessage { get; set; }

		[DataMember(IsRequired = true)]
		public string Nickname
		{
			// Falls back from nickname to custom name to identifier, so the result is empty only
			// if the identifier is.
			get
			{
				// First try to use nickname from account...
				if (!string.IsNullOrEmpty(FNickname))
					return FNickname;

				// ... or, if no, custom name.
				if (!string.IsNullOrEmpty(FCustomName))
					return FCustomName;

				// ... or, safe back - Identifier.
				return FIdentifier;
			}
			set
			{
				FNickname = value;
				// When the custom name only mirrors a bare login, it follows the new nickname so
				// the display name does not stay stuck on the login.
				if (CustomNameIsBad(this)) FCustomName = value;
			}
		}

		[DataMember(IsRequired = true)]
		public string Identifier
		{
			get { return FIdentifier; }
			set
			{
				// Contacts, and accounts once IsValid, are locked against direct change; a plain
				// User or a not yet valid Account may still be given a new identifier.
				if (this is Contact || this is Account && (this as Account).IsValid)
					throw new Exception("The identifier of the contact or account cannot be changed directly.");

				// An empty identifier is rejected because Login, Username and LoginPrefix all read
				// FIdentifier and assume it is set.
				if (string.IsNullOrEmpty(value))
					throw new Exception("The Identifier of the user cannot be empty.");

				FIdentifier = value;
			}
		}

		public string Login
		{ get { return !FIdentifier.Contains(':') ? FIdentifier : FIdentifier.SubstrAfter(":"); } }

		public string Username
		{ get { return GetUsername(Login); } }

		public string ProfileUrl
		{
			get
			{
				// Without a service config there is no URL template, so an empty string is
				// returned instead of throwing.
				if (ServiceConfig == null)
					return "";
				else
					return ServiceConfig.Service.ProfileUrl.Replace("%id%", Username);
			}
		}

		// Name for customization (public setter).
		public string CustomName
		{
			// Reads Nickname when no custom name is set, so CustomName never returns empty while
			// an identifier exists.
			get
			{
				// First try to use custom name...
				if (!string.IsNullOrEmpty(FCustomName)) return FCustomName;
				// ... or, if no, nickname.
				else return Nickname;
			}
			set { FCustomName = value; }
		}

		// Login prefix is like "1:" service or "2:" transport types.
		public virtual string LoginPrefix
		{ get { return !FIdentifier.Contains(':') ? "" : FIdentifier.SubstrBefore(":"); } }

		public virtual Status Status { get; set; }

		// For User, service config assigned by identifier beginning. Override protperty like: ((Account)Parent).ServiceConfig;
		public virtual ServiceConfig ServiceConfig { get; set; }

		// Make user with full copy meaning (except ServiceConfig).
		public User ToUser()
		{
			// The constructor would fill a missing nickname from Username, but Nickname here is
			// never empty, so the value is carried as is.
			return new User(Identifier, Nickname, Info) { CustomName = CustomName };
		}

		// Copy user proper meaning (nickname and info).
		public void CopyFrom(User source)
		{
			Nickname = source.Nickname;
			Info = source.Info;
			// For backward compatibility and maintaining allowance to use empty identifiers as blank contacts.
			if (CustomName == Identifier) CustomName = Nickname;
		}

		public override string ToString()
		{ return CustomName + " " + Identifier; }

		public string ToString(InfoStrings what)
		{
			// Every format except the default reads ServiceConfig or Status and throws if that one
			// is null.
			switch (what)
			{
				case InfoStrings.EmailLike:
					return CustomName + "@" + ServiceConfig.ToString().Replace(' ', '_');
				case InfoStrings.NameStatus:
					return CustomName + " " + Status.Sign;
				case InfoStrings.NameService:
					return CustomName + Properties.Resources.S_s + " " + ServiceConfig.ToString();
				case InfoStrings.ServiceUsername:
					return ServiceConfig.ToString() + " " + Username;
				case InfoStrings.ServiceUsernameStatus:
					return ServiceConfig.ToString() + " " + Username + " - " + Status.Sign;
				case InfoStrings.NameServiceLogin:
					return CustomName + Properties.Resources.S_s + " " + ServiceConfig.ToString() + ": " + Login;
				case InfoStrings.NameServiceStatus:
					return CustomName + Properties.Resources.S_s + " " + ServiceConfig.ToString() + " - " + Status.Sign;
				case InfoStrings.NameServiceFullStatus:
					return CustomName + Properties.Resources.S_s + " " + ServiceConfig.ToString() + " - " + Status.ToLongString();
			}
			return CustomName;
		}

		// Special constructor for parsing config [name] format.
		public User(string info)
		{
			if (info != null) info = info.TrimIgnoreNull();

			if (string.IsNullOrEmpty(info))
				throw new Exception("Unable to create user object from empty info.");

			// The last space splits the name from the identifier, so "John Smith 1:john" gives
			// custom name "John Smith" and identifier "1:john".
			if (info.Contains(' '))
			{
				FCustomName = info.SubstrBeforeLast(" ");
				info = info.SubstrAfterLast(" ");
			}

			FIdentifier = info;
			// Username reads FIdentifier, so the identifier has to be set before this line.
			FNickname = Username;
		}

		protected internal UserInfo FInfo = new UserInfo();

		protected internal string FNickname;
		protected internal string FIdentifier;
		protected internal string FCustomName;

		public User(string identifier, string nick)
		{
			if (string.IsNullOrEmpty(identifier))
				throw new Exception("Identifier of the user cannot be empty.");

			FIdentifier = identifier;
			FNickname = string.IsNullOrEmpty(nick) ? Username : nick;
		}

		public User(string identifier, string nick, UserInfo info)
		{
			if (string.IsNullOrEmpty(identifier))
				throw new Exception("Identifier of the user cannot be empty.");

			FInfo = info;
			FIdentifier = identifier;
			FNickname = string.IsNullOrEmpty(nick) ? Username : nick;
		}

		/// <summary>
		/// True only when the custom name is just the login and the login has no "@" part and no
		/// upper-case letters.
		/// </summary>
		public static bool CustomNameIsBad(User user)
		{ return user.CustomName == user.Login && user.Login == user.Username; }

		public static string GetUsername(string login)
		{ return login.SubstrBeforeLast("@").ToLower(); } // expression skip a part anywhere after login (%hostname%/Login@mail.ru)

		public static string GetUserFilenameToken(User user)
		{
			// Each colon and each backslash followed by 1 to 3 digits becomes a space, so "1:john"
			// gives "1 john".
			return Regex.Replace(user.Identifier, @"\\\d{1,3}|:",
				m => " ");
		}
	}
}
