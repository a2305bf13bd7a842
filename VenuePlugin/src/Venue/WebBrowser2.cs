/*
 * Extends the WinForms WebBrowser with a NavigateError event taken from the browser's ActiveX
 * events. CreateSink connects a helper object to the ActiveX instance through a DWebBrowserEvents2
 * connection point. The helper turns each NavigateError call into event arguments, raises the
 * event on the owning control and passes the handler's Cancel back. DetachSink disconnects before
 * the base control releases the ActiveX object. LastUrl is a stored value this class never sets
 * itself.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Welrano.RCPlugin.Venue
{
    class WebBrowser2 : WebBrowser
    {
        private AxHost.ConnectionPointCookie cookie;
        private WebBrowser2EventHelper helper;

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void CreateSink()
        {
            base.CreateSink();
            helper = new WebBrowser2EventHelper(this);
            // Made after base.CreateSink so that ActiveXInstance exists when the connection point
            // is opened.
            cookie = new AxHost.ConnectionPointCookie(
                this.ActiveXInstance, helper, typeof(DWebBrowserEvents2));
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void DetachSink()
        {
            // The null check covers a DetachSink with no successful CreateSink; disconnecting
            // first keeps events from reaching the helper after the object is released.
            if (cookie != null)
            {
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink(); // This releases the object.
        }

        private class WebBrowser2EventHelper : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private WebBrowser2 parent;
            public WebBrowser2EventHelper(WebBrowser2 parent)
            {
                this.parent = parent;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The casts require url and frame to arrive as strings and statusCode as an int.
                // A handler's Cancel goes back to the browser.
                WebBrowserNavigateErrorEventArgs args = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                parent.OnNavigateError(args);
                cancel = args.Cancel;
            }
        }

        public event WebBrowserNavigateErrorEventHandler NavigateError;
        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            if (NavigateError != null)
            {
                NavigateError(this, e);
            }
        }

        private Uri lastUrl = null;
        public Uri LastUrl
        {
            get { return lastUrl; }
            set { lastUrl = value; }
        }
    }
}
