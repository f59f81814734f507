namespace System.Custom {
	public enum OS { Other, WindowsXP, VistaOrLater }

	/// <summary>
	/// Kinds of data TextSvc.Contains looks for; combine them to look for any of several.
	/// </summary>
	[Flags]
	public enum TextDataTypes { Url = 1, Email = 2, Digit = 4, Number = 8, Phone = 16 }
}

namespace System.Custom.Window {
	public enum SlideAction { Expand, Collapse }

	/// <summary>
	/// Window: another window of the same application took the focus; Application: another
	/// application did.
	/// </summary>
	public enum ActivationType { Window, Application }

	public enum WindowsTheme { Classic, Blue, Olive, Silver }

	public enum ColorThemeColors {
		Control, ControlLight, ControlMiddle, ControlDark, MenuDark, MenuLight, AreaDark, AreaLight,
		PanelDark, PanelLight, HeaderDark, HeaderLight, AppMenuDark, AppMenuLight, PatternDark,
		PatternLight, BackgroundDark, BackgroundLight, BackgroundMiddle
	}

	public enum ColorFillStyle { Plastic, Solid, Glass }

	public enum StatusGripStyle { Classic, Empty }

	public enum StatusBarDecoration { TopShadow, Empty }

	/// <summary> What a window shows in a visual region (IVisualRegion), e.g. a session's view. </summary>
	public interface IVisualRegion {
		bool IsVisible { get; }
		void Visualize();
		void Conceal();
	}

	public interface IWindow {
		bool IsActive { get; }
	}
}
