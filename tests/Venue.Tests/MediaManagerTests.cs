/*
 * Exercises CinemaNowCtrl over the EvbeTecCtrlStandIn control: buying and queuing passes, moving
 * bytes, and watching the static events for content updates, download updates, device changes and
 * sync progress and errors. The helpers build on each other. Queue buys a pass and fetches it into
 * the download queue, Download then starts and finishes it, and Pump runs the message loop so
 * timer-driven work can happen. The control and its events persist for the whole run, so test
 * parallelization is turned off. Tests take fresh pass ids from nextPassId and unsubscribe their
 * handlers in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvbeTecMediaManager;
using SettingsAndPrefs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Venue.Tests
{
    /// <summary>
    /// The media-manager control as the program joins it: CinemaNowCtrl.Init with the control,
    /// here the stand-in. CinemaNowCtrl is static, so one control serves every test.
    /// </summary>
    public class MediaManagerTests
    {
        /// <summary>
        /// Initialized once, on first use of this class; LibraryTests reaches the same control
        /// through this field.
        /// </summary>
        internal static readonly EvbeTecCtrlStandIn Control = Start();
        /// <summary>
        /// Never reset between tests, so each pass id handed out stays unique for the whole run.
        /// </summary>
        internal static int nextPassId = 1000;

        private static EvbeTecCtrlStandIn Start()
        {
            var control = new EvbeTecCtrlStandIn(@"C:\Videos");
            CinemaNowCtrl.Init(control);
            return control;
        }

        internal static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                // DoEvents processes pending window messages, which lets message-based timers on
                // this thread tick; the 20 ms sleep keeps the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        // A pass bought, fetched with GetNewDownloads and queued; returns its content id.
        internal static string Queue(int passId, long size)
        {
            // ContentsReturnsTheLibrary reads back the second argument as TitleID, the 2 as a
            // purchase and the 48 as ViewingPeriod.
            Control.Purchase(passId, passId, 2, size, 48);
            Control.GetNewDownloads();
            // Relies on newly fetched content being appended at the end of the queue.
            return CinemaNowCtrl.VideosInDownloadQueue.Last();
        }

        internal static string Download(int passId, long size)
        {
            string id = Queue(passId, size);
            CinemaNowCtrl.StartDownloading(id);
            // Transferring the full size completes the download, which takes the content from the
            // queue into the library.
            Control.Transfer(id, size);
            return id;
        }

        [Fact]
        public void ContentsReturnsTheLibrary()
        {
            int passId = nextPassId++;
            string id = Download(passId, 5000);

            CinemaNowCtrl.Content content = CinemaNowCtrl.Contents.Single(c => c.ContentID == id);

            Assert.Equal(passId, content.PassID);
            Assert.Equal(passId, content.TitleID);
            Assert.Equal(CinemaNowCtrl.EDevice.Premium, content.Device);
            Assert.Equal(CinemaNowCtrl.EPurchaseType.Purchase, content.PurchaseType);
            Assert.Equal(5000, content.TargetFileSize);
            // A bought title has no pass expiry, which shows as DateTime.MaxValue.
            Assert.Equal(DateTime.MaxValue, content.PassExpire);
            Assert.Equal(48, content.ViewingPeriod);
        }

        [Fact]
        public void APassAskedForStartsDownloadingWhenItsContentUpdateArrives()
        {
            var updates = new List<CinemaNowCtrl.Content>();
            CinemaNowCtrl.ContentUpdateEventHandler handler = (c, a) => updates.Add(c);
            CinemaNowCtrl.ContentUpdate += handler;
            try
            {
                int passId = nextPassId++;
                Control.Purchase(passId, passId, 1, 100, 24);
                // Asking for a single pass raises ContentUpdate for it, which is how the test
                // learns its content id; status 1 shows that its download has started.
                CinemaNowCtrl.GetNewDownloads(passId);
                string id = updates.Single(c => c.PassID == passId).ContentID;
                Assert.Equal(1, CinemaNowCtrl.Control.GetValletraDownloadStatus(id));

                // While that one downloads, a second pass asked for waits in the queue.
                int second = nextPassId++;
                Control.Purchase(second, second, 1, 100, 24);
                CinemaNowCtrl.GetNewDownloads(second);
                string waiting = updates.Single(c => c.PassID == second).ContentID;
                Assert.Equal(2, CinemaNowCtrl.Control.GetValletraDownloadStatus(waiting));
                Assert.Equal(1, CinemaNowCtrl.Control.GetValletraDownloadStatus(id));
            }
            finally
            {
                CinemaNowCtrl.ContentUpdate -= handler;
                // Stopping here keeps a running download from leaking into later tests.
                CinemaNowCtrl.Control.StopDownloading();
            }
        }

        [Fact]
        public void AQueueRemovalFiresARemoveOnlyWhenNoLibraryAddFollows()
        {
            string completed = Queue(nextPassId++, 10);
            string deleted = Queue(nextPassId++, 10);
            var removed = new List<string>();
            CinemaNowCtrl.ContentUpdateEventHandler handler = (c, a) => { if (a == CinemaNowCtrl.Action.Remove) removed.Add(c.ContentID); };
            CinemaNowCtrl.ContentUpdate += handler;
            try
            {
                CinemaNowCtrl.StartDownloading(completed);
                Control.Transfer(completed, 10);
                CinemaNowCtrl.Control.DeleteContent(deleted);

                // The deleted item's queue removal is not reported straight away, and the
                // completed item's library add cancels its own pending Remove, so nothing has
                // fired yet.
                Assert.Empty(removed);
                // 3.6 seconds of message pumping lets the held-back Remove for the deleted item
                // fire, while the completed item still gets none.
                Pump(3600);
                Assert.Equal(new[] { deleted }, removed);

                // A library removal is reported at once.
                CinemaNowCtrl.Control.DeleteContent(completed);
                // A deletion from the library raises Remove at once, with no pumping.
                Assert.Equal(new[] { deleted, completed }, removed);

                // A library update with no queue removal before it has no timer to cancel.
                var listUpdate = (Delegate)typeof(EvbeTecCtrlStandIn).GetField("ListUpdate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Control);
                // The private ListUpdate delegate is invoked directly to feed in a library update
                // for content that has no pending queue removal; it must neither throw nor add a
                // Remove.
                listUpdate.DynamicInvoke(2, 1, completed);
                Assert.Equal(new[] { deleted, completed }, removed);
            }
            finally { CinemaNowCtrl.ContentUpdate -= handler; }
        }

        [Fact]
        public void ADeviceArrivalReachesPortableDeviceChangedAndFirstDevice()
        {
            var events = new List<KeyValuePair<CinemaNowCtrl.PortableDeviceEvent, string>>();
            CinemaNowCtrl.DeviceChangeEventHandler handler = (e, n) => events.Add(new KeyValuePair<CinemaNowCtrl.PortableDeviceEvent, string>(e, n));
            CinemaNowCtrl.PortableDeviceChanged += handler;
            try
            {
                Control.ConnectDevice("Walkman", 2048);
                // Single asserts that one connect raises exactly one event.
                Assert.Equal(CinemaNowCtrl.PortableDeviceEvent.DEVICE_ARRIVED, events.Single().Key);
                Assert.Equal("Walkman", CinemaNowCtrl.FirstDevice.Name);
                Assert.Equal(2048, CinemaNowCtrl.FirstDevice.FreeSize);

                Control.DisconnectDevice();
                Assert.Equal(CinemaNowCtrl.PortableDeviceEvent.DEVICE_REMOVED, events.Last().Key);
                Assert.Null(CinemaNowCtrl.FirstDevice);
            }
            finally { CinemaNowCtrl.PortableDeviceChanged -= handler; }
        }

        [Fact]
        public void SyncProgressCarriesSizesOver2GBInBytes()
        {
            int passId = nextPassId++;
            // 3,072,000,000 bytes, which is above int.MaxValue of 2,147,483,647, so any 32-bit
            // size on the way would overflow.
            const long size = 3000000L * 1024;
            Download(passId, size);
            // GetPortableByPass queues a portable file for the same pass, which is then downloaded
            // in full before the sync.
            CinemaNowCtrl.Control.GetPortableByPass(passId.ToString());
            string portable = CinemaNowCtrl.VideosInDownloadQueue.Last();
            CinemaNowCtrl.StartDownloading(portable);
            Control.Transfer(portable, size);
            Control.ConnectDevice("Walkman", 4000000);

            var progress = new List<long[]>();
            var errors = new List<CinemaNowCtrl.ESynchError>();
            CinemaNowCtrl.SyncProgressEventHandler onProgress = (id, p, current, total) => progress.Add(new long[] { p, current, total });
            CinemaNowCtrl.SyncErrorEventHandler onError = (e, d) => errors.Add(e);
            CinemaNowCtrl.SyncProgress += onProgress;
            CinemaNowCtrl.SyncError += onError;
            try
            {
                // The first copy is expected to succeed and the second, made right after it, to
                // fail for lack of room.
                CinemaNowCtrl.Control.SynchFileToDevice(portable, false);
                // Too little room left for a second copy.
                CinemaNowCtrl.Control.SynchFileToDevice(portable, false);
            }
            finally
            {
                CinemaNowCtrl.SyncProgress -= onProgress;
                CinemaNowCtrl.SyncError -= onError;
                Control.DisconnectDevice();
            }

            // Only the first copy reports progress, and it does so in quarters: the first step
            // carries 768,000,000 bytes, a quarter of the size, and every step carries the full
            // size as its total.
            Assert.Equal(new long[] { 25, 50, 75, 100 }, progress.Select(p => p[0]));
            Assert.Equal(size / 4, progress[0][1]);
            Assert.All(progress, p => Assert.Equal(size, p[2]));
            // SyncError reports success too, so the first copy yields SYNCH_COMPLETE and the
            // second NOT_ENOUGH_SPACE.
            Assert.Equal("SYNCH_ERR_SYNCH_COMPLETE,SYNCH_ERR_NOT_ENOUGH_SPACE", string.Join(",", errors));
        }

        [Fact]
        public void ARentalsPortableFileIsCopiedToTheDeviceWhenItsDownloadCompletes()
        {
            int passId = nextPassId++;
            Control.Purchase(passId, passId, 1, 4096, 24);
            Control.GetNewDownloads();
            string premium = CinemaNowCtrl.VideosInDownloadQueue.Last();
            CinemaNowCtrl.StartDownloading(premium);
            Control.Transfer(premium, 4096);
            // Marking the premium file as first played gives the rental a real expiry, which the
            // end of the test checks is not DateTime.MaxValue.
            CinemaNowCtrl.Control.SaveFirstPlay(premium);
            CinemaNowCtrl.Control.GetPortableByPass(passId.ToString());
            string portable = CinemaNowCtrl.VideosInDownloadQueue.Last();
            Control.ConnectDevice("Walkman", 4096);

            // As SyncService does: the copy starts when the portable file's download completes.
            var errors = new List<CinemaNowCtrl.ESynchError>();
            CinemaNowCtrl.DownloadUpdateEventHandler onDownload = e =>
            {
                if (e.Status == CinemaNowCtrl.EDownloadStatus.DownloadComplete)
                    CinemaNowCtrl.Control.SynchFileToDevice(e.ContentID, false);
            };
            CinemaNowCtrl.SyncErrorEventHandler onError = (e, d) => errors.Add(e);
            CinemaNowCtrl.DownloadUpdate += onDownload;
            CinemaNowCtrl.SyncError += onError;
            try
            {
                CinemaNowCtrl.StartDownloading(portable);
                Control.Transfer(portable, 4096);
            }
            finally
            {
                CinemaNowCtrl.DownloadUpdate -= onDownload;
                CinemaNowCtrl.SyncError -= onError;
                Control.DisconnectDevice();
            }

            Assert.Equal(CinemaNowCtrl.ESynchError.SYNCH_ERR_SYNCH_COMPLETE, Assert.Single(errors));
            CinemaNowCtrl.Content[] contents = CinemaNowCtrl.Contents.ToArray();
            DateTime expiry = contents.Single(c => c.ContentID == premium).PassExpire;
            Assert.NotEqual(DateTime.MaxValue, expiry);
            // The portable file carries the same expiry as the premium file of its pass.
            Assert.Equal(expiry, contents.Single(c => c.ContentID == portable).PassExpire);
        }

        [Fact]
        public void AMalformedDownloadUpdateStringGivesZeroPercentOrFails()
        {
            var args = new CinemaNowCtrl.DownloadUpdateArgs("{5A0F5E1A-3D2B-4E7C-9A61-0B8D4F2E7A13}", "111,1,n/a,10,20,0");
            // The third field, n/a, does not parse as a percent and yields 0, while the fourth
            // field still gives 10 DownloadedBytes.
            Assert.Equal(0, args.Percent);
            Assert.Equal(10, args.DownloadedBytes);
            // A first field that is not numeric is not tolerated and throws FormatException.
            Assert.Throws<FormatException>(() => new CinemaNowCtrl.DownloadUpdateArgs("x", "abc,1,5%,10,20,0"));
        }
    }
}
