using System.Text.RegularExpressions;
using System.Windows.Controls;

using ValletraCentralFx.Framework;
using SettingsAndPrefs;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for CreateAccountView_Step2.xaml
    /// </summary>
    public partial class CreateAccountView_Step2 : DialogPage
    {
        public CreateAccountView_Step2()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(CreateAccountView_Step2_Loaded);
            this.Unloaded += new RoutedEventHandler(CreateAccountView_Step2_Unloaded);
        }

        /// <summary>
        /// Handles the Loaded event of the CreateAccountView_Step2 control.
        /// </summary>
        void CreateAccountView_Step2_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing on Loaded and removing on Unloaded keeps the handler from being added
            // twice when the page is shown again.
            TermsCB.Click += TermsCB_Click;
        }

        /// <summary>
        /// Handles the Unloaded event of the CreateAccountView_Step2 control.
        /// </summary>
        void CreateAccountView_Step2_Unloaded(object sender, RoutedEventArgs e)
        {
            TermsCB.Click -= TermsCB_Click;
        }

        /// <summary>
        /// Handles the Click event of the TermsCB control.
        /// </summary>
        void TermsCB_Click(object sender, RoutedEventArgs e)
        {
            // Focus is given back to the checkbox after a click so keyboard navigation continues
            // from it.
            TermsCB.Focus(); // Fixes bug PLAT-458, give keyboard focus back to checkbox when clicked
        }

        /// <summary>
        /// Checks to see if this is a valid user name.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>True for valid user name, False otherwise.</returns>
        private bool IsValidUserName( string userName )
        {
            if (userName != null)
            {
                // User names are 6 to 100 ASCII letters or digits; spaces and punctuation are
                // rejected.
                Regex r = new Regex(@"^[A-Za-z0-9]{6,100}$");
                return r.IsMatch(userName);
            }
            return false;
        }

        /// <summary>
        /// Checks to see if this is a valid email address.
        /// </summary>
        /// <param name="email">The email to validate.</param>
        /// <returns>True for valid email address, False otherwise.</returns>
        private bool IsValidEmailAddress( string email )
        {
            if (email != null)
            {
                // The top-level domain must be 2 to 4 letters, so longer ones such as ".museum"
                // are rejected. The match ignores case.
                Match m = Regex.Match(email,
                    @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$",
                    RegexOptions.IgnoreCase);

                // Did we find a match
                if (m.Success)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates the entered form data.
        /// </summary>
        /// <returns>True if valid, or false otherwise.</returns>
        private bool Validate()
        {
            // make sure all databindings are updated before checking validity
            if (Keyboard.FocusedElement is TextBox)
            {
                BindingExpression be = (Keyboard.FocusedElement as FrameworkElement)
                    .GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }

            // Clear out the error code
            CreateAccountInfo info = this.DataContext as CreateAccountInfo;
            // The service error code is reset before every validation so that an earlier failure
            // does not carry over.
            info.ErrorCode = (int)SettingsAndPrefs.CinemaNowService.ServiceErrorCode.NoErrorCode;

            // Check for errors found (missing or invalid data)
            System.Collections.Generic.Dictionary<string, string> errors
                = new System.Collections.Generic.Dictionary<string, string>();

            if (info.EmailAddress != null)
            {
                // The trimmed e-mail is written back to info, so the stored address has no
                // surrounding spaces.
                info.EmailAddress = info.EmailAddress.Trim();
            }

            if (string.IsNullOrEmpty(info.EmailAddress))
            {
                errors.Add("Email", (string)TryFindResource("CreateAccount.Error_NoEmail"));
            }
            else if (!IsValidEmailAddress(info.EmailAddress))
            {
                errors.Add("Email", (string)TryFindResource("CreateAccount.Error_Email"));
            }

            if (string.IsNullOrEmpty(info.Username))
            {
                errors.Add("Username", (string)TryFindResource("CreateAccount.Error_NoUsername"));
            }
            else if (!IsValidUserName(info.Username))
            {
                errors.Add("Username", (string)TryFindResource("CreateAccount.Error_Username"));
            }

            // The password boxes are not data bound; their Text is read directly. Length must be 7
            // to 100 characters.
            if (password.Text.Length == 0)
            {
                errors.Add("Password", (string)TryFindResource("CreateAccount.Error_NoPassword"));
            }
            else if ( (password.Text.Length < 7) || (password.Text.Length > 100) )
            {
                errors.Add("Password", (string)TryFindResource("CreateAccount.Error_Password"));
            }

            if (verifyPassword.Text.Length == 0)
            {
                errors.Add("VerifyPassword", (string)TryFindResource("CreateAccount.Error_NoVerifyPassword"));
            }
            else if (verifyPassword.Text != password.Text)
            {
                errors.Add("VerifyPassword", (string)TryFindResource("CreateAccount.Error_VerifyPassword"));
            }

            if (!info.AcceptedTerms)
            {
                errors.Add("Terms", (string)TryFindResource("CreateAccount.Error_Terms"));
            }

            // Save the errors
            info.Errors = errors;

            // Every check runs before this point, so all failing fields are reported at once.
            return (errors.Count == 0);
        }

        /// <summary>
        /// Handles the next button's OnClick event.
        /// </summary>
        private void OnNext(object sender, RoutedEventArgs e)
        {
            if (Validate())
            {
                // Save the password so we can set it in the AccessSet for the signUp
                CreateAccountInfo info = this.DataContext as CreateAccountInfo;
                // The password is copied into info only after validation passes, so info never
                // holds a rejected password.
                info.Password = password.Text;

                // Moves on to the page at index 1; OnSubmit instead ends the flow without the
                // billing step.
                CreateAccountView.SelectPageCommand.Execute(1, this);
            }
        }

        /// <summary>
        /// Handles the submit button's OnClick event.
        /// </summary>
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            if (Validate())
            {
                // Save the password so we can set it in the AccessSet for the signUp
                CreateAccountInfo info = this.DataContext as CreateAccountInfo;
                info.Password = password.Text;

                CreateAccountView.SubmitCommand.Execute(0, this);
            }
        }

        /// <summary>
        /// Handles the Terms of Service button's OnClick event.
        /// </summary>
        private void OnTermsOfService(object sender, RoutedEventArgs e)
        {
            // Get & check the current status of the internet connection
            if (CommonUtility.SilentCheckInternet() == true)
            {
                // Open the web page
                CommonUtility.BrowserNavigateTo(UrlRedirectSettings.TermsOfServiceURL, TryFindResource("TermsOfService.Title") as string);
            }
            else
            {
                // Popup the error dialog ...
                int r = MessageDialog.ShowMessage(FindResource("CreateAccount.Error_NoInternet0") as string,
                                            FindResource("CreateAccount.Error_NoInternet1") as string,
                                            FindResource("CreateAccount.Error_NoInternet2") as string,
                                            null,
                                            FindResource("Confirm.Cancel") as string,
                                            FindResource("TextCommon.TryAgain") as string,
                                            MessageDialog.ButtonBehaviors.Button1IsCancel);

                // if the user wants to retry ...
                if (r == (int)MessageBoxResult.OK )
                {
                    // retry,
                    OnTermsOfService(null, null);
                }
            }
        }

        /// <summary>
        /// Handles the TextBox PreviewKeyDown event.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ArrowKeyNavigator.TextBoxPreviewArrowKeyDown(sender, e);
        }
    }
}
