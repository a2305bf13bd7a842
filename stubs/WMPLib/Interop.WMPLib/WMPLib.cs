// STAND-IN for the Windows Media Player type library interop (Interop.WMPLib), outside code that
// can't be had here: the play states and the interfaces of the player's controls, settings,
// media and playlist, with the members the program calls.
namespace WMPLib
{
    public enum WMPPlayState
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

    public interface IWMPControls
    {
        void play();
        void pause();
        void stop();
        void next();
        void previous();
        void fastForward();
        void fastReverse();
        double currentPosition { get; set; }
        bool get_isAvailable(string bstrItem);
    }

    public interface IWMPSettings
    {
        bool mute { get; set; }
        int volume { get; set; }
        double rate { get; set; }
        bool autoStart { get; set; }
        bool getMode(string bstrMode);
        void setMode(string bstrMode, bool varfMode);
    }

    public interface IWMPMedia
    {
        double duration { get; }
        string sourceURL { get; }
    }

    public interface IWMPPlaylist
    {
        void clear();
    }
}
