/*
 * Event argument types: one carries an activation kind, one a flash state with a count of
 * remaining flashes, and one a system command a handler can cancel through the inherited Cancel
 * flag.
 */
using System;

namespace System.Custom.Window {
  public class ActivationEventArgs : EventArgs {
    public readonly ActivationType ActivationType;

    public ActivationEventArgs(ActivationType t) {
      ActivationType = t;
    }
  }

  public class FlashWindowEventArgs : EventArgs {
    public bool Active;
    public int RemainTimes;
    public FlashWindowEventArgs(bool active, int remainTimes) {
      Active = active;
      RemainTimes = remainTimes;
    }
  }

  public class SystemCommandEventArgs : ComponentModel.CancelEventArgs {
    public readonly Win32.SystemCommand Command;
    public SystemCommandEventArgs(Win32.SystemCommand cmd, bool cancel)
      : base(cancel) {
      Command = cmd;
    }
  }
}
