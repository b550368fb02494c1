using System.Net;
using System.Text.RegularExpressions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    public class TextService : ITextService
    {
        /// <summary>
        /// Drops the tags and decodes the entities, leaving the plain text.
        /// </summary>
        public string StripHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html;
            }

            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));
        }
    }
}
