/*
 * Wraps an HTML layout engine object in a Windows Forms control. The constructor gets the engine
 * through GetOcx and keeps it in the ocx field, and each property and method then forwards to that
 * object. Every forwarding member except Enabled first checks ocx and throws
 * AxHost.InvalidActiveXStateException when it is null, which is the case when engine creation
 * threw inside AttachInterfaces. The three events are stored in private delegate fields and fired
 * through the internal Raise methods. CreateSink and DetachSink connect and disconnect an event
 * multicaster through a connection point cookie.
 */
namespace AxHTMLayout
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.Security.Permissions; 

    /// <summary>
    /// DefaultEvent makes DocumentComplete the event the Windows Forms designer wires up when the
    /// control is double-clicked.
    /// </summary>
    [AxHost.ClsidAttribute("{58bd87df-8687-4cec-9710-a4ceee7d0f7d}")]
    [DefaultEvent("DocumentComplete")]
    [DesignTimeVisible(true)]
	public class AxEngine : System.Windows.Forms.Control
	{
		// Mono's AxHost can't host the native control, so this is a plain Control whose ocx is the
		// stand-in engine (stubs/HTMLayout), made at once.
		public AxEngine()
		{ 
			// AttachInterfaces is virtual and runs here, so an override in a derived class runs
			// before that class's own constructor body has set any of its fields.
			AttachInterfaces();
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-500)]
        public virtual bool CtlAutoSize {
            // Reads and writes the engine's AutoSize, not Control.AutoSize, which this class
            // leaves untouched.
            get {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"CtlAutoSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }

                return ocx.AutoSize;
            }
            set {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"CtlAutoSize", AxHost.ActiveXInvokeKind.PropertySet);
                }

                ocx.AutoSize = value;
            }
        }        

        [Browsable(true), DispId(-514), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new virtual bool Enabled {
            get {
                if (ocx == null) {
                    return base.Enabled;
                }
            
                return ocx.Enabled;
            }
            set {
                base.Enabled = value;

                if (ocx != null) {
                    ocx.Enabled = value;
                }
            }
        }        

        [Browsable(false), DispId(-515), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.Int32")]
        public virtual int Window {
            get {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"Window", AxHost.ActiveXInvokeKind.PropertyGet);
                }

                return ocx.Window;
            }
        }        

        [DispId(-516), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool TabStop {
            get {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"TabStop", AxHost.ActiveXInvokeKind.PropertyGet);
                }

                return ocx.TabStop;
            }
            set {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"TabStop", AxHost.ActiveXInvokeKind.PropertySet);
                }

                ocx.TabStop = value;
            }
        }        

        [DispId(-519), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool BorderVisible {
            get {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"BorderVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }

                return ocx.BorderVisible;
            }
            set {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"BorderVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }

                ocx.BorderVisible = value;
            }
        }        


        [DispId(3), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual HTMLayout.Element Root {
            get {
                if (ocx == null) {
                    throw new AxHost.InvalidActiveXStateException(@"Root", AxHost.ActiveXInvokeKind.PropertyGet);
                }

                return ocx.Root;
            }
        }        

        public event System.EventHandler DocumentComplete
        {
            // Synchronized on an instance accessor locks this control, so concurrent add and
            // remove calls cannot lose a handler from the combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                
                onDocumentCompleteEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                onDocumentCompleteEvent -= value;
            }
        } 

        public event System.EventHandler DocumentLoaded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                
                onDocumentLoadedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                onDocumentLoadedEvent -= value;
            }
        } 

        public event _IEngineEvents_DataDeliveredEventHandler DataDelivered
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                
                onDataDeliveredEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                onDataDeliveredEvent -= value;
            }
        } 

        /// <summary>
        /// The url is passed through unchanged. Validation and any load failure belong to the
        /// engine.
        /// </summary>
        public virtual void Load(string url) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("Load", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Load(url);
        }        

        /// <summary>
        /// Unlike the two-argument overload, this calls the engine through reflection. As a result,
        /// any exception the engine throws arrives wrapped in a TargetInvocationException rather
        /// than as itself.
        /// </summary>
        public virtual void LoadHtml(string html) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("LoadHtml", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object[] paramsArray = new Object[2];
   			paramsArray[0] = html; paramsArray[1]=""; 

			// The MethodInfo is taken from the interface, so Invoke dispatches to the engine's
			// implementation of IEngine.LoadHtml. The arguments array must match that method's two
			// parameters in count and type.
			Type T = typeof(HTMLayout.IEngine);
			System.Reflection.MethodInfo mi = T.GetMethod("LoadHtml");
			mi.Invoke(ocx, paramsArray);
        }        

        public virtual void LoadHtml(string html, string baseUrl) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("LoadHtml", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.LoadHtml(html, baseUrl);
        }        

        public virtual void SetCSS(string html) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCSS", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Builds three arguments for IEngine.SetCSS: the given text, then two empty strings
            // for the base URL and media type.
            object[] paramsArray = new Object[3];
   			paramsArray[0] = html; paramsArray[1]=""; paramsArray[2]=""; 

			Type T = typeof(HTMLayout.IEngine);
			System.Reflection.MethodInfo mi = T.GetMethod("SetCSS");
			mi.Invoke(ocx, paramsArray);
        }        

        public virtual void SetCSS(string html, string baseUrl, string mediaType) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("SetCSS", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetCSS(html, baseUrl, mediaType);
        }        

        /// <summary>
        /// y and smooth reach the engine as given. No range check or clamping happens in this
        /// class.
        /// </summary>
        public virtual void ScrollVertical(int y, bool smooth) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ScrollVertical", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ScrollVertical(y, smooth);
        }        

        public virtual int GetVerticalScrollPos() {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetVerticalScrollPos", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.GetVerticalScrollPos();

        }        

        /// <summary>
        /// html is assigned only by the engine call. If ocx is null, the method throws before html
        /// is set.
        /// </summary>
        public virtual void GetSelectedHTML(out string html) {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("GetSelectedHTML", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.GetSelectedHTML(out html);
        }        

        public virtual void ClipboardCopy() {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("ClipboardCopy", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ClipboardCopy();
        }        

        public virtual void RefreshHtml() {
            if (ocx == null) {
                throw new AxHost.InvalidActiveXStateException("RefreshHtml", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.RefreshHtml();
        }        
 
		/// <summary>
		/// A failure in either step is swallowed. In that case eventMulticaster or cookie may stay
		/// null, and no events reach this control.
		/// </summary>
		protected virtual void CreateSink() {
            // Create a new instance of the EventMulticaster object
            // that will receive the events that are raised by the
            // wrapped ActiveX Control
			try  {
                eventMulticaster = new AxEngineEventMulticaster(this);
                // Create the sink
				cookie = new AxHost.ConnectionPointCookie(this.ocx, eventMulticaster, typeof(HTMLayout._IEngineEvents));
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// Any exception from Disconnect is swallowed, including the one raised when CreateSink
		/// never produced a cookie.
		/// </summary>
		protected virtual void DetachSink() {
            // Detach the event sink
			try {
                cookie.Disconnect();
			}
			catch (Exception) {}
		}

        /// <summary>
		/// Attaches the interfaces of the ActiveX Control to the actual Windows
		/// form object. You should not call this method directly - it is called by the
		/// common language runtime during initialization.
		/// </summary>
		/// <remarks>
		///   <para>Call the <c>base.AttachInterfaces()</c> method before you
		///   attach any interfaces that you need for a specific ActiveX control.
		///   </para>
		///   <para>This is the place to call <see cref="AxHost.GetOcx"/>
		///   to create the actual ActiveX control.</para>
		/// </remarks>
        protected virtual void AttachInterfaces() 
        {
			// If GetOcx or the cast to IEngine throws, ocx stays null. From then on, every
			// forwarding member except Enabled throws InvalidActiveXStateException.
			try  
            {
                ocx = (HTMLayout.IEngine)GetOcx();
			}
			catch (Exception) 
            {
			}
		}

        // The stand-in engine in place of the COM object AxHost would create.
        protected object GetOcx() {
            // Passes this control to the engine, so the engine object holds a reference to its
            // host.
            return new HTMLayout.Stub.PlainEngine(this);
        }

        //Raises the event, DocumentComplete
        internal void RaiseOnDocumentComplete(object sender, EventArgs e) {

            // Raises DocumentComplete only when at least one handler is attached. The sender and
            // arguments are passed on unchanged.
            if ((onDocumentCompleteEvent != null))
            {
                onDocumentCompleteEvent(sender, e);
            }
        }        

        //Raises the event, DocumentLoaded
        internal void RaiseOnDocumentLoaded(object sender, EventArgs e) {

            // Raises DocumentLoaded under the same rule: only with at least one handler, and with
            // sender and arguments unchanged.
            if ((onDocumentLoadedEvent != null))
            {
                onDocumentLoadedEvent(sender, e);
            }
        }        

        //Raises the event, DataDelivered
        internal void RaiseOnDataDelivered(object sender, _IEngineEvents_DataDeliveredEvent e) {

            // The DataDelivered argument object goes to handlers as it is, so a handler that
            // changes its public fields changes them for every handler after it.
            if ((onDataDeliveredEvent != null))
            {
                onDataDeliveredEvent(sender, e);
            }
        }        

        /// <summary>
        /// Set once in AttachInterfaces and never reassigned here, so a null value is permanent for
        /// the life of the control.
        /// </summary>
        private HTMLayout.IEngine ocx;        
        /// <summary>
        /// Set only by CreateSink. It is the object the connection point delivers engine events to.
        /// </summary>
        private AxEngineEventMulticaster eventMulticaster;
        /// <summary>
        /// Connection point cookie for the COM control.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
       
        /// <summary>
        /// Backing delegates for the three events. Each is null while no handler is attached.
        /// </summary>
        private System.EventHandler onDocumentCompleteEvent;        
        private System.EventHandler onDocumentLoadedEvent;        
        private _IEngineEvents_DataDeliveredEventHandler onDataDeliveredEvent;        
    }
    
    /// <summary>
    /// Carries the values of one DataDelivered notification. The constructor copies them into
    /// public fields without checking them.
    /// </summary>
    public class _IEngineEvents_DataDeliveredEvent
    {        
        public string url;
        
        public int dataType;
        
        public int status;
        
        /// <summary>
        /// Holds a single byte. The field named dataSize is stored separately from it.
        /// </summary>
        public byte data;
        
        public int dataSize;                

        public _IEngineEvents_DataDeliveredEvent(string url, int dataType, int status, byte data, int dataSize)        
        {
            this.url = url;
            this.dataType = dataType;
            this.status = status;
            this.data = data;
            this.dataSize = dataSize;
        }        
    }

    /// <summary>
    ///Represents the method that will handle the DataDelivered event of a AxHTMLayout.AxEngine
    ///</summary>
    public delegate void _IEngineEvents_DataDeliveredEventHandler(object sender, _IEngineEvents_DataDeliveredEvent e);

}
