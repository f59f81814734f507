/*
 * A WinForms user control that shows a media session on one of two overlapping panels: a start
 * page for setting up a session and a main page for one in progress. Visualize chooses the panel
 * from the session state, and ShowMainPage and ShowStartPage swap the panels' visibility and
 * repaint. The Apply handler either creates and starts a new session through the communicator,
 * using the values of the Session* properties, or pushes those values and new invitations to the
 * attached session. The color theme is a static field, so every instance shares it, and the paint
 * handlers draw through the communicator with that theme.
 */
namespace CoreTypes
{
using System.ComponentModel;
using System.Globalization;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Custom;
using System.Custom.Window;
using CustomControls;

/// <summary>
/// Many session parameter properties return fixed values and discard assignments. Only the virtual
/// ones can be replaced by derived visualizers.
/// </summary>
public class SessionVisualizer : UserControl, ISessionVisualizer, IVisualRegion
{
    /// <summary>
    /// Remembers the runtime type of the last non-null session assigned. Apply uses it to pick the
    /// kind of session to create when Tag holds no session.
    /// </summary>
    private Type FSessionType = null;
    /// <summary>
    /// Set only through Session. An IMediaSession that is not a MediaSession is stored as null.
    /// </summary>
    protected MediaSession FSession = null;
    protected IBaseCommunicator FCommunicator = null;
    /// <summary>
    /// Created lazily by Translate for the runtime type, so a derived visualizer reads its own
    /// resources.
    /// </summary>
    protected ComponentResourceManager FResources = null;

    protected Panel panelStartPage;
    protected Panel panelMainPage;

    private static ColorTheme FColorTheme = null;

    /// <summary>
    /// Layout stays suspended while both panels get their resource-driven settings.
    /// ResumeLayout(false) then skips an immediate layout pass.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SessionVisualizer));

        panelStartPage = new Panel();
        panelMainPage = new Panel();
        SuspendLayout();

        panelStartPage.BackColor = Color.WhiteSmoke;
        resources.ApplyResources(panelStartPage, "panelStartPage");
        panelStartPage.MinimumSize = new Size(480, 380);
        panelStartPage.Name = "panelStartPage";

        panelMainPage.BackColor = Color.GhostWhite;
        resources.ApplyResources(panelMainPage, "panelMainPage");
        panelMainPage.Name = "panelMainPage";

        Controls.Add(panelMainPage);
        Controls.Add(panelStartPage);
        resources.ApplyResources(this, "$this");
        Name = "SessionVisualizer";
        ResumeLayout(false);
    }

    /// <summary>
    /// Leaves the communicator null. The paint handlers check for that and draw nothing.
    /// </summary>
    protected SessionVisualizer() : base()
    {
        InitializeComponent();
    }

    public SessionVisualizer(IBaseCommunicator communicator) : base()
    {
        InitializeComponent();        
        FCommunicator = communicator;
        panelMainPage.BringToFront();
    }

    public void Conceal()
    {
        base.Hide();
    }

    public bool IsVisible { get { return Visible; } }

    /// <summary>
    /// Suspends layout on both this control and its parent, so the page switch, BringToFront and
    /// showing are laid out once. A parent is required. A Closed state or no session shows the
    /// start page. Any state not listed leaves the panels as they are.
    /// </summary>
    public virtual void Visualize()
    {
        SuspendLayout();
        Parent.SuspendLayout();

        if (Session != null)
        {
            switch (Session.State)
            {
                case SessionState.Ready:
                case SessionState.Waiting:
                case SessionState.Sending:
                case SessionState.Establishing: ShowMainPage(); break;
                case SessionState.Closed: ShowStartPage(true); break;
            }
        }
        else ShowStartPage(true);

        BringToFront();
        Visible = true;

        Parent.ResumeLayout();
        ResumeLayout();
        Refresh();
    }

    /// <summary>
    /// Visualizers appearance management.
    /// </summary>
    public ColorTheme ColorTheme
    { 
        get { return FColorTheme; }
        set
        {
            // The field is static, so this changes the theme for every visualizer, but only this
            // instance is repainted here.
            FColorTheme = value;
            Refresh();
        }
    }

    public ToolStripRenderMode RenderMode
    {
        // Always Custom, and assignments are discarded, including the one made in
        // communicator_StylesChanged.
        get { return ToolStripRenderMode.Custom; }
        set { }
    }

    public bool ParamsEnabled
    {
        get { return true; }
        set { }
    }

