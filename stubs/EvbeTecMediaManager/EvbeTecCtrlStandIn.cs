// STAND-IN: this file stands in for the native EvbeTec media-manager control (an ActiveX control
// of a host program that cannot run here). It keeps its own download queue, library and portable
// device in memory and answers the program's calls from them, in the formats that
// SettingsAndPrefs.CinemaNowCtrl parses; it raises the control's events when its methods are
// called. Nothing is downloaded or copied: Transfer tells it that bytes of the running download
// have arrived. Only the members that the program calls work; the others throw.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using AlneVik;

namespace EvbeTecMediaManager
{
    public class EvbeTecCtrlStandIn : EvbeTecCtrl
    {
        // The control's list ids, actions, device kinds and purchase types.
        private const int DownloadQueue = 1, MyLibrary = 2;
        private const int AddOrUpdate = 1, Remove = 2;
        private const int Premium = 1, Portable = 8;
        private const int Rental = 1;

        // Download states (DownloadUpdate) and the answers of GetValletraDownloadStatus.
        private const int Started = 106, Paused = 109, ProgressUpdate = 111, DownloadComplete = 112;
        private const int COMPLETE = 0, DOWNLOADING = 1, PENDING = 2, PAUSED = 3, UNKNOWN_STATE = 31;

        // Sync results (SynchError) and device actions (DeviceStatus).
        private const int SYNCH_COMPLETE = 0, SYNCH_NO_DEVICE = 1, SYNCH_INVALID_CONTENT = 9,
            SYNCH_USER_CANCELLED = 11, SYNCH_NOT_ENOUGH_SPACE = 14;
        private const int DEVICE_ARRIVED = 0, DEVICE_REMOVED = 1;

        private const string DateFormat = "MM/dd/yyyy hh:mm:ss tt";
        private static readonly DateTime Never = new DateTime(2999, 12, 31);

        // The keys of a content record, in the control's order; the XML record puts DISKUID first.
        private static readonly string[] ContentKeys = { "FILEPATH", "TITLEID", "NAME", "DLSTATUS", "DEVICE", "TARGETFS",
            "ACTUALFS", "PASSEXPIRE", "DLPERCENT", "FIRSTPLAY", "PURCHTYPE", "DATEADDED", "BOXART", "RATING", "RUNTIME",
            "HASALTERNATE", "PASSID", "BROWSEEXPIREDATE", "VIEWINGPERIOD" };

        // The keys of a title's metadata, in the control's order.
        private static readonly string[] MetadataKeys = { "ACTORS", "ASPECTRATIO", "AUDIOFORMAT", "BOXART", "CLIPAUTHOR",
            "COPYRIGHT", "DESCLONG", "DESCSHORT", "DIRECTORS", "GENRE", "KEYWORDS", "NAME", "PRODUCERS", "RATING",
            "RELEASEDATE", "RUNTIME" };

        private class Item
        {
            public string ContentId;
            public int TitleId;
            public int PassId;
            public int Device;
            public int PurchaseType;
            public int ViewingPeriod;
            public long TargetSize;
            public long Downloaded;
            public bool Paused;
            public bool HasAlternate;
            public bool FirstPlay;
            public DateTime PassExpire = Never;
            public DateTime DateAdded = DateTime.Now;
            public DateTime BrowseExpire;
        }

        private readonly Dictionary<int, IDictionary<string, string>> titles = new Dictionary<int, IDictionary<string, string>>();
        private readonly List<Item> purchases = new List<Item>();
        private readonly List<Item> queue = new List<Item>();
        private readonly List<Item> library = new List<Item>();
        private readonly string downloadFolder;
        private Item active;
        private string deviceName;
        private long deviceFreeKB;

        public EvbeTecCtrlStandIn(string downloadFolder)
        {
            this.downloadFolder = downloadFolder;
        }

        #region what the store and the user do to the media manager

        /// <summary>
        /// Makes a title's metadata known, by the keys of MetadataKeys (NAME, ACTORS, ...).
        /// </summary>
        public void AddTitle(int titleId, IDictionary<string, string> metadata)
        {
            titles[titleId] = new Dictionary<string, string>(metadata);
        }

        /// <summary>
        /// A pass bought in the store; the next GetNewDownloads puts its file into the queue.
        /// </summary>
        public void Purchase(int passId, int titleId, int purchaseType, long fileSize, int viewingPeriodHours)
        {
            purchases.Add(new Item { PassId = passId, TitleId = titleId, Device = Premium, PurchaseType = purchaseType,
                TargetSize = fileSize, ViewingPeriod = viewingPeriodHours, BrowseExpire = DateTime.Now.AddDays(30) });
        }

