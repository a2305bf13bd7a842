/*
 * Drives a multi-page create-account dialog whose pages are children of _pages; it switches
 * between them by toggling visibility and records the current one in SelectedObject. A single
 * CreateAccountInfo, set as DataContext, is shared by all pages, and the pages move forward by
 * executing SelectPageCommand with a child index. Submit first creates the account through
 * AuthenticationService and maps each error code to a field message or a dialog. If a card number
 * was entered, it then sends the billing data, retrying up to three times. The dialog ends through
 * DialogTask.EndDialogCommand with 0 for a cancel and 1 once the account exists, while the two
 * converters turn bound values into visibility and per-field error text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using ValletraCentralFx.Framework;
using System.Globalization;
using Valletra.Venue;
using System.Windows.Threading;
using System.Collections.Generic;

namespace Welrano.RCPlugin.Venue
{
    // The following ICommands are used:
    //      DialogTask.EndDialogCommand to close the dialog
    //         - DialogTask.EndDialogCommand.Execute(parameter, this);
    //      CreateAccountView.SelectPageCommand to set this.SelectedObject
    //         - CreateAccountView.SelectPageCommand.Execute(parameter, this);


    /// <summary>
    /// Interaction logic for CreateAccountView.xaml
    /// </summary>
    public partial class CreateAccountView : Page
    {
        /// <summary>
        /// Executed with a child index of _pages as its parameter; any value whose text parses as
        /// an int works, for example 2 or "2".
        /// </summary>
        public static RoutedCommand SelectPageCommand = new RoutedCommand("SelectPageCommand", typeof(CreateAccountView));
        public static RoutedCommand SignInCommand = new RoutedCommand("SignInCommand", typeof(CreateAccountView));

        public static RoutedCommand ContinueCommand = new RoutedCommand("ContinueCommand", typeof(CreateAccountView));
        public static RoutedCommand SubmitCommand = new RoutedCommand("SubmitCommand", typeof(CreateAccountView));

        /// <summary>
        /// Holds the page currently shown; outside code can only read it, because only a getter is
        /// exposed and SelectPage writes it through SetValue.
        /// </summary>
        public static DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(UIElement), typeof(CreateAccountView));
        /// <summary>
        /// Attached string property that lets any element carry an error message, read and written
        /// through GetError and SetError.
        /// </summary>
        public static DependencyProperty ErrorProperty = DependencyProperty.RegisterAttached("Error", typeof(string), typeof(CreateAccountView));
  
        public CreateAccountView()
        {
            // Set before InitializeComponent so that bindings created while the XAML loads already
            // find this object.
            DataContext = new CreateAccountInfo();

            // InitializeComponent will load CreateAccountView.xaml
            InitializeComponent();

            // Initializing selected object
            SetValue(SelectedObjectProperty, _pages.Children[0]);

            // A page that executes SelectPageCommand with itself as the target reaches this
            // binding as the command bubbles up to the view.
            CommandBindings.Add(new CommandBinding(SelectPageCommand, OnSelectPage));
            CommandBindings.Add(new CommandBinding(SignInCommand, OnSignIn));

            Loaded += new RoutedEventHandler(OnLoaded);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            _task.SetFocus();
		}

        public UIElement SelectedObject
        {
            get { return (UIElement)GetValue(SelectedObjectProperty); }
        }

        public static void SetError(UIElement element, string value)
        {
            element.SetValue(ErrorProperty, value);
        }
        public static string GetError(UIElement element)
        {
            return (string)element.GetValue(ErrorProperty);
        }

        /// <summary>
        /// Closes the dialog with result 0; a parameter whose text is "0" asks for confirmation
        /// first.
        /// </summary>
        private void OnClose(object sender, ExecutedRoutedEventArgs e)
        {    
            // a parameter of "0" asks the user to confirm cancelling
            if (e != null && e.Parameter != null && e.Parameter.ToString() == "0")
            {
                MessageDialog md = new MessageDialog();

                md.Style = TryFindResource("DialogTask") as Style;
                md.Title = TryFindResource("CreateAccount.Cancel_Title") as string;
                md.MainInstruction = TryFindResource("CreateAccount.Cancel_MI") as string;
                md.Message = TryFindResource("CreateAccount.Cancel_Message") as string;
                md.Button1Text = TryFindResource("TextCommon.Yes") as string;
                md.Button2Text = TryFindResource("TextCommon.No") as string;
                // The page content stays hidden while the confirmation dialog is shown and is
                // restored only if the user stays.
                LayoutRoot.Visibility = Visibility.Hidden;

                // A result of 0 abandons the cancel: the page is shown again and the dialog stays
                // open.
                if (md.ShowDialog() == 0)
                {
                    LayoutRoot.Visibility = Visibility.Visible;
                    _task.SetFocus();
                    return;
                }
            }
            DialogTask.EndDialogCommand.Execute(0, this);
        }

        /// <summary>
        /// Handles the final submit. Account creation runs only while IsAccountCreated is false, so
        /// submitting again after a billing failure does not create a second account.
        /// </summary>
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            CreateAccountInfo info = this.DataContext as CreateAccountInfo;
            Dictionary<string, string> errors = new Dictionary<string, string>();
            AuthenticationService authService = AuthenticationService.Instance;

            // Marked before calling the service; the setter raises PropertyChanged so the UI can
            // react to the submit.
            info.IsSubmitted = true;

            if (!info.IsAccountCreated)
            {
                string male = "";
                
                // ErrorCode keeps this result, and the switch below decides what the user sees.
                info.ErrorCode = authService.CreateAccount(info.Username, info.Password, "", "", info.Gender, male, info.EmailAddress);

                // If there was a problem creating the account, send the user back to the
                // user info page to fix the problem
                if (info.ErrorCode != 0 && 
                    SelectedObject != accountPage)
                {
                    SelectPage(accountPage);
                }

                // Codes 1, 3, 5 and 6 put a message under the matching field and focus it. Code
                // -2, code -3 and any other non-zero code show a dialog and return before Errors
                // is updated, so earlier field messages stay in place.
                switch (info.ErrorCode)
                {
                    // success
                    case 0:
                        info.IsAccountCreated = true;
                        break;
                    // email id already in use
                    case 1:
                        errors.Add("Email", TryFindResource("registerUser.Error.1") as string);
                        accountPage.email.Focus();
                        break;
                    // password rejected
                    case 3:
                        accountPage.password.Focus();
                        errors.Add("Password", TryFindResource("registerUser.Error.3") as string);
                        break;
                    // username rejected
                    case 5:
                        accountPage.username.Focus();
                        errors.Add("Username", TryFindResource("registerUser.Error.5") as string);
                        break;
                    // username rejected
                    case 6:
                        accountPage.username.Focus();
                        errors.Add("Username", TryFindResource("registerUser.Error.6") as string);
                        break;
                    //couldn't contact server
                    case -2:
                        MessageDialog.ShowMessage(TryFindResource("Store.Error_NotConnectedTitle") as string,
                            TryFindResource("Store.Error_CannotContact") as string,
                            TryFindResource("Store.Error_NotConnectedExplain") as string,
                            TryFindResource("TextCommon.Ok") as string, null);
                        return;
                    //clock out of sync
                	case -3:
						MessageDialog.ShowMessage(TryFindResource("Store.Error_ClockTitle") as string,
							TryFindResource("Store.Error_CannotContact") as string,
							TryFindResource("Store.Error_ClockExplain") as string,
							TryFindResource("TextCommon.Ok") as string, null);
						return;


                    default:
                        MessageDialog.ShowMessage(TryFindResource("Store.Error_GeneralTitle") as string,
                            TryFindResource("Store.Error_CannotContact") as string,
                            TryFindResource("Store.Error_GeneralExplain") as string,
                            TryFindResource("TextCommon.Ok") as string, null);
                        return;
                }
            }

            // Error 
            if (info.ErrorCode != 0)
            {
                info.Errors = errors;
                return;
            }

            // Reached only when the account exists, either created just now or on an earlier
            // submit. Submitted from the account page, there is no card to send.
            if (string.IsNullOrEmpty(info.CCNumber))
            {
                SelectPageCommand.Execute(2, this);
                return;
            }
            SubmitBillingInfo();
        }

        /// <summary>
        /// Submitting Billing Info...
        /// 
        /// On Error, we will present a message dialog and then end the create account process.
        /// However, the user's account will indeed have been created at this point.
        /// 
        /// </summary>
        private void SubmitBillingInfo()
        {
            
            // Reads the shared info again rather than taking parameters, so the retry queued from
            // the catch block sends whatever the object holds at that moment.
            CreateAccountInfo info = this.DataContext as CreateAccountInfo;

            // Any exception, whether from the service or from building the arguments (for example
            // a CCExpYear shorter than two characters), skips the remaining attempts and goes to
            // the catch block.
            try
            {
                AuthenticationService authService = AuthenticationService.Instance;

                // allow three retries
                for (int retries = 0; retries < 3; retries++)
                {
                    // The expiry is the month followed by the last two digits of the year: month
                    // "07" with year "2031" gives "0731". The card number is trimmed, and the
                    // country is always sent as "USA".
                    int errorCode = authService.SetUserBillingInfo(info.CCNumber.Trim(), info.CCExpMonth + info.CCExpYear.Substring(2), info.CCName,
                        info.CCAddress, info.CCAddress2, info.CCCity, info.CCState, "USA", info.CCZip, info.EmailAddress);

                    // Success, go to success page...
                    if (errorCode == 0)
                    {
                        SelectPageCommand.Execute(2, this);
                        break;
                    }
                    else if (retries == 2)
                    {
                        // Show error message dialog after the third failed retry.
                        this.Visibility = Visibility.Hidden;

                        // Two resource texts are joined by a blank line, and the second one is
                        // formatted with the username.
                        string instruction2 = TryFindResource("setUserBillingInfo.Error.Text.1") as string +
                            "\n\n" +
                            string.Format(TryFindResource("setUserBillingInfo.Error.Text.2") as string, info.Username);

                        MessageDialog.ShowMessage
                            (TryFindResource("setUserBillingInfo.Error.Title") as string,
                            TryFindResource("setUserBillingInfo.Error.1") as string,
                            instruction2,
                            TryFindResource("TextCommon.Ok") as string, null);

                        // From here on out, the user's account has indeed been created. Therefore, we can finish
                        // with a success return code.
                        DialogTask.EndDialogCommand.Execute(1, this);
                    }
                }
                     
            }
            catch (Exception e)
            {
                string title = "Store.Error_TimeoutTitle";
                string instructions = "Store.Error_TimeoutExplain";

                // The message is chosen by text matching on the exception message; any exception
                // without that phrase is reported as a timeout.
                if (e.Message != null && e.Message.Contains("The remote name"))
                {
                    title = "Store.Error_NotConnectedTitle";
                    instructions = "Store.Error_NotConnectedExplain";
                }

                // A result of 0 ends the dialog with success; any other result schedules another
                // billing attempt.
                if (MessageDialog.ShowMessage(TryFindResource(title) as string,
                    TryFindResource("Store.Error_CannotContact") as string,
                    TryFindResource(instructions) as string,
                    TryFindResource("TextCommon.TryAgain") as string, TryFindResource("TextCommon.Cancel") as string) ==0)
                {
                    // the user's account was created, so whether or not this succeeds or not, we want to use a 
                    // success return code.
                    DialogTask.EndDialogCommand.Execute(1, this);
                }
                else
                {
                    // try to submit it again if the user wants
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, 
                        new DispatcherOperationCallback(delegate(object arg) 
                        {
                            SubmitBillingInfo();
                            return null;
                        }), null);
                }
            }
        }

        /// <summary>
        /// Hides the current page before recording and showing the new one; every other page keeps
        /// its visibility.
        /// </summary>
        private void SelectPage(UIElement page)
        {
            // just do a visibility switch
            if (SelectedObject != null)
            {
                SelectedObject.Visibility = Visibility.Hidden;
            }
            SetValue(SelectedObjectProperty, page);
            SelectedObject.Visibility = Visibility.Visible;

        }

        private void OnSelectPage(object sender, ExecutedRoutedEventArgs e)
        {
            // Throws if the parameter is null or its text is not an integer; an index outside
            // _pages.Children also throws.
            int index = int.Parse(e.Parameter.ToString());

            SelectPage(_pages.Children[index]);

            _task.SetFocus();
        }

        private void OnSignIn(object sender, ExecutedRoutedEventArgs e)
        {
            // Goes back one entry in the navigation journal that hosts this page.
            NavigationService.GetNavigationService(this).GoBack();
        }

    }

    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Returns Visible only when value and parameter have the same text, for example value 2
        /// with parameter "2"; otherwise returns Collapsed, which also frees the element's layout
        /// space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ToString() == parameter.ToString())
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Bindings using this converter must be one-way, because converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }

    public class ErrorLookupConverter : IValueConverter
    {
        /// <summary>
        /// Returns the message stored under the key given as the parameter, for example "Email". It
        /// returns null when the value is not a string dictionary or lacks that key, which leaves
        /// the target empty.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string key = parameter.ToString();

            Dictionary<string,string> dictionary = value as Dictionary<string,string>;

            string error = null;

            if (dictionary != null)
            {
                dictionary.TryGetValue(key, out error);
            }

            return error;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
