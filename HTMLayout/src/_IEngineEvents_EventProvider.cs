/*
 * Connects .NET handlers for three engine events to a COM object's outgoing engine-event interface
 * through a connection point. It uses the same lifecycle as the element-event provider: the
 * constructor keeps the container, and the first add_ runs Init. Each add_ advises a new sink
 * helper and records its cookie. Each remove_ unadvises one matching helper, and removing the last
 * one releases the connection point so a later add_ initialises again.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace HTMLayout
{
    [ComVisible(false)]
    internal sealed partial class _IEngineEvents_EventProvider : _IEngineEvents_Event, IDisposable
    {
        // Private fields...        
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one engine sink helper per subscription across the three events, each with its
        /// Advise cookie and one delegate. The list is null before the first add_ and after the
        /// last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Holds the connection point; null means the next add_ must call Init first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        // Initializes the event provider and locates the connection point.
        private void Init()
        {
            IConnectionPoint pCP = null;
            // Selects the outgoing engine-event interface from 16 bytes in the Guid(byte[])
            // layout. Any change asks the container for a different interface.
            Guid guid = new Guid(new byte[] { 27, 202, 204, 169, 27, 78, 224, 74, 128, 4, 221, 129, 132, 186, 143, 218 });
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Under the instance lock, it initialises on first use, then advises a new helper that
        /// carries only this document-complete handler and its cookie. Repeated adds create
        /// separate subscriptions.
        /// </summary>
        public void add_DocumentComplete(_IEngineEvents_DocumentCompleteEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IEngineEvents_SinkHelper helper = new _IEngineEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_DocumentCompleteDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes the first helper whose document-complete delegate equals the handler and
        /// unadvises its cookie. Helpers for other events are skipped because that slot is null,
        /// and with no match nothing changes.
        /// </summary>
        public void remove_DocumentComplete(_IEngineEvents_DocumentCompleteEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IEngineEvents_SinkHelper helper = (_IEngineEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_DocumentCompleteDelegate != null && helper.m_DocumentCompleteDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // The count was taken before RemoveAt, so 1 means no helpers of any
                            // event remain. For example, if one DataDelivered helper is still
                            // listed, the count here is 2 and the connection point stays.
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
        /// Follows add_DocumentComplete, but stores the handler in the document-loaded slot.
        /// </summary>
        public void add_DocumentLoaded(_IEngineEvents_DocumentLoadedEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IEngineEvents_SinkHelper helper = new _IEngineEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_DocumentLoadedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_DocumentComplete, but matches on the document-loaded slot, with the same
        /// release of the connection point when the shared list empties.
        /// </summary>
        public void remove_DocumentLoaded(_IEngineEvents_DocumentLoadedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IEngineEvents_SinkHelper helper = (_IEngineEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_DocumentLoadedDelegate != null && helper.m_DocumentLoadedDelegate.Equals(handler))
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
        /// Follows add_DocumentComplete, but stores the handler in the data-delivered slot.
        /// </summary>
        public void add_DataDelivered(_IEngineEvents_DataDeliveredEventHandler handler)
        {
            lock (this)
            {
                int dwCookie = 0;
                if (m_ConnectionPoint == null) Init();
                _IEngineEvents_SinkHelper helper = new _IEngineEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_DataDeliveredDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Follows remove_DocumentComplete, but matches on the data-delivered slot. Only the first
        /// equal helper is removed per call.
        /// </summary>
        public void remove_DataDelivered(_IEngineEvents_DataDeliveredEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;                  
                    for (int i = 0; i < helperCount; ++i)
                    {
                        _IEngineEvents_SinkHelper helper = (_IEngineEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_DataDeliveredDelegate != null && helper.m_DataDeliveredDelegate.Equals(handler))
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
        event _IEngineEvents_DocumentCompleteEventHandler _IEngineEvents_Event.DocumentComplete { add { add_DocumentComplete(value); } remove { remove_DocumentComplete(value); } }
        event _IEngineEvents_DocumentLoadedEventHandler _IEngineEvents_Event.DocumentLoaded { add { add_DocumentLoaded(value); } remove { remove_DocumentLoaded(value); } }
        event _IEngineEvents_DataDeliveredEventHandler _IEngineEvents_Event.DataDelivered { add { add_DataDelivered(value); } remove { remove_DataDelivered(value); } }
        /// <summary>
        /// Throws InvalidCastException unless the parent implements IConnectionPointContainer.
        /// Lookup of the connection point is deferred to the first add_.
        /// </summary>
        public _IEngineEvents_EventProvider(object parent)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)parent;
        }

        #region IDisposable Members

        /// <summary>
        /// Invokes object's non-public Finalize on this instance by reflection, then suppresses
        /// later finalization by the garbage collector.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
