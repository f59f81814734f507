/*
 * Reads native Win32 resources compiled into the entry assembly's module. It can load a
 * string-table entry by numeric id, or a raw resource of a given name and type decoded as a
 * Bitmap.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace System.Custom {
	public static class NativeResources {
		[DllImport("kernel32.dll")]
		private static extern IntPtr FindResource(IntPtr hModule, string name, string lpType);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int LoadString(IntPtr hModule, uint uID, StringBuilder lpBuffer, int nBufferMax);

		public static string GetString(uint id) {
			// The module's instance handle is what the resource functions search.
			IntPtr lib = Marshal.GetHINSTANCE(Assembly.GetEntryAssembly().ManifestModule);
			StringBuilder sb = new StringBuilder(255);
			LoadString(lib, id, sb, sb.Capacity + 1);
			return sb.ToString();
		}

		public static Bitmap LoadBitmap(string name, string type) {
			IntPtr lib = Marshal.GetHINSTANCE(Assembly.GetEntryAssembly().ManifestModule);
			IntPtr res = FindResource(lib, name, type);
			uint sz = SizeofResource(lib, res);
			// A missing resource gives a size of 0, so null is returned before anything is loaded.
			if (sz == 0)
				return null;
			IntPtr ptrRes = LoadResource(lib, res);
			byte[] bytes = new byte[sz];
			// The resource bytes are copied into a managed array, which the stream then wraps.
			Marshal.Copy(ptrRes, bytes, 0, (int)sz);
			try {
				// The stream is left open, as the Bitmap reads from it for its whole lifetime.
				return (Bitmap)Image.FromStream(new MemoryStream(bytes));
			}
			catch {
				// Data Image.FromStream cannot decode, or an image that is not a Bitmap and so
				// fails the cast, gives null instead of an exception.
				return null;
			}
		}
	}
}
