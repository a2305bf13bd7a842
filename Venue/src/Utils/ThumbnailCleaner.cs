using System;
using System.IO;
using UTrace = Framework.UTrace;

namespace ValletraCentralFx.Utils
{
    /// <summary>
    /// Prunes the box-art cache (Thumbnail in the application data folder): box art cached more
    /// than a week ago is deleted, so the library fetches the current one again.
    /// </summary>
    public class ThumbnailCleaner
    {
        public static readonly TimeSpan MaxAge = TimeSpan.FromDays(7);

        public void Clean()
        {
            string folder = Path.Combine(SettingsAndPrefs.Settings.ApplicationDataPath, "Thumbnail");
            if (!Directory.Exists(folder))
                return;
            DateTime oldest = DateTime.Now - MaxAge;
            foreach (string file in Directory.GetFiles(folder, "*.jpg"))
            {
                try
                {
                    if (File.GetLastWriteTime(file) < oldest)
                        File.Delete(file);
                }
                catch (IOException ex)
                {
                    UTrace.TraceOut.Error(ex);
                }
            }
        }
    }
}
