/*
 * Parses CSS text into per-selector property tables whenever Css is assigned; the indexer then
 * looks up a value by selector and property name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Custom.Web {
	public class CssReader {
		public CssReader(string css) {
			Css = css;
		}

		private string FCss;
		public string Css {
			get { return FCss; }
			set {
				// Parse the style sheet while storing it
				foreach (Match m in Regex.Matches(value, @"(\#|\.)?(\w+\W*\w*){1,4}\{[^\}]{3,}\}")) {
					string group = m.Value.SubstrBefore("{").Trim();
					Dictionary<string, string> attrs = null;
					// A repeated selector, or a later assignment of Css, merges into the existing
					// table, with later values overriding earlier ones.
					if (!FCssParams.TryGetValue(group, out attrs)) {
						attrs = new Dictionary<string, string>();
						FCssParams[group] = attrs;
					}
					string[] values = m.Value.SubstrAfter("{").Trim(new char[] { ' ', '\r', '\n', '\t', '}' }).Split(new char[] { ';' });
					foreach (string s in values) {
						string s2 = s.Trim();
						if (s2.Length == 0)
							continue;
						// Splits at the first colon only: a:b:c gives a and b:c, while a
						// declaration without a colon gets an empty value.
						string[] v = s2.Split(FAttrValueSplitter, 2, StringSplitOptions.RemoveEmptyEntries);
						attrs[v[0].Trim()] = (v.Length == 2 ? v[1] : "");
					}
				}
				FCss = value;
			}
		}
		/// <summary>
		/// Field initializers run before the constructor body, so these exist when the constructor
		/// assigns Css.
		/// </summary>
		private char[] FAttrValueSplitter = new char[] { ':' };

		private Dictionary<string, Dictionary<string, string>> FCssParams = new Dictionary<string, Dictionary<string, string>>();
		public string this[string group, string attr] {
			get {
				Dictionary<string, string> attrs = null;
				// Lookups are case-sensitive; an unknown selector or property gives null, and
				// values are trimmed on read.
				if (FCssParams.TryGetValue(group, out attrs)) {
					string val = null;
					if (attrs.TryGetValue(attr, out val))
						return val.Trim();
				}
				return null;
			}
		}
	}
}
