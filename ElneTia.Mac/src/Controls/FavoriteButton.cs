/*
 * A star toggle whose Checked property is another view of the control state. Setting Checked
 * switches between Selected and Normal, and every ControlState change is re-announced as a Checked
 * change. The star is a grey outline when idle, a yellow outline on hover or press, and filled
 * yellow when selected.
 */
using AppKit;
using CoreGraphics;
using Splat;
using ElneTia.Client.Services;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    // ReSharper disable once InconsistentNaming
    public class FavoriteButton : Button
    {
        public FavoriteButton () : base (true, true)
        {
            SetPainter (r => Draw (r, ControlState.Normal), ControlState.Normal);
            SetPainter (r => Draw (r, ControlState.MouseOver), ControlState.MouseOver);
            SetPainter (r => Draw (r, ControlState.Pressed), ControlState.Pressed);
            SetPainter (r => Draw (r, ControlState.Selected), ControlState.Selected);

            // Raise PropertyChanged("Checked") whenever the control state changes, independently of whether
            // the state was set via Selected or SetState
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof (ControlState))
                    OnPropertyChanged ("Checked");
            };
        }

        public override CGSize IntrinsicContentSize => new CGSize (20f, 20f);

        public bool Checked
        {
            get => Selected;
            // Reads Selected but writes ControlState, so true selects the button and false returns
            // it to Normal.
            set => ControlState = value ? ControlState.Selected : ControlState.Normal;
        }


        /// <summary>
        /// The state passed in comes from the painter it was registered with, so each state picks
        /// its own star style without querying the button.
        /// </summary>
        protected static void Draw (CGRect bounds, ControlState state)
        {
            if (state == ControlState.Selected)
                Icons.DrawStarFilled (bounds, Colors.FavoriteYellow);
            else if (state == ControlState.MouseOver || state == ControlState.Pressed)
                Icons.DrawStar (bounds, Colors.FavoriteYellow);
            else
                Icons.DrawStar (bounds, Colors.Grey);
        }
    }
}
