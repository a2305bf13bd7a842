/*
 * First page of account creation: it checks the gender, email and birth year entered into the
 * shared CreateAccountInfo and, if all of them pass, moves to page 1. Each failed check adds a
 * message under its field key to a fresh dictionary that replaces Errors, so the view shows all
 * failures at once. When no username exists yet, one is derived from the email before moving on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Text.RegularExpressions;
using ValletraCentralFx.Framework;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for CreateAccountView_Step1.xaml
    /// </summary>
    public partial class CreateAccountView_Step1 : ValletraCentralFx.Framework.DialogPage
    {
        private static string pattern = @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$";
        /// <summary>
        /// Exactly four digits; the numeric range is checked separately in IsValidBirthYear.
        /// </summary>
        private static string birthYearPattern = @"^[0-9]{4}$";

        public CreateAccountView_Step1()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Valid an email address (return true or false)
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private bool IsValidEmailAddress(string email)
        {
            if (email != null) 
            {
                // The address is trimmed only for this test; the stored EmailAddress keeps any
                // surrounding spaces.
                Match m = Regex.Match(email.Trim(), pattern, RegexOptions.IgnoreCase);

                if (m.Success)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Valid an birth year to make sure it's in range.
        /// </summary>
        /// <param name="birthYear"></param>
        /// <returns></returns>
        private bool IsValidBirthYear(string birthYear)
        {
            if (birthYear != null)
            {
                Match m = Regex.Match(birthYear.Trim(), birthYearPattern, RegexOptions.IgnoreCase);

                if (m.Success)
                {
                    try
                    {
                        int iYear = Convert.ToInt32(birthYear);
                        // Accepts 1900 up to the year before the current one; the current year
                        // itself is rejected.
                        if (iYear >= 1900 && iYear < DateTime.Now.Year)
                        {
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        UTrace.TraceOut.Error(ex);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Set user info and go to step two of create account
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            // By default a TextBox writes its text to the bound property only when it loses focus,
            // so the focused box is flushed here; otherwise the checks below would miss its latest
            // text.
            if (Keyboard.FocusedElement is TextBox)
            {
                BindingExpression be = (Keyboard.FocusedElement as FrameworkElement).GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }

            CreateAccountInfo info = this.DataContext as CreateAccountInfo;
            Dictionary<string, string> errors = new Dictionary<string, string>();

            // check the gender
            if (male.IsChecked == true)
            {
                // The value stored is the radio button's displayed content text.
                info.Gender = male.Content.ToString();
            }
            else if (female.IsChecked == true)
            {
                info.Gender = female.Content.ToString();
            }
            else
            {
                errors.Add("Gender", (string)TryFindResource("CreateAccount.Error_NoGender"));
            }

            // check the email
            if (string.IsNullOrEmpty(info.EmailAddress))
            {
                errors.Add("Email", (string)TryFindResource("CreateAccount.Error_NoEmail"));
            }
            else if (!IsValidEmailAddress(info.EmailAddress))
            {
                errors.Add("Email", (string)TryFindResource("CreateAccount.Error_Email"));
            }

            // check birth year
            if (string.IsNullOrEmpty(info.BirthYear))
            {
                errors.Add("BirthYear", (string)TryFindResource("CreateAccount.Error_NoBirthYear"));
            }
            else if (!IsValidBirthYear(info.BirthYear))
            {
                errors.Add("BirthYear", (string)TryFindResource("CreateAccount.Error_BirthYear"));
            }

            // Assigned even when empty, so that messages from an earlier attempt are cleared.
            info.Errors = errors;

            if (errors.Count > 0)
            {
                return;
            }

            // generate a username
            if (info.Username == null)
            {
                info.Username = info.EmailAddress.Trim().Substring(0, info.EmailAddress.Trim().IndexOf('@'));
                // Username is a plain auto-property, so the change must be announced by hand for
                // bound fields to show it.
                info.NotifyPropertyChanged("Username");
            }

            // Moves to child index 1 of the view's page container, the next page.
            CreateAccountView.SelectPageCommand.Execute(1, this);
        }


        /// <summary>
        /// UI related code...
        /// This method observes left and right arrow key presses. If the text box has focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ArrowKeyNavigator.TextBoxPreviewArrowKeyDown(sender, e);
        }
    }
}
