using System.Windows.Input;
using Welrano.PluginFramework;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// The base of the task UIs of this program.
    /// </summary>
    public class RcTaskUI : TaskUI
    {
        public static readonly RoutedCommand ActivateCommand = PluginCommands.ActivateCommand;

        public static readonly RoutedCommand DeactivateCommand = PluginCommands.DeactivateCommand;
    }
}
