/*
 * Starts and drives the desktop media application. The constructor sets the process error mode,
 * picks the interface language and seeds shared application Properties. ParseCommandLine then
 * reads the options and either launches the app or forwards the command to the window that is
 * already running. Startup checks the EULA, the screen size and the external media manager, loads
 * plugins and their services, shows the main window and queues SelectTask, which picks the first
 * task from the connection state, the command line and saved settings. Fields set while parsing
 * are read and cleared later by SelectTask and ExecuteCommandFromCommandLine, so parsing must run
 * before those two.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.ComponentModel;
using System.Configuration;

using Framework;
using Welrano.PluginFramework;
using Welrano.RCPlugin.Venue;
using Valletra.WPF.Windows;
using ValletraCentralFx.Framework;
using SettingsAndPrefs;
using UTrace = Framework.UTrace;

namespace RcApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : ApplicationBase, IReadOnlySettingsProvider
    {
        /// <summary>
        /// Flag values passed to and returned by the Windows SetErrorMode and GetErrorMode calls;
        /// several can be combined with a bitwise OR.
        /// </summary>
        [Flags]
        public enum ErrorModes : uint
        {
            SYSTEM_DEFAULT = 0x0,
            SEM_FAILCRITICALERRORS = 0x0001,
            SEM_NOALIGNMENTFAULTEXCEPT = 0x0004,
            SEM_NOGPFAULTERRORBOX = 0x0002,
            SEM_NOOPENFILEERRORBOX = 0x8000
        }

        /// <summary>
        /// Sets the process error mode and returns the previous mode.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern ErrorModes SetErrorMode(ErrorModes uMode);

        [DllImport("kernel32.dll")]
        static extern ErrorModes GetErrorMode();

        /// <summary>
        /// Product code handed to the update tool in CheckUpdate.
        /// </summary>
        private const string m_productName = "ROXIOEVBETEC";

        // Venue task ID
        private const string venueStoreKey = "C4ABD52B-DF87-46d4-823F-3CC79D56DBC1";

        // Venue UMS Task ID
        private const string venueLibraryKey = "9F7A02A8-293D-428d-B24C-D57C3AFBB2D1";

        //Licensed Player active task ID
        private const string venuePlayerKey = "73F095FE-9A44-4c6a-837F-BAFB27F1070B";
        /// <summary>
        /// True for a touch device or a -play launch; StartApp then skips the standalone EULA
        /// prompt, the splash window and both update checks.
        /// </summary>
        private bool m_bQuickLaunch;
        /// <summary>
        /// Movie path from -play; ExecuteCommandFromCommandLine plays it once and then clears it.
        /// </summary>
        private string m_strMovieToPlay;
        /// <summary>
        /// Set to 1 while a -play command is pending: SelectTask hides the main window and the
        /// value travels in the play arguments, then it returns to 0.
        /// </summary>
        private int m_iViewMode = 0;
        private bool m_bShowOptions;
        /// <summary>
        /// Task key chosen by -library or -store; SelectTask or ExecuteCommandFromCommandLine
        /// consumes it and sets it back to null, so it acts at most once.
        /// </summary>
        private string m_sTaskSelected = null;
        /// <summary>
        /// Set by the chromeless argument; StartAppFromTS requires it, and ShowMainWindow then
        /// builds a small borderless window.
        /// </summary>
        private bool m_bIsChromeless = false;
        /// <summary>
        /// Set by -close and acted on in ExecuteCommandFromCommandLine.
        /// </summary>
        private bool m_bCloseRequest = false;
        /// <summary>
        /// Task key shown first. It starts as the store task and may be replaced by saved settings
        /// in InitializeAppSettings, by -play, by a chosen task or, when there is no internet
        /// connection, by the library task.
        /// </summary>
        private string activeTaskId = venueStoreKey;
        /// <summary>
        /// Kept between RunCustomUpdate and the queued displayUpdatePage, so the update window
        /// receives the same manager that found the update.
        /// </summary>
        private ValletraCentralFx.Framework.UpdateManager updateMgr = null;

        public App()
        {
            // SEM_FAILCRITICALERRORS makes Windows return critical errors to the process instead
            // of showing its own error message box.
            App.SetErrorMode(App.ErrorModes.SEM_FAILCRITICALERRORS);
            UTrace.TraceOut.Info("{0}: VenuApp  -- InitializeComponent calling", DateTime.Now.ToString("mm:ss.fff"));   
            InitializeComponent();

            // The language code is stored in the application resources so that later lookups can
            // read it.
            String language = Settings.Language;
            PluginMgr.Current.Language = language;
            if (Application.Current.Resources.Contains("Language") == true)
                Application.Current.Resources["Language"] = language;
            else
                Application.Current.Resources.Add("Language", language);

            // The comparison ignores case, so "enu" also counts as the base language and loads
            // nothing extra; any other code, for example "DEU", loads Resources/Text_DEU.xaml from
            // this assembly.
            if ( (String.Compare("ENU", Application.Current.Resources["Language"] as String, true) != 0) )
            {
                string uri = string.Format("/{0};component/Resources/Text_{1}.xaml", GetType().Assembly.FullName, Application.Current.Resources["Language"]);

                try
                {
                    // Merged dictionaries added later take precedence in resource lookups, so the
                    // translated strings override the base text. If loading fails, the error is
                    // logged and the strings already loaded stay in use.
                    base.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(uri, UriKind.Relative)) as ResourceDictionary);
                }
                catch (Exception ex)
                {
                    UTrace.TraceOut.Error("Failed to load Plugin language({0}) resource: \"{1}\"", PluginMgr.Current.Language, uri);
                    UTrace.TraceOut.Error(ex);
                }
            }


            // localize the venue category name
            PluginMgr.Current.CategoryList["Venue"].DisplayName = TryFindResource("RcsVenue") as String;

            // These Properties are shared with the rest of the application; LibraryTaskUI is added
            // later by ShowVenueUI, and ClosingInProcess is checked before a -close closes the
            // window.
            this.Properties["LabelCreatorInstalled"] = false;           
            this.Properties["HelpFilePath"] = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Help" + @"\" + "Valletra Venue.chm";
            this.Properties["RootApplicationDirectory"] = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            this.Properties["ShowTaskUIOnSelected"] = true;
            this.Properties["CommandLinePlayback"] = false;
            this.Properties["ClosingInProcess"] = false;
            this.Properties["IsTouchSmart"] = Settings.Registry.IsTouchSmart;

            // A touch device always starts in quick-launch mode.
            if ((bool)this.Properties["IsTouchSmart"])
            {
                m_bQuickLaunch = true;
            }

            // Runs last so that configured settings can replace the default first task and the
            // window title resource.
            InitializeAppSettings();
        }

        /// <summary>
        /// Parse the command line
        /// </summary>
        /// <param name="args">Application arguments</param>
        public override void ParseCommandLine(params string[] args)
        {
            UTrace.TraceOut.Info("Parse command line: {0}", String.Join(", ", args));

            try
            {
                //
                // 1. Process known options
                // 
                int i = 0;
                // Options match regardless of case. The loop stops at the first of -play,
                // -options, -library, -store or -close; the bare word chromeless does not stop it,
                // and unknown words are passed over.
                for (; i < args.Length; i++)
                {
                    if (args[i].ToLower().Equals("-play"))
                    {
                        // -play takes the next argument as the movie path; if no argument is left,
                        // the usage error is raised.
                        i++;
                        if (i >= args.Length)
                        {
                            throw new CommandLineException(true);   // if option has no args, show usage
                        }
                        m_bQuickLaunch = true;
                        m_iViewMode = 1;
                        activeTaskId = venuePlayerKey;

                        m_strMovieToPlay = args[i];
                        if (string.IsNullOrEmpty(m_strMovieToPlay))
                        {
                            throw new CommandLineException(true);
                        }
                        // A missing file shows a dialog naming the file and its folder, using the
                        // current directory for a bare file name, then ends parsing without the
                        // usage text.
                        if (!File.Exists(m_strMovieToPlay))
                        {
                            new DialogBase
                            {
                                Title = FindResource("RcsAppTitle") as string,
                                showCancelButton = false,
                                okButtonText = FindResource("TextCommon.Cancel") as string,
                                msgAbstractText = string.Format(FindResource("CommandLineDlg.MovieNotFound1") as string, 
                                Path.GetFileName(m_strMovieToPlay), 
                                (Path.GetDirectoryName(m_strMovieToPlay) == "" ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(m_strMovieToPlay))),
                                messageText = FindResource("CommandLineDlg.MovieNotFound2") as string
                            }.ShowDialog();
                            throw new CommandLineException(false);
                        }

                        this.Properties["CommandLinePlayback"] = true;
                        break;
                    }
                    else if (args[i].ToLower().Equals("-options"))
                    {
                        m_bShowOptions = true;
                        break;
                    }
                    else if (args[i].ToLower().Equals("-library"))
                    {                   
                        // The library task is chosen only when the application data folder already
                        // holds at least one *.CMI.XML file; otherwise the store is opened.
                        string[] result = Directory.GetFiles(Settings.ApplicationDataPath, "*.CMI.XML");

                        if (result.Length == 0)
                        {
                            m_sTaskSelected = venueStoreKey;
                        }
                        else
                        {
                            m_sTaskSelected = venueLibraryKey;
                        }
                        break;
                    }
                    else if (args[i].ToLower().Equals("-store"))
                    {
                        m_sTaskSelected = venueStoreKey;
                        break;
                    }
                    else if (args[i].ToLower().Equals("-close"))
                    {
                        m_bCloseRequest = true;
                        break;
                    }
                    else if (args[i].ToLower().Equals("chromeless"))
                    {
                        m_bIsChromeless = true;
                    }
                }

                //
                // Check non standard options
                //
                if (i < args.Length - 1)
                {
                    // Reached when the loop stopped on an option with arguments still after it.
                    // {"-options", "chromeless"} stops at i = 0, and 0 < 1 throws, while {"-play",
                    // "a.mp4"} stops at i = 1 and passes. A loop that finds no stopping option
                    // ends with i equal to the length and never throws.
                    throw new CommandLineException(true);
                }
            }
            catch (CommandLineException ex)
            {
                // Only usage errors log the usage line, because the file-not-found case has
                // already shown its own dialog.
                if (ex.ShowUsage) UTrace.TraceOut.Error("Invalid Command Line parameters! \n  Usage: Venue.exe [-play \"moviepath\"] | [-options]");

                UTrace.TraceOut.Error(ex.ToString());
                // With no window yet, a failed first launch ends the application; a running
                // instance ignores the bad command and keeps going.
                if (MainWindow == null) Current.Shutdown();
                return;
            }

            // The first command line starts the app and runs its command after the queued first
            // task selection, which selects the library and the task asked for; later ones reach a
            // window that already exists and only run their command.
            if (MainWindow == null)
            {
                StartApp();
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new SelectTaskDelegate(ExecuteCommandFromCommandLine));
                return;
            }

            ExecuteCommandFromCommandLine();
        }

        /// <summary>
        /// Runs each pending command-line request once, in this order: play, options, task
        /// selection, close. Each flag is cleared so a later call does not repeat it. Playback
        /// hands the library task UI stored by ShowVenueUI to the play command, so on first launch
        /// it must run after SelectTask.
        /// </summary>
        public void ExecuteCommandFromCommandLine()
        {
            if (!string.IsNullOrEmpty(m_strMovieToPlay))
            {
                PluginCommands.LaunchToPlay.Execute(new PlayCommandArgs(m_strMovieToPlay, m_iViewMode), (TaskUI)this.Properties["LibraryTaskUI"]);
                m_strMovieToPlay = null;
                m_iViewMode = 0;
            }

            if (m_bShowOptions)
            {
                // -options runs the tutorial command against the main window.
                PluginCommands.TutorialCommand.Execute(null, MainWindow);
                m_bShowOptions = false;
            }

            if (!string.IsNullOrEmpty(m_sTaskSelected))
            {
                Task t = PluginMgr.Current.TaskList[m_sTaskSelected];

                PluginMgr.Current.SelectTask(t);
                m_sTaskSelected = null;
            }
            if (m_bCloseRequest)
            {
                // The close is skipped while ClosingInProcess is true, so a second -close during
                // shutdown does not close the window again.
                if ((MainWindow != null) && (!(bool)this.Properties["ClosingInProcess"]))
                {
                    MainWindow.Close();
                }
            }
        }

        /// <summary>
        /// Runs the desktop startup in order: EULA, display size, media manager, splash and
        /// updates, plugins, main window. Any failed check shuts the app down and returns before
        /// plugins load. SelectTask is queued on the dispatcher, so the first task is selected only
        /// after this method returns, and the PostLaunch services start before it runs.
        /// </summary>
        public void StartApp()
        {
            // Touch devices take the separate startup path.
            if (Settings.Registry.IsTouchSmart)
            {
                StartAppFromTS();
                return;
            }


            SplashWindow splash = null;
            if (!m_bQuickLaunch)
            {
                UTrace.TraceOut.Info("Check EULA (standalone)...");
                if (!CheckEULAStandalone())
                {
                    Shutdown();
                    return;
                }
            }


            if (!ResolutionController.CheckMinimumDisplayRequirement())
            {
                Shutdown();
                return;
            }

            if (StartEvbeTecMediaManager() == false)
            {
                PromptUserCNMMNotInstalled();
                base.Shutdown();
                return;
            }
                        
            if (!m_bQuickLaunch)
            {
                UTrace.TraceOut.Info("Splash window");
                splash = new SplashWindow();
                splash.Show();

                // Both update checks run while the splash is up and before the main window exists.
                RunCustomUpdate();
                CheckUpdate();
            }

            UTrace.TraceOut.Info("Init Plugins");
            InitializePlugins();
            PluginMgr.Current.StartupServices(StartupKind.Essentials);

            UTrace.TraceOut.Info("main window will be shown");
            ShowMainWindow();

            if (splash != null)
            {
                splash.Close();
            }

            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new SelectTaskDelegate(SelectTask));

            PluginMgr.Current.StartupServices(StartupKind.PostLaunch);
        }

        /// <summary>
        /// Start venue for touch smart
        /// </summary>
        public void StartAppFromTS()
        {
            // Touch startup continues only when launched with the chromeless argument. Unlike
            // StartApp, there is no splash window, and plugins load and the main window is shown
            // before the EULA check.
            if (!m_bIsChromeless)
            {
                PromptUserLaunchFromNonTS();
                // in case not instantitated, we need to shutdown
                Shutdown();
                return;
            }

            // The media manager is checked before the plugins get its control.
            if (StartEvbeTecMediaManager() == false)
            {
                PromptUserCNMMNotInstalled();
                // in case not instantitated, we need to shutdown
                Shutdown();
                return;
            }

            UTrace.TraceOut.Info("Init Plugins");
            InitializePlugins();
            PluginMgr.Current.StartupServices(StartupKind.Essentials);

            UTrace.TraceOut.Info("main window will be shown");
            ShowMainWindow();

            // EULA check
            UTrace.TraceOut.Info("Check EULA...");
            if (!CheckEULA())
            {
                // in case not instantitated, we need to shutdown
                Shutdown();
                return;
            }

            // Updates run only after the EULA is accepted; the main window already exists, so a
            // found update can swap in the update panel.
            RunCustomUpdate();
            CheckUpdate();

            // we need to show the UI after all the startup procedure is done
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new SelectTaskDelegate(SelectTask));

            PluginMgr.Current.StartupServices(StartupKind.PostLaunch);
        }

        /// <summary>
        /// Shared parameterless delegate for the work queued on the dispatcher.
        /// </summary>
        private delegate void SelectTaskDelegate();

        /// <summary>
        /// Chooses and shows the first task. Without an internet connection the library task
        /// overrides everything; otherwise a -library or -store choice replaces the default. For
        /// example, -play with a connection keeps the player key, so ShowVenueUI selects the
        /// library and then the player.
        /// </summary>
        private void SelectTask()
        {
            if (!ValletraCentralFx.Framework.CommonUtility.SilentCheckInternet())
            {
                activeTaskId = venueLibraryKey;
            }
            else if (!string.IsNullOrEmpty(m_sTaskSelected))
            {
                activeTaskId = m_sTaskSelected;
            }
            m_sTaskSelected = null;

            Task t = PluginMgr.Current.TaskList[activeTaskId];

            // An unknown key leaves the window without a selected task; the cursor has not been
            // changed yet, so nothing needs restoring.
            if (t == null)
                return;

            // The previous override cursor is saved and put back after the task UIs are built.
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.AppStarting;
            // select the library, then the UI from hitted index in the category store list
            ShowVenueUI(MainWindow as MainWindow);

            // we don't need to show the Store UI at this moment
            if (m_iViewMode == 1)
            {
                // ShowTaskUI below still runs on the hidden window.
                MainWindow.Visibility = System.Windows.Visibility.Hidden;
                UTrace.TraceOut.Info("Command-line fullscreen playback mode... Hide the main window.");
            }
            (MainWindow as MainWindow).ShowTaskUI();

            Mouse.OverrideCursor = cursor;
        }

        private void ShowMainWindow()
        {
            MainWindow window = new MainWindow();

            // Chromeless mode makes a 100x100 borderless window that does not appear in the
            // taskbar. Left and Top equal the virtual screen width and height, which puts the
            // window at or past the bottom-right corner when the virtual screen starts at 0,0.
            if (m_bIsChromeless)
            {
                UTrace.TraceOut.Info("Set chromeless style for the main window.");
                window.WindowStyle = WindowStyle.None;
                window.ResizeMode = ResizeMode.NoResize;
                window.ShowInTaskbar = false;
                window.Left = SystemParameters.VirtualScreenWidth;
                window.Top = SystemParameters.VirtualScreenHeight;
                window.Width = 100;
                window.Height = 100;
                window.WindowStartupLocation = WindowStartupLocation.Manual;
            }

            // set the window first, otherwise exception occur when create DownloadPlugin instance in ShowStoreUI.
            this.MainWindow = window;

            this.MainWindow.Show();
        }

        private void ShowPlayerUI(MainWindow main)
        {
            Task task = null;

            foreach (Task each in PluginMgr.Current.TaskList)
            {
                if (each.DisplayName.Equals("Player"))
                {
                    task = each;
                }
            }
        }

        /// <summary>
        /// Selects the active task and records the library task UI in Properties["LibraryTaskUI"]
        /// for later playback. When the active task is not the library, the library task is
        /// selected first so its UI exists; when it is the library, its own UI is stored. Returns
        /// without change if the active key is not in the task list.
        /// </summary>
        private void ShowVenueUI(MainWindow main)
        {
            Task task = PluginMgr.Current.TaskList[activeTaskId];

            if (task == null)
                return;

            if (venueLibraryKey!=activeTaskId)
            {
                Task viewTask = PluginMgr.Current.TaskList[venueLibraryKey];
                if (viewTask != null)
                    Properties["LibraryTaskUI"] = PluginMgr.Current.SelectTask(viewTask);
            }

            TaskUI taskUI = PluginMgr.Current.SelectTask(task);
            if (venueLibraryKey == activeTaskId)
            {
                Properties["LibraryTaskUI"] = taskUI;
            }
        }

        ~App()
        {
        }

        private bool CheckIfExpired()
        {
            return false;
        }

        private bool StartEvbeTecMediaManager()
        { 
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\EvbeTec\\MediaManager");
            if ( rkey == null )
                return false;           // the MM is not installed

            string appver = rkey.GetValue("AppVer") as string;
            string apppath = rkey.GetValue("AppPath") as string;
            // Both values are read before the key is closed; each is null when missing or not a
            // string.
            rkey.Close();

            if (string.IsNullOrEmpty(appver))
                return false;

            string[] verHierArr = appver.Split(new char[] { '.' });             // VV.mm.rr.bbbb

            if (verHierArr == null || verHierArr.Length == 0)
                return false;

            try
            {
                if (string.IsNullOrEmpty(verHierArr[0]))
                    return false;
                
                // Major and minor are compared as whole numbers, so "1.10" is newer than "1.9".
                int majorVer = int.Parse(verHierArr[0], System.Globalization.CultureInfo.InvariantCulture);     // VV

                // With only one part, e.g. "2", the minor version is 0.
                int minorVer = 0;
                if ((verHierArr.Length > 1) && !string.IsNullOrEmpty(verHierArr[1]))
                    minorVer = int.Parse(verHierArr[1], System.Globalization.CultureInfo.InvariantCulture);
                if (majorVer < 1 || (majorVer == 1 && minorVer < 9))
                    return false;

            }
            catch( System.FormatException ex)
            {
                UTrace.TraceOut.Error(ex);
                return false;
            }

            if (string.IsNullOrEmpty(apppath) )
                return false;

            string exePath = apppath + "\\EvbeTecShell.exe";
            
            if (System.IO.File.Exists( exePath) == false )
                return false;

            try
            {
                // True means the process was started, not that the media manager has finished
                // starting.
                System.Diagnostics.Process.Start(exePath, "-start");
                return true;
            }
            catch( Win32Exception ex)
            {
                UTrace.TraceOut.Critical(ex);
            }

            return false;
        }

        /// <summary>
        /// Both startup paths show this and then shut down when the media manager cannot be
        /// started.
        /// </summary>
        private void PromptUserCNMMNotInstalled()
        {
            // ShowUI MsgBox saying please download MM first
            Welrano.RCPlugin.Venue.MessageBox.ShowEx(
                    FindResource("CNMMCheckDlg.title") as string,
                    FindResource("TextCommon.Ok") as string,
                    TextFormatter.CreateBold(FindResource("CNMMCheckDlg.msg1") as string),
                    FindResource("CNMMCheckDlg.msg2") as string
                    );
        }

        private void PromptUserLaunchFromNonTS()
        {
            // ShowUI MsgBox saying the UI only runs from Touch Smart. STOP app from running.
            new DialogBase
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Title = FindResource("TSCheckDlg.title") as string,
                showCancelButton = false,
                okButtonText = FindResource("TextCommon.Ok") as string,
                msgAbstractText = FindResource("TSCheckDlg.msg1") as string,
                messageText = FindResource("TSCheckDlg.msg2") as string
            }.ShowDialog();
        }

        /// <summary>
        /// Modal Yes/No prompt with the trial-over text; only Yes opens the vendor site in the
        /// default browser.
        /// </summary>
        private void PromptUserToBuy()
        {
            MessageBoxWindow mbw = new MessageBoxWindow();

            mbw.Title = TryFindResource("RcsAppTitle") as string;
            mbw.ButtonStyle = MessageBoxButton.YesNo;
            mbw.ImageStyle = MessageBoxImage.Asterisk;
            mbw.SizeToContent = SizeToContent.WidthAndHeight;
            mbw.MessageText = TryFindResource("RcsTrialOverMsg") as string;
            mbw.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            mbw.ShowDialog();

            if (mbw.MessageBoxResult == MessageBoxResult.Yes)
            {
                // open the browser to the vendor web site
                Process.Start("http://www.vendor.example");
            }
        }

        /// <summary>
        /// Asks only while the saved AcceptedEULA setting is false. The dialog result is saved at
        /// once, so a decline is stored as false and the dialog appears again on the next launch.
        /// Returns the saved value.
        /// </summary>
        private bool CheckEULA()
        {
            if (RcApp.Properties.Settings.Default.AcceptedEULA == false)
            {
                EULADialog dlg = new EULADialog();

                ValletraCentralFx.Framework.DialogTask dlgTask = new ValletraCentralFx.Framework.DialogTask();
                dlgTask.Content = dlg;
                dlgTask.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                dlgTask.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                dlgTask.ShowDialog();

                RcApp.Properties.Settings.Default.AcceptedEULA = dlg.Accepted;
                RcApp.Properties.Settings.Default.Save();
            }

            return RcApp.Properties.Settings.Default.AcceptedEULA;
        }

        /// <summary>
        /// Follows the same rule as CheckEULA, but uses its own modal window.
        /// </summary>
        private bool CheckEULAStandalone()
        {
            if (RcApp.Properties.Settings.Default.AcceptedEULA == false)
            {
                EULAWindow dlg = new EULAWindow();
                this.MainWindow = null;         // This has to be done because we don't want to display the other dialogs if user declines. See MainWindow_ContentRendered()
                dlg.ShowDialog();

                RcApp.Properties.Settings.Default.AcceptedEULA = dlg.Accepted;
                RcApp.Properties.Settings.Default.Save();
            }

            return RcApp.Properties.Settings.Default.AcceptedEULA;
        }

        /// <summary>
        /// Skipped without an internet connection. A registry SilentUpdate value of 1 asks the
        /// update tool to run silently; any other value does not.
        /// </summary>
        private void CheckUpdate()
        {
            
            if (!CommonUtility.SilentCheckInternet())
                return;

            int silentUpdateFlag = Settings.Registry.SilentUpdate;

            RoxUtilWrapper.W_InvokeUpdate(m_productName, PluginMgr.Current.Language, silentUpdateFlag == 1);
        }

        /// <summary>
        /// Checks its gates in order: internet connection, DisableCustomUpdate not set to 1, and
        /// the remind interval from checkRemindDate. The running executable's product version and a
        /// folder under the common application data path go to the update manager, which decides
        /// whether an update is needed.
        /// </summary>
        private void RunCustomUpdate()
        {
            if (!CommonUtility.SilentCheckInternet())
                return;

            if (Settings.Registry.DisableCustomUpdate == 1)
                return;

            if (!checkRemindDate()) // check remind date
                return;

            // Get current executable version
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            // Ready to start update as recurrence
            string updateURL = "";
            // A TestCustomUpdate value of 1 switches to the test server with the TLA registry
            // value appended; otherwise the redirect setting supplies the address.
            if (Settings.Registry.TestCustomUpdate == 1)
                updateURL = "http://update-test.example/RCNUpdate/index.asp?TLA=" + Settings.Registry.TLA;
            else
                updateURL = UrlRedirectSettings.RCNUpdateURL;

            string directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            directoryPath = System.IO.Path.Combine(directoryPath, @"Valletra\EvbeTec\Update");

            String productVersion = info.ProductVersion;
            updateMgr = new ValletraCentralFx.Framework.UpdateManager(updateURL, productVersion, directoryPath);
            if (updateMgr.NeedUpdate())
            {
                // Queued rather than called directly. displayUpdatePage casts MainWindow, which
                // StartApp assigns only later in the same run, so the page must wait for a later
                // dispatcher pass.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new DisplayUpdatePageDelegate(delegate()
                {

                    displayUpdatePage();
                }));
            }
        }
        private delegate void DisplayUpdatePageDelegate();

        /// <summary>
        /// 显示更新界面
        /// </summary>
        void displayUpdatePage()
        {
            // Switches the main window to its update panel: the tab and task panels collapse and
            // the update window fills the update area. The field is cleared once the window has
            // the manager, so a later RunCustomUpdate builds a fresh one.
            UpdateWindow updateWindow = new UpdateWindow(updateMgr);
            (this.MainWindow as MainWindow)._TabPanel.Visibility = Visibility.Collapsed;
            (this.MainWindow as MainWindow)._TaskPanel.Visibility = Visibility.Collapsed;
            (this.MainWindow as MainWindow)._UpdatePanel.Visibility = Visibility.Visible;
            (this.MainWindow as MainWindow)._UpdateArea.Content = updateWindow;
            //Add to set the updateMgr to null when Venue didn't update
            updateMgr = null;
        }
        /// <summary>
        /// 检查是否到了提示延迟的时间
        /// </summary>
        /// <returns>true:到了提示时间 false:没到提示时间 </returns>
        private bool checkRemindDate()
        {
            // A parsed stored date less than 3 days old blocks the update prompt; a date stored
            // 1.5 days ago gives 1.5 < 3 and returns false. After 4 days, or if the stored text
            // cannot be parsed, the value is cleared and true is returned; an empty value also
            // gives true. A future date yields a negative interval and keeps blocking.
            DateTime remindDate;
            string strLastRemindDate = Settings.Registry.LastRemindDate;
            if (!String.IsNullOrEmpty(strLastRemindDate) && DateTime.TryParse(strLastRemindDate, out remindDate))
            {
                double intervalTime = getRemindInterval(remindDate);
                if (intervalTime < 3)
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(strLastRemindDate))
            {
                Settings.Registry.LastRemindDate = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// 获得时间间隔
        /// </summary>
        private double getRemindInterval(DateTime remindDate)
        {
            // Fractional days between now and the given time; negative when the given time is
            // later.
            return DateTime.Now.Subtract(remindDate).TotalDays;
        }


        private void InitializePlugins()
        {
            // Show plugins folder
            String strFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Plugins are looked up in a Plugins folder beside the executing assembly. FindPlugins
            // runs last, after the directory and the media manager control are set.
            PluginMgr.Current.PluginDirectory = System.IO.Path.Combine(strFolder, "Plugins");
            // The plugins reach the media manager through CinemaNowCtrl, so its control comes first.
            CinemaNowCtrl.Init(new AlneVik.EvbeTecCtrlClass());

            PluginMgr.Current.FindPlugins();
        }

        private void InitializeAppSettings()
        {
            //startup debug: find the bottleneck of the startup procedure
            UTrace.TraceOut.Info("{0}: InitializeAppSettings() calling", DateTime.Now.ToString("mm:ss.fff"));   
            // Reads optional keys from the executable's config file. Nothing happens when there is
            // no config file, and the settings are then not registered for plugins either. The
            // title resource is set only when both Brand and ProductName exist; Brand "X" and
            // ProductName "Y" give "X Y".
            bool bBrandInUse = false;
            bool bNameInUse = false;
            bool bRcuiActiveTask = false;
     
            Configuration Config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            
            if (Config.HasFile)
            {
                String[] settings = System.Configuration.ConfigurationManager.AppSettings.AllKeys;

                // Key names are compared case-sensitively, so "brand" is not recognised.
                for (int i = 0; i < settings.Length; i++)
                {
                    if (settings[i].Equals("Brand"))
                    {
                        bBrandInUse = true;
                    }
                    else if (settings[i].Equals("ProductName"))
                    {
                        bNameInUse = true;
                    }
                    else if (settings[i].Equals("ActiveTask"))
                    {
                        bRcuiActiveTask = true;
                    }
                }

                if (bBrandInUse)
                {
                    if (bNameInUse)
                    {
                        String Brand = System.Configuration.ConfigurationManager.AppSettings["Brand"];
                        String Name = System.Configuration.ConfigurationManager.AppSettings["ProductName"];
                        String Title = Brand + " " + Name;

                        //Need to bind window Title
                        if (Application.Current.Resources.Contains("RcsAppTitle") == true)
                            Application.Current.Resources["RcsAppTitle"] = Title;
                        else
                            Application.Current.Resources.Add("RcsAppTitle", Title);

                        // ActiveTask is read only when Brand and ProductName are present. The
                        // saved last task is restored, but a saved player task is replaced by the
                        // configured ActiveTask value.
                        if (bRcuiActiveTask)
                        {
                            activeTaskId = RcApp.Properties.Settings.Default.LastActiveTaskID;
                            if (activeTaskId == venuePlayerKey)
                                activeTaskId = System.Configuration.ConfigurationManager.AppSettings["ActiveTask"];
                        }
                    }
                }

                // Set access to plugins
                PluginMgr.Current.ReadOnlySettings.Add("RcAppSettings",this.ReadOnlySettings);                
            }
        }

        /// <summary>
        /// Builds a new ReadOnlySettings object on each read.
        /// </summary>
        public IReadOnlySettings ReadOnlySettings
        {
            get
            {
                return new ReadOnlySettings();
            }
        }

        /// <summary>
        /// Saves user settings, then stops the plugin services before the base exit handling runs.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            RcApp.Properties.Settings.Default.Save();
            PluginMgr.Current.StopServices();
            base.OnExit(e);
        }

        /// <summary>
        /// Looks up the executable under the Windows App Paths key and checks that the file exists.
        /// The Path value is joined to the name with no separator: Path "C:\Tools\" and "a.exe"
        /// give "C:\Tools\a.exe", while "C:\Tools" gives "C:\Toolsa.exe", which is not found and
        /// returns false.
        /// </summary>
        private bool IsAppInstalled(String csExeName)
        {
            String csRegPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + csExeName;
            bool bInstalled = false;
            RegistryKey pKey = Registry.LocalMachine.OpenSubKey(csRegPath);
            if (pKey != null)
            {
                String csExePath = (String)pKey.GetValue("Path", "");

                if (csExePath.Length > 0)
                {
                    csExePath += csExeName;
                    if (File.Exists(csExePath))
                        bInstalled = true;
                }
                pKey.Close();
            }

            return bInstalled;
        }

        /// <summary>
        /// Modal dialog with the usage text, using the Cancel caption for its only button.
        /// </summary>
        private void ShowUsage()
        {
            new DialogBase
            {
                Title = FindResource("RcsAppTitle") as string,
                showCancelButton = false,
                okButtonText = FindResource("TextCommon.Cancel") as string,
                msgAbstractText = FindResource("UsageDlg.msg1") as string,
                messageText = FindResource("UsageDlg.msg2") as string
            }.ShowDialog();
        }
    }

    /// <summary>
    /// Thrown inside ParseCommandLine to end parsing. ShowUsage decides whether the usage line is
    /// logged, and the parameterless constructor leaves it false.
    /// </summary>
    class CommandLineException : Exception
    {
        bool m_bShowUsage;

        public CommandLineException()
        {
        }

        public CommandLineException(bool showUsage)
        {
            m_bShowUsage = showUsage;
        }

        public bool ShowUsage
        {
            get { return m_bShowUsage; }
            set { m_bShowUsage = value; }
        }
    }
}
