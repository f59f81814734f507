/*
 * Support types for XMPP sessions: an entry that ties a discovered service to its identity and
 * driver session, and an exception for features the driver lacks.
 */
using System;

namespace XmppServiceTransport {
    using CydeRix;
    using CoreTypes;

    internal class XMPPServiceEntry {
        internal XMPPService Service;
        internal XMPPIdentity Identity;
        internal solmenixXMPPComClass Session;

        public override string ToString() {
            // Service and Identity are dereferenced here, so both must be set before the entry is
            // printed.
            return "Service ID: "+Service.JID+"; Name: "+Identity.Name+"; Category: "+Identity.Category+"; Type: "+Identity.Type;
        }
    }

    /// <summary>
    /// Inside this namespace, an unqualified NotSupportedException resolves to this class rather
    /// than the System one.
    /// </summary>
    internal class NotSupportedException : ServiceOperationException {
      internal static string GetNotSupportedMessage(string feature) {
        return "This feature ('"+feature+"') is not supported by the currently installed XMPP driver.";
      }

      internal NotSupportedException(string feature) : base(ErrorReasonCode.CommunicationFailed, GetNotSupportedMessage(feature)) {}
    }
}
