/*
 * Slides a control between its minimum and maximum height with a WinForms timer, collapsing when
 * expanded and expanding when collapsed. When the slide ends, it updates the scrollable parent's
 * scroll area and scrolls the control into view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace System.Custom.Window {
  public static class ControlEffects {
    public static void Slide(Control control, SlideAction action, bool animate) {
      Slide(control, action, true, animate, null, null);
    }
    /// <summary>
    /// Control.Tag is the busy flag: any non-null Tag, including one set by other code, makes the
    /// call do nothing. A zero MaximumSize height gives no expanded size, so nothing happens.
    /// </summary>
    public static void Slide(Control control, SlideAction action, bool refresh, bool animate, Action<SlideAction> beforeAnimate, Action<SlideAction> afterAnimate) {
      if (control.Tag != null) return;

      var minHeight = control.MinimumSize.Height;
      var maxHeight = control.MaximumSize.Height;
      if (maxHeight == 0) return;

      // Integer step of one eighth of the range: min 20 and max 100 give 10, so a collapse goes
      // 100, 90, …, 30 and then snaps to 20. A range under 8 gives 0, which would never finish, so
      // the change is made at once.
      var delta = (maxHeight - minHeight) / 8;
      if (delta < 1) animate = false;

      var baseControl = control.Parent as ScrollableControl;
      var autoScrollMinSize = baseControl == null ? new Size() : baseControl.AutoScrollMinSize;
      // Runs on both paths: it clears the busy flag and gives the parent its stored scroll width
      // with the control's final height. beforeAnimate and afterAnimate fire only when animating.
      var completeAnimation = new Action<SlideAction>((a) => {
        control.Tag = null;
        if (baseControl != null) {
          baseControl.AutoScrollMinSize = autoScrollMinSize;
          baseControl.ScrollControlIntoView(control);
          if (refresh) baseControl.Refresh();
        }
        if (animate && afterAnimate != null) afterAnimate(a);
      });

      // A height above the minimum counts as expanded, so this branch collapses; an Expand request
      // here is already satisfied and returns.
      if (control.Height > minHeight) {
        if (action == SlideAction.Expand) return;
        action = SlideAction.Collapse;
        if (animate) {
          if (beforeAnimate != null) beforeAnimate(action);
          var t = new Timer();
          t.Interval = 1;
          control.Tag = "1";
          t.Tick += (s, e) => {
            if (control.Height > minHeight + delta) {
              control.Height -= delta;
              autoScrollMinSize.Height -= delta;
            } else {
              t.Dispose();
              control.Height = minHeight;
              autoScrollMinSize.Height = minHeight;
              completeAnimation(action);
            }
          };
          t.Start();
        } else {
          control.Height = minHeight;
          autoScrollMinSize.Height = minHeight;
          completeAnimation(action);
        }
      } else {
        if (action == SlideAction.Collapse) return;
        action = SlideAction.Expand;
        if (animate) {
          if (beforeAnimate != null) beforeAnimate(action);
          control.Tag = "1";
          var t = new Timer();
          t.Interval = 1;
          t.Tick += (s, e) => {
            if (control.Height < maxHeight - delta) {
              control.Height += delta;
              autoScrollMinSize.Height += delta;
            } else {
              t.Dispose();
              control.Height = maxHeight;
              autoScrollMinSize.Height = maxHeight;
              completeAnimation(action);
            }
          };
          t.Start();
        } else {
          control.Height = maxHeight;
          autoScrollMinSize.Height = maxHeight;
          completeAnimation(action);
        }
      }
    }
  }
}
