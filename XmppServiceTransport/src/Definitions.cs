/*
 * Declares two enums: the subscription actions, and the lowercase field keys the XMPP transport
 * uses for search and user data.
 */
namespace XmppServiceTransport {
  using CoreTypes;

  public enum SubscriptionAction {
    None,
    Auto,
    Deny,
    Repair,
    Remove,
    Subscribe,
    Unsubscribe
  }

  public enum XmppServiceFields {
    search,
    unknown, jid, user, username,
    fn, name, first, middle, last,
    nick, nickname,
    bday,
    ctry, locality, email,
    orgname, orgunit
  }
}
