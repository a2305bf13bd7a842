using System.Windows;
using SettingsAndPrefs;

namespace RcApp
{
    /// <summary>
    /// The options: the player's preferences (Preferences) and the media manager's settings
    /// (CinemaNowSettings, shown only when they can be loaded). OK saves both through them; any
    /// other close reloads the saved ones.
    /// </summary>
    public partial class SettingDialog : Window
    {
        private readonly bool mediaManagerSettings;

        public SettingDialog()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            mediaManagerSettings = CinemaNowSettings.Load();
            _MediaManagerSettings.IsEnabled = _AutoResumeDownload.IsEnabled = _DownloadPortableFirst.IsEnabled =
                _DeleteExpiredRentals.IsEnabled = _StartupLaunch.IsEnabled = _NotifyEnabled.IsEnabled = mediaManagerSettings;
            Show(Preferences.CurrentPreferences);
        }

        private void Show(Preferences prefs)
        {
            _VideoSizeMode.SelectedIndex = (int)prefs.PreferredVideoSizeMode;
            _ResumePlaybackMode.SelectedIndex = (int)prefs.ResumePlaybackMode;
            _DownloadMode.SelectedIndex = (int)prefs.DownloadMode;
            if (mediaManagerSettings)
            {
                // The media manager keeps its folder with doubled backslashes.
                _MediaLoc.Text = CinemaNowSettings.MediaLoc.Replace(@"\\", @"\");
                _AutoResumeDownload.IsChecked = CinemaNowSettings.AutoResumeDownload;
                _DownloadPortableFirst.IsChecked = CinemaNowSettings.DownloadPortableFirst;
                _DeleteExpiredRentals.IsChecked = CinemaNowSettings.DeleteExpiredRentals;
                _StartupLaunch.IsChecked = CinemaNowSettings.StartupLaunch;
                _NotifyEnabled.IsChecked = CinemaNowSettings.NotifyEnabled;
            }
        }

        private void OnRestoreDefaults(object sender, RoutedEventArgs e)
        {
            Preferences.CurrentPreferences.Reset();
            if (mediaManagerSettings)
                CinemaNowSettings.RestoreDefaults();
            Show(Preferences.CurrentPreferences);
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            Preferences prefs = Preferences.CurrentPreferences;
            prefs.PreferredVideoSizeMode = (EnumVideoSizeMode)_VideoSizeMode.SelectedIndex;
            prefs.ResumePlaybackMode = (EnumResumePlaybackMode)_ResumePlaybackMode.SelectedIndex;
            prefs.DownloadMode = (EnumDownloadMode)_DownloadMode.SelectedIndex;
            prefs.Save();
            if (mediaManagerSettings)
            {
                CinemaNowSettings.MediaLoc = _MediaLoc.Text.Replace(@"\", @"\\");
                CinemaNowSettings.AutoResumeDownload = _AutoResumeDownload.IsChecked == true;
                CinemaNowSettings.DownloadPortableFirst = _DownloadPortableFirst.IsChecked == true;
                CinemaNowSettings.DeleteExpiredRentals = _DeleteExpiredRentals.IsChecked == true;
                CinemaNowSettings.StartupLaunch = _StartupLaunch.IsChecked == true;
                CinemaNowSettings.NotifyEnabled = _NotifyEnabled.IsChecked == true;
                CinemaNowSettings.Save();
            }
            DialogResult = true;
        }

        // A close without OK keeps the saved options, also after Restore Defaults.
        protected override void OnClosed(System.EventArgs e)
        {
            if (DialogResult != true)
            {
                Preferences.CurrentPreferences.Restore();
                if (mediaManagerSettings)
                    CinemaNowSettings.Load();
            }
            base.OnClosed(e);
        }
    }
}
