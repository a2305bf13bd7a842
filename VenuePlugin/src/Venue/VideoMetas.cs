namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The metadata of a title as the synopsis shows it.
    /// </summary>
    public class VideoMetas
    {
        public string TitleName { get; set; }
        public string Description { get; set; }
        public string MPAARating { get; set; }
        public string RunTime { get; set; }
        public string Actors { get; set; }
        public string Directors { get; set; }
        public string Copyright { get; set; }
        public string BoxArt { get; set; }

        /// <summary>
        /// Null for null metadata; the title comes HTML-decoded, as the library lists it.
        /// </summary>
        public static VideoMetas Convert(SettingsAndPrefs.CinemaNowCtrl.Metadata meta)
        {
            return new VideoMetas
            {
                TitleName = System.Web.HttpUtility.HtmlDecode(meta.TitleName),
                Description = meta.DescriptionLong,
                MPAARating = meta.MPAARating,
                RunTime = meta.RunTime,
                Actors = meta.Actors,
                Directors = meta.Directors,
                Copyright = meta.Copyright,
                BoxArt = meta.BoxArt,
            };
        }
    }
}
