/*
 * Typing-state chat message: the MSGTYPING action with empty text, not a system message, plus
 * Erased and Paused flags.
 */
using System;
using System.Security.Permissions;

namespace CoreTypes
{
    [Serializable]
    public class TypingNotification : ChatMessage
    {
        /// <summary>
        /// Neither flag is serialized or written to XML by the inherited members.
        /// </summary>
        public bool Erased { get; set; }
        public bool Paused { get; set; }

        public TypingNotification(bool erased, bool paused, User sender, User recipient, ServiceInfo serviceInfo)
            : base(ServiceActions.MSGTYPING, "", sender, recipient, serviceInfo, false)
        {
            Erased = erased;
            Paused = paused;
        }
    }
}
