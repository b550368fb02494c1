using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.PaintCode.Extensions
{
	/// <summary>
	/// String extensions as outlined in the PaintCode docs for CGContextExtensions.
	/// </summary>
	public static class NSStringExtensions
	{
		/// <summary>
		/// Shared by all calls. The CGSize GetBoundingRect overload sets it, and the NSFont
		/// DrawString overload falls back on it, so the last measured colour wins.
		/// </summary>
		private static NSColor fontColor;

		/// <summary>
		/// Implements the PaintCode equivalent of DrawString. Because it's so 
		/// convenient to have this while extending the string class.
		/// </summary>
		/// <param name="str">Attributed String.</param>
		/// <param name="rect">Rect.</param>
		/// <param name="font">Font.</param>
		public static void DrawString(this NSString str, CGRect rect, UIStringAttributes font)
		{
			// Needs UIGraphics.Context to be set by the view before drawing.
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			// Clips to rect so the font-size padding added in CGContext.DrawString cannot spill
			// outside it. RestoreState removes the clip.
			context.ClipToRect(rect);
			context.DrawString(str.ToString(), 0, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height, font.Alignment,
				font.VerticalAlignment, font.Font.FontName, (float)font.Font.PointSize, font.ForegroundColor.CGColor, font.LineBreakMode);
			context.RestoreState();
		}

		/// <summary>
		/// Implements the PaintCode equivalent of DrawString with relevant parameters
		/// </summary>
		/// <returns>The string gets drawn.</returns>
		/// <param name="str">String.</param>
		/// <param name="rect">Rect.</param>
		/// <param name="font">Font.</param>
		/// <param name="lineBreakMode">Line break mode.</param>
		/// <param name="horizontalAlignment">Horizontal alignment.</param>
		/// <param name="verticalAlignment">Vertical alignment.</param>
		/// <param name="color">The color of the font</param>
		public static void DrawString(this NSString str, CGRect rect, NSFont font, UILineBreakMode lineBreakMode,
			NSTextAlignment horizontalAlignment, NSTextBlockVerticalAlignment verticalAlignment = NSTextBlockVerticalAlignment.Top, NSColor color = null)
		{
			if (color == null)
			{
				// Falls back to the last measured colour, then to black if none was stored.
				color = fontColor;
			}
			CGContext context = UIGraphics.GetCurrentContext();
			// Unlike the UIStringAttributes overload, this one sets no clip.
			context.DrawString(str.ToString(), 0, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height, horizontalAlignment, verticalAlignment, font.FontName, (float)font.PointSize,
				color != null ? color.CGColor : NSColor.Black.CGColor, lineBreakMode.Convert());
		}

		/// <summary>
		/// To the get bounding rect for the string
		/// </summary>
		/// <returns>bounding rectangle for the string.</returns>
		/// <param name="str">String to measure.</param>
		/// <param name="maxWidth">Max width.</param>
		/// <param name="attributes">Attributes like font, alignment, etc.</param>
		/// <param name="options">Options.</param>
		public static CGRect GetBoundingRect(this NSString str, nfloat maxWidth,
			UIStringAttributes attributes, NSStringDrawingOptions options = NSStringDrawingOptions.UsesLineFragmentOrigin)
		{
			// float.MaxValue stands for unbounded height. The alignment comes from the attributes.
			return str.GetBoundingRect(0f, 0f, 0f, (float)maxWidth, float.MaxValue, attributes.Alignment, attributes.Font.FontName,
				(float)attributes.Font.PointSize);
		}

		/// <summary>
		/// To the get bounding rect for the string
		/// </summary>
		/// <returns>The bounding rect.</returns>
		/// <param name="str">String.</param>
		/// <param name="size">Size.</param>
		/// <param name="options">Options.</param>
		/// <param name="attributes">Attributes.</param>
		public static CGRect GetBoundingRect(this NSString str, CGSize size,
			NSStringDrawingOptions options, UIStringAttributes attributes)
		{
			// Always measures left-aligned, whatever the attributes say.
			var bounds = str.GetBoundingRect(0f, 0f, 0f, (float)size.Width, (float)size.Height, NSTextAlignment.Left, attributes.Font.FontName,
				(float)attributes.Font.PointSize);
			if (attributes != null)
			{
				// Side effect: stores this colour for later DrawString calls that pass none.
				fontColor = attributes.ForegroundColor;
			}
			return bounds;
		}
	}
}
