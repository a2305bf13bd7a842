/*
 * Fills the page from a TitleListingResponse and derives each button's visibility from the
 * listing's bonus assets and products. The trailer button fetches a streaming URL from the
 * download API and hands it to ElveTix.Instance to play. The rent and buy buttons run the shared
 * purchase command with the title and the chosen purchase type.
 */
using System;
using UTrace = Framework.UTrace;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Valletra.Venue;
using Welrano.RCPlugin.Venue.CNBrowseAPI;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The details of one title of the store: box art, name, rating and description, with its
    /// trailer and the rent and buy offers it has. Opened for a purchase, it puts the focus on
    /// the first offer.
    /// </summary>
    public partial class DetailView : Page
    {
        /// <summary>
        /// {0} takes BoxArtPrefix, so a prefix "abc" gives ".../boxart/175/abc175.jpg".
        /// </summary>
        private const String BOX_ART_URL = "http://images.movie-store.example/images/boxart/175/{0}175.jpg";

        private readonly TitleListing _title;

        public DetailView(TitleListingResponse titleInfo)
            : this(titleInfo, false)
        {
        }

        public DetailView(TitleListingResponse titleInfo, bool purchase)
        {
            InitializeComponent();
            _title = titleInfo.Title;
            _TitleName.Text = _title.TitleName;
            _Rating.Text = _title.MPAARating;
            _Description.Text = titleInfo.Description;
            // Without a prefix the image source is left unset.
            if (!String.IsNullOrEmpty(_title.BoxArtPrefix))
                _BoxArt.Source = new BitmapImage(new Uri(String.Format(BOX_ART_URL, _title.BoxArtPrefix)));

            // TrailerButton_Click uses Trailer().BonusAssetID without a null check, so the button
            // is shown only when Trailer() finds one.
            _TrailerButton.Visibility = Trailer() != null ? Visibility.Visible : Visibility.Collapsed;
            _RentButton.Visibility = Offers(StreamAPIPurchaseType.rent) ? Visibility.Visible : Visibility.Collapsed;
            _BuyButton.Visibility = Offers(StreamAPIPurchaseType.buy) ? Visibility.Visible : Visibility.Collapsed;

            if (purchase)
            {
                Loaded += delegate
                {
                    // Rent takes precedence over buy when both are offered.
                    Button offer = _RentButton.Visibility == Visibility.Visible ? _RentButton : _BuyButton;
                    // Queued at Input priority rather than focused directly inside the Loaded
                    // handler.
                    Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => offer.Focus()));
                };
            }
        }

        /// <summary>
        /// A null product array counts as no offer of any type.
        /// </summary>
        private bool Offers(StreamAPIPurchaseType type)
        {
            return _title.AvailableProducts != null && _title.AvailableProducts.Any(p => p.PurchaseType == type);
        }

        private BonusAsset Trailer()
        {
            // Yields the first trailer, or null when the array is null or holds none.
            return _title.BonusAssets == null ? null : _title.BonusAssets.FirstOrDefault(b => b.BonusType == BonusAssetType.bonustrailer);
        }

        private void TrailerButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The call below is synchronous, so the wait cursor covers it, and finally
                // restores the cursor on every path.
                Mouse.OverrideCursor = Cursors.Wait;
                Valletra.Venue.CNDownloadAPI.URLForStreamingFileResponse response = AuthenticationService.DownloadAPI.getBonusAssetURL(Trailer().BonusAssetID);
                // A nonzero code plays nothing and shows no message.
                if (response.ResponseCode == 0)
                    ElveTix.Instance.PlayUrl(response.URL, _title.TitleName);
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the page stays as it is.
                UTrace.TraceOut.Error(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void RentButton_Click(object sender, RoutedEventArgs e)
        {
            ElveTix.PurchaseCmd.Execute(new PurchaseData { TitleListing = _title, PurchaseType = StreamAPIPurchaseType.rent }, ElveTix.Instance);
        }

        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            ElveTix.PurchaseCmd.Execute(new PurchaseData { TitleListing = _title, PurchaseType = StreamAPIPurchaseType.buy }, ElveTix.Instance);
        }
    }
}
