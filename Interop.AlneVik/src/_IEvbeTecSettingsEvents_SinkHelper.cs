/*
 * Receives three parameterless callbacks through the event interface it implements and passes each
 * to its matching public delegate field. All fields start empty, so the delegates must be assigned
 * before any callback has an effect.
 */
namespace AlneVik
{
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IEvbeTecSettingsEvents_SinkHelper : _IEvbeTecSettingsEvents
    {
        public int m_dwCookie;
        public _IEvbeTecSettingsEvents_ReturnBrowseEventHandler m_ReturnBrowseDelegate;
        public _IEvbeTecSettingsEvents_DeletedCacheEventHandler m_DeletedCacheDelegate;
        public _IEvbeTecSettingsEvents_RevokeResultEventHandler m_RevokeResultDelegate;

        internal _IEvbeTecSettingsEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ReturnBrowseDelegate = null;
            m_DeletedCacheDelegate = null;
            m_RevokeResultDelegate = null;
        }

        public void ReturnBrowse()
        {
            // The null check turns a callback that arrives with no delegate assigned into a no-op
            // instead of a NullReferenceException.
            if (m_ReturnBrowseDelegate != null)
                m_ReturnBrowseDelegate();
        }

        public void DeletedCache()
        {
            if (m_DeletedCacheDelegate != null)
                m_DeletedCacheDelegate();
        }

        public void RevokeResult()
        {
            if (m_RevokeResultDelegate != null)
                m_RevokeResultDelegate();
        }
    }
}
