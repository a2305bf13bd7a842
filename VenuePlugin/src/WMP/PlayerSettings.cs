/*
 * Wraps a Windows Media Player ActiveX control. It sets the control up for windowless, stretched
 * playback and turns off the control's own context menu, replacing it with a WinForms
 * ContextMenuStrip whose items drive volume, transport, speed and full screen. A 3-second timer
 * reports through ControllerHandler(false) that the controls should hide, and mouse movement,
 * mouse down or the ResetControl command restart it and report true. Full screen is tracked by the
 * bFullScreen request flag alongside the player's own fullScreen property. When a Click has set
 * bClicked and a left-button mouse-up follows without an intervening mouse-down,
 * VenuePlayer.EnterOrExitFullScreenCommand runs. ControllerHandler and VolumeChangedHandler need
 * subscribers before input or the first timer tick, because several call sites invoke them without
 * a null check.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Forms;
using AxWMPLib;
using System.Windows.Interop;
using System.Windows;
using System.Drawing;
using Welrano.RCPlugin.Venue;
using Welrano.RCPlugin.Venue.Properties;

namespace Welrano.RCPlugin.WMP
{
    internal class PlayerSettings : IPlayerSettings
    {
        #region private fields
        private AxWindowsMediaPlayer _player;
        private Timer UIModetimer;
        private Timer hideControllerTimer;
        /// <summary>
        /// The requested full-screen state. It is set by setFullScreen and cleared by setToNormal,
        /// EnterNormalMode and SetUIModeToNormal_Tick, while _player.fullScreen reports the
        /// control's actual state.
        /// </summary>
        private bool bFullScreen;
        /// <summary>
        /// Set by a Click event outside full screen and cleared on every mouse down and mouse up.
        /// </summary>
        private bool bClicked;
        /// <summary>
        /// Set when key code 17 goes down, cleared on any key up, and exposed through
        /// ctrlButtonClicked.
        /// </summary>
        private bool bCtrlButtonClicked;
        #endregion

        #region event
        public event VolumeChangedEventHandler VolumeChangedHandler;
        public event ExitFullScreenEventHandler ExitFullScreenHandler;
        public event ControllerEventHandler ControllerHandler;
        #endregion

        public PlayerSettings(AxWindowsMediaPlayer player)
        {
            _player = player;

            // Built first because the VisibleChanged handler and the mouse-up handler rely on
            // _ContextMenuStrip.
            PrepareContextMenu();

            // Polls every 100 ms; SetUIModeToNormal_Tick stops it once it has handled leaving full
            // screen.
            UIModetimer = new Timer();
            UIModetimer.Interval = 100;
            UIModetimer.Tick += new EventHandler(SetUIModeToNormal_Tick);

            hideControllerTimer = new Timer();
            // Started right away, so the first hide report arrives 3000 ms after construction
            // unless input restarts the timer.
            hideControllerTimer.Interval = 3000;
            hideControllerTimer.Tick += new EventHandler(hideControllerTimer_Tick);
            hideControllerTimer.Start();
            
            // Clears bFullScreen and removes the control's built-in controls; it tolerates a null
            // player.
            EnterNormalMode();

            if (_player != null)
            {
                _player.windowlessVideo = true;
                // The built-in menu is disabled so a right-button mouse-up can show
                // _ContextMenuStrip instead. autoStart false keeps newly set media from playing
                // until play is called.
                _player.enableContextMenu = false;
                _player.settings.autoStart = false;
                _player.stretchToFit = true;

                _player.ClickEvent += new AxWMPLib._WMPOCXEvents_ClickEventHandler(_player_ClickEvent);
                _player.MouseDownEvent += new AxWMPLib._WMPOCXEvents_MouseDownEventHandler(_player_MouseDownEvent);
                _player.MouseUpEvent += new AxWMPLib._WMPOCXEvents_MouseUpEventHandler(_player_MouseUpEvent);
                _player.KeyDownEvent += new AxWMPLib._WMPOCXEvents_KeyDownEventHandler(_player_KeyDownEvent);
                _player.KeyUpEvent += new _WMPOCXEvents_KeyUpEventHandler(_player_KeyUpEvent);
                _player.MouseMoveEvent += new AxWMPLib._WMPOCXEvents_MouseMoveEventHandler(_player_MouseMoveEvent);
            }
           
            // Requires Application.Current.MainWindow to exist when this object is constructed.
            bindCommand();
        }

        #region Help Function
        private void bindCommand()
        {
            // The command is static but reassigned by every instance, so it refers to the most
            // recently created one; each instance adds its own binding to the main window.
            ResetControlCommand = new RoutedCommand("ResetControl", typeof(PlayerSettings));
            ResetControl = new CommandBinding(ResetControlCommand);
            ResetControl.CanExecute += new CanExecuteRoutedEventHandler(ResetControl_CanExecute);
            ResetControl.Executed += new ExecutedRoutedEventHandler(ResetControl_Executed);

            System.Windows.Application.Current.MainWindow.CommandBindings.Add(ResetControl);

        }
       
        private void ResetControl_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            resetHideControllerTimer();
            ControllerHandler(true);
        }

        private void ResetControl_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// A WinForms Timer that is already enabled does not restart its interval on Start, so it
        /// is stopped first to count the full 3000 ms from zero.
        /// </summary>
        private void resetHideControllerTimer()
        {
            if (hideControllerTimer != null && hideControllerTimer.Enabled)
            {
                hideControllerTimer.Stop();
            }
            hideControllerTimer.Start();
        }
        #endregion


        #region eventhandler
        private System.Drawing.Point originalPosition = new System.Drawing.Point();
        private void hideControllerTimer_Tick(object sender, EventArgs e)
        {
            // Remembers where the pointer was when the controls hid, so that a MouseMove event
            // with no real change of screen position does not bring them back.
            originalPosition = Control.MousePosition;
            ControllerHandler(false);
            
        }

        private void _player_MouseMoveEvent(object sender, _WMPOCXEvents_MouseMoveEvent e)
        {
            // For example, if the pointer stays at (400, 300) but the control still raises
            // MouseMove, the method returns here and the controls stay hidden.
            if (Control.MousePosition.Equals(originalPosition))
            {
                return;
            }
            originalPosition = Control.MousePosition;
            resetHideControllerTimer();
            ControllerHandler(true);
        }

        private void _player_KeyUpEvent(object sender, _WMPOCXEvents_KeyUpEvent e)
        {
            // Any key release notifies volume subscribers and clears the Ctrl flag, whichever key
            // it was.
            VolumeChangedHandler();
            bCtrlButtonClicked = false;
        }

        private void _ContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            // Shows the pointer while the menu is open and hides it again when the menu closes.
            if (_ContextMenuStrip.Visible)
            {
                System.Windows.Forms.Cursor.Show();
            }
            else
            {
                System.Windows.Forms.Cursor.Hide();
            }
        }

        private void VolumeUp_Click(object sender, EventArgs e)
        {
            // At volume 100 the step only unmutes: volume 100 while muted becomes unmuted at 100.
            // Below 100 it adds 10 and notifies subscribers.
            if (_player.settings.volume == 100)
            {
                if (_player.settings.mute)
                {
                    _player.settings.mute = false;
                    if (VolumeChangedHandler != null)
                    {
                        VolumeChangedHandler();
                    }
                }
                return;
            }

            _player.settings.volume += 10;

            if (VolumeChangedHandler != null)
            {
                VolumeChangedHandler();
            }
        }

        private void VolumeDown_Click(object sender, EventArgs e)
        {
            _player.settings.volume -= 10;

            if (VolumeChangedHandler != null)
            {
                VolumeChangedHandler();
            }
        }

        private void VolumeMute_Click(object sender, EventArgs e)
        {
            // Toggles mute without changing the stored volume level.
            _player.settings.mute = !_player.settings.mute;

            if (VolumeChangedHandler != null)
            {
                VolumeChangedHandler();
            }
        }


        private void Play_Click(object sender, EventArgs e)
        {
            // One item serves both actions: it pauses while playing, and otherwise starts
            // playback.
            if (WMPLib.WMPPlayState.wmppsPlaying == _player.playState)
            {
                _player.Ctlcontrols.pause();
                return;
            }
            _player.Ctlcontrols.play();
        }

        private void Stop_Click(object sender, EventArgs e)
        {
            _player.Ctlcontrols.stop();
        }

        private void Previous_Click(object sender, EventArgs e)
        {
            _player.Ctlcontrols.previous();
        }

        private void Next_Click(object sender, EventArgs e)
        {
            _player.Ctlcontrols.next();
        }

        private void ForwardTenMinutes_Click(object sender, EventArgs e)
        {
            // Playback is started first, then the position moves by 600 seconds (10 minutes);
            // ReverseTenMinutes does the same in the other direction.
            _player.Ctlcontrols.play();
            _player.Ctlcontrols.currentPosition += 600;
        }

        private void ReverseTenMinutes_Click(object sender, EventArgs e)
        {
            _player.Ctlcontrols.play();
            _player.Ctlcontrols.currentPosition -= 600;
        }

        private void Rewind_Click(object sender, EventArgs e)
        {
            // A second press while already scanning in reverse returns to normal play; FastForward
            // toggles the same way.
            if (WMPLib.WMPPlayState.wmppsScanReverse != _player.playState)
            {
                _player.Ctlcontrols.fastReverse();
            }
            else
            {
                _player.Ctlcontrols.play();
            }
            
        }

        private void FastForward_Click(object sender, EventArgs e)
        {
            if (WMPLib.WMPPlayState.wmppsScanForward != _player.playState)
            {
                _player.Ctlcontrols.fastForward();
            }
            else
            {
                _player.Ctlcontrols.play();
            }
            
        }

        private void SpeedFast_Click(object sender, EventArgs e)
        {
            // A rate of 2 plays at double speed, 1 at normal speed and 0.5 at half speed.
            _player.settings.rate = 2;
        }

        private void SpeedNormal_Click(object sender, EventArgs e)
        {
            _player.settings.rate = 1;
        }

        private void SpeedSlow_Click(object sender, EventArgs e)
        {
            _player.settings.rate = 0.5;
        }

        private void FullScreen_Click(object sender, EventArgs e)
        {
            // Only bFullScreen changes here; setFullScreen and setToNormal do not set
            // _player.fullScreen themselves.
            if (isFullScreen())
            {
                setToNormal();
                return;
            }
            setFullScreen();
        }

        private void SetUIModeToNormal_Tick(object sender, EventArgs e)
        {
            // If full screen was requested but the control has already left it, the flag is
            // cleared. If no full screen was requested, the control is forced out. Both paths hide
            // the built-in controls, stop polling and raise ExitFullScreenHandler. If the flag is
            // set and the control is still in full screen, nothing happens and polling continues.
            if (bFullScreen && !(_player.fullScreen))
            {
                _player.Ctlenabled = false;
                _player.uiMode = "none";
                bFullScreen = false;
                UIModetimer.Stop();
                if (ExitFullScreenHandler != null)
                {
                    ExitFullScreenHandler();
                }
            }
            else if (!bFullScreen)
            {
                _player.fullScreen = false;
                _player.Ctlenabled = false;
                _player.uiMode = "none";
                UIModetimer.Stop();
                if (ExitFullScreenHandler != null)
                {
                    ExitFullScreenHandler();
                }
            }
        }

        #endregion

        #region PrepareContextMenu
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripMenuItem miVolumeUp;
        private ToolStripMenuItem miVolumeDown;
        private ToolStripMenuItem miVolumeMute;
        private ToolStripMenuItem miPlayPause;
        private ToolStripMenuItem miStop;
        private ToolStripMenuItem miForwardTenMinutes;
        private ToolStripMenuItem miReverseTenMinutes;
        private ToolStripMenuItem miFastForward;
        private ToolStripMenuItem miRewind;
        private ToolStripMenuItem miSpeed;
        private ToolStripMenuItem miSpeedFast;
        private ToolStripMenuItem miSpeedNormal;
        private ToolStripMenuItem miSpeedSlow;
        private ToolStripMenuItem miFullScreen;
        private void PrepareContextMenu()
        {
            _ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();

            // The system renderer gives the menu the native look instead of the default WinForms
            // style.
            _ContextMenuStrip.RenderMode = ToolStripRenderMode.System;

            miVolumeUp = new ToolStripMenuItem("Up", null, VolumeUp_Click, Keys.F9);
            miVolumeUp.ShowShortcutKeys = true;
            miVolumeUp.DisplayStyle = ToolStripItemDisplayStyle.Text;
            miVolumeDown = new ToolStripMenuItem("Down", null, new EventHandler(VolumeDown_Click), Keys.F8);
            miVolumeDown.ShowShortcutKeys = true;
            miVolumeDown.DisplayStyle = ToolStripItemDisplayStyle.Text;
            miVolumeMute = new ToolStripMenuItem("Mute", null, new EventHandler(VolumeMute_Click), Keys.F7);
            miVolumeMute.ShowShortcutKeys = true;
            miVolumeMute.DisplayStyle = ToolStripItemDisplayStyle.Text;
            _ContextMenuStrip.Items.Add(new ToolStripMenuItem("Volume", null, new ToolStripMenuItem[] { miVolumeUp, miVolumeDown, miVolumeMute }));
            _ContextMenuStrip.Items.Add(new ToolStripSeparator());

            // There is no shortcut key; "Spacebar" is display text only, and the space key is
            // acted on in _player_KeyDownEvent only while in full screen.
            miPlayPause = new ToolStripMenuItem("Play/Pause", null, new EventHandler(Play_Click), null);
            miPlayPause.ShortcutKeyDisplayString = "Spacebar";
            _ContextMenuStrip.Items.Add(miPlayPause);
            miStop = new ToolStripMenuItem("Stop", null, new EventHandler(Stop_Click), Keys.S | Keys.Control);
            miStop.ShowShortcutKeys = true;
            _ContextMenuStrip.Items.Add(miStop);
            // The three speed items behave like radio buttons through ExclusiveMenuItem; none is
            // checked until one is clicked.
            miSpeedFast = new ExclusiveMenuItem("Fast", new EventHandler(SpeedFast_Click), Keys.G | Keys.Shift | Keys.Control);
            miSpeedNormal = new ExclusiveMenuItem("Normal", new EventHandler(SpeedNormal_Click), Keys.N | Keys.Shift | Keys.Control);
            miSpeedSlow = new ExclusiveMenuItem("Slow", new EventHandler(SpeedSlow_Click), Keys.S | Keys.Shift | Keys.Control);
            miSpeed = new ToolStripMenuItem("Play Speed", null, new ToolStripMenuItem[] { miSpeedFast, miSpeedNormal, miSpeedSlow });
            _ContextMenuStrip.Items.Add(miSpeed);
            miReverseTenMinutes = new ToolStripMenuItem("Reverse 10 minutes", null, new EventHandler(ReverseTenMinutes_Click), Keys.B | Keys.Control | Keys.Alt);
            _ContextMenuStrip.Items.Add(miReverseTenMinutes);
            miForwardTenMinutes = new ToolStripMenuItem("Forward 10 minutes", null, new EventHandler(ForwardTenMinutes_Click), Keys.F | Keys.Control |  Keys.Alt);
            _ContextMenuStrip.Items.Add(miForwardTenMinutes);
            miRewind = new ToolStripMenuItem("Rewind", null, new EventHandler(Rewind_Click), Keys.B | Keys.Shift | Keys.Control);
            miRewind.ShowShortcutKeys = true;
            _ContextMenuStrip.Items.Add(miRewind);
            miFastForward = new ToolStripMenuItem("Fast Forward", null, new EventHandler(FastForward_Click), Keys.F | Keys.Shift | Keys.Control);
            miFastForward.ShowShortcutKeys = true;
            _ContextMenuStrip.Items.Add(miFastForward);

            _ContextMenuStrip.Items.Add(new ToolStripSeparator());

            miFullScreen = new ToolStripMenuItem("Enter/Exit Full Screen", null, new EventHandler(FullScreen_Click), null);
            _ContextMenuStrip.Items.Add(miFullScreen);

            // Keeps the pointer visible only while the menu is shown.
            _ContextMenuStrip.VisibleChanged += new EventHandler(_ContextMenuStrip_VisibleChanged);
        }
#endregion

        #region PlayerEvent

        private void _player_MouseDownEvent(object sender, _WMPOCXEvents_MouseDownEvent e)
        {
            Framework.UTrace.TraceOut.Info("Enter MouseDown");
            // Any press restarts the hide timer, shows the controls and clears bClicked, so only a
            // Click arriving after this press can arm the toggle in mouse-up.
            resetHideControllerTimer();
            ControllerHandler(true);
            bClicked = false;
        }

        private void _player_MouseUpEvent(object sender, _WMPOCXEvents_MouseUpEvent e)
        {
            Framework.UTrace.TraceOut.Info("Enter MouseUp");
            // The right button (nButton 2) opens the player's context menu.
            if (e.nButton == 2)
            {
                // Shown at the pointer's screen coordinates.
                _ContextMenuStrip.Show(Control.MousePosition);
            }
            if ((bClicked == true) && (e.nButton == 1))
            {
                // The toggle needs loaded media with a positive duration, so it does nothing with
                // no media loaded or when the duration is 0.
                if ((_player.currentMedia != null) && (_player.currentMedia.duration > 0))
                {
                    Framework.UTrace.TraceOut.Info("Enter Virtual DoubleClick");
                    // virtual double Click event   
                    VenuePlayer.EnterOrExitFullScreenCommand.Execute(null, System.Windows.Application.Current.MainWindow);
                }
            }
            // Cleared after every mouse-up, so each toggle needs a fresh Click.
            bClicked = false;
        }

        private void _player_KeyDownEvent(object sender, _WMPOCXEvents_KeyDownEvent e)
        {
            Framework.UTrace.TraceOut.Info("_player_KeyDownEvent");
            if (e.nKeyCode == 17)   // ctrl button
            {
                bCtrlButtonClicked = true;
            }
            // Pressing a Windows key while full screen is requested runs the toggle command, which
            // leaves full screen.
            if ((e.nKeyCode == 91) || (e.nKeyCode == 92)) // winKey
            {
                if (bFullScreen)
                {
                    VenuePlayer.EnterOrExitFullScreenCommand.Execute(null, System.Windows.Application.Current.MainWindow);
                }
            }
            if ((e.nKeyCode == 32) && isFullScreen())  // spacebar button
            {
                // The same play/pause toggle as the menu item, reached from the keyboard only
                // while the control is in full screen.
                if (WMPLib.WMPPlayState.wmppsPlaying == _player.playState)
                {
                    _player.Ctlcontrols.pause();
                    return;
                }
                _player.Ctlcontrols.play();
            }
        }

        private void _player_ClickEvent(object sender, _WMPOCXEvents_ClickEvent e)
        {
            Framework.UTrace.TraceOut.Info("Enter Click");
            // Just do the click event if this is not from fullscreen mode.
            if (!isFullScreen())
            {
                bClicked = true;
            }
        }
        #endregion

        #region publicInterface
        public void EnterNormalMode()
        {
            bFullScreen = false;
            if (_player != null)
            {
                _player.Ctlenabled = false;
                _player.uiMode = "none";
            }
        }

        public bool isFullScreen()
        {
            if (_player != null)
            {
                return _player.fullScreen;
            }
            return false;
        }

        /// <summary>
        /// Only records the request; with no player it changes nothing.
        /// </summary>
        public void setFullScreen()
        {
            if (_player != null)
            {
                bFullScreen = true;
                return;
            }
        }
        public void setToNormal()
        {
            if (_player != null)
            {
                bFullScreen = false;
                return;
            }
        }
        public void setToCompact()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public string getVersionInfo()
        {
            if (_player != null)
            {
                // Returns null when there is no player.
                return _player.versionInfo;
            }
            return null;
        }

        #endregion
        public static RoutedCommand ResetControlCommand;
        private CommandBinding ResetControl;

        public bool ctrlButtonClicked
        {
            get { return bCtrlButtonClicked; }
            set { bCtrlButtonClicked = value; }
        }
    }



    /// <summary>
    /// A menu item that acts like a radio button among its siblings and shows a dot image instead
    /// of a check mark when selected.
    /// </summary>
    public class ExclusiveMenuItem : ToolStripMenuItem
    {
        private static System.Drawing.Bitmap _image;

        static ExclusiveMenuItem()
        {
            // Loaded once and shared by every instance; white pixels are made transparent so only
            // the dot shows.
            _image = Resources.Dot;
            _image.MakeTransparent(Color.White);
        }

        public ExclusiveMenuItem(string text, EventHandler onClick, Keys shortcutKeys)
            : base(text, null, onClick, shortcutKeys)
        {
            ShowShortcutKeys = true;
            // This allows us to handle the check state    
            CheckOnClick = true;
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ImageScaling = ToolStripItemImageScaling.None;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // Parent must be set whenever Checked becomes true. Unchecking each sibling re-enters
            // this method for that item and clears its image.
            if (Checked)
            {
                Image = _image;
                // Clear checks on all other items    
                foreach (ToolStripItem item in Parent.Items)
                {    
                    ToolStripMenuItem otherItem = item as ToolStripMenuItem;
                    if ((otherItem != null) && (otherItem != this))
                    {
                        if (otherItem.Checked)
                        {    
                            otherItem.Checked = false;
                        }
                    }
                }
            }
            else
            {
                Image = null;
            }
            // Called after the siblings have been updated, so CheckedChanged subscribers see the
            // group already consistent.
            base.OnCheckedChanged(e);
        }
    }
    
}