        /// <summary>
        /// Bytes of the running download have arrived; the last of them completes it.
        /// </summary>
        public void Transfer(string contentId, long bytes)
        {
            if (active == null || active.ContentId != contentId)
                throw new InvalidOperationException(contentId + " is not downloading");
            Item item = active;
            item.Downloaded = Math.Min(item.TargetSize, item.Downloaded + bytes);
            RaiseDownloadUpdate(item, ProgressUpdate);
            if (item.Downloaded < item.TargetSize)
                return;
            active = null;
            // The file is in the library before DownloadComplete, on which a copy to the device starts.
            queue.Remove(item);
            Raise(ListUpdate, DownloadQueue, Remove, item.ContentId);
            library.Add(item);
            Raise(ListUpdate, MyLibrary, AddOrUpdate, item.ContentId);
            RaiseContentUpdate(item);
            RaiseDownloadUpdate(item, DownloadComplete);
        }

        public void ConnectDevice(string name, long freeKB)
        {
            deviceName = name;
            deviceFreeKB = freeKB;
            if (DeviceStatus != null)
                DeviceStatus(DEVICE_ARRIVED, name);
        }

        public void DisconnectDevice()
        {
            string name = deviceName;
            deviceName = null;
            if (DeviceStatus != null)
                DeviceStatus(DEVICE_REMOVED, name);
        }

        #endregion

        #region the control's members that the program calls

        public void GetNewDownloads()
        {
            foreach (Item item in purchases.ToArray())
            {
                purchases.Remove(item);
                AddToQueue(item);
            }
        }

        public string StartDownloading(string bstrContentId, int bStartBurn)
        {
            Item item = Find(queue, bstrContentId);
            if (item == null)
                return "";
            if (active != null && active != item)
                StopDownloading();
            active = item;
            item.Paused = false;
            RaiseDownloadUpdate(item, Started);
            return item.ContentId;
        }

        public short StopDownloading()
        {
            if (active == null)
                return 0;
            Item item = active;
            active = null;
            item.Paused = true;
            RaiseDownloadUpdate(item, Paused);
            return 1;
        }

        public bool IsDownloading()
        {
            return active != null;
        }

        public string GetList(int lListType)
        {
            List<Item> list = (lListType == DownloadQueue) ? queue : library;
            return string.Join(",", list.Select(i => i.ContentId).ToArray());
        }

        public string GetContentAll(int bXml)
        {
            if (bXml == 0)
                throw NotCalled();
            StringBuilder xml = new StringBuilder("<CONTENTS><COUNT>" + library.Count + "</COUNT>");
            foreach (Item item in library)
            {
                xml.Append("<CONTENT><DISKUID>").Append(item.ContentId).Append("</DISKUID>");
                string[] values = ContentValues(item);
                for (int i = 0; i < ContentKeys.Length; i++)
                    xml.Append('<').Append(ContentKeys[i]).Append('>').Append(WebUtility.HtmlEncode(values[i]))
                       .Append("</").Append(ContentKeys[i]).Append('>');
                xml.Append("</CONTENT>");
            }
            return xml.Append("</CONTENTS>").ToString();
        }

        public string GetMetadata(string bstrTitleId, int bXml)
        {
            IDictionary<string, string> metadata;
            if (bXml != 0 || !titles.TryGetValue(int.Parse(bstrTitleId), out metadata))
                return "";
            string value;
            return JavaScript(bstrTitleId, MetadataKeys,
                MetadataKeys.Select(k => metadata.TryGetValue(k, out value) ? value : "").ToArray());
        }

        public int GetValletraDownloadStatus(string nContentId)
        {
            if (Find(library, nContentId) != null)
                return COMPLETE;
            Item item = Find(queue, nContentId);
            if (item == null)
                return UNKNOWN_STATE;
            if (item == active)
                return DOWNLOADING;
            return item.Paused ? PAUSED : PENDING;
        }

        public int GetDownloadPercent(string nContentId)
        {
            Item item = Find(queue, nContentId) ?? Find(library, nContentId);
            return (item == null || item.TargetSize == 0) ? 0 : (int)(100 * item.Downloaded / item.TargetSize);
        }

        public void DeleteContent(string bstrContentId)
        {
            Item item = Find(library, bstrContentId);
            if (item != null)
            {
                library.Remove(item);
                Raise(ListUpdate, MyLibrary, Remove, item.ContentId);
                return;
            }
            item = Find(queue, bstrContentId);
            if (item == null)
                return;
            if (item == active)
                StopDownloading();
            queue.Remove(item);
            Raise(ListUpdate, DownloadQueue, Remove, item.ContentId);
        }