    /// <summary>
    /// Mediawindow reference.
    /// </summary>
    public IMediaWindow MediaWindow
    {
        // Null when the hosting form does not implement IMediaWindow.
        get { return FindForm() as IMediaWindow; }
        set
        {
            // Nothing is stored. Null detaches the current session from the hosting window, and
            // any other value attaches it. In both cases the setter reads the getter, so the form
            // must be a media window.
            if (value == null) MediaWindow.DetachSession(Session);
            else MediaWindow.AttachSession(Session);
        }
    }

    public virtual IMediaSession Session
    {
        get { return FSession; }
        set
        {
            // Skips the refresh when the same session is assigned again. Assigning null keeps
            // FSessionType at the previous session's type.
            if (FSession == value) return;

            FSession = value as MediaSession;
            if (FSession != null) FSessionType = FSession.GetType();
            RefreshView();
        }
    }

    /// <summary>
    /// Title, which is usually displayed in the window title.
    /// </summary>
    public virtual string SessionCaption
    {
        get { return CoreTypes.Properties.Resources.S_New + " " + SessionFullTypeTag; }
        set { }
    }

    /// <summary>
    /// Session subject, at user's choice.
    /// </summary>
    public virtual string SessionSubject
    {
        get { return ""; }
        set { }
    }

    public virtual string SessionTypeTag
    {
        // Cuts the runtime class name at "Session" with the SubstrBefore extension. Derived
        // visualizers therefore get a tag from their own class name.
        get { return GetType().Name.SubstrBefore("Session"); }
    }

    public virtual string SessionDescription
    {
        get { return ""; }
        set { }
    }

    public virtual string SessionFullTypeTag 
    {
        // With this class's SessionSubtype, which always returns Personal, the lowercased session
        // word is always appended.
        get { return SessionTypeTag + " " + SessionSubtype + (SessionSubtype == SessionSubtype.Personal ? " " + CoreTypes.Properties.Resources.S_Session.ToLower() : ""); }
    }

    /// <summary>
    /// A text message that the host asks when inviting.
    /// </summary>
    public virtual string SessionInvitationText
    {
        get { return ""; }
        set { }
    }

    /// <summary>
    /// A type of visualizers media sessions which are visualized by this visualizer.
    /// </summary>
    public Type SessionType
    {
        get { return FSessionType; }
        set
        {
            // Ignored while a session is attached, because the type then comes from the session
            // itself.
            if (FSession == null) FSessionType = value;
        }
    }

    public string SessionHost
    {
        get { return ""; }
        set { }
    }

    /// <summary>
    /// A time span [sec] in between first and last actions of the same or another participant(s). 0 is no idle.
    /// </summary>
    public int SessionIdleTimeout
    {
        get { return 0; }
        set { }
    }

    public IItemView SessionUsers
    {
        get { return null; }
    }

    public bool SessionRemoveOnIdle
    {
        get { return false; }
        set { }
    }

    /// <summary>
    /// Invitable contacts for other users (using a session visualizer).
    /// </summary>
    public IItemView AccountContacts
    {
        get { return null; }
    }

    /// <summary>
    /// The minimum of active members (the session is closed when in INITIALISING or ACTIVE state and the number of participants are under the limit).
    /// </summary>
    public int SessionParticipantsLimit
    {
        get { return 0; }
        set { }
    }

    /// <summary>
    /// Private, Single, Conference, Group, Settings...
    /// A representation of the way of being used.
    /// </summary>
    public SessionSubtype SessionSubtype 
    {
        get { return SessionSubtype.Personal; }
        set { }
    }

    /// <summary>
    /// Internal, Public. 
    /// A representation of seeing options.    
    /// </summary>
    public SessionVisibility SessionVisibility
    {
        get { return SessionVisibility.Private; }
        set { }
    }

    /// <summary>
    /// Allow, Deny, Invite.
    /// An option if new users can join themselves.
    /// </summary>
    public SessionJoinFilter SessionJoinFilter
    {
        get { return SessionJoinFilter.Deny; }
        set { }
    }
    /// <summary>
    /// Centralized, Distributed, None.
    /// A representation of the way to host session (Peer-2-Peer, Peer-2-Server, Peer-2-Peer-Server).
    /// </summary>
    public SessionHostingType SessionHostingType
    {
        get { return SessionHostingType.None; }
        set { }
    }

    /// <summary>
    /// Swaps visibility only when the main page is hidden, but repaints in every case.
    /// </summary>
    public void ShowMainPage()
    {
        if (!this.panelMainPage.Visible)
        {
            this.panelMainPage.Visible = true;
            this.panelStartPage.Visible = false;
        }
        Refresh();
    }

    /// <summary>
    /// Unlike ShowMainPage, this ends with the virtual RefreshView, so derived visualizers can
    /// rebuild their view here.
    /// </summary>
    public void ShowStartPage(bool settings)
    {
        if (!this.panelStartPage.Visible)
        {
            this.panelStartPage.Visible = true;
            this.panelMainPage.Visible = false;
        }
        RefreshView();
    }

