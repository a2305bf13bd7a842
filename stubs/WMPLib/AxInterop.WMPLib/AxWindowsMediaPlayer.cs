// STAND-IN for the Windows Media Player ActiveX control wrapper (AxInterop.WMPLib), outside code
// that can't be had here (a renderer). It renders nothing: it keeps what the program sets (the
// URL, the volume, the position, ...) and moves through the play states as it is told to,
// raising PlayStateChange for each. The member names are the control's own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);
    public delegate void _WMPOCXEvents_ClickEventHandler(object sender, _WMPOCXEvents_ClickEvent e);
    public delegate void _WMPOCXEvents_MouseDownEventHandler(object sender, _WMPOCXEvents_MouseDownEvent e);
    public delegate void _WMPOCXEvents_MouseUpEventHandler(object sender, _WMPOCXEvents_MouseUpEvent e);
    public delegate void _WMPOCXEvents_MouseMoveEventHandler(object sender, _WMPOCXEvents_MouseMoveEvent e);
    public delegate void _WMPOCXEvents_KeyDownEventHandler(object sender, _WMPOCXEvents_KeyDownEvent e);
    public delegate void _WMPOCXEvents_KeyUpEventHandler(object sender, _WMPOCXEvents_KeyUpEvent e);

    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;
        public _WMPOCXEvents_PlayStateChangeEvent(int newState) { this.newState = newState; }
    }

    public class _WMPOCXEvents_MouseEvent
    {
        public short nButton;
        public short nShiftState;
        public int fX;
        public int fY;
        public _WMPOCXEvents_MouseEvent(short nButton, short nShiftState, int fX, int fY)
        {
            this.nButton = nButton; this.nShiftState = nShiftState; this.fX = fX; this.fY = fY;
        }
    }

    public class _WMPOCXEvents_ClickEvent : _WMPOCXEvents_MouseEvent
    {
        public _WMPOCXEvents_ClickEvent(short nButton, short nShiftState, int fX, int fY) : base(nButton, nShiftState, fX, fY) { }
    }

    public class _WMPOCXEvents_MouseDownEvent : _WMPOCXEvents_MouseEvent
    {
        public _WMPOCXEvents_MouseDownEvent(short nButton, short nShiftState, int fX, int fY) : base(nButton, nShiftState, fX, fY) { }
    }

    public class _WMPOCXEvents_MouseUpEvent : _WMPOCXEvents_MouseEvent
    {
        public _WMPOCXEvents_MouseUpEvent(short nButton, short nShiftState, int fX, int fY) : base(nButton, nShiftState, fX, fY) { }
    }

    public class _WMPOCXEvents_MouseMoveEvent : _WMPOCXEvents_MouseEvent
    {
        public _WMPOCXEvents_MouseMoveEvent(short nButton, short nShiftState, int fX, int fY) : base(nButton, nShiftState, fX, fY) { }
    }

    public class _WMPOCXEvents_KeyDownEvent
    {
        public short nKeyCode;
        public short nShiftState;
        public _WMPOCXEvents_KeyDownEvent(short nKeyCode, short nShiftState) { this.nKeyCode = nKeyCode; this.nShiftState = nShiftState; }
    }

    public class _WMPOCXEvents_KeyUpEvent
    {
        public short nKeyCode;
        public short nShiftState;
        public _WMPOCXEvents_KeyUpEvent(short nKeyCode, short nShiftState) { this.nKeyCode = nKeyCode; this.nShiftState = nShiftState; }
    }

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Controls controls;
        private readonly Settings playerSettings = new Settings();
        private readonly Playlist playlist = new Playlist();
        private Media media;
        private WMPPlayState state = WMPPlayState.wmppsUndefined;

        public AxWindowsMediaPlayer()
        {
            controls = new Controls(this);
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_ClickEventHandler ClickEvent;
        public event _WMPOCXEvents_MouseDownEventHandler MouseDownEvent;
        public event _WMPOCXEvents_MouseUpEventHandler MouseUpEvent;
        public event _WMPOCXEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _WMPOCXEvents_KeyDownEventHandler KeyDownEvent;
        public event _WMPOCXEvents_KeyUpEventHandler KeyUpEvent;

        /// <summary>
        /// OcxState is only stored here, whereas the real wrapper loads the control's saved
        /// properties from it.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public bool fullScreen { get; set; }
        public bool Ctlenabled { get; set; }
        public string uiMode { get; set; }
        public bool windowlessVideo { get; set; }
        public bool enableContextMenu { get; set; }
        public bool stretchToFit { get; set; }

        /// <summary>
        /// The version of this stand-in, in the form of the player's version string.
        /// </summary>
        public string versionInfo
        {
            get { return typeof(AxWindowsMediaPlayer).Assembly.GetName().Version.ToString(); }
        }

        public IWMPControls Ctlcontrols { get { return controls; } }
        public IWMPSettings settings { get { return playerSettings; } }
        public IWMPMedia currentMedia { get { return media; } }
        public IWMPPlaylist currentPlaylist { get { return playlist; } }
        public WMPPlayState playState { get { return state; } }

        /// <summary>
        /// Opening a URL makes it the current media; it starts at once when autoStart is on.
        /// </summary>
        public string URL
        {
            get { return media == null ? "" : media.sourceURL; }
            // Each state change is raised synchronously inside this setter, before it returns. The
            // real control opens the media in the background and raises PlayStateChange later.
            set
            {
                media = new Media(value);
                playlist.Items.Clear();
                playlist.Items.Add(media);
                controls.position = 0;
                SetState(WMPPlayState.wmppsTransitioning);
                SetState(WMPPlayState.wmppsReady);
                if (playerSettings.autoStart)
                    controls.play();
            }
        }

        public void close()
        {
            media = null;
            controls.position = 0;
            SetState(WMPPlayState.wmppsUndefined);
        }

        public void BeginInit()
        {
            // The stand-in has no setting that must wait for the end of initialization.
        }

        public void EndInit()
        {
            // Nothing was held back by BeginInit.
        }

        internal bool HasMedia { get { return media != null; } }

        internal void SetState(WMPPlayState newState)
        {
            state = newState;
            if (PlayStateChange != null)
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            MouseEventArgs m = e as MouseEventArgs;
            if (ClickEvent != null)
                ClickEvent(this, new _WMPOCXEvents_ClickEvent(Button(m), ShiftState(), m == null ? 0 : m.X, m == null ? 0 : m.Y));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (MouseDownEvent != null)
                MouseDownEvent(this, new _WMPOCXEvents_MouseDownEvent(Button(e), ShiftState(), e.X, e.Y));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (MouseUpEvent != null)
                MouseUpEvent(this, new _WMPOCXEvents_MouseUpEvent(Button(e), ShiftState(), e.X, e.Y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null)
                MouseMoveEvent(this, new _WMPOCXEvents_MouseMoveEvent(Button(e), ShiftState(), e.X, e.Y));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (KeyDownEvent != null)
                KeyDownEvent(this, new _WMPOCXEvents_KeyDownEvent((short)e.KeyCode, ShiftState()));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (KeyUpEvent != null)
                KeyUpEvent(this, new _WMPOCXEvents_KeyUpEvent((short)e.KeyCode, ShiftState()));
        }

        // The control's button numbers: 1 left, 2 right, 4 middle.
        private static short Button(MouseEventArgs e)
        {
            if (e == null)
                return 0;
            return (short)((e.Button == MouseButtons.Left ? 1 : 0) | (e.Button == MouseButtons.Right ? 2 : 0) | (e.Button == MouseButtons.Middle ? 4 : 0));
        }

        // The control's shift state: 1 Shift, 2 Ctrl, 4 Alt.
        private static short ShiftState()
        {
            Keys keys = Control.ModifierKeys;
            return (short)(((keys & Keys.Shift) != 0 ? 1 : 0) | ((keys & Keys.Control) != 0 ? 2 : 0) | ((keys & Keys.Alt) != 0 ? 4 : 0));
        }

        private class Controls : IWMPControls
        {
            private readonly AxWindowsMediaPlayer player;
            internal double position;

            public Controls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            /// <summary>
            /// The position changes only when it is set or reset by stop, previous, close or a new
            /// URL. It does not advance while playing, as the real control's position does.
            /// </summary>
            public double currentPosition
            {
                get { return position; }
                set { position = Math.Max(0, value); }
            }

            /// <summary>
            /// bstrItem is ignored, so any item counts as available whenever media is loaded. The
            /// real control answers for each item according to its play state.
            /// </summary>
            public bool get_isAvailable(string bstrItem)
            {
                return player.HasMedia;
            }

            public void play() { Move(WMPPlayState.wmppsPlaying); }
            public void pause() { Move(WMPPlayState.wmppsPaused); }
            public void fastForward() { Move(WMPPlayState.wmppsScanForward); }
            public void fastReverse() { Move(WMPPlayState.wmppsScanReverse); }

            public void stop()
            {
                position = 0;
                Move(WMPPlayState.wmppsStopped);
            }

            // The playlist holds one item: previous starts it again, next ends it.
            public void previous()
            {
                position = 0;
            }

            public void next()
            {
                Move(WMPPlayState.wmppsMediaEnded);
            }

            private void Move(WMPPlayState state)
            {
                if (player.HasMedia)
                    player.SetState(state);
            }
        }

        private class Settings : IWMPSettings
        {
            private readonly Dictionary<string, bool> modes = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            private int volumeValue = 50;

            public Settings()
            {
                rate = 1.0;
                autoStart = true;
            }

            public bool mute { get; set; }
            public double rate { get; set; }
            public bool autoStart { get; set; }

            public int volume
            {
                get { return volumeValue; }
                set { volumeValue = Math.Max(0, Math.Min(100, value)); }
            }

            public bool getMode(string bstrMode)
            {
                bool value;
                return modes.TryGetValue(bstrMode, out value) && value;
            }

            public void setMode(string bstrMode, bool varfMode)
            {
                modes[bstrMode] = varfMode;
            }
        }

        private class Media : IWMPMedia
        {
            public Media(string url)
            {
                sourceURL = url;
            }

            public string sourceURL { get; private set; }

            /// <summary>
            /// The stand-in decodes nothing, so the length is not known.
            /// </summary>
            public double duration { get { return 0; } }
        }

        private class Playlist : IWMPPlaylist
        {
            internal readonly List<Media> Items = new List<Media>();

            public void clear()
            {
                Items.Clear();
            }
        }
    }
}
