/*
 * Reports the running operating system from Environment.OSVersion, which is read afresh on each
 * call. It can give a coarse enum, a full or short display name, or a major.minor string. It also
 * gives the whole minutes since the user's last input, using the GetLastInputInfo call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace System.Custom {
	public static class Computer {
		/// <summary>
		/// Major version 5 covers every 5.x release and major 6 covers every 6.x release, so 6.1
		/// also gives VistaOrLater; any other major version, such as 10, gives Other.
		/// </summary>
		public static OS OSPlatform {
			get {
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
					return OS.Other;
				if (Environment.OSVersion.Version.Major == 5)
					return OS.WindowsXP;
				else if (Environment.OSVersion.Version.Major == 6)
					return OS.VistaOrLater;
				else
					return OS.Other;
			}
		}

		public static string OSName {
			get {
				// Outside Windows NT the platform enum's name is returned, for example Unix.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
					return Environment.OSVersion.Platform.ToString();
				// Only exact major.minor pairs are named; an NT version not listed, such as 5.2 or
				// 10.0, falls through to the generic name.
				if (Environment.OSVersion.Version.Major == 4 && Environment.OSVersion.Version.Minor == 0)
					return "Windows 95";
				else if (Environment.OSVersion.Version.Major == 4 && Environment.OSVersion.Version.Minor == 10)
					return "Windows 98";
				else if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0)
					return "Windows 2000";
				else if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 1)
					return "Windows XP";
				else if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0)
					return "Vista";
				else if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
					return "Windows 7";
				else
					return "Windows";
			}
		}

		public static string OSVersion {
			get {
				// For version 6.1.7601 this gives 6.1, since build and revision are left out.
				return Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor;
			}
		}

		public static string OSNameShort {
			get {
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
					return Environment.OSVersion.Platform.ToString();
				if (Environment.OSVersion.Version.Major == 4 && Environment.OSVersion.Version.Minor == 0)
					return "Win95";
				else if (Environment.OSVersion.Version.Major == 4 && Environment.OSVersion.Version.Minor == 10)
					return "Win98";
				else if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0)
					return "Win2k";
				else if (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 1)
					return "WinXP";
				else if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0)
					return "Vista";
				else if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
					return "Win7";
				else
					return "Win";
			}
		}

		public static int IdleMinutes {
			get {
				// Stays 0 when GetLastInputInfo fails, so a failed call reads as no idle time.
				uint IdleTime = 0;
				Win32.LASTINPUTINFO LastInputInfo = new Win32.LASTINPUTINFO();
				// cbSize must hold the marshalled struct size before the call.
				LastInputInfo.cbSize = Marshal.SizeOf(LastInputInfo);
				LastInputInfo.dwTime = 0;

				if (Win32.GetLastInputInfo(ref LastInputInfo)) {
					// Both values are millisecond tick counts, and unsigned subtraction keeps the
					// difference right even if the counter wraps between them.
					IdleTime = (uint)Environment.TickCount - LastInputInfo.dwTime;
				}

				// Integer division truncates, so 119999 ms gives 1 minute.
				return (int)(IdleTime / 1000 / 60);
			}
		}
	}
}
