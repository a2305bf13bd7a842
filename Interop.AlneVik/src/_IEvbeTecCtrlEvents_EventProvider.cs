using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace AlneVik
{
    internal sealed partial class _IEvbeTecCtrlEvents_EventProvider:
        _IEvbeTecCtrlEvents_Event,
        IDisposable
    {
        // The container used to find the connection point.
        IConnectionPointContainer m_ConnectionPointContainer;
        // Keeping a collection of event sink helpers, one for each sink.
        ArrayList m_aEventSinkHelpers;
        // A COM connection point to manage connections.
        private IConnectionPoint m_ConnectionPoint;

        // Do the initial setup for this instance.
        private void Init()
        {
            // The connection point found in the container.
            IConnectionPoint tmpConnectionPoint = null;

            // The 16 bytes form the interface ID that FindConnectionPoint looks up, so they have
            // to match the ID of the control's outgoing event interface. The Guid byte constructor
            // accepts exactly 16 bytes and throws on any other length.
            Guid tmpUUID = new Guid(
                new byte[]{ 129, 215, 2, 148, 236, 180, 90, 77, 168, 184, 151, 171, 228, 12, 109, 180 });
                    // {9402d781-b4ec-4d5a-a8b8-97abe40c6db4}
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpUUID, out tmpConnectionPoint);
            // FindConnectionPoint reports failure by throwing. When it does, this line is skipped,
            // m_ConnectionPoint stays null and no helper list is created, so the next add runs
            // Init again.
            this.m_ConnectionPoint = tmpConnectionPoint;

            // A collection of event sink helpers is needed, one for each sink.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        // Subscribes a handler to the event.
        public void add_ContentUpdate(_IEvbeTecCtrlEvents_ContentUpdateEventHandler handler)
        {
            // Every add and remove locks on this same object, so the helper list, the connection
            // point and the null checks on them change as one step. Any other code that locks on
            // this provider waits here too.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // Advise returns this cookie, and it is the only key Unadvise accepts. It is
                // stored on the helper for the remove path.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The delegate is set only after Advise has returned. If Advise throws, the helper
                // is never listed and there is nothing to unadvise. Each helper carries one
                // delegate, so subscribing the same handler twice creates two helpers and two
                // connections.
                aEventSinkHelper.m_ContentUpdateDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                // Monitor.Enter sits outside the try, so Exit runs only when the lock was actually
                // taken.
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_ContentUpdate(_IEvbeTecCtrlEvents_ContentUpdateEventHandler handler)
        {
            // This takes the same lock as the add methods, so a removal cannot interleave with an
            // Init or an Advise on another thread.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null means no handler is subscribed, either before the first add or after the
                // last removal. In that case removing does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount is read once, before RemoveAt, and is never refreshed. This
                    // holds only because the loop breaks right after the single removal. Only the
                    // first matching helper is removed, so a handler added twice needs two
                    // removals. A handler that was never added, or a null handler, matches
                    // nothing, and the call returns with nothing changed.
                    for (int i = 0; i < helperCount; i++)
                    {
                        // The list is shared by the helpers of every event type. A helper added
                        // for another event has a null ContentUpdate field, so the null check
                        // below skips it.
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_ContentUpdateDelegate != null &&
                            aEventSinkHelper.m_ContentUpdateDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // helperCount is the count before RemoveAt, so a value of 1 here
                                // means the list is now empty. Clearing the field makes the next
                                // add call Init and look up the connection point again.
                                this.m_ConnectionPoint = null;
                                // Init builds a new list, so dropping this one loses no
                                // subscriptions. While it is null, every remove method returns at
                                // once.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Stop after one match, because the index and helperCount no longer
                            // line up with the list once an element has been removed.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_MetadataUpdate(_IEvbeTecCtrlEvents_MetadataUpdateEventHandler handler)
        {
            // This is the same lock as every other add and remove, so only one subscription change
            // runs at a time.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // Unadvise needs this exact cookie to cut this one connection and leave the other
                // sinks attached.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is recorded only after Advise succeeded. A throw from Advise leaves
                // the list unchanged.
                aEventSinkHelper.m_MetadataUpdateDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_MetadataUpdate(_IEvbeTecCtrlEvents_MetadataUpdateEventHandler handler)
        {
            // The lock is shared with the add methods, so Init cannot replace the list during this
            // loop.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing is subscribed yet, or everything has been removed, so there is nothing
                // to match.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // The loop relies on the break below. After a removal, helperCount is one more
                    // than the list holds.
                    for (int i = 0; i < helperCount; i++)
                    {
                        // Helpers for other events have a null MetadataUpdate field and fall
                        // through the check below.
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_MetadataUpdateDelegate != null &&
                            aEventSinkHelper.m_MetadataUpdateDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The last helper is gone, so the next add must find the
                                // connection point again through Init.
                                this.m_ConnectionPoint = null;
                                // This list is rebuilt by Init, and remove calls return early
                                // until then.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only one helper is removed per call, even when the same handler was
                            // added more than once.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_CallbackExecute(_IEvbeTecCtrlEvents_CallbackExecuteEventHandler handler)
        {
            // This locks on the provider, the same as every other add and remove.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie identifies this sink's connection and is what the remove path passes
                // to Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a failed Advise never leaves a listed helper.
                aEventSinkHelper.m_CallbackExecuteDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_CallbackExecute(_IEvbeTecCtrlEvents_CallbackExecuteEventHandler handler)
        {
            // This serializes with the add methods on the same object.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no handler is subscribed, and removal is a no-op.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount is a snapshot taken before any removal, and it is valid because
                    // at most one element is removed.
                    for (int i = 0; i < helperCount; i++)
                    {
                        // Each helper fills only the field of the event it was added for.
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_CallbackExecuteDelegate != null &&
                            aEventSinkHelper.m_CallbackExecuteDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing this means the next add calls Init again.
                                this.m_ConnectionPoint = null;
                                // The list is recreated together with the connection point by
                                // Init.
                                this.m_aEventSinkHelpers = null;
                            }
                            // The break is required, since the list has shrunk and helperCount is
                            // stale.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_OnWatch(_IEvbeTecCtrlEvents_OnWatchEventHandler handler)
        {
            // This is the same lock as all subscription changes.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is saved on the helper for Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is stored after Advise returns, so a failing Advise adds nothing.
                aEventSinkHelper.m_OnWatchDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_OnWatch(_IEvbeTecCtrlEvents_OnWatchEventHandler handler)
        {
            // This lock is shared with every add, so Init cannot run mid-loop.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removing when nothing is subscribed does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // This depends on the break after the one removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_OnWatchDelegate != null &&
                            aEventSinkHelper.m_OnWatchDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The connection point is looked up again by the next add.
                                this.m_ConnectionPoint = null;
                                // Remove calls return early until Init recreates this list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This removes one helper only.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_BurnUpdate(_IEvbeTecCtrlEvents_BurnUpdateEventHandler handler)
        {
            // All subscription changes lock on this provider.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // Advise fills this cookie, and Unadvise later needs it.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a throw leaves the list as it was.
                aEventSinkHelper.m_BurnUpdateDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_BurnUpdate(_IEvbeTecCtrlEvents_BurnUpdateEventHandler handler)
        {
            // This serializes with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no subscriptions remain.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount is taken before removal and is only valid up to the first match.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_BurnUpdateDelegate != null &&
                            aEventSinkHelper.m_BurnUpdateDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add runs Init and finds a fresh connection point.
                                this.m_ConnectionPoint = null;
                                // Init rebuilds this list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This exits before the stale count or shifted indices are used.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_SilentMessage(_IEvbeTecCtrlEvents_SilentMessageEventHandler handler)
        {
            // This uses the same lock as every other add and remove.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // This cookie is the key that Unadvise takes.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is recorded only once Advise has succeeded.
                aEventSinkHelper.m_SilentMessageDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_SilentMessage(_IEvbeTecCtrlEvents_SilentMessageEventHandler handler)
        {
            // The lock is shared with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing is subscribed, so there is nothing to remove.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // This relies on the break following the single removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_SilentMessageDelegate != null &&
                            aEventSinkHelper.m_SilentMessageDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing this makes the next add run Init.
                                this.m_ConnectionPoint = null;
                                // Init creates this list again.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only the first matching helper is removed.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_BurnMessage(_IEvbeTecCtrlEvents_BurnMessageEventHandler handler)
        {
            // All adds and removes serialize on this object.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is kept for the matching Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a failed Advise lists nothing.
                aEventSinkHelper.m_BurnMessageDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_BurnMessage(_IEvbeTecCtrlEvents_BurnMessageEventHandler handler)
        {
            // This uses the same lock as the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means nothing has been subscribed since the last release.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount stays valid only because the loop breaks after one removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_BurnMessageDelegate != null &&
                            aEventSinkHelper.m_BurnMessageDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add looks up the connection point again.
                                this.m_ConnectionPoint = null;
                                // This is recreated by Init.
                                this.m_aEventSinkHelpers = null;
                            }
                            // The break is required, since the list has shrunk.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_RefreshQueue(_IEvbeTecCtrlEvents_RefreshQueueEventHandler handler)
        {
            // This is the same lock as every other subscription change.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // Unadvise needs this cookie to end only this sink's connection.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is stored after Advise returns.
                aEventSinkHelper.m_RefreshQueueDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_RefreshQueue(_IEvbeTecCtrlEvents_RefreshQueueEventHandler handler)
        {
            // This serializes with Init and Advise in the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removal is a no-op when nothing is subscribed.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // This depends on the break after the first match.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_RefreshQueueDelegate != null &&
                            aEventSinkHelper.m_RefreshQueueDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing this forces Init on the next add.
                                this.m_ConnectionPoint = null;
                                // Init rebuilds the list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // One helper is removed per call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_DownloadUpdate(_IEvbeTecCtrlEvents_DownloadUpdateEventHandler handler)
        {
            // All subscription changes lock on this provider.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is stored for Unadvise on removal.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a throw from Advise leaves the list unchanged.
                aEventSinkHelper.m_DownloadUpdateDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_DownloadUpdate(_IEvbeTecCtrlEvents_DownloadUpdateEventHandler handler)
        {
            // The lock is shared with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no handlers are subscribed.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount is a snapshot from before the removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_DownloadUpdateDelegate != null &&
                            aEventSinkHelper.m_DownloadUpdateDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add calls Init because of this.
                                this.m_ConnectionPoint = null;
                                // Init creates a new list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This stops before the stale count is used.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_MessageUpdate(_IEvbeTecCtrlEvents_MessageUpdateEventHandler handler)
        {
            // This is the same lock as every add and remove.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // This cookie identifies the connection that Unadvise will cut.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is recorded only after Advise has succeeded.
                aEventSinkHelper.m_MessageUpdateDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_MessageUpdate(_IEvbeTecCtrlEvents_MessageUpdateEventHandler handler)
        {
            // This serializes with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing is subscribed, so there is nothing to match.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // Valid only with the break after one removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_MessageUpdateDelegate != null &&
                            aEventSinkHelper.m_MessageUpdateDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add finds the connection point again through Init.
                                this.m_ConnectionPoint = null;
                                // Rebuilt by Init.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only the first matching helper is removed.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_ListUpdate(_IEvbeTecCtrlEvents_ListUpdateEventHandler handler)
        {
            // All adds and removes share this lock.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is kept on the helper for Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a failed Advise adds nothing.
                aEventSinkHelper.m_ListUpdateDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_ListUpdate(_IEvbeTecCtrlEvents_ListUpdateEventHandler handler)
        {
            // The lock is shared with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removal does nothing when the list is null.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // This relies on the break below.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_ListUpdateDelegate != null &&
                            aEventSinkHelper.m_ListUpdateDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing this makes the next add run Init.
                                this.m_ConnectionPoint = null;
                                // Init recreates this list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This exits once the list has shrunk.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_SynchDeviceProgress(_IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler handler)
        {
            // This is the same lock as every subscription change.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // Unadvise requires this cookie.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is stored after Advise returns.
                aEventSinkHelper.m_SynchDeviceProgressDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_SynchDeviceProgress(_IEvbeTecCtrlEvents_SynchDeviceProgressEventHandler handler)
        {
            // This serializes with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no subscriptions.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount is only valid up to the first removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_SynchDeviceProgressDelegate != null &&
                            aEventSinkHelper.m_SynchDeviceProgressDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add calls Init.
                                this.m_ConnectionPoint = null;
                                // Init rebuilds the list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // One helper is removed per call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_DeviceStatus(_IEvbeTecCtrlEvents_DeviceStatusEventHandler handler)
        {
            // All subscription changes lock on this provider.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is saved for Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a throw leaves the list as it was.
                aEventSinkHelper.m_DeviceStatusDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_DeviceStatus(_IEvbeTecCtrlEvents_DeviceStatusEventHandler handler)
        {
            // The lock is shared with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing is subscribed, so removal is a no-op.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // This depends on the break after the single removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_DeviceStatusDelegate != null &&
                            aEventSinkHelper.m_DeviceStatusDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // This forces Init on the next add.
                                this.m_ConnectionPoint = null;
                                // Recreated by Init.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This stops before stale indices are used.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_SynchError(_IEvbeTecCtrlEvents_SynchErrorEventHandler handler)
        {
            // This is the same lock as every add and remove.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // This cookie is the key that Unadvise takes.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is recorded only after Advise has succeeded.
                aEventSinkHelper.m_SynchErrorDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_SynchError(_IEvbeTecCtrlEvents_SynchErrorEventHandler handler)
        {
            // This serializes with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no handlers remain.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // Valid only because the loop breaks after one removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_SynchErrorDelegate != null &&
                            aEventSinkHelper.m_SynchErrorDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add finds the connection point again.
                                this.m_ConnectionPoint = null;
                                // Init rebuilds this list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_ImportContent(_IEvbeTecCtrlEvents_ImportContentEventHandler handler)
        {
            // All adds and removes share this lock.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is stored for the matching Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a failed Advise lists nothing.
                aEventSinkHelper.m_ImportContentDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_ImportContent(_IEvbeTecCtrlEvents_ImportContentEventHandler handler)
        {
            // The lock is shared with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removal does nothing when nothing is subscribed.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // helperCount is a snapshot from before the removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_ImportContentDelegate != null &&
                            aEventSinkHelper.m_ImportContentDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing this makes the next add run Init.
                                this.m_ConnectionPoint = null;
                                // Init creates this list again.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This exits once the list has shrunk.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_RevokeMachine(_IEvbeTecCtrlEvents_RevokeMachineEventHandler handler)
        {
            // This is the same lock as every subscription change.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // Unadvise needs this cookie to end this one connection.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // The handler is stored after Advise returns.
                aEventSinkHelper.m_RevokeMachineDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_RevokeMachine(_IEvbeTecCtrlEvents_RevokeMachineEventHandler handler)
        {
            // This serializes with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no subscriptions.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // This relies on the break below.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_RevokeMachineDelegate != null &&
                            aEventSinkHelper.m_RevokeMachineDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add calls Init because of this.
                                this.m_ConnectionPoint = null;
                                // Rebuilt by Init.
                                this.m_aEventSinkHelpers = null;
                            }
                            // One helper is removed per call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Subscribes a handler to the event.
        public void add_VenueNotification(_IEvbeTecCtrlEvents_VenueNotificationEventHandler handler)
        {
            // All subscription changes lock on this provider.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If the connection point has not been set up for this instance, do that.
                if (this.m_ConnectionPoint == null)
                    this.Init();
                // Create a new sink helper.
                _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper = new _IEvbeTecCtrlEvents_SinkHelper();
                // The cookie is kept for Unadvise.
                int Cookie = 0;
                // Subscribe to the event source.
                this.m_ConnectionPoint.Advise(aEventSinkHelper, out Cookie);
                // Set the event property to delegate to the right event handler so that, lastly, the
                // sink is set up.
                aEventSinkHelper.m_dwCookie = Cookie;
                // This is set after Advise, so a throw leaves the list unchanged.
                aEventSinkHelper.m_VenueNotificationDelegate = handler;
                // Keep the sink helper instance.
                this.m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
                
        // Unsubscribes from events.
        public void remove_VenueNotification(_IEvbeTecCtrlEvents_VenueNotificationEventHandler handler)
        {
            // The lock is shared with the add methods.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing is subscribed, so there is nothing to remove.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Get the number of subscribers.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    // Valid only with the break after one removal.
                    for (int i = 0; i < helperCount; i++)
                    {
                        _IEvbeTecCtrlEvents_SinkHelper aEventSinkHelper =
                            (_IEvbeTecCtrlEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // If this helper holds the given handler,
                        // then break the interface connection.
                        if (aEventSinkHelper.m_VenueNotificationDelegate != null &&
                            aEventSinkHelper.m_VenueNotificationDelegate.Equals(handler))
                        { 
                            // Remove the sink helper instance.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // unsubscribe from the event source.
                            this.m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // After removing the subscriber, if there are no longer any
                            // subscribers, then set instances of the connection point
                            // and event sink helpers to null.
                            if (helperCount <= 1)
                            {
                                // Release the connection point this instance has 
                                // requested.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // The next add looks up the connection point again through Init.
                                this.m_ConnectionPoint = null;
                                // Init recreates this list.
                                this.m_aEventSinkHelpers = null;
                            }
                            // This stops before the stale count is used.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// The constructor only stores the container. No connection point is looked up and no COM
        /// call is made until the first handler is added.
        /// </summary>
        public _IEvbeTecCtrlEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException when the object does not expose
            // IConnectionPointContainer, so an unsuitable container fails here rather than at the
            // first subscription.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Dispose runs the finalizer's cleanup now instead of waiting for the garbage collector.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseSinks();
            // Suppressing finalization after the explicit call keeps the garbage collector from
            // running the same cleanup a second time.
            System.GC.SuppressFinalize(this);
        }
    }
}
