/*
 * Paints a close icon whose colour depends on the button state. It is light grey when idle and
 * white while hovered, pressed or selected, and every constructor installs these painters through
 * InitializePainters.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class CloseButton : Button
	{
		#region Constructors

		public CloseButton() : base(false)
		{
			InitializePainters();
		}

		public CloseButton(nint handle) : base(handle)
		{
			InitializePainters();
		}

		public CloseButton(CGRect frameRect) : base(frameRect)
		{
			InitializePainters();
			Frame = frameRect;
		}

		#endregion

		#region Protected Methods

		protected void InitializePainters()
		{
			SetPainter(_ => Draw(Colors.GreyLighter), ControlState.Normal);
			SetPainter(_ => Draw(Colors.White), ControlState.MouseOver);
			SetPainter(_ => Draw(Colors.White), ControlState.Pressed);
			SetPainter(_ => Draw(Colors.White), ControlState.Selected);
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// The painter rectangle is ignored, so the icon always sits at point (6, 6) at scale 0.28,
		/// whatever the button's size.
		/// </summary>
		private static void Draw(NSColor color)
		{
			Icons.DrawIconClose(color, new CGPoint(6f, 6f), 0.28f);
		}

		#endregion
	}
}
