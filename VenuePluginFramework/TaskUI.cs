using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// The UI of a task. PluginMgr.SelectTask creates it and the host shows it.
    /// </summary>
    public class TaskUI : UserControl
    {
        // The task whose UI PluginMgr.SelectTask is creating, so that the UI's own constructor
        // already finds its TaskInfo.
        [System.ThreadStatic]
        internal static Task creating;

        public TaskUI()
        {
            TaskInfo = creating;
        }

        public Task TaskInfo { get; internal set; }
    }

    /// <summary>
    /// The task UIs that are selected, in the order they were selected.
    /// </summary>
    public class TaskUIs : ObservableCollection<TaskUI>
    {
        /// <summary>
        /// The active UI of a task, or null.
        /// </summary>
        public TaskUI Find(Task task)
        {
            return this.FirstOrDefault(ui => task != null && ui.TaskInfo == task);
        }
    }
}
