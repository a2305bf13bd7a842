/*
 * Drives library rows from the shared control that MediaManagerTests sets up, and checks that a
 * rental's expiry timer marks it expired. It also checks two pieces of text handling: wrapping the
 * text between links, and the format strings in the text resource.
 */
using System;
using System.IO;
using System.Xml.Linq;
using SettingsAndPrefs;
using Welrano.RCPlugin.Venue;
using Xunit;

namespace Venue.Tests
{
    /// <summary>
    /// The library's model (Video, Videos of VenuePlugin) over the control as CinemaNowCtrl joins
    /// it. Videos' own download-update handler and SyncService's dialogs reach WPF types, which do
    /// not load under Mono, and Mono's DependencyObject has no Equals or GetHashCode, which
    /// deleting a title needs; those paths are not run here.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// A library row tied to a content id through its Premium file, with a pass id from the
        /// shared counter so it does not clash with passes other tests created.
        /// </summary>
        private static Video Row(string contentId)
        {
            Video video = new Video { PassID = MediaManagerTests.nextPassId++, TitleName = "Title", PurchaseType = EPurchaseType.Buy };
            video.Premium = new VideoFile { ProviderMovieID = contentId };
            return video;
        }

        [Fact]
        public void ATitlesStatusAndProgressFollowItsDownloadUpdates()
        {
            string id = MediaManagerTests.Queue(MediaManagerTests.nextPassId++, 4000);
            Video video = Row(id);
            CinemaNowCtrl.DownloadUpdateEventHandler handler = video.DownloadUpdate;
            // The control's events are static, so the handler is removed in finally to keep it
            // from seeing later tests' downloads.
            CinemaNowCtrl.DownloadUpdate += handler;
            try
            {
                CinemaNowCtrl.StartDownloading(id);
                Assert.Equal(EStatus.PremiumDownloadPending, video.Status);

                MediaManagerTests.Control.Transfer(id, 1000);
                Assert.Equal(EStatus.PremiumDownloading, video.Status);
                // Percent comes from the bytes moved so far: 1000 of 4000 is 25.
                Assert.Equal(25, video.Percent);
                Assert.Equal(1000, video.CurrentSize);
                Assert.Equal(4000, video.TotalSize);

                CinemaNowCtrl.Control.StopDownloading();
                Assert.Equal(EStatus.PremiumDownloadPaused, video.Status);

                // Resuming and sending the remaining 3000 bytes completes the file, after which
                // the row reports no seconds left to wait before playback.
                CinemaNowCtrl.StartDownloading(id);
                MediaManagerTests.Control.Transfer(id, 3000);
                Assert.Equal(EStatus.PremiumDownloadComplete, video.Status);
                Assert.Equal(100, video.Percent);
                Assert.Equal(0u, video.SecondsToPlayback);
            }
            finally { CinemaNowCtrl.DownloadUpdate -= handler; }
        }

        [Fact]
        public void ARentalExpiresWhenItsWatchedExpiryPasses()
        {
            Videos videos = new Videos();
            Video rental = Row("{00000000-0000-0000-0000-000000000001}");
            rental.PurchaseType = EPurchaseType.Rent;
            videos.Add(rental);

            rental.ExpireTime = DateTime.Now.AddMilliseconds(300);
            Assert.False(rental.Expired);
            videos.WatchExpire(rental.PassID, rental.ExpireTime);
            // Pump runs the message loop for a second, well past the 300 ms expiry, so whatever
            // WatchExpire scheduled gets a chance to fire.
            MediaManagerTests.Pump(1000);

            Assert.True(rental.Expired);
            Assert.False(rental.IsPlayable);
        }

        [Fact]
        public void TextBetweenTwoLinksOfAMessageIsWrappedInARun()
        {
            string link = TextFormatter.CreateHyperLink("here", "http://www.example.com/");
            // Plain text between two links is wrapped in a Run, and xml:space='preserve' keeps the
            // spaces around " or ".
            Assert.Equal(link + "<Run xml:space='preserve'> or </Run>" + link, TextFormatter.WrapInlines(link + " or " + link));
        }

        [Fact]
        public void TheLibrarysTextsFormatWithTheirArguments()
        {
            // The texts the library passes to string.Format (device status, copy, download notices).
            string texts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VenuePlugin.Text_ENU.xaml");
            // Each text is formatted with three arguments, so a placeholder index above 2 or a
            // malformed brace throws FormatException and fails the test; there is no other assert.
            foreach (XElement text in XDocument.Load(texts).Root.Elements())
                string.Format(text.Value, 1.5, 2.5, 3);
        }
    }
}
