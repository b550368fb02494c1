/*
 * Keeps one mode and its settings and pushes them to the devices from Apply. Each setter stores
 * its value through a change-raising property, so bound views update, then calls Apply. Apply also
 * runs on every device-service update, so a trainer that connects later receives the current
 * settings without a new call.
 */
using System;
using System.Linq;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Holds the trainer's mode and load and sends them to each connected trainer, again after
    /// every reading so that a trainer connected later follows too.
    /// </summary>
    public class TrainerService : ReactiveObject, ITrainerService, ITrainerModeManager
    {
        /// <summary>
        /// Fixed list of the three modes, the same array each time SupportedModes is read.
        /// </summary>
        static readonly TrainerMode[] AllModes = { TrainerMode.Training, TrainerMode.Resistance, TrainerMode.StandardLevel };
        readonly IDeviceService _deviceService;
        readonly IPowerMatchHelper _powerMatchHelper;
        /// <summary>
        /// Starts in Training with no target power, so nothing is sent until a target or another
        /// mode is set.
        /// </summary>
        TrainerMode _mode = TrainerMode.Training;
        int? _targetPower;
        int _resistanceLevel;
        StandardLevel _standardLevel;

        public TrainerService(IDeviceService deviceService, IPowerMatchHelper powerMatchHelper)
        {
            _deviceService = deviceService;
            _powerMatchHelper = powerMatchHelper;
            // Every device update triggers Apply, so settings are resent on each reading rather
            // than only on change.
            deviceService.Updated.Subscribe(_ => Apply());
        }

        public TrainerMode[] SupportedModes => AllModes;

        public TrainerMode Mode { get { return _mode; } private set { this.RaiseAndSetIfChanged(ref _mode, value); } }

        public int? TargetPower { get { return _targetPower; } private set { this.RaiseAndSetIfChanged(ref _targetPower, value); } }

        public int ResistanceLevel { get { return _resistanceLevel; } private set { this.RaiseAndSetIfChanged(ref _resistanceLevel, value); } }

        public StandardLevel StandardLevel { get { return _standardLevel; } private set { this.RaiseAndSetIfChanged(ref _standardLevel, value); } }

        public void SetTargetPower(int? watts)
        {
            TargetPower = watts;
            Apply();
        }

        public void SetMode(TrainerMode mode)
        {
            Mode = mode;
            Apply();
        }

        public void SetResistance(int percent)
        {
            // Clamped to 0 to 100, so 130 becomes 100 and -5 becomes 0, before any trainer
            // receives it.
            ResistanceLevel = Math.Max(0, Math.Min(100, percent));
            Apply();
        }

        public void SetStandardLevel(StandardLevel level)
        {
            StandardLevel = level;
            Apply();
        }

        /// <summary>
        /// A Training mode without a target leaves the trainer as it is.
        /// </summary>
        void Apply()
        {
            // Only devices that are both trainers and connected are sent a load; others are
            // skipped each time.
            foreach (var trainer in _deviceService.Devices.Where(d => d.IsTrainer && d.IsConnected))
            {
                // Resistance sends the percentage, StandardLevel sends the enum's numeric value,
                // and Training sends a per-trainer value from the power match helper.
                if (Mode == TrainerMode.Resistance)
                    trainer.Hardware.SetLoad(Mode, ResistanceLevel);
                else if (Mode == TrainerMode.StandardLevel)
                    trainer.Hardware.SetLoad(Mode, (int)StandardLevel);
                else if (TargetPower.HasValue)
                    trainer.Hardware.SetLoad(TrainerMode.Training, _powerMatchHelper.TargetFor(trainer, TargetPower.Value));
            }
        }
    }
}
