using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.ViewElements;
namespace ElneTia.Mac.Views
{
    public class RideTitleView : PaintedView
    {
        readonly TextBlock _name;

        readonly NSLayoutConstraint _closeButtonWidthConstraint;
        readonly NSLayoutConstraint _nameLeftMarginConstraint;
        readonly NSLayoutConstraint _logoWidthConstraint;

        public MinimizeCloseButton CloseButton { get; }

        /// <summary>
        /// 22 points tall when slim, 44 otherwise, with no intrinsic width.
        /// </summary>
        public override CGSize IntrinsicContentSize => new CGSize(View.NoIntrinsicMetric, (nfloat)(IsSlim ? 22 : 44));

        public bool IsSlim
        {
            // The slim state is stored only as the close button's hidden flag.
            get => CloseButton.Hidden;
            set
            {
                CloseButton.Hidden = value;
                // Slim collapses the close button to zero width, halves the logo from 190 to 95,
                // and halves the name margin from 20 to 10. The intrinsic size is then invalidated
                // so the height changes.
                _closeButtonWidthConstraint.Constant = value ? 0 : 54;
                _logoWidthConstraint.Constant = value ? 95 : 190;
                _nameLeftMarginConstraint.Constant = value ? 10 : 20;

                InvalidateIntrinsicContentSize();
            }
        }

        public string Name
        {
            get => _name.StringValue;
            // Null is stored as an empty string.
            set => _name.StringValue = value ?? string.Empty;
        }

        void DrawOutlet(CGRect r)
        {
            // The logo is drawn at half scale when slim, matching the 95-point width.
            ElneTia.Mac.ViewElements.Icons.DrawElneTiaLogoHorizontal(IsSlim ? 0.5f : 1f);
        }
    }
}
