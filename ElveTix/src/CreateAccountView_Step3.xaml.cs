/*
 * Collects card billing details on a create-account page, checks them and then either runs the
 * shared create-account submit command or, in standalone mode, sends them straight to the
 * authentication service. OnLoaded fills the expiry-year list. OnSubmit first pushes the focused
 * text box's edit into its binding, then copies the combo selections into the CreateAccountInfo
 * held in DataContext. It builds a dictionary of errors keyed by field and stores it on that same
 * object for the view to show. Nothing is submitted unless that dictionary is empty, and
 * StandaloneMode decides which submit path runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ValletraCentralFx.Framework;
using System.Text.RegularExpressions;
using Valletra.Venue;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for CreateAccountView_Step3.xaml
    /// </summary>
    public partial class CreateAccountView_Step3 : DialogPage
    {
        /// <summary>
        /// Backs StandaloneMode with a default of false, so the page uses
        /// CreateAccountView.SubmitCommand unless a caller sets it to true.
        /// </summary>
        public static readonly DependencyProperty StandaloneModeProperty
            = DependencyProperty.Register("StandaloneMode", typeof(bool), typeof(CreateAccountView_Step3),
                                            new UIPropertyMetadata(false));

        public CreateAccountView_Step3()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The years are added on the first Loaded only, so a page loaded again lists each
            // year once.
            this.Loaded -= new RoutedEventHandler(OnLoaded);
            // Populate the year with the next 14 years
            int currentYear = DateTime.Now.Year;
            // Expiry years run from the current year through thirteen years ahead; e.g. in 2030
            // the list holds 2030 to 2043.
            for (int i=0; i<14; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = (currentYear + i).ToString();
                item.Style = TryFindResource("NoirVenueComboBoxItem") as Style;
                yearList.Items.Add(item);
            }
        }

        /// <summary>
        /// Takes only 15 or 16 ASCII digits with nothing between them, so "4111 1111 1111 1111"
        /// fails; null gives false.
        /// </summary>
        private bool IsValidCreditCardNumber(string ccn)
        {
            // check if it is a 15 or 16 digit number
            if (ccn != null)
            {
                Regex r = new Regex(@"^[0-9]{15,16}$");
                return r.IsMatch(ccn);
            }
            return false;
        }

        /// <summary>
        /// Exactly five digits, so "12345-6789" and "1234" both fail; null gives false.
        /// </summary>
        private bool IsValidZipCode(string zip)
        {
            if (zip != null)
            {
                // We check only US zip code for now.
                Regex r = new Regex(@"^[0-9]{5}$");
                return r.IsMatch(zip);
            }
            return false;
        }

        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            // make sure all databindings are updated before checking validity
            if (Keyboard.FocusedElement is TextBox)
            {
                // A text box whose binding updates on lost focus would otherwise leave its last
                // edit out of info when the button is pressed.
                BindingExpression be = (Keyboard.FocusedElement as FrameworkElement)
                    .GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }

            // Check for errors found (missing or invalid data)
            CreateAccountInfo info = this.DataContext as CreateAccountInfo;
            // Each combo value is the selected item's content string, or empty when nothing is
            // selected.
            info.CCExpMonth = GetComboBoxItem(this.monthList);
            info.CCExpYear = GetComboBoxItem(this.yearList);
            info.CCState = GetComboBoxItem(this.stateList);

            Dictionary<string, string> errors = new Dictionary<string, string>();

            // Records that CCNumber already holds a specific message, a bad card number or a bad
            // ZIP, so that the ZIP check does not replace it.
            bool ccErrorDetected = false;

            if (string.IsNullOrEmpty(info.CCNumber))
            {
                errors.Add("CCNumber", (string)TryFindResource("CreateAccount.Error_MissingCCInfo"));
            }
            else if (!IsValidCreditCardNumber(info.CCNumber.Trim()))
            {
                errors.Add("CCNumber", (string)TryFindResource("CreateAccount.Error_CCNumber"));
                ccErrorDetected = true;
            }

            if (string.IsNullOrEmpty(info.CCName))
            {
                // These fields get empty messages; they only mark the field, and the visible text
                // comes from the CCNumber entry.
                errors.Add("CCName", string.Empty);
            }

            if (string.IsNullOrEmpty(info.CCAddress))
            {
                errors.Add("CCAddress", string.Empty);
            }

            if (string.IsNullOrEmpty(info.CCCity))
            {
                errors.Add("CCCity", string.Empty);
            }

            // The first entry of the state list counts as no selection; the month and year checks
            // below treat the first entry the same way.
            if (stateList.SelectedIndex == 0)
            {
                errors.Add("CCState", string.Empty);
            }

            if (string.IsNullOrEmpty(info.CCZip))
            {
                errors.Add("CCZip", string.Empty);
            }
            else if (!IsValidZipCode(info.CCZip))
            {
                errors.Add("CCZip", string.Empty);
                if (!ccErrorDetected)
                {
                    // A missing card number leaves the generic missing-info message here, which
                    // the ZIP message then replaces; e.g. an empty number with ZIP "1234" leaves
                    // CCNumber holding Error_Zip.
                    if(errors.ContainsKey("CCNumber"))
                    {
                        // We give priority to CC errors, where applicable.
                        errors.Remove("CCNumber");
                    }
                    errors.Add("CCNumber", (string)TryFindResource("CreateAccount.Error_Zip"));
                    ccErrorDetected = true;
                }
            }

            if (monthList.SelectedIndex == 0 || ( yearList.SelectedIndex == 0 ) )
            {
                errors.Add("CCExpDate", string.Empty);
            }

            // If there is an error found in a textbox other than CCNumber, show CCNumber as in error.
            if (errors.Count > 0 && !errors.ContainsKey("CCNumber"))
            {
                errors.Add("CCNumber", (string)TryFindResource("CreateAccount.Error_MissingCCInfo"));
            }

            info.Errors = errors;

            if (errors.Count != 0)
                return;

            if (!StandaloneMode)
            {
                CreateAccountView.SubmitCommand.Execute(0, this);
            }
            else
            {
                AuthenticationService auths = AuthenticationService.Instance;

                try
                {
                    // Expiry is sent as month followed by the last two digits of the year; e.g.
                    // "07" and "2031" become "0731". Country is always sent as "USA", matching the
                    // US-only ZIP check. The card number is sent as it was validated, after Trim.
                    int resultCode = auths.SetUserBillingInfo(info.CCNumber.Trim(), info.CCExpMonth + info.CCExpYear.Substring(2), info.CCName,
                        info.CCAddress, info.CCAddress2, info.CCCity, info.CCState, "USA", info.CCZip, info.EmailAddress);

                    // A result of zero ends the dialog with OK; any other code keeps the page open
                    // and shows the billing error under the card number.
                    if (resultCode == 0)
                    {
                        DialogTask.EndDialogCommand.Execute(DialogResults.OK, this);
                    }
                    else
                    {
                        errors.Add("CCNumber", (string)TryFindResource("setBillingInfo.Error.1"));
                        info.Errors = errors;
                    }
                }
                catch (Exception ex)
                {
                    // These are resource keys, not text. A timeout title and explanation are the
                    // default, and an exception message containing "The remote name" switches them
                    // to the not-connected pair. The exception goes no further than this dialog,
                    // and the page stays open.
                    string message = "Store.Error_TimeoutTitle";
                    string button1 = "Store.Error_TimeoutExplain";
                    if (ex.Message != null && ex.Message.Contains("The remote name"))
                    {
                        message = "Store.Error_NotConnectedTitle";
                        button1 = "Store.Error_NotConnectedExplain";
                    }

                    MessageDialog.ShowMessage(
                        TryFindResource(message) as string,
                        TryFindResource("Store.Error_CannotContact") as string,
                        TryFindResource(button1) as string,
                        TryFindResource("TextCommon.Ok") as string,
                        null);
                }
            }
        }

        /// <summary>
        /// Returns the selected ComboBoxItem's content as a string. No combo, no selection, or null
        /// content gives an empty string, while content that is not a string gives null.
        /// </summary>
        private string GetComboBoxItem(ComboBox cb)
        {
            if (cb != null)
            {
                ComboBoxItem item = cb.SelectedItem as ComboBoxItem;
                if ((item != null) && (item.Content != null))
                {
                    return item.Content as string;
                }
            }
            return string.Empty;
        }

        public bool StandaloneMode
        {
            get { return (bool)GetValue(StandaloneModeProperty); }
            set { SetValue(StandaloneModeProperty, value); }
        }

        private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ArrowKeyNavigator.ComboBoxPreviewArrowKeyDown(sender, e);
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ArrowKeyNavigator.TextBoxPreviewArrowKeyDown(sender, e);
        }
    }
}
