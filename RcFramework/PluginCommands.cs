using System.Windows.Input;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// The routed commands between the host and the task UIs. A command reaches a binding only
    /// as the same object, so each name that the host or a plugin uses for one command stands for
    /// one RoutedCommand. The host asks the task UIs to save their state on closing with
    /// ApplicationCommands.SaveAs (a CancelEventArgs as parameter) and tells them it closed with
    /// ApplicationCommands.Close: Closing and Closed are those commands.
    /// </summary>
    public static class PluginCommands
    {
        public static readonly RoutedCommand ActivateCommand = new RoutedCommand("Activate", typeof(PluginCommands));
        public static readonly RoutedCommand Activate = ActivateCommand;

        public static readonly RoutedCommand DeactivateCommand = new RoutedCommand("Deactivate", typeof(PluginCommands));
        public static readonly RoutedCommand Deactivate = DeactivateCommand;

        public static readonly RoutedCommand BackCommand = new RoutedCommand("Back", typeof(PluginCommands));
        public static readonly RoutedCommand Back = BackCommand;

        public static readonly RoutedCommand ClosingCommand = ApplicationCommands.SaveAs;
        public static readonly RoutedCommand Closing = ClosingCommand;

        public static readonly RoutedCommand ClosedCommand = ApplicationCommands.Close;
        public static readonly RoutedCommand Closed = ClosedCommand;

        public static readonly RoutedCommand FlickCommand = new RoutedCommand("Flick", typeof(PluginCommands));
        public static readonly RoutedCommand Flick = FlickCommand;
        public static readonly RoutedCommand TaskFlickCommand = FlickCommand;

        public static readonly RoutedCommand SelectMovieCommand = new RoutedCommand("SelectMovie", typeof(PluginCommands));
        public static readonly RoutedCommand SelectMovie = SelectMovieCommand;

        public static readonly RoutedCommand QueryRecommendCommand = new RoutedCommand("QueryRecommend", typeof(PluginCommands));
        public static readonly RoutedCommand QueryRecommendationCommand = QueryRecommendCommand;

        public static readonly RoutedCommand Play = new RoutedCommand("Play", typeof(PluginCommands));
        public static readonly RoutedCommand LaunchToPlay = Play;

        public static readonly RoutedCommand HomeCommand = new RoutedCommand("Home", typeof(PluginCommands));
        public static readonly RoutedCommand Refresh = new RoutedCommand("Refresh", typeof(PluginCommands));
        public static readonly RoutedCommand ChangeBackVisibilityCommand = new RoutedCommand("ChangeBackVisibility", typeof(PluginCommands));
        public static readonly RoutedCommand FullScreenOrNormalModeCommand = new RoutedCommand("FullScreenOrNormalMode", typeof(PluginCommands));
        public static readonly RoutedCommand SettingsCommand = new RoutedCommand("Settings", typeof(PluginCommands));
        public static readonly RoutedCommand CurrentInfoViewChangedCommand = new RoutedCommand("CurrentInfoViewChanged", typeof(PluginCommands));
        public static readonly RoutedCommand TutorialCommand = new RoutedCommand("Tutorial", typeof(PluginCommands));
        public static readonly RoutedCommand ShowDialogCommand = new RoutedCommand("ShowDialog", typeof(PluginCommands));
        public static readonly RoutedCommand HideDialogCommand = new RoutedCommand("HideDialog", typeof(PluginCommands));
        public static readonly RoutedCommand DownloadAndBurn = new RoutedCommand("DownloadAndBurn", typeof(PluginCommands));
        public static readonly RoutedCommand GestureCommand = new RoutedCommand("Gesture", typeof(PluginCommands));
    }

    public static class FlickCommands
    {
        public static readonly RoutedCommand Flick = PluginCommands.FlickCommand;
    }
}
