/*
 * Caches box-art thumbnails for a title on local disk and binds them to a MovieItem. SetThumbnail,
 * called on a background thread, downloads the image into the application-data Thumbnail folder,
 * validates it by decoding, and binds that local path. If the folder is not writable, the download
 * throws or the file fails validation, it binds the remote image URL instead.
 * LocalThumbnailIsReady applies the same existence-and-decode check, so MovieItem can skip the
 * download when a valid file is already there.
 */
using System;
using System.IO;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    using CNBrowseAPI;
    using ValletraCentralFx.Framework;
    using SettingsAndPrefs;

    public class ThumbnailCache
    {
        private const String THUMB_NAIL_URL = "http://images.movie-store.example/images/boxart/175/{0}175.jpg";
        private TitleListing mTitle = null;
        private HttpDownload mHttpDownload = null;
        public ThumbnailCache(TitleListing title)
        {
            mTitle = title;
        }

        /// <summary>
        /// Finalizer: cancels any download still held when the cache object is collected.
        /// </summary>
        ~ThumbnailCache()
        {
            if (mHttpDownload != null)
            {
                mHttpDownload.CancelDownload();
            }
        }

        public void SetThumbnail(MovieItem item)
        {
            if (mTitle == null)
                return;

            //We will only cache the thumbnail if cache folder is writable
            if (CommonUtility.CheckDirectoryWritable(localDir()))
            {
                String localPath = LocalThumbnailPath();
                try
                {
                    // For example, TitleID 42 is saved as 42.jpg in localDir(), the same path
                    // LocalThumbnailPath returns, so the check below tests the file just
                    // downloaded.
                    mHttpDownload = new HttpDownload(localDir(), String.Format(THUMB_NAIL_URL, mTitle.BoxArtPrefix));
                    mHttpDownload.SavedFileName = mTitle.TitleID.ToString() + ".jpg";
                    mHttpDownload.DoDownload();
                    if (localThumbnailIsReady(localPath))
                    {
                        bindImage(item, localPath);
                        return;
                    }
                    else
                    {
                        // A missing or invalid file cancels the download and falls through to
                        // binding the remote URL.
                        mHttpDownload.CancelDownload();
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged and also fall through to the remote URL.
                    UTrace.TraceOut.Error(e);
                }
            }
            bindImage(item, String.Format(THUMB_NAIL_URL, mTitle.BoxArtPrefix));
            return;
        }

        private void bindImage(MovieItem item, String url)
        {
            if (item != null)
            {
                // The BitmapImage is built and assigned on the item's own dispatcher at Render
                // priority, because Thumbnail is a dependency property that belongs to the item's
                // UI thread.
                Dispatcher dispatcher = item.Dispatcher;
                int priority = (int)DispatcherPriority.Render;
                dispatcher.BeginInvoke((DispatcherPriority)priority, new System.Threading.ThreadStart(delegate()
                {
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    try
                    {
                        bi.UriSource = new Uri(url);
                    }
                    catch (FileNotFoundException fnfE)
                    {
                        UTrace.TraceOut.Info(fnfE);
                        bi.UriSource = new Uri(String.Format(THUMB_NAIL_URL, mTitle.BoxArtPrefix));
                    }
                    bi.EndInit();
                    item.Thumbnail = bi;
                }));
            }
        }

        public String LocalThumbnailPath()
        {
            try
            {
                // Yields ApplicationDataPath followed by \Thumbnail\ and the TitleID with .jpg;
                // null is returned if either caught exception is raised.
                return localDir() + mTitle.TitleID.ToString() + ".jpg";
            }
            catch (IOException e1)
            {
                UTrace.TraceOut.Info(e1);
            }
            catch (UnauthorizedAccessException e2)
            {
                UTrace.TraceOut.Info(e2);
            }
            return null;
        }

        private String localDir()
        {
            return Settings.ApplicationDataPath + "\\Thumbnail\\";
        }

        private bool isLocalThumbnailExist(String path)
        {
            return File.Exists(path);
        }

        public bool LocalThumbnailIsReady()
        {
            if (mTitle == null)
            {
                return false;
            }
            return localThumbnailIsReady(LocalThumbnailPath());
        }

        /// <summary>
        /// Returns true only for an existing file that can be opened for reading and decoded as an
        /// image. The listed exceptions are logged and give false; other exception types propagate
        /// to the caller.
        /// </summary>
        private bool localThumbnailIsReady(String path)
        {
            if (isLocalThumbnailExist(path))
            {
                Stream imageSource = null;
                // FileShare.ReadWrite lets the open succeed while another handle is still writing
                // the file.
                try
                {
                    //First we will check if the file is accessible
                    imageSource = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    if (imageSource != null)
                    {
                        //Second, we will check if the image is valid
                        BitmapDecoder.Create(imageSource, BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.Default);
                        imageSource.Close();
                        return true;
                    }
                }
                catch (FileFormatException e)
                {
                    UTrace.TraceOut.Info(e);
                }
                catch (IOException e)
                {
                    UTrace.TraceOut.Info(e);
                }
                catch (InvalidOperationException e)
                {
                    UTrace.TraceOut.Info(e);
                }
                catch (NotSupportedException e)
                {
                    UTrace.TraceOut.Info(e);
                }
                finally
                {
                    // Close runs again in finally, which covers the exception paths; closing an
                    // already closed stream has no effect.
                    if (imageSource != null)
                    {
                        imageSource.Close();
                    }
                }
            }
            return false;
        }
    }
}
