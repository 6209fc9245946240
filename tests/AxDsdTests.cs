/*
 * Checks AxDsd end to end against the Dsd control: tests activate it through AxHostActivation,
 * connect an AxDsdEventMulticaster, then compare call results, raised events and written files
 * with what Dsd does. xUnit builds a new instance of the class for each test, so each test starts
 * with an unactivated AxDsd and a closed Dsd. Handlers are attached before Activate so that events
 * from the first calls are caught.
 */
namespace AxDSDLib.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using DSDLib;
    using Xunit;

    public class AxDsdTests
    {
        private readonly AxDsd axDsd = new AxDsd();
        private readonly Dsd control = new Dsd();

        private void Activate()
        {
            AxHostActivation.Activate(axDsd, control);
            control.Advise(new AxDsdEventMulticaster(axDsd));
        }

        [Fact]
        public void CallsWithoutAControlThrowInvalidActiveXState()
        {
            // No control has been set yet, so the very first call already fails.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => axDsd.OpenScanner(1, 0, "."));

            // A control that is not a _DDsd leaves AttachInterfaces' cast failed, so calls still throw.
            AxHostActivation.Activate(axDsd, new object());
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => axDsd.GetScannerStatus());
        }

        [Fact]
        public void SessionOpensReservesAndCloses()
        {
            var events = new List<string>();
            // Each entry starts with True only if the event arrived with axDsd as sender, which
            // shows the multicaster raises it on the AxDsd and not on the control.
            axDsd.StatusEvent += (sender, e) => events.Add((sender == axDsd) + " status " + e.scannerStatus);
            axDsd.MCStatusEvent += (sender, e) => events.Add((sender == axDsd) + " mc " + e.lEventParam + " " + e.cEventParamStr);
            Activate();

            Assert.Equal(0, axDsd.OpenScanner(7, 0, Path.GetTempPath()));
            Assert.Equal(0, axDsd.ReserveDevice(3));
            Assert.Equal(Dsd.StatusOpen, axDsd.GetScannerStatus());
            Assert.Equal("Scanner type 7", axDsd.GetScannerLabel());
            Assert.Equal(0, axDsd.CloseScanner());
            Assert.Equal(Dsd.StatusClosed, axDsd.GetScannerStatus());
            // Traced order: OpenScanner sets status 1, ReserveDevice(3) reports 3 with the machine
            // name, CloseScanner sets status 0; the getters called in between raise nothing.
            Assert.Equal(new[] { "True status 1", "True mc 3 " + Environment.MachineName, "True status 0" }, events);
        }

        [Fact]
        public void SettingsComeBackAndGoIntoTheImageParameters()
        {
            // A uniquely named temporary folder keeps this scan's file apart from other runs; the
            // image is not discarded here, so the folder is deleted recursively at the end.
            var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Activate();

            axDsd.SetImageStore(store);
            axDsd.SetPixelSize(35);
            axDsd.SetImageFormat(2);
            axDsd.SetPatientName("Ann Lee");
            Assert.Equal(store, axDsd.GetImageStore());
            Assert.Equal(35, axDsd.GetPixelSize());
            Assert.Equal(2, axDsd.GetImageFormat());
            axDsd.ActivateScan(0);
            Assert.Equal("patient=Ann Lee; pixelsize_um=35; format=2", axDsd.GetImageParms());
            Directory.Delete(store, true);
        }

        [Fact]
        public void ScanWritesTheImageAndDiscardRemovesIt()
        {
            var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var scanStatuses = new List<int>();
            axDsd.EndOfImage += (sender, e) => { Assert.Same(axDsd, sender); scanStatuses.Add(e.scanStatus); };
            Activate();
            axDsd.SetImageStore(store);

            Assert.Equal(0, axDsd.ActivateScan(0));
            Assert.Equal(new[] { 0 }, scanStatuses);
            var image = Path.Combine(store, axDsd.GetImageId());
            // Dsd writes 64 * 64 * 2 = 8192 zero bytes, and GetImageSize reads that length back
            // from the file itself.
            Assert.Equal(new FileInfo(image).Length, axDsd.GetImageSize());
            Assert.Equal(1, axDsd.GetImageStatus());
            axDsd.DiscardImage();
            Assert.False(File.Exists(image));
            Assert.Equal(0, axDsd.GetImageStatus());
            // A non-recursive delete succeeds only because DiscardImage removed the one file the
            // folder held.
            Directory.Delete(store);
        }

        [Fact]
        public void EventsWithoutHandlersAndDetachWithoutCookieDoNotThrow()
        {
            // No handlers are attached, so this passes only if raising StatusEvent with no
            // subscribers and then DetachSink both return without throwing.
            Activate();
            axDsd.OpenScanner(1, 0, Path.GetTempPath());
            AxHostActivation.Deactivate(axDsd);
        }
    }
}
