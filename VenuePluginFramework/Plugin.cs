using System.Windows;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// The root of a plugin: its XAML declares its tasks (TaskItems) and services (ServiceItems)
    /// and holds its resources, which PluginMgr merges into the application's.
    /// </summary>
    public class Plugin : FrameworkElement
    {
        private readonly Tasks taskItems = new Tasks();
        private readonly Services serviceItems = new Services();

        public Tasks TaskItems
        {
            get { return taskItems; }
        }

        public Services ServiceItems
        {
            get { return serviceItems; }
        }
    }
}
