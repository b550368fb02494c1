/*
 * A clickable day tile for a single planned workout. It shows the workout image, the name, the
 * minutes and, when prescribed values are enabled, TSS and IF. Reactive subscriptions copy each
 * model property into its subview and are registered with the tile itself. Clicking the tile
 * passes the workout id to the model's activation callback. Custom painters draw a white card that
 * gains a blue 2-point border and blue name text on hover.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using JetBrains.Annotations;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

using ElneTia.Mac.BindingTypeConverters;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.ViewElements
{
	public class PlanSingleWorkoutDay : Button, IPlanCalendarDay
	{
		bool _hasPrescribedValues;

		public PlanSingleWorkoutDay(PlanCalendarWorkoutModel model, int dayOfWeek)
			: base(false, false)
		{
			DayOfWeek = dayOfWeek;
			Model = model;

			// The pressed state uses the normal look, so only hover changes the appearance.
			SetPainter(size => Draw(false), ControlState.Normal);
			SetPainter(size => Draw(true), ControlState.MouseOver);
			SetPainter(size => Draw(false), ControlState.Pressed);

			var workoutImage = WorkoutImage;
			AddSubview(workoutImage);
			AddSubview(Name);
			AddSubview(Minutes);
			AddSubview(Tss);
			AddSubview(IntensityFactor);

			// The image is inset 7 points on the left, top and right, with a height two thirds of
			// its width. For example, a 150-wide tile gives an image 136 wide and about 90.7 high.
			this.AddConstraints(
				workoutImage.AtLeftOf(this, 7),
				workoutImage.AtTopOf(this, 7),
				workoutImage.AtRightOf(this, 7),
				workoutImage.Height().EqualTo(0).WidthOf(workoutImage).WithMultiplier(2f / 3f)
			);
			this.AddConstraints(
				Name.AtLeftOf(this, 10),
				Name.Below(workoutImage, 8),
				Name.AtRightOf(this, 10)
			);
			this.AddConstraints(
				Minutes.WithSameLeft(Name),
				Minutes.AtBottomOf(this, 7)
			);
			// TSS and IF sit at fixed offsets of 39 and 69 points on the same baseline row as the
			// minutes, which is why they start hidden rather than being removed.
			this.AddConstraints(
				Tss.AtLeftOf(this, 39),
				Tss.WithSameBottom(Minutes)
			);
			this.AddConstraints(
				IntensityFactor.AtLeftOf(this, 69),
				IntensityFactor.WithSameBottom(Minutes)
			);

			// DistinctUntilChanged drops only repeats in a row. Switching back to an earlier image
			// id therefore reloads it here.
			this.WhenAnyValue(m => m.Model.Image)
				.DistinctUntilChanged()
				.Subscribe(_ => LoadImage())
				.RegisterWith(this);

			this.WhenAnyValue(m => m.Model.Name)
				.Subscribe(x => Name.StringValue = x)
				.RegisterWith(this);

			// Uses the default number format, so a fractional duration such as 90.5 minutes shows
			// its decimals.
			this.WhenAnyValue(m => m.Model.Duration)
				.Subscribe(x => Minutes.Value = x.TotalMinutes.ToString())
				.RegisterWith(this);

			this.WhenAnyValue(m => m.Model.ShowPrescribedValues)
				.Subscribe(x => HasPrescribedValues = x)
				.RegisterWith(this);

			// TSS is rounded to a whole number, and IF below is shown with two decimals, for
			// example 0.85.
			this.WhenAnyValue(m => m.Model.Tss)
				.Subscribe(x => Tss.Value = x.ToString("F0"))
				.RegisterWith(this);

			this.WhenAnyValue(m => m.Model.IntensityFactor)
				.Subscribe(x => IntensityFactor.Value = x.ToString("F2"))
				.RegisterWith(this);

			// Each Activated event sends this workout's id to the callback the week model set on
			// the workout.
			Observable.FromEventPattern(e => Activated += e, e => Activated -= e)
				.Subscribe(a => {
					model.OnWorkoutActivated(model.WorkoutId);
				})
				.RegisterWith(this);

			LoadImage();
		}

		public PlanCalendarWorkoutModel Model { get; }

		public int DayOfWeek { get; }

		public NSImageView WorkoutImage { get; } = new NSImageView {
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public TextBlock Name { get; } = new TextBlock {
			FontSize = 13f,
			LineBreakMode = NSLineBreakMode.ByTruncatingTail,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public PlanCalendarStatSmall Minutes { get; } = new PlanCalendarStatSmall("MIN", true) {
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public PlanCalendarStatSmall Tss { get; } = new PlanCalendarStatSmall("TSS", true) {
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public PlanCalendarStatSmall IntensityFactor { get; } = new PlanCalendarStatSmall("IF", true) {
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		
		/// <summary>
		/// Shows or hides TSS and IF together, so the two are always visible or hidden as a pair.
		/// </summary>
		public bool HasPrescribedValues {
			get => _hasPrescribedValues;
			set {
				_hasPrescribedValues = value;
					Tss.Hidden = !value;
					IntensityFactor.Hidden = !value;
				}
		}
		void LoadImage() => WorkoutImage.Image = FileIdBindingTypeConverter.Instance.LoadImage(Model.Image);
		
		/// <summary>
		/// Sets the name colour along with the border, so the text changes colour with the hover
		/// state.
		/// </summary>
		void Draw(bool mouseOver)
		{
			if (mouseOver)
			{
				Name.TextColor = Colors.Blue;
				Shapes.DrawRectangle(Bounds, Colors.White, Colors.Blue, 2f);
			}
			else
			{
				Name.TextColor = Colors.CharcoalLight;
				Shapes.DrawRectangle(Bounds, Colors.White, null, 1f);
			}
		}
	}
}
