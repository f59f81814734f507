using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using AxHTMLayout;
using HTMLayout;

using System.Custom;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using System.Security;

namespace HtmlViewControl {
	public partial class HtmlView: UserControl {
        #region Private data members
        private IContainer components;
		private string FCss;
		private Element FHtmlBody;
		private AxEngine FHtmlEngine;
		private SearchIndex cI, pI;
		private static MatchEvaluator _findTextMatchEvaluator;

        private bool FFollowUrls;
        private bool FSearchFinished;
        private string FSearchString;
        private Collection<Element> FSearchElements;
        private Collection<SearchIndex> FSearchIndexes;
        private Collection<string> FSearchElementsHtml;
        #endregion

        #region Protected methods
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // HtmlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 547);
            this.Name = "HtmlView";
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        public HtmlView() {
			InitializeComponent();
			if(!this.DesignMode) {
				FHtmlEngine = new AxEngine();
				this.BackColor = Color.Transparent;
				this.Margin = new Padding(0);
				this.Dock = DockStyle.Fill;
				FHtmlEngine.Dock = DockStyle.Fill;
				this.Controls.Add(FHtmlEngine);

				this.CreateHandle();
			}
		}

        #endregion

        #region Public events and event subscribing
        public event EventHandler<HtmlMouseEventArgs> MouseEvent;
        public event EventHandler<HtmlElementEventArgs> ElementScroll;
        public event EventHandler<HtmlKeyEventArgs> HtmlControlKeyPress;
        public event EventHandler<HtmlControlEventArgs> HtmlControlEvent;
        public event EventHandler<FindTextFinishedEventArgs> FindTextFinished;
        #endregion

        #region Public methods
        public void RefreshHtml() {
                FHtmlEngine.RefreshHtml();
        }

        public HtmlControl this[string id] {
            get { return GetControlById(id); }
        }
        public string Css {
			get {
				return FCss;
			}
			set {
				if(FCss == value) return;
				var style = FHtmlEngine.Root.Select("style");
				if(style != null) {
					FCss = value;
					FHtmlEngine.SetCSS(FCss);
					style.ReplaceContent(FCss, false);
				}
			}
		}
		public string SearchString {
			get { return FSearchString; }
		}
		public Element HtmlBody {
			get { return FHtmlBody; }
		}
		public void CopySelected() {
			FHtmlEngine.ClipboardCopy();
		}
		public string GetSelected() {
			string s;
			FHtmlEngine.GetSelectedHTML(out s);
			return s;
		}
		public void LoadFrom(String url) {
			if(FSearchElements != null)
				ResetSearch();

			if(string.IsNullOrEmpty(url)) {
				FHtmlEngine.LoadHtml(Properties.Resources.testBlank);
			} else {
				FHtmlEngine.Load(url);
			}
			AssignBody();
            Refresh();
		}
		public void ScrollToEnd(bool smooth) {
			FHtmlEngine.ScrollVertical(Int32.MaxValue, smooth);
		}
		public void LoadHtml(string html, string baseUrl) {
			if(FSearchElements != null)
				ResetSearch();

			if(string.IsNullOrEmpty(html)) {
				FHtmlEngine.LoadHtml(Properties.Resources.testBlank);
			} else {
				FHtmlEngine.LoadHtml(html);
			}
			AssignBody();
			Refresh();
		}
        public void AddHtml(string targetId, string html, bool scroll) {
			var target = string.IsNullOrEmpty(targetId) ? FHtmlBody : GetElementById(targetId);

			if(target == null) throw new ArgumentNullException("Target element was not found.");

	        target.AddHtml(html, false);
			if(scroll) target.ScrollToChild(false, true);
        }
        public void FindText(string s, string cssSelector, bool fwd) {
            if(FSearchElements == null) {
                FSearchElements = new Collection<Element>();
                FSearchIndexes = new Collection<SearchIndex>();
                FSearchElementsHtml = new Collection<string>();
            }
            if (FSearchString != s) {
                ResetSearch();
                FSearchString = s;
                if (string.IsNullOrEmpty(FSearchString)) return;
                HighlightElements(FHtmlBody.SelectAll(cssSelector));
            }
            HighlightCurrent(fwd);
        }
        public void FindNext() {
            HighlightCurrent(true);
        }
        public void FindPrev() {
            HighlightCurrent(false);
        }
		public HtmlControl GetControlById(String id) {
			var element = GetElementById(id);
			return element != null ? new HtmlControl(element) : null;
		}
        public Element GetElementById(String id) {
			return FHtmlEngine.Root.Select("#" + id);
        }
        public HtmlControl GetFocused() {
            var e = FHtmlEngine.Root.Select("*:focus");
            return e == null ? null : new HtmlControl(e);
        }
        public void SetFocus(string id) {
            var e = FHtmlEngine.Root.Select("#" + id);
            if(e != null)
                e.Focus();
        }
        public Elements SelectElements(string cssSelector) {
            return FHtmlBody.SelectAll(cssSelector);
        }

