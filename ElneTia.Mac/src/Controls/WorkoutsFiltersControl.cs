/*
 * Filter button that opens a filter panel inside an overlay covering the window. The first
 * activation inserts the overlay behind the other subviews of the window's content view and pins
 * the panel under the button. After that, opening and closing only flip the overlay's Hidden flag.
 * The button's state follows both the overlay's visibility and the view model's IsFiltering, the
 * label shows CountFormatted, and the panel's close button hides the overlay. Leaving the window
 * removes the overlay, so the next activation adds it again.
 */
using System;
using AppKit;
using CoreGraphics;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;
using Memory = ElneTia.Client.Memory;
using ElneTia.Extensions;
using ElneTia.Mac.Extensions;
using System.Reactive.Linq;

namespace ElneTia.Mac.Controls
{
	public class WorkoutsFiltersControl : ElneTia.Mac.Controls.Base.Button
	{
		private bool _isOverlayInWindow = false;
		private readonly OverlayView _overlayView = new OverlayView(false) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false};
		private readonly FiltersControlPanel _controlPanel = new FiltersControlPanel { TranslatesAutoresizingMaskIntoConstraints = false, WantsLayer = true};
		private readonly TextBlock _workoutCount =new TextBlock {
			TextColor = Colors.GreyLighter,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public WorkoutsFiltersControl() : base(false, false)
		{
			// show/hide control panel overlay based on activation, synchronize with control state of this button

			Activated += (s, e) => OnActivated();
			// This subscription and the IsFiltering one both set ControlState, so whichever fires
			// last decides it.
			_overlayView.HiddenChanged.Subscribe(hidden => ControlState = hidden ? ControlState.Normal : ControlState.Selected);
			_overlayView.AddSubview(_controlPanel);

			AddSubview(_workoutCount);
			// The count label is centred vertically and shifted 8 points right of the button's
			// horizontal centre.
			this.AddConstraints(
				_workoutCount.WithSameCenterX(this).Plus(8),
				_workoutCount.WithSameCenterY(this)
				);

			// set button painter

			SetPainter(r => Draw(ControlState.Normal), ControlState.Normal);
			SetPainter(r => Draw(ControlState.Selected), ControlState.Selected);
			SetPainter(r => Draw(ControlState.Pressed), ControlState.Pressed);
			SetPainter(r => Draw(ControlState.MouseOver), ControlState.MouseOver);

			// synchronize control state with view model
			this.WhenAnyValue(v => v.ViewModel.IsFiltering)
				.Subscribe(f => ControlState = f ? ControlState.Selected : ControlState.Normal)
				.RegisterWith(this);

			this.WhenAnyValue(v => v.ViewModel.CountFormatted)
				.Subscribe(c => _workoutCount.StringValue = c)
				.RegisterWith(this);

			// close panel when the close button is pressed

			Observable.FromEventPattern(
					h => _controlPanel.Header.CloseButton.Activated += h,
					h => _controlPanel.Header.CloseButton.Activated -= h)
				.Subscribe(_ => Close())
				.RegisterWith(this);
		}

		private void OnActivated()
		{
			if (!_isOverlayInWindow)
			{
				// The overlay is added hidden and shown only at the end, once its constraints are
				// in place.
				_overlayView.Hidden = true;
				var view = Window.ContentView;
				view.AddSubview(_overlayView, NSWindowOrderingMode.Below, null);
				view.AddConstraints(_overlayView.SameAs(view));
				// The panel's top and right match the button, its width is fixed at 400, and its
				// bottom is tied to the content view's bottom with an offset of 30.
				view.AddConstraints(
					_controlPanel.AtTopOf(this),
					_controlPanel.WithSameRight(this),
					_controlPanel.Width().EqualTo(400),
					_controlPanel.AtBottomOf(view, 30)
					);
				_isOverlayInWindow = true;
			}
			_overlayView.Hidden = false;
		}

		public override void ViewDidMoveToWindow()
		{
			base.ViewDidMoveToWindow();

			// remove window overlay if this button is showing not while main window
			if (Window?.ContentView == null && _isOverlayInWindow)
			{
				_overlayView.RemoveFromSuperview();
				// Clearing the flag makes the next OnActivated re-add the overlay and its
				// constraints in the new window.
				_isOverlayInWindow = false;
			}
		}

		/// <summary>
		/// Both view models are fetched from AppDelegate.Accessor on every access; neither is kept
		/// in a field.
		/// </summary>
		private FiltersViewModel ViewModel => AppDelegate.Accessor.Get<FiltersViewModel>();
		private WorkoutsViewModel WorkoutsViewModel => AppDelegate.Accessor.Get<WorkoutsViewModel>();

		private void Close()
		{
			_overlayView.Hidden = true;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				// The panel lives inside the overlay rather than in this view, so it is disposed
				// here directly.
				_controlPanel.Dispose();
			}
		}

		private void Draw(ControlState state)
		{
			// The fill starts 3 points in from the left. It is blue for mouse over, pressed or
			// selected, and CharcoalLight otherwise.
			Shapes.DrawRectangle(new CGPoint(3, 0), new CGSize(Bounds.Width - 3, Bounds.Height),
				state == ControlState.MouseOver || state == ControlState.Pressed ||
				state == ControlState.Selected
					? Colors.Blue
					: Colors.CharcoalLight);
			Icons.DrawFilter(Colors.White, new CGPoint(8, 5));
		}

		public override void MouseDown(NSEvent theEvent)
		{
			base.MouseDown(theEvent);
			TogglePanelOpenClosed();
		}

		public void TogglePanelOpenClosed(bool forceClose = false)
		{
			// This method only flips Hidden. forceClose blocks opening but not closing, and
			// nothing shows in the window until OnActivated has inserted the overlay.
			if (!_overlayView.Hidden)
			{
				Close();
			}
			else
			{
				if (!forceClose)
				{
					_overlayView.Hidden = false;
				}
			}
		}
	}
}
