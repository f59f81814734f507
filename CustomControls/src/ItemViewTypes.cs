/*
 * Declares the shared vocabulary for item views: enums for drop placement, focus rectangles,
 * hit-test regions, selection extent and view style, plus the IItemView and IItemViewSet
 * contracts. It also declares three helper classes. IconList pairs a list of icons with a name,
 * and IconListKeyedCollection indexes such lists by that name. HtmlPopup hosts an HtmlView inside
 * a Panel as a context-menu item. Its ClientSize setter passes the size down to the view and up to
 * the owning menu.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CustomControls
{
	#region Enums

	/// <summary>
	/// Each value other than None is a distinct power of two, so values can be combined with
	/// bitwise OR and tested with AND; for example Replace | DeepCopy is 12.
	/// </summary>
	public enum DropResults
		{
		None = 0,
		Ask = 1,
		Auto = 2,
		Replace = 4,
		DeepCopy = 8,
		AppendChild = 16,
		PrependChild = 32,
		InsertAfter = 64,
		InsertBefore = 128
		}

	public enum FocusRectangleType
		{
		None		= 0,
		Weak		= 1,
		Strong		= 2,
		}

	public enum HitTestRegion
	{
		None = 0,
		Text = 1,
		Comment = 2,
		PlusMinus = 3,
		LeftImage = 4,
		RightImage = 5
	}

	public enum NodeSelectionType
	{
		Caption = 0,
		Content = 1,
		FullRow = 2
	}

	public enum ViewStyle
	{
		None = 0,
		Tree = 1,
		List = 2,
		Icons = 3,
		Details = 4,
		Thumbnails = 5
	}

	#endregion

	#region Interfaces

	public interface IItemView
	{
		#region Properties
		int Height { get; set; }
		string Caption { get; set; }
		string GroupId { get; }
		bool AllowDrag { get; set; }
		bool AllowMove { get; set; }
		bool AllowClone { get; set; }
		bool AllowRemove { get; set; }
		bool AllowDelete { get; set; }
		int HeaderHeight { get; set; }
		bool ShowSplitters { get; set; }
		Color CaptionColor { get; set; }
		Color ViewBackColor { get; set; }
		bool ShowCheckBoxes { get; set; }
		Control ViewControl { get; }
		ViewStyle ViewStyle { get; set; }
		Color HeaderBackColor { get; set; }
		DataItem SelectedItem { get; set; }
		Image HeaderBackground { get; set; }
		bool ShowFocusRectangle { get; set; }
		DataItem this[string name] { get; }
		Collection<DataItem> Items { get; }
		Collection<DataItem> AllItems { get; }
		StringCollection AllowedDropTags { get; }
		StringCollection AllowedDropTypes { get; }
		NodeSelectionType NodeSelectionType { get; set; }
		SortedList<string, Image> SmallImageList { get; set; }
		SortedList<string, Image> LargeImageList { get; set; }
		#endregion

		#region Events
		event MouseEventHandler HeaderMouseClick;
		event EventHandler<PaintEventArgs> HeaderPaint;
		event EventHandler<ItemViewBasicEventArgs> ItemHover;
		event EventHandler<ItemViewBasicEventArgs> ItemAdded;
		event EventHandler<ItemViewMovedEventArgs> ItemMoved;
		event EventHandler<ItemViewCancelEventArgs> ItemAdding;
		event EventHandler<ItemViewMovingEventArgs> ItemMoving;
		event EventHandler<ItemViewBasicEventArgs> ItemRemoved;
		event EventHandler<ItemsCompareEventArgs> ItemsCompare;
		event EventHandler<ItemViewBasicEventArgs> ItemSelected;
		event EventHandler<ItemViewBasicEventArgs> ItemActivated;
		event EventHandler<ItemViewBasicEventArgs> ItemDeselected;
		event EventHandler<ItemViewBasicEventArgs> ItemContextMenu;
		event EventHandler<ItemViewRemovingEventArgs> ItemRemoving;
		event EventHandler<ItemViewDragDropEventArgs> ItemDragging;
		event EventHandler<ItemViewDragDropEventArgs> ItemDropping;
		event EventHandler<ItemViewXmlAssignEventArgs> XmlAssign;
		event EventHandler<ItemViewXmlRetrieveEventArgs> XmlRetrieve;
		event EventHandler<ItemViewExpandedCollapsedEventArgs> ItemExpanded;
		event EventHandler<ItemViewExpandedCollapsedEventArgs> ItemCollapsed;
		#endregion

		#region Methods
		void Sort();
		void Clear();
		void ShowView();
		void HideView();
		XElement GetXStructure();
		void RemoveItem(DataItem item);
		void CopyFrom(IItemView source);
		void StopFlashItem(DataItem item);
		void Expand(IEnumerable<string> names);
		void Collapse(IEnumerable<string> names);
		bool SetXStructure(XElement xml, object state);
		DataItem AddItem(DataItem item, DataItem parent);
		void AddHeaderButton(Image image, EventHandler click, bool right);
		void RemoveItem(DataItem item, bool withChildren, DataItem newParent);
		void MoveItem(DataItem item, DataItem parent, DropResults dropResult);
		void FlashItem(DataItem item, string image1, string image2, int period);
		DataItem CopyItem(DataItem source, DataItem parent = null, DropResults dropResult = DropResults.AppendChild);
		DataItem AddItem(string name, string parent, string caption, string text, string image, object data);
		DataItem AddGroup(string name, string parent, string caption, string text, string image, object data);
		DataItem AddItem(string name, DataItem parent, string caption, string text, string image, object data);
		DataItem AddGroup(string name, DataItem parent, string caption, string text, string image, object data);
		#endregion
	}

	public interface IItemViewSet
	{
		#region Properties
		Color ViewsBackColor { get; set; }
		Color FlatBorderColor { get; set; }
		Color HeadersForeColor { get; set; }
		Color HeadersBackColor { get; set; }
		Image HeadersBackground { get; set; }
		int HeadersHeight { get; set; }
		int AllBorderWidth { get; set; }
		int TopBorderWidth { get; set; }
		int LeftBorderWidth { get; set; }
		int RightBorderWidth { get; set; }
		int BottomBorderWidth { get; set; }
		ItemView this[string name] { get; }
		/// <summary>
		/// The two-key indexer takes the view entry first and then the item name within that entry.
		/// </summary>
		DataItem this[string viewEntry, string itemName] { get; }
		#endregion

		#region Methods
		ItemView SelectEntry(string group, string name);
		ItemView AddItemView(string name, string caption, string group, ViewStyle style);
		DataItem AddItem(string viewEntry, string itemName, DataItem parent, string caption, string text, string image, object data);
		DataItem AddGroup(string viewEntry, string groupName, DataItem parent, string caption, string text, string image, object data, DataItem[] childs);
		DataItem AddItem(string viewEntry, string itemName, string parentName, string caption, string text, string image, object data);
		DataItem AddGroup(string viewEntry, string groupName, string parentName, string caption, string text, string image, object data, DataItem[] childs);
		#endregion
		}

	#endregion

	#region Classes

	/// <summary>
	/// Name is this list's key in IconListKeyedCollection, so it must stay unchanged while the list
	/// is in such a collection, or lookups by the new name will not find it.
	/// </summary>
	internal class IconList : List<Icon>
		{
		public string Name;

		public IconList(string name)
			{
			this.Name = name;
			}
		}

	internal class IconListKeyedCollection : KeyedCollection<string, IconList>
		{
		public IconListKeyedCollection()
			{
			}

		/// <summary>
		/// Keys come from Name, so adding a second list with a name already present throws
		/// ArgumentException.
		/// </summary>
		protected override string GetKeyForItem(IconList item)
			{
			return item.Name;
			}

		/// <summary>
		/// Returns null instead of throwing when the key is absent, unlike the indexer. Dictionary
		/// stays null until the first item is added, so an empty collection also yields null here.
		/// </summary>
		public IconList GetItemByKey(string key)
			{
			IconList result = null;
			if (this.Dictionary != null)
				{
				Dictionary.TryGetValue(key, out result);
				}
			return result;
			}
		}

	public class HtmlPopup : ToolStripControlHost
		{
		#region Fields
		public readonly HtmlViewControl.HtmlView HtmlView;
		/// <summary>
		/// Holds the last size given to ClientSize; the item and its menu are kept 16 pixels larger
		/// in each direction.
		/// </summary>
		Size FClientSize;
		#endregion

		#region Constructor
		/// <summary>
		/// Adding itself to menu.Items sets Owner and so runs OnOwnerChanged before this
		/// constructor returns.
		/// </summary>
		public HtmlPopup(ContextMenuStrip menu)
			: base(new Panel())
			{
				HtmlView = new HtmlViewControl.HtmlView();
				HtmlView.Dock = DockStyle.None;
				// Because it is undocked, the view keeps the size set through ClientSize instead
				// of filling the panel, and it sits 5 pixels below the panel's top.
				HtmlView.Location = new Point(0, 5);
				// The transparent panel lets the menu's own background show around the view.
				Control.BackColor = Color.Transparent;
				Control.Controls.Add(HtmlView);
				menu.Items.Add(this);
			}
		#endregion

		#region Properties
		/// <summary>
		/// Returns null when the owner is not a ContextMenuStrip.
		/// </summary>
		public ContextMenuStrip Menu
			{
			get
				{
				return Owner as ContextMenuStrip;
				}
			}

		public Size ClientSize
			{
			get
				{
				return FClientSize;
				}
			// Owner is dereferenced here, so set this only while the popup is in a menu. Example:
			// 200 by 100 gives the view 200 by 100, and both this item and the menu 216 by 116.
			set
				{
				FClientSize = value;
				HtmlView.Size = FClientSize;
				this.Size =
				Owner.Size = new Size(FClientSize.Width + 16, FClientSize.Height + 16);
				}
			}
		#endregion

		#region Methods
		protected override void OnOwnerChanged(EventArgs e)
			{
			// Removal from the menu clears Owner, and there is no menu to size then.
			if (Owner == null) { base.OnOwnerChanged(e); return; }
			// Auto-sizing is turned off so the menu keeps the size copied from this item instead
			// of measuring its items.
			Owner.AutoSize = false;
			Owner.Size = this.Size;
			if (Owner is ContextMenuStrip)
				{
					// Hides the image margin that a context menu reserves at the left of its
					// items.
					Menu.ShowImageMargin = false;
					// Each time the menu opens, focus moves to the hosted panel so that it
					// receives keyboard input.
					Menu.Opened += (o, a) =>
					{
						this.Focus();
					};
				}
			base.OnOwnerChanged(e);
			}
		#endregion
		}
	#endregion
	}