		#endregion

		#region Private methods
		#region Find methods
        private struct SearchIndex {
            internal readonly int ei, pos;
            internal SearchIndex(int ei, int pos) { this.ei = ei; this.pos = pos; }
            public override string ToString() { return "ei: " + ei + "; pos: " + pos; }
        }
        private int ci = -1;
        private bool fwd = true;
        private void HighlightElements(Elements selectedElements) {
            foreach(Element element in selectedElements) {
                var newHtml = GetHighlightedHtml(GetItemPlainText(element));
                if (newHtml.Length == 0) continue;
                int index = 0;
                while ((index = newHtml.IndexOf("<span class=\"found-selection\">", index)) >= 0)
                    FSearchIndexes.Add(new SearchIndex(FSearchElements.Count, index++));
                FSearchElements.Add(element);
                FSearchElementsHtml.Add(newHtml);
                element.ReplaceContent(newHtml, false);
            }
        }
        private void HighlightCurrent(bool fwd) {
            if (string.IsNullOrEmpty(FSearchString)) return;
            if (FSearchElements.Count == 0 || FSearchFinished) {
                FSearchFinished = false;
                if (FindTextFinished != null)
                    FindTextFinished(this, new FindTextFinishedEventArgs(FSearchString, fwd));
                return;
            }
            if(ci >= 0 && pI.ei != cI.ei)
                FSearchElements[pI.ei].ReplaceContent(GetHighlightedHtml(GetItemPlainText(FSearchElements[pI.ei])), false);
            if(ci < 0) {
                ci = 0;
                this.fwd = fwd;
                cI = FSearchIndexes[0];
            } 
            if(this.fwd != fwd) {
                this.fwd = fwd;
                var temp = cI;
                cI = pI; pI = temp;
                CalcCurrentIndex();
                HighlightCurrent(fwd);
                HighlightCurrent(fwd);
                return;
            }

            var newHtml = FSearchElementsHtml[cI.ei].Replace("current-", "");
            FSearchElements[cI.ei].ReplaceContent(newHtml.Insert(cI.pos + "<span class=\"".Length, "current-"), true);// //true - fixes view (does not work in tables!), false - does not allow backward search
            FSearchElements[cI.ei].ScrollToView(false, false);
            int x = 0, y =0;
            int base_y = FHtmlBody.GetVerticalScrollPos();
            int h = this.Height / 2;
            FSearchElements[cI.ei].Position(out x, out y,ElementBoxType.BorderBox, RelativeToType.ViewRelative);// works for tables
            if (y - h > 0)
                FHtmlBody.ScrollVertical(base_y + (y - h), true);
            pI = cI;
            CalcCurrentIndex();
            cI = FSearchIndexes[ci];
        }
        private void CalcCurrentIndex() {
            FSearchFinished = false;
            if (fwd) {
                if ((ci = ci + 1) == FSearchIndexes.Count) { ci = 0; FSearchFinished = true; }
            } else {
                if ((ci = ci - 1) < 0) { ci = FSearchIndexes.Count - 1; FSearchFinished = true; }
            }
        }
        private void ResetSearch() {
            ci = -1;
            FSearchString = null;
            foreach(var element in FSearchElements) RestoreItemHtml(element, false);
            if (FSearchElements.Count > 0) RestoreItemHtml(FSearchElements[0], true);
            FSearchElements.Clear();
            FSearchIndexes.Clear();
            FSearchElementsHtml.Clear();
        }
        private void RestoreItemHtml(Element item, bool update) {
            item.ReplaceContent(SecurityElement.Escape(item.Value.ToString()), update);
        }
        private string GetItemPlainText(Element item) {
            return item.Value.ToString();
        }
        private string GetHighlightedHtml(string text) {
            text = SecurityElement.Escape(text);
            // The text is put back as HTML, escaped; a match may not start inside an entity.
            var newHtml = Regex.Replace(text, "(?<!&#?\\w*)" + Regex.Escape(SecurityElement.Escape(FSearchString)),
                _findTextMatchEvaluator ?? (_findTextMatchEvaluator = m => "<span class=\"found-selection\">" + m.Value + "</span>"),
                RegexOptions.IgnoreCase);
            return newHtml == text ? "" : newHtml;
        }
        #endregion

