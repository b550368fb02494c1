/*
 * Shows a spinning progress indicator and tints it by putting a Core Image color-polynomial filter
 * on its rendered content.
 */
using CoreGraphics;
using AppKit;
using CoreImage;

namespace ElneTia.Mac.Controls
{
    public class AppleProgressIndicator : NSProgressIndicator
    {
        public AppleProgressIndicator()
        {
            Style = NSProgressIndicatorStyle.Spinning;
        }

        public void SetColor(CGColor color)
        {
            var filter = CIFilter.FromName("CIColorPolynomial");
            filter.SetDefaults();

            // Each channel's coefficient vector keeps only the constant term, so every pixel's
            // red, green and blue become the color's first three components whatever they were;
            // the color must have at least three components.
            var redVector = new CIVector(color.Components[0], 0, 0, 0);
            var greenVector = new CIVector(color.Components[1], 0, 0, 0);
            var blueVector = new CIVector(color.Components[2], 0, 0, 0);

            filter.SetValueForKey(redVector, new Foundation.NSString("inputRedCoefficients"));
            filter.SetValueForKey(greenVector, new Foundation.NSString("inputGreenCoefficients"));
            filter.SetValueForKey(blueVector, new Foundation.NSString("inputBlueCoefficients"));

            ContentFilters = new[] { filter };
        }
    }
}
