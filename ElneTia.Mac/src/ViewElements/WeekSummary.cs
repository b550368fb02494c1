/*
 * Provides a week's summary column and its tips panel. WeekSummary stacks a title, an HOURS stat
 * and a tips link button from top to bottom, with the button pinned to the bottom edge.
 * StaticWeekSummaryStat shows a value above a small fixed caption. PlanWeekTips keeps a week
 * number, a plan description and tips text, and rebuilds one attributed string whenever any of
 * them changes. That string holds a bold 18-point "Week N" heading and the description, plus a
 * bold "Tips" section only when the tips text is not blank.
 */
using System;
using AppKit;
using Foundation;
using JetBrains.Annotations;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.ViewElements
{
	public class WeekSummary : View
	{
		private readonly StaticWeekSummaryStat _hours = new StaticWeekSummaryStat("HOURS")
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		[NotNull]
		public TextBlock Title { get; } = new TextBlock
		{
			FontFamily = "BebasNeueBold",
			FontSize = 24,
			TextColor = Colors.CharcoalLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		[NotNull]
		public NSButton TipsButton { get; } = new LinkButton
		{
			FontFamily = "SFUIDisplay-Regular",
			FontSize = 11,
			DefaultColor = Colors.Blue,
			HoverColor = Colors.BlueHover,
			PressedColor = Colors.BlueActive,
			Title = "+ Week Tips",
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public WeekSummary()
		{
			AddSubview(Title);
			AddSubview(_hours);
			AddSubview(TipsButton);

			this.AddConstraints(
				Title.WithSameLeft(this),
				Title.AtTopOf(this, 7),
				Title.WithSameRight(this)
			);
			this.AddConstraints(
				_hours.WithSameLeft(Title),
				_hours.Below(Title),
				_hours.WithSameRight(Title)
			);
			// The button stays on the bottom edge, and its top may rise no higher than 8 points
			// above the bottom of the hours stat.
			this.AddConstraints(
				TipsButton.WithSameLeft(Title),
				TipsButton.Top().GreaterThanOrEqualTo(0).BottomOf(_hours).Minus(8),
				TipsButton.WithSameRight(Title),
				TipsButton.WithSameBottom(this)
			);
		}

		#region Properties

		public string Hours
		{
			get { return _hours.Value; }
			set { _hours.Value = value; }
		}

		#endregion
	}

	public class StaticWeekSummaryStat : View
	{
		[NotNull]
		private readonly TextBlock _value = new TextBlock {TextColor = Colors.Grey, TranslatesAutoresizingMaskIntoConstraints = false};
		[NotNull]
		private readonly TextBlock _title = new TextBlock
		{
			FontFamily = "SFUIDisplay-Bold",
			FontSize = 11,
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		/// <summary>
		/// The caption is fixed here; only Value changes afterwards.
		/// </summary>
		public StaticWeekSummaryStat(string title)
		{
			_title.StringValue = title;

			AddSubview(_value);
			AddSubview(_title);

			this.AddConstraints(
				_value.WithSameLeft(this),
				_value.WithSameTop(this),
				_value.WithSameRight(this)
			);
			this.AddConstraints(
				_title.WithSameLeft(this),
				_title.Below(_value),
				_title.WithSameRight(this),
				_title.WithSameBottom(this)
			);
		}

		#region Properties

		[CanBeNull]
		public string Value
		{
			[CanBeNull] get { return _value.StringValue; }
			[CanBeNull] set { _value.StringValue = value; }
		}

		#endregion
	}

	public class PlanWeekTips : View
	{
		private int _weekNumber;
		private string _planDescription;
		private string _value;

		[NotNull]
		private readonly TextBlock _description = new TextBlock
		{
			FontSize = 15,
			TextColor = Colors.GreyLighter,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public PlanWeekTips()
		{
			// Low horizontal compression resistance lets the text narrow to the panel's width
			// instead of pushing the panel wider.
			_description.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

			if (AppDelegate.IsYosemite)
			{
				// HACK: i know this isn't the right way to do this.  but, accounting for content insets use elusive on yosemite.  without them, we get this super ugly right edge.  *sigh*
				_description.PreferredMaxLayoutWidth = 750;
			}

			AddSubview(_description);
			this.AddConstraints(
				_description.AtLeftOf(this, 35),
				_description.AtTopOf(this, 17),
				_description.AtRightOf(this, 35),
				_description.AtBottomOf(this, 50)
			);
		}

		#region Properties

		public int WeekNumber
		{
			get { return _weekNumber; }
			set
			{
				if (_weekNumber == value)
					return;

				_weekNumber = value;
				OnValueChanged();
			}
		}

		public string PlanDescription
		{
			get { return _planDescription; }
			set
			{
				// Values are trimmed before the comparison, so text that differs only in
				// surrounding whitespace does not trigger a rebuild; null stays null.
				value = value?.Trim();
				if (_planDescription == value)
					return;

				_planDescription = value;
				OnValueChanged();
			}
		}

		public string Value
		{
			get { return _value; }
			set
			{
				value = value?.Trim();
				if (_value == value)
					return;

				_value = value;
				OnValueChanged();
			}
		}

		private void OnValueChanged()
		{
			// 2 line breaks are used as the title separator

			var tipsTitle = $"Week {WeekNumber}";

			// build description attr string
			var description = PlanDescription;

			// build tips attr string
			var tipsHeader = "Tips";
			var tips = Value;

			// combine together on new lines
			var tipString = new System.Text.StringBuilder(tipsTitle).AppendLine()
			                                                 .AppendLine()
			                                                 .AppendLine(description);

			// call out the tips header
			if (!string.IsNullOrWhiteSpace(tips))
			{
				// The line breaks count toward the bold "Tips" range worked out below. With "Week
				// 3" (6 characters), a 9-character description and a one-character newline, "Tips"
				// starts at 6 + 4 + 9 = 19. A null description adds only a newline, which matches
				// the ?? 0.
				tipString.AppendLine()
				         .AppendLine(tipsHeader)
				         .AppendLine()
				         .AppendLine(tips);
			}

			if (AppDelegate.IsYosemite)
				tipString.AppendLine();

			var attributes = new UIStringAttributes
			{
				Font = UIFont.FromName("SFUIDisplay-Regular", 15),
				ForegroundColor = Colors.Grey,
				ParagraphStyle = new NSMutableParagraphStyle { Alignment = UITextAlignment.Left },
			};

			// Make the title string Bold 18
			var attrString = new NSMutableAttributedString(tipString.ToString(), attributes.Dictionary);
			// Bold 18-point type covers only the heading characters, for example the first 6 of
			// "Week 3".
			attrString.AddAttribute(CoreText.CTStringAttributeKey.Font, UIFont.FromName("SFUIDisplay-Bold", 18), new NSRange(0, tipsTitle.Length));

			// Make the "Tips" string Bold 15
			if (!string.IsNullOrWhiteSpace(tips))
				attrString.AddAttribute(CoreText.CTStringAttributeKey.Font, UIFont.FromName("SFUIDisplay-Bold", 15), new NSRange(tipsTitle.Length + Environment.NewLine.Length * 4 + (description?.Length ?? 0), tipsHeader.Length));

			// The whole label content is replaced on every change, so no earlier attributes carry
			// over.
			_description.AttributedStringValue = attrString;
		}

		#endregion
	}
}