		private void htmlBody_onControlEvent(Element target, Int32 eventType, Int32 reason, out bool handled) {
			handled = false;
			var htmlControlEventArgs = new HtmlControlEventArgs(target, eventType, reason);
			if(HtmlControlEvent != null) { HtmlControlEvent(this, htmlControlEventArgs); 
				handled = htmlControlEventArgs.Handled;
			}
			if(!handled && FFollowUrls && eventType == (Int32)BehaviorEvents.BE_HYPERLINK_CLICK) {
                Shell.OpenUrl(target.Value.ToString());
			}
			if(!handled && eventType == (Int32)BehaviorEvents.BE_BUTTON_CLICK) {
				var str = target.Value.ToString();
				var links = Utils.ExtractLinks(str);
				if(links.Count == 1 && links[0] == str)
                	Shell.OpenUrl(str);
			}
		}
		private void htmlBody_onKey(Element target, Int32 eventType, Int32 code, Int32 keys, out bool handled) {
			handled = false;

			if(eventType != 1) return;

			if(HtmlControlKeyPress != null) {
				var htmlKeyEventArgs = new HtmlKeyEventArgs(target, eventType, code, keys);
				HtmlControlKeyPress(this, htmlKeyEventArgs);
				handled = htmlKeyEventArgs.Handled;
			}
		}
        private void htmlBody_onScroll(Element target, Int32 eventType, Int32 pos, bool vertical, out bool handled) {
            handled = false;
            if(ElementScroll != null) {
                var htmlElementEventArgs = new HtmlElementEventArgs(target, eventType);
				ElementScroll(this, htmlElementEventArgs);
				handled = htmlElementEventArgs.Handled;
            }
        }
        private void htmlBody_onMouse(Element target, Int32 eventType, Int32 x, Int32 y, Int32 buttons, Int32 keys, out bool handled) {
            handled = false;
            if(MouseEvent != null) {
                var htmlMouseEventArgs = new HtmlMouseEventArgs(target, eventType);
				MouseEvent(this, htmlMouseEventArgs);
				handled = htmlMouseEventArgs.Handled;
            }
        }
		#endregion
    }

    #region Event arguments
	public class HtmlKeyEventArgs: EventArgs {
		[Flags]
		private enum Modifiers {
			None = 0,
			Ctrl = 1,
			Shift = 2,
			Alt = 4
		}
		private Modifiers FModifiers;
		public bool Handled;
		public readonly Keys Key;
		public readonly HtmlControl Target;
		public readonly BehaviorEvents EventType;

		internal HtmlKeyEventArgs(Element target, Int32 eventType, Int32 code, Int32 keys) {
			Key = (Keys)code;
			FModifiers = (Modifiers)keys;
			Target = new HtmlControl(target);
			EventType = (BehaviorEvents)eventType;
		}

		public Boolean Alt {
			get {
				return (FModifiers & Modifiers.Alt) == Modifiers.Alt;
			}
		}
		public Boolean Ctrl {
			get {
				return (FModifiers & Modifiers.Ctrl) == Modifiers.Ctrl;
			}
		}
		public Boolean Shift {
			get {
				return (FModifiers & Modifiers.Shift) == Modifiers.Shift;
			}
		}
	}

	public class HtmlElementEventArgs : EventArgs {
		public bool Handled;
		public readonly Element Target;
		public readonly BehaviorEvents EventType;

		internal HtmlElementEventArgs(Element target, Int32 eventType) {
			Target = target;
			EventType = (BehaviorEvents)eventType;
		}
	}

	public class HtmlMouseEventArgs : EventArgs {
		public bool Handled;
		public readonly Element Target;
		public readonly BehaviorEvents EventType;

		internal HtmlMouseEventArgs(Element target, Int32 eventType) {
			Target = target;
			EventType = (BehaviorEvents)eventType;
		}
	}
	public class HtmlControlEventArgs : EventArgs {
		public bool Handled;
		public readonly HtmlControl Target;
		public readonly BehaviorEvents EventType;
		public readonly Int32 Reason;

		internal HtmlControlEventArgs(Element target, Int32 eventType, Int32 reason) {
			Target = new HtmlControl(target);
			EventType = (BehaviorEvents)eventType;
			Reason = reason;
		}
	}

	public class FindTextFinishedEventArgs: EventArgs {
		public readonly bool Forward;
		public readonly string SearchString;

		internal FindTextFinishedEventArgs(string searchString, bool fwd) {
			Forward = fwd;
			SearchString = searchString;
		}
	}
    #endregion

	public class HtmlControl {
		public readonly Element HtmlElement;
		
		internal HtmlControl(Element c) { HtmlElement = c; }

		public String Id {
			get { return HtmlElement.get_attribute("id") as string; }
		}
		public String Name {
			get { return HtmlElement.get_attribute("name") as string; }
		}
		public String Class {
			get { return HtmlElement.get_attribute("class") as string; }
		}
		public String HtmlTag {
			get { return HtmlElement.Tag; }
		}
		public string Text {
			get { return HtmlElement.Value.ToString(); }
			set {
				HtmlElement.Value = value;
				if(!Equals(HtmlElement.Value, value))
					HtmlElement.ReplaceContent(value, true);
			}
		}
		public Object Value {
			get { return HtmlElement.Value; }
			set { HtmlElement.Value = value; }
		}
		public string this[string name] {
			get { return HtmlElement.get_attribute(name) as string ?? HtmlElement.get_styleAttribute(name) as string; }
		}
	}
}
