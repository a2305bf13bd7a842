/*
 * Keeps one observable list of videos built from two sources: a cloud listing of purchased titles,
 * refreshed while the user is signed in, and local content files reported by the download control.
 * Init subscribes to sign-in changes and to content and download events and loads the content
 * already on disk; Uninit removes those subscriptions and stops the expiry timers. Cloud changes
 * come through the cache's ListChanged, get rental viewing periods, and are applied on the
 * constructing thread's dispatcher between VideoListUpdateBegin and VideoListUpdateEnd, and End is
 * passed on as DataReady. Local content attaches or detaches Premium and Portable files on videos
 * matched by pass ID or content ID. One timer per rental pass watches its expiry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;
using Valletra.Venue;
using Valletra.Venue.CNDownloadAPI;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using SettingsAndPrefs;
using System.Web.Services.Protocols;
using Timer = System.Windows.Forms.Timer;

namespace Welrano.RCPlugin.Venue
{
    public class Videos : ObservableCollection<Video>
    {
        /// <summary>
        /// Captured at construction, so Update, RemoveCloudVideos and GetDownloadStatusLater queue
        /// their collection changes onto the thread that created this object, whatever thread
        /// raised the triggering event.
        /// </summary>
        private System.Windows.Threading.Dispatcher dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        //to store the video go to delete when paused, so when we get paused, we can try to delete it before begin downloading next. 
        Dictionary<Video, DateTime> videosDeleteWhenPaused = new Dictionary<Video, DateTime>();
        //new video trigger
        public delegate void NewLocalVideoArriveEventHandler(int passID);

        /// <summary>
        /// Exists only between StartCloudLibrary and StopCloudLibrary; StartRefreshVideoList uses
        /// it without a null check, so it expects the cloud library to be started.
        /// </summary>
        private Timer timerRefreshVideoList;
        /// <summary>
        /// One timer per watched rental pass. An entry leaves the list when its timer fires
        /// (UpdateExpire) or when StopWatchExpire clears them all, so at most one timer exists per
        /// pass.
        /// </summary>
        SortedList<int, Timer> watchList = new SortedList<int, Timer>(); //PassID, Timer
        /// <summary>
        /// Non-null only while the cloud library runs. A new cache is made at each sign-in, so its
        /// UpdateCount starts again; the queued callback in Update checks it for null.
        /// </summary>
        private VideoListCache cache;
        /// <summary>
        /// Pass ID to viewing hours for rentals. Created and loaded from storage on the first
        /// non-empty added list, and saved after each such list.
        /// </summary>
        private Utils.RentalViewingPeriods periods;
        /// <summary>
        /// Backing value used only to detect changes in the HasItems setter; the getter reads Count
        /// instead.
        /// </summary>
        private bool hasItems;
        private ThumbnailCache thumbnailCache = new ThumbnailCache();

        /// <summary>
        /// Only wires handlers: collection changes refresh HasItems, each VideoListUpdateEnd is
        /// passed on as DataReady, and thumbnails loaded in the background are applied to their
        /// titles. No source is read until Init is called.
        /// </summary>
        public Videos()
        {
            CollectionChanged += new NotifyCollectionChangedEventHandler(Videos_CollectionChanged);
            VideoListUpdateEnd += new EventHandler(FireDataReady);
            thumbnailCache.ThumbnailReady += new ThumbnailCache.ThumbnailReadyEventHandler(ShowThumbnail);
        }

        /// <summary>
        /// Sets the path on every video with this title ID, not only the first, because more than
        /// one video in the list can share a title ID.
        /// </summary>
        private void ShowThumbnail(int titleID, string path)
        {
            foreach (Video video in Items)
            {
                if (video.TitleID == titleID)
                {
                    video.ThumbnailPath = path;
                }
            }
        }

        /// <summary>
        /// Cloud first, then local content. Local items found by pass ID are merged into an
        /// existing video instead of adding a second one.
        /// </summary>
        public void Init()
        {
            InitCloudLibrary();
            InitCNMMLibrary();
        }

        /// <summary>
        /// The finalizer only writes a trace line; it releases nothing.
        /// </summary>
        ~Videos()
        {
            //for debug
            Framework.UTrace.TraceOut.Info("{0}: ~Videos()", DateTime.Now.ToString("mm:ss.fff"));
        }

        /// <summary>
        /// Reverses Init: the sign-in handler, any running cloud refresh and every expiry timer are
        /// stopped, then the content and download handlers are removed.
        /// </summary>
        public void Uninit()
        {
            UninitCloudLibrary();
            StopWatchExpire();
            CinemaNowCtrl.ContentUpdate -= new CinemaNowCtrl.ContentUpdateEventHandler(CinemaNowCtrl_ContentUpdate);
            CinemaNowCtrl.DownloadUpdate -= new CinemaNowCtrl.DownloadUpdateEventHandler(CinemaNowCtrl_DownloadUpdate);
        }

        /// <summary>
        /// Linear scan that returns the first video with this pass ID, or null when none matches.
        /// </summary>
        private Video FindByPassID(int passID)
        {
            foreach (Video video in Items)
            {
                if (video.PassID == passID)
                {
                    return video;
                }
            }
            return null;
        }

        /// <summary>
        /// A content ID can belong to either file of a video, so both are compared; the Premium
        /// file is checked before the Portable one on each video, and null comes back when nothing
        /// matches.
        /// </summary>
        private Video FindByGuid(string strGuid)
        {
            foreach (Video video in Items)
            {
                if ((video.Premium != null) && (video.Premium.ProviderMovieID == strGuid))
                {
                    return video;
                }
                if ((video.Portable != null) && (video.Portable.ProviderMovieID == strGuid))
                {
                    return video;
                }
            }
            return null;
        }

        /// <summary>
        /// Only progress, complete and the two pause statuses are handled; any other status is
        /// ignored here.
        /// </summary>
        private void CinemaNowCtrl_DownloadUpdate(CinemaNowCtrl.DownloadUpdateArgs e)
        {
            List<CinemaNowCtrl.EDownloadStatus> updates = new List<CinemaNowCtrl.EDownloadStatus>( 
                new CinemaNowCtrl.EDownloadStatus[]{
                    CinemaNowCtrl.EDownloadStatus.ProgressUpdate,
                    CinemaNowCtrl.EDownloadStatus.DownloadComplete,
                    CinemaNowCtrl.EDownloadStatus.Paused,
                    CinemaNowCtrl.EDownloadStatus.WMPPause
                });
            if (updates.Contains(e.Status))
            {
                Video video = FindByGuid(e.ContentID);
                if (video != null)
                {
                    // DownloadNotification compares the new status with the file's stored one, so
                    // it runs before video.DownloadUpdate, while the stored value still holds the
                    // state from before this update.
                    DownloadNotification(video, e);
                    video.DownloadUpdate(e);
                    // Finishes a delete that Delete put off while the video was downloading. If
                    // the request is less than a minute old it is carried out; either way the
                    // entry is removed. Example: requested at 10:00:00 and paused at 10:00:40, the
                    // files are deleted; paused at 10:01:30, the request is only dropped.
                    if (video.Status != EStatus.PortableDownloading && video.Status != EStatus.PremiumDownloading)
                    {
                        if (videosDeleteWhenPaused.ContainsKey(video))
                        {
                            if (videosDeleteWhenPaused[video] + TimeSpan.FromMinutes(1) > DateTime.Now)
                            {
                                DoDelete(video);
                            }
                            videosDeleteWhenPaused.Remove(video);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when a WPF application exists and its boolean application property is true. It
        /// notifies only for the Premium file, and only when the status differs from the stored
        /// one, so repeated progress updates with the same status raise nothing.
        /// </summary>
        private void DownloadNotification(Video video, CinemaNowCtrl.DownloadUpdateArgs e)
        {
            if (System.Windows.Application.Current != null
                && (bool)System.Windows.Application.Current.Properties["IsTouchSmart"])
            {
                EDownloadStatus status = VideoFile.Convert(e.Status);
                if (video.Premium != null
                    && video.Premium.ProviderMovieID == e.ContentID
                    && video.Premium.DownloadStatus != status)
                {
                    if (status == EDownloadStatus.DOWNLOADING)
                    {
                        NotifyStartingDownload(video.TitleName);
                    }
                    else if (status == EDownloadStatus.COMPLETE)
                    {
                        NotifyFinishedDownloading(video.TitleName);
                    }
                    else if (status == EDownloadStatus.PAUSED)
                    {
                        NotifyStoppedDownloading(video.TitleName);
                    }
                }
            }
        }

        /// <summary>
        /// Each notifier formats a localized resource string with the movie title and shows an
        /// information message under the application title.
        /// </summary>
        private void NotifyStartingDownload(string movieTitle)
        {
            HPTouchSmart.Message.Create(
                StringResources.GetString("textCommon.titleApplication"),
                string.Format(StringResources.GetString("Notification.StartingDownlaod"), movieTitle),
                HPTouchSmart.MessageIcon.Information);
        }

        private void NotifyStoppedDownloading(string movieTitle)
        {
            HPTouchSmart.Message.Create(
                StringResources.GetString("textCommon.titleApplication"),
                string.Format(StringResources.GetString("Notification.StoppedDownloading"), movieTitle),
                HPTouchSmart.MessageIcon.Information);
        }

        private void NotifyFinishedDownloading(string movieTitle)
        {
            HPTouchSmart.Message.Create(
                StringResources.GetString("textCommon.titleApplication"),
                string.Format(StringResources.GetString("Notification.FinishedDownloading"), movieTitle),
                HPTouchSmart.MessageIcon.Information);
        }

        /// <summary>
        /// Same pattern as the download notifiers, with the begin-watching text.
        /// </summary>
        private void NotifyBeginWatching(string movieTitle)
        {
            HPTouchSmart.Message.Create(
                StringResources.GetString("textCommon.titleApplication"),
                string.Format(StringResources.GetString("Notification.BeginWatching"), movieTitle),
                HPTouchSmart.MessageIcon.Information);
        }

        /// <summary>
        /// Called only for cloud titles that appear after the first list update and are not already
        /// in the collection.
        /// </summary>
        private void NotifyNewVideo(string titleName)
        {
            HPTouchSmart.Message.Create(
                StringResources.GetString("textCommon.titleApplication"),
                string.Format(StringResources.GetString("Notification.NewVideo"), titleName),
                HPTouchSmart.MessageIcon.Information);
        }

        #region Cloud library
        /// <summary>
        /// Subscribes before checking the current state, so a sign-in after this point is still
        /// caught through AuthenticationService_IsSignedInChanged.
        /// </summary>
        private void InitCloudLibrary()
        {
            Framework.UTrace.TraceOut.Info("{0}: InitCloudLibrary", DateTime.Now.ToString("mm:ss.fff"));
            AuthenticationService.Instance.IsSignedInChanged += new IsSignedInChangedEventHandler(AuthenticationService_IsSignedInChanged);
            if (AuthenticationService.Instance.IsSignedIn)
            {
                StartCloudLibrary();
            }
        }

        /// <summary>
        /// Unsubscribes first so that stopping the library here does not trigger another sign-in
        /// change handling from this object.
        /// </summary>
        private void UninitCloudLibrary()
        {
            AuthenticationService.Instance.IsSignedInChanged -= new IsSignedInChangedEventHandler(AuthenticationService_IsSignedInChanged);
            if (AuthenticationService.Instance.IsSignedIn)
            {
                // Stops the refresh, its timer and the list handlers that sign-in started.
                StopCloudLibrary();
            }
        }

        /// <summary>
        /// The timer calls the service directly, without the in-progress check that
        /// StartRefreshVideoList makes.
        /// </summary>
        private void RefreshVideoList_Tick(object sender, EventArgs e)
        {
            AuthenticationService.Instance.StartRefreshVideoList();
        }

        /// <summary>
        /// Manual refresh. When no refresh is running, it restarts the timer after starting the
        /// refresh, so the next automatic refresh comes a full ten minutes later. When one is
        /// already running, the timer keeps its current countdown.
        /// </summary>
        public void StartRefreshVideoList()
        {
            timerRefreshVideoList.Enabled = false;

            if (!AuthenticationService.Instance.IsRefreshingVideoList)
            {
                timerRefreshVideoList.Stop();
                AuthenticationService.Instance.StartRefreshVideoList();
                timerRefreshVideoList.Start();
            }
            timerRefreshVideoList.Enabled = true;
        }

        /// <summary>
        /// Signing out stops the refresh and then queues removal of the videos that have no local
        /// file; local videos stay.
        /// </summary>
        private void AuthenticationService_IsSignedInChanged(object o, IsSignedInChangedEventArgs e)
        {
            if (e.NewValue)
            {
                StartCloudLibrary();
            }
            else
            {
                StopCloudLibrary();
                RemoveCloudVideos();
            }
        }

        /// <summary>
        /// Begin is raised when the cloud library starts and before each later cloud update. End is
        /// raised after each applied update and reaches listeners as DataReady.
        /// </summary>
        public event System.EventHandler VideoListUpdateBegin;
        public event System.EventHandler VideoListUpdateEnd;

        /// <summary>
        /// Begin is raised here for the first listing, and Update skips Begin when UpdateCount is
        /// 1, so the first list gets one Begin and one End. The interval is 10 × 60 × 1000 =
        /// 600,000 ms, ten minutes.
        /// </summary>
        private void StartCloudLibrary()
        {
            cache = new VideoListCache();
            cache.ListChanged += new VideoListCache.ListChangedEventHandler(VideoListCache_ListChanged);
            AuthenticationService.Instance.MyVideosRefreshed += new AuthenticationService.MyVideosRefreshedEventHandler(CloudLibraryService_MyVideosRefreshed);
            if (VideoListUpdateBegin != null)
            {
                VideoListUpdateBegin(null, null);
            }
            AuthenticationService.Instance.StartRefreshVideoList();
            timerRefreshVideoList = new Timer();
            timerRefreshVideoList.Tick += new EventHandler(RefreshVideoList_Tick);
            timerRefreshVideoList.Interval = 10 * 60 * 1000;  //Interval in milliseconds
            timerRefreshVideoList.Start();
        }

        /// <summary>
        /// Safe to call more than once: the timer and cache are checked for null before they are
        /// released.
        /// </summary>
        private void StopCloudLibrary()
        {
            if (timerRefreshVideoList != null)
            {
                timerRefreshVideoList.Stop();
                timerRefreshVideoList = null;
            }
            AuthenticationService.Instance.StopRefreshVideoList();
            AuthenticationService.Instance.MyVideosRefreshed -= new AuthenticationService.MyVideosRefreshedEventHandler(CloudLibraryService_MyVideosRefreshed);
            if (cache != null)
            {
                cache.ListChanged -= new VideoListCache.ListChangedEventHandler(VideoListCache_ListChanged);
                cache = null;
            }
        }

        /// <summary>
        /// Hands the refreshed listing to the cache, whose ListChanged event drives
        /// VideoListCache_ListChanged.
        /// </summary>
        private void CloudLibraryService_MyVideosRefreshed(TitleListingPurchased[] titles)
        {
            cache.TitleListingPurchased = titles;
        }

        /// <summary>
        /// New-title notifications are skipped on the first update (UpdateCount 1), so the initial
        /// load does not announce every title. Only titles not already in the list are announced,
        /// and the calling thread then sleeps three seconds before the list is processed.
        /// </summary>
        private void VideoListCache_ListChanged(CloudVideo[] added, CloudVideo[] removed)
        {
            if (cache.UpdateCount > 1 && added != null && added.Length > 0)
            {
                foreach (CloudVideo newVideo in added)
                {
                    if (FindByPassID(newVideo.PassID) == null)
                    {
                        NotifyNewVideo(newVideo.TitleName);
                    }
                }
                Thread.Sleep(3 * 1000);
            }
            if (added != null && added.Length > 0)
            {
                // Loaded once, on the first list that adds something.
                if (periods == null)
                {
                    periods = new Utils.RentalViewingPeriods();
                    periods.Load();
                }
                foreach (CloudVideo video in added)
                {
                    if (video.PurchaseType == EPurchaseType.Rent)
                    {
                        // Rentals already in the stored periods are not asked about again.
                        if (!periods.Contains(video.PassID))
                        {
                            // Default when signed out or when the server call fails; in those
                            // cases nothing is stored, so GetViewingPeriod also returns 24, and
                            // the pass is asked about again the next time it is added.
                            int viewingPeriod = 24;
                            if (AuthenticationService.Instance.IsSignedIn)
                            {
                                try
                                {
                                    CheckRentalExpirationResponse response = AuthenticationService.DownloadAPI.checkRentalExpiration(video.PassID);
                                    if (response != null)
                                    {
                                        // Only a zero response code records a period. Over 48
                                        // hours remaining is kept as is; otherwise it rounds up to
                                        // 48 or 24. Examples: 72 stays 72, 30 becomes 48, 24 stays
                                        // 24, 5 becomes 24.
                                        if (response.ResponseCode == 0)
                                        {
                                            if (response.HoursRemaining > 48)
                                            {
                                                viewingPeriod = response.HoursRemaining;
                                            }
                                            else
                                            {
                                                viewingPeriod = response.HoursRemaining > 24 ? 48 : 24;
                                            }
                                            periods.Add(video.PassID, viewingPeriod);
                                        }
                                    }
                                }
                                catch (System.Web.Services.Protocols.SoapException)
                                {
                                    viewingPeriod = 24;
                                }
                            }
                        }
                    }
                }
                // Saved once after the loop, not for each rental.
                periods.Save();
            }
            // Periods are stored before Update queues the work, so NewVideo can read them when the
            // queued callback runs.
            Update(added, removed);
        }

        /// <summary>
        /// Runs the change asynchronously on the dispatcher thread, using the arrays as they were
        /// passed in.
        /// </summary>
        private void Update(CloudVideo[] added, CloudVideo[] removed)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new DispatcherOperationCallback(delegate(object param)
                {
                    // An update queued before a sign-out belongs to the stopped cloud library.
                    if (cache == null)
                        return null;
                    // The first update of a cache already got its Begin from StartCloudLibrary.
                    if (cache.UpdateCount != 1 && VideoListUpdateBegin != null)
                    {
                        VideoListUpdateBegin(null, null);
                    }

                    // Only cloud-only videos are removed; a video that still has a local file
                    // stays in the list.
                    if (removed != null)
                    {
                        foreach (CloudVideo v in removed)
                        {
                            Video video = FindByPassID(v.PassID);
                            if (!video.IsLocal)
                            {
                                Remove(video);
                            }
                        }
                    }

                    if (added != null)
                    {
                        // An existing video is merged with the cloud data: HasPortable is OR-ed so
                        // a known portable file is not lost, and the browse expiry date comes from
                        // the cloud.
                        foreach (CloudVideo v in added)
                        {
                            Video video = FindByPassID(v.PassID);
                            if (video == null)
                            {
                                Add(NewVideo(v));
                            }
                            else
                            {
                                video.HasPortable = video.HasPortable || v.HasPortable;
                                video.BrowseExpireDate = v.BrowseExpireDate;
                            }
                        }
                    }

                    if (VideoListUpdateEnd != null)
                    {
                        VideoListUpdateEnd(null, null);
                    }
                    return null;
                }),
                null);
        }

        /// <summary>
        /// Builds a cloud-only entry with no local file. Purchases get ViewingTime int.MaxValue,
        /// rentals get their stored hours or 24, and SecondsToPlayback uint.MaxValue goes with
        /// having no local file. The thumbnail is loaded in the background and applied later
        /// through ShowThumbnail.
        /// </summary>
        private Video NewVideo(CloudVideo v)
        {
            Video video = new Video();
            video.ThumbnailPath = v.ThumbnailPath;
            video.TitleName = v.TitleName;
            video.MPAARating = v.MPAARating;
            video.TitleID = v.TitleID;
            video.PassID = v.PassID;
            video.PurchaseType = v.PurchaseType;
            video.HasPortable = v.HasPortable;
            video.BrowseExpireDate = v.BrowseExpireDate;
            video.ViewingTime = video.PurchaseType == EPurchaseType.Rent ? GetViewingPeriod(v.PassID) : int.MaxValue;
            video.IsPremiumLocal = false;
            video.IsLocal = false;
            video.SecondsToPlayback = uint.MaxValue;
            video.Status = EStatus.None;
            video.Percent = 0;

            thumbnailCache.BeginLoad(ref video);

            return video;
        }

        //return hours
        public int GetViewingPeriod(int passID)
        {
            if (periods != null && periods.Contains(passID))
            {
                return periods.Get(passID);
            }
            return 24;
        }

        /// <summary>
        /// The list of non-local videos is taken now on the calling thread; only the removal is
        /// queued to the dispatcher.
        /// </summary>
        private void RemoveCloudVideos()
        {
            List<Video> videos = new List<Video>();
            foreach (Video video in Items)
            {
                if (!video.IsLocal)
                {
                    videos.Add(video);
                }
            }
            dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(delegate(object param)
                {
                    foreach (Video video in videos)
                    {
                        Remove(video);
                    }
                    return null;
                }),
                null);
        }
        #endregion

        #region Syncing CNMM
        /// <summary>
        /// The handlers are attached before the existing contents are read. preparingData makes
        /// CinemaNowCtrl_ContentUpdate ignore events until the loop ends, so content is not added
        /// twice.
        /// </summary>
        private void InitCNMMLibrary()
        {
            Framework.UTrace.TraceOut.Info("{0}: InitCNMMLibrary", DateTime.Now.ToString("mm:ss.fff"));
            CinemaNowCtrl.ContentUpdate += new CinemaNowCtrl.ContentUpdateEventHandler(CinemaNowCtrl_ContentUpdate);
            CinemaNowCtrl.DownloadUpdate += new CinemaNowCtrl.DownloadUpdateEventHandler(CinemaNowCtrl_DownloadUpdate);
            CinemaNowCtrl.Content[] contents = CinemaNowCtrl.Contents;
            if (contents != null)
            {
                preparingData = true;
                foreach (CinemaNowCtrl.Content content in contents)
                {
                    EDownloadStatus status = (EDownloadStatus)CinemaNowCtrl.Control.GetValletraDownloadStatus(content.ContentID);
                    // 100 is kept for every status except downloading, paused and pending, which
                    // ask the control for the real percent.
                    int percent = 100;
                    switch (status)
                    {
                        case EDownloadStatus.DOWNLOADING:
                        case EDownloadStatus.PAUSED:
                        case EDownloadStatus.PENDING:
                            percent = CinemaNowCtrl.Control.GetDownloadPercent(content.ContentID);
                            break;
                    }
                    // Content with a pass ID that is already listed (for example the other
                    // device's file of the same pass) becomes a second file on that video.
                    Video video = FindByPassID(content.PassID);
                    if (video == null)
                    {
                        CinemaNowCtrl.Metadata metadata = CinemaNowCtrl.GetMetadata(content.TitleID);
                        video = NewVideo(content, metadata, status, percent);
                        Add(video);
                    }
                    else
                    {
                        AddVideoFile(video, content, status, percent);
                    }
                }
                preparingData = false;
            }
        }

        /// <summary>
        /// Purchase maps to Buy and Rental to Rent; any other value gives Invalid.
        /// </summary>
        private EPurchaseType Convert(CinemaNowCtrl.EPurchaseType purchaseType)
        {
            if (purchaseType == CinemaNowCtrl.EPurchaseType.Purchase)
            {
                return EPurchaseType.Buy;
            }
            else if (purchaseType == CinemaNowCtrl.EPurchaseType.Rental)
            {
                return EPurchaseType.Rent;
            }
            return EPurchaseType.Invalid;
        }

        /// <summary>
        /// Builds a video from local content plus title metadata; AddVideoFile then sets the local
        /// flags, rental times and status from the content.
        /// </summary>
        private Video NewVideo(CinemaNowCtrl.Content content, CinemaNowCtrl.Metadata metadata, EDownloadStatus status, int percent)
        {
            //for why HttpUtility.HtmlDecode
            //Do not use UTF8 decoder since it will return a string under UTF-8 encoding which is not correct according MSDN, just use a HtmlDecode is enough for our case. 
            Video video = new Video();
            video.TitleName = System.Web.HttpUtility.HtmlDecode(metadata.TitleName);
            video.ThumbnailPath = metadata.BoxArt;
            video.MPAARating = metadata.MPAARating;
            video.TitleID = content.TitleID;
            video.PassID = content.PassID;
            video.AddedToLibrary = content.DateAdded;
            video.PurchaseType = Convert(content.PurchaseType);
            video.BrowseExpireDate = content.BrowseExpireDate;
            video.IsPremiumLocal = false;
            AddVideoFile(video, content, status, percent);

            thumbnailCache.BeginLoad(ref video);
            
            return video;
        }

        /// <summary>
        /// Replaces the file object for the content's device; content for any other device changes
        /// nothing.
        /// </summary>
        private void AddVideoFile(Video video, CinemaNowCtrl.Content content, EDownloadStatus status, int percent)
        {
            if (content.Device == CinemaNowCtrl.EDevice.Premium)
            {
                video.Premium = new VideoFile();
                video.Premium.FileName = content.FilePath;
                video.Premium.ProviderMovieID = content.ContentID;
                video.Premium.ExpectedFileSize = content.TargetFileSize;
                video.Premium.CurrentFileSize = content.ActualFileSize;
                video.Premium.DownloadPercent = percent;
                video.Premium.DownloadStatus = status;

                //We need do this, because rental video may be assigned to portable device when downloading. 
                video.HasPortable = video.HasPortable || content.HasAlternate;
                video.IsPremiumLocal = true;
                video.IsLocal = true;

                // Rentals take the viewing period and pass expiry from the content; purchases get
                // the maximum values, which means no limit and no expiry watch.
                video.ViewingTime = video.PurchaseType == EPurchaseType.Rent ? content.ViewingPeriod : int.MaxValue;
                video.ExpireTime = video.PurchaseType == EPurchaseType.Rent ? content.PassExpire : DateTime.MaxValue;
                // Expiry is watched only for a rental that has not yet expired.
                if (!video.Expired && video.ExpireTime != DateTime.MaxValue)
                {
                    WatchExpire(video.PassID, video.ExpireTime);
                }
                if (status == EDownloadStatus.COMPLETE)
                {
                    // A finished file can play right away; other statuses keep the seconds value
                    // already on the video.
                    video.SecondsToPlayback = 0;
                }
                video.UpdateStatusFromVideoFile();
            }
            else if (content.Device == CinemaNowCtrl.EDevice.Portable)
            {
                video.Portable = new VideoFile();
                video.Portable.FileName = content.FilePath;
                video.Portable.ProviderMovieID = content.ContentID;
                video.Portable.ExpectedFileSize = content.TargetFileSize;
                video.Portable.CurrentFileSize = content.ActualFileSize;
                video.Portable.DownloadPercent = percent;
                video.Portable.DownloadStatus = status;

                // A portable file sets HasPortable and an unlimited ViewingTime whatever the
                // purchase type.
                video.HasPortable = true;
                video.IsLocal = true;
                video.ViewingTime = int.MaxValue;
                video.UpdateStatusFromVideoFile();
            }
        }

        /// <summary>
        /// The content ID decides which file goes: if it matches the Premium file, that file is
        /// cleared; otherwise the Portable one is. The remaining file, if there is one, then sets
        /// the status.
        /// </summary>
        private void RemoveVideoFile(string contentID)
        {
            Video video = FindByGuid(contentID);
            if (video != null)
            {
                if (video.Premium != null && video.Premium.ProviderMovieID == contentID)
                {
                    video.Premium = null;
                    video.IsPremiumLocal = false;
                    video.SecondsToPlayback = uint.MaxValue;
                    if (video.Portable != null)
                    {
                        //this video has portable file, keep it
                        video.IsLocal = true;
                        video.UpdateStatusFromPortable();
                    }
                }
                else
                {
                    video.Portable = null;
                    if (video.Premium != null)
                    {
                        video.IsLocal = true;
                        video.UpdateStatusFromPremium();
                    }
                }
                // With no file left, the video leaves the list when signed out; when signed in it
                // stays as a cloud entry that cannot be played, with its progress reset.
                if (video.Portable == null && video.Premium == null)
                {
                    if (!AuthenticationService.Instance.IsSignedIn)
                    {
                        Remove(video);
                    }
                    else
                    {
                        video.IsLocal = false;
                        video.Status = EStatus.Invalid;
                        video.SecondsToPlayback = uint.MaxValue;
                        video.IsPlayable = false;
                        video.Percent = 0;
                        video.CurrentSize = 0;
                    }
                }
            }
        }

        /// <summary>
        /// True only during the initial content load in InitCNMMLibrary.
        /// </summary>
        private bool preparingData;
        public event System.EventHandler DataReady;

        /// <summary>
        /// Three cases for AddOrUpdate: an unknown pass adds a video, a known pass with a new
        /// device file attaches that file, and an existing file only has its sizes and expiry
        /// refreshed. Any other action removes the file with that content ID.
        /// </summary>
        private void CinemaNowCtrl_ContentUpdate(CinemaNowCtrl.Content content, CinemaNowCtrl.Action action)
        {
            if (preparingData)
            {
                return;
            }
            if (action == CinemaNowCtrl.Action.AddOrUpdate)
            {
                Video video = FindByPassID(content.PassID);
                if (video == null)
                {
                    CinemaNowCtrl.Metadata metadata = CinemaNowCtrl.GetMetadata(content.TitleID);
                    // Unknown status and 100 percent are placeholders until GetDownloadStatusLater
                    // queries the real values.
                    video = NewVideo(content, metadata, EDownloadStatus.UNKNOWN_STATE, 100);
                    Add(video);
                    Framework.UTrace.TraceOut.Info("Add video, {0}({1})", video.TitleName, video.PassID);
                    FireNewLocalVideoArrive(video.PassID);
                    GetDownloadStatusLater(content);
                }
                else if ((content.Device == CinemaNowCtrl.EDevice.Premium && video.Premium == null)
                    || (content.Device == CinemaNowCtrl.EDevice.Portable && video.Portable == null))
                {
                    AddVideoFile(video, content, EDownloadStatus.UNKNOWN_STATE, 100);
                    GetDownloadStatusLater(content);
                }
                else
                {
                    // A changed expiry restarts or creates that pass's timer through WatchExpire.
                    if (video.ExpireTime != content.PassExpire)
                    {
                        video.ExpireTime = content.PassExpire;
                        if (video.ExpireTime != DateTime.MaxValue)
                        {
                            WatchExpire(video.PassID, video.ExpireTime);
                        }
                    }
                    if (content.Device == CinemaNowCtrl.EDevice.Premium)
                    {
                        video.Premium.CurrentFileSize = content.ActualFileSize;
                        video.Premium.ExpectedFileSize = content.TargetFileSize;
                        video.HasPortable = video.HasPortable || content.HasAlternate;
                    }
                    else if (content.Device == CinemaNowCtrl.EDevice.Portable)
                    {
                        video.Portable.CurrentFileSize = content.ActualFileSize;
                        video.Portable.ExpectedFileSize = content.TargetFileSize;
                    }
                }
            }
            else
            {
                RemoveVideoFile(content.ContentID);
            }
        }

        /// <summary>
        /// Queues the status query to the dispatcher, so it runs after the current event handler
        /// has returned.
        /// </summary>
        private void GetDownloadStatusLater(CinemaNowCtrl.Content content)
        {
            dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(delegate(object param)
                {
                    CinemaNowCtrl.GetMetadata(content.TitleID);  //get product type
                    EDownloadStatus status = (EDownloadStatus)CinemaNowCtrl.Control.GetValletraDownloadStatus(content.ContentID);
                    int percent = 100;
                    switch (status)
                    {
                        case EDownloadStatus.DOWNLOADING:
                        case EDownloadStatus.PAUSED:
                        case EDownloadStatus.PENDING:
                            percent = CinemaNowCtrl.Control.GetDownloadPercent(content.ContentID);
                            break;
                    }
                    // The video is looked up again by pass ID because the list may have changed
                    // since the query was queued.
                    Video video = FindByPassID(content.PassID);
                    // The row may have been removed before this ran.
                    if (video != null)
                        video.DownloadUpdate(content.ContentID, status, percent);

                    return null;
                }), null);
        }

        /// <summary>
        /// Raised only for a brand-new video from a content update, never during the initial load.
        /// </summary>
        public event NewLocalVideoArriveEventHandler NewLocalVideoArrive;

        /// <summary>
        /// Sends this collection as the sender with empty args, replacing the null sender of
        /// VideoListUpdateEnd.
        /// </summary>
        private void FireDataReady(object sender, System.EventArgs e)
        {
            if (DataReady != null)
            {
                DataReady(this, new System.EventArgs());
            }
        }

        private void FireNewLocalVideoArrive(int passID)
        {
            if (NewLocalVideoArrive != null)
            {
                NewLocalVideoArrive(passID);
            }
        }
        #endregion

        /// <summary>
        /// A downloading video cannot be deleted at once: the request time is recorded (a repeated
        /// request refreshes it) and the queue moves to another item. The delete then happens in
        /// CinemaNowCtrl_DownloadUpdate once a pause-like update arrives within a minute.
        /// </summary>
        public void Delete(Video video)
        {
            if (video.Status == EStatus.PortableDownloading || video.Status == EStatus.PremiumDownloading)
            {
                if (!videosDeleteWhenPaused.ContainsKey(video))
                {
                    videosDeleteWhenPaused.Add(video, DateTime.Now);
                }
                else
                {
                    videosDeleteWhenPaused[video] = DateTime.Now;
                }
                DownloadNext(video);
            }
            else
            {
                DoDelete(video);
            }
        }

        /// <summary>
        /// Starts the first queued content ID that is not one of this video's files, or stops
        /// downloading when none is left. Example: queue A, B, C with this video owning A starts B.
        /// </summary>
        private void DownloadNext(Video currentVideo)
        {
            string[] downloads = CinemaNowCtrl.VideosInDownloadQueue;
            List<string> ids = new List<string>();
            if (currentVideo.Premium != null)
            {
                ids.Add(currentVideo.Premium.ProviderMovieID);
            }
            if (currentVideo.Portable != null)
            {
                ids.Add(currentVideo.Portable.ProviderMovieID);
            }
            string strCurrentID = String.Empty;
            foreach (string strID in downloads)
            {
                if (!ids.Contains(strID))
                {
                    strCurrentID = strID;
                    break;
                }
            }
            if (strCurrentID != String.Empty)
            {
                CinemaNowCtrl.StartDownloading(strCurrentID);
            }
            else
            {
                CinemaNowCtrl.Control.StopDownloading();
            }
        }

        /// <summary>
        /// Deletes both device files through the control and resets the video to a non-local state.
        /// When signed in the video stays as a cloud entry; when signed out it is removed.
        /// </summary>
        private void DoDelete(Video video)
        {
            if (video.Premium != null)
            {
                CinemaNowCtrl.Control.DeleteContent(video.Premium.ProviderMovieID);
            }
            if (video.Portable != null)
            {
                CinemaNowCtrl.Control.DeleteContent(video.Portable.ProviderMovieID);
            }

            video.Premium = null;
            video.Portable = null;
            video.IsLocal = false;
            video.IsPremiumLocal = false;
            video.Status = EStatus.Invalid;
            video.SecondsToPlayback = uint.MaxValue;
            video.Percent = 0;
            if (!AuthenticationService.Instance.IsSignedIn)
            {
                Remove(video);
            }
        }

        /// <summary>
        /// A zero response code fetches new downloads even when no download or license is reported,
        /// which is only traced; any other code is traced and nothing is fetched.
        /// </summary>
        public void Download(Video video)
        {
            AssignPassToDownloadDestinationResponse response = AuthenticationService.DownloadAPI.queueDownload(video.PassID);

            if (response.ResponseCode == 0)
            {
                if (response.TotalDownloads == 0 && response.TotalLicenses == 0)
                {
                    Framework.UTrace.TraceOut.Info("No license to download: {0}({1})", video.TitleName, video.PassID);
                }
                CinemaNowCtrl.GetNewDownloads(video.PassID);
            }
            else
            {
                Framework.UTrace.TraceOut.Info("Fail to queue download: {0}", response.ResponseMessage);
            }
        }

        public void WatchExpire(int passID, DateTime expire)
        {
            //timer only supports the a time range within int.
            //if expire is beyond this limit, it is not watched
            TimeSpan ts = expire - DateTime.Now;
            // 24 days is 2,073,600,000 ms, below int.MaxValue of 2,147,483,647 (about 24.8 days).
            // An expiry already past gives a negative span, so the interval is clamped to 1 ms and
            // the timer fires at the next tick.
            if (ts.TotalDays < 24)
            {
                int interval = Math.Max(1, (int)ts.TotalMilliseconds);
                // A pass that is already watched reuses its timer with the new interval instead of
                // adding a second one.
                if (watchList.ContainsKey(passID))
                {
                    Timer t = watchList[passID];
                    t.Stop();
                    t.Interval = interval;
                    t.Start();
                }
                else
                {
                    Timer t = new Timer();
                    t.Interval = interval;
                    t.Tag = passID;
                    t.Tick += new EventHandler(UpdateExpire);
                    watchList.Add(passID, t);
                    t.Start();
                }
            }
        }

        /// <summary>
        /// One-shot: the timer is stopped, unsubscribed and removed from watchList before the video
        /// checks whether it has expired. A video no longer in the list is skipped.
        /// </summary>
        private void UpdateExpire(object sender, EventArgs e)
        {
            Timer t = sender as Timer;
            t.Stop();
            int passID = (int)t.Tag;
            t.Tick -= new EventHandler(UpdateExpire);
            watchList.Remove(passID);
            Video video = FindByPassID(passID);
            if (video != null)
            {
                video.CheckExpired();
            }
        }

        /// <summary>
        /// Stops every expiry timer and empties the list; it is called from Uninit.
        /// </summary>
        private void StopWatchExpire()
        {
            foreach (Timer t in watchList.Values)
            {
                t.Stop();
            }
            watchList.Clear();
        }

        /// <summary>
        /// The getter always reflects Count; the setter only records the value so PropertyChanged
        /// is raised when emptiness changes.
        /// </summary>
        public bool HasItems
        {
            get
            {
                return Count > 0;
            }
            set
            {
                if (hasItems != value)
                {
                    hasItems = value;
                    NotifyPropertyChanged("HasItems");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged through the collection's own notification, beside its Count and
        /// Item changes.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            base.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Runs after every add, remove or reset, so HasItems changes when the first item arrives
        /// or the last one leaves.
        /// </summary>
        private void Videos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HasItems = Count > 0;
        }
    }
}
