/*
 * Loads an XML title feed into memory and turns its Title elements into MovieTitle objects, then
 * serves per-title SKU, genre and metadata lookups from the same document. Connect must succeed
 * first, because it sets the navigator that getAllTitles queries. getAllTitles fills titleNodes,
 * keyed by title ID, and getSkus, getGenres and getMetaData read only from that map, so they work
 * only for titles it has already added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.XPath;

using Framework.UTrace;
using Valletra.Venue;
using hp.PSG.UI.Controls;

namespace Welrano.RCPlugin.Venue
{
    #region Metadataqueue items

    internal class CNFeedProvider : ITitleProvider
    {
        /// <summary>
        /// Set only by a successful Connect; each later query reads this document through
        /// navigator.
        /// </summary>
        XPathDocument document;
        XPathNavigator navigator;

        /// <summary>
        /// Maps TitleId to that title's Title element; filled by getAllTitles and read by every
        /// per-title lookup.
        /// </summary>
        Dictionary<int, XPathNavigator> titleNodes = new Dictionary<int, XPathNavigator> ();
        /// <summary>
        /// connectString is passed to XmlReader.Create as a URI, so it names a file or URL rather
        /// than holding XML text. Any failure, such as an unreachable source or malformed XML, is
        /// swallowed and reported only as false.
        /// </summary>
        public bool Connect (string connectString)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings ();
                // With Ignore, a DOCTYPE is skipped; the default setting would throw and make
                // Connect return false.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create (connectString, settings))
                {
                    document = new XPathDocument (reader);
                }
                navigator = document.CreateNavigator ();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Falls back to 0 for a missing node or unparsable text: "2009" gives 2009, while "abc" or
        /// an absent element gives 0, because TryParse leaves 0 on failure.
        /// </summary>
        public static int getValueAsInt (XPathNavigator node)
        {
            int val = 0;
            if(node != null)
            {
                int.TryParse (node.Value, out val);
            }
            return val;
        }

        /// <summary>
        /// Same fallback as getValueAsInt: "4.5" gives 4.5, and a missing or unparsable value gives
        /// 0.0.
        /// </summary>
        public static double getValueAsDouble (XPathNavigator node)
        {
            double val = 0.0;
            if(node != null)
            {
                double.TryParse (node.Value, out val);
            }
            return val;
        }

        public void getAllTitles (ObservableCollection<MovieTitle> movies)
        {
            XPathNodeIterator nodes = navigator.Select ("/CNFeed/Titles/Title");
            try
            {
                while (nodes.MoveNext ())
                {
                    // The per-title catch drops only the current title. A missing TitleName,
                    // SortDate, image, Sku or PurchaseOption, or a non-numeric PurchaseOption id,
                    // throws here and the loop moves on to the next Title.
                    try
                    {
                        MovieTitle title = new MovieTitle ();
                        XPathNavigator node = nodes.Current.SelectSingleNode ("TitleName");
                        title.titleName = System.Web.HttpUtility.HtmlDecode (node.Value);
                        title.titleID = getValueAsInt (nodes.Current.SelectSingleNode ("TitleId"));
                        title.year = getValueAsInt (nodes.Current.SelectSingleNode ("ReleaseYear"));
                        title.userRating = getValueAsDouble (nodes.Current.SelectSingleNode ("UserRating"));
                        title.mostPurchased = getValueAsDouble (nodes.Current.SelectSingleNode ("MostPurchased"));
                        title.trailerSKU = getValueAsInt (nodes.Current.SelectSingleNode ("TrailerSku"));
                        node = nodes.Current.SelectSingleNode ("SortDate");
                        DateTime.TryParse (node.Value, out title.sortDate);

                        /// get the appropriate image nodes
                        node = nodes.Current.SelectSingleNode ("Images/Image[@height=140]");
                        title.thumbnailUrl = node.Value.Trim ();

                        node = nodes.Current.SelectSingleNode ("Images/Image[@height=175]");
                        title.thumbnailLarge = node.Value.Trim ();

                        // Only the first Sku fills the title's skuID and purchaseOptionID; getSkus
                        // lists all of them.
                        XPathNavigator skuNode = nodes.Current.SelectSingleNode ("Skus/Sku");
                        title.skuID = getValueAsInt(skuNode.SelectSingleNode ("SkuID"));
                        node = skuNode.SelectSingleNode ("PurchaseOption");
                        title.purchaseOptionID = int.Parse (node.GetAttribute ("id", ""));

                        // A TitleId of 0, whether missing or unparsable, leaves the title out.
                        // With a duplicate ID, both titles are added to movies, but titleNodes
                        // keeps only the later element.
                        if (title.titleID != 0)
                        {
                            titleNodes[title.titleID] = nodes.Current.CreateNavigator ();

                            movies.Add (title);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a title that getAllTitles did not
        /// add. Nothing here catches exceptions, so a malformed Sku stops the loop, and skus keeps
        /// only the entries added before it.
        /// </summary>
        public void getSkus (MovieTitle title, ObservableCollection<Sku> skus)
        {
            XPathNodeIterator nodes = titleNodes[title.titleID].Select ("Skus/Sku");
            while (nodes.MoveNext ())
            {
                Sku sku = new Sku ();

                XPathNavigator node = nodes.Current.SelectSingleNode ("SkuID");
                sku.skuID = node.ValueAsInt;
                XPathNavigator purchaseOptionNode = nodes.Current.SelectSingleNode ("PurchaseOption");

                sku.purchaseOptionID = int.Parse(purchaseOptionNode.GetAttribute("id", ""));
                node = purchaseOptionNode.SelectSingleNode ("Cost");
                sku.cost = node.ValueAsDouble;

                node = purchaseOptionNode.SelectSingleNode ("PurchaseOptionType");
                sku.purchaseType = node.Value;

                skus.Add (sku);
            }
        }

        public void getGenres (MovieTitle title, List<string> genres)
        {
            XPathNodeIterator nodes = titleNodes[title.titleID].Select ("Genres/Genre");
            while (nodes.MoveNext ())
            {

                genres.Add (nodes.Current.Value);
            }
        }

        /// <summary>
        /// Actors and directors are appended to the existing lists in document order. The synopsis
        /// is HTML-decoded, like the title name.
        /// </summary>
        public void getMetaData (MovieTitle title, TitleMetaData metaData)
        {
            XPathNodeIterator nodes = titleNodes[title.titleID].Select ("Actors/Actor");
            while (nodes.MoveNext ())
            {
                metaData.Actors.Add (nodes.Current.Value);
            }
            nodes = titleNodes[title.titleID].Select ("Directors/Director");
            while (nodes.MoveNext ())
            {
                metaData.Directors.Add (nodes.Current.Value);
            }
            XPathNavigator node = titleNodes[title.titleID].SelectSingleNode ("SynopsisLong");
            metaData.SynopsisLong = System.Web.HttpUtility.HtmlDecode (node.Value);
            node = titleNodes[title.titleID].SelectSingleNode ("MPAARating");
            metaData.MPAARating = node.Value;
            node = titleNodes[title.titleID].SelectSingleNode ("RunTime");
            metaData.Runtime = node.Value;

        }
    }


    #endregion /// MetadataQueue

} /// namespace Welrano.RCPlugin.Venue
