/*
 * Builds the training-plan intro screen: a title, a wrapping subtitle and a PhasesView row of
 * three PhaseButtons. Each PhaseButton stacks a 4-point top line, a square badge drawn by a
 * callback, a title, a subtitle and a description over a background that changes on hover. The
 * three buttons are public fields of PhasesView, which is exposed through Phases, so an owner can
 * reach them. When AppDelegate.IsYosemite is true, the text fields get a preferred max width.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;
using View = ElneTia.Mac.Controls.Base.View;

namespace ElneTia.Mac.Views
{
    public class PlanPhasesView : View
    {
	    /// <summary>
	    /// VerticalPadding sets the title's top inset and HorizontalPadding sets its side insets;
	    /// the subtitle and Phases take their left edge from the title, so changing these shifts
	    /// the whole column.
	    /// </summary>
	    private const float VerticalPadding = 26;
	    private const float HorizontalPadding = 44;

		readonly TextBlock _mainTitle = new TextBlock {
			FontFamily = "BebasNeueBold",
			FontSize = 48,
			StringValue = "TRAINING PLANS",
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		readonly TextBlock _subTitle = new TextBlock {
			FontSize = 22,
			TextColor = Colors.GreyLight,
			StringValue = "Training plans are structured into three phases, each with their own goal to help you get faster.",
			TranslatesAutoresizingMaskIntoConstraints = false
		};
	    /// <summary>
	    /// Each button is a third of the container width minus 20, with 30-point gaps between them,
	    /// so 3 × (W/3 − 20) + 2 × 30 = W and the row fills exactly. For W = 960, each button is
	    /// 300 wide.
	    /// </summary>
	    public class PhasesView : View
		{
            /// <summary>
            /// The badge callback ignores the rect it is given.
            /// </summary>
            public readonly Button BasePhase = new PhaseButton(_ => Icons.DrawPhaseOneIcon(), "BASE PHASE", "Step One", "Begin with the basics of periodized training. Learn primary cycling skills while building strength and endurance for a strong start to your training.") {
				TranslatesAutoresizingMaskIntoConstraints = false
			};
            public readonly Button BuildPhase = new PhaseButton(_ => Icons.DrawPhaseTwoIcon(), "BUILD PHASE", "Step Two", "Increase your training load according to specific performance goals. You'll raise your FTP with a combination of short, long and mixed power.") {
				TranslatesAutoresizingMaskIntoConstraints = false
			};
            public readonly Button SpecialtyPhase = new PhaseButton(_ => Icons.DrawPhaseThreeIcon(), "SPECIALTY PHASE", "Step Three", "Find your peak fitness. Fine-tune your training for your specific upcoming event through event-specific preparation based on your discipline.") {
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public PhasesView()
			{
				AddSubview(BasePhase);
				AddSubview(BuildPhase);
				AddSubview(SpecialtyPhase);

				this.AddConstraints(
					BasePhase.WithSameTop(this),
	                BasePhase.WithSameLeft(this),
                    BasePhase.WithRelativeWidth(this, 1.0f / 3).Minus(20),
	                BasePhase.WithSameBottom(this)
                );
                // BuildPhase takes its bottom from BasePhase and SpecialtyPhase from BuildPhase,
                // so all three end at the same bottom.
                this.AddConstraints(
	                BuildPhase.WithSameTop(this),
	                BuildPhase.ToRightOf(BasePhase, 30),
	                BuildPhase.WithSameWidth(BasePhase),
	                BuildPhase.WithSameBottom(BasePhase)
                );
                this.AddConstraints(
	                SpecialtyPhase.WithSameTop(this),
	                SpecialtyPhase.ToRightOf(BuildPhase, 30),
	                SpecialtyPhase.WithSameWidth(BasePhase),
	                SpecialtyPhase.WithSameRight(this),
	                SpecialtyPhase.WithSameBottom(BuildPhase)
                );
			}
		}

	    public PhasesView Phases { get; } = new PhasesView {
			TranslatesAutoresizingMaskIntoConstraints = false
		};
        
        public PlanPhasesView()
        {
			// A compression-resistance priority of 50 lets the layout squeeze the subtitle
			// horizontally rather than widen the view to fit the full text.
			_subTitle.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
                // Sets an initial max width of 710 (in case it is laid out with a width > 710, otherwise constrained to all elements after Layout pass) to fix NSTextField height issues
                _subTitle.PreferredMaxLayoutWidth = 710;
            }

            AddSubview(_mainTitle);
			AddSubview(_subTitle);
			AddSubview(Phases);

			this.AddConstraints(
				_mainTitle.AtLeftOf(this, HorizontalPadding),
				_mainTitle.AtTopOf(this, VerticalPadding),
				_mainTitle.AtRightOf(this, HorizontalPadding)
			);
			this.AddConstraints(
				_subTitle.WithSameLeft(_mainTitle),
				_subTitle.Below(_mainTitle),
				_subTitle.WithSameRight(_mainTitle)
			);
			// Phases is capped at 960 wide, while its right inset has low priority
			// (DragThatCannotResizeWindow) so the cap wins. For a 1200-wide view, 1200 − 88 = 1112
			// exceeds 960, so the row stays 960 and leaves space on the right. Its bottom may not
			// pass this view's bottom.
			this.AddConstraints(
				Phases.WithSameLeft(_mainTitle),
                Phases.Below(_subTitle, 60),
				Phases.Width().LessThanOrEqualTo(960),
				Phases.AtRightOf(this, HorizontalPadding).SetPriority(NSLayoutPriority.DragThatCannotResizeWindow),
				Phases.Bottom().LessThanOrEqualTo(0).BottomOf(this)
			);
		}

        /// <summary>
        /// Only forwards the native handle to the base; none of the subviews or constraints built
        /// by the parameterless constructor are created here.
        /// </summary>
        public PlanPhasesView(IntPtr ptr) : base(ptr)
        { }

        class PhaseButton : Button
        {
            /// <summary>
            /// Assigned once in the constructor after the painted views are created and added.
            /// </summary>
            readonly View _border;
            readonly View _numberBadge;
            readonly TextBlock _title = new TextBlock {
                Alignment = NSTextAlignment.Center,
                FontSize = 22,
                FontFamily = "SFUIDisplay-Bold",
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            readonly TextBlock _subtitle = new TextBlock {
                Alignment = NSTextAlignment.Center,
                TextColor = Colors.GreyLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            readonly TextBlock _description = new TextBlock {
                TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
            };

            public PhaseButton(Action<CGRect> paintBadge, string title, string subtitle, string description)
                : base(false, false)
            {
                // Low priority on all three text fields lets the button's width constraints
                // compress them instead of the text forcing the button wider.
                _title.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
                _subtitle.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
                _description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

                _title.StringValue = title;
                _subtitle.StringValue = subtitle;
                _description.StringValue = description;
                if (AppDelegate.IsYosemite)
                {
					// Sets an initial max width of 180 (in case it is laid out with a width > 180, otherwise constrained in Constraints block) to fix
					// the height of descriptions.
					_description.PreferredMaxLayoutWidth = 180;
                }
				
                // Draws a 4-point line across the full width, matching the 4-point height
                // constraint below.
                var border = new PaintedView(r => Shapes.DrawHorizontalLine(new CGPoint(0, 0), Colors.GreyLight, r.Width, 4))
                {
                    TranslatesAutoresizingMaskIntoConstraints = false
                };
                AddSubview(border);
                _border = border;

                var numberBadge = new PaintedView(paintBadge)
                {
                    TranslatesAutoresizingMaskIntoConstraints = false
                };
                AddSubview(numberBadge);
                _numberBadge = numberBadge;

				AddSubview(_title);
                AddSubview(_subtitle);
                AddSubview(_description);

                this.AddConstraints(
                    _border.WithSameLeft(this),
                    _border.WithSameTop(this),
                    _border.WithSameRight(this),
                    _border.Height().EqualTo(4)
                );

                // The height equals 0 plus the badge's own width, so the badge is a 100 × 100
                // square, 46 points below the border.
                this.AddConstraints(
                    _numberBadge.WithSameCenterX(this),
                    _numberBadge.Below(_border, 46),
                    _numberBadge.Width().EqualTo(100),
                    _numberBadge.Height().EqualTo(0).WidthOf(_numberBadge)
                );

                // The title width tracks the button width minus 40; a 300-wide button gives a
                // 260-wide title.
                this.AddConstraints(
                    _title.WithSameCenterX(this),
                    _title.Below(_numberBadge, 6),
                    _title.Width().EqualTo(0).WidthOf(this).Minus(40)
                );

                this.AddConstraints(
                    _subtitle.WithSameCenterX(this),
                    _subtitle.Below(_title)
                );

                // The description's top is at least 60 below the subtitle rather than exactly 60,
                // so the gap can grow when the button is stretched taller; its sides and bottom
                // keep a 20-point inset.
                this.AddConstraints(
                    _description.AtLeftOf(this, 20),
					_description.Top().GreaterThanOrEqualTo(0).BottomOf(_subtitle).Plus(60),
                    _description.AtRightOf(this, 20),
                    _description.AtBottomOf(this, 20)
                );

                // Normal and Pressed paint the same background; only MouseOver switches to the
                // hover color.
                SetPainter(r => Draw(r), ControlState.Normal);
                SetPainter(r => Draw(r, true), ControlState.MouseOver);
                SetPainter(r => Draw(r), ControlState.Pressed);
            }

            /// <summary>
            /// Fills the whole bounds, choosing GridItemBackgroundHover when hover is true.
            /// </summary>
            static void Draw(CGRect bounds, bool hover = false)
            {
                Shapes.DrawRectangle(bounds, hover ? Colors.GridItemBackgroundHover : Colors.GridItemBackground);
            }
        }
    }
}