        /// <summary>
        /// Starts the viewing period of a rental.
        /// </summary>
        public void SaveFirstPlay(string bstrContentId)
        {
            Item item = Find(library, bstrContentId);
            if (item == null || item.FirstPlay)
                return;
            item.FirstPlay = true;
            if (item.PurchaseType == Rental)
                item.PassExpire = DateTime.Now.AddHours(item.ViewingPeriod);
            RaiseContentUpdate(item);
        }

        public string GetDeviceInfo(int lIndex)
        {
            if (lIndex != 0 || deviceName == null)
                return "";
            return deviceName + "," + deviceFreeKB;
        }

        /// <summary>
        /// Queues the portable file of a pass whose premium file the media manager holds.
        /// </summary>
        public bool GetPortableByPass(string bstrPassId)
        {
            int passId = int.Parse(bstrPassId);
            Item premium = library.Concat(queue).FirstOrDefault(i => i.PassId == passId && i.Device == Premium);
            return QueuePortable(premium);
        }

        public bool GetAlternate(string bstrContentId)
        {
            return QueuePortable(Find(library, bstrContentId));
        }

        /// <summary>
        /// Copies a downloaded portable file to the device, reporting its progress in KB.
        /// </summary>
        public void SynchFileToDevice(string bstrContentId, bool bIsUsingDlg)
        {
            Item item = Find(library, bstrContentId);
            if (deviceName == null)
            {
                Raise(SynchError, SYNCH_NO_DEVICE, bstrContentId);
                return;
            }
            if (item == null || item.Device != Portable)
            {
                Raise(SynchError, SYNCH_INVALID_CONTENT, bstrContentId);
                return;
            }
            long totalKB = (item.TargetSize + 1023) / 1024;
            if (totalKB > deviceFreeKB)
            {
                Raise(SynchError, SYNCH_NOT_ENOUGH_SPACE, bstrContentId);
                return;
            }
            for (int quarter = 1; quarter <= 4; quarter++)
                Raise(SynchDeviceProgress, item.ContentId, "SYNCH_PROGRESS," + (totalKB * quarter / 4) + "," + totalKB);
            deviceFreeKB -= totalKB;
            Raise(SynchDeviceProgress, item.ContentId, "SYNCH_END," + totalKB + "," + totalKB);
            Raise(SynchError, SYNCH_COMPLETE, item.ContentId);
        }

        public void SynchCancel(string bstrContentId)
        {
            Raise(SynchError, SYNCH_USER_CANCELLED, bstrContentId);
        }

        public bool HaveLicense(string bstrContentId)
        {
            return false;
        }

        /// <summary>
        /// The licence server is not here: every licence request is refused.
        /// </summary>
        public bool GetLicense(string bstrContentId, out int lErrorCode)
        {
            lErrorCode = unchecked((int)0x80070005);
            return false;
        }

        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        // The media manager's own program and its prompts are not here: launching, silencing and
        // shutting it down change nothing this stand-in keeps.
        public void LaunchMM(bool bIsSilentMode)
        {
        }

        public short ShutdownApp(int bAskOnExit)
        {
            return 1;
        }

        public bool SilentMode
        {
            set { }
        }

        #endregion

        #region helpers

        private void AddToQueue(Item item)
        {
            item.ContentId = Guid.NewGuid().ToString("B").ToUpperInvariant();
            queue.Add(item);
            Raise(ListUpdate, DownloadQueue, AddOrUpdate, item.ContentId);
            RaiseContentUpdate(item);
        }

        private bool QueuePortable(Item premium)
        {
            if (premium == null)
                return false;
            premium.HasAlternate = true;
            AddToQueue(new Item { PassId = premium.PassId, TitleId = premium.TitleId, Device = Portable,
                PurchaseType = premium.PurchaseType, TargetSize = premium.TargetSize,
                ViewingPeriod = premium.ViewingPeriod, PassExpire = premium.PassExpire, BrowseExpire = premium.BrowseExpire });
            return true;
        }

        private static Item Find(List<Item> list, string contentId)
        {
            return list.FirstOrDefault(i => string.Equals(i.ContentId, contentId, StringComparison.OrdinalIgnoreCase));
        }

        private string TitleValue(Item item, string key)
        {
            IDictionary<string, string> metadata;
            string value;
            return (titles.TryGetValue(item.TitleId, out metadata) && metadata.TryGetValue(key, out value)) ? value : "";
        }

