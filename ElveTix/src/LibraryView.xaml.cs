/*
 * Loads the store's category list once per page instance, fills the category combo box with it,
 * and shows the titles of the chosen category, or of a text search, in a carousel with an action
 * bar for the selected title. The first page of a category or search is requested from the UI
 * thread. Its completion handler stores the page, and if more titles exist it starts a
 * BackgroundWorker. The worker pads the results list with a loading placeholder and then requests
 * the remaining pages one at a time, blocking on a ManualResetEvent until the completion handler
 * has merged each page. A separate timer copies the shared results list into the carousel one
 * title per tick: the first pass inserts items, placeholders included, and a second pass swaps
 * placeholders for real titles as they arrive. CancelBackgroundThreads must run before any new
 * request, and Loaded and Unloaded attach and detach the service and control handlers in pairs.
 */
#region usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using hp.PSG.UI.Controls;
using ValletraCentralFx.Framework;
using Timer = System.Timers.Timer;
using Welrano.RCPlugin.Venue.CNBrowseAPI;
using static Valletra.Venue.AuthenticationService;
using UTrace = Framework.UTrace;


#endregion

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for LibraryView.xaml
    /// </summary>
    public partial class LibraryView : Page
    {
        #region Constants

        /// <summary>
        /// Genre ids that decide which service genres become categories. _getGenresFromCN keeps
        /// visible children of _GenreID_Movies other than _GenreID_Movies_Genres, and visible
        /// children of _GenreID_Movies_Genres other than _GenreID_Movies_Genres_Vault.
        /// _GenreID_Movies_NewArrivals is the default category and the first value of
        /// _genreIDBeforeSearch.
        /// </summary>
        private const int _GenreID_Movies = 6706;
        private const int _GenreID_Movies_Genres = 9009401;
        private const int _GenreID_Movies_Genres_Vault = 10687;
        private const int _GenreID_Movies_NewArrivals = 9009402;
        /// <summary>
        /// Marks the search-results entry that SwitchToSearchResultsCategory appends to the combo
        /// box. While this is the current GenreID, OnCategoryChanged searches instead of browsing.
        /// </summary>
        private const int _GenreID_Search = -1;

        /// <summary>
        /// Page size for both browse and search requests. Page n starts at list index (n-1)*25, so
        /// page 3 starts at 50. A count of 60 gives ceil(60/25) = 3 pages.
        /// </summary>
        private const int _ItemsPerRequest = 25;

        #endregion Constants

        #region Member variables

        /// <summary>
        /// Worker that fetches pages 2..N. _FetchDataBackground is the event the worker waits on
        /// after each request. The completion handlers set it once a page is merged, and
        /// CancelBackgroundThreads sets it to release a waiting worker.
        /// </summary>
        private BackgroundWorker _DataThread = new BackgroundWorker();
        private ManualResetEvent _FetchDataBackground = new ManualResetEvent(false);
        /// <summary>
        /// Cleared when DoWork starts and set by RunWorkerCompleted, whether the worker finished or
        /// returned early. The pull timer stops only when this flag and its own stop condition both
        /// hold.
        /// </summary>
        private bool _allDataFetched;
        /// <summary>
        /// Set once a first category page has been stored, and cleared when a new navigation starts
        /// from the UI thread. Loaded uses it to choose between ResumeQuery and a fresh
        /// OnCategoryChanged.
        /// </summary>
        private bool _canResumeQuery;
        /// <summary>
        /// Cleared before every request and set when a page's titles are merged. The worker drops a
        /// page from _PagesToRequest only when this is set, so a page that did not merge stays in
        /// the list and is requested again.
        /// </summary>
        private bool _titlesAdded;

        /// <summary>
        /// Carousel position saved on unload, but only when categories exist.
        /// </summary>
        private int OldSelectedIndex { get; set; }
        /// <summary>
        /// Cursor for the pull timer. TitleData is assigned the live results list, so the worker's
        /// later page merges show up in it. Passes is 1 when the list is already complete (insert
        /// only) and 2 when pages are still coming (insert, then replace placeholders).
        /// </summary>
        internal class PullTitleInfo
        {
            public List<TitleListing> TitleData;
            public int CurrentItem;
            public int Passes = 1;
            public int CurrentPass = 1;

            public PullTitleInfo(List<TitleListing> titleData, int passes)
            {
                TitleData = titleData;
                Passes = passes;
            }
        }

        /// <summary>
        /// Arguments for DoWork. GenreID selects the browse genre. SearchInitiated switches to the
        /// search list and search request. Resuming keeps the existing _PagesToRequest instead of
        /// rebuilding it.
        /// </summary>
        internal struct WorkerArgs
        {
            public int GenreID;
            public bool SearchInitiated;
            public bool Resuming;
        }

        /// <summary>
        /// Pages still to fetch. Page 1 is always requested from the UI thread, so the list starts
        /// at 2. It survives between worker runs so that a resumed worker continues where the last
        /// one stopped.
        /// </summary>
        private List<int> _PagesToRequest = new List<int>();
        /// <summary>
        /// Plain copy of TitleCount, kept in step by its setter. The worker and timer threads read
        /// this field because WPF dependency property values can only be read on the owning thread.
        /// </summary>
        private int _TitleCount;
        private bool _error_loading_store { get; set; }
        private bool _error_loading_categories { get; set; }
        private bool _isRunningQuery;
        private bool _isRunningSearch;
        /// <summary>
        /// A single shared placeholder listing whose TitleName is the localized loading text. The
        /// worker pads result lists with this same instance, and other code recognizes placeholders
        /// by comparing TitleName with _LoadingString.
        /// </summary>
        private TitleListing _LoadingItem = new TitleListing();
        /// <summary>
        /// When true, SetTitleInfoVisibility(true) moves keyboard focus to the carousel. It is set
        /// on load, and after each UI-thread page from whether that page began at index 0.
        /// </summary>
        private bool _setInitialFocus;
        /// <summary>
        /// Set by the pull timer after its last pass, or by an empty search. Loaded and ResumeQuery
        /// skip reloading once it is set.
        /// </summary>
        private bool _resultsAreComplete;
        private string _LoadingString;
        private bool _showRentalMoviesOnly { get; set; }

        /// <summary>
        /// Category state: whether every page has been fetched, the service's total count, the
        /// results list (placeholders included) and the token of the latest request.
        /// </summary>
        private bool _categoryResultsAreLoaded;
        private int _categoryTitleCount;
        private List<TitleListing> _categoryResults = new List<TitleListing>();
        /// <summary>
        /// A new Guid is made for every request. Completion handlers drop events whose UserState is
        /// not the current token, which discards answers to superseded requests. The comparison is
        /// between object references, so it relies on the event returning the same token object
        /// that was passed in.
        /// </summary>
        private object _categoryUserState;

        /// <summary>
        /// Search counterpart of the category state. The cached list lets OnCategoryChanged show
        /// earlier search results again without a new request.
        /// </summary>
        private bool _searchResultsAreLoaded;
        private int _searchTitleCount;
        private List<TitleListing> _searchResults = new List<TitleListing>();
        private object _searchUserState;
        /// <summary>
        /// Category to return to when a search is stopped. OnSearch updates it only while a real
        /// category is showing.
        /// </summary>
        private int _genreIDBeforeSearch = _GenreID_Movies_NewArrivals;
        /// <summary>
        /// Set by showErrorWindow and read by getErrorDialogText when the dialog is built.
        /// </summary>
        private ErrorCondition _err = ErrorCondition.GeneralError;
        private bool _firstSearchResultsReturned;
        private object _bonusAssetUserState;

        private ManualResetEvent _WorkerGetTitles = new ManualResetEvent(false);
        /// <summary>
        /// One-shot 10 ms timer that moves the error dialog out of the failing call and onto the
        /// dispatcher.
        /// </summary>
        private Timer _errorLoading;
        /// <summary>
        /// Ticks every 100 ms. AutoReset keeps its default, but the tick handler stops the timer
        /// first and restarts it at the end, so ticks never overlap.
        /// </summary>
        private Timer _pullTitlesTimer;
        private string _LastSearch;
        /// <summary>
        /// At most one title moves per tick. A 60-title list therefore needs at least 60 ticks,
        /// about 6 seconds per pass at 100 ms, plus dispatcher time.
        /// </summary>
        private int _itemsPerTick = 1;
        private PullTitleInfo _pullTitlesInfo;
        /// <summary>
        /// Set by StopPullingTitles and checked between items inside a tick, so a tick that is
        /// already running exits early.
        /// </summary>
        private bool _pullTitlesStopped;

        #endregion Member variables

        #region Dependency properties

        /// <summary>
        /// Status text for the search box. It is set to the no-results message, and cleared on
        /// category change, on stop and on any edit of the search text.
        /// </summary>
        public static readonly DependencyProperty SearchStatusProperty =
            DependencyProperty.Register("SearchStatus", typeof(string), typeof(LibraryView), new UIPropertyMetadata(""));

        public string SearchStatus
        {
            get { return (string)GetValue(SearchStatusProperty); }
            set { SetValue(SearchStatusProperty, value); }
        }

        public static readonly DependencyProperty GenreIDProperty =
            DependencyProperty.Register("GenreID", typeof(int), typeof(LibraryView), new UIPropertyMetadata(0));

        /// <summary>
        /// Current category id, or _GenreID_Search while search results are shown.
        /// categoryList_SelectionChanged compares against it to ignore selections of the category
        /// already showing.
        /// </summary>
        public int GenreID
        {
            get { return (int)GetValue(GenreIDProperty); }
            set { SetValue(GenreIDProperty, value); }
        }

        public static readonly DependencyProperty GenresProperty =
            DependencyProperty.Register("Genres", typeof(Dictionary<int, Genre>), typeof(LibraryView), new UIPropertyMetadata(null));

        /// <summary>
        /// Map from genre id to genre, as filtered by _getGenresFromCN. When it is null or empty,
        /// Loaded runs its first-time setup.
        /// </summary>
        public Dictionary<int, Genre> Genres
        {
            get { return (Dictionary<int, Genre>)GetValue(GenresProperty); }
            set { SetValue(GenresProperty, value); }
        }

        public static readonly DependencyProperty SelectedTitleNumProperty =
            DependencyProperty.Register("SelectedTitleNum", typeof(int), typeof(LibraryView), new UIPropertyMetadata(0));

        /// <summary>
        /// One-based position of the selected title, or 0 when nothing is selected.
        /// </summary>
        public int SelectedTitleNum
        {
            get { return (int)GetValue(SelectedTitleNumProperty); }
            set { SetValue(SelectedTitleNumProperty, value); }
        }

        public static readonly DependencyProperty TitleCountProperty =
            DependencyProperty.Register("TitleCount", typeof(int), typeof(LibraryView), new UIPropertyMetadata(0));

        public int TitleCount
        {
            get { return (int)GetValue(TitleCountProperty); }
            // Bindings and styles call SetValue directly, so _TitleCount only follows values
            // assigned through this property.
            set
            {
                SetValue(TitleCountProperty, value);
                _TitleCount = value;
            }
        }

        public static readonly DependencyProperty SelectedTitleNameProperty =
            DependencyProperty.Register("SelectedTitleName", typeof(string), typeof(LibraryView), new UIPropertyMetadata(""));

        public string SelectedTitleName
        {
            get { return (string)GetValue(SelectedTitleNameProperty); }
            set { SetValue(SelectedTitleNameProperty, value); }
        }

        public static readonly DependencyProperty CarouselCurrentItemProperty =
            DependencyProperty.Register("CarouselCurrentItem", typeof(int), typeof(LibraryView), new UIPropertyMetadata(0, OnCarouselCurrentItemChanged));

        /// <summary>
        /// One-way bound to Carousel.CurrentItem in Loaded, so carousel moves reach
        /// OnCarouselCurrentItemChanged.
        /// </summary>
        public int CarouselCurrentItem
        {
            get { return (int)GetValue(CarouselCurrentItemProperty); }
            set { SetValue(CarouselCurrentItemProperty, value); }
        }

        /// <summary>
        /// Runs on every carousel move. It repositions the slider, then refreshes the action bar,
        /// but only for an index in 0..Count-1, so an empty carousel leaves the action bar as it
        /// was.
        /// </summary>
        private static void OnCarouselCurrentItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LibraryView rtn = d as LibraryView;
            int selectedIndex = (int)e.NewValue;

            if (rtn != null)
            {
                rtn.AdjustSliderForCurrentItem(selectedIndex);

                if (selectedIndex >= 0 && selectedIndex < rtn.Carousel.Count)
                {
                    rtn.SetActionBarSettings((MovieItem)rtn.Carousel.Children[selectedIndex]);
                }
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public LibraryView()
        {
            // A failure here is only logged, and construction goes on with whatever
            // InitializeComponent managed to set up.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Error(ex);
            }

            // A registry value of 1 means rental-only. Requests then ask for the rent purchase
            // type instead of moviepass.
            _showRentalMoviesOnly = SettingsAndPrefs.Settings.Registry.ShowOnlyRental == 1;
            _error_loading_store = false;
            GenreID = _GenreID_Movies_NewArrivals;

            // The placeholder's TitleName is the localized loading text. Later code uses that
            // string to tell placeholders from real titles.
            _LoadingString = TryFindResource("Store.Loading") as string;
            _LoadingItem.TitleName = _LoadingString;
            _LoadingItem.MPAARating = string.Empty;
            _LoadingItem.BoxArtPrefix = string.Empty;

            Loaded += LibraryView_Loaded;
            Unloaded += LibraryView_Unloaded;
        }

        #endregion

        #region loaded/unloaded event handlers

        /// <summary>
        /// Runs on every navigation to this page. The first time, it builds timers, fetches
        /// categories, fills the combo box and wires the worker. After that, it only restarts
        /// unfinished work. The handlers added at the end are removed in LibraryView_Unloaded, so
        /// each load and unload pair leaves one subscription.
        /// </summary>
        private void LibraryView_Loaded(object sender, RoutedEventArgs e)
        {
            UTrace.TraceOut.Info("Library View loaded");

            // This event is called everytime a user returns to this page.
            // The Store categories and carousel contents dont change much, hence dont reload when there is a page load event.
            if (Genres == null || (Genres != null && Genres.Count == 0))
            {
                // The timers are created before _getGenresFromCN runs, because its error path
                // calls showErrorWindow, which starts _errorLoading.
                _errorLoading = new Timer();
                _errorLoading.Interval = 10;
                _errorLoading.Elapsed += _errorLoading_Elapsed;
                _errorLoading.AutoReset = false;

                _pullTitlesTimer = new Timer();
                _pullTitlesTimer.Interval = 100;
                _pullTitlesTimer.Elapsed += _pullTitlesTimer_Tick;

                _error_loading_categories = false;
                ErrorLoadingStore.Visibility = Visibility.Collapsed;

                // The category request is synchronous on the UI thread. On failure it returns an
                // empty map and sets the error flags.
                Genres = _getGenresFromCN();

                if (!_error_loading_categories)
                {
                    // populate combobox
                    _populateCategoryList(GenreID);
                }
                // Subscribed after _populateCategoryList, so the initial SelectedIndex set while
                // filling the list does not start a load.
                categoryList.SelectionChanged += categoryList_SelectionChanged;

                if (!_error_loading_store)
                {
                    _DataThread.DoWork += _DataThread_DoWork;
                    _DataThread.RunWorkerCompleted += _DataThread_RunWorkerCompleted;
                    _DataThread.WorkerSupportsCancellation = true;

                    Binding bnd_slider = new Binding("CurrentItem");
                    bnd_slider.Source = Carousel;
                    bnd_slider.Mode = BindingMode.OneWay;
                    bnd_slider.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    // Ties CarouselCurrentItem to the carousel so slider and action bar follow it.
                    SetBinding(CarouselCurrentItemProperty, bnd_slider);
                }
            }

            // Re-enables the carousel, which OpenSynopsesScreen disables before leaving the page.
            CarouselGrid.IsEnabled = true;

            // Handle categoryList, searchBar visibility
            if (TitleCount == 0 && GenreID == _GenreID_Movies_NewArrivals && !_error_loading_store)
            {
                // First-ever load with the default category and no store error: show the controls
                // and fetch page 1.
                CategoryAndSearchGrid.Visibility = Visibility.Visible;
                OnCategoryChanged();
            }
            else if (_error_loading_store)
            {
                // The flag stays set for the queued error handler, which shows the store error
                // and clears it.
                CategoryAndSearchGrid.Visibility = Visibility.Hidden;
            }
            else // This branch is meant for page loads after navigating away from the page.
            {
                CategoryAndSearchGrid.Visibility = Visibility.Visible;

                // On a return visit, unfinished loading is resumed if a first page exists, and
                // otherwise restarted.
                if (!_resultsAreComplete)
                {
                    if (_canResumeQuery)
                    {
                        ResumeQuery();
                    }
                    else
                    {
                        OnCategoryChanged();
                    }
                }

                // On a return visit, focus goes back to the carousel.
                Carousel.Focus();
            }

            if (_error_loading_categories)
            {
                CategorySpinnerArea.Visibility = Visibility.Collapsed;
                NoCategoriesText.Visibility = Visibility.Visible;
            }
            else
            {
                CategorySpinnerArea.Visibility = Visibility.Visible;
                NoCategoriesText.Visibility = Visibility.Collapsed;
            }

            // Attached on every load, paired with the removals in Unloaded.
            SettingsAndPrefs.Settings.Registry.ChangedShowOnlyRental += Registry_ChangedShowOnlyRental;
            CarouselSlider.ValueChanged += CarouselSlider_ValueChanged;

            ElveTix.BrowseAPI.getTitlesByNavigationCompleted += getTitlesByNavigationCompleted;
            ElveTix.BrowseAPI.searchForTitleDetailCompleted += searchForTitleDetailCompleted;
            DownloadAPI.getBonusAssetURLCompleted += getBonusAssetURLCompleted;
            Carousel.Launch += Carousel_Launch;
            _setInitialFocus = true;
        }

       

        /// <summary>
        /// Restarts an unfinished load after a return to the page. Resuming keeps _PagesToRequest,
        /// and the worker runs only if the list for the current mode is not fully loaded.
        /// RunWorkerAsync throws when the worker is busy, so this depends on the worker having
        /// stopped, which CancelBackgroundThreads in Unloaded waits for. The pull timer then
        /// continues from the saved cursor; StartPullingTitles ignores a null cursor.
        /// </summary>
        private void ResumeQuery()
        {
            if (!_resultsAreComplete)
            {
                WorkerArgs args = new WorkerArgs();
                args.GenreID = GenreID;
                args.Resuming = true;

                if (GenreID == _GenreID_Search && !_searchResultsAreLoaded)
                {
                    args.SearchInitiated = true;
                    _DataThread.RunWorkerAsync(args);
                }
                else if (GenreID != _GenreID_Search && !_categoryResultsAreLoaded)
                {
                    _DataThread.RunWorkerAsync(args);
                }

                StartPullingTitles(_pullTitlesInfo);
            }
        }
        

        /// <summary>
        /// Background work is cancelled before the handlers are detached, so no late completion
        /// updates a page that is no longer shown.
        /// </summary>
        private void LibraryView_Unloaded(object sender, RoutedEventArgs e)
        {
            CancelBackgroundThreads();

            // Genres was set on load; _getGenresFromCN returns an empty map rather than null.
            if (Genres.Count > 0)
                OldSelectedIndex = Carousel.CurrentItem;
            SettingsAndPrefs.Settings.Registry.ChangedShowOnlyRental -= Registry_ChangedShowOnlyRental;
            CarouselSlider.ValueChanged -= CarouselSlider_ValueChanged;
            ElveTix.BrowseAPI.getTitlesByNavigationCompleted -= getTitlesByNavigationCompleted;
            ElveTix.BrowseAPI.searchForTitleDetailCompleted -= searchForTitleDetailCompleted;
            DownloadAPI.getBonusAssetURLCompleted -= getBonusAssetURLCompleted;
            Carousel.Launch -= Carousel_Launch;
        }

        #endregion

        #region Store categories functionality

        /// <summary>
        /// Fetches the navigation tree synchronously and keeps two levels of visible genres. A
        /// duplicate id overwrites the earlier entry. An empty tree only sets
        /// _error_loading_categories. Any exception also shows the error dialog, and returns an
        /// empty map, so the next Loaded runs its first-time setup again.
        /// </summary>
        private Dictionary<int, Genre> _getGenresFromCN()
        {
            Dictionary<int, Genre> retVal = new Dictionary<int, Genre>();
            try
            {
                // check for connection
                if (CommonUtility.SilentCheckInternet() == false)
                {
                    // The message is chosen so that showErrorWindow classifies it as
                    // NoInternetConnection.
                    throw new Exception("The remote name");
                }

                GenreRequest genreReq = ElveTix.BrowseAPI.getNavigation();
                UTrace.TraceOut.Info("request set");

                // First branch: direct children of the movies genre, except the genres container
                // itself. Second: children of that container, except the vault genre.
                foreach (Genre g in genreReq.Genres)
                {
                    if (g.Visible && g.ParentId == _GenreID_Movies && g.ID != _GenreID_Movies_Genres)
                    {
                        retVal[g.ID] = g;
                    }
                    else if (g.Visible && g.ParentId == _GenreID_Movies_Genres && g.ID != _GenreID_Movies_Genres_Vault)
                    {
                        retVal[g.ID] = g;
                    }
                }

                if (genreReq.Genres.Length == 0)
                {
                    _error_loading_categories = true;
                }
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Info("An error occured during Get genres from evbetec: \n\n {0} \n\n", ex.Message);
                
                if (IsLoaded && CategoryAndSearchGrid != null)
                {
                    CategoryAndSearchGrid.Visibility = Visibility.Hidden;
                    _error_loading_store = true;
                }

                // The innermost exception's message is used, because that text drives the
                // classification in showErrorWindow.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                showErrorWindow(ex.Message);
                _error_loading_categories = true;
            }

            return retVal;
        }

        /// <summary>
        /// Rebuilds the combo box from Genres. Each item keeps its Genre in DataContext, which the
        /// selection handlers read back. If no id matches selectedGenreId, nothing is selected.
        /// </summary>
        private void _populateCategoryList(int selectedGenreId)
        {
            categoryList.Items.Clear();
            foreach (Genre g in Genres.Values)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = g.Name;
                comboBoxItem.DataContext = g;
                comboBoxItem.Style = TryFindResource("NoirVenueComboBoxItem") as Style;
                int index = categoryList.Items.Add((object)comboBoxItem);
                if (g.ID == selectedGenreId)
                    categoryList.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Setting SelectedItem raises SelectionChanged. When the id differs from GenreID, that
        /// handler loads the category, which is how StopSearch returns to a category. An id that is
        /// not in the list does nothing.
        /// </summary>
        private void SelectCategory(int selectedGenreId)
        {
            foreach (ComboBoxItem item in categoryList.Items)
            {
                Genre g = item.DataContext as Genre;
                if (g.ID == selectedGenreId)
                {
                    categoryList.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Comparing with GenreID filters out programmatic selections of the category already
        /// current, such as the one SwitchToSearchResultsCategory makes.
        /// </summary>
        private void categoryList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)categoryList.SelectedItem;

            if (cbi != null && cbi.DataContext != null)
            {
                Genre g = cbi.DataContext as Genre;
                if (g.ID != GenreID)
                {
                    GenreID = g.ID;
                    OnCategoryChanged();
                }
            }
        }

        /// <summary>
        /// Only the search cache is dropped. A navigation reload always starts again from page 1 in
        /// OnCategoryChanged.
        /// </summary>
        private void Registry_ChangedShowOnlyRental(bool enabled)
        {
            _showRentalMoviesOnly = enabled;
            _searchTitleCount = 0;
            _searchResultsAreLoaded = false;

            // Reloading touches controls, so it is queued on the dispatcher. The cached search
            // count and results are dropped so no stale search survives the filter change.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                (DispatcherOperationCallback)delegate(object o)
                {
                    OnCategoryChanged();
                    return null;
                }, null);
        }

        /// <summary>
        /// Central reload, ignored until the page is loaded. All running work is cancelled first.
        /// In search mode, cached results are replayed, or page 1 is requested again using the
        /// current search box text. Otherwise the search entry and search UI are reset and page 1
        /// of GenreID is requested.
        /// </summary>
        private void OnCategoryChanged()
        {
            if (IsLoaded)
            {
                // The first time this page is loaded, it will bump this off.  After that,
                // we will not want to do this manually.
                if (CategoryAndSearchGrid.Visibility == Visibility.Hidden)
                {
                    ErrorLoadingStore.Visibility = Visibility.Collapsed;
                    CategoryAndSearchGrid.Visibility = Visibility.Visible;
                }

                CancelBackgroundThreads();

                if (GenreID == _GenreID_Search)
                {
                    if (_searchResultsAreLoaded)
                    {
                        ReplaceCarouselData(_searchResults);
                    }
                    else
                    {
                        GetTitlesBySearch(1);
                    }
                }
                else
                {
                    RemoveSearchResultsCategory();
                    _SearchText.Text = string.Empty;
                    _SearchText.IsEnabled = true;
                    _StopSearchButton.Visibility = Visibility.Collapsed;
                    _SearchButton.IsEnabled = true;
                    SearchStatus = string.Empty;
                    GetTitlesByNavigation(1, GenreID);
                }
            }
        }

        /// <summary>
        /// The handler is detached around the assignment, so a slider move made to follow the
        /// carousel does not scroll the carousel again.
        /// </summary>
        private void ManuallyResetSlider(double newValue)
        {
            CarouselSlider.ValueChanged -= CarouselSlider_ValueChanged;
            CarouselSlider.Value = newValue;
            CarouselSlider.ValueChanged += CarouselSlider_ValueChanged;
        }

        /// <summary>
        /// Only user moves of the slider reach this handler, and they scroll the carousel between
        /// the old and new positions.
        /// </summary>
        private void CarouselSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Carousel.Scroll(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Runs on the worker thread. It pads the results list with placeholders up to _TitleCount,
        /// so that each later page can overwrite its own slots, then fetches the pages one at a
        /// time. The completion handlers tell these requests from the UI thread's by
        /// Thread.CurrentThread.IsBackground.
        /// </summary>
        private void _DataThread_DoWork(object sender, DoWorkEventArgs e)
        {
            _allDataFetched = false;

            WorkerArgs args = (WorkerArgs)e.Argument;
            // For example, 60 titles give 3 pages, so the list becomes [2, 3].
            int totalPageCount = (int)Math.Ceiling(_TitleCount / (double)_ItemsPerRequest);

            if (!args.Resuming)
            {
                _PagesToRequest.Clear();
                _PagesToRequest.Capacity = totalPageCount;
                for (int i = 2; i <= totalPageCount; i += 1)
                {
                    _PagesToRequest.Add(i);
                }
            }

            // The placeholder padding fills the list to the full count. With 60 titles and page 1
            // already holding 25, 35 placeholders are added.
            List<TitleListing> results = args.SearchInitiated ? _searchResults : _categoryResults;
            results.Capacity = _TitleCount;

            while (results.Count < _TitleCount)
            {
                if (_DataThread.CancellationPending)
                {
                    return;
                }

                results.Add(_LoadingItem);
            }

            // Requests are sequential: each waits for its completion handler before the next
            // starts.
            while (_PagesToRequest.Count > 0)
            {
                if (_DataThread.CancellationPending)
                {
                    return;
                }

                int page = _PagesToRequest[0];

                if (args.SearchInitiated)
                {
                    GetTitlesBySearch(page);
                }
                else
                {
                    GetTitlesByNavigation(page, args.GenreID);
                }

                // Reset right after the wait makes the event act as a one-shot signal for the next
                // page. The wait also ends when CancelBackgroundThreads sets the event, and the
                // cancellation check at the top of the loop then exits.
                _FetchDataBackground.WaitOne();
                _FetchDataBackground.Reset();

                if (_titlesAdded)
                {
                    _PagesToRequest.Remove(page);
                }
            }

            // The loaded flag is set only on a full, uncancelled run, so ResumeQuery can tell
            // whether to start the worker again.
            if (!_DataThread.CancellationPending)
            {
                if (args.SearchInitiated)
                {
                    _searchResultsAreLoaded = true;
                }
                else
                {
                    _categoryResultsAreLoaded = true;
                }
            }
        }

        /// <summary>
        /// Runs after every worker run, cancelled or not.
        /// </summary>
        private void _DataThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _allDataFetched = true;
        }

        /// <summary>
        /// Stops the pull timer, then stops the worker and waits for it, then cancels outstanding
        /// service calls. BackgroundWorker clears IsBusy only after its completion, posted to this
        /// thread, has run, so the loop pumps messages with DoEvents instead of blocking. Without
        /// an Application it stops waiting.
        /// </summary>
        private void CancelBackgroundThreads()
        {
            StopPullingTitles();

            if (_DataThread.IsBusy)
            {
                _DataThread.CancelAsync();
                // Releases a worker blocked in WaitOne so that it can see the cancellation.
                _FetchDataBackground.Set();
                while (_DataThread.IsBusy)
                {
                    if (Application.Current != null)
                    {
                        (Application.Current as Valletra.WPF.Windows.ApplicationBase).DoEvents();
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // All three tokens are cancelled, because a running query can be any one of these
            // requests.
            if (_isRunningQuery)
            {
                ElveTix.BrowseAPI.CancelAsync(_categoryUserState);
                ElveTix.BrowseAPI.CancelAsync(_searchUserState);
                ElveTix.BrowseAPI.CancelAsync(_bonusAssetUserState);
            }
            _isRunningQuery = false;
        }

        private void Carousel_Launch(object sender, RoutedEventArgs e)
        {
            OpenSynopsesScreen();
        }
        #endregion

        #region Search functionality

        /// <summary>
        /// Enter runs the search, and Escape stops or clears it.
        /// </summary>
        private void OnSearchBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                _SearchButton.Focus();
                _SearchText.Focus();
                OnSearch(sender, e);
            }
            else if (e.Key == Key.Escape)
            {
                OnStopSearch(sender, e);
            }
        }

        private void OnSearchBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(_SearchText.Text))
            {
                _StopSearchButton.Visibility = Visibility.Visible;
            }
            else
            {
                _StopSearchButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Empty text is ignored. The prior category is recorded only outside search mode, so
        /// repeated searches still return to the real category. The search controls stay disabled
        /// until the answer re-enables them.
        /// </summary>
        private void OnSearch(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_SearchText.Text))
            {
                return;
            }

            if (GenreID != _GenreID_Search)
            {
                _genreIDBeforeSearch = GenreID;
            }

            CancelBackgroundThreads();
            GetTitlesBySearch(1);
            _SearchText.IsEnabled = false;
            _SearchButton.IsEnabled = false;
        }

        /// <summary>
        /// Appends the search-results entry on first use, and then selects it.
        /// </summary>
        private void SwitchToSearchResultsCategory()
        {
            int category = FindSearchResultsCategory();

            if (category == -1)
            {
                Genre g = new Genre();
                g.Name = TryFindResource("Store.SearchResultsLabel") as string;
                g.ID = _GenreID_Search;
                g.ParentId = 0;
                g.Visible = true;

                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = g.Name;
                comboBoxItem.DataContext = g;
                comboBoxItem.Style = TryFindResource("NoirVenueComboBoxItem") as Style;
                category = categoryList.Items.Add(comboBoxItem);
            }

            // GenreID is set first, so the selection change finds the search category current
            // and starts no second search.
            GenreID = _GenreID_Search;
            categoryList.SelectedIndex = category;
        }

        /// <summary>
        /// The entry is normally the last item, since it is always appended, so that slot is
        /// checked first before a full scan. Returns -1 when the entry is absent.
        /// </summary>
        private int FindSearchResultsCategory()
        {
            int category = -1;

            if (categoryList.Items.Count > 0)
            {
                ComboBoxItem cbi = categoryList.Items[categoryList.Items.Count - 1] as ComboBoxItem;
                if (cbi != null && cbi.DataContext != null)
                {
                    Genre g = cbi.DataContext as Genre;
                    if (g.ID == _GenreID_Search)
                    {
                        category = categoryList.Items.Count - 1;
                    }
                }
            }

            if (category == -1)
            {
                foreach (ComboBoxItem cbi in categoryList.Items)
                {
                    if (cbi != null && cbi.DataContext != null)
                    {
                        Genre g = cbi.DataContext as Genre;
                        if (g.ID == _GenreID_Search)
                        {
                            category = categoryList.Items.IndexOf(cbi);
                            break;
                        }
                    }
                }
            }

            return category;
        }

        private void RemoveSearchResultsCategory()
        {
            int category = FindSearchResultsCategory();
            if (category != -1)
            {
                categoryList.Items.RemoveAt(category);
            }
        }

        private void OnStopSearch(object sender, EventArgs e)
        {
            StopSearch();
        }

        /// <summary>
        /// While a search request is outstanding, that request is cancelled. If a real category is
        /// still showing, because no search results have arrived yet, its view and loading are
        /// restored. Otherwise the prior category is selected, and the selection handler reloads
        /// it. When the prior category is already current, SelectCategory changes nothing.
        /// </summary>
        private void StopSearch()
        {
            if (_isRunningSearch)
            {
                CancelBackgroundThreads();
                if (GenreID != _GenreID_Search)
                {
                    SetTitleInfoVisibility(true);
                    ShowBusySpinner(false);
                    ResumeQuery();
                }
                else
                {
                    SelectCategory(_genreIDBeforeSearch);
                }
            }
            else
            {
                SelectCategory(_genreIDBeforeSearch);
            }
            SearchStatus = string.Empty;
            _SearchText.Text = string.Empty;
            _SearchText.IsEnabled = true;
            _SearchText.Focus();
            _StopSearchButton.Visibility = Visibility.Collapsed;
            _SearchButton.IsEnabled = true;
        }

        #endregion
        #region Busy spinner functionality
        /// <summary>
        /// The carousel and action bar are disabled while the spinner shows, so input cannot act on
        /// a list that is being rebuilt.
        /// </summary>
        private void ShowBusySpinner(bool show)
        {
            CarouselGrid.IsEnabled = !show;

            ActionBar.IsEnabled = !show;

            BusySpinnerBG.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            BusySpinnerBG2.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            BusySpinner.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            BusySpinner.AutoShow = show;
        }

        #endregion

        #region Action bar functionality

        /// <summary>
        /// Used only for a cached search list that is already complete, so one insert pass is
        /// enough. SetTitleInfoVisibility(true) runs before the timer has inserted anything, so the
        /// action bar starts out cleared.
        /// </summary>
        private void ReplaceCarouselData(List<TitleListing> titleData)
        {
            SetTitleInfoVisibility(false);
            Carousel.Clear();
            TitleCount = titleData.Count;
            StartPullingTitles(new PullTitleInfo(titleData, 1));
            SetTitleInfoVisibility(true);
        }

        /// <summary>
        /// Only the first trailer asset is requested. A new token makes getBonusAssetURLCompleted
        /// ignore older answers. The spinner stays on until that handler turns it off, and an
        /// exception while starting the call goes to the error dialog.
        /// </summary>
        private void TrailerButton_Click(object sender, RoutedEventArgs e)
        {
            MovieItem item = Carousel.SelectedItem as MovieItem;
            if (item != null)
            {
                foreach (BonusAsset bonus in item.TitleListing.BonusAssets)
                {
                    if (bonus.BonusType == BonusAssetType.bonustrailer)
                    {
                        _bonusAssetUserState = Guid.NewGuid();
                        ShowBusySpinner(true);
                        try
                        {
                            DownloadAPI.getBonusAssetURLAsync(bonus.BonusAssetID, _bonusAssetUserState);
                        }
                        catch (Exception ex)
                        {
                            UTrace.TraceOut.Info("An error occured: {0}", ex.Message);
                            while (ex.InnerException != null)
                            {
                                ex = ex.InnerException;
                            }
                            showErrorWindow(ex.Message);
                        }
                        break;
                    }
                }
            }
        }

        private void SynopsesButton_Click(object sender, RoutedEventArgs e)
        {
            OpenSynopsesScreen();
        }

        /// <summary>
        /// Rent and buy send the selected listing to the purchase command, differing only in
        /// PurchaseType.
        /// </summary>
        private void RentButton_Click(object sender, RoutedEventArgs e)
        {
            MovieItem item = Carousel.SelectedItem as MovieItem;
            if (item != null)
            {
                PurchaseData purchase = new PurchaseData();
                purchase.TitleListing = item.TitleListing;
                purchase.PurchaseType = StreamAPIPurchaseType.rent;

                ElveTix.PurchaseCmd.Execute(purchase, ElveTix.Instance);
            }
        }

        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            MovieItem item = Carousel.SelectedItem as MovieItem;
            if (item != null)
            {
                PurchaseData purchase = new PurchaseData();
                purchase.TitleListing = item.TitleListing;
                purchase.PurchaseType = StreamAPIPurchaseType.buy;

                ElveTix.PurchaseCmd.Execute(purchase, ElveTix.Instance);
            }
        }

        #endregion

        #region Error handling functions

        /// <summary>
        /// A System.Timers.Timer without a SynchronizingObject raises Elapsed on a pool thread, so
        /// the dialog and control changes are queued on the dispatcher. The dialog's strings are,
        /// in order, the title, the common cannot-contact line and the explanation. The final
        /// cancel also releases a worker waiting for a page that failed.
        /// </summary>
        private void _errorLoading_Elapsed(object sender, ElapsedEventArgs e)
        {
            UTrace.TraceOut.Info("Error loading elapsed");

            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            (DispatcherOperationCallback)delegate(object o)
            {
                UTrace.TraceOut.Info("Error loading dispatch");
                List<string> strings = getErrorDialogText();

                MessageDialog.ShowMessage(strings[0], strings[1], strings[2], TryFindResource("TextCommon.Ok") as string, null);

                if (_error_loading_store)
                {
                    ErrorLoadingStore.Visibility = Visibility.Visible;
                    _error_loading_store = false;
                }
                CancelBackgroundThreads();
                
                return null;
            }, null);
        }

        /// <summary>
        /// Builds the dialog's title, common line and explanation from _err. DownForMaintenance and
        /// GeneralError share the timeout text, and any other value, SystemUnresponsive among them,
        /// takes the default branch.
        /// </summary>
        private List<string> getErrorDialogText()
        {
            StringBuilder sb = new StringBuilder();
            List<string> strings = new List<string>();

            switch (_err)
            {
                case ErrorCondition.DownForMaintenance:
                    strings.Add(TryFindResource("Store.Error_TimeoutTitle") as string);
                    sb.Append(TryFindResource("Store.Error_TimeoutExplain") as string);
                    break;
                case ErrorCondition.IncorrectClockOrDate:
                    strings.Add(TryFindResource("Store.Error_ClockTitle") as string);
                    sb.Append(TryFindResource("Store.Error_ClockExplain") as string);
                    break;
                case ErrorCondition.NoInternetConnection:
                    strings.Add(TryFindResource("Store.Error_NotConnectedTitle") as string);
                    sb.Append(TryFindResource("Store.Error_NotConnectedExplain") as string);
                    break;
                case ErrorCondition.SystemError:
                    strings.Add(TryFindResource("Store.Error_GeneralTitle") as string);
                    sb.Append(TryFindResource("Store.Error_GeneralExplain") as string);
                    break;
                case ErrorCondition.TitleCountError:
                    strings.Add(TryFindResource("Store.Error_TitlesChangedTitle") as string);
                    sb.Append(TryFindResource("Store.Error_TitlesChanged") as string);
                    break;
                case ErrorCondition.GeneralError:
                default:
                    strings.Add(TryFindResource("Store.Error_TimeoutTitle") as string);
                    sb.Append(TryFindResource("Store.Error_TimeoutExplain") as string);
                    break;
            }

            strings.Add(TryFindResource("Store.Error_CannotContact") as string);
            strings.Add(sb.ToString());

            return strings;
        }

        /// <summary>
        /// Classifies the message by substring, first match first, and then starts the dialog
        /// timer. An empty message stays GeneralError. A message containing "timed out" becomes
        /// SystemUnresponsive, which getErrorDialogText shows with the default text.
        /// </summary>
        private void showErrorWindow(string errorMsg)
        {
            _err = ErrorCondition.GeneralError;

            if (errorMsg.Contains("The remote name"))
            {
                _err = ErrorCondition.NoInternetConnection;
            }
            else if (errorMsg.Contains("clocks"))
            {
                _err = ErrorCondition.IncorrectClockOrDate;
            }
            else if (errorMsg.Contains("Server unavailable"))
            {
                _err = ErrorCondition.SystemError;
            }
            else if (errorMsg.Contains("timed out") || errorMsg.Contains("A connection attempt failed"))
            {
                _err = ErrorCondition.SystemUnresponsive;
            }

            _errorLoading.Start();
        }

        #endregion Error handling

        #region Helper functions

        /// <summary>
        /// Opens the detail screen only for a real title: a placeholder's TitleName is the loading
        /// text. The listing is fetched synchronously, and only ResponseCode 0 proceeds. The
        /// carousel grid is disabled before leaving and is re-enabled by Loaded.
        /// </summary>
        private void OpenSynopsesScreen()
        {
            if (Carousel.CurrentItem >= 0 && Carousel.CurrentItem < Carousel.Count)
            {
                MovieItem item = Carousel.SelectedItem as MovieItem;
                if(item != null)
                {
                    if ((item.TitleListing != null)
                         && (item.TitleListing.TitleName != null)
                         && (item.TitleListing.TitleName != _LoadingString))
                    {
                        try
                        {
                            TitleListingResponse tlr = ElveTix.BrowseAPI.getTitleListing(item.TitleListing.TitleID);
                            if (tlr.ResponseCode == 0)
                            {
                                CarouselGrid.IsEnabled = false;
                                ElveTix.SelectCmd.Execute(tlr, ElveTix.Instance);
                            }
                        }
                        catch (Exception ex)
                        {
                            UTrace.TraceOut.Info("An error occured: {0}", ex.Message);
                            while (ex.InnerException != null)
                            {
                                ex = ex.InnerException;
                            }
                            showErrorWindow(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the title text, the buttons and the portable label for the selected item, or
        /// clears them for null. The trailer, buy and rent controls are first assumed unavailable
        /// and then switched on by what the listing offers.
        /// </summary>
        private void SetActionBarSettings(MovieItem selectedItem)
        {
            bool rentAvailable = false;
            bool buyAvailable = false;
            bool hasTrailer = false;

            if (selectedItem != null)
            {
                // A placeholder shows only the loading text, with no rating.
                if (selectedItem.TitleListing.TitleName == _LoadingString)
                {
                    SelectedTitleName = selectedItem.TitleListing.TitleName;
                }
                else
                {
                    // The format gives "Name" without a rating and "Name (Rating)" with one.
                    if (string.IsNullOrEmpty(selectedItem.TitleListing.MPAARating))
                    {
                        SelectedTitleName = string.Format
                        (
                            CultureInfo.CurrentCulture,
                            "{0}",
                            selectedItem.TitleListing.TitleName
                        );
                    }
                    else
                    {
                        SelectedTitleName = string.Format
                        (
                            CultureInfo.CurrentCulture,
                            "{0} ({1})",
                            selectedItem.TitleListing.TitleName,
                            selectedItem.TitleListing.MPAARating
                        );
                    }
                }

                if (selectedItem.TitleListing.BonusAssets != null)
                {
                    foreach (BonusAsset bonus in selectedItem.TitleListing.BonusAssets)
                    {
                        if (bonus.BonusType == BonusAssetType.bonustrailer)
                        {
                            _TrailerButton.Visibility = Visibility.Visible;
                            hasTrailer = true;
                            break;
                        }
                    }
                }

                _SynopsesButton.IsEnabled = true;
                bool portableFileAvailable = false;
                if (selectedItem.TitleListing.AvailableProducts != null)
                {
                    foreach (ProductListing pl in selectedItem.TitleListing.AvailableProducts)
                    {
                        // With several products of one type, the last one's price ends up on the
                        // button.
                        if (pl.PurchaseType == StreamAPIPurchaseType.buy)
                        {
                            _BuyButton.Content = string.Format(CultureInfo.CurrentCulture,
                                TryFindResource("buy") as string, pl.Price);
                            _BuyButton.IsEnabled = true;
                            buyAvailable = true;
                        }
                        else if (pl.PurchaseType == StreamAPIPurchaseType.rent)
                        {
                            _RentButton.Content = string.Format(CultureInfo.CurrentCulture,
                                TryFindResource("rent") as string, pl.Price);
                            _RentButton.IsEnabled = true;
                            rentAvailable = true;
                        }

                        foreach (FileProfile portableFile in pl.AvailableAssets)
                        {
                            if (portableFile == FileProfile.PORTABLE)
                            {
                                portableFileAvailable = true;
                            }
                        }
                    }

                }
                // The label shows when any product offers a PORTABLE asset.
                if (portableFileAvailable)
                {
                    _PortableLabel.Visibility = Visibility.Visible;
                }
                else
                {
                    _PortableLabel.Visibility = Visibility.Hidden;
                }

                // IndexOf is zero-based, so the first item shows as 1.
                SelectedTitleNum = this.Carousel.IndexOf(selectedItem) + 1;
            }
            else
            {
                SelectedTitleName = string.Empty;
                SelectedTitleNum = 0;
                _TrailerButton.Visibility = Visibility.Collapsed;
                _SynopsesButton.IsEnabled = false;
            }

            if (!buyAvailable)
            {
                _BuyButton.IsEnabled = false;
                _BuyButton.Content = TryFindResource("Store.Buy_NotAvail") as string;
            }
            if (!rentAvailable)
            {
                _RentButton.IsEnabled = false;
                _RentButton.Content = TryFindResource("Store.Rent_NotAvail") as string;
            }
            if (!hasTrailer)
            {
                _TrailerButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Acts only on the current, uncancelled trailer request. Success plays the URL with the
        /// selected title's name, and any other response shows the no-trailer dialog. The spinner
        /// is hidden on every path, including stale and cancelled events.
        /// </summary>
        private void getBonusAssetURLCompleted(object sender, Valletra.Venue.CNDownloadAPI.getBonusAssetURLCompletedEventArgs e)
        {
            if (!e.Cancelled && e.UserState == _bonusAssetUserState)
            {
                try
                {
                    if (e.Result != null && e.Result.ResponseCode == 0)
                    {
                        string movieName = "";
                        MovieItem item = Carousel.SelectedItem as MovieItem;
                        if (item != null)
                        {
                            movieName = item.TitleListing.TitleName;
                        }
                        ElveTix.Instance.PlayUrl(e.Result.URL, movieName);
                    }
                    else
                    {
                        MessageDialog.ShowMessage(TryFindResource("Confirm.NoTrailer_Title") as string,
                             TryFindResource("Confirm.NoTrailer_Message") as string,
                             TryFindResource("Confirm.NoTrailer_Message2") as string,
                             TryFindResource("Confirm.NoTrailer_Message3") as string,
                             TryFindResource("TextCommon.Ok") as string,
                            null,
                            MessageDialog.ButtonBehaviors.Button2IsCancel);
                    }
                    ShowBusySpinner(false);
                }
                catch (Exception ex)
                {
                    ShowBusySpinner(false);
                    UTrace.TraceOut.Info(ex.Message);
                    if (ex.InnerException != null)
                    {
                        UTrace.TraceOut.Info(ex.InnerException.Message);
                    }
                    showErrorWindow(ex.Message);
                }
            }

            ShowBusySpinner(false);
        }

        /// <summary>
        /// Does nothing before the page is loaded. Showing also refreshes the action bar and may
        /// move focus. Hiding turns the spinner on, which disables the carousel and action bar.
        /// </summary>
        private void SetTitleInfoVisibility(bool visible)
        {
            if (this.IsLoaded)
            {
                if (visible)
                {
                    CarouselGrid.Visibility = Visibility.Visible;
                    ViewingXofYStackPanel.Visibility = Visibility.Visible;
                    ActionBarGrid.Visibility = Visibility.Visible;
                    SetActionBarSettings(Carousel.SelectedItem as MovieItem);
                    ShowBusySpinner(false);
                    if (_setInitialFocus)
                    {
                        // restore keyboard focus to the carousel
                        this.SetValue(FocusManager.FocusedElementProperty, Carousel);
                        Carousel.Focus();
                    }
                }
                else
                {
                    ShowBusySpinner(true);
                    CarouselGrid.Visibility = Visibility.Hidden;
                    ViewingXofYStackPanel.Visibility = Visibility.Hidden;
                    ActionBarGrid.Visibility = Visibility.Hidden;
                    _PortableLabel.Visibility = Visibility.Hidden;
                }
            }
        }

        #endregion // helper functions

        /// <summary>
        /// Called from the UI thread for page 1 and from the worker for later pages. Only the
        /// UI-thread call cancels running work and resets the carousel and category state. Every
        /// call replaces the token, so completions of earlier requests are ignored.
        /// </summary>
        private void GetTitlesByNavigation(int pageNumber, int genreID)
        {
            if (!Thread.CurrentThread.IsBackground)
            {
                if (_isRunningQuery)
                {
                    CancelBackgroundThreads();
                }
            }

            _isRunningQuery = true;
            _titlesAdded = false;

            if (!Thread.CurrentThread.IsBackground)
            {
                SetTitleInfoVisibility(false);
                Carousel.Clear();
                _categoryResults.Clear();
                _categoryResultsAreLoaded = false;
                _resultsAreComplete = false;
                _categoryTitleCount = 0;
                _canResumeQuery = false;
            }

            _categoryUserState = Guid.NewGuid();

            ElveTix.BrowseAPI.getTitlesByNavigationAsync(
                genreID,
                pageNumber,
                _ItemsPerRequest,
                _showRentalMoviesOnly ? StreamAPIPurchaseType.rent : StreamAPIPurchaseType.moviepass,
                _categoryUserState);
        }

        /// <summary>
        /// A UI-thread completion holds page 1: it sets the count, stores the page, starts the
        /// worker when more titles exist, and starts the pull timer. A completion for a worker
        /// request overwrites that page's placeholder slots and signals the worker.
        /// </summary>
        private void getTitlesByNavigationCompleted(object sender, getTitlesByNavigationCompletedEventArgs e)
        {
            if (!e.Cancelled && e.UserState == _categoryUserState)
            {
                try
                {
                    if (e.Result.ResponseCode == 0)
                    {
                        _isRunningQuery = false;
                        if (!Thread.CurrentThread.IsBackground)
                        {
                            // The count is the service's total, not the page size. It sizes the
                            // placeholder padding and the page list.
                            _categoryTitleCount = TitleCount = e.Result.TotalItems;
                        }
                        else
                        {
                            if (_categoryTitleCount != e.Result.TotalItems)
                            {
                                // The dependency property is set on the UI thread.
                                Dispatcher.Invoke(DispatcherPriority.Normal,
                                    (DispatcherOperationCallback)delegate(object o)
                                    {
                                        _categoryTitleCount = TitleCount = e.Result.TotalItems;
                                        return null;
                                    }, null);
                            }
                        }
                        // Page 1 starts at 0. Page 3 starts at 50.
                        int startIndex = (e.Result.CurrentPageNumber - 1) * _ItemsPerRequest;

                        if (!Thread.CurrentThread.IsBackground)
                        {
                            _categoryResults.InsertRange(startIndex, e.Result.Titles);
                            _titlesAdded = true;
                            _canResumeQuery = true;

                            // For example, 60 titles with 25 stored: 25 < 60, so the worker starts
                            // and the pull runs two passes.
                            bool loadTheRest = _categoryResults.Count < _TitleCount;
                            if (loadTheRest)
                            {
                                WorkerArgs args = new WorkerArgs();
                                args.GenreID = (int)e.Result.GenreID;
                                _DataThread.RunWorkerAsync(args);
                            }
                            else
                            {
                                _categoryResultsAreLoaded = true;
                            }

                            StartPullingTitles(new PullTitleInfo(_categoryResults, loadTheRest ? 2 : 1));
                            _setInitialFocus = startIndex == 0;
                            SetTitleInfoVisibility(true);
                        } // called by _DataThread
                        else
                        {
                            // Replaces the page's placeholder slots in place. Page 3 of 60 has 10
                            // titles, so slots 50..59 are swapped and the list stays 60 long.
                            _categoryResults.RemoveRange(startIndex, e.Result.Titles.GetLength(0));
                            _categoryResults.InsertRange(startIndex, e.Result.Titles);
                            _titlesAdded = true;
                            // Wakes the worker so it can request the next page.
                            _FetchDataBackground.Set();
                        }
                    }
                    else
                    {
                        // A failed response is reported as a failed request is; the error
                        // handler's cancel also releases a waiting worker.
                        if (!Thread.CurrentThread.IsBackground)
                        {
                            SetTitleInfoVisibility(false);
                            SetActionBarSettings(Carousel.SelectedItem as MovieItem);
                            ShowBusySpinner(false);
                        }
                        // An empty message is classified as GeneralError.
                        showErrorWindow(string.Empty);
                    }
                } // End try
                catch (Exception ex)
                {
                    UTrace.TraceOut.Info("An error occured: {0}", ex.Message);

                    if (!Thread.CurrentThread.IsBackground)
                    {
                        if (e.Error != null)
                        {
                            SetTitleInfoVisibility(false);
                            SetActionBarSettings(Carousel.SelectedItem as MovieItem);
                            ShowBusySpinner(false);
                        }
                    }

                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }

                    showErrorWindow(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same two callers as GetTitlesByNavigation. The UI-thread call stores the search box text
        /// in _LastSearch, so the worker's later pages use the same query even if the box changes.
        /// The carousel is cleared only when an answer arrives, so the previous titles stay visible
        /// until then.
        /// </summary>
        private void GetTitlesBySearch(int pageNumber)
        {
            if (!Thread.CurrentThread.IsBackground)
            {
                if (_isRunningQuery)
                {
                    CancelBackgroundThreads();
                }
            }

            _isRunningQuery = true;
            _titlesAdded = false;

            if (!Thread.CurrentThread.IsBackground)
            {
                _isRunningSearch = true;
                _LastSearch = _SearchText.Text;
                _firstSearchResultsReturned = false;
                SetTitleInfoVisibility(false);
            }

            _searchUserState = Guid.NewGuid();
            ElveTix.BrowseAPI.searchForTitleDetailAsync(
                _LastSearch,
                _ItemsPerRequest,
                pageNumber,
                _showRentalMoviesOnly ? StreamAPIPurchaseType.rent : StreamAPIPurchaseType.moviepass,
                TitleTypeFilter.movies,
                _searchUserState);
        }

        /// <summary>
        /// Mirrors getTitlesByNavigationCompleted for search. It also switches the combo box to the
        /// search entry, and re-enables the search controls. Zero results and a non-zero response
        /// code share one path: an empty, complete result with the no-results status.
        /// </summary>
        private void searchForTitleDetailCompleted(object sender, searchForTitleDetailCompletedEventArgs e)
        {
            if (!e.Cancelled && e.UserState == _searchUserState)
            {
                try
                {
                    if (e.Result.ResponseCode == 0 && e.Result.TotalItems > 0)
                    {
                        if (!Thread.CurrentThread.IsBackground)
                        {
                            _firstSearchResultsReturned = true;
                            // This sets GenreID to the search id before selecting the entry, so
                            // the selection handler does not start another search.
                            SwitchToSearchResultsCategory();
                            Carousel.Clear();

                            _searchResults.Clear();
                            _searchResultsAreLoaded = false;
                            _resultsAreComplete = false;
                            _searchTitleCount = TitleCount = e.Result.TotalItems;
                        }
                        else
                        {
                            if (_searchTitleCount != e.Result.TotalItems)
                            {
                                // The dependency property is set on the UI thread.
                                Dispatcher.Invoke(DispatcherPriority.Normal,
                                    (DispatcherOperationCallback)delegate(object o)
                                    {
                                        _searchTitleCount = TitleCount = e.Result.TotalItems;
                                        return null;
                                    }, null);
                            }
                        }

                        _isRunningQuery = false;

                        int startIndex = (e.Result.CurrentPageNumber - 1) * _ItemsPerRequest;

                        if (!Thread.CurrentThread.IsBackground)
                        {
                            _searchResults.InsertRange(startIndex, e.Result.Titles);
                            _titlesAdded = true;

                            bool loadTheRest = _searchResults.Count < _TitleCount;

                            if (loadTheRest)
                            {
                                WorkerArgs args = new WorkerArgs();
                                args.GenreID = (int)e.Result.GenreID;
                                args.SearchInitiated = true;
                                _DataThread.RunWorkerAsync(args);
                            }
                            else
                            {
                                _searchResultsAreLoaded = true;
                            }

                            StartPullingTitles(new PullTitleInfo(_searchResults, loadTheRest ? 2 : 1));
                            _setInitialFocus = startIndex == 0;
                            SetTitleInfoVisibility(true);
                            _SearchButton.IsEnabled = true;
                            _SearchText.IsEnabled = true;
                            _SearchText.SelectAll();
                            _SearchText.Focus();
                        }
                        else
                        {
                            _searchResults.RemoveRange(startIndex, e.Result.Titles.GetLength(0));
                            _searchResults.InsertRange(startIndex, e.Result.Titles);
                            _titlesAdded = true;
                            _FetchDataBackground.Set();
                        }
                    }
                    else
                    {
                        // The empty result is marked complete so that Loaded and ResumeQuery do
                        // not reload it.
                        _firstSearchResultsReturned = true;
                        _isRunningSearch = false;
                        SearchStatus = TryFindResource("Store.Search_NoResults") as string;
                        _SearchButton.IsEnabled = true;
                        _SearchText.IsEnabled = true;
                        SwitchToSearchResultsCategory();
                        Carousel.Clear();
                        _searchResults.Clear();
                        _searchResultsAreLoaded = true;
                        _resultsAreComplete = true;
                        _searchTitleCount = TitleCount = e.Result.TotalItems;
                        SetTitleInfoVisibility(false);
                        ShowBusySpinner(false);
                        _SearchText.SelectAll();
                        _SearchText.Focus();
                    }

                } // End try
                catch (Exception ex)
                {
                    UTrace.TraceOut.Info("An error occured: {0}", ex.Message);

                    if (!Thread.CurrentThread.IsBackground)
                    {
                        if (e.Error != null)
                        {
                            SetTitleInfoVisibility(false);
                            SetActionBarSettings(Carousel.SelectedItem as MovieItem);
                            ShowBusySpinner(false);
                        }
                    }

                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }

                    // Queued, so StopSearch runs on the UI thread after this handler returns,
                    // restoring the search controls and the prior category.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        (DispatcherOperationCallback)delegate(object o)
                        {
                            StopSearch();
                            return null;
                        }, null);

                    showErrorWindow(ex.Message);
                }
            }
        }

        /// <summary>
        /// This event is called when the timer pops.  In case the title count from the results
        /// differs from the first page's title count, will have it reset
        /// </summary>
        private void resetTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread, so the restart is queued. OnCategoryChanged cancels again,
            // so the first cancel only stops work sooner.
            UTrace.TraceOut.Info("Title count from results differed from first page title count. Resetting.");

            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                (DispatcherOperationCallback)delegate(object o)
                {
                    CancelBackgroundThreads();
                    OnCategoryChanged();
                    return null;
                }, null);
        }


        /// <summary>
        /// A null cursor is ignored. A new cursor starts from item 0 in pass 1, while a saved one
        /// continues where it stopped.
        /// </summary>
        private void StartPullingTitles(PullTitleInfo info)
        {
            if (info != null)
            {
                _pullTitlesStopped = false;
                _pullTitlesInfo = info;
                _pullTitlesTimer.Start();
            }
        }

        private void StopPullingTitles()
        {
            _pullTitlesStopped = true;
            _pullTitlesTimer.Stop();
        }

        /// <summary>
        /// Runs on a pool thread. Pass 1 inserts list items into the carousel in order,
        /// placeholders included, so carousel index i matches list index i. Pass 2 walks from 0 and
        /// swaps each placeholder once the worker has filled that slot. Each carousel change runs
        /// synchronously on the dispatcher at Render priority.
        /// </summary>
        private void _pullTitlesTimer_Tick(object sender, EventArgs e)
        {
            _pullTitlesTimer.Stop();
            bool stopPulling = false;

            if (_pullTitlesInfo != null)
            {
                if (_pullTitlesInfo.TitleData != null && _pullTitlesInfo.TitleData.Count > 0)
                {
                    for (int i = 0; i < _itemsPerTick; i++)
                    {
                        if (_pullTitlesStopped)
                        {
                            return;
                        }

                        if (_pullTitlesInfo.CurrentItem < _pullTitlesInfo.TitleData.Count)
                        {
                            if (_pullTitlesInfo.CurrentPass == 1)
                            {
                                // Without an Application the tick returns with the timer stopped,
                                // and nothing restarts it.
                                if (Application.Current != null)
                                {
                                    Application.Current.Dispatcher.Invoke(
                                        DispatcherPriority.Render,
                                        (DispatcherOperationCallback)delegate(object o)
                                        {
                                            try
                                            {
                                                Carousel.InsertItem(new MovieItem(_pullTitlesInfo.TitleData[_pullTitlesInfo.CurrentItem]));
                                                AdjustSliderForCurrentItem(Carousel.CurrentItem);
                                            }
                                            catch (Exception ex)
                                            {
                                                UTrace.TraceOut.Error(ex);
                                            }
                                            return null;
                                        }, 
                                        null);
                                    
                                    // The cursor advances only after Invoke has returned, so the
                                    // next tick reads the next slot.
                                    _pullTitlesInfo.CurrentItem += 1;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // Stops at the first slot still holding a placeholder, and waits
                                // for the worker to fill it before going on.
                                string titleName = _pullTitlesInfo.TitleData[_pullTitlesInfo.CurrentItem].TitleName;
                                if (titleName != null && titleName != _LoadingString)
                                {
                                    // replace the loading string with the actual title
                                    Application.Current.Dispatcher.Invoke(
                                        DispatcherPriority.Render,
                                        (DispatcherOperationCallback)delegate(object o)
                                        {
                                            // Only a carousel item that still shows the loading
                                            // text is replaced. If it is the current item, the
                                            // action bar is refreshed to show its title and
                                            // prices.
                                            MovieItem item = (MovieItem)Carousel.Children[_pullTitlesInfo.CurrentItem];
                                            if (item.TitleListing.TitleName == _LoadingString)
                                            {
                                                Carousel.ReplaceItem(_pullTitlesInfo.CurrentItem, new MovieItem(_pullTitlesInfo.TitleData[_pullTitlesInfo.CurrentItem]));
                                                if (_pullTitlesInfo.CurrentItem == Carousel.CurrentItem)
                                                {
                                                    SetActionBarSettings(Carousel.SelectedItem as MovieItem);
                                                }
                                            }
                                            return null;
                                        }, 
                                        null);
                                    _pullTitlesInfo.CurrentItem += 1;
                                }
                                else
                                {
                                    break; // wait on next page
                                }
                            }
                        }

                        if (_pullTitlesStopped)
                        {
                            return;
                        }

                        // A pass ends only when the list has reached the full count and the cursor
                        // is at its end. With 60 titles and page 1 alone stored, pass 1 inserts 25
                        // and then waits until the padding reaches 60.
                        if (_pullTitlesInfo.TitleData.Count == _TitleCount && _pullTitlesInfo.CurrentItem == _pullTitlesInfo.TitleData.Count)
                        {
                            _pullTitlesInfo.CurrentPass += 1;
                            _pullTitlesInfo.CurrentItem = 0;
                            break;
                        }
                    }

                    if (_pullTitlesStopped)
                    {
                        return;
                    }

                    // With Passes = 2, the counter reaches 3 after the replace pass, which marks
                    // the results complete.
                    if (_pullTitlesInfo.CurrentPass > _pullTitlesInfo.Passes)
                    {
                        _resultsAreComplete = true;
                        stopPulling = true;
                    }
                }
                else if (_TitleCount == 0)
                {
                    stopPulling = true;
                }
            }
            else
            {
                stopPulling = true;
            }

            // Otherwise the timer restarts, and the next tick continues the same pass.
            if((_allDataFetched && stopPulling == true) || _pullTitlesStopped)
            {
                _isRunningSearch = false;
                _pullTitlesTimer.Stop();
            }
            else
            {
                _pullTitlesTimer.Start();
            }
        }

        /// <summary>
        /// Places the slider at the fraction index/(Count-1). For example, 11 items at index 5 give
        /// 0.5, with LargeChange 6/11, about 0.545. A single item centers it at 0.5.
        /// </summary>
        private void AdjustSliderForCurrentItem(int index)
        {
            if (index >= 0 && index < Carousel.Count)
            {
                if (Carousel.Count == 0 || Carousel.Count == 1)
                {
                    ManuallyResetSlider(0.5);
                    CarouselSlider.LargeChange = 0.5;
                }
                else
                {
                    double pos = (double)index / (double)(Carousel.Count - 1);
                    ManuallyResetSlider(pos);
                    CarouselSlider.LargeChange = 6.0 / (double)(Carousel.Count);
                }
            }
        }

        /// <summary>
        /// A left flick pages forward and a right flick pages back, but only when the flick point
        /// lands on the carousel.
        /// </summary>
        private void cmdFlick_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            FlickCommandArgs args = e.Parameter as FlickCommandArgs;

            if (args != null && args.FlickInfo != null)
            {
                FlickInfo info = args.FlickInfo;

                if (info != null)
                {
                    // Determine which flick direction this is. 
                    Point point = Carousel.PointFromScreen(new Point(info.Point.X, info.Point.Y));

                    // Determine visual under flick. 
                    IInputElement source = Carousel.InputHitTest(point);

                    if (source != null)
                    {
                        // Determine what Scroll Direction to Take. 
                        if (info.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_LEFT)
                        {
                            Carousel.PageDown();
                        }
                        else if (info.Data.Direction == FLICKDIRECTION.FLICKDIRECTION_RIGHT)
                        {
                            Carousel.PageUp();
                        }
                    }
                }
            }
        }

        private void _SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The check skips events raised before _StopSearchButton is set.
            if (_StopSearchButton != null)
            {
                SearchStatus = "";

                TextBox textBox = (TextBox)sender;

                if (textBox.Text.Length > 0)
                {
                    _StopSearchButton.Visibility = Visibility.Visible;
                }
                else
                {
                    _StopSearchButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// With the drop-down closed, Left moves focus to the search button and Right to the search
        /// box. Both keys are marked handled either way, and other keys go to the shared arrow-key
        /// helper.
        /// </summary>
        private void categoryList_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Left:
                    if (!(sender as ComboBox).IsDropDownOpen)
                    {
                        _SearchButton.Focus();
                    }
                    e.Handled = true;
                    break;
                case Key.Right:
                    if (!(sender as ComboBox).IsDropDownOpen)
                    {
                        _SearchText.Focus();
                    }

                    e.Handled = true;
                    break;
                default:
                    ArrowKeyNavigator.ComboBoxPreviewArrowKeyDown(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Up jumps to the action bar. Left returns to the combo box only when the text is empty,
        /// so the caret can still move within typed text.
        /// </summary>
        private void _SearchText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    FocusOnLastActionButton();
                    e.Handled = true;
                    break;
                case Key.Left:
                    if ((sender as TextBox).Text == string.Empty)
                    {
                        categoryList.Focus();
                        e.Handled = true;
                    }
                    break;
                default:
                    ArrowKeyNavigator.TextBoxPreviewArrowKeyDown(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Up jumps to the action bar, and Right on the search button wraps to the combo box.
        /// </summary>
        private void SearchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
                if(e.Key == Key.Up)
                {
                        FocusOnLastActionButton();
                        e.Handled = true;
                }
                else if (e.Key == Key.Right && sender == _SearchButton)
                {
                    if (sender == _SearchButton)
                    {
                        categoryList.Focus();
                    }

                    e.Handled = true;
                }
        }

        /// <summary>
        /// Every ActionBar child is cast to Button. Focus goes to the rightmost one that is visible
        /// and enabled.
        /// </summary>
        private void FocusOnLastActionButton()
        {
            for (int i = ActionBar.Children.Count - 1; i >= 0; i--)
            {
                Button button = (Button)ActionBar.Children[i];

                if (button.IsVisible && button.IsEnabled)
                {
                    button.Focus();
                    break;
                }
            }
        }

        private void FocusOnFirstActionButton()
        {
            for (int i = 0; i < ActionBar.Children.Count; i++)
            {
                Button button = (Button)ActionBar.Children[i];

                if (button.IsVisible && button.IsEnabled)
                {
                    button.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Wraps focus within the action bar: Left on the first usable button jumps to the last,
        /// and Right on the last jumps to the first. Every other case is left unhandled, so normal
        /// navigation applies.
        /// </summary>
        private void ActionButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                bool fromLast = e.Key == Key.Left;

                if (fromLast)
                {
                    for (int i = 0; i < ActionBar.Children.Count; i++)
                    {
                        Button button = (Button)ActionBar.Children[i];

                        if (button.IsVisible && button.IsEnabled)
                        {
                            if (sender == button)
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
                        Button button = (Button)ActionBar.Children[i];

                        if (button.IsVisible && button.IsEnabled)
                        {
                            if (sender == button)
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
    }
}
