using System;
using AppKit;
using CoreGraphics;
using CoreText;
using Foundation;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.PaintCode.Extensions
{
	/// <summary>
	/// Extensions to CGContext. Equivalent to category.
	/// </summary>
	public static class CGContextExtensions
	{
		/// <summary>
		/// Adds the rounded rectangle for clipping
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="rect">Rect.</param>
		/// <param name="cornerRadius">Corner radius.</param>
		public static void AddRoundedRectangle(this CGContext target, CGRect rect, float cornerRadius)
		{
			target.AddRoundedRectangle(rect.X, rect.Y, rect.Width, rect.Height, (nfloat)cornerRadius);
		}

		/// <summary>
		/// Adds the rounded rectangle for clipping
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="cornerRadius">Corner radius.</param>
		public static void AddRoundedRectangle(this CGContext target, nfloat x, nfloat y, nfloat width, nfloat height, nfloat cornerRadius)
		{
			nfloat radius = cornerRadius;
			CGRect rect = new CGRect(x, y, width, height);

			// A radius larger than a side is cut to half that side, width first and then height. A
			// 10 x 4 rect with radius 12 gives 5 after the width check, then 2 after the height
			// check.
			if (radius > rect.Width)
			{
				radius = rect.Width / 2;
			}
			if (radius > rect.Height)
			{
				radius = rect.Height / 2;
			}
			nfloat minX = rect.X;
			nfloat minY = rect.Y;
			nfloat maxX = rect.X + rect.Width;
			nfloat maxY = rect.Y + rect.Height;

			nfloat midX = rect.X + rect.Width / 2;
			nfloat midY = rect.Y + rect.Height / 2;

			// Starts at the middle of the left edge. Each AddArcToPoint then runs through a corner
			// toward the next edge midpoint, and ClosePath joins the last arc back to the start.
			target.MoveTo(minX, midY);
			target.AddArcToPoint(minX, minY, midX, minY, radius); //Upper left
			target.AddArcToPoint(maxX, minY, maxX, midY, radius); //Upper right
			target.AddArcToPoint(maxX, maxY, midX, maxY, radius); //Lower right
			target.AddArcToPoint(minX, maxY, minX, midY, radius); //Lower left
			target.ClosePath();
		}

		/// <summary>
		/// Method for drawing a string into a graphics context on iOS.
		/// Works basically the same. Tested with Paint code ovals
		/// and changing the height based upon the text size.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="str">String.</param>
		/// <param name="margin">Margin.</param>
		/// <param name="x">The x coordinate. This is aligned to the left</param>
		/// <param name="y">The y coordinate. This is aligned to the top</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="horizontalAlignment">Horizontal alignment.</param>
		/// <param name="verticalAlignment">Vertical alignment.</param>
		/// <param name="fontName">Font name.</param>
		/// <param name="fontSize">Font size.</param>
		/// <param name="fontColor">Font color.</param>
		/// <param name="lineBreakMode">Line break mode.</param>
		public static void DrawString(this CGContext context, string str, float margin, float x, float y, float width, float height, NSTextAlignment horizontalAlignment, NSTextBlockVerticalAlignment verticalAlignment, string fontName, float fontSize, CGColor fontColor, NSLineBreakMode lineBreakMode = NSLineBreakMode.Clipping)
		{
			// Nothing is drawn for a null or empty string. Nothing is drawn either when width or
			// height is below 0.01 in magnitude.
			if (string.IsNullOrEmpty(str) || Math.Abs(width) < 0.01f || Math.Abs(height) < 0.01f)
			{
				return;
			}

			// Half the font size is extra room. The rect grows by it in height, the drawing is
			// shifted up by it, and it is passed on as iy. A font size of 20 gives 10.
			var scaledFontSize = fontSize * 0.5f;
			var path = new CGPath();
			float rectX = x + margin;
			// The rect sits at negative y because DrawStringInNativePath flips the context
			// vertically. A y of 30 with margin 5 gives -35.
			float rectY = 0 - y - margin;
			// The margin is taken off both sides, so width 100 with margin 5 leaves 90.
			float rectWidth = width - (margin * 2);
			float rectHeight = height - (margin * 2);
			CGRect paddedRect = new CGRect(rectX, rectY, rectWidth, rectHeight + scaledFontSize);
			path.AddRect(paddedRect);
			// Saved and restored around the call so the translation does not carry into the
			// caller's later drawing.
			context.SaveState();
			context.TranslateCTM(1, -scaledFontSize);
			// An ix of 1 cancels the 1-point x shift above once DrawStringInNativePath translates
			// by -ix.
			DrawStringInNativePath(context, path, str, horizontalAlignment, verticalAlignment, fontName, fontSize, fontColor, 1, scaledFontSize, lineBreakMode);
			context.RestoreState();
			path.Dispose();
		}

		/// <summary>
		/// Draws the string in a CGPath using CoreText
		/// </summary>
		/// <param name="context"></param>
		/// <param name="path"></param>
		/// <param name="str"></param>
		/// <param name="horizontalAlignment"></param>
		/// <param name="verticalAlignment"></param>
		/// <param name="fontName"></param>
		/// <param name="fontSize"></param>
		/// <param name="fontColor"></param>
		/// <param name="ix"></param>
		/// <param name="iy"></param>
		/// <param name="lineBreakMode"></param>
		public static void DrawStringInNativePath(CGContext context, CGPath path, string str, NSTextAlignment horizontalAlignment, NSTextBlockVerticalAlignment verticalAlignment, string fontName, float fontSize, CGColor fontColor, float ix, float iy, NSLineBreakMode lineBreakMode)
		{
			CGRect bounds = path.PathBoundingBox;

			context.SaveState();
			// Translate, then flip. A point at y ends up at (bounds.Height - 1) - y, which turns
			// the path's coordinates into CoreText's bottom-up space.
			context.TranslateCTM(0, bounds.Height - 1);
			context.ScaleCTM(1, -1);
			context.TextMatrix = CGAffineTransform.MakeIdentity();
			context.TextMatrix.Translate((nfloat)ix, (nfloat)iy);

			var attributedString = new NSMutableAttributedString(str);

			CTStringAttributes attributes = new CTStringAttributes();

			attributes.ForegroundColor = fontColor;
			// The font is set only when a live handle comes back. Otherwise the attribute stays
			// unset and CoreText uses its default font.
			CTFont ctFont = FontManager.LoadCTFont(fontName, fontSize);
			if (ctFont != null && ctFont.Handle != IntPtr.Zero)
			{
				attributes.Font = ctFont;
			}

			CTParagraphStyleSettings settings = new CTParagraphStyleSettings();
			// Natural and any other value leave Alignment unset, so CoreText's default applies.
			switch (horizontalAlignment)
			{
				case NSTextAlignment.Left: settings.Alignment = CTTextAlignment.Left;
					break;
				case NSTextAlignment.Center: settings.Alignment = CTTextAlignment.Center;
					break;
				case NSTextAlignment.Right: settings.Alignment = CTTextAlignment.Right;
					break;
				case NSTextAlignment.Justified: settings.Alignment = CTTextAlignment.Justified;
					break;
				default:
					break;
			}

			// Unlisted modes leave LineBreakMode unset, so CoreText's default applies.
			switch (lineBreakMode)
			{
				case NSLineBreakMode.TruncatingTail: settings.LineBreakMode = CTLineBreakMode.TruncatingTail;
					break;
				case NSLineBreakMode.TruncatingHead: settings.LineBreakMode = CTLineBreakMode.TruncatingHead;
					break;
				case NSLineBreakMode.TruncatingMiddle: settings.LineBreakMode = CTLineBreakMode.TruncatingMiddle;
					break;
				case NSLineBreakMode.ByWordWrapping: settings.LineBreakMode = CTLineBreakMode.WordWrapping;
					break;
				case NSLineBreakMode.Clipping: settings.LineBreakMode = CTLineBreakMode.Clipping;
					break;
				case NSLineBreakMode.CharWrapping: settings.LineBreakMode = CTLineBreakMode.CharWrapping;
					break;
				default:
					break;
			}

			var paragraphStyle = new CTParagraphStyle(settings);
			attributes.ParagraphStyle = paragraphStyle;
			// The attributes cover the whole string. str.Length counts UTF-16 units, the same unit
			// NSRange uses.
			attributedString.SetAttributes(attributes, new NSRange(0, str.Length));

			CTFramesetter framesetter = new CTFramesetter(attributedString);
			// A zero-length range asks CoreText to lay out as much of the string as fits in path.
			CTFrame frame = framesetter.GetFrame(new NSRange(0, 0), path, null);
			if (frame != null)
			{
				//Vertical alignment done AFTER frame creation and text measuring
				if (verticalAlignment != NSTextBlockVerticalAlignment.Top)
				{
					// The size is measured with a second frame over the same path. A zero height
					// leaves the context untranslated.
					var textSize = framesetter.GetTextSize(path);
					if (textSize.Height > 0)
					{
						if (verticalAlignment == NSTextBlockVerticalAlignment.Bottom)
						{
							// Shifts down by the space below the text plus iy. Bounds height 60,
							// text 20 and iy 10 give 50, so the translation is -49.
							nfloat distanceToBottom = bounds.Height - textSize.Height + (nfloat)iy;
							context.TranslateCTM(-ix, -distanceToBottom + 1);
						}
						else
						{
							// Middle and every other non-Top value centre the text. With the same
							// numbers: (60 - 20) / 2 + 10 = 30.
							nfloat distanceToCeiling = ((bounds.Height - textSize.Height) / 2) + (nfloat)iy;
							context.TranslateCTM(-ix, -distanceToCeiling);
						}
					}
				}
				else
				{
					// Top only removes the ix/iy offset.
					context.TranslateCTM(-ix, -iy);
				}
				frame.Draw(context);
				frame.Dispose();
			}
			framesetter.Dispose();
			attributedString.Dispose();
			paragraphStyle.Dispose();
			// path is disposed here, so callers must not use it after this call.
			path.Dispose();
			context.RestoreState();
		}

		/// <summary>
		/// Gets the bounding rect in a performant fashion. Based upon drawStringInNativePath
		/// but stripped down to only the things we need for this method.
		/// </summary>
		/// <returns>The bounding rect.</returns>
		/// <param name="str">String.</param>
		/// <param name="margin">Margin.</param>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="horizontalAlignment">Horizontal alignment.</param>
		/// <param name="fontName">Font name.</param>
		/// <param name="fontSize">Font size.</param>
		public static CGRect GetBoundingRect(this NSString str, float margin, float x, float y, float width, float height, NSTextAlignment horizontalAlignment, string fontName, float fontSize)
		{
			// Returns Empty for the same inputs that make DrawString draw nothing.
			if (string.IsNullOrEmpty(str) || Math.Abs(width) < 0.01f || Math.Abs(height) < 0.01f)
			{
				return CGRect.Empty;
			}
			// Infinite height is replaced by the main screen height so the path has finite bounds.
			if (float.IsInfinity(height))
			{
				height = (float)NSScreen.MainScreen.Frame.Height;
			}
			var addedHeight = 0f;

			var path = new CGPath();
			float rectX = x + margin;
			float rectY = 0 - y - margin;
			float rectWidth = width - (margin * 2);
			float rectHeight = height - (margin * 2);
			CGRect paddedRect = new CGRect(rectX, rectY + addedHeight, rectWidth, rectHeight + addedHeight * 2);
			path.AddRect(paddedRect);

			CGRect sizeRect = str.GetBoundingRect(path, horizontalAlignment, fontName, fontSize);
			path.Dispose();
			return sizeRect;
		}

		/// <summary>
		/// Method used to draw the string in a CGPath and get the size of that text
		/// </summary>
		/// <returns>The size of the drawn CGPath</returns>
		/// <param name="str">The string to measure</param>
		/// <param name="path">The bounding path to measure from</param>
		/// <param name="horizontalAlignment">Horizontal alignment needs to be NSLeft (Default)</param>
		/// <param name="fontName">Font name.</param>
		/// <param name="fontSize">Font size.</param>
		public static CGRect GetBoundingRect(this NSString str, CGPath path, NSTextAlignment horizontalAlignment, string fontName, float fontSize)
		{
			if (string.IsNullOrEmpty(str) || null == path)
			{
				return CGRect.Empty;
			}

			// Only Size is filled in, so the origin is always 0,0.
			var rect = new CGRect();

			var attributedString = new NSMutableAttributedString(str);

			CTStringAttributes attributes = new CTStringAttributes();
			CTFont ctFont = FontManager.LoadCTFont(fontName, fontSize);
			if (ctFont != null && ctFont.Handle != IntPtr.Zero)
			{
				attributes.Font = ctFont;
			}

			CTParagraphStyleSettings settings = new CTParagraphStyleSettings();
			// No line-break mode is set, so measuring uses CoreText's default.
			switch (horizontalAlignment)
			{
				case NSTextAlignment.Left: settings.Alignment = CTTextAlignment.Left;
					break;
				case NSTextAlignment.Center: settings.Alignment = CTTextAlignment.Center;
					break;
				case NSTextAlignment.Right: settings.Alignment = CTTextAlignment.Right;
					break;
				case NSTextAlignment.Justified: settings.Alignment = CTTextAlignment.Justified;
					break;
				default:
					break;
			}

			var paragraphStyle = new CTParagraphStyle(settings);
			attributes.ParagraphStyle = paragraphStyle;
			attributedString.SetAttributes(attributes, new NSRange(0, str.Length));

			CTFramesetter framesetter = new CTFramesetter(attributedString);
			CTFrame frame = framesetter.GetFrame(new NSRange(0, 0), path, null);
			if (frame != null)
			{
				rect.Size = framesetter.GetTextSize(path);
				frame.Dispose();
			}
			framesetter.Dispose();
			attributedString.Dispose();
			paragraphStyle.Dispose();
			// The path passed in is disposed before returning.
			path.Dispose();
			return rect;
		}
	}
}
