using System;

namespace Welrano.RCPlugin.WMP
{
    /// <summary>
    /// The player's play states, numbered as the player numbers them, so its state casts to this
    /// type directly.
    /// </summary>
    public enum eWMP_PlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12,
    }

    public class PlayStateChangedEventArgs : EventArgs
    {
        public eWMP_PlayState theState;

        public PlayStateChangedEventArgs(int newState)
        {
            theState = (eWMP_PlayState)newState;
        }
    }
}
