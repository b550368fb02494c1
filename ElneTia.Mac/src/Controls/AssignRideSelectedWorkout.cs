/*
 * Paints a selected-workout panel with name and ridden-on text blocks and republishes clear-button
 * activation as the ClearPressed stream.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using CoreGraphics;
using AppKit;
using Foundation;

using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
	public class AssignRideSelectedWorkout: PaintedView
    {
        private readonly ClearInputButton _clearButton;
        private readonly Subject<Unit> _clearPressed;

		public IObservable<Unit> ClearPressed => _clearPressed;

        public TextBlock Name { get; }

        public TextBlock RiddenOn { get; }

		/// <summary>
		/// Changing visibility also marks the clear button for redraw.
		/// </summary>
		public override bool Hidden
		{
			get => base.Hidden;
            set
            {
                base.Hidden = value;

                _clearButton.NeedsDisplay = true;
            }
		}

        /// <summary>
        /// Matches the Activated event handler signature; each call pushes one unit to ClearPressed
        /// subscribers.
        /// </summary>
        private void OnClearButtonActivated(object s, EventArgs e)
        {
            _clearPressed.OnNext(Unit.Default);
        }
    }
}
