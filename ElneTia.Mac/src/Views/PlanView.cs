/*
 * Builds the Mac views for a training-plan screen and two related panels. PlanView stacks a header
 * (plan name, volume, an "Add to Calendar" button, a phase bar and a stats row) above a scrolling
 * area holding a description and a calendar. A thin gradient shadow under the header appears only
 * while that area reports it is scrolled. PlanSpecialtiesView places fixed-size specialty tiles in
 * a wrapping grid from its Layout override, and each tile's top stripe is coloured by its
 * specialty. NotificationThresholdsView shows the current and a new FTP value above Accept, Ignore
 * and Discard buttons, and Discard can be removed and re-added.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using AppKit;

using CoreGraphics;

using Cirrious.FluentLayouts.Touch;

using ReactiveUI;

using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

using static ElneTia.Mac.ViewElements.Shapes;

namespace ElneTia.Mac.Views
{
	public class PlanView : View, IModalView
	{
		public PlanViewHeader Header { get; } = new PlanViewHeader { TranslatesAutoresizingMaskIntoConstraints = false };
		public PlanViewContent Content { get; } = new PlanViewContent { TranslatesAutoresizingMaskIntoConstraints = false };

		public Subject<bool> Shown { get; } = new Subject<bool>();

		/// <summary>
		/// Shared by PlanView's content and the nested header's PlanName and Stats, so header text
		/// and the scrolling column start 60 points from the left together.
		/// </summary>
		private const float LeftMargin = 60;

		public PlanView()
		{
			// Starts hidden and is only revealed by the Scrolled subscription below, so an
			// unscrolled plan shows no shadow.
			var dropShadow =
				new PaintedView(rect => Shapes.DrawVerticalGradient(rect, Colors.GreyLighter))
				{
					Hidden = true,
					TranslatesAutoresizingMaskIntoConstraints = false
				};
			// The subscription is passed to RegisterWith(this) rather than kept in a field.
			Content.Scrolled.Subscribe(isScrolled =>
				{
					dropShadow.Hidden = !isScrolled;
				})
				.RegisterWith(this);

			AddSubview(Header);
			AddSubview(Content);
			// Added last so it sits above Content and overlaps the top 10 points of the scroll
			// area instead of pushing it down.
			AddSubview(dropShadow);

			AddConstraints(Header.WithSameLeft(this), Header.WithSameTop(this), Header.WithSameRight(this));
			// Content is inset 60 on the left and 20 on the right, while the header and shadow
			// span the full width.
			AddConstraints(
				Content.AtLeftOf(this, LeftMargin),
				Content.Below(Header),
				Content.AtRightOf(this, 20),
				Content.WithSameBottom(this));
			AddConstraints(
				dropShadow.WithSameLeft(this),
				dropShadow.Below(Header),
				dropShadow.WithSameRight(this),
				dropShadow.Height().EqualTo(10)
				);
		}

		public nfloat ModalWidth => 955;

		#region Header

		/// <summary>
		/// Its height is not fixed: PlanName sits 30 from the top, the Bar 45 below it, then Stats
		/// 18 below the Bar, and Stats is pinned 18 from the bottom. This closes the vertical
		/// chain, so the header grows to fit its contents.
		/// </summary>
		public class PlanViewHeader : View
		{
			public TextBlock PlanName { get; } = new TextBlock
			{
				FontFamily = "BebasNeueBold",
				FontSize = 48,
				TextColor = Colors.Charcoal,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public TextBlock PlanVolume { get; } = new TextBlock
			{
				FontSize = 18,
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public NSButton StartButton { get; } = new PopoutButton { Title = "Add to Calendar", TranslatesAutoresizingMaskIntoConstraints = false };
			public PlanViewStats Stats { get; } = new PlanViewStats { TranslatesAutoresizingMaskIntoConstraints = false };

			public PlanPhaseHeader Bar { get; } = new PlanPhaseHeader(true) { TranslatesAutoresizingMaskIntoConstraints = false };

			public PlanViewHeader()
			{
				AddSubview(PlanName);
				AddSubview(PlanVolume);
				AddSubview(StartButton);
				AddSubview(Stats);
				AddSubview(Bar);

				AddConstraints(
					PlanName.AtLeftOf(this, LeftMargin),
					PlanName.AtTopOf(this, 30));
				AddConstraints(
					PlanVolume.WithSameLeft(PlanName),
					PlanVolume.Below(PlanName));
				// The button shares PlanName's baseline and keeps the same 20-point right inset as
				// the content area.
				AddConstraints(
					StartButton.WithSameBaseline(PlanName),
					StartButton.AtRightOf(this, 20)
				);
				AddConstraints(
					Bar.WithSameLeft(this),
					Bar.Below(PlanName, 45),
					Bar.WithSameRight(this)
				);
				// The right edge is only bounded, so the stats row can be narrower than the header
				// without stretching its items.
				AddConstraints(
					Stats.AtLeftOf(this, LeftMargin),
					Stats.Below(Bar, 18),
					Stats.Right().LessThanOrEqualTo().RightOf(this),
					Stats.AtBottomOf(this, 18));
			}
		}

		#endregion

	}

	public class PlanViewStats : HorizontalStackView
	{
		public ViewElements.PlanCalendarStatLarge Weeks { get; } = new ViewElements.PlanCalendarStatLarge("WEEKS");
		public ViewElements.PlanCalendarStatLarge Tss { get; } = new ViewElements.PlanCalendarStatLarge("TSS/Wk");
		public ViewElements.PlanCalendarStatLarge Hours { get; } = new ViewElements.PlanCalendarStatLarge("HOURS/Wk");
		public ViewElements.PlanCalendarStatLarge Rides { get; } = new ViewElements.PlanCalendarStatLarge("RIDES/Wk");

		public PlanViewStats() : base(40f)
		{
			// The order passed here is the left-to-right order of the four stats.
			AddSubviews(Weeks, Tss, Hours, Rides);
		}
	}

	#region Content

	/// <summary>
	/// A scroll view whose document view wraps a vertical stack of the description above the
	/// calendar. Its height comes from that stack, which is what makes it scrollable.
	/// </summary>
	public class PlanViewContent : ScrollView
	{
		private readonly TextBlock _description = new TextBlock
		{
			TextColor = Colors.Grey,
			FontSize = 15,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public ViewElements.PlanCalendar Calendar { get; } = new ViewElements.PlanCalendar();

		public PlanViewContent() : base(false)
		{
			VerticalScroller = new ScrollBarLight();

			// Low horizontal compression resistance (50) lets the label be narrowed to the
			// available width and wrap, instead of widening the layout to fit one long line.
			_description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
			// A fixed preferred wrap width of 910 is set only when AppDelegate.IsYosemite is true.
			if (AppDelegate.IsYosemite)
			{
				_description.PreferredMaxLayoutWidth = 910;
			}

			var stackView = new VerticalStackView(29)
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			stackView.AddSubviews(
				_description,
				Calendar
			);
			var calendarDocumentView =
				new View
				{
					TranslatesAutoresizingMaskIntoConstraints = false
				};

			calendarDocumentView.AddSubview(stackView);
			// The stack sits 10 points from the top and 30 from the bottom, flush at the sides, so
			// the document view's height is the stack's height plus 40.
			calendarDocumentView.AddConstraints(
				stackView.WithSameLeft(calendarDocumentView),
				stackView.AtTopOf(calendarDocumentView, 10),
				stackView.AtRightOf(calendarDocumentView, 0),
				stackView.AtBottomOf(calendarDocumentView, 30));

			DocumentView = calendarDocumentView;

			// The document view is tied to the clip view's left, top and right but not its bottom.
			// Its width follows the visible area while its height is free to exceed it and scroll.
			this.AddConstraints(
				calendarDocumentView.WithSameLeft(ContentView),
				calendarDocumentView.WithSameTop(ContentView),
				calendarDocumentView.WithSameRight(ContentView));
		}

		public string Description
		{
			get
			{
				return _description.StringValue;
			}
			// A null value becomes an empty string, and the value is trimmed and stripped of HTML
			// through the ITextService fetched from AppDelegate.Accessor on each set. The getter
			// therefore returns the stripped text, not what was assigned.
			set
			{
				_description.StringValue = AppDelegate.Accessor.Get<ITextService>().StripHtml(value?.Trim() ?? "");
			}
		}
	}

	#endregion

	public class PlanSpecialtiesView : View
	{
		private const float HorizontalPadding = 44;
		public readonly NSButton CloseButton = new ClosePlanPhaseButton() { TranslatesAutoresizingMaskIntoConstraints = false };

		private readonly TextBlock _subTitle = new TextBlock
		{
			FontSize = 22,
			StringValue = "This 8-week phase varies completely by the type of rider you are. You'll train exclusively to meet the specific cycling demands to win your upcoming event.",
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		private readonly View _specialties = new View { TranslatesAutoresizingMaskIntoConstraints = false };

		public PlanSpecialtiesView()
		{
			_subTitle.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
				_subTitle.PreferredMaxLayoutWidth = 710;
			}

			var title =
				new TextBlock
				{
					FontFamily = "BebasNeueBold",
					FontSize = 48,
					StringValue = "SPECIALTY PHASE",
					TranslatesAutoresizingMaskIntoConstraints = false
				};

			AddSubview(title);
			AddSubview(_subTitle);
			AddSubview(_specialties);
			AddSubview(CloseButton);

			// The close button hugs the left edge, while the title, subtitle and tile area share a
			// 44-point inset on both sides.
			AddConstraints(
				CloseButton.WithSameLeft(this),
				CloseButton.AtTopOf(this, 41.5f)
			);

			AddConstraints(
				title.AtLeftOf(this, HorizontalPadding),
				title.AtTopOf(this, 30),
				title.AtRightOf(this, HorizontalPadding));
			AddConstraints(
				_subTitle.WithSameLeft(title),
				_subTitle.Below(title),
				_subTitle.WithSameRight(title));
			AddConstraints(
				_specialties.WithSameLeft(title),
				_specialties.Below(_subTitle, 20),
				_specialties.WithSameRight(title),
				_specialties.WithSameBottom(this));
		}

		/// <summary>
		/// Tiles are positioned by frame after constraint layout so that the tile area's final
		/// width is known. Each tile is 320x240 with 30-point gaps, and a tile wraps to a new row
		/// when it would cross the right edge. For example, at width 710 the first two tiles start
		/// at x 0 and 350. The third would start at 700 and end at 1020, so it moves to (0, 270).
		/// </summary>
		public override void Layout()
		{
			base.Layout();

			// With no tiles there is nothing to place.
			if (!_specialties.Subviews.Any())
			{
				return;
			}

			var width = _specialties.Bounds.Width;
			var origin = new CGPoint(0, 0);
			var size = new CGSize(320, 240);
			foreach (var view in _specialties.Subviews)
			{
				if (origin.X + size.Width > width)
				{
					origin = new CGPoint(0, origin.Y + size.Height + 30);
				}

				view.Frame = new CGRect(origin, size);
				origin.X += size.Width + 30;
			}
			_specialties.NeedsDisplay = true;
		}

		/// <summary>
		/// Afterwards Layout returns early until AddSpecialtyButton adds new tiles.
		/// </summary>
		public void ClearSpecialties()
		{
			foreach (var view in _specialties.Subviews)
			{
				view.RemoveFromSuperview();
			}
		}

		/// <summary>
		/// The caller fills in the returned tile's Name, SpecialtyDescription and SpecialtyType.
		/// Its position is assigned later by Layout, not here.
		/// </summary>
		public PlanCategoryDisplayView AddSpecialtyButton()
		{
			var button = new PlanCategoryDisplayView();
			_specialties.AddSubview(button);

			return button;
		}

		/// <summary>
		/// A fixed 320x240 tile whose two labels are placed by frame from IntrinsicContentSize.
		/// Name sits at (20, 30), 280 wide and 36 tall. The description starts at y 72 and fills
		/// the remaining 168 points.
		/// </summary>
		public class PlanCategoryDisplayView : Controls.Base.Button
		{
			public NSColor SpecialtyColor { get; private set; } = Colors.GreyLight;
			public TextBlock Name { get; } =
				new TextBlock
				{
					FontFamily = "SFUIDisplay-Bold",
					FontSize = 24,
				};

			public TextBlock SpecialtyDescription { get; } =
				new TextBlock
				{
					FontSize = 15,
					TextColor = Colors.GreyLight,
				};

			public PlanCategoryDisplayView() : base(false, false)
			{
				SpecialtyDescription.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

				Name.Frame = new CGRect(20, 30, IntrinsicContentSize.Width - 40, 36);
				SpecialtyDescription.Frame = new CGRect(20, 72, IntrinsicContentSize.Width - 40, IntrinsicContentSize.Height - 72);
				AddSubview(Name);
				AddSubview(SpecialtyDescription);

				// Normal and Pressed use the same background, so only hovering changes the look.
				// Every state draws the specialty-coloured stripe.
				SetPainter(_ => Draw(Colors.GridItemBackground), ControlState.Normal);
				SetPainter(_ => Draw(Colors.GridItemBackgroundHover), ControlState.MouseOver);
				SetPainter(_ => Draw(Colors.GridItemBackground), ControlState.Pressed);
			}

			public override CGSize IntrinsicContentSize => new CGSize(320, 240);

			public PlanCategorySpecialty SpecialtyType
			{
				get
				{
					return _specialtyType;
				}
				set
				{
					// Assigning the current value does nothing. Because the field starts at the
					// enum's default value, assigning that value first leaves the colour at
					// GreyLight.
					if (_specialtyType == value)
					{
						return;
					}
					_specialtyType = value;

					switch (value)
					{
						case PlanCategorySpecialty.RoadRacer:
							SpecialtyColor = Colors.RoadRacer;
							break;
						case PlanCategorySpecialty.Triathlete:
							SpecialtyColor = Colors.Triathlete;
							break;
						case PlanCategorySpecialty.OffRoadXc:
							SpecialtyColor = Colors.OffRoad;
							break;
						case PlanCategorySpecialty.Enthusiast:
							SpecialtyColor = Colors.Enthusiast;
							break;
						default:
							SpecialtyColor = Colors.GreyLight;
							break;
					}
					// Requests a repaint so the stripe picks up the new SpecialtyColor.
					NeedsDisplay = true;
				}
			}

			private PlanCategorySpecialty _specialtyType;

			private void Draw(NSColor backgroundColor)
			{
				DrawRectangle(Bounds, backgroundColor);
				// The stripe is 5 points thick, runs the full width and starts at the bounds
				// origin.
				DrawHorizontalLine(new CGPoint(0, 0), SpecialtyColor, Bounds.Width, 5);
			}
		}
	}

	public class NotificationThresholdsView : Controls.Base.View
	{
		public NSButton AcceptButton { get; } = new DefaultButton { Title = "Accept", };
		public NSButton IgnoreButton { get; } = new OutlinedButton(false, false) { Style = OutlineButtonStyle.Light, Title = "Ignore" };
		public NSButton DiscardButton { get; } = new OutlinedButton(false, false) { Style = OutlineButtonStyle.Red, Title = "Discard" }; 
		public TextBlock Title { get; } = new TextBlock
		{
			Alignment = NSTextAlignment.Center,
			FontFamily = "SFUIDisplay-Bold",
			FontSize = 24,
			TextColor = Colors.Grey,
		};

		public ThresholdUpdateView NewFtp { get; } = new ThresholdUpdateView { TranslatesAutoresizingMaskIntoConstraints = false };
		public ProfileLabel FtpErrorLabel { get; } = new ProfileLabel("FTP must between 1 - 1000") { TranslatesAutoresizingMaskIntoConstraints = false };

		private HorizontalStackView _buttons;
		/// <summary>
		/// Tracks whether DiscardButton is currently inside _buttons. It starts true because the
		/// constructor adds all three buttons.
		/// </summary>
		private bool _discardButtonVisible;

		public NotificationThresholdsView()
		{
			BackgroundColor = NSColor.White;

			var subTitle = new TextBlock
			{
				Alignment = NSTextAlignment.Center,
				FontSize = 18,
				StringValue = "Based on this ride, we think your FTP should be updated.",
				TextColor = Colors.Grey,
			};

			subTitle.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
				subTitle.PreferredMaxLayoutWidth = 340;
			}

			// The insets put 20 points above the button row.
			_buttons = new HorizontalStackView(20, false, new NSEdgeInsets(20, 0, 0, 0)) { TranslatesAutoresizingMaskIntoConstraints = false };
			_buttons.AddSubviews(AcceptButton, IgnoreButton, DiscardButton);

			_discardButtonVisible = true;

			var thresholdLayout = new NSView
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			thresholdLayout.AddSubview(NewFtp);
			thresholdLayout.AddConstraints(
				NewFtp.WithSameLeft(thresholdLayout),
				NewFtp.AtTopOf(thresholdLayout, 15),
				NewFtp.WithSameRight(thresholdLayout),
				NewFtp.WithSameBottom(thresholdLayout)
			);

			var stackView = new VerticalStackView(10, true)
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			stackView.AddSubviews(
				Title,
				subTitle,
				thresholdLayout,
				FtpErrorLabel,
				_buttons
			);

			AddSubview(stackView);
			// The stack is fixed at 340 wide with 30-point side margins, which makes the view 400
			// wide. This matches the subtitle's 340-point wrap width.
			AddConstraints(
				stackView.AtLeftOf(this, 30),
				stackView.AtTopOf(this, 40),
				stackView.AtRightOf(this, 30),
				stackView.AtBottomOf(this, 30),
				stackView.Width().EqualTo(340));

			AddConstraints(
				NewFtp.Width().EqualTo(114),
				NewFtp.Height().EqualTo(123));
		}

		/// <summary>
		/// Hiding removes only Discard, leaving Accept then Ignore. Showing rebuilds the row as
		/// Discard, Ignore, Accept, which is the reverse of the constructor's Accept, Ignore,
		/// Discard order. So a hide followed by a show changes the button order.
		/// </summary>
		public void SetDiscardButtonVisibility(bool visible)
		{
			if (_discardButtonVisible == visible)
			{
				return;
			}

			if (visible)
			{
				// Accept and Ignore are detached first so that re-adding all three places them
				// after Discard.
				AcceptButton.RemoveFromSuperview();
				IgnoreButton.RemoveFromSuperview();
				_buttons.AddSubviews(DiscardButton, IgnoreButton, AcceptButton);
			}
			else
			{
				DiscardButton.RemoveFromSuperview();
			}

			_discardButtonVisible = visible;
		}

		/// <summary>
		/// Two stacked panels inset 1 point over a GreyLighter background, so that background shows
		/// as a border and a divider. The top panel ends 0.5 above the vertical centre and the
		/// bottom one starts 1 point below it. At the 123-point height set by the parent, the
		/// centre is at 61.5, the top panel ends at 61 and the bottom panel begins at 62.
		/// </summary>
		public class ThresholdUpdateView : Controls.Base.View
		{
			/// <summary>
			/// The formatter limits entry to integers. Range checks such as the 1–1000 message in
			/// FtpErrorLabel are not applied here.
			/// </summary>
			public readonly TextInput NewValue = new TextInput
			{
				Formatter = new IntegersOnlyInputFormatter(),
				Alignment = NSTextAlignment.Center,
				InsertionPointColor = Colors.Grey,
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};
			private readonly TextBlock _currentValue = new TextBlock
			{
				FontSize = 18,
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public ThresholdUpdateView()
			{
				BackgroundColor = Colors.GreyLighter;

				var currentLabel =
					new TextBlock
					{
						FontFamily = "SFUIDisplay-Bold",
						FontSize = 12,
						StringValue = "CURRENT FTP",
						TextColor = Colors.GreyLight,
						TranslatesAutoresizingMaskIntoConstraints = false
					};

				var newLabel =
					new TextBlock
					{
						FontFamily = "SFUIDisplay-Bold",
						FontSize = 12,
						StringValue = "NEW FTP",
						TextColor = Colors.Grey,
						TranslatesAutoresizingMaskIntoConstraints = false
					};

				var currentContainer = new View { TranslatesAutoresizingMaskIntoConstraints = false };
				currentContainer.AddSubview(currentLabel);
				currentContainer.AddSubview(_currentValue);

				currentContainer.AddConstraints(
					currentLabel.WithSameCenterX(currentContainer),
					currentLabel.AtTopOf(currentContainer, 7)
				);

				currentContainer.AddConstraints(
					_currentValue.WithSameCenterX(currentContainer),
					_currentValue.Below(currentLabel)
				);

				var newContainer = new View { BackgroundColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
				newContainer.AddSubview(newLabel);
				newContainer.AddSubview(NewValue);

				newContainer.AddConstraints(
					newLabel.WithSameCenterX(newContainer),
					newLabel.AtTopOf(newContainer, 7)
				);

				newContainer.AddConstraints(
					NewValue.WithSameCenterX(newContainer),
					NewValue.Below(newLabel),
					NewValue.Width().EqualTo(46),
					NewValue.Height().EqualTo(30)
				);

				AddSubview(currentContainer);
				AddSubview(newContainer);

				AddConstraints(
					currentContainer.AtLeftOf(this, 1),
					currentContainer.AtTopOf(this, 1),
					currentContainer.AtRightOf(this, 1),
					currentContainer.Bottom().EqualTo(0).CenterYOf(this).Minus(0.5f)
				);

				AddConstraints(
					newContainer.AtLeftOf(this, 1),
					newContainer.Below(currentContainer, 1),
					newContainer.AtRightOf(this, 1),
					newContainer.AtBottomOf(this, 1)
				);
			}

			/// <summary>
			/// The getter parses the label's text with int.Parse, so it throws a FormatException if
			/// the label is empty or not numeric, for example before any value has been set.
			/// </summary>
			public int CurrentValue
			{
				get { return int.Parse(_currentValue.StringValue); }
				set { _currentValue.StringValue = value.ToString(); }
			}
		}
	}
}
