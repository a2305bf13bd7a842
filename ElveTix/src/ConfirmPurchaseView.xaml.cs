/*
 * Confirms and carries out the purchase or rental of one title, then starts its downloads and
 * returns the user to the library. The data constructor picks the first product whose purchase
 * type matches the request and keeps its SKU, price and whether it offers a portable file. On
 * Loaded, the bound message strings are filled from resources and the billing lookup. The purchase
 * click runs a fixed sequence: sign-in check, already-purchased check, billing lookup,
 * saved-billing purchase, then PC and portable download starts chosen from the download-mode
 * preference. Failures are reported through ShowDialog, ShowError or ShowExceptionError, and card
 * problems can open the billing editor, after which the messages are rebuilt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ValletraCentralFx.Framework;
using System.Windows.Threading;
using System.Web.Services.Protocols;
using SettingsAndPrefs;
using Welrano.RCPlugin.Venue.CNBrowseAPI;
using Valletra.Venue;
using Valletra.Venue.CNDownloadAPI;
using Welrano.PluginFramework;
using ProductListing = Welrano.RCPlugin.Venue.CNBrowseAPI.ProductListing;
using FileProfile = Welrano.RCPlugin.Venue.CNBrowseAPI.FileProfile;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for ConfirmPurchaseView.xaml
    /// </summary>
    public partial class ConfirmPurchaseView : Page
    {
        public ConfirmPurchaseView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only the first product whose PurchaseType matches the requested one is used. If none
        /// matches, SkuID stays 0, which PurchaseButton_Click treats as an error. With null data
        /// the fields are zeroed explicitly so the same check fails. The Loaded and Unloaded
        /// handlers are attached only by this constructor, not by the parameterless one.
        /// </summary>
        public ConfirmPurchaseView(PurchaseData data)
        {
            PurchaseData = data;

            if (PurchaseData != null)
            {
                foreach (ProductListing item in PurchaseData.TitleListing.AvailableProducts)
                {
                    if (item.PurchaseType == PurchaseData.PurchaseType)
                    {
                        SkuID = item.SkuID;
                        SkuPrice = item.Price;

                        // HasPortable becomes true if any asset of the chosen product is the
                        // portable profile; it later gates the portable download branches of
                        // PurchaseButton_Click.
                        foreach (FileProfile profile in item.AvailableAssets)
                        {
                            if (profile == FileProfile.PORTABLE)
                            {
                                HasPortable = true;
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                SkuID = 0;
                SkuPrice = 0;
                HasPortable = false;
            }

            // Messages are built on Loaded, once the page is in its visual tree, so
            // TryFindResource can reach resources defined above the page.
            this.Loaded += new RoutedEventHandler(ConfirmPurchaseView_Loaded);
            this.Unloaded += new RoutedEventHandler(ConfirmPurchaseView_Unloaded);

            this.InitializeComponent();
        }

        void ConfirmPurchaseView_Loaded(object sender, RoutedEventArgs e)
        {
            this.InitializeMessages();

            // Re-enables the purchase button each time the page is shown, since
            // PurchaseButton_Click disables it while a purchase runs.
            _PurchaseButton.IsEnabled = true;
            _PurchaseButton.Focus();
        }

        void ConfirmPurchaseView_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows or collapses both spinner elements together; every path in PurchaseButton_Click
        /// that turns the spinner on later calls this with false.
        /// </summary>
        private void ShowBusySpinner(bool show)
        {
            BusySpinner.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            HP_BusySpinner.AutoShow = show;
        }

        /// <summary>
        /// Rebuilds the three bound strings from resources. It runs on Loaded and again after
        /// UpdateBillingInfo, so the card message reflects any newly entered card.
        /// </summary>
        private void InitializeMessages()
        {
            if (PurchaseData != null)
            {
                String purchaseMessage = TryFindResource("Confirm.PurchaseMessage") as string;
                String purchaseType = TryFindResource("Confirm.Buy") as string;

                if (PurchaseData.PurchaseType == PurchaseType.RENT)
                {
                    purchaseType = TryFindResource("Confirm.Rent") as string;
                }
                // The format resource receives the buy or rent word as argument 0 and SkuPrice as
                // argument 1; for a rental priced 3.99, the Confirm.Rent text and 3.99 are
                // substituted.
                PurchaseMessage = string.Format(purchaseMessage, purchaseType, SkuPrice);

                String ccMessage = TryFindResource("Confirm.CCMessage") as string;
                BillingInfo billinginfo;
                // Only a zero result with non-null info shows the card's last four digits. Any
                // other result just leaves the card line empty here, because PurchaseButton_Click
                // repeats the lookup and handles each result code itself.
                int result = AuthenticationService.Instance.GetBillingInfo(out billinginfo);
                if (result == 0 && billinginfo != null)
                {
                    CCMessage = string.Format(ccMessage, billinginfo.CCLastFour);
                }
                else
                {
                    // this should never happen because we already checked that there was a credit card
                    CCMessage = string.Empty;
                }

                // The match is exact and case-sensitive: "R" and "NC17" get the rating warning,
                // "NR" the unrated warning, and any other value, including null, gets no warning.
                if (PurchaseData.TitleListing.MPAARating == "R"
                    || PurchaseData.TitleListing.MPAARating == "NC17")
                {
                    RatingWarning = TryFindResource("Confirm.Warn_Rating") as string;
                }
                else if (PurchaseData.TitleListing.MPAARating == "NR")
                {
                    RatingWarning = TryFindResource("Confirm.Warn_Unrated") as string;
                }
                else
                {
                    RatingWarning = string.Empty;
                }
            }
            else
            {
                PurchaseMessage = string.Empty;
                CCMessage = string.Empty;
                RatingWarning = string.Empty;
            }
        }

        // PURCHASE DATA 
        public PurchaseData PurchaseData { get; private set; }
        /// <summary>
        /// Zero means no product of the requested purchase type was found; PurchaseButton_Click
        /// refuses to buy in that case.
        /// </summary>
        private int SkuID { get; set; }
        private decimal SkuPrice { get; set; }
        private bool HasPortable { get; set; }

        /// <summary>
        /// Builds a MessageDialog from resource keys, hosts it as the content of a new DialogTask
        /// and blocks until it closes. Every text argument is a resource key, not display text;
        /// mainInstruction and message2 are looked up only when non-empty. Callers compare the
        /// result with 0, the value MessageDialog's cancel-flagged button passes to
        /// EndDialogCommand, so 0 means the user backed out.
        /// </summary>
        private int ShowDialog(string title, string mainInstruction, string message, string message2, string button1Text, string button2Text, bool showButton2, MessageDialog.ButtonBehaviors buttonBehaviors)
        {
            // Create MessageDialog content
            MessageDialog = new MessageDialog();

            if (!string.IsNullOrEmpty(mainInstruction))
            {
                MessageDialog.MainInstruction = TryFindResource(mainInstruction) as string;
            }

            MessageDialog.Message = TryFindResource(message) as string;

            if (!string.IsNullOrEmpty(message2))
            {
                MessageDialog.Message2 = TryFindResource(message2) as string;
            }
            MessageDialog.Button1Text = TryFindResource(button1Text) as string;
            MessageDialog.Button2Text = TryFindResource(button2Text) as string;
            MessageDialog.ShowButton2 = showButton2;
            // With a single button the behavior is forced to Button1IsCancel, so the lone button
            // is the cancel button and closing with it yields 0.
            MessageDialog.ButtonBehavior = showButton2 ? buttonBehaviors : MessageDialog.ButtonBehaviors.Button1IsCancel;

            // Create DialogTask using content
            DialogTask dialogTask = new DialogTask();
            dialogTask.Style = TryFindResource("DialogTask") as Style;
            dialogTask.Content = MessageDialog;
            dialogTask.Title = TryFindResource(title) as string;

            int returnvalue = dialogTask.ShowDialog();

            // Detaching the content and clearing the property after the dialog returns leaves
            // MessageDialog null between dialogs, so it only refers to the dialog currently on
            // screen.
            dialogTask.Content = null;
            MessageDialog = null;

            return returnvalue;
        }

        /// <summary>
        /// Single OK-button error under the generic error title; the message key is the only part
        /// that varies.
        /// </summary>
        private int ShowError(string errorResourceString)
        {
            return ShowDialog("Confirm.ErrorTitle", string.Empty, errorResourceString, string.Empty, "TextCommon.Ok", string.Empty, false, MessageDialog.ButtonBehaviors.Button1IsCancel);
        }

        /// <summary>
        /// Chooses a title and explanation pair by searching the exception text. "The remote name"
        /// selects the not-connected pair; otherwise "clocks" selects the clock pair; anything else
        /// gets the timeout pair. The first test wins, so text containing both gives the
        /// not-connected pair. PurchaseButton_Click passes the literal "The remote name" to force
        /// the not-connected dialog without an exception.
        /// </summary>
        private int ShowExceptionError(string message)
        {
            string error1 = "Store.Error_TimeoutTitle";
            string error2 = "Store.Error_TimeoutExplain";

            if (message.Contains("The remote name"))
            {
                error1 = "Store.Error_NotConnectedTitle";
                error2 = "Store.Error_NotConnectedExplain";

            }
            else if (message.Contains("clocks"))
            {
                error1 = "Store.Error_ClockTitle";
                error2 = "Store.Error_ClockExplain";
            }


            return ShowDialog(error1, "Store.Error_CannotContact", error2, string.Empty, "TextCommon.Ok", string.Empty, false, MessageDialog.ButtonBehaviors.Button1IsCancel);
        }

        /// <summary>
        /// Returns to the previous page without making any purchase call.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// Runs the whole purchase inside the click handler on the UI thread, so each service call
        /// and dialog blocks the page until it finishes. The button is disabled first so a second
        /// click cannot start a second purchase. The final lines re-enable it on every path that
        /// does not return early.
        /// </summary>
        private void PurchaseButton_Click(object sender, RoutedEventArgs e)
        {
            bool downloadStarted = false;

            // A zero SkuID means the constructor found no product of the requested purchase type,
            // so there is nothing to buy.
            if (SkuID == 0 || PurchaseData == null)
            {
                ShowError("Confirm.Error_Generic");
                return;
            }

            _PurchaseButton.IsEnabled = false;

            // If signed out, the sign-in task is selected and the state is checked again below. A
            // user still signed out skips every purchase step and only gets the button restored at
            // the end.
            if (!AuthenticationService.Instance.IsSignedIn)
            {
                ElveTix.Instance.SelectTask(ElveTix.Instance.VenueSignInKey);
            }

            if (AuthenticationService.Instance.IsSignedIn)
            {
                ShowBusySpinner(true);

                bool titleAlreadyPurchased;
                try
                {
                    // An exception from this check is logged with its inner message, the page is
                    // restored, and the message text picks the dialog through ShowExceptionError
                    // before the early return.
                    titleAlreadyPurchased = AuthenticationService.DownloadAPI.checkForPurchasedTitle(PurchaseData.TitleListing.TitleID);

                    if (titleAlreadyPurchased)
                    {
                        ShowBusySpinner(false);
                        // Button 1 is the cancel button here, so a result of 0 abandons the
                        // purchase; choosing to buy again turns the spinner back on and continues.
                        if (ShowDialog("Confirm.Title_Purchased", "Confirm.Warn_MainInstruction", "Confirm.Warn_Message", string.Empty, "Confirm.Cancel", "Confirm.BuyAgain", true, MessageDialog.ButtonBehaviors.Button1IsCancel) == 0)
                        {
                            _PurchaseButton.IsEnabled = true;
                            _PurchaseButton.Focus();
                            return;
                        }
                        else
                        {
                            ShowBusySpinner(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    UTrace.TraceOut.Error(ex.Message);
                    ShowBusySpinner(false);
                    _PurchaseButton.IsEnabled = true;
                    _PurchaseButton.Focus();
                    if (ex.InnerException != null)
                    {
                        UTrace.TraceOut.Error(ex.InnerException.Message);
                    }
                    ShowExceptionError(ex.Message);
                    return;
                }

                BillingInfo billinginfo;
                // Billing is fetched again rather than reusing the result from InitializeMessages,
                // so a card changed since the page loaded is checked. A result of 0 with info
                // present is the only path that charges.
                int result = AuthenticationService.Instance.GetBillingInfo(out billinginfo);
                if (result == 0 && billinginfo != null)
                {
                    try
                    {
                        // Charges the chosen SKU against the saved billing. Response 0 continues
                        // to downloads and the other listed codes map to dialogs below. A code not
                        // listed shows nothing and falls through to the button restore at the end.
                        PurchaseResponse purchaseResponse = AuthenticationService.DownloadAPI.doPurchaseSavedbilling(SkuID, "", "yes");
                        if (purchaseResponse.ResponseCode == 0)
                        {
                            // A PC download is queued when the preference includes the PC, and
                            // always for a rental whatever the preference. downloadStarted is set
                            // before the queue call, so a queue failure still counts as a started
                            // download.
                            if ((Preferences.CurrentPreferences.DownloadMode == EnumDownloadMode.OnlyPc)
                                || (Preferences.CurrentPreferences.DownloadMode == EnumDownloadMode.PcAndPortable)
                                || PurchaseData.PurchaseType == PurchaseType.RENT)
                            {
                                downloadStarted = true;
                                AssignPassToDownloadDestinationResponse assignPassToDownloadDestinationResponse = AuthenticationService.DownloadAPI.queueDownload(purchaseResponse.PassID);
                                if (assignPassToDownloadDestinationResponse.ResponseCode == 0)
                                {
                                    // With PC and portable both wanted and a portable file
                                    // available, the settings are loaded on first use.
                                    // DownloadPortableFirst then chooses between fetching all new
                                    // downloads and only this pass's; otherwise only this pass is
                                    // fetched.
                                    if ((Preferences.CurrentPreferences.DownloadMode == EnumDownloadMode.PcAndPortable) && HasPortable)
                                    {
                                        if (SettingsAndPrefs.CinemaNowSettings.IsLoaded == false)
                                        {
                                            SettingsAndPrefs.CinemaNowSettings.Load();
                                        }
                                        
                                        if (SettingsAndPrefs.CinemaNowSettings.DownloadPortableFirst)
                                            CinemaNowCtrl.Control.GetNewDownloads();
                                        else
                                           CinemaNowCtrl.GetNewDownloads(purchaseResponse.PassID);
                                    }
                                    else
                                    {
                                        CinemaNowCtrl.GetNewDownloads(purchaseResponse.PassID);
                                    }
                                }
                                else
                                {
                                    ShowError("Confirm.Error_DownloadQueue");
                                }
                            }

                            // The portable copy is requested separately from the PC queue, only
                            // when the product has one and the preference includes portable.
                            // Example: a purchase with mode OnlyPortable and HasPortable false
                            // starts nothing in either branch, so the no-portable dialog below is
                            // shown.
                            if (HasPortable)
                            {
                                if ((Preferences.CurrentPreferences.DownloadMode == EnumDownloadMode.OnlyPortable) ||
                                    (Preferences.CurrentPreferences.DownloadMode == EnumDownloadMode.PcAndPortable))
                                {
                                    CinemaNowCtrl.Control.GetPortableByPass(purchaseResponse.PassID.ToString());
                                    downloadStarted = true;
                                }
                            }

                            if (!downloadStarted)
                            {
                                ShowDialog("Confirm.NoPortable_Title", "Confirm.NoPortable_MainInstruction", "Confirm.NoPortable_Message", string.Empty, "TextCommon.Ok", string.Empty, false, MessageDialog.ButtonBehaviors.Button1IsCancel);
                            }

                            // After a successful purchase the plugin goes home, selects the
                            // library task and sends Back to it, so the user ends on the library.
                            PluginCommands.HomeCommand.Execute(null, ElveTix.Instance);
                            // this should take the user to the library because we just purchased something
                            TaskUI taskUI = ElveTix.Instance.SelectTask(ElveTix.Instance.VenueLibraryKey);
                            PluginCommands.BackCommand.Execute(null, taskUI);
                            if (!downloadStarted)
                            {
                                // we are using downloads to get a refresh of the library because there is no download to do it
                                PluginCommands.Refresh.Execute(null, taskUI);
                            }
                        }
                        else if (purchaseResponse.ResponseCode == 1)
                        {
                            // some kind of account error
                            ShowDialog("Confirm.Error_Failed_Title", "Confirm.Error_Failed_MI", "Confirm.Error_Failed_Message", "Confirm.Error_Failed_Message2", "TextCommon.Ok", string.Empty, false, MessageDialog.ButtonBehaviors.Button1IsCancel);
                        }
                        else if (purchaseResponse.ResponseCode == 2)
                        {
                            // user not recognized.  sign out and try again
                            ShowDialog("Confirm.Error_Failed_Title", "Confirm.Error_Failed_MI", "Confirm.Error_InvalidUser_Message", "Confirm.Error_InvalidUser_Message2", "TextCommon.Ok", string.Empty, false, MessageDialog.ButtonBehaviors.Button1IsCancel);
                            // Signing out after the dialog means the next purchase attempt goes
                            // through the sign-in task again.
                            AuthenticationService.Instance.SignOut();
                        }
                        else if ((purchaseResponse.ResponseCode >= 3 && purchaseResponse.ResponseCode <= 5) ||
                            (purchaseResponse.ResponseCode == 7 || purchaseResponse.ResponseCode == 10)) // these are all decline codes (card number is invalid, card declined, etc)
                        {
                            // Button 1 is Cancel and button 2 is OK here, so any non-zero result
                            // means OK and the billing editor opens. Each card-related branch that
                            // follows uses the same pattern.
                            if (ShowDialog("Confirm.Error_CCDenied_Title", "Confirm.Error_CCDenied_MI", "Confirm.Error_CCDenied_Message", "Confirm.Error_CCDenied_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                            {
                                UpdateBillingInfo();
                            }
                        }
                        else if (purchaseResponse.ResponseCode == 6)
                        {
                            // expired CC
                            if (ShowDialog("Confirm.Error_CCExpired_Title", "Confirm.Error_CCExpired_MI", "Confirm.Error_CCExpired_Message", "Confirm.Error_CCExpired_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                            {
                                UpdateBillingInfo();
                            }
                        }
                        else if (purchaseResponse.ResponseCode == 8 || purchaseResponse.ResponseCode == 9)
                        {
                            // some kind of card violation
                            if (ShowDialog("Confirm.Error_CCDenied_Title", "Confirm.Error_CCDenied_MI", "Confirm.Error_CCSpending_Message", "Confirm.Error_CCSpending_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                            {
                                UpdateBillingInfo();
                            }
                        }
                        else if (purchaseResponse.ResponseCode == 11 || purchaseResponse.ResponseCode == 12)
                        {
                            // no CC on file
                            if (ShowDialog("Confirm.Error_NoCCOnFile_Title", "Confirm.Error_NoCCOnFile_MI", "Confirm.Error_NoCCOnFile_Message", "Confirm.Error_NoCCOnFile_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                            {
                                UpdateBillingInfo();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Same handling as the already-purchased check: log, restore the page, and
                        // show the connection dialog chosen from the exception text.
                        UTrace.TraceOut.Error(ex.Message);
                        ShowBusySpinner(false);
                        _PurchaseButton.IsEnabled = true;
                        _PurchaseButton.Focus();
                        if (ex.InnerException != null)
                        {
                            UTrace.TraceOut.Error(ex.InnerException.Message);
                        }
                        ShowExceptionError(ex.Message);
                        return;
                    }
                }
                else if (result == 1)
                {
                    // user not recognized.  sign out and try again
                    ShowDialog("Confirm.Error_Failed_Title", "Confirm.Error_Failed_MI", "Confirm.Error_InvalidUser_Message", "Confirm.Error_InvalidUser_Message2", "TextCommon.Ok", string.Empty, false, MessageDialog.ButtonBehaviors.Button1IsCancel);
                    AuthenticationService.Instance.SignOut();
                }
                else if (result == 2)
                {
                    // no billing info
                    if (ShowDialog("Confirm.Error_NoCCOnFile_Title", "Confirm.Error_NoCCOnFile_MI", "Confirm.Error_NoCCOnFile_Message", "Confirm.Error_NoCCOnFile_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                    {
                        UpdateBillingInfo();
                    }
                }
                else if (result == 3)
                {
                    // card declined
                    if (ShowDialog("Confirm.Error_CCDenied_Title", "Confirm.Error_CCDenied_MI", "Confirm.Error_CCDenied_Message", "Confirm.Error_CCDenied_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                    {
                        UpdateBillingInfo();
                    }
                }
                else if (result == 4)
                {
                    // card expired
                    if (ShowDialog("Confirm.Error_CCExpired_Title", "Confirm.Error_CCExpired_MI", "Confirm.Error_CCExpired_Message", "Confirm.Error_CCExpired_Message2", "TextCommon.Cancel", "TextCommon.Ok", true, MessageDialog.ButtonBehaviors.Button1IsCancel) != 0)
                    {
                        UpdateBillingInfo();
                    }
                }
                else if (result == -2)
                {
                    // "could not contact" handle elsewhere
                    _PurchaseButton.IsEnabled = true;
                    _PurchaseButton.Focus();
                    ShowBusySpinner(false);
                    // Passing this literal makes ShowExceptionError pick the not-connected dialog
                    // even though no exception occurred.
                    ShowExceptionError("The remote name");
                    return;
                }
                else
                {
                    // everything else
                    _PurchaseButton.IsEnabled = true;
                    // Unknown billing results end with the generic error. This return and the one
                    // above restore the page themselves, while the other billing branches reach
                    // the shared restore below.
                    _PurchaseButton.Focus();
                    ShowBusySpinner(false);
                    ShowError("Confirm.Error_Generic");
                    return;
                }
            }
            // Reached after success, after any dialog branch that does not return, and when the
            // user is still signed out.
            _PurchaseButton.IsEnabled = true;
            _PurchaseButton.Focus();
            ShowBusySpinner(false);
        }
        
        /// <summary>
        /// Opens the account step-3 page in standalone mode inside a modal DialogTask so the user
        /// can enter new billing details. The page gets a fresh CreateAccountInfo marked as an
        /// existing account as its data context. The dialog result is ignored; the messages are
        /// rebuilt afterward.
        /// </summary>
        private void UpdateBillingInfo()
        {
            CreateAccountView_Step3 view = new CreateAccountView_Step3();
            view.Width = 800;
            view.StandaloneMode = true;

            // done this way since it is done elsewhere in the code this is stored in the datacontext of the page
            CreateAccountInfo accountInfo = new CreateAccountInfo();
            accountInfo.IsAccountCreated = true;
            view.DataContext = accountInfo;
           
            DialogTask dialogTask = new DialogTask();
            dialogTask.Style = TryFindResource("DialogTask") as Style;
            dialogTask.Content = view;
            dialogTask.Title = view.Title;

            dialogTask.ShowDialog();

            dialogTask.Content = null;

            InitializeMessages();
        }

        MessageDialog MessageDialog 
        { 
            get; 
            set; 
        }      

        /// <summary>
        /// Title name followed by the rating in parentheses; a title named Example rated PG gives
        /// "Example (PG)".
        /// </summary>
        public string PurchaseTitle
        {
            get { return String.Format("{0} ({1})", PurchaseData.TitleListing.TitleName, PurchaseData.TitleListing.MPAARating); }
        }

        /// <summary>
        /// Like CCMessage and RatingWarning below, this is a dependency property defaulting to an
        /// empty string, so each assignment in InitializeMessages notifies any binding.
        /// </summary>
        public string PurchaseMessage
        {
            get { return (string)GetValue(PurchaseMessageProperty); }
            set { SetValue(PurchaseMessageProperty, value); }
        }

        public static readonly DependencyProperty PurchaseMessageProperty =
            DependencyProperty.Register("PurchaseMessage", typeof(string), typeof(ConfirmPurchaseView), new UIPropertyMetadata(""));


        public string CCMessage
        {
            get { return (string)GetValue(CCMessageProperty); }
            set { SetValue(CCMessageProperty, value); }
        }

        public static readonly DependencyProperty CCMessageProperty =
            DependencyProperty.Register("CCMessage", typeof(string), typeof(ConfirmPurchaseView), new UIPropertyMetadata(""));

        public string RatingWarning
        {
            get { return (string)GetValue(RatingWarningProperty); }
            set { SetValue(RatingWarningProperty, value); }
        }

        public static readonly DependencyProperty RatingWarningProperty =
            DependencyProperty.Register("RatingWarning", typeof(string), typeof(ConfirmPurchaseView), new UIPropertyMetadata(""));
    }
}
