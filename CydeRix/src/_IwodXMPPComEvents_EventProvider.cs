/*
 * Bridges one COM connection point to .NET-style add and remove handler methods for a set of
 * events. The constructor only stores the source's connection-point container. The first add_ call
 * runs Init, which finds the connection point and creates the list of sink helpers. Each add_ call
 * advises one new sink helper holding that delegate and keeps its cookie. Each remove_ call finds
 * the first helper with an equal delegate of its kind, unadvises it by cookie and releases the
 * connection point when the last helper goes.
 */
namespace CydeRix
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal sealed partial class _IwodXMPPComEvents_EventProvider : _IwodXMPPComEvents_Event, IDisposable
    {
        /// <summary>
        /// Holds the advised sink helpers, one per added delegate, in the order they were added. It
        /// is null before the first add_ and again after the last removal. Only the add_ methods
        /// insert into it, and they insert only _IwodXMPPComEvents_SinkHelper instances, so the
        /// remove_ methods cast each element without checking.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Set by Init and non-null exactly while m_aEventSinkHelpers is non-null, since Init sets
        /// both and the last removal clears both. The add_ methods test this field to decide
        /// whether Init must run; the remove_ methods test the list instead.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Kept for the object's lifetime and read only in Init, so the connection point can be
        /// looked up again after an earlier one was released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Casts the source to IConnectionPointContainer. For a COM object this cast queries the
        /// interface and throws InvalidCastException if it is missing, so a wrong source fails here
        /// rather than at the first add_. No connection point is looked up until an add_ call needs
        /// one.
        /// </summary>
        public _IwodXMPPComEvents_EventProvider(object pCPC)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) pCPC;
        }

        /// <summary>
        /// Registers a ChatRoomData handler. Trace of the first call on a new provider:
        /// m_ConnectionPoint is null, so Init finds the point and makes an empty list. Advise then
        /// returns a cookie, say 1, which is stored on the helper, and the list becomes [helper].
        /// Later add_ calls skip Init and only append.
        /// </summary>
        public void add_ChatRoomData(_IwodXMPPComEvents_ChatRoomDataEventHandler Delegate)
        {
            // Locking on this instance serialises every add_ and remove_ method. Two threads
            // therefore cannot both see a null connection point and run Init twice, and no append
            // can happen while a removal walks the list.
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise runs before the helper is listed. If it throws, the finally still exits
                // the monitor and this helper is never stored, so every listed helper has a cookie
                // from a successful Advise.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ChatRoomDataDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Fills m_ChatRoomListDoneDelegate instead of the ChatRoomData field. Every added handler
        /// gets its own helper and its own Advise. Three handlers of any kinds therefore mean three
        /// sinks on the connection point and three list entries, not one shared sink.
        /// </summary>
        public void add_ChatRoomListDone(_IwodXMPPComEvents_ChatRoomListDoneEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                // The out cookie is the key the connection point expects in Unadvise, so it is
                // kept on the helper for the matching remove_ call.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ChatRoomListDoneDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adding the same Connected delegate twice advises two sinks. Because remove_Connected
        /// stops after its first match, it must then be called twice to detach both.
        /// </summary>
        public void add_Connected(_IwodXMPPComEvents_ConnectedEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                // Init runs only while no connection point is held. That is the case before the
                // first add_ and again after a remove_ released the point; in the second case a
                // fresh list replaces the nulled one.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ConnectedDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a ContactAuthRequest handler and sets no other delegate field on its helper.
        /// Each remove_ method skips helpers whose field for its own event is null, so helpers made
        /// for other events are not candidates there.
        /// </summary>
        public void add_ContactAuthRequest(_IwodXMPPComEvents_ContactAuthRequestEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ContactAuthRequestDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                // Monitor.Exit sits in finally so that an exception from Init or Advise does not
                // leave the instance locked and block every later add_ or remove_ call.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a ContactList handler. The helper is appended, so list order follows
        /// registration order. Removal searches from index 0, so of two equal ContactList delegates
        /// the earlier registration is detached first.
        /// </summary>
        public void add_ContactList(_IwodXMPPComEvents_ContactListEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // A new helper per call keeps cookies one-to-one with delegates. Sharing one
                // helper would tie several delegates to one cookie, and a single Unadvise would
                // detach them all together.
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ContactListDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example of mixed use: after add_Connected and then this call, the list holds two
        /// helpers, each with one delegate set by its add_ and its own cookie. This call skips Init
        /// because the first call already set the connection point.
        /// </summary>
        public void add_ContactSearchDone(_IwodXMPPComEvents_ContactSearchDoneEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                // Both the cookie and the delegate are set before the helper is appended, so any
                // helper found in the list carries both.
                helper.m_ContactSearchDoneDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Trace with two prior handlers: the list count is 2, so Init is skipped and Advise
        /// returns a new cookie. The list grows to 3, and the connection point then stays held
        /// until all three are removed.
        /// </summary>
        public void add_ContactStatusChange(_IwodXMPPComEvents_ContactStatusChangeEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ContactStatusChangeDelegate = Delegate;
                // Appending only after Advise keeps the list length equal to the number of sinks
                // this provider has advised and not yet unadvised.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a Disconnected handler through its own sink, which stays advised until a
        /// remove_Disconnected call with an equal delegate unadvises it.
        /// </summary>
        public void add_Disconnected(_IwodXMPPComEvents_DisconnectedEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // If FindConnectionPoint inside Init throws, m_ConnectionPoint stays null and
                    // the exception leaves before any helper is created. The next add_ call then
                    // simply tries Init again.
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_DisconnectedDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an Error handler. The delegate is stored on the helper without inspection and
        /// is later compared with Equals in remove_Error.
        /// </summary>
        public void add_Error(_IwodXMPPComEvents_ErrorEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                // Each call advises exactly once. Nothing here compares against existing helpers,
                // so duplicate registrations are not merged.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ErrorDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Uses the same lazy Init, Advise, cookie and append steps as the other add_ methods. Only
        /// the helper field differs, and it must be the field that remove_FileTransferEnd searches.
        /// </summary>
        public void add_FileTransferEnd(_IwodXMPPComEvents_FileTransferEndEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                // A cookie is meaningful only to the connection point that issued it. After a
                // release and a new Init, the old cookies are gone together with the discarded
                // list that held their helpers.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_FileTransferEndDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example with add_FileTransferStart followed by this call: the list holds two helpers
        /// with different cookies. Removing the progress handler later unadvises only its own sink,
        /// and the start handler's sink stays advised.
        /// </summary>
        public void add_FileTransferProgress(_IwodXMPPComEvents_FileTransferProgressEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_FileTransferProgressDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The lock is held across Init, Advise and the append, so other threads see these three
        /// steps as one.
        /// </summary>
        public void add_FileTransferStart(_IwodXMPPComEvents_FileTransferStartEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                // This is the field that remove_FileTransferStart compares. Writing a different
                // field here would leave the handler unreachable by that method.
                helper.m_FileTransferStartDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a HostCertificate handler on a new sink helper and stores the Advise cookie.
        /// remove_HostCertificate uses that cookie to detach exactly this sink.
        /// </summary>
        public void add_HostCertificate(_IwodXMPPComEvents_HostCertificateEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise receives the helper object itself, so by the COM connection-point
                // contract the source keeps a reference to it until Unadvise, separately from this
                // list.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_HostCertificateDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Init runs first if this is the first registration since construction, or since the last
        /// handler of any kind was removed; in either case a new list is created.
        /// </summary>
        public void add_IncomingMessage(_IwodXMPPComEvents_IncomingMessageEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_IncomingMessageDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an IncomingNotification handler with one helper and one Advise per call,
        /// keeping the helper's cookie for the later Unadvise.
        /// </summary>
        public void add_IncomingNotification(_IwodXMPPComEvents_IncomingNotificationEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_IncomingNotificationDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The same delegate can later be passed to remove_Pong, which finds it by delegate
        /// equality rather than by a reference to the helper.
        /// </summary>
        public void add_Pong(_IwodXMPPComEvents_PongEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_PongDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The list is shared by all event kinds. This helper therefore also counts toward the
        /// total that decides when a remove_ call releases the connection point.
        /// </summary>
        public void add_PreTranslateCommand(_IwodXMPPComEvents_PreTranslateCommandEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_PreTranslateCommandDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a PreTranslateReply handler. The delegate is set on the helper after Advise,
        /// while the lock is still held.
        /// </summary>
        public void add_PreTranslateReply(_IwodXMPPComEvents_PreTranslateReplyEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_PreTranslateReplyDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example: on an empty provider this call makes the list [PrivateData helper]. A later
        /// remove_PrivateData with an equal delegate then sees count 1 and releases the connection
        /// point.
        /// </summary>
        public void add_PrivateData(_IwodXMPPComEvents_PrivateDataEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_PrivateDataDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a ServiceRegister handler by advising one new sink and appending it with its
        /// cookie.
        /// </summary>
        public void add_ServiceRegister(_IwodXMPPComEvents_ServiceRegisterEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ServiceRegisterDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// As in every add_ method, the null test on m_ConnectionPoint decides whether Init runs.
        /// It relies on m_aEventSinkHelpers being non-null whenever the point is set.
        /// </summary>
        public void add_ServiceStatusChange(_IwodXMPPComEvents_ServiceStatusChangeEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_ServiceStatusChangeDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a StateChange handler on its own sink. The helper is appended only once Advise
        /// has returned a cookie.
        /// </summary>
        public void add_StateChange(_IwodXMPPComEvents_StateChangeEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_StateChangeDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// There is no per-event limit, so repeated calls keep adding one sink and one list entry
        /// each.
        /// </summary>
        public void add_UnhandledIQ(_IwodXMPPComEvents_UnhandledIQEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_UnhandledIQDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a VCardDetails handler. All add_ methods in this class differ only in the
        /// handler type and the helper field they fill.
        /// </summary>
        public void add_VCardDetails(_IwodXMPPComEvents_VCardDetailsEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IwodXMPPComEvents_SinkHelper helper = new _IwodXMPPComEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                helper.m_VCardDetailsDelegate = Delegate;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Calls Release, the finalizer's work, then SuppressFinalize, so the garbage collector does not run
        /// the finalizer a second time for this instance. The order matters: suppressing first and
        /// then throwing inside Finalize would leave no later finalizer run.
        /// </summary>
        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list.
        /// Callers run it only under the monitor and only when m_ConnectionPoint is null. It
        /// replaces the list unconditionally, so running it while helpers exist would drop their
        /// cookies while their sinks stay advised.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP = null;
            // Identifies the outgoing interface whose connection point is requested. Advise on
            // that point hands each sink helper to the source, so this ID must stay in step with
            // the interface the helpers implement.
            Guid riid = new Guid(new byte[] { 0xf5, 0xb8, 0x66, 0x74, 0xed, 0x80, 0x89, 0x41, 0x8b, 0x6c, 0xb9, 0xa3, 0x2c, 0xc4, 0x67, 0x9f });
            // A COM failure from FindConnectionPoint surfaces as an exception before either field
            // is assigned.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out pCP);
            this.m_ConnectionPoint = pCP;
            // The list is created after the lookup, so when the lookup throws the list stays null,
            // matching the null connection point.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Detaches the first ChatRoomData helper whose delegate equals the argument. Nothing
        /// changes when no handler was added (the list is null) or when no helper matches. Delegate
        /// equality compares target and method, so a newly created delegate for the same method on
        /// the same object still matches.
        /// </summary>
        public void remove_ChatRoomData(_IwodXMPPComEvents_ChatRoomDataEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is read before removal, and the loop breaks right after RemoveAt, so
                    // shifted indices are never read. count also gives the list size before this
                    // removal for the release test below.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ChatRoomDataDelegate != null) && helper.m_ChatRoomDataDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie saved by add_ChatRoomData, so it detaches
                            // only this sink.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before RemoveAt, so count <= 1 means the list is
                            // now empty. Example: with one handler, count is 1 and the point is
                            // released; with two handlers, count is 2, one remains and the point
                            // stays.
                            if (count <= 1)
                            {
                                // ReleaseComObject drops this wrapper's reference to the
                                // connection point. The fields are then nulled so that the next
                                // add_ call runs Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Runs the same search as remove_ChatRoomData over m_ChatRoomListDoneDelegate. Helpers
        /// made by other add_ methods never had this field set by them, so only ChatRoomListDone
        /// registrations can match even though all kinds share one list.
        /// </summary>
        public void remove_ChatRoomListDone(_IwodXMPPComEvents_ChatRoomListDoneEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ChatRoomListDoneDelegate != null) && helper.m_ChatRoomListDoneDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise runs under the lock, so a concurrent add_ cannot append
                            // while this entry and its sink are being taken out.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Trace with helpers [Connected A, Error B]: remove_Connected(A) reads count 2, matches
        /// index 0, removes it and unadvises A's cookie. Because count 2 is above 1, the connection
        /// point stays for B.
        /// </summary>
        public void remove_Connected(_IwodXMPPComEvents_ConnectedEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ConnectedDelegate != null) && helper.m_ConnectedDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Breaking after one match means a delegate added twice keeps one
                            // registration after a single call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one ContactAuthRequest registration. The loop bound is the count at entry; the
        /// list changes only once, and break follows immediately.
        /// </summary>
        public void remove_ContactAuthRequest(_IwodXMPPComEvents_ContactAuthRequestEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ContactAuthRequestDelegate != null) && helper.m_ContactAuthRequestDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // The release test counts handlers of every kind, not only
                            // ContactAuthRequest ones, because all helpers share one connection
                            // point.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the earliest-added ContactList helper equal to the argument. Later duplicates
        /// stay advised until further calls remove them.
        /// </summary>
        public void remove_ContactList(_IwodXMPPComEvents_ContactListEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ContactListDelegate != null) && helper.m_ContactListDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Called before any add_, this only takes and releases the lock, because
        /// m_aEventSinkHelpers is still null.
        /// </summary>
        public void remove_ContactSearchDone(_IwodXMPPComEvents_ContactSearchDoneEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ContactSearchDoneDelegate != null) && helper.m_ContactSearchDoneDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // After the last helper, the list reference is set to null rather than
                            // left empty. This keeps the list and connection point null together
                            // for the Init test in the add_ methods.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one ContactStatusChange registration by delegate equality and unadvises its sink
        /// with the stored cookie.
        /// </summary>
        public void remove_ContactStatusChange(_IwodXMPPComEvents_ContactStatusChangeEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ContactStatusChangeDelegate != null) && helper.m_ContactStatusChangeDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// A delegate that was never added, or was already removed, matches nothing. The loop runs
        /// to count and the method returns with the list and connection point unchanged.
        /// </summary>
        public void remove_Disconnected(_IwodXMPPComEvents_DisconnectedEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_DisconnectedDelegate != null) && helper.m_DisconnectedDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Trace continuing the remove_Connected example, with [Error B] left: remove_Error(B)
        /// reads count 1, matches index 0, removes it and unadvises it. Then count &lt;= 1 releases
        /// the connection point and nulls both fields, so the next add_ call starts over with Init.
        /// </summary>
        public void remove_Error(_IwodXMPPComEvents_ErrorEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ErrorDelegate != null) && helper.m_ErrorDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one FileTransferEnd registration. The monitor is released in finally, so an
        /// exception from Unadvise or ReleaseComObject still unlocks the instance.
        /// </summary>
        public void remove_FileTransferEnd(_IwodXMPPComEvents_FileTransferEndEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_FileTransferEndDelegate != null) && helper.m_FileTransferEndDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example with [Start S, Progress P]: index 0 has no progress delegate from its add_, so
        /// the scan moves to index 1, matches, removes it and unadvises it. count was 2, so the
        /// point stays for S.
        /// </summary>
        public void remove_FileTransferProgress(_IwodXMPPComEvents_FileTransferProgressEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_FileTransferProgressDelegate != null) && helper.m_FileTransferProgressDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one FileTransferStart registration. When it was the only helper of any kind, the
        /// connection point is released as well.
        /// </summary>
        public void remove_FileTransferStart(_IwodXMPPComEvents_FileTransferStartEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_FileTransferStartDelegate != null) && helper.m_FileTransferStartDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first HostCertificate helper whose delegate equals the argument. The null
        /// check comes first, so Equals is called only on a stored delegate.
        /// </summary>
        public void remove_HostCertificate(_IwodXMPPComEvents_HostCertificateEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_HostCertificateDelegate != null) && helper.m_HostCertificateDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matching calls Equals on the stored delegate, so the argument may be a different
        /// delegate instance for the same method and target.
        /// </summary>
        public void remove_IncomingMessage(_IwodXMPPComEvents_IncomingMessageEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_IncomingMessageDelegate != null) && helper.m_IncomingMessageDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one IncomingNotification registration and unadvises its sink; helpers for other
        /// events stay listed and advised.
        /// </summary>
        public void remove_IncomingNotification(_IwodXMPPComEvents_IncomingNotificationEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_IncomingNotificationDelegate != null) && helper.m_IncomingNotificationDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// When the list becomes empty, ReleaseComObject runs before the fields are nulled, so the
        /// wrapper is still referenced when it is released.
        /// </summary>
        public void remove_Pong(_IwodXMPPComEvents_PongEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_PongDelegate != null) && helper.m_PongDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast on each element holds because only the add_ methods insert into the list, and
        /// each of them adds a sink helper.
        /// </summary>
        public void remove_PreTranslateCommand(_IwodXMPPComEvents_PreTranslateCommandEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_PreTranslateCommandDelegate != null) && helper.m_PreTranslateCommandDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one PreTranslateReply registration. The list and connection point are read and
        /// changed only while the monitor on this instance is held.
        /// </summary>
        public void remove_PreTranslateReply(_IwodXMPPComEvents_PreTranslateReplyEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_PreTranslateReplyDelegate != null) && helper.m_PreTranslateReplyDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Completes the add_PrivateData example: with the list [PrivateData helper], count is 1
        /// and the helper matches at index 0. After Unadvise the point is released and both fields
        /// become null.
        /// </summary>
        public void remove_PrivateData(_IwodXMPPComEvents_PrivateDataEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_PrivateDataDelegate != null) && helper.m_PrivateDataDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one ServiceRegister registration, unadvising it with the cookie that
        /// add_ServiceRegister recorded.
        /// </summary>
        public void remove_ServiceRegister(_IwodXMPPComEvents_ServiceRegisterEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ServiceRegisterDelegate != null) && helper.m_ServiceRegisterDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The guard tests m_aEventSinkHelpers rather than m_ConnectionPoint. The two are
        /// equivalent here because they are set and cleared together.
        /// </summary>
        public void remove_ServiceStatusChange(_IwodXMPPComEvents_ServiceStatusChangeEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ServiceStatusChangeDelegate != null) && helper.m_ServiceStatusChangeDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one StateChange registration. For example, with three helpers count is 3, so the
        /// point is kept and two sinks remain advised.
        /// </summary>
        public void remove_StateChange(_IwodXMPPComEvents_StateChangeEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_StateChangeDelegate != null) && helper.m_StateChangeDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one UnhandledIQ registration per call, so repeated adds of the same delegate
        /// need the same number of removes.
        /// </summary>
        public void remove_UnhandledIQ(_IwodXMPPComEvents_UnhandledIQEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_UnhandledIQDelegate != null) && helper.m_UnhandledIQDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one VCardDetails registration. All remove_ methods share this search, unadvise
        /// and release sequence and differ only in the field they compare.
        /// </summary>
        public void remove_VCardDetails(_IwodXMPPComEvents_VCardDetailsEventHandler Delegate)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IwodXMPPComEvents_SinkHelper helper = (_IwodXMPPComEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VCardDetailsDelegate != null) && helper.m_VCardDetailsDelegate.Equals(Delegate))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
