/*
 * Turns each listing of purchased titles into CloudVideo objects keyed by PassID and replaces the
 * previous set. It then raises ListChanged with the differences. The setter diffs the new set
 * against the old one in both directions before swapping it in, then counts the update and
 * notifies. Convert fills each CloudVideo, including its box-art address, purchase type, portable
 * flag and browse expiry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valletra.Venue.CNDownloadAPI;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The last list of the account's titles. Each new list is compared with it by PassID, and
    /// ListChanged tells what was added and what was removed.
    /// </summary>
    public class VideoListCache
    {
        /// <summary>
        /// Convert fills {0} with the title's BoxArtPrefix.
        /// </summary>
        public const string BoxArtUrl = "http://images.movie-store.example/images/boxart/175/{0}175.jpg";

        public delegate void ListChangedEventHandler(CloudVideo[] added, CloudVideo[] removed);

        public event ListChangedEventHandler ListChanged;

        private Dictionary<int, CloudVideo> videos = new Dictionary<int, CloudVideo>();

        /// <summary>
        /// How many lists have been set, the first counting 1.
        /// </summary>
        public int UpdateCount { get; private set; }

        public TitleListingPurchased[] TitleListingPurchased
        {
            set
            {
                Dictionary<int, CloudVideo> current = new Dictionary<int, CloudVideo>();
                // A null listing throws here. If a PassID repeats, the last title wins, so each
                // pass gives one video.
                foreach (TitleListingPurchased title in value)
                    current[title.PassID] = Convert(title);
                // On the first set the old map is empty, so every title counts as added and none
                // as removed. A title kept under the same PassID is in neither array, even if its
                // other fields changed.
                CloudVideo[] added = current.Values.Where(v => !videos.ContainsKey(v.PassID)).ToArray();
                CloudVideo[] removed = videos.Values.Where(v => !current.ContainsKey(v.PassID)).ToArray();
                videos = current;
                UpdateCount++;
                if (ListChanged != null)
                    ListChanged(added, removed);
            }
        }

        private static CloudVideo Convert(TitleListingPurchased title)
        {
            CloudVideo video = new CloudVideo();
            video.ThumbnailPath = string.Format(BoxArtUrl, title.BoxArtPrefix);
            video.TitleName = title.TitleName;
            video.MPAARating = title.MPAARating;
            video.TitleID = title.TitleID;
            video.PassID = title.PassID;
            // Any purchase type other than rent or buy becomes Invalid.
            video.PurchaseType = title.PurchaseType == StreamAPIPurchaseType.rent ? EPurchaseType.Rent
                : title.PurchaseType == StreamAPIPurchaseType.buy ? EPurchaseType.Buy : EPurchaseType.Invalid;
            // MaxValue stands for no expiry unless a product of the same purchase type carries a
            // date. If several match, the last one's date wins.
            video.BrowseExpireDate = DateTime.MaxValue;
            if (title.AvailableProducts != null)
            {
                foreach (ProductListing product in title.AvailableProducts)
                {
                    // One product that lists a PORTABLE asset is enough to set HasPortable.
                    if (product.AvailableAssets != null && product.AvailableAssets.Contains(FileProfile.PORTABLE))
                        video.HasPortable = true;
                    if (product.PurchaseType == title.PurchaseType && product.ExpireDate != DateTime.MinValue)
                        video.BrowseExpireDate = product.ExpireDate;
                }
            }
            return video;
        }
    }
}
