/*
 * Drives MainModule's dialogs under a real message loop: the event viewer, the input dialog, the
 * remove-contact window, the settings window and the people search. Each test gets its own temp
 * folder with an empty Accounts.xml and a communicator over it, so settings one test saves never
 * reach another. Modal dialogs are answered through Answer, which waits on Application.Idle until
 * the dialog is shown and then acts on it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreTypes;
using CoreTypes.Internet;
using HtmlViewControl;
using MainModule;
using Xunit;

namespace Tests
{
    // The dialogs and windows of MainModule: event log, input, removing, settings, people search; needs DISPLAY.
    public class DialogsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh folder from a new
        /// Guid.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "dialogs-" + Guid.NewGuid());
        readonly InternetCommunicator comm;

        public DialogsTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Accounts.xml"), "<Accounts/>");
            comm = new InternetCommunicator(dir);
        }

        // Acts on the modal window of type T once it is up.
        static void Answer<T>(Action<T> act) where T : Form
        {
            // idle starts as null so the lambda can refer to itself and unhook. It unhooks before
            // act runs, so it acts once even if act opens further windows. The Visible filter
            // skips forms of type T that exist but are not shown yet.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                act(form);
            };
            Application.Idle += idle;
        }

        [Fact]
        public void EventViewerShowsEventTextAsTextAndAppendsLiveEvents()
        {
            // One exception is logged before the viewer exists and one after it, so the viewer
            // must show past entries and also follow live ones. Both messages contain markup
            // characters, which must come back as literal text in the span.text elements.
            comm.Log(new Exception("a <b> & c"), true);
            var viewer = new EventViewer();
            comm.Log(new Exception("live <i>"), false);
            // The HtmlView is found as the first control of the viewer's single TableLayoutPanel.
            var view = (HtmlView)viewer.Controls.OfType<TableLayoutPanel>().Single().Controls[0];
            Assert.Equal(new[] { "a <b> & c", "live <i>" },
                view.SelectElements("span.text").Cast<HTMLayout.Element>().Select(e => (string)e.Value));
            // the view fills its cell, so the whole width and the last entry are in sight
            viewer.Show();
            // Show lays the form out, and the view must then match its parent's client area
            // exactly.
            Assert.Equal(view.Parent.ClientSize, view.Size);
            viewer.Dispose();
        }

        [Fact]
        public void InputDialogClosedFromTheTitleBarGivesNoOldAnswer()
        {
            // InputDialog.Value is static and shared by every call. The first round accepts the
            // offered "Bob"; the second is closed without OK, and Value must then be null rather
            // than "Bob" left over from the first round.
            Answer<InputDialog>(d => ((Button)d.AcceptButton).PerformClick());
            Assert.Equal(DialogResult.OK, InputDialog.Show("Rename", "Name:", "Bob"));
            Assert.Equal("Bob", InputDialog.Value);
            Answer<InputDialog>(d => d.Close());
            Assert.NotEqual(DialogResult.OK, InputDialog.Show("Rename", "Name:", "Carol"));
            Assert.Null(InputDialog.Value);
        }

        [Fact]
        public void InputDialogOpenedEmptyCannotBeConfirmed()
        {
            var enabled = true;
            // enabled starts true, so the test passes only if the handler actually ran and found
            // the accept button disabled.
            Answer<InputDialog>(d => { enabled = ((Button)d.AcceptButton).Enabled; d.Close(); });
            InputDialog.Show("Create group", "Name:", "");
            Assert.False(enabled);
        }

        [Fact]
        public void RemoveContactWindowGivesBlockAndClearOnlyWithRemove()
        {
            var window = new RemoveContactWindow();
            // Find searches all child controls; indexing [0] throws if no control has that name.
            Func<string, ButtonBase> control = name => (ButtonBase)window.Controls.Find(name, true)[0];
            ((CheckBox)control("checkBoxBlock")).Checked = ((CheckBox)control("checkBoxClear")).Checked = true;
            ((RadioButton)control("radioButtonHide")).Checked = true;
            // Both check boxes are ticked, yet Hide yields Hide alone, while Remove yields Remove
            // with Block and Clear, so the two flags are added only with Remove.
            Assert.Equal(RemoveContactResult.Hide, window.RemoveContactResult);
            ((RadioButton)control("radioButtonRemove")).Checked = true;
            Assert.Equal(RemoveContactResult.Remove | RemoveContactResult.Block | RemoveContactResult.Clear, window.RemoveContactResult);
            window.Dispose();
        }

        [Fact]
        public void ProxySetInTheSettingsIsKeptForTheNextStart()
        {
            Answer<SettingsWindow>(w =>
            {
                // The handler edits the selected tab, so the test depends on
                // ShowSettings("Network") opening on the page that holds the proxy type box and
                // host box.
                var page = w.Controls.OfType<TabControl>().Single().SelectedTab;
                page.Controls.OfType<ComboBox>().Single().SelectedItem = "SOCKS5";
                page.Controls.OfType<TextBox>().First().Text = "proxy.local";
                ((Button)w.AcceptButton).PerformClick();
            });
            comm.ShowSettings("Network");
            // A second communicator over the same folder reads back whatever the first one saved.
            var next = new InternetCommunicator(dir);
            Assert.Equal("SOCKS5 proxy.local", next.ProxyType + " " + next.ProxyHost);
        }

        [Fact]
        public void PeopleSearchWindowListsTheUsersOfItsOwnSearch()
        {
            var window = new PeopleSearchWindow(u => { });
            Action<object> found = sender =>
            {
                // The operation names its originator in the "Sender" parameter. A foreign form
                // leaves the list empty; the window itself gets bob listed, and his text drops the
                // "xmpp:" prefix.
                var op = new NetworkOperation("alice.SEEKUSERS", 0, null, "Sender", sender);
                op.Results["Users"] = new[] { new User("xmpp:bob@localhost", "Bob") };
                comm.OnSeekUsersState(this, new NetworkOperationEventArgs(op, (ServiceOperationException)null));
            };
            found(new Form());
            var list = window.Controls.OfType<ListView>().Single();
            Assert.Empty(list.Items);
            found(window);
            Assert.Equal("bob@localhost", list.Items.Cast<ListViewItem>().Single().Text);
            window.Dispose();
        }
    }
}
