/*
 * Draws a phase divider: a horizontal rule broken by a phase icon, a bold title and an optional
 * rider-type label. Three 3-point bars fill the gaps between the left edge and the icon, the title
 * and the rider type, and the rider type and the right edge. The bars share one colour through
 * BorderColor, which SpecialtyType sets. The icon is redrawn from the IsBase, IsBuild and
 * IsSpecialty flags, and IsArchive hides it. Showing or hiding the rider type swaps a zero-width
 * constraint and the bars' 3-point gaps, so the two right-hand bars meet when there is no label.
 */
using System;
using System.Linq;
using AppKit;
using CoreGraphics;
using JetBrains.Annotations;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac.ViewElements
{
	public sealed class PlanPhaseHeader : View
	{
		private const float IconHeight = 24.0f;

		#region Fields

		private readonly View _icon;
		private readonly NSColor _fillColor;
		private readonly NSColor _strokeColor;

		private readonly View _hr1 = new View
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		private readonly View _hr2 = new View
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		private readonly View _hr3 = new View
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		private readonly TextBlock _riderType = new TextBlock
		{
			Hidden = true,
			TextColor = Colors.GreyMedium,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		private readonly TextBlock _title = new TextBlock
		{
			FontFamily = "SFUIDisplay-Bold",
			FontSize = 12.0f,
			TextColor = Colors.GreyMedium,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		private NSLayoutConstraint _hr2RightConstraint;
		private NSLayoutConstraint _hr3LeftConstraint;
		private NSLayoutConstraint _riderTypeWidthConstraint;
		private bool _isArchive;
		private bool _isBase;
		private bool _isBuild;
		private bool _isSpecialty;
		private PlanCategorySpecialty _specialtyType;

		#endregion
		#region .ctor

		public PlanPhaseHeader(bool useLightColorScheme = true)
		{
			// The light scheme uses Grey for both the icon stroke and the fill; the other scheme
			// draws a GreyMedium outline with a GreyLighter fill.
			_strokeColor = useLightColorScheme ? Colors.Grey : Colors.GreyMedium;
			_fillColor = useLightColorScheme ? Colors.Grey : Colors.GreyLighter;
			BorderColor = Colors.GreyLight;

			AddSubview(_hr1);
			AddSubview(_hr2);
			AddSubview(_hr3);
			// The icon is pinned to this view's top and bottom at 24 points high, with its width
			// equal to its height, so it sets the header's height. Its left inset is 60 in the
			// light scheme and 47 otherwise.
			AddSubview(_icon = new PaintedView(DrawIcon) { TranslatesAutoresizingMaskIntoConstraints = false });
			AddSubview(_title);
			AddSubview(_riderType);

			// hr 1
			this.AddConstraints(
				_hr1.WithSameLeft(this),
				_hr1.WithSameCenterY(this),
				_hr1.Height().EqualTo(3),
				_hr1.ToLeftOf(_icon, 3)
			);

			// icon
			this.AddConstraints(
				_icon.AtLeftOf(this, useLightColorScheme ? 60 : 47),
				_icon.WithSameTop(this),
				_icon.WithSameBottom(this),
				_icon.Width().EqualTo(0).HeightOf(_icon),
				_icon.Height().EqualTo(IconHeight)
			);

			// title
			this.AddConstraints(
				_title.ToRightOf(_icon, 3),
				_title.WithSameCenterY(this).Minus(2)
			);

			// hr 2
			this.AddConstraints(
				_hr2.ToRightOf(_title, 3),
				_hr2.WithSameCenterY(this),
				_hr2.WithSameHeight(_hr1)
			);
			// Kept so RiderType can change this gap: 0 while the label is hidden, and -3 (3 points
			// left of the label) while it is shown.
			AddConstraint(_hr2RightConstraint = _hr2.ToLeftOf(_riderType, 0).ToLayoutConstraints().Single());

			// rider type
			this.AddConstraints(
				_riderType.Left().GreaterThanOrEqualTo(0).RightOf(_title).Plus(3),
				_riderType.WithSameCenterY(_title),
				_riderType.AtRightOf(this, useLightColorScheme ? 24 : 47)
			);
			// Installed from the start because the label starts hidden, which collapses it to zero
			// width. RiderType removes it when text appears and adds it back when the text becomes
			// blank.
			AddConstraint(_riderTypeWidthConstraint = _riderType.Width().EqualTo(0).ToLayoutConstraints().Single());

			// hr 3
			this.AddConstraints(
				_hr3.WithSameCenterY(this),
				_hr3.WithSameRight(this),
				_hr3.WithSameHeight(_hr1)
			);
			AddConstraint(_hr3LeftConstraint = _hr3.ToRightOf(_riderType, 0).ToLayoutConstraints().Single());
		}

		#endregion

		#region Methods

		public NSColor BorderColor
		{
			get { return _hr1.BackgroundColor; }
			set { _hr2.BackgroundColor = _hr3.BackgroundColor = _hr1.BackgroundColor = value; }
		}

		private void DrawIcon(CGRect rect)
		{
			// The flags are checked in this order, so Base wins over Build and Build wins over
			// Specialty when several are set; with none set, nothing is drawn.
			if (IsBase)
				Icons.DrawPhaseOneIcon(0.24f, _strokeColor, _fillColor);

			else if (IsBuild)
				Icons.DrawPhaseTwoIcon(0.24f, _strokeColor, _fillColor);

			else if (IsSpecialty)
				Icons.DrawPhaseThreeIcon(0.24f, _strokeColor, _fillColor);
		}

		public string RiderType
		{
			get { return _riderType.StringValue; }
			set
			{
				var hidden = _riderType.Hidden;
				// Stores the text and hides the label when the text is null, empty or whitespace,
				// then compares with the previous hidden state. The layout below is touched only
				// when visibility flips; for example, changing "A" to "B" just updates the text.
				if (hidden == (_riderType.Hidden = string.IsNullOrWhiteSpace(_riderType.StringValue = value)))
					return;

				if (_riderType.Hidden)
				{
					_hr2RightConstraint.Constant = _hr3LeftConstraint.Constant = 0;
					AddConstraint(_riderTypeWidthConstraint);
				}
				else
				{
					_hr2RightConstraint.Constant = -(_hr3LeftConstraint.Constant = 3);
					RemoveConstraint(_riderTypeWidthConstraint);
				}

				NeedsLayout = true;
			}
		}

		public string Title
		{
			get { return _title.StringValue; }
			set { _title.StringValue = value; }
		}

		public bool IsArchive
		{
			get { return _isArchive; }
			set
			{
				if (_isArchive == value)
					return;

				_isArchive = value;
				// Any change to IsArchive, in either direction, hides the icon, while any change
				// to one of the three phase flags shows it. The last of these setters to change
				// its flag therefore decides whether the icon is visible.
				_icon.Hidden = true;
				_icon.NeedsDisplay = NeedsDisplay = true;
			}
		}

		public bool IsBase
		{
			get { return _isBase; }
			set
			{
				if (_isBase == value)
					return;

				_isBase = value;
				_icon.Hidden = false;
				_icon.NeedsDisplay = NeedsDisplay = true;
			}
		}

		public bool IsBuild
		{
			get { return _isBuild; }
			set
			{
				if (_isBuild == value)
					return;

				_isBuild = value;
				_icon.Hidden = false;
				_icon.NeedsDisplay = NeedsDisplay = true;
			}
		}

		public bool IsSpecialty
		{
			get { return _isSpecialty; }
			set
			{
				if (_isSpecialty == value)
					return;

				_isSpecialty = value;
				_icon.Hidden = false;
				_icon.NeedsDisplay = NeedsDisplay = true;
			}
		}

		public PlanCategorySpecialty SpecialtyType
		{
			get { return _specialtyType; }
			set
			{
				// Any other specialty value falls back to CharcoalLight for all three bars.
				switch (_specialtyType = value)
				{
					case PlanCategorySpecialty.RoadRacer:
						BorderColor = Colors.RoadRacer;
						break;

					case PlanCategorySpecialty.Triathlete:
						BorderColor = Colors.Triathlete;
						break;

					case PlanCategorySpecialty.OffRoad:
						BorderColor = Colors.OffRoad;
						break;

					case PlanCategorySpecialty.Enthusiast:
						BorderColor = Colors.Enthusiast;
						break;

					default:
						BorderColor = Colors.CharcoalLight;
						break;
				}

				NeedsDisplay = true;
			}
		}

		#endregion
	}
}
