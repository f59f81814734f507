/*
 * Hosts a chat conversation as a media session whose visual part is a docked ChatControl, created
 * once and detached on cleanup. Its caption joins an optional subject, the recipient names and a
 * label chosen by subtype. MessageTemplateParts cuts a template into caption, content and close
 * sections around [CAPTION], [CONTENT] and [CLOSE] markers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreTypes;
using System.Windows.Forms;
using System.Custom;
using System.Xml.Linq;

namespace MainModule
{
	public class ChatSession : MediaSession
	{
		public ChatSession(Account account, User owner, IEnumerable<User> users, ServiceSession hostingSession, SessionVisibility visibility, SessionSubtype subtype) : base(account, owner, users, hostingSession, visibility, subtype)
		{
			// Both constructors build the control here, so ChatControl is non-null once
			// construction ends.
			InitializeMedia();
		}

		public ChatSession(Account account, XElement xData, IEnumerable<User> users) : base(account, xData, users)
		{
			InitializeMedia();
		}

		public override void CleanupMedia()
		{
			// Unhooks the session from the control before its view is cleared and the base cleanup
			// runs.
			ChatControl.Session = null;
			ChatControl.ClearView();
			base.CleanupMedia();
		}

		public override void InitializeMedia()
		{
			// Guard keeps a repeated call from replacing an existing visualizer.
			if(FVisualizer != null)
				return;

			FVisualizer = new ChatControl(FCommunicator, this);
			(FVisualizer as ChatControl).Dock = DockStyle.Fill;
		}

		public ChatControl ChatControl
		{
			get
			{
				return FVisualizer as ChatControl;
			}
		}

		public override string Caption
		{
			get
			{
				var kind = "";
				var recs = RecipientsNames;
				if(recs.Length == 0)
					recs = "No Recipients";
				// A subject "Plan" with recipients "Ann" in a personal session gives "Plan - Ann -
				// " plus the personal-chat label.
				var subject = String.IsNullOrEmpty(FSubject) ? "" : FSubject + " - ";
				// Subtypes without a case add no label.
				switch(FSubtype)
				{
				case SessionSubtype.Personal:
					kind = " - " + MainModule.Properties.Resources.S_Personal_chat;
					break;
				case SessionSubtype.Conference:
					kind = " - " + MainModule.Properties.Resources.S_Chat_conference;
					break;
				case SessionSubtype.Multicast:
					kind = " - " + MainModule.Properties.Resources.S_Multicast_message_session;
					break;
				}
				return subject + recs + kind;
			}
		}

		public void Show(bool history)
		{
			if(history)
				ChatControl.ShowHistoryPage(-1, false, true);
			else
				ChatControl.ShowLog(null, 0);
		}
	}

	class MessageTemplateParts
	{
		private string[] parts;

		internal MessageTemplateParts(string template)
		{
			Parse(template);
		}

		internal void Parse(string template)
		{
			// The array is allocated once and overwritten on each later Parse call.
			if(parts == null)
				parts = new string[3];
			// Caption is the trimmed text between [CAPTION] and [CONTENT], and Close is everything
			// after [CLOSE].
			parts[0] = template.SubstrAfter("[CAPTION]").SubstrBefore("[CONTENT]").Trim();
			parts[1] = template.SubstrAfter("[CONTENT]").SubstrBefore("[CLOSE]").Trim();
			parts[2] = template.SubstrAfter("[CLOSE]").Trim();
		}

		internal string Caption
		{
			get
			{
				return parts[0];
			}
		}

		internal string Content
		{
			get
			{
				return parts[1];
			}
		}

		internal string Close
		{
			get
			{
				return parts[2];
			}
		}
	}
}
