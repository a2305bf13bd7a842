using System;
using System.Runtime.InteropServices;

namespace AlneVik
{
	/// <summary>
	/// The settings object's default interface, in the order and with the DispIds of
	/// EvbeTecSettingsClass. Its interface ID is not known from the control's type library; the one
	/// below only gives the managed declaration the ID that ComImport requires.
	/// </summary>
	[ComImport, Guid("5C0F5E1A-3D2B-4E7C-9A61-0B8D4F2E7A13")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
	public interface IEvbeTecSettings
	{
		[DispId(3)]
		void CloseOptionsDlg();

		[DispId(4)]
		void RestoreDefaults();

		[DispId(5)]
		void OpenBrowse([In][MarshalAs(UnmanagedType.BStr)] string bstrDirectory);

		[DispId(6)]
		void DeleteCache();

		[DispId(7)]
		void RestoreDefaultSettings();

		[DispId(8)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCacheInUse();

		[DispId(9)]
		bool IsVista();

		[DispId(10)]
		bool GetNeedLogin();

		[DispId(11)]
		void ImportContent();

		[DispId(12)]
		int RevokeMachine(int bSynchronous);

		[DispId(13)]
		int AuthorizeMachine();

		[DispId(14)]
		string allSettings { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
	}

	[ComImport, Guid("E21AD048-DC18-4400-9846-8DB91DAB29E8")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface _IEvbeTecSettingsEvents
	{
		[DispId(1)]
		void ReturnBrowse();

		[DispId(2)]
		void DeletedCache();

		[DispId(3)]
		void RevokeResult();
	}

	public delegate void _IEvbeTecSettingsEvents_ReturnBrowseEventHandler();
	public delegate void _IEvbeTecSettingsEvents_DeletedCacheEventHandler();
	public delegate void _IEvbeTecSettingsEvents_RevokeResultEventHandler();

	[ComEventInterface(typeof(_IEvbeTecSettingsEvents), typeof(_IEvbeTecSettingsEvents_EventProvider))]
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IEvbeTecSettingsEvents_Event
	{
		event _IEvbeTecSettingsEvents_ReturnBrowseEventHandler ReturnBrowse;
		event _IEvbeTecSettingsEvents_DeletedCacheEventHandler DeletedCache;
		event _IEvbeTecSettingsEvents_RevokeResultEventHandler RevokeResult;
	}

	[ComImport, Guid("5C0F5E1A-3D2B-4E7C-9A61-0B8D4F2E7A13")]
	[CoClass(typeof(EvbeTecSettingsClass))]
	public interface EvbeTecSettings : IEvbeTecSettings, _IEvbeTecSettingsEvents_Event
	{
	}

	/// <summary>
	/// The events of _IEvbeTecSettingsEvents_Event, each implemented by its add_X and remove_X
	/// method, and the release of every sink that the finalizer and Dispose run.
	/// </summary>
	internal sealed partial class _IEvbeTecSettingsEvents_EventProvider
	{
		event _IEvbeTecSettingsEvents_ReturnBrowseEventHandler _IEvbeTecSettingsEvents_Event.ReturnBrowse
		{
			add { add_ReturnBrowse(value); }
			remove { remove_ReturnBrowse(value); }
		}

		event _IEvbeTecSettingsEvents_DeletedCacheEventHandler _IEvbeTecSettingsEvents_Event.DeletedCache
		{
			add { add_DeletedCache(value); }
			remove { remove_DeletedCache(value); }
		}

		event _IEvbeTecSettingsEvents_RevokeResultEventHandler _IEvbeTecSettingsEvents_Event.RevokeResult
		{
			add { add_RevokeResult(value); }
			remove { remove_RevokeResult(value); }
		}

		~_IEvbeTecSettingsEvents_EventProvider()
		{
			this.ReleaseSinks();
		}

		// Unadvises every sink that is still connected and releases the connection point. Dispose
		// and the finalizer both run it; a second run finds the connection point null and does
		// nothing.
		private void ReleaseSinks()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint != null)
				{
					foreach (_IEvbeTecSettingsEvents_SinkHelper aEventSinkHelper in this.m_aEventSinkHelpers)
						this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
				// The control may already be gone when the finalizer runs; nothing is left to
				// release then.
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
	}
}
