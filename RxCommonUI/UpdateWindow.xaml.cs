using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ValletraCentralFx.Framework;
using UTrace = Framework.UTrace;

namespace Valletra.WPF.Windows
{
    /// <summary>
    /// The update page of the main window: it offers the UpdateManager's new version, shows its
    /// download and starts the installer, after which the program ends. "Remind me later" puts
    /// the reminder three days off and gives the window back to the tasks.
    /// </summary>
    public partial class UpdateWindow : UserControl
    {
        private readonly UpdateManager manager;

        public UpdateWindow(UpdateManager manager)
        {
            InitializeComponent();
            this.manager = manager;
            _Message.Text = string.Format("Version {0} of this program is available.", manager.NewVersion);
            manager.Progress += p => Dispatcher.BeginInvoke(new Action(() => _Progress.Value = p.Percent));
        }

        private void OnUpdate(object sender, RoutedEventArgs e)
        {
            _Buttons.IsEnabled = false;
            _Progress.Visibility = Visibility.Visible;
            _Message.Text = "Downloading the update...";
            new Thread(() =>
            {
                try
                {
                    manager.DownloadAndInstall();
                    Dispatcher.BeginInvoke(new Action(() => Application.Current.Shutdown()));
                }
                catch (Exception ex)
                {
                    UTrace.TraceOut.Error(ex);
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _Message.Text = "The update could not be downloaded.";
                        _Buttons.IsEnabled = true;
                    }));
                }
            }) { IsBackground = true }.Start();
        }

        private void OnLater(object sender, RoutedEventArgs e)
        {
            SettingsAndPrefs.Settings.Registry.LastRemindDate = DateTime.Now.ToString();
            Window main = Application.Current.MainWindow;
            ((UIElement)main.FindName("_UpdatePanel")).Visibility = Visibility.Collapsed;
            ((UIElement)main.FindName("_TabPanel")).Visibility = Visibility.Visible;
            ((UIElement)main.FindName("_TaskPanel")).Visibility = Visibility.Visible;
            ((ContentControl)Parent).Content = null;
        }
    }
}
