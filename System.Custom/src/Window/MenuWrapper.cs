/*
 * Puts one API over the classic ContextMenu and the ContextMenuStrip; only one exists at a time,
 * chosen by UseVisualStyles. Every added element and attached source component is recorded.
 * Switching style then disposes the menu, builds the other kind, replays the elements and points
 * the sources at it. Drop-down item sources force the strip kind, and toolbar button and Menu
 * sources the classic kind. Static helpers separately show a ContextMenuStrip with a fade-in
 * driven by one shared timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace System.Custom.Window {
  /// <summary>
  /// Immutable entry: the parameterless constructor makes a separator, the other a clickable item
  /// whose Data becomes the menu item's Tag.
  /// </summary>
  public class MenuElement {
    string FText;
    Image FImage;
    Object FData;
    bool FChecked;
    bool FIsSeparator;
    EventHandler FOnClick;

    public string Text { get { return FText; } }
    public Image Image { get { return FImage; } }
    public Object Data { get { return FData; } }
    public bool Checked { get { return FChecked; } }
    public bool IsSeparator { get { return FIsSeparator; } }
    public EventHandler OnClick { get { return FOnClick; } }


    public MenuElement() {
      FIsSeparator = true;
    }
    public MenuElement(string text, bool isChecked, Image image, Object data, EventHandler click) {
      FText = text;
      FData = data;
      FImage = image;
      FOnClick = click;
      FChecked = isChecked;
    }
  }

  public class MenuWrapper {
    public enum AnimationEffect { None, Fade }
    /// <summary>
    /// Used only for the classic menu, which has no Visible state; Show raises it just for the
    /// duration of the Show call.
    /// </summary>
    bool FIsVisible;
    bool FUseVisualStyles;
    Image FBackgroundImage;
    Point FMenuPos = new Point(0, 0);
    ContextMenu FMenuWin32;
    ContextMenuStrip FMenuStrip;
    ToolStripRenderMode FRenderMode = ToolStripRenderMode.ManagerRenderMode;
    Collection<MenuElement> FElements = new Collection<MenuElement>();
    Collection<Component> FSourceControls = new Collection<Component>();
    CancelEventHandler FMenuOpening;
    /// <summary>
    /// Fade state shared by every wrapper: one strip fades at a time, and a cap set by
    /// MakeFadeEffect stays for later fades.
    /// </summary>
    static double FMaxMenuOpacity = 1d;
    static ContextMenuStrip FCurrentMenu;
    static Timer FTimerFader = new Timer();
    static MenuWrapper() {
      FTimerFader.Interval = 1;
      // Each tick adds 0.14: from 0, the seventh tick reaches 0.98, passing 0.93, so the cap is
      // applied and the menu released. The next tick finds no menu and stops the timer, as it also
      // does when the menu closes mid-fade.
      FTimerFader.Tick += (s, e) => {
        if (FCurrentMenu == null || !FCurrentMenu.Visible) {
          FCurrentMenu = null;
          FTimerFader.Stop();
          return;
        }
        FCurrentMenu.Opacity += 0.14;
        if (FCurrentMenu.Opacity > 0.93) {
          FCurrentMenu.Opacity = FMaxMenuOpacity;
          FCurrentMenu = null;
        }
      };
    }
    public static void ShowMenu(ContextMenuStrip menu) {
      // Opens at the cursor, flipped left or up when it would come within 10 pixels of the primary
      // working area. Cursor X 1850, width 120 and working width 1920 give 1980 > 1920, so x =
      // 1730.
      bool xExcess = Cursor.Position.X + menu.Width + 10 > Screen.PrimaryScreen.WorkingArea.Width;
      bool yExcess = Cursor.Position.Y + menu.Height + 10 > Screen.PrimaryScreen.WorkingArea.Height;
      int x = Cursor.Position.X - (xExcess ? menu.Width : 0);
      int y = Cursor.Position.Y - (yExcess ? menu.Height : 0);
      ShowMenu(menu, x, y);
    }
    public static void ShowMenu(ContextMenuStrip menu, int x, int y) {
      // A menu already fading is not shown again.
      if (FCurrentMenu == menu) return;
      FCurrentMenu = menu;
      FCurrentMenu.OwnerItem = null;
      FCurrentMenu.Opacity = 0;
      FCurrentMenu.Show(x, y);
      FTimerFader.Start();
    }
    public static void MakeFadeEffect(ContextMenuStrip menu, double maxOpacity) {
      // The cap is stored before the early return, so it applies even when this menu is already
      // fading.
      FMaxMenuOpacity = maxOpacity;
      if (FCurrentMenu == menu) return;
      FCurrentMenu = menu;
      FCurrentMenu.Opacity = 0;
      FCurrentMenu.Show();
      FTimerFader.Start();
    }

    public MenuWrapper() {
      CreateContextMenu();
    }
    /// <summary>
    /// Clear inside AssignSource creates the menu, of the classic kind since the style flag starts
    /// false.
    /// </summary>
    public MenuWrapper(Component source, EventHandler[] handlers) {
      AssignSource(source, handlers);
    }
    /// <summary>
    /// Both fields end null; recorded elements and sources stay for replay.
    /// </summary>
    void Destroy() {
      if (FMenuStrip != null) FMenuStrip.Dispose();
      if (FMenuWin32 != null) FMenuWin32.Dispose();
      FMenuStrip = null;
      FMenuWin32 = null;
    }
    /// <summary>
    /// Elements and sources are replayed after the rebuild. SetSourceControl can set
    /// UseVisualStyles again; the flag already holds the new value during the rebuild, so only a
    /// source of the other kind starts a nested rebuild.
    /// </summary>
    void RegenerateMenu(bool styles) {
      Destroy();
      if (styles)
        CreateContextMenuStrip();
      else
        CreateContextMenu();
      foreach (MenuElement me in FElements) {
        Add(me);
      }
      foreach (Component source in FSourceControls) {
        SetSourceControl(source);
      }
    }
    void CreateContextMenu() {
      FMenuWin32 = new ContextMenu();
    }
    /// <summary>
    /// Reapplies the stored render mode, background image and Opening handler, so a rebuilt strip
    /// matches the one it replaces.
    /// </summary>
    void CreateContextMenuStrip() {
      FMenuStrip = new ContextMenuStrip();
      FMenuStrip.RenderMode = FRenderMode;
      FMenuStrip.BackgroundImage = FBackgroundImage;
      FMenuStrip.BackgroundImageLayout = ImageLayout.Stretch;
      FMenuStrip.Opening += FMenuOpening;
    }
    /// <summary>
    /// Setting UseVisualStyles first rebuilds the menu in the needed kind when it differs, so the
    /// menu assigned next exists. Other component types are ignored.
    /// </summary>
    void SetSourceControl(Component control) {
      if (control is ToolStripDropDownItem) {
        UseVisualStyles = true;
        (control as ToolStripDropDownItem).DropDown = FMenuStrip;
      } else if (control is ToolBarButton) {
        UseVisualStyles = false;
        (control as ToolBarButton).DropDownMenu = FMenuWin32;
      } else if (control is Menu) {
        UseVisualStyles = false;
        (control as Menu).MenuItems.Clear();
        // A copy of the list is iterated so FMenuWin32.MenuItems can change during the loop
        // without breaking the enumeration.
        foreach (MenuItem item in new System.Collections.ArrayList(FMenuWin32.MenuItems)) {
          (control as Menu).MenuItems.Add(item);
        }
      }
    }
    public bool IsVisible {
      get {
        if (FMenuWin32 != null) return FIsVisible; else if (FMenuStrip != null) return FMenuStrip.Visible; else return false;
      }
    }
    public bool UseVisualStyles {
      get { return FUseVisualStyles; }
      set {
        if (FUseVisualStyles == value) return;
        // The flag is set before the rebuild so that SetSourceControl asking for the same value
        // hits the early return above.
        FUseVisualStyles = value;
        RegenerateMenu(value);
      }
    }
    public Image BackgroundImage {
      get { return FBackgroundImage; }
      set {
        FBackgroundImage = value;
        if (FMenuStrip != null) FMenuStrip.BackgroundImage = value;
      }
    }
    public CancelEventHandler MenuOpening {
      get { return FMenuOpening; }
      set {
        // With no strip this does nothing; otherwise the old handler is detached before the new
        // one is attached, so the strip never carries both.
        if (FMenuStrip == null) return;
        FMenuStrip.Opening -= FMenuOpening;
        FMenuOpening = value;
        FMenuStrip.Opening += FMenuOpening;
      }
    }
    public ToolStripRenderMode RenderMode {
      get { return FRenderMode; }
      set {
        FRenderMode = value;
        if (FMenuStrip != null) FMenuStrip.RenderMode = value;
      }
    }
    /// <summary>
    /// Rebuilds an empty menu of the current kind and points the recorded sources at it; unlike a
    /// style switch, elements are forgotten.
    /// </summary>
    public void Clear() {
      Destroy();
      FElements.Clear();
      if (FUseVisualStyles)
        CreateContextMenuStrip();
      else
        CreateContextMenu();
      foreach (Component source in FSourceControls)
        SetSourceControl(source);
    }
    public void AddSeparator() {
      Add(new MenuElement());
    }
    /// <summary>
    /// Data is matched against Tag by reference, so a boxed number or a separately built equal
    /// string does not match. Only the first matching item is disposed and only the first matching
    /// element forgotten.
    /// </summary>
    public void Remove(object data) {
      if (FMenuWin32 != null) {
        foreach (MenuItem item in FMenuWin32.MenuItems) {
          if (item.Tag == data) {
            item.Dispose();
            break;
          }
        }
      } else if (FMenuStrip != null) {
        foreach (ToolStripItem item in FMenuStrip.Items) {
          if (item.Tag == data) {
            item.Dispose();
            break;
          }
        }
      }
      foreach (MenuElement me in FElements) {
        if (me.Data == data) {
          FElements.Remove(me);
          break;
        }
      }
    }
    public void Add(MenuElement element) {
      Insert(-1, element);
    }
    public void AddSourceControl(Component control) {
      SetSourceControl(control);
      if (!FSourceControls.Contains(control))
        FSourceControls.Add(control);
    }
    public void Show(Control control, int x, int y) {
      FMenuPos.X = x;
      FMenuPos.Y = y;
      if (FMenuWin32 != null) {
        FIsVisible = true;
        FMenuWin32.Show(control, FMenuPos);
        FIsVisible = false;
      } else if (FMenuStrip != null) {
        FMenuStrip.Show(control, FMenuPos);
      }
    }
    /// <summary>
    /// An index past the end is clamped to the last position: with 3 items, index 5 becomes 2 and
    /// lands before the last item. A negative index appends, and separators always append.
    /// </summary>
    public void Insert(int index, MenuElement element) {
      if (FMenuWin32 != null) {
        if (element.IsSeparator) {
          FMenuWin32.MenuItems.Add("-");
        } else {
          MenuItem item = new MenuItem(element.Text, element.OnClick);
          if (index > FMenuWin32.MenuItems.Count - 1) index = FMenuWin32.MenuItems.Count - 1;
          if (index < 0) {
            FMenuWin32.MenuItems.Add(item);
          } else {
            FMenuWin32.MenuItems.Add(index, item);
          }
          item.Tag = element.Data;
          item.Checked = element.Checked;
          if (element.Image != null) {
            // One GDI bitmap serves as both the checked and the unchecked image, set by the item's
            // position in the native menu.
            var ptr = (element.Image as Bitmap).GetHbitmap();
            Win32.SetMenuItemBitmaps(FMenuWin32.Handle, (uint)item.Index, Win32.MF_BYPOSITION, ptr, ptr);
          }
        }
      } else if (FMenuStrip != null) {
        if (element.IsSeparator) {
          FMenuStrip.Items.Add(new ToolStripSeparator());
        } else {
          ToolStripMenuItem item = new ToolStripMenuItem(element.Text, element.Image, element.OnClick);
          if (index > FMenuStrip.Items.Count - 1) index = FMenuStrip.Items.Count - 1;
          if (index < 0) {
            FMenuStrip.Items.Add(item);
          } else {
            FMenuStrip.Items.Insert(index, item);
          }
          item.Tag = element.Data;
          item.Checked = element.Checked;
          // Images keep their own size instead of being scaled to the strip default.
          item.ImageScaling = ToolStripItemImageScaling.None;
        }
      }
      // The Contains check keeps replays during a rebuild from recording an element twice.
      if (!FElements.Contains(element))
        FElements.Add(element);
    }
    public void Add(string text, Image image, object data, EventHandler click) {
      Add(new MenuElement(text, false, image, data, click));
    }
    public void Add(string text, bool isChecked, object data, EventHandler click) {
      Add(new MenuElement(text, isChecked, null, data, click));
    }
    public void Insert(int index, string text, Image image, object data, EventHandler click) {
      Insert(index, new MenuElement(text, false, image, data, click));
    }
    public void Insert(int index, string text, bool isChecked, object data, EventHandler click) {
      Insert(index, new MenuElement(text, isChecked, null, data, click));
    }
    /// <summary>
    /// The menu is cleared first, or made when there is none. Handlers are paired with items by
    /// position; items beyond the handler array get no click handler.
    /// </summary>
    public void AssignSource(Component source, EventHandler[] handlers) {
      var en = handlers.GetEnumerator();
      Clear();
      // Classic items are copied without an image; strip items bring theirs.
      if (source is ContextMenu) {
        foreach (MenuItem item in (source as ContextMenu).MenuItems) {
          var handler = en.MoveNext() ? en.Current as EventHandler : null;
          Add(item.Text, null, item.Tag, handler);
        }
      } else if (source is ContextMenuStrip) {
        foreach (ToolStripItem item in (source as ContextMenuStrip).Items) {
          var handler = en.MoveNext() ? en.Current as EventHandler : null;
          Add(item.Text, item.Image, item.Tag, handler);
        }
      }
    }
  }
}
