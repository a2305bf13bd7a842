/*
 * Declares a dual COM interface through which .NET code drives a native COM object: strings come
 * back for content, metadata, devices and settings, and calls start or stop downloads and burns
 * and control the application window. Early-bound calls through it use vtable slots taken from
 * declaration order. The DispId values serve late-bound IDispatch callers. Both must keep matching
 * the native interface.
 */
using System;
using System.Runtime.InteropServices;

namespace AlneVik
{
	/// <summary>
	/// No InterfaceType is given, so the runtime treats the interface as dual: inserting, removing
	/// or reordering members shifts every later vtable slot and breaks calls even when the DispIds
	/// stay correct.
	/// </summary>
	[ComImport, Guid("D54838D8-C2E4-40AA-A5EA-157240D72962")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
	public interface IEvbeTecCtrl
	{
		/// <summary>
		/// String results are returned as BSTRs; the runtime converts each to a .NET string and
		/// frees the native buffer.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMetadataAll(int bXml);

		[DispId(2)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMetadata([In][MarshalAs(UnmanagedType.BStr)] string bstrTitleId, int bXml);

		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContentDLStatus();

		[DispId(4)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContentAll(int bXml);

		[DispId(5)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetList(int lListType);

		[DispId(6)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContent([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId, int bXml);

		[DispId(7)]
		void SaveFirstPlay([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId);

		[DispId(8)]
		void DeleteContent([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId);

		[DispId(9)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string StartDownloading([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId, int bStartBurn);

		/// <summary>
		/// These short results are 16-bit values passed back unchanged; nothing here maps them to
		/// bool, so callers compare the raw number themselves.
		/// </summary>
		[DispId(10)]
		short StopDownloading();

		/// <summary>
		/// The DispIds jump from 10 to 14 here and elsewhere; a member's vtable slot comes from its
		/// position in the declaration, not from its DispId.
		/// </summary>
		[DispId(14)]
		short MinimizeApp();

		[DispId(15)]
		short RestoreApp();

		/// <summary>
		/// The default of 1 is compiled into each calling site, so a caller that omits the argument
		/// passes 1 and the native side cannot tell the difference.
		/// </summary>
		[DispId(16)]
		short ShutdownApp(int bAskOnExit = 1);

		[DispId(19)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAppVersion();

		[DispId(20)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAppID();

		[DispId(22)]
		short IsAppRunning();

		[DispId(23)]
		short IsAppOnline();

		[DispId(27)]
		void ShowMenu(int lType, int x, int y);

		[DispId(29)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDevices();

		[DispId(39)]
		int CancelBurn(int bRemove);

		[DispId(40)]
		void InitializeApp();

		[DispId(41)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ChangeDLQueue([In][MarshalAs(UnmanagedType.BStr)] string bstrTitle);

		/// <summary>
		/// bool results and arguments use the COM interop default for interface methods, which
		/// marshals them as VARIANT_BOOL.
		/// </summary>
		[DispId(42)]
		bool ProcessCNOW([In][MarshalAs(UnmanagedType.BStr)] string bstrData);

		[DispId(43)]
		bool IsDownloading();

		[DispId(44)]
		void MaximizeApp();

		[DispId(45)]
		void Watch([In][MarshalAs(UnmanagedType.BStr)] string bstrPassId);

		[DispId(46)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMachineName();

		[DispId(47)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBurnDevicesInfo();

		[DispId(48)]
		bool GetAdultLibraryFilterFlag();

		[DispId(49)]
		void StartBurn([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId, int lSelectedDeviceIndex, int lSelectedSpeedIndex);

		/// <summary>
		/// A string with no MarshalAs attribute is still passed as a BSTR, the default for strings
		/// in COM interface methods, so it matches the explicitly marked parameters.
		/// </summary>
		[DispId(50)]
		void Burn(string bstrPassId);

		[DispId(51)]
		void EnableBurnPreview(bool bEnable);

		[DispId(52)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContentBurnStatus();

		[DispId(54)]
		void InitBurn(string bstrContentId);

		[DispId(55)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDYKMessage();

		[DispId(56)]
		void ShowDesktopNotification(string bstrContentId, int lMsg);

		[DispId(57)]
		void LaunchIE(string bstrUrl);

		[DispId(58)]
		bool DoesFileExist(string bstrContentId);
		
		[DispId(59)]
		bool IsAppMaximize();

		[DispId(60)]
		void SetIsPlaying(bool newbVal);

		[DispId(61)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDownloadDir();

		[DispId(62)]
		void SetPlayback(string bstrContentId, string bstrTime);

		[DispId(63)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPlayback(string bstrContentId);

		[DispId(64)]
		void PauseDownload(int lSeconds);

		[DispId(65)]
		bool IsVista();

		[DispId(66)]
		void CheckForUpdate();

		[DispId(67)]
		void OpenHtmlDialog(string bstrUrl);

		[DispId(68)]
		void ExecuteUpdate(int bUpdate);

		[DispId(69)]
		bool GetNeedLogin();

		[DispId(70)]
		void EnableStartupTrayicon(bool bIsEnable);

		[DispId(71)]
		void EnableRpc(bool bEnableRpc);

		[DispId(72)]
		void MCEStartMM(bool bIsSilentMode);

		[DispId(73)]
		void LaunchMM(bool bIsSilentMode);
		[DispId(74)]
		void GetNewDownloads();

		[DispId(75)]
		int GetValletraDownloadStatus( [In][MarshalAs(UnmanagedType.BStr)] string nContentId);

		[DispId(76)]
		int GetDownloadPercent( [In][MarshalAs(UnmanagedType.BStr)] string nContentId);

		[DispId(77)]
		void SetLogType( int nType);

		[DispId(78)]
		void ForceCheckForUpdate();

		[DispId(79)]
		void InitiateValletraBurn( [In][MarshalAs(UnmanagedType.BStr)] string bstrContentId);

		[DispId(80)]
		bool ProcessCNOWSilent( [In][MarshalAs(UnmanagedType.BStr)] string bstrData);

		[DispId(81)]
		void SynchFileToDevice([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId, [In] bool bIsUsingDlg);

		[DispId(82)]
		void SetMachineName([In][MarshalAs(UnmanagedType.BStr)] string bstrMachineName);

		[DispId(83)]
		int GetGuiType();

		[DispId(84)]
		void DontShowShutdownWindow();

		[DispId(85)]
		void LaunchConnectionWizard();

		[DispId(86)]
		void CloseDialog();

		[DispId(87)]
		void ShowNoAccount();

		[DispId(88)]
		void SetStartupPath(bool bIsEnable);
		[DispId(89)]
		void SynchCancel([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId);

		[DispId(90)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDeviceInfo(int lIndex);

		[DispId(91)]
		void SetSetting([In][MarshalAs(UnmanagedType.BStr)] string bstrSetting, [In][MarshalAs(UnmanagedType.BStr)] string bstrValue);

		[DispId(92)]
		bool GetAlternate([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId);

		[DispId(93)]
		void ShowMessage(int lType, int lMessage);
		
		[DispId(94)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStoreUrl(int lType);

		[DispId(95)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUpdateString();

		[DispId(96)]
		void CancelContentImport();

		[DispId(97)]
		bool GetAlternateSilent([In][MarshalAs(UnmanagedType.BStr)] string bstrContentId);

		[DispId(98)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSetting([In][MarshalAs(UnmanagedType.BStr)] string bstrSetting);

		[DispId(99)]
		int GetPreloadStatus();

		[DispId(100)]
		void ForcePreload();

		[DispId(101)]
		void HideShortcuts(bool bIsHidden);

		[DispId(102)]
		bool GetPortableByPass([In][MarshalAs(UnmanagedType.BStr)] string bstrPassId);

		[DispId(103)]
		void ShowNotification(int lType, [In][MarshalAs(UnmanagedType.BStr)] string bstrMessage);

		/// <summary>
		/// Returns a bool and also hands back an int through lErrorCode; callers must receive that
		/// int in a variable even if they only test the bool.
		/// </summary>
		[DispId(104)]
		 bool GetLicense([In, MarshalAs(UnmanagedType.BStr)]  string bstrContentId, out int lErrorCode);

		[DispId(105)]
		bool HaveLicense([In, MarshalAs(UnmanagedType.BStr)]  string bstrContentId);

		/// <summary>
		/// Only a setter is declared, so .NET code can assign SilentMode but cannot read it back
		/// through this interface.
		/// </summary>
		[DispId(106)]
		bool SilentMode { [param: In] set; }
	}
}