        private string[] ContentValues(Item item)
        {
            return new string[] {
                downloadFolder + "\\" + item.ContentId + (item.Device == Portable ? ".portable.wmv" : ".wmv"),
                item.TitleId.ToString(), TitleValue(item, "NAME"), GetValletraDownloadStatus(item.ContentId).ToString(),
                item.Device.ToString(), item.TargetSize.ToString(), item.Downloaded.ToString(), Date(item.PassExpire),
                GetDownloadPercent(item.ContentId).ToString(), item.FirstPlay ? "1" : "0", item.PurchaseType.ToString(),
                Date(item.DateAdded), TitleValue(item, "BOXART"), TitleValue(item, "RATING"), TitleValue(item, "RUNTIME"),
                item.HasAlternate ? "1" : "0", item.PassId.ToString(), Date(item.BrowseExpire), item.ViewingPeriod.ToString() };
        }

        private static string Date(DateTime date)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The control's JavaScript record: 1[%_]id[%_]__a[%_]var __a = new Array;__a["KEY"]="VALUE";...
        /// with the values HTML-encoded.
        /// </summary>
        private static string JavaScript(string id, string[] keys, string[] values)
        {
            StringBuilder js = new StringBuilder("1[%_]" + id + "[%_]__a[%_]var __a = new Array;");
            for (int i = 0; i < keys.Length; i++)
                js.Append("__a[\"").Append(keys[i]).Append("\"]=\"").Append(WebUtility.HtmlEncode(values[i])).Append("\";");
            return js.ToString();
        }

        private void RaiseContentUpdate(Item item)
        {
            if (ContentUpdate != null)
                ContentUpdate(JavaScript(item.ContentId, ContentKeys, ContentValues(item)));
        }

        /// <summary>
        /// status, queue length, percent%, downloaded bytes, total bytes, seconds to playback.
        /// </summary>
        private void RaiseDownloadUpdate(Item item, int status)
        {
            if (DownloadUpdate != null)
                DownloadUpdate(item.ContentId, string.Join(",", new string[] { status.ToString(), queue.Count.ToString(),
                    GetDownloadPercent(item.ContentId) + "%", item.Downloaded.ToString(), item.TargetSize.ToString(), "0" }));
        }

        private static void Raise(_IEvbeTecCtrlEvents_ListUpdateEventHandler handler, int list, int action, string id)
        {
            if (handler != null)
                handler(list, action, id);
        }

        private static void Raise(_IEvbeTecCtrlEvents_SynchErrorEventHandler handler, int error, string content)
        {
            if (handler != null)
                handler(error, content);
        }

        private static void Raise(_IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler handler, string id, string data)
        {
            if (handler != null)
                handler(id, data);
        }

        private static Exception NotCalled()
        {
            return new NotSupportedException("The program does not call this member of the media-manager control.");
        }

        #endregion

        #region events

        public event _IEvbeTecCtrlEvents_ContentUpdateEventHandler ContentUpdate;
        public event _IEvbeTecCtrlEvents_MetadataUpdateEventHandler MetadataUpdate;
        public event _IEvbeTecCtrlEvents_CallbackExecuteEventHandler CallbackExecute;
        public event _IEvbeTecCtrlEvents_OnWatchEventHandler OnWatch;
        public event _IEvbeTecCtrlEvents_BurnUpdateEventHandler BurnUpdate;
        public event _IEvbeTecCtrlEvents_SilentMessageEventHandler SilentMessage;
        public event _IEvbeTecCtrlEvents_BurnMessageEventHandler BurnMessage;
        public event _IEvbeTecCtrlEvents_RefreshQueueEventHandler RefreshQueue;
        public event _IEvbeTecCtrlEvents_DownloadUpdateEventHandler DownloadUpdate;
        public event _IEvbeTecCtrlEvents_MessageUpdateEventHandler MessageUpdate;
        public event _IEvbeTecCtrlEvents_ListUpdateEventHandler ListUpdate;
        public event _IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler SynchDeviceProgress;
        public event _IEvbeTecCtrlEvents_DeviceStatusEventHandler DeviceStatus;
        public event _IEvbeTecCtrlEvents_SynchErrorEventHandler SynchError;
        public event _IEvbeTecCtrlEvents_ImportContentEventHandler ImportContent;
        public event _IEvbeTecCtrlEvents_RevokeMachineEventHandler RevokeMachine;
        public event _IEvbeTecCtrlEvents_VenueNotificationEventHandler VenueNotification;

        #endregion

        #region members the program does not call

