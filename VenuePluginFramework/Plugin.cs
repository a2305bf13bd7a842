using System.Windows;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// The root of a plugin: its XAML declares its tasks (TaskItems) and holds its resources,
    /// which PluginMgr merges into the application's.
    /// </summary>
    public class Plugin : FrameworkElement
    {
        private readonly Tasks taskItems = new Tasks();

        public Tasks TaskItems
        {
            get { return taskItems; }
        }
    }
}
