// Scans one image through AxDsd, with the stand-ins from stubs/ in place of the scanner's control
// and of AxHost's activation. Usage: Example.exe <image store folder> <patient name>
namespace Example
{
    using System;
    using AxDSDLib;
    using DSDLib;

    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly two arguments are needed; any other count prints the usage line and exits
            // with code 2, while a run that gets through every call exits with 0.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Example.exe <image store folder> <patient name>");
                return 2;
            }

            // Handlers are attached before any scanner call, so with Dsd the StatusEvent from
            // OpenScanner and CloseScanner, the MCStatusEvent from ReserveDevice and the
            // EndOfImage from ActivateScan are all printed.
            var axDsd = new AxDsd();
            axDsd.EndOfImage += (sender, e) => Console.WriteLine("event EndOfImage scanStatus=" + e.scanStatus);
            axDsd.StatusEvent += (sender, e) => Console.WriteLine("event StatusEvent scannerStatus=" + e.scannerStatus);
            axDsd.MCStatusEvent += (sender, e) => Console.WriteLine("event MCStatusEvent lEventParam=" + e.lEventParam + " cEventParamStr=" + e.cEventParamStr);

            var control = new Dsd();
            // Activate must come before any AxDsd call, because it gives axDsd its control;
            // without it every call throws InvalidActiveXStateException. Advise then hands the
            // control a sink that raises its events on axDsd; without it Dsd raises none.
            AxHostActivation.Activate(axDsd, control);
            control.Advise(new AxDsdEventMulticaster(axDsd));

            // args[0] serves as both the work folder and, below, the image store; it must already
            // exist, because ActivateScan writes the image file into it.
            Show("OpenScanner", axDsd.OpenScanner(1, 0, args[0]));
            Show("ReserveDevice", axDsd.ReserveDevice(1));
            Show("GetScannerLabel", axDsd.GetScannerLabel());
            Show("GetScannerVersion", axDsd.GetScannerVersion());
            Show("GetDeviceSerialNumber", axDsd.GetDeviceSerialNumber());
            Show("GetScannerStatus", axDsd.GetScannerStatus());
            Show("SetImageStore", axDsd.SetImageStore(args[0]));
            Show("SetPatientName", axDsd.SetPatientName(args[1]));
            Show("SetPixelSize", axDsd.SetPixelSize(35));
            Show("SetImageFormat", axDsd.SetImageFormat(1));
            Show("ActivateScan", axDsd.ActivateScan(0));
            Show("GetImageId", axDsd.GetImageId());
            Show("GetImageSize", axDsd.GetImageSize());
            Show("GetImageStatus", axDsd.GetImageStatus());
            Show("GetPixelRange", axDsd.GetPixelRange());
            Show("GetImageParms", axDsd.GetImageParms());
            // DiscardImage deletes the scanned file, so a full run leaves no image file in the
            // store folder.
            Show("DiscardImage", axDsd.DiscardImage());
            Show("CloseScanner", axDsd.CloseScanner());

            AxHostActivation.Deactivate(axDsd);
            return 0;
        }

        /// <summary>
        /// Concatenation turns a null result into nothing after the arrow.
        /// </summary>
        private static void Show(string call, object result)
        {
            Console.WriteLine(call + " -> " + result);
        }
    }
}
