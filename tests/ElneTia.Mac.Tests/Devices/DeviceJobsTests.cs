/*
 * Exercises the device jobs through the view models and device services of a DeviceRig, with no
 * window involved. The jobs covered are finding devices, pairing, renaming and forgetting, trainer
 * modes and ERG targets, spindown and zero-offset calibration, virtual power, and the help and
 * notification cards. Simulated time moves only when a test calls Start or Wait, which advance the
 * rig's historical scheduler, so every assertion follows a known number of seconds. Several tests
 * call Restart to reopen the same database and check what the device layer loads back from it.
 */
using System;
using System.Linq;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Shared.Services.Interfaces.Enums;
using Xunit;

namespace ElneTia.Mac.Tests.Devices
{
    /// <summary>
    /// The device jobs through the view models and the device layer, on the stand-in radios.
    /// </summary>
    public class DeviceJobsTests
    {
        /// <summary>
        /// Hardware names the rig's radios report. Tile, Pair and Sensor find a device by exact
        /// match on these names.
        /// </summary>
        const string Trainer = "Smart Trainer 1502", HeartRate = "Heart Rate 0917", PowerMeter = "Power Meter 4721", SpeedCadence = "Speed/Cadence 3310";

        [Fact]
        public void DevicesPageCountsTheDevicesFoundAndTheRadios()
        {
            using (var rig = new DeviceRig())
            {
                var page = rig.DevicesPage();
                Assert.Equal(0, page.DeviceFoundCount);

                // Start(1) advances one second, and three devices are found by then. Two more
                // seconds bring the count to four.
                rig.Start(1);
                Assert.Equal(3, page.DeviceFoundCount);
                rig.Wait(2);
                Assert.Equal(4, page.DeviceFoundCount);
                Assert.True(page.BluetoothAvailable && page.AntAvailable);
                Assert.False(page.IsAnythingAvailable);
                Assert.Equal("Smart Trainer", rig.Tile(Trainer).Type);
            }
        }

        [Fact]
        public void PairingConnectsCancelStopsAndThePairingSurvivesARestart()
        {
            // This rig is not disposed directly. Restart releases its device service and database,
            // and the rig it returns deletes the shared folder when disposed.
            var rig = new DeviceRig().Start();
            var strap = rig.Tile(HeartRate);
            // Executing the command and subscribing runs it. The tile is Pairing at once and only
            // becomes Connected after the scheduler advances two seconds.
            strap.Connect.Execute().Subscribe();
            Assert.Equal(DeviceState.Pairing, strap.State);
            rig.Wait(2);
            Assert.Equal(DeviceState.Connected, strap.State);

            var meter = rig.Tile(PowerMeter);
            meter.Connect.Execute().Subscribe();
            // Disconnect comes before any time passes, so the pairing never completes and the
            // meter stays in Search.
            meter.Disconnect.Execute().Subscribe();
            rig.Wait(2);
            Assert.Equal(DeviceState.Search, meter.State);
            Assert.True(rig.DevicesPage().IsHeartRateConnected);

            // Only the strap's completed pairing was stored, so after reopening it reconnects
            // while the meter stays unpaired.
            using (var again = rig.Restart().Start())
            {
                Assert.Equal(DeviceState.Connected, again.Tile(HeartRate).State);
                Assert.Equal(DeviceState.Search, again.Tile(PowerMeter).State);
            }
        }

        [Fact]
        public void PairedTilesShowWhatTheirDevicesProvide()
        {
            using (var rig = new DeviceRig().Start())
            {
                var strap = rig.Pair(HeartRate);
                var trainer = rig.Pair(Trainer);
                // One second lets the paired devices send readings before they are checked.
                rig.Wait(1);

                Assert.True(strap.HeartRate > 60);
                Assert.Null(strap.Power);
                Assert.False(strap.ProvidesPowerData);
                Assert.NotNull(strap.SignalStrength);
                Assert.True(trainer.Power > 0 && trainer.Speed > 0 && trainer.Cadence > 0);
                Assert.Null(trainer.HeartRate);
                // The trainer's reading must also reach the device service's own power value.
                Assert.Equal(trainer.Power, rig.Get<IDeviceService>().Power);
            }
        }

