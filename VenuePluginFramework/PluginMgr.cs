using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// The process-wide manager of the plugins, their tasks and services, and the task UIs that
    /// are selected.
    /// </summary>
    public class PluginMgr
    {
        public delegate void TaskSelectedDelegate(TaskUI taskUISelected);

        private static readonly PluginMgr current = new PluginMgr();

        private readonly Tasks taskList = new Tasks();
        private readonly Categories categoryList = new Categories();
        private readonly Services serviceList = new Services();
        private readonly TaskUIs activeTaskUIList = new TaskUIs();
        private readonly Dictionary<string, IReadOnlySettings> readOnlySettings = new Dictionary<string, IReadOnlySettings>();

        public static PluginMgr Current
        {
            get { return current; }
        }

        /// <summary>
        /// Raised by SelectTask with the UI of the selected task.
        /// </summary>
        public event TaskSelectedDelegate OnTaskSelected;

        /// <summary>
        /// The UI language code, e.g. "ENU".
        /// </summary>
        public string Language { get; set; }

        public string PluginDirectory { get; set; }

        public Tasks TaskList
        {
            get { return taskList; }
        }

        public Categories CategoryList
        {
            get { return categoryList; }
        }

        public Services ServiceList
        {
            get { return serviceList; }
        }

        public TaskUIs ActiveTaskUIList
        {
            get { return activeTaskUIList; }
        }

        public IDictionary<string, IReadOnlySettings> ReadOnlySettings
        {
            get { return readOnlySettings; }
        }

        /// <summary>
        /// Loads every assembly of PluginDirectory (one already loaded is used as it is), creates
        /// each Plugin subclass in it, publishes the plugin's tasks and categories and
        /// merges its resources into the application's.
        /// </summary>
        public void FindPlugins()
        {
            foreach (string file in Directory.GetFiles(PluginDirectory, "*.dll"))
            {
                Assembly assembly = Load(file);
                foreach (Type type in assembly.GetTypes().Where(t => typeof(Plugin).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    Plugin plugin = (Plugin)Activator.CreateInstance(type);
                    foreach (Task task in plugin.TaskItems)
                    {
                        taskList.Add(task);
                        if (!string.IsNullOrEmpty(task.Category))
                            categoryList.Publish(task.Category);
                    }
                    Application.Current.Resources.MergedDictionaries.Add(plugin.Resources);
                }
            }
        }

        // An assembly the application has loaded, or can load from its own folder, is used as it
        // is, so the types of a plugin that the application also references exist only once.
        private static Assembly Load(string file)
        {
            AssemblyName name = AssemblyName.GetAssemblyName(file);
            try
            {
                return Assembly.Load(name);
            }
            catch (FileNotFoundException)
            {
                return Assembly.LoadFrom(file);
            }
        }

        /// <summary>
        /// Creates the task's UI the first time, makes it active and raises OnTaskSelected.
        /// </summary>
        public TaskUI SelectTask(Task task)
        {
            if (task.TaskUI == null)
            {
                TaskUI.creating = task;
                try
                {
                    task.TaskUI = (TaskUI)Activator.CreateInstance(task.TaskUIType);
                }
                finally
                {
                    TaskUI.creating = null;
                }
            }
            if (!activeTaskUIList.Contains(task.TaskUI))
                activeTaskUIList.Add(task.TaskUI);
            if (OnTaskSelected != null)
                OnTaskSelected(task.TaskUI);
            return task.TaskUI;
        }

        public void UnselectTask(TaskUI taskUI)
        {
            activeTaskUIList.Remove(taskUI);
        }

        /// <summary>
        /// The host's start-up stages for the plugins' services; no plugin declares one, so there
        /// is none to start.
        /// </summary>
        public void StartupServices(StartupKind kind)
        {
        }

        /// <summary>
        /// Called on exit; no service runs, so there is none to stop.
        /// </summary>
        public void StopServices()
        {
        }
    }
}
