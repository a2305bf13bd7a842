/*
 * Wraps a title listing in a content control whose Thumbnail dependency property is available for
 * binding. On construction it fills the thumbnail from a valid locally cached file, or from a
 * packaged loading image when the listing has no box-art prefix. Otherwise it starts a background
 * thread on which ThumbnailCache fetches the image and later sets Thumbnail through the control's
 * dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Threading;

namespace Welrano.RCPlugin.Venue
{
    using CNBrowseAPI;
    //movie title
    public class MovieItem : ContentControl
    {
        protected BitmapSource _Thumbnail;

        public MovieItem(TitleListing title)
        {
            // TitleListing must be set before GetThumbnail, which reads its box-art prefix and ID.
            this.TitleListing = title;
            GetThumbnail(175);
        }

        /// <summary>
        /// movie thumbnail
        /// </summary>
        public BitmapSource Thumbnail
        {
            get { return (BitmapSource)GetValue(ThumbnailProperty); }
            set { SetValue(ThumbnailProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Thumbnail.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ThumbnailProperty =
            DependencyProperty.Register("Thumbnail", typeof(BitmapSource), typeof(MovieItem), new UIPropertyMetadata((PropertyChangedCallback)null));

        protected void GetThumbnail(int width)
        {
            BitmapSource bitmap = null;
            // There are three outcomes. A valid cached file sets the thumbnail from disk at once.
            // A prefix without a usable cache returns early and leaves Thumbnail unset until the
            // background work binds it. No prefix uses the packaged loading image.
            if (TitleListing.BoxArtPrefix != String.Empty)
            {
                ThumbnailCache cache = new ThumbnailCache(TitleListing);
                if (cache.LocalThumbnailIsReady())
                {
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    // OnLoad reads the whole file at EndInit, so the cached file is not kept open
                    // after loading.
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.UriSource = new Uri(cache.LocalThumbnailPath());

                    bi.EndInit();

                    bitmap = bi;
                }
                else
                {
                    ThreadStart starter = delegate() { cache.SetThumbnail(this); };
                    Thread thread = new Thread(starter);
                    // A background thread does not keep the process alive if the fetch is still
                    // running at exit.
                    thread.IsBackground = true;
                    thread.Priority = ThreadPriority.Normal;
                    thread.Start();
                    return;
                }
            }
            else
            {
                // If the packaged image cannot be loaded, the exception is swallowed and Thumbnail
                // is set to null.
                try
                {
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.CacheOption = BitmapCacheOption.Default;
                    bi.UriSource = new Uri("pack://application:,,,/ElveTix;component/Resources/Images/Loading.png");
                    bi.EndInit();
                    bitmap = bi;
                }
                catch (System.Exception)
                {

                }
            }
            Thumbnail = bitmap;
        }

        public TitleListing TitleListing
        {
            get;
            set;
        }

    }
}