    public void ShowSessionParams(IMediaSession session, bool settings)
    {
    }

    public virtual void ClearView()
    {
    }

    public virtual void RefreshView() { Refresh(); }

    public virtual void Translate(CultureInfo culture)
    {
        if (FResources == null) FResources = new ComponentResourceManager(GetType());

        // Translates only the first child control and its contents. Nothing happens when there are
        // no children.
        if (Controls.Count > 0) System.Custom.Window.Window.Translate(FResources, Controls[0], culture);
    }

    /// <summary>
    /// Event fired when the Apply button is pressed.
    /// </summary>
    public event EventHandler ApplyPressed;

    /// <summary>
    /// Three paths. With no session and at least one remote user listed, a new session is created
    /// and started. With no session and no such users, the session in Tag (possibly null) is made
    /// active. With an attached session, its parameters and invitations are updated and it is
    /// activated.
    /// </summary>
    private void buttonApply_Click(object sender, EventArgs e)
    {
        if (Session == null) // send parameters
        {
            MediaSession session = null;
            // Tag may carry a session whose runtime type decides the kind of session to create.
            var taggedSession = Tag as MediaSession;
            // Deferred query over the participant list. It keeps items that carry a User and drops
            // Account entries, so the owner alone does not count as a participant. Count()
            // enumerates it once, and CreateMediaSession receives it again.
            var users = from item in SessionUsers.Items
                        where item[typeof(User)] is User
                        select item[typeof(User)] as User into user
                        where !(user is Account)
                        select user;
            if (users.Count() > 0)
            {
                // The communicator maps the chosen type to its own session type. A null result
                // shows a message and returns before ApplyPressed is raised.
                session = FCommunicator.CreateMediaSession(FCommunicator.SupportedMediaSessionTypes[(taggedSession == null ? SessionType : taggedSession.GetType())], FCommunicator.CurrentAccount, users, SessionVisibility, SessionHostingType, null, SessionSubtype) as MediaSession;
                if (session == null)
                {                    
                    MessageBox.Show(CoreTypes.Properties.Resources.S_This_type_of_interaction_is_not_supported, CoreTypes.Properties.Resources.S_Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The parameters are copied before Start, so the started session and its first
                // invitations see them.
                session.LogEvents = true;
                session.Subject = SessionSubject;
                session.JoinFilter = SessionJoinFilter;
                session.IdleTimeout = SessionIdleTimeout;
                session.RemoveOnIdle = SessionRemoveOnIdle;
                session.InvitationText = SessionInvitationText;
                session.ParticipantsLimit = SessionParticipantsLimit;
                // The new session's own visualizer gets copies of this participant list and of the
                // main window's contact view.
                session.Visualizer.SessionUsers.CopyFrom(SessionUsers);
                session.Visualizer.AccountContacts.CopyFrom(FCommunicator.MainWindow.GetContactsView(null));
                session.Start();
                MediaWindow.ActiveMediaSession = session;
            }
            else // connect parameters
                MediaWindow.ActiveMediaSession = taggedSession;
        }
        else // update parameters, send invitation
        {
            var session = Session as MediaSession;
            // Only the owner can change parameters. Other participants just activate the session
            // below.
            if (session.SessionOwner == session.Account) // update invitation
            {
                // A personal session only gets restarted when closed. Its parameters are not
                // updated.
                if (session.IsPersonal)
                {
                    if (session.State == SessionState.Closed) session.Start();
                }
                else
                {

                    session.Subject = SessionSubject;
                    session.JoinFilter = SessionJoinFilter;
                    session.IdleTimeout = SessionIdleTimeout;
                    session.RemoveOnIdle = SessionRemoveOnIdle;
                    session.InvitationText = SessionInvitationText;
                    session.ParticipantsLimit = SessionParticipantsLimit;
                    // Only users that the session reports as needing an invitation are added to
                    // Invitees, so existing invitees are not added twice.
                    var users = from item in SessionUsers.Items
                                where item[typeof(User)] is User && session.NeedInvitation(item[typeof(User)] as User)
                                select item[typeof(User)] as User;
                    foreach (var user in users) session.Invitees.Add(user);
                    // A closed session is restarted with the new settings. An open one is saved as
                    // an update before the invitation goes out.
                    if (session.State == SessionState.Closed) session.Start();
                    else
                    {
                        FCommunicator.SaveMediaSession(session, SaveMediaSessionActions.Update);
                        session.SendInvitation(null);
                    }
                }
            }

            session.Activate();
        }

        // Raised with null event args after every path except the unsupported-type return.
        if (ApplyPressed != null) ApplyPressed(this, null);
    }

    private void linkLabelMainPage_Click(object sender, EventArgs e)
    {
        // Prefers the attached session and falls back to the session held in Tag.
        IMediaSession session = FSession != null ? FSession : Tag as IMediaSession;
        if (session != null)
        {
            MediaWindow.ActiveMediaSession = session;
            session.Visualizer.ShowMainPage();
        }
    }

    private void buttonBackControl_Click(object sender, EventArgs e)
    {
        ShowStartPage(true);
    }

    private void labelJoiningButton_Click(object sender, EventArgs e)
    {
    }

    private void joinFilter_CheckedChanged(object sender, EventArgs e)
    {
        SessionJoinFilter = SessionJoinFilter;
    }

    private void accountContacts_KeyDown(object sender, KeyEventArgs e)
    {
        // Enter and Space act like the add button.
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space) buttonAddParticipants_Click(sender, e);
    }

    private void selectServer_CheckedChanged(object sender, EventArgs e)
    {
        SessionHostingType = SessionHostingType;
    }

    private void removeOnIdle_CheckedChanged(object sender, EventArgs e)
    {
        SessionRemoveOnIdle = SessionRemoveOnIdle;
    }

    private void buttonAddParticipants_Click(object sender, EventArgs e)
    {
        // Focus moves to the participant list even when no contact is selected. SessionUsers must
        // be a Control.
        if (AccountContacts.SelectedItem != null)
            SessionUsers.CopyItem(AccountContacts.SelectedItem);
        (SessionUsers as Control).Select();
    }

    private void buttonRemoveParticipants_Click(object sender, EventArgs e)
    {
        if (SessionUsers.SelectedItem != null) SessionUsers.RemoveItem(SessionUsers.SelectedItem);
    }
    
    private void sessionVisibility_CheckedChanged(object sender, EventArgs e)
    {
        SessionVisibility = SessionVisibility;
    }

    private void sessionUsers_ItemRemoved(object sender, ItemViewBasicEventArgs e)
    {
        if (Session != null)
        {
            var user = e.Item[typeof(User)] as User;
            // The save call runs whether or not the user was invited or a participant.
            if (Session.IsInvited(user) || Session.IsParticipant(user)) Session.RemoveParticipant(user);
            FCommunicator.SaveMediaSession(Session, SaveMediaSessionActions.RemoveParticipant, user);
        }
    }

    private void sessionUsers_ItemAdding(object sender, ItemViewCancelEventArgs e)
    {
        // Items are matched by name. A duplicate is cancelled and the existing entry is selected
        // instead.
        if (SessionUsers[e.Item.Name] != null)
        {
            e.Cancel = true;
            SessionUsers.SelectedItem = SessionUsers[e.Item.Name];
            return;
        }

        e.Item.ImageName = "Contact";
    }

    // block remove ownerś contact
    private void sessionUsers_ItemRemoving(object sender, ItemViewRemovingEventArgs e)
    {
        // An Account item is the local user, so removing it is cancelled with an info message.
        if (e.Item[typeof(User)] is Account)
        {
            e.Cancel = true;
            MessageBox.Show(CoreTypes.Properties.Resources.S_You_can_not_remove_yourself_from_the_session, CoreTypes.Properties.Resources.S_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    private void users_ItemContextMenu(object sender, ItemViewBasicEventArgs e)
    {
        FCommunicator.ShowUserMenu(e.Item[typeof(User)] as User);
    }

    // communicator event
    // ==================
    private void communicator_StylesChanged(object sender, PropertyChangedEventArgs e)
    {
        // Other property names are ignored.
        if (e.PropertyName == "ColorTheme") ColorTheme = FCommunicator.ColorTheme;
        else if (e.PropertyName == "RenderMode") RenderMode = FCommunicator.RenderMode;
    }

    // Painting panels (delegated events)
    private void view_HeaderPaint(object sender, PaintEventArgs e)
    {
        // Each region passes its own ColorThemeObject: Pattern for headers, Area for the parameter
        // body, PanelH for the parameter header. The sender must be a Control.
        if (FCommunicator != null) FCommunicator.DrawTheme(ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.Pattern);
    }

    private void panelParamsBody_Paint(object sender, PaintEventArgs e)
    {
        if (FCommunicator != null) FCommunicator.DrawTheme(ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.Area);
    }

    private void panelParamsHeader_Paint(object sender, PaintEventArgs e)
    {
        if (FCommunicator != null) FCommunicator.DrawTheme(ColorTheme, e.Graphics, (sender as Control).ClientRectangle, ColorThemeObject.PanelH);
    }
}
}
