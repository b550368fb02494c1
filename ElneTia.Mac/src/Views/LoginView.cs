using System;
using System.Linq;

using Cirrious.FluentLayouts.Touch;

using AppKit;
using CoreGraphics;

using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// View for the login
    /// </summary>
    public class LoginView : View
    {
        readonly NSImageView _background = new NSImageView();
        
        readonly NSImage _backgroundImage = new NSImage("Images/login-background.jpg")
        {
            ResizingMode = NSImageResizingMode.Tile
        };
        
        /// <summary>
        /// Image width divided by height, fixed at construction from the image's own size.
        /// </summary>
        readonly nfloat _backgroundImageRatio;
        /// <summary>
        /// Kept so the vertical-center offset can be animated from +40 to -10.
        /// </summary>
        readonly NSLayoutConstraint _mainConstraint;
        
        /// <summary>
        /// Gets the main content view
        /// </summary>
        public LoginMainContentView MainContent { get; } = new LoginMainContentView
        {
            AlphaValue = 0,
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        /// <summary>
        /// Gets the footer
        /// </summary>
        public LoginFooterView Footer { get; } = new LoginFooterView
        {
            AlphaValue = 0,
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public LoginView()
        {
            // Calculate the aspect ratio of the background image
            _backgroundImageRatio = (_backgroundImage.Size).Width / (_backgroundImage.Size).Height;
            
            AddSubview(_background);
            AddSubview(MainContent);
            AddSubview(Footer);
            
            this.AddConstraints(
                MainContent.WithSameCenterX(this),
                MainContent.Width().EqualTo(385),
                MainContent.Height().EqualTo(482.5f)
            );
            // MainContent starts 40 points below center. Single() throws unless exactly one
            // constraint comes back, which guarantees _mainConstraint is the one being animated.
            AddConstraint(_mainConstraint = MainContent.WithSameCenterY(this).Plus(40).ToLayoutConstraints().Single());
         
            this.AddConstraints(
                Footer.WithSameCenterX(this),
                Footer.WithSameBottom(this),
                Footer.Width().EqualTo(385),
                Footer.Height().EqualTo(81)
            );
        }

        /// <summary>
        /// Lays out the subviews
        /// </summary>
        public override void Layout()
        {
            base.Layout();

            // Example: a 1600x1000 image has ratio 1.6. Bounds of 2000x1000 (ratio 2.0) take the
            // first branch, giving a frame 2000 wide and 1250 tall at y = -125, so the image
            // overflows top and bottom equally.
            var boundsRatio = Bounds.Width / Bounds.Height;
            
            // Our aspect ratio is greater than the image aspect ratio
            // This means we are "too wide" and we want to make the image taller
            // than the background so it fills the background fully.
            //
            // This happens when the width of the window is too wide and the height is too short.
            if (_backgroundImageRatio < boundsRatio)
            {
                _background.Frame = new CGRect(
                    // Background filling width
                    x: 0,
                    
                    // center on y axis if we make the image taller
                    y: (Bounds.Height - Bounds.Width / _backgroundImageRatio) / 2,
                    
                    // As wide as our bounds
                    width: (Bounds.Width),
                    
                    // Taller by dividing by the ratio of the image width to height
                    height: Bounds.Width / _backgroundImageRatio);
            }
            
            // In this case, our bounds are too tall and need to be wider to fill the
            // background.  This happens when the height of the window is too tall 
            // and the width is too thin.
            else
            {
                // Example: bounds of 1000x1000 (ratio 1.0) with a 1.6 image give a frame 1600 wide
                // at x = -300, cropping equally on both sides.
                _background.Frame = new CGRect(
                    
                    // Center on X axis if we make the image wider
                    x: (Bounds.Width - Bounds.Height * _backgroundImageRatio) / 2,
                    
                    // Background filling height
                    y: 0,
                    
                    // Wider 
                    width: Bounds.Height * _backgroundImageRatio,
                    
                    // As tall as our bounds
                    height: Bounds.Height
                );
            }

            // Update the background size to the proper background
            _backgroundImage.Size = _background.Frame.Size;
            
            // The image is resized to the covering frame before being assigned, so it is drawn at
            // that size.
            _background.Image = _backgroundImage;
            
            // Start animations
            if (MainContent.AlphaValue == 0)
            {
                // Layout runs many times. Checking for alpha 0 keeps later passes from starting
                // the fade again once the content is no longer fully transparent.
                AnimateMainContent();    
            }
            
            if (Footer.AlphaValue == 0)
            {
                AnimateFooter();
            }
        }
        
        void AnimateMainContent()
        {
            this.RunDisposableAnimation(context =>
            {
                context.Duration = 0.4f;
                // Slides the content from 40 below center to 10 above it while it fades in.
                _mainConstraint.Animator.Constant = -10;
                // Fade alpha in
                MainContent.Animator.AlphaValue = 1f;
            });
        }
        
        void AnimateFooter()
        {
            this.RunDisposableAnimation(context =>
            {
                // Takes twice as long as the main content's 0.4 s fade, so the footer finishes
                // appearing last.
                context.Duration = 0.8f;
                Footer.Animator.AlphaValue = 1f;
            });
        }
    }
}
