/*
 * Checks HtmlView's building of HTML, its lookup by id and selector, and its text search with a
 * highlight. Texts reads each element's Value into a list, so element sets can be compared as
 * strings.
 */
using System.Collections.Generic;
using HTMLayout;
using HtmlViewControl;
using Xunit;

namespace Tests
{
    // HtmlView through the plain stand-in renderer (stubs/HTMLayout); needs DISPLAY.
    public class HtmlViewTests
    {
        static List<string> Texts(Elements elements)
        {
            var texts = new List<string>();
            foreach (Element e in elements) texts.Add((string)e.Value);
            return texts;
        }

        [Fact]
        public void AddsIntoBodyAndIdAndSelectsByClass()
        {
            var view = new HtmlView();
            view.LoadHtml("", "");
            view.AddHtml(null, "<div id=\"log\"><p class=\"e\">first</p></div>", false);
            view.AddHtml("log", "<p class=\"e\">second</p><p>other</p>", true);
            // Value joins the text of all descendants: the first paragraph plus the two added into
            // "log" give "firstsecondother".
            Assert.Equal("firstsecondother", view.GetElementById("log").Value);
            Assert.Equal(new[] { "first", "second" }, Texts(view.SelectElements("p.e")));
        }

        [Fact]
        public void FindsForwardAndBackWithCapitalsKeepingText()
        {
            var view = new HtmlView();
            view.LoadHtml("<html><body><span class=\"text\">a &lt; ALPHA</span><span class=\"text\">Alpha</span>" +
                "<span class=\"text\">alpha</span></body></html>", "");
            // The second forward find lands on "Alpha" in the second span, so the first one
            // matched "ALPHA" regardless of case. FindPrev then steps back to it.
            view.FindText("Alpha", "span.text", true);
            view.FindText("Alpha", "span.text", true);
            Assert.Equal(new[] { "Alpha" }, Texts(view.SelectElements(".current-found-selection")));
            view.FindPrev();
            Assert.Equal(new[] { "ALPHA" }, Texts(view.SelectElements(".current-found-selection")));
            // Highlighting leaves the span's text unchanged, including the "<" decoded from &lt;.
            Assert.Equal("a < ALPHA", Texts(view.SelectElements("span.text"))[0]);
        }
    }
}
