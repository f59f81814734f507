namespace HTMLayout
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// TypeLibTypeFlags.FHidden hides the class from type-library browsers, and
    /// ClassInterfaceType.None generates no class interface, so COM callers reach the object only
    /// through the _IElementEvents interface it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IElementEvents_SinkHelper : _IElementEvents
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink.
        /// </summary>
        internal _IElementEvents_SinkHelper()
        {
            m_dwCookie = 0;
            this.m_onMouseDelegate = null;
            this.m_onKeyDelegate = null;
            this.m_onFocusDelegate = null;
            this.m_onTimerDelegate = null;
            this.m_onSizeDelegate = null;
            this.m_onControlEventDelegate = null;
            this.m_onScrollDelegate = null;
        }

        public void onMouse(Element sender, int eventType, int x, int y, int buttons, int keys, out bool handled)
        {
            // With no handler attached, handled is reported as false.
            handled = false;
            if (this.m_onMouseDelegate != null)
            {
                // The delegate's out value replaces the false set above, so the handler alone
                // decides what the caller sees.
                this.m_onMouseDelegate(sender, eventType, x, y, buttons, keys, out handled);
                return;
            }
        }

        public void onKey(Element sender, int eventType, int key, int controlKeyState, out bool handled)
        {
            handled = false;
            if (this.m_onKeyDelegate != null)
            {
                this.m_onKeyDelegate(sender, eventType, key, controlKeyState, out handled);
                return;
            }
        }

        public void onFocus(Element sender, int hasFocus, out bool handled)
        {
            handled = false;
            if (this.m_onFocusDelegate != null)
            {
                this.m_onFocusDelegate(sender, hasFocus, out handled);
                return;
            }
        }

        public void onTimer(int timerId, out bool handled)
        {
            handled = false;
            if (this.m_onTimerDelegate != null)
            {
                this.m_onTimerDelegate(timerId, out handled);
                return;
            }
        }

        /// <summary>
        /// Unlike the other element events, size has no handled flag, so nothing is reported back,
        /// and with no delegate the call does nothing.
        /// </summary>
        public void onSize()
        {
            if (this.m_onSizeDelegate != null)
            {
                this.m_onSizeDelegate();
                return;
            }
        }

        public void onControlEvent(Element sender, int eventType, int action, out bool handled)
        {
            handled = false;
            if (this.m_onControlEventDelegate != null)
            {
                this.m_onControlEventDelegate(sender, eventType, action, out handled);
                return;
            }
        }

        public void onScroll(Element sender, int eventType, int pos, bool vertical, out bool handled)
        {
            handled = false;
            if (this.m_onScrollDelegate != null)
            {
                this.m_onScrollDelegate(sender, eventType, pos, vertical, out handled);
                return;
            }
        }

        /// <summary>
        /// A null field means the event is not subscribed: its method then returns at once,
        /// reporting false where it has a handled flag.
        /// </summary>
        public _IElementEvents_onMouseEventHandler m_onMouseDelegate;

        public _IElementEvents_onKeyEventHandler m_onKeyDelegate;

        public _IElementEvents_onFocusEventHandler m_onFocusDelegate;

        public _IElementEvents_onTimerEventHandler m_onTimerDelegate;

        public _IElementEvents_onSizeEventHandler m_onSizeDelegate;

        public _IElementEvents_onControlEventEventHandler m_onControlEventDelegate;

        public _IElementEvents_onScrollEventHandler m_onScrollDelegate;

        /// <summary>
        /// Starts at 0 and is a public field, so code outside the class can store a value in it.
        /// </summary>
        public int m_dwCookie;
    }
    
        /// <summary>
        /// Carries the same COM visibility attributes as the element sink, for the _IEngineEvents
        /// interface.
        /// </summary>
        [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IEngineEvents_SinkHelper : _IEngineEvents
    {
        /// <summary>
        /// Starts with all three delegates null, so every engine event is ignored until a field is
        /// assigned.
        /// </summary>
        internal _IEngineEvents_SinkHelper()
        {
            this.m_DocumentCompleteDelegate = null;
            this.m_DocumentLoadedDelegate = null;
            this.m_DataDeliveredDelegate = null;
            this.m_dwCookie = 0;
        }

        public void DocumentComplete()
        {
            if (this.m_DocumentCompleteDelegate != null)
            {
                this.m_DocumentCompleteDelegate();
                return;
            }
        }

        public void DocumentLoaded()
        {
            if (this.m_DocumentLoadedDelegate != null)
            {
                this.m_DocumentLoadedDelegate();
                return;
            }
        }

        /// <summary>
        /// Because data is passed by ref, the delegate receives the caller's reference rather than
        /// a copy of the byte, together with dataLength.
        /// </summary>
        public void DataDelivered(string uri, int dataType, int status, ref byte data, int dataLength)
        {
            if (this.m_DataDeliveredDelegate != null)
            {
                this.m_DataDeliveredDelegate(uri, dataType, status, ref data, dataLength);
                return;
            }
        }

        /// <summary>
        /// Unlike the element events, none of these delegates returns a handled flag, so the engine
        /// learns nothing back from them.
        /// </summary>
        public _IEngineEvents_DocumentCompleteEventHandler m_DocumentCompleteDelegate;

        public _IEngineEvents_DocumentLoadedEventHandler m_DocumentLoadedDelegate;

        public _IEngineEvents_DataDeliveredEventHandler m_DataDeliveredDelegate;

        public int m_dwCookie;
    }
    
    public enum ElementBoxType
    {
            /// <summary>
            /// Each value is a multiple of 16 (0 through 96), so the low four bits of every member
            /// are zero.
            /// </summary>
            ContentBox = 0,
        PaddingBox = 16,
        BorderBox = 32,
        MarginBox = 48,
        BackImageArea = 64,
        ForeImageArea = 80,
        ScrollableArea = 96,
    }
public enum BehaviorEvents
{
        /// <summary>
        /// Members without an explicit value take the previous value plus one, so BE_BUTTON_PRESS
        /// is 1 and BE_MENU_ITEM_CLICK is 11.
        /// </summary>
        BE_BUTTON_CLICK = 0,
        BE_BUTTON_PRESS,
        BE_BUTTON_STATE_CHANGED,
        BE_EDIT_VALUE_CHANGING,
        BE_EDIT_VALUE_CHANGED,
        BE_SELECT_SELECTION_CHANGED,
        BE_SELECT_STATE_CHANGED,
        BE_POPUP_REQUEST,
        BE_POPUP_READY,
        BE_POPUP_DISMISSED,
        BE_MENU_ITEM_ACTIVE,
        BE_MENU_ITEM_CLICK,
        /// <summary>
        /// The explicit 15 leaves 12 to 14 without a member, and BE_CONTEXT_MENU_REQUEST then
        /// becomes 16.
        /// </summary>
        BE_CONTEXT_MENU_SETUP = 15,
        BE_CONTEXT_MENU_REQUEST,
        BE_VISIUAL_STATUS_CHANGED = 17,
        BE_HYPERLINK_CLICK = 128,
        /// <summary>
        /// Counting on from 128 makes these 129, 130 and 131.
        /// </summary>
        BE_TABLE_HEADER_CLICK,
        BE_TABLE_ROW_CLICK,
        BE_TABLE_ROW_DBL_CLICK,
        BE_ELEMENT_COLLAPSED = 144,
        BE_ELEMENT_EXPANDED,
        BE_ACTIVATE_CHILD,
        BE_DO_SWITCH_TAB = 146,
        /// <summary>
        /// Implicit numbering continues from the 146 above, giving 147 here and running up to 157
        /// for BE_HISTORY_STATE_CHANGED.
        /// </summary>
        BE_INIT_DATA_VIEW,
        BE_ROWS_DATA_REQUEST,
        BE_UI_STATE_CHANGED,
        BE_FORM_SUBMIT,
        BE_FORM_RESET,
        BE_DOCUMENT_COMPLETE,
        BE_HISTORY_PUSH,
        BE_HISTORY_DROP,
        BE_HISTORY_PRIOR,
        BE_HISTORY_NEXT,
        BE_HISTORY_STATE_CHANGED,
        /// <summary>
        /// Every other member is below this value; the highest of them is 157.
        /// </summary>
        BE_FIRST_APPLICATION_EVENT_CODE = 256
}
}
