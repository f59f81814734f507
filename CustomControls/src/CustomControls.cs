/*
 * Keeps a tree of DataItem objects, each tied to a TreeNode whose Tag points back to it and to an
 * owning ItemView that is asked to refresh it after a visible property changes. Text, Hidden,
 * Comment, ImageName and ExtImageName edits are pushed on to every item in the Duplicates list.
 * Event-argument classes, a node comparer that defers to ItemView, and Name-keyed collections go
 * with the view. TrayAnimation wraps a NotifyIcon: it groups icon frames into named sequences and
 * uses a WinForms timer to step through a window of frames, looping a set number of times or
 * without end.
 */
#define ECHO_OFF
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.ComponentModel;
using CustomControls.Properties;

namespace CustomControls
{
    /// <summary>
    /// Each setter that propagates to duplicates returns early when the value is unchanged. That
    /// check is what ends the chain when duplicates refer back to each other.
    /// </summary>
    public class DataItem
    {
        private string FName;
        private string FText;
        private bool FHidden;
        private bool FIsGroup;
        private bool FExpanded;
        private string FComment;
        /// <summary>
        /// One bag is shared by both indexers. this[Type] uses a type's short Name as its key, so a
        /// string key equal to that Name reads and writes the same slot.
        /// </summary>
        private ListDictionary FData;
        /// <summary>
        /// The owning view. It is set once through View and cleared with null.
        /// </summary>
        internal ItemView FView;
        /// <summary>
        /// Expected to hold a TreeNode. Expanded, Parent, ChildCount and Clone cast it, so those
        /// members need it to be set first.
        /// </summary>
        internal object FUiElement;
        internal string FImageName;
        internal DataItem FOriginal;
        internal string FExtImageName;
        internal int FBeginUpdateCount = 0;
        internal int FCurrentImageIndex = 0;
        /// <summary>
        /// Stays null until the Duplicates getter is first read. While it is null, setters skip
        /// propagation.
        /// </summary>
        private Collection<DataItem> FDuplicates = null;

        internal StringCollection FAnimationImages;

        /// <summary>
        /// Copies the scalar fields and builds a new bag and a new image list with the same
        /// entries. The stored data objects are shared, not copied. View, UiElement, Original,
        /// Expanded and Duplicates are not carried over, so the copy starts detached from any view
        /// or tree node.
        /// </summary>
        public DataItem(DataItem source)
        {
            this.FName = source.Name;
            this.FIsGroup = source.IsGroup;
            this.FText = source.Text;
            this.FHidden = source.FHidden;
            this.FComment = source.FComment;
            this.FImageName = source.FImageName;
            this.FExtImageName = source.FExtImageName;
            this.FCurrentImageIndex = source.FCurrentImageIndex;

            this.FData = new ListDictionary();
            this.FAnimationImages = new StringCollection();

            foreach (DictionaryEntry entry in source.FData)
            {
                this.FData[entry.Key] = entry.Value;
            }

            foreach (string img in source.FAnimationImages)
            {
                FAnimationImages.Add(img);
            }
        }

        /// <summary>
        /// Note the mapping: caption becomes Text and text becomes Comment. Non-null data is stored
        /// under its runtime type's short name, which lets this[Type] find it later. Hidden and
        /// IsGroup start false.
        /// </summary>
        public DataItem(string name, string caption, string text, object data)
        {
            this.FName = name;
            this.FComment = text;
            this.FImageName = "";
            this.FExtImageName = "";

            this.FText = caption;
            this.FData = new ListDictionary();
            this.FAnimationImages = new StringCollection();

            if (data != null)
            {
                FData[data.GetType().Name] = data;
            }
        }

        public string Name
        {
            get { return this.FName; }

            // Null and empty are both rejected. Changing Name alone does not move the key under
            // which a DataItemKeyedCollection stored the item.
            internal set
            {
                if (String.IsNullOrEmpty(value)) { throw new ArgumentNullException("DataItem.Name"); }

                this.FName = value;
            }
        }

        public string Text
        {
            get { return this.FText; }
            set
            {
                if (this.FText == value) { return; }
                this.FText = value;
                // The view is refreshed before duplicates are updated, and each duplicate then
                // refreshes through its own View.
                if (FView != null) { FView.Refresh(this); }
                if (FDuplicates != null)
                {
                    foreach (DataItem item in FDuplicates)
                    {
                        item.Text = value;
                    }
                }
            }
        }

