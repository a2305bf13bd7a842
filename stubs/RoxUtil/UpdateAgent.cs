// STAND-IN for the vendor's update agent (RoxUtil), outside code that can't be had here: the
// service that updates the vendor's products. It has no update to offer: it writes what it was
// asked to the trace and returns.
using System.Diagnostics;

namespace RoxUtil
{
    public static class UpdateAgent
    {
        public static void InvokeUpdate(string productName, string language, bool silent)
        {
            Trace.TraceInformation("RoxUtil stand-in: no update for {0} ({1}, silent={2})", productName, language, silent);
        }
    }
}
