#pragma warning disable 1591

namespace AlneVik
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Runtime-callable wrapper for the COM class with this CLSID. Every member is an extern stub,
    /// so the runtime routes each call to the native object, and the class holds no managed state.
    /// Its events arrive through the _IEvbeTecCtrlEvents source interface named in
    /// ComSourceInterfaces. The double null at the end of that string ends the list of source
    /// interfaces.
    /// </summary>
    [ComImportAttribute(), 
     ClassInterfaceAttribute(ClassInterfaceType.None), 
     TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), 
     GuidAttribute("AF86B78A-983F-4591-9E19-3AC9BAE0F7F5"), 
     ComSourceInterfacesAttribute("AlneVik._IEvbeTecCtrlEvents\0\0")]
    public class EvbeTecCtrlClass : IEvbeTecCtrl, EvbeTecCtrl, _IEvbeTecCtrlEvents_Event
    {
    
        /// <summary>
        /// bXml is an int, not a bool, so it crosses as a plain 32-bit value with no conversion,
        /// and any number reaches the native side unchanged. The returned BSTR is copied into a
        /// managed string and the marshaler then frees the native buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMetadataAll([In] int bXml);
    
        /// <summary>
        /// The marshaler allocates a BSTR for bstrTitleId for the length of the call and frees it
        /// afterwards; a null string goes across as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMetadata([In, MarshalAs(UnmanagedType.BStr)] string bstrTitleId, [In] int bXml);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetContentDLStatus();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetContentAll([In] int bXml);
    
        /// <summary>
        /// lListType is passed as a raw int and no enumeration here limits its range, so an
        /// unexpected value reaches the native object as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetList([In] int lListType);
    
        /// <summary>
        /// Same pattern as GetMetadata: a BSTR id in, an int flag, and a BSTR result copied into a
        /// managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetContent([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In] int bXml);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void SaveFirstPlay([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void DeleteContent([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        /// <summary>
        /// bStartBurn is an int, while members such as EnableBurnPreview take a real bool. The two
        /// marshal differently, a 4-byte int versus a 2-byte VARIANT_BOOL, so a parameter must not
        /// be switched between them unless the native type changes too.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string StartDownloading([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In] int bStartBurn);
    
        /// <summary>
        /// The short result is a raw 16-bit value with no bool conversion, unlike IsDownloading,
        /// which returns bool. A caller that reads it as a flag must compare the number itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern short StopDownloading();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern short MinimizeApp();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern short RestoreApp();
    
        /// <summary>
        /// Callers that omit bAskOnExit pass 1, because C# inserts optional-parameter defaults at
        /// each call site. Changing the default here therefore affects only callers that are
        /// rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        public virtual extern short ShutdownApp([In] int bAskOnExit = 1);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAppVersion();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAppID();
    
        /// <summary>
        /// Dispatch ids skip numbers here (20 to 22), as they do elsewhere (10 to 14, 29 to 39).
        /// Each DispId must equal the id the native object assigns, because late-bound callers
        /// invoke by number, so the gaps must not be closed by renumbering.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        public virtual extern short IsAppRunning();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
        public virtual extern short IsAppOnline();
    
        /// <summary>
        /// lType and the x, y values are passed straight through as ints; nothing here applies a
        /// coordinate system or checks a range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
        public virtual extern void ShowMenu([In] int lType, [In] int x, [In] int y);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDevices();
    
        /// <summary>
        /// The int here is the method's own result, not an HRESULT. For every member of this class,
        /// a failing HRESULT from the native call is raised as a COMException before any value is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
        public virtual extern int CancelBurn([In] int bRemove);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
        public virtual extern void InitializeApp();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ChangeDLQueue([In, MarshalAs(UnmanagedType.BStr)] string bstrTitle);
    
        /// <summary>
        /// The bool result is converted from VARIANT_BOOL, so any nonzero native value reads as
        /// true and only 0 reads as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(42)]
        public virtual extern bool ProcessCNOW([In, MarshalAs(UnmanagedType.BStr)] string bstrData);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(43)]
        public virtual extern bool IsDownloading();
    
        /// <summary>
        /// MinimizeApp and RestoreApp return short, but MaximizeApp returns nothing, so its only
        /// failure signal is a thrown COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
        public virtual extern void MaximizeApp();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(45)]
        public virtual extern void Watch([In, MarshalAs(UnmanagedType.BStr)] string bstrPassId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(46)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMachineName();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(47)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetBurnDevicesInfo();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(48)]
        public virtual extern bool GetAdultLibraryFilterFlag();
    
        /// <summary>
        /// The device and speed indices are plain ints. Nothing on the managed side checks that
        /// they fall within what GetDevices or GetBurnDevicesInfo report.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(49)]
        public virtual extern void StartBurn([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In] int lSelectedDeviceIndex, [In] int lSelectedSpeedIndex);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(50)]
        public virtual extern void Burn([In, MarshalAs(UnmanagedType.BStr)] string bstrPassId);
    
        /// <summary>
        /// bEnable is a real bool marshaled as VARIANT_BOOL, so true crosses as -1 and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(51)]
        public virtual extern void EnableBurnPreview([In] bool bEnable);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(52)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetContentBurnStatus();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(54)]
        public virtual extern void InitBurn([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(55)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDYKMessage();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(56)]
        public virtual extern void ShowDesktopNotification([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In] int lMsg);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(57)]
        public virtual extern void LaunchIE([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(58)]
        public virtual extern bool DoesFileExist([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        /// <summary>
        /// Unlike the short-returning IsAppRunning and IsAppOnline, this result is converted to
        /// bool from VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(59)]
        public virtual extern bool IsAppMaximize();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(60)]
        public virtual extern void SetIsPlaying([In] bool newbVal);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDownloadDir();
    
        /// <summary>
        /// Both arguments are BSTRs, so bstrTime reaches the native side as text; any parsing of it
        /// happens there.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(62)]
        public virtual extern void SetPlayback([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In, MarshalAs(UnmanagedType.BStr)] string bstrTime);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(63)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPlayback([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        /// <summary>
        /// lSeconds is passed through as a raw int, so zero or a negative value reaches the native
        /// side unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(64)]
        public virtual extern void PauseDownload([In] int lSeconds);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(65)]
        public virtual extern bool IsVista();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(66)]
        public virtual extern void CheckForUpdate();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(67)]
        public virtual extern void OpenHtmlDialog([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
    
        /// <summary>
        /// bUpdate is an int flag, while the neighbouring EnableStartupTrayicon and EnableRpc take
        /// bool. Callers must pass a number here, not true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(68)]
        public virtual extern void ExecuteUpdate([In] int bUpdate);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(69)]
        public virtual extern bool GetNeedLogin();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(70)]
        public virtual extern void EnableStartupTrayicon([In] bool bIsEnable);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(71)]
        public virtual extern void EnableRpc([In] bool bEnableRpc);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(72)]
        public virtual extern void MCEStartMM([In] bool bIsSilentMode);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(73)]
        public virtual extern void LaunchMM([In] bool bIsSilentMode);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(74)]
        public virtual extern void GetNewDownloads();
    
        /// <summary>
        /// The content id is marshaled as a BSTR, and the int result arrives with no conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(75)]
        public virtual extern int GetValletraDownloadStatus([In, MarshalAs(UnmanagedType.BStr)] string nContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(76)]
        public virtual extern int GetDownloadPercent([In, MarshalAs(UnmanagedType.BStr)] string nContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(77)]
        public virtual extern void SetLogType([In] int nType);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(78)]
        public virtual extern void ForceCheckForUpdate();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(79)]
        public virtual extern void InitiateValletraBurn([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(80)]
        public virtual extern bool ProcessCNOWSilent([In, MarshalAs(UnmanagedType.BStr)] string bstrData);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(81)]
        public virtual extern void SynchFileToDevice([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In] bool bIsUsingDlg);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(82)]
        public virtual extern void SetMachineName([In, MarshalAs(UnmanagedType.BStr)] string bstrMachineName);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(83)]
        public virtual extern int GetGuiType();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(84)]
        public virtual extern void DontShowShutdownWindow();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(85)]
        public virtual extern void LaunchConnectionWizard();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(86)]
        public virtual extern void CloseDialog();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(87)]
        public virtual extern void ShowNoAccount();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(88)]
        public virtual extern void SetStartupPath([In] bool bIsEnable);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(89)]
        public virtual extern void SynchCancel([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        /// <summary>
        /// lIndex is passed through as an int with no range check on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(90)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDeviceInfo([In] int lIndex);
    
        /// <summary>
        /// Stores a value under a setting name as two BSTRs. GetSetting at DispId 98 takes the same
        /// kind of name, but whether it returns this value depends on the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(91)]
        public virtual extern void SetSetting([In, MarshalAs(UnmanagedType.BStr)] string bstrSetting, [In, MarshalAs(UnmanagedType.BStr)] string bstrValue);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(92)]
        public virtual extern bool GetAlternate([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(93)]
        public virtual extern void ShowMessage([In] int lType, [In] int lMessage);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(94)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetStoreUrl([In] int lType);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(95)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUpdateString();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(96)]
        public virtual extern void CancelContentImport();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(97)]
        public virtual extern bool GetAlternateSilent([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(98)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSetting([In, MarshalAs(UnmanagedType.BStr)] string bstrSetting);
    
        /// <summary>
        /// The status arrives as a raw int, and this class defines no meaning for its values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(99)]
        public virtual extern int GetPreloadStatus();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        public virtual extern void ForcePreload();
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(101)]
        public virtual extern void HideShortcuts([In] bool bIsHidden);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
        public virtual extern bool GetPortableByPass([In, MarshalAs(UnmanagedType.BStr)] string bstrPassId);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(103)]
        public virtual extern void ShowNotification([In] int lType, [In, MarshalAs(UnmanagedType.BStr)] string bstrMessage);
    
        /// <summary>
        /// GetLicense reports two results: the bool return, and lErrorCode, which is copied back
        /// into the caller's variable when the call returns. Because the parameter is out, the
        /// caller need not set it first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(104)]
        public virtual extern bool GetLicense([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId, out int lErrorCode);
    
        [MethodImpl(MethodImplOptions.InternalCall), DispId(105)]
        public virtual extern bool HaveLicense([In, MarshalAs(UnmanagedType.BStr)] string bstrContentId);
    
        /// <summary>
        /// SilentMode has only a setter, so code that reads it does not compile. The DispId sits on
        /// both the property and its setter so the set is dispatched as id 106, and the value
        /// crosses as a VARIANT_BOOL.
        /// </summary>
        [DispId(106)]
        public virtual extern bool SilentMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(106)] [param: In] set; }
    
        /// <summary>
        /// Adding a handler to any of these events makes the runtime connect a sink to the native
        /// object's connection point for _IEvbeTecCtrlEvents. The native object raises each event
        /// by calling that sink, and the handler delegate type fixes the arguments passed.
        /// </summary>
        public virtual extern event _IEvbeTecCtrlEvents_ContentUpdateEventHandler ContentUpdate;
        public virtual extern event _IEvbeTecCtrlEvents_MetadataUpdateEventHandler MetadataUpdate;
        public virtual extern event _IEvbeTecCtrlEvents_CallbackExecuteEventHandler CallbackExecute;
        public virtual extern event _IEvbeTecCtrlEvents_OnWatchEventHandler OnWatch;
        public virtual extern event _IEvbeTecCtrlEvents_BurnUpdateEventHandler BurnUpdate;
        public virtual extern event _IEvbeTecCtrlEvents_SilentMessageEventHandler SilentMessage;
        public virtual extern event _IEvbeTecCtrlEvents_BurnMessageEventHandler BurnMessage;
        public virtual extern event _IEvbeTecCtrlEvents_RefreshQueueEventHandler RefreshQueue;
        public virtual extern event _IEvbeTecCtrlEvents_DownloadUpdateEventHandler DownloadUpdate;
        public virtual extern event _IEvbeTecCtrlEvents_MessageUpdateEventHandler MessageUpdate;
        public virtual extern event _IEvbeTecCtrlEvents_ListUpdateEventHandler ListUpdate;
        public virtual extern event _IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler SynchDeviceProgress;
        public virtual extern event _IEvbeTecCtrlEvents_DeviceStatusEventHandler DeviceStatus;
        public virtual extern event _IEvbeTecCtrlEvents_SynchErrorEventHandler SynchError;
        public virtual extern event _IEvbeTecCtrlEvents_ImportContentEventHandler ImportContent;
        public virtual extern event _IEvbeTecCtrlEvents_RevokeMachineEventHandler RevokeMachine;
        /// <summary>
        /// VenueNotification ends the event list. A new event would need a matching member in
        /// _IEvbeTecCtrlEvents_Event and in the source interface, with the dispatch id the native
        /// side uses.
        /// </summary>
        public virtual extern event _IEvbeTecCtrlEvents_VenueNotificationEventHandler VenueNotification;
    }
}
#pragma warning restore 1591
