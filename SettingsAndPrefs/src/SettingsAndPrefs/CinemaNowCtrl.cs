/*
 * Wraps a single media-manager control object in static members, so the rest of the program reads
 * it through one shared facade instead of holding the control itself. Init attaches the control's
 * callbacks, and these turn its raw comma-separated, script-text and XML strings into typed enums,
 * argument classes and Content records, then raise the matching static events. All state is static
 * and shared: the control, the pass ID waiting to start downloading, the standby flag, and the
 * timers that hold back queue-removal events. Nothing else works until Init has run, because every
 * member dereferences the stored control or the collections it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneVik;
using ValletraCentralFx.Framework;
using Framework.UTrace;
using Welrano.RCPlugin.Venue;
using System.Xml;

namespace SettingsAndPrefs
{
    public class CinemaNowCtrl
    {
        private static AlneVik.EvbeTecCtrl _CinemaNowCtrl;

        private static bool standbyEnabled;
        private static PowerManagement powerManager;

        public static AlneVik.EvbeTecCtrl Control { get { return _CinemaNowCtrl; } }

        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that runs the message loop, so the
        /// standby check depends on that loop running.
        /// </summary>
        private static Timer standbyTimer;

        /// <summary>
        /// Start-up: takes the media-manager control, attaches the handlers of its events, creates
        /// the list of pending removals and the power manager and starts the standby timer. The
        /// host calls it once, before anything reads Control.
        /// </summary>
        public static void Init(AlneVik.EvbeTecCtrl control)
        {
            _CinemaNowCtrl = control;
            _CinemaNowCtrl.DeviceStatus += _CinemaNowCtrl_DeviceStatus;
            _CinemaNowCtrl.SynchError += _CinemaNowCtrl_SynchError;
            _CinemaNowCtrl.SynchDeviceProgress += _CinemaNowCtrl_SynchDeviceProgress;
            _CinemaNowCtrl.DownloadUpdate += _CinemaNowCtrl_DownloadUpdate;
            _CinemaNowCtrl.ContentUpdate += _CinemaNowCtrl_ContentUpdate;
            _CinemaNowCtrl.ListUpdate += _CinemaNowCtrl_ListUpdate;

            waitAddEventTimers = new SortedList<string, Timer>();
            powerManager = new PowerManagement();
            standbyEnabled = true;

            // Polls every 30 seconds; a change in download state can take up to that long to
            // affect standby.
            standbyTimer = new Timer();
            standbyTimer.Interval = 30000;
            standbyTimer.Tick += new EventHandler(SetStandby_Tick);
            standbyTimer.Start();
        }

        private static void SetStandby_Tick(object sender, EventArgs e)
        {
            // Calls the power manager only when the state changes: standbyEnabled remembers the
            // last setting, so repeated ticks during one download disable standby once. Init sets
            // it to true, so the first idle tick makes no call.
            if (Control.IsDownloading() == true)
            {
                if (standbyEnabled == true)
                {
                    powerManager.DisableStandby();
                    standbyEnabled = false;
                }
            }
            else
            {
                if (standbyEnabled == false)
                {
                    powerManager.EnableStandby();
                    standbyEnabled = true;
                }
            }
        }

        /// <summary>
        /// Numeric device codes as read from the DEVICE field of content records; the numbering has
        /// gaps, so any other code casts to an unnamed value.
        /// </summary>
        public enum EDevice
        {
            None = 0,
            Premium = 1,
            Flux = 7,
            Portable = 8,
        }

        #region event handling - device changed

        public enum PortableDeviceEvent
        {
            DEVICE_ARRIVED = 0,
            DEVICE_REMOVED = 1,
        }

        public delegate void DeviceChangeEventHandler(PortableDeviceEvent eventType, string deviceName);

        public static event DeviceChangeEventHandler PortableDeviceChanged;

        /// <summary>
        /// The int is cast without a range check, so codes other than 0 and 1 reach subscribers as
        /// unnamed PortableDeviceEvent values.
        /// </summary>
        private static void _CinemaNowCtrl_DeviceStatus(int lDeviceAct, string bstrDeviceName)
        {
            if (PortableDeviceChanged != null)
                PortableDeviceChanged((PortableDeviceEvent)lDeviceAct, bstrDeviceName);
        }

        public class PortableDeviceInfo
        {
            public PortableDeviceInfo(string name, int freeSize)
            {
                this.Name = name;
                this.FreeSize = freeSize;
            }

            public string Name;
            public int FreeSize;
        }

        public static PortableDeviceInfo FirstDevice
        {
            get
            {
                // Expects "name,size" text for device index 0. For example "Player,1024" gives
                // Name "Player" and FreeSize 1024. An empty first field returns null, and a text
                // with no comma and a non-empty name makes infos[1] throw.
                var  deviceinfo = Control.GetDeviceInfo(0);
                string[] infos = deviceinfo.Split(new char[]{','});
                if(!string.IsNullOrEmpty(infos[0]))
                return new PortableDeviceInfo(infos[0], int.Parse(infos[1]));
                return null;
                
            }
        }

        #endregion

        #region event - synchronizing

        /// <summary>
        /// Values run from 0 in declaration order, so each member must keep its position to match
        /// the error codes the control sends.
        /// </summary>
        public enum ESynchError
        {
            SYNCH_ERR_SYNCH_COMPLETE = 0,
            SYNCH_ERR_NO_DEVICE,
            SYNCH_ERR_MULTI_DEVICE,
            SYNCH_ERR_DUP_ITEM,
            SYNCH_ERR_INCORRECT_RIGHTS,
            SYNCH_ERR_LICENSE_NOTEXIST,
            SYNCH_ERR_NORIGHTS,
            SYNCH_ERR_NO_CONN_LICENSE,
            SYNCH_ERR_GET_LIC_FAILED,
            SYNCH_ERR_INVALID_CONTENT,
            SYNCH_ERR_SECOND_TIME,
            SYNCH_ERR_USER_CANCELLED,
            SYNCH_ERR_DEVICE_NOT_APPROVED,
            SYNCH_ERR_DEVICE_BUSY,
            SYNCH_ERR_NOT_ENOUGH_SPACE,
            SYNCH_ERR_CONFIRM_CANCEL,
            SYNCH_ERR_DEVICE_MANAGER_FAILED,
            SYNCH_ERR_SHUTDOWN,
            SYNCH_ERR_SYSTEM_FAILED,
            SYNCH_ERR_NO_CONN_DOWNLOAD,
            SYNCH_ERR_WMP11_INSTALLED,
            SYNCH_ERR_DEVICE_DISCONNECTED,
        }

        public delegate void SyncErrorEventHandler(ESynchError errorType, string description);
        public delegate void SyncProgressEventHandler(string contentID, int progress, long currentSize, long TotalSize);

        public static event SyncErrorEventHandler SyncError;
        public static event SyncProgressEventHandler SyncProgress;

        private static void _CinemaNowCtrl_SynchError(int lErrorCode, string bstrData)
        {
            if (SyncError != null)
                SyncError((ESynchError)lErrorCode, bstrData);
        }

        private static void _CinemaNowCtrl_SynchDeviceProgress(string bstrContentId, string bstrData)
        {
            // Expects "tag,current,total" with sizes in KB; a first field of "SYNCH_END" ends
            // processing with no event.
            string[] segs = bstrData.Split(new char[] { ',' });

            if (segs[0].Equals("SYNCH_END"))
                return;
            long currentSize = long.Parse(segs[1]);
            long totalSize = long.Parse(segs[2]);
            // Progress is worked out from the KB values before they are scaled. For example
            // "X,512,2048" gives 100*512/2048 = 25, then 524288 and 2097152 bytes. A total of 0
            // leaves progress at 0 and avoids division by zero.
            int progress = 0;
            if (totalSize > 0)
                progress = (int)(100 * currentSize / totalSize);
            // Byte values are held in long, so sizes above 2 GB come out whole.
            currentSize *= 1024; //KB to byte
            totalSize *= 1024; //KB to byte

            if (SyncProgress != null)
                SyncProgress(bstrContentId, progress, currentSize, totalSize);
        }

        #endregion

        public delegate void DownloadUpdateEventHandler(DownloadUpdateArgs e);

        /// <summary>
        /// Starting is 100 and the members after it count up to WMPPause at 113; the error group
        /// restarts at 500, so Error_Timeout is 505.
        /// </summary>
        public enum EDownloadStatus
        {
		    Starting = 100,
		    Connecting_ResolvingName,
		    Connecting_NameResolved,
		    Connecting_ConnectingToServer,
		    Connecting_ConnectedToServer,
		    Connecting_Redirecting,
		    Started,
		    Stopping,
		    Stopped,
		    Paused,
		    TargetFilesizeRetrieved,
		    ProgressUpdate,
		    DownloadComplete,
		    WMPPause,
		    InitializingFlux = 200,
		    CanBurn = 201,
		    Error = 500,
		    Error_CantAccessURL,
		    Error_CantOpenTargetFile,
		    Error_CompleteFileAlreadyExists,
		    Error_OutOfSpace,
		    Error_Timeout,
        }

        public class DownloadUpdateArgs
        {
            public DownloadUpdateArgs(string contentID, string strData)
            {
                this.ContentID = contentID;
                // Needs at least six comma fields: status, queue length, percent, downloaded,
                // total, seconds to playback. A missing field or a non-numeric field other than
                // the percent throws out of the constructor.
                var segs = strData.Split(new char[] { ',' });
                this.Status = (EDownloadStatus)int.Parse(segs[0]);
                this.QueueLength = int.Parse(segs[1]);
                try
                {
                    // Drops the last character before parsing, for example "37%" gives 37; an
                    // empty field or unparsable text falls into the catch and sets 0.
                    this.Percent = int.Parse(segs[2].Substring(0, segs[2].Length - 1));
                }
                catch (Exception) { this.Percent = 0; }
                // Parsed as double and then truncated to long, so decimal or exponent text such as
                // "1.5E3" is accepted and becomes 1500.
                this.DownloadedBytes = (long)double.Parse(segs[3]);
                this.TotalBytes = (long)double.Parse(segs[4]);
                this.SecondsToPlayback = uint.Parse(segs[5]);
            }

            public string ContentID { get; private set; }
            public EDownloadStatus Status { get; private set; }
            public int QueueLength { get; private set; }
            public int Percent { get; private set; }
            public long DownloadedBytes { get; private set; }
            public long TotalBytes { get; private set; }
            public uint SecondsToPlayback { get; private set; }
        }

        public static event DownloadUpdateEventHandler DownloadUpdate;

        private static int passIdToDownload;

        /// <summary>
        /// The arguments are parsed before the subscriber check, so bad data throws even when
        /// nothing listens.
        /// </summary>
        private static void _CinemaNowCtrl_DownloadUpdate(string bstrContentId, string bstrData)
        {
            DownloadUpdateArgs args = new DownloadUpdateArgs(bstrContentId, bstrData);

            if (DownloadUpdate != null)
            {
                // Constructing the Guid throws FormatException for an ID not in GUID form, so only
                // GUID-shaped IDs reach subscribers.
                new Guid(bstrContentId);
                {
                    DownloadUpdate(args);
                }
            }
        }

        public static string[] VideosInDownloadQueue
        {
            get
            {
                // The control returns a comma-joined list; an empty queue comes back as an array
                // holding one empty string.
                var videos = _CinemaNowCtrl.GetList((int)EListType.DownloadQueue);
                return videos.Split(new char[] { ',' });
            }
        }

        public static void GetNewDownloads(int passID)
        {
            // The pass ID is recorded only while nothing downloads; _CinemaNowCtrl_ContentUpdate
            // then starts the first arriving Premium item with that pass ID.
            if (!Control.IsDownloading())
            { 
                 passIdToDownload = passID;
            }

            Control.GetNewDownloads();
                       
        }

        public static string StartDownloading(string contentID)
        {
            // Clearing the pending pass ID stops later content updates for the same pass from
            // starting more downloads automatically.
            passIdToDownload = 0;
            return Control.StartDownloading(contentID, 0);
        }

        #region media asset

        /// <summary>
        /// Private list codes passed to the control and compared in ListUpdate; ListType mirrors
        /// the same numbers publicly.
        /// </summary>
        private enum EListType
        {
            None = 0,
            DownloadQueue,
            MyLibrary,
        }

        public enum ListType
        {
            None = 0,
            DownloadQueue,
            Library,
        }

        public enum EPurchaseType
        {
            None = 0,
            Rental,
            Purchase,
            Subscription,
            Burn,
            Preload = 7
        }

        public class Content
        { // typedef CDownloadQ, CMyLibrary

            public string ContentID { get; set; } //@DISKUID
            public string FilePath { get; set; }//@FILEPATH
            public int TitleID { get; set; }//@TITLEID
            public int PassID { get; set; }//@PASSID
            public EDevice Device { get; set; }//@DEVICE
            public long TargetFileSize { get; set; }//@TARGETFS
            public long ActualFileSize { get; set; }//@ACTUALFS
            public DateTime PassExpire { get; set; }//@PASSEXPIRE
            public EPurchaseType PurchaseType { get; set; }//@PURCHTYPE
            public DateTime DateAdded { get; set; }//@DATEADDED
            public bool HasAlternate { get; set; }//@HASALTERNATE
            public DateTime BrowseExpireDate { get; set; }//@BROWSEEXPIREDATE
            public int ViewingPeriod { get; set; }//@VIEWINGPERIOD

            /// <summary>
            /// The text is split on "[%_]": segment 1 is the content ID and segment 3 is a script
            /// that fills an array. Once its prefix and trailing quote are removed, segment 3 is
            /// cut into "KEY\"]=\"value" pieces. For example, `FILEPATH"]="a";__a["TITLEID"]="5"`
            /// gives `FILEPATH"]="a` and `TITLEID"]="5`.
            /// </summary>
            internal static Content FromJavaScript(string strJavaScript)
            {
                if (string.IsNullOrEmpty(strJavaScript))
                    throw new ArgumentNullException("strJavaScript");

                string[] segs = strJavaScript.Split(new string[] { "[%_]" }, StringSplitOptions.None);
                const string PREFIX = "var __a = new Array;__a[\"";

                segs[3] = segs[3].Substring(PREFIX.Length, segs[3].Length - PREFIX.Length);
                if (segs[3].EndsWith("\";"))
                    segs[3] = segs[3].Substring(0, segs[3].Length - "\";".Length);
                else if (segs[3].EndsWith("\""))
                    segs[3] = segs[3].Substring(0, segs[3].Length - "\"".Length);
                string[] segs2 = segs[3].Split(new string[] { "\";__a[\"" }, StringSplitOptions.None);

                Content content = new Content();
                content.ContentID = segs[1];
                // Fields are read by fixed position, so at least 19 pairs are needed. When the key
                // at a position differs, GetValue returns null and the numeric parses throw.
                content.FilePath = GetValue(segs2[0], "FILEPATH");
                content.TitleID = int.Parse(GetValue(segs2[1], "TITLEID"));
                content.Device = (EDevice)int.Parse(GetValue(segs2[4], "DEVICE"));
                content.TargetFileSize = long.Parse(GetValue(segs2[5], "TARGETFS"));
                content.ActualFileSize = long.Parse(GetValue(segs2[6], "ACTUALFS"));
                content.PassExpire = ParseDateTime(GetValue(segs2[7], "PASSEXPIRE"));
                content.PurchaseType = (EPurchaseType)int.Parse(GetValue(segs2[10], "PURCHTYPE"));
                content.DateAdded = ParseDateTime(GetValue(segs2[11], "DATEADDED"));
                content.HasAlternate = "1" == GetValue(segs2[15], "HASALTERNATE");
                content.PassID = int.Parse(GetValue(segs2[16], "PASSID"));
                content.BrowseExpireDate = ParseDateTime(GetValue(segs2[17], "BROWSEEXPIREDATE")); ;
                content.ViewingPeriod = int.Parse(GetValue(segs2[18], "VIEWINGPERIOD"));
                
                return content;
            }

            /// <summary>
            /// Returns null for malformed XML. Each record after the first child of the root is
            /// read by sibling position, not by element name. Positions 1, 2, 3, 6, 7, 8, 9, 12,
            /// 13, 17, 18, 19 and 20 match FromJavaScript's array indices shifted by one for the
            /// leading content ID. Every element read must have a text child.
            /// </summary>
            internal static Content[] FromXML(string strXML)
            {
                //get all contents
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(strXML);
                }
                catch (XmlException) { return null; }

                List<Content> contents = new List<Content>();
                for (int i = 1  /* ignore the first one*/; i < doc.DocumentElement.ChildNodes.Count; i++)
                {
                    XmlNode node = doc.DocumentElement.ChildNodes[i];
                    Content content = new Content();

                    node = node.FirstChild;
                    content.ContentID = node.FirstChild.Value;

                    node = node.NextSibling;
                    content.FilePath = node.FirstChild.Value;

                    node = node.NextSibling;
                    content.TitleID = int.Parse(node.FirstChild.Value);

                    node = node.NextSibling;
                    node = node.NextSibling;
                    node = node.NextSibling;
                    content.Device = (EDevice)int.Parse(node.FirstChild.Value);

                    node = node.NextSibling;
                    content.TargetFileSize = long.Parse(node.FirstChild.Value);

                    node = node.NextSibling;
                    content.ActualFileSize = long.Parse(node.FirstChild.Value);

                    node = node.NextSibling;
                    content.PassExpire = ParseDateTime(node.FirstChild.Value);

                    node = node.NextSibling;
                    node = node.NextSibling;
                    node = node.NextSibling;
                    content.PurchaseType = (EPurchaseType)int.Parse(node.FirstChild.Value);
                    // Only rentals keep their pass expiry; every other purchase type is treated as
                    // never expiring.
                    if (content.PurchaseType != EPurchaseType.Rental)
                    {
                        content.PassExpire = DateTime.MaxValue;
                    }

                    node = node.NextSibling;
                    content.DateAdded = ParseDateTime(node.FirstChild.Value);

                    node = node.NextSibling;
                    node = node.NextSibling;
                    node = node.NextSibling;
                    node = node.NextSibling;
                    content.HasAlternate = "1" == node.FirstChild.Value;

                    node = node.NextSibling;
                    // Preload items leave PassID at 0 and their pass element is not parsed.
                    if (content.PurchaseType != EPurchaseType.Preload)
                    {
                        content.PassID = int.Parse(node.FirstChild.Value);
                    }
                    
                    node = node.NextSibling;
                    content.BrowseExpireDate = ParseDateTime(node.FirstChild.Value);

                    node = node.NextSibling;
                    content.ViewingPeriod = int.Parse(node.FirstChild.Value);

                    
                    contents.Add(content);
                }

                return contents.ToArray();
            }
        }

        #region content update

        public delegate void ContentUpdateEventHandler(Content content, Action action);

        public enum Action
        {
            None = 0,
            AddOrUpdate,
            Remove,
        }

        public static ContentUpdateEventHandler ContentUpdate;

        /// <summary>
        /// Each read asks the control for the full list again and parses it; the result is null
        /// when the XML does not load.
        /// </summary>
        public static Content[] Contents
        {
            get
            {
                string strContents = _CinemaNowCtrl.GetContentAll((int)Format.XML);
                TraceOut.Info("GetContentAll: {0}", strContents);

                Content[] contents = Content.FromXML(strContents);

                return contents;
            }
        }

        enum Format
        {
            JavaScript = 0,
            XML,
        }

        /// <summary>
        /// Parsing is skipped entirely when no handler is attached, so the automatic download start
        /// below happens only while someone subscribes.
        /// </summary>
        private static void _CinemaNowCtrl_ContentUpdate(string bstrContentJS)
        {
            TraceOut.Info("ContentUpdate: {0}", bstrContentJS);
            if (ContentUpdate != null)
            {
                Content content = Content.FromJavaScript(bstrContentJS);
                ContentUpdate(content, Action.AddOrUpdate);
                if (content.PassID == passIdToDownload && content.Device == EDevice.Premium)
                     StartDownloading(content.ContentID);

            }
        }

        /// <summary>
        /// Content IDs whose queue removal is being held back, each mapped to its pending one-shot
        /// timer.
        /// </summary>
        private static SortedList<string, Timer> waitAddEventTimers;

        /// <summary>
        /// SortedList.Add throws ArgumentException if the same ID is queued again while its timer
        /// is still pending.
        /// </summary>
        private static void AddWaitTimer(string contentId)
        {
            Timer timer = new Timer();
            timer.Interval = 3000;
            timer.Tag = contentId;
            timer.Tick += new EventHandler(WaitAddEventTimer_Tick);

            waitAddEventTimers.Add(contentId, timer);

            timer.Start();
        }

        /// <summary>
        /// Fires once per timer: RemoveWaitTimer stops it and drops it from the list before the
        /// removal is reported.
        /// </summary>
        private static void WaitAddEventTimer_Tick(object sender, EventArgs e)
        {
            Timer timer = sender as Timer;
            string contentId = (string)timer.Tag;

            RemoveWaitTimer(contentId);

            FireRemoveEvent(contentId);
        }

        private static void RemoveWaitTimer(string contentId)
        {
            // A library add not preceded by a queue removal has no timer pending.
            Timer timer;
            if (!waitAddEventTimers.TryGetValue(contentId, out timer))
                return;

            timer.Stop();
            timer.Tick -= new EventHandler(WaitAddEventTimer_Tick);

            waitAddEventTimers.Remove(contentId);
        }

        private static void FireRemoveEvent(string contentId)
        {
            if (ContentUpdate != null)
            {
                Content content = new Content();
                content.ContentID = contentId;
                ContentUpdate(content, Action.Remove);
            }
        }

        /// <summary>
        /// Library removals are reported at once. A queue removal is held back for 3 seconds, and a
        /// library add for the same ID within that time cancels it, so an item moving from queue to
        /// library is not reported as removed. Other list and action pairs are only traced.
        /// </summary>
        private static void _CinemaNowCtrl_ListUpdate(int nListId, int nActionId, string bstrListItem)
        {
            TraceOut.Info("ListUpdate: List={0}, Action={1}, {2}", nListId, nActionId, bstrListItem);

            if (nListId == (int)EListType.MyLibrary && nActionId == (int)Action.Remove)
            {
                FireRemoveEvent(bstrListItem);
                return;
            }

            if (nListId == (int)EListType.DownloadQueue && nActionId == (int)Action.Remove)
            {
                //delay the remove event. see [Bug 19303]
                AddWaitTimer(bstrListItem);
                return;
            }

            if (nListId == (int)EListType.MyLibrary && nActionId == (int)Action.AddOrUpdate)
            {
                //cancel the delayed remove event when the item is added to the library. see [Bug 19303]
                RemoveWaitTimer(bstrListItem);
                return;
            }
        }
        #endregion content update

        /// <summary>
        /// Title details parsed from the same script-text shape as Content.FromJavaScript, with
        /// keys at fixed positions 0 to 15.
        /// </summary>
        public class Metadata
        {
            public string Actors { get; set; } //@ACTORS
            public string BoxArt { get; set; }//@BOXART
            public string Copyright { get; set; }//@COPYRIGHT
            public string DescriptionLong { get; set; }//@DESCLONG
            public string Directors { get; set; }//@DIRECTORS
            public string TitleName { get; set; }//@NAME
            public string MPAARating { get; set; }//@RATING
            public string RunTime { get; set; }//@RUNTIME

            internal static Metadata FromJavaScript(string strJavaScript)
            {
                if (string.IsNullOrEmpty(strJavaScript))
                    throw new ArgumentNullException("strJavaScript");

                string[] segs = strJavaScript.Split(new string[] { "[%_]" }, StringSplitOptions.None);
                const string PREFIX = "var __a = new Array;__a[\"";

                segs[3] = segs[3].Substring(PREFIX.Length, segs[3].Length - PREFIX.Length);
                if (segs[3].EndsWith("\";"))
                    segs[3] = segs[3].Substring(0, segs[3].Length - "\";".Length);
                else if (segs[3].EndsWith("\""))
                    segs[3] = segs[3].Substring(0, segs[3].Length - "\"".Length);
                string[] segs2 = segs[3].Split(new string[] { "\";__a[\"" }, StringSplitOptions.None);

                Metadata meta = new Metadata();
                meta.Actors = GetValue(segs2[0], "ACTORS");
                // A null value from a mismatched key still yields "175.jpg", because concatenating
                // with null gives the suffix alone.
                meta.BoxArt = GetValue(segs2[3], "BOXART") + "175.jpg";
                meta.Copyright = GetValue(segs2[5], "COPYRIGHT");
                meta.DescriptionLong= GetValue(segs2[6], "DESCLONG");
                meta.Directors = GetValue(segs2[8], "DIRECTORS");
                meta.TitleName = GetValue(segs2[11], "NAME");
                meta.MPAARating = GetValue(segs2[13], "RATING");
                meta.RunTime = GetValue(segs2[15], "RUNTIME");
                return meta;
            }
        }

        /// <summary>
        /// Get metadata of specified title
        /// </summary>
        public static Metadata GetMetadata(int titleID)
        {
            // The second argument 0 equals Format.JavaScript, which matches the script parser used
            // on the result.
            string strMetadata = _CinemaNowCtrl.GetMetadata(titleID.ToString(), 0);
            return Metadata.FromJavaScript(strMetadata);
        }

        #endregion

        static DateTime ParseDateTime(string strDateTime)
        {
            // Only this exact invariant-culture pattern is accepted, for example "03/05/2024
            // 07:30:00 PM"; any other text throws FormatException.
            DateTime dt = DateTime.ParseExact(strDateTime, "MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
            // Only midnight on 31 December 2999, for example "12/31/2999 12:00:00 AM", maps to
            // DateTime.MaxValue; any other time on that date is kept.
            if (dt == new DateTime(2999, 12, 31))
                return DateTime.MaxValue;
            return dt;

        }

        /// <summary>
        /// Returns the value only when the text before the separator equals key exactly. For
        /// example `NAME"]="Tale` has the separator at index 4 and gives "Tale". A missing
        /// separator, an empty key or a different key returns null.
        /// </summary>
        static string GetValue(string strKeyValue, string key)
        {
            //__a["NAME"]="The Pooh And Tigger Movie: Roo's Preview";
            string SEPARATOR = "\"]=\"";
            int indexOfEqual = strKeyValue.IndexOf(SEPARATOR);
            if (indexOfEqual > 0)
            {
                if (key == strKeyValue.Substring(0, indexOfEqual))
                {
                    string str2 = strKeyValue.Substring(indexOfEqual + SEPARATOR.Length,
                        strKeyValue.Length - indexOfEqual - SEPARATOR.Length);

                    return CommonUtility.TranslateHTMLContent(str2);
                }
            }
            return null;
        }

    }
}
