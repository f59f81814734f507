/*
 * Exercises the ItemView tree control and its companions. The tests cover copying groups between
 * views, moving and dropping items, header images handed down from an ItemViewSet, writing a
 * view's structure to XML and reading it back, and sorting through a compare handler. Each test
 * builds its own tree through ContactTree, so no view state passes from one test to the next. Two
 * checks reach private members by reflection, a dragging flag and the drag-drop handler, to drive
 * paths that would otherwise need a live mouse drag.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CustomControls;
using Xunit;

namespace Tests
{
    public class CustomControlsTests
    {
        /// <summary>
        /// Builds the fixture most tests share: a Tree-style view with a "friends" group holding
        /// bob and alice, and carol at the top level, four items in all. The null parent is cast to
        /// DataItem so the compiler picks the AddGroup and AddItem overloads whose parent is a
        /// DataItem.
        /// </summary>
        static ItemView ContactTree()
        {
            var view = new ItemView("contacts", "Contacts", "", ViewStyle.Tree);
            var friends = view.AddGroup("friends", (DataItem)null, "Friends", "", "", null);
            view.AddItem("bob", friends, "Bob", "", "", null);
            view.AddItem("alice", friends, "Alice", "", "", null);
            view.AddItem("carol", (DataItem)null, "Carol", "", "", null);
            return view;
        }

        [Fact]
        public void CopiesOfAGroupKeepAndRegisterItsCollapsedChildren()
        {
            var source = ContactTree();
            var copy = new ItemView("copy", "Copy", "", ViewStyle.Tree);
            // DeepCopy with AppendChild puts the group into the root of the empty view. The
            // asserts check three things about bob and alice: they exist in the copy under their
            // own names, their View is the copy, and they are new objects rather than the
            // source's.
            copy.CopyItem(source["friends"], null, DropResults.DeepCopy | DropResults.AppendChild);
            Assert.NotNull(copy["bob"]);
            Assert.Same(copy, copy["alice"].View);
            Assert.NotSame(source["bob"], copy["bob"]);

            var whole = new ItemView("whole", "Whole", "", ViewStyle.Tree);
            // The expected 4 is the friends group, bob, alice and carol, so AllItems must count
            // the group's children as well as the top-level items.
            whole.CopyFrom(source);
            Assert.Equal(4, whole.AllItems.Count);

            // a duplicate keeps the comment and the hidden state
            source["bob"].Comment = "note";
            source["bob"].Hidden = true;
            // Duplicate runs only after Comment and Hidden are set on the source, so the asserts
            // see whether both properties travel with the copy.
            var duplicate = source["bob"].Duplicate(false);
            Assert.Equal("note", duplicate.Comment);
            Assert.True(duplicate.Hidden);
        }

        [Fact]
        public void ItemsDroppedOrMovedLeaveTheirSourceOnlyWhenMoved()
        {
            // a move from a view that is dragging leaves the removal to that view
            var source = ContactTree();
            var target = new ItemView("target", "Target", "", ViewStyle.Tree);
            // Sets the private FIsDraggingNow flag on the source, as a real drag would. GetField
            // returns null if the name does not match exactly, and SetValue then throws. Because
            // the source is marked as dragging, carol must afterwards be found in both the target
            // and the source.
            typeof(ItemView).GetField("FIsDraggingNow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(source, true);
            target.MoveItem(source["carol"], null, DropResults.AppendChild);
            Assert.NotNull(target["carol"]);
            Assert.NotNull(source["carol"]);

            // a move that ItemMoving cancels ends the drop with no effect
            source.AllowDrag = true;
            // This handler cancels every move the source reports.
            source.ItemMoving += (s, e) => e.Cancel = true;
            // The drop carries a DragDropInfo for bob from the source itself, with Move as both
            // the allowed and the chosen effect. The private itemView_DragDrop handler is invoked
            // with the view's own control as sender, and the cancelled ItemMoving must leave
            // Effect at None.
            var drop = new DragEventArgs(new DataObject(new DragDropInfo(source, source["bob"], MouseButtons.Left)), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            typeof(ItemView).GetMethod("itemView_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(source, new object[] { source.ViewControl, drop });
            Assert.Equal(DragDropEffects.None, drop.Effect);
        }

        [Fact]
        public void ViewsTakeTheSetsHeaderImageAndShowCheckBoxes()
        {
            var set = new ItemViewSet();
            var image = new Bitmap(4, 4);
            // The image is set on the set before the view is added, and Assert.Same requires the
            // later view to hold that very Bitmap instance, not an equal one.
            set.HeadersBackground = image;
            var view = set.AddItemView("contacts", "Contacts", "", ViewStyle.Tree);
            Assert.Same(image, view.HeaderBackground);
            view.ShowCheckBoxes = true;
            Assert.True(view.ShowCheckBoxes);

            // a popup taken out of its menu is left alone
            var menu = new ContextMenuStrip();
            // The popup is built with the menu, then removed from the menu's Items; the assert
            // requires Owner to read null afterwards.
            var popup = new HtmlPopup(menu);
            menu.Items.Remove(popup);
            Assert.Null(popup.Owner);
        }

        [Fact]
        public void XmlStructureRoundTrips()
        {
            var source = ContactTree();
            // The handler chooses, for each item, the element name and which attributes hold the
            // name and the caption.
            source.XmlRetrieve += (s, e) =>
            {
                e.XName = e.Item.IsGroup ? "Group" : "Contact";
                e.NameAttrId = "Name";
                e.CaptionAttrId = "Caption";
                // only groups are named here; contacts fall back to their own attributes below
                if (e.Item.IsGroup) { e.Name = e.Item.Name; e.Caption = e.Item.Text; }
                else e.XElement = new XElement("Contact", new XAttribute("Name", e.Item.Name), new XAttribute("Caption", e.Item.Text));
            };
            var xml = source.GetXStructure();
            // Descendants walks the document in order, so friends, bob, alice, carol means the
            // children sit under their group ahead of carol. Groups get Name through e.Name and
            // NameAttrId; contacts get it from the element the handler built.
            Assert.Equal(new[] { "friends", "bob", "alice", "carol" }, xml.Descendants().Select(x => (string)x.Attribute("Name")));

            var target = new ItemView("target", "Target", "", ViewStyle.Tree);
            target.XmlAssign += (s, e) => { };
            // The asserts check that the group flag, the parent link and carol's Caption attribute
            // (now Text) all come back from the XML.
            Assert.True(target.SetXStructure(xml, null));
            Assert.True(target["friends"].IsGroup);
            Assert.Same(target["friends"], target["alice"].Parent);
            Assert.Equal("Carol", target["carol"].Text);

            // an item that ItemAdding cancels is left out
            target.ItemAdding += (s, e) => e.Cancel = e.Item.Name == "carol";
            // The second load goes into the same target, which already holds carol from the first
            // load. Carol being null afterwards while alice is present shows that the load
            // replaces the view's contents, and that the refused item is the only one dropped.
            Assert.True(target.SetXStructure(xml, null));
            Assert.Null(target["carol"]);
            Assert.NotNull(target["alice"]);
        }

        [Fact]
        public void XmlStructureNeedsANameForEachItem()
        {
            var source = ContactTree();
            // Only groups get a Name here; contacts get neither a Name nor an element of their
            // own.
            source.XmlRetrieve += (s, e) =>
            {
                e.XName = "Item";
                e.NameAttrId = e.CaptionAttrId = "Name";
                // Assert.Throws<Exception> passes only for that exact type, not for a subclass of
                // it.
                if (e.Item.IsGroup) e.Name = e.Caption = e.Item.Name;
            };
            // the group's name must not be taken for the contact after it
            Assert.Throws<Exception>(() => source.GetXStructure());
        }

        [Fact]
        public void SortFollowsTheCompareHandler()
        {
            var view = ContactTree();
            // The negated comparison sorts by Text in descending order. At the top, "Friends"
            // comes before "Carol"; inside the group, "Bob" comes before "Alice". The tree nodes
            // are named after the items, hence friends, carol and bob, alice.
            view.ItemsCompare += (s, e) => e.CompareResult = -string.Compare(e.Item1.Text, e.Item2.Text);
            view.Sort();
            var tree = (TreeView)view.ViewControl;
            Assert.Equal(new[] { "friends", "carol" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.Equal(new[] { "bob", "alice" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name));
        }
    }
}
