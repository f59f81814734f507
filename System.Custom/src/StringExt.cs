using System.Linq;
using System.Windows.Forms;

namespace System.Custom
{
    public static class StringExt
    {
        /// <summary>
        /// Returns the pixel width difference, which is positive when s1 renders wider.
        /// </summary>
        public static int CompareWidth(string s1, string s2, System.Drawing.Font font)
        {
            var sz1 = TextRenderer.MeasureText(s1, font);
            var sz2 = TextRenderer.MeasureText(s2, font);
            return sz1.Width - sz2.Width;
        }

        /// <summary>
        /// ("a","b") with "," gives "a,b". Empty items keep their separators, so ("","") gives ",".
        /// </summary>
        public static string Join(this Collections.Generic.IEnumerable<string> array, string separator)
        {
            var s = "";
            foreach (var e in array)
                s += e + separator;
            if ((s.Length > 0) && (separator.Length > 0))
                s = s.Remove(s.Length - separator.Length);
            return s;
        }

        public static string JoinEnum(string separator, params Enum[] values)
        {
            return StringExt.Join(from p in values select p.ToString(), separator);
        }

        public static string TrimIgnoreNull(this string s)
        {
            return s == null ? "" : s.Trim();
        }
        public static bool EqualsIgnoreNull(this string s, string str)
        {
            // s must not be null. A null str compares as "".
            return s.Equals(str == null ? "" : str);
        }

        public static string SubstrAfter(this string s, string delimeter)
        {
            if (s == null) return "";
            if (!s.Contains(delimeter)) return "";
            // Returns the text after the first delimiter, or "" when the delimiter is absent.
            return s.Substr(s.IndexOf(delimeter) + delimeter.Length, s.Length);
        }

        public static string SubstrBefore(this string s, string delimeter)
        {
            if (s == null) return "";
            // When the delimiter is absent, IndexOf gives -1, which Substr treats as "to the end".
            // So "ab" returns "ab", while "a=b" with "=" returns "a".
            return s.Substr(0, s.IndexOf(delimeter));
        }

        public static string SubstrAfterLast(this string s, string delimeter)
        {
            if (s == null) return "";
            if (!s.Contains(delimeter)) return "";
            return s.Substr(s.LastIndexOf(delimeter) + delimeter.Length, s.Length);
        }

        public static string SubstrBeforeLast(this string s, string delimeter)
        {
            if (s == null) return "";
            return s.Substr(0, s.LastIndexOf(delimeter));
        }

        /// <summary>
        /// Clamps instead of throwing. A negative length means "to the end", and ("hello", 3, 10)
        /// gives "lo".
        /// </summary>
        public static string Substr(this string s, int startIndex, int length)
        {
            if (s == null) return "";
            if (length < 0) length = s.Length;
            if (startIndex < 0) startIndex = 0;
            if (startIndex >= s.Length) return "";
            return s.Substring(startIndex, startIndex + length < s.Length ? length
                : s.Length - startIndex);
        }

    }
}
