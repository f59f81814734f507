/*
 * Defines named color schemes for window drawing: each theme maps ColorThemeColors keys to colors
 * and carries a fill style, a status grip style and a status bar decoration. The built-in System
 * and Standard themes are built from system colors. The XP and Lime themes are built from an XML
 * element whose attributes give colors as RGB triples or color names. The XML path fills unset
 * keys from base keys of the same theme and then from Standard, so Standard must exist first.
 * Default names the theme to use when none is chosen, and ThemeXP picks one by the current Windows
 * theme.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace System.Custom.Window {
  public class ColorTheme {
    /// <summary>
    /// Backing value for Default; null means fall back to System.
    /// </summary>
    static ColorTheme FDefault;

    public readonly string Name;
    public static readonly Color SilverLight = Color.FromArgb(223, 223, 227);
    public static readonly Color SilverLightLight = Color.FromArgb(236, 236, 240);
    /// <summary>
    /// Shared and mutable: writing through the indexer or this dictionary changes the theme for
    /// every holder of the same instance, including the static ones.
    /// </summary>
    public readonly Dictionary<ColorThemeColors, Color> Colors = new Dictionary<ColorThemeColors, Color>();
    public readonly ColorFillStyle FillStyle;
    public readonly StatusGripStyle StatusGripStyle;
    public readonly StatusBarDecoration StatusBarDecoration;

    public static readonly ColorTheme Lime;
    public static readonly ColorTheme System;
    public static readonly ColorTheme BlueXP;
    public static readonly ColorTheme OliveXP;
    public static readonly ColorTheme SilverXP;
    public static readonly ColorTheme Standard;
    public static readonly Color SearchBackgroundColor = Color.FromArgb(58, 110, 165);
    
    /// <summary>
    /// Standard is created before any XML theme because the XML constructor copies missing colors
    /// from it; reordering would make that lookup hit a null Standard.
    /// </summary>
    static ColorTheme() {
      System = new ColorTheme("System");
      Standard = new ColorTheme("Standard");
      BlueXP = new ColorTheme("BlueXP", XElement.Parse("<ColorTheme ControlLight=\"255 255 255\" Control=\"255 255 255\" ControlMiddle=\"255 255 255\" ControlDark=\"255 255 255\" />"));
      OliveXP = new ColorTheme("OliveXP", XElement.Parse("<ColorTheme ControlLight=\"252 252 254\" Control=\"244 243 238\" ControlMiddle=\"248 248 246\" ControlDark=\"244 243 238\" />"));
      SilverXP = new ColorTheme("SilverXP", XElement.Parse("<ColorTheme ControlLight=\"255 255 255\" Control=\"255 255 255\" ControlMiddle=\"255 255 255\" ControlDark=\"255 255 255\" />"));
      // Keys absent here are derived later. BackgroundDark takes ControlDark (143,146,130),
      // AreaDark takes ControlLight (250,251,240), and a key with no rule, such as HeaderDark,
      // takes Standard's White.
      Lime = new ColorTheme("Lime", XElement.Parse("<ColorTheme ColorType=\"Glass\" ControlLight=\"250 251 240\" AreaLight=\"254 255 252\" Control=\"205 206 177\" ControlMiddle=\"254 255 210\" ControlDark=\"143 146 130\" StatusGripStyle=\"Empty\" StatusBarDecoration=\"Empty\" />"));
    }

    /// <summary>
    /// Builds a theme from SystemColors, read once here. "Standard" gets the plastic look with a
    /// classic grip and a top shadow; any other name gets a flat solid look with no grip or
    /// decoration. Keys not set here read as White through the indexer.
    /// </summary>
    ColorTheme(string name) {
      Name = name;
      if (name == "Standard") {
        FillStyle = ColorFillStyle.Plastic;
        StatusGripStyle = StatusGripStyle.Classic;
        StatusBarDecoration = StatusBarDecoration.TopShadow;
        Colors[ColorThemeColors.Control] = SystemColors.Control;
        Colors[ColorThemeColors.MenuDark] = SystemColors.Control;
        Colors[ColorThemeColors.MenuLight] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.AreaDark] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.AreaLight] = Color.White;
        Colors[ColorThemeColors.PanelDark] = SystemColors.ControlDark;
        Colors[ColorThemeColors.PanelLight] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.HeaderDark] = Color.White;
        Colors[ColorThemeColors.HeaderLight] = Color.White;
        Colors[ColorThemeColors.ControlDark] = SystemColors.Control;
        Colors[ColorThemeColors.AppMenuDark] = SystemColors.Control;
        Colors[ColorThemeColors.AppMenuLight] = Color.White;
        Colors[ColorThemeColors.PatternDark] = SystemColors.Control;
        Colors[ColorThemeColors.PatternLight] = Color.White;
        Colors[ColorThemeColors.ControlLight] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.ControlMiddle] = SystemColors.ControlLight;
        Colors[ColorThemeColors.BackgroundDark] = SystemColors.ControlDark;
        Colors[ColorThemeColors.BackgroundLight] = SystemColors.Control;
        Colors[ColorThemeColors.BackgroundMiddle] = SystemColors.Control;
      } else {
        FillStyle = ColorFillStyle.Solid;
        StatusGripStyle = StatusGripStyle.Empty;
        StatusBarDecoration = StatusBarDecoration.Empty;
        Colors[ColorThemeColors.Control] = SystemColors.Control;
        Colors[ColorThemeColors.MenuDark] = SystemColors.Control;
        Colors[ColorThemeColors.MenuLight] = SystemColors.Control;
        Colors[ColorThemeColors.AreaDark] = SystemColors.ControlLight;
        Colors[ColorThemeColors.AreaLight] = SystemColors.ControlLight;
        Colors[ColorThemeColors.PanelDark] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.PanelLight] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.HeaderDark] = Color.White;
        Colors[ColorThemeColors.HeaderLight] = Color.White;
        Colors[ColorThemeColors.ControlDark] = SystemColors.Control;
        Colors[ColorThemeColors.AppMenuDark] = SystemColors.Control;
        Colors[ColorThemeColors.AppMenuLight] = SystemColors.Control;
        Colors[ColorThemeColors.PatternDark] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.PatternLight] = SystemColors.ControlLightLight;
        Colors[ColorThemeColors.ControlLight] = SystemColors.Control;
        Colors[ColorThemeColors.ControlMiddle] = SystemColors.Control;
        Colors[ColorThemeColors.BackgroundDark] = SystemColors.ControlDark;
        Colors[ColorThemeColors.BackgroundLight] = SystemColors.ControlDark;
        Colors[ColorThemeColors.BackgroundMiddle] = SystemColors.ControlDark;
      }
    }

    /// <summary>
    /// Blue, Olive and Silver map to their XP themes; any other Windows theme gives Default, which
    /// is System unless the application set another.
    /// </summary>
    public static ColorTheme ThemeXP {
      get {
        switch (Window.WindowsTheme) {
          case WindowsTheme.Blue: return BlueXP;
          case WindowsTheme.Olive: return OliveXP;
          case WindowsTheme.Silver: return SilverXP;
          default: return Default;
        }
      }
    }

    /// <summary>
    /// Returns the theme given to the setter, or System while none is set; assigning null brings
    /// System back.
    /// </summary>
    public static ColorTheme Default {
      get {
        if (FDefault != null) return FDefault;
        else return System;
      }
      set {
        FDefault = value;
      }
    }

    /// <summary>
    /// Enum attributes must match member names exactly, since Enum.Parse is case-sensitive here and
    /// throws on unknown text. A missing ColorType means Plastic, and a missing grip or decoration
    /// means Empty.
    /// </summary>
    public ColorTheme(string name, XElement xTheme) {
      Name = name;
      var xColorType = xTheme.Attribute("ColorType");
      var xStatusGripStyle = xTheme.Attribute("StatusGripStyle");
      var xStatusBarDecoration = xTheme.Attribute("StatusBarDecoration");
      FillStyle = xColorType == null ? ColorFillStyle.Plastic : (ColorFillStyle)Enum.Parse(typeof(ColorFillStyle), xColorType.Value);
      StatusGripStyle = xStatusGripStyle == null ? StatusGripStyle.Empty : (StatusGripStyle)Enum.Parse(typeof(StatusGripStyle), xStatusGripStyle.Value);
      StatusBarDecoration = xStatusBarDecoration == null ? StatusBarDecoration.Empty : (StatusBarDecoration)Enum.Parse(typeof(StatusBarDecoration), xStatusBarDecoration.Value);
      var colors = Enum.GetValues(typeof(ColorThemeColors));

      // First pass: each key reads the attribute of the same name. A value with a space, comma or
      // semicolon is split, with one separator between numbers, so "254 255 210" gives R 254, G
      // 255, B 210. Other text is taken as a color name, and a missing attribute is marked
      // Color.Empty for the second pass.
      foreach (ColorThemeColors col in colors) {
        var xColor = xTheme.Attribute(col.ToString());
        if (xColor == null) {
          Colors[col] = Color.Empty;
        } else if (xColor.Value.Contains(" ") || xColor.Value.Contains(",") || xColor.Value.Contains(";")) {
          var rgb = xColor.Value.Split(' ', ',', ';');
          // Only the first three parts are used; each must be a number from 0 to 255, or the
          // conversion or FromArgb throws.
          Colors[col] = Color.FromArgb(Convert.ToInt16(rgb[0]), Convert.ToInt16(rgb[1]), Convert.ToInt16(rgb[2]));
        } else {
          Colors[col] = Color.FromName(xColor.Value);
        }
      }
      // Second pass: an Empty key copies a base key of this theme (Control, ControlDark or
      // ControlLight). A key with no rule, or whose base is still Empty when visited, takes
      // Standard's value; keys are visited in enum order.
      foreach (ColorThemeColors col in colors) {
        if (Colors[col] == Color.Empty) {
          if (col == ColorThemeColors.BackgroundLight) {
            Colors[col] = Colors[ColorThemeColors.Control];
          } else if (col == ColorThemeColors.BackgroundMiddle) {
            Colors[col] = Colors[ColorThemeColors.Control];
          } else if (col == ColorThemeColors.BackgroundDark) {
            Colors[col] = Colors[ColorThemeColors.ControlDark];
          } else if (col == ColorThemeColors.AreaDark) {
            Colors[col] = Colors[ColorThemeColors.ControlLight];
          } else if (col == ColorThemeColors.AreaLight) {
            Colors[col] = Colors[ColorThemeColors.ControlLight];
          } else if (col == ColorThemeColors.PanelDark) {
            Colors[col] = Colors[ColorThemeColors.Control];
          } else if (col == ColorThemeColors.PanelLight) {
            Colors[col] = Colors[ColorThemeColors.ControlLight];
          } else if (col == ColorThemeColors.PatternDark) {
            Colors[col] = Colors[ColorThemeColors.Control];
          } else if (col == ColorThemeColors.PatternLight) {
            Colors[col] = Colors[ColorThemeColors.ControlLight];
          } else if (col == ColorThemeColors.AppMenuLight) {
            Colors[col] = Colors[ColorThemeColors.ControlLight];
          } else if (col == ColorThemeColors.AppMenuDark) {
            Colors[col] = Colors[ColorThemeColors.Control];
          }
          if (Colors[col] == Color.Empty) Colors[col] = Standard[col];
        }
      }
    }

    /// <summary>
    /// Copies the settings and every color entry into this theme's own dictionary, so later color
    /// changes to either theme do not reach the other.
    /// </summary>
    public ColorTheme(string name, ColorTheme theme) {
      Name = name;
      FillStyle = theme.FillStyle;
      StatusGripStyle = theme.StatusGripStyle;
      StatusBarDecoration = theme.StatusBarDecoration;
      foreach (var col in theme.Colors) {
        Colors[col.Key] = col.Value;
      }
    }

    /// <summary>
    /// A key missing from the dictionary reads as White instead of throwing; the setter adds or
    /// overwrites the entry.
    /// </summary>
    public Color this[ColorThemeColors color] {
      get {
        Color c = Color.Empty;
        if (!Colors.TryGetValue(color, out c)) return Color.White;
        else return c;
      }
      set { Colors[color] = value; }
    }

    /// <summary>
    /// Lets lists and debuggers show a theme by its name.
    /// </summary>
    public override string ToString() {
      return Name;
    }

  }
}
