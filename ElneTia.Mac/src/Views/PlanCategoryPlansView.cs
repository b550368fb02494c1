/*
 * Builds a scrolling view that shows a title, a close button and a vertical list of plan
 * categories, each split into a left column (duration, six attribute bars, rider text) and a right
 * column (description, a stack of volume groups, a grid of volume buttons). A caller fills it by
 * calling Content.AddCategory for each category, then setting each category's texts and calling
 * AddCategoryVolumeButtonGroup, CategoryVolumeGroup.AddButton or AddGridVolumeButton to add
 * buttons. PhaseContent keeps its categories in a vertical chain and moves one bottom constraint
 * to the newest one, so the scrolled document grows with each addition. Most placement uses
 * constraint helpers, but VolumeGroupButton places its labels with fixed frames. A drop shadow
 * under the title shows only while the scroll view reports that it is scrolled.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using ElneTia.Client;
using ElneTia.Client.Desktop;
using ElneTia.Extensions;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using AppKit;
using CoreGraphics;

namespace ElneTia.Mac.Views
{
	public class PlanCategoryPlansView : View
	{
		/// <summary>
		/// Insets the title and the scroll area from both sides of this view, and is also the gap
		/// between the two columns in PhaseCategory.
		/// </summary>
		private const float HorizontalPadding = 44;
		public readonly NSButton CloseButton = new ClosePlanPhaseButton { TranslatesAutoresizingMaskIntoConstraints = false };
		public readonly TextBlock MainTitle = new TextBlock
		{
			StringValue = "BASE PHASE",
			FontSize = 48f,
			FontFamily = "BebasNeueBold",
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		public readonly PhaseContent Content = new PhaseContent { TranslatesAutoresizingMaskIntoConstraints = false };
		public PlanCategoryPlansView()
		{
			// Starts hidden and is shown or hidden only by the Scrolled subscription at the end of
			// the constructor.
			var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black, null))
			{
				Hidden = true,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			var contentView = new ScrollView(false)
			{
				BackgroundColor = Colors.Charcoal,
				DocumentView = Content,
				VerticalScroller = new ScrollBarDark { SlotInsets = new NSEdgeInsets(1, 3, 20, 3) },
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// Content is pinned left, top and right but not bottom, so its width follows the
			// visible width while its height comes from its own chain of constraints and can
			// exceed the visible area to allow scrolling.
			contentView.AddConstraints(Content.WithSameLeft(contentView.ContentView),Content.WithSameTop(contentView.ContentView),Content.WithSameRight(contentView.ContentView));
			AddSubview(MainTitle);
			AddSubview(contentView);
			AddSubview(CloseButton);
			// Added last so it sits above the scroll area in the subview order and covers the top
			// of the scrolled content.
			AddSubview(dropShadow);
			AddConstraints(
				CloseButton.WithSameLeft(this),
				CloseButton.AtTopOf(this, 41.5f)
			);
			AddConstraints(
				MainTitle.AtTopOf(this, 30),
				MainTitle.AtLeftOf(this, HorizontalPadding),
				MainTitle.AtRightOf(this, HorizontalPadding),
				MainTitle.Height().EqualTo(60)
			);
			// The scroll area starts directly under the title's fixed 60-point height and runs to
			// this view's bottom.
			AddConstraints(
				contentView.Below(MainTitle, 0),
				contentView.AtLeftOf(this, HorizontalPadding),
				contentView.AtRightOf(this, HorizontalPadding),
				contentView.WithSameBottom(this)
			);
			// Spans the full width of this view, not the padded width, and overlaps the top 10
			// points of the scroll area.
			AddConstraints(
				dropShadow.WithSameLeft(this),
				dropShadow.AtTopOf(contentView, 0),
				dropShadow.WithSameRight(this),
				dropShadow.Height().EqualTo(10)
			);
			// DistinctUntilChanged means Hidden is only set when the scrolled state flips, not on
			// every scroll event; the subscription is handed to this view through RegisterWith.
			contentView.Scrolled.DistinctUntilChanged().Subscribe(isScrolled => { dropShadow.Hidden = !isScrolled; }).RegisterWith(this);
		}

		/// <summary>
		/// Lays out SubTitle and then each added category in a single vertical chain, with the last
		/// item tied to this view's bottom.
		/// </summary>
		public class PhaseContent : View
		{
			/// <summary>
			/// The one constraint tying the last item of the chain to this view's bottom; it starts
			/// on SubTitle and is moved to each new category.
			/// </summary>
			private NSLayoutConstraint _bottomConstraint;
			/// <summary>
			/// Last category added; null until the first AddCategory call decides whether the next
			/// category hangs below SubTitle or below it.
			/// </summary>
			private PhaseCategory _previous;

			public TextBlock SubTitle { get; } = new TextBlock
			{
				FontSize = 22f,
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public PhaseContent()
			{
				// Low horizontal compression resistance lets the subtitle shrink to the pinned
				// width and wrap, instead of pushing the content wider than the visible area.
				SubTitle.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
				// When AppDelegate.IsYosemite is set, a fixed wrapping width is given; otherwise
				// the label keeps its default.
				if (AppDelegate.IsYosemite)
				{
					SubTitle.PreferredMaxLayoutWidth = 710;
				}

				AddSubview(SubTitle);
				AddConstraints(
					SubTitle.AtTopOf(this),
					SubTitle.WithSameRight(this),
					SubTitle.WithSameLeft(this)
				);
				// The helper's result is reduced to its first NSLayoutConstraint and kept, so
				// AddCategory can remove it later.
				AddConstraint(_bottomConstraint = SubTitle.WithSameBottom(this).ToLayoutConstraints().First());
			}

			/// <summary>
			/// First call: the category goes 10 points below SubTitle and the bottom tie moves from
			/// SubTitle to it. Later calls: it goes flush below the previous category, whose top
			/// divider line separates them, and the bottom tie moves again. The new category is
			/// returned and becomes _previous.
			/// </summary>
			public PhaseCategory AddCategory()
			{
				var category = new PhaseCategory
				{
					TranslatesAutoresizingMaskIntoConstraints = false
				};
				AddSubview(category);
				if (_previous == null)
				{
					AddConstraints(category.Below(SubTitle, 10));
				}
				else
				{
					AddConstraints(category.Below(_previous, 0));
				}
				// The category ends 10 points short of the content's right edge.
				AddConstraints(
					category.WithSameLeft(this),
					category.AtRightOf(this, 10)
				);
				// The old bottom tie is removed before the new one is added; otherwise SubTitle or
				// an earlier category and the new category would both be required to end at this
				// view's bottom.
				if (_bottomConstraint != null)
				{
					RemoveConstraint(_bottomConstraint);
				}
				AddConstraint(_bottomConstraint = category.WithSameBottom(this).ToLayoutConstraints().First());

				return _previous = category;
			}
		}

		/// <summary>
		/// A 1-point divider on top, the title 29 points below it, then the left and right columns
		/// side by side under the title.
		/// </summary>
		public class PhaseCategory : View
		{
			public TextBlock CategoryTitle { get; } = new TextBlock
			{
				FontSize = 22f,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public CategoryLeftContent LeftContent { get; } = new CategoryLeftContent
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public CategoryRightContent RightContent { get; } = new CategoryRightContent
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public PhaseCategory()
			{
				var divider = new View
				{
					BackgroundColor = Colors.CharcoalLight,
					TranslatesAutoresizingMaskIntoConstraints = false
				};
				AddSubview(divider);
				AddSubview(CategoryTitle);
				AddSubview(LeftContent);
				AddSubview(RightContent);

				AddConstraints(
					divider.WithSameTop(this),
					divider.WithSameLeft(this),
					divider.WithSameRight(this),
					divider.Height().EqualTo(1));
				AddConstraints(
					CategoryTitle.Below(divider, 29),
					CategoryTitle.WithSameLeft(this),
					CategoryTitle.WithSameRight(this)
				);
				// Left column width is 0 plus 0.33 of the category width; a 900-point category
				// gives a 297-point column.
				AddConstraints(
					LeftContent.Below(CategoryTitle, 14),
					LeftContent.WithSameLeft(CategoryTitle),
					LeftContent.Width().EqualTo(0).WidthOf(this).WithMultiplier(0.33f));
				// The right column starts 44 points past the left column and ends at the title's
				// right edge; in a 900-point category it is 900 − 297 − 44 = 559 points wide.
				AddConstraints(
					RightContent.WithSameTop(LeftContent),
					RightContent.ToRightOf(LeftContent, HorizontalPadding),
					RightContent.WithSameRight(CategoryTitle));
				// Inequalities rather than equalities: the category must be tall enough to keep
				// both columns at least 29 points above its bottom, so the taller column sets that
				// minimum.
				AddConstraints(
					LeftContent.Bottom().LessThanOrEqualTo().BottomOf(this).Minus(29),
					RightContent.Bottom().LessThanOrEqualTo().BottomOf(this).Minus(29));
			}
		}

		/// <summary>
		/// Stacks a DURATION label with its value on the same baseline, the attribute graph 20
		/// points below, then the rider label and rider text, ending 4 points above the bottom.
		/// </summary>
		public class CategoryLeftContent : View
		{
			private readonly TextBlock _durationLabel = new TextBlock
			{
				StringValue = "DURATION",
				FontSize = 10f,
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			private readonly TextBlock _forRidersLabel = new TextBlock
			{
				StringValue = "FOR RIDERS WHO",
				FontSize = 10f,
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			private readonly TextBlock _forRiders = new TextBlock
			{
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public TextBlock Duration { get; } = new TextBlock
			{
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public CategoryAttributeGraph Graph { get; } = new CategoryAttributeGraph
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public CategoryLeftContent()
			{
				// Same shrink-and-wrap setup as SubTitle, with a 240-point wrapping width when the
				// flag is set.
				_forRiders.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
				if (AppDelegate.IsYosemite)
				{
					_forRiders.PreferredMaxLayoutWidth = 240;
				}

				AddSubview(_durationLabel);
				AddSubview(Duration);
				AddSubview(Graph);
				AddSubview(_forRidersLabel);
				AddSubview(_forRiders);
				AddConstraints(
					_durationLabel.AtTopOf(this, 4),
					_durationLabel.WithSameLeft(this)
				);
				AddConstraints(
					Duration.WithSameBaseline(_durationLabel),
					Duration.ToRightOf(_durationLabel, 4)
				);
				AddConstraints(
					Graph.Below(_durationLabel, 20),
					Graph.WithSameLeft(this),
					Graph.WithSameRight(this));
				AddConstraints(
					_forRidersLabel.Below(Graph, 18),
					_forRidersLabel.WithSameLeft(this));
				AddConstraints(
					_forRiders.Below(_forRidersLabel, 0),
					_forRiders.WithSameLeft(this),
					_forRiders.WithSameRight(this),
					_forRiders.AtBottomOf(this, 4));
			}

			/// <summary>
			/// The setter stores the text and hides only the "FOR RIDERS WHO" caption when the
			/// value is null, empty or whitespace; the assignment expression yields value, so that
			/// is what gets tested, e.g. "  " hides the caption.
			/// </summary>
			public string ForRiders
			{
				get { return _forRiders.StringValue; }
				set
				{
					_forRidersLabel.Hidden = string.IsNullOrWhiteSpace(_forRiders.StringValue = value);
				}
			}
		}

		/// <summary>
		/// Puts the description at the top, the volume-group stack 30 points below it, and the grid
		/// below the stack, with the grid pinned to the bottom.
		/// </summary>
		public class CategoryRightContent : View
		{
			private readonly TextBlock _description = new TextBlock
			{
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			private readonly GridFlowView _grid = new GridFlowView(180, 3, 20, 10) { TranslatesAutoresizingMaskIntoConstraints = false };
			private readonly VerticalStackView _stack = new VerticalStackView(20, false) { TranslatesAutoresizingMaskIntoConstraints = false };
			/// <summary>
			/// A zero-height constraint on the stack, so an empty stack collapses and the grid sits
			/// directly under the description's 30-point gap.
			/// </summary>
			private readonly NSLayoutConstraint _stackHeight;
			public CategoryRightContent()
			{
				_description.SetContentCompressionResistancePriority(50f, NSLayoutConstraintOrientation.Horizontal);
				if (AppDelegate.IsYosemite)
				{
					_description.PreferredMaxLayoutWidth = 430;
				}

				AddSubview(_description);
				AddSubview(_stack);
				AddSubview(_grid);
				AddConstraints(
					_description.WithSameLeft(this),
					_description.WithSameTop(this),
					_description.WithSameRight(this));
				AddConstraints(
					_stack.WithSameLeft(this),
					_stack.Below(_description, 30),
					_stack.WithSameRight(this));
				AddConstraints(
					_grid.WithSameLeft(this),
					_grid.Below(_stack, 0),
					_grid.WithSameRight(this),
					_grid.WithSameBottom(this));

				// Single() takes the one constraint the height helper produces, to be removed
				// later.
				AddConstraint(_stackHeight = _stack.Height().EqualTo(0).ToLayoutConstraints().Single());
			}

			public string Description
			{
				get { return _description.StringValue; }
				set { _description.StringValue = value; }
			}

			/// <summary>
			/// Creates a group for the given volume and appends it to the stack; the caller then
			/// fills it with AddButton. Removing _stackHeight lets the stack take its height from
			/// its groups once it has any.
			/// </summary>
			public CategoryVolumeGroup AddCategoryVolumeButtonGroup(VolumeIconVolume volume)
			{
				var group = new CategoryVolumeGroup { Volume = volume, TranslatesAutoresizingMaskIntoConstraints = false };
				_stack.AddSubview(group);
				RemoveConstraint(_stackHeight);
				return group;
			}

			/// <summary>
			/// Grid buttons are built with their volume icon shown, which PlanTitleString then sets
			/// from the title text.
			/// </summary>
			public VolumeGroupButton AddGridVolumeButton()
			{
				var group = new VolumeGroupButton(true);
				_grid.AddSubview(group);
				return group;
			}
		}

		/// <summary>
		/// Six fixed-height bars between two 1-point borders, so the height is fixed: 1 + 10 + 14 +
		/// 5 × (6 + 14) + 10 + 1 = 136 points.
		/// </summary>
		public class CategoryAttributeGraph : View
		{
			private readonly View _topBorder = new View
			{
				BackgroundColor = Colors.CharcoalLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			private readonly View _bottomBorder = new View
			{
				BackgroundColor = Colors.CharcoalLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			public AttributeBar Endurance { get; } = new AttributeBar("ENDURANCE") { TranslatesAutoresizingMaskIntoConstraints = false };
			public AttributeBar SustainedPower { get; } = new AttributeBar("SUSTAINED POWER") { TranslatesAutoresizingMaskIntoConstraints = false };
			public AttributeBar Threshold { get; } = new AttributeBar("THRESHOLD") { TranslatesAutoresizingMaskIntoConstraints = false };
			public AttributeBar Vo2Max { get; } = new AttributeBar("VO2 MAX") { TranslatesAutoresizingMaskIntoConstraints = false };
			public AttributeBar HighPower { get; } = new AttributeBar("HIGH POWER") { TranslatesAutoresizingMaskIntoConstraints = false };
			public AttributeBar BurstPower { get; } = new AttributeBar("BURST POWER") { TranslatesAutoresizingMaskIntoConstraints = false };
			public CategoryAttributeGraph()
			{
				AddSubview(_topBorder);
				AddSubview(_bottomBorder);
				AddSubview(Endurance);
				AddSubview(SustainedPower);
				AddSubview(Threshold);
				AddSubview(Vo2Max);
				AddSubview(HighPower);
				AddSubview(BurstPower);
				AddConstraints(
					_topBorder.WithSameTop(this),
					_topBorder.WithSameLeft(this),
					_topBorder.WithSameRight(this),
					_topBorder.Height().EqualTo(1));
				// On the first pass prior is null, so Endurance hangs 10 points below the top
				// border; each later bar hangs 6 points below the one before.
				AttributeBar prior = null;
				foreach (var attribute in new[] { Endurance, SustainedPower, Threshold, Vo2Max, HighPower, BurstPower })
				{
					AddConstraints(
						attribute.Below(prior ?? _topBorder, prior == null ? 10 : 6),
						attribute.WithSameLeft(this),
						attribute.WithSameRight(this),
						attribute.Height().EqualTo(14));
					prior = attribute;
				}
				// The bottom border is both 10 points below the last bar and pinned to this view's
				// bottom, which closes the chain and fixes the height.
				AddConstraints(
					_bottomBorder.Below(prior, 10),
					_bottomBorder.WithSameBottom(this),
					_bottomBorder.WithSameLeft(this),
					_bottomBorder.WithSameRight(this),
					_bottomBorder.Height().EqualTo(1));
			}
		}

		/// <summary>
		/// A caption spanning the row's height on the left, and a painted bar covering the right
		/// 60% of the width, 4 points shorter than the row and centred on the caption; a 14-point
		/// row gives a 10-point bar.
		/// </summary>
		public class AttributeBar : View
		{
			private nfloat _percent;

			public AttributeBar(string title)
			{
				var label = new TextBlock
				{
					FontSize = 10f,
					StringValue = title,
					TextColor = Colors.GreyLight,
					TranslatesAutoresizingMaskIntoConstraints = false
				};
				AddSubview(label);
				// The painter reads Percent each time it draws, so a redraw picks up the current
				// value.
				var backgroundView = new PaintedView(
						r => Shapes.DrawAttributeBar(r, Percent, Colors.Grey, Colors.GreyLight)
					)
				{
					TranslatesAutoresizingMaskIntoConstraints = false
				};
				AddSubview(backgroundView);

				AddConstraints(
					label.WithSameLeft(this),
					label.WithSameTop(this),
					label.WithSameBottom(this));
				AddConstraints(
					backgroundView.WithSameCenterY(label),
					backgroundView.WithSameRight(this),
					backgroundView.WithRelativeWidth(this, 0.6f),
					backgroundView.Height().EqualTo(0).HeightOf(this).Minus(4));
			}

			public nfloat Percent
			{
				get { return _percent; }
				set
				{
					// Changes within 0.001 of the stored value are ignored, so neither the field
					// nor the redraw flag changes.
					if (!_percent.Almost(value, 0.001f))
					{
						_percent = value;
						NeedsDisplay = true;
					}
				}
			}
		}

		/// <summary>
		/// A background starting 8 points below the top, a volume icon near the top-left
		/// overlapping it, a row of buttons filling the background, and an arrow layer over the
		/// buttons.
		/// </summary>
		public class CategoryVolumeGroup : View
		{
			private readonly UniformHorizontalStackView _buttonStack;

		    private readonly VolumeIcon _volumeIcon;
			private readonly View _background;
			private readonly View _arrowLayer;
			private VolumeIconVolume _volume;

			public CategoryVolumeGroup()
			{
				_buttonStack = new UniformHorizontalStackView(1){TranslatesAutoresizingMaskIntoConstraints = false};
			    _volumeIcon = new VolumeIcon{SpacerColor = Colors.Charcoal, TranslatesAutoresizingMaskIntoConstraints = false};
				_background = new PaintedView(r =>
				{
					// The top BorderHeight is skipped to match the buttons' coloured strip, then a
					// band one third of the rest is drawn centred; for a 94-point rect the rest is
					// 90, so the band is 30 high from y 34 to 64.
					r = new CGRect(r.X, r.Y + VolumeGroupButton.BorderHeight, r.Width, r.Height - VolumeGroupButton.BorderHeight);
					var spacerHeight = r.Height/3;
					Shapes.DrawRectangle(
						new CGRect (r.X, r.Y + (r.Height - spacerHeight) / 2, r.Width, spacerHeight),
						Colors.Charcoal, null, 1);
				}){BackgroundColor = Colors.CharcoalLight,TranslatesAutoresizingMaskIntoConstraints = false};
				AddSubview(_background);
				AddSubview(_buttonStack);
			    AddSubview(_volumeIcon);
				var arrowLayer = new PaintedView(r =>
				{
					// The arrow layer has the same frame as the button stack, so button frames in
					// stack coordinates map straight to this layer; Skip(1) draws an arrow 8
					// points left of every button except the first.
					foreach (var button in _buttonStack.Subviews.Skip(1))
						Icons.DrawIconArrowRight (new CGPoint (button.Frame.X - 8, r.Y + r.Height / 3 + 9), Colors.Grey);
				}){TranslatesAutoresizingMaskIntoConstraints = false};
				_arrowLayer = arrowLayer;
				AddSubview(arrowLayer);
				AddConstraints(
					_background.WithSameLeft(this),
					_background.AtTopOf(this, 8),
					_background.WithSameRight(this),
					_background.WithSameBottom(this));
                // The icon is 13 points in from the left and at this view's top, above the
                // background's 8-point offset, and is added after the button stack so it draws
                // over it.
                AddConstraints(
                    _volumeIcon.AtLeftOf(this, 13), _volumeIcon.WithSameTop(this));
				AddConstraints(
					_buttonStack.SameAs(_background,0));
				AddConstraints(
					_arrowLayer.SameAs(_buttonStack, 0)
				);
			}

			/// <summary>
			/// The setter stores the volume and passes it to the group's icon.
			/// </summary>
			public VolumeIconVolume Volume
			{
				get { return _volume; }
				set
				{
					_volume = value;
					_volumeIcon.Volume = value;
				}
			}

			public VolumeGroupButton AddButton()
			{
				var button = new VolumeGroupButton(false);
				_buttonStack.AddSubview(button);
				return button;
			}
		}
		/// <summary>
		/// Places its labels with fixed frames rather than constraints, paints a background plus a
		/// strip of the specialty colour BorderHeight deep along the origin edge, and reports a
		/// 90-point intrinsic height.
		/// </summary>
		public class VolumeGroupButton : Button
		{
			/// <summary>
			/// Shared with CategoryVolumeGroup's background drawing so its band skips the same
			/// strip depth.
			/// </summary>
			public static readonly float BorderHeight = 4;
			private readonly VolumeIcon _volumeIcon;
			private string _planTitleString;
			private PlanCategorySpecialty _specialtyType;

			public TextBlock PlanTitle { get; } = new TextBlock
			{
				FontSize = 16f,
				TextColor = Colors.GreyLight,
				Frame = new CGRect(14, 11, 126, 24)
			};
			private readonly TextBlock _tssLabel = new TextBlock
			{
				FontSize = 10f,
				TextColor = Colors.Grey,
				Frame = new CGRect(14, 61, 58, 19),
				StringValue = "TSS/Wk"
			};
			private readonly TextBlock _hoursLabel = new TextBlock
			{
				FontSize = 10f,
				TextColor = Colors.Grey,
				Frame = new CGRect(68, 61, 58, 19),
				StringValue = "Hrs/Wk"
			};
			private readonly TextBlock _workoutsLabel = new TextBlock
			{
				FontSize = 10f,
				TextColor = Colors.Grey,
				Frame = new CGRect(122, 61, 58, 19),
				StringValue = "RIDES/Wk"
			};
			public TextBlock Tss { get; } = new TextBlock
			{
				FontSize = 16f,
				TextColor = Colors.GreyLight,
				Frame = new CGRect(14, 38, 42, 24)
			};
			public TextBlock Hours { get; } = new TextBlock
			{
				FontSize = 16f,
				TextColor = Colors.GreyLight,
				Frame = new CGRect(68, 38, 42, 24)
			};
			public TextBlock Workouts { get; } = new TextBlock
			{
				FontSize = 16f,
				TextColor = Colors.GreyLight,
				Frame = new CGRect(122, 38, 42, 24)
			};
			public NSColor SpecialtyColor { get; private set; } = Colors.CharcoalLight;
			/// <summary>
			/// Pressed uses the same painter as Normal; only MouseOver changes the fill. With
			/// showIcon, a 23-point-wide icon is placed at x 12 and the title moves to x 34.
			/// </summary>
			public VolumeGroupButton(bool showIcon = false) : base(false, false)
			{
				SetPainter(r => Draw(r, Colors.GridItemBackground), ControlState.Normal);
				SetPainter(r => Draw(r, Colors.GridItemBackgroundHover), ControlState.MouseOver);
				SetPainter(r => Draw(r, Colors.GridItemBackground), ControlState.Pressed);
				AddSubview(PlanTitle);
				AddSubview(Tss);
				AddSubview(_tssLabel);
				AddSubview(Hours);
				AddSubview(_hoursLabel);
				AddSubview(Workouts);
				AddSubview(_workoutsLabel);

				if (showIcon)
				{
					AddSubview(_volumeIcon = new VolumeIcon
					{
						Frame = new CGRect(12,15,23,19)
					});
					PlanTitle.Frame = PlanTitle.Frame.SetX(34);
				}
			}

			/// <summary>
			/// Has no intrinsic width, so the width comes from the containing stack or grid; the
			/// height is 90.
			/// </summary>
			public override CGSize IntrinsicContentSize
			{
				get
				{
					return new CGSize(NoIntrinsicMetric, 90);
				}
			}

			/// <summary>
			/// Null becomes an empty string so the Contains checks cannot fail. Only buttons built
			/// with showIcon pick a volume, chosen by the first match among "Low", "Mid" and
			/// "High"; "High Low" gives Low, and no match leaves the icon unchanged.
			/// </summary>
			public string PlanTitleString
			{
				get { return _planTitleString; }
				set
				{
					PlanTitle.StringValue = _planTitleString = value ?? string.Empty;
					if (_volumeIcon == null)
					{
						return;
					}
					if (_planTitleString.Contains("Low"))
						_volumeIcon.Volume = VolumeIconVolume.Low;
					else if (_planTitleString.Contains("Mid"))
						_volumeIcon.Volume = VolumeIconVolume.Mid;
					else if (_planTitleString.Contains("High"))
                        _volumeIcon.Volume = VolumeIconVolume.High;
				}
			}

			/// <summary>
			/// Setting the current value returns early without a redraw; other values map to a
			/// colour, with any unlisted value falling back to CharcoalLight.
			/// </summary>
			public PlanCategorySpecialty SpecialtyType
			{
				get { return _specialtyType; }
				set
				{
					if (_specialtyType == value)
					{
						return;
					}

					_specialtyType = value;
					switch (value)
					{
						case PlanCategorySpecialty.Sp_RoadRacer:
							SpecialtyColor = Colors.RoadRacer;
							break;
						case PlanCategorySpecialty.Sp_Triathlete:
							SpecialtyColor = Colors.Triathlete;
							break;
						case PlanCategorySpecialty.Sp_OffRoadRider:
							SpecialtyColor = Colors.OffRoad;
							break;
						case PlanCategorySpecialty.Sp_FitnessEnthusiast:
							SpecialtyColor = Colors.Enthusiast;
							break;
						default:
							SpecialtyColor = Colors.CharcoalLight;
							break;
					}
					NeedsDisplay = true;
				}
			}

			/// <summary>
			/// Fills the whole rect with the state's background, then the BorderHeight strip with
			/// SpecialtyColor, saving and restoring the context state around both fills.
			/// </summary>
			private void Draw(CGRect bounds, NSColor backgroundColor)
			{
				var context = UIGraphics.GetCurrentContext();
				context.SaveState();
				backgroundColor.SetFill();
				UIBezierPath.FromRect(bounds).Fill();
 				SpecialtyColor.SetFill();
				UIBezierPath.FromRect(bounds.SetHeight(BorderHeight)).Fill();
				context.RestoreState();
			}
		}
	}
}
