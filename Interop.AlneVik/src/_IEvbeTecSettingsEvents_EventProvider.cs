/*
 * Bridges a COM object's outgoing _IEvbeTecSettingsEvents events to .NET delegates through the
 * connection point mechanism. The constructor keeps the source object as a connection point
 * container. Any add_ call made while no connection point is held looks one up, and every add_
 * call advises a new sink helper that carries one delegate and the cookie returned by Advise. The
 * remove_ methods find the first helper holding an equal delegate and unadvise its cookie; when it
 * was the last helper, they release the connection point so the next add_ starts over. All add and
 * remove calls lock on the instance, so the helper list and connection point change together.
 */
namespace AlneVik
{
    using System;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    /// <summary>Provides COM to .NET sink binding for the event interface AlneVik._IEvbeTecSettingsEvents.</summary>
    internal sealed partial class _IEvbeTecSettingsEvents_EventProvider : _IEvbeTecSettingsEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor; Init reads it each time the connection point has to be
        /// found again.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink helper per subscription, whatever the event; null until Init runs and again
        /// after the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no connection is held, which is the signal add_ methods use to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Must run before any Advise call; it replaces the helper list with an empty one, which
        /// only happens while no connection point is held.
        /// </summary>
        private void Init()
        {
            IConnectionPoint cpoint = null;
            // The interface identifier passed to FindConnectionPoint, naming the outgoing
            // interface whose connection point is wanted.
            Guid tmp_guid = new Guid(new System.Byte[] {
                        72,
                        208,
                        26,
                        226,
                        24,
                        220,
                        0,
                        68,
                        152,
                        70,
                        141,
                        185,
                        29,
                        171,
                        41,
                        232});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out cpoint);
            m_ConnectionPoint = ((IConnectionPoint)(cpoint));
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Adding the same handler twice advises two helpers, and each later remove_ call takes
        /// away only one of them.
        /// </summary>
        public void add_ReturnBrowse(_IEvbeTecSettingsEvents_ReturnBrowseEventHandler handler)
        {
            lock (this)
            {
                // Lazy setup: this is true on the first subscription and after a remove_ call has
                // released the connection.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IEvbeTecSettingsEvents_SinkHelper helper = new _IEvbeTecSettingsEvents_SinkHelper();
                int cookie = 0;
                // Each subscription opens its own advise connection on the shared connection
                // point, so the source keeps one callback per helper.
                m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie is kept on the helper because Unadvise needs it to end exactly this
                // helper's connection.
                helper.m_dwCookie = cookie;
                helper.m_ReturnBrowseDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// Does nothing when no helper is held or none carries an equal handler.
        /// </summary>
        public void remove_ReturnBrowse(_IEvbeTecSettingsEvents_ReturnBrowseEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < cnt); 
                    index = (index + 1))
                    {
                        _IEvbeTecSettingsEvents_SinkHelper helper = ((_IEvbeTecSettingsEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Only helpers created for this event have this delegate set, so helpers
                        // for the other events are skipped; Equals matches delegates with the same
                        // target and method even when they are different delegate objects.
                        if (((helper.m_ReturnBrowseDelegate != null) 
                                    && Equals(helper.m_ReturnBrowseDelegate, handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // cnt is the count before RemoveAt, so 1 means the list is now empty:
                            // with two helpers, removing one leaves cnt at 2 and the connection
                            // open, while removing the second one finds cnt at 1 and releases it.
                            if ((cnt == 1))
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match, which also keeps the loop from indexing
                            // past the shortened list.
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Works like add_ReturnBrowse, storing the handler in the helper's DeletedCache slot.
        /// </summary>
        public void add_DeletedCache(_IEvbeTecSettingsEvents_DeletedCacheEventHandler handler)
        {
            lock (this)
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IEvbeTecSettingsEvents_SinkHelper helper = new _IEvbeTecSettingsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_DeletedCacheDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// Works like remove_ReturnBrowse, matching on the helper's DeletedCache delegate.
        /// </summary>
        public void remove_DeletedCache(_IEvbeTecSettingsEvents_DeletedCacheEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < cnt); 
                    index = (index + 1))
                    {
                        _IEvbeTecSettingsEvents_SinkHelper helper = ((_IEvbeTecSettingsEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_DeletedCacheDelegate != null) 
                                    && Equals(helper.m_DeletedCacheDelegate, handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((cnt == 1))
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Works like add_ReturnBrowse, storing the handler in the helper's RevokeResult slot.
        /// </summary>
        public void add_RevokeResult(_IEvbeTecSettingsEvents_RevokeResultEventHandler handler)
        {
            lock (this)
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IEvbeTecSettingsEvents_SinkHelper helper = new _IEvbeTecSettingsEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RevokeResultDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// Works like remove_ReturnBrowse, matching on the helper's RevokeResult delegate.
        /// </summary>
        public void remove_RevokeResult(_IEvbeTecSettingsEvents_RevokeResultEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (
                    ; (index < cnt); 
                    index = (index + 1))
                    {
                        _IEvbeTecSettingsEvents_SinkHelper helper = ((_IEvbeTecSettingsEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_RevokeResultDelegate != null) 
                                    && Equals(helper.m_RevokeResultDelegate, handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((cnt == 1))
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when the object is not a connection point
        /// container; no connection is made until the first add_ call.
        /// </summary>
        public _IEvbeTecSettingsEvents_EventProvider(Object container)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        public void Dispose()
        {
            // This runs the finalizer's cleanup now, then stops the finalizer from running it
            // again later.
            this.ReleaseSinks();
            // Called after ReleaseSinks so the object is exempted from finalization only once its
            // sinks have been released.
            GC.SuppressFinalize(this);
        }
    }
}
