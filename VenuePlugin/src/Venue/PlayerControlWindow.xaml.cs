/*
 * Hosts two control bars, a PlayerControl and a TrailerPlayerControl, and shows only one of them
 * based on the movie type, while its property setters write the same values into both. Clicks,
 * volume changes and seek changes from either bar leave through this window's own events, and
 * playback status from the static VenuePlayer event comes in and goes to the bar that matches the
 * movie type. After the window has loaded, a Win32 message hook passes message 793 to
 * ReceivedRemoteControlSignalsEvent. Keyboard shortcuts are bound on each activation and removed
 * on each deactivation, and every one of them ends in ShortCutCommandEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Welrano.RCPlugin.WMP;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// PlayerControlWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PlayerControlWindow : Window
    {
        /// <summary>
        /// btnName is the name of the control that was pressed; this window also raises it itself
        /// with "_WMPExitFullScreen" on a Windows key press or when media ends.
        /// </summary>
        public delegate void ButtonClicked(string btnName);
        public delegate void VolumeChanged(int newValue);
        public delegate void PositionChanged(double pos);
        public delegate void ShortCutCommandDelegate(object sender, ExecutedRoutedEventArgs e);
        /// <summary>
        /// Has the same signature as HwndSourceHook, so a subscriber's return value and its handled
        /// flag go straight back to the window procedure.
        /// </summary>
        public delegate IntPtr OnReceivedRemoteControlSignalsDelegate(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);

        /// <summary>
        /// Btn_Clicked is invoked without a null check, so a handler must be attached before either
        /// bar can be clicked, a Windows key pressed or media end reported.
        /// </summary>
        public event ButtonClicked Btn_Clicked;
        /// <summary>
        /// Volume_Changed and Position_Changed are checked for null before they are raised, so they
        /// may be left without subscribers.
        /// </summary>
        public event VolumeChanged Volume_Changed;
        public event PositionChanged Position_Changed;
        /// <summary>
        /// One event serves all fifteen shortcuts, and it is raised without a null check. A handler
        /// tells them apart through e.Command, the RoutedCommand created in bindShortCutCommand,
        /// whose Name is a value such as "PlayPause" or "Esc".
        /// </summary>
        public event ShortCutCommandDelegate ShortCutCommandEvent;
        /// <summary>
        /// Raised only for window message 793 and without a null check, so it needs a subscriber
        /// before the window receives that message.
        /// </summary>
        public event OnReceivedRemoteControlSignalsDelegate ReceivedRemoteControlSignalsEvent;

        /// <summary>
        /// Set once by initHPRemoteControlHook; OnClosed removes the hook and then clears this
        /// field so the finalizer skips its own removal.
        /// </summary>
        private HwndSource hwndSource;
        /// <summary>
        /// Keeps the added delegate so RemoveHook gets the same instance; because it stays
        /// non-null, initHPRemoteControlHook never adds a second hook to this window, even after
        /// OnClosed.
        /// </summary>
        private HwndSourceHook hook;
        /// <summary>
        /// Decides both which bar bindControl shows and which bar VenuePlayer_ControlStatus_Updated
        /// passes status to.
        /// </summary>
        private MovieType currentMovieType;

        // 注册快捷键命令
        private CommandBinding PlayPauseCommandBinding;
        /// <summary>
        /// Like PlayPauseCommandBinding, each of these fields holds the binding most recently added
        /// by bindShortCutCommand, so unbindShortCutCommand can remove that exact instance.
        /// </summary>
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
        /// Write-only; setting it calls bindControl at once, so the visible bar changes as soon as
        /// the type does.
        /// </summary>
        public MovieType CurrentMovieType
        {
            set
            {
                this.currentMovieType = value;
                bindControl();
            }
        }

        /// <summary>
        /// This and the setters below write both bars even though only one is shown, so the hidden
        /// bar already holds the same values when the movie type switches.
        /// </summary>
        public double CurrentPosition
        {
            set
            {
                this._playerControl.CurrentPosition
                    = this._trailerPlayerControl.CurrentPosition = value;
            }
        }

        public double CurrentDuration
        {
            set
            {
                this._playerControl.CurrentDuration
                    = this._trailerPlayerControl.CurrentDuration = value;
            }
        }

        /// <summary>
        /// Called on both bars regardless of which one is visible, in line with the setters.
        /// </summary>
        public void UpdateLastPosition()
        {
            this._playerControl.UpdateLastPosition();
            this._trailerPlayerControl.UpdateLastPosition();
        }

        /// <summary>
        /// Both bars get the same flag, so position changes are allowed or refused the same way
        /// whichever bar is showing.
        /// </summary>
        public bool ChangePositionAllowed
        {
            set
            {
                this._playerControl.ChangePositionAllowed
                    = this._trailerPlayerControl.ChangePositionAllowed = value;
            }
        }

        public string CurrentMovieTitleName
        {
            set
            {
                this._playerControl.CurrentMovieTitleName
                    = this._trailerPlayerControl.CurrentMovieTitleName = value;
            }
        }

        public double CurrentVolume
        {
            set
            {
                // CurrentVolume writes the bars' slider controls directly, while VolumeValue goes
                // through each bar's own property; the two setters are not the same path.
                this._playerControl._WMPVolumeSlider.Value
                = this._trailerPlayerControl._WMPVolumeSlider.Value = value;
            }
        }

        public double VolumeValue
        {
            set
            {
                this._playerControl.VolumeValue
                    = this._trailerPlayerControl.VolumeValue = value;
            }
        }

        public bool IsMute
        {
            set
            {
                this._playerControl.IsMute
                    = this._trailerPlayerControl.IsMute = value;
            }
        }

        /// <summary>
        /// InitializeComponent must come first because it creates _playerControl and
        /// _trailerPlayerControl from the markup, and every line after it dereferences them.
        /// </summary>
        public PlayerControlWindow()
        {
            InitializeComponent();

            // 设置状态栏全屏按钮为文屏按钮
            this._playerControl.IsFullScreen = this._trailerPlayerControl.IsFullScreen = true;

            // 绑定窗口事件
            this._playerControl.Btn_Clicked
                 += new PlayerControl.ButtonClicked(_playerControl_Btn_Clicked);
            // Both bars feed the same handlers, so a subscriber cannot tell from the event which
            // bar raised it.
            this._trailerPlayerControl.Btn_Clicked
                 += new TrailerPlayerControl.ButtonClicked(_playerControl_Btn_Clicked);
            this._playerControl.Volume_Changed
                 += new PlayerControl.VolumeChanged(_playerControl_Volume_Changed);
            this._trailerPlayerControl.Volume_Changed
                 += new TrailerPlayerControl.VolumeChanged(_playerControl_Volume_Changed);
            // This subscribes to a static event, which keeps this window reachable for as long as
            // VenuePlayer holds the handler; OnClosed unsubscribes it.
            VenuePlayer.ControlStatus_Updated
                 += new VenuePlayer.UpdateControlStatus(VenuePlayer_ControlStatus_Updated);
            this._playerControl.VideoProgress_Changed
                 += new PlayerControl.ChangeVideoProgress(_playerControl_VideoProgress_Changed);
            this._trailerPlayerControl.VideoProgress_Changed
                 += new TrailerPlayerControl.ChangeVideoProgress(_playerControl_VideoProgress_Changed);
            // Mouse movement and key presses both end in PlayerSettings.ResetControlCommand being
            // executed against the main window.
            this.MouseMove += new System.Windows.Input.MouseEventHandler(PlayerControlWindow_MouseMove);
            this.KeyDown += new KeyEventHandler(PlayerControlWindow_KeyDown);
            // Shortcut bindings exist only between an Activated and the following Deactivated
            // event, because the deactivate handler removes what the activate handler added.
            this.Activated += new EventHandler(PlayerControlWindow_Activated);
            this.Deactivated += new EventHandler(PlayerControlWindow_Deactivated);
            // The remote-control hook waits for Loaded because the window handle does not exist
            // yet inside the constructor.
            this.Loaded += new RoutedEventHandler(PlayerControlWindow_Loaded);
        }

        private void PlayerControlWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.initHPRemoteControlHook();
        }

        // 初始化远程遥控器钩子，侦听遥控远程信号
        private void initHPRemoteControlHook()
        {
            // The null check keeps a second call from adding a second hook to the same window.
            if (this.hook == null)
            {
                // By Loaded the window has a handle, and HwndSource.FromHwnd returns the source
                // that wraps it, so a hook can be attached to its messages.
                WindowInteropHelper helper = new WindowInteropHelper(this);
                hwndSource = HwndSource.FromHwnd(helper.Handle);
                hook = new HwndSourceHook(OnReceivedRemoteControlSignals);
                hwndSource.AddHook(hook);
            }
        }

        // 接收遥控信号
        private IntPtr OnReceivedRemoteControlSignals(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // handled starts false, so the message goes on to normal processing unless a
            // subscriber sets it to true.
            handled = false;
            // Only message 793 reaches subscribers; every other message returns IntPtr.Zero with
            // handled still false.
            if (msg == 793)
            {
                // The subscriber's return value becomes the window procedure's result for this
                // message.
                return this.ReceivedRemoteControlSignalsEvent(hwnd, msg, wParam, lParam, ref handled);
            }
            return IntPtr.Zero;
        }

        // 析构时注销遥控钩子
        ~PlayerControlWindow()
        {
            // This runs on the finalizer thread, not the UI thread that owns hwndSource. It is
            // reached only if the hook was added in Loaded and the window was never closed.
            if (this.hwndSource != null)
                this.hwndSource.RemoveHook(hook);
        }

        // 关闭时注销静态事件和遥控钩子
        protected override void OnClosed(EventArgs e)
        {
            // base.OnClosed raises the Closed event before the unsubscription and hook removal
            // below.
            base.OnClosed(e);
            // A closed window no longer takes status updates, and its hook is removed on the UI
            // thread that owns it, so the finalizer finds nothing left to remove.
            VenuePlayer.ControlStatus_Updated
                 -= new VenuePlayer.UpdateControlStatus(VenuePlayer_ControlStatus_Updated);
            if (this.hwndSource != null)
            {
                this.hwndSource.RemoveHook(hook);
                this.hwndSource = null;
            }
        }

        // 取消窗口激活事件
        private void PlayerControlWindow_Deactivated(object sender, EventArgs e)
        {
            // Pairs with bindShortCutCommand in the Activated handler; without this removal each
            // activation would add fifteen more bindings on top of the earlier ones.
            this.unbindShortCutCommand();
        }

        // 激活窗口事件
        private void PlayerControlWindow_Activated(object sender, EventArgs e)
        {
            // Each activation creates new RoutedCommand and CommandBinding instances instead of
            // reusing the earlier ones.
            this.bindShortCutCommand();
        }

        public void InitControl()
        {
            // Both bars are initialised regardless of the current movie type.
            this._playerControl.InitControl();
            this._trailerPlayerControl.InitControl();
        }

        public void DestroyControl()
        {
            // This clears only this window's references and leaves the bars in the layout. After
            // this, InitControl, SetMute, bindControl and every property setter dereference the
            // fields without checks, so they must not be called; only
            // VenuePlayer_ControlStatus_Updated checks for null.
            if (_playerControl != null)
            {
                _playerControl = null;
            }
            if (_trailerPlayerControl != null)
            {
                _trailerPlayerControl = null;
            }
        }

        // 根据视频状态，设置静音图标
        public void SetMute(bool muted)
        {
            // The mute icon is set on both bars, so the hidden bar matches when it is shown.
            this._playerControl.SetMute(muted);
            this._trailerPlayerControl.SetMute(muted);
        }

        private void _playerControl_VideoProgress_Changed(double value)
        {
            // Seek values from either bar arrive here and leave through Position_Changed
            // unchanged.
            if (this.Position_Changed != null)
            {
                this.Position_Changed(value);
            }
        }

        // 按键时重置工具栏控件
        private void PlayerControlWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // 按下windows键时退出全屏模式
            if (e.Key == Key.LWin || e.Key == Key.RWin)
            {
                // Either Windows key sends "_WMPExitFullScreen" through Btn_Clicked, as if that
                // button had been pressed, before the reset below that runs for every key.
                _playerControl_Btn_Clicked("_WMPExitFullScreen");
            }

            // Every key press, including the Windows keys, executes
            // PlayerSettings.ResetControlCommand with no parameter and the main window as target.
            PlayerSettings.ResetControlCommand.Execute(null, System.Windows.Application.Current.MainWindow);
        }

        /// <summary>
        /// Runs once for each MouseMove event over this window, so the command below is executed
        /// repeatedly while the pointer moves.
        /// </summary>
        private void PlayerControlWindow_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // 鼠标移动时重置工具栏控件
            PlayerSettings.ResetControlCommand.Execute(null, System.Windows.Application.Current.MainWindow);
        }

        private void _playerControl_Volume_Changed(int newValue)
        {
            // Volume from either bar leaves unchanged; with no subscriber the change is dropped.
            if (this.Volume_Changed != null)
            {
                this.Volume_Changed(newValue);
            }
        }

        private void VenuePlayer_ControlStatus_Updated(eWMP_PlayState status)
        {
            // A media-ended status leaves full screen through Btn_Clicked whatever the movie type,
            // and no bar update happens for it.
            if (status == eWMP_PlayState.wmppsMediaEnded)
            {
                this._playerControl_Btn_Clicked("_WMPExitFullScreen");
            }
            else
            {
                // Any other status goes only to the bar that matches the type; for example, with
                // Trailer it reaches _trailerPlayerControl alone. A type that is neither Premium
                // nor Trailer updates no bar here, although bindControl shows the trailer bar for
                // it. The null checks let this run after DestroyControl.
                if (this._playerControl != null
                    && this.currentMovieType == MovieType.Premium)
                {
                    this._playerControl.UpdateControlState(status);
                }
                else if (this._trailerPlayerControl != null
                    && this.currentMovieType == MovieType.Trailer)
                {
                    this._trailerPlayerControl.UpdateControlState(status);
                }
            }
        }

        private void _playerControl_Btn_Clicked(string btnName)
        {
            // Bar clicks from both bars, the Windows key and media end all meet here before they
            // leave through Btn_Clicked.
            this.Btn_Clicked(btnName);
        }

        private void bindControl()
        {
            // Premium shows the PlayerControl, and any other value, Trailer included, shows the
            // TrailerPlayerControl; Collapsed rather than Hidden leaves the unused bar no layout
            // space.
            switch (this.currentMovieType)
            {
                case MovieType.Premium:
                    this._playerControl.Visibility = Visibility.Visible;
                    this._trailerPlayerControl.Visibility = Visibility.Collapsed;
                    break;
                default:
                    this._playerControl.Visibility = Visibility.Collapsed;
                    this._trailerPlayerControl.Visibility = Visibility.Visible;
                    break;
            }
        }

        // 绑定快捷键触发事件
        private void bindShortCutCommand()
        {
            // play & pause
            RoutedCommand PlayPauseCommand = new RoutedCommand("PlayPause"
                    , typeof(PlayerControlWindow));
            // Each RoutedCommand is new and owned by this window type, so its gestures act only
            // through the binding added to this window. Space and Ctrl+P both trigger PlayPause.
            PlayPauseCommand.InputGestures.Add(new KeyGesture(Key.Space));
            PlayPauseCommand.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));
            this.PlayPauseCommandBinding = new CommandBinding(PlayPauseCommand);
            this.PlayPauseCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.PlayPauseCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.PlayPauseCommandBinding);

            // stop
            RoutedCommand StopCommand = new RoutedCommand("Stop"
                    , typeof(PlayerControlWindow));
            // Ctrl+S is Stop, while Ctrl+Shift+S further down is SlowSpeed; only Shift separates
            // them.
            StopCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
            this.StopCommandBinding = new CommandBinding(StopCommand);
            this.StopCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.StopCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.StopCommandBinding);

            // forward
            RoutedCommand ForwardCommand = new RoutedCommand("Forward"
                    , typeof(PlayerControlWindow));
            // Forward and Reverse use Ctrl+Alt with F and B, while FastForward and Rewind use
            // Ctrl+Shift with the same two letters.
            ForwardCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Alt | ModifierKeys.Control));
            this.ForwardCommandBinding = new CommandBinding(ForwardCommand);
            this.ForwardCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.ForwardCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.ForwardCommandBinding);

            // reverse
            RoutedCommand ReverseCommand = new RoutedCommand("Reverse"
                    , typeof(PlayerControlWindow));
            ReverseCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Alt | ModifierKeys.Control));
            this.ReverseCommandBinding = new CommandBinding(ReverseCommand);
            this.ReverseCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.ReverseCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.ReverseCommandBinding);

            // rewind
            RoutedCommand RewindCommand = new RoutedCommand("Rewind"
                    , typeof(PlayerControlWindow));
            RewindCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Shift));
            this.RewindCommandBinding = new CommandBinding(RewindCommand);
            this.RewindCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.RewindCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.RewindCommandBinding);

            // fast forward
            RoutedCommand FastForwardCommand = new RoutedCommand("FastForward"
                    , typeof(PlayerControlWindow));
            FastForwardCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift));
            this.FastForwardCommandBinding = new CommandBinding(FastForwardCommand);
            this.FastForwardCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.FastForwardCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.FastForwardCommandBinding);

            // fast speed
            RoutedCommand FastSpeedCommand = new RoutedCommand("FastSpeed"
                    , typeof(PlayerControlWindow));
            // The three speed commands all use Ctrl+Shift, with G, N and S.
            FastSpeedCommand.InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift));
            this.FastSpeedCommandBinding = new CommandBinding(FastSpeedCommand);
            this.FastSpeedCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.FastSpeedCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.FastSpeedCommandBinding);

            // normal speed
            RoutedCommand NormalSpeedCommand = new RoutedCommand("NormalSpeed"
                    , typeof(PlayerControlWindow));
            NormalSpeedCommand.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift));
            this.NormalSpeedCommandBinding = new CommandBinding(NormalSpeedCommand);
            this.NormalSpeedCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.NormalSpeedCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.NormalSpeedCommandBinding);

            // slow speed
            RoutedCommand SlowSpeedCommand = new RoutedCommand("SlowSpeed"
                    , typeof(PlayerControlWindow));
            SlowSpeedCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift));
            this.SlowSpeedCommandBinding = new CommandBinding(SlowSpeedCommand);
            this.SlowSpeedCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.SlowSpeedCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.SlowSpeedCommandBinding);

            // full screen
            RoutedCommand FullScreenCommand = new RoutedCommand("FullScreen"
                    , typeof(PlayerControlWindow));
            // FullScreen is Alt+Enter, the only gesture here that uses Alt without Ctrl.
            FullScreenCommand.InputGestures.Add(new KeyGesture(Key.Return, ModifierKeys.Alt));
            this.FullScreenCommandBinding = new CommandBinding(FullScreenCommand);
            this.FullScreenCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.FullScreenCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.FullScreenCommandBinding);
            
            // volume up
            RoutedCommand VolumeUpCommand = new RoutedCommand("VolumeUp"
                    , typeof(PlayerControlWindow));
            // The volume and mute gestures are bare function keys with no modifiers: F9 for up, F8
            // for down and F7 for mute.
            VolumeUpCommand.InputGestures.Add(new KeyGesture(Key.F9));
            this.VolumeUpCommandBinding = new CommandBinding(VolumeUpCommand);
            this.VolumeUpCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.VolumeUpCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.VolumeUpCommandBinding);

            // volume down
            RoutedCommand VolumeDownCommand = new RoutedCommand("VolumeDown"
                    , typeof(PlayerControlWindow));
            VolumeDownCommand.InputGestures.Add(new KeyGesture(Key.F8));
            this.VolumeDownCommandBinding = new CommandBinding(VolumeDownCommand);
            this.VolumeDownCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.VolumeDownCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.VolumeDownCommandBinding);

            // repeat
            RoutedCommand RepeatCommand = new RoutedCommand("Repeat"
                    , typeof(PlayerControlWindow));
            RepeatCommand.InputGestures.Add(new KeyGesture(Key.T, ModifierKeys.Control));
            this.RepeatCommandBinding = new CommandBinding(RepeatCommand);
            this.RepeatCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.RepeatCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.RepeatCommandBinding);

            // mute
            RoutedCommand MuteCommand = new RoutedCommand("Mute"
                    , typeof(PlayerControlWindow));
            MuteCommand.InputGestures.Add(new KeyGesture(Key.F7));
            this.MuteCommandBinding = new CommandBinding(MuteCommand);
            this.MuteCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.MuteCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.MuteCommandBinding);

            // Escape is bound like the other commands and reaches ShortCutCommandEvent as the
            // command named "Esc".
            RoutedCommand EscCommand = new RoutedCommand("Esc"
                    , typeof(PlayerControlWindow));
            EscCommand.InputGestures.Add(new KeyGesture(Key.Escape));
            this.EscCommandBinding = new CommandBinding(EscCommand);
            this.EscCommandBinding.CanExecute +=
                new CanExecuteRoutedEventHandler(cmd_CanExecuted);
            this.EscCommandBinding.Executed +=
                new ExecutedRoutedEventHandler(cmd_Executed);
            this.CommandBindings.Add(this.EscCommandBinding);
        }

        // 取消绑定快捷键指令
        private void unbindShortCutCommand()
        {
            // The null checks cover a deactivation before the first activation, when no binding
            // field has been set yet. Each field holds only the latest binding, and that is the
            // one removed.
            if (this.PlayPauseCommandBinding != null)
            {
                this.CommandBindings.Remove(this.PlayPauseCommandBinding);
            }
            if (this.StopCommandBinding != null)
            {
                this.CommandBindings.Remove(this.StopCommandBinding);
            }
            if (this.ForwardCommandBinding != null)
            {
                this.CommandBindings.Remove(this.ForwardCommandBinding);
            }
            if (this.ReverseCommandBinding != null)
            {
                this.CommandBindings.Remove(this.ReverseCommandBinding);
            }
            if (this.RewindCommandBinding != null)
            {
                this.CommandBindings.Remove(this.RewindCommandBinding);
            }
            if (this.FastForwardCommandBinding != null)
            {
                this.CommandBindings.Remove(this.FastForwardCommandBinding);
            }
            if (this.FastSpeedCommandBinding != null)
            {
                this.CommandBindings.Remove(this.FastSpeedCommandBinding);
            }
            if (this.NormalSpeedCommandBinding != null)
            {
                this.CommandBindings.Remove(this.NormalSpeedCommandBinding);
            }
            if (this.SlowSpeedCommandBinding != null)
            {
                this.CommandBindings.Remove(this.SlowSpeedCommandBinding);
            }
            if (this.FullScreenCommandBinding != null)
            {
                this.CommandBindings.Remove(this.FullScreenCommandBinding);
            }
            if (this.VolumeUpCommandBinding != null)
            {
                this.CommandBindings.Remove(this.VolumeUpCommandBinding);
            }
            if (this.VolumeDownCommandBinding != null)
            {
                this.CommandBindings.Remove(this.VolumeDownCommandBinding);
            }
            if (this.RepeatCommandBinding != null)
            {
                this.CommandBindings.Remove(this.RepeatCommandBinding);
            }
            if (this.MuteCommandBinding != null)
            {
                this.CommandBindings.Remove(this.MuteCommandBinding);
            }
            if (this.EscCommandBinding != null)
            {
                this.CommandBindings.Remove(this.EscCommandBinding);
            }
        }

        /// <summary>
        /// Determine if a command can be executed.
        /// </summary>
        private void cmd_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enable commands only when the window is visible.
            e.CanExecute = this.Visibility == Visibility.Visible;
        }

        /// <summary>
        /// Runs only after cmd_CanExecuted has set CanExecute to true, so while this window is not
        /// Visible no gesture reaches ShortCutCommandEvent.
        /// </summary>
        private void cmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShortCutCommandEvent(sender, e);
        }
    }
}
