using System.Windows.Forms;
using AxWMPLib;

namespace Welrano.RCPlugin.WMP
{
    class WMPPlayer : IPlayer
    {
         #region ====成员变量====

        private AxWMPLib.AxWindowsMediaPlayer _player;
        private IPlayerSettings _settings;
        private AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler _playStateChange;

        #endregion 

        #region ====构造函数====

        public WMPPlayer()
            :this(null)
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public WMPPlayer(AxWMPLib.AxWindowsMediaPlayer player)
        {
            if (player != null)
            {
                _player = player;

                _settings = new PlayerSettings(_player);

                register_event();
            }
        }

        #endregion 

        #region ====IPlayer成员====

         /// <summary>
        /// play state changed event
        /// </summary>
        public event PlayStateChangedEventHandler PlayStateChanged;

        /// <summary>
        /// Called from both the constructor and attachWMP; the handler is kept so that attachWMP
        /// can remove it from a control it replaces.
        /// </summary>
        void register_event()
        {
            _playStateChange = (o, e) =>//对事件进行封装
            {
                 PlayStateChangedEventArgs args = new PlayStateChangedEventArgs(e.newState);
                // Leaves full screen when playback stops so the user is not left on a blank
                // full-screen surface.
                if (args.theState == eWMP_PlayState.wmppsStopped && _settings.isFullScreen())
                    _settings.setToNormal();
                // Copied to a local so a subscriber removed between the check and the call cannot
                // cause a null call.
                PlayStateChangedEventHandler handler = PlayStateChanged;
                if (handler != null)
                    handler(o, args);
            };
            _player.PlayStateChange += _playStateChange;
        }
         /// <summary>
        /// 关闭
        /// </summary>
        public void close()
        {
            if (_player != null)
            {
                _player.close();
            }
        }
        /// <summary>
        /// 播放
        /// </summary>
        public void play()
        {
            if (_player != null)
            {
                _player.Ctlcontrols.play();
            }
        }
        /// <summary>
        /// 暂停
        /// </summary>
        public void pause()
        {
            if (_player != null)
            {
                _player.Ctlcontrols.pause();
            }
        }
        /// <summary>
        /// 停止
        /// </summary>
        public void stop()
        {
            if (_player != null)
            {
                _player.Ctlcontrols.stop();
            }
        }
        /// <summary>
        /// 清空播放列表
        /// </summary>
        public void clear_currentPlaylist()
        {
            if (_player != null)
            {
                _player.currentPlaylist.clear();
            }
        }
        /// <summary>
        /// 下一首
        /// </summary>
        public void next()
        {
            if (_player != null)
            {
                _player.Ctlcontrols.next();
            }
        }
        /// <summary>
        /// 上一首
        /// </summary>
        public void prev()
        {
            if (_player != null)
            {
                _player.Ctlcontrols.previous();
            }
        }
        /// <summary>
        /// 快进
        /// </summary>
        public void fastforward()
        {
            if (_player != null)
            {
                    _player.Ctlcontrols.fastForward();
            }
        }
        /// <summary>
        /// 快退
        /// </summary>
        public void fastrewind()
        {
            if (_player != null)
            {
                    _player.Ctlcontrols.fastReverse();
                
            }
        }
        /// <summary>
        /// 取消静音
        /// </summary>
        public void mute_off()
        {
            if (_player != null)
            {
                _player.settings.mute = false;
            }
        }
        /// <summary>
        /// 静音
        /// </summary>
        public void mute_on()
        {
            if (_player != null)
            {
                _player.settings.mute = true;
            }
        }
        /// <summary>
        /// Unlike most members, this and the properties below do not check _player and throw
        /// NullReferenceException when no control is attached.
        /// </summary>
        public bool getMute()
        {
            return _player.settings.mute;
        }
        /// <summary>
        /// 提高音量
        /// </summary>
        /// <param name="value">value:音量值1-100之间</param>
        public void volume_increase(int value)
        {
            if (_player != null)
            {
                // No clamping here; the result relies on the control to keep volume within its 0
                // to 100 range.
                _player.settings.volume = _player.settings.volume + value;
            }
        }
        /// <summary>
        /// 降低音量
        /// </summary>
        /// <param name="value">value:音量值1-100之间</param>
        public void volume_decrease(int value)
        {
            if (_player != null)
            {
                _player.settings.volume = _player.settings.volume - value;
            }
        }
        /// <summary>
        /// 得到音量值
        /// </summary>
        /// <returns></returns>
        public int getVolume()
        {
            if (_player != null)
            {
                return _player.settings.volume;
            }
            return 0;
        }
        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="value"></param>
        public void setVolume(int value)
        {
            if (_player != null)
            {
                _player.settings.volume = value;
            }
        }


        public bool LoopMode
        {
            get { return _player.settings.getMode("loop"); }
            set { _player.settings.setMode("loop", value);  }
        }

        /// <summary>
        /// 打开视频
        /// </summary>
        /// <param name="strUrl"></param>
        public void open(string strUrl)
        {
            if (_player != null)
            {
                // Leaves full screen before loading a new URL, so each new video starts in normal
                // mode.
                _settings.EnterNormalMode();
                _player.URL = strUrl;
            }

        }

        public double CurrentDuration
        {
            get {
                // No loaded media reports a duration of 0.
                if (_player.currentMedia == null)
                    return 0;

                return _player.currentMedia.duration; 
            }
        }
        public double CurrentPosition
        {
            get { return _player.Ctlcontrols.currentPosition; }
            set { _player.Ctlcontrols.currentPosition = value; }
        }

        public string SourceURL
        {
            get
            {
                if (_player.currentMedia == null)
                    return "";

                return _player.currentMedia.sourceURL;
            }
        }

        public bool ChangePositionAllowed
        {
            // Callers should check this before setting CurrentPosition, since some media cannot
            // seek.
            get { return _player.Ctlcontrols.get_isAvailable("currentPosition"); }
        }

        #endregion

        #region ====播放器设置====
        /// <summary>
        /// 获取播放器的settings
        /// </summary>
        public IPlayerSettings getSettings()
        {
            return _settings;
        }
        public double rate
        {
            get { return _player.settings.rate; }
            set { _player.settings.rate = value; }
        }

        #endregion

        public eWMP_PlayState playState
        {
            get { return (eWMP_PlayState)_player.playState; }
        }

        /// <summary>
        /// 添加命令，重新设置播放器
        /// </summary>
        /// <param name="player"></param>
        public void attachWMP(AxWMPLib.AxWindowsMediaPlayer player)
        {
            // The control already attached keeps its one handler.
            if (player == _player)
                return;
            // Passing null detaches the control; a replaced control no longer raises events here.
            if (_player != null)
                _player.PlayStateChange -= _playStateChange;
            _player = player;
         
            if (_player != null)
            {
                // Settings are created for each control attached, so they act on the control in use.
                //settings init
                _settings = new PlayerSettings(_player);
                register_event();
            }
        }
    }
}
