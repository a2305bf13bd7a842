using System;
using System.Windows;
using System.Web;
using System.Text.RegularExpressions;

namespace Welrano.RxUI
{
    /// <summary>
    /// Holds and creates/formats text.
    /// </summary>
    public class TextFormatter
    {

        /// <summary>
        /// Creates a Run element <see cref="http://msdn.microsoft.com/en-us/library/system.windows.documents.run.aspx"/>
        /// </summary>
        /// <param name="str">Text to format</param>
        /// <returns>Formatted text with HTML encoding</returns>
        public static string CreateRun(string str)
        {
            // Decoding before encoding keeps already-encoded input from being encoded twice. For
            // example, "a &amp; b" decodes to "a & b" and encodes back to "a &amp; b", not "a
            // &amp;amp; b". The xml:space='preserve' attribute keeps leading and trailing spaces
            // inside the Run.
            string strFormat = "<Run xml:space='preserve'>{0}</Run>";
            str = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(str));
            return string.Format(strFormat, str);
        }


        /// <summary>
        /// Creates a Bold element <see cref="http://msdn.microsoft.com/en-us/library/system.windows.documents.bold.aspx"/>
        /// </summary>
        /// <param name="str">Text to format</param>
        /// <returns>Formatted text with HTML encoding</returns>
        public static string CreateBold(string str)
        {
            // Same decode-then-encode step as CreateRun, so text that is already encoded comes out
            // the same as text that is not.
            string strFormat = "<Bold>{0}</Bold>";
            str = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(str));
            return string.Format(strFormat, str);
        }

        /// <summary>
        /// Creates an Underline element <see cref="http://msdn.microsoft.com/en-us/library/system.windows.documents.underline.aspx"/>
        /// </summary>
        /// <param name="str">Text to format</param>
        /// <returns>Formatted text with HTML encoding</returns>
        public static string CreateUnderLine(string str)
        {
            string strFormat = "<Underline>{0}</Underline>";
            str = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(str));
            return string.Format(strFormat, str);
        }

        /// <summary>
        /// Creates Hyperlink element <see cref="http://msdn.microsoft.com/en-us/library/system.windows.documents.hyperlink.aspx"/>
        /// </summary>
        /// <param name="linkDescript">Description for the link to show in browser</param>
        /// <param name="url">URL of link</param>
        /// <returns>Formatted text with HTML encoding</returns>
        public static string CreateHyperLink(string linkDescript, string url)
        {
            // The URL goes through the same decode-then-encode step, so markup characters in it
            // are escaped before it lands inside the attribute.
            string strFormat = "<Hyperlink NavigateUri='{0}'>{1}</Hyperlink>";
            linkDescript = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(linkDescript));
            url = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(url));

            string str = string.Format(strFormat, url, linkDescript);

            return str;
        }

        /// <summary>
        /// Creates Hyperlink element <see cref="http://msdn.microsoft.com/en-us/library/system.windows.documents.hyperlink.aspx"/>
        /// </summary>
        /// <param name="linkDescript">Description for the link to show in browser</param>
        /// <param name="url">URL of link</param>
        /// <param name="handler">Event handler for the Click event</param>
        /// <returns>Formatted text with HTML encoding</returns>
        public static string CreateHyperLink(string linkDescript, string url, RoutedEventHandler handler)
        {
            // This unique name is both the map key and the element's x:Name. Changing one
            // without the other breaks the tie between the markup and its Click handler.
            string linkName = "_hl_" + Guid.NewGuid().ToString("N");
            Welrano.RCPlugin.Venue.MessageBox.HyperLinkEventMap.Add(linkName, handler);

            // The x prefix is declared on the element itself so the x:Name attribute resolves even
            // when this fragment is parsed on its own.
            string strFormat = "<Hyperlink xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' x:Name='{0}' NavigateUri='{1}'>{2}</Hyperlink>";
            linkDescript = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(linkDescript));
            url = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(url));

            string str = string.Format(strFormat, linkName, url, linkDescript);

            return str;
        }


        /// <summary>
        /// Allows text that is already wrapped in element tags to be encoded with Run tags and wrapped in a string. 
        /// Use this to build strings with multiple elements.
        /// </summary>
        public static string WrapInlines(string str)
        {
            // This matches an opening tag with optional single-quoted attributes, then the
            // shortest content up to a closing tag of the same name, via the named backreference.
            // For "Hi <Bold>there</Bold>!" the output is Run("Hi "), then the Bold element, then
            // Run("!").
            Regex r = new Regex(@"<(?<tag>\w+)\s*(\s+([^'>]+='[^']*'))*>(.*?)</\k<tag>>");

            string val = "";
            MatchCollection matches = r.Matches(str);
            int runStart = 0;

            // Matches come back in order and do not overlap, so runStart never passes the next
            // match's Index. Adjacent tags fall to the else-if branch.
            for (int idx = 0; idx < matches.Count; ++idx)
            {
                //plain text didn't start at 0, so wrap it in a Run
                if (runStart < matches[idx].Index)
                {
                    string text = str.Substring(runStart, matches[idx].Index - runStart);
                    val += (CreateRun(text));
                    val += matches[idx].Value;
                }
                //regex matched tag at index 0, just write match to val
                else if (runStart == matches[idx].Index)
                {
                    val += matches[idx].Value;
                }

                //set start of plain text after current match
                runStart = matches[idx].Index + matches[idx].Length;
            }

            //plain text extended after last tag match, wrap in Run tags
            if (runStart < str.Length)
            {
                // Text after the last tag, or the whole string when nothing matched, becomes a
                // single Run.
                string text = str.Substring(runStart, str.Length - runStart);
                val += CreateRun(text);
            }

            // Empty input returns an empty string.
            return val;
        }
    }
}
