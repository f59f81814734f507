using System;
using CoreTypes;

namespace MainModule
{
    /// <summary> The view of a chat session: its message log and the box to write in. </summary>
    public class ChatControl : SessionVisualizer
    {
        public ChatControl(IBaseCommunicator communicator, ChatSession session) : base(communicator)
        {
            Session = session;
        }

        public void ShowHistoryPage(int page, bool fromEnd, bool scroll)
        {
        }

        public void ShowLog(string log, int count)
        {
        }
    }
}
