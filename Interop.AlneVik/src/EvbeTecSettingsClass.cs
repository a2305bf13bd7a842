/*
 * Exposes a creatable COM object as a .NET class whose every method, property and event is extern,
 * so each call is forwarded by the runtime to the COM object identified by the class Guid, and the
 * three events are fed from that object's COM event source.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace AlneVik
{
	[ComImport]
	[Guid("D7890632-A290-45CB-B529-0876BD7A0790")]
	[ComSourceInterfaces("AlneVik._IEvbeTecSettingsEvents\0\0")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	public class EvbeTecSettingsClass : IEvbeTecSettings, EvbeTecSettings, _IEvbeTecSettingsEvents_Event
	{
		 [DispId(3)]
		 public virtual extern void CloseOptionsDlg();

		 [DispId(4)]
		 public virtual extern void RestoreDefaults();

		 [DispId(5)]
		 public virtual extern void OpenBrowse([In][MarshalAs(UnmanagedType.BStr)] string bstrDirectory);

		 [DispId(6)]
		 public virtual extern void DeleteCache();

		 [DispId(7)]
		 public virtual extern void RestoreDefaultSettings();

		 [DispId(8)]
		 [return: MarshalAs(UnmanagedType.BStr)]
		 public virtual extern string GetCacheInUse();
		
		 [DispId(9)]
		 public virtual extern bool IsVista();

		 [DispId(10)]
		 public virtual extern bool GetNeedLogin();

		 [DispId(11)]
		 public virtual extern void ImportContent();

		 [DispId(12)]
		 public virtual extern int RevokeMachine(int bSynchronous);
		 
		 [DispId(13)]
		 public virtual extern int AuthorizeMachine();

		 [DispId(14)]
		 public virtual extern string allSettings { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

		 /// <summary>
		 /// Adding a handler to one of these events hooks a sink onto the COM object's event
		 /// source, so the handler runs when the native object fires the matching event.
		 /// </summary>
		 public virtual extern event _IEvbeTecSettingsEvents_ReturnBrowseEventHandler ReturnBrowse;
		 public virtual extern event _IEvbeTecSettingsEvents_DeletedCacheEventHandler DeletedCache;
		 public virtual extern event _IEvbeTecSettingsEvents_RevokeResultEventHandler RevokeResult;

	}
}
