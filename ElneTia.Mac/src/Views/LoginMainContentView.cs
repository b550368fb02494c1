/*
 * Draws the fixed parts of the login screen: the logo, the field captions, the words "Forgot",
 * "or" and "?", and, when there is an error, a red-outlined error bar. It then places the real
 * input controls in the gaps that the drawing leaves. The constructor gives DrawContent to the
 * base class as the painter and pins each control at fixed offsets that match the drawn
 * rectangles, so a coordinate changed on one side must be changed on the other. Callers report
 * state through the Show… methods and EnableSubmitButton. The message methods set ErrorMessage,
 * whose setter asks for a full redraw, and DrawContent passes the current ErrorMessage to
 * DrawLoginView on each paint.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    public partial class LoginMainContentView : PaintedView
    {
        /// <summary>
        /// Loaded once per instance while fields initialize, before the constructor body runs; if
        /// the image file cannot be read, the exception comes out of construction.
        /// </summary>
        readonly NSImage _logo = LoadLogo();
        /// <summary>
        /// A null or empty value means no error bar is drawn; any other value is drawn as is inside
        /// the bar.
        /// </summary>
        string _errorMessage;

        /// <summary>
        /// The fields and links sit where the drawing leaves room for them: each field under its
        /// drawn label, the two links between the drawn "Forgot", "or" and "?", and the renew link
        /// at the end of the error bar.
        /// </summary>
        public LoginMainContentView()
        {
            // Hands DrawContent to the base class as the painting callback; that callback ignores
            // the rectangle it is given and redraws everything.
            SetPainter(DrawContent);

            foreach (var view in new NSView[] { Username, Password, Submit, ForgotUsernameLink, ResetPasswordLink, RenewLink })
            {
                // Turned off so that only the constraints below decide each control's frame;
                // autoresizing constraints left on would compete with them.
                view.TranslatesAutoresizingMaskIntoConstraints = false;
                AddSubview(view);
            }

            // These offsets mirror DrawLoginView. The USERNAME caption box ends at 214 + 35 = 249,
            // where Username starts, and PASSWORD ends at 306 + 35 = 341. The links start at 234
            // and 309, the right edges of the drawn "Forgot" (197 + 37) and "or" (296 + 13).
            // RenewLink shares the error text's top of 455 and its 13-point inset.
            this.AddConstraints(
                Username.AtTopOf(this, 249),
                Username.AtLeftOf(this),
                Username.AtRightOf(this),
                Password.AtTopOf(this, 341),
                Password.AtLeftOf(this),
                Password.AtRightOf(this),
                Submit.AtTopOf(this, 395),
                Submit.AtLeftOf(this),
                ForgotUsernameLink.AtTopOf(this, 399.5f),
                ForgotUsernameLink.AtLeftOf(this, 234),
                ResetPasswordLink.AtTopOf(this, 399.5f),
                ResetPasswordLink.AtLeftOf(this, 309),
                RenewLink.AtTopOf(this, 455),
                RenewLink.AtRightOf(this, 13));
        }

        /// <summary>
        /// Creates only the native-backed instance: unlike the parameterless constructor, it sets
        /// no painter and adds no subviews or constraints.
        /// </summary>
        public LoginMainContentView(IntPtr ptr) : base(ptr)
        {

        }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();

            // Puts keyboard focus in the username field once the view is in a window. This goes
            // through the app's main window controller rather than this view's own Window, so that
            // controller must already exist.
            AppDelegate.MainWindowController.Window.MakeFirstResponder(Username);

            // The registered callback gives up focus only if Username still holds it, so if the
            // user has moved to another control, that control keeps focus.
            Register(new DelegateDisposable(() =>
            {
                if (AppDelegate.MainWindowController.Window.FirstResponder == Username)
                {
                    AppDelegate.MainWindowController.Window.MakeFirstResponder(null);
                }
            }));
        }

        public TextInput Username { get; } = new TextInput();
        public SecureTextInput Password { get; } = new SecureTextInput();
        public NSButton Submit { get; } = new DefaultButton { Title = "Log In" };
        public NSButton ForgotUsernameLink { get; } = new LinkButton { Title = "Forgot username" };
        public NSButton ResetPasswordLink { get; } = new LinkButton { Title = "reset" };
        public NSButton RenewLink { get; } = new LinkButton { Title = "renew", Hidden = true };

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                // The whole bounds are invalidated because the message text, the bar outline and
                // the empty state all come from one DrawLoginView pass.
                SetNeedsDisplayInRect(Bounds);
            }
        }

        public void ShowRenewPanel(bool show)
        {
            // Hiding the link leaves any current message in place; only showing it replaces the
            // message, with text that leads into the renew link at the end of the bar.
            RenewLink.Hidden = !show;
            if (show)
                ErrorMessage = "Your account is inactive. Please";
        }

        public void ShowInvalidUsernamePasswordText(bool show)
        {
            // Passing false leaves the current message unchanged; ShowNoConnectionText is the only
            // message method that clears it.
            if (show)
                ErrorMessage = "Invalid username or password, please try again.";
        }

        public void ShowNoConnectionText(bool show)
        {
            // Passing false clears any message, including one set by another Show… method, so the
            // error bar disappears on the next paint.
            ErrorMessage = show ? "No internet connection detected, please connect to the internet." : null;
        }

        public void ShowGenericErrorText(bool show)
        {
            if (show)
                ErrorMessage = "We've experienced a connection issue, please try again.";
        }

        public void EnableSubmitButton(bool enable)
        {
            Submit.Enabled = enable;
        }

        static NSImage LoadLogo()
        {
            // The path is relative, so it is resolved against the process's current directory; the
            // bytes are read in full before NSImage decodes them from the stream.
            using (var stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes("Images/elnetiaLogo.png")))
                return NSImage.FromStream(stream);
        }
    }

#region Login
    partial class LoginMainContentView
    {
        //// Methods

        //// Draw Login
        private void DrawLoginView(string loginError)
        {
            // Everything drawn below uses fixed rectangles in this view's coordinates, and the
            // constructor's constraints reuse the same numbers.
            var view = UIGraphics.GetCurrentContext();
            view.SaveState();
            {
                // Translating down by the logo height and flipping y draws the image upright in a
                // 152.9-high band at the top. SaveState and RestoreState keep the flip from
                // affecting the text drawn afterwards.
                view.TranslateCTM(0, (nfloat)152.9f);
                view.ScaleCTM(1, -1);
                // Centred horizontally: in a 400-wide frame, x = (400 − 224.2) / 2 = 87.9.
                _logo.Draw(new CGRect((Frame.Width - 224.2f) / 2, 0, 224.2f, 152.9f), CGRect.Empty, NSCompositingOperation.SourceOver, 1);
            }
            view.RestoreState();
            CGRect rect1 = new CGRect(0, 214, 154, 35);
            Colors.GreyLight.SetFill();
            var nsMutableParagraphStyle1 = new NSMutableParagraphStyle();
            nsMutableParagraphStyle1.Alignment = UITextAlignment.Left;
            UIStringAttributes stringAttrs1 = new UIStringAttributes()
             {
                 Font = UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                 ForegroundColor = Colors.GreyLight,
                 ParagraphStyle = nsMutableParagraphStyle1
             };
            // The caption's wrapped height within the 154-point width becomes the height of the
            // drawing rectangle. The clip to the 35-point caption box stops any overflow from
            // reaching the field below.
            var boundingRect1 = new NSString("USERNAME / EMAIL").GetBoundingRect(new CGSize(rect1.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttrs1);
            nfloat actualHeight1 = boundingRect1.Height;
            view.SaveState();
            view.ClipToRect(rect1);
            new NSString("USERNAME / EMAIL").DrawString(new CGRect(rect1.GetMinX(), rect1.GetMinY(), rect1.Width, actualHeight1), UIFont.FromName("SFUIDisplay-Regular", 12.0f), UILineBreakMode.WordWrap, UITextAlignment.Left);
            view.RestoreState();
            CGRect rect2 = new CGRect(0, 306, 154, 35);
            Colors.GreyLight.SetFill();
            var nsMutableParagraphStyle2 = new NSMutableParagraphStyle();
            nsMutableParagraphStyle2.Alignment = UITextAlignment.Left;
            UIStringAttributes stringAttrs2 = new UIStringAttributes()
             {
                 Font = UIFont.FromName("SFUIDisplay-Regular", 12),
                 ForegroundColor = Colors.GreyLight,
                 ParagraphStyle = nsMutableParagraphStyle2
             };
            var boundingRect2 = new NSString("PASSWORD").GetBoundingRect(new CGSize(rect2.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttrs2);
            nfloat actualHeight2 = boundingRect2.Height;
            view.SaveState();
            view.ClipToRect(rect2);
            new NSString("PASSWORD").DrawString(new CGRect(rect2.GetMinX(), rect2.GetMinY(), rect2.Width, actualHeight2), UIFont.FromName("SFUIDisplay-Regular", 12.0f), UILineBreakMode.WordWrap, UITextAlignment.Left);
            view.RestoreState();

            // The bar outline starts at y 450.5 and is 384 wide and 30 high; a 1-point line
            // centred on the path puts its top edge between 450 and 451.
            UIBezierPath bezierPath1 = UIBezierPath.FromRect(new CGRect(0, 450.5, 384, 30.0f));

            
            // Only a non-null, non-empty message draws the bar and its text; otherwise the area is
            // left blank.
            if (!string.IsNullOrEmpty(loginError))
            {
                Colors.Red.SetStroke();
                bezierPath1.LineWidth = 1;
                bezierPath1.Stroke();

                // The text box starts 13 points in, the same inset RenewLink uses from the right,
                // and spans y 455 to 478 inside the bar.
                CGRect rect3 = new CGRect(13, 455, 380, 23);
                Colors.White.SetFill();
                var nsMutableParagraphStyle3 = new NSMutableParagraphStyle();
                nsMutableParagraphStyle3.Alignment = UITextAlignment.Left;
                UIStringAttributes stringAttrs3 = new UIStringAttributes()
                 {
                     Font = UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                     ForegroundColor = Colors.White,
                     ParagraphStyle = nsMutableParagraphStyle3
                 };
                var boundingRect3 =
                    new NSString(loginError ?? "").GetBoundingRect(new CGSize(rect3.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttrs3);
                nfloat actualHeight3 = boundingRect3.Height;
                view.SaveState();
                view.ClipToRect(rect3);
                // Centred vertically in the 23-point box: a line height of 15 gives y = 455 + (23
                // − 15) / 2 = 459.
                new NSString(loginError ?? "").DrawString(new CGRect(rect3.GetMinX(), rect3.GetMinY() + (rect3.Height - actualHeight3) / 2, rect3.Width, actualHeight3), UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                                                            UILineBreakMode.WordWrap, UITextAlignment.Left);
                view.RestoreState();
            }

            // Runs from x 197 to 234, where ForgotUsernameLink begins; its top of 399.5 matches
            // the links' top constraint.
            CGRect rect4 = new CGRect(197, 399.5f, 37, 22);
            Colors.GreyLight.SetFill();
            var nsMutableParagraphStyle4 = new NSMutableParagraphStyle();
            nsMutableParagraphStyle4.Alignment = UITextAlignment.Center;
            UIStringAttributes stringAttrs4 = new UIStringAttributes()
            {
                Font = UIFont.FromName("SFUIDisplay-Regular", 12),
                ForegroundColor = Colors.GreyLight,
                ParagraphStyle = nsMutableParagraphStyle4
            };
            var boundingRect4 = new NSString("Forgot").GetBoundingRect(new CGSize(rect4.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttrs4);
            nfloat actualHeight4 = boundingRect4.Height;
            view.SaveState();
            view.ClipToRect(rect4);
            new NSString("Forgot").DrawString(new CGRect(rect4.GetMinX(), rect4.GetMinY() + (rect4.Height - actualHeight4) / 2, rect4.Width, actualHeight4), UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                                               UILineBreakMode.WordWrap, UITextAlignment.Center);
            view.RestoreState();

            // Runs from x 296 to 309 and ends where ResetPasswordLink begins, so the drawn words
            // and the two links read together as one line.
            CGRect rect5 = new CGRect(296, 399.5f, 13, 22);
            Colors.GreyLight.SetFill();
            var nsMutableParagraphStyle5 = new NSMutableParagraphStyle();
            nsMutableParagraphStyle5.Alignment = UITextAlignment.Center;
            UIStringAttributes stringAttrs5 = new UIStringAttributes()
             {
                 Font = UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                 ForegroundColor = Colors.GreyLight,
                 ParagraphStyle = nsMutableParagraphStyle5
             };            
            var boundingRect5 = new NSString("or").GetBoundingRect(new CGSize(rect5.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttrs5);
            nfloat actualHeight5 = boundingRect5.Height;
            view.SaveState();
            view.ClipToRect(rect5);
            new NSString("or").DrawString(new CGRect(rect5.GetMinX(), rect5.GetMinY() + (rect5.Height - actualHeight5) / 2, rect5.Width, actualHeight5), UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                                               UILineBreakMode.WordWrap, UITextAlignment.Center);
            view.RestoreState();

            // Fixed at x 366; the reset link's width comes from its own title, not from this
            // rectangle.
            CGRect rect6 = new CGRect(366, 399.5f, 13, 22);
            Colors.GreyLight.SetFill();
            var nsMutableParagraphStyle6 = new NSMutableParagraphStyle();
            nsMutableParagraphStyle6.Alignment = UITextAlignment.Left;
            UIStringAttributes stringAttrs6 = new UIStringAttributes()
             {
                 Font = UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                 ForegroundColor = Colors.GreyLight,
                 ParagraphStyle = nsMutableParagraphStyle6
             };   
            var boundingRect6 = new NSString("?").GetBoundingRect(new CGSize(rect6.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttrs6);
            nfloat actualHeight6 = boundingRect6.Height;
            view.SaveState();
            view.ClipToRect(rect6);
            new NSString("?").DrawString(new CGRect(rect6.GetMinX(), rect6.GetMinY() + (rect6.Height - actualHeight6) / 2, rect6.Width, actualHeight6), UIFont.FromName("SFUIDisplay-Regular", 12.0f),
                                               UILineBreakMode.WordWrap, UITextAlignment.Left);
            view.RestoreState();
        }

        //// Drawing

        void DrawContent(CGRect rect) {    DrawLoginView(ErrorMessage); }
    }
#endregion

}
