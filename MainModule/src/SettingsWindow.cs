/*
 * Builds a fixed-size dialog entirely in code, with one Network tab whose fields are filled from
 * the shared communicator's proxy settings. OK copies every field back and calls SaveSettings.
 * Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Custom.Window;

using CoreTypes.Internet;

namespace MainModule
{
    /// <summary>
    /// The application settings in their plainest form: the network page with the proxy that the
    /// transports read at logon; OK keeps them in the data folder.
    /// </summary>
    public class SettingsWindow : Window
    {
        TabControl FPages;
        ComboBox FProxyType;
        TextBox FProxyHost, FProxyPort, FProxyUsername, FProxyPassword;
        /// <summary>
        /// The shared communicator is read when the dialog is built and written when OK is clicked.
        /// </summary>
        InternetCommunicator FCommunicator = InternetCommunicator.Self;

        public SettingsWindow(string page)
        {
            Text = "Settings";
            ClientSize = new Size(360, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            var network = new TabPage("Network") { Name = "Network" };
            network.Controls.Add(new Label { Text = "Proxy type:", Location = new Point(12, 15), AutoSize = true });
            FProxyType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 200 };
            FProxyType.Items.AddRange(new[] { "None", "HTTP", "SOCKS4", "SOCKS4a", "SOCKS5" });
            // Matches the stored type case-insensitively. For example, "socks5" selects index 4,
            // while an unknown or null value gives FindIndex -1, which Math.Max turns into 0,
            // "None".
            FProxyType.SelectedIndex = Math.Max(0, FProxyType.Items.Cast<string>().ToList()
                .FindIndex(t => string.Equals(t, FCommunicator.ProxyType, StringComparison.OrdinalIgnoreCase)));
            network.Controls.Add(FProxyType);
            FProxyHost = AddField(network, "Host:", 1, FCommunicator.ProxyHost);
            FProxyPort = AddField(network, "Port:", 2, FCommunicator.ProxyPort);
            FProxyUsername = AddField(network, "User name:", 3, FCommunicator.ProxyUsername);
            FProxyPassword = AddField(network, "Password:", 4, FCommunicator.ProxyPassword);
            // Masks the password as it is typed.
            FProxyPassword.UseSystemPasswordChar = true;
            FPages = new TabControl { Dock = DockStyle.Fill };
            FPages.TabPages.Add(network);
            // The key is the page's Name. A null or unknown page name makes the indexer return
            // null, so the Network tab is selected instead.
            FPages.SelectedTab = FPages.TabPages[page ?? ""] ?? network;
            // DialogResult lets the button close the modal dialog with OK; the Click handler
            // stores the values.
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(196, 8), Size = new Size(75, 23) };
            buttonOk.Click += buttonOk_Click;
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(277, 8), Size = new Size(75, 23) };
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            panel.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            Controls.Add(FPages);
            Controls.Add(panel);
            // Enter confirms and Escape cancels.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Lays out a label and text box on row "row" with a 28-pixel step. Row 2 puts the label at
        /// y 71 and the box at y 68, and row 0 would line up with the proxy type combo box. The
        /// label sits 3 pixels lower so its text lines up with the box text.
        /// </summary>
        static TextBox AddField(Control page, string label, int row, string value)
        {
            page.Controls.Add(new Label { Text = label, Location = new Point(12, 15 + row * 28), AutoSize = true });
            var box = new TextBox { Text = value, Location = new Point(120, 12 + row * 28), Width = 200 };
            page.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Copies the raw text of every field, with the port kept as a string; the type is the
        /// selected list item's text.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            FCommunicator.ProxyType = FProxyType.Text;
            FCommunicator.ProxyHost = FProxyHost.Text;
            FCommunicator.ProxyPort = FProxyPort.Text;
            FCommunicator.ProxyUsername = FProxyUsername.Text;
            FCommunicator.ProxyPassword = FProxyPassword.Text;
            FCommunicator.SaveSettings();
        }
    }
}
