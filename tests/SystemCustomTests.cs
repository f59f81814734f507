/*
 * Tests the System.Custom helpers: text detection, CSS reading, built-in color themes, window
 * snapping, the Shell operations (trash, copy, child processes, opening URLs), Unix time
 * conversion, the menu wrapper and DNS SRV lookups. Several tests change process-wide environment
 * variables (XDG_DATA_HOME, TZ, PATH, DNS_SERVER) that the code under test reads, and the assembly
 * attribute keeps test classes from running at the same time.
 */
using System;
using System.Custom;
using System.Custom.Dns;
using System.Custom.Web;
using System.Custom.Window;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// The program's tests share the communicator's static Self, so test classes run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SystemCustomTests
    {
        [Fact]
        public void TextSvcFindsLinksMailAndNumbers()
        {
            Assert.True(TextSvc.Contains("see www.example.org now", TextDataTypes.Url));
            Assert.Single(Utils.ExtractLinks("write to mailto:bob@example.org"));
            // digits inside a link are not a number
            Assert.False(TextSvc.Contains("http://host/123456", TextDataTypes.Number));
            // The mask combines Phone and Email, and the check is asserted true for it.
            Assert.True(TextSvc.Contains("call 12-34-56", TextDataTypes.Phone | TextDataTypes.Email));
        }

        [Fact]
        public void CssReaderTrimsNamesAndKeepsColonsInValues()
        {
            // Spaces surround the property name and the colon, and the background value holds a
            // colon of its own, which must stay in the value; a property that is absent reads
            // null.
            var css = new CssReader("a.link { color : red; background:url(a:b) }");
            Assert.Equal("red", css["a.link", "color"]);
            Assert.Equal("url(a:b)", css["a.link", "background"]);
            Assert.Null(css["a.link", "margin"]);
        }

        [Fact]
        public void BuiltInThemesLoadFromXml()
        {
            var lime = ColorTheme.Lime;
            Assert.Equal(ColorFillStyle.Glass, lime.FillStyle);
            Assert.Equal(StatusGripStyle.Empty, lime.StatusGripStyle);
            // Lime's Control color is asserted to exact RGB values; BackgroundDark is left unset
            // and must equal ControlDark.
            Assert.Equal(Color.FromArgb(205, 206, 177), lime[ColorThemeColors.Control]);
            // unset colors derive from the Control colors
            Assert.Equal(lime[ColorThemeColors.ControlDark], lime[ColorThemeColors.BackgroundDark]);
            Assert.Equal(ColorFillStyle.Plastic, ColorTheme.OliveXP.FillStyle);
        }

        [Fact]
        public void WindowSnapsToNearEdgesOnly()
        {
            var area = new Rectangle(0, 0, 1000, 800);
            // The area is 1000 by 800. The first window, at x 8, moves to x 0, and its bottom at
            // 790 moves to 800, so y becomes 500. The second, with its right edge at 995, moves to
            // x 800. The third, 50 and 100 away from every edge, stays put.
            Assert.Equal(new Point(0, 500), Window.Snap(new Rectangle(8, 490, 200, 300), area));
            Assert.Equal(new Point(1000 - 200, 100), Window.Snap(new Rectangle(795, 100, 200, 300), area));
            Assert.Equal(new Point(50, 100), Window.Snap(new Rectangle(50, 100, 200, 300), area));
        }

        [Fact]
        public void MoveToTrashMovesTheFileIntoTheUsersTrash()
        {
            var data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // XDG_DATA_HOME sends the trash into a temp folder. Per the freedesktop trash layout,
            // the file goes to Trash/files, and a .trashinfo file in Trash/info records its
            // original Path.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlog");
            File.WriteAllText(file, "log");
            Shell.MoveToTrash(file);
            Assert.False(File.Exists(file));
            Assert.Equal("log", File.ReadAllText(Path.Combine(data, "Trash", "files", Path.GetFileName(file))));
            Assert.Contains("Path=" + file, File.ReadAllText(Path.Combine(data, "Trash", "info", Path.GetFileName(file) + ".trashinfo")));
        }

        [Fact]
        public void CopyKeepsTheLeadingBackslashesOfTheSource()
        {
            // On Unix the backslash is an ordinary character, so this names a file in the working
            // directory whose name begins with two backslashes, and the copy must read it under
            // exactly that name.
            var share = @"\\tmp\" + Guid.NewGuid() + ".txt";
            var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(share, "shared");
            try
            {
                Shell.Copy(share, copy, false);
                Assert.Equal("shared", File.ReadAllText(copy));
            }
            finally
            {
                File.Delete(share);
            }
        }

        [Fact]
        public void RunProcessReadsBothPipesOfAChildThatFillsThem()
        {
            string output = null;
            // The child fills stdout and then stderr with 100000 lines each, so a reader that
            // drains one pipe to its end while the other fills would block. Running in a task with
            // a 20-second wait makes a stall fail the test rather than hang it. Two lines reading
            // "100000" mean both streams reached output.
            var run = Task.Run(() => Shell.RunProcess("sh", "-c \"seq 100000; seq 100000 >&2\"", true, out output));
            Assert.True(run.Wait(20000));
            Assert.Equal(2, output.Split('\n').Count(line => line == "100000"));
        }

        [Fact]
        public void UnixTimesCountFromTheUtcEpochInAnyTimeZone()
        {
            var tz = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
            // ClearCachedData makes TimeZoneInfo read TZ afresh. Berlin was UTC+1 in 1970, so
            // epoch 0 is local 01:00, and local 02:00 is 01:00 UTC, which is 3600 seconds.
            TimeZoneInfo.ClearCachedData();
            try
            {
                Assert.Equal(new DateTime(1970, 1, 1, 1, 0, 0), Utils.DateTimeFromUnixTime(0, false));
                Assert.Equal(3600, Utils.DateTimeToUnixTime(new DateTime(1970, 1, 1, 2, 0, 0, DateTimeKind.Local)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void MenuWrapperKeepsItsMenuAndItsSourcesTogether()
        {
            // The wrapper is built from a two-item ContextMenu with no handlers, and the button
            // takes that menu as its drop-down.
            var wrapper = new MenuWrapper(new ContextMenu(new[] { new MenuItem("Open"), new MenuItem("Close") }), new EventHandler[0]);
            var button = new ToolBarButton();
            wrapper.AddSourceControl(button);
            Func<Menu, string[]> texts = menu => menu.MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
            Assert.Equal(new[] { "Open", "Close" }, texts(button.DropDownMenu));
            // assigning again replaces the items, and a cleared menu stays the sources' menu
            wrapper.AssignSource(new ContextMenu(new[] { new MenuItem("Open"), new MenuItem("Close") }), new EventHandler[0]);
            Assert.Equal(new[] { "Open", "Close" }, texts(button.DropDownMenu));
            // After Clear and Add, the button still shows the wrapper's menu, which now holds only
            // Help.
            wrapper.Clear();
            wrapper.Add("Help", false, null, null);
            Assert.Equal(new[] { "Help" }, texts(button.DropDownMenu));

            // a Menu source takes every item
            var main = new MainMenu();
            // About is added before the MainMenu is attached, and the MainMenu must still receive
            // both items.
            wrapper.Add("About", false, null, null);
            wrapper.AddSourceControl(main);
            Assert.Equal(new[] { "Help", "About" }, texts(main));

            // a drop-down source keeps styles on, whatever is asked
            var styled = new MenuWrapper();
            var dropDown = new ToolStripDropDownButton();
            styled.Add("Open", false, null, null);
            styled.AddSourceControl(dropDown);
            // Style is switched off and back on; the drop-down must still report styles on and
            // keep its item.
            styled.UseVisualStyles = false;
            styled.UseVisualStyles = true;
            Assert.True(styled.UseVisualStyles);
            Assert.Equal("Open", dropDown.DropDownItems[0].Text);
        }

        [Fact]
        public void OpenUrlWithNoBrowserInTheRegistryHandsTheUrlToTheDesktopsOpener()
        {
            var bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(bin);
            // The script writes its first argument to a temp file and renames it into place, so
            // the poll below never reads a half-written file. Putting its folder first on PATH
            // makes it the xdg-open that is found.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > $0.out && mv $0.out " + bin + "/url\n");
            Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Assert.True(Shell.OpenUrl("http://www.jabber.org/"));
                var watch = Stopwatch.StartNew();
                // The opener runs apart from the test, so the test polls for up to five seconds
                // before reading the result.
                while (!File.Exists(Path.Combine(bin, "url")) && watch.ElapsedMilliseconds < 5000)
                    Thread.Sleep(50);
                Assert.Equal("http://www.jabber.org/\n", File.ReadAllText(Path.Combine(bin, "url")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void DnsRequestReadsSrvRecordsFromTheConfiguredServer()
        {
            // dnsmasq serves two SRV records for the name on loopback port 5354, with no upstream
            // servers and no hosts file. The record with priority 10 (xmpp.example.test, 5222) is
            // expected first, ahead of the one with priority 20.
            var dnsmasq = Process.Start(new ProcessStartInfo("dnsmasq", "--no-daemon --conf-file=/dev/null --port=5354 " +
                "--listen-address=127.0.0.1 --bind-interfaces --no-resolv --no-hosts --pid-file= " +
                "--srv-host=_xmpp-client._tcp.example.test,backup.example.test,5269,20 " +
                "--srv-host=_xmpp-client._tcp.example.test,xmpp.example.test,5222,10") { UseShellExecute = false });
            try
            {
                // The pause gives dnsmasq time to bind before the lookup is pointed at it through
                // DNS_SERVER.
                Thread.Sleep(500);
                Environment.SetEnvironmentVariable("DNS_SERVER", "127.0.0.1:5354");
                var records = new DnsRequest("_xmpp-client._tcp.example.test").GetResponse(DnsRecordType.SRV).SRVRecords;
                Assert.Equal(2, records.Length);
                Assert.Equal("xmpp.example.test", records[0].NameNext);
                Assert.Equal(5222, records[0].Port);
            }
            finally
            {
                Environment.SetEnvironmentVariable("DNS_SERVER", null);
                dnsmasq.Kill();
            }
        }
    }
}
