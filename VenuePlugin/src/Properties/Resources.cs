namespace Welrano.RCPlugin.Venue.Properties
{
    /// <summary>
    /// The plugin's embedded images.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The mark of a checked menu item (Properties/Dot.png), a new bitmap on each read.
        /// </summary>
        internal static System.Drawing.Bitmap Dot
        {
            get
            {
                return new System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Welrano.RCPlugin.Venue.Properties.Dot.png"));
            }
        }
    }
}
