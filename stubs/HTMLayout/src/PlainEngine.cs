// Stand-in for the native HTMLayout rendering engine, which HTMLayout declares (EngineClass,
// ElementClass, ElementsClass: COM classes) and AxHTMLayout hosts through AxHost; neither works
// under Mono. This is a plain managed renderer in their place: it keeps the XHTML given to LoadHtml
// as a System.Xml document, answers the CSS selector subset the callers use (tag, #id, .class,
// tag.class, *:focus), gives text, tag and attributes, does AddHtml, InsertHtml, ReplaceContent and
// Focus, and paints the document's text line by line in the host control. It applies no styles;
// scrolling and positions go by those text lines. It raises no mouse, key or control events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace HTMLayout.Stub
{
    /// <summary>The engine: one document, painted as plain text lines in the host control.</summary>
    public class PlainEngine : Engine
    {
        static readonly string[] FBlocks = { "html", "body", "div", "p", "br", "hr", "li", "ul", "ol", "dl", "dt", "dd",
            "table", "tr", "h1", "h2", "h3", "h4", "h5", "h6", "pre", "blockquote", "form" };
        static readonly string[] FHidden = { "head", "title", "style", "script" };
        static readonly Regex FSelector = new Regex(@"^(\*|[\w-]+)?((?:[#.:][\w-]+)*)$");

        readonly Control FHost;
        readonly Dictionary<XmlElement, PlainElement> FElements = new Dictionary<XmlElement, PlainElement>();
        readonly Dictionary<XmlElement, int[]> FSpans = new Dictionary<XmlElement, int[]>();
        readonly List<string> FLines = new List<string>();
        readonly List<int> FTops = new List<int>();
        XmlDocument FDocument = new XmlDocument();
        bool FBorderVisible;
        int FScrollY;
        internal XmlElement FFocused;

        public PlainEngine(Control host)
        {
            FHost = host;
            FHost.Paint += host_Paint;
            FHost.Resize += delegate { FHost.Invalidate(); };
        }

        public event _IEngineEvents_DocumentCompleteEventHandler DocumentComplete;
        public event _IEngineEvents_DocumentLoadedEventHandler DocumentLoaded;
        public event _IEngineEvents_DataDeliveredEventHandler DataDelivered;

        public bool AutoSize { get { return FHost.AutoSize; } set { FHost.AutoSize = value; } }
        public bool Enabled { get { return FHost.Enabled; } set { FHost.Enabled = value; } }
        public int Window { get { return FHost.Handle.ToInt32(); } }
        public bool TabStop { get { return FHost.TabStop; } set { FHost.TabStop = value; } }
        public bool BorderVisible { get { return FBorderVisible; } set { FBorderVisible = value; FHost.Invalidate(); } }

        public Element Root
        {
            get { return FDocument.DocumentElement == null ? null : Wrap(FDocument.DocumentElement); }
        }

        public void Load(string url)
        {
            Uri uri;
            LoadHtml(File.ReadAllText(Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url), url);
        }

        /// <summary>
        /// baseUrl is ignored, so this stub resolves no relative links or images against it, unlike
        /// the native engine.
        /// </summary>
        public void LoadHtml(string html, string baseUrl = "")
        {
            var document = new XmlDocument { XmlResolver = null, PreserveWhitespace = true };
            // Parsing goes through XmlReader, so markup that is still not well-formed after
            // CloseOpen and the &nbsp; rewrite makes Load throw XmlException, where the native
            // HTML engine would parse it leniently.
            using (var reader = XmlReader.Create(new StringReader(Entities(CloseOpen(html))), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                document.Load(reader);
            FDocument = document;
            FElements.Clear();
            FFocused = null;
            FScrollY = 0;
            FHost.Invalidate();
        }

        // A plain renderer applies no styles.
        public void SetCSS(string html, string baseUrl = "", string mediaType = "") { }

        public void ScrollVertical(int y, bool smooth)
        {
            // smooth is ignored here: the offset is set at once, and Layout then clamps it to
            // between zero and the text height minus the view height.
            FScrollY = y;
            Layout();
            FHost.Invalidate();
        }

        public int GetVerticalScrollPos()
        {
            Layout();
            return FScrollY;
        }

        // A plain renderer has no selection.
        public void GetSelectedHTML(out string html) { html = ""; }

        /// <summary>
        /// Copies nothing to the clipboard, unlike the native engine, which copies its selection.
        /// </summary>
        public void ClipboardCopy() { }

        public void RefreshHtml() { FHost.Invalidate(); }

        internal PlainElement Wrap(XmlElement node)
        {
            PlainElement element;
            if (!FElements.TryGetValue(node, out element))
                FElements[node] = element = new PlainElement(this, node);
            return element;
        }

        internal XmlDocumentFragment Parse(string html)
        {
            var fragment = FDocument.CreateDocumentFragment();
            // A fragment that is not well-formed XML is inserted as one literal text node rather
            // than parsed as markup, unlike the native engine.
            try { fragment.InnerXml = Entities(html); }
            catch (XmlException) { fragment.AppendChild(FDocument.CreateTextNode(html)); }
            return fragment;
        }

        internal bool Matches(XmlElement node, string selector)
        {
            var m = FSelector.Match(selector.Trim());
            if (!m.Success) throw new NotSupportedException("Selector not in the stand-in's subset: " + selector);
            if (m.Groups[1].Success && m.Groups[1].Value != "*" && !string.Equals(m.Groups[1].Value, node.LocalName, StringComparison.OrdinalIgnoreCase))
                return false;
            foreach (Match part in Regex.Matches(m.Groups[2].Value, @"([#.:])([\w-]+)"))
            {
                string name = part.Groups[2].Value;
                if (part.Groups[1].Value == "#" && node.GetAttribute("id") != name) return false;
                if (part.Groups[1].Value == "." && Array.IndexOf(node.GetAttribute("class").Split((char[])null, StringSplitOptions.RemoveEmptyEntries), name) < 0) return false;
                if (part.Groups[1].Value == ":" && (name != "focus" || FFocused != node)) return false;
            }
            return true;
        }

        internal void Changed() { FHost.Invalidate(); }

        /// <summary>Top of the element's first text line and bottom of its last, in document pixels.</summary>
        internal void Extent(XmlElement node, out int top, out int bottom)
        {
            Layout();
            int[] span;
            if (!FSpans.TryGetValue(node, out span)) span = new[] { 0, 0 };
            top = FTops[Math.Min(span[0], FTops.Count - 1)];
            bottom = FTops[Math.Min(span[1] + 1, FTops.Count - 1)];
        }

        internal int ViewHeight { get { return FHost.ClientSize.Height; } }

        /// <summary>Closes the elements a page leaves open at its end, as an HTML engine does.</summary>
        static string CloseOpen(string html)
        {
            var open = new Stack<string>();
            foreach (Match tag in Regex.Matches(Regex.Replace(html, "<!--.*?-->", "", RegexOptions.Singleline), @"<(/?)([\w:-]+)[^>]*?(/?)>"))
                if (tag.Groups[1].Length > 0) { if (open.Count > 0) open.Pop(); }
                else if (tag.Groups[3].Length == 0) open.Push(tag.Groups[2].Value);
            foreach (var name in open) html += "</" + name + ">";
            return html;
        }

        static string Entities(string html)
        {
            return html.Replace("&nbsp;", "&#160;");
        }

        void Layout()
        {
            FLines.Clear();
            FSpans.Clear();
            FTops.Clear();
            var text = new StringBuilder();
            if (FDocument.DocumentElement != null) Walk(FDocument.DocumentElement, text);
            Flush(text);
            int y = 0, width = Math.Max(1, FHost.ClientSize.Width - 4);
            foreach (var line in FLines)
            {
                FTops.Add(y);
                y += TextRenderer.MeasureText(line, FHost.Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix).Height;
            }
            FTops.Add(y);
            FScrollY = Math.Max(0, Math.Min(FScrollY, y - FHost.ClientSize.Height));
        }

        void Walk(XmlNode node, StringBuilder text)
        {
            var element = node as XmlElement;
            if (element == null)
            {
                if (node is XmlCharacterData && !(node is XmlComment)) text.Append(node.Value);
                return;
            }
            if (Array.IndexOf(FHidden, element.LocalName) >= 0) return;
            bool block = Array.IndexOf(FBlocks, element.LocalName) >= 0;
            if (block) Flush(text);
            int first = FLines.Count;
            foreach (XmlNode child in element.ChildNodes) Walk(child, text);
            if (block) Flush(text);
            FSpans[element] = new[] { first, Math.Max(first, FLines.Count - 1) };
        }

        void Flush(StringBuilder text)
        {
            var line = Regex.Replace(text.ToString(), @"\s+", " ").Trim();
            if (line.Length > 0) FLines.Add(line);
            text.Length = 0;
        }

        void host_Paint(object sender, PaintEventArgs e)
        {
            Layout();
            e.Graphics.Clear(SystemColors.Window);
            int width = Math.Max(1, FHost.ClientSize.Width - 4);
            for (int i = 0; i < FLines.Count; i++)
                TextRenderer.DrawText(e.Graphics, FLines[i], FHost.Font, new Rectangle(2, FTops[i] - FScrollY, width, FTops[i + 1] - FTops[i]),
                    SystemColors.WindowText, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
            if (FBorderVisible) e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, FHost.Width - 1, FHost.Height - 1);
        }
    }

    /// <summary>An element of the engine's document.</summary>
    public class PlainElement : Element
    {
        readonly PlainEngine FEngine;
        readonly XmlElement FNode;

        internal PlainElement(PlainEngine engine, XmlElement node)
        {
            FEngine = engine;
            FNode = node;
        }

        public event _IElementEvents_onMouseEventHandler onMouse;
        public event _IElementEvents_onKeyEventHandler onKey;
        public event _IElementEvents_onFocusEventHandler onFocus;
        public event _IElementEvents_onTimerEventHandler onTimer;
        public event _IElementEvents_onSizeEventHandler onSize;
        public event _IElementEvents_onControlEventEventHandler onControlEvent;
        public event _IElementEvents_onScrollEventHandler onScroll;

        public string Tag { get { return FNode.LocalName; } }

        public object Value
        {
            get { return FNode.InnerText; }
            set { FNode.InnerText = Convert.ToString(value); FEngine.Changed(); }
        }

        public Element Select(string cssSelector)
        {
            foreach (var node in Descendants())
                if (FEngine.Matches(node, cssSelector)) return FEngine.Wrap(node);
            return null;
        }

        public Elements SelectAll(string cssSelector)
        {
            var found = new List<Element>();
            foreach (var node in Descendants())
                if (FEngine.Matches(node, cssSelector)) found.Add(FEngine.Wrap(node));
            return new PlainElements(found);
        }

        public object get_attribute(string name)
        {
            return FNode.HasAttribute(name) ? FNode.GetAttribute(name) : null;
        }

        public object get_styleAttribute(string name)
        {
            foreach (var pair in FNode.GetAttribute("style").Split(';'))
            {
                int colon = pair.IndexOf(':');
                if (colon > 0 && pair.Substring(0, colon).Trim() == name) return pair.Substring(colon + 1).Trim();
            }
            return null;
        }

        public void Position(out int x, out int y, ElementBoxType ofWhat, RelativeToType relTo)
        {
            int top, bottom;
            FEngine.Extent(FNode, out top, out bottom);
            // ofWhat is ignored and x is a fixed 2-pixel margin; only y comes from the element's
            // first text line, where the native engine gives the position of the requested box.
            x = relTo == RelativeToType.SelfRelative ? 0 : 2;
            y = relTo == RelativeToType.SelfRelative ? 0 : relTo == RelativeToType.ViewRelative ? top - FEngine.GetVerticalScrollPos() : top;
        }

        public void ScrollToView(bool top, bool smooth)
        {
            int y, bottom;
            FEngine.Extent(FNode, out y, out bottom);
            FEngine.ScrollVertical(top ? y : bottom - FEngine.ViewHeight, smooth);
        }

        public void ScrollToChild(bool top, bool smooth)
        {
            var last = FNode.LastChild as XmlElement;
            (last == null ? this : FEngine.Wrap(last)).ScrollToView(top, smooth);
        }

        public void ScrollToEnd(bool smooth) { ScrollToView(false, smooth); }

        public int GetVerticalScrollPos() { return FEngine.GetVerticalScrollPos(); }

        public void ScrollVertical(int y, bool smooth) { FEngine.ScrollVertical(y, smooth); }

        public Element InsertHtml(string html, int index)
        {
            var fragment = FEngine.Parse(html);
            var first = FirstElement(fragment);
            var children = FNode.SelectNodes("*");
            if (index < children.Count) FNode.InsertBefore(fragment, children[index]);
            else FNode.AppendChild(fragment);
            FEngine.Changed();
            return first == null ? null : FEngine.Wrap(first);
        }

        /// <summary>
        /// updateWindow is ignored: the host is only invalidated and repaints on its next paint.
        /// </summary>
        public void ReplaceContent(string html, bool updateWindow)
        {
            while (FNode.HasChildNodes) FNode.RemoveChild(FNode.FirstChild);
            FNode.AppendChild(FEngine.Parse(html));
            FEngine.Changed();
        }

        public Element AddHtml(string html, bool scroll)
        {
            var fragment = FEngine.Parse(html);
            var first = FirstElement(fragment);
            FNode.AppendChild(fragment);
            FEngine.Changed();
            if (scroll) ScrollToView(false, true);
            return first == null ? null : FEngine.Wrap(first);
        }

        public void Focus()
        {
            FEngine.FFocused = FNode;
            FEngine.Changed();
        }

        // Not called by the program; the plain renderer has no popups, timers, behaviours or scripts.
        public void set_styleAttribute(string name, object pVal) { throw NotHere(); }
        public void ShowPopup(int x, int y) { throw NotHere(); }
        public void HidePopup() { throw NotHere(); }
        public void StartTimer(int milliseconds, int timerId) { throw NotHere(); }
        public void StopTimer(int timerId) { throw NotHere(); }
        public void PostControlEvent(int eventType, int reason) { throw NotHere(); }
        public bool SendControlEvent(int eventType, int reason) { throw NotHere(); }
        public void Dimension(out int w, out int h, ElementBoxType ofWhat) { throw NotHere(); }
        public object Call(string name, params object[] @params) { throw NotHere(); }
        public Element Insert(string name, int index) { throw NotHere(); }

        static Exception NotHere() { return new NotSupportedException("Not in the plain stand-in renderer."); }

        List<XmlElement> Descendants()
        {
            var nodes = new List<XmlElement>();
            foreach (XmlElement node in FNode.GetElementsByTagName("*")) nodes.Add(node);
            return nodes;
        }

        static XmlElement FirstElement(XmlNode fragment)
        {
            foreach (XmlNode node in fragment.ChildNodes)
                if (node is XmlElement) return (XmlElement)node;
            return null;
        }
    }

    /// <summary>A sequence of elements found by SelectAll.</summary>
    public class PlainElements : Elements
    {
        readonly List<Element> FItems;

        internal PlainElements(List<Element> items) { FItems = items; }

        public IEnumerator GetEnumerator() { return FItems.GetEnumerator(); }
    }
}
