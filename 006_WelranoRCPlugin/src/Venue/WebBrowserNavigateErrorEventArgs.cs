namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Handlers receive the sender and the navigate error details in
    /// WebBrowserNavigateErrorEventArgs.
    /// </summary>
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);
}
