/*
 * Defines value sets for download progress, purchase kind, combined premium and portable download
 * and sync status, and movie kind; none of these types holds logic.
 */
namespace Welrano.RCPlugin.Venue
{
    public enum EDownloadStatus : uint
    {
        COMPLETE = 0,
        DOWNLOADING,
        PENDING,
        PAUSED,
        /// <summary>
        /// COMPLETE to PAUSED take 0 to 3 by implicit counting, and the explicit values after them
        /// leave 4 to 14 and other gaps unnamed, though a cast from uint can still produce them.
        /// </summary>
        NOT_SURE = 15,
        CANCELLED_BY_USER_REQUEST = 16,
        FAILED_INTERNET_CONNECTION = 17,
        FAILED_NOT_ENOUGH_SPACE = 18,
        FAILURE_VENDOR_SPECIFIC = 30,
        UNKNOWN_STATE = 31,
    }

    public enum EPurchaseType
    {
        Invalid = 0,
        Buy,
        Rent
    }

    public enum EStatus : uint
    {
        /// <summary>
        /// Invalid is 0, so an unset field of this type reads as Invalid.
        /// </summary>
        Invalid,
        None,
        PremiumDownloading,
        PremiumDownloadPending,
        PremiumDownloadPaused,
        PremiumDownloadComplete,
        PremiumDownloadError,
        PortableDownloading,
        PortableDownloadPending,
        PortableDownloadPaused,
        PortableDownloadComplete,
        PortableDownloadError,
        SyncStarting,
        Syncing,
        SyncComplete,
    }

    public enum MovieType
    {
        Premium,
        Trailer,
    }
}
