using HTMLayout;

namespace HtmlViewControl {
	public partial class HtmlView {
		/// <summary>
		/// Takes the body of the document just loaded and listens to the events of its elements.
		/// </summary>
		private void AssignBody() {
			FHtmlBody = FHtmlEngine.Root.Select("body");
			FHtmlBody.onControlEvent += htmlBody_onControlEvent;
			FHtmlBody.onKey += htmlBody_onKey;
			FHtmlBody.onScroll += htmlBody_onScroll;
			FHtmlBody.onMouse += htmlBody_onMouse;
		}
	}
}
