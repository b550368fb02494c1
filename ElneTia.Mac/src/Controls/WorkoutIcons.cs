/*
 * Draws a workout icon by choosing, once in the constructor, which Icons routine paints the view.
 * Each painter passes its rectangle and the current Color through, so setting a new color only
 * needs a redisplay to recolor the icon.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.ViewElements;
using icons = ElneTia.Mac.ViewElements.Icons;

namespace ElneTia.Mac.Controls
{
	/// <summary>
	/// Draws one of several workout icons in the current Color. Only a changed color triggers a
	/// repaint.
	/// </summary>
	public class WorkoutIcons : Base.PaintedView
	{
		/// <summary>
		/// Stays null until Color is first assigned, and the painters pass it on unchanged.
		/// </summary>
		NSColor _color;
		public NSColor Color { get { return _color; } set { if (_color != value) { _color = value; NeedsDisplay = true; } } }

		public WorkoutIcons(WorkoutIcon icon)
		{
			// An icon value outside these five cases sets no painter in this constructor.
			switch (icon)
			{
				case WorkoutIcon.Custom: SetPainter(DrawCustomWorkout); break;
				case WorkoutIcon.Video: SetPainter(DrawVideoWorkout); break;
				case WorkoutIcon.Team: SetPainter(DrawTeam); break;
				case WorkoutIcon.Instructions: SetPainter(DrawInstructions); break;
				case WorkoutIcon.Notes: SetPainter(DrawNotes); break;
			}
		}

		void DrawCustomWorkout(CGRect r)
		{
			icons.DrawCustomWorkout(r, Color, true);
		}

		void DrawVideoWorkout(CGRect r)
		{
			icons.DrawVideoWorkout(r, Color, true);
		}

		void DrawTeam(CGRect r)
		{
			icons.DrawTeam(r, Color, true);
		}

		void DrawInstructions(CGRect r)
		{
			icons.DrawInstructions(r, Color, true);
		}

		void DrawNotes(CGRect r)
		{
			icons.DrawNotes(r, Color, true);
		}
	}
}
