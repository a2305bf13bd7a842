/*
 * Provides a journal entry that sends the user back to another plugin task.
 * cmdSelectMovie_Executed attaches Navigated to the frame before opening a detail page. On the
 * next navigation the state detaches itself and adds itself as a back entry. When WPF later
 * replays that entry, Replay steps the frame back once more and selects the stored task.
 */
using Welrano.PluginFramework;
using System;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Welrano.RCPlugin.Venue
{
    [global::System.Serializable()]
    public class ReturnTaskState : CustomContentState
    {
        string _taskId;
        public ReturnTaskState(string taskId)
        {
            _taskId = taskId;
        }

        public override string JournalEntryName
        {
            get
            {
                // The task is looked up on every read, so the entry name follows the task's
                // current DisplayName.
                Task returnTask = PluginMgr.Current.TaskList[_taskId];
                return returnTask.DisplayName;
            }
        }

        public override void Replay(NavigationService navigationService, NavigationMode mode)
        {
            if (navigationService.CanGoBack)
            {
                navigationService.GoBack();
            }
            Task returnTask = PluginMgr.Current.TaskList[_taskId];
            PluginMgr.Current.SelectTask(returnTask);
        }

        public void Navigated(object sender, NavigationEventArgs e)
        {
            Frame frame = sender as Frame;
            frame.Navigated -= this.Navigated;
            frame.AddBackEntry(this);
        }
    }
}
