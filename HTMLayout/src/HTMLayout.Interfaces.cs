/*
 * Declares the COM-facing interfaces of the HTMLayout engine, its elements and element lists, and
 * the .NET event interfaces for the engine's and elements' events. Each coclass interface joins a
 * COM interface with its event interface, and its CoClass attribute lets `new Engine()` or `new
 * Element()` create an instance of the named class. Each event interface is tied by
 * ComEventInterface to a source interface and an event provider, so adding or removing a handler
 * goes through that provider rather than through a plain .NET delegate field.
 */
using System.Runtime.InteropServices;

namespace HTMLayout
{
    /// <summary>Coclass interfaces and source event interfaces, as tlbimp declares them.</summary>
    [ComImport, Guid("F4032083-0553-4AC1-B08A-6A854DFD1153"), CoClass(typeof(EngineClass))]
    public interface Engine : IEngine, _IEngineEvents_Event { }

    /// <summary>
    /// Elements inherits no event interface, so an element list raises no events of its own.
    /// </summary>
    [ComImport, Guid("F144258B-4129-42E1-9A07-9F04845C6290"), CoClass(typeof(ElementClass))]
    public interface Element : IElement, _IElementEvents_Event { }

    [ComImport, Guid("F8745FCD-98FE-4B6F-96CA-F0B969BBFD31"), CoClass(typeof(ElementsClass))]
    public interface Elements : IElements { }

    /// <summary>
    /// FHidden hides the interface from type-library browsers, and ComVisible(false) keeps it from
    /// being exposed back to COM.
    /// </summary>
    [ComEventInterface(typeof(_IEngineEvents), typeof(_IEngineEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IEngineEvents_Event
    {
        /// <summary>
        /// Adding a handler to these events goes through _IEngineEvents_EventProvider, which
        /// connects to the engine's _IEngineEvents source interface.
        /// </summary>
        event _IEngineEvents_DocumentCompleteEventHandler DocumentComplete;
        event _IEngineEvents_DocumentLoadedEventHandler DocumentLoaded;
        event _IEngineEvents_DataDeliveredEventHandler DataDelivered;
    }

    [ComEventInterface(typeof(_IElementEvents), typeof(_IElementEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IElementEvents_Event
    {
        /// <summary>
        /// These handlers reach the element's _IElementEvents source interface through
        /// _IElementEvents_EventProvider, one event for each kind of input or state change.
        /// </summary>
        event _IElementEvents_onMouseEventHandler onMouse;
        event _IElementEvents_onKeyEventHandler onKey;
        event _IElementEvents_onFocusEventHandler onFocus;
        event _IElementEvents_onTimerEventHandler onTimer;
        event _IElementEvents_onSizeEventHandler onSize;
        event _IElementEvents_onControlEventEventHandler onControlEvent;
        event _IElementEvents_onScrollEventHandler onScroll;
    }
}
