/*
 * Connects .NET event handlers to a COM object's outgoing element-event interface through the
 * standard connection-point mechanism. The constructor keeps the parent as an
 * IConnectionPointContainer. The first add_ call runs Init, which looks up the connection point
 * and creates the helper list. Each add_ method creates a sink helper, advises it with the
 * connection point, and records the returned cookie. Each remove_ method finds the matching
 * helper, unadvises it and drops it from the list. When the last helper is removed, the connection
 * point is released and both fields return to null, so a later add_ starts over from Init.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace HTMLayout
{
    [ComVisible(false)]
    internal sealed partial class _IElementEvents_EventProvider : _IElementEvents_Event, IDisposable
    {
        // Private fields...        
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per subscription, across all seven events. Each helper carries the
        /// cookie from its Advise call and a delegate in exactly one event slot. The list is null
        /// before the first add_ and again after the last helper is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Holds the connection point for the outgoing interface. Every add_ method checks it for
        /// null to decide whether Init must run first, and the last removal sets it back to null.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        // Initializes the event provider and locates the connection point.
        private void Init()
        {
            IConnectionPoint pCP = null;
            // Selects which outgoing interface the container is asked for, built from 16 bytes in
            // the layout the Guid(byte[]) constructor expects. Changing any byte asks for a
            // different interface.
            Guid guid = new Guid(new byte[] { 225, 159, 240, 166, 3, 235, 121, 70, 185, 114, 44, 78, 249, 89, 103, 81 });
            // The container returns the connection point for that interface id through the out
            // parameter. The result is stored as is.
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            m_ConnectionPoint = pCP;
            // Starts a new, empty list whenever the connection point is set up. This keeps the
            // list and the connection point created and cleared together.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes a mouse handler. Under the instance lock, it initialises on first use, then
        /// creates a new sink helper for this one handler. Adding the same handler twice creates
        /// two helpers and two COM subscriptions, and each must be removed separately.
        /// </summary>
        public void add_onMouse(_IElementEvents_onMouseEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                // Registers the helper as a sink with the COM source. The cookie it returns is the
                // only key Unadvise accepts later, so it is stored on the helper.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onMouseDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Unsubscribes a mouse handler. It scans the helpers in order and removes only the first
        /// one whose mouse delegate equals the handler; helpers made for other events have a null
        /// mouse slot and are skipped. A null list or an unknown handler leaves the state
        /// unchanged.
        /// </summary>
        public void remove_onMouse(_IElementEvents_onMouseEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // The count is read once, before the loop. Using it as the bound works because
                    // the loop stops at the first RemoveAt.
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onMouseDelegate != null && helper.m_onMouseDelegate.Equals(handler))
                        {
                            // The helper is taken out of the list first, then its cookie is passed
                            // to Unadvise so the source stops calling that sink.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // The count was taken before RemoveAt, so 1 means the list is now
                            // empty. For example, with one helper the count is 1, so after removal
                            // the connection point is released and both fields are nulled. The
                            // count spans all events, so a mouse removal keeps the connection
                            // point while a key handler is still subscribed.
                            if (helperCount == 1) // only one sink
                            {
                                // Releases this wrapper's reference to the COM connection point
                                // before the field is cleared.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after one match, so a handler added twice needs two remove
                            // calls.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows add_onMouse, but stores the handler in the helper's key slot.
        /// </summary>
        public void add_onKey(_IElementEvents_onKeyEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onKeyDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_onMouse, but matches on the helper's key slot.
        /// </summary>
        public void remove_onKey(_IElementEvents_onKeyEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onKeyDelegate != null && helper.m_onKeyDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (helperCount == 1) // only one sink
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows add_onMouse, but stores the handler in the helper's focus slot.
        /// </summary>
        public void add_onFocus(_IElementEvents_onFocusEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onFocusDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_onMouse, but matches on the focus slot. The shared count still decides
        /// whether the connection point is released.
        /// </summary>
        public void remove_onFocus(_IElementEvents_onFocusEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onFocusDelegate != null && helper.m_onFocusDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (helperCount == 1) // only one sink
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows add_onMouse, but stores the handler in the helper's timer slot.
        /// </summary>
        public void add_onTimer(_IElementEvents_onTimerEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onTimerDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_onMouse, but matches on the timer slot.
        /// </summary>
        public void remove_onTimer(_IElementEvents_onTimerEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onTimerDelegate != null && helper.m_onTimerDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (helperCount == 1) // only one sink
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows add_onMouse, but stores the handler in the helper's size slot.
        /// </summary>
        public void add_onSize(_IElementEvents_onSizeEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onSizeDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_onMouse, but matches on the size slot.
        /// </summary>
        public void remove_onSize(_IElementEvents_onSizeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onSizeDelegate != null && helper.m_onSizeDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (helperCount == 1) // only one sink
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows add_onMouse, but stores the handler in the helper's control-event slot.
        /// </summary>
        public void add_onControlEvent(_IElementEvents_onControlEventEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onControlEventDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_onMouse, but matches on the control-event slot.
        /// </summary>
        public void remove_onControlEvent(_IElementEvents_onControlEventEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onControlEventDelegate != null && helper.m_onControlEventDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (helperCount == 1) // only one sink
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows add_onMouse, but stores the handler in the helper's scroll slot.
        /// </summary>
        public void add_onScroll(_IElementEvents_onScrollEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IElementEvents_SinkHelper helper = new _IElementEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_onScrollDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_onMouse, but matches on the scroll slot.
        /// </summary>
        public void remove_onScroll(_IElementEvents_onScrollEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IElementEvents_SinkHelper helper = (_IElementEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_onScrollDelegate != null && helper.m_onScrollDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (helperCount == 1) // only one sink
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        // The interface's events, joined to the add_/remove_ methods above.
        event _IElementEvents_onMouseEventHandler _IElementEvents_Event.onMouse { add { add_onMouse(value); } remove { remove_onMouse(value); } }
        event _IElementEvents_onKeyEventHandler _IElementEvents_Event.onKey { add { add_onKey(value); } remove { remove_onKey(value); } }
        event _IElementEvents_onFocusEventHandler _IElementEvents_Event.onFocus { add { add_onFocus(value); } remove { remove_onFocus(value); } }
        event _IElementEvents_onTimerEventHandler _IElementEvents_Event.onTimer { add { add_onTimer(value); } remove { remove_onTimer(value); } }
        event _IElementEvents_onSizeEventHandler _IElementEvents_Event.onSize { add { add_onSize(value); } remove { remove_onSize(value); } }
        event _IElementEvents_onControlEventEventHandler _IElementEvents_Event.onControlEvent { add { add_onControlEvent(value); } remove { remove_onControlEvent(value); } }
        event _IElementEvents_onScrollEventHandler _IElementEvents_Event.onScroll { add { add_onScroll(value); } remove { remove_onScroll(value); } }
        /// <summary>
        /// Casting the parent throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer. No connection point is looked up until the first add_ call.
        /// </summary>
        public _IElementEvents_EventProvider(object parent)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)parent;
        }

        #region IDisposable Members

        /// <summary>
        /// Calls object's non-public Finalize on this instance through reflection, then tells the
        /// garbage collector not to finalize it again.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
