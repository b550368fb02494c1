using System;
using CoreGraphics;
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using Foundation;
using ObjCRuntime;

namespace ElneTia.Mac.ViewElements
{
    public static partial class Icons
    {
		#region UI Helper functions

		#region Draw Team.svg

		public static void DrawTeam(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
		   var context = UIGraphics.GetCurrentContext();
		    
		    //// Resize to Target Frame
		    context.SaveState();
		    context.ClipToRect(rect);
		    context.TranslateCTM(rect.X, rect.Y);
            
		    var resizeRatio = (float)Math.Round((double)(rect.Width / 49.53f), 2);
		    var resizeRatioY = (float)Math.Round((double)(rect.Height / 40.74f), 2);
		    if (aspectScale)
		    {
		        resizeRatio = resizeRatioY = Math.Min(resizeRatio, resizeRatioY);
		    }
		    context.ScaleCTM(resizeRatio, resizeRatioY);
            
		    //// Color Declarations
		    (color ?? Colors.Grey).SetFill();
           
		    //// BezierTeam
		    {
		        var tooSmallBezierPath = new NSBezierPath {MiterLimit = 4f};
		        tooSmallBezierPath.MoveTo (new CGPoint (38.63f, 40.74f));
		        tooSmallBezierPath.AddLineTo (new CGPoint (10.98f, 40.74f));
		        tooSmallBezierPath.AddLineTo (new CGPoint (10.98f, 36.92f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (13.98f, 33.06f), new CGPoint (10.98f, 34.68f), new CGPoint (13.48f, 33.32f));
                tooSmallBezierPath.AddLineTo (new CGPoint (14.12f, 33));
                tooSmallBezierPath.AddLineTo (new CGPoint (19.55f, 31));
                tooSmallBezierPath.AddLineTo (new CGPoint (19.54f, 30.99f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (17.04f, 26.98f), new CGPoint (18.48f, 29.81f), new CGPoint (17.63f, 28.45f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (17, 17.89f), new CGPoint (16.91f, 26.63f), new CGPoint (15.47f, 22.02f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (24.81f, 13.08f), new CGPoint (18.53f, 13.76f), new CGPoint (22.69f, 12.97f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (32.62f, 17.89f), new CGPoint (26.91f, 12.97f), new CGPoint (31.1f, 13.84f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (32.62f, 26.78f), new CGPoint (34.14f, 21.94f), new CGPoint (32.7f, 26.59f));
                tooSmallBezierPath.AddLineTo (new CGPoint (32.64f, 26.72f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (30.05f, 30.94f), new CGPoint (32.05f, 28.27f), new CGPoint (31.17f, 29.71f));
                tooSmallBezierPath.AddLineTo (new CGPoint (35.61f, 33.06f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (38.61f, 36.92f), new CGPoint (36.11f, 33.31f), new CGPoint (38.61f, 34.67f));
                tooSmallBezierPath.AddLineTo (new CGPoint (38.61f, 40.74f));
                tooSmallBezierPath.AddLineTo (new CGPoint (38.63f, 40.74f));
		        tooSmallBezierPath.ClosePath ();
		        tooSmallBezierPath.MoveTo (new CGPoint (13.76f, 37.92f));
                tooSmallBezierPath.AddLineTo (new CGPoint (35.76f, 37.92f));
                tooSmallBezierPath.AddLineTo (new CGPoint (35.76f, 36.92f));
                tooSmallBezierPath.AddLineTo (new CGPoint (35.75f, 36.91f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (34.37f, 35.62f), new CGPoint (35.45f, 36.34f), new CGPoint (34.96f, 35.88f));
                tooSmallBezierPath.AddLineTo (new CGPoint (26.85f, 32.8f));
                tooSmallBezierPath.AddLineTo (new CGPoint (26.85f, 29.92f));
                tooSmallBezierPath.AddLineTo (new CGPoint (27.4f, 29.5f));
                tooSmallBezierPath.AddLineTo (new CGPoint (27.36f, 29.53f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (29.89f, 25.85f), new CGPoint (28.49f, 28.52f), new CGPoint (29.35f, 27.26f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (29.89f, 18.86f), new CGPoint (29.89f, 25.86f), new CGPoint (31.06f, 22.03f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (24.81f, 15.86f), new CGPoint (28.72f, 15.69f), new CGPoint (24.98f, 15.86f));
                tooSmallBezierPath.AddLineTo (new CGPoint (24.76f, 15.86f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (19.69f, 18.86f), new CGPoint (24.6f, 15.86f), new CGPoint (20.87f, 15.68f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (19.69f, 25.86f), new CGPoint (18.51f, 22.04f), new CGPoint (19.69f, 25.86f));
                tooSmallBezierPath.AddLineTo (new CGPoint (19.66f, 25.79f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (22.06f, 29.35f), new CGPoint (20.18f, 27.14f), new CGPoint (21f, 28.36f));
                tooSmallBezierPath.AddLineTo (new CGPoint (22.7f, 29.85f));
                tooSmallBezierPath.AddLineTo (new CGPoint (22.7f, 32.73f));
                tooSmallBezierPath.AddLineTo (new CGPoint (15.19f, 35.55f));
                tooSmallBezierPath.AddLineTo (new CGPoint (15.18f, 35.55f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (13.75f, 36.93f), new CGPoint (14.56f, 35.83f), new CGPoint (14.05f, 36.32f));
                tooSmallBezierPath.AddLineTo (new CGPoint (13.76f, 37.92f));
		        tooSmallBezierPath.ClosePath ();
		        tooSmallBezierPath.MoveTo (new CGPoint (12.41f, 29.91f));
                tooSmallBezierPath.AddLineTo (new CGPoint (12.86f, 29.71f));
                tooSmallBezierPath.AddLineTo (new CGPoint (2.86f, 29.71f));
                tooSmallBezierPath.AddLineTo (new CGPoint (2.86f, 29.25f));
                tooSmallBezierPath.AddLineTo (new CGPoint (2.86f, 29.24f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (3.75f, 28.44f), new CGPoint (3.09f, 28.91f), new CGPoint (3.4f, 28.63f));
                tooSmallBezierPath.AddLineTo (new CGPoint (9.89f, 26.14f));
                tooSmallBezierPath.AddLineTo (new CGPoint (9.89f, 23.5f));
                tooSmallBezierPath.AddLineTo (new CGPoint (9.34f, 23.08f));
                tooSmallBezierPath.AddLineTo (new CGPoint (9.37f, 23.1f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (7.49f, 20.43f), new CGPoint (8.55f, 22.36f), new CGPoint (7.91f, 21.45f));
                tooSmallBezierPath.AddLineTo (new CGPoint (7.46f, 20.35f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (7.46f, 14.99f), new CGPoint (6.96f, 18.6f), new CGPoint (6.96f, 16.74f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (11.2f, 12.8f), new CGPoint (8.33f, 12.67f), new CGPoint (11.09f, 12.79f));
                tooSmallBezierPath.AddLineTo (new CGPoint (11.38f, 12.8f));
                tooSmallBezierPath.AddLineTo (new CGPoint (11.38f, 12.8f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (14.82f, 14.44f), new CGPoint (12.73f, 12.73f), new CGPoint (14.02f, 13.35f));
                tooSmallBezierPath.AddLineTo (new CGPoint (14.89f, 14.4f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (16.83f, 12.24f), new CGPoint (15.43f, 13.59f), new CGPoint (16.09f, 12.86f));
                tooSmallBezierPath.AddLineTo (new CGPoint (16.8f, 12.34f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (11.3f, 10.01f), new CGPoint (15.4f, 10.79f), new CGPoint (13.39f, 9.94f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (4.8f, 14.01f), new CGPoint (10.55f, 10.01f), new CGPoint (6.27f, 10.01f));
                tooSmallBezierPath.AddLineTo (new CGPoint (4.83f, 13.92f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (4.7f, 21.18f), new CGPoint (4.07f, 16.27f), new CGPoint (4.02f, 18.8f));
                tooSmallBezierPath.AddLineTo (new CGPoint (4.78f, 21.41f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (6.57f, 24.39f), new CGPoint (5.21f, 22.49f), new CGPoint (5.82f, 23.5f));
                tooSmallBezierPath.AddLineTo (new CGPoint (2.69f, 25.83f));
                tooSmallBezierPath.AddLineTo (new CGPoint (2.55f, 25.89f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (0f, 29.21f), new CGPoint (2.13f, 26.1f), new CGPoint (0f, 27.26f));
                tooSmallBezierPath.AddLineTo (new CGPoint (0f, 32.53f));
                tooSmallBezierPath.AddLineTo (new CGPoint (9.07f, 32.53f));
                tooSmallBezierPath.AddLineTo (new CGPoint (9.03f, 32.57f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (12.33f, 29.95f), new CGPoint (9.95f, 31.49f), new CGPoint (11.07f, 30.59f));
                tooSmallBezierPath.AddLineTo (new CGPoint (12.41f, 29.91f));
		        tooSmallBezierPath.ClosePath ();
		        tooSmallBezierPath.MoveTo (new CGPoint (46.97f, 25.89f));
                tooSmallBezierPath.AddLineTo (new CGPoint (42.97f, 24.36f));
                tooSmallBezierPath.AddLineTo (new CGPoint (43f, 24.32f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (44.74f, 21.3f), new CGPoint (43.74f, 23.41f), new CGPoint (44.32f, 22.39f));
                tooSmallBezierPath.AddLineTo (new CGPoint (44.76f, 21.26f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (44.76f, 14.01f), new CGPoint (45.48f, 18.9f), new CGPoint (45.48f, 16.37f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (38.29f, 10.01f), new CGPoint (43.26f, 10.01f), new CGPoint (39f, 10.01f));
                tooSmallBezierPath.AddLineTo (new CGPoint (38.3f, 10.01f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (32.75f, 12.25f), new CGPoint (36.21f, 9.9f), new CGPoint (34.17f, 10.72f));
                tooSmallBezierPath.AddLineTo (new CGPoint (32.82f, 12.29f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (34.76f, 14.36f), new CGPoint (33.56f, 12.89f), new CGPoint (34.21f, 13.58f));
                tooSmallBezierPath.AddLineTo (new CGPoint (34.76f, 14.37f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (38.2f, 12.8f), new CGPoint (35.58f, 13.32f), new CGPoint (36.87f, 12.73f));
                tooSmallBezierPath.AddLineTo (new CGPoint (38.35f, 12.8f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (42.08f, 14.97f), new CGPoint (38.35f, 12.8f), new CGPoint (41.21f, 12.64f));
                tooSmallBezierPath.AddLineTo (new CGPoint (42.08f, 14.97f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (42.08f, 20.29f), new CGPoint (42.58f, 16.71f), new CGPoint (42.58f, 18.56f));
                tooSmallBezierPath.AddLineTo (new CGPoint (42.08f, 20.29f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (40.25f, 23.02f), new CGPoint (41.68f, 21.33f), new CGPoint (41.06f, 22.26f));
                tooSmallBezierPath.AddLineTo (new CGPoint (39.65f, 23.48f));
                tooSmallBezierPath.AddLineTo (new CGPoint (39.65f, 26.12f));
                tooSmallBezierPath.AddLineTo (new CGPoint (45.76f, 28.44f));
                tooSmallBezierPath.AddLineTo (new CGPoint (45.75f, 28.44f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (46.69f, 29.21f), new CGPoint (46.12f, 28.62f), new CGPoint (46.44f, 28.88f));
                tooSmallBezierPath.AddLineTo (new CGPoint (46.69f, 29.71f));
                tooSmallBezierPath.AddLineTo (new CGPoint (36.69f, 29.71f));
                tooSmallBezierPath.AddLineTo (new CGPoint (37.2f, 29.91f));
                tooSmallBezierPath.AddLineTo (new CGPoint (37.24f, 29.93f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (40.55f, 32.56f), new CGPoint (38.51f, 30.58f), new CGPoint (39.63f, 31.47f));
                tooSmallBezierPath.AddLineTo (new CGPoint (49.53f, 32.54f));
                tooSmallBezierPath.AddLineTo (new CGPoint (49.53f, 29.21f));
		        tooSmallBezierPath.AddCurveToPoint (new CGPoint (46.97f, 25.89f), new CGPoint (49.51f, 27.26f), new CGPoint (47.39f, 26.1f));
		        tooSmallBezierPath.ClosePath ();
		        tooSmallBezierPath.Fill ();
		    }
		   
		    context.RestoreState();
		}

		#endregion

		#endregion
    }
}
