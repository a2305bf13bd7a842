namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// The program's wrapper of the vendor's update agent (RoxUtil).
    /// </summary>
    public static class RoxUtilWrapper
    {
        /// <summary>
        /// Asks the vendor's agent to update the product, in the UI language, silently or not.
        /// </summary>
        public static void W_InvokeUpdate(string productName, string language, bool silent)
        {
            RoxUtil.UpdateAgent.InvokeUpdate(productName, language, silent);
        }
    }
}
