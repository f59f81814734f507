/*
 * A window that shows the program's system event log as HTML and keeps it current. The constructor
 * builds the controls, subscribes to the shared communicator's log and property events, and
 * renders the most recent entries. Each new SystemEvent the communicator reports is appended to
 * the page's "log" element, and FEventCount keeps the status bar count in step. Theme and
 * render-mode changes on the communicator flow into the overridden properties. Dispose
 * unsubscribes so the shared communicator stops calling into a closed window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Custom;
using System.Custom.Window;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

using CoreTypes;
using CoreTypes.Internet;
using HTMLayout;
using HtmlViewControl;
using MainModule.Properties;

namespace MainModule
{
    public class EventViewer : Window
    {
        #region Components

        private IContainer components;

        private ToolStrip toolStrip;
        private StatusStrip statusBar;
        private ToolStripStatusLabel statusBarLabel;
        private ToolStripButton buttonSaveHtml;
        private TableLayoutPanel tableLayoutPanel;
        private ToolStripLabel labelFilter;
        private ToolStripTextBox textBoxFilter;
        private ToolStripButton buttonClear;

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(EventViewer));

            toolStrip = new ToolStrip();
            buttonSaveHtml = new ToolStripButton();
            buttonClear = new ToolStripButton();
            textBoxFilter = new ToolStripTextBox();
            labelFilter = new ToolStripLabel();
            statusBar = new StatusStrip();
            statusBarLabel = new ToolStripStatusLabel();
            tableLayoutPanel = new TableLayoutPanel();

            toolStrip.SuspendLayout();
            statusBar.SuspendLayout();

            SuspendLayout();

            // toolStrip
            resources.ApplyResources(toolStrip, "toolStrip");
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] {
                buttonSaveHtml,
                buttonClear,
                textBoxFilter,
                labelFilter
            });
            toolStrip.Name = "toolStrip";
            toolStrip.Paint += toolStrip_Paint;

            // buttonSaveHtml
            buttonSaveHtml.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonSaveHtml.Image = Resources.saveHS;
            resources.ApplyResources(buttonSaveHtml, "buttonSaveHtml");
            buttonSaveHtml.Margin = new Padding(0, 1, 1, 2);
            buttonSaveHtml.Name = "buttonSaveHtml";
            buttonSaveHtml.Click += buttonSaveHtml_Click;

            // buttonClear
            buttonClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonClear.Image = Resources.Delete_S;
            resources.ApplyResources(buttonClear, "buttonClear");
            buttonClear.Margin = new Padding(0, 1, 1, 2);
            buttonClear.Name = "buttonClear";
            buttonClear.Click += new EventHandler(buttonClear_Click);

            // textBoxFilter
            textBoxFilter.Alignment = ToolStripItemAlignment.Right;
            textBoxFilter.Name = "textBoxFilter";
            resources.ApplyResources(textBoxFilter, "textBoxFilter");
            // Mono sizes a tool strip text box by the box it hosts, which keeps no width of its own.
            textBoxFilter.TextBox.MinimumSize = new Size(150, 0);
            textBoxFilter.KeyUp += textBoxFilter_KeyUp;
            textBoxFilter.TextChanged += textBoxFilter_TextChanged;

            // labelFilter
            labelFilter.Alignment = ToolStripItemAlignment.Right;
            labelFilter.BackColor = Color.Transparent;
            labelFilter.Name = "labelFilter";
            resources.ApplyResources(labelFilter, "labelFilter");

            // statusBar
            resources.ApplyResources(statusBar, "statusBar");
            statusBar.Items.AddRange(new ToolStripItem[] {
                statusBarLabel
            });
            statusBar.Name = "statusBar";
            statusBar.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            statusBar.Paint += statusBar_Paint;

            // statusBarLabel
            statusBarLabel.BackColor = Color.Transparent;
            statusBarLabel.Margin = new Padding(0, 1, 0, 2);
            statusBarLabel.Name = "statusBarLabel";
            resources.ApplyResources(statusBarLabel, "statusBarLabel");

            // tableLayoutPanel
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Name = "tableLayoutPanel";

            // Window
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Controls.Add(toolStrip);
            Controls.Add(statusBar);
            DataBindings.Add(new Binding("ScreenSnap", Settings.Default, "ScreenSnap", true,
                DataSourceUpdateMode.OnPropertyChanged));
            DisposeOnClose = true;
            Name = "EventViewer";
            ScreenSnap = Settings.Default.ScreenSnap;

            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();

            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Total number of entries in the stored log, not just those displayed. LoadEventLog sets
        /// it and each live event increments it.
        /// </summary>
        int FEventCount;
        HtmlView FHtmlView;
        InternetCommunicator FCommunicator = InternetCommunicator.Self;

        public EventViewer()
        {
            InitializeComponent();
            ColorTheme = InternetCommunicator.Self.ColorTheme;
            RenderMode = InternetCommunicator.Self.RenderMode;
            FCommunicator.LogEvent += communicator_LogEvent;
            FCommunicator.PropertyChanged += communicator_PropertyChanged;
            FHtmlView = new HtmlView();
            tableLayoutPanel.Controls.Add(FHtmlView);
            ShowEventLog();
            return;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The view has its cell's final size only once the window is shown.
            FHtmlView.HtmlBody.ScrollToEnd(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The communicator is a shared instance, so these handlers must be removed before the
            // window is released.
            FCommunicator.LogEvent -= communicator_LogEvent;
            FCommunicator.PropertyChanged -= communicator_PropertyChanged;
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        public override ColorTheme ColorTheme
        {
            get { return base.ColorTheme; }

            set
            {
                base.ColorTheme = value;
                // Repainting makes toolStrip_Paint and statusBar_Paint draw again with the new
                // theme.
                Refresh();
                return;
            }
        }

        public override ToolStripRenderMode RenderMode
        {
            get { return base.RenderMode; }

            set
            {
                base.RenderMode = value;
                // The strips get the mode too, so they follow the window's rendering.
                toolStrip.RenderMode = value;
                statusBar.RenderMode = value;
                return;
            }
        }

        /// <summary>
        /// Replaces the whole page with the last 100 entries and scrolls to the newest one. The
        /// constructor calls it, and so does the delayed action that runs after the log is cleared.
        /// </summary>
        private void ShowEventLog()
        {
            FHtmlView.LoadHtml(LoadEventLog(false), "");
            FHtmlView.HtmlBody.ScrollToEnd(false);
            statusBarLabel.Text = Resources.S_Entries_in_log.Replace("<count>", FEventCount.ToString());
            FCommunicator.OptimizeMemorySize();
            return;
        }

        /// <summary>
        /// Parses the stored log as XML, with one child element per event, and builds HTML from the
        /// Resources templates. When full is false, only the last 100 elements are kept. For
        /// example, 250 entries skip 150 and show 100, while 40 entries skip none. The menu
        /// template is left out when full is true, which is the form written to the saved file.
        /// </summary>
        private string LoadEventLog(bool full)
        {
            IEnumerable<XElement> events = XElement.Parse(FCommunicator.EventLog.LoadSystemLog()).Elements();
            FEventCount = events.Count();
            if (!full)
                events = events.Skip(FEventCount < 100 ? 0 : FEventCount - 100);
            // Capacity estimate: 2048 for the page frame plus 80 per entry, for example 10048 for
            // 100 entries.
            StringBuilder builder = new StringBuilder(2048 + events.Count() * 80);
            builder.AppendFormat(Resources.LogBlank, Resources.CommonLogStyle + Resources.EventViewerStyle,
                (full ? "" : Resources.T_HtmlMenu), "");
            SystemEvent systemEvent;
            foreach (XElement element in events)
            {
                systemEvent = new SystemEvent(element);
                // Message and stack trace are escaped so that any markup characters in them show
                // as text.
                builder.AppendFormat(Resources.T_SystemEvent, systemEvent.Title.ToLower(), systemEvent.Title,
                    systemEvent.DateTime, SecurityElement.Escape(systemEvent.Message), SecurityElement.Escape(systemEvent.StackTrace));
            }
            return builder.ToString();
        }

        #region Event Handlers

        private void buttonClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.S_Do_you_really_want_to_clear_log_file, Text,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                FCommunicator.EventLog.ClearSystemLog();
                DelayedAction.Do(() => ShowEventLog(), 1000);
            }
        }

        private void buttonSaveHtml_Click(object sender, EventArgs e)
        {
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                AppInfo.Name + "SystemLog.html");
            // Always writes the complete log to the same desktop file in UTF-16, replacing any
            // earlier copy.
            File.WriteAllText(fileName, LoadEventLog(true), Encoding.Unicode);
            FCommunicator.ShowMessage(Resources.S_Saved_to_the_desktop, true);
            return;
        }

        private void statusBar_Paint(object sender, PaintEventArgs e)
        {
            InternetCommunicator.Self.DrawTheme(ColorTheme, e.Graphics, (sender as Control).ClientRectangle,
                ColorThemeObject.TableHead);
            InternetCommunicator.Self.DrawStatusBar(ColorTheme, sender as StatusStrip, e.Graphics);
            return;
        }

        private void toolStrip_Paint(object sender, PaintEventArgs e)
        {
            InternetCommunicator.Self.DrawTheme(ColorTheme, e.Graphics, (sender as Control).ClientRectangle,
                ColorThemeObject.Toolbar);
            return;
        }

        private void textBoxFilter_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves to the next match and Shift+Enter to the previous one.
            if (e.KeyCode == Keys.Enter)
            {
                if (e.Shift)
                    FHtmlView.FindPrev();
                else
                    FHtmlView.FindNext();
                return;
            }
            return;
        }

        private void textBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // A single character starts no search, but an empty box does. Other edits run FindText
            // over span.text elements once 600 ms pass, with the sender as the action's key.
            if (textBoxFilter.Text.Length == 1)
                return;
            DelayedAction.Do(sender, () => FHtmlView.FindText(textBoxFilter.Text, "span.text", true), 600, true);
        }

        private void communicator_LogEvent(object sender, DefaultEventArgs e)
        {
            // Event data of any other type is ignored.
            if (e.EventData is SystemEvent)
            {
                SystemEvent systemEvent = e.EventData as SystemEvent;
                FHtmlView["log"].HtmlElement.AddHtml(string.Format(Resources.T_SystemEvent, systemEvent.Title.ToLower(),
                    systemEvent.Title, systemEvent.DateTime, SecurityElement.Escape(systemEvent.Message), SecurityElement.Escape(systemEvent.StackTrace)), true);
                // Incrementing first makes the shown count include the entry just appended.
                statusBarLabel.Text = Resources.S_Entries_in_log.Replace("<count>", (++FEventCount).ToString());
            }
        }

        private void communicator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name is ignored.
            if (e.PropertyName == "ColorTheme")
            {
                ColorTheme = FCommunicator.ColorTheme;
                return;
            }
            if (e.PropertyName == "RenderMode")
            {
                RenderMode = FCommunicator.RenderMode;
                return;
            }
        }

        #endregion
    }
}
