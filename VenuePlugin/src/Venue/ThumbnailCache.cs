using System;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using ValletraCentralFx.Framework;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The box art of the library's titles, kept as Thumbnail\[TitleID].jpg in the application
    /// data folder. A title whose box art is cached shows it at once; otherwise it is fetched in
    /// the background from the title's box-art address, and ThumbnailReady tells when it is there.
    /// </summary>
    public class ThumbnailCache
    {
        public delegate void ThumbnailReadyEventHandler(int titleID, string path);

        /// <summary>
        /// Raised on the dispatcher of the thread that created the cache.
        /// </summary>
        public event ThumbnailReadyEventHandler ThumbnailReady;

        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        private static string Folder
        {
            get { return Path.Combine(SettingsAndPrefs.Settings.ApplicationDataPath, "Thumbnail"); }
        }

        public void BeginLoad(ref Video video)
        {
            int titleID = video.TitleID;
            string localPath = Path.Combine(Folder, titleID + ".jpg");
            if (File.Exists(localPath))
            {
                video.ThumbnailPath = localPath;
                return;
            }
            string url = video.ThumbnailPath;
            if (string.IsNullOrEmpty(url) || !url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    HttpDownload download = new HttpDownload(Folder, url);
                    download.SavedFileName = titleID + ".jpg";
                    download.DoDownload();
                    if (ThumbnailReady != null)
                        dispatcher.BeginInvoke(new Action(() => ThumbnailReady(titleID, localPath)));
                }
                catch (Exception ex)
                {
                    UTrace.TraceOut.Info(ex);
                }
            });
        }
    }
}