        [Fact]
        public void SettingsRenameSetTheTrainerAndForget()
        {
            var rig = new DeviceRig().Start();
            var tile = rig.Pair(Trainer);
            var settings = rig.Settings(tile);
            settings.SetCustomName("Garage Trainer");
            Assert.Equal("Garage Trainer", tile.Name);
            Assert.True(settings.IsTrainer && settings.SupportedModes.Contains(TrainerMode.Resistance));

            settings.CurrentTrainerMode = TrainerMode.Resistance;
            settings.CurrentResistanceLevel = 50;
            // Fifteen seconds let the trainer's power settle at the new load before it is
            // compared.
            rig.Wait(15);
            Assert.Equal(210, tile.Power);

            settings.CurrentTrainerMode = TrainerMode.StandardLevel;
            settings.CurrentStandardLevel = StandardLevel.Level4;
            rig.Wait(15);
            Assert.Equal(180, tile.Power);

            using (var again = rig.Restart().Start())
            {
                var renamed = again.Tile(Trainer);
                Assert.Equal("Garage Trainer", renamed.Name);
                // Forget runs on the reopened rig. The tile goes back to Search, the name back to
                // the hardware name, and the persisted record is removed.
                again.Settings(renamed).Forget.Execute().Subscribe();
                Assert.Equal(DeviceState.Search, renamed.State);
                Assert.Equal(Trainer, renamed.Name);
                Assert.DoesNotContain(again.Get<IDevicePersistence>().GetAll(), p => p.Id == renamed.Model.Id);
            }
        }

        [Fact]
        public void ErgTargetsReachTheTrainerWithTheCustomPowerMatchOffset()
        {
            using (var rig = new DeviceRig().Start())
            {
                var tile = rig.Pair(Trainer);
                var trainer = rig.Get<ITrainerService>();
                // With no power match set, a 250 W target reads back as 250 W.
                trainer.SetTargetPower(250);
                rig.Wait(15);
                Assert.Equal(250, tile.Power);

                var settings = rig.Settings(tile);
                // Custom match with offset 10 adds the offset to the target, so 200 W reads back
                // as 210 W. The chosen mode is also stored on the device's persisted record.
                settings.PowerMatch = PowerMatch.Custom;
                settings.PowerMatchOffset = 10;
                trainer.SetTargetPower(200);
                rig.Wait(15);
                Assert.Equal(210, tile.Power);
                Assert.Equal(PowerMatch.Custom, rig.Get<IDevicePersistence>().GetAll().Single(p => p.Id == tile.Model.Id).PowerMatch);
            }
        }

        [Fact]
        public void SpindownShowsInstructionsThenTheResultCard()
        {
            using (var rig = new DeviceRig().Start())
            {
                var settings = rig.Settings(rig.Pair(Trainer));
                Assert.True(settings.IsSpindownCalibratable);
                Assert.False(settings.IsZeroOffsetCalibratable);

                // The heading starts with "Speed up", reads "Stop pedaling" after 6 seconds, and
                // reads "Calibration Complete" after 15 more. By then a success card is shown and
                // a calibration date is stored for the trainer.
                settings.SpindownCalibrate.Execute().Subscribe();
                var spindown = rig.Shown.Items.OfType<SpindownViewModel>().Single();
                Assert.StartsWith("Speed up", spindown.InstructionHeading);
                rig.Wait(6);
                Assert.Equal("Stop pedaling", spindown.InstructionHeading);
                rig.Wait(15);
                Assert.Equal("Calibration Complete", spindown.InstructionHeading);
                var success = rig.Shown.Items.OfType<CalibrationSuccessViewModel>().Single();
                Assert.NotNull(rig.Get<IDevicePersistence>().GetAll().Single(p => p.SensorType == SensorType.ElectronicTrainer).CalibrationDate);

                var closed = 0;
                // Counts how often the spindown reports its result as accepted, so the cancel
                // below can be checked.
                spindown.CalibrationResultAccepted.Subscribe(_ => closed++);
                // The fault flag makes the retried spindown fail. Cancel on the failure card must
                // then close the flow exactly once.
                rig.Sensor(Trainer).CalibrationFault = true;
                success.Retry.Execute().Subscribe();
                rig.Wait(12);
                Assert.Equal("Calibration Failed", spindown.InstructionHeading);
                rig.Shown.Items.OfType<CalibrationFailureViewModel>().Single().Cancel.Execute().Subscribe();
                Assert.Equal(1, closed);
            }
        }

