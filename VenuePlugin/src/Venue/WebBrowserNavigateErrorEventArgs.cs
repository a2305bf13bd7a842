namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Handlers receive the sender and the navigate error details in
    /// WebBrowserNavigateErrorEventArgs.
    /// </summary>
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);
}

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// A failed navigation; setting Cancel keeps the browser from showing its own error page.
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : System.EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            Url = url;
            StatusCode = statusCode;
            Cancel = cancel;
        }

        public string Url { get; private set; }

        public int StatusCode { get; private set; }

        public bool Cancel { get; set; }
    }
}
