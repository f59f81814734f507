/*
 * Text chat message built on ServiceMessage. It keeps HTML-stripped text, an optional subject and
 * presence status, and a link list that is extracted on first use. It adds its own fields to both
 * persisted forms of the base: binary serialization, through GetObjectData and the matching
 * constructor, and the XML form, where it appends a Content element to the base Message element
 * and reads that element back after the base setter has filled the common fields. Setting Text
 * always drops the cached links, so Links is recomputed from the new text.
 */
using System;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Custom;
using System.Collections.ObjectModel;

namespace CoreTypes
{
    [Serializable]
    public class ChatMessage : ServiceMessage
    {
        private bool FIsRead;
        private string FText;
        private string FSubject;
        private Collection<string> FLinks;
        /// <summary>
        /// Set only by the constructor that takes isSystem; every other constructor leaves it
        /// false.
        /// </summary>
        internal readonly bool IsSystem;

        public ChatMessage()
        {
            // Overrides the NONE action that the implicit base constructor sets while
            // initializing.
            FAction = ServiceActions.TXTMSG;
        }

        public ChatMessage(XElement xMessage)
        {
            // The implicit base constructor runs first; this then reaches the overriding XObject
            // setter below, which parses the shared attributes and the Content child.
            XObject = xMessage;
        }

        public ChatMessage(string text, IMediaSession session)
            :base(session)
        {
            // Assigned through the Text setter, so the stored text is already HTML-stripped; the
            // same holds in the constructors below.
            Text = text;
            FAction = ServiceActions.TXTMSG;
        }

        public ChatMessage(string text, User sender, User recipient, ServiceInfo serviceInfo)
            : base(ServiceActions.TXTMSG, serviceInfo, 0, sender, recipient, 0, null)
        {
            Text = text;
        }

        public ChatMessage(ServiceActions action, string text, User sender, User recipient, ServiceInfo serviceInfo, bool isSystem)
            : base(action, serviceInfo, 0, sender, recipient, 0, null)
        {
            Text = text;
            IsSystem = isSystem;
        }


        /// <summary>
        /// Initializes a new instance of the ChatMessage class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
    	protected ChatMessage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Walking the entries means an entry the writer left out (Subject and Status are
            // written only when non-null) just leaves its field unset instead of failing.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Name == "Text")
                    Text = (string)enumerator.Value;
                else if (enumerator.Name == "Subject")
                    FSubject = enumerator.Value.ToString();
                else if (enumerator.Name == "Status")
                    Status = (Status?)info.GetValue("Status", typeof(Status?));
            }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object
        /// </summary>
        /// <param name="info">The target SerializationInfo to populate.</param>
        /// <param name="context">The destination context of the serialization.</param>
    	[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Text", Text);
            if (Status != null) info.AddValue("Status", Status);
            if (FSubject != null) info.AddValue("Subject", FSubject);
        }

        public bool IsRead
        {
            get { return FIsRead; }
        }

        public string Subject
        {
            get { return FSubject; }
            set { FSubject = value; }
        }

        public string PlainText
        {
            // Never null, even when no text was ever set, as after the parameterless constructor.
            get { return FText ?? ""; }
        }

        public override string Text
        {
            get { return FText; }
            set
            {
                // Null is stored as an empty string; any other text passes through
                // TextSvc.RemoveHtml before it is stored.
                FText = value == null ? "" : TextSvc.RemoveHtml(value);

                // clear links
                if (FLinks != null)
                {
                    FLinks.Clear();
                    FLinks = null;
                }
            }
        }

        public Status? Status { get; set; }

        public Collection<string> Links
        {
            get
            {
                // Computed once from the current text and cached until the Text setter discards
                // it.
                if (FLinks == null)
                    FLinks = Utils.ExtractLinks(Text);
                return FLinks;
            }
        }

        public override XElement XObject
        {
            get
            {
                XElement xMsg = new XElement("Content");
                // Subject is null when unset, and SetAttributeValue with a null value writes no
                // attribute.
                xMsg.SetAttributeValue("Type", FContentType);
                xMsg.SetAttributeValue("Subject", Subject);
                xMsg.SetValue(PlainText);

                // The base getter builds the Message element with the shared attributes; the
                // Content child is appended to it.
                var result = base.XObject;
                result.Add(xMsg);

                return result;
            }
            protected internal set
            {
                // The base setter reinitializes the message and reads the Message attributes; the
                // Content child is handled afterwards.
                base.XObject = value;

                XElement xMsg = value.Element("Content");
                if (xMsg != null)
                {
                    XAttribute xType = xMsg.Attribute("Type");

                    // A missing Type means plain text; the name is matched ignoring case, so
                    // "richtext" also parses, while an unknown name makes Enum.Parse throw.
                    FContentType = xType == null ? ContentType.Text : (ContentType)
                        Enum.Parse(typeof(ContentType), (string)xType, true);
                    FSubject = (string)xMsg.Attribute("Subject");

                    // Other content types keep the subject and type but leave Text untouched.
                    if (FContentType == ContentType.Text || FContentType == ContentType.RichText)
                        Text = (string)xMsg;
                }

            }
        }


        public override string ToString()
        {
            // Ends with CRLF; a message without text still gives the header followed by " - ".
            return Header + " - " + PlainText + "\r\n";
        }
    }
}
