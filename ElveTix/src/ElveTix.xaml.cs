/*
 * Drives a frame-based browsing and purchase UI inside the plugin framework. The ElveTix task view
 * owns a Frame that starts on a library page and moves to detail, purchase-confirmation and other
 * pages in response to routed commands raised by the pages. A lazily created, shared
 * RealTimeBrowse client serves catalog lookups, and its device settings pick up the auth token
 * whenever sign-in state changes. The view's CanGoBack dependency property is bound to the frame's
 * CanGoBack, so changes show or hide the host's back button. Home and flushing back commands pass
 * a true extra-data flag that makes the Navigated handler clear the back stack, and
 * recommendations are fetched on a separate thread and handed to the UI thread one at a time.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Threading;

using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Input;

using System.Configuration;
using Valletra.Venue;
using Welrano.PluginFramework;

using System.Windows.Threading;

using ValletraCentralFx.Framework;
using Welrano.RCPlugin.Venue.CNBrowseAPI;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;
using System.Windows.Navigation;
using System.Reflection;
using System.Security.Cryptography;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Observable string collection with nothing beyond a default constructor.
    /// </summary>
    public class Genres : ObservableCollection<string>
    {
        public Genres()
            : base()
        {
        }
    };

    /// <summary>
    /// Interaction logic for ElveTix.xaml
    /// </summary>
    public partial class ElveTix : RcTaskUI
    {
        /// <summary>
        /// Kept so that the home command and the flushing back command return to the same library
        /// page instance; cmdHome recreates it only if it is null.
        /// </summary>
        private LibraryView _LibraryView;

        /// <summary>
        /// Routed commands raised by the pages; the matching CommandBinding entries in ElveTix.xaml
        /// route them to cmdSelect_Executed and cmdPurchase_Executed.
        /// </summary>
        public static RoutedCommand SelectCmd = new RoutedCommand();
        public static RoutedCommand PurchaseCmd = new RoutedCommand();
        static private RealTimeBrowse _BrowseAPI = null;
        /// <summary>
        /// Created on first access and then shared by every caller of this property. The client
        /// gets a username-over-transport policy and device settings carrying the configured API
        /// key. Its endpoint is the RealTimeBrowseURL app setting when that setting is present and
        /// non-empty; otherwise the client keeps its own default URL.
        /// </summary>
        static public RealTimeBrowse BrowseAPI
        {
            get
            {
                if (_BrowseAPI == null)
                {
                    Policy p = new Policy();
                    p.Assertions.Add(new UsernameOverTransportAssertion());
                    DeviceSettings ds = new DeviceSettings();
                    ds.DestinationTypeID = 1;
                    ds.DestinationUniqueID = Valletra.Venue.AuthenticationService.CNMMAppGuid;
                    ds.APIKey = SettingsAndPrefs.Settings.ApiKey;

                    _BrowseAPI = new RealTimeBrowse();
                    _BrowseAPI.SetClientCredential(new UsernameToken(getString(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }), getString(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }), PasswordOption.SendHashed));
                    _BrowseAPI.SetPolicy(p);
                    _BrowseAPI.DeviceSettingsValue = ds;
                    string url = System.Configuration.ConfigurationManager.AppSettings["RealTimeBrowseURL"];
                    if (!String.IsNullOrEmpty(url))
                    {
                        _BrowseAPI.Url = url;
                    }
                    _BrowseAPI.EnableDecompression = true;
                }
                return _BrowseAPI;
            }
        }

        private static String getString(byte[] toBeDeciphered)
        {
            using (MemoryStream msDecrypt = new MemoryStream(toBeDeciphered))
            {
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                byte[] iv = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, DES.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {

                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        return srDecrypt.ReadLine();
                    }
                }
            }
        }

        /// <summary>
        /// Set by the constructor, so Instance returns the most recently constructed view and is
        /// null before the first one exists.
        /// </summary>
        static private ElveTix _instance = null;
        static internal ElveTix Instance
        {
            get
            {
                return _instance;
            }
        }

        public ElveTix()
        {
            _instance = this;

            // Subscribed before InitializeComponent; the handler only touches the shared BrowseAPI
            // client, not any element defined in XAML.
            AuthenticationService.Instance.IsSignedInChanged += new IsSignedInChangedEventHandler(AuthService_IsSignedInChanged);
            InitializeComponent();

            //Bind CanGoBack
            Binding bCanGoBack = new Binding("CanGoBack");
            // The binding runs one way from the frame, so every change to the frame's journal
            // updates CanGoBackProperty and, through OnCanGoBackChanged, the host's back button.
            bCanGoBack.Source = _frame;
            bCanGoBack.Mode = BindingMode.OneWay;
            bCanGoBack.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(CanGoBackProperty, bCanGoBack);
            //Register  Navigated
            _frame.Navigated += new NavigatedEventHandler(_frame_Navigated);

            //Navigate to Library Page
            _LibraryView = new LibraryView();
            _frame.Navigate(_LibraryView);
            // Mapping Backspace and Alt+Left to NotACommand switches off the frame's built-in back
            // gestures, so going back happens only through the plugin's back command.
            _frame.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Back)));
            _frame.InputBindings.Add(new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Left, ModifierKeys.Alt)));
        }

        void _frame_Navigated(object sender, NavigationEventArgs e)
        {
            // ExtraData is the second argument given to Frame.Navigate. cmdHome and the flushing
            // branch of cmdBack pass true, so after those navigations every back entry is removed
            // and the new page becomes the root. Navigations without extra data leave the journal
            // unchanged.
            if (e.ExtraData != null && ((bool)e.ExtraData == true))
            {
                while (_frame.CanGoBack == true)
                {
                    _frame.RemoveBackEntry();
                }
            }
        }

        /// <summary>
        /// These values are task IDs looked up in PluginMgr's task list: PlayUrl selects
        /// VenuePlayerKey and cmdPurchase_Executed selects VenueSignInKey.
        /// </summary>
        public string VenuePlayerKey
        {
            get
            { return "73F095FE-9A44-4c6a-837F-BAFB27F1070B"; }
        }

        public string VenueLibraryKey
        {
            get
            { return "9F7A02A8-293D-428d-B24C-D57C3AFBB2D1"; }
        }

        public string VenueSignInKey
        {
            get
            { return "F7C54879-D094-4679-B46A-2082E8ED1D2E"; }
        }

        void AuthService_IsSignedInChanged(object o, IsSignedInChangedEventArgs e)
        {
            // Copies the current token into the shared client's device settings so later BrowseAPI
            // calls go out with it; reading BrowseAPI here creates the client if it does not exist
            // yet.
            BrowseAPI.DeviceSettingsValue.AuthToken = AuthenticationService.Instance.AuthToken;
        }

        //UI commands
        private void cmdSelect_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is the TitleListingResponse carried by SelectCmd; a new DetailView is
            // pushed each time, which adds a back entry for the current page.
            TitleListingResponse titleInfo = e.Parameter as TitleListingResponse;
            DetailView detailView = new DetailView(titleInfo);
            _frame.Navigate(detailView);
        }

        public void setBaseURL(string url)
        {
        }

        public void navigate(string url)
        {
            // UriKind.RelativeOrAbsolute lets callers pass either a full URL or a relative one.
            _frame.Navigate(new Uri(url, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Runs when the task view is activated and tells the host window whether to show its back
        /// button, based on the frame's journal at that moment.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //Update Back button visiblility
            if (_frame.CanGoBack)
            {
                ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Visible), Application.Current.MainWindow);
            }
            else if (_frame.CanGoBack == false)
            {
                ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Collapsed), Application.Current.MainWindow);
            }
        }

        private void cmdBindingDeactivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Hides the back button on deactivation regardless of the journal, so a button shown
            // for this view is not left on screen while the view is inactive.
            ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Collapsed), Application.Current.MainWindow);
        }

        private void TaskUI_Loaded(object sender, RoutedEventArgs e)
        {
        }

        //Helpers
        public TaskUI SelectTask(String taskID)
        {
            // Looks up the task by ID and asks PluginMgr to select it; the result is null when the
            // lookup yields no task.
            Task task = PluginMgr.Current.TaskList[taskID];
            if (null != task)
            {
                return PluginMgr.Current.SelectTask(task);
            }
            return null;
        }

        public Boolean PlayUrl(String url, String titleName)
        {
            TaskUI playerTuiTask = SelectTask(VenuePlayerKey);
            if (null != playerTuiTask)
            {
                // PlayTrailer is found by name on the player task's runtime type and called with
                // (url, titleName). DeclaredOnly means the method must be declared on that exact
                // type, not inherited, and a missing or mismatched method makes InvokeMember throw
                // rather than return false.
                Type myTaskType = playerTuiTask.GetType();
                myTaskType.InvokeMember("PlayTrailer",
                                 BindingFlags.Instance | BindingFlags.InvokeMethod
                                | BindingFlags.Public | BindingFlags.NonPublic
                                | BindingFlags.DeclaredOnly, null,
                                 playerTuiTask, new Object[] { url, titleName });

                // True only means the player task was found and the call returned.
                return true;
            }
            return false;
        }

        private void cmdPurchase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PurchaseData pd = e.Parameter as PurchaseData;
            if (AuthenticationService.Instance.IsSignedIn == true)
            {
                ConfirmPurchaseView confirmPurchaseView = new ConfirmPurchaseView(pd);
                _frame.Navigate(confirmPurchaseView);
            }
            else
            {
                // When the user is not signed in, the sign-in task is selected and IsSignedIn is
                // checked again as soon as SelectTask returns. The confirmation page opens only if
                // the user is signed in by then; otherwise the command ends without navigating.
                SelectTask(VenueSignInKey);
                if (AuthenticationService.Instance.IsSignedIn == true)
                {
                    ConfirmPurchaseView confirmPurchaseView = new ConfirmPurchaseView(pd);
                    _frame.Navigate(confirmPurchaseView);
                }
            }
        }

        private void cmdBack_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A true parameter flushes: the frame goes to the library page with the true
            // extra-data flag, and its back entries are cleared here and again by
            // _frame_Navigated. If the frame cannot go back, a flush does nothing. Any other
            // parameter, including null or a non-bool, makes a single GoBack.
            bool? flush = e.Parameter as bool?;
            if (flush != null && (bool)flush == true)
            {
                if (_frame.CanGoBack)
                {
                    _frame.Navigate(_LibraryView, true);
                    while (_frame.CanGoBack == true)
                    {
                        _frame.RemoveBackEntry();
                    }
                }
                return;
            }
            if (_frame.CanGoBack)
            {
                _frame.GoBack();
            }            
        }

        private void cmdHome_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Navigating with true makes _frame_Navigated clear the back stack, so the library
            // page becomes the root again.
            if (_LibraryView == null)
            {
                _LibraryView = new LibraryView();
            }
            _frame.Navigate(_LibraryView, true);
        }

        private void cmdSelectMovie_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                SelectMovieCommandArgs args = e.Parameter as SelectMovieCommandArgs;
                // getTitleListing runs on the thread that executed the command, before any UI work
                // is queued. A failure here, including a parameter that is not
                // SelectMovieCommandArgs, reaches the catch below and shows the error dialog.
                TitleListingResponse titleListing = BrowseAPI.getTitleListing(args.TitleID);
                // The page change is queued on the dispatcher, so it runs after this handler
                // returns and outside the try block.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate (object arg)
                {
                    ReturnTaskState taskState = new ReturnTaskState(args.ReturnTask);
                    // Hooked before navigating, so the next Navigated event, the one for
                    // detailView, makes the state unhook itself and add a back entry that leads
                    // back to args.ReturnTask.
                    _frame.Navigated += taskState.Navigated;             
                    // The second argument is true only for MovieOperation.Purchase.
                    DetailView detailView = new DetailView(titleListing, args.Operation == MovieOperation.Purchase);
                    _frame.Navigate(detailView);
                    return null;
                }), null);
            }
            catch (Exception E)
            {
                UTrace.TraceOut.Error(E.Message);
                MessageDialog.ShowMessage(TryFindResource("Store.Error_GeneralTitle") as string,
                    TryFindResource("Store.Error_CannotContact") as string,
                    TryFindResource("Store.Error_GeneralExplain") as string,
                    TryFindResource("TextCommon.Ok") as string, null);
            }
        }

        private void cmdFlick_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the library page handles flicks; on another page the flick would come back here.
            LibraryView page = _frame.Content as LibraryView;
            if (page != null)
                ValletraCentralFx.Framework.PluginCommands.FlickCommand.Execute(e.Parameter, page);
        }

        private void cmdQueryRecommend_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            QueryRecommendArgs args = e.Parameter as QueryRecommendArgs;
            //Since 5.2.0, the method to get recommendations caused long delay. To resolve this issue, we moved the recommendation retrieval to a separate thread
            ThreadStart recommendationThreadStart = new ThreadStart(delegate()
            {
                int nMaxRecommendations = 2;
                int nNewReleases = 15;
                int virtualNewRelease = 9009403; // The category ID for virtual new release

                try
                {
                    int nCurIndex = 0;

                    // Each add to args.Recommendations is made through Dispatcher.Invoke, which
                    // blocks until the UI thread has made it, so the Count checks on this thread
                    // see every add made so far.
                    RecommendedTitlesResponse recommendation = BrowseAPI.getRecommendedTitles(args.HostMovieId);
                    if (recommendation.ResponseCode == (int)EvbeTecResponseCode.Succeeded)
                    {
                        // Takes at most nMaxRecommendations titles from the response: for example,
                        // 5 returned titles give 2 and 1 returned title gives 1.
                        int nPopularRecommendations = Math.Min(recommendation.Titles.Length, nMaxRecommendations);

                        for (nCurIndex = 0; nCurIndex < nPopularRecommendations; nCurIndex++)
                        {
                            RecommendedMovieInfo recommendedMovie = new RecommendedMovieInfo();
                            recommendedMovie.TitleId = recommendation.Titles[nCurIndex].TitleID;
                            // The thumbnail URI uses the size 137 twice, once as a folder and once
                            // after the title's box-art prefix.
                            recommendedMovie.ThumbnailUri = String.Format("http://images.movie-store.example/images/boxart/{1}/{0}{1}.jpg", recommendation.Titles[nCurIndex].BoxArtPrefix, "137");
                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
                            {
                                args.Recommendations.Add(recommendedMovie);
                            }));
                        }

                        // in case there is no recommendation returned or number of recommendations less than nMaxRecommendations
                        if (args.Recommendations.Count < nMaxRecommendations)
                        {
                            UTrace.TraceOut.Info("No recommended titles found. Recommending top {0} new releases.", nMaxRecommendations);
                            // Reached only when the recommendation call succeeded. It asks for the
                            // first page of up to nNewReleases titles of any purchase type in the
                            // new-release category. For example, one recommendation leaves
                            // nCurIndex at 1, so at most one new release is added.
                            GetTitlesResponse newRelease = BrowseAPI.getTitlesByNavigation(virtualNewRelease, (int)EvbeTecPaginationSettings.PageNum_FirstPage
                                                                                        , nNewReleases, StreamAPIPurchaseType.any);

                            // because data returned from getTitlesByNavigation is without a theatrical release date, we are removing entries that
                            // are already in args.Recommendations.
                            if (newRelease.ResponseCode == (int)EvbeTecResponseCode.Succeeded)
                            {
                                // nCurIndex counts the titles added, so skipped duplicates and the
                                // host movie leave their slot to the next new release.
                                for (int i = 0; i < newRelease.Titles.Length && nCurIndex < nMaxRecommendations; i++)
                                {
                                    bool bFoundDup = false;
                                    foreach (RecommendedMovieInfo movie in args.Recommendations)
                                    {
                                        if (movie.TitleId == newRelease.Titles[i].TitleID)
                                        {
                                            bFoundDup = true;
                                            break;
                                        }
                                    }

                                    // The host movie itself is never recommended, and a title
                                    // already in the list is not added twice.
                                    if (newRelease.Titles[i].TitleID != args.HostMovieId && bFoundDup == false)
                                    {
                                        RecommendedMovieInfo recommendedMovie = new RecommendedMovieInfo();
                                        recommendedMovie.TitleId = newRelease.Titles[i].TitleID;
                                        recommendedMovie.ThumbnailUri = String.Format("http://images.movie-store.example/images/boxart/{1}/{0}{1}.jpg", newRelease.Titles[i].BoxArtPrefix, "137");
                                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate()
                                        {
                                            args.Recommendations.Add(recommendedMovie);
                                        }));
                                        nCurIndex++;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                    // Any exception is logged at Info level and the thread ends; recommendations
                    // already added stay in the collection.
                    UTrace.TraceOut.Info("An error occured: {0}", E.Message);
                }
                // This runs even after an exception; every add has already been made on the UI
                // thread.
                UTrace.TraceOut.Info(args.Recommendations.Count.ToString());
            });
            // Started without being joined, so the command returns at once and
            // args.Recommendations fills in over time.
            Thread recommendationThread = new Thread(recommendationThreadStart);
            recommendationThread.Start();
        }

        public bool CanGoBack
        {
            get { return (bool)GetValue(CanGoBackProperty); }
            set { SetValue(CanGoBackProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CanGoBack.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CanGoBackProperty =
            DependencyProperty.Register("CanGoBack", typeof(bool), typeof(ElveTix), new UIPropertyMetadata(false, OnCanGoBackChanged));

        /// <summary>
        /// Called only when the value actually changes, so the host back button is updated on each
        /// transition rather than on every navigation.
        /// </summary>
        private static void OnCanGoBackChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Visible), Application.Current.MainWindow);
            }
            else
            {
                ValletraCentralFx.Framework.PluginCommands.ChangeBackVisibilityCommand.Execute(new ChangeBackVisibilityCommandArgs(Visibility.Collapsed), Application.Current.MainWindow);
            }
        }
    }

    /// <summary>
    /// Parameter carried by PurchaseCmd and passed unchanged to ConfirmPurchaseView.
    /// </summary>
    public class PurchaseData
    {
        public TitleListing TitleListing
        {
            get;
            set;
        }

        public StreamAPIPurchaseType PurchaseType
        {
            get;
            set;
        }
    }
}
