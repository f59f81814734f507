/*
 * Hosts either an owner-drawn TreeView or a ListView under a header strip, and keeps DataItem
 * objects in FItems, keyed by name, each linked to its TreeNode through UiElement and the node's
 * Tag. Every insertion path (the public AddItem and AddGroup overloads, CopyItem, CopyFrom and
 * SetXStructure) ends in the private AddItem. That method raises ItemAdding and ItemAdded for the
 * whole subtree, records duplicates by name, and hands the root node to InsertNode. RemoveItem,
 * MoveItem and the drag-drop handlers keep the Original/Duplicates links and FItems in step as
 * nodes leave or move. treeView_DrawNode paints each row from the fonts, brushes and highlight
 * shades built in the constructor and the Font setter, while a timer cycles the images of flashing
 * items. GetXStructure and SetXStructure turn the tree into XML and back through the XmlRetrieve
 * and XmlAssign handlers, and most tree members cast FViewControl to TreeView, so they need
 * ViewStyle.Tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Linq;
using System.Custom.Drawing;

namespace CustomControls {    
	/// <summary>
	/// The constructor must create the panels before it sets ViewStyle, because CreateTreeView and
	/// CreateListView read FPanelView and add the new control into it; members that use
	/// FViewControl only work once that has happened.
	/// </summary>
	public class ItemView: UserControl, IItemView {
		#region Events
		public event MouseEventHandler HeaderMouseClick;
		public event EventHandler<PaintEventArgs> HeaderPaint;
		public event EventHandler<ItemViewBasicEventArgs> ItemHover;
		public event EventHandler<ItemViewBasicEventArgs> ItemAdded;
		public event EventHandler<ItemViewMovedEventArgs> ItemMoved;
		/// <summary>
		/// Raised once for the dropped item and once for every node below it; setting Cancel on any
		/// of them makes the add return null before the node is inserted.
		/// </summary>
		public event EventHandler<ItemViewCancelEventArgs> ItemAdding;
		public event EventHandler<ItemViewMovingEventArgs> ItemMoving;
		public event EventHandler<ItemViewBasicEventArgs> ItemRemoved;
		/// <summary>
		/// NodeSorter raises this through FireItemsCompareEvent for every pair of tagged nodes; the
		/// handler's CompareResult becomes the sort order, and without a handler the default value
		/// of the args decides.
		/// </summary>
		public event EventHandler<ItemsCompareEventArgs> ItemsCompare;
		public event EventHandler<ItemViewBasicEventArgs> ItemSelected;
		public event EventHandler<ItemViewBasicEventArgs> ItemActivated;
		public event EventHandler<ItemViewBasicEventArgs> ItemDeselected;
		public event EventHandler<ItemViewBasicEventArgs> ItemContextMenu;
		/// <summary>
		/// A handler can cancel the removal, choose whether children go with the item and, when
		/// they stay, pick the item that receives them as new parent.
		/// </summary>
		public event EventHandler<ItemViewRemovingEventArgs> ItemRemoving;
		public event EventHandler<ItemViewDragDropEventArgs> ItemDragging;
		/// <summary>
		/// When this event has a handler, the drop is left entirely to it: DragDrop returns right
		/// after raising it and performs no move or copy itself.
		/// </summary>
		public event EventHandler<ItemViewDragDropEventArgs> ItemDropping;
		public event EventHandler<ItemViewXmlAssignEventArgs> XmlAssign;
		/// <summary>
		/// GetXStructure throws unless this has a handler; the handler either supplies a finished
		/// XElement or the name, caption and attribute ids used to build one.
		/// </summary>
		public event EventHandler<ItemViewXmlRetrieveEventArgs> XmlRetrieve;
		public event EventHandler<ItemViewExpandedCollapsedEventArgs> ItemExpanded;
		public event EventHandler<ItemViewExpandedCollapsedEventArgs> ItemCollapsed;
		#endregion

		#region Private Variables
		bool FAllowDrag;
		bool FAllowMove;
		bool FAllowClone;
		bool FAllowRemove;
		bool FAllowDelete;
		/// <summary>
		/// Set on every DragOver to the node or list item under the cursor and read back by
		/// DragDrop, which uses it as the drop target instead of hit-testing the drop point again.
		/// </summary>
		object FItemUnderMouse;
		/// <summary>
		/// Set to the type name of the first data object added when nothing else set it; DragDrop
		/// asks for a deep copy when source and target views share this name.
		/// </summary>
		string FPrimaryDropTypeName;
		string FCaption;
		string FGroupId;
		/// <summary>
		/// True only while DoDragDrop runs for a drag started in this view; DragOver then skips
		/// auto-expanding nodes, and MoveItem leaves removal of the source item to
		/// itemView_ItemDrag.
		/// </summary>
		bool FIsDraggingNow;
		Control FViewControl;
		internal Panel FPanelView;
		internal Label FLabelHeader;
		internal Panel FPanelHeader;
		internal Panel FSplitButtonR;
		internal Panel FSplitButtonL;
		internal Panel FPanelHeaderLayout;
		/// <summary>
		/// When assigned, the Height property reads and writes this container's SplitterDistance
		/// instead of the control's own height.
		/// </summary>
		internal SplitContainer FSplitContainer;
		Font FItemFont;
		Font FItemFontI;
		Font FItemFontU;
		Font FItemFontB;
		Font FItemFontBU;
		/// <summary>
		/// Italic font for the comment text drawn to the right of an item's caption.
		/// </summary>
		Font FItemExtraTextFont;
		Pen FFocusPen;
		Color FViewBackColor;
		/// <summary>
		/// Paints each row's background before drawing; it is created in CreateTreeView and
		/// ViewBackColor keeps its color in step.
		/// </summary>
		SolidBrush FClearingBrush;
		SolidBrush FTagBrush = new SolidBrush(Color.Silver);
		SolidBrush FHotTagBrush = new SolidBrush(Color.Silver);
		SolidBrush FHotNodeBrush = new SolidBrush(Color.SlateBlue);
		SolidBrush FNodeBrush = new SolidBrush(SystemColors.ControlText);
		SolidBrush FSelectedBrush = new SolidBrush(SystemColors.Highlight);
        SolidBrush FHiddenNodeBrush = new SolidBrush(SystemColors.GrayText);
		Color FEdgesActiveColor;
		Color FEdgesInactiveColor;
		Color FLightActiveHighlightColor;
		Color FDarkActiveHighlightColor;
		Color FLightInactiveHighlightColor;
		Color FDarkInactiveHighlightColor;
		ViewStyle FViewStyle;
		/// <summary>
		/// Height of one text line in FItemFont, used by DrawNode to centre text vertically within
		/// a row.
		/// </summary>
		int FNodeTextHeight;
		/// <summary>
		/// Cleared by BeginUpdate and set by EndUpdate; while false the flash timer advances images
		/// without refreshing the view. It is a flag, not a counter, so one EndUpdate re-enables
		/// refreshes after several BeginUpdate calls.
		/// </summary>
		bool FRedrawAllowed = true;
		/// <summary>
		/// A square the size of the row height that DrawNode reuses for every node, rewriting its X
		/// and Y before each image is drawn; FExtImageRect is used the same way for the right-hand
		/// image.
		/// </summary>
		Rectangle FImageRect;
		Rectangle FExtImageRect;
		NodeSelectionType FNodeSelectionType = CustomControls.NodeSelectionType.Content;
		Timer FFlashItemTimer;
		DataItemKeyedCollection FItems;
		/// <summary>
		/// Cache filled by the AllItems getter; InsertNode, RemoveItem and GetXStructure clear it.
		/// </summary>
		Collection<DataItem> FAllItems;
		/// <summary>
		/// A view other than this one can drop here only if its own AllowedDropTags shares at least
		/// one string with this list.
		/// </summary>
		StringCollection FAllowedDropTags;
		StringCollection FAllowedDropTypes;
		/// <summary>
		/// Items whose image the flash timer is cycling, duplicates included; the timer is stopped
		/// once this list empties.
		/// </summary>
		Collection<DataItem> FFlashingItems;
		ListViewGroupKeyedCollection FGroups;
		SortedList<string, Image> FSmallImageList;
		SortedList<string, Image> FLargeImageList;
		internal Collection<DataItem> FNeedFullRepaintItems;
		/// <summary>
		/// One-pixel bitmap that DrawEdges recolours with SetPixel and stamps at single points.
		/// </summary>
		Bitmap FPixel;
		bool FItemsHotTrack;
		bool FGroupsHotTrack;
		bool FShowFocusRectangle;
		bool FUnderlineHotTracked;
		StringFormat FNodeStringFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);
		Image FItemImage;
		Image FPlusImage;
		Image FMinusImage;
		Image FSelectedPlusImage;
		Image FSelectedMinusImage;
		/// <summary>
		/// When the view control is hidden and this is not null, panelView_Paint draws it once in
		/// place of the view and then disposes it.
		/// </summary>
		Bitmap FViewControlBitmap;
		bool FIsResizing;
		/// <summary>
		/// Incremented on every InsertNode and decremented by each user expand, which also repaints
		/// the first root row while the count is above zero.
		/// </summary>
		int _FirstNodeNeedRedrawCount;
		#endregion

		#region Constructors and Destructor
		/// <summary>
		/// Order matters here: Caption runs before the label exists, the Font setter creates
		/// FItemFont before MeasureText needs it, and ViewStyle runs after the panels exist because
		/// the view control is built into FPanelView.
		/// </summary>
		public ItemView(string name, string caption, string group, ViewStyle style) {
			this.Name = name;
			FGroupId = group;
			Caption = caption;

			// The AllowDrag property is not used here because its setter touches FViewControl,
			// which does not exist until ViewStyle is set further down.
			AllowDrop = false;
			FAllowMove = true;
			FAllowDrag = false;
			FAllowRemove = true;
			FAllowDelete = false;
			Dock = DockStyle.Fill;
			Padding = new Padding(0);
			// The overridden setter also builds the regular, italic, underlined, bold and comment
			// fonts that DrawNode and the text measurements below rely on.
			Font = new Font("Tahoma", 8);

			// The panels do not exist yet, so the setter's null checks skip them; FPanelView takes
			// this colour a few lines down.
			ViewBackColor = Color.White;
			BackColor = Color.Transparent;

			FPanelView = new Panel();
			FLabelHeader = new Label();
			FSplitButtonL = new Panel();
			FSplitButtonR = new Panel();
			FPanelHeader = new Panel();
			FPanelHeaderLayout = new Panel();

			FFlashItemTimer = new Timer();
			FFlashItemTimer.Tick += flashTimer_Tick;
			// Default step for flashing images; FlashItem replaces it with the caller's period.
			FFlashItemTimer.Interval = 700;
			FFlashItemTimer.Enabled = false;

			FItems = new DataItemKeyedCollection();
			FAllowedDropTags = new StringCollection();
			FAllowedDropTypes = new StringCollection();
			FGroups = new ListViewGroupKeyedCollection();
			FFlashingItems = new Collection<DataItem>();
			FNeedFullRepaintItems = new Collection<DataItem>();

			#region FPanel
			FPanelView.Name = "PanelView";
			FPanelView.BackColor = ViewBackColor;
			FPanelView.Padding = new Padding(0, 0, 0, 0);
			FPanelView.Dock = DockStyle.Fill;
		    FPanelView.Paint += panelView_Paint;
			#endregion

			#region FPanelHeaderLayout
			FPanelHeaderLayout.Name = "panelHeaderLayout";
			FPanelHeaderLayout.BackColor = Color.Transparent;
			FPanelHeaderLayout.Padding = new Padding(0, 0, 0, 1);
			FPanelHeaderLayout.Size = new Size(163, 16);
			FPanelHeaderLayout.Dock = DockStyle.Top;
			FPanelHeaderLayout.BackgroundImageLayout = ImageLayout.Stretch;
			#endregion

			#region FSplitButtonR
			FSplitButtonR.Width = 15;
			FSplitButtonR.Cursor = Cursors.SizeNS;
			FSplitButtonR.Padding = new Padding(0);
			FSplitButtonR.BackColor = Color.Transparent;
			FSplitButtonR.BackgroundImageLayout = ImageLayout.Center;
			FSplitButtonR.Dock = DockStyle.Right;
			FSplitButtonR.BackgroundImage = Properties.Resources.SplitterGrip;
			// Resizing starts only when the control sits exactly four parents below a
			// SplitContainer; otherwise grabbing the grip does nothing.
			FSplitButtonR.MouseDown += delegate(object sender, MouseEventArgs e) {
				FIsResizing = Parent.Parent.Parent.Parent is SplitContainer;
			};
			FSplitButtonR.MouseUp += delegate(object sender, MouseEventArgs e) {
				FIsResizing = false;
			};
			// Moves the outer splitter so the grip's centre follows the cursor: with a grip 15
			// pixels high, integer halving gives 7, so a cursor at Y 200 in the container sets
			// SplitterDistance to 193.
			FSplitButtonR.MouseMove += delegate(object sender, MouseEventArgs e) {
				if (FIsResizing && Parent.Parent.Parent.Parent is SplitContainer) {
					FLabelHeader.Refresh();
					(Parent.Parent.Parent.Parent as SplitContainer).SplitterDistance = Parent.Parent.Parent.Parent.PointToClient(Cursor.Position).Y - ((Control)sender).Height / 2;
				}
			};
			#endregion

			#region FSplitButtonL
			FSplitButtonL.Width = 15;
			FSplitButtonL.Cursor = Cursors.SizeNS;
			FSplitButtonL.Padding = new Padding(0);
			FSplitButtonL.BackColor = Color.Transparent;
			FSplitButtonL.BackgroundImageLayout = ImageLayout.Center;
			FSplitButtonL.Dock = DockStyle.Left;
			FSplitButtonL.BackgroundImage = Properties.Resources.SplitterGrip;
			FSplitButtonL.MouseDown += delegate(object sender, MouseEventArgs e) {
				FIsResizing = Parent.Parent.Parent.Parent is SplitContainer;
			};
			FSplitButtonL.MouseUp += delegate(object sender, MouseEventArgs e) {
				FIsResizing = false;
			};
			FSplitButtonL.MouseMove += delegate(object sender, MouseEventArgs e) {
				if (FIsResizing && Parent.Parent.Parent.Parent is SplitContainer) {
					FLabelHeader.Refresh();
					(Parent.Parent.Parent.Parent as SplitContainer).SplitterDistance = Parent.Parent.Parent.Parent.PointToClient(Cursor.Position).Y - ((Control)sender).Height / 2;
				}
			};
			#endregion

			#region FPanelHeader
			FPanelHeader.Name = "panelHeader";
			FPanelHeader.Padding = new Padding(0);
			FPanelHeader.Dock = DockStyle.Fill;
			FPanelHeader.BackgroundImageLayout = ImageLayout.Stretch;
            FPanelHeader.Paint += panelHeader_Paint;
			#endregion

			#region FLabelHeader
			FLabelHeader.Text = caption;
			FLabelHeader.Dock = DockStyle.Fill;
			FLabelHeader.Margin = new Padding(0);
			FLabelHeader.BackColor = Color.Transparent;
			FLabelHeader.TextAlign = ContentAlignment.TopCenter;
			FLabelHeader.ImageAlign = ContentAlignment.MiddleRight;
			// Header clicks are forwarded with this control as sender, so subscribers never see
			// the inner label.
			FLabelHeader.MouseClick += delegate(object s, MouseEventArgs e) {
				if (HeaderMouseClick != null)
					HeaderMouseClick(this, e);
			};
			#endregion

			#region Controls Hierarchy
			Controls.Add(FPanelView);
			Controls.Add(FPanelHeaderLayout);
			FPanelHeader.Controls.Add(FSplitButtonL);
			FPanelHeader.Controls.Add(FSplitButtonR);
			FPanelHeader.Controls.Add(FLabelHeader);
			FPanelHeaderLayout.Controls.Add(FPanelHeader);
			#endregion

			// Creates the tree or list control. A style of None makes the setter return early and
			// leaves FViewControl null, so members that use the view control will not work.
			ViewStyle = style;

			FSmallImageList = new SortedList<string, Image>();
			
			// MakeTransparent turns the magenta pixels of each resource bitmap transparent, so the
			// background shows through when the images are drawn.
			FItemImage = Properties.Resources.ThumbnailLoadingHS;
			((Bitmap)FItemImage).MakeTransparent(Color.Magenta);
			FPlusImage = Properties.Resources.plus_miranda;
			((Bitmap)FPlusImage).MakeTransparent(Color.Magenta);
			FMinusImage = Properties.Resources.minus_miranda;
			((Bitmap)FMinusImage).MakeTransparent(Color.Magenta);
			FSelectedPlusImage = Properties.Resources.plus_miranda_Selected;
			((Bitmap)FSelectedPlusImage).MakeTransparent(Color.Magenta);
			FSelectedMinusImage = Properties.Resources.minus_miranda_Selected;
			((Bitmap)FSelectedMinusImage).MakeTransparent(Color.Magenta);

			FNodeStringFormat.Trimming = StringTrimming.EllipsisCharacter;

			// One row's text height is measured once here and reused by every DrawNode call; it is
			// not updated if Font changes later.
			FNodeTextHeight = TextRenderer.MeasureText("A", FItemFont).Height;

			// Every selection and edge shade is derived from one base blue by raising its
			// luminosity in steps of 25, 25, 5, 5 and 5, so each later colour is lighter than the
			// one before; HSLColor converts back to Color on assignment.
			FDarkActiveHighlightColor = Color.FromArgb(50, 150, 255);
			HSLColor hslColor = new HSLColor(FDarkActiveHighlightColor);
			hslColor.Luminosity += 25;
			FLightActiveHighlightColor = hslColor;
			hslColor.Luminosity += 25;
			FEdgesActiveColor = hslColor;
			hslColor.Luminosity += 5;
			FDarkInactiveHighlightColor = hslColor;
			hslColor.Luminosity += 5;
			FLightInactiveHighlightColor = hslColor;
			hslColor.Luminosity += 5;
			FEdgesInactiveColor = hslColor;

			FPixel = new Bitmap(1, 1);
		}

		/// <summary>
		/// The finalizer only disposes the flash timer; the other pens, brushes, fonts and bitmaps
		/// are left to their own finalizers.
		/// </summary>
		~ItemView() {
			FFlashItemTimer.Dispose();
		}
		#endregion

		#region Properties

		/// <summary>
		/// This hides Control.Height instead of overriding it, so code holding the control as a
		/// Control or UserControl gets the base height, not the splitter distance.
		/// </summary>
		public int Height {
			get {
				if (FSplitContainer != null)
					return FSplitContainer.SplitterDistance;
				return base.Height;
			}
			set {
				if (FSplitContainer != null)
					FSplitContainer.SplitterDistance = value;
				else base.Height = value;
			}
		}

		public string Caption {
			get {
				return FCaption;
			}
			// The null check is needed because the constructor sets Caption before FLabelHeader is
			// created; the constructor copies the caption into the label afterwards.
			set {
				FCaption = value;
				if (FLabelHeader != null)
					FLabelHeader.Text = FCaption;
			}
		}

		public string GroupId {
			get {
				return FGroupId;
			}
		}

		public bool AllowDrag {
			get {
				return FAllowDrag;
			}
			// Enabling drag also enables dropping on both this control and the view control, and
			// DragOver and DragDrop do nothing while AllowDrop is false; it throws if no view
			// control exists yet.
			set {
				FAllowDrag = value;
				AllowDrop = value;
				FViewControl.AllowDrop = value;
			}
		}

		public bool AllowMove {
			get {
				return FAllowMove;
			}
			set {
				FAllowMove = value;
			}
		}

		public bool AllowClone {
			get {
				return FAllowClone;
			}
			set {
				FAllowClone = value;
			}
		}

		public bool AllowRemove {
			get {
				return FAllowRemove;
			}
			set {
				FAllowRemove = value;
			}
		}

		public bool AllowDelete {
			get {
				return FAllowDelete;
			}
			set {
				FAllowDelete = value;
			}
		}

		public int HeaderHeight {
			get {
				return FPanelHeaderLayout.Height;
			}
			set {
				FPanelHeaderLayout.Height = value;
			}
		}

		/// <summary>
		/// This hides Control.Margin and maps it to the inner view panel's Padding, which insets
		/// the tree or list inside the control.
		/// </summary>
		public Padding Margin {
			get {
				return FPanelView.Padding;
			}
			set {
				FPanelView.Padding = value;
			}
		}

		public override Font Font {
			get {
				return base.Font;
			}
			// A new set of item fonts is allocated on every assignment; the comment font always
			// uses Arial at the same size, in italics.
			set {
				base.Font = value;
				FItemFont = new Font(value.FontFamily, value.Size, FontStyle.Regular);
				FItemFontI = new Font(value.FontFamily, value.Size, FontStyle.Italic);
				FItemFontU = new Font(value.FontFamily, value.Size, FontStyle.Underline);
				FItemFontB = new Font(value.FontFamily, value.Size, FontStyle.Bold);
				FItemExtraTextFont = new Font("Arial", value.Size - 0.0f, FontStyle.Italic);
				FItemFontBU = new Font(value.FontFamily, value.Size, FontStyle.Bold | FontStyle.Underline);
			}
		}

		public bool ShowSplitters {
			get {
				// Only the right grip is read; the setter keeps both grips in step.
				return FSplitButtonR.Visible;
			}
			set {
				FSplitButtonR.Visible = value;
				FSplitButtonL.Visible = value;
			}
		}

		public Color CaptionColor {
			get {
				return FLabelHeader.ForeColor;
			}
			set {
				FLabelHeader.ForeColor = value;
			}
		}

		public Color ViewBackColor {
			get {
				return FViewBackColor;
			}
			// Each target is null-checked because the constructor calls this before the panels,
			// the view control and the clearing brush exist.
			set {
				FViewBackColor = value;
				if (FPanelView != null)
					FPanelView.BackColor = value;
				if (FViewControl != null)
					FViewControl.BackColor = value;
				if (FClearingBrush != null)
					FClearingBrush.Color = value;
			}
		}

		public bool ShowCheckBoxes {
			get {
				// Tree view only; the cast fails when a list style is active.
				return ((TreeView)FViewControl).CheckBoxes;
			}
			set {
				// State images are cleared before check boxes are toggled, so the tree draws its
				// default check box images instead of stale ones.
				ResetDefaultImages();
				((TreeView)FViewControl).CheckBoxes = value;
			}
		}

		public Control ViewControl {
			get {
				return FViewControl;
			}
		}

		public ViewStyle ViewStyle {
			get {
				return FViewStyle;
			}
			set {
				// Switching between Tree and any list style disposes the old control and creates a
				// new one, which drops all existing nodes; switching among list styles only
				// changes View. Tree to Details creates a ListView and sets Details, while Details
				// to Icons just sets SmallIcon.
				if (value == FViewStyle || value == ViewStyle.None)
					return;
				if (value == ViewStyle.Tree && (FViewStyle != ViewStyle.Tree || FViewStyle == ViewStyle.None))
					CreateTreeView();
				else if (value != ViewStyle.Tree && (FViewStyle == ViewStyle.Tree || FViewStyle == ViewStyle.None))
					CreateListView();
				switch (value) {
					case ViewStyle.List:
						((ListView)FViewControl).View = System.Windows.Forms.View.List;
						break;
					case ViewStyle.Icons:
						((ListView)FViewControl).View = System.Windows.Forms.View.SmallIcon;
						break;
					case ViewStyle.Details:
						((ListView)FViewControl).View = System.Windows.Forms.View.Details;
						break;
					case ViewStyle.Thumbnails:
						((ListView)FViewControl).View = System.Windows.Forms.View.LargeIcon;
						break;
				}
				FViewStyle = value;
			}
		}

		public Color HeaderBackColor {
			get {
				return FPanelHeader.BackColor;
			}
			set {
                FPanelHeader.BackColor = value;
			}
		}

		public Image HeaderBackground {
			get {
				return FPanelHeader.BackgroundImage;
			}
			set {
				FPanelHeader.BackgroundImage = value;
			}
		}

		public DataItem SelectedItem {
			get {
				// Tree view only; the selected node's Tag holds its DataItem.
				TreeNode node = ((TreeView)FViewControl).SelectedNode;
				if (node != null)
					return (DataItem)node.Tag;
				return null;
			}
			set {
				((TreeView)FViewControl).SelectedNode = (value == null) ? null : value.UiElement as TreeNode;
			}
		}

		public bool ShowFocusRectangle {
			get {
				return FShowFocusRectangle;
			}
			set {
				FShowFocusRectangle = value;
				// Repaints the selected row so the focus rectangle appears or disappears at once;
				// this goes through SelectedItem, so it also needs a tree view.
				Refresh(SelectedItem);
			}
		}

		public string PrimaryDropTypeName {
			get {
				return FPrimaryDropTypeName;
			}
			set {
				FPrimaryDropTypeName = value;
			}
		}

		public DataItem this[string name] {
			get {
				// A null name is looked up as an empty key, so the lookup itself never receives
				// null.
				return FItems.GetItemByKey(name ?? "");
			}
		}

		public Collection<DataItem> Items {
			get {
				return FItems;
			}
		}

		public Collection<DataItem> AllItems {
			get {
				// Rebuilt from scratch on every read and returned as the same collection instance,
				// so a reference kept from an earlier read changes with the next read or with any
				// insert or removal.
				if (FAllItems == null)
					FAllItems = new Collection<DataItem>();
				FAllItems.Clear();
				TreeNodeCollection rootNodes = ((TreeView)FViewControl).Nodes;
				// Nodes are listed in pre-order, each parent before its children, and
				// GetXStructure relies on that order to find a parent's element already built.
				foreach (TreeNode node in rootNodes) {
					IterateNodes(node);
				}
				return FAllItems;
			}
		}

		public StringCollection AllowedDropTags {
			get {
				return FAllowedDropTags;
			}
		}

		public StringCollection AllowedDropTypes {
			get {
				return FAllowedDropTypes;
			}
		}

		public NodeSelectionType NodeSelectionType {
			get {
				return FNodeSelectionType;
			}
			set {
				FNodeSelectionType = value;
				FViewControl.Refresh();
			}
		}

		public SortedList<string, Image> SmallImageList
		{
			get { return FSmallImageList; }
			set {
				if (FSmallImageList != value) {
					FSmallImageList = value;
					// Assigning an image list before any view control exists creates a tree view;
					// otherwise the view repaints so DrawNode picks images from the new list.
					if (FViewControl == null)
						ViewStyle = ViewStyle.Tree;
					else FViewControl.Refresh();
				}
			}
		}

		public SortedList<string, Image> LargeImageList
		{
			get { return FLargeImageList; }
			set { FLargeImageList = value; }
		}
		#endregion

		#region Methods

		#region Control Management
		/// <summary>
		/// Any previous view control is disposed first, together with its nodes.
		/// </summary>
		void CreateTreeView() {
			SuspendLayout();
			if (FViewControl != null) FViewControl.Dispose();
			// With OwnerDrawAll, treeView_DrawNode paints every row, and the NodeSorter makes Sort
			// order nodes through the ItemsCompare event.
			FViewControl = new TreeView {
				Indent = 15,
				TabIndex = 0,
				ItemHeight = 18,
				AllowDrop = false,
				CheckBoxes = false,
				FullRowSelect = true,
				HideSelection = false,
				Dock = DockStyle.Fill,
				Margin = new Padding(0),
				Padding = new Padding(0),
				Name = Name + "TreeView",
				HotTracking = FItemsHotTrack,
				BorderStyle = BorderStyle.None,
				BackColor = FPanelView.BackColor,
				TreeViewNodeSorter = new NodeSorter(),
				DrawMode = TreeViewDrawMode.OwnerDrawAll,
				Font = new Font("Tahoma", 8.25F, FontStyle.Regular)
			};
			((TreeView)FViewControl).Click += treeView_Click;
			((TreeView)FViewControl).KeyDown += treeView_KeyDown;
			((TreeView)FViewControl).DragDrop += new DragEventHandler(itemView_DragDrop);
			((TreeView)FViewControl).DragOver += new DragEventHandler(itemView_DragOver);
			((TreeView)FViewControl).MouseUp += new MouseEventHandler(treeView_MouseUp);
			((TreeView)FViewControl).MouseDown += new MouseEventHandler(treeView_MouseDown);
			((TreeView)FViewControl).MouseMove += new MouseEventHandler(treeView_MouseMove);
			((TreeView)FViewControl).ItemDrag += new ItemDragEventHandler(itemView_ItemDrag);
			((TreeView)FViewControl).DoubleClick += new EventHandler(treeView_DoubleClick);
			((TreeView)FViewControl).DrawNode += new DrawTreeNodeEventHandler(treeView_DrawNode);
			((TreeView)FViewControl).AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
			((TreeView)FViewControl).AfterExpand += new TreeViewEventHandler(treeView_AfterExpand);
			((TreeView)FViewControl).MouseDoubleClick += new MouseEventHandler(treeView_MouseDoubleClick);
			((TreeView)FViewControl).BeforeSelect += new TreeViewCancelEventHandler(treeView_BeforeSelect);
			((TreeView)FViewControl).AfterLabelEdit += new NodeLabelEditEventHandler(treeView_AfterLabelEdit);
			((TreeView)FViewControl).NodeMouseHover += new TreeNodeMouseHoverEventHandler(treeView_NodeMouseHover);
            ((TreeView)FViewControl).NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseDoubleClick);
			((TreeView)FViewControl).ChangeUICues += delegate(object o, UICuesEventArgs e) {
				// Keyboard-cue changes turn the dotted focus rectangle on or off.
				ShowFocusRectangle = e.ShowFocus;
			};

			FClearingBrush = new SolidBrush(FViewBackColor);
			// Image squares match the row height of 18, so left images are laid out in 18-pixel
			// columns per indent level.
			FImageRect = new Rectangle(0, 0, ((TreeView)FViewControl).ItemHeight, ((TreeView)FViewControl).ItemHeight);
			FExtImageRect = new Rectangle(0, 0, ((TreeView)FViewControl).ItemHeight, ((TreeView)FViewControl).ItemHeight);

			FPanelView.Controls.Add(FViewControl);
			ResumeLayout(true);
		}

		/// <summary>
		/// Only drag-drop and activation are wired for the list, so selection, hover, expand and
		/// context menu events are raised only by the tree view.
		/// </summary>
		void CreateListView() {
			SuspendLayout();
			if (FViewControl != null) FViewControl.Dispose();
			FViewControl = new ListView {
				View = System.Windows.Forms.View.List,
				AllowDrop = false,
				Dock = DockStyle.Fill,
				Margin = new Padding(0),
				Padding = new Padding(0),
				Name = Name + "ListView",
				BackColor = Color.WhiteSmoke,
				BorderStyle = BorderStyle.None,
				UseCompatibleStateImageBehavior = false
			};
			((ListView)FViewControl).DragDrop += new DragEventHandler(itemView_DragDrop);
			((ListView)FViewControl).DragOver += new DragEventHandler(itemView_DragOver);
			((ListView)FViewControl).ItemDrag += new ItemDragEventHandler(itemView_ItemDrag);
			((ListView)FViewControl).ItemActivate += new EventHandler(treeView_DoubleClick);

			FPanelView.Controls.Add(FViewControl);
			ResumeLayout(true);
		}

		TreeView GetTreeView() {
			return FViewControl as TreeView;
		}

		/// <summary>
		/// Tree view only; clearing the state images lets the tree fall back to its own check box
		/// images.
		/// </summary>
		void ResetDefaultImages() {
			if (((TreeView)FViewControl).StateImageList != null)
				((TreeView)FViewControl).StateImageList.Images.Clear();
		}

		/// <summary>
		/// Pre-order walk: for A with children B and C, where B has child D, the order added is A,
		/// B, D, C.
		/// </summary>
		void IterateNodes(TreeNode treeNode) {
			FAllItems.Add((DataItem)treeNode.Tag);
			foreach (TreeNode childNode in treeNode.Nodes) {
				IterateNodes(childNode);
			}
		}
		#endregion

		#region Drawing Functions
		void FireSelectedEvent(TreeNode node) {
			if (node.Tag != null && ItemSelected != null)
				ItemSelected(this, new ItemViewBasicEventArgs((DataItem)node.Tag));
		}

		void FireDeselectedEvent(TreeNode node) {
			if (node.Tag != null && ItemDeselected != null)
				ItemDeselected(this, new ItemViewBasicEventArgs((DataItem)node.Tag));
		}

		/// <summary>
		/// The width comes from the measured caption, in the bold font for groups, plus the comment
		/// width and a 3-pixel gap in Content mode, and is clipped at the view's right edge. At X
		/// 40, a 60-pixel caption and a 50-pixel comment give 113, which a 120-pixel view clips to
		/// 80.
		/// </summary>
		Rectangle EvalNodeBounds(TreeNode node) {
			Rectangle bounds = node.Bounds;
			DataItem item = node.Tag as DataItem;
			Size txtSz = TextRenderer.MeasureText(item.Text, item.IsGroup ? FItemFontB : FItemFont);
			bounds.Width = txtSz.Width;
			if (FNodeSelectionType == CustomControls.NodeSelectionType.Content && !String.IsNullOrEmpty(item.Comment))
				bounds.Width += TextRenderer.MeasureText(item.Comment, FItemExtraTextFont).Width + 3;
			if (bounds.X + bounds.Width >= FViewControl.Width)
				bounds.Width = FViewControl.Width - bounds.X;
			return bounds;
		}

		/// <summary>
		/// The type test is exact, so any sender that is not exactly a TreeView is treated as a
		/// ListView; the result is a TreeNode, a ListViewItem or null.
		/// </summary>
		object GetItemAt(object sender, int x, int y) {
			TreeNode trgNode = null;
			ListViewItem trgItem = null;
			if (sender.GetType() == typeof(TreeView)) {
				TreeView trgTree = (TreeView)sender;
				trgNode = trgTree.GetNodeAt(x, y);
			} else {
				ListView trgList = (ListView)sender;
				trgItem = trgList.GetItemAt(x, y);
			}
			if (trgNode != null)
				return trgNode;
			return trgItem;
		}

		/// <summary>
		/// Rounds the selection rectangle's corners: the four corner pixels are reset to the view
		/// background, then the eight pixels beside them are drawn in the active or inactive edge
		/// colour.
		/// </summary>
		void DrawEdges(Graphics g, Rectangle r) {
			Color color = FEdgesInactiveColor;
			if (FViewControl.Focused)
				color = FEdgesActiveColor;
			
			FPixel.SetPixel(0, 0, FViewControl.BackColor);
			g.DrawImageUnscaled(FPixel, r.X, r.Y);
			g.DrawImageUnscaled(FPixel, r.X + r.Width - 1, r.Y);
			g.DrawImageUnscaled(FPixel, r.X, r.Y + r.Height - 1);
			g.DrawImageUnscaled(FPixel, r.X + r.Width - 1, r.Y + r.Height - 1);

			FPixel.SetPixel(0, 0, color);
			g.DrawImageUnscaled(FPixel, r.X + 1, r.Y);
			g.DrawImageUnscaled(FPixel, r.X + r.Width - 2, r.Y);
			g.DrawImageUnscaled(FPixel, r.X + 1, r.Y + r.Height - 1);
			g.DrawImageUnscaled(FPixel, r.X + r.Width - 2, r.Y + r.Height - 1);
			g.DrawImageUnscaled(FPixel, r.X, r.Y + 1);
			g.DrawImageUnscaled(FPixel, r.X + r.Width - 1, r.Y + 1);
			g.DrawImageUnscaled(FPixel, r.X, r.Y + r.Height - 2);
			g.DrawImageUnscaled(FPixel, r.X + r.Width - 1, r.Y + r.Height - 2);
		}

		/// <summary>
		/// True only when node is a proper ancestor of targetNode, found by walking up targetNode's
		/// parents. For the path A to B to C with node A, C's parent B is not A, so the walk moves
		/// to B, whose parent is A, and the result is true; node equal to target gives false.
		/// </summary>
		bool ContainsNode(TreeNode node, TreeNode targetNode) {
			if (targetNode == null) return false;

			if (targetNode.Parent == null) return false;

			if (targetNode.Parent.Equals(node))
				return true;

			return ContainsNode(node, targetNode.Parent);
		}

		/// <summary>
		/// Data dragged from this same view is always accepted. Data from another view needs at
		/// least one tag shared by both AllowedDropTags lists, and then either one of this view's
		/// allowed type names must give a non-null value from the dragged item's indexer, or this
		/// view must allow no types at all.
		/// </summary>
		DragDropInfo ValidateDroppingData(IDataObject dropObject) {
			if (!dropObject.GetDataPresent(typeof(DragDropInfo))) return null;
			
			DragDropInfo rv = (DragDropInfo)dropObject.GetData(typeof(DragDropInfo));
			if (rv.SourceControl == this)
				return rv;

			bool dropTagIsAllowed = false;
			foreach (string dropTag in FAllowedDropTags) {
				// The source control is cast to IItemView, so only data dragged from an IItemView
				// can get past the tag check.
				foreach (string tag in ((IItemView)rv.SourceControl).AllowedDropTags) {
					if (dropTag == tag) {
						dropTagIsAllowed = true;
						break;
					}
				}
				if (dropTagIsAllowed)
					break;
			}

			if (!dropTagIsAllowed) return null;
			
			foreach (string dropType in FAllowedDropTypes) {
				if (rv.DraggingItem[dropType] != null)
					return rv;
			}

			if (FAllowedDropTypes.Count == 0)
				return rv;
			
			return null;
		}

		internal int FireItemsCompareEvent(DataItem item1, DataItem item2) {
			ItemsCompareEventArgs args = new ItemsCompareEventArgs { Item1 = item1, Item2 = item2 };
			if (ItemsCompare != null)
				ItemsCompare(this, args);

			return args.CompareResult;
		}

		/// <summary>
		/// The event is chosen from node.IsExpanded at call time, so callers invoke this after the
		/// node has already changed state.
		/// </summary>
		void FireExpandedCollapsedEvent(TreeNode node, bool byUser) {
			DataItem item = (DataItem)node.Tag;
			if (node.IsExpanded) {
				if (node.Tag != null && ItemExpanded != null)
					ItemExpanded(this, new ItemViewExpandedCollapsedEventArgs(item, byUser));
			} else {
				if (node.Tag != null && ItemCollapsed != null)
					ItemCollapsed(this, new ItemViewExpandedCollapsedEventArgs(item, byUser));
			}
		}

		/// <summary>
		/// Untagged nodes sort before tagged ones and among themselves by text, ignoring case. Two
		/// tagged nodes are ordered by the ItemsCompare handler of the first node's view.
		/// </summary>
		class NodeSorter : System.Collections.IComparer {
			#region IComparer Members

			public int Compare(object first, object second) {
				TreeNode x = (TreeNode)first;
				TreeNode y = (TreeNode)second;
				if (x.Tag == null) {
					if (y.Tag != null) //* <> Add folders first
						return -1;
					else return String.Compare(x.Text, y.Text, StringComparison.InvariantCultureIgnoreCase); //* <> Compare two folders
				} else if (y.Tag == null)
					return 1; //* <> Add files after
				return ((DataItem)x.Tag).View.FireItemsCompareEvent((DataItem)x.Tag, (DataItem)y.Tag);
			}
			#endregion
		}

		/// <summary>
		/// This walks one subtree in order, children of collapsed nodes and of nodes not yet in a
		/// tree included. It returns null as soon as the next node is at maxLevel or shallower.
		/// With a base level of 1, a next node at level 2 is returned and a node at level 1 ends
		/// the walk.
		/// </summary>
		internal static TreeNode GetNextNode(TreeNode srcNode, int maxLevel) {
			TreeNode curNode = srcNode.Nodes.Count > 0 ? srcNode.Nodes[0] : null;
			// When the node has no children, the walk climbs through its ancestors and takes the
			// first next sibling it finds. For C, the last child of B, whose next sibling is E, C
			// has no next node, so B's next node E is the candidate.
			for (TreeNode node = srcNode; curNode == null && node != null; node = node.Parent)
				curNode = node.NextNode;
			if (curNode == null) return null;
            if (maxLevel < 0) return null;
            if (curNode.Level <= maxLevel) return null;
			return curNode;
		}

		/// <summary>
		/// Splits a row into four horizontal bands: the image column at level times the image
		/// width, the node's text bounds, a comment band from the end of the text to one image
		/// width before the right edge, and that final image square. With a 200-pixel view and text
		/// at X 20 and width 60, the comment band is 80 to 182 and the right image starts at 182.
		/// </summary>
		HitTestRegion GetHitTestRegion(Rectangle bounds, int level, Point point) {
			int x = point.X;
			int y = point.Y;
			Rectangle leftImageBounds = bounds;
			leftImageBounds.Width = FImageRect.Width;
			leftImageBounds.X = level * FImageRect.Width;
			Rectangle textBounds = bounds;
			textBounds.X = bounds.X + bounds.Width;
			int tbWidth = FViewControl.Width - textBounds.X - FImageRect.Width;
			// The comment band keeps a width of at least 1 when the text already reaches the right
			// image column.
			textBounds.Width = tbWidth > 0 ? tbWidth : 1;
			Rectangle rightImageBounds = bounds;
			rightImageBounds.Width = FImageRect.Width;
			rightImageBounds.X = textBounds.X + textBounds.Width;

			if (leftImageBounds.Contains(x, y))
				return HitTestRegion.LeftImage;
			if (bounds.Contains(x, y))
				return HitTestRegion.Text;
			if (textBounds.Contains(x, y))
				return HitTestRegion.Comment;
			if (rightImageBounds.Contains(x, y))
				return HitTestRegion.RightImage;
			return HitTestRegion.None;
		}
		#endregion

		#region View Events

		/// <summary>
		/// The item and every node below it are registered. A name already present makes
		/// the new item a duplicate of the item first added under that name, and it is not added to
		/// FItems again. ItemAdding can cancel, and then the node is not inserted.
		/// </summary>
		DataItem AddItem(DataItem item, DataItem parent, DropResults dropResult) {
			#region Item.UiElement creation
			// A node is created only for items without one, so items that already carry a node
			// keep it and its child nodes.
			if (item.UiElement == null) {
				item.UiElement = new TreeNode(item.Text)
				{
					Tag = item,
					Name = item.Name
				};
			}
			#endregion
			TreeNode nodeToDrop = (TreeNode)item.UiElement;
			// The node's current level bounds the subtree walk below; a node not yet in any tree
			// reports level 0.
			int baseLevel = nodeToDrop.Level;
			// Visits the item and every node below it in pre-order, so each descendant is
			// registered with this view as well.
			do {
				DataItem currentItem = (DataItem)nodeToDrop.Tag;
				ItemViewCancelEventArgs e = null;
				if (ItemAdding != null)
					ItemAdding(this, e = new ItemViewCancelEventArgs(currentItem));
				// Items handled before the cancelling one stay registered in FItems and have
				// already had ItemAdded raised.
				if (e != null && e.Cancel)
					return null;
				currentItem.View = this;
				// A name already in FItems marks this item as a duplicate of the registered item,
				// which records it in its Duplicates list.
				if (FItems.Contains(currentItem.Name))
				{
					currentItem.Original = FItems[currentItem.Name];
					currentItem.Original.Duplicates.Add(currentItem);
				}
				else FItems.Add(currentItem);
				if (ItemAdded != null)
					ItemAdded(this, new ItemViewBasicEventArgs(currentItem));
				nodeToDrop = GetNextNode(nodeToDrop, baseLevel);
			} while (nodeToDrop != null);
			// Only the root node is inserted; its descendants come along as its child nodes.
			InsertNode((TreeNode)item.UiElement, parent == null ? null : (TreeNode)parent.UiElement, dropResult);
			return item;
		}

		void InsertNode(TreeNode newNode, TreeNode trgNode, DropResults dropResult) {
			TreeView trgTree = (TreeView)FViewControl;
			// A node already in this tree is detached first so it can be reinserted elsewhere,
			// which is how moves inside the view work.
			if (newNode.TreeView == trgTree)
				newNode.Remove();

			// Auto turns into AppendChild when the target is a group and InsertAfter otherwise.
			DropResults effectiveDropResult = dropResult == DropResults.Auto ? ((trgNode.Tag as DataItem).IsGroup ? DropResults.AppendChild :
				DropResults.InsertAfter) : dropResult;

			// The flags are tested in the fixed order Prepend, Append, InsertBefore, InsertAfter,
			// so extra bits such as DeepCopy do not change the result: AppendChild with DeepCopy
			// still appends. A null target means the root level, where InsertBefore goes to index
			// 0 and InsertAfter to the end.
			if ((effectiveDropResult & DropResults.PrependChild) == DropResults.PrependChild)
				(trgNode == null ? trgTree.Nodes : trgNode.Nodes).Insert(0, newNode);
			else if ((effectiveDropResult & DropResults.AppendChild) == DropResults.AppendChild)
				(trgNode == null ? trgTree.Nodes : trgNode.Nodes).Add(newNode);
			else if ((effectiveDropResult & DropResults.InsertBefore) == DropResults.InsertBefore)
				(trgNode == null ? trgTree.Nodes : trgNode.Parent == null ? trgTree.Nodes : trgNode.Parent.Nodes).Insert(trgNode == null ? 0 : trgNode.Index, newNode);
			else if ((effectiveDropResult & DropResults.InsertAfter) == DropResults.InsertAfter)
				(trgNode == null ? trgTree.Nodes : trgNode.Parent == null ? trgTree.Nodes : trgNode.Parent.Nodes).Insert(trgNode == null ? trgTree.Nodes.Count : trgNode.Index + 1, newNode);

			_FirstNodeNeedRedrawCount++;

			if (FAllItems != null)
				FAllItems.Clear();
		}

		/// <summary>
		/// Rejects dropping a node onto itself or onto any of its descendants; dragging A onto its
		/// grandchild C is refused.
		/// </summary>
		bool ValidateNodesForDragDropOperation(TreeNode draggedNode, TreeNode targetNode) {
			return (!draggedNode.Equals(targetNode)) && (!ContainsNode(draggedNode, targetNode));
		}
		#endregion

		#region Interface Implementations

		/// <summary>
		/// The view is hidden while sorting; any exception thrown by the comparer or an
		/// ItemsCompare handler is discarded, and the view is updated and shown again afterwards.
		/// </summary>
		public void Sort() {
			TreeView treeView = GetTreeView();
			if (treeView != null) {
				HideView();
				treeView.BeginUpdate();
				try {
					treeView.Sort();
				} catch { }
				treeView.EndUpdate();
				ShowView();
			}
		}

		/// <summary>
		/// The item, group and cache collections are emptied before the nodes, and the selection is
		/// cleared before the tree's nodes are removed.
		/// </summary>
		public void Clear() {
			FItems.Clear();
			FGroups.Clear();
			if (FAllItems != null) FAllItems.Clear();
			if (ViewStyle == ViewStyle.Tree) {
				((TreeView)FViewControl).SelectedNode = null;
				((TreeView)FViewControl).Nodes.Clear();
			}
			else
				((ListView)FViewControl).Items.Clear();
		}

		public void HideView() {
			if (FViewControl != null && FViewControl.Visible) {
				if (FViewControlBitmap != null) FViewControlBitmap.Dispose();
				FViewControl.Hide();
			}
			// The panel repaints at once, which lets panelView_Paint draw the snapshot bitmap
			// while the view is hidden.
			FPanelView.Refresh();
		}

		public void ShowView() {
			if (FViewControl != null)
				FViewControl.Show();
		}

		/// <summary>
		/// Pairs with BeginUpdate; both do nothing when the current view is a list.
		/// </summary>
		public void EndUpdate() {
			TreeView tree = GetTreeView();
			if (tree != null) {
				tree.EndUpdate();
				FRedrawAllowed = true;
			}
		}

		public void BeginUpdate() {
			TreeView tree = GetTreeView();
			if (tree != null) {
				tree.BeginUpdate();
				FRedrawAllowed = false;
			}
		}

		/// <summary>
		/// Items are visited in the pre-order of AllItems, so a parent's element exists before its
		/// children look it up; a child of a skipped item finds no parent element and is added
		/// directly under Root.
		/// </summary>
		public XElement GetXStructure() {
			if (XmlRetrieve == null)
				throw new Exception("To save data to xml you must handle XmlRetrieve event.");
			XElement result = new XElement("Root");
			Dictionary<DataItem, XElement> processedItems;
			Collection<DataItem> items = AllItems;
			if (items.Count > 0) {
				XElement parent = null;
				ItemViewXmlRetrieveEventArgs e = new ItemViewXmlRetrieveEventArgs();
				processedItems = new Dictionary<DataItem, XElement>(100);
				foreach (DataItem item in items) {
					// TryGetValue already fills parent, and the extra indexer read returns the
					// same element; a missing parent yields null.
					if (item.Parent != null)
						parent = processedItems.TryGetValue(item.Parent, out parent) ? processedItems[item.Parent] : null;
					else parent = null;
					e.Item = item;
					e.XElement = null;
					e.Name = e.Caption = null;
					e.SkipItem = false;
					e.Expanded = false;
					// Groups default to the element name "Group"; for other items the handler must
					// supply XName unless it provides a finished XElement.
					e.XName = item.IsGroup ? "Group" : "";
					XmlRetrieve(this, e);
					if (e.SkipItem) continue;
					if (e.XElement == null) {
						if (String.IsNullOrEmpty(e.XName)) throw new Exception("Node in the xml must have a name.");
						if (String.IsNullOrEmpty(e.Name) || String.IsNullOrEmpty(e.NameAttrId)) throw new Exception("Item in the view must have an identifier.");
						if (String.IsNullOrEmpty(e.Caption) || String.IsNullOrEmpty(e.CaptionAttrId)) throw new Exception("Item in the view must have a caption.");
						e.XElement = new XElement(e.XName);
						e.XElement.SetAttributeValue(e.NameAttrId, e.Name);
						e.XElement.SetAttributeValue(e.CaptionAttrId, e.Caption);
						if (e.Expanded)
							e.XElement.SetAttributeValue("Expanded", true);
					}
					if (parent == null)
						result.Add(e.XElement);
					else parent.Add(e.XElement);
					processedItems.Add(item, e.XElement);
				}
				// Clearing items also empties the FAllItems cache, because AllItems returned that
				// same collection.
				processedItems.Clear();
				items.Clear();
			}
			return result;
		}

		/// <summary>
		/// Invalidates the node's whole row across the view width, and paints it immediately only
		/// when the item has no BeginUpdate pending. Tree nodes only; other items are ignored.
		/// </summary>
		public void Refresh(DataItem item) {
			if (item != null && FViewControl != null && FViewControl.Visible && item.UiElement is TreeNode) {
				Rectangle rowBounds = (item.UiElement as TreeNode).Bounds;
				rowBounds.X = 0;
				rowBounds.Width = FViewControl.Width;
				FViewControl.Invalidate(rowBounds);
				if (item.FBeginUpdateCount == 0)
					FViewControl.Update();
			}
		}

		/// <summary>
		/// A per-item counter: after two BeginUpdate calls the count is 2, the first EndUpdate
		/// leaves 1 without painting, the second reaches 0 and flushes pending paints, and an extra
		/// call falls to -1 and is reset to 0 without painting.
		/// </summary>
		public void EndUpdate(DataItem item) {
			item.FBeginUpdateCount--;
			if (item.FBeginUpdateCount < 0) {
				item.FBeginUpdateCount = 0;
			} else if (item.FBeginUpdateCount == 0 && FViewControl != null && FViewControl.Visible)
				FViewControl.Update();
		}

		public void BeginUpdate(DataItem item) {
			item.FBeginUpdateCount++;
		}

		/// <summary>
		/// Rebuilds this view from deep duplicates of the source's root items, which carry their
		/// subtrees along, then expands every node. Both views must be tree views.
		/// </summary>
		public void CopyFrom(IItemView source) {
			Clear();
			foreach (TreeNode ni in ((TreeView)source.ViewControl).Nodes)
				AddItem(((DataItem)ni.Tag).Duplicate(true), null, DropResults.AppendChild);
			((TreeView)FViewControl).ExpandAll();
		}

		public void RemoveItem(DataItem item) {
			ItemViewRemovingEventArgs e = null;
			if (ItemRemoving != null)
				ItemRemoving(this, e = new ItemViewRemovingEventArgs(item));
			if (e != null && e.Cancel)
				return;
			// With no ItemRemoving handler the item is removed together with its children.
			RemoveItem(item, e == null || e.WithChildren, e == null ? null : e.NewChildrenParent);
		}

		public void StopFlashItem(DataItem item) {
			DataItem dataItem;
			// Index 0 is the item itself and the indexes after it are its duplicates, so the item
			// and every duplicate stop flashing and show their first image again.
			for (int i = 0; i < item.Duplicates.Count + 1; i++) {
				dataItem = i == 0 ? item : item.Duplicates[i - 1];
				FFlashingItems.Remove(dataItem);
				dataItem.FCurrentImageIndex = 0;
				// The timer stops only when no flashing item is left, and only then is the current
				// item's animation list cleared.
				if (FFlashingItems.Count == 0)
				{
					FFlashItemTimer.Stop();
					dataItem.FAnimationImages.Clear();
				}
				FViewControl.Refresh();
			}
		}

		public void Expand(IEnumerable<string> names) {
			// Null or empty input expands every node; names not found in FItems, or items without
			// a node, are skipped.
			if (names == null || names.Count() == 0) {
				GetTreeView().ExpandAll();
                return;
			}
			DataItem dataItem;
			foreach (string item in names) {
				dataItem = this[item];
				if (dataItem != null && dataItem.UiElement != null)
					(dataItem.UiElement as TreeNode).Expand();
			}
		}

		/// <summary>
		/// Mirrors Expand: null or empty input collapses every node.
		/// </summary>
		public void Collapse(IEnumerable<string> names) {
			if (names == null || names.Count() == 0) {
				GetTreeView().CollapseAll();
				return;
			}
			DataItem dataItem;
			foreach (string item in names) {
				dataItem = this[item];
				if (dataItem != null && dataItem.UiElement != null)
					(dataItem.UiElement as TreeNode).Collapse();
			}
		}

		public void RenameItem(DataItem item, string newName) {
			// The keyed collection is updated before the item's Name changes.
			FItems.RenameItem(item, newName);
			item.Name = newName;
		}

        /// <summary>
        /// Returns false without touching the view for null XML or XML without child elements;
        /// otherwise the view is cleared and rebuilt from every descendant in document order, so
        /// each element's parent item already exists when the element is read.
        /// </summary>
        public bool SetXStructure(XElement xml, object context) {
            if (XmlAssign == null)
                throw new Exception("To load data from xml you must handle XmlAssign event.");
            if (xml == null || !xml.HasElements) return false;
            DataItem parent = null;
            DataItem newItem = null;
            IEnumerable<XElement> descendants = xml.Descendants();
            // One args object is reused for every element: most fields are reset each time, but
            // NameAttrId and CaptionAttrId are not, so a value set by the handler or defaulted
            // below carries over to later elements.
            ItemViewXmlAssignEventArgs e = new ItemViewXmlAssignEventArgs();
            Dictionary<XElement, DataItem> createdItems = new Dictionary<XElement, DataItem>(100);
            try {
                try {
                    BeginUpdate();
                    Clear();
                    foreach (XElement element in descendants) {
                        // Top-level elements and children of skipped elements find no created
                        // parent, so parent becomes null and the item goes to the root level.
                        createdItems.TryGetValue(element.Parent, out parent);

                        e.Name = null;
                        e.Text = null;
                        e.Data = null;
                        e.ImageName = "";
                        e.XElement = element;
                        e.Caption = null;
                        e.Hidden = false;
                        e.IsGroup = false;
                        e.SkipItem = false;
                        e.ExtImageName = "";
                        e.Context = context;
                        e.ParentItem = parent;
                        if (element.Name == "Group")
                            e.IsGroup = true;
                        XmlAssign(this, e);
                        if (e.SkipItem) continue;
                        // Unless the handler picks other attribute names, the identifier comes
                        // from "Name" and the caption from "Caption", and a missing caption falls
                        // back to the identifier.
                        if (String.IsNullOrEmpty(e.NameAttrId)) e.NameAttrId = "Name";
                        if (String.IsNullOrEmpty(e.CaptionAttrId)) e.CaptionAttrId = "Caption";

                        if (String.IsNullOrEmpty(e.Name))
                            e.Name = (string)element.Attribute(e.NameAttrId);
                        if (String.IsNullOrEmpty(e.Caption))
                            e.Caption = (string)element.Attribute(e.CaptionAttrId);
                        if (String.IsNullOrEmpty(e.Caption))
                            e.Caption = e.Name;
                        if (String.IsNullOrEmpty(e.Name)) throw new Exception("Item in the view must have an identifier.");
                        if (String.IsNullOrEmpty(e.Caption)) throw new Exception("Item in the view must have a caption.");

                        newItem = e.IsGroup ? AddGroup(e.Name, parent, e.Caption, e.Text, e.ImageName, e.Data) : AddItem(e.Name, parent, e.Caption, e.Text, e.ImageName, e.Data);
                        // An item that ItemAdding cancelled is left out.
                        if (newItem == null) continue;
                        newItem.Hidden = e.Hidden;
                        newItem.ExtImageName = e.ExtImageName;
                        createdItems.Add(element, newItem);
                    }
                    createdItems.Clear();
                } finally {
                    TreeView treeView = (TreeView)FViewControl;
                    treeView.CollapseAll();
                    EndUpdate();
                }
            } catch {
                // Any failure leaves the view empty rather than half loaded, and the exception is
                // rethrown to the caller.
                Clear();
                throw;
            }
            return true;
        }

		public DataItem AddItem(DataItem item, DataItem parent) {
			return AddItem(item, parent, DropResults.AppendChild);
		}

		/// <summary>
		/// The button is 15 pixels wide, docked on the chosen side of the header, and shows the
		/// given image centred.
		/// </summary>
		public void AddHeaderButton(Image image, EventHandler click, bool right) {
			Panel button = new Panel();
			button.Width = 15;
			button.Padding = new Padding(0);
			button.BackgroundImage = image;
			button.BackColor = Color.Transparent;
			button.BackgroundImageLayout = ImageLayout.Center;
			button.Dock = right ? DockStyle.Right : DockStyle.Left;
			button.Click += click;
			FPanelHeader.Controls.Add(button);
		}

		/// <summary>
		/// Inside this view the node is only moved. From another view the item is copied here, and
		/// then removed from its source only when the source has no drag in progress and allows
		/// removal.
		/// </summary>
		public void MoveItem(DataItem item, DataItem parent, DropResults dropResult) {
			// The old parent is captured before the move so ItemMoved can report where the item
			// came from.
			DataItem oldParent = item.Parent;
			if (item.View == this) {
				InsertNode((TreeNode)item.UiElement, parent == null ? null : (TreeNode)parent.UiElement, dropResult);
			} else {
				// If the source view is itself running a drag, removal is left to its
				// itemView_ItemDrag once DoDragDrop returns. ItemMoved below is raised in either
				// branch.
				if (CopyItem(item, parent, dropResult) != null && (!item.View.FIsDraggingNow) && item.View.AllowRemove)
					item.View.RemoveItem(item);
			}
			if (ItemMoved != null)
				ItemMoved(this, new ItemViewMovedEventArgs(item, oldParent));
		}

		/// <summary>
		/// With children, the item and every node below it are unregistered; otherwise only the
		/// item is, and its children move to newParent before its node goes. An original also takes
		/// all its duplicates' nodes out of the tree, while a duplicate only unlinks itself from
		/// its original.
		/// </summary>
		public void RemoveItem(DataItem item, bool withChildren, DataItem newParent) {
			TreeNode nodeToRemove = (TreeNode)item.UiElement;
			int baseLevel = nodeToRemove.Level;
			DataItem currentItem;
			if (withChildren) {
				do {
					currentItem = (DataItem)nodeToRemove.Tag;
					if (currentItem.IsOriginal) {
						// Each duplicate's node is detached wherever it sits, and ItemRemoved is
						// raised for it before the original's own ItemRemoved.
						foreach (DataItem d in currentItem.Duplicates) {
							((TreeNode)d.UiElement).Remove();
							if (ItemRemoved != null)
								ItemRemoved(this, new ItemViewBasicEventArgs(d));
						}
						currentItem.Duplicates.Clear();
						FItems.Remove(currentItem);
					} else {
						currentItem.Original.Duplicates.Remove(currentItem);
					}
					if (ItemRemoved != null)
						ItemRemoved(this, new ItemViewBasicEventArgs(currentItem));
					nodeToRemove = GetNextNode(nodeToRemove, baseLevel);
				} while (nodeToRemove != null);
			} else {
				currentItem = (DataItem)nodeToRemove.Tag;
					if (currentItem.IsOriginal) {
						foreach (DataItem d in currentItem.Duplicates) {
							((TreeNode)d.UiElement).Remove();
							if (ItemRemoved != null)
								ItemRemoved(this, new ItemViewBasicEventArgs(d));
						}
						currentItem.Duplicates.Clear();
						FItems.Remove(currentItem);
					} else {
						currentItem.Original.Duplicates.Remove(currentItem);
					}
				if (ItemRemoved != null)
					ItemRemoved(this, new ItemViewBasicEventArgs(currentItem));
				// The children are copied first because MoveItem detaches each node from this
				// collection, which would break a live enumeration.
				TreeNode[] itemChildren = new TreeNode[nodeToRemove.Nodes.Count];
				nodeToRemove.Nodes.CopyTo(itemChildren, 0);
				foreach (TreeNode childNode in itemChildren) {
					// Children are re-parented with AppendChild under newParent, or at the root
					// level when newParent is null, before the removed node is detached, so they
					// stay in the tree.
					MoveItem(childNode.Tag as DataItem, newParent, DropResults.AppendChild);
				}
			}
			((TreeNode)item.UiElement).Remove();
			// Invalidates the AllItems cache because the tree changed.
			if (FAllItems != null)
				FAllItems.Clear();
		}

		/// <summary>
		/// The item and each of its duplicates cycle between the two image names from the first
		/// one; with "a" and "b" they show a, then b after one tick, then a again. Equal names
		/// leave a single entry, and the period resets the shared timer for every flashing item.
		/// </summary>
		public void FlashItem(DataItem item, string image1, string image2, int period) {
			DataItem dataItem = null;
			for (int i = 0; i < item.Duplicates.Count + 1; i++) {
				dataItem = i == 0 ? item : item.Duplicates[i - 1];
				dataItem.FCurrentImageIndex = 0;
				dataItem.FAnimationImages.Clear();
				if (!FFlashingItems.Contains(dataItem))
					FFlashingItems.Add(dataItem);

				if (!dataItem.FAnimationImages.Contains(image1))
					dataItem.FAnimationImages.Add(image1);

				if (!dataItem.FAnimationImages.Contains(image2))
					dataItem.FAnimationImages.Add(image2);
			}
			FFlashItemTimer.Interval = period;
			FFlashItemTimer.Start();
		}

		public DataItem CopyItem(DataItem source, DataItem parent = null, DropResults dropResult = DropResults.AppendChild) {
			// The DeepCopy flag selects a deep duplicate; the copy then goes through AddItem, so
			// ItemAdding can still cancel it.
			DataItem newItem = source.Duplicate((dropResult & DropResults.DeepCopy) == DropResults.DeepCopy);
			return AddItem(newItem, parent, dropResult);
		}

		#endregion

		#region External Item Access
		public DataItem AddItem(string name, string parent, string caption, string text, string image, object data) {
			// The parent is found by name in FItems; a null name is looked up as an empty key.
			return AddItem(name, FItems.GetItemByKey(parent ?? ""), caption, text, image, data);
		}

		public DataItem AddGroup(string name, string parent, string caption, string text, string image, object data) {
			return AddGroup(name, FItems.GetItemByKey(parent ?? ""), caption, text, image, data);
		}

		/// <summary>
		/// Throws on an empty name. An empty image name becomes "DefaultImage", which DrawNode
		/// looks up in SmallImageList, showing the loading image when it is not there.
		/// </summary>
		public DataItem AddItem(string name, DataItem parent, string caption, string text, string image, object data) {
			if (String.IsNullOrEmpty(name))
				throw new Exception("The name of the item cannot be empty");

			DataItem item = new DataItem(name, caption, text, data);
			if (String.IsNullOrEmpty(image))
				image = "DefaultImage";
			item.FImageName = image;
			
			// The data's type name is added to the allowed drop types, and the first one seen
			// becomes the primary drop type unless one is already set.
			if (data != null) {
				string typename = data.GetType().Name;
				if (!FAllowedDropTypes.Contains(typename))
					FAllowedDropTypes.Add(typename);

				if (String.IsNullOrEmpty(FPrimaryDropTypeName))
					FPrimaryDropTypeName = typename;
			}
			
			return AddItem(item, parent, DropResults.AppendChild);
		}

		public DataItem AddGroup(string name, DataItem parent, string caption, string text, string image, object data) {
			DataItem group = null;
			// In tree mode a group is an ordinary item with a bold node font and IsGroup set. In
			// list mode a ListViewGroup is added instead and null is returned, so no DataItem
			// exists for it.
			if (ViewStyle == ViewStyle.Tree) {
				group = AddItem(name, parent, caption, text, image, data);
				TreeNode node = (TreeNode)group.UiElement;
				node.NodeFont = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
				group.IsGroup = true;
			} else {
				ListView lv = (ListView)FViewControl;
				ListViewGroup grp = new ListViewGroup(name, caption);
				grp.Tag = data;
				lv.Groups.Add(grp);
			}
			return group;
		}

		public override string ToString() {
			return "Name=" + this.Name + ", Caption=" + Caption;
		}
		#endregion
		#endregion

		#region Event Handlers

		#region View Control Event Handlers

		/// <summary>
		/// The row is split between the caption and the comment. Below 100 pixels of available
		/// width the caption may take all of it; otherwise it takes at most 70 percent, less the
		/// right-hand image, and the comment gets the rest plus 7. With a view 300 wide and the
		/// node at X 40, textX is 42 and availWidth 259, so the cap is 181; a caption 120 wide gets
		/// 122, and the comment starts at 163 with width 144.
		/// </summary>
		void treeView_DrawNode(Object sender, DrawTreeNodeEventArgs e) {
                Rectangle bounds = e.Node.Bounds;
                DataItem item = e.Node.Tag as DataItem;
                int viewWidth = FViewControl.Width;
                int boundsX = bounds.X;
                int boundsY = bounds.Top;
                int textX = bounds.X + 2;
                int nodeHeight = bounds.Height;
                int availWidth = viewWidth - textX + 1;
                int textY = boundsY + (nodeHeight - FNodeTextHeight) / 2;
                bool selected = (e.State & TreeNodeStates.Selected) != 0;
                // Hot tracking uses the live cursor position, so a pointer anywhere over the row's
                // four bands counts, not only over the text.
                bool hotTracked = GetHitTestRegion(bounds, e.Node.Level, FViewControl.PointToClient(Cursor.Position)) != HitTestRegion.None;
                // Groups always use bold. Otherwise underline applies when the row is hot, hot
                // tracking is on and underlining is enabled; hidden items use italic, and
                // everything else uses the regular font.
                Font drawFont = item.IsGroup ? FItemFontB : (hotTracked && FItemsHotTrack) && FUnderlineHotTracked ? FItemFontU : item.Hidden ? FItemFontI : FItemFont;
                Brush drawNodeBrush = selected ? SystemBrushes.HighlightText :
                    hotTracked && ((FItemsHotTrack && !item.IsGroup) || (FGroupsHotTrack && item.IsGroup)) ? FHotNodeBrush :
                    item.Hidden ? FHiddenNodeBrush : FNodeBrush;
                Brush drawFileBrush = !selected ? (!hotTracked ? FTagBrush : FHotTagBrush) :
                    FNodeSelectionType == NodeSelectionType.Caption ? FHotTagBrush : Brushes.White;
                int itemTextWidth = 0, extraTextWidth = 0, extraTextX = 0, maxExtraTextWidth = 0;
                int drawTextWidth = TextRenderer.MeasureText(item.Text, drawFont).Width;
                // The right-hand image is looked up by ExtImageName and only shrinks the text
                // layout when present; it is drawn only on selected rows.
                Image extImg = FSmallImageList.ContainsKey(item.ExtImageName) ? FSmallImageList[item.ExtImageName] : null;
                itemTextWidth = 2;
                if (availWidth < 100) {
                    maxExtraTextWidth = availWidth;
                    if (extImg != null)
                        maxExtraTextWidth -= extImg.Width;
                    itemTextWidth += drawTextWidth <= maxExtraTextWidth ? drawTextWidth : maxExtraTextWidth;
                } else {
                    if (extImg != null) {
                        maxExtraTextWidth = (int)(availWidth * 0.7f);
                        maxExtraTextWidth -= extImg.Width;
                        itemTextWidth += drawTextWidth <= maxExtraTextWidth ? drawTextWidth : maxExtraTextWidth;
                        extraTextX = textX + itemTextWidth - 1;
                        extraTextWidth = availWidth - itemTextWidth - (drawTextWidth <= maxExtraTextWidth ? extImg.Width : 0) + 7;
                    } else {
                        maxExtraTextWidth = (int)(availWidth * 0.7f);
                        itemTextWidth += drawTextWidth <= maxExtraTextWidth ? drawTextWidth : maxExtraTextWidth;
                        extraTextX = textX + itemTextWidth - 1;
                        extraTextWidth = availWidth - itemTextWidth + 7;
                    }
                }

                //** Clear background **/
                e.Graphics.FillRectangle(FClearingBrush, 0, boundsY, viewWidth, nodeHeight);

                #region Draw Background
                if ((e.State & TreeNodeStates.Selected) != 0) {
                    Rectangle selRectaingle = Rectangle.Empty;
                    LinearGradientBrush lgb = null;
                    ColorBlend cb = new ColorBlend(2);
                    Color color1 = !FViewControl.Focused ? FDarkInactiveHighlightColor : FDarkActiveHighlightColor;
                    Color color2 = !FViewControl.Focused ? FLightInactiveHighlightColor : FLightActiveHighlightColor;
                    cb.Colors = new Color[] { color2, color1 };
                    cb.Positions = new float[] { 0, 1 };
                    // FullRow spans the view width less a pixel each side, while Content and
                    // Caption both start at the node and run to the right edge.
                    if (FNodeSelectionType == NodeSelectionType.FullRow) {
                        selRectaingle = new Rectangle(1, boundsY, viewWidth - 2, nodeHeight - 1);
                    } else if (FNodeSelectionType == NodeSelectionType.Content) {
                        selRectaingle = new Rectangle(boundsX, boundsY, availWidth, nodeHeight - 1);
                    } else {
                        selRectaingle = new Rectangle(boundsX, boundsY, availWidth, nodeHeight - 1);
                    }
                    lgb = new LinearGradientBrush(selRectaingle, color2, color1, LinearGradientMode.Vertical);
                    lgb.InterpolationColors = cb;
                    e.Graphics.FillRectangle(lgb, selRectaingle);
                    DrawEdges(e.Graphics, selRectaingle);
                    lgb.Dispose();
                }
                #endregion

                #region Text Drawing
                    e.Graphics.DrawString(item.Text, drawFont, drawNodeBrush, new Rectangle(textX, textY, itemTextWidth, nodeHeight), FNodeStringFormat);

                if (extraTextWidth > 0 && !String.IsNullOrEmpty(item.Comment))
                    e.Graphics.DrawString(item.Comment, FItemExtraTextFont, drawFileBrush, new Rectangle(extraTextX, textY, extraTextWidth, nodeHeight), FNodeStringFormat);
                #endregion

                #region Image Drawing
                Image img = null;
                if (item.IsGroup) {
                    img = e.Node.IsSelected && FNodeSelectionType == NodeSelectionType.FullRow ? (item.Expanded ? FSelectedMinusImage : FSelectedPlusImage) :
                        (item.Expanded ? FMinusImage : FPlusImage);
                } else {
                    // While the timer runs, a flashing item shows the animation image at its
                    // current index instead of its own image; a group shows plus or minus by its
                    // Expanded state.
                    string imageName = FFlashItemTimer.Enabled && FFlashingItems.Contains(item) ? item.FAnimationImages[item.FCurrentImageIndex] : item.ImageName;
                    img = FSmallImageList.ContainsKey(imageName) ? FSmallImageList[imageName] : FItemImage;
                }
                // The image sits in a row-height square just left of the node's X, centred when
                // smaller: a 16-pixel image in an 18-pixel square is inset by 1. A larger image is
                // scaled down into the square.
                FImageRect.Y = FImageRect.Height - img.Height > 0 ? -1 + boundsY + (FImageRect.Height - img.Height) / 2 : boundsY - 1;
                FImageRect.X = FImageRect.Width - img.Width > 0 ? boundsX - FImageRect.Width + (FImageRect.Width - img.Width) / 2 : boundsX - FImageRect.Width;

                if (FImageRect.Width - img.Width < 0)
                    e.Graphics.DrawImage(img, FImageRect);
                else
                    e.Graphics.DrawImageUnscaled(img, FImageRect);

                if ((e.State & TreeNodeStates.Selected) != 0 && extImg != null) {
                    FExtImageRect.Y = boundsY - 1;
                    FExtImageRect.X = viewWidth - FExtImageRect.Width;
                    e.Graphics.DrawImageUnscaled(extImg, FExtImageRect);
                }
                #endregion

                #region Focus Rectangle Drawing

                // The dotted pen is created once on first use and reused, and the rectangle covers
                // the same area as the selection for the current mode.
                if (FShowFocusRectangle && (e.State & TreeNodeStates.Focused) != 0) {
                    if (FFocusPen == null)
                        FFocusPen = new Pen(SystemColors.ControlText);
                    FFocusPen.DashStyle = DashStyle.Dot;
                    if (FNodeSelectionType == NodeSelectionType.FullRow) {
                        e.Graphics.DrawRectangle(FFocusPen, 1, textY - 2, viewWidth - 3, nodeHeight - 2);
                    } else if (FNodeSelectionType == NodeSelectionType.Content) {
                        e.Graphics.DrawRectangle(FFocusPen, textX - 2, textY - 2, availWidth - 1, nodeHeight - 2);
                    } else if (FNodeSelectionType == NodeSelectionType.Caption) {
                        e.Graphics.DrawRectangle(FFocusPen, textX - 2, textY - 2, itemTextWidth - 1, nodeHeight - 2);
                    }
                }
                #endregion
		}

		/// <summary>
		/// Each flashing item advances to its next image, wrapping to 0 after the last; the view
		/// repaints only while no BeginUpdate is in effect.
		/// </summary>
		void flashTimer_Tick(object sender, EventArgs e) {
			foreach (DataItem item in FFlashingItems) {
				item.FCurrentImageIndex++;
				if (item.FCurrentImageIndex == item.FAnimationImages.Count)
					item.FCurrentImageIndex = 0;
			}
			if (FRedrawAllowed)
				FViewControl.Refresh();
		}

		void panelHeader_Paint(object sender, PaintEventArgs e) {
			if (HeaderPaint != null)
				HeaderPaint(sender, e);
		}

		void treeView_Click(object sender, EventArgs e) {
		}

		/// <summary>
		/// Delete or Ctrl+D removes the selected item only when AllowDelete is set, and goes
		/// through RemoveItem so ItemRemoving can still cancel it.
		/// </summary>
		void treeView_KeyDown(object sender, KeyEventArgs e) {
			if (!FAllowDelete) return;
			if (((TreeView)sender).SelectedNode == null) return;
			if (e.KeyCode == Keys.Delete || (e.Control && e.KeyCode == Keys.D))
				RemoveItem((DataItem)((TreeView)sender).SelectedNode.Tag);
		}

		/// <summary>
		/// While the view control is hidden, the snapshot bitmap stands in for it once and is then
		/// released; any paint error is shown in a message box instead of being thrown.
		/// </summary>
		void panelView_Paint(object sender, PaintEventArgs e) {
			try {
				if (!FViewControl.Visible && FViewControlBitmap != null) {
					e.Graphics.DrawImage(FViewControlBitmap, 0, 0);
					FViewControlBitmap.Dispose();
					FViewControlBitmap = null;
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Wired to both tree double-clicks and list activation; for a duplicate, ItemActivated
		/// receives its original item.
		/// </summary>
		void treeView_DoubleClick(object sender, EventArgs e) {
			DataItem item = null;
			if (ViewStyle == ViewStyle.Tree) {
				TreeNode selNode = ((TreeView)FViewControl).SelectedNode;
				item = selNode == null ? null : (DataItem)selNode.Tag;
			} else {
				ListViewItem selNode = ((ListView)FViewControl).SelectedItems.Count == 0 ? null : ((ListView)FViewControl).SelectedItems[0];
				item = selNode == null ? null : (DataItem)selNode.Tag;
			}
			if (item != null && ItemActivated != null)
				ItemActivated(this, new ItemViewBasicEventArgs(item.IsOriginal ? item : item.Original));
		}

		/// <summary>
		/// The effect starts as None and stays so for invalid data or targets. The node under the
		/// cursor is selected, and expanded unless the drag started here, and it is saved for
		/// DragDrop.
		/// </summary>
		void itemView_DragOver(object sender, DragEventArgs e) {
			if (!AllowDrop) return;
			DragDropInfo dropInfo = ValidateDroppingData(e.Data);
			e.Effect = DragDropEffects.None;
			if (dropInfo == null) return;
			
			Point clientPoint = ((Control)sender).PointToClient(new Point(e.X, e.Y));
			FItemUnderMouse = GetItemAt(sender, clientPoint.X, clientPoint.Y);
			TreeNode targetNode = FItemUnderMouse as TreeNode;
			if (targetNode != null) {
				((TreeView)FViewControl).SelectedNode = targetNode;
				if (!(FIsDraggingNow)) targetNode.Expand();
			}
			if (!ValidateNodesForDragDropOperation((TreeNode)dropInfo.DraggingItem.UiElement, targetNode))
				return;

			// KeyState bits are tested in a fixed priority, and the first combination that is held
			// and allowed by the source decides the effect. A move inside this same view also
			// needs AllowMove; with no keys held, a move is offered when allowed.
			if (((e.KeyState & 40) == 40) && ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)) {
                e.Effect = DragDropEffects.Link;
			} else if (((e.KeyState & 32) == 32) && ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)) {
				e.Effect = DragDropEffects.Link;
			} else if (((e.KeyState & 4) == 4) && ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)) {
				if (dropInfo.SourceControl != this || FAllowMove)
					e.Effect = DragDropEffects.Move;
			} else if (((e.KeyState & 8) == 8) && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)) {
				e.Effect = DragDropEffects.Copy;
			} else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) {
				if (dropInfo.SourceControl != this || FAllowMove)
					e.Effect = DragDropEffects.Move;
			}
		}

		void itemView_DragDrop(object sender, DragEventArgs e) {
			if (!AllowDrop) return;
			DragDropInfo dropInfo = ValidateDroppingData(e.Data);
			if (dropInfo == null) {
				e.Effect = DragDropEffects.None;
                return;
            }
            // The target is the node saved by the last DragOver, not a node hit-tested at the drop
            // point.
            TreeNode targetNode = FItemUnderMouse as TreeNode;

			if (!ValidateNodesForDragDropOperation((TreeNode)dropInfo.DraggingItem.UiElement, targetNode)) {
				e.Effect = DragDropEffects.None;
				return;
			}
			dropInfo.TargetControl = this;
			ItemView targetView = (ItemView)dropInfo.TargetControl;
			ItemView sourceView = (ItemView)dropInfo.SourceControl;
			DataItem draggedItem = dropInfo.DraggingItem;
			DataItem targetItem = dropInfo.TargetItem = targetNode == null ? null : (DataItem)targetNode.Tag;
			// Dropping on empty space or on a group appends as a child; dropping on an item
			// inserts before it. Views that share a primary drop type get a deep copy flag as
			// well.
			if (targetItem == null || targetItem.IsGroup)
				dropInfo.DropResult = DropResults.AppendChild;
			else dropInfo.DropResult = DropResults.InsertBefore;
			if (sourceView.PrimaryDropTypeName == targetView.PrimaryDropTypeName) {
				dropInfo.DropResult |= DropResults.DeepCopy;
            }
			// e.Effect holds what the last DragOver chose, which decides between move and copy
			// below.
			dropInfo.DragDropEffect = e.Effect;
			if (ItemDropping != null) {
				ItemDropping(this, new ItemViewDragDropEventArgs(dropInfo));
				return;
            }

            if (dropInfo.DragDropEffect == DragDropEffects.Move)
            {
				ItemViewMovingEventArgs _e = null;
				if (ItemMoving != null) {
					ItemMoving(this, _e = new ItemViewMovingEventArgs(draggedItem, targetItem));
				}
				if (_e != null && _e.Cancel) {
					e.Effect = DragDropEffects.None;
					return;
				}
				MoveItem(draggedItem, targetItem, dropInfo.DropResult);
			}
            else if (dropInfo.DragDropEffect == DragDropEffects.Copy)
            {
                CopyItem(draggedItem, targetItem, dropInfo.DropResult);
            }
			else e.Effect = dropInfo.DragDropEffect = DragDropEffects.None;
		}

		void treeView_MouseMove(object sender, MouseEventArgs e) {
		}

		void treeView_MouseDown(object sender, MouseEventArgs e) {
			// Only left and right buttons are handled. A press on empty space clears the selection
			// and is passed on as this control's own MouseDown.
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left && (e.Button & MouseButtons.Right) != MouseButtons.Right) return;
			TreeView tv = (TreeView)sender;
			TreeNode node = tv.GetNodeAt(e.X, e.Y);
			if (node == null) {
				tv.SelectedNode = null;
				OnMouseDown(e);
				return;
			}
			DataItem item = node.Tag as DataItem;
			HitTestRegion region = GetHitTestRegion(node.Bounds, node.Level, e.Location);
			// A press on the image column flips the item's Expanded state; MouseUp then raises the
			// matching event.
			if (item != null && (region == HitTestRegion.LeftImage || region == HitTestRegion.PlusMinus))
				item.Expanded = !item.Expanded;

			if (region != HitTestRegion.None && node != tv.SelectedNode) {
				tv.SelectedNode = node;
			}
			// Right-clicking a node raises ItemContextMenu even when the press fell outside the
			// node's hit regions.
			if ((e.Button & MouseButtons.Right) == MouseButtons.Right && ItemContextMenu != null) {
				ItemContextMenu(this, new ItemViewBasicEventArgs(item));
			}
		}

		/// <summary>
		/// Runs after MouseDown has flipped Expanded, so the event reports the node's state after
		/// the click.
		/// </summary>
		void treeView_MouseUp(object sender, MouseEventArgs e) {
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;

			TreeView tv = (TreeView)sender;
			TreeNode node = tv.GetNodeAt(e.X, e.Y);

			if (node != null) {
				HitTestRegion region = GetHitTestRegion(node.Bounds, node.Level, e.Location);
				if (region == HitTestRegion.LeftImage || region == HitTestRegion.PlusMinus) {
					FireExpandedCollapsedEvent(node, true);
				}
			}
		}

		/// <summary>
		/// DoDragDrop blocks until the drop ends, and FIsDraggingNow stays true for that whole
		/// time. The ItemDragging handler can set the allowed effects; a Move into another view
		/// then removes the item from this one when AllowRemove is set.
		/// </summary>
		void itemView_ItemDrag(Object sender, ItemDragEventArgs e) {
			if (!FAllowDrag) return;
			DragDropInfo dropInfo = new DragDropInfo(this, (DataItem)((TreeNode)e.Item).Tag, e.Button);
			FIsDraggingNow = true;
			if (ItemDragging != null)
				ItemDragging(this, new ItemViewDragDropEventArgs(dropInfo));
			DragDropEffects dropResult = FViewControl.DoDragDrop(dropInfo, dropInfo.DragDropEffect);
			FIsDraggingNow = false;
			if (FAllowRemove && dropInfo.SourceControl != dropInfo.TargetControl && (dropResult & DragDropEffects.Move) == DragDropEffects.Move)
				RemoveItem(dropInfo.DraggingItem);
		}

		void treeView_AfterSelect(object sender, TreeViewEventArgs e) {
			FireSelectedEvent(e.Node);
		}

		/// <summary>
		/// Only expansions made through the tree's user interface use up a pending redraw,
		/// repainting the first root row.
		/// </summary>
		void treeView_AfterExpand(object sender, TreeViewEventArgs e) {
			if (e.Action == TreeViewAction.Expand && _FirstNodeNeedRedrawCount > 0) {
				_FirstNodeNeedRedrawCount--;

				Refresh(e.Node.TreeView.Nodes[0].Tag as DataItem);
			}
		}

		void treeView_MouseDoubleClick(object sender, MouseEventArgs e) {
		}

		/// <summary>
		/// ItemDeselected for the old node is raised before the selection changes, and AfterSelect
		/// then raises ItemSelected for the new node.
		/// </summary>
		void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
			TreeView tv = (TreeView)sender;
			if (tv.SelectedNode != e.Node && tv.SelectedNode != null)
				FireDeselectedEvent(tv.SelectedNode);
		}

		void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
			// Label editing is turned off after each edit, so the tree allows at most one edit
			// each time it is enabled.
			e.Node.TreeView.LabelEdit = false;
		}

		void treeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e) {
            if (ItemHover != null)
                ItemHover(this, new ItemViewBasicEventArgs(e.Node.Tag as DataItem));
		}

        /// <summary>
        /// Reports the node's state after the double-click, with byUser set to true.
        /// </summary>
        void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            FireExpandedCollapsedEvent(e.Node, true);
        }
		#endregion

		#endregion

	}
}
