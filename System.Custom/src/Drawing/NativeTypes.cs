/*
 * Sequential-layout structs and an enum that mirror Win32 types for P/Invoke in the drawing code:
 * a rectangle, options for themed text drawing, a bitmap header, and blur-behind settings for
 * desktop composition. Field order and sizes must match the native layouts exactly, because the
 * marshaller copies the fields in order.
 */
using System.Runtime.InteropServices;

namespace System.Custom.Drawing {
	[StructLayout(LayoutKind.Sequential)]
	struct RECT {
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	[StructLayout(LayoutKind.Sequential)]
	struct DTTOPTS {
		/// <summary>
		/// Must be set to the struct's size (Marshal.SizeOf) before it is passed to the native
		/// call.
		/// </summary>
		public uint dwSize;
		public int dwFlags;
		public int crText;
		public int crBorder;
		public int crShadow;
		public int iTextShadowType;
		public int ptShadowOffsetX;
		public int ptShadowOffsetY;
		public int iBorderSize;
		public int iFontPropId;
		public int iColorPropId;
		public int iStateId;
		/// <summary>
		/// A bool field marshals by default as a 4-byte Win32 BOOL, which matches the native field.
		/// </summary>
		public bool fApplyOverlay;
		public int iGlowSize;
		public IntPtr pfnDrawTextCallback;
		public IntPtr lParam;
	}

	[StructLayout(LayoutKind.Sequential)]
	struct BITMAPINFOHEADER {
		public int biSize;
		public int biWidth;
		public int biHeight;
		public short biPlanes;
		public short biBitCount;
		public int biCompression;
		public int biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public int biClrUsed;
		public int biClrImportant;
	}

	[StructLayout(LayoutKind.Sequential)]
	struct BITMAPINFO {
		public BITMAPINFOHEADER bmiHeader;
		public int bmiColors;
	}

	[StructLayout(LayoutKind.Sequential)]
	struct DWM_BLURBEHIND {
		public int dwFlags;
		public bool fEnable;
		public IntPtr hRgnBlur;
		public bool fTransitionOnMaximized;
	}

	enum CompositionEnable { Disable = 0, Enable = 1 }
}
