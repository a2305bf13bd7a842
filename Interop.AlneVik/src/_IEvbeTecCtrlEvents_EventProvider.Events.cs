/*
 * Maps each event of _IEvbeTecCtrlEvents_Event onto the provider's add_X and remove_X methods, and
 * lets go of the connection point when the provider is finalized. Every accessor only forwards to
 * its method, so the advising of sinks and the bookkeeping of handlers live in those methods. This
 * part touches m_ConnectionPoint and m_aEventSinkHelpers only in ReleaseSinks, under the
 * provider's own monitor.
 */
using System;
using System.Runtime.InteropServices;

namespace AlneVik
{
	/// <summary>
	/// The events of _IEvbeTecCtrlEvents_Event, each implemented by its add_X and remove_X method,
	/// and the release of every sink that the finalizer and Dispose run.
	/// </summary>
	internal sealed partial class _IEvbeTecCtrlEvents_EventProvider
	{
		/// <summary>
		/// The implementation is explicit, so the event can be reached only through
		/// _IEvbeTecCtrlEvents_Event, which is how callers holding EvbeTecCtrl see it.
		/// </summary>
		event _IEvbeTecCtrlEvents_ContentUpdateEventHandler _IEvbeTecCtrlEvents_Event.ContentUpdate
		{
			add { add_ContentUpdate(value); }
			remove { remove_ContentUpdate(value); }
		}

		event _IEvbeTecCtrlEvents_MetadataUpdateEventHandler _IEvbeTecCtrlEvents_Event.MetadataUpdate
		{
			add { add_MetadataUpdate(value); }
			remove { remove_MetadataUpdate(value); }
		}

		event _IEvbeTecCtrlEvents_CallbackExecuteEventHandler _IEvbeTecCtrlEvents_Event.CallbackExecute
		{
			add { add_CallbackExecute(value); }
			remove { remove_CallbackExecute(value); }
		}

		event _IEvbeTecCtrlEvents_OnWatchEventHandler _IEvbeTecCtrlEvents_Event.OnWatch
		{
			add { add_OnWatch(value); }
			remove { remove_OnWatch(value); }
		}

		event _IEvbeTecCtrlEvents_BurnUpdateEventHandler _IEvbeTecCtrlEvents_Event.BurnUpdate
		{
			add { add_BurnUpdate(value); }
			remove { remove_BurnUpdate(value); }
		}

		event _IEvbeTecCtrlEvents_SilentMessageEventHandler _IEvbeTecCtrlEvents_Event.SilentMessage
		{
			add { add_SilentMessage(value); }
			remove { remove_SilentMessage(value); }
		}

		event _IEvbeTecCtrlEvents_BurnMessageEventHandler _IEvbeTecCtrlEvents_Event.BurnMessage
		{
			add { add_BurnMessage(value); }
			remove { remove_BurnMessage(value); }
		}

		event _IEvbeTecCtrlEvents_RefreshQueueEventHandler _IEvbeTecCtrlEvents_Event.RefreshQueue
		{
			add { add_RefreshQueue(value); }
			remove { remove_RefreshQueue(value); }
		}

		event _IEvbeTecCtrlEvents_DownloadUpdateEventHandler _IEvbeTecCtrlEvents_Event.DownloadUpdate
		{
			add { add_DownloadUpdate(value); }
			remove { remove_DownloadUpdate(value); }
		}

		event _IEvbeTecCtrlEvents_MessageUpdateEventHandler _IEvbeTecCtrlEvents_Event.MessageUpdate
		{
			add { add_MessageUpdate(value); }
			remove { remove_MessageUpdate(value); }
		}

		event _IEvbeTecCtrlEvents_ListUpdateEventHandler _IEvbeTecCtrlEvents_Event.ListUpdate
		{
			add { add_ListUpdate(value); }
			remove { remove_ListUpdate(value); }
		}

		event _IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler _IEvbeTecCtrlEvents_Event.SynchDeviceProgress
		{
			add { add_SynchDeviceProgress(value); }
			remove { remove_SynchDeviceProgress(value); }
		}

		event _IEvbeTecCtrlEvents_DeviceStatusEventHandler _IEvbeTecCtrlEvents_Event.DeviceStatus
		{
			add { add_DeviceStatus(value); }
			remove { remove_DeviceStatus(value); }
		}

		event _IEvbeTecCtrlEvents_SynchErrorEventHandler _IEvbeTecCtrlEvents_Event.SynchError
		{
			add { add_SynchError(value); }
			remove { remove_SynchError(value); }
		}

		event _IEvbeTecCtrlEvents_ImportContentEventHandler _IEvbeTecCtrlEvents_Event.ImportContent
		{
			add { add_ImportContent(value); }
			remove { remove_ImportContent(value); }
		}

		event _IEvbeTecCtrlEvents_RevokeMachineEventHandler _IEvbeTecCtrlEvents_Event.RevokeMachine
		{
			add { add_RevokeMachine(value); }
			remove { remove_RevokeMachine(value); }
		}

		event _IEvbeTecCtrlEvents_VenueNotificationEventHandler _IEvbeTecCtrlEvents_Event.VenueNotification
		{
			add { add_VenueNotification(value); }
			remove { remove_VenueNotification(value); }
		}

		/// <summary>
		/// This runs on the finalizer thread, where an unhandled exception would end the process;
		/// that is why ReleaseSinks catches every exception.
		/// </summary>
		~_IEvbeTecCtrlEvents_EventProvider()
		{
			this.ReleaseSinks();
		}

		// Unadvises every sink that is still connected and releases the connection point. Dispose
		// and the finalizer both run it; a second run finds the connection point null and does
		// nothing.
		private void ReleaseSinks()
		{
			// Enter comes before the try, so the Exit in finally runs only once the lock is
			// actually held.
			System.Threading.Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint != null)
				{
					// Each helper carries the cookie that Advise returned for it, and Unadvise
					// with that cookie stops the control from calling that sink. If one Unadvise
					// throws, the loop stops and the catch leaves the remaining sinks connected
					// and the connection point held.
					foreach (_IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper in this.m_aEventSinkHelpers)
						this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
					// ReleaseComObject decrements the runtime callable wrapper's reference count
					// on the connection point; the wrapper must not be used after that, which is
					// why the fields are set to null next.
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
