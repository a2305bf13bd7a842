using System.Collections.ObjectModel;
using System.Windows;

namespace ValletraCentralFx.Framework
{
    public class ChangeBackVisibilityCommandArgs
    {
        public ChangeBackVisibilityCommandArgs(Visibility visibility)
        {
            Visibility = visibility;
        }

        public Visibility Visibility { get; private set; }
    }

    public class PlayCommandArgs
    {
        /// <summary>
        /// playMode 1 plays in full screen.
        /// </summary>
        public PlayCommandArgs(string moviePath, int playMode)
        {
            MoviePath = moviePath;
            PlayMode = playMode;
        }

        public string MoviePath { get; private set; }

        public int PlayMode { get; private set; }
    }

    /// <summary>
    /// A title named by another program: its provider and the provider's movie id.
    /// </summary>
    public class MovieInfoArgs
    {
        public MovieInfoArgs(string providerId, string movieId)
        {
            ProviderId = providerId;
            MovieId = movieId;
        }

        public string ProviderId { get; private set; }

        public string MovieId { get; private set; }
    }

    public enum MovieOperation
    {
        Details,
        Purchase,
    }

    public class SelectMovieCommandArgs
    {
        /// <summary>
        /// returnTaskKey is the key of the task that asked for the page.
        /// </summary>
        public SelectMovieCommandArgs(int titleId, string returnTaskKey, MovieOperation operation)
        {
            TitleID = titleId;
            ReturnTask = returnTaskKey;
            Operation = operation;
        }

        public int TitleID { get; private set; }

        public string ReturnTask { get; private set; }

        public MovieOperation Operation { get; private set; }
    }

    public class RecommendedMovieInfo
    {
        public int TitleId { get; set; }

        public string ThumbnailUri { get; set; }
    }

    /// <summary>
    /// The titles recommended with a title; the store fills Recommendations.
    /// </summary>
    public class QueryRecommendArgs
    {
        public int HostMovieId { get; set; }

        public ObservableCollection<RecommendedMovieInfo> Recommendations { get; set; }
    }

    public class FlickCommandArgs
    {
        public FlickCommandArgs(FlickInfo info)
        {
            FlickInfo = info;
        }

        public FlickInfo FlickInfo { get; private set; }
    }
}
