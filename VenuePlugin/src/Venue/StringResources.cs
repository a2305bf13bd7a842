using System.Windows;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The plugin's texts, looked up by key in the application's resources (where the plugin's
    /// Text_[language].xaml is merged); null for an unknown key.
    /// </summary>
    public static class StringResources
    {
        public static string GetString(string key)
        {
            return Application.Current.TryFindResource(key) as string;
        }
    }
}
