/*
 * Shows a detail panel for one video: its metadata as the data context, a Watch button that starts
 * playback, and a list of recommended titles. Show fills the panel, reveals it, turns on the main
 * window's back control, selects the store task and sends it a recommendation query that fills
 * this control's RecommendedMovies collection; Close reverses the visibility steps and raises
 * Closed. Pressing and dragging with the left button over the info panel scrolls it, and choosing
 * a recommendation jumps to that title's purchase page.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using ValletraCentralFx.Framework;

namespace Welrano.RCPlugin.Venue
{
    public partial class Synopsis : UserControl
    {
        public static RoutedCommand SelectCmd = new RoutedCommand();

        static DependencyProperty SynopsisInfoProperty = DependencyProperty.Register("SynopsisInfo", typeof(VideoMetas), typeof(Synopsis), new PropertyMetadata());
        static DependencyProperty TargetVideoProperty = DependencyProperty.Register("TargetVideo", typeof(Video), typeof(Synopsis), new PropertyMetadata());

        /// <summary>
        /// A default value in property metadata is one instance shared by every Synopsis, so the
        /// constructor assigns each control its own collection.
        /// </summary>
        public static readonly DependencyProperty RecommendedMoviesProperty = DependencyProperty.Register("RecommendedMovies", typeof(ObservableCollection<RecommendedMovieInfo>),
                            typeof(Synopsis), new UIPropertyMetadata(new ObservableCollection<RecommendedMovieInfo>()));
                            
	    /// <summary>
	    /// Raised with a null sender each time Close runs.
	    /// </summary>
	    public event EventHandler Closed;

        private VideoMetas SynopsisInfo
        {
            get
            {
                return (VideoMetas)GetValue(SynopsisInfoProperty);
            }
            set
            {
                SetValue(SynopsisInfoProperty, value);
            }
        }

        public Video TargetVideo
        {
            get
            {
                return (Video)GetValue(TargetVideoProperty);
            }
            set
            {
                SetValue(TargetVideoProperty, value);
            }
        }

        public ObservableCollection<RecommendedMovieInfo> RecommendedMovies
        {
            get { return (ObservableCollection<RecommendedMovieInfo>)GetValue(RecommendedMoviesProperty); }
            set { SetValue(RecommendedMoviesProperty, value); }
        }

        public Synopsis()
        {
            // Set before InitializeComponent so bindings created from markup see this instance's
            // own collection.
            this.RecommendedMovies = new ObservableCollection<RecommendedMovieInfo>();
            InitializeComponent();
        }

        public void Show(Video v)
        {
            this.TargetVideo = v;
            this.SynopsisInfo = this.TargetVideo.GetMetas();
            // The title's texts and box art are bound to the metadata.
            this.LayoutRoot.DataContext = this.SynopsisInfo;
            // Old recommendations are cleared before the new query, so entries from a previous
            // video are not shown.
            this.RecommendedMovies.Clear();
            this.Visibility = Visibility.Visible;
            PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Visible), Application.Current.MainWindow);

            // Focus returns false when the button can't take focus yet; the handler then waits
            // until it becomes visible.
            if (_WatchButton.Visibility == Visibility.Visible && !_WatchButton.Focus())
            {
                _WatchButton.IsVisibleChanged += new DependencyPropertyChangedEventHandler(_WatchButton_IsVisibleChanged);
            }

            // Key of the task in the plugin manager's task list; if no task is registered under
            // it, an error is logged and no recommendation query is sent.
            String storeUI_TaskGUID = "C4ABD52B-DF87-46d4-823F-3CC79D56DBC1";
            Welrano.PluginFramework.Task task = Welrano.PluginFramework.PluginMgr.Current.TaskList[storeUI_TaskGUID];
            if (task == null)
            {
                Framework.UTrace.TraceOut.Error("Store is missing");
                return;
            }
            // Set before SelectTask so the flag is already in place when the task is selected.
            Application.Current.Properties["ShowTaskUIOnSelected"] = false;
            Welrano.PluginFramework.TaskUI taskUI = Welrano.PluginFramework.PluginMgr.Current.SelectTask(task);

            QueryRecommendArgs args = new QueryRecommendArgs();
            args.HostMovieId = TargetVideo.TitleID;
            // The query gets this control's own collection, so whatever the command adds appears
            // in the bound RecommendedMovies.
            args.Recommendations = this.RecommendedMovies;
            PluginCommands.QueryRecommendationCommand.Execute(args, taskUI);
        }

        public void Close()
        {
            this.Visibility = Visibility.Collapsed;
            PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Collapsed), Application.Current.MainWindow);
            OnClosed();
        }

        private void OnClosed()
        {
            if (Closed != null)
            {
                Closed(null, new EventArgs());
            }
        }

        private void WatchButton_Click(object sender, RoutedEventArgs e)
        {
            // enter the player
            this.Close();
            // Close runs first, so the panel and back control are hidden before playback starts.
            MMTaskUI taskUI = MMTaskUI.GetTaskUI() as MMTaskUI;
            taskUI.OnPlay(null, null);
        }

        void cmdSelect_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            RecommendedMovieInfo info = e.Parameter as RecommendedMovieInfo;          
            // Selecting a recommendation opens that title's page for purchase.
            MMTaskUI.JumpToMoviePage(info.TitleId, MovieOperation.Purchase);
        }

        void _WatchButton_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_WatchButton.IsVisible)
            {
                _WatchButton.Focus();
            }
            // Unsubscribes after the first visibility change, visible or not; a new delegate for
            // the same method and target removes the one added in Show.
            _WatchButton.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(_WatchButton_IsVisibleChanged);
        }

        private void SynopsisInfoPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Records the starting point of a left-button drag.
                _previousLoc = e.GetPosition(this);
            }
        }

        private void SynopsisInfoPanel_MouseEnter(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Entering with the button already down resets the anchor so the first move
                // doesn't jump by the distance travelled outside the panel.
                _previousLoc = e.GetPosition(this);
            }
        }

        private void SynopsisInfoPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point p = e.GetPosition(this);
                // Moving the pointer up scrolls down by the same amount: offset 100, previous Y
                // 200 and current Y 180 give 100 - 180 + 200 = 120. The result is clamped to
                // 0..ScrollableHeight.
                double offset = _ScrollViewer.VerticalOffset - p.Y + _previousLoc.Y;
                if (offset > _ScrollViewer.ScrollableHeight)
                {
                    offset = _ScrollViewer.ScrollableHeight;
                }
                if (offset < 0)
                {
                    offset = 0;
                }
                _ScrollViewer.ScrollToVerticalOffset(offset);
                // The anchor moves to the current point so each move adds only its own delta.
                _previousLoc = p;
            }
        }

        private Point _previousLoc;
    }
}
