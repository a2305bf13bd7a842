/*
 * Enumerations for user option values: download target, video window sizing, movie list filtering
 * and resume behaviour, each numbered from 0 in declaration order.
 */
namespace SettingsAndPrefs
{
    public enum EnumDownloadMode
    {
        PcAndPortable = 0,
        OnlyPc,
        OnlyPortable,
    }

    public enum EnumVideoSizeMode
    {
        RememberLastState=0,
        FullScreen,
        FitToWinwow,
    }

    public enum EnumMovieListFilterType
    {
        AllByName = 0,
        AllByDownloadTime,

        //ReadyToWatch
        ReadyToWatch,
        //Rentals
        Rentals,
            /// <summary>
            /// Indented like sub-filters but numbered in sequence, so these are 4 and 5 and
            /// Purchases is 6.
            /// </summary>
            RentalsSoonExpired,
            RentalsExpired,
        //Purchases
        Purchases,
        //Portable
        Portables,
    }

    public enum EnumResumePlaybackMode
    {
        AskWhenPlaybackBegins=0,
        AlwaysStartFromBegining,
        AlwaysResume,
    }

    
}
