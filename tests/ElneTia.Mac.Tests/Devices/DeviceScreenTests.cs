/*
 * Runs the device screens inside the shared shell window. Each test builds a DeviceRig with the
 * shell host's presentation engine, so panels and cards land in the host's regions and their views
 * come from the region registry. Tests click buttons, set controls, advance the rig's scheduler
 * and read labels back from the views. Drive sends commands to the host's driver by reflection and
 * captures what it prints. Belonging to the RegionHost collection keeps these tests from running
 * in parallel with other tests in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Text.RegularExpressions;
using AppKit;
using ElneTia.Client;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Devices.Client;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Services;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.Views;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.Devices
{
    /// <summary>
    /// The device screens in the program's window: the device layer on the stand-in radios (DeviceRig) shows its
    /// panels and cards through the shell's presentation engine, into the regions Bootstrapper registers.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class DeviceScreenTests
    {
        /// <summary>
        /// Hardware names matched by the rig's Tile and Pair.
        /// </summary>
        const string Trainer = "Smart Trainer 1502", PowerMeter = "Power Meter 4721", SpeedCadence = "Speed/Cadence 3310";

        /// <summary>
        /// A single host instance, so every test shares one window, container and engine.
        /// </summary>
        private readonly ShellHost _host = ShellHost.Instance;

        /// <summary>
        /// SingleOrDefault gives null when the region has no item of that type and throws if it has
        /// more than one.
        /// </summary>
        private T Shown<T>(string region) => _host.Engine.ItemsInRegion(region).OfType<T>().SingleOrDefault();

        /// <summary>
        /// Looks up the region, then the controller that region made for the item, then that
        /// controller's view.
        /// </summary>
        private NSView ViewOf(string region, object item) => _host.Get<IRegionRegistry>().Get(region).GetController(item).View;

        /// <summary>
        /// "Device Settings" on the paired tile: the settings panel.
        /// </summary>
        private DeviceView Settings(DeviceRig rig, string name)
        {
            // Select opens the settings panel in the Modal region, and its view is cast to
            // DeviceView.
            rig.Tile(name).Select.Execute().Subscribe();
            return (DeviceView)ViewOf(RegionNames.Modal, Shown<DeviceViewModel>(RegionNames.Modal));
        }

        [Fact]
        public void Settings_panel_shows_the_trainer_renames_it_sets_its_mode_and_level_matches_power_and_forgets_it()
        {
            // The using declaration disposes the rig, and deletes its folder, when the method
            // ends.
            using var rig = new DeviceRig(engine: _host.Engine).Start();
            var tile = rig.Pair(Trainer);
            rig.Wait(1);
            var view = Settings(rig, Trainer);
            // Comparing tuples checks all four fields in one assertion, and a failure shows both
            // whole tuples.
            Assert.Equal(("Smart Trainer", "Bluetooth", "ble-c4:1502", true), (view.Header.DeviceType.StringValue, view.Header.NetworkType.StringValue, view.Header.FriendlyId.StringValue, view.Header.LowBatteryWarning.Hidden));
            Assert.Equal((tile.Power.ToString(), "KPH", true, false), (view.SubHeader.Power.Value.StringValue, view.SubHeader.Speed.Label.StringValue, view.SubHeader.HeartRateHidden, view.SubHeader.SignalStrengthImageHidden));

            // The name typed, then Return.
            var name = view.Content.Name.Input;
            // The field must be first responder so that the Return sent through the driver ends
            // its editing.
            _host.Window.MakeFirstResponder(name);
            name.StringValue = "Garage Trainer";
            Drive("key", "Return");
            Assert.Equal("Garage Trainer", tile.Name);

            // Each mode shows its own slider (the resistance one is dragged in the driver's test); the level
            // slider dragged to 4 sets the trainer's load.
            var trainer = view.Content.TrainerModeView;
            trainer.Mode.Input.SelectedItem = "Resistance";
            Assert.Equal((false, true), (trainer.Resistance.Hidden, trainer.Level.Hidden));
            trainer.Mode.Input.SelectedItem = "StandardLevel";
            Assert.Equal((true, false), (trainer.Resistance.Hidden, trainer.Level.Hidden));
            // Level 4 on the slider sets the same load as StandardLevel.Level4 in the jobs test,
            // so after fifteen seconds the label reads 180.
            trainer.Level.Input.Value = 4;
            rig.Wait(15);
            Assert.Equal("180", view.SubHeader.Power.Value.StringValue);

            var match = view.Content.PowerMatchView;
            match.Mode.Input.SelectedItem = "Custom";
            // Two clicks of the up arrow must show "2" in the field and store 2 as the persisted
            // offset.
            match.Spinner.Up.PerformClick(null);
            match.Spinner.Up.PerformClick(null);
            Assert.Equal((false, "2"), (match.Offset.Hidden, match.Offset.Input.StringValue));
            Assert.Equal(2, rig.Get<IDevicePersistence>().GetAll().Single(p => p.Id == tile.Model.Id).PowerMatchOffset);

            // Forget closes the modal panel and puts the tile back in Search.
            view.Footer.ForgetDeviceButton.PerformClick(null);
            Assert.Null(Shown<DeviceViewModel>(RegionNames.Modal));
            Assert.Equal(DeviceState.Search, tile.State);
        }

        [Fact]
        public void Calibrations_run_from_the_settings_panel_and_their_results_show_there()
        {
            using var rig = new DeviceRig(engine: _host.Engine).Start();
            rig.Pair(Trainer);
            var view = Settings(rig, Trainer);
            view.Content.SpindownView.CalibrateButton.PerformClick(null);
            var calibration = (CalibrationView)ViewOf(RegionNames.Modal, Shown<SpindownViewModel>(RegionNames.Modal));
            // 21 seconds is the 6 seconds of speeding up plus the 15 seconds of coasting that the
            // spindown takes.
            rig.Wait(21);
            Assert.Equal("Calibration Complete", calibration.Content.InstructionHeading.StringValue);
            var success = Shown<CalibrationSuccessViewModel>(RegionNames.Notification);
            ((NotificationCalibrationSuccessView)ViewOf(RegionNames.Notification, success)).AcceptButton.PerformClick(null);
            Assert.Null(Shown<SpindownViewModel>(RegionNames.Modal));
            var spindown = view.Content.SpindownView.DataView;
            // The no-data view hides and the date label shows today's date in the current
            // culture's "MMM d, yyyy" format.
            Assert.Equal((true, DateTime.Now.ToString("MMM d, yyyy")), (spindown.NoData.Hidden, spindown.Updated.StringValue));

            // The trainer's panel is closed before the power meter is paired and its own panel
            // opened.
            view.Footer.CloseButton.PerformClick(null);
            rig.Pair(PowerMeter);
            view = Settings(rig, PowerMeter);
            // A power meter hides the spindown section and shows the manual-zero and cadence-only
            // sections.
            Assert.Equal((true, false, false), (view.Content.SpindownViewHidden, view.Content.ManualZeroViewHidden, view.Content.CadenceOnlyViewHidden));
            var zero = view.Content.ManualZeroView;
            zero.CalibrateButton.PerformClick(null);
            // The progress indicator shows right after the click. After two seconds it hides again
            // and the calibrate button is visible.
            Assert.False(zero.DataView.InProgress.Hidden);
            rig.Wait(2);
            Assert.Equal((true, false), (zero.DataView.InProgress.Hidden, zero.CalibrateButton.Hidden));
            Assert.InRange(int.Parse(zero.DataView.Offset.StringValue), ZeroCalibrationHandler.LowestOffset, ZeroCalibrationHandler.HighestOffset);

            // Cadence only, as a click leaves the box: the meter's power is no longer used.
            view.Content.CadenceOnlyView.Checkbox.Checked = true;
            // One second lets the cadence-only setting reach the device before the power label is
            // read.
            rig.Wait(1);
            Assert.Equal(MetricPlaceholders.Dashes, view.SubHeader.Power.Value.StringValue);
            view.Footer.CloseButton.PerformClick(null);
        }

        [Fact]
        public void Help_and_the_VirtualPower_settings_draw()
        {
            // The rig is never started, because help and the virtual power panel draw without any
            // devices.
            using var rig = new DeviceRig(engine: _host.Engine);
            var page = rig.DevicesPage();
            page.ShowHelp.Execute().Subscribe();
            page.ShowVirtualPowerSettings.Execute().Subscribe();
            foreach (var item in _host.Engine.ItemsInRegion(RegionNames.Modal))
            {
                var root = ViewOf(RegionNames.Modal, item);
                // Drawing the root and every descendant view runs each view's drawing code once.
                foreach (var view in RegionHost.Find<NSView>(root).Prepend(root))
                    view.DrawRect(view.Bounds);
            }
            Assert.NotNull(Shown<DeviceHelpViewModel>(RegionNames.Modal));
            // Clears the modal region so the next test starts with it empty.
            _host.Engine.RemoveAll(RegionNames.Modal);
        }

        /// <summary>
        /// The rig's devices page shown in the window's main region, its view given to the action; then the
        /// shell's own sections again and the rig disposed.
        /// </summary>
        private void OnDevicesPage(DeviceRig rig, Action<DevicesViewModel, DevicesView> action)
        {
            // The devices page refreshes on a timer of the main loop.
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new NSRunloopScheduler());
            // Everything after this sits in try/finally, so the shell is restored and the rig
            // disposed even when the action fails.
            var page = rig.DevicesPage();
            try
            {
                _host.Engine.Show(RegionNames.Main, page);
                var devices = (DevicesView)_host.Main.TabRegion.GetController(page).View;
                // Runs the main loop for a tenth of a second so the page can lay out and its timer
                // can fire before the action reads it.
                ShellHost.Run(0.1);
                action(page, devices);
            }
            finally
            {
                // The modal region is cleared first, then Calendar is clicked to bring the shell's
                // sections back, then the page is removed and the rig disposed.
                _host.Engine.RemoveAll(RegionNames.Modal);
                // The shell's own sections again.
                _host.Main.View.NavigationView.Subviews.OfType<MainNavigationButton>().Single(b => b.Title == "Calendar").PerformClick(null);
                _host.Engine.Remove(RegionNames.Main, page);
                rig.Dispose();
                // Puts back the scheduler replaced at the top of this method.
                RxApp.MainThreadScheduler = CurrentThreadScheduler.Instance;
            }
        }

        [Fact]
        public void VirtualPower_set_in_its_panel_shows_the_watts_worked_out_from_the_speed_sensor()
        {
            // Not in a using block, because OnDevicesPage disposes the rig.
            var rig = new DeviceRig(engine: _host.Engine).Start();
            OnDevicesPage(rig, (page, devices) =>
            {
                // The enable button opens the virtual power panel in the Modal region.
                devices.VirtualPowerExpanded.EnableButton.PerformClick(null);
                ShellHost.Run(0.1);
                var panel = (VirtualPowerDeviceView)ViewOf(RegionNames.Modal, page.VirtualPowerDeviceViewModel);
                // The inputs stay hidden until the checkbox is checked, and the model list stays
                // hidden until a manufacturer is chosen.
                Assert.True(panel.InputView.Hidden);
                panel.EnableView.Checkbox.Checked = true;
                var input = panel.InputView;
                Assert.Equal((false, true), (input.Hidden, input.ModelInput.Hidden));
                input.ManufacturerInput.SelectedItem = "Generic Magnetic";
                input.ModelInput.SelectedItem = "Magnetic Five-Level";
                // This model has resistance levels, so its level list shows, unlike the fluid
                // model in the jobs test.
                Assert.False(input.ResistanceInput.Hidden);
                input.ResistanceInput.SelectedItem = "Level 3";
                panel.Footer.CloseButton.PerformClick(null);
                Assert.Null(Shown<VirtualPowerDeviceViewModel>(RegionNames.Modal));

                rig.Pair(SpeedCadence);
                rig.Wait(1);
                ShellHost.Run(0.1);
                var watts = rig.Get<DevicesModel>().Devices.OfType<VirtualDeviceModel>().Single().Power;
                Assert.True(watts > 0);
                // Once the virtual device has power, the connected view is the one shown.
                Assert.Same(devices.VirtualPowerConnected, devices.VirtualPowerContent);
                // The virtual device that joined while the page shows gets no tile, as on the page's opening.
                Assert.DoesNotContain(devices.DeviceCellCollection.Subviews.OfType<ElneTia.Mac.ViewElements.DeviceCell>(), c => c.ViewModel.Model is VirtualDeviceModel);
                Assert.Equal(("Generic Magnetic", "Level 3", watts.ToString()), (devices.VirtualPowerConnected.TrainerMakeValue.StringValue, devices.VirtualPowerConnected.ResistanceValue.StringValue, devices.VirtualPowerConnected.WattsValue.StringValue));

                // Opened again, its lists follow the choices as the first time.
                page.ShowVirtualPowerSettings.Execute().Subscribe();
                panel = (VirtualPowerDeviceView)ViewOf(RegionNames.Modal, page.VirtualPowerDeviceViewModel);
                panel.InputView.ManufacturerInput.SelectedItem = "Generic Fluid";
                // Intersect keeps the order of the panel's own list, so the two fluid models must
                // appear in this order and the magnetic model must be gone.
                Assert.Equal(new[] { "Fluid Heavy", "Fluid Standard" }, panel.InputView.ModelInput.Items.Intersect(new[] { "Fluid Heavy", "Fluid Standard", "Magnetic Five-Level" }));
                // Cancel closes the panel without saving.
                panel.Footer.CancelButton.PerformClick(null);
            });
        }

        [Fact]
        public void VirtualPower_on_from_a_saved_choice_shows_its_watts_on_a_page_opened_after_it_joined()
        {
            // This rig is not disposed. Its Restart releases it, and OnDevicesPage disposes the
            // rig that Restart returns.
            var saved = new DeviceRig(engine: _host.Engine).Start();
            var virtualPower = saved.Get<VirtualPowerDeviceViewModel>();
            virtualPower.IsEnabled = true;
            virtualPower.TrainerManufacturer = virtualPower.TrainerManufacturers.Single(t => t.Name == "Generic Fluid");
            virtualPower.TrainerModel = virtualPower.TrainerModels.Single(t => t.Name == "Fluid Standard");
            virtualPower.Save.Execute().Subscribe();
            saved.Pair(SpeedCadence);

            // The next start: the paired sensor reconnects and the virtual device joins before Devices is opened.
            var rig = saved.Restart().Start();
            // The watts are read before the page is opened. Value throws if the virtual device has
            // no power yet.
            var watts = rig.Get<DevicesModel>().Devices.OfType<VirtualDeviceModel>().Single().Power.Value;
            OnDevicesPage(rig, (page, devices) => Assert.Equal(watts.ToString(), devices.VirtualPowerConnected.WattsValue.StringValue));
        }

        [Fact]
        public void The_trainer_search_card_stays_until_its_Cancel()
        {
            var paired = new DeviceRig(engine: _host.Engine).Start();
            paired.Pair(Trainer);
            // One second in, the reconnect search card is showing.
            using var rig = paired.Restart().Start(1);
            var card = Shown<PowerBeamProSearchingViewModel>(RegionNames.Notification);
            Assert.NotNull(card);
            // The card comes from the shell's container; in the program that holds this device layer too.
            var own = _host.Get<IDeviceAutoconnector>();
            // Registering again replaces the shell's autoconnector, and the finally block puts the
            // shell's own one back even if the click throws.
            _host.IoC.Register(rig.Get<IDeviceAutoconnector>());
            try
            {
                ((NotificationPowerBeamProSearchingView)ViewOf(RegionNames.Notification, card)).CancelButton.PerformClick(null);
            }
            finally
            {
                _host.IoC.Register(own);
            }
            Assert.Null(Shown<PowerBeamProSearchingViewModel>(RegionNames.Notification));
            // After two more seconds the cancelled trainer is still in Search, not Connected.
            rig.Wait(2);
            Assert.Equal(DeviceState.Search, rig.Tile(Trainer).State);
        }

        [Fact]
        public void The_drivers_type_drags_the_resistance_slider_to_the_value()
        {
            using var rig = new DeviceRig(engine: _host.Engine).Start();
            var tile = rig.Pair(Trainer);
            var view = Settings(rig, Trainer);
            view.Content.TrainerModeView.Mode.Input.SelectedItem = "Resistance";

            var tree = Drive("tree", "");
            // Takes the number written after "#" on the first SettingSlider line of the driver's
            // view tree.
            var slider = Regex.Match(tree, @"#(\d+) SettingSlider").Groups[1].Value;
            // The result is the printed output followed by the answer, so "ok" means nothing was
            // printed and the command succeeded.
            Assert.Equal("ok", Drive("type", $"#{slider} 50"));
            Assert.Equal(50, view.Content.TrainerModeView.Resistance.Input.Value);
            rig.Wait(15);
            Assert.Equal(210, tile.Power);
            view.Footer.CloseButton.PerformClick(null);
        }

        /// <summary>
        /// One command of the host's driver (the stand-in's AppHost), as a line of its standard input; what it prints
        /// and answers.
        /// </summary>
        private static string Drive(string command, string argument)
        {
            // Finds the non-public static Execute method on the AppHost type, in the assembly that
            // holds NSApplication.
            var execute = typeof(NSApplication).Assembly.GetType("AppKit.AppHost").GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Static);
            var output = Console.Out;
            var printed = new StringWriter();
            // Console output is redirected so the driver's printing can be captured. The finally
            // block restores it even when Invoke throws.
            Console.SetOut(printed);
            try
            {
                var answer = (string)execute.Invoke(null, new object[] { command, argument });
                // Printed text comes first, followed by the returned answer.
                return printed.ToString() + answer;
            }
            finally
            {
                Console.SetOut(output);
            }
        }
    }
}
