/*
 * Draws one device as a grid cell that stacks a paired view and an unpaired view in the same
 * frame, showing one or the other depending on the device state. Bindings are created once, the
 * first time a non-null view model arrives. They push the name, type, sensor and network kind,
 * live metric values and signal strength into the two subviews, and bind the connect, select and
 * disconnect commands to their click targets. The cell also keeps a mouse tracking area sized to
 * its content, offers static icon-drawing helpers that the subviews call while painting, and can
 * fade itself in or out.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Client;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Extensions;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using View = ElneTia.Mac.Controls.Base.View;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public class DeviceCell : View<DeviceItemViewModel>, IViewFor<DeviceItemViewModel>, IViewFor, IActivatable
    {
		/// <summary>
		/// Makes InitializeBindings run at most once; later view model changes reach the subviews
		/// through the WhenAnyValue and OneWayBind chains already in place.
		/// </summary>
		private bool _bindingsCreated;

        /// <summary>
        /// Duration handed to AnimateAlpha in StartFadeAnimation, for both fade-in and fade-out.
        /// </summary>
        public const double AnimationDuration = 1;

        public DeviceCellUnpaired Unpaired { get; } = new DeviceCellUnpaired()
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        public DeviceCellPaired Paired { get; } = new DeviceCellPaired()
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        /// <summary>
        /// Gap left on the right and bottom of the subviews; the same amount is taken off the
        /// tracking area so hover is only detected over the visible content.
        /// </summary>
        private const float CellMargin = 26;

        public DeviceCell()
        {
            AddSubview(Paired);
            AddSubview(Unpaired);

            // Paired is pinned to the cell's left and top, with CellMargin given for the right and
            // bottom. Unpaired then copies Paired's frame, so the two overlap exactly and only
            // their Hidden flags decide which one is seen.
            this.AddConstraints(
                Paired.WithSameLeft(this),
                Paired.WithSameTop(this),
                Paired.AtRightOf(this, CellMargin),
                Paired.AtBottomOf(this, CellMargin));

            this.AddConstraints(Unpaired.SameAs(Paired));
        }

        /// <summary>
        /// Native-handle constructor; unlike the default constructor it adds no subviews or
        /// constraints.
        /// </summary>
        public DeviceCell(nint ptr) : base(ptr)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both subviews are disposed only on explicit disposal, before the base view is
                // disposed.
                Paired.Dispose();
                Unpaired.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeBindings()
		{
            this.OneWayBind(ViewModel, vm => vm.Name, v => v.Unpaired.DeviceName.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Name, v => v.Paired.DeviceName.StringValue).RegisterWith(this);
            // Only the unpaired view shows the device type text.
            this.OneWayBind(ViewModel, vm => vm.Type, v => v.Unpaired.DeviceType.StringValue).RegisterWith(this);

            // DistinctUntilChanged limits the show/hide swap in UpdateViewsForDeviceStateChanged
            // to actual state changes.
            this.WhenAnyValue(v => v.ViewModel.State)
                .DistinctUntilChanged()
                .Subscribe(UpdateViewsForDeviceStateChanged).RegisterWith(this);

            // Clicking the unpaired button runs Connect, clicking the paired view runs Select, and
            // the Cancel Pairing link runs Disconnect.
            this.BindCommand(ViewModel, vm => vm.Connect, v => v.Unpaired).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.Select, v => v.Paired).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.Disconnect, v => v.Unpaired.CancelPairing).RegisterWith(this);

            // Turns a "provides data" flag into a Hidden value: ProvidesPowerData true gives
            // PowerHidden false, so the power metric is shown.
            var inverseBoolConverter = new DelegateBindingTypeConverter<bool, bool>(x => !x);

            this.OneWayBind(ViewModel, vm => vm.ProvidesPowerData, v => v.Paired.PowerHidden, 
                null, null, inverseBoolConverter).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.ProvidesSpeedData, v => v.Paired.SpeedHidden,
                null, null, inverseBoolConverter).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.ProvidesCadenceData, v => v.Paired.CadenceHidden,
                null, null, inverseBoolConverter).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.ProvidesHeartRateData, v => v.Paired.HeartRateHidden,
                null, null, inverseBoolConverter).RegisterWith(this);

            // A null metric shows the dash placeholder instead of a number; for example Power 250
            // shows "250" and Power null shows MetricPlaceholders.Dashes.
            this.WhenAnyValue(v => v.ViewModel.Power)
                .Subscribe(power => Paired.Power.Value.StringValue = power.HasValue ? power.Value.ToString() : MetricPlaceholders.Dashes).RegisterWith(this);

            this.WhenAnyValue(v => v.ViewModel.Speed)
                .Subscribe(speed => Paired.Speed.Value.StringValue = speed.HasValue ? speed.Value.ToString() : MetricPlaceholders.Dashes).RegisterWith(this);

            this.WhenAnyValue(v => v.ViewModel.Cadence)
                .Subscribe(cadence => Paired.Cadence.Value.StringValue = cadence.HasValue ? cadence.Value.ToString() : MetricPlaceholders.Dashes).RegisterWith(this);

            this.WhenAnyValue(v => v.ViewModel.HeartRate)
                .Subscribe(heartRate => Paired.HeartRate.Value.StringValue = heartRate.HasValue ? heartRate.Value.ToString() : MetricPlaceholders.Dashes).RegisterWith(this);

            // A null signal strength hides the indicator, and any other value shows it and is
            // passed to the image. Layout and redraw are forced afterwards because the indicator's
            // visibility has just changed.
            this.WhenAnyValue(v => v.ViewModel.SignalStrength)
                .Subscribe(signalStrength =>
                {
                    if (signalStrength == null)
                    {
                        Paired.SignalStrengthImageHidden = true;
                    }
                    else
                    {
                        Paired.SignalStrengthImageHidden = false;
                        Paired.SignalStrengthImage.SignalStrength = signalStrength.Value;
                    }

                    Paired.Layout();
                    Paired.NeedsDisplay = true;
                }).RegisterWith(this);

            // The same sensor type is written to both subviews, read from ViewModel rather than
            // the emitted value; the subviews use it when they next draw their icons.
            this.WhenAnyValue(v => v.ViewModel.SensorType)
                .DistinctUntilChanged()
                .Subscribe(_ => Unpaired.SensorType = Paired.SensorType = ViewModel.SensorType).RegisterWith(this);

            this.WhenAnyValue(v => v.ViewModel.NetworkType)
                .DistinctUntilChanged()
                .Subscribe(_ => Unpaired.NetworkType = Paired.NetworkType = ViewModel.NetworkType).RegisterWith(this);
		}

		/// <summary>
		/// Both subviews keep the state for their own drawing. Connecting and Connected show the
		/// paired view, and any other state, such as Pairing or Search, shows the unpaired one.
		/// </summary>
		private void UpdateViewsForDeviceStateChanged(DeviceState state)
        {
            Unpaired.CurrentDeviceState = Paired.CurrentDeviceState = state;
            var hidden = state == DeviceState.Connecting || state == DeviceState.Connected;

            Unpaired.Hidden = hidden;
            Paired.Hidden = !hidden;

            Unpaired.NeedsDisplay = Paired.NeedsDisplay = true;
        }

		/// <summary>
		/// Non-generic IViewFor access; assigning anything that is not a DeviceItemViewModel sets
		/// ViewModel to null.
		/// </summary>
		object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = value as DeviceItemViewModel; }
        }

        protected override void OnViewModelChanged()
        {
            // A null view model is ignored, so bindings wait for the first real one; after that,
            // swapping view models never rebinds.
            if (ViewModel == null || _bindingsCreated)
                return;

            _bindingsCreated = true;
            InitializeBindings();
        }

        public override void UpdateTrackingAreas()
        {
            // Every existing tracking area is removed before one is added, and a null result from
            // TrackingAreas is treated as empty. The new area starts at the origin and is
            // CellMargin smaller in both directions: 300×300 bounds give a 274×274 area.
            foreach (var area in TrackingAreas() ?? new NSTrackingArea[0])
            {
                RemoveTrackingArea(area);
            }

            AddTrackingArea(new NSTrackingArea(new CGRect(0, 0, Bounds.Width - CellMargin, Bounds.Height - CellMargin),
                NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.ActiveAlways, this, null));

            base.UpdateTrackingAreas();
        }

        public override void Layout()
        {
            base.Layout();

            // Rebuilding the tracking area after each layout keeps it matched to the current
            // bounds.
            UpdateTrackingAreas();
        }

        /// <summary>
        /// Only ANT and the two Bluetooth kinds draw an icon; any other network type draws nothing.
        /// </summary>
        public static void DrawNetworkPainter(NetworkType network, NSColor color)
        {
            switch (network)
            {
                case NetworkType.ANT:
                    Icons.DrawAntIcon(color);
                    break;
                case NetworkType.Bluetooth:
                case NetworkType.BluetoothLE:
                    Icons.DrawBluetoothIcon(color);
                    break;
            }
        }

        /// <summary>
        /// Every icon is drawn with the same 1.2 scale argument, and a sensor type without its own
        /// case falls back to the power meter icon.
        /// </summary>
        public static void DrawSensorPainter(SensorType sensor, NSColor color, CGContext context)
        {
            switch (sensor)
            {
                case SensorType.SpeedSensor:
                    Icons.DrawSpeedSensorIcon(1.2f, color, context);
                    break;
                case SensorType.HeartRateMonitor:
                    Icons.DrawHeartRateMonitorIcon(1.2f, color, context);
                    break;
                case SensorType.CadenceSensor:
                    Icons.DrawCadenceSensorIcon(1.2f, color, context);
                    break;
                case SensorType.SpeedCadence:
                    Icons.DrawSpeedCadenceSensorIcon(1.2f, color, context);
                    break;
                case SensorType.ElectronicTrainer:
                    Icons.DrawElectronicTrainerIcon(1.2f, color, context);
                    break;
                case SensorType.PowerMeter:
                    Icons.DrawPowerMeterIcon(1.2f, color, context);
                    break;
                default:
                    Icons.DrawPowerMeterIcon(1.2f, color, context);
                    break;
            }
        }
        
        /// <summary>
        /// The start alpha is set before animating, so a fade always runs fully from 1 to 0 or from
        /// 0 to 1 whatever the current alpha is; onComplete may be null.
        /// </summary>
        public void StartFadeAnimation(bool fadeIn, Action onComplete = null)
        {
            if (!fadeIn)
            {
                AlphaValue = 1.0f;
                this.AnimateAlpha(0f, AnimationDuration, () =>
                 {
                     onComplete?.Invoke();
                 });
                return;
            }

            AlphaValue = 0f;
            this.AnimateAlpha(1f, AnimationDuration, () =>
            {
                onComplete?.Invoke();
            });


        }

    }
}
