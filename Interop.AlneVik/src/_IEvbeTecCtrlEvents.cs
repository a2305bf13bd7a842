/*
 * Declares how the control's events reach managed code: the outgoing dispatch interface the
 * control calls, one delegate per event method with the same parameter list, and the event
 * interface that turns those calls into .NET events. EvbeTecCtrl joins the control's default
 * interface with that event interface, so a single reference both calls the control and takes
 * handlers for its events. Adding a handler goes through the event provider, which connects a sink
 * on the control's connection point; the control then invokes the sink by DispId and the sink
 * passes the call on to the handlers.
 */
using System.Runtime.InteropServices;

namespace AlneVik
{
	/// <summary>
	/// The control's outgoing event interface. The control calls these methods on every sink that
	/// was advised on its connection point, so each DispId must stay equal to the control's own.
	/// </summary>
	[ComImport, Guid("9402D781-B4EC-4D5A-A8B8-97ABE40C6DB4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface _IEvbeTecCtrlEvents
	{
		/// <summary>
		/// The control reaches each method through IDispatch by this number, not by its place in
		/// the list; the numbers run from 1 to 17 without gaps, in declaration order.
		/// </summary>
		[DispId(1)]
		void ContentUpdate([In][MarshalAs(UnmanagedType.BStr)] string _result);

		[DispId(2)]
		void MetadataUpdate([In][MarshalAs(UnmanagedType.BStr)] string _result);

		[DispId(3)]
		void CallbackExecute([In][MarshalAs(UnmanagedType.BStr)] string __nLifeCycle, [In][MarshalAs(UnmanagedType.BStr)] string __sContequestId);

		[DispId(4)]
		void OnWatch([In][MarshalAs(UnmanagedType.BStr)] string __nLicenseId);

		[DispId(5)]
		void BurnUpdate([In][MarshalAs(UnmanagedType.BStr)] string __n__VisibleProgressValue, [In][MarshalAs(UnmanagedType.BStr)] string __n__TotalNumProgressTicks);

		[DispId(6)]
		void SilentMessage([In][MarshalAs(UnmanagedType.BStr)] string __strMessage);

		[DispId(7)]
		void BurnMessage([In][MarshalAs(UnmanagedType.BStr)] string __strMessage);

		[DispId(8)]
		void RefreshQueue([In][MarshalAs(UnmanagedType.BStr)] string __nFlag);

		[DispId(9)]
		void DownloadUpdate([In][MarshalAs(UnmanagedType.BStr)] string __nCompleteness, [In][MarshalAs(UnmanagedType.BStr)] string __sContentName);

		/// <summary>
		/// This is the first method with int arguments, passed by value; every method above it
		/// takes only BSTR strings, which arrive as .NET strings, so their handlers receive text
		/// and any conversion is up to them.
		/// </summary>
		[DispId(10)]
		void MessageUpdate(int __nFlag, int __nMessage);

		/// <summary>
		/// The order is two ints, then a string; the ListUpdate delegate below repeats this order,
		/// and the two lists have to change together.
		/// </summary>
		[DispId(11)]
		void ListUpdate(int __nFlag, int __nContent, [In][MarshalAs(UnmanagedType.BStr)] string __sContent);

		[DispId(12)]
		void SynchDeviceProgress([In][MarshalAs(UnmanagedType.BStr)] string __strDeviceName, [In][MarshalAs(UnmanagedType.BStr)] string __nMachineID);

		[DispId(13)]
		void DeviceStatus(int __nStatusID, [In][MarshalAs(UnmanagedType.BStr)] string __strContent);

		[DispId(14)]
		void SynchError(int __nErrorID, [In][MarshalAs(UnmanagedType.BStr)] string __strContent);

		/// <summary>
		/// ImportContent and RevokeMachine share their names with methods of IEvbeTecSettings, but
		/// here they are calls the control makes to its sinks, each with an int flag and a string.
		/// </summary>
		[DispId(15)]
		void ImportContent(int __nFlag, [In][MarshalAs(UnmanagedType.BStr)] string __sContent);

		[DispId(16)]
		void RevokeMachine(int __nFlag, [In][MarshalAs(UnmanagedType.BStr)] string __strContent);

		[DispId(17)]
		void VenueNotification([In][MarshalAs(UnmanagedType.BStr)] string __strMessage);
	}

	/// <summary>
	/// Each delegate has the same parameter list as the interface method of the same name, and the
	/// matching event below takes handlers of this type; a change to a method's parameters has to
	/// be made here as well.
	/// </summary>
	public delegate void _IEvbeTecCtrlEvents_ContentUpdateEventHandler(string _result);
	public delegate void _IEvbeTecCtrlEvents_MetadataUpdateEventHandler(string _result);
	public delegate void _IEvbeTecCtrlEvents_CallbackExecuteEventHandler(string __nLifeCycle, string __sContequestId);
	public delegate void _IEvbeTecCtrlEvents_OnWatchEventHandler(string __nLicenseId);
	public delegate void _IEvbeTecCtrlEvents_BurnUpdateEventHandler(string __n__VisibleProgressValue, string __n__TotalNumProgressTicks);
	public delegate void _IEvbeTecCtrlEvents_SilentMessageEventHandler(string __strMessage);
	public delegate void _IEvbeTecCtrlEvents_BurnMessageEventHandler(string __strMessage);
	public delegate void _IEvbeTecCtrlEvents_RefreshQueueEventHandler(string __nFlag);
	public delegate void _IEvbeTecCtrlEvents_DownloadUpdateEventHandler(string __nCompleteness, string __sContentName);
	public delegate void _IEvbeTecCtrlEvents_MessageUpdateEventHandler(int __nFlag, int __nMessage);
	public delegate void _IEvbeTecCtrlEvents_ListUpdateEventHandler(int __nFlag, int __nContent, string __sContent);
	public delegate void _IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler(string __strDeviceName, string __nMachineID);
	public delegate void _IEvbeTecCtrlEvents_DeviceStatusEventHandler(int __nStatusID, string __strContent);
	public delegate void _IEvbeTecCtrlEvents_SynchErrorEventHandler(int __nErrorID, string __strContent);
	public delegate void _IEvbeTecCtrlEvents_ImportContentEventHandler(int __nFlag, string __sContent);
	public delegate void _IEvbeTecCtrlEvents_RevokeMachineEventHandler(int __nFlag, string __strContent);
	public delegate void _IEvbeTecCtrlEvents_VenueNotificationEventHandler(string __strMessage);

	/// <summary>
	/// The events of the control as .NET events. The event provider named here advises one sink
	/// helper per added handler on the control's connection point.
	/// </summary>
	[ComEventInterface(typeof(_IEvbeTecCtrlEvents), typeof(_IEvbeTecCtrlEvents_EventProvider))]
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IEvbeTecCtrlEvents_Event
	{
		/// <summary>
		/// There are seventeen events, one per interface method, with the same names; a method
		/// added to _IEvbeTecCtrlEvents needs its delegate above, an event here, and add and remove
		/// accessors in the event provider.
		/// </summary>
		event _IEvbeTecCtrlEvents_ContentUpdateEventHandler ContentUpdate;
		event _IEvbeTecCtrlEvents_MetadataUpdateEventHandler MetadataUpdate;
		event _IEvbeTecCtrlEvents_CallbackExecuteEventHandler CallbackExecute;
		event _IEvbeTecCtrlEvents_OnWatchEventHandler OnWatch;
		event _IEvbeTecCtrlEvents_BurnUpdateEventHandler BurnUpdate;
		event _IEvbeTecCtrlEvents_SilentMessageEventHandler SilentMessage;
		event _IEvbeTecCtrlEvents_BurnMessageEventHandler BurnMessage;
		event _IEvbeTecCtrlEvents_RefreshQueueEventHandler RefreshQueue;
		event _IEvbeTecCtrlEvents_DownloadUpdateEventHandler DownloadUpdate;
		event _IEvbeTecCtrlEvents_MessageUpdateEventHandler MessageUpdate;
		event _IEvbeTecCtrlEvents_ListUpdateEventHandler ListUpdate;
		event _IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler SynchDeviceProgress;
		event _IEvbeTecCtrlEvents_DeviceStatusEventHandler DeviceStatus;
		event _IEvbeTecCtrlEvents_SynchErrorEventHandler SynchError;
		event _IEvbeTecCtrlEvents_ImportContentEventHandler ImportContent;
		event _IEvbeTecCtrlEvents_RevokeMachineEventHandler RevokeMachine;
		event _IEvbeTecCtrlEvents_VenueNotificationEventHandler VenueNotification;
	}

	/// <summary>
	/// The coclass interface: callers declare the control under this type, and new on it creates
	/// EvbeTecCtrlClass. It carries the default interface's ID.
	/// </summary>
	[ComImport, Guid("D54838D8-C2E4-40AA-A5EA-157240D72962")]
	[CoClass(typeof(EvbeTecCtrlClass))]
	public interface EvbeTecCtrl : IEvbeTecCtrl, _IEvbeTecCtrlEvents_Event
	{
	}
}
