/*
 * Mirrors the native four-int MARGINS layout in sequential order, for passing margins to native
 * calls.
 */
using System.Runtime.InteropServices;

namespace System.Custom.Drawing {
    [StructLayout(LayoutKind.Sequential)]
    struct MARGINS {
        public int cxLeftWidth;
        public int cxRightWidth;
        public int cyTopHeight;
        public int cyBottomHeight;

        public MARGINS(int all) {
            // Negative widths are clamped to 0, so only the bool constructor can yield -1.
            this.cxLeftWidth = this.cxRightWidth = this.cyTopHeight = this.cyBottomHeight = (all < 0 ? 0 : all);
        }

        public MARGINS(bool fullWindow) {
            this.cxLeftWidth = this.cxRightWidth = this.cyTopHeight = this.cyBottomHeight = (fullWindow ? -1 : 0);
        }
    }
}
