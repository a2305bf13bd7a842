using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// Helpers that the host and the plugins share.
    /// </summary>
    public static class CommonUtility
    {
        /// <summary>
        /// Decodes the HTML entities of a text that comes from the media manager or the store,
        /// e.g. "Roo&#39;s" gives "Roo's".
        /// </summary>
        public static string TranslateHTMLContent(string text)
        {
            return WebUtility.HtmlDecode(text);
        }

        /// <summary>
        /// Tells, without any UI, whether a network connection is up.
        /// </summary>
        public static bool SilentCheckInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    
        public static void BrowserNavigateTo(string url)
        {
            BrowserNavigateTo(url, url);
        }

        /// <summary>
        /// Opens the page in a browser window with the given caption.
        /// </summary>
        public static void BrowserNavigateTo(string url, string title)
        {
            WebBrowser browser = new WebBrowser();
            Window window = new Window { Title = title, Content = browser, Width = 900, Height = 700, Owner = Application.Current.MainWindow };
            browser.Navigate(new Uri(url));
            window.Show();
        }

        /// <summary>
        /// Tells whether a file can be written in the folder (it is created when missing).
        /// </summary>
        public static bool CheckDirectoryWritable(string directory)
        {
            try
            {
                Directory.CreateDirectory(directory);
                string probe = Path.Combine(directory, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
