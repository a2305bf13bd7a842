/*
 * Hosts a media player control inside a WPF view and plays either premium titles or trailers,
 * keeping two inline control bars and a full-screen overlay window in step with the player. Input
 * arrives along several routes: keyboard command bindings placed on the main window while the view
 * is active, a main-window message hook for WM_APPCOMMAND remote-control signals, a thread hook
 * for flick gestures on the video child window, and button events from the bars. Most of these
 * routes end in PlayerControllerWindow_Btn_Clicked or cmd_Executed. OnWMPPlayStateChanged is the
 * hub: it records currentStatus, runs the 200 ms position timer and power management, stores
 * resume positions, and navigates back to the library or store task. Entering and leaving full
 * screen moves the video area between parents behind a temporary black mask window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Diagnostics;

using ValletraCentralFx.Framework;

using Welrano.CinePlayer.RxUI;
using Welrano.RCPlugin.WMP;
using Welrano.PluginFramework;
using RXPLAYER = Welrano.RCPlugin.Venue.RxPlayer;

using System.Runtime.InteropServices;
using SettingsAndPrefs;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Media.Animation;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue 
{
    /// <summary>
    /// VenuePlayer.xaml 的交互逻辑
    /// </summary>
    public partial class VenuePlayer : RcTaskUI
    {
        /// <summary>
        /// Win32 keeps a display counter for the cursor and shows it only while the counter is zero
        /// or more. DisplayController, hideController and ExitFullscreen pair their calls with
        /// isCursorVisible so that repeated hides do not push the counter further down.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowCursor(bool bShow);

        /// <summary>
        /// Signature shared by ControlStatus_Updated subscribers. They receive the play state that
        /// updateControlState pushes to the controls.
        /// </summary>
        public delegate void UpdateControlStatus(eWMP_PlayState status);

        /// <summary>
        /// Static, so a single subscriber list is shared by every VenuePlayer instance.
        /// updateControlState raises it only while PlayerControllerWindow exists.
        /// </summary>
        private static UpdateControlStatus controlStatusUpdated;

        /// <summary>
        /// The Synchronized attribute on static accessors makes adds and removes lock on the type.
        /// Concurrent subscribers therefore cannot lose each other's handlers while the delegate is
        /// being combined.
        /// </summary>
        public static event UpdateControlStatus ControlStatus_Updated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { controlStatusUpdated += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { controlStatusUpdated -= value; }
        }

        /// <summary>
        /// Index into PluginMgr.Current.TaskList in jumpToMoviePage. Premium titles return to the
        /// task under this key.
        /// </summary>
        private const string venueLibraryKey = "9F7A02A8-293D-428d-B24C-D57C3AFBB2D1";
        /// <summary>
        /// Trailers return to the task under this key. Any other movie type selects no task at all.
        /// </summary>
        private const string venueStoreKey = "C4ABD52B-DF87-46d4-823F-3CC79D56DBC1";

        /// <summary>
        /// Each HP_ value is compared with the whole of lParam.ToInt32() from a WM_APPCOMMAND
        /// message in OnReceivedRemoteControlSignals. HP_MUTE is tested after the switch rather
        /// than inside it.
        /// </summary>
        private const int HP_PLAY = 0x102E0000;
        private const int HP_PAUSE = 0x102F0000;
        private const int HP_PLAYPAUSE = 0x000E0000;
        private const int HP_STOP = 0x000D0000;
        private const int HP_REW = 0x000C0000;
        private const int HP_FFW = 0x000B0000;
        private const int HP_VOLUP = 0x000A0000;
        private const int HP_VOLDOWN = 0x00090000;
        private const int HP_MUTE = 0x00080000;

        private bool bSelfChange = false;
        /// <summary>
        /// Set and cleared by the AB-repeat drag handlers around a drag of the repeat control.
        /// </summary>
        private bool bIsDragging = false;
        private bool bPlayed = false;
        /// <summary>
        /// True from the end of EnterFullscreen until ExitFullscreen. It decides whether
        /// updateControls, OnVolumeChanged and setMute target the overlay window or the inline
        /// bars. WMPControlBtn_Click also toggles it.
        /// </summary>
        private bool bFullScreen = false;
        private RxWmpPlayerCtrl rxPlayerCtrl;
        /// <summary>
        /// Set by SetFullScreen. The first Playing state of a premium title consumes it and clears
        /// it, whether or not full screen is actually entered.
        /// </summary>
        private bool bStartPlayInFullScreenMode = false;

        /// <summary>
        /// Mirrors the cursor state that this class last requested through ShowCursor.
        /// </summary>
        private bool isCursorVisible = true;
        /// <summary>
        /// Set by Play or PlayTrailer before StartPlay runs. It selects which inline bar is shown
        /// and updated, which task a jump returns to, and whether scan and seek commands are
        /// honoured.
        /// </summary>
        private MovieType currentMovieType;
        /// <summary>
        /// True when the info view is anything other than "Large". fullOrNormalScreenCommand and
        /// the start-in-full-screen request both refuse to enter full screen while it is set.
        /// </summary>
        private bool isDisableFullScreen;
        /// <summary>
        /// Created lazily by setFadeOutTimer. At 100 ms per tick and 0.1 opacity per step, a full
        /// fade takes about ten ticks, roughly one second.
        /// </summary>
        private System.Windows.Forms.Timer fadeOutTimer;
        /// <summary>
        /// Exists only while in full screen. DisplayController creates it and destroyController
        /// closes it and sets the field to null, so each full-screen session gets a fresh window
        /// with fresh subscriptions.
        /// </summary>
        private PlayerControlWindow PlayerControllerWindow;
        /// <summary>
        /// Direction of the running fade: true fades the overlay in, false fades it out and then
        /// hides it.
        /// </summary>
        private bool isShowPanel;

        /// <summary>
        /// Each bindShortCutCommand call replaces these fields with new instances.
        /// unbindShortCutCommand can remove only the instances currently held here.
        /// </summary>
        private CommandBinding PlayPauseCommandBinding;
        private CommandBinding StopCommandBinding;
        private CommandBinding ForwardCommandBinding;
        private CommandBinding ReverseCommandBinding;
        private CommandBinding RewindCommandBinding;
        private CommandBinding FastForwardCommandBinding;
        private CommandBinding FastSpeedCommandBinding;
        private CommandBinding NormalSpeedCommandBinding;
        private CommandBinding SlowSpeedCommandBinding;
        private CommandBinding FullScreenCommandBinding;
        private CommandBinding VolumeUpCommandBinding;
        private CommandBinding VolumeDownCommandBinding;
        private CommandBinding RepeatCommandBinding;
        private CommandBinding MuteCommandBinding;
        private CommandBinding EscCommandBinding;
        /// <summary>
        /// Reassigned to a new command on every bindShortCutCommand call. Code that reads this
        /// static field gets the instance from the latest activation.
        /// </summary>
        public static RoutedCommand EnterOrExitFullScreenCommand = new RoutedCommand();


        /// <summary>
        /// Non-null only between fillFullScreenMask and removeFullScreenMask. Both methods log and
        /// return early if this pairing is broken.
        /// </summary>
        private Window maskWindow;
        private PowerManagement powerManagement;
        /// <summary>
        /// Set to true when power management is first created. The first "_WMPPause" after that
        /// reads it and then clears it.
        /// </summary>
        private bool bSuspendWhenPlaying = false;

        /// <summary>
        /// Gate for OnReceivedRemoteControlSignals. Activation turns it on and deactivation turns
        /// it off, so remote keys act only while this view is active.
        /// </summary>
        private bool allowRemoteControl = false;

        private RXPLAYER.VolumeControl volumeControl;

        /// <summary>
        /// The main window's HwndSource and the hook added to it in InitHPHook. The finalizer
        /// removes the hook through these same references.
        /// </summary>
        private HwndSource hwndSource;
        private HwndSourceHook hook;

        /// <summary>
        /// -1 means no flick hook is installed. Any other value is the handle from
        /// SetWindowsHookEx, which unhookPlayerFlicks releases.
        /// </summary>
        private int hookHandle = -1;
        /// <summary>
        /// Video child window found in hookPlayerFlicks. HookProc acts only on flick messages sent
        /// to this exact window.
        /// </summary>
        private IntPtr destHandle = IntPtr.Zero;
        /// <summary>
        /// Keeping the delegate in a field keeps it reachable while the native hook holds a pointer
        /// to it.
        /// </summary>
        private MessageHookAPI.HookProc hookProc;
        private string currentMovieTitleName = string.Empty;

        /// <summary>
        /// Samples the position every 200 ms into lastPosition and refreshes the visible controls.
        /// It runs during play and scan and stops on pause and stop.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Last reported play state. MediaEnded is stored only inside its own branch, after that
        /// branch has read the previous value.
        /// </summary>
        private eWMP_PlayState currentStatus = eWMP_PlayState.wmppsStopped;

        private string fileName;
        /// <summary>
        /// Last position above zero sampled by the timer. It is used to save the resume point and
        /// to seek back after a scan is paused.
        /// </summary>
        private double lastPosition = 0;
        /// <summary>
        /// False for a single stop that StartPlay triggers when it switches files. This keeps the
        /// resulting Stopped event from navigating away, and that event then sets it back to true.
        /// </summary>
        private bool canJump = true;

        /// <summary>
        /// Builds the hosted player, subscribes to its events, restores mute and volume from
        /// preferences and wires the bars. It then installs the main-window message hook, so
        /// Application.Current.MainWindow must already have a window handle when the view is
        /// constructed.
        /// </summary>
        public VenuePlayer() {
            InitializeComponent();

            DockPanel dpWMPPlayer = (DockPanel)FindName("_WMPPlayerArea");
            rxPlayerCtrl = new RxWmpPlayerCtrl();
            // Stays disabled until StartPlay has opened a file and called play.
            rxPlayerCtrl.Enabled = false;
            dpWMPPlayer.Children.Add(rxPlayerCtrl.getFormHost());

            // Added play state changed event
            rxPlayerCtrl.rxPlayer.PlayStateChanged += new PlayStateChangedEventHandler(OnWMPPlayStateChanged);
            rxPlayerCtrl.rxPlayer.getSettings().VolumeChangedHandler += new VolumeChangedEventHandler(OnVolumeChanged);
            rxPlayerCtrl.rxPlayer.getSettings().ExitFullScreenHandler += new ExitFullScreenEventHandler(OnExitFullScreen);
            rxPlayerCtrl.rxPlayer.getSettings().ControllerHandler += new ControllerEventHandler(VenuePlayer_ControllerHandler);

            // If there are no current preferences, the player keeps its own mute and volume
            // defaults and the bars are left as they are.
            Preferences app = Preferences.CurrentPreferences;
            if (app != null) {
                if (app.MuteOn) {
                    rxPlayerCtrl.rxPlayer.mute_on();
                    _playerControl.IsMute = _trailerPlayerControl.IsMute = true;
                }
                else {
                    rxPlayerCtrl.rxPlayer.mute_off();
                    _playerControl.IsMute = _trailerPlayerControl.IsMute = false;
                }
                rxPlayerCtrl.rxPlayer.setVolume(app.LastVolumeSetting);
                _playerControl.VolumeValue = _trailerPlayerControl.VolumeValue = app.LastVolumeSetting;
            }

            timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += new EventHandler(GetLastPosition_Tick);

            currentStatus = eWMP_PlayState.wmppsStopped;
            // SystemEvents.SessionSwitch is a static event, so the handler runs on every lock or
            // disconnect for as long as the subscription exists.
            Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEvents_SessionSwitch);

            _playerControl.Volume_Changed += new PlayerControl.VolumeChanged(_playerControl_Volume_Changed);
            _trailerPlayerControl.Volume_Changed += new TrailerPlayerControl.VolumeChanged(_playerControl_Volume_Changed);
            _playerControl.Btn_Clicked += new PlayerControl.ButtonClicked(_playerControl_Btn_Clicked);
            _trailerPlayerControl.Btn_Clicked += new TrailerPlayerControl.ButtonClicked(_trailerPlayerControl_Btn_Clicked);
            _playerControl.VideoProgress_Changed += new PlayerControl.ChangeVideoProgress(_playerControl_VideoProgress_Changed);
            _trailerPlayerControl.VideoProgress_Changed += new TrailerPlayerControl.ChangeVideoProgress(_playerControl_VideoProgress_Changed);

            // Applies the info view size read from application properties at construction time.
            // Later changes arrive through cmdCurrentInfoViewChanged_Executed.
            setFullScreenByInfoView();
            InitHPHook();
        }

        /// <summary>
        /// Reacts to an info view change. Any parameter other than "Large" leaves full screen if it
        /// is active and disables full screen on both bars. The parameter is expected to be
        /// non-null, because ToString is called on it.
        /// </summary>
        private void cmdCurrentInfoViewChanged_Executed(object sender, ExecutedRoutedEventArgs e) {
            _playerControl.IsTouchSmart = _trailerPlayerControl.IsTouchSmart = true;
            if (e.Parameter.ToString() != "Large") {
                if (bFullScreen) {
                    ExitFullscreen();
                }

                _playerControl.IsDisableFullScreen = true;
                _trailerPlayerControl.IsDisableFullScreen = true;

                isDisableFullScreen = true;
            }
            else {
                _playerControl.IsDisableFullScreen = false;
                _trailerPlayerControl.IsDisableFullScreen = false;

                isDisableFullScreen = false;
            }

            // Re-pushes the current play state so the bars redraw with the new full-screen
            // availability.
            updateControlState(rxPlayerCtrl.rxPlayer.playState);
        }

        /// <summary>
        /// A progress change from either bar seeks the player directly, with no check of
        /// ChangePositionAllowed here.
        /// </summary>
        private void _playerControl_VideoProgress_Changed(double value) {
            rxPlayerCtrl.rxPlayer.CurrentPosition = value;
        }

        private void _trailerPlayerControl_Btn_Clicked(string btnName) {
            PlayerControllerWindow_Btn_Clicked(btnName);
        }

        /// <summary>
        /// Refreshes position, duration and seek permission first, then hands the state to the bar
        /// that matches the movie type. It then raises the static event for overlay listeners. A
        /// MovieType other than Premium or Trailer updates neither bar.
        /// </summary>
        private void updateControlState(eWMP_PlayState state) {
            updateControls();

            if (currentMovieType == MovieType.Premium) {
                _playerControl.UpdateControlState(state);
            }
            else if (currentMovieType == MovieType.Trailer) {
                _trailerPlayerControl.UpdateControlState(state);
            }

            if (PlayerControllerWindow != null) {
                // Raised only while the overlay window exists. The window is expected to be among
                // the subscribers.
                controlStatusUpdated(state);
            }
        }

        void VenuePlayer_ControllerHandler(bool isShow) {
            ControllerIsShow(isShow);
        }

        /// <summary>
        /// Shared by both bars and the overlay window. After setting the volume it reads the value
        /// back instead of copying newValue, so every slider shows the level the player actually
        /// holds.
        /// </summary>
        void _playerControl_Volume_Changed(int newValue) {
            if (rxPlayerCtrl != null && !bSelfChange) {
                rxPlayerCtrl.rxPlayer.setVolume(newValue);
                _playerControl._WMPVolumeSlider.Value = _trailerPlayerControl._WMPVolumeSlider.Value = (double)rxPlayerCtrl.rxPlayer.getVolume();
                if (PlayerControllerWindow != null)
                {
                    PlayerControllerWindow.CurrentVolume = rxPlayerCtrl.rxPlayer.getVolume();
                }
            }
        }

        void _playerControl_Btn_Clicked(string btnName) {
            PlayerControllerWindow_Btn_Clicked(btnName);
        }

        void hideController_Tick(object sender, EventArgs e) {
            if (bFullScreen && PlayerControllerWindow != null && PlayerControllerWindow.Visibility == Visibility.Visible) {
                PlayerControllerWindow.Hide();
                VenuePlayer.ShowCursor(false);
            }
        }

        /// <summary>
        /// Pauses playback when the session is locked or the console disconnects. Nothing happens
        /// when the player is already paused, stopped or in a transitional state.
        /// </summary>
        void SystemEvents_SessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e) {
            UTrace.TraceOut.Info("Session switched. Reason: " + e.Reason);
            if (e.Reason == Microsoft.Win32.SessionSwitchReason.ConsoleDisconnect || e.Reason == Microsoft.Win32.SessionSwitchReason.SessionLock) {
                if (rxPlayerCtrl.rxPlayer.playState == eWMP_PlayState.wmppsPlaying ||
                    rxPlayerCtrl.rxPlayer.playState == eWMP_PlayState.wmppsScanForward ||
                    rxPlayerCtrl.rxPlayer.playState == eWMP_PlayState.wmppsScanReverse) {
                    rxPlayerCtrl.rxPlayer.pause();
                    UTrace.TraceOut.Info("Playback paused.");
                }
            }
        }

        /// <summary>
        /// Clicking a point on the AB-repeat control seeks there and moves the progress bar at
        /// once, without waiting for the next timer tick.
        /// </summary>
        private void _ABRepeatControl_ABRepeatClickTo(double newValue) {
            rxPlayerCtrl.rxPlayer.CurrentPosition = newValue;
            _WMPProgress.Value = newValue;
        }

        private void _ABRepeatControl_DragStarted(double newValue) {
            bIsDragging = true;
        }

        /// <summary>
        /// While dragging, only the progress bar follows. The actual seek waits for DragOver.
        /// </summary>
        private void _ABRepeatControl_ABRepeatDragging(double newValue) {
            _WMPProgress.Value = newValue;
        }

        /// <summary>
        /// Ends the drag. Only a drag of the Current marker seeks the player, and drops of other
        /// markers change nothing here.
        /// </summary>
        private void _ABRepeatControl_DragOver(ButtonID id, double newValue) {
            bIsDragging = false;
            switch (id) {
                case ButtonID.Current:
                    rxPlayerCtrl.rxPlayer.CurrentPosition = newValue;
                    break;
            }
        }

        /// <summary>
        /// Zero readings are ignored, so lastPosition keeps the last real position after the player
        /// reports 0, for example after a stop. Readings of 0, 0, 42.5 and then 0 leave
        /// lastPosition at 42.5.
        /// </summary>
        void GetLastPosition_Tick(object sender, EventArgs e) {
            double pos = rxPlayerCtrl.rxPlayer.CurrentPosition;
            if (pos > 0) {
                lastPosition = pos;
            }

            updateControls();
        }

        /// <summary>
        /// Reads the position, duration and seek permission once, then writes them either to the
        /// bar for the current movie type when windowed, or only to the overlay window in full
        /// screen. In full screen with no overlay window, nothing is updated.
        /// </summary>
        private void updateControls() {
            double currentPosition = rxPlayerCtrl.rxPlayer.CurrentPosition;
            double currentDuration = rxPlayerCtrl.rxPlayer.CurrentDuration;
            bool allowedChangePosition = rxPlayerCtrl.rxPlayer.ChangePositionAllowed;

            if (!bFullScreen) {
                if (currentMovieType == MovieType.Premium) {
                    _playerControl.CurrentPosition = currentPosition;
                    _playerControl.CurrentDuration = currentDuration;
                    _playerControl.UpdateLastPosition();
                    _playerControl.ChangePositionAllowed = allowedChangePosition;
                }
                else if (currentMovieType == MovieType.Trailer) {
                    _trailerPlayerControl.CurrentPosition = currentPosition;
                    _trailerPlayerControl.CurrentDuration = currentDuration;
                    _trailerPlayerControl.UpdateLastPosition();
                    _trailerPlayerControl.ChangePositionAllowed = allowedChangePosition;
                }
            }
            else {
                if (PlayerControllerWindow != null) {
                    PlayerControllerWindow.CurrentPosition = currentPosition;
                    PlayerControllerWindow.CurrentDuration = currentDuration;
                    PlayerControllerWindow.UpdateLastPosition();
                    PlayerControllerWindow.ChangePositionAllowed = allowedChangePosition;
                }
            }
        }

        /// <summary>
        /// Rounds up to whole seconds and formats as hh:mm:ss. For example, 3725.2 becomes 3726,
        /// which is 1 hour, 2 minutes and 6 seconds, giving "01:02:06". Hours above 99 print with
        /// more digits, so 360000 gives "100:00:00".
        /// </summary>
        private string ConvertPlayTimeToString(double time) {
            int totalSecond = (int)Math.Ceiling(time);
            int hour = totalSecond / 3600;
            int minute = (totalSecond % 3600) / 60;
            int second = (totalSecond % 3600) % 60;

            string totalSecondStr = string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);

            return totalSecondStr;
        }

        /// <summary>
        /// Sets the fade direction and restarts the fade timer. A hide request is ignored while
        /// scanning, so the controls stay up during fast forward or rewind. Nothing happens until
        /// setFadeOutTimer has created the timer.
        /// </summary>
        private void ControllerIsShow(bool isShow) {
            if (isShow) {
                if (fadeOutTimer != null) {
                    isShowPanel = true;
                    fadeOutTimer.Start();
                }
            }
            else {
                if (currentStatus == eWMP_PlayState.wmppsScanForward || currentStatus == eWMP_PlayState.wmppsScanReverse) {
                    return;
                }

                if (fadeOutTimer != null) {
                    isShowPanel = false;
                    fadeOutTimer.Start();
                }
            }
        }

        /// <summary>
        /// Stops any fade in progress, or creates the timer on the first call. It never starts the
        /// timer, so ControllerIsShow must be called to begin a fade.
        /// </summary>
        private void setFadeOutTimer() {
            if (fadeOutTimer != null) {
                fadeOutTimer.Stop();
            }
            else {
                fadeOutTimer = new System.Windows.Forms.Timer();
                fadeOutTimer.Interval = 100;
                fadeOutTimer.Tick += new EventHandler(fadeOutTimer_Tick);
            }
        }

        /// <summary>
        /// Works only in full screen. It creates the overlay window once per session with its
        /// subscriptions, then refreshes its title, times and seek permission on every call. A
        /// window that is already visible returns after the refresh. Otherwise the window is placed
        /// full width at the bottom of the primary screen with opacity 0, ready to fade in.
        /// </summary>
        public void DisplayController() {
            if (bFullScreen) {
                if (!isCursorVisible) {
                    VenuePlayer.ShowCursor(true);
                    isCursorVisible = true;
                }

                if (PlayerControllerWindow == null) {
                    PlayerControllerWindow = new PlayerControlWindow();
                    PlayerControllerWindow.Btn_Clicked += new PlayerControlWindow.ButtonClicked(PlayerControllerWindow_Btn_Clicked);
                    PlayerControllerWindow.Volume_Changed += new PlayerControlWindow.VolumeChanged(_playerControl_Volume_Changed);
                    PlayerControllerWindow.Position_Changed += new PlayerControlWindow.PositionChanged(PlayerControllerWindow_Position_Changed);
                    PlayerControllerWindow.ShortCutCommandEvent += new PlayerControlWindow.ShortCutCommandDelegate(cmd_Executed);
                    PlayerControllerWindow.ReceivedRemoteControlSignalsEvent += new PlayerControlWindow.OnReceivedRemoteControlSignalsDelegate(OnReceivedRemoteControlSignals);                    
                }

                PlayerControllerWindow.CurrentMovieType = currentMovieType;
                PlayerControllerWindow.CurrentMovieTitleName = currentMovieTitleName;
                PlayerControllerWindow.CurrentDuration = rxPlayerCtrl.rxPlayer.CurrentDuration;
                PlayerControllerWindow.CurrentPosition = rxPlayerCtrl.rxPlayer.CurrentPosition;
                PlayerControllerWindow.ChangePositionAllowed = rxPlayerCtrl.rxPlayer.ChangePositionAllowed;
                PlayerControllerWindow.InitControl();

                if (PlayerControllerWindow.Visibility == Visibility.Visible) {
                    return;
                }

                PlayerControllerWindow.Left = 0;
                PlayerControllerWindow.Width = SystemParameters.PrimaryScreenWidth;
                // Copies the height of the inline playback control so the overlay matches it.
                PlayerControllerWindow.Height = _playbackControl.ActualHeight;
                PlayerControllerWindow.Owner = Application.Current.MainWindow;
                PlayerControllerWindow.Opacity = 0;
                PlayerControllerWindow.Show();
                // Set after Show because ActualHeight is known only once the window has been laid
                // out. On a 1080-pixel-high screen with an 80-pixel window, Top becomes 1080 - 80
                // - 5 = 995.
                PlayerControllerWindow.Top = SystemParameters.PrimaryScreenHeight - PlayerControllerWindow.ActualHeight - 5;
                PlayerControllerWindow.Topmost = true;

                updateControlState(rxPlayerCtrl.rxPlayer.playState);
            }
        }

        void PlayerControllerWindow_Position_Changed(double pos) {
            rxPlayerCtrl.rxPlayer.CurrentPosition = pos;
        }

        /// <summary>
        /// Fading in calls DisplayController on every tick, which refreshes the data and shows the
        /// window if it is hidden. Opacity then rises by 0.1 until it is clamped at 1, which takes
        /// about ten ticks. Fading out lowers opacity by 0.1 and, once it reaches 0, hides the
        /// window and the cursor and stops the timer.
        /// </summary>
        void fadeOutTimer_Tick(object sender, EventArgs e) {
            if (PlayerControllerWindow == null)
                return;

            if (isShowPanel) {
                DisplayController();
                PlayerControllerWindow.Opacity += 0.1;
                // The comparison uses >= and then clamps, because repeated 0.1 steps in floating
                // point need not land exactly on 1.
                if (PlayerControllerWindow.Opacity >= 1) {
                    PlayerControllerWindow.Opacity = 1;
                    fadeOutTimer.Stop();
                }
            }
            else {
                PlayerControllerWindow.Opacity -= 0.1;
                if (PlayerControllerWindow.Opacity <= 0) {
                    PlayerControllerWindow.Opacity = 0;

                    hideController();
                    fadeOutTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Has an effect only in full screen. The cursor is hidden once per visible period and the
        /// overlay window is hidden but kept for the next fade-in.
        /// </summary>
        void hideController() {
            if (bFullScreen) {
                if (isCursorVisible) {
                    VenuePlayer.ShowCursor(false);
                    isCursorVisible = false;
                }

                if (PlayerControllerWindow != null) {
                    PlayerControllerWindow.Hide();
                }
            }
        }

        /// <summary>
        /// Public teardown of the overlay while staying in the full-screen layout. It stops any
        /// fade first so a later tick does not act on the discarded window.
        /// </summary>
        public void DestroyController() {
            if (bFullScreen) {
                fadeOutTimer.Stop();
                destroyController();
            }
        }

        /// <summary>
        /// Close, then DestroyControl, then clear the field. The next DisplayController call builds
        /// a new window and subscribes to it again.
        /// </summary>
        void destroyController() {
            if (PlayerControllerWindow != null) {
                PlayerControllerWindow.Close();
                PlayerControllerWindow.DestroyControl();
                PlayerControllerWindow = null;
            }
        }

        /// <summary>
        /// Common dispatcher keyed by button name. It serves both inline bars, the overlay window,
        /// remote-control signals and the system-suspend handler. Names it does not know are
        /// ignored.
        /// </summary>
        private void PlayerControllerWindow_Btn_Clicked(string btnName) {
            switch (btnName) {
                case "_WMPPlay":
                    // Play restarts the sampling timer if it is not running, so position updates
                    // resume even before the Playing event arrives.
                    if (!timer.Enabled) {
                        timer.Start();
                    }
                    rxPlayerCtrl.rxPlayer.play();
                    break;
                case "_WMPPause":
                    rxPlayerCtrl.rxPlayer.pause();
                    // After a pause, and only while the flag set at power-management start-up is
                    // true, the player seeks to lastPosition and the Paused state is pushed to the
                    // controls directly. The flag is then cleared, so this happens for a single
                    // pause.
                    if (bSuspendWhenPlaying) {
                        rxPlayerCtrl.rxPlayer.CurrentPosition = lastPosition;
                        updateControlState(eWMP_PlayState.wmppsPaused);
                        bSuspendWhenPlaying = false;
                    }
                    break;
                case "_WMPFullScreen":
                    // Passes currentStatus and not a fresh player read, so the bars show the last
                    // state reported by the state-change event.
                    EnterFullscreen();
                    updateControlState(currentStatus);
                    break;
                case "_WMPExitFullScreen":
                    ExitFullscreen();
                    updateControlState(currentStatus);
                    break;
                case "_WMPStop":
                    // Stopping also returns to the library or store task through jumpToMoviePage,
                    // unless canJump is false at that moment.
                    rxPlayerCtrl.rxPlayer.stop();
                    jumpToMoviePage(currentMovieType);
                    break;
                case "_WMPMute":
                    // The "_WMPMute" button turns mute off and "_WMPMuteOff" turns it on.
                    // OnVolumeChanged then copies the player's resulting mute state and volume
                    // into every bar.
                    rxPlayerCtrl.rxPlayer.mute_off();
                    OnVolumeChanged();
                    break;
                case "_WMPMuteOff":
                    rxPlayerCtrl.rxPlayer.mute_on();
                    OnVolumeChanged();
                    break;
                case "_WMPRW":
                    rxPlayerCtrl.rxPlayer.fastrewind();
                    break;
                case "_WMPFF":
                    rxPlayerCtrl.rxPlayer.fastforward();
                    break;
                case "_WMPPrev":
                    // Resumes playing and steps back 15 seconds, so a position of 100 becomes 85.
                    // "_WMPNext" jumps ahead 600 seconds in the same way.
                    rxPlayerCtrl.rxPlayer.play();
                    rxPlayerCtrl.rxPlayer.CurrentPosition -= 15;
                    break;
                case "_WMPNext":
                    rxPlayerCtrl.rxPlayer.play();
                    rxPlayerCtrl.rxPlayer.CurrentPosition += 600;
                    break;
                case "_WMPLoop":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns to the task that lists the current movie type. It does nothing while canJump is
        /// false and leaves full screen first, so the task switch happens in the normal layout.
        /// </summary>
        private void jumpToMoviePage(MovieType movieType)
        {
            if (!canJump)
                return;

            if (bFullScreen)
            {
                ExitFullscreen();
            }

            Task task = null;
            if (movieType == MovieType.Premium)
            {
                task = PluginMgr.Current.TaskList[venueLibraryKey];
            }
            else if (movieType == MovieType.Trailer)
            {
                task = PluginMgr.Current.TaskList[venueStoreKey];
            }

            if (task != null)
                PluginMgr.Current.SelectTask(task);
        }

        /// <summary>
        /// Runs when the view is deactivated, and does nothing in full screen. It pauses active
        /// playback, stops playback that is still loading, then removes the shortcuts and the flick
        /// hook, hides the video and blocks remote-control signals.
        /// </summary>
        private void cmdBindingDeactivate_Executed(object sender, ExecutedRoutedEventArgs e) {
            if(bFullScreen){
                return; 
            }

            if (currentStatus == eWMP_PlayState.wmppsPlaying ||
                currentStatus == eWMP_PlayState.wmppsScanForward ||
                currentStatus == eWMP_PlayState.wmppsScanReverse)
            {
                // Copied first so the check below still sees the state from before the pause, even
                // if the state-change handler has updated currentStatus during pause().
                eWMP_PlayState origState = currentStatus;
                rxPlayerCtrl.rxPlayer.pause();

                if (origState == eWMP_PlayState.wmppsScanForward ||
                    origState == eWMP_PlayState.wmppsScanReverse)
                {
                    // After a scan, the player is put back at the last position the timer sampled.
                    rxPlayerCtrl.rxPlayer.CurrentPosition = lastPosition;
                }
            }
            else if (currentStatus == eWMP_PlayState.wmppsTransitioning ||
                     currentStatus == eWMP_PlayState.wmppsBuffering ||
                     currentStatus == eWMP_PlayState.wmppsWaiting ||
                     currentStatus == eWMP_PlayState.wmppsReconnecting)
            {
                rxPlayerCtrl.rxPlayer.stop();
            }

            unbindShortCutCommand();
            unhookPlayerFlicks();
            _VideoArea.Visibility = Visibility.Hidden;
            allowRemoteControl = false;
        }

        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e) {
            // Each activation builds new commands and bindings, replacing the fields. The previous
            // ones are removed first, as a deactivation in full screen leaves them on the main window.
            unbindShortCutCommand();
            // Builds new bindings on the main window, then hooks flicks if the player window
            // exists. Remote control is allowed only after both steps are done.
            bindShortCutCommand();
            hookPlayerFlicks();
            _VideoArea.Visibility = Visibility.Visible;
            WaitControl.AutoShow = false;
            allowRemoteControl = true;
        }

        /// <summary>
        /// Same "Large" rule as the info-view command, applied at construction. With no
        /// CurrentInfoViewType property set, isDisableFullScreen keeps its default and the buttons
        /// are left as they are.
        /// </summary>
        private void setFullScreenByInfoView() {
            if (Application.Current.Properties["CurrentInfoViewType"] == null) {
                return;
            }
            else if (Application.Current.Properties["CurrentInfoViewType"].ToString() != "Large") {
                isDisableFullScreen = true;
                _playerControl.IsDisableFullScreenButton(true);
                _trailerPlayerControl.IsDisableFullScreenButton(true);
            }
            else {
                isDisableFullScreen = false;
                _playerControl.IsDisableFullScreenButton(false);
                _trailerPlayerControl.IsDisableFullScreenButton(false);
            }
        }

        /// <summary>
        /// Creates fresh routed commands on every call and binds each to the main window. They work
        /// wherever focus sits in that window. Each CanExecute always returns true, and
        /// cmd_Executed tells the commands apart only by the Name string given here, so a name
        /// change must be made in both places.
        /// </summary>
        private void bindShortCutCommand() {
            RoutedCommand PlayPauseCommand = new RoutedCommand("PlayPause", typeof(VenuePlayer));
            // Space and Ctrl+P toggle play and pause. Below that, Ctrl+S stops, Ctrl+Alt+F/B map
            // to forward and reverse, Ctrl+Shift+B/F rewind and fast-forward, Ctrl+Shift+G/N/S set
            // speeds, Alt+Enter toggles full screen, F9/F8 change volume, Ctrl+T repeats, F7 mutes
            // and Esc leaves full screen.
            PlayPauseCommand.InputGestures.Add(new KeyGesture(Key.Space));
            PlayPauseCommand.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));
            PlayPauseCommandBinding = new CommandBinding(PlayPauseCommand);
            PlayPauseCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            PlayPauseCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(PlayPauseCommandBinding);

            RoutedCommand StopCommand = new RoutedCommand("Stop", typeof(VenuePlayer));
            StopCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
            StopCommandBinding = new CommandBinding(StopCommand);
            StopCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            StopCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(StopCommandBinding);

            RoutedCommand ForwardCommand = new RoutedCommand("Forward", typeof(VenuePlayer));
            ForwardCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt));
            ForwardCommandBinding = new CommandBinding(ForwardCommand);
            ForwardCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            ForwardCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(ForwardCommandBinding);

            RoutedCommand ReverseCommand = new RoutedCommand("Reverse", typeof(VenuePlayer));
            ReverseCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Alt));
            ReverseCommandBinding = new CommandBinding(ReverseCommand);
            ReverseCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            ReverseCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(ReverseCommandBinding);

            RoutedCommand RewindCommand = new RoutedCommand("Rewind", typeof(VenuePlayer));
            RewindCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Shift));
            RewindCommandBinding = new CommandBinding(RewindCommand);
            RewindCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            RewindCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(RewindCommandBinding);

            RoutedCommand FastForwardCommand = new RoutedCommand("FastForward", typeof(VenuePlayer));
            FastForwardCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift));
            FastForwardCommandBinding = new CommandBinding(FastForwardCommand);
            FastForwardCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            FastForwardCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(FastForwardCommandBinding);

            RoutedCommand FastSpeedCommand = new RoutedCommand("FastSpeed", typeof(VenuePlayer));
            FastSpeedCommand.InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift));
            FastSpeedCommandBinding = new CommandBinding(FastSpeedCommand);
            FastSpeedCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            FastSpeedCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(FastSpeedCommandBinding);

            RoutedCommand NormalSpeedCommand = new RoutedCommand("NormalSpeed", typeof(VenuePlayer));
            NormalSpeedCommand.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift));
            NormalSpeedCommandBinding = new CommandBinding(NormalSpeedCommand);
            NormalSpeedCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            NormalSpeedCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(NormalSpeedCommandBinding);

            RoutedCommand SlowSpeedCommand = new RoutedCommand("SlowSpeed", typeof(VenuePlayer));
            SlowSpeedCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift));
            SlowSpeedCommandBinding = new CommandBinding(SlowSpeedCommand);
            SlowSpeedCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            SlowSpeedCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(SlowSpeedCommandBinding);

            // Reassigns the public static command before binding it, so outside code that reads
            // EnterOrExitFullScreenCommand afterwards gets this activation's instance.
            EnterOrExitFullScreenCommand = new RoutedCommand("FullScreen", typeof(VenuePlayer));
            EnterOrExitFullScreenCommand.InputGestures.Add(new KeyGesture(Key.Enter, ModifierKeys.Alt));
            FullScreenCommandBinding = new CommandBinding(EnterOrExitFullScreenCommand);
            FullScreenCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            FullScreenCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(FullScreenCommandBinding);

            RoutedCommand VolumeUpCommand = new RoutedCommand("VolumeUp", typeof(VenuePlayer));
            VolumeUpCommand.InputGestures.Add(new KeyGesture(Key.F9));
            VolumeUpCommandBinding = new CommandBinding(VolumeUpCommand);
            VolumeUpCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            VolumeUpCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(VolumeUpCommandBinding);

            RoutedCommand VolumeDownCommand = new RoutedCommand("VolumeDown", typeof(VenuePlayer));
            VolumeDownCommand.InputGestures.Add(new KeyGesture(Key.F8));
            VolumeDownCommandBinding = new CommandBinding(VolumeDownCommand);
            VolumeDownCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            VolumeDownCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(VolumeDownCommandBinding);

            RoutedCommand RepeatCommand = new RoutedCommand("Repeat", typeof(VenuePlayer));
            RepeatCommand.InputGestures.Add(new KeyGesture(Key.T, ModifierKeys.Control));
            RepeatCommandBinding = new CommandBinding(RepeatCommand);
            RepeatCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            RepeatCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(RepeatCommandBinding);

            RoutedCommand MuteCommand = new RoutedCommand("Mute", typeof(VenuePlayer));
            MuteCommand.InputGestures.Add(new KeyGesture(Key.F7));
            MuteCommandBinding = new CommandBinding(MuteCommand);
            MuteCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            MuteCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(MuteCommandBinding);

            RoutedCommand EscCommand = new RoutedCommand("Esc", typeof(VenuePlayer));
            EscCommand.InputGestures.Add(new KeyGesture(Key.Escape));
            EscCommandBinding = new CommandBinding(EscCommand);
            EscCommandBinding.CanExecute += new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            EscCommandBinding.Executed += new ExecutedRoutedEventHandler(cmd_Executed);
            Application.Current.MainWindow.CommandBindings.Add(EscCommandBinding);
        }

        /// <summary>
        /// Removes whichever binding instances the fields hold. Before the first bind every field
        /// is null and nothing is removed. The fields are not cleared afterwards.
        /// </summary>
        private void unbindShortCutCommand() {
            if (PlayPauseCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(PlayPauseCommandBinding);
            }
            if (StopCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(StopCommandBinding);
            }
            if (ForwardCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(ForwardCommandBinding);
            }
            if (ReverseCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(ReverseCommandBinding);
            }
            if (RewindCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(RewindCommandBinding);
            }
            if (FastForwardCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(FastForwardCommandBinding);
            }
            if (FastSpeedCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(FastSpeedCommandBinding);
            }
            if (NormalSpeedCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(NormalSpeedCommandBinding);
            }
            if (SlowSpeedCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(SlowSpeedCommandBinding);
            }
            if (FullScreenCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(FullScreenCommandBinding);
            }
            if (VolumeUpCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(VolumeUpCommandBinding);
            }
            if (VolumeDownCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(VolumeDownCommandBinding);
            }
            if (RepeatCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(RepeatCommandBinding);
            }
            if (MuteCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(MuteCommandBinding);
            }
            if (EscCommandBinding != null) {
                Application.Current.MainWindow.CommandBindings.Remove(EscCommandBinding);
            }
        }

        /// <summary>
        /// Every shortcut is always enabled. Whether a command does anything is decided inside
        /// cmd_Executed.
        /// </summary>
        private void cmd_CanExecuted(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Copies the player's source URL into both bars as a side effect of the CanExecute query,
        /// which WPF may call repeatedly.
        /// </summary>
        private void cmd_InfoViewCanExecuted(object sender, CanExecuteRoutedEventArgs e) {
            _playerControl.SourceUrl = _trailerPlayerControl.SourceUrl = rxPlayerCtrl.rxPlayer.SourceURL;
            e.CanExecute = true;
        }

        /// <summary>
        /// Dispatches on the command name. It is reached from the main-window bindings and from the
        /// overlay window's ShortCutCommandEvent, and it expects e.Command to be a RoutedCommand.
        /// </summary>
        private void cmd_Executed(object sender, ExecutedRoutedEventArgs e) {
            RoutedCommand cmd = e.Command as RoutedCommand;
            // Anything other than Playing counts as "not playing", so Paused, Stopped and scanning
            // all lead to play().
            if (cmd.Name == "PlayPause") {
                if (rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsPlaying) {
                    if (!timer.Enabled) {
                        timer.Start();
                    }
                    rxPlayerCtrl.rxPlayer.play();
                }
                else {
                    rxPlayerCtrl.rxPlayer.pause();
                }
            }
            else if (cmd.Name == "FullScreen") {
                fullOrNormalScreenCommand();
            }
            else if (cmd.Name == "Stop") {
                // Stop navigates back even when the player is already stopped.
                if (rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsStopped) {
                    rxPlayerCtrl.rxPlayer.stop();
                }

                jumpToMoviePage(currentMovieType);
            }
            else if (cmd.Name == "Mute") {
                if (rxPlayerCtrl.rxPlayer.getMute()) {
                    rxPlayerCtrl.rxPlayer.mute_off();
                }
                else {
                    rxPlayerCtrl.rxPlayer.mute_on();
                }

                OnVolumeChanged();
            }
            else if (cmd.Name == "Rewind") {
                // Rewind and FastForward toggle. A second press while already scanning in that
                // direction returns to normal play. Both work only for premium titles whose
                // position may change.
                if (currentMovieType == MovieType.Premium && rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                    if (eWMP_PlayState.wmppsScanReverse != rxPlayerCtrl.rxPlayer.playState) {
                        rxPlayerCtrl.rxPlayer.fastrewind();
                    }
                    else {
                        rxPlayerCtrl.rxPlayer.play();
                    }
                }
            }
            else if (currentMovieType == MovieType.Premium && cmd.Name == "FastForward") {
                if (rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                    if (eWMP_PlayState.wmppsScanForward != rxPlayerCtrl.rxPlayer.playState) {
                        rxPlayerCtrl.rxPlayer.fastforward();
                    }
                    else {
                        rxPlayerCtrl.rxPlayer.play();
                    }
                }
            }//倒进
            else if (currentMovieType == MovieType.Premium && cmd.Name == "Reverse") {
                if (rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                    rxPlayerCtrl.rxPlayer.play();
                    // Resumes playing and steps back 15 seconds.
                    rxPlayerCtrl.rxPlayer.CurrentPosition -= 15;
                }
            }
            //开进
            else if (cmd.Name == "Forward") {

            }
            else if (cmd.Name == "VolumeUp") {
                // Volume keys unmute first, then change the volume by 10. OnVolumeChanged then
                // copies the resulting state into every bar.
                if (rxPlayerCtrl.rxPlayer.getMute()) {
                    rxPlayerCtrl.rxPlayer.mute_off();
                }
                rxPlayerCtrl.rxPlayer.volume_increase(10);
                OnVolumeChanged();
            }
            else if (cmd.Name == "VolumeDown") {
                if (rxPlayerCtrl.rxPlayer.getMute()) {
                    rxPlayerCtrl.rxPlayer.mute_off();
                }
                rxPlayerCtrl.rxPlayer.volume_decrease(10);
                OnVolumeChanged();
            }
            else if (cmd.Name == "FastSpeed") {
            }
            else if (currentMovieType == MovieType.Premium && cmd.Name == "NormalSpeed") {
                if (rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                    // Restores normal speed only when seeking is allowed for the current premium
                    // title.
                    rxPlayerCtrl.rxPlayer.rate = 1;
                }
            }
            else if (cmd.Name == "SlowSpeed") {
            }
            else if (cmd.Name == "Esc") {
                if (bFullScreen) {
                    ExitFullscreen();
                }
            }
        }

        /// <summary>
        /// Toggles full screen. It is refused when the info view disables full screen, or when the
        /// player is in a state other than Paused, Playing, ScanForward, ScanReverse, Transitioning
        /// or Buffering, such as Stopped, Ready or MediaEnded.
        /// </summary>
        private void fullOrNormalScreenCommand() {
            if (isDisableFullScreen) {
                return;
            }

            if (rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsPaused &&
                rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsPlaying &&
                rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsScanForward &&
                rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsScanReverse &&
                rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsTransitioning &&
                rxPlayerCtrl.rxPlayer.playState != eWMP_PlayState.wmppsBuffering) {
                return;
            }

            if (bFullScreen) {
                ExitFullscreen();
            }
            else {
                EnterFullscreen();
            }

            // Reads the state from the player and not from currentStatus, so the bars match the
            // player right after the layout change.
            updateControlState(rxPlayerCtrl.rxPlayer.playState);
        }

        /// <summary>
        /// The order matters. The mask covers the screen first, then the video area is moved and
        /// bFullScreen is set. The overlay is then shown, which needs the flag to be set, and the
        /// mask is removed last. Calling it while already in full screen does nothing.
        /// </summary>
        private void EnterFullscreen() {
            if (bFullScreen) {
                return;
            }

            fillFullScreenMask();

            // An element can have only one logical parent, so _VideoArea has to leave _PlayerView
            // before it becomes this control's Content.
            _PlayerView.Children.Remove(_VideoArea);
            Content = _VideoArea;
            bFullScreen = true;

            _playerControl.IsFullScreen = _trailerPlayerControl.IsFullScreen = true;

            // The same framework command is also executed in ExitFullscreen. Entry and exit
            // therefore both issue it once.
            ValletraCentralFx.Framework.PluginCommands.FullScreenOrNormalModeCommand.Execute(null, Application.Current.MainWindow);
            DisplayController();
            // Prepares the fade timer but does not start it. The overlay stays at opacity 0 until
            // ControllerIsShow starts a fade.
            setFadeOutTimer();

            Welrano.RCPlugin.WMP.PlayerSettings.ResetControlCommand.Execute(null, Application.Current.MainWindow);

            if (rxPlayerCtrl != null) {
                rxPlayerCtrl.rxPlayer.getSettings().setFullScreen();
            }

            updateControls();
            OnVolumeChanged();

            removeFullScreenMask();
        }

        /// <summary>
        /// Mirrors EnterFullscreen behind the mask. It discards the overlay, restores the cursor,
        /// makes _LayoutRoot the Content again and then returns _VideoArea to _PlayerView.
        /// _VideoArea must be released from Content before it can be re-added. Calling it when not
        /// in full screen does nothing.
        /// </summary>
        public void ExitFullscreen() {
            if (!bFullScreen) {
                return;
            }

            fillFullScreenMask();

            destroyController();
            if (!isCursorVisible) {
                VenuePlayer.ShowCursor(true);
                isCursorVisible = true;
            }

            // Replacing Content releases _VideoArea, which the next line needs before the element
            // can be added to _PlayerView.
            Content = _LayoutRoot;
            _PlayerView.Children.Add(_VideoArea);
            bFullScreen = false;

            ValletraCentralFx.Framework.PluginCommands.FullScreenOrNormalModeCommand.Execute(null, Application.Current.MainWindow);

            _trailerPlayerControl.IsFullScreen = _playerControl.IsFullScreen = false;

            if (rxPlayerCtrl != null) {
                rxPlayerCtrl.rxPlayer.getSettings().setToNormal();
            }

            // Pushes the player's state to the bar for the current type. The fade timer is not
            // touched here.
            updateControlState(rxPlayerCtrl.rxPlayer.playState);

            updateControls();
            OnVolumeChanged();

            removeFullScreenMask();
        }

        /// <summary>
        /// Shows a black, borderless, topmost window the size of the primary screen, owned by the
        /// main window. It hides the layout swap while the video moves. A second call while a mask
        /// exists logs an error and returns without replacing it.
        /// </summary>
        private void fillFullScreenMask() {
            if (maskWindow != null) {
                UTrace.TraceOut.Error("Error in creating mask window!");
                return;
            }

            maskWindow = new Window();
            maskWindow.Background = Brushes.Black;
            maskWindow.Opacity = 1;
            maskWindow.WindowStyle = WindowStyle.None;
            maskWindow.ResizeMode = ResizeMode.NoResize;
            maskWindow.Title = "MaskWindow";
            maskWindow.ShowInTaskbar = false;
            maskWindow.Topmost = true;
            maskWindow.Owner = Application.Current.MainWindow;
            maskWindow.Width = (double)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            maskWindow.Height = (double)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            maskWindow.WindowState = WindowState.Maximized;
            maskWindow.Show();

            UTrace.TraceOut.Info("Created a new mask window.");
        }

        /// <summary>
        /// Closes the mask and clears the field so the next fillFullScreenMask call can create a
        /// new one. With no mask present, it logs an error and returns.
        /// </summary>
        private void removeFullScreenMask() {
            if (maskWindow == null) {
                UTrace.TraceOut.Error("Error in removing mask window!");
                return;
            }

            maskWindow.Close();
            maskWindow = null;

            UTrace.TraceOut.Info("Removed mask window.");
        }

        /// <summary>
        /// Runs only on the first StartPlay. The state-change handler calls powerManagement methods
        /// in the Stopped, Playing and Paused branches, so this must run before playback first
        /// reports one of those states.
        /// </summary>
        private void InitPowerManagement() {
            if (powerManagement == null) {
                UTrace.TraceOut.Info("Init power management");
                bSuspendWhenPlaying = true;
                powerManagement = new PowerManagement();
                powerManagement.Suspend += new EventHandler(powerManagement_Suspend);
            }
        }

        /// <summary>
        /// A system suspend pauses through the same path as the pause button, including the
        /// one-time seek back governed by bSuspendWhenPlaying.
        /// </summary>
        void powerManagement_Suspend(object sender, EventArgs e) {
            UTrace.TraceOut.Critical("Received system suspended signal!");
            PlayerControllerWindow_Btn_Clicked("_WMPPause");
        }

        /// <summary>
        /// Adds OnReceivedRemoteControlSignals as a hook on the main window's HwndSource. A second
        /// call does nothing, because the hook field is already set.
        /// </summary>
        private void InitHPHook() {
            if (hook == null) {
                WindowInteropHelper wih = new WindowInteropHelper(Application.Current.MainWindow);
                hwndSource = HwndSource.FromHwnd(wih.Handle);
                hook = new HwndSourceHook(OnReceivedRemoteControlSignals);
                hwndSource.AddHook(hook);
            }
        }

        /// <summary>
        /// Main-window hook and overlay-window callback. Leaving handled false lets every message
        /// continue to normal processing. Only WM_APPCOMMAND is acted on, and only while remote
        /// control is allowed. In full screen any remote key first stops a running fade and issues
        /// the reset-control command.
        /// </summary>
        private IntPtr OnReceivedRemoteControlSignals(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            handled = false;

            if (!allowRemoteControl || msg != 0x0319/*WM_APPCOMMAND*/) {
                return IntPtr.Zero;
            }

            UTrace.TraceOut.Info("msg: {0}, wParam: {1}, lParam: {2}", msg, wParam, lParam);
            if (bFullScreen) {
                setFadeOutTimer();
                Welrano.RCPlugin.WMP.PlayerSettings.ResetControlCommand.Execute(null, Application.Current.MainWindow);
            }

            switch (lParam.ToInt32()) {
                case HP_PLAY:
                    PlayerControllerWindow_Btn_Clicked("_WMPPlay");
                    break;
                case HP_PAUSE:
                    PlayerControllerWindow_Btn_Clicked("_WMPPause");
                    break;
                case HP_PLAYPAUSE:
                    // Play/pause decides from currentStatus, the last reported state. A player
                    // still loading therefore receives play, not pause.
                    if (currentStatus == eWMP_PlayState.wmppsPlaying) {
                        PlayerControllerWindow_Btn_Clicked("_WMPPause");
                    }
                    else {
                        PlayerControllerWindow_Btn_Clicked("_WMPPlay");
                    }
                    break;
                case HP_STOP:
                    PlayerControllerWindow_Btn_Clicked("_WMPStop");
                    break;
                case HP_REW:
                    // Premium only. Pressing the key again while already scanning in the same
                    // direction returns to normal play, as the keyboard shortcuts do.
                    if (currentMovieType == MovieType.Premium) {
                        if (rxPlayerCtrl.rxPlayer.playState == eWMP_PlayState.wmppsScanReverse) {
                            PlayerControllerWindow_Btn_Clicked("_WMPPlay");
                        }
                        else {
                            PlayerControllerWindow_Btn_Clicked("_WMPRW");
                        }
                    }
                    break;
                case HP_FFW:
                    if (currentMovieType == MovieType.Premium) {
                        if (rxPlayerCtrl.rxPlayer.playState == eWMP_PlayState.wmppsScanForward) {
                            PlayerControllerWindow_Btn_Clicked("_WMPPlay");
                        }
                        else {
                            PlayerControllerWindow_Btn_Clicked("_WMPFF");
                        }
                    }
                    break;
                case HP_VOLUP:
                    // Same as the F9/F8 shortcuts: unmute if muted, then step the volume by 10.
                    if (rxPlayerCtrl.rxPlayer.getMute()) {
                        rxPlayerCtrl.rxPlayer.mute_off();
                    }
                    rxPlayerCtrl.rxPlayer.volume_increase(10);
                    OnVolumeChanged();
                    break;
                case HP_VOLDOWN:
                    if (rxPlayerCtrl.rxPlayer.getMute()) {
                        rxPlayerCtrl.rxPlayer.mute_off();
                    }
                    rxPlayerCtrl.rxPlayer.volume_decrease(10);
                    OnVolumeChanged();
                    break;
            }

            // Mute is checked separately from the switch, since the switch has no case for
            // HP_MUTE.
            if (lParam.ToInt32() == HP_MUTE) {
                setMute();
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// On finalization, removes the main-window hook and the thread hook if they are still
        /// installed.
        /// </summary>
        ~VenuePlayer() {
            if (hwndSource != null)
            {
                hwndSource.RemoveHook(hook);
            }
            unhookPlayerFlicks();
        }

        /// <summary>
        /// Toggles mute based on the system volume control's bMute, not on the player's getMute. It
        /// then shows the new state on the overlay window in full screen, or on the bar for the
        /// current movie type.
        /// </summary>
        private void setMute() {
            if (volumeControl == null) {
                try {
                    volumeControl = new RXPLAYER.VolumeControl();
                }
                catch (COMException ex) {
                    UTrace.TraceOut.Error(ex);
                    // Without the volume control the mute state can't be read, so it stays as it is.
                    return;
                }
            }

            bool newMuteValue = false;
            if (volumeControl.bMute) {
                rxPlayerCtrl.rxPlayer.mute_off();
                newMuteValue = false;
            }
            else {
                rxPlayerCtrl.rxPlayer.mute_on();
                newMuteValue = true;
            }

            if (bFullScreen && PlayerControllerWindow != null) {
                PlayerControllerWindow.SetMute(newMuteValue);
            }
            else {
                if (currentMovieType == MovieType.Premium) {
                    _playerControl.SetMute(newMuteValue);
                }
                else if (currentMovieType == MovieType.Trailer) {
                    _trailerPlayerControl.SetMute(newMuteValue);
                }
            }
        }

        /// <summary>
        /// Installs a WH_CALLWNDPROC hook on the thread that owns the player's video child window.
        /// It returns early while the player has no window handle. It is called on every state
        /// change, but it installs only when no hook exists and a matching child window is found,
        /// although destHandle is refreshed on every call.
        /// </summary>
        private void hookPlayerFlicks() {

            IntPtr wmpHandle = rxPlayerCtrl.PlayerHandle;

            if (wmpHandle == IntPtr.Zero) {
                return;
            }

            FindChildWindow findChildWindow = new FindChildWindow(wmpHandle, "EVRVideoHandler");
            destHandle = findChildWindow.FoundHandle;

            if (hookHandle == -1 && destHandle != IntPtr.Zero) {
                hookProc = new MessageHookAPI.HookProc(HookProc);
                // GetWindowThreadProcessId returns the window's thread id. That id scopes the hook
                // to that single thread, which is why the module handle is zero.
                int idProcess = MessageHookAPI.GetWindowThreadProcessId(destHandle, 0);
                hookHandle = (int)MessageHookAPI.SetWindowsHookEx(MessageHookAPI.WH_CALLWNDPROC, hookProc, IntPtr.Zero, idProcess);
            }
        }

        /// <summary>
        /// Releases the hook and resets hookHandle to -1 even if the unhook fails, so a later
        /// hookPlayerFlicks can install a new one.
        /// </summary>
        private void unhookPlayerFlicks() {
            if (hookHandle != -1) {
                bool ret = MessageHookAPI.UnhookWindowsHookEx((IntPtr)hookHandle);
                if (!ret)
                {
                    UTrace.TraceOut.Error("Unhook flicks failed.");
                }
                hookHandle = -1;
            }
        }

        /// <summary>
        /// Negative codes go straight to the next hook, as the hook contract requires. Otherwise
        /// only WM_FLICK messages sent to the video child window are handled. The next hook is
        /// called in every case, so the message is never swallowed.
        /// </summary>
        private int HookProc(int nCode, IntPtr wParam, IntPtr lParam) {
            if (nCode >= 0) {
                MessageHookAPI.CWPSTRUCT cwp = (MessageHookAPI.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(MessageHookAPI.CWPSTRUCT));
                if (cwp.message == MessageHookAPI.WM_FLICK && cwp.hwnd == destHandle) {
                    // Posting to the dispatcher lets the hook return at once. The flick is handled
                    // later on the UI thread, using the copy of cwp captured by the delegate.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate(object param) {
                        UTrace.TraceOut.Critical("Flicked! wParam: {0}, lParam: {1}", cwp.lParam, cwp.wParam);
                        FlickInfo info = FlickHandler.TranslateMessageData(cwp.lParam, cwp.wParam);

                        if (info != null) {
                            // The flick point comes in screen coordinates and is converted to
                            // _VideoArea's space. A flick outside the video area returns no hit
                            // and is ignored.
                            HitTestResult hitResult = VisualTreeHelper.HitTest(_VideoArea, _VideoArea.PointFromScreen(new Point((double)info.Point.X, (double)info.Point.Y)));
                            if (hitResult != null) { //Only when mouse hover on CinePlayer client area, to process flick.
                                // Right starts fast forward and left starts rewind, for premium
                                // titles that allow seeking. Unlike the keyboard and remote keys,
                                // a repeated flick in the same direction does not return to play.
                                if (info.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_RIGHT) { //Fast Forward. Right.
                                    if (currentMovieType == MovieType.Premium && rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                                        if (eWMP_PlayState.wmppsScanForward != rxPlayerCtrl.rxPlayer.playState) {
                                            rxPlayerCtrl.rxPlayer.fastforward();
                                        }
                                    }
                                }
                                else if (info.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_LEFT) { //Rewind. Left.
                                    if (currentMovieType == MovieType.Premium && rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                                        if (eWMP_PlayState.wmppsScanReverse != rxPlayerCtrl.rxPlayer.playState) {
                                            rxPlayerCtrl.rxPlayer.fastrewind();
                                        }
                                    }
                                }
                                else if (info.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_DOWN) {
                                    if (currentMovieType == MovieType.Premium && rxPlayerCtrl.rxPlayer.ChangePositionAllowed) {
                                        Button btn;
                                        // In full screen the Prev button on the overlay window is
                                        // used, which assumes the overlay exists at that moment.
                                        if (bFullScreen) {
                                            btn = PlayerControllerWindow._playerControl._WMPPrev;
                                        }
                                        else {
                                            btn = _playerControl._WMPPrev;
                                        }
                                        // Invoking through the automation peer raises the button's
                                        // Click event as a real click would, so the button's own
                                        // handler decides the seek.
                                        ButtonAutomationPeer peer = new ButtonAutomationPeer(btn);
                                        IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
                                        invokeProv.Invoke();
                                    }
                                }
                            }
                        }


                        return null;
                    }, null);
                }
            }

            return MessageHookAPI.CallNextHookEx(hookHandle, nCode, wParam, lParam);
        }

        /// <summary>
        /// Marks the content as premium before StartPlay, which reads the type to choose the bar,
        /// query the resume point and tag the title with its guid.
        /// </summary>
        public void Play(string path, string name, string guid) {
            currentMovieType = MovieType.Premium;
            StartPlay(path, name, guid);
        }

        /// <summary>
        /// Throws ArgumentException for a null or empty path. The same path as the current file
        /// skips opening and seeking and only re-applies mute and calls play. A different path
        /// opens it and positions it from the resume mode. Individualize may block here while an
        /// external process runs.
        /// </summary>
        void StartPlay(string path, string name, string guid) {
            if (string.IsNullOrEmpty(path)) {
                UTrace.TraceOut.Error("Invalid parameter: path");
                throw new ArgumentException("path");
            }

            Individualize();
            bindControl();
            InitPowerManagement();

            _playerControl.SourceUrl = _trailerPlayerControl.SourceUrl = path;
            double lastLendPosition = 0;

            if (path != this.FileName) {
                // A switch away from a file that is still active stops the old one first. canJump
                // is cleared so the Stopped event from that stop does not navigate away from the
                // new file.
                if (currentStatus != eWMP_PlayState.wmppsStopped && currentStatus != eWMP_PlayState.wmppsReady && !string.IsNullOrEmpty(FileName)) {
                    canJump = false;
                    rxPlayerCtrl.rxPlayer.stop();
                }

                UTrace.TraceOut.Info("Start playback :{0}", path);
                this.FileName = path;
                this.GUID = guid;
                rxPlayerCtrl.rxPlayer.open(path);

                if (currentMovieType == MovieType.Premium) {
                    // Only premium titles look up a saved resume point. Trailers keep
                    // lastLendPosition at 0.
                    lastLendPosition = QueryLastPosition(guid);
                }

                // The saved position is applied only in AlwaysResume mode. Otherwise the file
                // starts at 0. Trailers pass a null guid, so they never query a saved position and
                // always start at 0 here.
                if (Preferences.CurrentPreferences.ResumePlaybackMode == EnumResumePlaybackMode.AlwaysResume) {
                    rxPlayerCtrl.rxPlayer.CurrentPosition = lastLendPosition;
                }
                else {
                    rxPlayerCtrl.rxPlayer.CurrentPosition = 0;
                }

                currentMovieTitleName = name;
                _playerControl.CurrentMovieTitleName = _trailerPlayerControl.CurrentMovieTitleName = name;
            }

            // The player's mute state is taken from which mute button is visible on the bar for
            // this type. A visible _WMPMute means mute on. The slider is also set to the player's
            // current volume.
            if (currentMovieType == MovieType.Trailer) {
                _trailerPlayerControl._WMPVolumeSlider.Value = (double)rxPlayerCtrl.rxPlayer.getVolume();
                if (_trailerPlayerControl._WMPMute.Visibility == Visibility.Visible) {
                    rxPlayerCtrl.rxPlayer.mute_on();
                }
                else {
                    rxPlayerCtrl.rxPlayer.mute_off();
                }
            }
            else {

                _playerControl._WMPVolumeSlider.Value = (double)rxPlayerCtrl.rxPlayer.getVolume();
                if (_playerControl._WMPMute.Visibility == Visibility.Visible) {
                    rxPlayerCtrl.rxPlayer.mute_on();
                }
                else {
                    rxPlayerCtrl.rxPlayer.mute_off();
                }
            }

            // A full-screen request from SetFullScreen is taken up by OnWMPPlayStateChanged on the
            // first Playing state.
            rxPlayerCtrl.rxPlayer.play();

            // The hosted control is enabled only now, after a file has been opened and play
            // requested.
            rxPlayerCtrl.Enabled = true;
            updateControlState(currentStatus);
        }

        /// <summary>
        /// Only one inline bar is visible at a time. Every type other than Premium shows the
        /// trailer bar.
        /// </summary>
        private void bindControl() {
            if (currentMovieType == MovieType.Premium) {
                _playerControl.Visibility = Visibility.Visible;
                _trailerPlayerControl.Visibility = Visibility.Collapsed;
            }
            else {
                _playerControl.Visibility = Visibility.Collapsed;
                _trailerPlayerControl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Individualize
        /// </summary>
        private void Individualize() {
            Object sIndivValue = RegTool.GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine,
                                                          "SOFTWARE\\EvbeTec\\MediaManager",
                                                          "INDIV");

            //value is not 1 or the key not exist
            if (null == sIndivValue) {
                UTrace.TraceOut.Error(@"Can't find registry SOFTWARE\EvbeTec\MediaManager\INDIV");
                return;
            }
            UTrace.TraceOut.Error(@"registry INDIV = " + sIndivValue.ToString());

            if (sIndivValue.GetType() == typeof(String) && (string)sIndivValue != "1")
                return;

            if (sIndivValue.GetType() == typeof(int) && (int)sIndivValue != 1)
                return;

            //get app path
            string sAppPath = RegTool.GetStringValue(Microsoft.Win32.RegistryHive.LocalMachine,
                                                     "SOFTWARE\\EvbeTec\\MediaManager",
                                                     "AppPath");
            if (string.IsNullOrEmpty(sAppPath))
                return;
            // Adds the trailing separator before the file name is appended. "D:\Tools" becomes
            // "D:\Tools\".
            if (!sAppPath.EndsWith("\\"))
                sAppPath += '\\';

            //Processing individualize
            try {
                // Dispatcher.CurrentDispatcher.Invoke from the current thread runs the delegate
                // synchronously, so WaitForExit blocks the caller until the process finishes. A
                // Win32Exception, for example a missing executable, is caught and logged instead
                // of being propagated.
                Dispatcher.CurrentDispatcher.Invoke(new System.Threading.ThreadStart(delegate {
                    ProcessStartInfo startInfo = new ProcessStartInfo(sAppPath + "IndivDRM.exe");
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process indivProcess = Process.Start(startInfo);
                    //Wait indiv completion
                    indivProcess.WaitForExit();
                    indivProcess.Dispose();
                }));
            }
            catch (System.ComponentModel.Win32Exception ex) {
                UTrace.TraceOut.Critical(ex);
            }
        }

        /// <summary>
        /// Trailers pass a null guid, so GUID becomes null and no resume point is read or written
        /// for them.
        /// </summary>
        public void PlayTrailer(string url, string titlename) {
            currentMovieType = MovieType.Trailer;
            StartPlay(url, titlename, null);
        }

        /// <summary>
        /// Records the request only. It must be made before the title reaches Playing to take
        /// effect.
        /// </summary>
        public void SetFullScreen(bool fullScreenFlag) {
            bStartPlayInFullScreenMode = fullScreenFlag;
        }

        /// <summary>
        /// Has an effect only for premium titles that have a GUID. It saves lastPosition as the
        /// resume point, then stops, which also runs the Stopped branch of the state handler.
        /// Trailers are left playing.
        /// </summary>
        public void Stop() {
            if (currentMovieType == MovieType.Premium) {
                if (string.IsNullOrEmpty(GUID))
                    return;
                RegisterLastPosition(GUID, lastPosition);
                rxPlayerCtrl.rxPlayer.stop();
            }
        }

        /// <summary>
        /// Clearing fileName makes the next StartPlay treat any path as new and reopen it, even the
        /// file that was just cleared.
        /// </summary>
        public void ClearPlayList() {
            if (currentStatus != eWMP_PlayState.wmppsStopped) {
                rxPlayerCtrl.rxPlayer.stop();
            }
            rxPlayerCtrl.rxPlayer.clear_currentPlaylist();
            fileName = "";

            _playerControl._WMPPlay.IsEnabled = false;
        }

        // this is a event handler (when playstate is changed, this function will be called)
        private void OnWMPPlayStateChanged(object o, PlayStateChangedEventArgs e) {
            UTrace.TraceOut.Info("Current playback state: {0}", e.theState);
            if (e.theState != eWMP_PlayState.wmppsMediaEnded) {
                this.currentStatus = e.theState;
            }
            _WMPPlayerArea.Visibility = Visibility.Visible;
            if (currentMovieType == MovieType.Trailer) {
                _BtnDoubleClick.Visibility = WaitControl.Visibility = Visibility.Collapsed;
                WaitControl.AutoShow = false;
            }
            // Retried on each state change. It installs the hook only once the video child window
            // exists and no hook is already set.
            hookPlayerFlicks();

            // Stopped: stops sampling, gives back screen-saver and standby control, and saves the
            // resume point. It also resets the windowed buttons and times, closes the player and
            // returns to the task when the player's settings record a control-button click.
            if (e.theState == eWMP_PlayState.wmppsStopped) {
                timer.Stop();

                powerManagement.RestoreScreenSaver();
                powerManagement.EnableMonitorOffAndStandby();

                updateControlState(currentStatus);

                // The stopped file's GUID, not the type of a file opened after it, tells a premium
                // title (trailers have none).
                if (!string.IsNullOrEmpty(this.GUID)) {
                    // A lastPosition of 0 deletes the stored point instead of saving 0. After
                    // MediaEnded has reset lastPosition, the title is therefore forgotten.
                    if (lastPosition == 0) {
                        UnRegisterLastPosition(this.GUID);
                    }
                    else {
                        RegisterLastPosition(this.GUID, lastPosition);
                    }
                }

                _WMPStop.IsEnabled = false;
                _WMPFullScreen.IsEnabled = false;
                _WMPPrev.IsEnabled = false;
                _WMPNext.IsEnabled = false;
                _WMPRW.IsEnabled = false;
                _WMPFF.IsEnabled = false;
                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;
                _WMPProgress.Value = 0;
                _WMPPlayTime.Content = this.ConvertPlayTimeToString(0);
                _WMPPlayTotalTime.Content = this.ConvertPlayTimeToString(0);
                
                rxPlayerCtrl.rxPlayer.close();
                bPlayed = false;
                _WMPPlayMovieName.Text = string.Empty;

                // canJump false means StartPlay caused this stop while switching files. The flag
                // is reset instead of navigating, so the next stop behaves normally.
                if (canJump)
                {
                    if (rxPlayerCtrl.rxPlayer.getSettings().ctrlButtonClicked)
                    {
                        jumpToMoviePage(currentMovieType);
                        rxPlayerCtrl.rxPlayer.getSettings().ctrlButtonClicked = false;
                    }
                }
                else
                {
                    canJump = true;
                }
            }
            else if (eWMP_PlayState.wmppsPlaying == e.theState) {
                // A pending full-screen request applies to premium titles only and is cleared here
                // even if full screen is disabled, so it never carries over to a later title.
                if (currentMovieType == MovieType.Premium && bStartPlayInFullScreenMode) {
                    if (!isDisableFullScreen) {
                        EnterFullscreen();
                    }
                    bStartPlayInFullScreenMode = false;
                }

                Application.Current.MainWindow.Focus();

                timer.Start();

                _WMPPlay.IsEnabled = true;
                _WMPStop.IsEnabled = true;
                _WMPFullScreen.IsEnabled = true;
                // Prev, Next, rewind and fast forward are enabled only when the player allows
                // changing position.
                _WMPPrev.IsEnabled = _WMPNext.IsEnabled = rxPlayerCtrl.rxPlayer.ChangePositionAllowed;
                _WMPRW.IsEnabled = _WMPFF.IsEnabled = rxPlayerCtrl.rxPlayer.ChangePositionAllowed;

                _playerControl.ChangePositionAllowed = _trailerPlayerControl.ChangePositionAllowed = rxPlayerCtrl.rxPlayer.ChangePositionAllowed;

                _WMPPause.Visibility = Visibility.Visible;
                _WMPPlay.Visibility = Visibility.Hidden;
                _WMPPlayMovieName.Text = currentMovieTitleName;

                // Posted at Normal priority, so disabling the screen saver and standby runs after
                // this handler returns.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)(() => {
                    powerManagement.DisableScreenSaver();
                    powerManagement.DisableMonitorOffAndStandby();
                }));
            }
            else if (eWMP_PlayState.wmppsPaused == e.theState) {
                timer.Stop();

                powerManagement.RestoreScreenSaver();
                powerManagement.EnableMonitorOffAndStandby();

                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;
            }
            else if (eWMP_PlayState.wmppsScanReverse == e.theState ||
                eWMP_PlayState.wmppsScanForward == e.theState) {
                if (!timer.Enabled)
                {
                    timer.Start();
                }

                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;

                if (bFullScreen) {
                    ControllerIsShow(true);
                }
            }
            else if (eWMP_PlayState.wmppsTransitioning == e.theState ||
                eWMP_PlayState.wmppsBuffering == e.theState ||
                eWMP_PlayState.wmppsReconnecting == e.theState ||
                eWMP_PlayState.wmppsReady == e.theState) {
                // For trailers, the player area is hidden behind the wait control while loading.
                // Ready reverses that.
                if (currentMovieType == MovieType.Trailer) {
                    if (e.theState != eWMP_PlayState.wmppsReady) {
                        _WMPPlayerArea.Visibility = Visibility.Collapsed;
                        _BtnDoubleClick.Visibility = WaitControl.Visibility = Visibility.Visible;
                        WaitControl.AutoShow = true;
                    }
                    else {
                        _WMPPlayerArea.Visibility = Visibility.Visible;
                        _BtnDoubleClick.Visibility = WaitControl.Visibility = Visibility.Collapsed;
                        WaitControl.AutoShow = false;
                    }
                }
            }
            else if (e.theState == eWMP_PlayState.wmppsMediaEnded) {
                // Reads the state from before MediaEnded, which was not stored earlier. Playing to
                // MediaEnded leaves for the task, while Ready to MediaEnded calls play again and
                // returns before updateControlState.
                bool nextTask = currentStatus != eWMP_PlayState.wmppsReady;

                currentStatus = e.theState;

                if (currentMovieType == MovieType.Premium) {
                    // The finished premium title loses its resume point. Resetting lastPosition to
                    // 0 makes a following Stopped event delete the point instead of saving it.
                    UnRegisterLastPosition(GUID);
                }

                lastPosition = 0;
                _WMPPlayMovieName.Text = string.Empty;
                if (nextTask) {
                    jumpToMoviePage(currentMovieType);
                }
                else {
                    rxPlayerCtrl.rxPlayer.play();
                    return;
                }
            }

            updateControlState(currentStatus);
        }

        /// <summary>
        /// Read-only view of the last reported state. It is never MediaEnded except after the
        /// MediaEnded branch has run.
        /// </summary>
        public eWMP_PlayState CurrentStatus
        {
            get
            {
                return currentStatus;
            }
        }

        /// <summary>
        /// Path of the file last opened by StartPlay. StartPlay compares it with the requested path
        /// to tell a new file from a resume.
        /// </summary>
        public string FileName {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Title id of the current premium file, set by StartPlay. It is null for trailers, which
        /// turns off resume-point storage.
        /// </summary>
        public string GUID {
            get;
            private set;
        }

        /// <summary>
        /// Resume points are kept in the preferences under the title id. Register overwrites,
        /// UnRegister deletes, and Query returns the stored position.
        /// </summary>
        private void RegisterLastPosition(string titleId, double position)
        {
            Preferences.CurrentPreferences.UpdateLastPlayPosition(titleId, position);
        }

        private void UnRegisterLastPosition(string titleId)
        {
            Preferences.CurrentPreferences.DeleteLastPlayPosition(titleId);
        }

        private double QueryLastPosition(string titleId)
        {
            return Preferences.CurrentPreferences.GetLastPlayPosition(titleId);
        }

        /// <summary>
        /// Called when the player's own settings leave full screen. It only resyncs volume and
        /// refocuses the main window, and does not change bFullScreen or the layout.
        /// </summary>
        private void OnExitFullScreen() {
            OnVolumeChanged();
            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// Copies the player's mute state and volume into both inline bars, and into the overlay
        /// while in full screen. Each handler that changes the volume ends by calling this so every
        /// control agrees.
        /// </summary>
        private void OnVolumeChanged() {
            _playerControl.IsMute = _trailerPlayerControl.IsMute = rxPlayerCtrl.rxPlayer.getMute();
            _playerControl.VolumeValue = _trailerPlayerControl.VolumeValue = rxPlayerCtrl.rxPlayer.getVolume();

            if (bFullScreen && PlayerControllerWindow != null) {
                PlayerControllerWindow.IsMute = rxPlayerCtrl.rxPlayer.getMute();
                PlayerControllerWindow.VolumeValue = rxPlayerCtrl.rxPlayer.getVolume();
            }
        }

        /// <summary>
        /// Handler for the in-page volume slider. While the player is muted it swaps the visible
        /// mute icons, then sets the volume truncated to an int, so 37.8 becomes 37.
        /// </summary>
        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (rxPlayerCtrl != null && !bSelfChange) {
                if (rxPlayerCtrl.rxPlayer.getMute()) {
                    _WMPMute.Visibility = Visibility.Hidden;
                    _WMPMuteOff.Visibility = Visibility.Visible;
                }
                rxPlayerCtrl.rxPlayer.setVolume((int)e.NewValue);
            }
        }

        /// <summary>
        /// Handler for the in-page buttons, matched by the sender's Name, so the sender is expected
        /// to be a ButtonBase. Its full-screen button only toggles the playback bar and
        /// bFullScreen. It does not move the video area, show the mask or create the overlay.
        /// </summary>
        private void WMPControlBtn_Click(object sender, RoutedEventArgs e) {
            ButtonBase btn = sender as ButtonBase;
            if (btn.Name == "_WMPPlay") {
                if (!timer.Enabled) {
                    timer.Start();
                }
                rxPlayerCtrl.rxPlayer.play();
            }
            else if (btn.Name == "_WMPPause") {
                rxPlayerCtrl.rxPlayer.pause();
            }
            else if (btn.Name == "_WMPFullScreen")
            {
                ValletraCentralFx.Framework.PluginCommands.FullScreenOrNormalModeCommand.Execute(null, null);
                _PlayBackControl.Visibility = (_PlayBackControl.Visibility != Visibility.Collapsed) ? Visibility.Collapsed : Visibility.Visible;
                if (_PlayBackControl.Visibility == Visibility.Collapsed) {
                    bFullScreen = true;
                }
                else {
                    bFullScreen = false;
                    if (PlayerControllerWindow != null && PlayerControllerWindow.Visibility == Visibility.Visible) {
                        PlayerControllerWindow.Hide();
                    }
                }
            }
            else if (btn.Name == "_WMPStop") {
                rxPlayerCtrl.rxPlayer.stop();
            }
            else if (btn.Name == "_WMPMute") {
                rxPlayerCtrl.rxPlayer.mute_off();
                _WMPMute.Visibility = Visibility.Hidden;
                _WMPMuteOff.Visibility = Visibility.Visible;
            }
            else if (btn.Name == "_WMPMuteOff") {
                rxPlayerCtrl.rxPlayer.mute_on();
                _WMPMute.Visibility = Visibility.Visible;
                _WMPMuteOff.Visibility = Visibility.Hidden;
            }
            else if (btn.Name == "_WMPRW") {
                rxPlayerCtrl.rxPlayer.fastrewind();
            }
            else if (btn.Name == "_WMPFF") {
                rxPlayerCtrl.rxPlayer.fastforward();
            }
            else if (btn.Name == "_WMPPrev") {
                rxPlayerCtrl.rxPlayer.play();
                // In-page Prev and Next both move by ten minutes. A position of 900 becomes 300
                // after Prev and 1500 after Next.
                rxPlayerCtrl.rxPlayer.CurrentPosition -= 10*60;
            }
            else if (btn.Name == "_WMPNext") {
                rxPlayerCtrl.rxPlayer.play();
                rxPlayerCtrl.rxPlayer.CurrentPosition += 10 * 60;
            }
            else if (btn.Name == "_WMPLoop") {

            }
        }

        /// <summary>
        /// On close, saves or clears the premium resume point while playback is active or paused.
        /// It then stores mute, taken from which mute button is visible on the current bar, and the
        /// player's volume. Finally it saves preferences and removes the flick hook.
        /// </summary>
        private void OnClosing(object sender, ExecutedRoutedEventArgs e) {
            Preferences app = Preferences.CurrentPreferences;
            if (currentMovieType == MovieType.Premium) {
                if (currentMovieType == MovieType.Premium) {
                    if (currentStatus == eWMP_PlayState.wmppsPlaying ||
                       currentStatus == eWMP_PlayState.wmppsPaused ||
                       currentStatus == eWMP_PlayState.wmppsScanForward ||
                       currentStatus == eWMP_PlayState.wmppsScanReverse) {
                        if (lastPosition == 0) {
                            UnRegisterLastPosition(this.GUID);
                        }
                        else {
                            RegisterLastPosition(this.GUID, lastPosition);
                        }
                    }
                }

                app.MuteOn = (_playerControl._WMPMute.Visibility == Visibility.Visible);
            }
            else {
                app.MuteOn = (_trailerPlayerControl._WMPMute.Visibility == Visibility.Visible);
            }

            app.LastVolumeSetting = rxPlayerCtrl.rxPlayer.getVolume();
            app.Save();
            unhookPlayerFlicks();
        }

        private void OnClosed(object sender, ExecutedRoutedEventArgs e) {
        }

        /// <summary>
        /// Compares the first dotted component of the player's version string with requiredVersion.
        /// "12.0.7601" with 11 gives 12 &gt;= 11, which is true. An empty string, a non-numeric
        /// component or an overflow all return false.
        /// </summary>
        public bool CheckWMPVersion(int requiredVersion) {
            bool bUpdated = false;
            string strVersion = rxPlayerCtrl.rxPlayer.getSettings().getVersionInfo();
            if (string.IsNullOrEmpty(strVersion)) {
                return false;
            }
            try {
                bUpdated = (Convert.ToInt32((strVersion.Split('.'))[0]) >= requiredVersion);
            }
            catch (FormatException fEx) {
                UTrace.TraceOut.Error(fEx);
                UTrace.TraceOut.Info("{0}", "Player Version Info : " + strVersion);
            }
            catch (OverflowException) {
                UTrace.TraceOut.Info("{0}", "Player Version Info : " + strVersion);
            }
            return bUpdated;
        }

        /// <summary>
        /// Returns the enum name, for example "Premium" or "Trailer".
        /// </summary>
        public string GetCurrentVideoType() {
            return currentMovieType.ToString();
        }

        /// <summary>
        /// Each click toggles between elapsed and remaining time. With a duration of 5400 and a
        /// position of 1200, remaining is 4200 seconds, shown as "01:10:00".
        /// </summary>
        private void WMPPlayTime_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            bShowElapsedTime = !bShowElapsedTime;
            if (bShowElapsedTime) {
                _WMPPlayTime.Content = ConvertPlayTimeToString(rxPlayerCtrl.rxPlayer.CurrentPosition);
                _WMPPlayTime.ToolTip = FindResource("PlayToolBar.tooltipTimeElapsed");
            }
            else {
                _WMPPlayTime.Content = ConvertPlayTimeToString(rxPlayerCtrl.rxPlayer.CurrentDuration - rxPlayerCtrl.rxPlayer.CurrentPosition);
                _WMPPlayTime.ToolTip = FindResource("PlayToolBar.tooltipTimeRemaining");
            }
        }

        private bool bShowElapsedTime = true;

        /// <summary>
        /// In full screen, moving the mouse while the wait control is visible issues the
        /// reset-control command.
        /// </summary>
        private void _VideoArea_MouseMove(object sender, MouseEventArgs e) {
            if (bFullScreen && WaitControl.Visibility == Visibility.Visible) {
                Welrano.RCPlugin.WMP.PlayerSettings.ResetControlCommand.Execute(null, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// In full screen, pressing either Windows key leaves full screen.
        /// </summary>
        private void _VideoArea_KeyDown(object sender, KeyEventArgs e) {
            if (bFullScreen) {
                if (e.Key == Key.LWin ||
                    e.Key == Key.RWin) {
                    ExitFullscreen();
                }
            }
        }

        /// <summary>
        /// Double-clicking goes through the same gates as Alt+Enter: the info view must allow full
        /// screen and the play state must be one of the accepted states.
        /// </summary>
        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            fullOrNormalScreenCommand();
        }
    }
}
