using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CustomControls;
using Xunit;

namespace Tests
{
    public class CustomControlsTests
    {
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
            copy.CopyItem(source["friends"], null, DropResults.DeepCopy | DropResults.AppendChild);
            Assert.NotNull(copy["bob"]);
            Assert.Same(copy, copy["alice"].View);
            Assert.NotSame(source["bob"], copy["bob"]);

            var whole = new ItemView("whole", "Whole", "", ViewStyle.Tree);
            whole.CopyFrom(source);
            Assert.Equal(4, whole.AllItems.Count);
        }

        [Fact]
        public void XmlStructureRoundTrips()
        {
            var source = ContactTree();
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
            Assert.Equal(new[] { "friends", "bob", "alice", "carol" }, xml.Descendants().Select(x => (string)x.Attribute("Name")));

            var target = new ItemView("target", "Target", "", ViewStyle.Tree);
            target.XmlAssign += (s, e) => { };
            Assert.True(target.SetXStructure(xml, null));
            Assert.True(target["friends"].IsGroup);
            Assert.Same(target["friends"], target["alice"].Parent);
            Assert.Equal("Carol", target["carol"].Text);
        }

        [Fact]
        public void XmlStructureNeedsANameForEachItem()
        {
            var source = ContactTree();
            source.XmlRetrieve += (s, e) =>
            {
                e.XName = "Item";
                e.NameAttrId = e.CaptionAttrId = "Name";
                if (e.Item.IsGroup) e.Name = e.Caption = e.Item.Name;
            };
            // the group's name must not be taken for the contact after it
            Assert.Throws<Exception>(() => source.GetXStructure());
        }

        [Fact]
        public void SortFollowsTheCompareHandler()
        {
            var view = ContactTree();
            view.ItemsCompare += (s, e) => e.CompareResult = -string.Compare(e.Item1.Text, e.Item2.Text);
            view.Sort();
            var tree = (TreeView)view.ViewControl;
            Assert.Equal(new[] { "friends", "carol" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.Equal(new[] { "bob", "alice" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name));
        }
    }
}
