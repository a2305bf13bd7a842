using System;
using UTrace = Framework.UTrace;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// The program's own updater. The update address answers with lines "Version=a.b.c.d" (the
    /// newest version) and "URL=..." (its installer); an installer for a newer version than the
    /// running one is downloaded into the download folder and started.
    /// </summary>
    public class UpdateManager
    {
        private readonly string updateUrl;
        private readonly string currentVersion;
        private readonly string downloadDirectory;
        private HttpDownload download;

        public UpdateManager(string updateUrl, string currentVersion, string downloadDirectory)
        {
            this.updateUrl = updateUrl;
            this.currentVersion = currentVersion;
            this.downloadDirectory = downloadDirectory;
        }

        public Version NewVersion { get; private set; }

        public string InstallerUrl { get; private set; }

        /// <summary>
        /// Raised as the installer downloads.
        /// </summary>
        public event Action<ProgressInfo> Progress;

        /// <summary>
        /// Asks the update address whether a newer version is out; false when it can't be asked.
        /// </summary>
        public bool NeedUpdate()
        {
            if (string.IsNullOrEmpty(updateUrl))
                return false;
            try
            {
                string answer;
                using (WebClient client = new WebClient())
                    answer = client.DownloadString(updateUrl);
                foreach (string line in answer.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.StartsWith("Version=", StringComparison.OrdinalIgnoreCase))
                        NewVersion = new Version(line.Substring("Version=".Length).Trim());
                    else if (line.StartsWith("URL=", StringComparison.OrdinalIgnoreCase))
                        InstallerUrl = line.Substring("URL=".Length).Trim();
                }
                return NewVersion != null && !string.IsNullOrEmpty(InstallerUrl) && NewVersion > new Version(currentVersion);
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Downloads the installer (on the calling thread) and starts it.
        /// </summary>
        public void DownloadAndInstall()
        {
            download = new HttpDownload(downloadDirectory, InstallerUrl);
            download.Progress += p => { if (Progress != null) Progress(p); };
            download.DoDownload();
            if (File.Exists(download.SavedFilePath))
                Process.Start(download.SavedFilePath);
        }

        public void CancelDownload()
        {
            if (download != null)
                download.CancelDownload();
        }
    }
}
