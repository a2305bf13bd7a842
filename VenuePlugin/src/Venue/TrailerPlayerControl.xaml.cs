/*
 * A WPF toolbar control for trailer playback that mirrors a media player's state in its buttons,
 * progress slider and time labels. The host pushes values in through setters (position, duration,
 * volume, mute, title, source). It then calls UpdateLastPosition or InitControl to redraw the
 * slider and times, and UpdateControlState with a play state to enable or show buttons. User
 * actions go back out as events: Btn_Clicked with the button's Name, VideoProgress_Changed with a
 * seek value, and Volume_Changed with an integer volume. The shared bIsDragging flag stops
 * periodic position updates from moving the thumb while the user drags it, and bSelfChange keeps
 * programmatic slider moves from raising Volume_Changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Welrano.RCPlugin.WMP;
using System.Windows.Interop;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for TrailerPlayerControl.xaml
    /// </summary>
    public partial class TrailerPlayerControl : UserControl
    {
        #region Events

        /// <summary>
        /// Carries the Name of the button, such as "_WMPPlay"; UpdateControlState also raises it
        /// with "_WMPMuteOff" or "_WMPMuteOn".
        /// </summary>
        public delegate void ButtonClicked( String btnName);
        public event ButtonClicked Btn_Clicked;
        /// <summary>
        /// Shown in _WMPPlayMovieName in the active states; the stopped, ready and media-ended
        /// branches clear the label but keep this field.
        /// </summary>
        private String currentMovieTitleName = String.Empty;
        /// <summary>
        /// The value is the slider position in the same seconds as currentDuration, because
        /// UpdateLastPosition makes the duration the slider's Maximum.
        /// </summary>
        public delegate void ChangeVideoProgress(double value);
        public event ChangeVideoProgress VideoProgress_Changed;

        #endregion

        #region Fields

        /// <summary>
        /// Seconds reported by the host; the seek handlers also overwrite it so the labels show the
        /// new point before the host reports it.
        /// </summary>
        private double currentPosition;
        private double currentDuration;

        /// <summary>
        /// Gates seeking: the drag-start, drag-complete and mouse-down handlers return early when
        /// false, and it also enables Prev, Next, RW and FF in the active states.
        /// </summary>
        private bool changePositionAllowed;

        

        #endregion

        #region Properties

        /// <summary>
        /// Setting this only stores the value; nothing on screen changes until UpdateLastPosition
        /// runs.
        /// </summary>
        public double  CurrentPosition
        {
            get { return currentPosition; }
            set
            {
                currentPosition = value; 
              
            }
        }

        /// <summary>
        /// Write-only; it takes effect on the next UpdateLastPosition and is ignored there while it
        /// is 0 or less.
        /// </summary>
        public double CurrentDuration
        {
            set { currentDuration = value; }
        }

        public bool ChangePositionAllowed
        {
            get { return changePositionAllowed; }
            set
            {
                changePositionAllowed = value;
            }
        }

        public string CurrentMovieTitleName
        {
            set { currentMovieTitleName = value; }
        }

        /// <summary>
        /// Starts as stopped in the constructor and is changed only by UpdateControlState.
        /// </summary>
        Welrano.RCPlugin.WMP.eWMP_PlayState currentStatus;
        public eWMP_PlayState CurrentStatus
        {
            get { return currentStatus; }
        }

        private double volumeValue;
        /// <summary>
        /// Pushes the value into the volume slider through OnVolumeChanged, which raises no
        /// Volume_Changed because bSelfChange is set around the assignment.
        /// </summary>
        public double VolumeValue
        {
            set
            {
                volumeValue = value;
                OnVolumeChanged();
            }
        }

        private bool isMute;
        /// <summary>
        /// Unlike SetMute, this also re-syncs the volume slider through OnVolumeChanged.
        /// </summary>
        public bool IsMute
        {
            set
            {
                isMute = value;
                OnVolumeChanged();
            }
        }

        private bool isDisableFullScreen;
        /// <summary>
        /// Re-runs UpdateControlState with the current state, so the full-screen buttons are shown
        /// again for false or collapsed for true.
        /// </summary>
        public bool IsDisableFullScreen
        {
            set 
            { 
                isDisableFullScreen = value;
                UpdateControlState(currentStatus);
            }
        }

        private String sourceUrl = String.Empty;
        /// <summary>
        /// Read only in the stopped branch on a TouchSmart setup, where Play is enabled only if
        /// this is non-empty.
        /// </summary>
        public string SourceUrl
        {
            set
            {
                sourceUrl = value;
            }
        }

        private bool isTouchSmart = false;
        public bool IsTouchSmart
        {
            set { isTouchSmart = value; }
        }

        #endregion

        #region Properties Fields

        #endregion

        #region Event Handlers
        /// <summary>
        /// The slider stays disabled until a playing, paused, buffering or scan state enables it.
        /// The last argument (handledEventsToo) makes the mouse-down handler run even if the event
        /// was already marked handled.
        /// </summary>
        public TrailerPlayerControl()
        {
            InitializeComponent();
            currentStatus = eWMP_PlayState.wmppsStopped;
            _WMPProgress.ValueChanged += new RoutedPropertyChangedEventHandler<double>(_WMPProgress_ValueChanged);
            _WMPProgress.Drop += new DragEventHandler(_WMPProgress_Drop);
            _WMPProgress.IsEnabled = false;
            _WMPProgress.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(_WMPProgress_MouseLeftButtonDown), true);
        }

        /// <summary>
        /// Redraws the slider and labels from the stored position and duration.
        /// </summary>
        public void InitControl()
        {
            UpdateLastPosition();
        }

        private void _WMPProgress_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void _WMPProgress_Drop(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// True only for the duration of OnVolumeChanged's slider assignment, so
        /// VolumeSlider_ValueChanged can tell its own changes from the user's.
        /// </summary>
        bool bSelfChange = false;

        /// <summary>
        /// While true, UpdateLastPosition keeps the thumb where the user put it and shows the
        /// thumb's time instead.
        /// </summary>
        private bool bIsDragging = false;
        private bool bPlayed = false;
        /// <summary>
        /// Stores the flag only; the full-screen buttons follow it on the next UpdateControlState.
        /// </summary>
        public bool IsFullScreen
        {
            set
            {
                bFullScreen = value;
            }
        }

        /// <summary>
        /// Moves the progress thumb to the point chosen on the A-B repeat control.
        /// </summary>
        private void _ABRepeatControl_ABRepeatClickTo(double newValue)
        {
            _WMPProgress.Value = newValue;
        }

        private void _ABRepeatControl_DragStarted(double newValue)
        {
            
            bIsDragging = true;
    
        }

        private void _ABRepeatControl_ABRepeatDragging(double newValue)
        {
            _WMPProgress.Value = newValue;
        }

        /// <summary>
        /// Ends the drag started by _ABRepeatControl_DragStarted; the button id and value are not
        /// used.
        /// </summary>
        private void _ABRepeatControl_DragOver(Welrano.CinePlayer.RxUI.ButtonID id, double newValue)
        {
            bIsDragging = false;
        }

        /// <summary>
        /// Positions of 0 or less leave the slider and labels as they were. Example in elapsed
        /// mode: duration 95.3, position 30.2 gives thumb 30.2, time "00:31" and total "-01:06"
        /// (95.3 - 30.2 = 65.1, rounded up to 66 s).
        /// </summary>
        public void UpdateLastPosition()
        {
            double position = currentPosition;

            if (position > 0) // to avoid lastPosition(-1) or flash lastPosition
            {
                lastPosition = position;
                if (currentDuration > 0)
                {
                   
                    //If this value exceeds the Maximum value, the maximum value will be adopted.
                    _WMPProgress.Maximum = currentDuration;

                    // During a drag the thumb is not overwritten, and both labels follow the thumb
                    // instead of the playing position.
                    if (bIsDragging)
                    {
                        string time = ConvertPlayTimeToString(_WMPProgress.Value);
                        _WMPPlayTime.Content = time;
                        _WMPPlayTotalTime.Content = "-" + ConvertPlayTimeToString(currentDuration - _WMPProgress.Value);
                    }
                    else
                    {
                        _WMPProgress.Value = position;
                        // bShowElapsedTime is toggled by clicking the time label; in remaining
                        // mode both labels show the same remaining time, one without the "-".
                        if (bShowElapsedTime)
                        {
                            _WMPPlayTime.Content = ConvertPlayTimeToString(currentPosition);
                        }
                        else
                        {
                            _WMPPlayTime.Content = ConvertPlayTimeToString(currentDuration-currentPosition);
                        }
                        _WMPPlayTotalTime.Content = "-" + ConvertPlayTimeToString(currentDuration - currentPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Seconds are rounded up, and whole hours are dropped by the % 3600. For example, 3724.2
        /// becomes 3725, which prints as "02:05".
        /// </summary>
        private string ConvertPlayTimeToString(double time)
        {
            int i = (int)Math.Ceiling(time); //time + 0.9999
            int fenzhong = (i % 3600) / 60;
            int miaozhong = i % 60;
            string result = String.Format("{0:00}:{1:00}", fenzhong, miaozhong);
            return result;
        }

        /// <summary>
        /// The full-screen button pair is set from bFullScreen first, then each state sets the
        /// other controls. States not listed below leave them as they were, and the final call can
        /// still collapse both full-screen buttons.
        /// </summary>
        public void UpdateControlState(eWMP_PlayState theState)
        {
            currentStatus = theState;
            if (bFullScreen)
            {
                _WMPExitFullScreen.Visibility = System.Windows.Visibility.Visible;
                _WMPFullScreen.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _WMPExitFullScreen.Visibility = System.Windows.Visibility.Collapsed;
                _WMPFullScreen.Visibility = System.Windows.Visibility.Visible;
            }

            // Stopped resets the display to zero and clears the title.
            if (theState == eWMP_PlayState.wmppsStopped)
            {
                _WMPStop.IsEnabled = false;
                _WMPFullScreen.IsEnabled = _WMPExitFullScreen.IsEnabled = false;
                _WMPPrev.IsEnabled = false;
                _WMPNext.IsEnabled = false;
                _WMPRW.IsEnabled = false;
                _WMPFF.IsEnabled = false;
                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;
                // On a TouchSmart setup Play needs a source URL; otherwise it is always enabled.
                _WMPPlay.IsEnabled = isTouchSmart ? !String.IsNullOrEmpty(sourceUrl) : true;
                _WMPProgress.IsEnabled = false;
                _WMPProgress.Value = 0;
                _WMPPlayTime.Content = ConvertPlayTimeToString(0);
                _WMPPlayTotalTime.Content = ConvertPlayTimeToString(0);
                bPlayed = false;
                _WMPPlayMovieName.Text = String.Empty;
            }
            else if (eWMP_PlayState.wmppsPlaying == theState)
            {
                _WMPFullScreen.IsEnabled = _WMPExitFullScreen.IsEnabled =true;
                _WMPStop.IsEnabled = true;
                _WMPPrev.IsEnabled = _WMPNext.IsEnabled = changePositionAllowed;
                _WMPRW.IsEnabled = _WMPFF.IsEnabled = changePositionAllowed;
                _WMPPause.Visibility = Visibility.Visible;
                _WMPPause.IsEnabled = true; // validate disable pause
                _WMPPlay.Visibility = Visibility.Hidden;
                _WMPProgress.IsEnabled = true;
                _WMPPlayMovieName.Text = currentMovieTitleName;
                // when media play, mute or volume change
                if (_WMPMute.Visibility == System.Windows.Visibility.Visible)
                {
                    if (Btn_Clicked != null)
                        Btn_Clicked("_WMPMuteOff");
                }
                else
                {
                    if (Btn_Clicked != null)
                        Btn_Clicked("_WMPMuteOn");
                }

            }
            else if (eWMP_PlayState.wmppsPaused == theState)
            {
                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;
                _WMPPlay.IsEnabled = true; //validate disable play
                _WMPFullScreen.IsEnabled = _WMPExitFullScreen.IsEnabled = true;
                _WMPStop.IsEnabled = true;
                _WMPPrev.IsEnabled = _WMPNext.IsEnabled = changePositionAllowed;
                _WMPRW.IsEnabled = _WMPFF.IsEnabled = changePositionAllowed;
                _WMPProgress.IsEnabled = true;
                _WMPPlayMovieName.Text = currentMovieTitleName;
            }
            else if (eWMP_PlayState.wmppsReady == theState ||
                    eWMP_PlayState.wmppsTransitioning == theState)
            {
                // Inside this branch the !(transitioning) tests are true in both sub-branches, so
                // Play is enabled when ready and Pause is enabled when transitioning.
                if (eWMP_PlayState.wmppsReady == theState)
                {
                    _WMPPause.Visibility = Visibility.Hidden;
                    _WMPPlay.Visibility = Visibility.Visible;
                    _WMPPlay.IsEnabled = !(theState == eWMP_PlayState.wmppsTransitioning);
                }
                else
                {
                    _WMPPause.Visibility = Visibility.Visible;
                    _WMPPlay.Visibility = Visibility.Hidden;
                    _WMPPause.IsEnabled = !(theState == eWMP_PlayState.wmppsTransitioning);
                }
                // Full screen is enabled only while transitioning, not when ready.
                _WMPFullScreen.IsEnabled =  _WMPExitFullScreen.IsEnabled =  (theState == eWMP_PlayState.wmppsTransitioning);

                if (theState == eWMP_PlayState.wmppsReady){
                    _WMPStop.IsEnabled = false;
                    _WMPPlayMovieName.Text = String.Empty;
                }else{
                    _WMPStop.IsEnabled = true;
                    _WMPPlayMovieName.Text = currentMovieTitleName;
                }

                _WMPPrev.IsEnabled = _WMPNext.IsEnabled = changePositionAllowed;
                _WMPRW.IsEnabled = _WMPFF.IsEnabled = changePositionAllowed;
                _WMPProgress.IsEnabled = false;
            }
            else if (eWMP_PlayState.wmppsBuffering == theState ||
                    eWMP_PlayState.wmppsReconnecting == theState)
            {
                _WMPPause.Visibility = Visibility.Visible;
                _WMPPlay.Visibility = Visibility.Hidden;
                _WMPPause.IsEnabled = false;
                _WMPFullScreen.IsEnabled = _WMPExitFullScreen.IsEnabled = true;
                _WMPStop.IsEnabled = true;
                _WMPPrev.IsEnabled = _WMPNext.IsEnabled = changePositionAllowed;
                _WMPRW.IsEnabled = _WMPFF.IsEnabled = changePositionAllowed;
                _WMPProgress.IsEnabled = true;
                _WMPPlayMovieName.Text = currentMovieTitleName;
            }
            else if (eWMP_PlayState.wmppsScanReverse == theState ||
                     eWMP_PlayState.wmppsScanForward == theState)
            {
                // Scanning shows an enabled Play button, as paused does.
                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;
                _WMPPlay.IsEnabled = true;
                _WMPFullScreen.IsEnabled = _WMPExitFullScreen.IsEnabled =true;
                _WMPStop.IsEnabled = true;
                _WMPPrev.IsEnabled = _WMPNext.IsEnabled = changePositionAllowed;
                _WMPRW.IsEnabled = _WMPFF.IsEnabled = changePositionAllowed;
                _WMPProgress.IsEnabled = true;
                _WMPPlayMovieName.Text = currentMovieTitleName;
            }
            else if (theState == eWMP_PlayState.wmppsMediaEnded)
            {
                // Same reset as stopped, but it also zeroes lastPosition and enables Play without
                // checking the TouchSmart source rule.
                lastPosition = 0;

                _WMPStop.IsEnabled = false;
                _WMPFullScreen.IsEnabled = _WMPExitFullScreen.IsEnabled = false;
                _WMPPrev.IsEnabled = false;
                _WMPNext.IsEnabled = false;
                _WMPRW.IsEnabled = false;
                _WMPFF.IsEnabled = false;
                _WMPPause.Visibility = Visibility.Hidden;
                _WMPPlay.Visibility = Visibility.Visible;
                _WMPPlay.IsEnabled = true;
                _WMPProgress.IsEnabled = false;
                _WMPProgress.Value = 0;
                _WMPPlayTime.Content = ConvertPlayTimeToString(0);
                _WMPPlayTotalTime.Content = ConvertPlayTimeToString(0);
                bPlayed = false;
                _WMPPlayMovieName.Text = String.Empty;
            }

            // Runs last so a disabled full screen overrides the visibility set by the branches
            // above.
            IsDisableFullScreenButton(isDisableFullScreen);
        }

        /// <summary>
        /// Only collapses the buttons: passing false does not restore them, and they come back
        /// through the first block of the next UpdateControlState.
        /// </summary>
        public void IsDisableFullScreenButton(bool isDisable)
        {
            isDisableFullScreen = isDisable;
            if (isDisable)
            {
                _WMPExitFullScreen.Visibility = Visibility.Collapsed;
                _WMPFullScreen.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Re-syncs the volume slider and mute icons, then moves focus to the application's main
        /// window.
        /// </summary>
        private void OnExitFullScreen()
        {
            OnVolumeChanged();
            Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// bSelfChange must be set before and cleared after the assignment, otherwise the slider's
        /// ValueChanged would raise Volume_Changed for a host-driven change.
        /// </summary>
        private void OnVolumeChanged()
        {
            bSelfChange = true;
            _WMPVolumeSlider.Value = volumeValue;
            bSelfChange = false;
            if (isMute)
            {
                _WMPMute.Visibility = Visibility.Visible;
                _WMPMuteOff.Visibility = Visibility.Hidden;

            }
            else
            {
                _WMPMute.Visibility = Visibility.Hidden;
                _WMPMuteOff.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Updates the field and icons only; the volume slider is left as it is.
        /// </summary>
        public void SetMute(bool muted)
        {
            isMute = muted;
            if (isMute)
            {
                _WMPMute.Visibility = Visibility.Visible;
                _WMPMuteOff.Visibility = Visibility.Hidden;

            }
            else
            {
                _WMPMute.Visibility = Visibility.Hidden;
                _WMPMuteOff.Visibility = Visibility.Visible;
            }
        }

        public delegate void VolumeChanged(int newValue);
        public event VolumeChanged Volume_Changed;
        /// <summary>
        /// For user moves only. If muted, it swaps the icons to the unmuted look but leaves isMute
        /// true, and it passes the value truncated toward zero (42.7 becomes 42).
        /// </summary>
        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!bSelfChange)
            {
                if (isMute)
                {
                    _WMPMute.Visibility = Visibility.Hidden;
                    _WMPMuteOff.Visibility = Visibility.Visible;
                }
                if (Volume_Changed != null)
                    Volume_Changed((int)e.NewValue);
            }
        }

        /// <summary>
        /// Toggled by the full-screen click and read by UpdateControlState to choose which
        /// full-screen button to show.
        /// </summary>
        private bool bFullScreen = false;
        /// <summary>
        /// Shared click handler for the toolbar buttons; the sender must be a ButtonBase.
        /// Full-screen and mute clicks swap their icons locally, and every click then forwards the
        /// button's Name through Btn_Clicked.
        /// </summary>
        private void WMPControlBtn_Click(object sender, RoutedEventArgs e)
        {
            ButtonBase btnSend = sender as ButtonBase;

            if (btnSend.Name == "_WMPPlay" || btnSend.Name == "_WMPPause")
            {

            }
            else if (btnSend.Name == "_WMPFullScreen")
            {
                // Full screen is treated as on when _PlayBackControl is collapsed at the time of
                // the click.
                if (_PlayBackControl.Visibility == Visibility.Collapsed)
                {
                    bFullScreen = true;
                    _WMPFullScreen.Visibility = Visibility.Hidden;
                    _WMPExitFullScreen.Visibility = Visibility.Visible;
                }
                else
                {
                    bFullScreen = false;
                    _WMPFullScreen.Visibility = Visibility.Visible;
                    _WMPExitFullScreen.Visibility = Visibility.Hidden;
                }
            }
            else if (btnSend.Name == "_WMPStop")
            {

            }
            else if (btnSend.Name == "_WMPMute")
            {
                // The icons swap before the host is told, so the screen reflects the click even if
                // no handler is attached.
                _WMPMute.Visibility = Visibility.Hidden;
                _WMPMuteOff.Visibility = Visibility.Visible;
            }
            else if (btnSend.Name =="_WMPMuteOff")
            {
                _WMPMute.Visibility = Visibility.Visible;
                _WMPMuteOff.Visibility = Visibility.Hidden;
            }
            else if (btnSend.Name == "_WMPRW" || btnSend.Name == "_WMPFF" || btnSend.Name == "_WMPPrev" || btnSend.Name == "_WMPNext")
            {

            }
            else if (btnSend.Name == "_WMPLoop")
            {

            }

            if(Btn_Clicked != null)
                Btn_Clicked(btnSend.Name);
        }

        /// <summary>
        /// Written by UpdateLastPosition for positive positions and reset to 0 when media ends.
        /// </summary>
        private double lastPosition;
        private bool bShowElapsedTime = true;
        /// <summary>
        /// Redraws the label at once instead of waiting for the next position update, and swaps the
        /// tooltip from the resources with the matching key.
        /// </summary>
        private void WMPPlayTime_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bShowElapsedTime = !bShowElapsedTime;
            if (bShowElapsedTime)
            {
                _WMPPlayTime.Content = ConvertPlayTimeToString(currentPosition);
                _WMPPlayTime.ToolTip = this.FindResource("PlayToolBar.tooltipTimeElapsed");
            }
            else
            {
                _WMPPlayTime.Content = ConvertPlayTimeToString(currentDuration - currentPosition);
                _WMPPlayTime.ToolTip = this.FindResource("PlayToolBar.tooltipTimeRemaining");
            }
        }

        /// <summary>
        /// The host is told first, then the stored position and the label take the thumb value. The
        /// label is written as elapsed time even in remaining mode.
        /// </summary>
        private void _WMPProgress_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Seeking is ignored unless the host allows position changes. In that case the
            // bIsDragging flag set elsewhere is not cleared here.
            if (!changePositionAllowed)
            {
                return;
            }
            if (VideoProgress_Changed != null)
            {
                VideoProgress_Changed(_WMPProgress.Value); //Notice the parent change, to sure send slider message.
            }
            currentPosition = _WMPProgress.Value;
            _WMPPlayTime.Content = ConvertPlayTimeToString(_WMPProgress.Value);
            bIsDragging = false;
        }

        /// <summary>
        /// When seeking is not allowed, bIsDragging stays false, so position updates keep moving
        /// the thumb back.
        /// </summary>
        private void _WMPProgress_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            if (!changePositionAllowed)
            {
                return;
            }

            bIsDragging = true;
        }

        /// <summary>
        /// Redraws while paused. If seeking is not allowed, bIsDragging is false and this call
        /// snaps the thumb back to currentPosition.
        /// </summary>
        private void _WMPProgress_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (currentStatus == eWMP_PlayState.wmppsPaused)
            {
                UpdateLastPosition();
            }
         }

        /// <summary>
        /// Sets and clears bIsDragging in the same call. It sends the slider value as a seek and
        /// refreshes both labels from it, so a press acts as an immediate seek.
        /// </summary>
        private void _WMPProgress_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!changePositionAllowed)
            {
                return;
            }

            bIsDragging = true;
            if (VideoProgress_Changed != null)
            {
                VideoProgress_Changed(_WMPProgress.Value); //Notice the parent change
            }
            currentPosition = _WMPProgress.Value;
            _WMPPlayTime.Content = ConvertPlayTimeToString(_WMPProgress.Value);
            _WMPPlayTotalTime.Content = "-" + ConvertPlayTimeToString(currentDuration - _WMPProgress.Value);
            bIsDragging = false;
        }

        #endregion
    }
}
