/*
 * Drives a media player's toolbar: play, pause, stop, previous, next, rewind, fast-forward,
 * full-screen, mute, volume, and a seek slider with elapsed and remaining time labels. The host
 * pushes state in. UpdateControlState decides which buttons are enabled, visible or checked for a
 * play state, and CurrentPosition and CurrentDuration are only stored until UpdateLastPosition
 * shows them. User actions go out through three events: Btn_Clicked with the button's name,
 * VideoProgress_Changed with the slider value, and Volume_Changed with the new volume. Two flags
 * keep these paths apart: bIsDragging stops position refreshes from moving the thumb while the
 * user drags it, and bSelfChange stops volume writes from the host from being echoed back.
 */
namespace Welrano.RCPlugin.Venue
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using hp.PSG.UI.Controls;
    using Welrano.RCPlugin.WMP;
    using Welrano.CinePlayer.RxUI;
    /// <summary>
    /// Interaction logic for PlayerControl.xaml
    /// </summary>
    public partial class PlayerControl : UserControl
    {
        /// <summary>
        /// Raised with the Name of every button routed through WMPControlBtn_Click. The control
        /// itself never starts, stops or seeks playback.
        /// </summary>
        public event ButtonClicked Btn_Clicked;

        /// <summary>
        /// Raised with the slider value when the user finishes a drag or presses on the slider, and
        /// only while changePositionAllowed is true. Because the slider's Maximum is set to the
        /// duration, the value is in the same unit as CurrentDuration.
        /// </summary>
        public event ChangeVideoProgress VideoProgress_Changed;

        /// <summary>
        /// Setting this only stores the value; the slider and labels change on the next
        /// UpdateLastPosition call.
        /// </summary>
        public System.Double CurrentPosition
        {
            get { return this.currentPosition; }
            set { this.currentPosition = value; }
        }

        /// <summary>
        /// Used as the slider Maximum and to work out the remaining time. Values of zero or less
        /// make UpdateLastPosition do nothing.
        /// </summary>
        public System.Double CurrentDuration
        {
            set { this.currentDuration = value; }
        }

        private string currentMovieTitleName = string.Empty;

        private string sourceUrl = string.Empty;

        /// <summary>
        /// Gates every seek handler and decides whether Prev, Next, RW and FF are enabled. A change
        /// shows on those buttons only when UpdateControlState next runs.
        /// </summary>
        public bool ChangePositionAllowed
        {
            get
            {
                return this.changePositionAllowed;
            }
            set
            {
                this.changePositionAllowed = value;
            }
        }

        public string CurrentMovieTitleName
        {
            set { this.currentMovieTitleName = value; }
        }

        /// <summary>
        /// Changes only through UpdateControlState.
        /// </summary>
        public eWMP_PlayState CurrentStatus
        {
            get { return this.currentStatus; }
        }

        /// <summary>
        /// Writes the slider through OnVolumeChanged, so setting the volume from outside does not
        /// raise Volume_Changed.
        /// </summary>
        public double VolumeValue
        {
            set
            {
                this.volumeValue = value;
                this.OnVolumeChanged();
            }
        }

        /// <summary>
        /// Besides storing the flag, this rewrites the volume slider and swaps the mute button pair
        /// through OnVolumeChanged.
        /// </summary>
        public bool IsMute
        {
            set
            {
                this.isMute = value;
                this.OnVolumeChanged();
            }
        }

        /// <summary>
        /// Reruns UpdateControlState with the current state so the full-screen buttons are re-shown
        /// or hidden at once. As a side effect, the RW and FF check marks are also reset.
        /// </summary>
        public bool IsDisableFullScreen
        {
            set
            {
                this.isDisableFullScreen = value;
                this.UpdateControlState(this.currentStatus);
            }
        }

        /// <summary>
        /// Read only in the stopped branch of UpdateControlState, and only in touch-smart mode, to
        /// decide whether Play is enabled.
        /// </summary>
        public string SourceUrl
        {
            set
            {
                this.sourceUrl = value;
            }
        }

        public bool IsTouchSmart
        {
            set
            {
                this.isTouchSmart = value;
            }
        }

        private Double currentPosition;    // current position in seconds

        private Double currentDuration;    // duration in seconds

        private Boolean changePositionAllowed;   // Is the user allowed to change position or duration -  This is used to Lock user from current position / duration

        private Boolean bShowElapsedTime = true;    // Show elapsed time or remaining time to finish

        private Welrano.RCPlugin.WMP.eWMP_PlayState currentStatus;    // current playing state

        private Double volumeValue;    // volume value

        private Boolean isMute;    // If is Mute

        private Boolean isDisableFullScreen;  // If this control is not allow to change to fullscreen

        private Boolean isTouchSmart;   // If in touch smart module

        /// <summary>
        /// True only for the duration of the slider write in OnVolumeChanged.
        /// </summary>
        private Boolean bSelfChange = false;

        /// <summary>
        /// While true, UpdateLastPosition updates the time labels from the thumb instead of moving
        /// the thumb to the playback position.
        /// </summary>
        private Boolean bIsDragging = false;     // If in dragging mode

        private Boolean bPlayed = false;    //  If ever had something played

        private Boolean bFullScreen = false;  // If currently in FullScreen mode

        /// <summary>
        /// Recorded by UpdateLastPosition for positive positions and reset to zero when media ends.
        /// </summary>
        private Double lastPosition = 0.0;    // Last position

        public PlayerControl()
        {
            this.InitializeComponent();
            // The control starts in the stopped state with the slider disabled; UpdateControlState
            // enables it for the active states.
            this.currentStatus = Welrano.RCPlugin.WMP.eWMP_PlayState.wmppsStopped;

            this._WMPProgress.ValueChanged += new RoutedPropertyChangedEventHandler<double>(_WMPProgress_ValueChanged);
            this._WMPProgress.Drop += new DragEventHandler(_WMPProgress_Drop);
            this._WMPProgress.IsEnabled = false;
            // Registered with handledEventsToo set to true, so this handler still runs when
            // another handler has already marked the preview mouse-down as handled.
            this._WMPProgress.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(_WMPProgress_MouseLeftButtonDown), true);
        }

        /// <summary>
        /// Shows whatever position and duration are already stored.
        /// </summary>
        public void InitControl()
        {
            this.UpdateLastPosition();
        }

        void _WMPProgress_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {            
        }

        void _WMPProgress_Drop(object sender, DragEventArgs e)
        {            
        }

        public bool IsFullScreen
        {
            set { this.bFullScreen = value; }
        }

        /// <summary>
        /// Moving the slider value is enough here, because the label refresh happens in
        /// UpdateLastPosition.
        /// </summary>
        void _ABRepeatControl_ABRepeatClickTo(double newValue)
        {
            this._WMPProgress.Value = newValue;
        }

        void _ABRepeatControl_DragStarted(double newValue)
        {
            this.bIsDragging = true;
        }

        void _ABRepeatControl_ABRepeatDragging(double newValue)
        {
            this._WMPProgress.Value = newValue;
        }

        /// <summary>
        /// Leaving drag mode lets UpdateLastPosition move the thumb to the playback position again.
        /// </summary>
        void _ABRepeatControl_DragOver(ButtonID id, double newValue)
        {
            this.bIsDragging = false;
            ButtonID bid = id;            
        }

        /// <summary>
        /// Does nothing when position or duration is zero or less, so the labels keep their
        /// previous text. For example, with duration 600 and position 90 in elapsed mode, the time
        /// label shows 0:01:30 and the total label shows -0:08:30. In remaining mode, both labels
        /// show 8:30. While dragging, both labels are computed from the thumb value and the thumb
        /// is not moved.
        /// </summary>
        public void UpdateLastPosition()
        {
            Double currentPos = this.currentPosition;
            if (currentPos > 0.0)
            {
                this.lastPosition = currentPos;
                if (this.currentDuration > 0.0)
                {
                    this._WMPProgress.Maximum = this.currentDuration;

                    if (this.bIsDragging)
                    {
                        string currentTime = this.ConvertPlayTimeToString(this._WMPProgress.Value);
                        this._WMPPlayTime.Content = currentTime;
                        this._WMPPlayTotalTime.Content ="-" + ConvertPlayTimeToString(this.currentDuration - this._WMPProgress.Value);
                        return;
                    }
                    this._WMPProgress.Value = currentPos;
                    if (this.bShowElapsedTime)
                    {
                        this._WMPPlayTime.Content = ConvertPlayTimeToString(currentPosition);
                    }
                    else
                    {
                        this._WMPPlayTime.Content = ConvertPlayTimeToString(this.currentDuration - currentPosition);
                    }
                    this._WMPPlayTotalTime.Content = "-" + ConvertPlayTimeToString(this.currentDuration - currentPosition);
                }
            }
        }

        /// <summary>
        /// Rounds up to a whole second and does not wrap hours. For example, 3725.2 becomes 3726,
        /// which splits into 1 hour, 2 minutes and 6 seconds and is shown as 1:02:06.
        /// </summary>
        private string ConvertPlayTimeToString(double time)
        {
            int timeInSeconds = (int)Math.Ceiling(time);
            int hour = timeInSeconds / (60 * 60);
            int minute = (timeInSeconds % (60 * 60)) / 60;
            int seconds = timeInSeconds % 60;

            string playTimeString = string.Format("{0:0}:{1:00}:{2:00}", hour, minute, seconds);
            return playTimeString;
        }

        /// <summary>
        /// Steps run in a fixed order. First the full-screen or exit button is chosen from
        /// bFullScreen, then RW and FF are made visible and unchecked, then the branch for the
        /// state applies its settings, and finally IsDisableFullScreenButton runs. States without a
        /// branch receive only the common steps.
        /// </summary>
        public void UpdateControlState(eWMP_PlayState theState)
        {
            this.currentStatus = theState;
            if (this.bFullScreen)
            {
                this._WMPExitFullScreen.Visibility = Visibility.Visible;
                this._WMPFullScreen.Visibility = Visibility.Collapsed;
            }
            else
            {
                this._WMPExitFullScreen.Visibility = Visibility.Collapsed;
                this._WMPFullScreen.Visibility = Visibility.Visible;
            }
            this._WMPRW.Visibility = this._WMPFF.Visibility = Visibility.Visible;
            this._WMPRW.IsChecked = this._WMPFF.IsChecked = false;
            if (theState == eWMP_PlayState.wmppsStopped)
            {
                this._WMPStop.IsEnabled = false;
                this._WMPFullScreen.IsEnabled = this._WMPExitFullScreen.IsEnabled = false;
                this._WMPPrev.IsEnabled = false;
                this._WMPNext.IsEnabled = false;
                this._WMPRW.IsEnabled = false;
                this._WMPFF.IsEnabled = false;
                this._WMPPause.Visibility = Visibility.Collapsed;
                this._WMPPlay.Visibility = Visibility.Visible;
                // In touch-smart mode, Play is enabled only when a source URL has been set;
                // otherwise it is always enabled.
                this._WMPPlay.IsEnabled = this.isTouchSmart ? !string.IsNullOrEmpty(this.sourceUrl) : true;
                this._WMPProgress.IsEnabled = false;
                this._WMPProgress.Value = 0.0;
                this._WMPPlayTime.Content = this.ConvertPlayTimeToString(0.0);
                this._WMPPlayTotalTime.Content = this.ConvertPlayTimeToString(0.0);
                this.bPlayed = false;
                this._WMPPlayMovieName.Text = string.Empty;
            }
            else if (eWMP_PlayState.wmppsPlaying == theState)
            {
                this._WMPFullScreen.IsEnabled = this._WMPExitFullScreen.IsEnabled = true;
                this._WMPStop.IsEnabled = true;
                // Track skipping and scanning are allowed only when position changes are allowed.
                this._WMPPrev.IsEnabled = this._WMPNext.IsEnabled = this.changePositionAllowed;
                this._WMPRW.IsEnabled = this._WMPFF.IsEnabled = this.changePositionAllowed;
                this._WMPPause.Visibility = Visibility.Visible;
                this._WMPPlay.Visibility = Visibility.Collapsed;
                this._WMPProgress.IsEnabled = true;
                this._WMPPlayMovieName.Text = this.currentMovieTitleName;
            }
            else if (eWMP_PlayState.wmppsPaused == theState)
            {
                this._WMPPause.Visibility = Visibility.Collapsed;
                this._WMPPlay.Visibility = Visibility.Visible;
                this._WMPPlay.IsEnabled = true;
                this._WMPFullScreen.IsEnabled = this._WMPExitFullScreen.IsEnabled = true;
                this._WMPStop.IsEnabled = true;
                this._WMPPrev.IsEnabled = this._WMPNext.IsEnabled = this.changePositionAllowed;
                this._WMPRW.IsEnabled = this._WMPFF.IsEnabled = this.changePositionAllowed;
                this._WMPProgress.IsEnabled = true;
                this._WMPPlayMovieName.Text = this.currentMovieTitleName;
            }
            else if (eWMP_PlayState.wmppsBuffering == theState || eWMP_PlayState.wmppsReconnecting == theState)
            {
                this._WMPPause.Visibility = Visibility.Collapsed;
                this._WMPPlay.Visibility = Visibility.Visible;
                this._WMPPlay.IsEnabled = true;
                this._WMPFullScreen.IsEnabled = this._WMPExitFullScreen.IsEnabled = true;
                this._WMPStop.IsEnabled = true;
                this._WMPPrev.IsEnabled = this._WMPNext.IsEnabled = this.changePositionAllowed;
                this._WMPRW.IsEnabled = this._WMPFF.IsEnabled = this.changePositionAllowed;
                this._WMPProgress.IsEnabled = true;
                this._WMPPlayMovieName.Text = this.currentMovieTitleName;
            }
            else if (eWMP_PlayState.wmppsScanReverse == theState || eWMP_PlayState.wmppsScanForward == theState)
            {
                this._WMPPause.Visibility = Visibility.Collapsed;
                this._WMPPlay.Visibility = Visibility.Visible;
                this._WMPPlay.IsEnabled = true;
                this._WMPFullScreen.IsEnabled = this._WMPExitFullScreen.IsEnabled = true;
                this._WMPStop.IsEnabled = true;
                this._WMPPrev.IsEnabled = this._WMPNext.IsEnabled = this.changePositionAllowed;
                this._WMPRW.IsEnabled = this._WMPFF.IsEnabled = this.changePositionAllowed;
                // Only the matching scan toggle is checked; the other one stays unchecked from the
                // reset done before the branches.
                if (eWMP_PlayState.wmppsScanReverse == theState)
                {
                    this._WMPRW.IsChecked = true;
                }
                else
                {
                    this._WMPFF.IsChecked = true;
                }
                this._WMPProgress.IsEnabled = true;
                this._WMPPlayMovieName.Text = this.currentMovieTitleName;
            }
            else if (theState == eWMP_PlayState.wmppsMediaEnded)
            {
                // Resets the toolbar like the stopped state, except that Play is always enabled
                // and the recorded last position is cleared.
                this.lastPosition = 0.0;
                this._WMPStop.IsEnabled = false;
                this._WMPFullScreen.IsEnabled = this._WMPExitFullScreen.IsEnabled = false; 
                this._WMPPrev.IsEnabled = false;
                this._WMPNext.IsEnabled = false;
                this._WMPRW.IsEnabled = false;
                this._WMPFF.IsEnabled = false;
                this._WMPPause.Visibility = Visibility.Collapsed;
                this._WMPPlay.Visibility = Visibility.Visible;
                this._WMPPlay.IsEnabled = true;
                this._WMPProgress.IsEnabled = false;
                this._WMPProgress.Value = 0.0;
                this._WMPPlayTime.Content = this.ConvertPlayTimeToString(0.0);
                this._WMPPlayTotalTime.Content = this.ConvertPlayTimeToString(0.0);
                this.bPlayed = false;
                this._WMPPlayMovieName.Text = string.Empty;
            }

            // Runs last so that, when full screen is disabled, both full-screen buttons are hidden
            // whatever the branch above made visible.
            this.IsDisableFullScreenButton(this.isDisableFullScreen);
        }

        /// <summary>
        /// Only hides the buttons. Passing false does not show them again; their visibility is
        /// restored by the start of UpdateControlState.
        /// </summary>
        public void IsDisableFullScreenButton(Boolean isDisable)
        {
            this.isDisableFullScreen = isDisable;
            if (isDisable)
            {
                this._WMPExitFullScreen.Visibility = Visibility.Collapsed;
                this._WMPFullScreen.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Re-syncs the volume slider and mute buttons, then moves keyboard focus to the
        /// application's main window.
        /// </summary>
        private void OnExitFullScreen()
        {
            this.OnVolumeChanged();
            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// bSelfChange is raised around the slider write so VolumeSlider_ValueChanged does not
        /// report this programmatic change back through Volume_Changed.
        /// </summary>
        private void OnVolumeChanged()
        {
            this.bSelfChange = true;
            this._WMPVolumeSlider.Value = this.volumeValue;
            this.bSelfChange = false;
            // _WMPMute is the button shown while muted, and _WMPMuteOff is the one shown while not
            // muted.
            if (this.isMute)
            {
                this._WMPMute.Visibility = Visibility.Visible;
                this._WMPMuteOff.Visibility = Visibility.Collapsed;
            }
            else
            {
                this._WMPMute.Visibility = Visibility.Collapsed;
                this._WMPMuteOff.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Unlike the IsMute setter, this swaps only the mute button pair and leaves the volume
        /// slider untouched.
        /// </summary>
        public void SetMute(Boolean muted)
        {
            this.isMute = muted;
            if (this.isMute)
            {
                this._WMPMute.Visibility = Visibility.Visible;
                this._WMPMuteOff.Visibility = Visibility.Collapsed;
            }
            else
            {
                this._WMPMute.Visibility = Visibility.Collapsed;
                this._WMPMuteOff.Visibility = Visibility.Visible;
            }

        }

        public delegate void ButtonClicked(string btnName);
        public delegate void ChangeVideoProgress(double value);
        public delegate void VolumeChanged(int newValue);

        public event VolumeChanged Volume_Changed;

        /// <summary>
        /// Reacts only to user-driven changes. If the control is muted, the unmuted button pair is
        /// shown, though isMute is not changed. The volume is reported truncated to an int, so 37.8
        /// becomes 37.
        /// </summary>
        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!this.bSelfChange)
            {
                if (this.isMute)
                {
                    this._WMPMute.Visibility = Visibility.Collapsed;
                    this._WMPMuteOff.Visibility = Visibility.Visible;
                }

                if (this.Volume_Changed != null)
                {
                    this.Volume_Changed((int)e.NewValue);
                }
            }
        }

        private void WMPControlBtn_Click(object sender, RoutedEventArgs e)
        {
            // Every button that uses this handler must derive from ButtonBase, since its Name is
            // read directly.
            ButtonBase btn = sender as ButtonBase;
            // These four buttons get no local visual change here; their visuals change only when
            // UpdateControlState is called.
            if (btn.Name == "_WMPPlay" || btn.Name == "_WMPPause" || btn.Name == "_WMPFullScreen" || btn.Name == "_WMPStop")
            {
            }
            else if (btn.Name == "_WMPMute")
            {
                // The mute pair is swapped immediately, before Btn_Clicked is raised.
                this._WMPMute.Visibility = Visibility.Collapsed;
                this._WMPMuteOff.Visibility = Visibility.Visible;
            }
            else if (btn.Name == "_WMPMuteOff")
            {
                this._WMPMute.Visibility = Visibility.Visible;
                this._WMPMuteOff.Visibility = Visibility.Collapsed;
            }
            else if (btn.Name == "_WMPRW")
            {
                this._WMPRW.IsChecked = true;               
            }
            else if (btn.Name == "_WMPFF")
            {
                this._WMPFF.IsChecked = true;
            }

            // Every button name is reported, including those that had a local effect above.
            if (this.Btn_Clicked != null)
            {
                this.Btn_Clicked(btn.Name);
            }
        }

        /// <summary>
        /// Toggles the time label between elapsed and remaining time and swaps its tooltip.
        /// FindResource throws if the tooltip resource key cannot be found. The total label is left
        /// unchanged.
        /// </summary>
        private void WMPPlayTime_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.bShowElapsedTime = !this.bShowElapsedTime;
            if (this.bShowElapsedTime)
            {
                this._WMPPlayTime.Content = ConvertPlayTimeToString(currentPosition);
                this._WMPPlayTime.ToolTip = this.FindResource("PlayToolBar.tooltipTimeElapsed");
            }
            else
            {
                this._WMPPlayTime.Content = ConvertPlayTimeToString(this.currentDuration - currentPosition);
                this._WMPPlayTime.ToolTip = this.FindResource("PlayToolBar.tooltipTimeRemaining");
            }
        }

        /// <summary>
        /// Finishing a drag reports the thumb value, adopts it as the current position, writes it
        /// to the time label in elapsed form and leaves drag mode. When seeking is not allowed, the
        /// handler returns and bIsDragging stays as it was.
        /// </summary>
        private void _WMPProgress_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (!this.changePositionAllowed)
            {
                return;
            }

            if (this.VideoProgress_Changed != null)
            {
                this.VideoProgress_Changed(this._WMPProgress.Value);
            }

            this.currentPosition = this._WMPProgress.Value;
            this._WMPPlayTime.Content = this.ConvertPlayTimeToString(this._WMPProgress.Value);
            this.bIsDragging = false;
        }

        /// <summary>
        /// Entering drag mode here stops UpdateLastPosition from pulling the thumb back while the
        /// user drags it.
        /// </summary>
        private void _WMPProgress_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (!this.changePositionAllowed)
            {
                return;
            }

            this.bIsDragging = true;
        }

        /// <summary>
        /// Only while paused does this call UpdateLastPosition. If dragging was allowed, the labels
        /// follow the thumb; if not, bIsDragging is false and the thumb is pulled back to the
        /// stored position.
        /// </summary>
        private void _WMPProgress_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.currentStatus == eWMP_PlayState.wmppsPaused)
            {
                this.UpdateLastPosition();
            }
        }

        /// <summary>
        /// Reports the value the slider holds when this handler runs, then updates both time
        /// labels. bIsDragging is set and cleared within this one call.
        /// </summary>
        private void _WMPProgress_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.changePositionAllowed)
            {
                return;
            }

            bIsDragging = true;
            if (this.VideoProgress_Changed != null)
            {
                this.VideoProgress_Changed(this._WMPProgress.Value);
            }

            this.currentPosition = this._WMPProgress.Value;
            this._WMPPlayTime.Content = this.ConvertPlayTimeToString(this._WMPProgress.Value);
            this._WMPPlayTotalTime.Content = "-" + this.ConvertPlayTimeToString(this.currentDuration-this._WMPProgress.Value);
            this.bIsDragging = false;
        }
    }
}
