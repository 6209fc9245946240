// Plain stand-in for the scanner's ActiveX control and the scanner behind it, which these machines
// lack. It keeps what the caller set, writes a blank placeholder file for each scan and raises the
// control's events on the sink that Advise connects, as the control's connection point would.

namespace DSDLib
{
    using System;
    using System.IO;

    public class Dsd : _DDsd
    {
        public const int StatusClosed = 0;
        public const int StatusOpen = 1;
        private const int Version = 1;
        private const string SerialNumber = "STAND-IN-0001";
        private const int GreyRange = 4095;
        private const int PlaceholderBytes = 64 * 64 * 2;

        private _DDsdEvents sink;
        private int status = StatusClosed;
        private int scannerType;
        private string imageStore;
        private int pixelSize;
        private int imageFormat;
        private string patientName;
        private string imageId;
        private string imagePath;
        private string imageParms;

        public void Advise(_DDsdEvents sink)
        {
            this.sink = sink;
        }

        public int OpenScanner(int scannertype, int options, String workDir)
        {
            this.scannerType = scannertype;
            SetStatus(StatusOpen);
            return 0;
        }

        public int CloseScanner()
        {
            SetStatus(StatusClosed);
            return 0;
        }

        public int GetScannerStatus()
        {
            return status;
        }

        public string GetScannerLabel()
        {
            return "Scanner type " + scannerType;
        }

        public int GetScannerVersion()
        {
            return Version;
        }

        public string GetDeviceSerialNumber()
        {
            return SerialNumber;
        }

        public int ReserveDevice(int options)
        {
            sink?.MCStatusEvent(options, Environment.MachineName);
            return 0;
        }

        public int SetImageStore(String imageStore)
        {
            this.imageStore = imageStore;
            return 0;
        }

        public string GetImageStore()
        {
            return imageStore;
        }

        public int SetPixelSize(int pixelsize_um)
        {
            this.pixelSize = pixelsize_um;
            return 0;
        }

        public int GetPixelSize()
        {
            return pixelSize;
        }

        public int SetImageFormat(int imageFormat)
        {
            this.imageFormat = imageFormat;
            return 0;
        }

        public int GetImageFormat()
        {
            return imageFormat;
        }

        public int SetPatientName(String patientName)
        {
            this.patientName = patientName;
            return 0;
        }

        public int ActivateScan(int options)
        {
            imageId = Guid.NewGuid().ToString("N");
            imagePath = Path.Combine(imageStore, imageId);
            File.WriteAllBytes(imagePath, new byte[PlaceholderBytes]);
            imageParms = "patient=" + patientName + "; pixelsize_um=" + pixelSize + "; format=" + imageFormat;
            sink?.EndOfImage(0);
            return 0;
        }

        public string GetImageId()
        {
            return imageId;
        }

        public int GetImageSize()
        {
            return imagePath == null ? 0 : (int)new FileInfo(imagePath).Length;
        }

        public int GetImageStatus()
        {
            return imagePath == null ? 0 : 1;
        }

        public int GetPixelRange()
        {
            return GreyRange;
        }

        public string GetImageParms()
        {
            return imageParms;
        }

        public int DiscardImage()
        {
            if (imagePath != null)
            {
                File.Delete(imagePath);
            }
            imageId = imagePath = imageParms = null;
            return 0;
        }

        // The real control opens its own setup and service windows here.
        public int ActivateSetup(int options)
        {
            return 0;
        }

        public int ActivateSM(int options)
        {
            return 0;
        }

        private void SetStatus(int status)
        {
            this.status = status;
            sink?.StatusEvent(status);
        }
    }
}
