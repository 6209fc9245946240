#pragma warning disable 1591

namespace AxDSDLib
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using System.Security.Permissions;

    /// <summary>
    /// DesignTimeVisible lets the control appear in the Windows Forms designer toolbox.
    /// DefaultEvent makes EndOfImage the handler the designer creates on double-click. The
    /// ClsidAttribute GUID must match the string passed to the base constructor below, since both
    /// identify the same COM class.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.DefaultEvent("EndOfImage")]
    [System.Windows.Forms.AxHost.ClsidAttribute("{f56a37c5-7049-11d0-9a3f-00c095ed7dd4}")]
    public class AxDsd : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Typed reference to the hosted ActiveX object, assigned only by AttachInterfaces. It
        /// stays null before the control is created or when the cast there fails, and every wrapper
        /// method checks for that null first.
        /// </summary>
        private DSDLib._DDsd ocx;

        /// <summary>
        /// Sink object handed to the control's connection point. It is kept here so it stays
        /// referenced for as long as the connection lives.
        /// </summary>
        private AxDsdEventMulticaster eventMulticaster;

        /// <summary>
        /// Handle for the connection-point subscription made in CreateSink. DetachSink uses it to
        /// unsubscribe, and it stays null if CreateSink failed before assigning it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;


        /// <summary>
        /// AxHost uses this CLSID string to create the ActiveX instance, so it must stay identical
        /// to the ClsidAttribute value on the class.
        /// </summary>
        public AxDsd() :
                base("f56a37c5-7049-11d0-9a3f-00c095ed7dd4")
        {
        }

        /// <summary>
        /// Raised through RaiseOnEndOfImage when the control reports the end of an image, carrying
        /// the control's scanStatus value unchanged.
        /// </summary>
        public event _DDsdEvents_EndOfImageEventHandler EndOfImage;
        
        /// <summary>
        /// Raised through RaiseOnStatusEvent with the control's raw scannerStatus integer.
        /// </summary>
        public event _DDsdEvents_StatusEventEventHandler StatusEvent;

        /// <summary>
        /// Raised through RaiseOnMCStatusEvent with an integer and a string parameter exactly as
        /// the control supplied them.
        /// </summary>
        public event _DDsdEvents_MCStatusEventEventHandler MCStatusEvent;

        /// <summary>
        /// Each wrapper below follows the same pattern: it guards against a missing control, then
        /// makes one direct call on ocx. Arguments are not validated here, so whatever range rules
        /// exist are enforced by the control itself.
        /// </summary>
        public virtual int OpenScanner(int scannertype, int options, String workDir)
        {
            // ocx is null until AttachInterfaces succeeds, for example on a form whose handle has
            // not been created yet. Throwing a named InvalidActiveXStateException here gives a
            // clearer error than a NullReferenceException would.
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenScanner", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.OpenScanner(scannertype, options, workDir);
            return _retVal;
        }

        public virtual int CloseScanner()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CloseScanner", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.CloseScanner();
            return _retVal;
        }

        public virtual int ActivateSetup(int options)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ActivateSetup", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.ActivateSetup(options);
            return _retVal;
        }

        public virtual int GetScannerStatus()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetScannerStatus", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetScannerStatus();
            return _retVal;
        }

        public virtual string GetScannerLabel()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetScannerLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = ocx.GetScannerLabel();
            return _retVal;
        }

        /// <summary>
        /// The string is passed to the control as is; null or empty values reach the control
        /// unchanged.
        /// </summary>
        public virtual int SetImageStore(String imageStore)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetImageStore", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.SetImageStore(imageStore);
            return _retVal;
        }

        public virtual string GetImageStore()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetImageStore", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = ocx.GetImageStore();
            return _retVal;
        }

        public virtual int GetScannerVersion()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetScannerVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetScannerVersion();
            return _retVal;
        }

        public virtual int ActivateScan(int options)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ActivateScan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.ActivateScan(options);
            return _retVal;
        }

        public virtual int GetImageStatus()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetImageStatus", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetImageStatus();
            return _retVal;
        }

        public virtual int GetImageSize()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetImageSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetImageSize();
            return _retVal;
        }

        public virtual int GetPixelRange()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPixelRange", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetPixelRange();
            return _retVal;
        }

        public virtual int GetImageFormat()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetImageFormat", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetImageFormat();
            return _retVal;
        }

        /// <summary>
        /// The integer goes to the control untouched, with no unit conversion done in this wrapper.
        /// </summary>
        public virtual int SetPixelSize(int pixelsize_um)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPixelSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.SetPixelSize(pixelsize_um);
            return _retVal;
        }

        public virtual int GetPixelSize()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPixelSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.GetPixelSize();
            return _retVal;
        }

        public virtual int ActivateSM(int options)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ActivateSM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.ActivateSM(options);
            return _retVal;
        }

        public virtual int SetImageFormat(int imageFormat)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetImageFormat", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.SetImageFormat(imageFormat);
            return _retVal;
        }

        public virtual int DiscardImage()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DiscardImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.DiscardImage();
            return _retVal;
        }

        public virtual string GetImageId()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetImageId", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = ocx.GetImageId();
            return _retVal;
        }

        public virtual string GetImageParms()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetImageParms", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = ocx.GetImageParms();
            return _retVal;
        }

        public virtual string GetDeviceSerialNumber()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDeviceSerialNumber", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = ocx.GetDeviceSerialNumber();
            return _retVal;
        }

        public virtual int ReserveDevice(int options)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReserveDevice", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.ReserveDevice(options);
            return _retVal;
        }

        /// <summary>
        /// The name string is forwarded to the control without any checks or formatting.
        /// </summary>
        public virtual int SetPatientName(String patientName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPatientName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = ocx.SetPatientName(patientName);
            return _retVal;
        }

        /// <summary>
        /// AxHost calls this to start receiving events from the control. The multicaster must exist
        /// before the cookie because the ConnectionPointCookie constructor subscribes that object
        /// at once. Any exception is swallowed, so the control can still be used, but then none of
        /// the three events ever fires.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxDsdEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(DSDLib._DDsdEvents));
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// AxHost calls this to end event delivery. If CreateSink failed, cookie is null and the
        /// resulting exception is caught here, so detaching never throws to the caller.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// GetOcx returns the hosted ActiveX object. If the cast to _DDsd fails, the exception is
        /// swallowed and ocx stays null, so later method calls throw InvalidActiveXStateException
        /// instead of this method failing.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((DSDLib._DDsd)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// With no subscribers the callback is silently dropped. Handlers run on whatever thread
        /// the control delivers the callback on.
        /// </summary>
        internal void RaiseOnEndOfImage(object sender, _DDsdEvents_EndOfImageEvent e)
        {
            if ((this.EndOfImage != null))
            {
                this.EndOfImage(sender, e);
            }
        }

        internal void RaiseOnStatusEvent(object sender, _DDsdEvents_StatusEventEvent e)
        {
            if ((this.StatusEvent != null))
            {
                this.StatusEvent(sender, e);
            }
        }

        internal void RaiseOnMCStatusEvent(object sender, _DDsdEvents_MCStatusEventEvent e)
        {
            if ((this.MCStatusEvent != null))
            {
                this.MCStatusEvent(sender, e);
            }
        }
    }

    #region Event Support Classes

    #region EndOfImage delegate

    /// <summary>
    /// The sender argument is always the AxDsd wrapper, because AxDsdEventMulticaster passes its
    /// parent rather than the COM object.
    /// </summary>
    public delegate void _DDsdEvents_EndOfImageEventHandler(object sender, _DDsdEvents_EndOfImageEvent e);

    public class _DDsdEvents_EndOfImageEvent
    {
        /// <summary>
        /// Holds the raw value from the control; its meaning is defined by the control, not by this
        /// class.
        /// </summary>
        public int scanStatus;

        public _DDsdEvents_EndOfImageEvent(int scanStatus)
        {
            this.scanStatus = scanStatus;
        }
    }

    #endregion

    #region StatusEvent delegate

    public delegate void _DDsdEvents_StatusEventEventHandler(object sender, _DDsdEvents_StatusEventEvent e);

    public class _DDsdEvents_StatusEventEvent
    {
        public int scannerStatus;

        public _DDsdEvents_StatusEventEvent(int scannerStatus)
        {
            this.scannerStatus = scannerStatus;
        }
    }

    #endregion

    #region MCStatusEvent delegate

    public delegate void _DDsdEvents_MCStatusEventEventHandler(object sender, _DDsdEvents_MCStatusEventEvent e);

    public class _DDsdEvents_MCStatusEventEvent
    {
        /// <summary>
        /// The integer and string are stored exactly as received from the control callback, without
        /// interpretation.
        /// </summary>
        public int lEventParam;

        public string cEventParamStr;

        public _DDsdEvents_MCStatusEventEvent(int lEventParam, string cEventParamStr)
        {
            this.lEventParam = lEventParam;
            this.cEventParamStr = cEventParamStr;
        }
    }

    #endregion

    #region AxDsdEventMulticaster class

    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented _DDsdEvents interface to COM. The
    /// connection point therefore calls these methods through that event interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]

    public class AxDsdEventMulticaster : DSDLib._DDsdEvents
    {
        /// <summary>
        /// The AxDsd that owns this sink; every callback is forwarded to it.
        /// </summary>
        private AxDSDLib.AxDsd parent;

        public AxDsdEventMulticaster(AxDSDLib.AxDsd parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Called by the COM control through the connection point. It wraps the argument and passes
        /// parent as the sender, so subscribers see the Windows Forms control.
        /// </summary>
        public virtual void EndOfImage(int scanStatus)
        {
            _DDsdEvents_EndOfImageEvent e = new _DDsdEvents_EndOfImageEvent(scanStatus);
            this.parent.RaiseOnEndOfImage(parent, e);
        }

        /// <summary>
        /// Same forwarding as EndOfImage, for the status value. Nothing is cached, so each callback
        /// produces exactly one event.
        /// </summary>
        public virtual void StatusEvent(int scannerStatus)
        {
            _DDsdEvents_StatusEventEvent e = new _DDsdEvents_StatusEventEvent(scannerStatus);
            this.parent.RaiseOnStatusEvent(parent, e);
        }

        /// <summary>
        /// Both parameters are copied into one event-args object, so handlers receive them
        /// together.
        /// </summary>
        public virtual void MCStatusEvent(int lEventParam, string cEventParamStr)
        {
            _DDsdEvents_MCStatusEventEvent e = new _DDsdEvents_MCStatusEventEvent(lEventParam, cEventParamStr);
            this.parent.RaiseOnMCStatusEvent(parent, e);
        }
    }

    #endregion
    #endregion
}
#pragma warning restore 1591
