using System.Net;
using System.Net.NetworkInformation;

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
    }
}