        public bool Hidden
        {
            get { return this.FHidden; }
            set
            {
                if (this.FHidden == value) { return; }
                this.FHidden = value;
                if (FView != null) { FView.Refresh(this); }
                if (FDuplicates != null)
                {
                    foreach (DataItem item in FDuplicates)
                    {
                        item.Hidden = value;
                    }
                }
            }
        }

        public bool IsGroup
        {
            get { return this.FIsGroup; }
            // Unlike the other setters, this one has no equality check and is not copied to
            // duplicates. Every assignment triggers a refresh.
            set
            {
                this.FIsGroup = value;
                if (FView != null) { FView.Refresh(this); }
            }
        }

        public ItemView View
        {
            get { return this.FView; }
            // Assigning null detaches the item. Moving it straight from one non-null view to
            // another throws, so the caller must clear View first. UiElement and Original follow
            // the same set-once rule.
            set
            {
                if (this.FView == value) { return; }
                if (this.FView != null && value != null) { throw new Exception("Owner already defined for this item."); }
                this.FView = value;
            }
        }

        public bool Expanded
        {
            // When the node has children, the live TreeNode.IsExpanded is read back into the
            // stored flag. For a childless node, the last value set is returned.
            get
            {
                TreeNode node = (TreeNode)FUiElement;
                if (node.Nodes.Count > 0)
                {
                    FExpanded = node.IsExpanded;
                }
                return this.FExpanded;
            }

            // Only the stored flag is changed here. A refresh is requested only for an owned group
            // whose node has no children yet. This setter never expands or collapses a TreeNode
            // directly.
            set
            {
                TreeNode node = (TreeNode)FUiElement;
                this.FExpanded = value;
                if (FView != null && FIsGroup && node.Nodes.Count == 0)
                {
                    FView.Refresh(this);
                }
            }
        }

        public int ChildCount
        {
            get 
            {
                // -1 means no tree node is attached. Otherwise the count is of direct child nodes
                // only.
                if (UiElement == null) { return -1; }
                return (UiElement as TreeNode).Nodes.Count;
            }
        }

        public string Comment
        {
            get { return this.FComment; }
            set
            {
                if (this.FComment == value) { return; }
                this.FComment = value;
                if (FView != null) { FView.Refresh(this); }
                if (FDuplicates != null)
                {
                    foreach (DataItem item in FDuplicates)
                    {
                        item.Comment = value;
                    }
                }
            }
        }

        public bool IsOriginal
        {
            // An item counts as original when it has no Original or when it points to itself.
            get { return (FOriginal == null) || (FOriginal == this); }
        }

        public object UiElement
        {
            get { return this.FUiElement; }
            set
            {
                if (FUiElement == value) { return; }
                if (FUiElement != null && value != null) { throw new Exception("UiElement already defined for this item."); }
                this.FUiElement = value;
            }
        }

        public DataItem Parent
        {
            // The parent item is read from the Tag of the parent TreeNode. A top-level node gives
            // null.
            get
            {
                if (((TreeNode)FUiElement).Parent == null)
                {
                    return null;
                }
                return (DataItem)((TreeNode)FUiElement).Parent.Tag;
            }
        }

        public string ImageName
        {
            get { return this.FImageName; }
            set
            {
                if (this.FImageName == value) { return; }
                this.FImageName = value;
                if (FView != null) { FView.Refresh(this); }
                if (FDuplicates != null)
                {
                    foreach (DataItem item in FDuplicates)
                    {
                        item.ImageName = value;
                    }
                }
            }
        }

        public DataItem Original
        {
            get { return this.FOriginal; }
            set
            {
                if (this.FOriginal == value) { return; }
                if (this.FOriginal != null && value != null) { throw new Exception("Original already defined for this item."); }
                this.FOriginal = value;
            }
        }

        public string ExtImageName
        {
            get { return this.FExtImageName; }
            set
            {
                if (this.FExtImageName == value) { return; }

                this.FExtImageName = value;

                if (FView != null) { FView.Refresh(this); }

                if (FDuplicates != null)
                {
                    foreach (DataItem item in FDuplicates)
                    {
                        item.ExtImageName = value;
                    }
                }
            }
        }

        public object this[Type type]
        {
            // The lookup first tries the exact key type.Name. If that value is missing or null, it
            // returns the first stored value, in insertion order, whose runtime type derives from
            // type. IsSubclassOf does not match the type itself or an interface it implements.
            // Example: if only a DerivedThing is stored, this[typeof(BaseThing)] finds no
            // "BaseThing" key, so the scan returns the DerivedThing.
            get
            {
                object val = FData[type.Name];
                if (val != null)
                {
                    return val;
                }

                foreach (object obj in FData.Values)
                {
                    if ((obj != null) && (obj.GetType().IsSubclassOf(type)))
                    {
                        return obj;
                    }
                }

                return null;
            }

