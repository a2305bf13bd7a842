using System;

namespace Valletra.Venue
{
    public class IsSignedInChangedEventArgs : EventArgs
    {
        public IsSignedInChangedEventArgs(bool newValue)
        {
            NewValue = newValue;
        }

        public bool NewValue { get; private set; }
    }

    /// <summary>
    /// ResponseCode: 0 the e-mail was sent, below 0 the service was not reached, above 0 the
    /// address is not registered.
    /// </summary>
    public class ForgotPasswordEmailSentEventArgs : EventArgs
    {
        public ForgotPasswordEmailSentEventArgs(int responseCode, bool cancelled)
        {
            ResponseCode = responseCode;
            Cancelled = cancelled;
        }

        public int ResponseCode { get; private set; }

        public bool Cancelled { get; private set; }
    }
}
