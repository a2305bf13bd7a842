/*
 * Keeps download and playability state of a library title in a form WPF can bind to. VideoFile
 * holds the progress of one download and refreshes it from CinemaNowCtrl update arguments. Video
 * owns up to two VideoFiles, Premium and Portable, routes each update to the one whose
 * ProviderMovieID matches, then copies that file's percent, sizes and status into its dependency
 * properties. IsPlayable is recomputed whenever Expired, IsPremiumLocal or SecondsToPlayback is
 * set, and a static PlayableChanged event fires when it flips. While Status is SyncStarting or
 * Syncing, premium updates refresh the VideoFile but leave Video's shown progress alone.
 * CloudVideo is a plain data holder with no download fields.
 */
using System;
using System.Text;
using System.IO;
using System.Windows;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    public class VideoFile
    {      
        public string FileName { get; set; }
        public string ProviderMovieID { get; set; }
        public long ExpectedFileSize { get; set; }
        public long CurrentFileSize { get; set; }
        public EDownloadStatus DownloadStatus { get; set; }
        public int DownloadPercent { get; set; }

        /// <summary>
        /// Overwrites sizes and percent from the arguments on every call; only the status is
        /// derived, through Convert or the zero-byte rule below.
        /// </summary>
        public void DownloadUpdate(SettingsAndPrefs.CinemaNowCtrl.DownloadUpdateArgs e)
        {
            ExpectedFileSize = e.TotalBytes;
            CurrentFileSize = e.DownloadedBytes;
            DownloadPercent = e.Percent;

            // CN is complaining that the status has not updated yet (Pending state)
            // despite the fact that there are bytes downloaded already
            // quick workaround for this
            if (CurrentFileSize == 0)
            {
                // For example, a ProgressUpdate report with DownloadedBytes 0 gives PENDING, while
                // the same report with 500 bytes gives DOWNLOADING.
                DownloadStatus = EDownloadStatus.PENDING;
            }
            else
            {
                DownloadStatus = Convert(e.Status);
            }
        }

        /// <summary>
        /// A missing file is a no-op; only IOException is caught and traced, so other exceptions
        /// from File.Delete reach the caller.
        /// </summary>
        public void DeleteFile()
        {
            if (File.Exists(FileName))
            {
                try
                {
                    File.Delete(FileName);
                }
                catch (IOException ex)
                {
                    UTrace.TraceOut.Error(ex);
                }
            }
        }

        /// <summary>
        /// Only DownloadComplete, ProgressUpdate and Paused map to a known state; everything else becomes
        /// UNKNOWN_STATE. PENDING comes only from the zero-byte rule in DownloadUpdate.
        /// </summary>
        internal static EDownloadStatus Convert(SettingsAndPrefs.CinemaNowCtrl.EDownloadStatus status)
        {
            SettingsAndPrefs.CinemaNowCtrl.EDownloadStatus eStatus;
            eStatus = status;
            switch (eStatus)
            {
                case SettingsAndPrefs.CinemaNowCtrl.EDownloadStatus.DownloadComplete:
                    return EDownloadStatus.COMPLETE;
                case SettingsAndPrefs.CinemaNowCtrl.EDownloadStatus.ProgressUpdate:
                    return EDownloadStatus.DOWNLOADING;
                case SettingsAndPrefs.CinemaNowCtrl.EDownloadStatus.Paused:
                    return EDownloadStatus.PAUSED;
                default:
                    return EDownloadStatus.UNKNOWN_STATE;
            }
        }

    }

    public class Video : DependencyObject
    {
        #region Static Properties

        /// <summary>
        /// Registered as dependency properties so bound UI sees changes; the plain auto-properties
        /// such as TitleName raise no change notification.
        /// </summary>
        private static readonly DependencyProperty ThumbnailPathProperty =
          DependencyProperty.Register("ThumbnailPath", typeof(string), typeof(Video),
              new PropertyMetadata());

        private static readonly DependencyProperty HasPortableProperty =
          DependencyProperty.Register("HasPortable", typeof(bool), typeof(Video),
              new PropertyMetadata(false));

        /// <summary>
        /// MaxValue means a title never counts as expired until a real time is set.
        /// </summary>
        private static readonly DependencyProperty ExpireTimeProperty =
            DependencyProperty.Register("ExpireTime",  typeof(DateTime), typeof(Video),
              new PropertyMetadata(DateTime.MaxValue));

        private static readonly DependencyProperty ExpiredProperty =
            DependencyProperty.Register("Expired", typeof(bool), typeof(Video),
              new PropertyMetadata(false));

        private static readonly DependencyProperty IsPremiumLocalProperty =
          DependencyProperty.Register("IsPremiumLocal", typeof(bool), typeof(Video),
              new PropertyMetadata(false));

        private static readonly DependencyProperty IsLocalProperty =
          DependencyProperty.Register("IsLocal", typeof(bool), typeof(Video),
              new PropertyMetadata(false));

        private static readonly DependencyProperty IsPlayableProperty =
            DependencyProperty.Register("IsPlayable", typeof(bool), typeof(Video),
              new PropertyMetadata(false));

        /// <summary>
        /// Static, so one subscription hears every Video; the handler tells instances apart by its
        /// first argument.
        /// </summary>
        public delegate void PlayableChangedHandler(Video v, bool bPlayable);
        public static event PlayableChangedHandler PlayableChanged;

        /// <summary>
        /// MaxValue counts as not ready; IsPlayable needs this to be exactly 0.
        /// </summary>
        private static readonly DependencyProperty SecondsToPlaybackProperty =
            DependencyProperty.Register("SecondsToPlayback", typeof(uint), typeof(Video),
              new PropertyMetadata(UInt32.MaxValue));

        private static DependencyProperty StatusProperty =
            DependencyProperty.Register("Status", typeof(EStatus), typeof(Video),
                new PropertyMetadata(EStatus.Invalid /* just something to start*/ ));
 
        private static DependencyProperty PercentProperty =
                DependencyProperty.Register("Percent", typeof(int), typeof(Video),
                    new PropertyMetadata(0));

        private static DependencyProperty CurrentSizeProperty =
                DependencyProperty.Register("CurrentSize", typeof(long), typeof(Video),
                    new PropertyMetadata((long)0));

        private static DependencyProperty TotalSizeProperty =
                    DependencyProperty.Register("TotalSize", typeof(long), typeof(Video),
                        new PropertyMetadata((long)1)); //don't default this to 0 so that when we try to divide by 0....
         
        #endregion

        #region Instance Properties
        public string ThumbnailPath
        {
            get
            {
                return (string)GetValue(ThumbnailPathProperty);
            }
            set
            {
                SetValue(ThumbnailPathProperty, value);
            }
        }

        public string TitleName { get; set; }
        public string MPAARating { set; get; }

        public int TitleID { get; set; }
        public int PassID { get; set; }
        public EPurchaseType PurchaseType { get; set; }
        public DateTime AddedToLibrary { get; set; }
        public DateTime BrowseExpireDate { get; set; }
        
        public bool HasPortable
        {
            get
            {
                return (bool)GetValue(HasPortableProperty);
            }
            set
            {
                SetValue(HasPortableProperty, value);
            }
        }

        /// <summary>
        /// Indicates whether the video has been partially watched
        /// Use this value to display that information on the UI
        /// </summary>
        public int ViewingTime { get; set; }

        public DateTime ExpireTime
        {
            get
            {
                return (DateTime)GetValue(ExpireTimeProperty);
            }
            set
            {
                // WPF bindings and animations write through SetValue directly and skip this
                // setter, so CheckExpired runs only when the CLR property is assigned.
                SetValue(ExpireTimeProperty, value);

                //take the opportunity to change expire
                this.CheckExpired();
            }
        }

        public bool Expired
        {
            get
            {
                return (bool)GetValue(ExpiredProperty);
            }
            // Private: Expired changes only through CheckExpired, and each change recomputes
            // IsPlayable.
            private set
            {
                SetValue(ExpiredProperty, value);

                //Update IsPlayable when we set Expired            
                IsPlayable = IsPremiumLocal && !Expired && SecondsToPlayback == 0;
            }
        }
        public void CheckExpired()
        {
            // Compared against the clock at call time only; Expired does not flip by itself later.
            // For example, an ExpireTime of yesterday gives Expired true, and IsPlayable becomes
            // false even for a premium-local title with SecondsToPlayback 0.
            Expired = this.ExpireTime < DateTime.Now;
        }

        public bool IsPremiumLocal
        {
            get
            {
                return (bool)GetValue(IsPremiumLocalProperty);
            }
            set
            {
                SetValue(IsPremiumLocalProperty, value);

                //Update IsPlayable when we set IsPremiumLocal         
                IsPlayable = IsPremiumLocal && !Expired && SecondsToPlayback == 0;
            }
        }

        public bool IsLocal
        {
            get
            {
                return (bool)GetValue(IsLocalProperty);
            }
            set
            {
                SetValue(IsLocalProperty, value);
            }
        }

        /// <summary>
        /// Public, so outside code can set it, but any later set of Expired, IsPremiumLocal or
        /// SecondsToPlayback overwrites it with their combination.
        /// </summary>
        public bool IsPlayable
        {
            get
            {
                return (bool)GetValue(IsPlayableProperty);
            }
            set
            {
                // Read before SetValue so the event fires only on a real change. With
                // IsPremiumLocal true and not expired, setting SecondsToPlayback to 0 turns false
                // into true and raises the event once; setting 0 again raises nothing.
                bool bOldValue = IsPlayable;
                SetValue(IsPlayableProperty, value);
                if (bOldValue != value)
                {
                    if (PlayableChanged != null)
                    {
                        PlayableChanged(this, value);
                    }
                }
            }
        }

        public UInt32 SecondsToPlayback
        {
            get
            {
                return (UInt32)GetValue(SecondsToPlaybackProperty);
            }
            set
            {
                SetValue(SecondsToPlaybackProperty, value);

                //Update IsPlayable when we set SecondPlayback                
                IsPlayable = IsPremiumLocal && !Expired && SecondsToPlayback == 0;
            }
        }

        public EStatus Status
        {
            get { return (EStatus)GetValue(StatusProperty); }
            set
            {
                SetValue(StatusProperty, value);
            }
        }

        public int Percent
        {
            get { return (int)GetValue(PercentProperty); }
            set
            {
                SetValue(PercentProperty, value);
            }
        }

        public long CurrentSize
        {
            get { return (long)GetValue(CurrentSizeProperty); }
            set
            {
                SetValue(CurrentSizeProperty, value);
            }
        }

        public long TotalSize
        {
            get { return (long)GetValue(TotalSizeProperty); }
            set
            {
                SetValue(TotalSizeProperty, value);
            }
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Premium is matched first, so if both files share a ContentID only Premium is updated; a
        /// ContentID matching neither is ignored.
        /// </summary>
        public void DownloadUpdate(SettingsAndPrefs.CinemaNowCtrl.DownloadUpdateArgs e)
        {
            if (Premium != null && Premium.ProviderMovieID == e.ContentID)
            {
                Premium.DownloadUpdate(e);

                if (Premium.DownloadStatus == EDownloadStatus.DOWNLOADING)
                {
                    // Runs before the sync check, so the countdown keeps moving during a sync;
                    // UpdateStatusFromPremium later sets it to 0 on completion and to MaxValue on
                    // pause, pending or error.
                    SecondsToPlayback = e.SecondsToPlayback;
                }

                // During a sync the VideoFile is still refreshed, but Percent, sizes and Status
                // stay as they are.
                if (Status == EStatus.SyncStarting || Status == EStatus.Syncing)
                {
                    return;
                }

                UpdateStatusFromPremium();
            }
            else if (Portable != null && Portable.ProviderMovieID == e.ContentID)
            {
                Portable.DownloadUpdate(e);

                //if portable is downloading and we are in a sync starting state...
                if (Status == EStatus.SyncStarting && Portable.DownloadStatus == EDownloadStatus.PENDING)
                {
                    return;
                }

                // A paused or unknown portable copy defers to UpdateStatusFromVideoFile, which
                // shows Premium instead when one exists; for example, a paused portable with a
                // finished premium shows PremiumDownloadComplete.
                if (Portable.DownloadStatus == EDownloadStatus.PAUSED || Portable.DownloadStatus == EDownloadStatus.UNKNOWN_STATE)
                {
                    UpdateStatusFromVideoFile();
                }
                else
                {
                    UpdateStatusFromPortable();
                }
            }
        }

        /// <summary>
        /// Sets status and percent directly, so sizes and SecondsToPlayback stay untouched and the
        /// zero-byte PENDING rule does not apply.
        /// </summary>
        public void DownloadUpdate(string contentID, EDownloadStatus status, int percent)
        {
            if (Premium != null && Premium.ProviderMovieID == contentID)
            {
                Premium.DownloadStatus = status;
                Premium.DownloadPercent = percent;

                if (Status == EStatus.SyncStarting || Status == EStatus.Syncing)
                {
                    return;
                }

                UpdateStatusFromPremium();
            }
            else if (Portable != null && Portable.ProviderMovieID == contentID)
            {
                Portable.DownloadStatus = status;
                Portable.DownloadPercent = percent;

                //if portable is downloading and we are in a sync starting state...
                if (Status == EStatus.SyncStarting && Portable.DownloadStatus == EDownloadStatus.PENDING)
                {
                    return;
                }

                if (Portable.DownloadStatus == EDownloadStatus.PAUSED || Portable.DownloadStatus == EDownloadStatus.UNKNOWN_STATE)
                {
                    UpdateStatusFromVideoFile();
                }
                else
                {
                    UpdateStatusFromPortable();
                }
            }
        }

        /// <summary>
        /// Fetches metadata by TitleID on every call; nothing is cached here.
        /// </summary>
        public VideoMetas GetMetas()
        {
            SettingsAndPrefs.CinemaNowCtrl.Metadata meta = SettingsAndPrefs.CinemaNowCtrl.GetMetadata(TitleID);
            return VideoMetas.Convert(meta);
        }

        /// <summary>
        /// Chooses the source for the shown state in order: keep it during a sync, a downloading
        /// portable, then premium if present, else portable, which does nothing when Portable is
        /// also null.
        /// </summary>
        public void UpdateStatusFromVideoFile()
        {
            //if we are syncing, don't change the Status
            if (Status == EStatus.SyncStarting || Status == EStatus.Syncing)
            {
                return;
            }

            //if Portable is downloading, use that
            if (Portable != null && Portable.DownloadStatus == EDownloadStatus.DOWNLOADING)
            {
                UpdateStatusFromPortable();
            }
            //use premium if premium
            else if (Premium != null)
            {
                UpdateStatusFromPremium();
            }
            else  //use Portable
            {
                UpdateStatusFromPortable();
            }
        }

        /// <summary>
        /// Copies progress first, then maps status; UNKNOWN_STATE falls to the default and shows as
        /// an error. DOWNLOADING leaves SecondsToPlayback as set by DownloadUpdate, while COMPLETE
        /// sets it to 0, which can make the title playable.
        /// </summary>
        public void UpdateStatusFromPremium()
        {
            if (Premium != null)
            {
                Percent = Premium.DownloadPercent;
                CurrentSize = Premium.CurrentFileSize;
                TotalSize = Premium.ExpectedFileSize;

                switch (Premium.DownloadStatus)
                {
                    case EDownloadStatus.DOWNLOADING:
                        this.Status = EStatus.PremiumDownloading;
                        break;
                    case EDownloadStatus.COMPLETE:
                        this.Status = EStatus.PremiumDownloadComplete;
                        Percent = 100;
                        SecondsToPlayback = 0;
                        break;
                    case EDownloadStatus.PAUSED:
                        this.Status = EStatus.PremiumDownloadPaused;
                        SecondsToPlayback = UInt32.MaxValue;
                        break;
                    case EDownloadStatus.PENDING:
                        this.Status = EStatus.PremiumDownloadPending;
                        SecondsToPlayback = UInt32.MaxValue;
                        break;
                    default:
                        this.Status = EStatus.PremiumDownloadError;
                        SecondsToPlayback = UInt32.MaxValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Never touches SecondsToPlayback, so the portable copy never changes IsPlayable.
        /// </summary>
        public void UpdateStatusFromPortable()
        {
            if (Portable != null)
            {
                Percent = Portable.DownloadPercent;
                CurrentSize = Portable.CurrentFileSize;
                TotalSize = Portable.ExpectedFileSize;

                switch (Portable.DownloadStatus)
                {
                    case EDownloadStatus.DOWNLOADING:
                        this.Status = EStatus.PortableDownloading;
                        break;
                    case EDownloadStatus.COMPLETE:
                        this.Status = EStatus.PortableDownloadComplete;
                        Percent = 100;
                        break;
                    case EDownloadStatus.PAUSED:
                        this.Status = EStatus.PortableDownloadPaused;
                        break;
                    case EDownloadStatus.PENDING:
                        this.Status = EStatus.PortableDownloadPending;
                        break;
                    default:
                        this.Status = EStatus.PortableDownloadError;
                        break;
                }
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Null when the title has no such copy; every method here checks for null before use.
        /// </summary>
        public VideoFile Premium;
        public VideoFile Portable;
        #endregion
    }

    /// <summary>
    /// Video class for representing the UI details of Cloud titles
    /// Cloud titles, unlike Local titles, do not have any Download information
    /// </summary>
    public class CloudVideo
    {
        /// <summary>
        /// Plain auto-properties: unlike Video, changes here do not notify bound UI.
        /// </summary>
        public string ThumbnailPath { get; set; }
        public string TitleName { get; set; }
        public string MPAARating { get; set; }

        public int TitleID { get; set; }
        public int PassID { get; set; }
        public EPurchaseType PurchaseType { get; set; }

        public bool HasPortable { get; set; }
        public DateTime BrowseExpireDate { get; set; }
    }
}
