/*
 * A WinForms user control that hosts named ItemView panels and stacks them by group in a chain of
 * nested horizontal SplitContainers. AddItemView finds or creates the container for a view's group
 * and puts the view in that container's top panel. It also copies the control's current header and
 * view styling onto the new view. After that, each styling setter pushes its new value to every
 * registered view. Item lookups and insertions are routed by view name to the matching ItemView,
 * and they return null when no view matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace CustomControls
{
    public class ItemViewSet : System.Windows.Forms.UserControl, IItemViewSet
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelHeaderLayout;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.TreeView treeView;

        /// <summary>
        /// Holds the border widths that are copied into Padding. Each side setter changes one side
        /// here and then writes the whole struct, so sides set earlier are kept.
        /// </summary>
        private Padding FBorders;
        private int FHeadersHeight;
 
        private Color FViewsBackColor;
        private Color FHeadersForeColor;
        private Color FHeadersBackColor;
        private Image FHeadersBackground;

        private ItemViewKeyedCollection FViews;
        
        /// <summary>
        /// The container created most recently. The next group's container is nested in its Panel2.
        /// While this is null, a new container goes straight into this control's Controls.
        /// </summary>
        private SplitContainer FLastSplitContainer;
        /// <summary>
        /// Containers for all groups, each named after its group. AddItemView looks them up by
        /// group so views of one group share a container.
        /// </summary>
        private SplitContainerKeyedCollection FSplitContainers;
       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a header panel docked on top with a centred label, and below it a padded panel
        /// whose tree view fills the rest and is seeded with sample nodes.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Item 1");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Node0");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Node2");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Node3");
            this.panelView = new System.Windows.Forms.Panel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.panelHeaderLayout = new System.Windows.Forms.Panel();
            this.label = new System.Windows.Forms.Label();
            this.panelView.SuspendLayout();
            this.panelHeaderLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelView
            // 
            this.panelView.Controls.Add(this.treeView);
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.Location = new System.Drawing.Point(1, 14);
            this.panelView.Name = "panelView";
            this.panelView.Padding = new System.Windows.Forms.Padding(10);
            this.panelView.Size = new System.Drawing.Size(161, 331);
            this.panelView.TabIndex = 2;
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.FullRowSelect = true;
            this.treeView.HotTracking = true;
            this.treeView.Indent = 15;
            this.treeView.ItemHeight = 18;
            this.treeView.Location = new System.Drawing.Point(10, 10);
            this.treeView.Margin = new System.Windows.Forms.Padding(0);
            this.treeView.Name = "treeView";
            treeNode6.BackColor = System.Drawing.Color.LightYellow;
            treeNode6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            treeNode6.Name = "Node0";
            treeNode6.Text = "Item 1";
            treeNode7.Name = "Node0";
            treeNode7.Text = "Node0";
            treeNode8.Name = "Node1";
            treeNode8.Text = "Node1";
            treeNode9.Name = "Node2";
            treeNode9.Text = "Node2";
            treeNode10.Name = "Node3";
            treeNode10.Text = "Node3";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            this.treeView.PathSeparator = "";
            this.treeView.ShowLines = false;
            this.treeView.ShowRootLines = false;
            this.treeView.Size = new System.Drawing.Size(141, 311);
            this.treeView.TabIndex = 0;
            // 
            // panelHeaderLayout
            // 
            this.panelHeaderLayout.BackColor = System.Drawing.Color.White;
            this.panelHeaderLayout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelHeaderLayout.Controls.Add(this.label);
            this.panelHeaderLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderLayout.Location = new System.Drawing.Point(1, 0);
            this.panelHeaderLayout.Margin = new System.Windows.Forms.Padding(0);
            this.panelHeaderLayout.Name = "panelHeaderLayout";
            this.panelHeaderLayout.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panelHeaderLayout.Size = new System.Drawing.Size(161, 14);
            this.panelHeaderLayout.TabIndex = 1;
            // 
            // label
            // 
            this.label.BackColor = System.Drawing.Color.Transparent;
            this.label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Margin = new System.Windows.Forms.Padding(0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(161, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Category";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ItemViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.panelHeaderLayout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ItemViewControl";
            this.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.Size = new System.Drawing.Size(163, 346);
            this.panelView.ResumeLayout(false);
            this.panelHeaderLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Defaults are a header height of 15 and zero borders. The back colour is transparent, and
        /// it doubles as the border colour through FlatBorderColor.
        /// </summary>
        public ItemViewSet()
        {

            FHeadersHeight = 15;
           
            FBorders = new Padding(0);
            BackColor = Color.Transparent;

            FViews = new ItemViewKeyedCollection();
            FSplitContainers = new SplitContainerKeyedCollection();
           
  
        }
     
        

        /// <summary>
        /// The setter reaches only views already registered. Views added later get the stored value
        /// in AddItemView.
        /// </summary>
        public int HeadersHeight
        {
            get { return FHeadersHeight; }
            set
            {
                FHeadersHeight = value;
                foreach (ItemView view in FViews)
                {
                    view.HeaderHeight = value;
                }
            }
        }

        /// <summary>
        /// The getter reports only the left side. The setter applies one width to all four sides,
        /// for example 2 gives Padding(2, 2, 2, 2).
        /// </summary>
        public int AllBorderWidth
        {
            get { return Padding.Left; }
            set
            {
                FBorders.All = value;
                Padding = FBorders;
            }
        }

        /// <summary>
        /// The getters read Padding itself, but every setter rewrites Padding from FBorders.
        /// Padding set directly therefore lasts only until the next border setter runs.
        /// </summary>
        public int LeftBorderWidth
        {
            get { return Padding.Left; }
            set
            {
                FBorders.Left = value;
                Padding = FBorders;
            }
        }

        public int RightBorderWidth
        {
            get { return Padding.Right; }
            set
            {
                FBorders.Right = value;
                Padding = FBorders;
            }
        }

        public int TopBorderWidth
        {
            get { return Padding.Top; }
            set
            {
                FBorders.Top = value;
                Padding = FBorders;
            }
        }

        public int BottomBorderWidth
        {
            get { return Padding.Bottom; }
            set
            {
                FBorders.Bottom = value;
                Padding = FBorders;
            }
        }

        

        public Color ViewsBackColor
        {
            get { return FViewsBackColor; }
            set {
                FViewsBackColor = value;
                foreach (ItemView view in FViews)
                {
                    view.ViewBackColor = value;
                }
            }
        }

        /// <summary>
        /// Aliases the control's BackColor, which shows through the Padding gap around the content
        /// as a border.
        /// </summary>
        public System.Drawing.Color FlatBorderColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public Color HeadersForeColor
        {
            get { return FHeadersForeColor; }
            set {
                FHeadersForeColor = value;
                foreach (ItemView view in FViews)
                {
                    view.CaptionColor = value;
                }
            }
        }

        public Color HeadersBackColor
        {
            get { return FHeadersBackColor; }
            set {
                FHeadersBackColor = value;
                foreach (ItemView view in FViews)
                {
                    view.HeaderBackColor = value;
                }
            }
        }


        public Image HeadersBackground
        {
            get { return FHeadersBackground; }
            set {
                FHeadersBackground = value;
                foreach (ItemView view in FViews)
                {
                    view.HeaderBackground = value;
                }
            }
        }

        /// <summary>
        /// Callers treat a null result as meaning no view has that name.
        /// </summary>
        public ItemView this[string name]
        {
            get { return FViews.GetItemByKey(name); }
        }

        public ItemViewKeyedCollection Views
        {
            get { return FViews; }
        }

        /// <summary>
        /// A two-level lookup. It gives null when the view is not found and otherwise returns
        /// whatever the view's own indexer returns.
        /// </summary>
        public DataItem this[string viewEntry, string itemName]
        {
            get
            { 
                DataItem result = null;
                ItemView view = this[viewEntry];
                
                if (view != null) 
                {
                    result = view[itemName];
                }

                return result;
            }
        }


        /// <summary>
        /// A view ends up hidden when the group is null or empty, or when the view belongs to that
        /// group; every other view is made visible. For example, group "A" hides A's views and
        /// shows B's, and "" hides everything.
        /// </summary>
        private void HideAllEntries(string group)
        {
            foreach (ItemView entry in FViews)
            {
                entry.Visible = !(String.IsNullOrEmpty(group) || entry.GroupId == group);
            }
        }

        /// <summary>
        /// The splitter is fixed and 1 pixel wide. Panel2 starts collapsed so the newest group
        /// fills its space. For groups A then B, A's container goes into Controls and B's into
        /// A.Panel2, which is then uncollapsed.
        /// </summary>
        private SplitContainer AddSplitContainer(string name)
        {
            SplitContainer result = new SplitContainer();
            result.Name = name;
            result.SplitterWidth = 1;
            result.Dock = DockStyle.Fill;
            result.Margin = new Padding(0);
            result.IsSplitterFixed = true;
            result.BackColor = Color.Transparent;
            result.Orientation = Orientation.Horizontal;
            result.Panel1.Padding = new Padding(0, 0, 0, 0);
            result.Panel2.Padding = new Padding(0, 0, 0, 0);
            result.Panel1.BackColor = Color.Transparent;
            result.Panel2.BackColor = Color.Transparent;

            if (FLastSplitContainer == null)
                Controls.Add(result);
            else
            {
                FLastSplitContainer.Panel2.Controls.Add(result);
                FLastSplitContainer.Panel2Collapsed = false;
            }
            result.Panel2Collapsed = true;

            FLastSplitContainer = result;
            FSplitContainers.Add(result);
            return result;

        }
        
        /// <summary>
        /// Visibility is changed for all views before the name is looked up. A missing name still
        /// leaves that change in place and returns null. The named view is shown even if its own
        /// group was just hidden.
        /// </summary>
        public ItemView SelectEntry(string group, string name)
        {
            HideAllEntries(group);
            ItemView result = this[name];
            if (result != null)
            {
                result.Visible = true;
            }
            return result;
        }

        /// <summary>
        /// Layout is suspended while a container and view may be added, then performed once on
        /// resume. The current styling is copied here because the styling setters reach only views
        /// already in FViews.
        /// </summary>
        public ItemView AddItemView(string name, string caption, string group, ViewStyle style)
        {
            SuspendLayout();
            SplitContainer spc = FSplitContainers.GetItemByKey(group);

            if (spc == null)
            {
                spc = AddSplitContainer(group);
            }

            ItemView result = new ItemView(name, caption, group, style);
            spc.Panel1.Controls.Add(result);
            // Records the owning container on the view.
            result.FSplitContainer = spc;
            FViews.Add(result);

            result.HeaderBackColor = HeadersBackColor;
            result.HeaderBackground = HeadersBackground;
            result.CaptionColor = HeadersForeColor;
            result.ViewBackColor = ViewsBackColor;
            result.HeaderHeight = HeadersHeight;

            ResumeLayout(true);
            return result;
        }

        /// <summary>
        /// Returns null when no view has the given name; otherwise the view creates the item under
        /// the given parent object.
        /// </summary>
        public DataItem AddItem(string viewEntry, string itemName, DataItem parent, string caption, string text, string image, object data)
        {
            ItemView view = this[viewEntry];
            if (view != null)
                return view.AddItem(itemName, parent, caption, text, image, data);
            return null;
        }

        public DataItem AddGroup(string viewEntry, string groupName, DataItem parent, string caption, string text, string image, object data, DataItem[] childs)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        
        /// <summary>
        /// Same as the other overload, but the parent is identified by name for the view to
        /// resolve.
        /// </summary>
        public DataItem AddItem(string viewEntry, string itemName, string parentName, string caption, string text, string image, object data)
        {
            ItemView view = this[viewEntry];
            if (view != null)
                return view.AddItem(itemName, parentName, caption, text, image, data);
            return null;
        }

        public DataItem AddGroup(string viewEntry, string groupName, string parentName, string caption, string text, string image, object data, DataItem[] childs)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
