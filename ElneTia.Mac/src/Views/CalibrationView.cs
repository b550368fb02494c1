/*
 * Lays out the spindown calibration modal: a fixed heading, a content view, and a footer below
 * them. The content view holds instruction text, a large speed readout and a units caption, and it
 * exposes these as properties so other code can fill in their text. The content and footer take
 * their left and right edges from the header, which is inset 60 points on the left and 30 on the
 * right. The IModalView members supply a Shown subject and a fixed modal width of 680.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
	public class CalibrationView : View, IModalView
	{
		#region Properties

		public TextBlock Header { get; } = new TextBlock
		{
			StringValue = "SPINDOWN CALIBRATION",
			FontSize = 48F,
			FontFamily = "BebasNeueBold",
			TextColor = Colors.Charcoal,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		public CalibrationViewContent Content { get; } = new CalibrationViewContent { TranslatesAutoresizingMaskIntoConstraints = false };
		public CalibrationViewFooter Footer { get; } = new CalibrationViewFooter { TranslatesAutoresizingMaskIntoConstraints = false };

		/// <summary>
		/// A new subject is created for each view, and this class never pushes values into it.
		/// </summary>
		public Subject<bool> Shown { get; } = new Subject<bool>();
		public nfloat ModalWidth { get { return 680; } }

		#endregion //Properties

		public CalibrationView()
		{
			AddSubview(Header);
			AddSubview(Content);
			AddSubview(Footer);

			// Header
			this.AddConstraints(
				Header.AtLeftOf(this, 60),
				Header.AtTopOf(this, 30),
				Header.AtRightOf(this, 30));

			// Content
			this.AddConstraints(
				Content.WithSameLeft(Header),
				Content.Below(Header, 90F),
				Content.WithSameRight(Header));

			// Because the footer's top is only "at or below" the content's bottom while it is
			// pinned 44 points above the view's bottom, any extra modal height collects as a gap
			// above the footer instead of stretching the content.
			this.AddConstraints(
				Footer.WithSameLeft(Header),
				Footer.Top().GreaterThanOrEqualTo().BottomOf(Content),
				Footer.WithSameRight(Header),
				Footer.AtBottomOf(this, 44F));
		}
	}

	/// <summary>
	/// Content of the Spindown Calibration modal.
	/// </summary>
	public class CalibrationViewContent : View
	{
		#region Properties

		/// <summary>
		/// The speed readout has no initial text, so its size comes only from whatever value is set
		/// later.
		/// </summary>
		public TextBlock CurrentSpeed { get; } = new TextBlock
		{
			FontFamily = "SFUIDisplay-Bold",
			FontSize = (float)72.0,
			TextColor = Colors.Grey,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public TextBlock InstructionHeading { get; } = new TextBlock
		{
			Alignment = NSTextAlignment.Center,
			FontFamily = "SFUIDisplay-Bold",
			FontSize = (float)24.0,
			TextColor = Colors.Grey,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		public TextBlock InstructionDetail { get; } = new TextBlock
		{
			Alignment = NSTextAlignment.Center,
			FontSize = (float)18.0,
			TextColor = Colors.Grey,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public TextBlock Units { get; } = new TextBlock
		{
			FontFamily = "BebasNeueBold",
			FontSize = (float)20.0,
			TextColor = Colors.GreyMedium,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		#endregion //Properties

		/// <summary>
		/// The speed readout is positioned from the heading, 110 points below it, and not from the
		/// detail text. Its vertical place therefore does not depend on how many lines the detail
		/// wraps to.
		/// </summary>
		public CalibrationViewContent()
		{
			// Low compression resistance lets both instruction texts wrap inside the content's
			// width instead of widening the modal.
			InstructionHeading.SetContentCompressionResistancePriority(50F, NSLayoutConstraintOrientation.Horizontal);
			InstructionDetail.SetContentCompressionResistancePriority(50F, NSLayoutConstraintOrientation.Horizontal);

			// add subviews
			AddSubview(InstructionHeading);
			AddSubview(InstructionDetail);
			AddSubview(CurrentSpeed);
			// Units sits 46 points under the speed and is pinned to the bottom. The content's
			// height is the heading, plus 110, plus the speed height, plus 46, plus the units
			// height.
			AddSubview(Units);

			// Header
			this.AddConstraints(
				InstructionHeading.WithSameLeft(this),
				InstructionHeading.WithSameTop(this),
				InstructionHeading.WithSameRight(this));

			// Instructions
			this.AddConstraints(
				InstructionDetail.WithSameLeft(this),
				InstructionDetail.Below(InstructionHeading, 20F),
				InstructionDetail.WithSameRight(this));

			// Speed
			this.AddConstraints(
				CurrentSpeed.WithSameCenterX(this),
				CurrentSpeed.Below(InstructionHeading, 110F));

			// Units
			this.AddConstraints(
				Units.WithSameCenterX(this),
				Units.Below(CurrentSpeed, 46),
				Units.WithSameBottom(this));
		}
	}
}
