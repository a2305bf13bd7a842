/*
 * Holds descriptive metadata for a title: settable string properties plus lists of actor and
 * director names.
 */
using System;
using System.Collections.Generic;

namespace Welrano.RCPlugin.Venue
{
    public class TitleMetaData
    {
        private String copyright;
        private String runtime;
        private String mpaaRating;
        /// <summary>
        /// The lists are created with the object and exposed without setters, so callers add names
        /// to the same lists in place and Actors and Directors are never null.
        /// </summary>
        private List<String> actors = new List<string>();
        private List<String> directors = new List<string>();

        private String synopsisLong;

        public List<String> Actors { get { return actors; } }

        public String Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        public List<String> Directors { get { return directors; } }

        public String MPAARating
        {
            get { return mpaaRating; }
            set { mpaaRating = value; }
        }

        public String Runtime
        {
            get { return runtime; }
            set { runtime = value; }
        }

        public String SynopsisLong
        {
            get { return synopsisLong; }
            set { synopsisLong = value; }
        }
    }
}