        public string GetMetadataAll(int bXml) { throw NotCalled(); }
        public string GetContentDLStatus() { throw NotCalled(); }
        public string GetContent(string bstrContentId, int bXml) { throw NotCalled(); }
        public short MinimizeApp() { throw NotCalled(); }
        public short RestoreApp() { throw NotCalled(); }
        public string GetAppVersion() { throw NotCalled(); }
        public string GetAppID() { throw NotCalled(); }
        public short IsAppRunning() { throw NotCalled(); }
        public short IsAppOnline() { throw NotCalled(); }
        public void ShowMenu(int lType, int x, int y) { throw NotCalled(); }
        public string GetDevices() { throw NotCalled(); }
        public int CancelBurn(int bRemove) { throw NotCalled(); }
        public void InitializeApp() { throw NotCalled(); }
        public string ChangeDLQueue(string bstrTitle) { throw NotCalled(); }
        public bool ProcessCNOW(string bstrData) { throw NotCalled(); }
        public void MaximizeApp() { throw NotCalled(); }
        public void Watch(string bstrPassId) { throw NotCalled(); }
        public string GetBurnDevicesInfo() { throw NotCalled(); }
        public bool GetAdultLibraryFilterFlag() { throw NotCalled(); }
        public void StartBurn(string bstrContentId, int lSelectedDeviceIndex, int lSelectedSpeedIndex) { throw NotCalled(); }
        public void Burn(string bstrPassId) { throw NotCalled(); }
        public void EnableBurnPreview(bool bEnable) { throw NotCalled(); }
        public string GetContentBurnStatus() { throw NotCalled(); }
        public void InitBurn(string bstrContentId) { throw NotCalled(); }
        public string GetDYKMessage() { throw NotCalled(); }
        public void ShowDesktopNotification(string bstrContentId, int lMsg) { throw NotCalled(); }
        public void LaunchIE(string bstrUrl) { throw NotCalled(); }
        public bool DoesFileExist(string bstrContentId) { throw NotCalled(); }
        public bool IsAppMaximize() { throw NotCalled(); }
        public void SetIsPlaying(bool newbVal) { throw NotCalled(); }
        public string GetDownloadDir() { throw NotCalled(); }
        public void SetPlayback(string bstrContentId, string bstrTime) { throw NotCalled(); }
        public string GetPlayback(string bstrContentId) { throw NotCalled(); }
        public void PauseDownload(int lSeconds) { throw NotCalled(); }
        public bool IsVista() { throw NotCalled(); }
        public void CheckForUpdate() { throw NotCalled(); }
        public void OpenHtmlDialog(string bstrUrl) { throw NotCalled(); }
        public void ExecuteUpdate(int bUpdate) { throw NotCalled(); }
        public bool GetNeedLogin() { throw NotCalled(); }
        public void EnableStartupTrayicon(bool bIsEnable) { throw NotCalled(); }
        public void EnableRpc(bool bEnableRpc) { throw NotCalled(); }
        public void MCEStartMM(bool bIsSilentMode) { throw NotCalled(); }
        public void SetLogType(int nType) { throw NotCalled(); }
        public void ForceCheckForUpdate() { throw NotCalled(); }
        public void InitiateValletraBurn(string bstrContentId) { throw NotCalled(); }
        public bool ProcessCNOWSilent(string bstrData) { throw NotCalled(); }
        public void SetMachineName(string bstrMachineName) { throw NotCalled(); }
        public int GetGuiType() { throw NotCalled(); }
        public void DontShowShutdownWindow() { throw NotCalled(); }
        public void LaunchConnectionWizard() { throw NotCalled(); }
        public void CloseDialog() { throw NotCalled(); }
        public void ShowNoAccount() { throw NotCalled(); }
        public void SetStartupPath(bool bIsEnable) { throw NotCalled(); }
        public void SetSetting(string bstrSetting, string bstrValue) { throw NotCalled(); }
        public void ShowMessage(int lType, int lMessage) { throw NotCalled(); }
        public string GetStoreUrl(int lType) { throw NotCalled(); }
        public string GetUpdateString() { throw NotCalled(); }
        public void CancelContentImport() { throw NotCalled(); }
        public bool GetAlternateSilent(string bstrContentId) { throw NotCalled(); }
        public string GetSetting(string bstrSetting) { throw NotCalled(); }
        public int GetPreloadStatus() { throw NotCalled(); }
        public void ForcePreload() { throw NotCalled(); }
        public void HideShortcuts(bool bIsHidden) { throw NotCalled(); }
        public void ShowNotification(int lType, string bstrMessage) { throw NotCalled(); }

        #endregion
    }
}