        [Fact]
        public void ZeroOffsetShowsTheOffsetOrTheFailure()
        {
            using (var rig = new DeviceRig().Start())
            {
                var settings = rig.Settings(rig.Pair(PowerMeter));
                Assert.True(settings.IsZeroOffsetCalibratable && settings.IsOutputCadenceOnlyAvailable);
                Assert.Null(settings.UpdatedText);

                var done = 0;
                // Subscribing to the command itself counts each completed run.
                settings.ZeroOffsetCalibrate.Subscribe(_ => done++);
                settings.ZeroOffsetCalibrate.Execute().Subscribe();
                rig.Wait(2);
                Assert.Equal(1, done);
                Assert.False(settings.DidCalibrationFail);
                // The offset shown must lie within the handler's own lowest and highest offset.
                Assert.InRange(int.Parse(settings.OffsetText), ElneTia.Devices.Client.ZeroCalibrationHandler.LowestOffset, ElneTia.Devices.Client.ZeroCalibrationHandler.HighestOffset);
                Assert.NotNull(settings.UpdatedText);

                // The same command, run again with the fault flag set, must mark the calibration
                // as failed.
                rig.Sensor(PowerMeter).CalibrationFault = true;
                settings.ZeroOffsetCalibrate.Execute().Subscribe();
                rig.Wait(2);
                Assert.True(settings.DidCalibrationFail);
            }
        }

        [Fact]
        public void VirtualPowerWorksOutWattsFromThePairedSpeedSensor()
        {
            var rig = new DeviceRig().Start();
            var virtualPower = rig.Get<VirtualPowerDeviceViewModel>();
            Assert.False(virtualPower.IsEnabled);
            virtualPower.IsEnabled = true;
            virtualPower.TrainerManufacturer = virtualPower.TrainerManufacturers.Single(t => t.Name == "Generic Fluid");
            virtualPower.TrainerModel = virtualPower.TrainerModels.Single(t => t.Name == "Fluid Standard");
            // The chosen fluid model has no resistance levels, so that list stays empty.
            Assert.Empty(virtualPower.TrainerResistanceLevels);
            virtualPower.Save.Execute().Subscribe();

            var sensor = rig.Pair(SpeedCadence);
            rig.Wait(1);
            var device = rig.Get<DevicesModel>().Devices.OfType<VirtualDeviceModel>().Single();
            var speed = sensor.Speed.Value;
            // Expected watts are round(2.0·v + 0.0055·v³) for speed v. For v = 30 this gives 60 +
            // 148.5 = 208.5, which Math.Round's default round-to-even turns into 208.
            Assert.Equal((int)Math.Round(2.0 * speed + 0.0055 * speed * speed * speed), device.Power);
            Assert.Equal(4, rig.DevicesPage().DeviceFoundCount);

            using (var again = rig.Restart().Start())
            {
                var stored = again.Get<VirtualPowerDeviceViewModel>();
                // The enabled flag and the chosen model come back from the database after the
                // restart.
                Assert.True(stored.IsEnabled);
                Assert.Equal("Fluid Standard", stored.TrainerModel.Name);
            }
        }

        [Fact]
        public void HelpAndTheDeviceCardsShowWhenTheDeviceLayerReportsThem()
        {
            var rig = new DeviceRig();
            // Help can be shown before the device layer is started.
            rig.DevicesPage().ShowHelp.Execute().Subscribe();
            Assert.Single(rig.Shown.Items.OfType<DeviceHelpViewModel>());

            ((ElneTia.Devices.Mac.ANTHardwareConnector)rig.Get<IANTHardwareConnector>()).IsUsbOneStick = true;
            rig.Start(1);
            Assert.Single(rig.Shown.Items.OfType<NotificationAntUsbOneViewModel>());
            Assert.False(rig.DevicesPage().AntAvailable);
            // The trainer is paired so that, after the restart, the reconnect search card shows at
            // one second, is gone by three, and the trainer is Connected.
            rig.Wait(2).Pair(Trainer);

            using (var again = rig.Restart())
            {
                again.Start(1);
                Assert.Single(again.Shown.Items.OfType<PowerBeamProSearchingViewModel>());
                again.Wait(2);
                Assert.Empty(again.Shown.Items.OfType<PowerBeamProSearchingViewModel>());
                Assert.Equal(DeviceState.Connected, again.Tile(Trainer).State);
            }
        }
    }
}
