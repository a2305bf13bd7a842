using System;
using System.IO;
using System.Net;

namespace ValletraCentralFx.Framework
{
    public class ProgressInfo
    {
        public ProgressInfo(long bytesReceived, long totalBytes)
        {
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
        }

        public long BytesReceived { get; private set; }

        /// <summary>
        /// -1 when the server does not tell the size.
        /// </summary>
        public long TotalBytes { get; private set; }

        public int Percent
        {
            get { return TotalBytes > 0 ? (int)(100 * BytesReceived / TotalBytes) : 0; }
        }
    }

    /// <summary>
    /// Downloads one file into a folder, on the calling thread.
    /// </summary>
    public class HttpDownload
    {
        private readonly string localDirectory;
        private readonly string url;
        private volatile bool cancelled;
        private WebRequest request;

        public HttpDownload(string localDirectory, string url)
        {
            this.localDirectory = localDirectory;
            this.url = url;
            SavedFileName = Path.GetFileName(new Uri(url).LocalPath);
        }

        /// <summary>
        /// Raised as the bytes arrive.
        /// </summary>
        public event Action<ProgressInfo> Progress;

        /// <summary>
        /// The name of the file in the folder; the URL's file name unless set.
        /// </summary>
        public string SavedFileName { get; set; }

        public string SavedFilePath
        {
            get { return Path.Combine(localDirectory, SavedFileName); }
        }

        /// <summary>
        /// Fetches the file; returns when it is saved, or cancelled (no file is left then).
        /// </summary>
        public void DoDownload()
        {
            cancelled = false;
            Directory.CreateDirectory(localDirectory);
            request = WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(SavedFilePath))
            {
                byte[] buffer = new byte[64 * 1024];
                long received = 0;
                int read;
                while (!cancelled && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    received += read;
                    if (Progress != null)
                        Progress(new ProgressInfo(received, response.ContentLength));
                }
            }
            if (cancelled)
                File.Delete(SavedFilePath);
        }

        /// <summary>
        /// Stops a download under way and discards the file, also one already complete.
        /// </summary>
        public void CancelDownload()
        {
            cancelled = true;
            WebRequest running = request;
            if (running != null)
                running.Abort();
            try
            {
                File.Delete(SavedFilePath);
            }
            catch (IOException)
            {
                // Still held by the download that is stopping; it deletes the file itself.
            }
        }
    }
}
