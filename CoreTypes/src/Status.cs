using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace CoreTypes
{
	/// <summary>Contact status</summary>
	[DataContract(Namespace = "CoreTypes")]
	public struct Status
	{
		#region Members
		Image FImage;
		bool FAutoTrack;
		string FMessage;
		StatusCodes FValue;

		static Status FOnline;
		static Status FOffline;
		static Status FPhantom;
		static Status FInvisible;
		static Status FSeemsAway;
		static Status FNotAvailable;
		static Status FAutoAway;
		static Status FAutoOffline;
		static Status FAutoNotAvailable;
		#endregion

		/// <summary>
		/// GetImage reads the static instances, which are still unset while this runs, so every
		/// image starts as null until SetupImages is called.
		/// </summary>
		static Status()
		{
			FOnline = new Status(StatusCodes.Online);
			FOffline = new Status(StatusCodes.Offline);
			FPhantom = new Status(StatusCodes.Phantom);
			FInvisible = new Status(StatusCodes.Invisible);
			FSeemsAway = new Status(StatusCodes.SeemsAway);
			FNotAvailable = new Status(StatusCodes.NotAvailable);
			FAutoAway = new Status(StatusCodes.SeemsAway, true);
			FAutoOffline = new Status(StatusCodes.Offline, true);
			FAutoNotAvailable = new Status(StatusCodes.NotAvailable, true);
		}

		#region Constructors
		/// <summary>
		/// Inits new status instance
		/// </summary>
		public Status(StatusCodes value)
		{
			FMessage = "";
			FValue = value;
			FAutoTrack = false;
			FImage = GetImage(value);
		}

		/// <summary>
		/// Inits new status instance
		/// </summary>
		public Status(StatusCodes value, bool autoTrack)
		{
			FMessage = "";
			FValue = value;
			FAutoTrack = autoTrack;
			FImage = GetImage(value);
		}



		/// <summary>
		/// Inits new status instance
		/// </summary>
		public Status(StatusCodes value, string message)
		{
			FValue = value;
			FAutoTrack = false;
			FImage = GetImage(value);
			// Only this constructor strips HTML; the Message setter stores text as given.
			FMessage = System.Custom.TextSvc.RemoveHtml(message);
		}


		#endregion Constructors

		#region Properties

		#region TrSign

		/// <summary>
		/// Allows you to substitute status value text 
		/// </summary>
		public string Sign
		{
			get
			{
				switch (FValue)
				{
					case StatusCodes.Online:
						return Properties.Resources.S_Online;
					case StatusCodes.Offline:
						return Properties.Resources.S_Offline;
					case StatusCodes.Phantom:
						return Properties.Resources.S_Phantom;
					case StatusCodes.Invisible:
						return Properties.Resources.S_Invisible;
					case StatusCodes.SeemsAway:
						return Properties.Resources.S_Away;
					case StatusCodes.NotAvailable:
						return Properties.Resources.S_Not_available;
				}
				// A code with no resource string falls back to its enum name.
				return ((object)FValue).ToString();
			}
		}
		#endregion

		#region Image
		/// <summary>
		/// Gets or sets status image. When none is set default image will be returned.
		/// </summary>
		public Image Image
		{
			get { return FImage; }
			set { FImage = value; }
		}
		#endregion

		#region AutoTrack
		/// <summary>
		/// Gets or sets value determining status should be automatically updated by inner timers.
		/// </summary>
		public bool AutoTrack
		{
			get { return FAutoTrack; }
			set { FAutoTrack = value; }
		}
		#endregion


		#region Message
		/// <summary>
		/// Gets or sets personal status message of a user.
		/// </summary>
		[DataMember]
		public string Message
		{
			// Line breaks are flattened for display: "a\r\nb" reads as "a b".
			get 
			{ 
				if(FMessage == null) return "";
				else return FMessage.Replace("\n", " ").Replace("\r", "");
			}
			set { FMessage = value; }
		}
		#endregion

		#region Value
		/// <summary>
		/// Gets or sets one of status values defined in StatusCodes enumeration.
		/// </summary>
		[DataMember]
		public StatusCodes Value
		{
			get { return FValue; }
			set
			{
				FValue = value;
			}
		}
		#endregion

		#region Online
		/// <summary>
		/// Returns real online status
		/// </summary>
		public static Status Online
		{
			get { return FOnline; }
		}
		#endregion

		#region Offline
		/// <summary>
		/// Returns real offline status
		/// </summary>
		public static Status Offline
		{
			get { return FOffline; }
		}
		#endregion

		#region Phantom
		/// <summary>
		/// Returns status set to phantom with no message, see shortcuts for other predefined objects
		/// </summary>
		public static Status Phantom
		{
			get { return FPhantom; }
		}
		#endregion

		#region Invisible
		/// <summary>
		/// Returns status set to invisible with no message, see shortcuts for other predefined objects
		/// </summary>
		public static Status Invisible
		{
			get { return FInvisible; }
		}
		#endregion

		#region SeemsAway
		/// <summary>
		/// Returns status set to seems away with no message, see shortcuts for other predefined objects
		/// </summary>
		public static Status SeemsAway
		{
			get { return FSeemsAway; }
		}
		#endregion

		#region NotAvailable
		/// <summary>
		/// Returns status set to not available with no message, see shortcuts for other predefined objects
		/// </summary>
		public static Status NotAvailable
		{
			get { return FNotAvailable; }
		}
		#endregion

		#region AutoAway
		/// <summary>
		/// Returns status set to seems away with no message and auto tracking feature supporting changes based on device state.
		/// </summary>
		public static Status AutoAway
		{
			get { return FAutoAway; }
		}
		#endregion

		#region AutoOffline
		/// <summary>
		/// Returns real offline status with auto tracking feature supporting changes based on device state.
		/// </summary>
		public static Status AutoOffline
		{
			get { return FAutoOffline; }
		}
		#endregion

		#region AutoNotAvailable
		/// <summary>
		/// Returns status set to not available with no message and auto tracking feature supporting changes based on device state.
		/// </summary>
		public static Status AutoNotAvailable
		{
			get { return FAutoNotAvailable; }
		}

		#endregion


		#endregion Properties

		#region Methods
		#region IsAway
		/// <summary>
		/// If status is set to seems away or not available, returns true otherwise returns false
		/// </summary>
		public bool IsAway()
		{
			return Value == StatusCodes.SeemsAway || Value == StatusCodes.NotAvailable;
		}
		#endregion

		#region ToLongString
		/// <summary>
		/// This function combines status values and personal message of a contact. 
		/// If contact has personal message set, it creates a format message Sign (Message).
		/// If no message is set it returns Sign.
		/// </summary>
		/// <returns>status message</returns>
		public string ToLongString()
		{
			string msg = Message;
			// Example: Message "At lunch", Sign "Away" gives "At lunch (Away)". A message that
			// already contains the sign is returned unchanged, and an empty message gives just the
			// sign.
			if(msg != "" && msg.Contains(Sign) == false)
				msg += " (" + Sign + ")";
			else if(msg == "")
				msg = Sign;
			return msg;
		}

		public string ToShortString()
		{
			// Non-away statuses with no message give "", so nothing is shown for them.
			string msg = Message;
			if(msg != "") return msg;
			else if(IsAway())
				return Sign;
			return "";
		}
		#endregion

		/// <summary>
		/// Status is a struct, so the fields are assigned directly; setting Image on a copy from
		/// the static properties would not stick. The Auto statuses are not updated here, and
		/// Status values made earlier keep the images they copied.
		/// </summary>
		public static void SetupImages()
		{
			Bitmap Offline = ResourceWrapper.GetImage("Status" + StatusCodes.Offline.ToString());
			Bitmap Online = ResourceWrapper.GetImage("Status" + StatusCodes.Online.ToString());
			Bitmap Phantom = ResourceWrapper.GetImage("Status" + StatusCodes.Phantom.ToString());
			Bitmap Invisible = ResourceWrapper.GetImage("Status" + StatusCodes.Invisible.ToString());
			Bitmap SeemsAway = ResourceWrapper.GetImage("Status" + StatusCodes.SeemsAway.ToString());
			Bitmap NotAvailable = ResourceWrapper.GetImage("Status" + StatusCodes.NotAvailable.ToString());

			FOnline.Image = Online;
			FOffline.Image = Offline;
			FPhantom.Image = Phantom;
			FInvisible.Image = Invisible;
			FSeemsAway.Image = SeemsAway;
			FNotAvailable.Image = NotAvailable;
		}
		#endregion 
		
		#region Arithmetics

		#region other remaining stuff
		/// <summary>
		/// Returns hashcode of this object.
		/// </summary>
		public override int GetHashCode()
		{
			// Equality and hashing use Value only. Message, Image and AutoTrack are ignored, so
			// AutoAway equals SeemsAway, and Contact.Status relies on this when comparing with
			// Offline.
			return FValue.GetHashCode();
		}

		/// <summary>
		/// Compares current object with another object and indicates whether those objects are equal
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is Status)
				return ((Status)obj).Value == Value;
			return false;
		}
		#endregion


		#region IsAway
		/// <summary>
		/// Determines whether specified status value is considered 'away'.
		/// </summary>
		/// <param name="value">status value to test</param>
		/// <returns>true or false</returns>
		public static bool IsAway(StatusCodes value)
		{
			return value == StatusCodes.SeemsAway || value == StatusCodes.NotAvailable;
		}
		#endregion 

		#region GetImage
		public static Image GetImage(StatusCodes value)
		{
			switch(value)
			{
				case StatusCodes.Online: return Online.Image;
				case StatusCodes.Offline: return Offline.Image;
				case StatusCodes.Phantom: return Phantom.Image;
				case StatusCodes.Invisible: return Invisible.Image;
				case StatusCodes.SeemsAway: return SeemsAway.Image;
				case StatusCodes.NotAvailable: return NotAvailable.Image;
			}
			// Codes not listed have no image.
			return null;
		}

		#endregion GetImage

		#region arithmetics
		/// <summary>
		/// Compares two status objects and indicates whether thay are equal
		/// </summary>
		public static bool operator ==(Status a, Status b)
		{
			return a.Value == b.Value;
		}

		public static bool operator !=(Status a, Status b)
		{
			return !(a.Value == b.Value);
		}
		#endregion

		#endregion

	}


}
