using System;

namespace ElneTia.Client.Utilities
{
    /// <summary>
    /// Builds the page that plays an instructional video inside a web view, and the script that
    /// stops it.
    /// </summary>
    public static class VideoHelper
    {
        /// <summary>
        /// Pauses every video element and embedded player frame on the page.
        /// </summary>
        public const string StopVideoJs =
            "(function(){" +
            "var v=document.getElementsByTagName('video');for(var i=0;i<v.length;i++){v[i].pause();}" +
            "var f=document.getElementsByTagName('iframe');for(var j=0;j<f.length;j++){" +
            "f[j].contentWindow.postMessage('{\"event\":\"command\",\"func\":\"stopVideo\",\"args\":\"\"}','*');}" +
            "})();";

        public static string GetEmbeddedYouTubePlayer(string videoId)
        {
            var id = Uri.EscapeDataString(videoId ?? string.Empty);
            return "<!DOCTYPE html><html><head><style>html,body{margin:0;padding:0;height:100%;background:#000;overflow:hidden;}" +
                   "iframe{border:0;width:100%;height:100%;}</style></head><body>" +
                   $"<iframe src=\"https://www.youtube.com/embed/{id}?enablejsapi=1&rel=0\" allow=\"autoplay; fullscreen\" allowfullscreen></iframe>" +
                   "</body></html>";
        }
    }
}
