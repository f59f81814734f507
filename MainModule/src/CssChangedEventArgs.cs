/*
 * Event data carrying LogStyleName and a Changed flag, both readonly and set once by the
 * constructor.
 */
using System;

namespace MainModule {
    public class CssChangedEventArgs : EventArgs {
        public readonly bool     Changed;
        public readonly string   LogStyleName;

        public CssChangedEventArgs(string logStyleName, bool changed) {
            Changed      = changed;
            LogStyleName = logStyleName;
        }
    }
}
