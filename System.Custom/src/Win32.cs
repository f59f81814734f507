/*
 * Win32 P/Invoke declarations from user32 and kernel32: idle-time lookup through LASTINPUTINFO,
 * short path names, menu item bitmaps, and the WM_SYSCOMMAND command codes.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace System.Custom {
	public static class Win32 {
		[StructLayout(LayoutKind.Sequential)]
		public struct LASTINPUTINFO {
			/// <summary>
			/// Must be set to the struct's size (8 bytes) before GetLastInputInfo is called.
			/// </summary>
			public int cbSize;
			/// <summary>
			/// Tick count, in milliseconds, of the last input event.
			/// </summary>
			public uint dwTime;
		}

		/// <summary> wParam values of WM_SYSCOMMAND </summary>
		public enum SystemCommand {
			Size = 0xF000, Move = 0xF010, Minimize = 0xF020, Maximize = 0xF030, Close = 0xF060,
			MouseMenu = 0xF090, KeyMenu = 0xF100, Restore = 0xF120
		}

		public const uint MF_BYPOSITION = 0x400;

		[DllImport("user32.dll")]
		public static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

		[DllImport("user32.dll")]
		public static extern bool SetMenuItemBitmaps(IntPtr hMenu, uint uPosition, uint uFlags, IntPtr hBitmapUnchecked, IntPtr hBitmapChecked);
	}
}
