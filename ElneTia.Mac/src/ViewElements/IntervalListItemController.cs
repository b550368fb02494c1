/*
 * Displays one interval as a row in a list. The constructor one-way binds nine IntervalModel
 * fields from the view model into plain string properties and passes each binding to
 * RegisterWith(this). The inherited base class disposes its lifetime manager in Dispose(true).
 * GetPainter hands the row's painting over to Draw as a deferred action. Draw paints a bottom
 * separator and then nine clipped text columns at fixed x offsets. Setting CellView also assigns
 * the row's background colours for each control state.
 */
using System;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public class IntervalListItemController : ListItemController<Client.Desktop.ItemViewModel<IntervalModel>>
	{
		public IntervalListItemController(Client.Desktop.ItemViewModel<IntervalModel> viewModel) : base(viewModel)
		{
			// The target properties are plain auto-properties with no change notification. Draw
			// reads them only when a painter runs, so a bound update does not repaint the row by
			// itself.
			this.OneWayBind(ViewModel, vm => vm.Model.Name, v => v.IntervalName)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.Duration, v => v.Time)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.NormalizedPower, v => v.NP)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.Power, v => v.Power)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.TargetPower, v => v.Target)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.HeartRate, v => v.Heart)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.Cadence, v => v.Cadence)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.Kj, v => v.Kj)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Model.Tss, v => v.Tss)
				.RegisterWith(this);
		}

		public override PaintableListCellView CellView
		{
			get
			{
				return base.CellView;
			}
			set
			{
				// The base setter keeps only a weak reference and calls OnCellViewSet when the
				// value is not null. A null value clears that reference and skips the colouring
				// below.
				base.CellView = value;

				if (value == null)
					return;

				value.SetBackgroundColor(Colors.IntervalsBackground, ControlState.Normal);
				// The Selected and MouseOver states share the hover colour, so a selected row
				// looks the same as a hovered one.
				value.SetBackgroundColor(Colors.IntervalsHover, ControlState.Selected);
				value.SetBackgroundColor(Colors.IntervalsHover, ControlState.MouseOver);
			}
		}

		public string IntervalName { get; set; }

		public string Time { get; set; }

		public string NP { get; set; }

		public string Power { get; set; }

		public string Target { get; set; }

		public string Heart { get; set; }

		public string Cadence { get; set; }

		public string Kj { get; set; }

		public string Tss { get; set; }

		/// <summary>
		/// Returns a closure that captures size and controlState, so nothing is drawn until the
		/// caller invokes it.
		/// </summary>
		public override Action GetPainter(CoreGraphics.CGSize size, ControlState controlState = ControlState.Normal)
		{
			return () => Draw(size, controlState);
		}

		void Draw(CoreGraphics.CGSize size, ControlState state)
		{
			// The context comes from the current graphics context, so the returned painter must
			// run while a drawing context is active.
			var context = PaintCode.Base.UIGraphics.GetCurrentContext();

			// The separator runs along the last pixel row: at a height of 48 it is drawn at y =
			// 47, across the full width.
			Shapes.DrawHorizontalLine(new CoreGraphics.CGPoint(0, size.Height - 1), Colors.GreyLight, size.Width);

			// All columns share one style. TruncatingTail cuts overflowing text at its end instead
			// of wrapping it onto a second line.
			var attr = new PaintCode.Base.UIStringAttributes
			{
				Font = PaintCode.Base.UIFont.FromName("SFUIDisplay-Regular", 16),
				ForegroundColor = Colors.Grey,
				LineBreakMode = AppKit.NSLineBreakMode.TruncatingTail
			};

			// Each column starts where the previous one ends: 3+130=133, 133+85=218, 218+63=281,
			// 281+78=359, 359+75=434, 434+87=521, 521+71=592, 592+78=670. The last column
			// therefore ends at x = 748, and every column is 24 high at y = 12.
			var rect = new CoreGraphics.CGRect(3, 12, 130, 24);

			// Clips intersect with each other, so the clip must be popped after each column.
			// Without RestoreState, the next rect would be clipped against this one, and the
			// columns to its right would draw nothing.
			context.SaveState();
			context.ClipToRect(rect);
			// A property that is still null is drawn as an empty string instead of throwing.
			new NSString(IntervalName ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(133, 12, 85, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Time ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(218, 12, 63, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(NP ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(281, 12, 78, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Power ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(359, 12, 75, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Target ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(434, 12, 87, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Heart ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(521, 12, 71, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Cadence ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(592, 12, 78, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Kj ?? "")
				.DrawString(rect, attr);
			context.RestoreState();

			rect = new CoreGraphics.CGRect(670, 12, 78, 24);

			context.SaveState();
			context.ClipToRect(rect);
			new NSString(Tss ?? "")
				.DrawString(rect, attr);
			context.RestoreState();
		}
	}
}
