using System.Text.RegularExpressions;
using System.Globalization;
using System.Linq;

namespace System.Custom
{
    /// <summary> String functions for working with text (filtering, searching, urls extraction, conversion) </summary>
    public static class TextSvc
    {
        /// <summary>
        /// Each character here counts as readable: CR, LF, tab, space and '|'.
        /// </summary>
        private static string FAllowedControlChars = "\r \n \t |";

        /// <summary> Determines wether the specified character is readable (not a control character) </summary>
        /// <param name="c">Char to analyze</param>
        /// <returns>True if the character is readable, false otherwise</returns>
        public static bool IsReadable(char c)
        {
            var category = char.GetUnicodeCategory(c);
            // The allowed list overrides the category test. Open punctuation such as '(' counts as
            // unreadable.
            return FAllowedControlChars.Contains(c) || (category != UnicodeCategory.Control
                && category != UnicodeCategory.OtherNotAssigned
                && category != UnicodeCategory.OpenPunctuation
                && category != UnicodeCategory.LineSeparator
                && category != UnicodeCategory.Format);
        }

        /// <summary> Determines wether the specified string is readable (not a control text) </summary>
        /// <param name="text">Text to analyze</param>
        /// <returns>True if the text is readable, false otherwise</returns>
        public static bool IsReadable(string text)
        {
            // Only the first 15 characters are sampled, and only the Control category counts. With
            // 15 sampled, 7 control characters still pass and 8 fail. Null or empty text gives
            // false.
            if (!String.IsNullOrEmpty(text))
                return (double)(from c in (text.Length > 15 ? text.ToCharArray(0, 15) : text.ToCharArray())
                        where char.GetUnicodeCategory(c) == UnicodeCategory.Control
                        select c).Count()/(text.Length > 15 ? 15 : text.Length) < .5;
            return false;
        }

        /// <summary> Determines whether text is formatted in html </summary>
        /// <param name="text">The text to analyze</param>
        public static bool HasHtml(string text)
        {
            if (String.IsNullOrEmpty(text))
                return false;
            // Matches only when the whole text is wrapped in a font element or in html/body, in
            // any case.
            text = text.ToLower();
            return ((text.StartsWith("<font") && text.EndsWith("</font>"))
                || (text.StartsWith("<html><body") && text.EndsWith("</body></html>")));
        }

        /// <summary> Converts plain text to HTML format, except for images </summary>
        /// <param name="text">The text to convert</param>
        /// <returns>Text converted to HTML format</returns>
        public static string GetHtml(string text)
        {
            // Links get href '#', and the surrounding text is not escaped.
            return Regex.Replace(text, UrlPattern, m =>
                "<a href='#'>" + m.Value + "</a>", RegexOptions.IgnoreCase);
        }

        /// <summary> Removes HTML tags from text, except for images </summary>
        /// <param name="text">The text to convert</param>
        /// <returns>Text converted from HTML format to plain text</returns>
        public static string RemoveHtml(string text)
        {
            // Only the exact forms <BR> and <br> become CRLF.
            text = text.Replace("<BR>", "\r\n").Replace("<br>", "\r\n");
            if (HasHtml(text))
                return text.Replace("><", "")
                    .SubstrAfter(">").SubstrBefore("<").TrimIgnoreNull();
            return text;
        }

        /// <summary> Determines whether this string value contains the specified value </summary>
        /// <param name="text">Text to analyze</param>
        /// <param name="s">String to search</param>
        /// <returns>True if s occurs within this string, otherwise false</returns>
        public static bool Contains(string text, string s)
        {
            // The search string is escaped, so it matches literally and ignores case.
            return Regex.IsMatch(text, "(" + Regex.Escape(s) + ")", RegexOptions.IgnoreCase);
        }

        public static bool ContainsPattern(string text, string s)
        {
            // s is a regular expression, not literal text.
            return Regex.IsMatch(text, s, RegexOptions.IgnoreCase);
        }

        /// <summary> Determines whenever there is conditions in the text </summary>
        /// <param name="text">Text to analyze</param>
        /// <param name="dt">Conditions to check</param>
        /// <returns>True if the conditions are met, otherwise false</returns>
        public static bool Contains(string text, TextDataTypes dt)
        {
            // Returns true when any one of the requested types is found.
            int n = 0;
            if ((dt & TextDataTypes.Url) == TextDataTypes.Url)
                if (Regex.IsMatch(text, UrlPattern, RegexOptions.IgnoreCase))
                    ++n;
            if ((dt & TextDataTypes.Email) == TextDataTypes.Email)
                if (Regex.IsMatch(text, @"(\w+)@(\w+)"))
                    ++n;
            // URLs are blanked first so that digits inside links don't count as numbers or phones.
            text = Regex.Replace(text, UrlPattern, " ", RegexOptions.IgnoreCase);
            if ((dt & TextDataTypes.Digit) == TextDataTypes.Digit)
                if (Regex.IsMatch(text, @"\b[0-9]+\b"))
                    ++n;
            if ((dt & TextDataTypes.Number) == TextDataTypes.Number)
                if (Regex.IsMatch(text, @"\b[0-9]{5,20}\b"))
                    ++n;
            if ((dt & TextDataTypes.Phone) == TextDataTypes.Phone)
                if (Regex.IsMatch(text, PhonePattern))
                    ++n;
            return n > 0;
        }

        /// <summary> Not space symbols for regular expression url pattern </summary>
        public static readonly string NoneUrlSimbols = @"\s\t\r\n><";
        /// <summary> Regular expression url pattern </summary>
        public static readonly string UrlPattern = @"((https?|ftp)://|www\.)[^\s\t\r\n><]+" +
            @"|(mailto:\w+)@(\w+)";
        /// <summary> Regular expression phone pattern </summary>
        public static readonly string PhonePattern = @"\b\d{1,4}-\d{1,4}(-)*\d{1,4}\b";
    }
}
