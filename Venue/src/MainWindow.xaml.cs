/*
 * Hosts plugin tasks from PluginMgr in a WPF main window and drives them through PluginCommands
 * routed commands. Tab buttons, Alt-key shortcuts and incoming WM_COPYDATA requests select tasks
 * by key. Current_OnTaskSelected then deactivates the old task, activates the new one and records
 * it in CurrentTaskUI, which dialogs, flicks, gestures and idle handling all target. Dialog tasks
 * are stacked on an overlay that disables the client area and shortcut keys until the last one is
 * removed. In isTouchSmart mode, window size changes map to idle, minimized or info-view states,
 * which unselect, reactivate or notify tasks. Closing is blocked while dialogs are open, may ask
 * about an active download, and lets each active task cancel through SaveAs.
 */
using AlneVik;
using hp.PSG.UI.Controls;
using Microsoft.Win32;
using Valletra.Venue;
using ValletraCentralFx.Framework;
using ValletraCentralFx.Utils;
using Welrano.PluginFramework;
using Welrano.RCPlugin.Venue;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Framework;
using Path = System.IO.Path;
using File = System.IO.File;
using UTrace = Framework.UTrace;

namespace RcApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Constants and Enums

        /// <summary>
        /// Win32 ShowWindow command values.
        /// </summary>
        private const Int32 SW_SHOWNORMAL = 1;
        private const Int32 SW_SHOWMINIMIZED = 2;

        /// <summary>
        /// Task keys compared with TaskInfo.Key and used as indexes into PluginMgr.TaskList; tab
        /// selection, the tab button state, closing and player reflection calls all match on these
        /// exact strings.
        /// </summary>
        private const String venueLibraryKey = "9F7A02A8-293D-428d-B24C-D57C3AFBB2D1";
        private const String venueStoreKey = "C4ABD52B-DF87-46d4-823F-3CC79D56DBC1";
        private const String venuePlayerKey = "73F095FE-9A44-4c6a-837F-BAFB27F1070B";
        private const String venueSignInKey = "F7C54879-D094-4679-B46A-2082E8ED1D2E";

        #region SWP flags

        /// <summary>
        /// Win32 z-order handles and SetWindowPos flags; the full-screen toggle passes HWND_TOP
        /// with SWP_SHOWWINDOW, so the window is raised and shown in the same call that moves and
        /// sizes it.
        /// </summary>
        const int HWND_TOP = 0;
        const int HWND_BOTTOM = 1;
        const int HWND_TOPMOST = -1;
        const int HWND_NOTOPMOST = -2;

        const int SWP_NOSIZE = 0x0001;
        const int SWP_NOMOVE = 0x0002;
        const int SWP_NOZORDER = 0x0004;
        const int SWP_NOREDRAW = 0x0008;
        const int SWP_NOACTIVATE = 0x0010;
        const int SWP_FRAMECHANGED = 0x0020;
        const int SWP_SHOWWINDOW = 0x0040;
        const int SWP_HIDEWINDOW = 0x0080;
        const int SWP_NOCOPYBITS = 0x0100;
        const int SWP_NOOWNERZORDER = 0x0200;
        const int SWP_NOSENDCHANGING = 0x0400;
        const int SWP_DRAWFRAME = SWP_FRAMECHANGED;
        const int SWP_NOREPOSITION = SWP_NOOWNERZORDER;
        const int SWP_DEFERERASE = 0x2000;
        const int SWP_ASYNCWINDOWPOS = 0x4000;
        #endregion

        #endregion


        #region Data Members

        /// <summary>
        /// Cached PluginMgr.Current; the constructor subscribes through it and the closing and
        /// info-view code enumerate ActiveTaskUIList through it, while other methods read
        /// PluginMgr.Current directly.
        /// </summary>
        private Welrano.PluginFramework.PluginMgr pluginMgr;
        /// <summary>
        /// Read from settings in the constructor and passed as the ActivateCommand parameter for
        /// every non-dialog task selected, not only the store.
        /// </summary>
        private string storeURL;
        /// <summary>
        /// Task UI most recently activated by selection; overlays, idle handling, flicks and
        /// gestures target it, and reselecting the same instance returns early without
        /// deactivation.
        /// </summary>
        private Welrano.PluginFramework.TaskUI CurrentTaskUI;
        /// <summary>
        /// These are compared with COPYDATASTRUCT.dwData inside a WM_COPYDATA message, not with
        /// window message ids; OnCopyData branches on them.
        /// </summary>
        const uint WM_RX_VENUE_BURN_MOVIE = 0x8108;
        const uint WM_RX_VENUE_SELECT_MOVIE = 0x810B;
        private ValletraCentralFx.Framework.ProgressInfo ProgressData;

        // Data members to restore MainWindow's original size & location
        private int originalLeft = 0;
        private int originalTop = 0;
        private int originalWidth = 0;
        private int originalHeight = 0;
        /// <summary>
        /// Saved together with the geometry fields when entering full screen and restored before
        /// SetWindowPos when leaving. The geometry is kept in device pixels because SetWindowPos
        /// works in pixels, not WPF units.
        /// </summary>
        private WindowStyle originalStyle;
        private WindowState originalState;
        private ResizeMode originalResizeMode;

        /// <summary>
        /// When true, OnClosing skips the open-dialog check, the download prompt and the per-task
        /// SaveAs veto.
        /// </summary>
        private bool _ForceExit;

        #endregion

        #region Event Handler

        /// <summary>
        /// Mirrors the Win32 COPYDATASTRUCT layout: dwData is pointer-sized and carries the request
        /// type, cbData is the byte count and lpData points at the payload, here a VenueMovieID.
        /// </summary>
        struct COPYDATASTRUCT
        {
            public UIntPtr dwData;

            public Int32 cbData;

            public IntPtr lpData;
        }

        public event ProviderEvent NotifyDownloadAndBurn;

        public delegate void ProviderEvent(string providerID, string movieId);

        /// <summary>
        /// Payload layout read from lpData: a 32-bit provider number followed by an inline buffer
        /// of 40 UTF-16 characters. ByValTStr counts the terminating null in SizeConst, so at most
        /// 39 characters of movie id are read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct VenueMovieID
        {
            public uint providerID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string movieID;
        }

        /// <summary>
        /// Raised by the CurrentType setter only on a real change, and directly by Resized to
        /// repeat Wide; InitInfoViewSettings subscribes MainWindow_InfoViewChanged.
        /// </summary>
        public event InfoViewChangedHandler InfoViewChanged;
        public delegate void InfoViewChangedHandler(InfoViewType type);
        #endregion


        /// <summary>
        /// Initialized from application properties before the constructor body runs, so the
        /// property must already hold a bool; WndProc can later switch it to true when the host
        /// message arrives.
        /// </summary>
        private bool isTouchSmart = (bool)Application.Current.Properties["IsTouchSmart"];
        /// <summary>
        /// Device pixels per WPF unit on the primary screen; it stays 1 until decideSystemDPIRatio
        /// runs near the end of the constructor.
        /// </summary>
        private double SystemDPIRatio = 1;
        /// <summary>
        /// Cleared while any dialog overlay is shown and set again when the last one is hidden;
        /// cmdBindingTab_Executed ignores Alt shortcuts while it is false.
        /// </summary>
        private bool ShortcutKeyEnable = true;
        private bool _storeGoHome = true;
        #region InfoView Settings

        #region TouchSmart messages

        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string in every process, so these
        /// fields match ids chosen by the sending program; WndProc compares against them in its
        /// default branch.
        /// </summary>
        uint RM_TouchSmartHost = RegisterWindowMessage("38EA258B-FC18-452b-9ACB-F9AFF559E90A");
        uint RM_TouchSmartLargeLayout = RegisterWindowMessage("12B83DE1-AC57-4b7e-AB93-2AEC16E17DBE");
        uint RM_TouchSmartHomeViewMode = RegisterWindowMessage("D3AA6DE7-4EB8-410d-B7C6-D19BD2F59032");
        uint RM_TouchSmartIdle = RegisterWindowMessage("A0D1CAA6-0D54-4d1e-B4E1-61770C166264");
        uint RM_TouchSmartResume = RegisterWindowMessage("BB3B073F-84B9-4dc5-A839-1A74E76BDD4C");

        #region native methods
        // TouchSmart messages
        [DllImport("user32.dll")]
        private static extern uint RegisterWindowMessage(string message);
        #endregion

        #endregion


        /// <summary>
        /// P/Invoke declarations using the WINDOWPLACEMENT struct defined in
        /// PersistWindowSettings_AppSettings.
        /// </summary>
        [DllImport("user32.dll")]
        //this function sets the window's dimensions
        static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref PersistWindowSettings_AppSettings.WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hWnd, out PersistWindowSettings_AppSettings.WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// Takes device-pixel coordinates, which is why the full-screen toggle scales WPF sizes by
        /// SystemDPIRatio before calling it.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);


        /// <summary>
        /// Tracks Normal, Idle or Minimized so SetTouchSmartState deactivates only on leaving
        /// Normal and reactivates only on returning to it.
        /// </summary>
        TouchSmartState currentState = TouchSmartState.Normal;

        // Orders of supported sizes of view should be strictly descending
        InfoViewItem[] array;
        /// <summary>
        /// Backing value for CurrentType; Resized also reads it directly to repeat the Wide
        /// notification.
        /// </summary>
        private InfoViewType currentType;

        /// <summary>
        /// Set-only: assigning the same value is silently dropped, so listeners see each type once
        /// until it changes.
        /// </summary>
        private InfoViewType CurrentType
        {
            set
            {
                if (value != currentType)
                {
                    currentType = value;
                    if (InfoViewChanged != null)
                    {
                        InfoViewChanged(value);
                    }
                }
            }
        }

        #endregion
        #region Construction

        public MainWindow()
        {
            InitializeComponent();

            
            // Hidden before anything else so the tabs and task grid stay invisible until
            // ShowTaskUI is called.
            HideTaskUI();
            // Bind PlugInMgr
            this.pluginMgr = Welrano.PluginFramework.PluginMgr.Current;
           
            /* register for events from the PluginMgr */
            this.pluginMgr.OnTaskSelected += new Welrano.PluginFramework.PluginMgr.TaskSelectedDelegate(Current_OnTaskSelected);
           
           
            // Enabling visual styles to be applied
            System.Windows.Forms.Application.EnableVisualStyles();

            // Get the provider name from the config file.
            string strProviderName = System.Configuration.ConfigurationManager.AppSettings["ProviderName"];
            // The provider name is only checked for presence here; a missing or empty setting
            // aborts window construction with ConfigurationErrorsException.
            if (String.IsNullOrEmpty(strProviderName))
            {
                UTrace.TraceOut.Error("Failed to load provider name from config file");
                throw new ConfigurationErrorsException("ProviderName");
            }

            storeURL = SettingsAndPrefs.UrlRedirectSettings.StoreURL;
            // Published so other code can read the store URL from application properties.
            Application.Current.Properties["DefaultStoreURL"] = storeURL;

           
            // bind new commands in MainWindow.xaml
            this.ShortCutCommand();
            // bind partner brand resource
            this.bindPartnerBrand();

            UTrace.TraceOut.Info("instantiating main window. isTouchSmart = {0}", isTouchSmart);
            // TouchSmart System
            if (isTouchSmart)
            {
                // Desktop and isTouchSmart paths differ: only isTouchSmart sets up info-view
                // tracking and size handlers, only desktop gets minimum size and display-change
                // monitoring.
                InitInfoViewSettings();
            }
            // Desktop normal System
            else
            {
                this.MinHeight = 544;
                this.MinWidth = 964;

                // Only Desktop applies the monitor setting changes
                SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            }

            // Sets the initial button pair; later changes come through
            // AuthService_IsSignedInChanged.
            if (AuthenticationService.Instance.IsSignedIn)
            {
                btnSignIn.Visibility = Visibility.Collapsed;
                btnSignOut.Visibility = Visibility.Visible;
            }

            AuthenticationService.Instance.IsSignedInChanged += new IsSignedInChangedEventHandler(AuthService_IsSignedInChanged);

            // Listen to key up message again because GameLaunch app is not using Venue UI CommandBinding for Back button. - Pro #404
            KeyUp += new KeyEventHandler(MainWindow_KeyUp);

            // Handle ShowDialogCommand here because we create the dialogs in the context of the main window.
            // The command is essentially intended to only work within in RVC plugins, and it is passed the target
            // dialog within which to host the DialogTask instance.
            CommandBindings.Add(new CommandBinding(PluginCommands.ShowDialogCommand, OnShowDialog));
            CommandBindings.Add(new CommandBinding(PluginCommands.HideDialogCommand, OnHideDialog));

            // Must run before any full-screen toggle or isTouchSmart resize, since both multiply
            // by SystemDPIRatio.
            decideSystemDPIRatio();

            // Due to MM will show the CD insert dialog when the control is not SilentMode.
            // So we set the SilentMode when CNMM is launched.
            SettingsAndPrefs.CinemaNowCtrl.Control.SilentMode = true;
            // SilentMode is set again on every activation so it stays on even if something clears
            // it in between.
            Activated += (sender, e) => { SettingsAndPrefs.CinemaNowCtrl.Control.SilentMode = true; };

            // As VVS project has the similar issue, we monitor the desktop connect event.
            SystemEvents.SessionSwitch += (sender, e) =>
            {
                // Only a console reconnect relaunches the control; other session switch reasons
                // are ignored.
                if (e.Reason == SessionSwitchReason.ConsoleConnect)
                {
                    UTrace.TraceOut.Info("Current session reconnect to the console, now relaunch CNMM.");
                    SettingsAndPrefs.CinemaNowCtrl.Control.LaunchMM(true);
                }
            };

            // Runs last so the constructor's other setup is not delayed; the cleaning itself
            // happens on a background thread.
            runThumbnailCleaner();
        }

        /// <summary>
        /// Runs ThumbnailCleaner at most about once every 7 days, keyed on a date stored in the
        /// registry as MM-dd-yyyy. An empty value only records today, and an unparsable value is
        /// logged and replaced with today, so neither case cleans on that run.
        /// </summary>
        private void runThumbnailCleaner()
        {
            var boxartUpdateDate = SettingsAndPrefs.Settings.Registry.BoxartUpdateDate;
            if (boxartUpdateDate.Equals(string.Empty))
            {
                var currentDate = DateTime.Now;
                SettingsAndPrefs.Settings.Registry.BoxartUpdateDate = currentDate.ToString("MM-dd-yyyy");
                return;
            }
            try
            {
                var calculateDate = DateTime.ParseExact(boxartUpdateDate, "MM-dd-yyyy", CultureInfo.InvariantCulture);
                // Days counts whole days between today's midnight and the stored date; a value
                // stored 6 days ago returns early, 7 or more proceeds.
                var deltaDay = DateTime.Now.Date - calculateDate;
                if (deltaDay.Days < 7)
                {
                    return;
                }
                // The date is rewritten before the thread starts, so a failing or interrupted
                // clean still waits another 7 days.
                SettingsAndPrefs.Settings.Registry.BoxartUpdateDate = DateTime.Now.ToString("MM-dd-yyyy");
                var thumbnailCleanerThread = new Thread(() =>
                {
                    new ThumbnailCleaner().Clean();
                }) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
                thumbnailCleanerThread.Start();

            }
            catch (FormatException fe)
            {
                var currentDate = DateTime.Now;
                UTrace.TraceOut.Error(fe);
                SettingsAndPrefs.Settings.Registry.BoxartUpdateDate = currentDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Divides the primary screen width in device pixels by the same width in WPF units. For
        /// example 1920 pixels reported as 1536 units at 125% scaling gives 1.25; without scaling
        /// the ratio is 1.
        /// </summary>
        private void decideSystemDPIRatio()
        {
            // Retrieve the screen resolution with using the System.Windows.Forms namespace. This will be in pixels
            var screenResolutionWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

            // Retrieve the system DPI setting with using the SystemParameters class. This will be in terms of device-independent units, where 1 device-independent unit is 1/96th of an inch.
            var systemDpiWidth = System.Windows.SystemParameters.PrimaryScreenWidth;

            SystemDPIRatio = (screenResolutionWidth / systemDpiWidth);
        }

        private void HideTaskUI()
        {
            // ShowTaskUI reverses exactly these two elements; cmdTabCanExecute reads tabControl
            // visibility, so shortcuts are disabled while it is hidden.
            tabControl.Visibility = Visibility.Hidden;
            _TaskGrid.Visibility = Visibility.Hidden;
        }

        public void ShowTaskUI()
        {
            tabControl.Visibility = Visibility.Visible;
            _TaskGrid.Visibility = Visibility.Visible;
        }

        #endregion

        #region Event Handlers

        void MainWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Back only acts while the back button is visible, which
            // cmdChangeBackVisibility_Executed controls; the key is marked handled so it goes no
            // further.
            if (e.Key == Key.Back && btnBack.Visibility == Visibility.Visible)
            {
                On_Back(null, null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// All tab shortcuts share one CanExecute and one Executed handler, which tells them apart
        /// by the RoutedCommand name.
        /// </summary>
        private void bindTabCommand(RoutedCommand TabCommand)
        {
            CommandBinding cmdBinding_Tab = new CommandBinding(TabCommand);
            cmdBinding_Tab.CanExecute += new CanExecuteRoutedEventHandler(cmdTabCanExecute);
            cmdBinding_Tab.Executed += new ExecutedRoutedEventHandler(cmdBindingTab_Executed);
            this._RVMainWindow.CommandBindings.Add(cmdBinding_Tab);
        }


        private void bindPartnerBrand()
        {
            // A resource reference rather than a value, so the title follows RcsAppTitle if that
            // resource is replaced later.
            this.SetResourceReference(Window.TitleProperty, "RcsAppTitle");
        }

        /// <summary>
        /// Creates Alt+V, Alt+M, Alt+P, Alt+S and Alt+A commands; the names given here must match
        /// the case labels in cmdBindingTab_Executed.
        /// </summary>
        private void ShortCutCommand()
        {
            #region Library
            RoutedCommand Tab_Library = new RoutedCommand("Library", typeof(MainWindow));
            Tab_Library.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Alt));
            bindTabCommand(Tab_Library);
            #endregion

            #region Store
            RoutedCommand Tab_Store = new RoutedCommand("Store", typeof(MainWindow));
            Tab_Store.InputGestures.Add(new KeyGesture(Key.M, ModifierKeys.Alt));
            bindTabCommand(Tab_Store);
            #endregion

            #region Player
            RoutedCommand Tab_Player = new RoutedCommand("Player", typeof(MainWindow));
            Tab_Player.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Alt));
            bindTabCommand(Tab_Player);
            #endregion

            #region Settings
            RoutedCommand Tab_Settings = new RoutedCommand("Settings", typeof(MainWindow));
            Tab_Settings.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
            bindTabCommand(Tab_Settings);
            #endregion

            #region Sign in/out
            RoutedCommand Tab_SignInOut = new RoutedCommand("SignInOut", typeof(MainWindow));
            Tab_SignInOut.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Alt));
            bindTabCommand(Tab_SignInOut);
            #endregion
        }

        /// <summary>
        /// Tests each child and then recurses into it before moving to the next sibling, so the
        /// first match in depth-first order wins; returns null when no descendant matches.
        /// </summary>
        childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // Search immediate children first (Breadth First)
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }

                childItem childOfChild = FindVisualChild<childItem>(child);

                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }
            return null;
        }

        // When a category expander collapses, get each task in the category and check if each of them is active.
        // If that category contains any active tasks, give it a special highlight to underscore that category
        // contains an active task.
        private void CategoryExpanded(object sender, RoutedEventArgs args)
        {
            // Builds the expander's list from every PluginMgr task whose Category equals the
            // expander's header text, skipping duplicates, and replaces the list box's ItemsSource
            // with it.
            Expander expander = (Expander)sender;
            ListBox lb = (ListBox)expander.Content;
            TextBlock text = (System.Windows.Controls.TextBlock)(expander.FindName("_CategoryNameTB"));
            String textStr = text.Text;

            Welrano.PluginFramework.Tasks categoryTasks = new Welrano.PluginFramework.Tasks();

            foreach (Welrano.PluginFramework.Task task in pluginMgr.TaskList)
            {
                if (task.Category.Equals(textStr))
                {
                    if (!categoryTasks.Contains(task))
                    {
                        categoryTasks.Add(task);
                    }
                }
            }

            lb.ItemsSource = categoryTasks;
        }

        void Current_OnTaskSelected(Welrano.PluginFramework.TaskUI taskUISelected)
        {
            // When the flag is false, this one selection is swallowed and the flag is set to true,
            // so only later selections update the UI.
            if (!((bool)Application.Current.Properties["ShowTaskUIOnSelected"]))
            {
                Application.Current.Properties["ShowTaskUIOnSelected"] = true;
            }
            else
            {
                // Update the C# selected task UI
                if (taskUISelected != null)
                {
                    // If this is a dialog task, we should activate the task, show it as a dialog,
                    // deactivate the task when the dialog closes, and unselect it.
                    if (taskUISelected.TaskInfo.SubCategoryKey == "Dialogs")
                    {
                        // NOTE: A new DialogTask instance will be created for this task. Other state not currently stored
                        // may be stored in the dialog task that will then not matter as the dialog will go away even if
                        // the task should stay available. This may need to be revised later, but it's probably not huge
                        // problem as those state bits likely don't matter.

                        PluginCommands.ActivateCommand.Execute(null, taskUISelected);
                        // A fresh DialogTask is built per selection and shown modally; the dialog
                        // result is passed to DeactivateCommand, then the task is unselected and
                        // Content cleared so the TaskUI is detached from the closed dialog.
                        ValletraCentralFx.Framework.DialogTask dialogTask = new ValletraCentralFx.Framework.DialogTask();
                        dialogTask.Content = taskUISelected;
                        dialogTask.Title = taskUISelected.TaskInfo.DisplayName;

                        int result = dialogTask.ShowDialog();
                        PluginCommands.DeactivateCommand.Execute(result, taskUISelected);
                        Welrano.PluginFramework.PluginMgr.Current.UnselectTask(taskUISelected);
                        dialogTask.Content = null;
                        return;
                    }

                    // Deactivate the previous selected task
                    if (CurrentTaskUI != null)
                    {
                        // Reselecting the current task returns before deactivation or
                        // reactivation, so its state is untouched.
                        if (CurrentTaskUI.Equals(taskUISelected))
                        {
                            return;
                        }
                        else
                        {
                            PluginCommands.DeactivateCommand.Execute(TaskUIDeactivateReason.Other, CurrentTaskUI);
                        }
                    }

                    CollectionViewSource activeTaskUIListSource = TryFindResource("RcrActiveTaskUIsViewSource") as CollectionViewSource;
                    // Keeps the shared collection view's current item in step with the selection;
                    // On_Back later sends BackCommand to that current item.
                    activeTaskUIListSource.View.MoveCurrentTo(taskUISelected);

                    // Record the current TaskUI
                    CurrentTaskUI = taskUISelected;

                    // Activate the new selected task
                    PluginCommands.ActivateCommand.Execute(storeURL, taskUISelected);
                }

                // When taskUISelected is null, force all the task to be unselected.
                if (taskUISelected == null)
                {
                    // A copy is iterated because UnselectTask may change ActiveTaskUIList during
                    // the loop.
                    List<Welrano.PluginFramework.TaskUI> list = new List<Welrano.PluginFramework.TaskUI>(Welrano.PluginFramework.PluginMgr.Current.ActiveTaskUIList);
                    foreach (Welrano.PluginFramework.TaskUI taskUI in list)
                    {
                        Welrano.PluginFramework.PluginMgr.Current.UnselectTask(taskUI);
                    }
                }
                else
                {
                    // Update the HTML tab UI
                    if (venuePlayerKey == taskUISelected.TaskInfo.Key)
                    {
                        // Only the player, store and library keys check a tab button, and only
                        // store and library are remembered in LastActiveTaskID.
                        btnPlayer.IsChecked = true;
                    }
                    else if (venueStoreKey == taskUISelected.TaskInfo.Key)
                    {
                        RcApp.Properties.Settings.Default.LastActiveTaskID = taskUISelected.TaskInfo.Key;
                        btnStore.IsChecked = true;
                    }
                    else if (venueLibraryKey == taskUISelected.TaskInfo.Key)
                    {
                        RcApp.Properties.Settings.Default.LastActiveTaskID = taskUISelected.TaskInfo.Key;
                        btnLibrary.IsChecked = true;
                    }
                }
            }
        }

        void OnShowDialog(object sender, ExecutedRoutedEventArgs e)
        {
            // Non-DialogTask parameters are ignored. Only the first overlay deactivates
            // CurrentTaskUI; later ones just disable the dialogs beneath so only the newest
            // accepts input.
            ValletraCentralFx.Framework.DialogTask dt = e.Parameter as ValletraCentralFx.Framework.DialogTask;
            if (dt != null)
            {
                ShortcutKeyEnable = false;
                if (dialogOverlayHost.Children.Count == 0 && CurrentTaskUI != null)
                {
                    // Deactivate the task under the overlays. 
                    PluginCommands.DeactivateCommand.Execute(TaskUIDeactivateReason.SwitchingToDialog, CurrentTaskUI);
                }

                // The main client region should be disabled whenever a dialog overlay is put up.
                viewClient.IsEnabled = false;

                // Disable the existing dialogs and put the new dialog into the dialog overlay host.
                foreach (UIElement ele in dialogOverlayHost.Children)
                {
                    ele.IsEnabled = false;
                }

                dialogOverlayHost.Children.Add(dt);
                // The right margin is taken from the dialog's Left value.
                dialogOverlayHost.Margin = new Thickness(0, 0, dt.Left, 0);
                dialogOverlay.Visibility = Visibility.Visible;
            }
        }

        void OnHideDialog(object sender, ExecutedRoutedEventArgs e)
        {
            // Need to remove the dialog from the overlay host, then unhide the topmost dialog in that host.
            // If the host is empty, we need to hide the overlay and restore the client region to be active again.
            ValletraCentralFx.Framework.DialogTask dt = e.Parameter as ValletraCentralFx.Framework.DialogTask;
            // Removes the given dialog; when none remain the overlay is collapsed, shortcuts and
            // client area are re-enabled and CurrentTaskUI is reactivated, otherwise the new
            // topmost dialog is re-enabled.
            dialogOverlayHost.Children.Remove(dt);
            if (dialogOverlayHost.Children.Count == 0)
            {
                dialogOverlay.Visibility = Visibility.Collapsed;
                ShortcutKeyEnable = true;
                viewClient.IsEnabled = true;
                if (CurrentTaskUI != null)
                    PluginCommands.ActivateCommand.Execute(null, CurrentTaskUI);
            }
            else
            {
                dialogOverlayHost.Children[dialogOverlayHost.Children.Count - 1].IsEnabled = true;
            }
        }

        #endregion

        #region Main Window


        #region Overridden Methods

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // exit WMP Player for touch smart
            if (isTouchSmart)
            {
                // In isTouchSmart mode the player's Stop method is invoked by reflection before
                // any cancel check, so playback stops even if closing is then cancelled.
                EmbeddedTask player = Welrano.PluginFramework.PluginMgr.Current.TaskList[venuePlayerKey] as EmbeddedTask;
                Welrano.PluginFramework.TaskUI playerTaskUI = Welrano.PluginFramework.PluginMgr.Current.ActiveTaskUIList.Find(player);
                if (playerTaskUI != null)
                {
                    Type playerType = playerTaskUI.GetType();
                    playerType.InvokeMember(
                              "Stop", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                              | BindingFlags.InvokeMethod | BindingFlags.DeclaredOnly, null, playerTaskUI, null);
                }
            }

            if (_ForceExit)
                return;

            // With any dialog overlay open, the window flashes and closing is refused.
            if (this.dialogOverlayHost.Children.Count > 0)
            {
                FlashWindow.Flash(this, 5);
                e.Cancel = true;
                return;
            }

            // prevent user close the CNMM, while it is downloading a movie in WMP mode.
            if (!isTouchSmart && SettingsAndPrefs.CinemaNowCtrl.Control.IsDownloading())
            {
                // The download prompt is skipped when an MMTaskUI is among the active tasks;
                // otherwise e.Cancel is the negation of the dialog result.
                bool mmVisible = false;
                foreach (Welrano.PluginFramework.TaskUI taskUI in pluginMgr.ActiveTaskUIList)
                {
                    if (taskUI.GetType().FullName == "Welrano.RCPlugin.Venue.MMTaskUI")
                        mmVisible = true;
                }
                if (!mmVisible)
                {
                    e.Cancel = !Welrano.RCPlugin.Venue.MessageBox.ShowEx(this.FindResource("CNMMCheckDlg.title") as string, Welrano.RCPlugin.Venue.MessageBox.CancelButtonDirection.Left, false, true,
                        true, this.FindResource("TextCommon.Yes") as string, this.FindResource("TextCommon.No") as string,
                        TextFormatter.CreateBold((string)this.FindResource("DownloadMessages.msgDownloadOnExitAbstract")),
                        (string)this.FindResource("DownloadMessages.msgDownloadOnExitMessage"));

                    if (e.Cancel)
                        return;
                }
            }

            // Each active task receives the CancelEventArgs through SaveAs and may set Cancel; the
            // first veto stops the loop and the close.
            foreach (Welrano.PluginFramework.TaskUI taskUI in pluginMgr.ActiveTaskUIList)
            {
                ApplicationCommands.SaveAs.Execute(e, taskUI);
                if (e.Cancel)
                {
                    return;
                }
            }
            e.Cancel = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Shutdown order: stop any download, close dialog tasks, send Close to every active
            // task, shut down the control app only for the last Venue process, then end the
            // application.
            if (SettingsAndPrefs.CinemaNowCtrl.Control.IsDownloading())
            {
                SettingsAndPrefs.CinemaNowCtrl.Control.StopDownloading();
            }
            foreach (System.Windows.UIElement obj in dialogOverlay.Children)
            {
                if (obj is ValletraCentralFx.Framework.DialogTask)
                {
                    UTrace.TraceOut.Info("Closing Dialog: {0}", (obj as ValletraCentralFx.Framework.DialogTask).Title);
                    (obj as ValletraCentralFx.Framework.DialogTask).Close();
                }
            }

            foreach (Welrano.PluginFramework.TaskUI taskUI in pluginMgr.ActiveTaskUIList)
            {
                ApplicationCommands.Close.Execute(e, taskUI);
            }

            //if user close MainWindow but CNMM is still running from stand along mode.
            var cnmmCtrl = new EvbeTecCtrlClass();

            // The control app is shut down only when no other process named "Venue" is running;
            // this process is one of those found.
            Process[] process = Process.GetProcessesByName("Venue");
            if (process.Length <= 1)
            {
                cnmmCtrl.ShutdownApp(0);
            }

            base.OnClosed(e);

            Application.Current.Shutdown();
        }

        // Called when the source for this window is initialized, and native window is created. After that, HwndSource can be retrieved.
        protected override void OnSourceInitialized(EventArgs e)
        {
            // Hooking here is required because the native handle exists only once the source is
            // initialized; WndProc sees messages before WPF processes them.
            base.OnSourceInitialized(e);
            
            // Messages from other programs, TouchSmart, flicks and gestures reach WndProc.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);

        }

        #endregion

        #region Window event handling

        /// <summary>
        /// Returns nonzero only from handlers that report success; registered host messages set
        /// handled and fall through to return zero. WPF processes any message left unhandled.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            handled = false;
            switch ((uint)msg)
            {
                case 0x0024: // WM_GETMINMAXINFO
                    return OnGetMinMaxInfo(hwnd, wParam, lParam, ref handled);
                case 0x004A: // WM_COPYDATA
                    return OnCopyData(hwnd, wParam, lParam, ref handled);
                default:
                    // TouchSmart messages
                    if (msg == RM_TouchSmartHost)
                    {
                        UTrace.TraceOut.Info(string.Format("{0}: TouchSmartMessage: RM_TouchSmartHost wParam-{1} lParam-{2}", DateTime.Now.ToString("mm:ss.fff"), wParam, lParam));
                        isTouchSmart = true;
                        handled = true;
                    }
                    else if (msg == RM_TouchSmartLargeLayout)
                    {
                        UTrace.TraceOut.Info("{0}: TouchSmartMessage: RM_TouchSmartLargeLayout", DateTime.Now.ToString("mm:ss.fff"));
                        // lParam is treated as a window handle; when it names a different window,
                        // this window goes idle.
                        if (hwnd.ToInt64() != ((IntPtr)lParam).ToInt64())
                            SetTouchSmartState(TouchSmartState.Idle);
                        handled = true;
                    }
                    else if (msg == RM_TouchSmartIdle)
                    {
                        UTrace.TraceOut.Info("{0}: TouchSmartMessage: RM_TouchSmartIdle", DateTime.Now.ToString("mm:ss.fff"));
                        SetTouchSmartState(TouchSmartState.Idle);
                        handled = true;
                    }
                    else if (msg == RM_TouchSmartResume)
                    {
                        UTrace.TraceOut.Info("{0}: TouchSmartMessage: RM_TouchSmartResume", DateTime.Now.ToString("mm:ss.fff"));
                        SetTouchSmartState(TouchSmartState.Normal);
                        handled = true;
                    }
                    else if (msg == RM_TouchSmartHomeViewMode)
                    {
                        UTrace.TraceOut.Info("{0}: TouchSmartMessage: RM_TouchSmartHomeViewMode", DateTime.Now.ToString("mm:ss.fff"));
                        SetTouchSmartState(TouchSmartState.Normal);
                        handled = true;
                    }

                    // Flick
                    else if (msg == 0x02CB) // WM_TABLET_FLICK
                    {
                        UTrace.TraceOut.Info("{0}: TouchSmartMessage: WM_TABLET_FLICK", DateTime.Now.ToString("mm:ss.fff"));
                        FlickInfo info = FlickHandler.TranslateMessageData(lParam, wParam);
                        if (info != null)
                        {
                            PluginCommands.FlickCommand.Execute(new FlickCommandArgs(info), CurrentTaskUI);
                            handled = true;
                        }

                        // A flick always returns 1, even when the data could not be translated and
                        // handled stays false.
                        return new IntPtr(1);
                    }
                    // Gesture
                    else if (msg == 0x0119) // WM_GESTURE
                    {
                        // Currently handling only zoom and pan
                        UTrace.TraceOut.Info("{0}: TouchSmartMessage: WM_GESTURE", DateTime.Now.ToString("mm:ss.fff"));
                        {
                            // Gesture configuration is registered on every WM_GESTURE; failure is
                            // logged but the gesture info is still read.
                            if (!GestureHandler.InitGestureConfig(hwnd))
                                UTrace.TraceOut.Critical("Gesture couldn't be registered.");
                        }

                            GESTUREINFO gi = new GESTUREINFO();
                            gi.cbSize = (uint)Marshal.SizeOf(typeof(GESTUREINFO));

                            bool success = GestureHandler.GetGestureInfo(lParam, ref gi);

                            if (success)
                            {
                                PluginCommands.GestureCommand.Execute(gi, CurrentTaskUI);
                                handled = true;
                            }
                        
                    }
                    break;
            }

            return IntPtr.Zero;
        }

       
        /// <summary>
        /// Returns zero without setting handled, so WPF's own handling of WM_GETMINMAXINFO still
        /// runs.
        /// </summary>
        private IntPtr OnGetMinMaxInfo(IntPtr hwnd, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return IntPtr.Zero;
        }

        private void OnTitlebarDoubleClicked(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Returns null for an unknown key; otherwise returns the TaskUI from PluginMgr.SelectTask,
        /// which may also raise OnTaskSelected and reach Current_OnTaskSelected.
        /// </summary>
        private Welrano.PluginFramework.TaskUI SelectTask(String taskID)
        {
            Welrano.PluginFramework.Task task = Welrano.PluginFramework.PluginMgr.Current.TaskList[taskID];

            if (task == null)
            {
                return null;
            }
            else
            {
                return Welrano.PluginFramework.PluginMgr.Current.SelectTask(task);
            }
        }

        private void cmdHelpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void cmdBindingHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            String HelpIndex = null;
            // Only a string parameter becomes a help topic id; anything else, including null,
            // opens the table of contents.
            if (e.Parameter != null && e.Parameter.GetType().Equals(typeof(System.String)))
            {
                HelpIndex = (String)e.Parameter;
            }
            LaunchHelp(HelpIndex);
        }

        private void cmdSettings_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            On_Option(null, null);
        }

        private void cmdTabCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Shortcuts are available only while the tab strip is visible, so they stop in full
            // screen and before ShowTaskUI.
            e.CanExecute = (tabControl.Visibility == Visibility.Visible);
        }

        private void cmdBindingTab_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Even when CanExecute allows it, shortcuts do nothing while a dialog overlay is up.
            if (!ShortcutKeyEnable)
                return;
            var cmd = e.Command as RoutedCommand;
            switch (cmd.Name)
            {
                case "Library":
                    OnLibrary(sender, e);
                    break;
                case "Store":
                    OnStore(sender, e);
                    break;
                case "Player":
                    OnPlayer(sender, e);
                    break;
                case "Settings":
                    On_Option(sender, e);
                    break;
                case "SignInOut":
                    // Alt+A toggles: it signs in when the sign-in button is visible and signs out
                    // otherwise.
                    if (btnSignIn.Visibility == Visibility.Visible)
                        On_SignIn(sender, e);
                    else
                        On_SignOut(sender, e);
                    break;
            }
        }

        private void cmdChangeBackVisibility_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ChangeBackVisibilityCommandArgs args = e.Parameter as ChangeBackVisibilityCommandArgs;
            // Expects a ChangeBackVisibilityCommandArgs parameter and copies its Visibility onto
            // the back button.
            btnBack.Visibility = args.Visibility;
        }

        /// <summary>
        /// Toggles full screen, using tabControl collapsed as the marker of the full-screen state.
        /// Entering saves geometry in device pixels, e.g. Left 100 units at ratio 1.25 becomes 125,
        /// then removes chrome and covers the primary screen; leaving restores style and state
        /// before SetWindowPos.
        /// </summary>
        private void cmdFullScreenOrNormalMode_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            if (tabControl.Visibility == Visibility.Collapsed)
            {
                tabControl.Visibility = Visibility.Visible;

                UTrace.TraceOut.Info("x={0}, y={1}, cx={2}, cy={3}", originalLeft, originalTop, originalWidth, originalHeight);
                this.WindowState = originalState;
                this.ResizeMode = originalResizeMode;
                this.WindowStyle = originalStyle;
                SetWindowPos(hwnd, new IntPtr(HWND_TOP), originalLeft, originalTop, originalWidth, originalHeight, SWP_SHOWWINDOW);
            }
            else
            {
                originalLeft = Convert.ToInt32(this.Left * SystemDPIRatio);
                originalTop = Convert.ToInt32(this.Top * SystemDPIRatio);
                originalWidth = Convert.ToInt32(this.ActualWidth * SystemDPIRatio);
                originalHeight = Convert.ToInt32(this.ActualHeight * SystemDPIRatio);
                originalState = this.WindowState;
                originalStyle = this.WindowStyle;
                originalResizeMode = this.ResizeMode;

                tabControl.Visibility = Visibility.Collapsed;
                this.ResizeMode = ResizeMode.NoResize;
                this.WindowStyle = WindowStyle.None;
                this.WindowState = WindowState.Maximized;

                SetWindowPos(hwnd, new IntPtr(HWND_TOP), 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, SWP_SHOWWINDOW);
            }
        }

        private void On_Back(object sender, RoutedEventArgs e)
        {
            CollectionViewSource activeTaskUIListSource = TryFindResource("RcrActiveTaskUIsViewSource") as CollectionViewSource;
            if (activeTaskUIListSource != null)
            {
                // BackCommand goes to the collection view's current item, which
                // Current_OnTaskSelected keeps in step, rather than to CurrentTaskUI.
                PluginCommands.BackCommand.Execute(null, activeTaskUIListSource.View.CurrentItem as Welrano.PluginFramework.TaskUI);
            }
        }

        private void OnLibrary(object sender, EventArgs e)
        {
            // Pressing the library tab while it is already current sends BackCommand with true
            // instead of reselecting; OnStore behaves the same for the store.
            if (CurrentTaskUI != null && CurrentTaskUI.TaskInfo.Key == venueLibraryKey)
                PluginCommands.BackCommand.Execute(true, CurrentTaskUI);
            else
            SelectTask(venueLibraryKey);
        }

        private void OnPlayer(object sender, EventArgs e)
        {
            // Unlike library and store, the player is always reselected even when already current.
            SelectTask(venuePlayerKey);
        }

        private void OnStore(object sender, EventArgs e)
        {
            if (CurrentTaskUI != null && CurrentTaskUI.TaskInfo.Key == venueStoreKey)
                PluginCommands.BackCommand.Execute(true, CurrentTaskUI);
            else
                SelectTask(venueStoreKey);
        }

        /// <summary>
        /// The handler marshals onto the window's dispatcher asynchronously, so it can be raised
        /// from any thread; the buttons always end with exactly one visible.
        /// </summary>
        void AuthService_IsSignedInChanged(object o, IsSignedInChangedEventArgs e)
        {
            // Do this with a dispatch and closure to avoid race condition when using SignInBypassPlugin
            this.Dispatcher.BeginInvoke(new ThreadStart(
                delegate
                {
                    if (e.NewValue)
                    {
                        btnSignIn.Visibility = Visibility.Collapsed;
                        btnSignOut.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btnSignOut.Visibility = Visibility.Collapsed;
                        btnSignIn.Visibility = Visibility.Visible;
                    }
                }
            ), null);
        }

        private void On_SignIn(object sender, RoutedEventArgs e)
        {
            // Sign-in is a task selection; the buttons change only after AuthenticationService
            // raises IsSignedInChanged.
            SelectTask(venueSignInKey);
        }

        private void On_SignOut(object sender, RoutedEventArgs e)
        {
            // Button visibility is updated afterwards through the IsSignedInChanged handler.
            AuthenticationService.Instance.SignOut();
        }

        private void On_Option(object sender, RoutedEventArgs e)
        {
            SettingDialog dialog = new SettingDialog();
            // Modal; execution, including shortcut handling that called it, waits until the dialog
            // closes.
            dialog.ShowDialog();
        }

        private void OnHelpMenuOpened(object sender, RoutedEventArgs e)
        {
            // Turns off transparency on the context menu's parent popup when it opens.
            Popup parentPopup = ((ContextMenu)sender).Parent as Popup;
            if (parentPopup.AllowsTransparency)
            {
                parentPopup.AllowsTransparency = false;
            }
        }

        private void LaunchHelp(String HelpIndex)
        {
            // A throwaway Forms control serves as the help owner; HelpFilePath must be set in
            // application properties.
            System.Windows.Forms.Control ctl = new System.Windows.Forms.Control();
            System.Windows.Forms.HelpNavigator HelpMode = HelpIndex != null ? System.Windows.Forms.HelpNavigator.TopicId : System.Windows.Forms.HelpNavigator.TableOfContents;
            System.Windows.Forms.Help.ShowHelp(ctl, (String)Application.Current.Properties["HelpFilePath"], HelpMode, HelpIndex);
        }

        private void DisableRightButtonClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Calls SelectTask on the player, so querying the video type also selects the player task.
        /// It then calls GetCurrentVideoType by reflection and returns its string form, or an empty
        /// string if the player task is unknown.
        /// </summary>
        string currentPlayingVideoType()
        {
            Welrano.PluginFramework.TaskUI playerUI = this.SelectTask(venuePlayerKey);
            if (playerUI != null)
            {
                Type playerType = playerUI.GetType();
                Object returnValue = playerType.InvokeMember(
                          "GetCurrentVideoType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                          | BindingFlags.InvokeMethod | BindingFlags.DeclaredOnly, null, playerUI, null);
                return returnValue.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads COPYDATASTRUCT from lParam and branches on dwData. The burn request needs a TaskUI
        /// stored under LibraryTaskUI; otherwise it falls through and returns zero. The select
        /// request always selects the library task and returns 1. Other dwData values return zero
        /// unhandled.
        /// </summary>
        private IntPtr OnCopyData(IntPtr hwnd, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                // convert message data into string
                COPYDATASTRUCT cdata = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
                uint dataType = (uint)cdata.dwData;

                if (dataType == WM_RX_VENUE_BURN_MOVIE)
                {
                    VenueMovieID msgData = (VenueMovieID)Marshal.PtrToStructure(cdata.lpData, typeof(VenueMovieID));

                    string sProviderID = msgData.providerID.ToString();
                    string sMovieID = msgData.movieID;

                    UTrace.TraceOut.Info("{0}", "WM_RX_VENUE_BURN_MOVIE(0x8108) received, " + sProviderID + ", " + sMovieID);

                    Welrano.PluginFramework.TaskUI libraryTaskUI = (Welrano.PluginFramework.TaskUI) Application.Current.Properties["LibraryTaskUI"];

                    if (libraryTaskUI != null)
                    {
                        PluginCommands.DownloadAndBurn.Execute(new MovieInfoArgs(sProviderID, sMovieID), libraryTaskUI);
                        handled = true;
                        return new IntPtr(1);
                    }
                }
                else if (dataType == WM_RX_VENUE_SELECT_MOVIE)
                {
                    VenueMovieID msgData = (VenueMovieID)Marshal.PtrToStructure(cdata.lpData, typeof(VenueMovieID));

                    string sProviderID = msgData.providerID.ToString();
                    string sMovieID = msgData.movieID;

                    UTrace.TraceOut.Info("{0}", "WM_RX_VENUE_SELECT_MOVIE(0x810B) received, " + sProviderID + ", " + sMovieID);

                    Welrano.PluginFramework.TaskUI libraryTaskUI = SelectTask(venueLibraryKey);

                    // libraryTaskUI can be null if the library key is not in the task list; the
                    // command is executed regardless.
                    PluginCommands.SelectMovie.Execute(new MovieInfoArgs(sProviderID, msgData.movieID), libraryTaskUI);

                    handled = true;
                    return new IntPtr(1);
                }
            }
            catch (ArgumentNullException ane)
            {
                UTrace.TraceOut.Error(ane);
            }

            return new IntPtr(0);
        }

        private void SetTouchSmartState(TouchSmartState state)
        {
            UTrace.TraceOut.Info("TouchSmartState Changed: from {0} to {1}", currentState.ToString(), state.ToString());
            // Leaving Normal for Idle or Minimized deactivates CurrentTaskUI and unselects every
            // other task except dialogs and the player. Idle to Minimized repeats nothing, because
            // currentState is no longer Normal.
            if (state == TouchSmartState.Idle || state == TouchSmartState.Minimized)
            {
                if (currentState == TouchSmartState.Normal)
                {
                    // Deactivate the tasks under the overlays.
                    if (CurrentTaskUI != null)
                        PluginCommands.DeactivateCommand.Execute(null, CurrentTaskUI);
                    // A copy of the list is iterated because UnselectTask changes
                    // ActiveTaskUIList.
                    List<Welrano.PluginFramework.TaskUI> list = new List<Welrano.PluginFramework.TaskUI>(Welrano.PluginFramework.PluginMgr.Current.ActiveTaskUIList);
                    foreach (Welrano.PluginFramework.TaskUI taskUI in list)
                    {
                        if (taskUI != CurrentTaskUI && taskUI.TaskInfo.SubCategoryKey != "Dialogs"
                            && taskUI.TaskInfo.Key != venuePlayerKey)
                        {
                            // Unselect all tasks except player and old stores (i.e., TouchStore)
                            Welrano.PluginFramework.PluginMgr.Current.UnselectTask(taskUI);
                        }
                    }
                }
            }
            else
            {
                // On return to Normal, the current task is reactivated only when no dialog
                // children are present, otherwise dialog closing handles reactivation.
                if (currentState != TouchSmartState.Normal && CurrentTaskUI != null && this.dialogOverlay.Children.Count == 0)
                {
                    PluginCommands.ActivateCommand.Execute(null, CurrentTaskUI);
                }
            }
            currentState = state;
        }

        private void MainWindow_InfoViewChanged(InfoViewType type)
        {
            UTrace.TraceOut.Info("InfoView Changed: type = {0}", type.ToString());
            
            String playingVideoType;
                // While the player tab is checked, a Premium video switches to the library and a
                // Trailer to the store; any other type leaves the selection alone.
                if (btnPlayer.IsChecked.Value)
                {
                    playingVideoType = currentPlayingVideoType();
                    if (playingVideoType == "Premium")
                    {
                        this.SelectTask(venueLibraryKey);
                    }
                    else if (playingVideoType == "Trailer")
                    {
                        this.SelectTask(venueStoreKey);
                    }
                }
            switch (type)
            {
                case InfoViewType.Large:
                    break;
                case InfoViewType.Wide:
                    break;
                case InfoViewType.Medium:
                    break;
                case InfoViewType.Small:
                    break;
            }

            // The type is published as a string both in application properties and as the
            // parameter sent to every active task.
            Application.Current.Properties["CurrentInfoViewType"] = type.ToString();

            // Notify tasks
            foreach (Welrano.PluginFramework.TaskUI taskUI in pluginMgr.ActiveTaskUIList)
            {
                PluginCommands.CurrentInfoViewChangedCommand.Execute(type.ToString(), taskUI);
            }
        }

        private void InitInfoViewSettings()
        {
            // Thresholds as fractions of screen width and height, tested in order by Resized; a
            // size passing none of them becomes Small.
            array = new InfoViewItem[]
                {
                    new InfoViewItem(0.9, 0.85, InfoViewType.Large),
                    new InfoViewItem(0.67, 0.6, InfoViewType.Wide),
                    new InfoViewItem(0.30, 0.56, InfoViewType.Medium),
                };

            UTrace.TraceOut.Info("InitInfoViewSettings: viewWidescreen.Child = viewLarge");

            // viewLarge must leave _RootGrid before becoming viewWidescreen's child, since a WPF
            // element can have only one parent.
            this._RootGrid.Children.Remove(this.viewLarge);
            viewLarge.Width = SystemParameters.FullPrimaryScreenWidth;
            viewLarge.Height = SystemParameters.FullPrimaryScreenHeight;
            viewWidescreen.Child = viewLarge;

            viewWidescreen.Visibility = Visibility.Visible;
            viewLarge.Visibility = Visibility.Visible;

            // These handlers are attached only here, so size, location and visibility handling
            // exist only in isTouchSmart mode.
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(MainWindow_IsVisibleChanged);
            this.LocationChanged += new EventHandler(MainWindow_LocationChanged);
            this.SizeChanged += new SizeChangedEventHandler(Resized);

            this.InfoViewChanged += new InfoViewChangedHandler(MainWindow_InfoViewChanged);
        }

        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // This method is invoked when the multimonitor setting is changed.
            Dispatcher.CurrentDispatcher.Invoke(new ThreadStart(
                delegate
                {
                    ResolutionController.CheckMinimumDisplayRequirement();
                }), DispatcherPriority.Background, null);
        }

        void MainWindow_LocationChanged(object sender, System.EventArgs e)
        {
            // Any move while not maximized asks the player to call ExitFullscreen; nothing happens
            // if the player task is not active.
            if (this.WindowState != WindowState.Maximized)
            {
                InvokePlayerTask("ExitFullscreen");
            }
        }

        void MainWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // VVAS3-30755: ARGUS: IE doesn't load in some cases.
            // This totally hackey would "Destroy" IE beforehand, so that we could avoid seeing IE "attach new tab" warning dialog.
            if (this.Visibility != Visibility.Visible)
                InvokePlayerTask("DestroyController");
        }

        /// <summary>
        /// Converts the new size to device pixels and picks a state. Both sides under 3 means Idle,
        /// both at most 10 means Minimized; otherwise the state returns to Normal and the first
        /// InfoViewItem both of whose fractions are exceeded sets CurrentType. On 1920x1080,
        /// 1800x1000 is Large (above 1728 and 918) and 1300x700 is Wide (above 1286.4 and 648).
        /// </summary>
        private void Resized(Object sender, SizeChangedEventArgs e)
        {
            if (isTouchSmart)
            {
                double actual_width = e.NewSize.Width * SystemDPIRatio;
                double actual_height = e.NewSize.Height * SystemDPIRatio;

                // check whether resized window is idle
                if (actual_width < 3 && actual_height < 3)
                {
                    SetTouchSmartState(TouchSmartState.Idle);
                    return;
                }
                if (actual_width <= 10 && actual_height <= 10)
                {
                    SetTouchSmartState(TouchSmartState.Minimized);
                    return;
                }
                if (currentState != TouchSmartState.Normal)
                {
                    SetTouchSmartState(TouchSmartState.Normal);
                }

                
                // set infoView
                double total_width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                double total_height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                foreach (InfoViewItem item in array)
                {
                    if (actual_width > item.WPercent * total_width && actual_height > item.HPercent * total_height)
                    {
                        // Wide is re-announced by raising InfoViewChanged directly, because the
                        // CurrentType setter drops unchanged values; other types notify only on
                        // change.
                        if (currentType == item.Type && item.Type == InfoViewType.Wide)
                        {
                            this.InfoViewChanged(item.Type);
                        }
                        else
                        {
                            CurrentType = item.Type;
                        }

                        return;
                    }
                }
                CurrentType = InfoViewType.Small;
            }
        }

        /// <summary>
        /// Finds the active player TaskUI and invokes the named method by reflection. DeclaredOnly
        /// restricts the lookup to members declared on the TaskUI's runtime type, so inherited
        /// methods are not found and a missing one throws MissingMethodException. Nothing happens
        /// when the player is not active.
        /// </summary>
        private void InvokePlayerTask(string method)
        {
            EmbeddedTask player = Welrano.PluginFramework.PluginMgr.Current.TaskList[venuePlayerKey] as EmbeddedTask;
            Welrano.PluginFramework.TaskUI playerTaskUI = Welrano.PluginFramework.PluginMgr.Current.ActiveTaskUIList.Find(player);
            if (playerTaskUI != null)
            {
                Type playerType = playerTaskUI.GetType();
                playerType.InvokeMember(
                          method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                          | BindingFlags.InvokeMethod | BindingFlags.DeclaredOnly, null, playerTaskUI, null);
            }
        }

        #endregion
    }
}
