// Stand-in for the interop assembly Interop.DSDLib, which Windows makes from the scanner's
// ActiveX control: the control's dispatch interface and its event interface, with only the members
// that AxDSDLib.AxDsd and AxDsdEventMulticaster call.

namespace DSDLib
{
    using System;

    public interface _DDsd
    {
        int OpenScanner(int scannertype, int options, String workDir);
        int CloseScanner();
        int ActivateSetup(int options);
        int GetScannerStatus();
        string GetScannerLabel();
        int SetImageStore(String imageStore);
        string GetImageStore();
        int GetScannerVersion();
        int ActivateScan(int options);
        int GetImageStatus();
        int GetImageSize();
        int GetPixelRange();
        int GetImageFormat();
        int SetPixelSize(int pixelsize_um);
        int GetPixelSize();
        int ActivateSM(int options);
        int SetImageFormat(int imageFormat);
        int DiscardImage();
        string GetImageId();
        string GetImageParms();
        string GetDeviceSerialNumber();
        int ReserveDevice(int options);
        int SetPatientName(String patientName);
    }

    public interface _DDsdEvents
    {
        void EndOfImage(int scanStatus);
        void StatusEvent(int scannerStatus);
        void MCStatusEvent(int lEventParam, string cEventParamStr);
    }
}
