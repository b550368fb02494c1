/*
 * Builds the AppKit views for a device settings dialog: a manual zero section with its calibration
 * state, a power match section with mode and offset inputs, a cadence-only checkbox, a
 * CompuTrainer instruction panel, a footer with close and forget buttons, a labelled input wrapper
 * and a stat readout. Each view creates its subviews in field initializers or its constructor,
 * adds them, and then positions them with Auto Layout constraints built through extension helpers.
 * None of these views wires up behaviour itself. Callers reach the buttons, inputs and labels
 * through public properties and switch states by changing properties such as Hidden.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reactive.Subjects;
using AppKit;
using CoreAnimation;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using Splat;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Services.Mac;
using ElneTia.Devices;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using ElneTia.Shared.Services;
using ElneTia.Sparkle;

namespace ElneTia.Mac.Views
{
	/// <summary>
	/// Shows manual zero state and provides manual zero controls
	/// </summary>
	public class DeviceManualZeroView : View
	{
		/// <summary>
		/// Calibration is in progress
		/// </summary>
		public class CalibrationInProgress : PaintedView
		{
			/// <summary>
			/// Constructs a new CalibrationInProgress
			/// </summary>
			public CalibrationInProgress() : base(DrawBorder)
			{
				// The layout depends on the running macOS version. Version 10.10 has Major 10 and
				// Minor 10, which is below 11, so it gets the text label. Versions 10.11 or 11.0
				// get the animated spinner instead.
				var operatingSystemVersion = NSProcessInfo.ProcessInfo.OperatingSystemVersion;
				if (operatingSystemVersion.Major == 10 && operatingSystemVersion.Minor < 11)
				{
					var waitingLabel = new TextBlock
					{
						FontFamily = "SFUIDisplay-Bold",
						FontSize = 12,
						StringValue = "Calibrating...",
						TextColor = Colors.GreyLight,
						TranslatesAutoresizingMaskIntoConstraints = false,
					};
					AddSubview(waitingLabel);
					// The label is centred horizontally. The 0.9 multiplier on the centre-Y
					// relation moves it slightly off the exact vertical middle, so it does not sit
					// at the same height as the spinner in the other branch.
					this.AddConstraints(
						waitingLabel.WithSameCenterX(this),
						waitingLabel.WithSameCenterY(this).WithMultiplier(0.9f)
					);
				}
				else
				{
					// The spinner is a fixed 24×24 in plain grey and is centred exactly, with no
					// multiplier.
					var waitingIcon = new ElneTia.Mac.Controls.LoadingSpinner(new CGSize(24, 24), Colors.Grey)
					{
						TranslatesAutoresizingMaskIntoConstraints = false
					};
					AddSubview(waitingIcon);
					this.AddConstraints(
						waitingIcon.WithSameCenterX(this),
						waitingIcon.WithSameCenterY(this)
					);
				}
			}

			/// <summary>
			/// Draws a 2-point frame. For bounds at (0,0) sized 100×40, the lines run along y=0 and
			/// y=38, and along x=0 and x=98. The left line's length is bounds.Bottom and the right
			/// line's x comes from Width, so the four lines close into a frame when the bounds
			/// origin is zero.
			/// </summary>
			private static void DrawBorder(CGRect bounds)
			{
				var lineColor = Colors.GreyLighter;
				Shapes.DrawHorizontalLine(bounds.Location, lineColor, bounds.Width, 2f);
				Shapes.DrawHorizontalLine(new CGPoint(bounds.Left, bounds.Bottom - 2f), lineColor, bounds.Width, 2f);
				Shapes.DrawVerticalLine(bounds.Location, lineColor, bounds.Bottom, 2f);
				Shapes.DrawVerticalLine(new CGPoint(bounds.Width - 2f, bounds.Top), lineColor, bounds.Height, 2f);
			}
		}

		/// <summary>
		/// Shows the current manual zero data as well as buttons to initiate new calibrations
		/// </summary>
		public class ManualZeroDataView : View
		{
			/// <summary>
			/// Label to show for no data
			/// </summary>
			public TextBlock NoDataLabel { get; } = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 12,
				StringValue = "No calibration data.",
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Failure message label
			/// </summary>
			public TextBlock Failure { get; } = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 12,
				StringValue = "The calibration failed unexpectedly.",
				TextColor = Colors.Red,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Updated time label
			/// </summary>
			public TextBlock Updated { get; } = new TextBlock
			{
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Date label
			/// </summary>
			public TextBlock DateLabel { get; } = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 11,
				StringValue = "DATE",
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Offset label
			/// </summary>
			public TextBlock Offset { get; } = new TextBlock
			{
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Offset label
			/// </summary>
			public TextBlock OffsetLabel { get; } = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 11,
				StringValue = "OFFSET",
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Calibrate button
			/// </summary>
			public NSButton CalibrateButton { get; } = new OutlinedButton
			{
				Style = OutlineButtonStyle.Light,
				Title = "Calibrate",
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Calibrate in progress view
			/// </summary>
			public View InProgress { get; } = new CalibrationInProgress
			{
				Hidden = true,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			/// <summary>
			/// Constructs a new ManualZero data view.
			/// </summary>
			public ManualZeroDataView()
			{
				// Add order sets stacking order. InProgress is added last, so it draws above
				// CalibrateButton, which shares its exact frame.
				AddSubview(NoDataLabel);
				AddSubview(Failure);
				AddSubview(Updated);
				AddSubview(DateLabel);
				AddSubview(Offset);
				AddSubview(OffsetLabel);
				AddSubview(CalibrateButton);
				AddSubview(InProgress);

				// NoDataLabel and Failure both sit at the top-left corner. Each must end at least
				// 10 points left of CalibrateButton, so a long message wraps or truncates rather
				// than running under the button.
				this.AddConstraints(
					NoDataLabel.WithSameLeft(this),
					NoDataLabel.WithSameTop(this),
					NoDataLabel.Right().LessThanOrEqualTo().LeftOf(CalibrateButton).Minus(10)
				);

				this.AddConstraints(
					Failure.WithSameLeft(this),
					Failure.WithSameTop(this),
					Failure.Right().LessThanOrEqualTo().LeftOf(CalibrateButton).Minus(10)
				);

				// Updated also takes the same top-left spot as NoDataLabel and Failure. These
				// three overlap, so which one is readable depends on which ones are hidden.
				this.AddConstraints(
					Updated.WithSameLeft(this),
					Updated.WithSameTop(this)
				);

				// DATE goes directly under the Updated value. Its bottom is only bounded (≤) by
				// the view's bottom, so the view may be taller than the text without breaking the
				// layout.
				this.AddConstraints(
					DateLabel.WithSameLeft(this),
					DateLabel.Below(Updated),
					DateLabel.Bottom().LessThanOrEqualTo().BottomOf(this)
				);

				// Offset starts a second column 117 points from the left edge and shares Updated's
				// baseline. Together with the next block, this gives a two-column grid with each
				// value above its caption.
				this.AddConstraints(
					Offset.AtLeftOf(this, 117),
					Offset.WithSameBaseline(Updated)
				);

				this.AddConstraints(
					OffsetLabel.WithSameLeft(Offset),
					OffsetLabel.WithSameBaseline(DateLabel)
				);

				// The button sits at the top-right with a fixed height of 40. Its bottom may not
				// pass the view's bottom, so the data view is at least 40 points tall.
				this.AddConstraints(
					CalibrateButton.WithSameTop(this),
					CalibrateButton.WithSameRight(this),
					CalibrateButton.Bottom().LessThanOrEqualTo().BottomOf(this),
					CalibrateButton.Height().EqualTo(40)
				);

				// InProgress covers CalibrateButton exactly and starts hidden. Toggling Hidden on
				// the two swaps the button for the calibration indicator in place.
				this.AddConstraints(
					InProgress.SameAs(CalibrateButton)
				);
			}
		}

		/// <summary>
		/// Manual zero data
		/// </summary>
		public ManualZeroDataView DataView { get; } = new ManualZeroDataView
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		/// <summary>
		/// User wants to manual zero
		/// </summary>
		public NSButton CalibrateButton => DataView.CalibrateButton;

		/// <summary>
		/// Constructs a new DeviceManualZeroView
		/// </summary>
		public DeviceManualZeroView()
		{
			// Title, description and data view are stacked vertically, and all three are pinned to
			// the left edge.
			var title = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 16,
				StringValue = "Manual Zero",
				TextColor = Colors.Charcoal,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};
			var moreText = new TextBlock
			{
				FontSize = 12,
				StringValue = "Your power meter should be zeroed prior to riding for accurate readings. Remove weight from pedals before calibrating.",
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			// A horizontal compression resistance of 50 is well below the usual 250 and 750
			// priorities. This lets the long description shrink or wrap to fit the available width
			// instead of forcing the dialog wider.
			moreText.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

			AddSubview(title);
			AddSubview(moreText);
			AddSubview(DataView);

			this.AddConstraints(
				title.WithSameLeft(this),
				title.WithSameTop(this)
			);

			this.AddConstraints(
				moreText.WithSameLeft(this),
				moreText.Below(title),
				moreText.WithSameRight(this)
			);

			// DataView sits 15 points under the description and is pinned to the left, right and
			// bottom. Its height therefore sets where this view ends.
			this.AddConstraints(
				DataView.WithSameLeft(this),
				DataView.Below(moreText, 15),
				DataView.WithSameRight(this),
				DataView.WithSameBottom(this)
			);
		}
	}

	/// <summary>
	/// Shows power/cadence match input and fields
	/// </summary>
	public class DevicePowerMatchView : View
	{
		/// <summary>
		/// Mode chooser
		/// </summary>
		public InputGroup<SelectList> Mode { get; } = new InputGroup<SelectList>("MODE", 36)
		{
			Input =
			{
				ArrowColor = Colors.Black,
				BackgroundColor = Colors.White,
				FontSize = 18,
				TextColor = Colors.Black,
			},
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		/// <summary>
		/// Offset input
		/// </summary>
		public InputGroup<TextInput> Offset { get; } = new InputGroup<TextInput>("OFFSET", 36)
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		/// <summary>
		/// Spinner
		/// </summary>
		public SettingSpinner Spinner { get; } = new SettingSpinner
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		/// <summary>
		/// Constructs DevicePowerMatchView
		/// </summary>
		public DevicePowerMatchView()
		{
			// The title and description use the same layout pattern as the manual zero section.
			var title = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 16,
				StringValue = "Power Match",
				TextColor = Colors.Charcoal,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};
			var moreText = new TextBlock
			{
				FontSize = 12,
				StringValue = "Use your power meter's data to automatically control the resistance of your electronic trainer, or manually set a specific offset. Applicable only when you have an electronic trainer with ERG mode and a power meter paired.",
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false,
			};

			moreText.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

			// These colours and the 40-point item height finish styling the select list. The
			// property initializer already set its arrow, background, font size and text colour.
			Mode.Input.UnselectedItemBackgroundColor = Colors.White;
			Mode.Input.UnselectedItemTextColor = Colors.Black;
			Mode.Input.SelectedItemBackgroundColor = Colors.BlueLight;
			Mode.Input.SelectedItemTextColor = Colors.Black;
			Mode.Input.HoverItemBackgroundColor = Colors.BlueLight;
			Mode.Input.BorderColor = Colors.GreyLighter;
			Mode.Input.BorderColorHover = Colors.Charcoal;
			Mode.Input.BorderColorSelected = Colors.Blue;
			Mode.Input.ItemSeperatorColor = Colors.White;
			Mode.Input.ItemHeight = 40;

			AddSubview(title);
			AddSubview(moreText);
			AddSubview(Mode);
			AddSubview(Offset);
			AddSubview(Spinner);

			this.AddConstraints(
				title.WithSameLeft(this),
				title.WithSameTop(this)
			);

			this.AddConstraints(
				moreText.WithSameLeft(this),
				moreText.Below(title),
				moreText.WithSameRight(this)
			);

			// Mode has a fixed size of 245×53 and is pinned to the bottom, so it anchors the row.
			// Its InputGroup was built with an input height of 36, which leaves the remaining
			// height of the 53 for the "MODE" label above it.
			this.AddConstraints(
				Mode.WithSameLeft(this),
				Mode.Below(moreText, 15),
				Mode.WithSameBottom(this),
				Mode.Width().EqualTo(245),
				Mode.Height().EqualTo(53)
			);

			// Offset sits 15 points right of Mode at the same top and the same 53-point height,
			// and is 80 points wide.
			this.AddConstraints(
				Offset.ToRightOf(Mode, 15),
				Offset.WithSameTop(Mode),
				Offset.Width().EqualTo(80),
				Offset.WithSameHeight(Mode)
			);

			// The spinner is centred on Offset.Input rather than on the whole group. This way it
			// lines up with the text field and not with the label plus field.
			this.AddConstraints(
				Spinner.ToRightOf(Offset),
				Spinner.WithSameCenterY(Offset.Input)
			);
		}
	}

	/// <summary>
	/// Allows user to choose cadence only
	/// </summary>
	public class DeviceCadenceOnlyView : View
	{
		/// <summary>
		/// Returns the preferred view size
		/// </summary>
		/// <returns></returns>
		/// <remarks>This gets around the CGSize being a struct</remarks>
		public override CGSize IntrinsicContentSize
		{
			// NoIntrinsicMetric leaves the width to the surrounding constraints, while the height
			// is always 24.
			get { return new CGSize(NSView.NoIntrinsicMetric, 24); }
		}

		public SettingCheckbox Checkbox { get; } = new SettingCheckbox();

		/// <summary>
		/// Constructs DeviceCadenceOnlyView
		/// </summary>
		public DeviceCadenceOnlyView()
		{
			// The nested initializer sets the text of the group's existing Label object. The group
			// is then constrained to fill this view exactly.
			var view = new SettingsGroup(Checkbox, false) { Label = { StringValue = "Use Cadence Only" }, TranslatesAutoresizingMaskIntoConstraints = false };
			AddSubview(view);
			this.AddConstraints(
				view.SameAs(this)
			);
		}
	}

	/// <summary>
	/// Show CompuTrainer controls
	/// </summary>
	public class DeviceCompuTrainerView : PaintedView
	{
		/// <summary>
		/// Construct a new CompuTrainer view
		/// </summary>
		public DeviceCompuTrainerView() : base(DrawBorder)
		{
			// Sets a near-white background (98% grey, fully opaque) behind the painted 1-point
			// border.
			BackgroundColor = UIColor.FromRGBA(0.98f, 0.98f, 0.98f, 1f);

			var controlsHeader = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 15,
				StringValue = "CompuTrainer Controls (via head unit)",
				TextColor = Colors.CharcoalLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			// The three key bindings are joined with the platform newline so they render as
			// separate lines in one text block.
			var controlsText = new TextBlock
			{
				StringValue = String.Join(Environment.NewLine,
				              	"F1: Play/Pause Workout",
				              	"F2: Switch between Slope and ERG Modes",
				              	"F3: Enter Calibration Mode"
				              	),
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// The low compression resistance (50) lets this multi-line text wrap to the panel
			// width rather than widen the panel.
			controlsText.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

			var calibrationHeader = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 15,
				StringValue = "Calibrating the CompuTrainer (via head unit)",
				TextColor = Colors.CharcoalLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			var instructions = new TextBlock
			{
				StringValue = String.Join(Environment.NewLine,
            				"Step 1: Once your CompuTrainer is paired, press F3 to enter Calibration Mode. If you're in a workout, it will pause and allow you to resume once calibration is complete.",
            				"Step 2: Follow calibration instructions on the CompuTrainer's head unit.",
            				"Step 3: Once calibration is complete, press F3 again to exit calibration mode, and you're all set!"
				              	),
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			instructions.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

			AddSubview(controlsHeader);
			AddSubview(controlsText);
			AddSubview(calibrationHeader);
			AddSubview(instructions);

			// Only the header is inset 15 points from the panel's left, top and right. Every later
			// block copies the left and right edges of the block above it, so all text shares the
			// 15-point inset.
			this.AddConstraints(
				controlsHeader.AtLeftOf(this, 15),
				controlsHeader.AtTopOf(this, 15),
				controlsHeader.AtRightOf(this, 15)
			);

			this.AddConstraints(
				controlsText.WithSameLeft(controlsHeader),
				controlsText.Below(controlsHeader),
				controlsText.WithSameRight(controlsHeader)
			);

			this.AddConstraints(
				calibrationHeader.WithSameLeft(controlsText),
				calibrationHeader.Below(controlsText, 15),
				calibrationHeader.WithSameRight(controlsText)
			);

			// Pinning the instructions 15 points above the bottom completes the vertical chain.
			// The panel's height then comes from its text content.
			this.AddConstraints(
				instructions.WithSameLeft(calibrationHeader),
				instructions.Below(calibrationHeader),
				instructions.WithSameRight(calibrationHeader),
				instructions.AtBottomOf(this, 15)
			);
		}

		/// <summary>
		/// Draws a 1-point frame inside the bounds. For a 200×100 panel, the lines are at y=0 and
		/// y=99 and at x=0 and x=199. Saving and restoring the graphics state keeps changes made
		/// while drawing from carrying over to later drawing in the same context.
		/// </summary>
		private static void DrawBorder(CGRect bounds)
		{
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();

			var lineColor = Colors.GreyLighter;
			Shapes.DrawHorizontalLine(new CGPoint(0, 0), lineColor, bounds.Width, 1);
			Shapes.DrawHorizontalLine(new CGPoint(0, bounds.Height - 1), lineColor, bounds.Width, 1);
			Shapes.DrawVerticalLine(new CGPoint(0, 0), lineColor, bounds.Height, 1);
			Shapes.DrawVerticalLine(new CGPoint(bounds.Width - 1, 0), lineColor, bounds.Height, 1);

			context.RestoreState();
		}
	}

	/// <summary>
	/// Shows footer buttons for device dialog
	/// </summary>
	public class DeviceViewFooter : View
	{
		/// <summary>
		/// Close the device dialog
		/// </summary>
		public NSButton CloseButton { get; } = new OutlinedButton
		{
			Style = OutlineButtonStyle.Light,
			Title = "Close",
			TranslatesAutoresizingMaskIntoConstraints = false,
		};

		/// <summary>
		/// Forget device button
		/// </summary>
		public NSButton ForgetDeviceButton { get; } = new OutlinedButton
		{
			Style = OutlineButtonStyle.Red,
			Title = "Forget Device",
			TranslatesAutoresizingMaskIntoConstraints = false,
		};

		/// <summary>
		/// Constructs a new DeviceViewFooter
		/// </summary>
		public DeviceViewFooter()
		{
			AddSubview(CloseButton);
			AddSubview(ForgetDeviceButton);

			// Close is pinned to the left and Forget Device to the right, each at full footer
			// height. Nothing links the two horizontally, so the gap between them is whatever
			// width the footer is given.
			this.AddConstraints(
				CloseButton.WithSameLeft(this),
				CloseButton.WithSameTop(this),
				CloseButton.WithSameBottom(this)
			);

			this.AddConstraints(
				ForgetDeviceButton.WithSameRight(this),
				ForgetDeviceButton.WithSameTop(this),
				ForgetDeviceButton.WithSameBottom(this)
			);
		}
	}

	/// <summary>
	/// Generic wrapper that places a bold caption above an input view of type T. The new()
	/// constraint lets the group create the input itself.
	/// </summary>
	public class InputGroup<T> : View where T : NSView, new()
	{
		public InputGroup(String label, Single? inputHeight = null)
		{
			// The input is created before any constraints reference it. Turning off
			// autoresizing-mask translation lets the constraints below position it.
			Input = new T { TranslatesAutoresizingMaskIntoConstraints = false };

			var labelView = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				StringValue = label,
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			AddSubview(labelView);
			AddSubview(Input);

			// The caption may be narrower than the group but never wider.
			this.AddConstraints(
				labelView.WithSameLeft(this),
				labelView.WithSameTop(this),
				labelView.Right().LessThanOrEqualTo().RightOf(this)
			);

			// The input fills the space from under the caption to the bottom of the group, edge to
			// edge.
			this.AddConstraints(
				Input.WithSameLeft(this),
				Input.Below(labelView),
				Input.WithSameBottom(this),
				Input.WithSameRight(this)
			);

			// With no height given, the input's height comes from its own content and the group's
			// size. DevicePowerMatchView passes 36.
			if (inputHeight.HasValue)
			{
				this.AddConstraints(Input.Height().EqualTo(inputHeight.Value));
			}
		}

		public T Input { get; }
	}

	/// <summary>
	/// Represents a character for a settings stat header
	/// </summary>
	public class DeviceSettingsStat : View
	{
		/// <summary>
		/// Label
		/// </summary>
		public TextBlock Label { get; } = new TextBlock
		{
			FontSize = 12,
			StringValue = "WATTS",
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false,
		};

		/// <summary>
		/// Value
		/// </summary>
		public TextBlock Value { get; } = new TextBlock
		{
			FontFamily = "SFUIDisplay-Bold",
			FontSize = 26,
			StringValue = "---",
			TextColor = Colors.Black,
			TranslatesAutoresizingMaskIntoConstraints = false,
		};

		/// <summary>
		/// Constructs a new DeviceSettingsStat
		/// </summary>
		/// <param name="icon">Left icon</param>
		public DeviceSettingsStat(View icon)
		{
			// The caller's icon is switched to constraint-based layout here, because this
			// constructor positions it.
			icon.TranslatesAutoresizingMaskIntoConstraints = false;

			AddSubview(icon);
			AddSubview(Value);
			AddSubview(Label);

			// The icon sits at the bottom-left. The 26-point value fills the full height to its
			// right, so the value sets the stat's height.
			this.AddConstraints(
				icon.WithSameLeft(this),
				icon.WithSameBottom(this)
			);

			this.AddConstraints(
				Value.ToRightOf(icon),
				Value.WithSameTop(this),
				Value.WithSameBottom(this)
			);

			// The small caption ends at the right edge and shares the value's baseline. It
			// therefore reads on the same line as the large number, for example "--- WATTS".
			this.AddConstraints(
				Label.ToRightOf(Value),
				Label.WithSameRight(this),
				Label.WithSameBaseline(Value)
			);
		}
	}
}
