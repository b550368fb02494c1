/*
 * Presents a titled video block whose player is a web view loaded with generated embed markup. A
 * user script injected into every frame posts a message on each click. The block is registered as
 * the handler for that message and turns it into RampVideoClickedCommand. When DrawsBorder is on,
 * a painted line along one edge separates the block from the next.
 */
using System.Windows.Input;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Client.Utilities;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.ViewElements;
using WebKit;

namespace ElneTia.Mac.Views
{
    public class WorkoutViewRampTestBlock : PaintedView, IWKScriptMessageHandler
    {
        private bool _drawsBorder;

        private WKWebView _webView { get; }
        public VerticalStackView Content { get; }

        /// <summary>
        /// The title above the video player, stacked 20 points in from the edges; the player takes
        /// the height the block is given.
        /// </summary>
        public WorkoutViewRampTestBlock(string title)
        {
            // The painter runs DrawBorder on each redraw, so DrawsBorder takes effect by setting
            // NeedsDisplay.
            SetPainter(DrawBorder);

            Content = new VerticalStackView(10) { TranslatesAutoresizingMaskIntoConstraints = false };
            // The web view's first frame comes from the newly created stack; constraints size it
            // after that.
            _webView = BuildWebView(Content);
            Content.AddSubviews(
                new TextBlock
                {
                    StringValue = title,
                    FontFamily = "SFUIDisplay-Bold",
                    FontSize = 16,
                    TextColor = Colors.Charcoal
                },
                _webView);

            AddSubview(Content);

            // The stack is inset 20 points on every side, so the player gets whatever height the
            // title and spacing leave.
            AddConstraints(
                Content.AtTopOf(this, 20),
                Content.AtLeftOf(this, 20),
                Content.AtRightOf(this, 20),
                Content.AtBottomOf(this, 20));
        }

        public void LoadYouTubeVideo(string videoId)
        {
            // Each call replaces the whole page with new player markup for the given id.
            _webView.LoadHtmlString(VideoHelper.GetEmbeddedYouTubePlayer(videoId), null);
        }

        public void PauseVideo()
        {
            // The returned task is not awaited, so the method returns before the script has run.
            _webView.EvaluateJavaScriptAsync(VideoHelper.StopVideoJs);
        }

        public bool DrawsBorder
        {
            get => _drawsBorder;
            set
            {
                if (_drawsBorder != value)
                {
                    _drawsBorder = value;
                    NeedsDisplay = true;
                }
            }
        }

        void DrawBorder(CGRect bounds)
        {
            // Draws a 1-point line across the full width at the row Height − 1.
            if (DrawsBorder)
                Shapes.DrawHorizontalLine(new CGPoint(0, bounds.Height - 1), Colors.GreyLighter, bounds.Width, 1);
        }

        WKWebView BuildWebView(NSView content)
        {
            var config = new WKWebViewConfiguration();

            //Script to allow for clicks on embedded YouTube videos to interact
            //NOTE: Script injection works for Mac only as per: https://stackoverflow.com/a/49955942
            const string script = "document.addEventListener('click', function(){ window.webkit.messageHandlers.clickListener.postMessage('click'); })";
            // Passing false for main-frame-only injects the script into every frame, including
            // nested ones, once each document finishes loading.
            var source = new WKUserScript(new NSString(script), WKUserScriptInjectionTime.AtDocumentEnd, false);
            config.UserContentController.AddUserScript(source);
            // This name must match the handler name the script posts to through
            // window.webkit.messageHandlers.
            config.UserContentController.AddScriptMessageHandler(this, "clickListener");

            return new WKWebView(content.Frame, config) { TranslatesAutoresizingMaskIntoConstraints = false };
        }

        public ICommand RampVideoClickedCommand { get; set; }

        public void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message)
        {
            // The message body is ignored and the command runs with null. With no command set,
            // clicks are dropped.
            RampVideoClickedCommand?.Execute(null);
        }
    }
}
