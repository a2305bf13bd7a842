/*
 * Holds plain movie-title data and a shared collection of such titles. MovieTitle keeps its values
 * in public fields, with properties wrapping some of them for binding, and CompareByMostPurchased
 * orders titles for sorting. Movies exposes a single process-wide instance created when the type
 * is first used.
 */
using System;
using System.Collections.ObjectModel;


namespace Welrano.RCPlugin.Venue
{

    public class MovieTitle
    {
        public int titleID;

        public int skuID;
        
        public int purchaseOptionID;
        public int year;
        public string thumbnailUrl;
        public string thumbnailLarge;
        public string titleName;
        public int trailerSKU;
        public double userRating;
        public double mostPurchased;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue until a real date is assigned.
        /// </summary>
        public System.DateTime sortDate = new System.DateTime();

        public double MostPurchased
        {
            get { return mostPurchased; }
            set { mostPurchased = value; }
        }

        public string ThumbnailURL
        {
            get { return thumbnailUrl; }
            set { thumbnailUrl = value; }
        }

        public string ThumbnailLarge
        {
            get { return thumbnailLarge; }
            set { thumbnailLarge = value; }
        }

        public string TitleName
        {
            get { return titleName; }
            set { titleName = value; }
        }

        public double UserRating
        {
            get { return userRating; }
            set { userRating = value; }
        }

        /// <summary>
        /// Comparison suitable for List.Sort: null sorts before any title, two nulls are equal, and
        /// titles ascend by mostPurchased, so 3.0 against 5.0 gives -1. If either value is NaN,
        /// both comparisons fail and the result is 0.
        /// </summary>
        public static int CompareByMostPurchased(MovieTitle lhs, MovieTitle rhs)
        {
            if (lhs == null)
            {
                if (rhs == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (rhs == null)
                {
                    return 1;
                }
                else
                {
                    if (lhs.mostPurchased < rhs.mostPurchased)
                    {
                        return -1;
                    }
                    else if (lhs.mostPurchased > rhs.mostPurchased)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    public class Movies : ObservableCollection<MovieTitle>
    {
        public static Movies Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Created by the static initializer, so Instance is never null.
        /// </summary>
        private static Movies _instance = new Movies();
    }
}