            // Setting null keeps the key with a null value, which the getter treats as absent and
            // falls through to the scan.
            set { FData[type.Name] = value; }
        }

        public object this[string key]
        {
            get { return FData[key]; }
            set { FData[key] = value; }
        }

        public Collection<DataItem> Duplicates
        {
            // Reading this property creates the list, even if nothing is ever added to it.
            get
            {
                if (FDuplicates == null)
                {
                    FDuplicates = new Collection<DataItem>();
                }

                return this.FDuplicates;
            }
        }

        /// <summary>
        /// Clones the node subtree with TreeNode.Clone. It then walks the original and cloned trees
        /// side by side with ItemView.GetNextNode, bounded by the clone root's level. At each
        /// cloned node it replaces the Tag with a shallow copy of the matching original item and
        /// links that copy back to the node. The walk stops when either side runs out. The result
        /// is the copy at the root, with no View or Original set.
        /// </summary>
        public DataItem Clone()
        {
            DataItem orig = null;
            DataItem copy = null;
            TreeNode node = (TreeNode)this.UiElement;
            TreeNode cloneNode = (TreeNode)node.Clone();
            TreeNode topLevelCloneNode = cloneNode;
            int topLevel = topLevelCloneNode.Level;

            do
            {
                orig = (DataItem)node.Tag;
                copy = orig.Duplicate(false);
                cloneNode.Tag = copy;
                copy.FUiElement = cloneNode;
                cloneNode = ItemView.GetNextNode(cloneNode, topLevel);
                if (cloneNode == null) break;

                node = ItemView.GetNextNode(node, topLevel);
            }
            while (node != null);

            return (DataItem)topLevelCloneNode.Tag;
        }

        /// <summary>
        /// A deep copy brings the whole subtree and needs a tree node. A shallow copy brings this
        /// item only, detached from any node.
        /// </summary>
        public DataItem Duplicate(bool deep)
        {
            if (deep) { return Clone(); }
            return new DataItem(this);
        }

        public override string ToString()
        {
            return "Name=" + Name + ", Text=" + Text;
        }
    }

    public class DragDropInfo
    {
        public MouseButtons Button;
        public DataItem TargetItem;
        public Control TargetControl;
        public DataItem DraggingItem;
        public Control SourceControl;
        public DropResults DropResult;
        public DragDropEffects DragDropEffect;

        /// <summary>
        /// DragDropEffects.All is Copy, Move and Scroll, so Link is added explicitly. The target
        /// fields stay null until they are filled in later.
        /// </summary>
        public DragDropInfo(Control sourceControl, DataItem draggingItem, MouseButtons button)
        {
            Button = button;
            DraggingItem = draggingItem;
            SourceControl = sourceControl;
            DropResult = DropResults.InsertBefore;
            DragDropEffect = DragDropEffects.All | DragDropEffects.Link;
        }
    }

    /// <summary>
    /// This class has no constructor, so both items start null and CompareResult starts at 0.
    /// </summary>
    public class ItemsCompareEventArgs : EventArgs
    {
        public DataItem Item1;
        public DataItem Item2;
        public int CompareResult;
    }

    public class ItemViewBasicEventArgs : EventArgs
    {
        public DataItem Item;

        public ItemViewBasicEventArgs(DataItem item) { Item = item; }
    }

    public class ItemViewCancelEventArgs : EventArgs
    {
        public bool Cancel;
        public DataItem Item;

        public ItemViewCancelEventArgs(DataItem item) { Item = item; }
    }

    public class ItemViewDragDropEventArgs : EventArgs
    {
        public DragDropInfo DragDropInfo;

        public ItemViewDragDropEventArgs(DragDropInfo info)
        {
            this.DragDropInfo = info;
        }
    }

    public class ItemViewXmlAssignEventArgs : EventArgs
    {
        public string Name;
        public string Text;
        public object Data;
        public bool Hidden;
        public bool IsGroup;
        public bool SkipItem;
        public object Context;
        public string Caption;
        public string ImageName;
        public XElement XElement;
        public string NameAttrId;
        public string ExtImageName;
        public string CaptionAttrId;
        public DataItem ParentItem;
    }

    public class ItemViewXmlRetrieveEventArgs : EventArgs
    {
        public string Name;
        public string XName;
        public bool SkipItem;
        public bool Expanded;
        public DataItem Item;
        public string Caption;
        public XElement XElement;
        public string NameAttrId;
        public string CaptionAttrId;
    }

