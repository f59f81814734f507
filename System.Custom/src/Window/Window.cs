/*
 * Adds shared behavior to every form derived from it. Moving a visible, normal-state window snaps
 * it to its screen's working area, and a user close of a non-modal window hides it unless
 * DisposeOnClose is set. Activation is tracked, and deactivation reports whether focus went to
 * another window of this application or elsewhere. WndProc turns a few window messages into
 * events, and the glass effect is reapplied when the handle is created or desktop composition
 * changes. Translate walks the control tree and tool strip items, looking up "Name.Text" resource
 * keys.
 */
using System;
using System.ComponentModel;
using System.Custom.Drawing;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace System.Custom.Window {
  /// <summary>
  /// Base form of the application's windows: snapping to the screen edges, hiding instead of
  /// disposing on close, color theme and render mode, translation, glass and activation events.
  /// </summary>
  public class Window : Form, IWindow {
    const int WM_NCLBUTTONDBLCLK = 0x00A3;
    const int WM_SYSCOMMAND = 0x0112;
    const int WM_THEMECHANGED = 0x031A;
    const int WM_DWMCOMPOSITIONCHANGED = 0x031E;

    /// <summary> Distance in pixels from a screen edge at which a moved window sticks to it. </summary>
    public static int SnapDistance = 12;

    bool FScreenSnap = true;
    bool FDisposeOnClose;
    bool FIsActive;
    bool FAeroGlassEnabled;
    Control FAeroGlassExcludeControl;
    ColorTheme FColorTheme;
    ToolStripRenderMode FRenderMode = ToolStripRenderMode.ManagerRenderMode;

    public event EventHandler WindowsThemeChanged;
    public event EventHandler NCLMouseDClick;
    public event CancelEventHandler SystemMenu;
    public event EventHandler<ActivationEventArgs> Deactivation;
    public event EventHandler AeroGlassEffectChanged;

    [DefaultValue(true)]
    public bool ScreenSnap {
      get { return FScreenSnap; }
      set { FScreenSnap = value; }
    }

    /// <summary> When false, closing the window by the user hides it instead of disposing it. </summary>
    [DefaultValue(false)]
    public bool DisposeOnClose {
      get { return FDisposeOnClose; }
      set { FDisposeOnClose = value; }
    }

    [Browsable(false)]
    public bool IsActive { get { return FIsActive; } }

    [Browsable(false)]
    public virtual ColorTheme ColorTheme {
      // A window with no theme of its own, including after null is assigned, falls back to
      // ColorTheme.Default.
      get { return FColorTheme ?? ColorTheme.Default; }
      set {
        FColorTheme = value;
        // Invalidate(true) repaints the child controls too, so they pick up the new theme colors.
        Invalidate(true);
      }
    }

    [Browsable(false)]
    public virtual ToolStripRenderMode RenderMode {
      get { return FRenderMode; }
      set { FRenderMode = value; }
    }

    [DefaultValue(false)]
    public bool AeroGlassEnabled {
      get { return FAeroGlassEnabled; }
      set {
        // Assigning the current value neither reapplies the effect nor raises
        // AeroGlassEffectChanged.
        if (FAeroGlassEnabled == value) return;
        FAeroGlassEnabled = value;
        ApplyAeroGlass();
      }
    }

    [DefaultValue(null)]
    public Control AeroGlassExcludeControl {
      get { return FAeroGlassExcludeControl; }
      set {
        // There is no equality check here, so every assignment reapplies the effect and raises the
        // event.
        FAeroGlassExcludeControl = value;
        ApplyAeroGlass();
      }
    }

    /// <summary> The XP color scheme of the running Windows, Classic without visual styles. </summary>
    public static WindowsTheme WindowsTheme {
      get {
        // Without visual styles the color scheme is not read.
        if (!VisualStyleRenderer.IsSupported) return WindowsTheme.Classic;
        switch (VisualStyleInformation.ColorScheme) {
          case "NormalColor": return WindowsTheme.Blue;
          case "HomeStead": return WindowsTheme.Olive;
          case "Metallic": return WindowsTheme.Silver;
          default: return WindowsTheme.Classic;
        }
      }
    }

    /// <summary>
    /// Where a window with the given bounds lands when its edges lie within SnapDistance of the
    /// edges of area: each such edge is moved onto the area's edge.
    /// </summary>
    public static Point Snap(Rectangle bounds, Rectangle area) {
      var p = bounds.Location;
      // With SnapDistance 12 and an area 1280 wide, a 300-wide window at Left 8 snaps to X 0; at
      // Left 975 its right edge is 5 from 1280, so X becomes 980. The left edge wins when both
      // edges are in range, and the two axes are handled independently.
      if (Math.Abs(bounds.Left - area.Left) <= SnapDistance) p.X = area.Left;
      else if (Math.Abs(area.Right - bounds.Right) <= SnapDistance) p.X = area.Right - bounds.Width;
      if (Math.Abs(bounds.Top - area.Top) <= SnapDistance) p.Y = area.Top;
      else if (Math.Abs(area.Bottom - bounds.Bottom) <= SnapDistance) p.Y = area.Bottom - bounds.Height;
      return p;
    }

    public virtual void Translate(CultureInfo culture) {
      Translate(new ComponentResourceManager(GetType()), this, culture);
    }

    /// <summary>
    /// Applies the texts that resources hold for the culture to the control, its children and
    /// the items of its tool strips.
    /// </summary>
    public static void Translate(ComponentResourceManager resources, Control control, CultureInfo culture) {
      // Forms use the "$this" key and controls use their Name. A missing string returns null and
      // leaves the text unchanged.
      var text = resources.GetString((control is Form ? "$this" : control.Name) + ".Text", culture);
      if (text != null) control.Text = text;
      if (control is ToolStrip)
        foreach (ToolStripItem item in (control as ToolStrip).Items) Translate(resources, item, culture);
      foreach (Control child in control.Controls) Translate(resources, child, culture);
    }

    static void Translate(ComponentResourceManager resources, ToolStripItem item, CultureInfo culture) {
      var text = resources.GetString(item.Name + ".Text", culture);
      if (text != null) item.Text = text;
      if (item is ToolStripDropDownItem)
        foreach (ToolStripItem child in (item as ToolStripDropDownItem).DropDownItems) Translate(resources, child, culture);
    }

    protected virtual void UpdatewWindowView() {
    }

    void ApplyAeroGlass() {
      // Before the handle exists nothing is drawn, and OnHandleCreated applies the effect later.
      // The event is raised in both cases.
      if (IsHandleCreated) AeroGlass.ApplyEffect(this, FAeroGlassEnabled, FAeroGlassExcludeControl);
      if (AeroGlassEffectChanged != null) AeroGlassEffectChanged(this, EventArgs.Empty);
    }

    protected override void OnHandleCreated(EventArgs e) {
      base.OnHandleCreated(e);
      // Applies a glass setting made before the handle existed.
      if (FAeroGlassEnabled) ApplyAeroGlass();
    }

    protected override void OnLocationChanged(EventArgs e) {
      base.OnLocationChanged(e);
      // Hidden, minimized and maximized windows are left where they are. Setting Location raises
      // this handler again, but the snapped edge is then at distance 0, so Snap returns the same
      // point and the assignment is skipped.
      if (FScreenSnap && Visible && WindowState == FormWindowState.Normal) {
        var p = Snap(Bounds, Screen.FromControl(this).WorkingArea);
        if (p != Location) Location = p;
      }
    }

    protected override void OnActivated(EventArgs e) {
      FIsActive = true;
      base.OnActivated(e);
    }

    protected override void OnDeactivate(EventArgs e) {
      FIsActive = false;
      base.OnDeactivate(e);
      // If no form is active or this one still is, focus left the application; if another form is
      // active, it moved within the application.
      if (Deactivation != null)
        Deactivation(this, new ActivationEventArgs(Form.ActiveForm == null || Form.ActiveForm == this
          ? ActivationType.Application : ActivationType.Window));
    }

    protected override void OnFormClosing(FormClosingEventArgs e) {
      base.OnFormClosing(e);
      // A cancel from base handlers is respected. Modal dialogs and closes caused by code,
      // shutdown or the application exiting are not turned into hides.
      if (!e.Cancel && !FDisposeOnClose && !Modal && e.CloseReason == CloseReason.UserClosing) {
        e.Cancel = true;
        Hide();
      }
    }

    protected override void WndProc(ref Message m) {
      switch (m.Msg) {
        case WM_NCLBUTTONDBLCLK:
          if (NCLMouseDClick != null) NCLMouseDClick(this, EventArgs.Empty);
          break;
        case WM_SYSCOMMAND:
          // The system uses the low four bits of wParam, so they are masked off before the command
          // is compared.
          var cmd = (Win32.SystemCommand)((int)m.WParam & 0xFFF0);
          if ((cmd == Win32.SystemCommand.MouseMenu || cmd == Win32.SystemCommand.KeyMenu) && SystemMenu != null) {
            var args = new SystemCommandEventArgs(cmd, false);
            SystemMenu(this, args);
            // Returning skips base.WndProc, so a handler that cancels keeps the system menu from
            // opening.
            if (args.Cancel) return;
          }
          break;
        case WM_THEMECHANGED:
          if (WindowsThemeChanged != null) WindowsThemeChanged(this, EventArgs.Empty);
          break;
        case WM_DWMCOMPOSITIONCHANGED:
          ApplyAeroGlass();
          break;
      }
      base.WndProc(ref m);
    }
  }
}
