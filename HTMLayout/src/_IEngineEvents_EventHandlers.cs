namespace HTMLayout
{
    /// <summary>
    /// The URL arrives as a BSTR. The bytes are passed by reference to their first element, and
    /// dataSize gives how many there are.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IEngineEvents_DataDeliveredEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string url, int dataType, int status, ref byte data, int dataSize);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IEngineEvents_DocumentCompleteEventHandler();

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IEngineEvents_DocumentLoadedEventHandler();
}
