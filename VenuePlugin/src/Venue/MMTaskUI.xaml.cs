/*
 * Runs a library page that lists the user's videos in a carousel-backed list and acts on the title
 * chosen there. A CollectionViewSource over a Videos collection carries one filter and one sort.
 * SortMoviesByPreference rebuilds both for the saved mode and keeps the sort combo in step, while
 * a search temporarily replaces the filter. Play, delete, download, sync and detail actions all
 * work on CurrentVideo, which follows the list selection, and they reach the store, player and
 * sign-in tasks through PluginMgr by key. Closing asks for confirmation while a sync, download or
 * playback is running, and records a close in progress in the ClosingInProcess application
 * property.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;


// This are components provided with the plugin framework
using Welrano.RCPlugin.WMP;
using Welrano.PluginFramework;
using Framework;
using SettingsAndPrefs;
using AlneVik;
using hp.PSG.UI.Controls;
using ValletraCentralFx.Framework;
using System.Diagnostics;
using UTrace = Framework.UTrace;


namespace Welrano.RCPlugin.Venue
{
    public partial class MMTaskUI : ValletraCentralFx.Framework.RcTaskUI
    {

        /// <summary>
        /// Message ids delivered with the control's MessageUpdate event.
        /// _CinemaNowControl_MessageUpdate reacts to the out-of-space, write-protected folder and
        /// no-folder error ids.
        /// </summary>
        private const int CN_INF_CONTENTDUPE = 101;
        private const int CN_ERR_OUTOFSPACE = 302;
        private const int CN_ERR_FOLDERWRITEPROTECTED = 313;
        private const int CN_ERR_NOFOLDER = 308;

        /// <summary>
        /// Keys looked up in PluginMgr.Current.TaskList. The store key reaches the store task for
        /// movie pages and browsing, the player key the playback task, and the sign-in key the
        /// sign-in page.
        /// </summary>
        private const string venueLibraryKey = "9F7A02A8-293D-428d-B24C-D57C3AFBB2D1";
        private const string venueStoreKey = "C4ABD52B-DF87-46d4-823F-3CC79D56DBC1";
        private const string venuePlayerKey = "73F095FE-9A44-4c6a-837F-BAFB27F1070B";
        private const string venueSignInKey = "F7C54879-D094-4679-B46A-2082E8ED1D2E";

        /// <summary>
        /// OnPlay compares the result code from GetLicense with this value, and only this code
        /// leads to the broken-connection dialog that offers a retry. The unchecked cast is needed
        /// because the hexadecimal literal is above Int32.MaxValue as an unsigned constant, so it
        /// must be reinterpreted as a negative Int32.
        /// </summary>
        private const Int32 INET_E_RESOURCE_NOT_FOUND = unchecked((Int32)0x800C2EFD);  

        /// <summary>
        /// Values of the lType argument of MessageUpdate. Only Error produces a dialog in
        /// _CinemaNowControl_MessageUpdate.
        /// </summary>
        private enum CN_Message_Type : int
        {
            Information = 1,
            Question = 2,
            Error = 3,
        }

        // Window
        private System.Windows.Window mainWindow;

        //  Data source
        private Videos videos;
        /// <summary>
        /// The list binds to this source's View, so the view's Filter and SortDescriptions decide
        /// what rows exist and in what order. Search, the sort combo and SortMoviesByPreference all
        /// write the same Filter, so the last writer wins.
        /// </summary>
        private CollectionViewSource movieList;
        /// <summary>
        /// Backing field of CurrentVideo. OnMovieItemSelected and PlaySelectedMovie set it, and the
        /// action handlers read it to know which title to act on.
        /// </summary>
        private Video currentVideo;
        // A Video instance which represents the selected item in the movie list.
        private Video CurrentVideo
        {
            get { return currentVideo; }
            set { currentVideo = value; }
        }

        /// <summary>
        /// The active list mode. The constructor seeds it from
        /// Preferences.CurrentPreferences.MovieListSortType, and _sort_SelectionChanged writes
        /// every change back there, so the mode survives a restart.
        /// </summary>
        private SettingsAndPrefs.EnumMovieListFilterType movieListFilterType = EnumMovieListFilterType.AllByName;
        /// <summary>
        /// Set by the constructor and cleared by the finalizer. GetTaskUI returns it and
        /// JumpToMoviePage reads its TaskInfo.Key, so both static methods depend on a page having
        /// been constructed; the last constructed page is the one they see.
        /// </summary>
        private static MMTaskUI theInstance;

        // Indicate if this window holds for a dialog to show.
        private bool _showingDialog;

        // Variable to store carousel control.
        private ValletraCentralFx.Framework.WelranoTouchScroller Carousel;

        // Used to preserve the PassID of video which we played for the last time.
        private int originPassID;

        // Events Handlers
        private void OnIsSignedInChanged(object o, Valletra.Venue.IsSignedInChangedEventArgs e)
        {
            // Once signed in, the sign-in link collapses and the empty-library panel switches to
            // its signed-in text. The handler uses neither argument's sender, so the constructor
            // can call it with null.
            this.SignInLink.Visibility = e.NewValue ? System.Windows.Visibility.Collapsed  : System.Windows.Visibility.Visible;
            this.LibraryIsEmpty.Text = e.NewValue ? (TryFindResource("Library.labelLibraryIsEmptySignedIn") as String) : (TryFindResource("Library.labelLibraryIsEmptyNotSignedIn") as String);
        }

        private void _CinemaNowControl_MessageUpdate(int lType, int lMsgId)
        {
            // BeginInvoke queues the work on this element's Dispatcher at SystemIdle priority, so
            // the dialogs run on the UI thread after all higher-priority work, and the raising
            // code returns without waiting for the user's answer.
            UTrace.TraceOut.Info("Receive CinemaNowControl Message: type = {0}, msgId = {1}", lType, lMsgId);       
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new System.Threading.SendOrPostCallback(delegate(object e)
            {
                if (lType == (int)CN_Message_Type.Error)
                {
                    if (lMsgId == CN_ERR_OUTOFSPACE)
                    {
                        // The disk shown is the root of the media folder from the settings, or the
                        // root of the system directory's drive when no folder is set. It stays
                        // empty when the settings fail to load. Doubled backslashes are collapsed
                        // before GetDirectoryRoot, so a stored D:\\Movies becomes D:\Movies and
                        // yields D:\.
                        string disk = "";
                        if (SettingsAndPrefs.CinemaNowSettings.Load())
                        {
                            disk = String.IsNullOrEmpty(SettingsAndPrefs.CinemaNowSettings.MediaLoc) ? System.IO.Directory.GetDirectoryRoot(Environment.SystemDirectory) : System.IO.Directory.GetDirectoryRoot(SettingsAndPrefs.CinemaNowSettings.MediaLoc.Replace(@"\\", @"\"));
                        }
                        // TryFindResource yields null for a missing key, and String.Format throws
                        // ArgumentNullException on a null format string.
                        string text = String.Format(TryFindResource("CheckDiskSpaceDlg.msgLowerSpace") as string, disk);
                        // disk (2 place holders)
                        text = String.Format(text, disk);

                        // A true result from ShowEx leads to ResumeDownload_Click with null
                        // arguments. That method checks the connection and the portable-sync state
                        // again before it restarts the download of CurrentVideo.
                        if (MessageBox.ShowEx(FindResource("DownloadMessages.msgDownloadErrorTitle") as string, true, FindResource("textCommon.btnTryAgain") as string,FindResource("textCommon.btnCancel") as string, false, true,
                                              TextFormatter.CreateBold(text),
                                              FindResource("CheckDiskSpaceDlg.msgOperationGuide2") as string))
                        {
                            ResumeDownload_Click(null, null);
                        }
                    }
                    else if (lMsgId == CN_ERR_FOLDERWRITEPROTECTED ||
                            lMsgId == CN_ERR_NOFOLDER)
                    {
                        string disk = "";
                        if (SettingsAndPrefs.CinemaNowSettings.Load())
                        {
                            // For a write-protected or missing folder, the full folder path is
                            // shown rather than its drive root. It falls back to the system
                            // directory when no media folder is set.
                            disk = String.IsNullOrEmpty(SettingsAndPrefs.CinemaNowSettings.MediaLoc) ? Environment.SystemDirectory : SettingsAndPrefs.CinemaNowSettings.MediaLoc.Replace(@"\\", @"\");
                        }
                        string text = String.Format(TryFindResource("DownloadDlg.FolderWriteProtectedHeader") as string, disk);
                        MessageBox.ShowEx(FindResource("DownloadDlg.Title") as string, FindResource("textCommon.btnOK") as string, TextFormatter.CreateBold(text), FindResource("DownloadDlg.FolderWriteProtectedBody") as string);
                    }
                }
                }), null);
        }
        #region Constructor and Deconstructor
        /// <summary>
        /// Builds the library view over a new Videos model, follows sign-in changes and the media
        /// manager's messages, restores the saved filter and loads the library.
        /// </summary>
        public MMTaskUI()
        {
            // Assigned before anything else, so GetTaskUI already returns this page while the rest
            // of the constructor runs.
            theInstance = this;
            InitializeComponent();
            // The language dictionary must be merged before BindNotices and OnIsSignedInChanged
            // look up their strings; otherwise those lookups would find only the default texts.
            DoLocalization();

            videos = new Videos();
            // Both handlers are attached before videos.Init runs, so the first load already
            // reaches movies_CollectionChanged and OnMoviesReady.
            videos.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(movies_CollectionChanged);
            videos.DataReady += new EventHandler(OnMoviesReady);
            movieList = new CollectionViewSource();
            movieList.Source = videos;
            // The ListBox shows the view rather than videos itself, so filters and sort
            // descriptions applied to movieList.View change what it displays.
            _MovieList.ItemsSource = movieList.View;
            BindNotices();

            Valletra.Venue.AuthenticationService.Instance.IsSignedInChanged += new Valletra.Venue.IsSignedInChangedEventHandler(OnIsSignedInChanged);
            // Called once by hand with the current IsSignedIn value, so the link and the
            // empty-library text are right before any change event arrives.
            OnIsSignedInChanged(null, new Valletra.Venue.IsSignedInChangedEventArgs(Valletra.Venue.AuthenticationService.Instance.IsSignedIn));
            SettingsAndPrefs.CinemaNowCtrl.Control.MessageUpdate += new _IEvbeTecCtrlEvents_MessageUpdateEventHandler(_CinemaNowControl_MessageUpdate);

            // The combo handler is attached before SortMoviesByPreference sets
            // _sort.SelectedIndex. That assignment raises _sort_SelectionChanged, which sorts
            // again only if the tag differs from movieListFilterType or the search item is still
            // visible.
            InitSort();
            movieListFilterType = Preferences.CurrentPreferences.MovieListSortType;
            // Loading comes before sorting so the saved mode's filter and sort apply to the loaded
            // titles and the first visible row can be selected.
            videos.Init();
            SortMoviesByPreference();
        }

        /// <summary>
        /// The search's "no result" notice shows while a search finds nothing; the empty-library
        /// panel while the library has no title and that notice is not shown.
        /// </summary>
        private void BindNotices()
        {
            MultiBinding noResult = new MultiBinding { Converter = new NoSearchResultVisiConverter() };
            noResult.Bindings.Add(new Binding("Visibility") { Source = _SearchFilterItem });
            // Items.IsEmpty reflects the filtered view, so a search that matches nothing reads as
            // empty here even while videos still holds titles.
            noResult.Bindings.Add(new Binding("Items.IsEmpty") { Source = _MovieList });
            _NoSearchResults.SetBinding(VisibilityProperty, noResult);

            MultiBinding emptyLibrary = new MultiBinding { Converter = new EmptyCategoryVisibilityConverter() };
            // HasItems is taken from videos, not from the view, so titles hidden by a filter do
            // not count as an empty library.
            emptyLibrary.Bindings.Add(new Binding("HasItems") { Source = videos });
            emptyLibrary.Bindings.Add(new Binding("Visibility") { Source = _NoSearchResults });
            Grid_EmptyLib.SetBinding(VisibilityProperty, emptyLibrary);
        }

        private void DoLocalization()
        {
            Framework.UTrace.TraceOut.Info("{0}: MMTaskUI.DoLocalization", DateTime.Now.ToString("mm:ss.fff"));
            // Only a non-ENU language loads an extra dictionary, and the comparison ignores case.
            // For Language DEU the relative pack URI is /<assembly full
            // name>;component/Resources/Text_DEU.xaml. Merging it into this element's Resources
            // means lookups from the page find its strings before the application's.
            if (StringComparer.CurrentCultureIgnoreCase.Compare("ENU", Application.Current.Resources["Language"]) != 0)
            {
                string res = String.Format
                ("/{0};component/Resources/Text_{1}.xaml", TaskInfo.ClassAssembly.FullName, Application.Current.Resources["Language"]);
                try
                {
                    Resources.MergedDictionaries.Add(Application.LoadComponent(
                        new System.Uri(res, System.UriKind.Relative)) as ResourceDictionary);
                }
                catch (Exception e)
                {
                    // A failed load is logged and swallowed, so the page keeps running with its
                    // default texts.
                    UTrace.TraceOut.Error("Failed to load Plugin language({0}) resource: \"{1}\"", PluginMgr.Current.Language, res);
                    UTrace.TraceOut.Error(e);
                }
            }
        }

        ~MMTaskUI()
        {
            theInstance = null;
        }
 
        #endregion


        #region Private Methods

        /// <summary>
        /// Event handler of 'CollectionChanged' event of videos.
        /// </summary>
        private void movies_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only an Add while nothing is selected and rows exist selects row 0. Every action,
            // including removals and resets, then resyncs the slider from SelectedIndex; -1 maps
            // to slider value 0 in SetSliderValue.
            UTrace.TraceOut.Info("{0}", "movies_CollectionChanged: Action " + e.Action.ToString());

            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null && this._MovieList.SelectedIndex == -1 && this._MovieList.Items.Count > 0)
                    {
                        SelectMovie(0);
                    }
                    break;
            }

            SetSliderValue(_MovieList.SelectedIndex);
        }

        #endregion

        #region PlugIn Callable Methods

        /// <summary>
        /// Use this function to obtain the TaskUI instances of other WAPO components
        /// Used to send notifications to the 'Store' and 'Play' components. 
        /// </summary>
        public static IServicePlugin GetPluginServiceInstance(string strServiceName)
        {
            // The service is found by name in ServiceList and asked for IServicePlugin. The as
            // cast yields null when the returned object does not implement that interface.
            Service myService = PluginMgr.Current.ServiceList[strServiceName];
            IServicePlugin theServiceInstance = myService.GetService(typeof(IServicePlugin)) as IServicePlugin;
            return theServiceInstance;
        }

        /// <summary>
        /// Use this function to obtain the current TaskUI instance
        /// Used to send notifications TO the 'Library' component. 
        /// </summary>
        public static TaskUI GetTaskUI()
        {
            return MMTaskUI.theInstance;
        }

        /// <summary>
        /// Call this function to jump to Movie page
        /// This function is used by 'Details' and 'Floating library'
        /// </summary>
        public static void JumpToMoviePage(int titleId, MovieOperation operation)
        {
            // The store task is looked up by key, and the method logs and does nothing when the
            // store is absent. SelectTask activates it and returns its TaskUI, which is the target
            // for the SelectMovie command. The args carry the title id, this page's task key and
            // the requested operation.
            Task storeTask = PluginMgr.Current.TaskList[MMTaskUI.venueStoreKey];
            if (storeTask == null)
            {
                UTrace.TraceOut.Error("Store is missing");
                return;
            }

            TaskUI theStoreTaskUI = PluginMgr.Current.SelectTask(storeTask);
            SelectMovieCommandArgs args = new SelectMovieCommandArgs(titleId, MMTaskUI.theInstance.TaskInfo.Key, operation);

            PluginCommands.SelectMovie.Execute(args, theStoreTaskUI);
        }

        /// <summary>
        /// Event handler of command to activate this taskUi.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Activation clears _showingDialog so Back works again. If the synopsis is open, it
            // asks the main window to show the back control. It also attaches the synopsis Closed
            // handler that a deactivation with reason Other detached.
            this._showingDialog = false;
            if (this._SynopsisView.Visibility == Visibility.Visible)
            {
                ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(
                    new ChangeBackVisibilityCommandArgs(Visibility.Visible), Application.Current.MainWindow);
            }
            this._SynopsisView.Closed += new EventHandler(_SynopsisView_Closed);
        }

        /// <summary>
        /// Event handler of command to deactivate this taskUi.
        /// </summary>
        private void cmdBindingDeactivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Deactivation without a reason changes nothing; otherwise the parameter is unboxed to
            // TaskUIDeactivateReason.
            if (e.Parameter == null)
                return;

            // Reason Other hides the back control while the synopsis is open and detaches the
            // Closed handler. Removing with a new delegate works because delegate equality
            // compares target and method.
            if ((TaskUIDeactivateReason)e.Parameter == TaskUIDeactivateReason.Other)
            {
                if (this._SynopsisView.Visibility == Visibility.Visible)
                {
                    ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(
                        new ChangeBackVisibilityCommandArgs(Visibility.Hidden), Application.Current.MainWindow);
                }
                this._SynopsisView.Closed -= new EventHandler(_SynopsisView_Closed);
            }

            if ((TaskUIDeactivateReason)e.Parameter == TaskUIDeactivateReason.OtherAppDlg)
            {
                // While another application's dialog is up, cmdBack_Executed ignores Back until
                // the next activation clears this flag.
                this._showingDialog = true;
            }
            
        }

        private void cmdBack_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Back closes the synopsis only when it is visible and no other dialog is pending;
            // otherwise it does nothing.
            if (!this._showingDialog)
            {
                if (this._SynopsisView.Visibility == Visibility.Visible)
                {
                    this._SynopsisView.Close();
                }
            }
        }
        #region LISTBOX EVENT HANDLERS
        /// <summary>
        /// Event to handle the selection of the current movie 
        /// </summary>
        /// <param name="send"></param>
        /// <param name="e"></param>
        private void OnMovieItemSelected(object send, System.EventArgs e)
        {
            // Keeps CurrentVideo equal to the list's selected item, which is null when nothing is
            // selected, and moves the slider to the new index.
            ListBox l = send as ListBox;
            Video v = l.SelectedItem as Video;
            CurrentVideo = v;
            SetSliderValue(l.SelectedIndex);
        }

        private void OnMovieList_KeyDown(object sender, KeyEventArgs e)
        {
            Framework.UTrace.TraceOut.Info("OnMovieList_KeyDown");
            // Handled is set first and restored only for unlisted keys. Enter, Delete, Up and Down
            // are therefore consumed even when Delete has nothing to do, and other keys keep their
            // default handling.
            e.Handled = true;
            if (e.Key == Key.Enter)
            {
                OnSynopses(sender, e);
                return;
            }
            if (e.Key == Key.Delete)
            {
                // The keyboard Delete follows the same rule as the Delete button: it acts only
                // while that button is visible and a title is selected.
                if (null != CurrentVideo && this._DeleteBtn.Visibility == Visibility.Visible)
                {
                    OnDeleteMovie(sender, e);  
                }
                return;
            }
            if (e.Key == Key.Up)
            {
                (sender as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                return;
            }
            if (e.Key == Key.Down)
            {  
                (sender as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                return;
            }
            e.Handled = false;
        }

        private void PlaySelectedMovie(object sender)
        {
            // The selection is read from the sender list. A title that is not playable is only
            // logged.
            CurrentVideo = (sender as ListBox).SelectedItem as Video;
            if (CurrentVideo == null)
            {
                return;
            }
            if (CurrentVideo.IsPlayable)
            {
                // A null sender tells OnPlay this is not a command-line request, so the window
                // size comes from the preferences.
                OnPlay(null, null); 
            }
            else
            {
                UTrace.TraceOut.Info("{0}", "PlaySelectedMovie: " + CurrentVideo.TitleName + " is not playable.");
            }
        }       
        #endregion

        #region Touch Events
        private void cmdFlick_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The flick's screen point is converted into carousel coordinates and hit-tested. Only
            // a flick that lands on an element inside the carousel pages it: left pages down,
            // right pages up.
            FlickCommandArgs args = e.Parameter as FlickCommandArgs;
            if (args != null && args.FlickInfo != null)
            {
                FlickInfo fi = args.FlickInfo;
                if (fi != null)
                {
                    Point point = Carousel.PointFromScreen(new Point(fi.Point.X, fi.Point.Y));
                    IInputElement control = Carousel.InputHitTest(point);
                    if (control != null)
                    {
                        UTrace.TraceOut.Info("Hit test worked");
                        if (fi.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_LEFT)
                        {
                            // have to switch the direction of scroll for carousel
                            Carousel.PageDown();
                        }
                        else if (fi.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_RIGHT)
                        {
                            // have to switch the direction of scroll for carousel
                            Carousel.PageUp();
                        }
                    }

                }
            }
        }
        #endregion

        private void OnSearchBoxKeyDown(Object sender, KeyEventArgs e)
        {
            // Enter runs the search. Escape clears the search only when the box holds text, so
            // Escape on an empty box leaves the current mode alone.
            if (e.Key == Key.Enter)
            {
                OnSearch(sender, e);
            }

            if (e.Key == Key.Escape && !string.IsNullOrEmpty(this._SearchText.Text))
            {
                OnStopSearch(sender, e);
            }
        }

        private void _SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The null check covers TextChanged raised before _StopSearchButton is assigned, which
            // can happen while the XAML is still loading. The stop button is visible exactly when
            // the box holds text.
            if (this._StopSearchButton != null)
            {
                TextBox  t = (TextBox)sender;
                if (t.Text.Length > 0)
                {
                    this._StopSearchButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this._StopSearchButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
       
        private void OnSearch(object send, System.EventArgs e)
        {
            string search = this._SearchText.Text;

            // An empty query leaves the current filter and sort untouched.
            if (String.IsNullOrEmpty(search))
            {
                return;
            }
            UTrace.TraceOut.Info("The videos are filtered by key word: {0}", search);
            // The delegate captures the query as it was at this moment, so later typing changes
            // nothing until the next search. Matching lowers both sides and tests for a substring,
            // so "star" matches "Lone Star". Titles with an empty name never match.
            movieList.View.Filter = delegate(object item)
                {
                    Video v = item as Video;
                    if (v == null)
                    {
                        return false;
                    }
                    if (String.IsNullOrEmpty(v.TitleName))
                    {
                        return false;
                    }
                    return v.TitleName.ToLower().Contains(search.ToLower());
                };

            //move current pointer to the first
            if (!movieList.View.IsEmpty)
            {
                // With matches, results sort by title and the first is selected. With none, the
                // previous sort stays and the no-result notice appears through the binding set up
                // in BindNotices.
                movieList.View.SortDescriptions.Clear();
                movieList.View.SortDescriptions.Add(new SortDescription("TitleName", ListSortDirection.Ascending)); 
                _MovieList.SelectedIndex = 0;
            }
            
            // Showing and selecting _SearchFilterItem is what the no-result binding and
            // _sort_SelectionChanged read. SortMoviesByPreference collapses it again when a real
            // mode is applied.
            _SearchFilterItem.Visibility = Visibility.Visible;
            _sort.SelectedItem = _SearchFilterItem;            
            // Focusing and selecting all the text lets the next keystrokes replace the query.
            _SearchText.Focus();
            _SearchText.SelectAll();
        }

        private void Carousel_Loaded(object sender, RoutedEventArgs e)
        {
            // Carousel is assigned only here, when the scroller loads. The code paths that check
            // it for null do nothing carousel-related before then.
            this.Carousel = (WelranoTouchScroller)sender;
            Carousel.IsKeyboardFocusedChanged += delegate(object se, DependencyPropertyChangedEventArgs arg ) {
                if ((bool)arg.NewValue == true)
                {
                    // Whenever the carousel gains keyboard focus, it is recorded as the focused
                    // element for this element's focus scope.
                    FocusManager.SetFocusedElement(this, Carousel);
                }
            };
            Carousel.Focus();
        }

        private void StopSearch()
        {
            // Clearing the filter and reapplying the saved mode also restores the combo selection
            // and collapses the search item, and focus returns to the empty search box.
            movieList.View.Filter = null;
            SortMoviesByPreference();
            this._SearchText.Text = "";
            this._SearchText.Focus();
        }

        private void OnStopSearch(object send, System.EventArgs e)
        {
            StopSearch();
        }
        
        /// <summary>
        /// To delete the selected movie from venue
        /// </summary>
        private void OnDeleteMovie(object sender, System.EventArgs e)
        {
            // The cast keeps null when no player TaskUI is active. Deletion is refused while the
            // active player holds this title's premium file, matched by GUID and ProviderMovieID,
            // and is in any state other than wmppsReady.
            VenuePlayer player = (VenuePlayer)getCurrentPlayerTask();
            if (player != null && currentVideo.Premium != null
                && player.GUID == CurrentVideo.Premium.ProviderMovieID
                && player.CurrentStatus != eWMP_PlayState.wmppsReady)
            {
                MessageBox.ShowEx(
                    FindResource("GeneralErrors.titleCannotDelete") as string,
                    FindResource("textCommon.btnOK") as string,
                    TextFormatter.CreateBold(FindResource("DeleteMovieDlg.msgDelVideoPlaying") as string),
                    FindResource("DeleteMovieDlg.msgDelVideoAfterPlaybackDone") as string);
                return;  
            }

            // The second dialog line depends on BrowseExpireDate. DateTime.MaxValue gives the
            // licensing warning. A past date gives the after-period text, and a future date the
            // before-period text, each with the date as two-digit month/day/year. A date equal to
            // today leaves the line empty.
            string indication = "";
            if (CurrentVideo.BrowseExpireDate == DateTime.MaxValue)
            {
                indication = FindResource("DeleteMovieDlg.msgLicensingWarning") as string;
            }
            else if (CurrentVideo.BrowseExpireDate < DateTime.Today)
            {
                indication = String.Format(
                    FindResource("DeleteMovieDlg.msgDelVideoAfterVOD") as string,
                    CurrentVideo.BrowseExpireDate.ToString("MM/dd/yy"));
            }
            else if (CurrentVideo.BrowseExpireDate > DateTime.Today)
            {
                indication = String.Format(
                    FindResource("DeleteMovieDlg.msgDelVideoBeforeVOD") as string,
                    CurrentVideo.BrowseExpireDate.ToString("MM/dd/yy"));
            }

            // Only a true result from the confirmation dialog goes on to delete.
            bool result = MessageBox.ShowEx(
                FindResource("DeleteMovieDlg.title") as string,
                MessageBox.CancelButtonDirection.Left,
                false,
                true,
                true, 
                FindResource("textCommon.btnDelete") as string,
                FindResource("textCommon.btnCancel") as string, TextFormatter.CreateBold(FindResource("DeleteMovieDlg.msgDelVideo") as string), indication);
              
            if (!result) 
            {
                return;
            }

            // ClearCurrentMovie runs before videos.Delete, while CurrentVideo still names the
            // title. Focus then returns to the carousel when it has loaded.
            ClearCurrentMovie(player);
            videos.Delete(CurrentVideo); 
            if (Carousel != null)
            {
                Carousel.Focus();
            }
        }

        private void ClearCurrentMovie(VenuePlayer playerTaskUi)
        {
            // Only a title with a premium file has a provider id. For it the player is stopped and
            // its playlist cleared when it holds that id, and the saved resume position for the id
            // is always deleted.
            if (null != CurrentVideo.Premium)
            {
                if ((playerTaskUi != null)
                    && (playerTaskUi.GUID == CurrentVideo.Premium.ProviderMovieID))
                {
                    playerTaskUi.Stop();
                    playerTaskUi.ClearPlayList();
                }

                Preferences.CurrentPreferences.DeleteLastPlayPosition(CurrentVideo.Premium.ProviderMovieID);
            }
        }

        /// <summary>
        /// To play the selected movie
        /// </summary>
        public void OnPlay(object sender, System.EventArgs e)
        {
            // The checks run in order: file present, first-rental confirmation, licence, touch
            // hint, player present, player version. Any failure or refusal returns before
            // playback. A missing file shows its full path.
            if (!System.IO.File.Exists(CurrentVideo.Premium.FileName))
            {
                MessageBox.ShowEx(
                    FindResource("PlaybackErrorDlg.title") as string,
                    FindResource("textCommon.btnOK") as string,
                    TextFormatter.CreateBold(String.Format(FindResource("PlaybackErrorDlg.UnableFindMovie") as string, System.IO.Path.GetFullPath(CurrentVideo.Premium.FileName))),
                    FindResource("PlaybackErrorDlg.MoveBack") as string);
                    return;
            }
            
            // Show confirm dialog to user if it is the first time to play this rented movie.
            if ((CurrentVideo.PurchaseType == EPurchaseType.Rent) && CurrentVideo.ExpireTime == DateTime.MaxValue)
            {
                // A rental whose ExpireTime is still DateTime.MaxValue counts as never played. Its
                // expiry is shown as now plus ViewingTime hours: 48 hours from a 3 pm start gives
                // a date two days later at 03:00, because hh is the 12-hour clock.
                string twoLine = string.Format(FindResource("FirstPlaybackDlg.msgViewingPeriodBeginsWithPlayback1") as string, CurrentVideo.TitleName);
                var dateTime = DateTime.Now;
                var expireTime = dateTime.AddHours(CurrentVideo.ViewingTime);
                string oneLine = String.Format
                    (FindResource("FirstPlaybackDlg.msgViewingPeriodBeginsWithPlayback2") as string, CurrentVideo.ViewingTime, expireTime.ToString("MM/dd/yy"), expireTime.ToString("hh:mm"));
                oneLine += "\n\n" + FindResource("FirstPlaybackDlg.msgViewingPeriodBeginsWithPlayback3");
                var result = MessageBox.ShowEx(
                    FindResource("FirstPlaybackDlg.msgTitle") as string,
                    MessageBox.CancelButtonDirection.Left,
                    false,
                    true,
                    true,
                    FindResource("textCommon.btnYes") as string,
                    FindResource("textCommon.btnNo") as string, TextFormatter.CreateBold(twoLine), oneLine);

                if (!result)
                {
                    return;
                }
            }

            // Without a licence GetLicense is tried. On failure, INET_E_RESOURCE_NOT_FOUND offers
            // a retry, a past browse date shows the out-of-period message, and any other failure
            // shows a generic licence error. All three paths return.
            if (!SettingsAndPrefs.CinemaNowCtrl.Control.HaveLicense(CurrentVideo.Premium.ProviderMovieID))
            {
                int hr = 0;
                if (!SettingsAndPrefs.CinemaNowCtrl.Control.GetLicense(CurrentVideo.Premium.ProviderMovieID, out hr))
                {
                    if (hr == INET_E_RESOURCE_NOT_FOUND)
                    {
                        string twoLine = string.Format(FindResource("PlaybackErrorDlg.licenseAcquisitionInternetBroken") as string);
                        string oneLine = FindResource("PlaybackErrorDlg.licenseAcquisitionInternetBrokenBody") as string;
                        bool result = MessageBox.ShowEx(
                                FindResource("PlaybackErrorDlg.licenseAcquisitionTitle") as string,
                                true,
                                FindResource("textCommon.btnTryAgain") as string,
                                 FindResource("textCommon.btnCancel") as string,
                                false, 
                                false, 
                                TextFormatter.CreateBold(twoLine), oneLine);
                        if (result)
                        {
                            // A retry calls OnPlay again with the same arguments, so every check,
                            // including the first-rental confirmation, runs again.
                            OnPlay(sender, e);
                        }
                    }
                    else if (CurrentVideo.BrowseExpireDate < DateTime.Today)
                    {
                        MessageBox.ShowEx(
                            FindResource("DownloadMessages.msgDownloadOutOfVODTitle") as string,
                            FindResource("textCommon.btnOK") as string,
                            TextFormatter.CreateBold(String.Format(FindResource("DownloadMessages.msgDownloadOutOfVOD1") as string, CurrentVideo.BrowseExpireDate.ToString("MM/dd/yy"))),
                            FindResource("DownloadMessages.msgDownloadOutOfVOD2") as string);
                    }
                    else
                    {
                        MessageBox.ShowEx(
                            FindResource("PlaybackErrorDlg.licenseAcquisitionTitle") as string,
                            FindResource("textCommon.btnOK") as string,
                            TextFormatter.CreateBold(FindResource("PlaybackErrorDlg.licenseAcquisitionBody") as string),
                            FindResource("PlaybackErrorDlg.licenseAcquisitionBody2") as string);
                    }
                    
                    return;
                }
            }

            
            // The application property named by the Venue.IsTouchSmart resource is unboxed to
            // bool. The gesture hint appears only while ShowTouchGesturesInfoWarning is set.
            if ((bool)Application.Current.Properties[StringResources.GetString("Venue.IsTouchSmart")])
            {
                Preferences pref = Preferences.CurrentPreferences;
                if (pref.ShowTouchGesturesInfoWarning)
                {
                    bool result = false;
                    bool b = false;

                    string title = FindResource("TouchGesturesInfoDlg.msgTitle") as String;
                    string oneLine = FindResource("TouchGesturesInfoDlg.msgTouchGesturesInfo1") as String;
                    string twoLine = String.Format("{0}\n{1}\n{2}",
                                        FindResource("TouchGesturesInfoDlg.msgTouchGesturesInfo21") as String,
                                        FindResource("TouchGesturesInfoDlg.msgTouchGesturesInfo22") as String,
                                        FindResource("TouchGesturesInfoDlg.msgTouchGesturesInfo23") as String
                                        );
                    twoLine += "\n\n" + FindResource("TouchGesturesInfoDlg.msgTouchGesturesInfo3");

                    result = MessageBox.ShowEx(
                                    title,
                                    false,
                                    FindResource("textCommon.btnOK") as string,
                                    null,
                                    false,
                                    false, 
                                    true,
                                    FindResource("textCommon.dontShowAgain") as string,
                                    out b,
                                    TextFormatter.CreateBold(oneLine), twoLine);

                    // The preference is cleared and saved only when the dialog returns true and
                    // its don't-show-again box, returned through b, is ticked.
                    if (result)
                    {
                        if (b)
                        {
                            pref.ShowTouchGesturesInfoWarning = false;
                            pref.Save();
                        }
                    }
                }
                pref = null;
            }

            PluginMgr pm = PluginMgr.Current;
            // The player task is looked up by key, and playback stops with a logged error when it
            // is absent.
            Task playerTask = PluginMgr.Current.TaskList[venuePlayerKey];
            if (playerTask == null)
            {
                UTrace.TraceOut.Error("Player is missing");
                return;
            }
            bool fullscreen = false;
            // NotifyPlay passes the string COMMANDLINE as sender. Then PlayCommandArgs.PlayMode
            // equal to 1 selects full screen. Any other sender follows PreferredVideoSizeMode from
            // the preferences.
            if (sender != null && sender.ToString().Equals("COMMANDLINE"))
            {
                ValletraCentralFx.Framework.PlayCommandArgs args = ((ExecutedRoutedEventArgs)e).Parameter as ValletraCentralFx.Framework.PlayCommandArgs;
                fullscreen = (args.PlayMode == 1);
            }
            else
            {
                fullscreen = (Preferences.CurrentPreferences.PreferredVideoSizeMode == EnumVideoSizeMode.FullScreen);
            }

            Video toPlay = this.CurrentVideo;
            VenuePlayer player = (VenuePlayer)pm.SelectTask(playerTask);
            if (player != null)
            {
                // When the player reports a version below Settings.WMPVersionForPlay, a message
                // with a hyperlink taken from the resources is shown and nothing plays.
                if (!player.CheckWMPVersion(SettingsAndPrefs.Settings.WMPVersionForPlay)) // check for WMP updates
                {
                    string title = String.Format(FindResource("PlaybackErrorDlg.errorPlaying") as string, toPlay.TitleName);
                    string site = TextFormatter.CreateHyperLink(FindResource("PlaybackErrorDlg.msgUpdateWMP_here") as string, FindResource("URLTable.WMPupgradeURL") as string);
                    string text = (FindResource("PlaybackErrorDlg.msgUpgradeWMP1") as string) + String.Format(FindResource("PlaybackErrorDlg.msgUpgradeWMP2") as string, site);
                    MessageBox.ShowEx(FindResource("PlaybackErrorDlg.title") as string,
                        FindResource("textCommon.btnOK") as string, TextFormatter.CreateBold(title), text);
                    return;
                }

                // Full-screen mode is set before Play starts the file. For a rental the control
                // records the first play after playback has been started.
                player.SetFullScreen(fullscreen);
                player.Play(toPlay.Premium.FileName, toPlay.TitleName, toPlay.Premium.ProviderMovieID);
                if (toPlay.PurchaseType == EPurchaseType.Rent)
                {
                    SettingsAndPrefs.CinemaNowCtrl.Control.SaveFirstPlay(toPlay.Premium.ProviderMovieID);
                }
            }         
        }

        private void StopPlay()
        {
            // The player is stopped only while it is in the wmppsPlaying state; any other state is
            // left as it is.
            VenuePlayer playerTaskUi = (VenuePlayer)getCurrentPlayerTask();
            if ((playerTaskUi != null) && (playerTaskUi.CurrentStatus == eWMP_PlayState.wmppsPlaying))
            {   
                playerTaskUi.Stop();     
            }
        }
		
        private void NotifyPlay(object sender, ExecutedRoutedEventArgs e)
        {
            ValletraCentralFx.Framework.PlayCommandArgs args = e.Parameter as ValletraCentralFx.Framework.PlayCommandArgs;

            // Rows are compared by premium file name against args.MoviePath with both sides
            // lowered. Only the first match is played. Because the scan covers the view's Items, a
            // title hidden by the current filter is not found and nothing happens.
            for (int i = 0; i < this._MovieList.Items.Count; i++)
            {
                Video video = this._MovieList.Items[i] as Video;
                // A row without a premium file has no path to compare.
                if (video != null && video.Premium != null)
                {
                    if (video.Premium.FileName.ToLower().Equals(args.MoviePath.ToLower()))
                    {
                        SelectMovie(i);
                        // The played title's PassID is remembered in originPassID before OnPlay
                        // runs.
                        SaveOriginMovie(this.CurrentVideo);
                        OnPlay("COMMANDLINE", e);
                        return;
                    }
                }
            }
        }

        private void OnClickStoreLink(object send, System.EventArgs e)
        {
            // The store URL comes from the application properties. When it is missing or empty,
            // nothing happens.
            string url = Application.Current.Properties["DefaultStoreURL"] as string;
            if (!string.IsNullOrEmpty(url))
            {
                StoreUiNavigateTo(url);
            }

            return;
        }
		
        /// <summary>
        /// Another program asks for a title (MainWindow.OnCopyData): its row is selected and shown.
        /// </summary>
        private void cmdSelectMovie_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // FindMovieRow scans only the rows of the current view. At -1 the selection and scroll
            // position are left unchanged.
            int index = FindMovieRow(((MovieInfoArgs)e.Parameter).MovieId);
            if (index >= 0)
            {
                SelectMovie(index);
                _MovieList.ScrollIntoView(_MovieList.Items[index]);
            }
        }

        /// <summary>
        /// Another program asks for a title to be downloaded and burned: its file's download starts
        /// with burning.
        /// </summary>
        private void cmdDownloadAndBurn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The request goes on to StartDownloading only when the id belongs to a row in the
            // current view; otherwise it is dropped.
            string movieId = ((MovieInfoArgs)e.Parameter).MovieId;
            if (FindMovieRow(movieId) >= 0)
                SettingsAndPrefs.CinemaNowCtrl.Control.StartDownloading(movieId, 1);
        }

        /// <summary>
        /// The row of the title one of whose files has the given ProviderMovieID; -1 when none has.
        /// </summary>
        private int FindMovieRow(string providerMovieID)
        {
            // The first row whose premium or portable file carries the id wins. The direct cast
            // requires every row in the view to be a Video.
            for (int i = 0; i < this._MovieList.Items.Count; i++)
            {
                Video video = (Video)this._MovieList.Items[i];
                if ((video.Premium != null && video.Premium.ProviderMovieID == providerMovieID)
                    || (video.Portable != null && video.Portable.ProviderMovieID == providerMovieID))
                    return i;
            }
            return -1;
        }

        private void OnClickSignInLink(object send, System.EventArgs e)
        {
            PluginMgr pm = PluginMgr.Current;
            // The sign-in task is found by key and activated through SelectTask.
            Task task = PluginMgr.Current.TaskList[venueSignInKey] as Task;
            PluginMgr.Current.SelectTask(task);
            return;
        }

        private void PauseDownload_Click(object sender, System.EventArgs e)
        {
            // Stops whatever download the control is running.
            SettingsAndPrefs.CinemaNowCtrl.Control.StopDownloading();
        }

        private void ResumeDownload_Click(object sender, System.EventArgs e)
        {
            // Without a connection the user gets a message and nothing starts. During a portable
            // download the preempt dialog can retry, and each retry repeats every check. Otherwise
            // the control starts downloading CurrentVideo's premium file.
            if (!CommonUtility.SilentCheckInternet())
            {
                MessageBox.ShowEx(StringResources.GetString("DownloadDlg.Title"), StringResources.GetString("textCommon.btnOK"),
                    TextFormatter.CreateBold(StringResources.GetString("DownloadMessages.msgDownloadFailedInternetConnectionProblems")), StringResources.GetString("DownloadMessages.msgDownloadFailedInternetConnectionProblemsBody"));
                return;
            }
            if (SyncService.IsDownloadingPortable)
            {
                bool bRet = MessageBox.ShowEx(
                    StringResources.GetString("SyncDlg.Title"), 
                    MessageBox.CancelButtonDirection.Left, 
                    false, 
                    true, 
                    true, 
                    StringResources.GetString("textCommon.btnTryAgain"), 
                    StringResources.GetString("textCommon.btnCancel"), 
                    TextFormatter.CreateBold(String.Format(StringResources.GetString("SyncDlg.errDownloadPreempt1"), SyncService.CurrentSyncVideo.TitleName)),
                    StringResources.GetString("SyncDlg.errDownloadPreempt2"));
                if (bRet)
                {
                    ResumeDownload_Click(null, null);
                }
                return;
            }
            SettingsAndPrefs.CinemaNowCtrl.StartDownloading(CurrentVideo.Premium.ProviderMovieID);
        }

        // Launch the Store page
        private void Rent_Click(object sender, System.EventArgs e)
        {
            // Opens the store's page for the selected title with the Purchase operation.
            JumpToMoviePage(CurrentVideo.TitleID, MovieOperation.Purchase);
        }

        /// <summary>
        /// To gain the webbrowser control of Store component for navigating to an specified URL
        /// </summary>
        /// <param name="url">specify an URL to which Store 'Browse' panel will navigate to</param>
        ///
        private void StoreUiNavigateTo(string url)
        {
            // The store task is activated by key. Navigation happens only when its TaskUI is an
            // ElveTix; a missing store is logged and any other TaskUI is ignored.
            PluginMgr pm = PluginMgr.Current;
            Task storeTask = PluginMgr.Current.TaskList[venueStoreKey];
            if (storeTask == null)
            {
                UTrace.TraceOut.Error("Store is missing");
                return;
            }

            ElveTix StoreTaskUI =  pm.SelectTask(storeTask) as ElveTix;
            if (StoreTaskUI == null)
            {
                return;
            }
            StoreTaskUI.navigate(url);      
        }
        #endregion

        private void OnMoviesReady(object sender, System.EventArgs e)
        {
            // Once the data is ready, the list's current item moves to the first row.
            this._MovieList.Items.MoveCurrentToFirst();

            UTrace.TraceOut.Info("Video data is ready.");
        }

        /// <summary>
        /// Save the origin item which we selected for the last time.
        /// </summary>
        private void SaveOriginMovie(Video video)
        {
            // A PassID of 0 stands for no remembered title; SelectMovieByPassID treats 0 as
            // invalid and selects row 0.
            if (video != null)
            {
                UTrace.TraceOut.Info("{0}", "Save origin video, PassID:" + video.PassID);
                originPassID = video.PassID;
            }
            else
            {
                originPassID = 0;
            }
        }

        /// <summary>
        /// Select the movie which has PassID same as parameter passed in.
        /// </summary>
        private void SelectMovieByPassID(int passID)
        {
            // For example, a remembered PassID 57 selects its row when that row is in the current
            // view. If the filter hides it, row 0 is selected instead.
            if (passID == 0)
            {
                UTrace.TraceOut.Info("Invalid video guid, the first video will be selected.");
                SelectMovie(0);
                return;
            }

            for (int i = 0; i < this._MovieList.Items.Count; i++)
            {
                Video video = this._MovieList.Items[i] as Video;
                if (video != null)
                {
                    if (video.PassID == passID)
                    {
                        SelectMovie(i);
                        return;
                    }
                }
            }

            UTrace.TraceOut.Info("Can not found the video in list, the firsth video will selected.");
            SelectMovie(0);
        }

        /// <summary>
        /// Select a movie by index.
        /// </summary>
        private void SelectMovie(int index)
        {
            UTrace.TraceOut.Info("{0}", "Video #" + index.ToString() + " is selected.");
            // Only the view's current position moves. CollectionView accepts positions from -1 to
            // Count, so index 0 on an empty view does not throw and leaves no current item.
            movieList.View.MoveCurrentToPosition(index);
        }        

        private Welrano.PluginFramework.TaskUI getCurrentPlayerTask()
        {
            // The player task is cast to EmbeddedTask and looked up among the active TaskUIs, so a
            // player that has not been started is not returned as a live TaskUI.
            ContentTask contentTask = PluginMgr.Current.TaskList[venuePlayerKey] as EmbeddedTask;
            TaskUI playerTaskUi = PluginMgr.Current.ActiveTaskUIList.Find(contentTask);
            return playerTaskUi;
        }

        #region Exit/Deactivation/Closing Events and Functions
        // The order of things is
        //      OnClosing - Fires BEFORE the user gets a chance to cancel shutting down via Task.IsCloseable
        //      OnClosed  - Fires AFTER the user gets a chance to cancel shutting down via Task.IsCloseable
        //      OnDeactivate - deactivation occurs when ANY task is started

        /// <summary>
        /// Triggered when this TaskUI gets the command to close.
        /// Something to note about this function - it fires on EVERY task closing command
        /// not just the one for WAPO.   This never gets fired when WAPO is shutting down.
        /// "Closed" does.
        /// </summary>
        private void OnClosing(object sender, ExecutedRoutedEventArgs e)
        {
            // When the registry reports TouchSmart, the handler returns without touching the
            // cancel arguments or ClosingInProcess.
            if (SettingsAndPrefs.Settings.Registry.IsTouchSmart)
            {
                return;
            }
            // The parameter must be a CancelEventArgs, since Cancel is written on every path
            // below. ClosingInProcess is set to true before any prompt appears.
            CancelEventArgs cancel = e.Parameter as CancelEventArgs;
            UTrace.TraceOut.Info("Close command received. ClosingInProcess = {0}", Application.Current.Properties["ClosingInProcess"]);
            Application.Current.Properties["ClosingInProcess"] = true;

            TaskUI playerTaskUi = getCurrentPlayerTask();

            // Only the first running activity prompts, in this order: device sync, then download,
            // then playback (playing or scanning). Cancel is the negation of the answer, so No
            // keeps the application open.
            if (SyncService.Service.IsProcessing)
            {
                cancel.Cancel = !MessageBox.ShowEx(
                    FindResource("GeneralErrors.titleWarning") as string,
                    MessageBox.CancelButtonDirection.Left,
                    false,
                    true, 
                    true, 
                    FindResource("textCommon.btnYes") as string,
                    FindResource("textCommon.btnNo") as string, TextFormatter.CreateBold(FindResource("SyncDlg.msgSyncOnExitTitle") as string),
                    FindResource("SyncDlg.msgSyncOnExitBody") as string);
            }
            else if (SettingsAndPrefs.CinemaNowCtrl.Control.IsDownloading())
            {
                 cancel.Cancel = !MessageBox.ShowEx(
                    FindResource("GeneralErrors.titleWarning") as string,
                    MessageBox.CancelButtonDirection.Left,
                    false,
                    true, 
                    true,
                    FindResource("textCommon.btnYes") as string,
                    FindResource("textCommon.btnNo") as string, TextFormatter.CreateBold(FindResource("DownloadMessages.msgDownloadOnExitAbstract") as string),
                    FindResource("DownloadMessages.msgDownloadOnExitMessage") as string);
            }
            else if ((playerTaskUi != null) &&
                     ((eWMP_PlayState.wmppsPlaying == (playerTaskUi as VenuePlayer).CurrentStatus)
                       || eWMP_PlayState.wmppsScanForward == (playerTaskUi as VenuePlayer).CurrentStatus
                       || eWMP_PlayState.wmppsScanReverse == (playerTaskUi as VenuePlayer).CurrentStatus))
            {
                // cancel the Close function if there is a movie currently playing.
                cancel.Cancel = !MessageBox.ShowEx(
                    FindResource("GeneralErrors.titleWarning") as string,
                    MessageBox.CancelButtonDirection.Left,
                    false,
                    true, 
                    true,
                    FindResource("textCommon.btnYes") as string,
                    FindResource("textCommon.btnNo") as string, TextFormatter.CreateBold(FindResource("PlaybackMessages.msgPlaybackOnExitAbstract") as string),
                    FindResource("PlaybackMessages.msgPlaybackOnExitMessage") as string);
            }
            else
            {
                // With nothing running, the close goes ahead without a prompt.
                cancel.Cancel = false;
            }

            Framework.UTrace.TraceOut.Info("{0}: OnClosing", DateTime.Now.ToString("mm:ss.fff"));
            if (cancel.Cancel) // if we are cancelling, then set the app property to false
            {
                // A refused close resets ClosingInProcess to false. For example, answering No
                // while a download runs sets Cancel to true and the property back to false.
                Application.Current.Properties["ClosingInProcess"] = false;
            }
        }

        /// <summary>
        /// Triggered when this TaskUI receives the command that we are being closed.  
        /// This could be WAPO itself, or all tasks if Play is closing.
        /// 
        /// Serious note - do not assume that when this command gets fired that this WILL close the task.
        /// Always use the OnClosing and the event args (CancelEventArgs) to let the UI get a chance to cancel
        /// the closing operation if it actually has a use
        /// </summary>
        private void OnClosed(object sender, ExecutedRoutedEventArgs e)
        {
            // Let the Videos container object perform cleanup after the close command is issued.
            videos.Uninit();
        }
        #endregion

        #region Private Methods
        private void InitSort()
        {
            // The handler is attached in code, so it exists before SortMoviesByPreference first
            // sets _sort.SelectedIndex in the constructor.
            _sort.SelectionChanged += new SelectionChangedEventHandler(_sort_SelectionChanged);
        }

        private void _sort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                ComboBoxItem selectedItem = (ComboBoxItem)comboBox.SelectedItem;
                // The search pseudo-item is enabled only while it is the selection, so it can be
                // shown by a search but not picked as a mode on its own.
                _SearchFilterItem.IsEnabled = (selectedItem == _SearchFilterItem);
                if (selectedItem != null)
                {
                    if (selectedItem.Tag != null)
                    {
                        // A mode is applied when it differs from the current one, or when the
                        // search item is visible. Picking the same mode after a search therefore
                        // clears the search. The chosen mode is saved to the preferences.
                        if (movieListFilterType != (EnumMovieListFilterType)selectedItem.Tag
                            || _SearchFilterItem.Visibility == Visibility.Visible)
                        {
                            movieListFilterType = (EnumMovieListFilterType)selectedItem.Tag;
                            Preferences.CurrentPreferences.MovieListSortType = movieListFilterType;
                            SortMoviesByPreference();
                        }
                    }
                }
                // Only ReadyToWatch listens to the static Video.PlayableChanged event; every other
                // selection detaches the handler, so no refreshes run for other modes.
                if (selectedItem != null 
                    && selectedItem.Tag != null 
                    && (EnumMovieListFilterType)selectedItem.Tag == EnumMovieListFilterType.ReadyToWatch)
                {
                    Video.PlayableChanged += new Video.PlayableChangedHandler(Video_PlayableChanged);
                }
                else
                {
                    Video.PlayableChanged -= new Video.PlayableChangedHandler(Video_PlayableChanged);
                }
            }
        }

        private void Video_PlayableChanged(Video v, bool bPlayable)
        {
            Framework.UTrace.TraceOut.Info("Video '{0}' is now {1}", v.TitleName, bPlayable ? "playble" : "unplayable");
            // Refresh runs the view's filter again, so a title that becomes playable appears in
            // ReadyToWatch and one that stops being playable disappears.
            movieList.View.Refresh();
        }

        private void SortMoviesByPreference()
        {
            // Every mode clears the search text, replaces the filter and sets a single sort
            // description. Title-named modes sort by TitleName ascending; download-time and rental
            // modes sort by PassID descending.
            switch (movieListFilterType)
            {
                case EnumMovieListFilterType.AllByName:
                    this._SearchText.Text = "";
                    movieList.View.Filter = null;
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("TitleName", ListSortDirection.Ascending));
                    break;
                case EnumMovieListFilterType.AllByDownloadTime:
                    this._SearchText.Text = "";
                    movieList.View.Filter = null;
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("PassID", ListSortDirection.Descending));
                    break;
                case EnumMovieListFilterType.ReadyToWatch:
                    this._SearchText.Text = "";
                    movieList.View.Filter = delegate(object item)
                    {
                        return (item as Video).IsPlayable;
                    };
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("TitleName", ListSortDirection.Ascending));
                    break;
                case EnumMovieListFilterType.Rentals:
                    this._SearchText.Text = "";
                    movieList.View.Filter = delegate(object item)
                    {
                        return (item as Video).PurchaseType == EPurchaseType.Rent;
                    };
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("PassID", ListSortDirection.Descending));
                    break;
                case EnumMovieListFilterType.RentalsSoonExpired:
                    this._SearchText.Text = "";
                    if(null != movieList)
                    {
                        movieList.View.Filter = delegate(object item)
                        {
                            Video v = item as Video;
                            if (v.PurchaseType == EPurchaseType.Rent && !v.Expired)
                            {
                                // expiring videos are rentals with an expired date less than seven days
                                if (v.ExpireTime == DateTime.MaxValue)
                                {
                                    return false;
                                }
                                // Days is the whole-day part of the difference. With 7 days 23
                                // hours left, Days is 7 and the title is kept; with 8 days it is
                                // dropped. A time already past gives negative days and is kept
                                // while Expired is false. A never-played rental, with ExpireTime
                                // at MaxValue, is excluded.
                                TimeSpan difference = v.ExpireTime.Subtract(DateTime.Now);
                                if (difference.Days > 7)
                                {
                                    return false;
                                }
                                return true;
                            }
                            return false;
                        };
                        movieList.View.SortDescriptions.Clear();
                        movieList.View.SortDescriptions.Add(new SortDescription("PassID", ListSortDirection.Descending));
                    }
                    break;
                case EnumMovieListFilterType.RentalsExpired:
                    this._SearchText.Text = "";
                    movieList.View.Filter = delegate(object item)
                    {
                        Video v = item as Video;
                        return (v.PurchaseType == EPurchaseType.Rent && v.Expired);
                    };
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("TitleName", ListSortDirection.Ascending));
                    break;
                case EnumMovieListFilterType.Purchases:
                    this._SearchText.Text = "";
                    movieList.View.Filter = delegate(object item)
                    {
                        return (item as Video).PurchaseType == EPurchaseType.Buy;
                    };
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("TitleName", ListSortDirection.Ascending));
                    break;
                case EnumMovieListFilterType.Portables:
                    this._SearchText.Text = "";
                    movieList.View.Filter = delegate(object item)
                    {
                        return (item as Video).HasPortable;
                    };
                    movieList.View.SortDescriptions.Clear();
                    movieList.View.SortDescriptions.Add(new SortDescription("TitleName", ListSortDirection.Ascending));
                    break;
            }

            //move current pointer to the first
            if (!movieList.View.IsEmpty)
            {   
                _MovieList.SelectedIndex = 0;
                if (Carousel != null)
                {
                    Carousel.Focus();
                }
            }

            // select item with specified value
            for (int i = 0; i < _sort.Items.Count; i++)
            {
                // The combo item whose Tag matches the mode is selected and the search item is
                // collapsed, and the loop stops at the first match. Setting SelectedIndex raises
                // _sort_SelectionChanged, which finds the tag unchanged.
                EnumMovieListFilterType enumValue = (EnumMovieListFilterType)((ComboBoxItem)_sort.Items[i]).Tag;
                if (enumValue == movieListFilterType)
                {
                    if (_sort.SelectedIndex != i)
                    {
                       _sort.SelectedIndex = i;
                    }
                    _SearchFilterItem.Visibility = Visibility.Collapsed;
                    break;
                }
            }
        }
        #endregion

        #region Event Handlers and Private Methods
        private void WidthSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("======== WidthSlider_ValueChanged ({0} , {1})========", e.OldValue, e.NewValue));
            if (Carousel != null)
            {
                // The carousel scrolls from the old to the new slider value. Changes made by
                // SetSliderValue never arrive here, because that method detaches this handler
                // while it writes.
                Carousel.Scroll(e.OldValue, e.NewValue);
            }
        }

        private void SetSliderValue(int value)
        {
            // The slider runs from 0 to 1. A row index maps to index / (Count - 1), so with 5
            // items index 2 gives 0.5 and LargeChange is 6 / 5 = 1.2. A single item sits at 0.5. A
            // negative or out-of-range index, or no carousel yet, gives 0.
            double sliderValue = 0;
            if (Carousel != null && value >= 0 && value < Carousel.Count)
            {
                if (Carousel.Count == 0 || Carousel.Count == 1)
                {
                    sliderValue = 0.5;
                    WidthSlider.LargeChange = 0.5;
                }
                else
                {
                    sliderValue = (double)value / (Carousel.Count - 1);
                    WidthSlider.LargeChange = 6.0 / Carousel.Count;
                }
            }

            // The handler is detached around the assignment so a programmatic value does not
            // scroll the carousel back through WidthSlider_ValueChanged.
            WidthSlider.ValueChanged -= WidthSlider_ValueChanged;
            WidthSlider.Value = sliderValue;
            WidthSlider.ValueChanged += WidthSlider_ValueChanged;

        }

        /// <summary>
        /// Download the selected movie, unless it is out of its download period or there is no Internet connection
        /// </summary>
        private void OnDownload(object sender, RoutedEventArgs e)
        {
            // A past browse date blocks the download with the out-of-period message. A missing
            // connection blocks it with the connection message. Otherwise videos.Download takes
            // the selected title.
            if (currentVideo.BrowseExpireDate < DateTime.Today)
            {
                MessageBox.ShowEx(FindResource("DownloadMessages.msgDownloadOutOfVODTitle") as string, FindResource("textCommon.btnOK") as string,
                    TextFormatter.CreateBold(String.Format(FindResource("DownloadMessages.msgDownloadOutOfVOD1") as string, CurrentVideo.BrowseExpireDate.ToString("MM/dd/yy"))),
                    FindResource("DownloadMessages.msgDownloadOutOfVOD2") as string);
                return;
            }
            if (!CommonUtility.SilentCheckInternet())
            {
                MessageBox.ShowEx(StringResources.GetString("DownloadDlg.Title"), StringResources.GetString("textCommon.btnOK"), 
                    TextFormatter.CreateBold(StringResources.GetString("DownloadMessages.msgDownloadFailedInternetConnectionProblems")), StringResources.GetString("DownloadMessages.msgDownloadFailedInternetConnectionProblemsBody"));
                return;
            }
            videos.Download(CurrentVideo);
        }

        private void OnSynopses(object sender, RoutedEventArgs e)
        {
            // A local title opens the synopsis overlay and disables the rest of the page until
            // _SynopsisView_Closed re-enables it. Any other title opens the store's details page
            // for it.
            if (CurrentVideo.IsLocal)
            {
                this.Grid_EmptyLib.IsEnabled = false;
                this.CarouselGrid.IsEnabled = false;
                this.Grid_Navigator.IsEnabled = false;
                this.ActionBar.IsEnabled = false;
                this._SynopsisView.Show(CurrentVideo);
            }
            else
            {
                JumpToMoviePage(CurrentVideo.TitleID, MovieOperation.Details);
            }
        }

        private void _SynopsisView_Closed(object sender, EventArgs e)
        {
            // Re-enables every area that OnSynopses disabled and returns focus to the carousel.
            this.Grid_EmptyLib.IsEnabled = true;
            this.CarouselGrid.IsEnabled = true;
            this.Grid_Navigator.IsEnabled = true;
            this.ActionBar.IsEnabled = true;
            Carousel.Focus();
        }

        private void OnSyncClicked(object sender, RoutedEventArgs e)
        {
            // A sync of another title blocks the copy and offers a retry. A true answer calls this
            // method again with null arguments, repeating the check. When the title being synced
            // is the current one, the copy request goes through.
            if (SyncService.Service.IsProcessing && CurrentVideo != SyncService.CurrentSyncVideo)
            {
                bool bRet = MessageBox.ShowEx(
                    StringResources.GetString("SyncDlg.Title"),
                    MessageBox.CancelButtonDirection.Left,
                    false,
                    true,
                    true,
                    StringResources.GetString("textCommon.btnTryAgain"),
                    StringResources.GetString("textCommon.btnCancel"),
                    TextFormatter.CreateBold(String.Format(StringResources.GetString("SyncDlg.errSyncPreempt1"), SyncService.CurrentSyncVideo.TitleName)),
                    StringResources.GetString("SyncDlg.errSyncPreempt2"));
                if (bRet)
                {
                    OnSyncClicked(null, null);
                }
                return;
            }
            SyncService.CopyToDevice(CurrentVideo);
        }

        private void OnCancelSync(object sender, RoutedEventArgs e)
        {
            // A running device copy of this title is cancelled. In every other case the control's
            // download is stopped instead.
            if (SyncService.Service.IsProcessing && SyncService.CurrentSyncVideo == CurrentVideo)
            {
                SyncService.CancelDeviceCopy(CurrentVideo);
            }
            else
            {
                // CinemaNow download
                SettingsAndPrefs.CinemaNowCtrl.Control.StopDownloading();
            }
        }

        private void _sort_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With the drop-down closed, Left moves to the search button and Right to the search
            // box. Both keys are marked handled even while the drop-down is open, so they never
            // reach the combo. Other keys go to ArrowKeyNavigator.
            switch (e.Key)
            {
                case Key.Left:
                    {
                        if (!( sender as ComboBox).IsDropDownOpen)
                        {
                            _SearchButton.Focus();
                        }
                        e.Handled = true;
                    }
                    break;
                case Key.Right:
                    {
                        if (!( sender as ComboBox).IsDropDownOpen)
                        {
                            this._SearchText.Focus();
                        }
                        e.Handled = true;
                    }
                    break;
                default:
                    ArrowKeyNavigator.ComboBoxPreviewArrowKeyDown(sender, e);
                    break;
            }
        }

        private void cmdRefresh_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Asks videos to start reloading the title list.
            videos.StartRefreshVideoList();
        }

        private void _SearchText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Up jumps to the last usable action button. Left leaves the box for the sort combo
            // only when the box is empty; otherwise it falls through to the caret movement, like
            // other keys, through ArrowKeyNavigator.
            switch (e.Key)
            {
                case Key.Up:
                    {
                        FocusOnLastActionButton();
                        e.Handled = true;
                    }
                    break;
                case Key.Left:
                    {
                        if ((sender as TextBox).Text == string.Empty)
                        {
                            this._sort.Focus();
                            e.Handled = true;
                        }
                    }
                    break;
                default:
                    ArrowKeyNavigator.TextBoxPreviewArrowKeyDown(sender, e);
                    break;
            }
        }
        
        private void SearchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Up from a search control jumps to the last usable action button. Right moves on to
            // the sort combo only from the search button.
            switch (e.Key)
            {
                case Key.Up:
                    {
                        FocusOnLastActionButton();
                        e.Handled = true;
                    }
                    break;
                case Key.Right:
                    {
                        if (sender == _SearchButton)
                        {
                            _sort.Focus();
                            e.Handled = true;
                        }
                    }
                    break;
            }
        }

        private void FocusOnLastActionButton()
        {
            // Every ActionBar child is cast to Button. The last visible and enabled one takes
            // focus; when none qualifies, focus stays where it was.
            for (int i = ActionBar.Children.Count -1; i >= 0; i--)
            {
                Button b = (Button)ActionBar.Children[i];
                if (b.IsVisible && b.IsEnabled)
                {
                    b.Focus();
                    break;
                }
            }
        }
        private void FocusOnFirstActionButton()
        {
            // Same scan from the front: the first visible and enabled button takes focus.
            for (int i = 0; i < ActionBar.Children.Count; i++)
            {
                Button b = (Button)ActionBar.Children[i];
                if (b.IsVisible && b.IsEnabled)
                {
                    b.Focus();
                    break;
                }
            }
        }
        private void ActionButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Left on the first usable button wraps to the last, and Right on the last wraps to
            // the first. With A hidden and B and C usable, Left on B focuses C. Keys pressed on
            // other buttons are not handled and keep their default navigation.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                bool goFindLastButton = (e.Key == Key.Left);
                if (goFindLastButton)
                {
                    for (int i = 0; i < ActionBar.Children.Count; i++)
                    {
                        Button b = (Button)ActionBar.Children[i];
                        if (b.IsVisible && b.IsEnabled)
                        {
                            if (sender == b)
                            {
                                FocusOnLastActionButton();
                                e.Handled = true;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = ActionBar.Children.Count - 1; i >= 0; i--)
                    {
                        Button b = (Button)ActionBar.Children[i];
                        if (b.IsVisible && b.IsEnabled)
                        {
                            if (sender == b)
                            {
                                FocusOnFirstActionButton();
                                e.Handled = true;
                            }
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
