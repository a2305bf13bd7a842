using System;
using UTrace = Framework.UTrace;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// The program's wrapper of the vendor's update agent (RoxUtil).
    /// </summary>
    public static class RoxUtilWrapper
    {
        /// <summary>
        /// Asks the vendor's agent to update the product, in the UI language, silently or not.
        /// A failing agent is logged and the program goes on.
        /// </summary>
        public static void W_InvokeUpdate(string productName, string language, bool silent)
        {
            try
            {
                RoxUtil.UpdateAgent.InvokeUpdate(productName, language, silent);
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Error(ex);
            }
        }
    }
}
