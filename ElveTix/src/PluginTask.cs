namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The plugin's tasks, in the order MyPlugin.xaml declares them in TaskItems.
    /// </summary>
    public enum PluginTask
    {
        Store = 0,
        Authenticate = 1,
    }

    /// <summary>
    /// Why the store could not be reached; it picks the texts of the error dialog.
    /// </summary>
    public enum ErrorCondition
    {
        GeneralError,
        DownForMaintenance,
        IncorrectClockOrDate,
        NoInternetConnection,
        SystemError,
        TitleCountError,
        SystemUnresponsive,
    }

    /// <summary>
    /// ResponseCode values of the browse service.
    /// </summary>
    public enum EvbeTecResponseCode
    {
        Succeeded = 0,
    }

    /// <summary>
    /// Page numbers of the browse service start at 1.
    /// </summary>
    public enum EvbeTecPaginationSettings
    {
        PageNum_FirstPage = 1,
    }

    /// <summary>
    /// The purchase types of the browse service under the names the store pages use.
    /// </summary>
    public static class PurchaseType
    {
        public const CNBrowseAPI.StreamAPIPurchaseType RENT = CNBrowseAPI.StreamAPIPurchaseType.rent;
    }
}
