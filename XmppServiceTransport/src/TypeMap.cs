/*
 * Converts presence status between the application's StatusCodes and the XMPP driver's StatusEnum,
 * in both directions. The two overloads are not inverses: several values collapse into one, so a
 * round trip can change the status.
 */
using XmppServiceTransport;

using CoreTypes;
using XmppStatus = CydeRix.StatusEnum;

namespace XmppServiceTransport {
    internal static class TypeMap {
        internal static XmppStatus MarshalStatus(CoreTypes.StatusCodes status) {
            switch (status) {
                case StatusCodes.Online:
                    return XmppStatus.Online;
                case StatusCodes.SeemsAway:
                    return XmppStatus.Away;
                case StatusCodes.Offline:
                    // Offline goes out as Invisible, so converting it back yields Invisible rather
                    // than Offline.
                    return XmppStatus.Invisible;
                case StatusCodes.Invisible:
                    return XmppStatus.Invisible;
                case StatusCodes.NotAvailable:
                    return XmppStatus.DoNotDisturb;
                // Any status without an XMPP counterpart, such as Phantom, is sent as Online.
                default:
                    return XmppStatus.Online;
            }
        }

        internal static StatusCodes MarshalStatus(XmppStatus xmppStatus) {
            switch (xmppStatus) {
                case XmppStatus.Online:
                case XmppStatus.Chat:
                    return StatusCodes.Online;
                case XmppStatus.Away:
                    return StatusCodes.SeemsAway;
                case XmppStatus.Invisible:
                    return StatusCodes.Invisible;
                // Extended away and do-not-disturb both become NotAvailable, which is sent back
                // out as DoNotDisturb.
                case XmppStatus.ExtendedAway:
                case XmppStatus.DoNotDisturb:
                    return StatusCodes.NotAvailable;
                case XmppStatus.Offline:
                    return StatusCodes.Offline;
                // Driver values not listed here come back as NotSupported instead of raising an
                // error.
                default:
                    return StatusCodes.NotSupported;
            }

        }
    }

}
