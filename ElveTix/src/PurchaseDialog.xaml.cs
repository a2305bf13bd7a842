using System.Windows;
using System.Windows.Controls;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for PurchaseDialog.xaml
    /// </summary>
    public partial class PurchaseDialog : Window
    {
        public PurchaseDialog(string purchaseType, MovieTitle movie)
        {
            InitializeComponent();
            // purchaseType is prepended to the XAML text, and the result is used as a format
            // string with the title as {0}. Any braces in purchaseType would be read as format
            // items.
            _buyText.Text = string.Format(purchaseType + _buyText.Text, movie.TitleName);
        }

        /// <summary>
        /// Handles the Buy button Click event.
        /// </summary>
        private void BuyNow_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult gives ShowDialog its return value; true means buy and false
            // means cancel.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Handles the Cancel button Click event.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
