using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace HTMLayout {
	/// <summary>HTML layout, handling and rendering control</summary>
    [ComImport]
    [ComSourceInterfaces("HTMLayout._IEngineEvents\0\0")]
    [Guid("58BD87DF-8687-4CEC-9710-A4CEEE7D0F7D")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class EngineClass :  IEngine ,  Engine ,  _IEngineEvents_Event {
        
        [DispId(-500)] public virtual extern bool AutoSize { get; set; }
        [DispId(-514)] public virtual extern bool Enabled { get; set; }
        [DispId(-515)] public virtual extern int Window { get; }
        [DispId(-516)] public virtual extern bool TabStop { get; set; }
        [DispId(-519)] public virtual extern bool BorderVisible { get; set; }

        /// <summary>Load HTML from an URL</summary>
		/// <param name="url">URL to load HTML from</param>
        [DispId(1)] public virtual extern void Load([MarshalAs(UnmanagedType.BStr), In]string url);

        /// <summary>Load HTML from a string</summary>
		/// <param name="html">HTML string to load</param>
		/// <param name="baseUrl">Base URL for images and external CSS</param>
        [DispId(2)]
        public virtual extern void LoadHtml([MarshalAs(UnmanagedType.BStr), In]string html, [MarshalAs(UnmanagedType.BStr), In]string baseUrl = "");

        /// <summary>Root element of the loaded document</summary>
        [DispId(3)] public virtual extern Element Root { get; }
        
        /// <summary>
        /// Optional arguments that are omitted are passed as empty strings, not null.
        /// </summary>
        [DispId(4)]
        public virtual extern void SetCSS([MarshalAs(UnmanagedType.BStr), In]string html, [MarshalAs(UnmanagedType.BStr), In]string baseUrl = "", [MarshalAs(UnmanagedType.BStr), In]string mediaType = "");
        
        /// <summary>Scroll content to a specified vertical position</summary>
        /// <param name="y">Coordinate of the scroll pane to set as the parent's top</param>
        /// <param name="smooth">Smooth scrolling</param>
        [DispId(5)] public virtual extern void ScrollVertical(int y, bool smooth);
        
        /// <summary>
        /// Returns the current vertical offset, in the same coordinate that ScrollVertical takes.
        /// </summary>
        [DispId(6)] public virtual extern int GetVerticalScrollPos();
        
        /// <summary>
        /// The returned text comes back as a BSTR out parameter, not as a return value. The
        /// marshaler converts it to a string.
        /// </summary>
        [DispId(7)] public virtual extern void GetSelectedHTML([MarshalAs(UnmanagedType.BStr)] out string html);
        
        /// <summary>
        /// Takes no arguments and acts on the current selection.
        /// </summary>
        [DispId(8)] public virtual extern void ClipboardCopy();
        
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [DispId(9)] public virtual extern void RefreshHtml();

        public virtual extern event _IEngineEvents_DocumentCompleteEventHandler DocumentComplete;
        public virtual extern event _IEngineEvents_DocumentLoadedEventHandler DocumentLoaded;
        public virtual extern event _IEngineEvents_DataDeliveredEventHandler DataDelivered;
    }

	/// <summary>HTML element accessor and wrapper for an HTMLayout.EngineClass instance</summary>
    [ComImport]
    [ComSourceInterfaces("HTMLayout._IElementEvents\0\0")]
    [Guid("DE1EBB05-E806-4434-A7C3-494D28CFFE24")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ElementClass : IElement, Element, _IElementEvents_Event {
        
        /// <summary>Tag name of the element</summary>
        [DispId(1)] public virtual extern string Tag { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>Value of the element: its text, or the value of an input</summary>
        [DispId(2)] public virtual extern object Value { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct), In] set; }

        /// <summary>Find the first sub-element of the element using a CSS query</summary>
        /// <param name="cssSelector">CSS selector query</param>
        [DispId(3)] public virtual extern Element Select([MarshalAs(UnmanagedType.BStr), In]string cssSelector);

        /// <summary>Find all sub-elements of the element using a CSS query</summary>
        /// <param name="cssSelector">CSS selector query</param>
        [DispId(4)] public virtual extern Elements SelectAll([MarshalAs(UnmanagedType.BStr), In]string cssSelector);

        /// <summary>Get attribute value</summary>
        /// <param name="name">Attribute name</param>
        [DispId(5)] public virtual extern object get_attribute([MarshalAs(UnmanagedType.BStr)]string name);
        
        /// <summary>Get unprocessed style attribute value</summary>
        /// <param name="name">Style attribute name</param>
        [DispId(6)]          public virtual extern object get_styleAttribute([MarshalAs(UnmanagedType.BStr)]string name);
        
        /// <summary>Set unprocessed style attribute value</summary>
		/// <param name="name">Style attribute name</param>
		/// <param name="pVal">New style attribute value</param>
        [DispId(6)]          public virtual extern void set_styleAttribute([MarshalAs(UnmanagedType.BStr)]string name, [MarshalAs(UnmanagedType.Struct), In]object pVal);
        
        /// <summary>Show element popup window</summary>
        /// <param name="x">Left position</param>
        /// <param name="y">Top position</param>
        [DispId(7)] public virtual extern void ShowPopup(int x, int y);
        
        /// <summary>Hide element popup window</summary>
        [DispId(8)] public virtual extern void HidePopup();
        
        /// <summary>Start an element timer</summary>
        /// <param name="milliseconds">Timer duration</param>
        /// <param name="timerId">Assign IDs to differentiate between multiple timers</param>
        [DispId(9)] public virtual extern void StartTimer(int milliseconds, int timerId);
        
        /// <summary>Stop an element timer</summary>
		/// <param name="timerId">ID of the timer to stop</param>
        [DispId(10)] public virtual extern void StopTimer(int timerId);
        
        /// <summary>Send or post a control event with a reason as a parameter</summary>
        /// <param name="eventType">Event type</param>
        /// <param name="reason">Reason</param>
        [DispId(11)] public virtual extern void PostControlEvent(int eventType, [Optional]int reason);

        /// <summary>Send an 'input' event with a response data as a parameter</summary>
        /// <param name="eventType">Event type</param>
        /// <param name="reason">Reason</param>
        [DispId(12)] public virtual extern bool SendControlEvent(int eventType, [Optional]int reason);

        /// <summary>Get element position relative to the top left corner of its view, or relative to other elements</summary>
        /// <param name="x">x position</param>
        /// <param name="y">y position</param>
        /// <param name="ofWhat">What box to use for calculations</param>
        /// <param name="relTo">What frame of reference to use for calculations</param>
        [DispId(13)] public virtual extern void Position([Out]  out int x, [Out]  out int y, [ComAliasName("HTMLayout.ElementBoxType")]ElementBoxType ofWhat, [ComAliasName("HTMLayout.RelativeToType")]RelativeToType relTo);
        
        /// <summary>Retrieve element dimensions</summary>
        [DispId(14)] public virtual extern void Dimension([Out]  out int w, [Out]  out int h, [ComAliasName("HTMLayout.ElementBoxType")]ElementBoxType ofWhat);
        
        /// <summary>Call a script with a function name and a comma-separated list of parameters</summary>
        /// <param name="name">Function name</param>
        /// <param name="params">Function arguments</param>
        [DispId(15)] public virtual extern object Call([MarshalAs(UnmanagedType.BStr), In]string name, [In] params object[] @params);

        /// <summary>Scroll element into view</summary>
        /// <param name="top">Element's top away from the scroll pane's top</param>
        /// <param name="smooth">Smooth scrolling</param>
        [DispId(16)] public virtual extern void ScrollToView(bool top, bool smooth);

        /// <summary>Insert an HTML fragment at a specified position in an element's subelement collection</summary>
        /// <param name="html">HTML fragment to insert</param>
        /// <param name="index">Insertion index</param>
        [DispId(17)] public virtual extern Element InsertHtml([MarshalAs(UnmanagedType.BStr), In]string html, int index);
        
        /// <summary>Insert a block container at a specified position in an element's subelement collection</summary>
        /// <param name="name">Container tag name</param>
        /// <param name="index">Insertion index</param>
        [DispId(18)] public virtual extern Element Insert([MarshalAs(UnmanagedType.BStr), In]string name, int index);

        /// <summary>Replace an entire element content with an HTML fragment</summary>
        /// <param name="html">HTML fragment to insert</param>
        /// <param name="updateWindow">Redraw view</param>
        [DispId(19)] public virtual extern void ReplaceContent([MarshalAs(UnmanagedType.BStr), In]string html, bool updateWindow);
        
        /// <summary>Append an HTML fragment at the end of the element</summary>
        /// <param name="html">HTML text to add</param>
		/// <param name="scroll">Scroll into view</param>
        [DispId(20)] public virtual extern Element AddHtml([MarshalAs(UnmanagedType.BStr), In]string html, bool scroll);

        /// <summary>Scroll this element's descendant into view</summary>
        /// <param name="top">Element's top away from the scroll pane's top</param>
        /// <param name="smooth">Smooth scrolling</param>
        [DispId(21)] public virtual extern void ScrollToChild(bool top, bool smooth);

        /// <summary>Set input focus to this element</summary>
        [DispId(22)] public virtual extern void Focus();

        /// <summary>Scroll to the end of element</summary>
        /// <param name="smooth">Smooth scrolling</param>
        [DispId(23)] public virtual extern void ScrollToEnd(bool smooth);

        /// <summary>Get element current vertical scroll position</summary>
        [DispId(24)] public virtual extern int GetVerticalScrollPos();
        
        /// <summary>Move element to vertical position, scroll content if element is scrollable</summary>
        /// <param name="y">Coordinate of the scroll pane to set as the parent top</param>
        /// <param name="smooth">Smooth scrolling</param>
        [DispId(25)] public virtual extern void ScrollVertical([In]int y, [In]bool smooth);

        public virtual extern event _IElementEvents_onMouseEventHandler onMouse;
        public virtual extern event _IElementEvents_onKeyEventHandler onKey;
        public virtual extern event _IElementEvents_onFocusEventHandler onFocus;
        public virtual extern event _IElementEvents_onTimerEventHandler onTimer;
        public virtual extern event _IElementEvents_onSizeEventHandler onSize;
        public virtual extern event _IElementEvents_onControlEventEventHandler onControlEvent;
        public virtual extern event _IElementEvents_onScrollEventHandler onScroll;
    }

	/// <summary>A sequence of HTML elements</summary>
    [ComImport]
    [Guid("BB9B507A-1F92-4C43-A2ED-A0B0570200BC")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ElementsClass : System.Collections.IEnumerable, IElements, Elements {
        
        /// <summary>
        /// DispId -4 is the COM enumerator member. The custom marshaler turns the returned
        /// enumerator into an IEnumerator, which lets foreach walk the sequence.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// This is a dispatch-only source interface. Events reach handlers by DispId, so the ids must
    /// match what the engine fires, whatever the method names are.
    /// </summary>
    [ComImport]
    [Guid("A9CCCA1B-4E1B-4AE0-8004-DD8184BA8FDA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IEngineEvents {
        /// <summary>
        /// DispId 1 on the engine event interface. Handlers are matched by this number.
        /// </summary>
        [DispId(1)]
        void DocumentComplete();
        
        [DispId(2)]
        void DocumentLoaded();
        
        /// <summary>
        /// The data parameter refers to the first byte of a block of dataSize bytes. Only that byte
        /// is typed, so reading the rest needs pointer access from that address.
        /// </summary>
        [DispId(3)]
        void DataDelivered([MarshalAs(UnmanagedType.BStr)] string url, int dataType, int status, ref byte data, int dataSize);
    }
    
    /// <summary>
    /// 4160 is 0x1040: FDual (0x40) combined with FDispatchable (0x1000).
    /// </summary>
    [ComImport()]
    [TypeLibType(4160)]
    [Guid("F4032083-0553-4AC1-B08A-6A854DFD1153")]
    public interface IEngine {
        
        [DispId(-500)]
        bool AutoSize { get; set; }
        
        [DispId(-514)]
        bool Enabled { get; set; }
        
        [DispId(-515)]
        int Window { get; }
        
        [DispId(-516)]
        bool TabStop { get; set; }
        
        [DispId(-519)]
        bool BorderVisible { get; set; }
        
        /// <summary>
        /// IEngine is a dual interface (4160 is FDispatchable 0x1000 plus FDual 0x40). Calls
        /// through it bind by vtable slot, so methods must stay in this order and match
        /// EngineClass.
        /// </summary>
        [DispId(1)]
        void Load([MarshalAs(UnmanagedType.BStr), In] string url);
        
        [DispId(2)]
        void LoadHtml([MarshalAs(UnmanagedType.BStr), In] string html, [MarshalAs(UnmanagedType.BStr), In] string baseUrl = "");
        
        [DispId(3)]
        Element Root { get; }
        
        [DispId(4)]
        void SetCSS([MarshalAs(UnmanagedType.BStr), In] string html, [MarshalAs(UnmanagedType.BStr), In] string baseUrl = "", [MarshalAs(UnmanagedType.BStr), In] string mediaType = "");
        
        [DispId(5)]
        void ScrollVertical([In] int y, [In] bool smooth);
        
        [DispId(6)]
        int GetVerticalScrollPos();
        
        [DispId(7)]
        void GetSelectedHTML([MarshalAs(UnmanagedType.BStr)] out string html);
        
        [DispId(8)]
        void ClipboardCopy();
        
        [DispId(9)]
        void RefreshHtml();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("F144258B-4129-42E1-9A07-9F04845C6290")]
    public interface IElement {
        
        [DispId(1)]
        string Tag { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(2)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        
        /// <summary>
        /// IElement is dual, so member order here is the vtable order. Inserting, removing or
        /// reordering members shifts every later slot.
        /// </summary>
        [DispId(3)]
        Element Select([MarshalAs(UnmanagedType.BStr), In] string cssSelector);
        
        [DispId(4)]
        Elements SelectAll([MarshalAs(UnmanagedType.BStr), In] string cssSelector);
        
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_attribute([MarshalAs(UnmanagedType.BStr)] string name);
        
        /// <summary>
        /// The getter comes before the setter to keep the property's slots in vtable order.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_styleAttribute([MarshalAs(UnmanagedType.BStr)] string name);
        /// <summary>
        /// Getter and setter share DispId 6 because COM treats them as the get and put accessors of
        /// one indexed property. Renumbering either one splits them into unrelated members.
        /// </summary>
        [DispId(6)]
        void set_styleAttribute([MarshalAs(UnmanagedType.BStr)] string name, [In, MarshalAs(UnmanagedType.Struct)] object pVal);
        
        [DispId(7)]
        void ShowPopup(int x, int y);
        
        [DispId(8)]
        void HidePopup();
        
        [DispId(9)]
        void StartTimer(int milliseconds, int timerId);
        
        [DispId(10)]
        void StopTimer(int timerId);
        
        /// <summary>
        /// reason is optional. Omitting it leaves the interop layer to supply the missing argument.
        /// </summary>
        [DispId(11)]
        void PostControlEvent(int eventType, [Optional] int reason);
        
        /// <summary>
        /// Returns the engine's bool result. reason is optional, as in PostControlEvent.
        /// </summary>
        [DispId(12)]
        bool SendControlEvent(int eventType, [Optional] int reason);
        
        /// <summary>
        /// x and y are out parameters. Both are assigned by the engine, and ofWhat and relTo pick
        /// the box and the reference frame.
        /// </summary>
        [DispId(13)]
        void Position(
                         [Out] out int x, 
                         [Out] out int y, 
                         [ComAliasName("HTMLayout.ElementBoxType")] ElementBoxType ofWhat, 
                         [ComAliasName("HTMLayout.RelativeToType")] RelativeToType relTo);
        
        [DispId(14)]
        void Dimension(
                          [Out] out int w, 
                          [Out] out int h, 
                          [ComAliasName("HTMLayout.ElementBoxType")] ElementBoxType ofWhat);
        
        /// <summary>
        /// The params array is passed to COM as an array of variants, so each argument must be a
        /// type a variant can carry.
        /// </summary>
        [DispId(15)]
		[return: MarshalAs(UnmanagedType.Struct)]
        object Call([MarshalAs(UnmanagedType.BStr), In] string name, [In] params object[] @params);
        
        [DispId(16)]
        void ScrollToView(bool top, bool smooth);
        
        [DispId(17)]
        Element InsertHtml([MarshalAs(UnmanagedType.BStr), In] string html, int index);
        
        [DispId(18)]
        Element Insert([MarshalAs(UnmanagedType.BStr), In] string name, int index);
        
        [DispId(19)]
        void ReplaceContent([MarshalAs(UnmanagedType.BStr), In] string html, bool updateWindow);
        
        [DispId(20)]
        Element AddHtml([MarshalAs(UnmanagedType.BStr), In] string html, bool scroll);
        
        [DispId(21)]
        void ScrollToChild(bool top, bool smooth);
        
        [DispId(22)]
        void Focus();
        
        [DispId(23)]
        void ScrollToEnd(bool smooth);
        
        [DispId(24)]
        int GetVerticalScrollPos();
        
        [DispId(25)]
        void ScrollVertical([In] int y, [In] bool smooth);
    }
    
    /// <summary>Mouse event types delivered to elements</summary>
    public enum MouseEvents {
        /// <summary>
        /// Values are implicit, starting at 0 and counting up to 8. Their order must not change.
        /// </summary>
        ME_MOUSE_ENTER,			//! Mouse enters element.
        ME_MOUSE_LEAVE,			//! Mouse leaves element.
        ME_MOUSE_MOVE,			//! Mouse moved within element.
        ME_MOUSE_UP,			//! Mouse button up event.
        ME_MOUSE_DOWN,			//! Mouse button down event.
        ME_MOUSE_DCLICK,		//! Mouse button double click event.
        ME_MOUSE_WHEEL,			//! Mouse wheel event
        ME_MOUSE_TICK,			//! Mouse ticks in pressed state
        ME_MOUSE_IDLE,			//! Mouse was idle for some time ( (time_t)(lParam) )
        
        /// <summary>
        /// The explicit values continue the implicit run that ends with ME_MOUSE_IDLE at 8. A
        /// member inserted above shifts every implicit value but leaves these fixed.
        /// </summary>
        ME_DROP = 0x00000009,		//! Drop.
        ME_DRAG_ENTER = 0x0000000A,	//! Drag entered one of the drop targets.
        ME_DRAG_LEAVE = 0x0000000B,	//! Drag left.
        
        /// <summary>
        /// This is a flag bit, not a sequential value. Combined with ME_MOUSE_MOVE (2) it gives
        /// 0x102, which means the mouse moved while something was being dragged.
        /// </summary>
        ME_DRAGGING = 0x000000100, //** combination with MOUSE_MOVE by which we detect that something is being dragged in the view
    }

		/// <summary>
		/// These are bit flags. Bubbling has no bit of its own, so a value without MASK_SINKING is
		/// in the bubbling phase.
		/// </summary>
		public enum PhaseMask {
		   MASK_BUBBLING= 0,
		   /// <summary>
		   /// For example, a sinking ME_MOUSE_DOWN would read 0x8004. Mask the phase bits off
		   /// before comparing with a MouseEvents value.
		   /// </summary>
		   MASK_SINKING = 0x8000,
		   /// <summary>
		   /// This bit is separate from the phase bits and can be set together with either phase.
		   /// </summary>
		   MASK_HANDLED = 0x10000
		}

    /// <summary>
    /// Numbering starts at 1, so default(RelativeToType), which is 0, is not a named member.
    /// </summary>
    public enum RelativeToType {
        RootRelative = 1,
        SelfRelative = 2,
        ContainerRelative = 3,
        ViewRelative = 4
    }
 
    /// <summary>
    /// Dispatch-only source interface: each handler is matched by DispId, not by name or position.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("A6F09FE1-EB03-4679-B972-2C4EF9596751")]
    public interface _IElementEvents {
        
        /// <summary>
        /// Setting handled to true reports the mouse event as consumed. Because it is an out
        /// parameter, every handler must assign it.
        /// </summary>
        [DispId(1)]
        void onMouse([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, int x, int y, int buttons, int keys, out bool handled);
        
        /// <summary>
        /// The handled out parameter must be assigned on every path, as with onMouse.
        /// </summary>
        [DispId(2)]
        void onKey([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, int code, int keys, out bool handled);
         
        [DispId(3)]
        void onFocus([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, out bool handled);
        
        /// <summary>
        /// timerId is the id given to StartTimer, which tells apart several timers on one element.
        /// </summary>
        [DispId(4)]
        void onTimer(int timerId, out bool handled);
                             
        /// <summary>
        /// This is the only element event without a handled flag, so a handler cannot report it as
        /// consumed.
        /// </summary>
        [DispId(5)]
        void onSize();

        [DispId(6)]
        void onControlEvent([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, int reason, out bool handled);
        
        /// <summary>
        /// The vertical flag tells whether pos is a vertical or a horizontal position.
        /// </summary>
        [DispId(7)]
        void onScroll([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, int pos, bool vertical, out bool handled);
    }

    /// <summary>
    /// Each delegate mirrors its _IElementEvents method signature, including the out handled flag.
    /// ComVisible(false) keeps the delegates out of exported type libraries.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IElementEvents_onControlEventEventHandler([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, int reason, out bool handled);

    [ComVisible(false)]
    public delegate void _IElementEvents_onFocusEventHandler([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, out bool handled);

    [ComVisible(false)]
    public delegate void _IElementEvents_onKeyEventHandler([MarshalAs(UnmanagedType.Interface)] Element target, int eventType, int code, int keys, out bool handled);

    /// <summary>
    /// The parameter list must stay identical to onMouse in _IElementEvents, or event hookup fails.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IElementEvents_onMouseEventHandler([MarshalAs(UnmanagedType.Interface)] Element target, 
                                  int eventType, int x, int y, int buttons, int keys, out bool handled);

    [ComVisible(false)]
    public delegate void _IElementEvents_onScrollEventHandler([MarshalAs(UnmanagedType.Interface)] Element target, 
                                  int eventType, int pos, bool vertical, out bool handled);

    [ComVisible(false)]
    public delegate void _IElementEvents_onSizeEventHandler();

    /// <summary>
    /// The signature must match onTimer, including the out handled flag.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IElementEvents_onTimerEventHandler(int timerId, out bool handled);

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("F8745FCD-98FE-4B6F-96CA-F0B969BBFD31")]
    public interface IElements: System.Collections.IEnumerable {
        
        /// <summary>
        /// This must keep DispId -4 and the same marshaler as ElementsClass. Otherwise foreach over
        /// an IElements reference gets no usable enumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }



}
