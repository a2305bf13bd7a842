/*
 * Receives calls through the _IEvbeTecCtrlEvents interface and forwards each one to a matching
 * public delegate field, so subscribers attach by assigning or combining delegates on those
 * fields. Every interface method takes the same path: it tests its own delegate for null, then
 * invokes it with the arguments unchanged. An event with no handler therefore has no effect. The
 * constructor starts all delegates at null and the integer field at zero, and no method here reads
 * that integer.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AlneVik
{
	/// <summary>
	/// The helper class for the sink interface AlneVik._IEvbeTecCtrlEvents
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), 
	TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed 
    class _IEvbeTecCtrlEvents_SinkHelper: _IEvbeTecCtrlEvents
	{
		/// <summary>
		/// There is one field per interface event, and a null field means nothing is subscribed to
		/// that event. A multicast delegate calls its handlers in the order they were combined.
		/// </summary>
		public _IEvbeTecCtrlEvents_ContentUpdateEventHandler m_ContentUpdateDelegate;
		public _IEvbeTecCtrlEvents_MetadataUpdateEventHandler m_MetadataUpdateDelegate;
		public _IEvbeTecCtrlEvents_CallbackExecuteEventHandler m_CallbackExecuteDelegate;
		public _IEvbeTecCtrlEvents_OnWatchEventHandler m_OnWatchDelegate;
		public _IEvbeTecCtrlEvents_BurnUpdateEventHandler m_BurnUpdateDelegate;
		public _IEvbeTecCtrlEvents_SilentMessageEventHandler m_SilentMessageDelegate;
		public _IEvbeTecCtrlEvents_BurnMessageEventHandler m_BurnMessageDelegate;
		public _IEvbeTecCtrlEvents_RefreshQueueEventHandler m_RefreshQueueDelegate;
		public _IEvbeTecCtrlEvents_DownloadUpdateEventHandler m_DownloadUpdateDelegate;
		public _IEvbeTecCtrlEvents_MessageUpdateEventHandler m_MessageUpdateDelegate;
		public _IEvbeTecCtrlEvents_ListUpdateEventHandler m_ListUpdateDelegate;
		public _IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler m_SynchDeviceProgressDelegate;
		public _IEvbeTecCtrlEvents_DeviceStatusEventHandler m_DeviceStatusDelegate;
		public _IEvbeTecCtrlEvents_SynchErrorEventHandler m_SynchErrorDelegate;
		public _IEvbeTecCtrlEvents_ImportContentEventHandler m_ImportContentDelegate;
		public _IEvbeTecCtrlEvents_RevokeMachineEventHandler m_RevokeMachineDelegate;
		public _IEvbeTecCtrlEvents_VenueNotificationEventHandler m_VenueNotificationDelegate;
		/// <summary>
		/// The constructor sets this to zero and the class never touches it again. Because it is
		/// public, any code holding the instance may store a value here.
		/// </summary>
		public int m_dwCookie;
		public void ContentUpdate(string _result)
		{
			// The null check lets events arrive before any handler is attached. Without it,
			// invoking a null delegate would throw NullReferenceException back to the caller of
			// ContentUpdate.
			if (m_ContentUpdateDelegate != null)
			{
				// An exception thrown by a handler is not caught here and propagates to the caller
				// of this method. With several combined handlers, one that throws stops the later
				// ones from running.
				m_ContentUpdateDelegate(_result);
			}
		}

		public void MetadataUpdate(string _result)
		{
			if (m_MetadataUpdateDelegate != null)
			{
				m_MetadataUpdateDelegate(_result);
			}
		}

		public void CallbackExecute(string __nLifeCycle, string __sContequestId)
		{
			if (m_CallbackExecuteDelegate != null)
			{
				m_CallbackExecuteDelegate(__nLifeCycle, __sContequestId);
			}
		}

		public void OnWatch(string __nLicenseId)
		{
			if (m_OnWatchDelegate != null)
			{
				m_OnWatchDelegate(__nLicenseId);
			}
		}

		/// <summary>
		/// Both progress values arrive as strings and are passed on unparsed, so any numeric
		/// conversion falls to the handler.
		/// </summary>
		public void BurnUpdate(string __n__VisibleProgressValue, string __n__TotalNumProgressTicks)
		{
			if (m_BurnUpdateDelegate != null)
			{
				m_BurnUpdateDelegate(__n__VisibleProgressValue, __n__TotalNumProgressTicks);
			}
		}

		public void SilentMessage(string __strMessage)
		{
			if (m_SilentMessageDelegate != null)
			{
				m_SilentMessageDelegate(__strMessage);
			}
		}

		public void BurnMessage(string __strMessage)
		{
			if (m_BurnMessageDelegate != null)
			{
				m_BurnMessageDelegate(__strMessage);
			}
		}

		public void RefreshQueue(string __nFlag)
		{
			if (m_RefreshQueueDelegate != null)
			{
				m_RefreshQueueDelegate(__nFlag);
			}
		}

		public void DownloadUpdate(string __nCompleteness, string __sContentName)
		{
			if (m_DownloadUpdateDelegate != null)
			{
				m_DownloadUpdateDelegate(__nCompleteness, __sContentName);
			}
		}

		/// <summary>
		/// This event carries two integers and no string, and they reach the handler unchanged.
		/// </summary>
		public void MessageUpdate(int __nFlag, int __nMessage)
		{
			if (m_MessageUpdateDelegate != null)
			{
				m_MessageUpdateDelegate(__nFlag, __nMessage);
			}
		}

		public void ListUpdate(int __nFlag, int __nContent, string __sContent)
		{
			if (m_ListUpdateDelegate != null)
			{
				m_ListUpdateDelegate(__nFlag, __nContent, __sContent);
			}
		}

		public void SynchDeviceProgress(string __strDeviceName, string __nMachineID)
		{
			if (m_SynchDeviceProgressDelegate != null)
			{
				m_SynchDeviceProgressDelegate(__strDeviceName, __nMachineID);
			}
		}

		public void DeviceStatus(int __nStatusID, string __strContent)
		{
			if (m_DeviceStatusDelegate != null)
			{
				m_DeviceStatusDelegate(__nStatusID, __strContent);
			}
		}

		public void SynchError(int __nErrorID, string __strContent)
		{
			if (m_SynchErrorDelegate != null)
			{
				m_SynchErrorDelegate(__nErrorID, __strContent);
			}
		}

		public void ImportContent(int __nFlag, string __sContent)
		{
			if (m_ImportContentDelegate != null)
			{
				m_ImportContentDelegate(__nFlag, __sContent);
			}
		}

		public void RevokeMachine(int __nFlag, string __strContent)
		{
			if (m_RevokeMachineDelegate != null)
			{
				m_RevokeMachineDelegate(__nFlag, __strContent);
			}
		}

		public void VenueNotification(string __strMessage)
		{
			if (m_VenueNotificationDelegate != null)
			{
				m_VenueNotificationDelegate(__strMessage);
			}
		}

		/// <summary>
		/// The constructor is internal, so only code in this assembly can create a sink. The
		/// explicit assignments repeat the defaults the runtime already gives, leaving every event
		/// unsubscribed until a delegate is assigned.
		/// </summary>
		internal _IEvbeTecCtrlEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ContentUpdateDelegate = null;
			m_MetadataUpdateDelegate = null;
			m_CallbackExecuteDelegate = null;
			m_OnWatchDelegate = null;
			m_BurnUpdateDelegate = null;
			m_SilentMessageDelegate = null;
			m_BurnMessageDelegate = null;
			m_RefreshQueueDelegate = null;
			m_DownloadUpdateDelegate = null;
			m_MessageUpdateDelegate = null;
			m_ListUpdateDelegate = null;
			m_SynchDeviceProgressDelegate = null;
			m_DeviceStatusDelegate = null;
			m_SynchErrorDelegate = null;
			m_ImportContentDelegate = null;
			m_RevokeMachineDelegate = null;
			m_VenueNotificationDelegate = null;
		}
	}
}
