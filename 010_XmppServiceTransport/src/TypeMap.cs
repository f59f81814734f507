using XmppServiceTransport;

using CoreTypes;
using XmppStatus = CydeRix.StatusEnum;

namespace XmppServiceTransport {
    internal static class TypeMap {
        /// <summary>
        /// Offline and Invisible both become XMPP invisible, so an Offline status read back through
        /// the reverse mapping returns Invisible.
        /// </summary>
        internal static XmppStatus MarshalStatus(CoreTypes.StatusCodes status) {
            switch (status) {
                case StatusCodes.Available:
                    return XmppStatus.XMPP_STATUS_AVAILABLE;
                case StatusCodes.AwayOfWork:
                    return XmppStatus.XMPP_STATUS_AWAY_OF_WORK;
                case StatusCodes.Offline:
                    return XmppStatus.XMPP_STATUS_INVISIBLE;
                case StatusCodes.Invisible:
                    return XmppStatus.XMPP_STATUS_INVISIBLE;
                case StatusCodes.DoNotDisturb:
                    return XmppStatus.XMPP_STATUS_DND;
                // Any status without an XMPP counterpart is sent as unspecified.
                default:
                    return XmppStatus.XMPP_STATUS_UNSPECIFIED;
            }
        }

        /// <summary>
        /// Several XMPP states collapse into one client state: chatty counts as Available, extended
        /// away counts as DoNotDisturb rather than AwayOfWork.
        /// </summary>
        internal static StatusCodes MarshalStatus(XmppStatus xmppStatus) {
            switch (xmppStatus) {
                case XmppStatus.XMPP_STATUS_AVAILABLE:
                case XmppStatus.XMPP_STATUS_CHATTY:
                    return StatusCodes.Available;
                case XmppStatus.XMPP_STATUS_AWAY_OF_WORK:
                    return StatusCodes.AwayOfWork;
                case XmppStatus.XMPP_STATUS_INVISIBLE:
                    return StatusCodes.Invisible;
                case XmppStatus.XMPP_STATUS_EXTENDED_AWAY:
                case XmppStatus.XMPP_STATUS_DND:
                    return StatusCodes.DoNotDisturb;
                // Any state not listed here reports NotSupported.
                default:
                    return StatusCodes.NotSupported;
            }

        }
    }

}
