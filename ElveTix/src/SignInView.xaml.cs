/*
 * Sign-in page that checks the username and password locally before calling
 * AuthenticationService.SignIn, and closes the dialog on success. It also hosts a forgot-password
 * panel that sends a reset request. The result of that request comes back through the
 * ForgotPasswordEmailSent event, which is subscribed on Loaded and removed on Unloaded. Validation
 * messages are published as a fresh Errors dictionary keyed by "Username" or "Email", and each
 * assignment raises PropertyChanged. The last username is saved on unload and restored on load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using ValletraCentralFx.Framework;
using Valletra.Venue;

using hp.PSG.UI.Controls; // LayoutChangeWaitAnimation

namespace Welrano.RCPlugin.Venue
{
    public partial class SignInView : Page, INotifyPropertyChanged
    {
        /// <summary>
        /// Accepts 6 to 40 characters drawn from letters, digits and ._%+-: "ab.cd1" passes, "abc"
        /// is too short, and "ab cdef" fails on the space.
        /// </summary>
        static string usernamePattern = "^[A-Za-z0-9._%+-]{6,40}$";
        static string emailPattern = "^[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,4}$";
        private Dictionary<string, string> _Errors;

        public SignInView()
        {
            // Set before InitializeComponent, so Errors is never null when it is read.
            Errors = new Dictionary<string, string>();
            InitializeComponent();
            Loaded += SignInView_Loaded;
            Unloaded += SignInView_Unloaded;
        }

        private void SignInView_Loaded(object sender, RoutedEventArgs e)
        {
            ShowBusySpinner(true);

            AuthenticationService.Instance.ForgotPasswordEmailSent += AuthService_ForgotPasswordEmailSent;

            // Restores the name saved on the last Unloaded. Focus goes to the password box when a
            // name is already known.
            _Username.Text = Properties.Settings.Default.Username;
            if (string.IsNullOrEmpty(_Username.Text))
            {
                _Username.Focus();
            }
            else
            {
                _Password.Focus();
            }

            ShowBusySpinner(false);
        }

        private void SignInView_Unloaded(object sender, RoutedEventArgs e)
        {
            AuthenticationService.Instance.ForgotPasswordEmailSent -= AuthService_ForgotPasswordEmailSent;
            // Cancels any pending forgot-password request as the page goes away.
            AuthenticationService.Instance.CancelForgotPasswordEmail();

            Properties.Settings.Default.Username = _Username.Text;
            Properties.Settings.Default.Save();
        }

        private void SignInBtn_Click(object s, RoutedEventArgs e)
        {
            SignIn();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so errors holds at most one entry.
        /// Errors is always reassigned at the end, which also clears old messages after a
        /// successful call.
        /// </summary>
        private void SignIn()
        {
            var errors = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(_Username.Text))
            {
                errors.Add("Username", this.TryFindResource("SignIn.Error_MissingUsername") as string);
                _Username.Focus();
            }
            else if (string.IsNullOrEmpty(_Password.Text))
            {
                errors.Add("Username", this.TryFindResource("SignIn.Error_MissingPassword") as string);
                _Password.Focus();
            }
            else if (!IsValidUserName(_Username.Text) || _Password.Text.Length < 6 || _Password.Text.Length > 100)
            {
                errors.Add("Username", this.TryFindResource("SignIn.Error_InvalidInfo") as string);
                _Username.Focus();
            }
            else
            {
                int response = AuthenticationService.Instance.SignIn(_Username.Text, _Password.Text);
                // 0 means success and 4 means a subaccount. Negative codes are connection
                // problems, and any other positive code is treated as bad credentials.
                switch (response)
                {
                    case 0: // success
                        DialogTask.EndDialogCommand.Execute(0, this);
                        break;

                    case 4: // subaccount not supported
                        // A result of 0 clears the password for another try. Any other choice ends
                        // the dialog with 0, the same as a successful sign-in.
                        if (MessageDialog.ShowMessage(this.TryFindResource("SignIn.Title") as string,
                                                      this.TryFindResource("SignIn.Warn_SubAccountNotSupportedHeader") as string,
                                                      this.TryFindResource("SignIn.Warn_SubAccountNotSupportedBody") as string,
                                                      null,
                                                      this.TryFindResource("TextCommon.Cancel") as string,
                                                      this.TryFindResource("TextCommon.Ok") as string,
                                                      MessageDialog.ButtonBehaviors.Button1IsCancel) == 0)
                        {
                            _Password.Clear();
                            _Password.Focus();
                        }
                        else
                        {
                            DialogTask.EndDialogCommand.Execute(0, this);
                        }
                        break;

                    default:
                        if (response < 0)
                        {
                            ShowErrorDialog(response); 
                        }
                        else // invalid username or password
                        {
                            errors.Add("Username", this.TryFindResource("SignIn.Error_InvalidInfo") as string);
                            _Username.Focus();
                            _Password.Clear();
                        }
                        break;
                }
            }

            Errors = errors;
        }

        /// <summary>
        /// Timeout text is the default, so a code other than -2 or -3, such as -1, shows the
        /// timeout message. The strings are resource keys that TryFindResource resolves.
        /// </summary>
        private void ShowErrorDialog(int response)
        {
            string errorTitle = "Store.Error_TimeoutTitle";
            string explainTitle = "Store.Error_TimeoutExplain";
            if (response == -2) // not connected
            {
                errorTitle = "Store.Error_NotConnectedTitle";
                explainTitle = "Store.Error_NotConnectedExplain";
            }
            else if (response == -3) // invalid system date
            {
                errorTitle = "Store.Error_ClockTitle";
                explainTitle = "Store.Error_ClockExplain";
            }

            MessageDialog.ShowMessage(this.TryFindResource(errorTitle) as string,
                                      this.TryFindResource("Store.Error_CannotContact") as string,
                                      this.TryFindResource(explainTitle) as string,
                                      this.TryFindResource("TextCommon.Ok") as string,
                                      null);

        }

        private void ForgotPassBtn_Click(object sender, RoutedEventArgs e)
        {
            // Once the email-sent panel is showing, this button does nothing.
            if (_EmailSentPanel.Visibility != Visibility.Visible)
            {
                _ForgotPassPanel.Visibility = Visibility.Visible;
                _EmailSentPanel.Visibility = Visibility.Collapsed;
                _Email.Focus();
            }
        }

        private void GetStartedBtn_Click(object sender, RoutedEventArgs e)
        {
            // launch "Get Started" page
            CreateAccountView createAccountView = new CreateAccountView();
            NavigationService.GetNavigationService(this).Navigate(createAccountView);
        }

        private void SendEmailBtn_Click(object sender, RoutedEventArgs e)
        {
            SendEmail();
        }

        private void SendEmail()
        {
            var errors = new Dictionary<string, string>();
            // The trimmed address is both the one checked and the one sent.
            string email = _Email.Text.Trim();

            if (string.IsNullOrEmpty(email))
            {
                errors.Add("Email", this.TryFindResource("SignIn.Error_MissingEmail") as string);
            }
            else if (!IsValidEmailAddress(email))
            {
                errors.Add("Email", this.TryFindResource("SignIn.Error_InvalidEmail") as string);
            }

            if (errors.Count > 0)
            {
                _Email.Focus();
            }
            else
            {
                // The spinner stays up until AuthService_ForgotPasswordEmailSent hides it.
                ShowBusySpinner(true);
                AuthenticationService.Instance.SendForgotPasswordEmail(email);
            }

            Errors = errors;
        }

        private void AuthService_ForgotPasswordEmailSent(object o, ForgotPasswordEmailSentEventArgs e)
        {
            // Hidden before checking e, so even a null argument re-enables the page.
            ShowBusySpinner(false);

            if (e != null)
            {
                if (e.ResponseCode == 0) // success
                {
                    _ForgotPassPanel.Visibility = Visibility.Collapsed;
                    _EmailSentPanel.Visibility = Visibility.Visible;
                    _Username.Focus();
                }
                else if (e.ResponseCode < 0) // error
                {
                    ShowErrorDialog(e.ResponseCode);
                }
                else
                {
                    var errors = new Dictionary<string, string>();
                    errors.Add("Email", this.TryFindResource("SignIn.Error_EmailNotRegistered") as string);
                    Errors = errors;
                }
            }
        }

        private void ShowBusySpinner(bool show)
        {
            // Disabling the content grid blocks input while the spinner is visible.
            _ContentGrid.IsEnabled = !show;

            BusySpinner.Visibility = (show ? Visibility.Visible : Visibility.Collapsed);
            HP_BusySpinner.AutoShow = show;
        }

        private bool IsValidUserName(string userName)
        {
            if (userName != null)
            {
                // The username pattern is matched case-sensitively, so it lists both letter cases
                // itself.
                Regex regex = new Regex(usernamePattern);
                return regex.IsMatch(userName);
            }
            else return false;
        }

        private bool IsValidEmailAddress(string email)
        {
            if (!string.IsNullOrEmpty(email))
            {
                Regex regex = new Regex(emailPattern, RegexOptions.IgnoreCase);
                return regex.IsMatch(email);
            }
            else return false;
        }

        private void OnUsernameKeyDown(object sender, KeyEventArgs e)
        {
            // Return in the username box clears the errors and moves to the password box instead
            // of signing in.
            if (e.Key == Key.Return)
            {
                Errors = new Dictionary<string, string>();
                e.Handled = true;
                _Password.Focus();
            }
        }

        private void OnPasswordKeyDown(object sender, KeyEventArgs e)
        {
            // Return in the password box signs in, the same as the button.
            if (e.Key == Key.Return)
            {
                Errors = new Dictionary<string, string>();
                e.Handled = true;
                this.SignIn();
            }
        }

        private void OnEmailKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Errors = new Dictionary<string, string>();
                e.Handled = true;
                this.SendEmail();
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged even when given the same instance, so callers always
        /// assign a new dictionary.
        /// </summary>
        public Dictionary<string, string> Errors
        {
            get { return _Errors; }
            set
            {
                _Errors = value;
                this.NotifyPropertyChanged("Errors");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        //The following method enables arrow key navigation between textboxes
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ArrowKeyNavigator.TextBoxPreviewArrowKeyDown(sender, e);
        }
    }
}
