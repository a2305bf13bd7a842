/*
 * Declares UI contracts: a set of play and pause button modes, a configurable message box, a check
 * box and a tooltip toggle.
 */
using System;
using Welrano.RCPlugin.WMP;
using System.Windows.Forms;
using WMPLib;

namespace Welrano.RxUI
{
    public enum PlayPauseMode { playMode, pauseMode, muteMode, playEnableMode }
    public interface IMessageBoxDialog
    {
        string Title { set; }
        string MessageText { set; }
        string OkButtonText { set; }
        string CancelButtonText { set; }
        /// <summary>
        /// Title, texts and ShowCancelButton are write-only, so set them before calling
        /// ShowMessageBox, since nothing can read them back.
        /// </summary>
        Boolean ShowMessageBox();
        Boolean ShowCancelButton { set; }
    }
    public interface ICheckBox
    {
        Boolean ShowCheckBox { set; }
        string CheckBoxText { set; }
        Boolean isChecked { set; get; }
    }
    public interface IRxTooltip
    {
        void ShowTooltip(Boolean bShow);
    }
}
