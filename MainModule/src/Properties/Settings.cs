/*
 * Keeps user-scoped preferences: window bars, contact list filters, docking and colour styling.
 * Each is stored under a string key through the ApplicationSettingsBase indexer and cast back to
 * its type on read. One shared instance, wrapped by Synchronized, is reached through Default. A
 * value missing from the user's configuration falls back to the string in its DefaultSettingValue
 * attribute, converted to the property type. Values set here are written to the user's
 * configuration when Save is called on the instance.
 */
namespace MainModule.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once, the first time the type is used; Synchronized returns a wrapper whose
        /// indexer access is thread-safe, so all callers share one locked set of values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every reader and writer should go through this instance so that changes are seen
        /// application-wide.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Defaults to true. The key string must match the property name, so renaming one means
        /// renaming the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowMainWindowTopToolbar {
            get {
                // The indexer returns object and the cast unboxes it, so the stored value must
                // really be a bool.
                return ((bool)(this["ShowMainWindowTopToolbar"]));
            }
            set {
                this["ShowMainWindowTopToolbar"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true, independently of the top toolbar.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowMainWindowBottomToolbar {
            get {
                return ((bool)(this["ShowMainWindowBottomToolbar"]));
            }
            set {
                this["ShowMainWindowBottomToolbar"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowMainWindowMenuBar {
            get {
                return ((bool)(this["ShowMainWindowMenuBar"]));
            }
            set {
                this["ShowMainWindowMenuBar"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ScreenSnap {
            get {
                return ((bool)(this["ScreenSnap"]));
            }
            set {
                this["ScreenSnap"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false, one of only two switches here that start off; the other is
        /// ApplyStylesToMenus.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MaxAeroGlassEffect {
            get {
                return ((bool)(this["MaxAeroGlassEffect"]));
            }
            set {
                this["MaxAeroGlassEffect"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowMainWindowAccountBar {
            get {
                return ((bool)(this["ShowMainWindowAccountBar"]));
            }
            set {
                this["ShowMainWindowAccountBar"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowContactGroups {
            get {
                return ((bool)(this["ShowContactGroups"]));
            }
            set {
                this["ShowContactGroups"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowOfflineContacts {
            get {
                return ((bool)(this["ShowOfflineContacts"]));
            }
            set {
                this["ShowOfflineContacts"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowHiddenContacts {
            get {
                return ((bool)(this["ShowHiddenContacts"]));
            }
            set {
                this["ShowHiddenContacts"] = value;
            }
        }
        
        /// <summary>
        /// Stored as text, not as an enum, so any reader must parse it and cope with a value it
        /// does not recognize; the default is "ClassicWindowNormal".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ClassicWindowNormal")]
        public string WindowDockType {
            get {
                return ((string)(this["WindowDockType"]));
            }
            set {
                this["WindowDockType"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WindowDockRight {
            get {
                return ((bool)(this["WindowDockRight"]));
            }
            set {
                this["WindowDockRight"] = value;
            }
        }
        
        /// <summary>
        /// A string setting whose default is the empty string instead of a named theme.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColorThemeName {
            get {
                return ((string)(this["ColorThemeName"]));
            }
            set {
                this["ColorThemeName"] = value;
            }
        }
        
        /// <summary>
        /// A string setting with an empty-string default, like ColorThemeName.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ColorFillStyle {
            get {
                return ((string)(this["ColorFillStyle"]));
            }
            set {
                this["ColorFillStyle"] = value;
            }
        }
        
        /// <summary>
        /// Stored by name as text; the default is "Professional".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Professional")]
        public string RenderModeName {
            get {
                return ((string)(this["RenderModeName"]));
            }
            set {
                this["RenderModeName"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ApplyStylesToMenus {
            get {
                return ((bool)(this["ApplyStylesToMenus"]));
            }
            set {
                this["ApplyStylesToMenus"] = value;
            }
        }
    }
}
