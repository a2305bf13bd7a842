using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// One task of a plugin, as its plugin's XAML declares it: its key, the category and
    /// sub-category it is listed under and the type of its task UI.
    /// </summary>
    public class Task
    {
        public string Key { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// "Dialogs" marks a task that the host shows as a modal dialog.
        /// </summary>
        public string SubCategoryKey { get; set; }

        /// <summary>
        /// The TaskUI subclass that PluginMgr.SelectTask creates for the task.
        /// </summary>
        public Type TaskUIType { get; set; }

        /// <summary>
        /// The assembly that implements the task's UI.
        /// </summary>
        public Assembly ClassAssembly
        {
            get { return TaskUIType.Assembly; }
        }

        // The task's UI once SelectTask has created it; a task has one UI for the whole run.
        internal TaskUI TaskUI { get; set; }
    }

    /// <summary>
    /// A task whose UI shows content in the main window.
    /// </summary>
    public class ContentTask : Task
    {
    }

    /// <summary>
    /// A content task whose UI is embedded in the main window's task area.
    /// </summary>
    public class EmbeddedTask : ContentTask
    {
    }

    /// <summary>
    /// Tasks by position, or by key (null for an unknown key).
    /// </summary>
    public class Tasks : List<Task>
    {
        public Task this[string key]
        {
            get { return Find(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class Category
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Categories by name; a name not seen before gets its entry on first use, so the host can
    /// label a category before the plugins that fill it are loaded.
    /// </summary>
    public class Categories : List<Category>
    {
        public Category this[string name]
        {
            get { return Publish(name); }
        }

        internal Category Publish(string name)
        {
            Category category = Find(c => c.Name == name);
            if (category == null)
            {
                category = new Category { Name = name, DisplayName = name };
                Add(category);
            }
            return category;
        }
    }

    public enum StartupKind
    {
        Essentials,
        PostLaunch,
    }

    public enum TaskUIDeactivateReason
    {
        Other,
        SwitchingToDialog,
        OtherAppDlg,
    }
}
