/*
 * Copies a video to a portable device through CinemaNowCtrl, downloading the portable file first
 * when it is not yet complete. A single static instance holds the video, the target device and the
 * downloading, syncing and cancel flags. CopyToDevice starts a run, and CancelDeviceCopy or an
 * error ends it through StopSync. Setting the downloading and syncing flags attaches or detaches
 * the control's event handlers, so download updates, sync progress and sync errors arrive as
 * callbacks that move the run from download to sync to stop. Several error dialogs offer Try
 * Again, which restarts from StartSync.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ValletraCentralFx.Framework;
using SettingsAndPrefs;
using static SettingsAndPrefs.CinemaNowCtrl;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Only the private constructor exists, so the instance built by the static constructor is the
    /// one every static member acts on. DependencyObject is needed for the IsProcessing and
    /// DeviceStatus properties.
    /// </summary>
    class SyncService : DependencyObject
    {
        /// <summary>
        /// The single instance, exposed through Service.
        /// </summary>
        static SyncService _service = null;

        /// <summary>
        /// The video being copied. IsProcessing = false sets it to null, so it is null whenever no
        /// run is active.
        /// </summary>
        Video VideoToSync;
        /// <summary>
        /// Reread from CinemaNowCtrl.FirstDevice on every device change. Null means no device,
        /// which StartSync checks before anything else.
        /// </summary>
        PortableDeviceInfo targetDevice;
        /// <summary>
        /// bUserCancelFlag is set by StopSync and cleared by StartSync. While it is set,
        /// OnSyncError ignores errors, so errors arriving after a stop show no dialog and cannot
        /// start a retry.
        /// </summary>
        bool bDownloading, bSyncing, bUserCancelFlag = false;

        /// <summary>
        /// Polling thread from StartCheckPortable. StopSync aborts it if it is still alive.
        /// </summary>
        Thread checkPortableThread;

        /// <summary>
        /// Runs the device handler once before subscribing, so targetDevice and DeviceStatus
        /// describe a device that is already attached. The handler ignores its event type and name
        /// arguments.
        /// </summary>
        static SyncService()
        {
            _service = new SyncService();
            _service.CinemaNowCtrl_PortableDeviceChanged(PortableDeviceEvent.DEVICE_REMOVED, "");
            CinemaNowCtrl.PortableDeviceChanged += _service.CinemaNowCtrl_PortableDeviceChanged;
        }
        /// <summary>
        /// Captured when the instance is built inside the static constructor, so this is the
        /// dispatcher of the thread that first touches the type. Sync errors are marshalled to it.
        /// </summary>
        Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
        SyncService()
        {
        }

        #region Sync
        /// <summary>
        /// The setter adds or removes the DownloadUpdate handler. The early return on an unchanged
        /// value keeps the handler attached at most once.
        /// </summary>
        bool IsDownloading
        {
            get{return this.bDownloading;}
            set
            {
                if(bDownloading == value)
                    return;
                bDownloading = value;
                if (value)
                {
                    CinemaNowCtrl.DownloadUpdate += CinemaNowCtrl_DownloadUpdate;
                }
                else
                {
                    CinemaNowCtrl.DownloadUpdate -= CinemaNowCtrl_DownloadUpdate;
                }
            }
        }
        /// <summary>
        /// Same pattern as IsDownloading, for the SyncProgress and SyncError handlers together.
        /// </summary>
        bool IsSyncing
        {
            get { return this.bSyncing; }
            set
            {
                if (bSyncing == value)
                    return;
                bSyncing = value;
                if (value)
                {
                    CinemaNowCtrl.SyncProgress += CinemaNowCtrl_SyncProgress;
                    CinemaNowCtrl.SyncError += CinemaNowCtrl_SyncError;
                }
                else
                {
                    CinemaNowCtrl.SyncProgress -= CinemaNowCtrl_SyncProgress;
                    CinemaNowCtrl.SyncError -= CinemaNowCtrl_SyncError;
                }
            }
        }

        /// <summary>
        /// Order of checks: device present, portable file already complete (sync at once), internet
        /// reachable, then download or fetch the portable info. Each failure shows a dialog and
        /// ends in StopSync.
        /// </summary>
        void StartSync()
        {
            // Cleared so that errors from this run reach OnSyncError again after an earlier stop.
            this.bUserCancelFlag = false;

            // Try Again re-enters StartSync, which checks targetDevice again after any device
            // event has refreshed it. Cancel stops the run.
            if (targetDevice == null)    // if no device
            {
                string notify = StringResources.GetString("SyncDlg.errNoDevice1");
                string body = StringResources.GetString("SyncDlg.errNoDevice2");
                string link = TextFormatter.CreateHyperLink(StringResources.GetString("SyncDlg.errNoDevice3"), UrlRedirectSettings.PortableInfoURL);
                body += "\n\n";
                body += link;
                if (MessageBox.ShowEx(StringResources.GetString("SyncDlg.Title"),
                    MessageBox.CancelButtonDirection.Left,
                    false, true, true,
                    StringResources.GetString("textCommon.btnTryAgain"),
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(notify), body))
                    StartSync();
                else
                    StopSync();
                // Both dialog outcomes have already restarted or stopped the run, so nothing below
                // may run.
                return;
            }

            IsProcessing = true;
            // Status and percent are reset before either branch, so a retried run starts again
            // from 0.
            VideoToSync.Status = EStatus.SyncStarting;
            VideoToSync.Percent = 0;
            // A completed portable file needs no network, so it skips the internet check.
            if (VideoToSync.Portable != null && VideoToSync.Portable.DownloadStatus == EDownloadStatus.COMPLETE)
            {
                SynchFileToDevice();
                return;
            }

            if (!CommonUtility.SilentCheckInternet())
            {
                MessageBox.ShowEx(StringResources.GetString("DownloadDlg.Title")
                    , StringResources.GetString("textCommon.btnOK")
                    , TextFormatter.CreateBold(StringResources.GetString("DownloadMessages.msgDownloadFailedInternetConnectionProblems"))
                    , StringResources.GetString("DownloadMessages.msgDownloadFailedInternetConnectionProblemsBody")
                    );
                StopSync();
                return;
            }

            // Subscribes before any request below, so download updates raised by those requests
            // reach CinemaNowCtrl_DownloadUpdate.
            this.IsDownloading = true;
            // The portable record is requested by pass ID. Polling then waits until it appears on
            // the video.
            if (!VideoToSync.IsLocal)   // if not from CN
            {
                CinemaNowCtrl.Control.GetPortableByPass(VideoToSync.PassID.ToString());
                StartCheckPortable();
            }
            else
            {
                // A local video without portable info requests an alternate and then polls. When
                // the file is already DOWNLOADING, nothing new is started and the run waits for
                // DownloadUpdate events.
                if (VideoToSync.Portable == null)   // if does not support sync
                {
                    CinemaNowCtrl.Control.GetAlternate(VideoToSync.Premium.ProviderMovieID);
                    StartCheckPortable();
                }
                else if (VideoToSync.Portable.DownloadStatus != EDownloadStatus.COMPLETE && VideoToSync.Portable.DownloadStatus != EDownloadStatus.DOWNLOADING)
                    CinemaNowCtrl.StartDownloading(VideoToSync.Portable.ProviderMovieID);
            }
        }

        /// <summary>
        /// Called after a request that fills VideoToSync.Portable later. The thread waits for that
        /// data and then starts the sync or the download itself.
        /// </summary>
        private void StartCheckPortable()
        {
            // before proceeding (i.e downloding), poll the portable again, because some or new info might be inserted in the local DB
            checkPortableThread = new Thread(delegate()
                {
                    int i = 0;
                    // Loops until a portable record exists and its status is no longer
                    // UNKNOWN_STATE.
                    while (VideoToSync.Portable == null || VideoToSync.Portable.DownloadStatus == EDownloadStatus.UNKNOWN_STATE)
                    {
                        Thread.Sleep(100);

                        // Each pass sleeps 100 ms, so 20 * 60 = 1200 passes give up after about
                        // 120 s. StopSync is queued on the video's dispatcher instead of being
                        // called from this thread.
                        if (i == 20 * 60)
                        {
                            VideoToSync.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                            {
                                StopSync();
                            }));
                            // Ends the thread so a timed-out run never reaches the sync or
                            // download step.
                            return;
                        }
                        i++;
                    }
                    // The field stays set until this thread ends, so a cancel still aborts it
                    // while it starts the sync or the download below.
                    // Runs on the worker thread, so sync or download is started from there rather
                    // than from the dispatcher.
                    if (VideoToSync.Portable.DownloadStatus == EDownloadStatus.COMPLETE)
                        SynchFileToDevice();
                    else if (VideoToSync.Portable.DownloadStatus != EDownloadStatus.DOWNLOADING)
                        CinemaNowCtrl.StartDownloading(VideoToSync.Portable.ProviderMovieID);
                });
            checkPortableThread.Start();
        }

        /// <summary>
        /// Detaches download events and attaches sync events before the copy request, so progress
        /// and errors from the copy are received.
        /// </summary>
        void SynchFileToDevice()
        {
            IsDownloading = false;
            IsSyncing = true;
            CinemaNowCtrl.Control.SynchFileToDevice(VideoToSync.Portable.ProviderMovieID, false);
        }

        /// <summary>
        /// Safe to call more than once. Each step checks its own state, and the final block is
        /// skipped once VideoToSync is null.
        /// </summary>
        void StopSync()
        {
            // Set first so any sync error raised by the cancel calls below is ignored by
            // OnSyncError.
            bUserCancelFlag = true;
            if (checkPortableThread != null && checkPortableThread.IsAlive)
            {
                checkPortableThread.Abort();
                checkPortableThread = null;
            }

            // Only one phase is active at a time because SynchFileToDevice clears IsDownloading
            // before setting IsSyncing. Download is checked first.
            if(this.IsDownloading)
            {
                CinemaNowCtrl.Control.StopDownloading();
                this.IsDownloading = false;
            }
            else if(this.IsSyncing)
            {
                CinemaNowCtrl.Control.SynchCancel(VideoToSync.Portable.ProviderMovieID);
                this.IsSyncing = false;
            }

            if (VideoToSync != null)
            {
                // Status must be written before IsProcessing = false, because that setter sets
                // VideoToSync to null.
                VideoToSync.Status = EStatus.SyncComplete;
                // Local videos rebuild their status from the video file, replacing the
                // SyncComplete value just set.
                if (VideoToSync.IsLocal)
                    VideoToSync.UpdateStatusFromVideoFile();
                IsProcessing = false;
            }
        }
         /// <summary>
         /// Ignores updates for other content IDs or arriving before portable info exists. Stopped
         /// and Error queue StopSync on the video's dispatcher. DownloadComplete moves straight to
         /// syncing on the raising thread.
         /// </summary>
         void CinemaNowCtrl_DownloadUpdate(DownloadUpdateArgs args)
        {
            if (VideoToSync.Portable == null || args.ContentID != VideoToSync.Portable.ProviderMovieID)
                return;
            switch (args.Status)
            {
            case CinemaNowCtrl.EDownloadStatus.Stopped:
            case CinemaNowCtrl.EDownloadStatus.Error:
                UTrace.TraceOut.Error("Downloading portable file was interrupted!! Sync process is going to cancel...");
                VideoToSync.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    StopSync();
                }));
                break;
            case CinemaNowCtrl.EDownloadStatus.DownloadComplete:
                SynchFileToDevice();
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Hands the error to OnSyncError on the captured dispatcher, because it shows dialogs and
        /// changes dependency properties.
        /// </summary>
        void CinemaNowCtrl_SyncError(ESynchError errorType, string description)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate(object parameter)
            {
                OnSyncError(errorType, description);

                return null;
            }), null);
        }
        /// <summary>
        /// Success also arrives here as SYNCH_ERR_SYNCH_COMPLETE. Cases whose Try Again is chosen
        /// return after StartSync. Every other path reaches the StopSync at the end.
        /// </summary>
        void OnSyncError(ESynchError errorType, string description)
        {
            if (bUserCancelFlag)
                return;

            // Refreshes targetDevice and DeviceStatus first, so the dialogs below, including the
            // not-enough-space text, use current device data.
            _service.CinemaNowCtrl_PortableDeviceChanged(PortableDeviceEvent.DEVICE_REMOVED, "");

            string title = StringResources.GetString("SyncDlg.Title");
            string notify, body, link;
            switch (errorType)
            {
            // Percent is set to 100 here, because progress events may stop short of it.
            case ESynchError.SYNCH_ERR_SYNCH_COMPLETE:
                VideoToSync.Percent = 100;
                MessageBox.ShowEx(StringResources.GetString("SyncDlg.Title"), StringResources.GetString("textCommon.btnOK"),
                    TextFormatter.CreateBold(StringResources.GetString("SyncDlg.msgSyncComplete")));
                break;
            case ESynchError.SYNCH_ERR_NO_DEVICE:
                notify = StringResources.GetString("SyncDlg.errNoDevice1");
                body = StringResources.GetString("SyncDlg.errNoDevice2");
                link = TextFormatter.CreateHyperLink(StringResources.GetString("SyncDlg.errNoDevice3"), UrlRedirectSettings.PortableInfoURL);
                body += "\n\n";
                body += link;
                if(MessageBox.ShowEx(title,
                    MessageBox.CancelButtonDirection.Left,
                    false, true, true,
                    StringResources.GetString("textCommon.btnTryAgain"),
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(notify), body))
                {
                    StartSync();
                    return;
                }
               break;
            case ESynchError.SYNCH_ERR_MULTI_DEVICE:
                notify = StringResources.GetString("SyncDlg.errMutiDevice1");
                body = StringResources.GetString("SyncDlg.errMutiDevice2");
                if (MessageBox.ShowEx(title,
                    MessageBox.CancelButtonDirection.Left,
                    false, true, true,
                    StringResources.GetString("textCommon.btnTryAgain"),
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(notify), body))
                {
                    StartSync();
                    return;
                }
               break;
            case ESynchError.SYNCH_ERR_DEVICE_BUSY:
                notify = StringResources.GetString("SyncDlg.errDuplicateSync1");
                // The message template receives the video's title.
                notify = string.Format(notify, VideoToSync.TitleName);
                body = StringResources.GetString("SyncDlg.errDuplicateSync2");
                MessageBox.ShowEx(title, StringResources.GetString("textCommon.btnOK"),
                    TextFormatter.CreateBold(notify), body);
                break;
            case ESynchError.SYNCH_ERR_NORIGHTS:
            case ESynchError.SYNCH_ERR_INCORRECT_RIGHTS:
                notify = StringResources.GetString("SyncDlg.errLicenseRunOut");
                notify = string.Format(notify, VideoToSync.TitleName);
                MessageBox.ShowEx(title, StringResources.GetString("textCommon.btnOK"),
                    notify);
                break;
            case ESynchError.SYNCH_ERR_NOT_ENOUGH_SPACE:
                // Uses targetDevice as refreshed above.
                notify = string.Format(StringResources.GetString("SyncDlg.errSpaceNotEnough1"), targetDevice.Name);
                body = StringResources.GetString("SyncDlg.errSpaceNotEnough2");
                // The template's placeholders take, in order, the device free size divided by
                // 1024.0 and the expected file size divided by 1048576.0.
                body = string.Format(body, targetDevice.FreeSize / 1024.0, VideoToSync.Portable.ExpectedFileSize/1048576.0);
                body += "\n";
                body += StringResources.GetString("SyncDlg.errSpaceNotEnough3");
                if (MessageBox.ShowEx(title,
                    MessageBox.CancelButtonDirection.Left,
                    false, true, true,
                    StringResources.GetString("textCommon.btnTryAgain"), 
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(notify), body))
                {
                    StartSync();
                    return;
                }
               break;
            case ESynchError.SYNCH_ERR_DEVICE_DISCONNECTED:
                notify = StringResources.GetString("SyncDlg.errDeviceDisconnect1");
                body = StringResources.GetString("SyncDlg.errDeviceDisconnect2");
                if (MessageBox.ShowEx(title,
                    MessageBox.CancelButtonDirection.Left,
                    false, true, true,
                    StringResources.GetString("textCommon.btnTryAgain"),
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(notify), body))
                {
                    StartSync();
                    return;
                }
               break;
            case ESynchError.SYNCH_ERR_NO_CONN_LICENSE:
                notify = StringResources.GetString("SyncDlg.errLostInternet1");
                body = StringResources.GetString("SyncDlg.errLostInternet2");
                if (MessageBox.ShowEx(title,
                    MessageBox.CancelButtonDirection.Left,
                    false, true, true,
                    StringResources.GetString("textCommon.btnTryAgain"),
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(notify), body))
                {
                    StartSync();
                    return;
                }
               break;
            // No dialog for a user cancel. The run is still stopped below.
            case ESynchError.SYNCH_ERR_USER_CANCELLED:
               break;
            case ESynchError.SYNCH_ERR_LICENSE_NOTEXIST:
            case ESynchError.SYNCH_ERR_GET_LIC_FAILED:
            case ESynchError.SYNCH_ERR_SECOND_TIME:
            case ESynchError.SYNCH_ERR_INVALID_CONTENT:
            case ESynchError.SYNCH_ERR_NO_CONN_DOWNLOAD:
            default:
                // Any other code, listed or not, is formatted into the generic message by its enum
                // value.
                notify = string.Format(StringResources.GetString("SyncDlg.errUnknown"), errorType);
                MessageBox.ShowEx(title, StringResources.GetString("textCommon.btnOK"), notify);
               break;
            }

            // Reached by success, by plain errors and by Cancel on a retry dialog. The video is
            // marked SyncComplete and IsProcessing is cleared.
            StopSync();
        }
        /// <summary>
        /// Copies progress figures onto the video as they arrive, on the thread that raises the
        /// event.
        /// </summary>
        void CinemaNowCtrl_SyncProgress(string contentID, int progress, long currentSize, long TotalSize)
        {
            this.VideoToSync.Status = EStatus.Syncing;
            this.VideoToSync.Percent = progress;
            this.VideoToSync.CurrentSize = currentSize;
            this.VideoToSync.TotalSize = TotalSize;
        }
        #endregion

        /// <summary>
        /// Ignores its arguments and rebuilds the status from CinemaNowCtrl.FirstDevice, so it also
        /// serves as a plain refresh.
        /// </summary>
        void CinemaNowCtrl_PortableDeviceChanged(PortableDeviceEvent eventType, string deviceName)
        {
            string status = "";
            targetDevice = CinemaNowCtrl.FirstDevice;
            if (targetDevice != null)
            {
                // Names longer than 19 characters become the first 16 plus "...". For example, a
                // 25-character name shows as 19 characters; a 19-character name is kept whole.
                string name = targetDevice.Name.Length > 19 ? targetDevice.Name.Substring(0, 16)+"..." : targetDevice.Name;
                status = name + "\n" + string.Format(StringResources.GetString("StatusBar.labelPortableDev"), targetDevice.FreeSize / 1048576.0);
            }
            // Empty when no device is attached.
            this.DeviceStatus = status;
        }

        static readonly DependencyProperty IsProcessingProperty =
                DependencyProperty.Register("IsProcessing", typeof(bool), typeof(SyncService), new PropertyMetadata(false));
        public bool IsProcessing
        {
            get { return (bool)GetValue(IsProcessingProperty); }
            // The setter is private. Setting it to false also clears the singleton's video, so
            // CurrentSyncVideo returns null afterwards.
            private set {
                SetValue(IsProcessingProperty, value);
                
                // if done, deallocate a video assigned
                if (value == false)
                    _service.VideoToSync = null;
            }
        }
        static readonly DependencyProperty DeviceStatusProperty =
                        DependencyProperty.Register("DeviceStatus", typeof(string), typeof(SyncService), new PropertyMetadata(""));
        public string DeviceStatus
        {
            get { return (string)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        #region Public members
        public static SyncService Service
        {
            get { return _service; }
        }
        /// <summary>
        /// Replaces the current video and starts a run. StartSync may return after only a dialog,
        /// for example when no device is present.
        /// </summary>
        public static void CopyToDevice(Video v)
        {
            _service.VideoToSync = v;
            _service.StartSync();
        }

        /// <summary>
        /// Asks for a Yes/No confirmation first. The video is used only for its title in the
        /// message; StopSync acts on whatever run is current.
        /// </summary>
        public static void CancelDeviceCopy(Video v)
        {
            if (!MessageBox.ShowEx(StringResources.GetString("SyncDlg.Title"),
                MessageBox.CancelButtonDirection.Left,
                false, true, true,
                StringResources.GetString("textCommon.btnYes"),
                StringResources.GetString("textCommon.btnNo"),
                TextFormatter.CreateBold(string.Format(StringResources.GetString("SyncDlg.msgCancel1"), v.TitleName)),
                StringResources.GetString("SyncDlg.msgCancel2")))
                return;
            _service.StopSync();
        }
        /// <summary>
        /// Null when no run is active.
        /// </summary>
        public static Video CurrentSyncVideo
        {
            get { return _service.VideoToSync; }
        }
        public static bool IsDownloadingPortable
        {
            get { return _service.IsDownloading; }
        }
        #endregion
    }
}
