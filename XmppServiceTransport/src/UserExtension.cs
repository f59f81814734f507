/*
 * Flags a user as Gtalk when the identifier contains a Gmail or Googlemail domain; the match is
 * case-sensitive.
 */
using System;

namespace XmppServiceTransport {
    using CoreTypes;
    
    public static class UserExtension {
        public static bool IsGtalk(this User user) {
            return user.Identifier.Contains("@gmail.com") || user.Identifier.Contains("@googlemail.com");
        }
    }
}
