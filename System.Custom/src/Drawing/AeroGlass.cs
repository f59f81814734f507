using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace System.Custom.Drawing
{
    /// <summary>
    /// Wraps DWM, GDI and theme calls that put glass behind a form and draw glowing caption text on
    /// it. Only FillBlack runs without checking CompositionEnabled first.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static class AeroGlass
    {
        [DllImport("DwmApi.dll")]
        internal static extern int DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND bb);
        [DllImport("DwmApi.dll")]
        internal static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS m);
        /// <summary>
        /// With PreserveSig false, a failing HRESULT is thrown as an exception, and the method
        /// returns the BOOL out value.
        /// </summary>
        [DllImport("DwmApi.dll", PreserveSig = false)]
        internal static extern bool DwmIsCompositionEnabled();
        [DllImport("DwmApi.dll")]
        internal static extern int DwmEnableComposition(CompositionEnable compositionAction);
        [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern IntPtr GetDC(IntPtr hdc);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern int SaveDC(IntPtr hdc);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern bool RestoreDC(IntPtr hdc, int state);
        [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);
        [DllImport("gdi32.dll", ExactSpelling = true)]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern bool DeleteObject(IntPtr hObject);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern bool DeleteDC(IntPtr hdc);
        [DllImport("gdi32.dll")]
        internal static extern bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth,
            int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop);
        [DllImport("UxTheme.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Unicode)]
        internal static extern int DrawThemeTextEx(IntPtr hTheme, IntPtr hdc, int iPartId, int iStateId, string text,
            int iCharCount, int dwFlags, ref RECT pRect, ref DTTOPTS pOptions);
        [DllImport("UxTheme.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern int DrawThemeText(IntPtr hTheme, IntPtr hdc, int iPartId, int iStateId, string text,
            int iCharCount, Int32 dwFlags1, Int32 dwFlags2, ref RECT pRect);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        internal static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage, int ppvBits,
            IntPtr hSection, uint dwOffset);

        const int BI_RGB = 0;
        const int SRCCOPY = 0x00CC0020;
        const int DIB_RGB_COLORS = 0;
        const int DTT_COMPOSITED = 8192;
        const int DTT_GLOWSIZE = 2048;

        public static bool CompositionEnabled
        {
            get
            {
                // DWM exists on Windows NT 6.0 and later only
                return Environment.OSVersion.Platform == PlatformID.Win32NT
                    && Environment.OSVersion.Version.Major >= 6 && DwmIsCompositionEnabled();
            }
        }

        /// <summary>
        /// Copies a new 32-bit bitmap the size of rgn onto rgn, with nothing drawn into it first.
        /// gph is locked between GetHdc and ReleaseHdc and can't be used for drawing in between.
        /// </summary>
        public static void FillBlack(Graphics gph, Rectangle rgn)
        {
            RECT dlgRect = new RECT();
            dlgRect.left = rgn.Left;
            dlgRect.right = rgn.Right;
            dlgRect.top = rgn.Top;
            dlgRect.bottom = rgn.Bottom;
            IntPtr hdc;
            hdc = gph.GetHdc();
            IntPtr memdc = CreateCompatibleDC(hdc);
            IntPtr MemBmp;
            IntPtr hBmpOld = IntPtr.Zero;
            BITMAPINFO bitmapInfo = new BITMAPINFO();
            // A negative height makes a top-down bitmap, so row 0 is the top row.
            bitmapInfo.bmiHeader.biHeight = -(dlgRect.bottom - dlgRect.top);
            bitmapInfo.bmiHeader.biWidth = dlgRect.right - dlgRect.left;
            bitmapInfo.bmiHeader.biPlanes = 1;
            bitmapInfo.bmiHeader.biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
            bitmapInfo.bmiHeader.biBitCount = 32;
            bitmapInfo.bmiHeader.biCompression = BI_RGB;
            // SaveDC returns zero on failure. In that case nothing is copied, and only the memory DC
            // is deleted and the Graphics HDC released.
            if (SaveDC(memdc) != 0)
            {
                MemBmp = CreateDIBSection(memdc, ref bitmapInfo, DIB_RGB_COLORS, 0, IntPtr.Zero, 0);
                if (MemBmp != IntPtr.Zero)
                {
                    hBmpOld = SelectObject(memdc, MemBmp);
                    BitBlt(hdc, dlgRect.left, dlgRect.top, dlgRect.right - dlgRect.left, dlgRect.bottom - dlgRect.top, memdc, 0, 0, SRCCOPY);
                }
                // The old bitmap is selected back first because GDI won't delete a bitmap that is
                // still selected into a DC.
                SelectObject(memdc, hBmpOld);
                DeleteObject(MemBmp);
                RestoreDC(memdc, -1);
            }
            DeleteDC(memdc);
            gph.ReleaseHdc();
        }

        /// <summary>
        /// With excludeControl null, glass covers the whole client area, or is reset to zero
        /// margins when enabled is false. Otherwise glass fills the part of the client area outside
        /// the control. Both rectangles are in screen coordinates, so a client area at x 100..500
        /// with a control at 120..480 gives left and right margins of 20.
        /// </summary>
        public static void ApplyEffect(Form form, bool enabled, Control excludeControl)
        {
            if (!CompositionEnabled || form.Handle == IntPtr.Zero) return;
            if (excludeControl == null) // enable or disable glass effect on entire form
            {
                var margins = enabled ? new MARGINS(true) : new MARGINS(0);
                DwmExtendFrameIntoClientArea(form.Handle, ref margins);
                return;
            }
            var rctWin = form.RectangleToScreen(form.ClientRectangle);
            var rctExclude = excludeControl.RectangleToScreen(excludeControl.ClientRectangle);
            MARGINS m = new MARGINS();
            m.cxLeftWidth  = rctExclude.Left - rctWin.Left;
            m.cxRightWidth = rctWin.Right - rctExclude.Right;
            m.cyTopHeight = rctExclude.Top - rctWin.Top;
            m.cyBottomHeight = rctWin.Bottom - rctExclude.Bottom;
            DwmExtendFrameIntoClientArea(form.Handle, ref m);
        }

        /// <summary>
        /// Draws text with the active caption theme and a glow into an offscreen 32-bit bitmap,
        /// then copies it to the form's window DC at ctlrct. It draws nothing when composition is
        /// off.
        /// </summary>
        public static void DrawText(Form form, string text, Font font, Rectangle ctlrct, int iglowSize, TextFormatFlags format)
        {
            if (!CompositionEnabled)
            {
                // Do nothing
                return;
            }
            RECT dlgRect = new RECT();
            RECT ctlRect = new RECT();
            dlgRect.left = ctlrct.Left;
            // The bitmap is 2*iglowSize wider and taller to leave room for the glow. A 100x20 rect
            // with glow 10 gives a 120x40 bitmap.
            dlgRect.right = ctlrct.Right + 2 * iglowSize;
            dlgRect.top = ctlrct.Top;
            dlgRect.bottom = ctlrct.Bottom + 2 * iglowSize;
            // Text is drawn at the bitmap's own origin and is placed at dlgRect only by the
            // BitBlt.
            ctlRect.left = 0;
            ctlRect.top = 0;
            ctlRect.right = dlgRect.right - dlgRect.left;
            ctlRect.bottom = dlgRect.bottom - dlgRect.top;
            IntPtr hdc = GetDC(form.Handle);
            IntPtr memdc = CreateCompatibleDC(hdc);
            IntPtr MemBmp;
            IntPtr hBmpOld = IntPtr.Zero;
            IntPtr hFontOld;
            BITMAPINFO bitmapInfo = new BITMAPINFO();
            bitmapInfo.bmiHeader.biHeight = -(dlgRect.bottom - dlgRect.top);
            bitmapInfo.bmiHeader.biWidth = dlgRect.right - dlgRect.left;
            bitmapInfo.bmiHeader.biPlanes = 1;
            bitmapInfo.bmiHeader.biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
            bitmapInfo.bmiHeader.biBitCount = 32;
            bitmapInfo.bmiHeader.biCompression = BI_RGB;
            if (SaveDC(memdc) != 0)
            {
                MemBmp = CreateDIBSection(memdc, ref bitmapInfo, DIB_RGB_COLORS, 0, IntPtr.Zero, 0);
                if (MemBmp != IntPtr.Zero)
                {
                    hBmpOld = SelectObject(memdc, MemBmp);
                    // ToHfont creates a GDI font that must be freed with DeleteObject, which
                    // happens below.
                    IntPtr hFont = font.ToHfont();
                    hFontOld = SelectObject(memdc, hFont);
                    try
                    {
                        // VisualStyleRenderer throws when visual styles are unavailable. The catch
                        // swallows this, so nothing is drawn but the GDI cleanup still runs.
                        VisualStyleRenderer rend = new
                            VisualStyleRenderer(VisualStyleElement.Window.Caption.Active);
                        DTTOPTS DttOpts;
                        DttOpts = new DTTOPTS();
                        DttOpts.dwSize = (uint)Marshal.SizeOf(typeof(DTTOPTS));
                        // DTT_COMPOSITED draws with alpha for a composited surface. DTT_GLOWSIZE
                        // makes iGlowSize take effect.
                        DttOpts.dwFlags = DTT_COMPOSITED | DTT_GLOWSIZE;
                        DttOpts.iGlowSize = iglowSize;
                        // A count of -1 draws the whole string.
                        DrawThemeTextEx(rend.Handle, memdc, 0, 0, text, -1,
                            (int)format, ref ctlRect, ref DttOpts);
                        BitBlt(hdc, dlgRect.left, dlgRect.top, dlgRect.right - dlgRect.left, dlgRect.bottom - dlgRect.top, memdc, 0, 0, SRCCOPY);
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                    // The original bitmap and font are restored before both objects are deleted.
                    SelectObject(memdc, hBmpOld);
                    SelectObject(memdc, hFontOld);
                    DeleteObject(MemBmp);
                    DeleteObject(hFont);
                    RestoreDC(memdc, -1);
                }
            }
            DeleteDC(memdc);
            ReleaseDC(form.Handle, hdc);
        }
    }
}
