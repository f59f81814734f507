/*
 * Declares the menus, toolbars, panels, labels and status bar of the main application window,
 * along with a few private state fields, and frees the window's component container when the
 * window is disposed. The class derives from a custom Window base and implements IMainWindow. A
 * handful of menus and strips are internal so that other types in the same assembly can reach
 * them, while every other control field stays private. Dispose releases the container only on an
 * explicit dispose and then always hands off to the base class.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CoreTypes;
using CustomControls;

namespace MainModule
{
    public partial class MainWindow : System.Custom.Window.Window, IMainWindow
    {
        #region Controls

        /// <summary>
        /// Container for non-visual components registered with it. Disposing it disposes each
        /// component it holds, so anything added here needs no separate cleanup. It can remain null
        /// when nothing was registered, which is why Dispose checks it first.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutMainView;
        private ItemViewSet itemViewControl;
        private ContextMenuStrip menuContacts;
        private ToolStripMenuItem itemAddContact;
        private ToolStripMenuItem itemPeopleSearch;
        private ToolStripMenuItem itemProfile;
        private ToolStripMenuItem itemAccount;
        private ToolStripMenuItem itemContacts;
        private ToolStripSeparator itemSeparator7;
        private ToolStripMenuItem itemSessions;
        private ToolStripMenuItem itemOptions;
        private ToolStripMenuItem itemEventLog;
        private ToolStripMenuItem itemSupport;
        private ContextMenuStrip menuHelp;
        private ToolStripMenuItem itemOurWebsite;
        private ToolStripSeparator itemSeparator19;
        private ContextMenuStrip menuLayout;
        private ToolStripMenuItem itemFloatingPanel;
        private ToolStripMenuItem itemClosurePanel;
        private ToolStripMenuItem itemEmbeddedPanel;
        private ToolStripMenuItem itemViewRightSide;
        private ToolStripMenuItem itemViewLeftSide;
        private ToolStripMenuItem itemNewChat;
        private ToolStripMenuItem itemNewVoiceCall;
        private ToolStripMenuItem itemNewVideoCall;
        private ToolStripSeparator itemSeparator5;
        private ToolStripMenuItem itemNewVideoTranslation;
        private ToolStripMenuItem itemNewRadioTranslation;
        private ToolStripMenuItem itemPresence;
        private ToolStripMenuItem itemClassicWindowLarge;
        private ToolStripMenuItem itemClassicWindowNormal;
        private ToolStripMenuItem itemStatusNA;
        private ToolStripMenuItem itemStatusAway;
        private ToolStripMenuItem itemStatusOnline;
        private ToolStripMenuItem itemStatusInvisible;
        private ToolStripMenuItem itemStatusPhantom;
        private ToolStripMenuItem itemAbout;
        private TableLayoutPanel tableLayoutAccountBar;
        private Panel panelAccountBar;
        private ContextMenuStrip menuOptions;
        private ToolStripMenuItem itemLayout;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem itemAppSettings;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripDropDownButton buttonProfile;
        private ToolStripLabel labelAccount;
        private ToolStripDropDownButton buttonContactList;
        private ToolStrip toolStripBottom;
        private ToolStripMenuItem menuItemContacts;
        private ToolStripMenuItem menuItemProfile;
        private ToolStripMenuItem menuItemPresence;
        private ToolStripMenuItem menuItemOptions;
        private ToolStripMenuItem menuItemHelp;
        private ToolStripMenuItem menuItemPersonal;
        private ToolStripSeparator toolStripSeparator18;
        private ContextMenuStrip menuRenderMode;
        private ToolStripMenuItem itemRenderModeSystem;
        private ToolStripMenuItem itemRenderModeOffice2003;
        private ToolStripMenuItem itemNewPhoneCall;
        private ToolStripMenuItem itemNewDesktopShare;
        private StatusStrip statusBar;
        private ToolStripStatusLabel statusBarLabel;
        private ToolStripMenuItem itemExit;
        private ToolStripMenuItem itemStatusOffline;
        private ContextMenuStrip menuCreateSession;
        /// <summary>
        /// Internal rather than private, so code elsewhere in this assembly can open or fill this
        /// main menu directly; narrowing it to private would break such callers at compile time.
        /// </summary>
        internal ContextMenuStrip menuMain;
        /// <summary>
        /// Internal for the same reason as menuMain: this presence menu is meant to be reachable
        /// from other types in the assembly.
        /// </summary>
        internal ContextMenuStrip menuPresence;
        private ToolTip toolTipUser;
        private ContextMenuStrip menuProfile;
        private ToolStripMenuItem itemAddAccount;
        private ToolStripMenuItem itemRemoveAccount;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem itemManageAccounts;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem itemLogonAs;
        private ToolStripMenuItem itemImportProfile;
        private ContextMenuStrip menuFillStyles;
        private ContextMenuStrip menuThemes;
        private ContextMenuStrip menuView;
        private ToolStripMenuItem itemShowMenuBar;
        private ToolStripMenuItem itemShowAccountBar;
        private ToolStripMenuItem itemView;
        private ToolStripMenuItem itemSystemTheme;
        private ToolStripMenuItem itemApplyStylesToMenus;
        private ToolStripSeparator toolStripSeparator12;
        private Panel panelUserpic;
        private Label labelUserpic;
        private Panel panelInfoBar;
        private LinkLabel labelStatusMessage;
        private TextBox textBoxStatusMessage;
        private ToolStripMenuItem itemFindPerson;
        private ToolStripSeparator toolStripSeparator15;
        private ContextMenuStrip menuContactsView;
        private ToolStripMenuItem itemShowGroups;
        private ToolStripMenuItem itemShowOfflineContacts;
        private ToolStripMenuItem itemShowHiddenContacts;
        private ToolStripMenuItem itemServiceMenu;
        private LinkLabel labelAccountName;
        private ToolStripMenuItem itemCreateGroup;
        private ToolStripStatusLabel statusBarImage;
        private ToolStripDropDownButton buttonServiceMenu;
        private ToolStripMenuItem itemThemes;
        private ToolStripMenuItem itemFillStyles;
        private ToolStripMenuItem itemRenderMode;
        private ToolStripButton buttonSearch;
        private ToolStripDropDownButton buttonPresence;
        private ToolStripMenuItem itemShowTopToolbar;
        private ToolStripMenuItem itemShowBottomToolbar;
        private ToolStripMenuItem itemContactsView;
        private Panel panelAppMenuBar;
        private Panel panelTopToolbar;
        private Panel panelBottomToolbar;
        /// <summary>
        /// Internal like menuPresence, but kept as a separate strip with its own item set, so the
        /// two menus' items must be maintained independently.
        /// </summary>
        internal ContextMenuStrip menuGlobalPresence;
        private ToolStripMenuItem itemGlobalStatusOnline;
        private ToolStripMenuItem itemGlobalStatusAway;
        private ToolStripMenuItem itemGlobalStatusInvisible;
        private ToolStripMenuItem itemGlobalStatusPhantom;
        private ToolStripMenuItem itemGlobalStatusNA;
        private ToolStripMenuItem itemGlobalStatusOffline;
        private ToolStripMenuItem itemAccountPresence;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem itemExit2;
        private ToolStripMenuItem itemJoinUs;
        /// <summary>
        /// Internal, as is menuAppMain below, so other types in the assembly can add or change
        /// items on the top tool strip and the main menu bar.
        /// </summary>
        internal ToolStrip toolStripTop;
        internal MenuStrip menuAppMain;
        private ToolStripMenuItem menuItemSessions;
        private ContextMenuStrip menuSessions;
        private ToolStripMenuItem itemMainMenu;
        private ToolStripMenuItem menuItemEventLog;
        #endregion

        #region Fields

        /// <summary>
        /// The state fields below start at their language defaults (zero, false or null) until some
        /// code assigns them; code that reads them must tolerate those defaults.
        /// </summary>
        int FFloatingMoveDelta;
        Boolean FCreateSessionView;
        Boolean FComposeContactsDenied;

        Int32 FDockTimerControlInterval;
        Int32 FDockTimerAnimationInterval;

        /// <summary>
        /// Font objects hold GDI resources, so whoever creates these fonts also has to decide when
        /// to dispose them; they are not part of the components container.
        /// </summary>
        Font FLabelFont;
        Font FLabelFontU;
        Padding FPadding;

        /// <summary>
        /// With System.Windows.Forms imported and no other timer namespace in scope, this resolves
        /// to the Windows Forms timer, whose Tick events run on the UI thread, so handlers may
        /// touch controls directly.
        /// </summary>
        Timer FDockingTimer;

        /// <summary>
        /// Null until a collection is created and assigned; Collection&lt;T&gt; keeps insertion
        /// order and accepts duplicates and null entries.
        /// </summary>
        Collection<PresenceNotification> FSignedOnNotifications;

        /// <summary>
        /// Both images stay null until loaded, so drawing code that uses them must check for null
        /// or make sure they are assigned first.
        /// </summary>
        Image FArrowDownImage;
        Image FArrowUpImage;
        #endregion

        #region Methods

        /// <summary>
        /// Follows the standard dispose pattern: disposing is true for an explicit Dispose call and
        /// false when the finalizer runs.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Managed components are released only on an explicit dispose, because during
            // finalization they may already have been finalized. The null check covers the case
            // where the container was never created.
            if (disposing && components != null)
                components.Dispose();

            // Runs in both paths so the base window can release whatever it owns, such as its
            // handle and child controls; returning early here would leak those resources.
            base.Dispose(disposing);
        }
        #endregion
    }
}
