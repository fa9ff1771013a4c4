using System.Text.RegularExpressions;

namespace Bramero.Base.BaseClass
{
    public static partial class Shareds
    {
        /// <summary>
        /// The text of an HTML fragment: every tag ("&lt;...&gt;") removed, the rest left as it is.
        /// </summary>
        public static string RemoveHtmlTags(string html)
        {
            return Regex.Replace(html, "<[^>]*>", string.Empty);
        }
    }
}
