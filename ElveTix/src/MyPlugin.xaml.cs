/*
 * Builds the plugin, records the instance as a process-wide singleton, and loads a translated
 * resource dictionary when the application language is not ENU. It then sets the Store and
 * Authenticate task names and descriptions from whichever resources were found.
 */
using System;
using System.Windows;
using Framework.UTrace;
using Welrano.PluginFramework;

namespace Welrano.RCPlugin.Venue
{
    public partial class MyPlugin : Plugin
    {
        #region static members
        static MyPlugin _instance;
        static public MyPlugin Instance
        {
            get { return _instance; }
        }
        #endregion

        public MyPlugin()
        {
            _instance = this;
            this.InitializeComponent();

            // For language "DEU" the path becomes "/<assembly>;component/Resources/Text_DEU.xaml".
            // If loading fails, the error is logged and the built-in resources stay in use.
            if (StringComparer.CurrentCultureIgnoreCase.Compare("ENU", Application.Current.Resources["Language"]) != 0)
            {
                string loc = string.Format("/{0};component/Resources/Text_{1}.xaml", this.GetType().Assembly.GetName().Name, Application.Current.Resources["Language"]);

                try
                {
                    this.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(loc, UriKind.Relative)) as ResourceDictionary);
                }
                catch (Exception ex)
                {
                    TraceOut.Error("Failed to load Plugin language({0}) resource: \"{1}\"", 
                                    PluginMgr.Current.Language, loc);
                    TraceOut.Error(ex);
                }
            }

            // TryFindResource gives null for a missing key, and "as string" gives null for a
            // non-string, so a missing entry blanks the label instead of throwing.
            this.TaskItems[(int)PluginTask.Store].DisplayName = this.TryFindResource("Store_DisplayName") as string;
            this.TaskItems[(int)PluginTask.Store].Description = this.TryFindResource("Store_Description") as string;

            this.TaskItems[(int)PluginTask.Authenticate].DisplayName = this.TryFindResource("Authenticate_DisplayName") as string;
            this.TaskItems[(int)PluginTask.Authenticate].Description = this.TryFindResource("Authenticate_Description") as string;
        }
    }
}
