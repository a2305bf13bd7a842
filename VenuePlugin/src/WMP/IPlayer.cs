/*
 * Declares the contract for a media player wrapper: transport, volume and mute commands, position,
 * duration and rate properties, and a play-state event. A second interface, reached through
 * getSettings, covers display modes and raises volume, full-screen exit and controller
 * notifications. The delegates at the top give the callback shapes for these events.
 */
using System;
using AxWMPLib;
using System.Windows.Forms;
using WMPLib;

namespace Welrano.RCPlugin.WMP
{
    /// <summary>
    /// The handler receives only a show or hide flag, so it must hold any other state itself.
    /// </summary>
    public delegate void ControllerEventHandler(bool isShow);
    public delegate void VolumeChangedEventHandler();
    public delegate void ExitFullScreenEventHandler();
    public delegate void PlayStateChangedEventHandler(object o, PlayStateChangedEventArgs e);
   
    public interface IPlayer
    {
        event PlayStateChangedEventHandler PlayStateChanged;
        void 					close();
        void 					play();
        void 					pause();
        void 					stop();
        void 					next();
        void 					prev();
        void 					fastforward();
        void 					fastrewind();
        void 					mute_off();
        void                    mute_on();
        /// <summary>
        /// Increase and decrease take a step amount, while setVolume sets an absolute level that
        /// getVolume reads back.
        /// </summary>
        void 					volume_increase(int value);
        void 					volume_decrease(int value);
        void                    clear_currentPlaylist();
        bool                    getMute();
        int                     getVolume();
        void                    setVolume(int value);
        void                    open(string strUrl);
        /// <summary>
        /// Position and duration are doubles in the player's time units, so CurrentPosition is
        /// compared against CurrentDuration.
        /// </summary>
        double                  CurrentPosition { get; set; }
        double                  CurrentDuration { get; }
        string SourceURL { get; }
        Boolean LoopMode { get; set; }

        /// <summary>
        /// Callers should check this before setting CurrentPosition.
        /// </summary>
        Boolean ChangePositionAllowed{ get; }

        /// <summary>
        /// Returns the settings companion, whose events report changes this interface does not
        /// raise itself.
        /// </summary>
        IPlayerSettings getSettings();
        double                  rate { get; set; }
        /// <summary>
        /// Uses the WMPLib eWMP_PlayState enumeration, so any caller reading playState depends on
        /// that library.
        /// </summary>
        eWMP_PlayState playState { get; }
    }

    public interface IPlayerSettings
    {
        event VolumeChangedEventHandler VolumeChangedHandler;
        event ExitFullScreenEventHandler ExitFullScreenHandler;
		event ControllerEventHandler ControllerHandler;
        /// <summary>
        /// EnterNormalMode, setToNormal, setToCompact and setFullScreen are separate entry points,
        /// and isFullScreen reports the current mode.
        /// </summary>
        void EnterNormalMode();
        Boolean isFullScreen();
        void setFullScreen();
        void setToNormal();
        void setToCompact();
        string getVersionInfo();
		Boolean  ctrlButtonClicked { get; set; }

	}
}
