/*
 * Builds the plugin, merges a language-specific XAML resource dictionary when the application's
 * "Language" resource is not ENU, and then fills the display name and description of the first
 * five task items. DoLocalization has to run before the TryFindResource lookups so they can see
 * the merged translations. If the dictionary fails to load, the failure is only traced, and the
 * lookups then see only the resources already present. A key that is not found yields null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using System.Security.Permissions;
using System;

using System.Web;


using Framework;
using Welrano.PluginFramework;
using Plugin = Welrano.PluginFramework.Plugin;
using SettingsAndPrefs;

namespace Welrano.RCPlugin.Venue
{
    public partial class MyPlugin : Plugin
    {
        public MyPlugin()
        {
            // Runs first so the resources declared in the XAML exist before the lookups below. The
            // TaskItems indexing that follows assumes at least five items.
            InitializeComponent();

            #region Localization
            DoLocalization();
            TaskItems[0].DisplayName = TryFindResource("Venue_DisplayName") as string;
            TaskItems[0].Description = TryFindResource("Venue_Description") as string;

            TaskItems[1].DisplayName = TryFindResource("MM_DisplayName") as string;
            TaskItems[1].Description = TryFindResource("MM_Description") as string;

            TaskItems[2].DisplayName = TryFindResource("Store_DisplayName") as string;
            TaskItems[2].Description = TryFindResource("Store_Description") as string;

            TaskItems[3].DisplayName = TryFindResource("Player_DisplayName") as string;
            TaskItems[3].Description = TryFindResource("Player_Description") as string;

            // Item 4 gets fixed English strings instead of resource lookups, so it reads the same
            // in every language.
            TaskItems[4].DisplayName = "VenueBrowser";
            TaskItems[4].Description = "Browser Window";
            #endregion
        }

        // Import resources when the language is not ENU
        void DoLocalization()
        {
            // The comparison ignores case under the current culture, so "enu" also skips the
            // merge. A missing "Language" resource casts to null, which compares unequal to "ENU",
            // so the merge is still attempted.
            if (StringComparer.CurrentCultureIgnoreCase.Compare("ENU",
                (String)Application.Current.Resources["Language"]) != 0)
            {
                // For Language "DEU" this gives "/<assembly
                // name>;component/Resources/Text_DEU.xaml".
                string resUri = String.Format("/{0};component/Resources/Text_{1}.xaml",
                    this.GetType().Assembly.GetName().Name,
                    Application.Current.Resources["Language"]);
                try
                {
                    // If the resource does not exist, LoadComponent throws. The catch below logs
                    // that rather than letting the constructor fail.
                    this.Resources.MergedDictionaries.Add(Application.LoadComponent(new System.Uri(resUri,
                        System.UriKind.Relative)) as ResourceDictionary);
                }
                catch (Exception e)
                {
                    // The logged language is read from PluginMgr.Current.Language, not from the
                    // application resource used to build resUri.
                    Framework.UTrace.TraceOut.Error("Failed to load Plugin language({0}) resource: \"{1}\"",
                        Welrano.PluginFramework.PluginMgr.Current.Language, resUri);
                    Framework.UTrace.TraceOut.Error(e);
                }
            }
        }
    }
}
