/*
 * Builds WPF inline XAML fragments (Run, Bold, Underline, Hyperlink) as strings, entity-encoding
 * the text so it can sit inside markup. WrapInlines takes a string that already mixes plain text
 * with such tag pairs. It wraps each stretch of plain text in a Run and copies each matched tag
 * pair unchanged, so the result is a flat sequence of inline elements.
 */
using System;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;

namespace Welrano.RCPlugin.Venue
{
    public class TextFormatter
    {
        public static string CreateRun(string str)
        {
            string format = "<Run xml:space='preserve'>{0}</Run>";
            // Decoding first keeps the output stable: both "&" and "&amp;" come out as "&amp;".
            str = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(str));
            return string.Format(format, str);
        }

        public static string CreateBold(string str)
        {
            string format = "<Bold>{0}</Bold>";
            str = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(str));
            return string.Format(format, str);
        }

        public static string CreateUnderLine(string str)
        {
            string format = "<Underline>{0}</Underline>";
            str = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(str));
            return string.Format(format, str);
        }

        public static string CreateHyperLink(string linkDescript, string url)
        {
            string format = "<Hyperlink NavigateUri='{0}'>{1}</Hyperlink>";
            linkDescript = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(linkDescript));
            url = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(url));
            return string.Format(format, url, linkDescript);
        }

        public static string WrapInlines(string str)
        {
            // Matches an opening tag with optional name='value' attributes, then the shortest
            // content, then a closing tag with the same name via the backreference. For "Hi
            // <Bold>x</Bold>!" the match starts at 3 and is 14 long: "Hi " becomes a Run, the Bold
            // is copied, start becomes 17, and the trailing "!" is wrapped.
            Regex reg = new Regex("<(?<tag>\\w+)\\s*(\\s+([^'>]+='[^']*'))*>(.*?)</\\k<tag>>");
            string strResult = "";
            MatchCollection mc = reg.Matches(str);
            int start = 0;
           
            for (int i = 0; i < mc.Count; i++)
            {
                // Matches never overlap, so start never passes the next index; the else branch
                // covers a match that directly follows the previous one.
                if (start < mc[i].Index)
                {
                    string subStr = str.Substring(start, mc[i].Index - start);
                    strResult = strResult + CreateRun(subStr) + mc[i].Value;
                }
                else if (start == mc[i].Index)
                {
                    strResult += mc[i].Value;
                }
               
                start = mc[i].Index + mc[i].Length;
            }

            // With no matches the whole string becomes one Run; an empty input returns an empty
            // result because start is not below zero.
            if (start < str.Length)
            {
                string temp = str.Substring(start, str.Length - start);
                strResult += CreateRun(temp);
            }
            
            return strResult;
        }
    }
}