    public class ItemViewMovedEventArgs : ItemViewBasicEventArgs
    {
        public readonly DataItem OldParent;

        public ItemViewMovedEventArgs(DataItem item, DataItem oldParent) : base(item)
        {
            OldParent = oldParent;
        }
    }

    public class ItemViewMovingEventArgs : ItemViewCancelEventArgs
    {
        public readonly DataItem NewParent;

        public ItemViewMovingEventArgs(DataItem item, DataItem newParent) : base(item)
        {
            NewParent = newParent;
        }
    }

    public class ItemViewRemovingEventArgs : ItemViewCancelEventArgs
    {
        public bool WithChildren;
        public DataItem NewChildrenParent;

        /// <summary>
        /// By default, removal includes the children, and NewChildrenParent starts null.
        /// </summary>
        public ItemViewRemovingEventArgs(DataItem item)
            : base(item)
        {
            Item = item;
            WithChildren = true;
            NewChildrenParent = null;
        }
    }

    public class ItemViewExpandedCollapsedEventArgs : ItemViewBasicEventArgs
    {
        public readonly bool ByUser;
        public ItemViewExpandedCollapsedEventArgs(DataItem item, bool byUser) : base(item)
        {
            ByUser = byUser;
        }
    }

    internal class NodeSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Both arguments must be TreeNodes tagged with DataItems. The view comes from the first
        /// item only, so that item must have a View.
        /// </summary>
        public int Compare(object x, object y)
        {
            DataItem item1 = ((TreeNode)x).Tag as DataItem;
            DataItem item2 = ((TreeNode)y).Tag as DataItem;
            ItemView view = item1.View;
            return view.FireItemsCompareEvent(item1, item2);
        }
    }


    #region Collections

    /// <summary>
    /// Each collection keys its items by Name as read when the item is added.
    /// </summary>
    internal class TreeNodeKeyedCollection : KeyedCollection<string, TreeNode>
    {
        public TreeNodeKeyedCollection()
            : base()
        {
        }

        protected override string GetKeyForItem(TreeNode item)
        {
            return item.Name;
        }

        /// <summary>
        /// KeyedCollection creates its Dictionary only once items exist, so it is null while the
        /// collection is empty. In that case and for an absent key this returns null instead of
        /// throwing as the indexer would. A null key still throws from TryGetValue.
        /// </summary>
        public TreeNode GetItemByKey(string key)
        {
            TreeNode res = null;
            if (Dictionary != null) { Dictionary.TryGetValue(key, out res); }
            return res;
        }
    }

    public class ItemViewKeyedCollection : KeyedCollection<string, ItemView>
    {
        public ItemViewKeyedCollection()
            : base()
        {
        }

        protected override string GetKeyForItem(ItemView item)
        {
            return item.Name;
        }

        public ItemView GetItemByKey(string key)
        {
            ItemView res = null;
            if (Dictionary != null) { Dictionary.TryGetValue(key, out res); }
            return res;
        }
    }

    public class DataItemKeyedCollection : KeyedCollection<string, DataItem>
    {
        public DataItemKeyedCollection()
            : base()
        {
        }

        protected override string GetKeyForItem(DataItem item)
        {
            return item.Name;
        }

        public DataItem GetItemByKey(string key)
        {
            DataItem res = null;
            if (Dictionary != null) { Dictionary.TryGetValue(key, out res); }
            return res;
        }

        /// <summary>
        /// ChangeItemKey moves the lookup entry to newName but does not assign DataItem.Name. It
        /// throws if the item is not in the collection or if newName is already used.
        /// </summary>
        internal void RenameItem(DataItem item, string newName)
        {
            ChangeItemKey(item, newName);
        }
    }

    internal class ListViewGroupKeyedCollection : KeyedCollection<string, ListViewGroup>
    {
        public ListViewGroupKeyedCollection()
            : base()
        {
        }

        protected override string GetKeyForItem(ListViewGroup item)
        {
            return item.Name;
        }

        public ListViewGroup GetItemByKey(string key)
        {
            ListViewGroup res = null;
            if (Dictionary != null) { Dictionary.TryGetValue(key, out res); }
            return res;
        }
    }

    internal class SplitContainerKeyedCollection : System.Collections.ObjectModel.KeyedCollection<string, SplitContainer>
    {
        public SplitContainerKeyedCollection()
            : base()
        {
        }

        protected override string GetKeyForItem(SplitContainer item)
        {
            return item.Name;
        }

        public SplitContainer GetItemByKey(string key)
        {
            SplitContainer res = null;
            if (this.Dictionary != null) { Dictionary.TryGetValue(key, out res); }
            return res;
        }
    }

    #endregion


    

    /// <summary>
    /// Frames are Icons built from bitmaps and grouped into named IconList sequences. Play sets a
    /// window of frames, and each timer tick advances FCurrentFrame through it, counting completed
    /// loops. Mouse, click and balloon events from the NotifyIcon are forwarded only while Enabled
    /// is true.
    /// </summary>
    public class TrayAnimation : System.ComponentModel.Component
    {
        #region Private Vars


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.Timer timerAnimation;
        
        private System.Windows.Forms.ImageList imageListAnimationSequences;

        private int FLoopCount=0;
        /// <summary>
        /// A negative loop limit means loop without end. Zero and one both stop after a single
        /// pass.
        /// </summary>
        private int FLoopTimes=-1;
        private int FFrameCount=0;
        private int FStartFrame=0;
        private int FCurrentFrame=0;
        /// <summary>
        /// Given in seconds. The parameterless ShowBalloonTip multiplies it by 1000.
        /// </summary>
        private int FBalloonTimeout=30;
        private bool FBalloonVisible=false;

        //for public members
        private object FTag;
        /// <summary>
        /// The interval used by Play() with no arguments. Every Play call overwrites it with the
        /// interval it ends up using.
        /// </summary>
        private int FAnimationInterval;
        private bool FEnabled=true;
        private System.Windows.Forms.ContextMenu FMenu;
        private bool FIsMenuVisible = false;
        private System.Windows.Forms.Control FParentControl=null;
        private System.Drawing.Point FMenuPosition;
        private IconList FCurrentAnimation=null;
        private IconListKeyedCollection FAnimationSequenceList = new IconListKeyedCollection();

        // for events
        public event System.EventHandler Click;
        public event System.EventHandler DoubleClick;
        public event System.EventHandler BalloonShow;
        public event System.EventHandler BalloonHide;
        public event System.EventHandler BalloonClick;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseClick;
        public event MouseEventHandler MouseDoubleClick;


        #endregion


        #region Protected Methods


        /// <summary>
        /// The components container owns the NotifyIcon, the timer and the image list built in
        /// InitializeComponent, so disposing it disposes all three.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #endregion


        #region Private Methods


        /// <summary>
        /// Builds the designer parts: wires every NotifyIcon event to the forwarding handlers, sets
        /// a 50 ms tick, and loads the image list from the component's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrayAnimation));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerAnimation = new System.Windows.Forms.Timer(this.components);
            this.imageListAnimationSequences = new System.Windows.Forms.ImageList(this.components);
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.Visible = true;
            this.notifyIcon.BalloonTipClosed += new System.EventHandler(this.notifyIcon_BalloonTipClosed);
            this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
            this.notifyIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseMove);
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            this.notifyIcon.BalloonTipShown += new System.EventHandler(this.notifyIcon_BalloonTipShown);
            this.notifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseUp);
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            this.notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDown);
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // timerAnimation
            //
            this.timerAnimation.Interval = 50;
            this.timerAnimation.Tick += new System.EventHandler(this.timerAnimation_Tick);
            // 
            // imageListAnimationSequences
            // 
            this.imageListAnimationSequences.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAnimationSequences.ImageStream")));
            this.imageListAnimationSequences.Tag = "";
            this.imageListAnimationSequences.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAnimationSequences.Images.SetKeyName(0, "icon");
        }

        private IconList CurrentAnimation
        {
            get
            {
                return this.FCurrentAnimation;
            }
            // Switching to a different sequence restarts at frame 0. Assigning the same sequence
            // again leaves the frame unchanged.
            set
            {
                if (this.FCurrentAnimation == value) { return; }
                this.FCurrentAnimation = value;
                this.FCurrentFrame = 0;
            }
        }

        /// <summary>
        /// The components must exist first, because composing sequences reads the image list. The
        /// interval is recorded afterwards from the designer value.
        /// </summary>
        private void Initialize()
        {
            this.InitializeComponent();

            //compose the animation sequence list
            this.ComposeAnimationSequenceList();

            //record the original animation interval
            this.FAnimationInterval = this.timerAnimation.Interval;
        }

        /// <summary>
        /// Disposes every existing frame icon, then rebuilds the sequences from the image list,
        /// grouping images by their key. Example: keys "busy", "busy", "idle" give two sequences,
        /// "busy" with two frames and "idle" with one. Images without a key go to
        /// "&lt;Default&gt;". The last newly created sequence, here "idle", becomes current.
        /// </summary>
        private void ComposeAnimationSequenceList()
        {
            //release all resources in the animation sequence list if needed
            foreach (IconList frames in this.FAnimationSequenceList)
            {
                foreach (Icon frame in frames)
                {
                    frame.Dispose();
                }

                frames.Clear();
            }

            this.FAnimationSequenceList.Clear();

            //compose the animation sequence for 'imageListAnimationSequences'
            {
                StringCollection animationNames = this.imageListAnimationSequences.Images.Keys;

                for (int seqIndex = 0; seqIndex < this.imageListAnimationSequences.Images.Count; seqIndex++)
                {
                    this.AddImage(this.imageListAnimationSequences.Images[seqIndex], animationNames[seqIndex], false);
                }
            }
        }
        #endregion


        #region Public Methods


        public TrayAnimation()
        {
            this.Initialize();
        }


        /// <summary>
        /// Sets the tooltip, then adds the image to the "&lt;Default&gt;" sequence, showing it at
        /// once if show is true.
        /// </summary>
        public TrayAnimation(Image image, string tip, bool show)
        {
            this.Initialize();

            this.Tip = tip;

            this.AddImage(image, "", show);
        }


        /// <summary>
        /// With -1 for start, count and loops, this plays frame 0 through the last frame of the
        /// current sequence, looping without end.
        /// </summary>
        public void Play()
        {
            this.Play("", -1, -1, -1, this.FAnimationInterval);
        }


        public void Show()
        {
            this.Show("", this.FCurrentFrame);
        }


        /// <summary>
        /// Only the timer stops. The current frame is redrawn only when the icon is visible, so a
        /// hidden icon stays hidden.
        /// </summary>
        public void Pause()
        {
            this.timerAnimation.Stop();

            if (this.Visible == true)
            {
                this.Show("", -1);
            }
        }
        
        
        /// <summary>
        /// The icon is shown first, then the balloon is shown using the preset title and text for
        /// FBalloonTimeout seconds, 30 by default, which is 30000 ms.
        /// </summary>
        public void ShowBalloonTip()
        {
            this.Show();
            notifyIcon.ShowBalloonTip(FBalloonTimeout * 1000);
        }

        /// <summary>
        /// An out-of-range frame falls back to FCurrentFrame. Show does not record the frame it
        /// draws, so a later Show() returns to FCurrentFrame.
        /// </summary>
        public void Pause(int frame)
        {
            this.timerAnimation.Stop();

            if (this.Visible == true)
            {
                this.Show("", frame);
            }
        }


        public void Play(string animationName)
        {
            this.Play(animationName, -1, -1, -1, this.FAnimationInterval);
        }


        public void Show(string animationName, int frame)
        {
            IconList curAnimation;

            // An empty name means the current sequence. An unknown name, or a sequence with no
            // frames, returns without changing anything.
            if (string.IsNullOrEmpty(animationName))
                curAnimation = this.CurrentAnimation;
            else
                curAnimation = this.FAnimationSequenceList.GetItemByKey(animationName);

            if (curAnimation == null || curAnimation.Count == 0)
                return;

            // The frame is checked against the sequence about to be shown. For example, 7 on a
            // four-frame sequence, or -1, both mean the current frame.
            if (frame < 0 || frame >= curAnimation.Count)
            {
                frame = this.FCurrentFrame;
            }

            this.CurrentAnimation = curAnimation;

            this.notifyIcon.Icon = this.CurrentAnimation[frame];

            this.notifyIcon.Visible = true;
        }


        public void AddImage(Image image, string animationName, bool show)
        {
            //create the animation name as 'Default' if there is not specified
            if (string.IsNullOrEmpty(animationName))
            {
                animationName = "<Default>";
            }

            IconList curSeq = FAnimationSequenceList.GetItemByKey(animationName);

            //create a new animation sequence if 'animationName' does not exist yet
            if (curSeq == null)
            {
                curSeq = new IconList(animationName);
                this.FAnimationSequenceList.Add(curSeq);

                this.CurrentAnimation = curSeq;
            }

            // The image must be a Bitmap, otherwise the cast throws. The frame is made from a GDI
            // icon handle.
            curSeq.Add(Icon.FromHandle(((Bitmap)image).GetHicon()));

            // This shows the last frame of the current sequence. That is the frame just added only
            // when its sequence is new or was already current.
            if (show == true)
            {
                this.Show("", this.CurrentAnimation.Count - 1);
            }
        }

        /// <summary>
        /// These values are used by the parameterless ShowBalloonTip.
        /// </summary>
        public void SetBalloonTip(string title, string tip, ToolTipIcon icon)
        {
            notifyIcon.BalloonTipTitle = title;
            notifyIcon.BalloonTipText = tip;
            notifyIcon.BalloonTipIcon = icon;
        }

        /// <summary>
        /// Unlike the parameterless overload, timeout is passed through in milliseconds, and the
        /// icon is always Info.
        /// </summary>
        public void ShowBalloonTip(int frame, string title, string tip, int timeout)
        {
            this.Show("", frame);
            notifyIcon.ShowBalloonTip(timeout, title, tip, ToolTipIcon.Info);
        }
        
        public void Play(string animationName, int startFrame, int frameCount, int loopTimes, int animationInterval)
        {
            // The timer is stopped first so that no tick runs while the play window is being
            // reset.
            this.timerAnimation.Enabled = false;

            IconList animation = this.FAnimationSequenceList.GetItemByKey(animationName);

            if (animation != null)
            {
                this.CurrentAnimation = animation;
            }

			// The start frame is kept only if it is above 0 and inside the sequence, otherwise 0
			// is used. The Show call below receives the raw startFrame, where -1 shows
			// FCurrentFrame.
			this.FStartFrame = ( startFrame > 0 && startFrame < this.CurrentAnimation.Count ) ? startFrame : 0;
            this.Show("", startFrame);

            this.FLoopTimes = loopTimes;
            this.FLoopCount = 0;

            this.FCurrentFrame = this.FStartFrame;

            // A non-positive interval falls back to 50 ms.
            this.FAnimationInterval = (animationInterval>0) ? animationInterval : 50;

            // The frame count is clipped to the frames that remain after the start. Example with
            // 10 frames and start 3: count 4 gives 4 frames (3 to 6), while count 20, 7 or 0 gives
            // 10 - 3 = 7 frames (3 to 9).
            this.FFrameCount = (frameCount>0) ? ( (this.FStartFrame+frameCount<this.CurrentAnimation.Count) ? frameCount : this.CurrentAnimation.Count - this.FStartFrame ) : this.CurrentAnimation.Count - this.FStartFrame;

            this.timerAnimation.Interval = this.FAnimationInterval;

            // A window of one frame is displayed but never animated.
            if (this.FFrameCount > 1)
            {
                this.timerAnimation.Enabled = true;
            }
        }


        /// <summary>
        /// The timer is not stopped. While an animation plays, the next tick's Show makes the icon
        /// visible again. Use Stop to hide it and end the animation.
        /// </summary>
        public void Hide()
        {
            this.notifyIcon.Visible = false;
        }


        public void Stop()
        {
            // The current sequence and loop settings are kept. Only the frame resets to 0.
            this.Hide();

            this.FCurrentFrame = 0;

            this.timerAnimation.Stop();
            
        }

        public void ShowMenu()
        {
            // Both a menu and a parent control are required. Otherwise nothing happens.
            if (this.FMenu == null || this.ParentControl == null) { return; }

            int prevLeft = FParentControl.Left;
            bool visibleState = this.ParentControl.Visible;
            // A hidden parent is moved to the right edge of the primary screen's working area and
            // shown for the duration of the menu. Its visibility and Left are restored afterwards.
            if (!visibleState)
            {
                this.ParentControl.Left = Screen.PrimaryScreen.WorkingArea.Width;
                this.ParentControl.Visible = true;
            }

            // The menu position is the mouse position made relative to the parent's Location.
            this.FMenuPosition.X = Control.MousePosition.X - FParentControl.Location.X;
            this.FMenuPosition.Y = Control.MousePosition.Y - FParentControl.Location.Y;

            // ContextMenu.Show returns only after the menu closes, so IsMenuVisible is true only
            // while the menu is open.
            FIsMenuVisible = true;
            this.FMenu.Show(this.ParentControl, this.FMenuPosition, LeftRightAlignment.Left);
            FIsMenuVisible = false;
            this.ParentControl.Visible = visibleState;
            this.ParentControl.Left = prevLeft;
        }


        #endregion


        #region Properties

        public object Tag
        {
            get { return this.FTag; }
            set { this.FTag = value; }
        }

        public string Tip
        {
            get
            {
                if (!String.IsNullOrEmpty(notifyIcon.Text))
                {
                    return notifyIcon.Text;
                }

                return "";
            }

            set
            {
                // NotifyIcon text must be shorter than 64 characters. A 63-character tip is kept
                // whole, while a 64-character tip is cut to 63.
                notifyIcon.Text = String.IsNullOrEmpty(value) ? "" : value.Substring(0, (value.Length<64) ? value.Length : 63);
            }
        }

        public bool Visible
        {
            get
            {
                return this.notifyIcon.Visible;
            }

            // Setting true calls Show(), which does nothing when there is no current sequence or
            // it has no frames.
            set
            {
                if (value == true)
                {
                    this.Show();
                }
                else
                {
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// This gates only the forwarded events. Animation and display are unaffected.
        /// </summary>
        public bool Enabled
        {
            get { return FEnabled; }
            set { FEnabled = value; }
        }

        public ContextMenu Menu
        {
            get { return this.FMenu; }

            set { this.FMenu = value; }
        }

        public bool IsMenuVisible
        {
            get { return this.FIsMenuVisible; }
        }

        public Control ParentControl
        {
            get { return this.FParentControl; }

            set { this.FParentControl = value; }
        }

        public bool IsBalloonVisible
        {
            get { return this.FBalloonVisible; }
        }

        /// <summary>
        /// Return the name of current animation
        /// </summary>
        public string CurrentAnimationName
        {
            // This needs a current sequence. Before any image is added it is null.
            get { return this.CurrentAnimation.Name; }
        }

        public System.Windows.Forms.ImageList AnimationSequences
        {
            // The old list is disposed before it is replaced. The sequences are then rebuilt from
            // the new list, which also disposes the old frame icons.
            set
            {
                this.imageListAnimationSequences.Dispose();

                this.imageListAnimationSequences = value;

                this.ComposeAnimationSequenceList();
            }

            get { return this.imageListAnimationSequences; }
        }


        #endregion


        #region Events


        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            if (this.FEnabled == true && this.BalloonClick != null)
            {
                this.BalloonClick(this, e);
            }
        }

        private void notifyIcon_BalloonTipClosed(object sender, EventArgs e)
        {
            // The balloon state is tracked even when Enabled is false. Only forwarding the event
            // depends on Enabled.
            this.FBalloonVisible = false;

            if (this.FEnabled == true && this.BalloonHide != null)
            {
                this.BalloonHide(this, e);
            }
        }

        private void notifyIcon_BalloonTipShown(object sender, EventArgs e)
        {
            this.FBalloonVisible = true;

            if (this.FEnabled == true && this.BalloonShow != null)
            {
                this.BalloonShow(this, e);
            }
        }

        private void notifyIcon_Click(object sender, EventArgs e)
        {
            if (this.FEnabled == true && this.Click != null)
            {
                this.Click(this, e);
            }
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            if (this.FEnabled == true && this.DoubleClick != null)
            {
                this.DoubleClick(this, e);
            }
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.FEnabled == true && this.MouseClick != null)
            {
                this.MouseClick(this, e);
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.FEnabled == true && this.MouseDoubleClick != null)
            {
                this.MouseDoubleClick(this, e);
            }
        }
        
        private void notifyIcon_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.FEnabled == true && this.MouseDown != null)
            {
                this.MouseDown(this, e);
            }
        }

        private void notifyIcon_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.FEnabled == true && this.MouseMove != null)
            {
                this.MouseMove(this, e);
            }

        }

        private void notifyIcon_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.FEnabled == true && this.MouseUp != null)
            {
                this.MouseUp(this, e);
            }
        }

        /// <summary>
        /// With start 2, count 3 and loopTimes 2, the frames shown are 2, 3, 4, 2, 3, 4, then 2.
        /// The second wrap reaches the loop limit, so Pause stops the timer on the start frame.
        /// </summary>
        private void timerAnimation_Tick(object sender, EventArgs e)
        {
            if ((++this.FCurrentFrame) >= this.FStartFrame + this.FFrameCount)
            {
                this.FLoopCount++;

                this.FCurrentFrame = this.FStartFrame;

                if ((this.FLoopTimes >= 0) && (this.FLoopCount >= this.FLoopTimes))
                {
                    this.FLoopCount = 0;
                    
                    this.Pause(this.FStartFrame);
                }
            }

            // This draws FCurrentFrame, which is the start frame again after a wrap.
            this.Show();

            //if only 1 frame in the current animation sequence, we don't need to play it
            if (this.CurrentAnimation.Count <= 1)
            {
                this.timerAnimation.Enabled = false;
            }
        }


        #endregion


    }
}
