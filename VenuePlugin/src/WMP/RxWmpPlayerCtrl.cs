/*
 * Hosts a Windows Media Player ActiveX control inside a WinForms UserControl and puts that control
 * into a WindowsFormsHost so WPF layouts can place it. The constructor builds the layout, then
 * wraps the player in a WMPPlayer exposed as rxPlayer and creates the host returned by
 * getFormHost.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using AxWMPLib;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Integration;

namespace Welrano.RCPlugin.WMP
{
    /// <summary>
    /// RCPlayer control that wraps a WMP ActiveX control.  Allows you to use the entire set of WMP controls or create you own controls from scratch.
    /// </summary>
    public class RxWmpPlayerCtrl : UserControl
    {
        private IContainer components;
        private AxWindowsMediaPlayer _player;
        private WindowsFormsHost _host;
        private IPlayer _theWrapper;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RxWmpPlayerCtrl));
            this._player = new AxWMPLib.AxWindowsMediaPlayer();
            ((System.ComponentModel.ISupportInitialize)(this._player)).BeginInit();
            this.SuspendLayout();
            // 
            // _player
            // 
            this._player.ContextMenu = null;
            this._player.Dock = System.Windows.Forms.DockStyle.Fill;
            this._player.Enabled = true;
            this._player.Location = new System.Drawing.Point(0, 0);
            this._player.Name = "_player";
            this._player.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_player.OcxState")));
            this._player.Size = new System.Drawing.Size(150, 150);
            this._player.TabStop = false;
            // 
            // RxWmpPlayerCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._player);
            this.Name = "RxWmpPlayerCtrl";
            ((System.ComponentModel.ISupportInitialize)(this._player)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Default ctor.
        /// </summary>
        public RxWmpPlayerCtrl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since _player is null until then.
            _theWrapper = new WMPPlayer(_player);
            _host = new WindowsFormsHost();
            // Not focusable, so WPF keyboard focus does not move into the host.
            _host.Focusable = false;
            _host.Child = this;
        }

        public IntPtr PlayerHandle
        {
            // Reading Handle creates the player's native window if it does not exist yet.
            get { return this._player.Handle; }
        }

        public WindowsFormsHost getFormHost()
        {
            return _host;
        }

        /// <summary>
        /// Gets the rc player interface.
        /// </summary>
        public IPlayer rxPlayer
        {
            get { return _theWrapper; }
        }
    }
}
