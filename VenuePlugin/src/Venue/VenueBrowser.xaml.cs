/*
 * Shows a store web page in a hosted WebBrowser2 inside a task UI. A loading overlay animates from
 * Navigated until DocumentCompleted or Stop. A "resource not found" error is redirected to a local
 * offline page, and LastUrl lets Refresh return from that page to the failed address. Activation
 * can set the home URL and binds Alt+Left to Back on the main window; deactivation removes that
 * binding.
 */
using UTrace = Framework.UTrace;
namespace Welrano.RCPlugin.Venue
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    using ValletraCentralFx.Framework;

    using Framework;


    /// <summary>
    /// Interaction logic for VenueBrowser.xaml
    /// </summary>
    public partial class VenueBrowser : RcTaskUI
    {
        /// <summary>
        /// Navigation error status that triggers the offline page. unchecked is needed because
        /// 0x800C0005 is above int.MaxValue and becomes a negative int.
        /// </summary>
        const int INET_E_RESOURCE_NOT_FOUND = unchecked((int)0x800C0005);
        /// <summary>
        /// Replaced by setBaseURL. Home and refresh both navigate to it.
        /// </summary>
        private string homeUrl = "www.venuestore.example";
        private WebBrowser2 _Browser = new WebBrowser2();
        /// <summary>
        /// Built once per control from the application's RootApplicationDirectory property.
        /// </summary>
        private String InternetNotConnectedPage = (string)System.Windows.Application.Current.Properties["RootApplicationDirectory"] + "\\HTML\\err_not_connected.htm";

        private Storyboard LoadingAnimation;
        /// <summary>
        /// The browser is hosted before the handlers are wired. The context menu is turned off and
        /// a scripting object is attached before any page loads.
        /// </summary>
        public VenueBrowser()
        {
            this.InitializeComponent();
            this.Loaded += OnLoaded;
            this._BrowserHost.Child = _Browser;

            _Browser.IsWebBrowserContextMenuEnabled = false;
            _Browser.CanGoBackChanged += _Browser_CanGoBackChanged;
            _Browser.CanGoForwardChanged += _Browser_CanGoForwardChanged;
            _Browser.NewWindow += _Browser_NewWindow;
            _Browser.DocumentCompleted += _WebBrowserDocumentCompleted;
            _Browser.Navigated += _WebBrowser_Navigated;
            _Browser.NavigateError += _WebBrowser2_NavigateError;
            AddAppIdentifier();
        }

        /// <summary>
        /// Page scripts reach the VenueAppIdentifier instance through the browser's
        /// ObjectForScripting.
        /// </summary>
        private void AddAppIdentifier()
        {
            VenueAppIdentifier id = new VenueAppIdentifier();
            _Browser.ObjectForScripting = id;
        }

        /// <summary>
        /// Start the loading animation
        /// </summary>
        private void StartLoadingAnimation()
        {
            LoadingAnimationGrid.Visibility = Visibility.Visible;
            if (LoadingAnimation == null)
            {
                // The storyboard is looked up once and then cached in the field.
                LoadingAnimation = (Storyboard)LoadingAnimationGrid.TryFindResource("LoadingAnimation");
            }
            if (LoadingAnimation != null)
            {
                // Started as controllable, so the later Stop(this) calls can halt it.
                LoadingAnimation.Begin(this, true);
            }
        }
        #region Command
        private CommandBinding StoreBackCommandBinding;
        private CommandBinding StoreForwardCommandBinding;
        private CommandBinding StoreHomeCommandBinding;
        private CommandBinding StoreRefreshCommandBinding;
        private CommandBinding StoreStopCommandBinding;
        private bool isCommandCanExecute;

        /// <summary>
        /// An optional string parameter becomes the base URL before the shortcut is bound.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string param = e.Parameter as string;
            if (!string.IsNullOrEmpty(param))
                this.setBaseURL(param);
            bindShortCutCommand();

        }
        private void cmdBindingDeactivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            unbindShortCutCommand();

        }

        private void bindShortCutCommand()
        {

            // Each activation builds a new command and binding. Only Back is created, with
            // Alt+Left as its gesture.
            RoutedCommand cmd = new RoutedCommand("Back", typeof(ElveTix));
            cmd.InputGestures.Add(new KeyGesture(Key.Left, ModifierKeys.Alt));
            StoreBackCommandBinding = new CommandBinding(cmd);
            StoreBackCommandBinding.CanExecute += cmd_CanExecuted;
            StoreBackCommandBinding.Executed += cmd_Executed;
            System.Windows.Application.Current.MainWindow.CommandBindings.Add(StoreBackCommandBinding);
        }

        private void unbindShortCutCommand()
        {
            // Null until the first activation. Only the most recent binding is removed.
            if (StoreBackCommandBinding != null)
            {
                System.Windows.Application.Current.MainWindow.CommandBindings.Remove(StoreBackCommandBinding);
            }
        }

        private void cmd_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always executable. cmd_Executed checks the Back button itself.
            e.CanExecute = true;
        }
        private void cmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            RoutedCommand cmd = e.Command as RoutedCommand;
            if (cmd.Name == "Back")
            {
                // The button's enabled state follows CanGoBack, so the shortcut does nothing when
                // there is no history.
                if (_BtnNavBack.IsEnabled == true)
                {
                    OnNavBack(null, (new EventArgs()));
                }

            }
        }

        #endregion

        /// <summary>
        /// Navigates only when the URL changes. LastUrl is set either way, so Refresh from the
        /// offline page has a target.
        /// </summary>
        public void setBaseURL(String url)
        {
            if (this.homeUrl != url) {
                this.homeUrl = url;
                UTrace.TraceOut.Info("{0}", "Navigate to " + this.homeUrl);
                _Browser.Navigate(this.homeUrl);
            }
            this._Browser.LastUrl = new Uri(this.homeUrl);
        }

        public void navigate(String url)
        {
            UTrace.TraceOut.Info("{0}", "Navigate to " + url);
            _Browser.Navigate(url);
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this._BrowserHost.Visibility = Visibility.Visible;
        }

        private void _Browser_CanGoForwardChanged(object sender, EventArgs e)
        {
        }
        private void _Browser_CanGoBackChanged(object sender, EventArgs e)
        {
            this._BtnNavBack.IsEnabled = this._Browser.CanGoBack;
        }
        private void _Browser_NewWindow(object sender, CancelEventArgs e)
        {
            // Pop-ups are cancelled. The current StatusText is loaded in this same browser
            // instead.
            this._Browser.Navigate(this._Browser.StatusText);
            e.Cancel = true;
        }


        void _WebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this. LoadingAnimationGrid.Visibility = Visibility.Hidden;
            if (LoadingAnimation != null)
            {
                LoadingAnimation.Stop(this);
            }
        }

        void _WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Paired with _WebBrowserDocumentCompleted, which hides and stops the overlay again.
            StartLoadingAnimation();
        }

        void _WebBrowser2_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            if (e.StatusCode == INET_E_RESOURCE_NOT_FOUND)
            {
                UTrace.TraceOut.Info("{0}", "Navigate Error " + e.Url);
                // Skips the redirect when the offline page itself failed, which would otherwise
                // loop.
                if(e.Url != InternetNotConnectedPage)
                {
                    // If the page file is missing, the error is not cancelled and the browser's
                    // own handling stays.
                    if( File.Exists(InternetNotConnectedPage) == true)
                    {
                        e.Cancel = true;
                        _Browser.Navigate(InternetNotConnectedPage);
                    }
                }
            }
        }

        /// <summary>
        /// Navigate back
        /// </summary>
        private void OnNavBack(object sender, EventArgs e)
        {
            _Browser.GoBack();
        }

        /// <summary>
        /// Navigate Forwawrd
        /// </summary>
        private void OnNavForward(object sender, EventArgs e)
        {
            _Browser.GoForward();
        }

        /// <summary>
        /// Stop navigating
        /// </summary>
        private void OnNavStop(object sender, EventArgs e)
        {
            _Browser.Stop();
            // Close animation
            LoadingAnimationGrid.Visibility = Visibility.Hidden;
            if (LoadingAnimation != null)
            {
                LoadingAnimation.Stop(this);
            }
        }

        /// <summary>
        /// Navigate to Home
        /// </summary>
        private void OnNavHome(object sender, EventArgs e)
        {
            UTrace.TraceOut.Info("{0}", "Navigate to " + this.homeUrl);
            _Browser.Navigate(this.homeUrl);
        }

        /// <summary>
        /// Refresh the current page
        /// </summary>
        private void OnNavRefresh(object sender, RoutedEventArgs e)
        {
            String strURL = string.Empty;
            // Before the first page is loaded there is nothing to refresh.
            if (this._Browser.Url == null)
                return;
            // On the offline page, refresh retries LastUrl. Elsewhere, the current address becomes
            // LastUrl first.
            if(this._Browser.Url != new Uri(InternetNotConnectedPage))
            {
                strURL = this._Browser.Url.ToString();
                this._Browser.LastUrl = this._Browser.Url;
            }
            else
            {
                strURL = this._Browser.LastUrl.ToString();
            }

            // A fresh GUID query parameter makes every refresh a distinct request, bypassing
            // cached copies, for example "a?x=1" becomes "a?x=1&welrano_qflix_venue=<guid>". The
            // one a previous refresh appended, always last, is dropped first.
            int previousTag = strURL.IndexOf("welrano_qflix_venue=");
            if (previousTag > 0)
                strURL = strURL.Substring(0, previousTag - 1);
            if (strURL.IndexOf("?") >= 0)
            {
                strURL = strURL + "&welrano_qflix_venue=" + Guid.NewGuid();
            }
            else
            {
                strURL = strURL + "?welrano_qflix_venue=" + Guid.NewGuid();
            }

            this._Browser.Navigate(strURL, false);
            
            UTrace.TraceOut.Info("{0}", "Navigate to "+this._Browser.LastUrl);
        }
    }
}
