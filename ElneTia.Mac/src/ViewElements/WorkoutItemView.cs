/*
 * Paints one workout tile by hand. It fills a hover-dependent background and a black 3:2 image
 * area on the left, then draws the workout image from the file store over that area. The name,
 * zones text, a divider and the duration, TSS and IF metrics go to the right of the image. Mouse
 * tracking over VisibleRects flips MouseOver, which repaints the tile and shows or hides the
 * outline favourite button. The filled favourite button overlays it and is visible only while
 * IsFavorite is true.
 */
using System;
using System.IO;
using System.Linq;
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using Foundation;
using ElneTia.Interfaces;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Base;
using View = ElneTia.Mac.Controls.Base.View;

namespace ElneTia.Mac.ViewElements
{
	public class WorkoutItemView : View, IHoverable
	{
		#region Members
		
		/// <summary>
		/// Stays null until VisibleRects is assigned; the getter then substitutes a single empty
		/// rect.
		/// </summary>
		CGRect[] _visibleRects;
		bool _mouseOver;

		#endregion

		#region Overrides

		public CornerFavoriteButton FavoriteButton { get; } = new CornerFavoriteButton { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
		public ActiveCornerFavoriteButton ActiveFavoriteButton { get; } = new ActiveCornerFavoriteButton { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
		public WorkoutIconsGroup IconsGroup { get; } = new WorkoutIconsGroup() { Color = Colors.GreyLight, ShowNotes = false };

		public WorkoutItemView()
		{
			AddSubview(FavoriteButton);
			AddSubview(ActiveFavoriteButton);
			AddSubview(IconsGroup);
			
			this.AddConstraints(
				FavoriteButton.WithSameTop(this),
				FavoriteButton.AtRightOf(this));

			// The active button takes the outline button's frame, so both sit stacked at the
			// top-right corner.
			this.AddConstraints(
				ActiveFavoriteButton.SameAs(FavoriteButton));

			LayerContentsRedrawPolicy = NSViewLayerContentsRedrawPolicy.OnSetNeedsDisplay;

			// At construction this uses the default single empty rect; assigning VisibleRects
			// recreates the areas.
			this.CreateTrackingAreas(VisibleRects);
		}

		public string WorkoutName { get; set; }
		public string Duration { get; set; }
		public string Tss { get; set; }
		public string IntensityFactor { get; set; }
		public bool HasPrescribedValues { get; set; }
		public string RideCount { get; set; }
		public string Zones { get; set; }
		/// <summary>
		/// Favourite state is kept only as the active button's visibility, not in a field.
		/// </summary>
		public bool IsFavorite
		{
			get => !ActiveFavoriteButton.Hidden;
			set => ActiveFavoriteButton.Hidden = !value;
		}
		public IFileId Image { get; set; }
		public CGRect[] VisibleRects
		{
			get => _visibleRects ?? new[] { CGRect.Empty };
			set
			{
				_visibleRects = value;
				this.CreateTrackingAreas(VisibleRects);
				UpdateTrackingAreas();
			}
		}

		public bool MouseOver
		{
			get => _mouseOver;
			set
			{
				// An unchanged value returns early, so repeated enter or exit events cause no
				// extra repaint.
				if (_mouseOver == value)
					return;

				_mouseOver = value;
				SetNeedsDisplayInRect(Bounds);
				NeedsDisplay = true;
				FavoriteButton.Hidden = !value;
				FavoriteButton.NeedsDisplay = true;
			}
		}

		public override void MouseEntered(NSEvent theEvent)
		{
			MouseOver = true;
		}

		public override void MouseExited(NSEvent theEvent)
		{
			MouseOver = false;
		}

		public override void DrawRect(CGRect dirtyRect)
		{
			base.DrawRect(dirtyRect);
			// The current AppKit context is handed to UIGraphics before painting; if none is
			// available, nothing is drawn.
			UIGraphics.Context = NSGraphicsContext.CurrentContext.CGContext;

			if (UIGraphics.GetCurrentContext() == null)
				return;

			var bounds = Bounds;

			Paint(bounds);

			var image = GetWorkoutImage(Image);
			// The image uses the same 1.5 × height box that Paint filled black, e.g. 120 × 80 for
			// an 80-point-high tile.
			image?.Draw(new CGRect(0, 0, bounds.Height * 1.5, bounds.Height), CGRect.Empty, NSCompositingOperation.SourceOver, 1, true, null);
		}

		static NSImage GetWorkoutImage(IFileId fileId)
		{
			var fileStore = AppDelegate.Accessor.Get<IFileStore>();
			// A null id, a missing file or an empty byte array all return null, and no image is
			// drawn.
			if (fileId == null || !fileStore.FileExists(fileId))
				return null;

			var imageBytes = fileStore.ReadArray(fileId);
			if (imageBytes == null || !imageBytes.Any())
				return null;

			using (var stream = new MemoryStream(imageBytes))
			{
				return NSImage.FromStream(stream);
			}
		}

		void Paint(CGRect frame)
		{
			var iconsGroupSize = IconsGroup.IntrinsicContentSize;
			// The icons group is repositioned on every paint from its intrinsic size, inset 48
			// points from the width and 25 from the height.
			IconsGroup.Frame = new CGRect(frame.Width - iconsGroupSize.Width - 48, frame.Height - iconsGroupSize.Height - 25, iconsGroupSize.Width, iconsGroupSize.Height);

			(MouseOver ? Colors.GridItemBackgroundHover : Colors.GridItemBackground).SetFill();
			UIBezierPath.FromRect(frame).Fill();

			Colors.Black.SetFill();
			var graphicsFrame = new CGRect(0, 0, frame.Height * 1.5, frame.Height);
			UIBezierPath.FromRect(graphicsFrame).Fill();

			// The text column starts 24 points past the image area and is 48 narrower than the
			// remaining width. Its top is a quarter of the height minus 18, e.g. 2 for an 80-point
			// tile.
			var frameRect = new CGRect(
				graphicsFrame.Right + 24,
				frame.Height / 2f / 2f - 18,
				frame.Width - graphicsFrame.Width - 48,
				frame.Height / 2);

			// The zones text takes the right half of the text column, rounded up, in a strip 21
			// points high.
			var zonesFrame = new CGRect(
				frameRect.Left + Math.Ceiling(frameRect.Width / 2),
				frameRect.Top,
				Math.Ceiling(frameRect.Width / 2),
				21);

			var zoneAttributed = new NSAttributedString(
				Zones ?? "", new NSStringAttributes()
				{
					Font = UIFont.FromName("SFUIDisplay-Medium", 14),
					ForegroundColor = Colors.Grey,
					ParagraphStyle = new NSMutableParagraphStyle()
					{
						Alignment = UITextAlignment.Right,
						LineBreakMode = NSLineBreakMode.TruncatingTail
					}
				});

			var zoneBounds = zoneAttributed.BoundingRectWithSize(zonesFrame.Size, NSStringDrawingOptions.UsesLineFragmentOrigin | NSStringDrawingOptions.UsesFontLeading).Size;
			zoneAttributed.DrawInRect(zonesFrame);

			// The name width is the column minus the measured zones text and a 20-point gap. For
			// example, left 144, width 200 gives zones right 344; with zones text 60 wide, the
			// name gets 344 - 60 - 144 - 20 = 120.
			var workOutNameFrame = new CGRect(
				frameRect.Left,
				frameRect.Top,
				zonesFrame.Right - zoneBounds.Width - frameRect.Left - 20,
				40);

			var workoutAttributed = new NSAttributedString(
				WorkoutName ?? "", new NSStringAttributes()
				{
					Font = UIFont.FromName("SFUIDisplay-Bold", 24),
					ForegroundColor = Colors.White,
					ParagraphStyle = new NSMutableParagraphStyle()
					{
						LineBreakMode = NSLineBreakMode.TruncatingTail
					}
				});

			workoutAttributed.DrawInRect(workOutNameFrame);

			var statFrame = new CGRect(
				graphicsFrame.Width + 24,
				frame.Height / 2f + 2,
				frame.Width - graphicsFrame.Width - 48,
				frame.Height / 2 );

			var point = statFrame.Location;
			DrawMetric("DURATION", Duration, point);

			// TSS and IF appear only with prescribed values, each shifted from the previous metric
			// by 100 and then 57 points.
			if (HasPrescribedValues)
			{
				DrawMetric("TSS", Tss, point = point.AddX(100));
				DrawMetric("IF", IntensityFactor, point = point.AddX(57));
			}

			// The divider sits at half the height minus 6 and spans the text column, between the
			// name row and the metrics row.
			var lineRect = new CGRect(graphicsFrame.Width + 24,
				frame.Height / 2f - 6,
				frame.Width - graphicsFrame.Width - 48,
				1);

			var bezierPath = new UIBezierPath() { LineWidth = 1 };
			bezierPath.MoveTo(new CGPoint(lineRect.Left, lineRect.Top));
			bezierPath.AddLineTo(new CGPoint(lineRect.Right, lineRect.Top));
			Colors.CharcoalLight.SetStroke();
			bezierPath.Stroke();
		}

		/// <summary>
		/// The value is drawn at point in 18-point type, and the label is offset along y by the
		/// value's height minus 2. Null strings draw as empty.
		/// </summary>
		static void DrawMetric(string label, string value, CGPoint point)
		{
			var valueAttribute = new NSAttributedString(value ?? "",
				new NSStringAttributes
				{
					Font = UIFont.FromName("SFUIDisplay-Medium", 18), ForegroundColor = Colors.GreyLight
				});

			valueAttribute.DrawAtPoint(point);

			var labelAttribute = new NSAttributedString(label ?? "",
				new NSStringAttributes
				{
					Font = UIFont.FromName("SFUIDisplay-Bold", 12),
					ForegroundColor = Colors.Grey
				});

			labelAttribute.DrawAtPoint(new CGPoint(point.X, point.Y + valueAttribute.Size.Height - 2));
		}

		#endregion
	}
}
