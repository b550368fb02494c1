/*
 * Keeps a Mac devices screen in step with a DevicesViewModel. Bindings made once in ViewDidLoad
 * drive the Bluetooth and ANT status header, the device count and the virtual power panel. Device
 * cells exist only while the view is visible: WillAppear rebuilds one item view model per
 * non-virtual device, add and remove events adjust _devices under _syncLock, and WillDisappear
 * tears them all down. While the view is visible, a main-thread timer refreshes the empty state
 * and the count text. The virtual power panel switches between connected, expanded and collapsed
 * views, and its show and hide buttons flip the panel state and persist it.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Client.Desktop.Models;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Views;
using Foundation;
using AppKit;
using ReactiveUI;
using System.Linq;
using ElneTia.Client.Domain;

namespace ElneTia.Mac.ViewControllers
{
    public class DevicesViewController : ViewController<DevicesView, DevicesViewModel>
	{
        /// <summary>
        /// Guards _devices and the cell collection against the timer, appear/disappear and
        /// add/remove paths. C# locks are reentrant, so WillAppear can call ClearViewModels while
        /// already holding this lock.
        /// </summary>
        private readonly object _syncLock = new object();
        /// <summary>
        /// One item view model per visible cell. RemoveDevice and the duplicate check in AddDevice
        /// find entries by Model.Id.
        /// </summary>
        private readonly List<DeviceItemViewModel> _devices = new List<DeviceItemViewModel>();

        /// <summary>
        /// Set in WillAppear and cleared in WillDisappear. It gates ItemsAdded events and timer
        /// refreshes.
        /// </summary>
        private bool _viewIsVisible;

        /// <summary>
        /// Backing field for VirtualDevice. The Power binding follows it through the property's
        /// change notification.
        /// </summary>
        private VirtualDeviceModel _virtualDevice;

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();
            this.BindCommand(ViewModel, vm => vm.ShowVirtualPowerSettings, vc => vc.View.VirtualPowerExpanded.EnableButton)
                .RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.ShowVirtualPowerSettings, vc => vc.View.VirtualPowerConnected.Settings)
                .RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.ShowHelp, vc => vc.View.Footer.TroubleshootingButton)
                .RegisterWith(this);

            // Available shows a green "On" and hides the help icon. Otherwise it shows a grey "Not
            // Available" with the help icon visible.
            this.WhenAnyValue(vc => vc.ViewModel.BluetoothAvailable).Subscribe(available => { 
                var value = View.StatusHeader.BluetoothValue;
                if (available)
                {
                    value.StringValue = "On";
                    value.TextColor = Colors.Green;
                }
                else
                {
                    value.StringValue = "Not Available";
                    value.TextColor = Colors.Grey;
                }
                View.StatusHeader.BluetoothHelpIcon.Hidden = available;

                View.StatusHeader.Refresh();                
            }).RegisterWith(this);            

            // Same rule as the Bluetooth status, applied to the ANT row.
            this.WhenAnyValue(vc => vc.ViewModel.AntAvailable).Subscribe(available =>
            {
                if (available)
                {
                    View.StatusHeader.AntValue.StringValue = "On";
                    View.StatusHeader.AntValue.TextColor = Colors.Green;
                }
                else
                {
                    View.StatusHeader.AntValue.StringValue = "Not Available";
                    View.StatusHeader.AntValue.TextColor = Colors.Grey;
                }
                View.StatusHeader.AntHelpIcon.Hidden = available;

                View.StatusHeader.Refresh();
            }).RegisterWith(this);

            // This binding always uses the plural. SetDeviceFoundCount rewrites the same label on
            // each timer tick, so a count of 1 becomes "1 Device Found".
            this.OneWayBind(
                ViewModel, 
                vm => vm.DeviceFoundCount, 
                vc => vc.View.StatusHeader.DeviceCountValue.StringValue, 
                new DelegateBindingTypeConverter<int, string>(c => $"{c} Devices Found"))
                .RegisterWith(this);

            // Stays hidden until WillAppear shows it.
            View.DeviceCellCollection.Hidden = true;

            // Additions are dropped while the view is hidden. This loses nothing, because
            // WillAppear rebuilds cells from the full Devices collection.
            this.WhenAnyObservable(vc => vc.ViewModel.Devices.ItemsAdded)
                .SubscribeOn(RxApp.MainThreadScheduler)
                .Where(_ => _viewIsVisible).Subscribe(AddDevice)
                .RegisterWith(this);

            // Removals are not gated by visibility. RemoveDevice returns early for any Id it holds
            // no cell for.
            this.WhenAnyObservable(vc => vc.ViewModel.Devices.BeforeItemsRemoved)
                .SubscribeOn(RxApp.MainThreadScheduler)
                .Subscribe(RemoveDevice)
                .RegisterWith(this);

            // Fires at once (TimeSpan.Zero), then every 1.1 seconds on the main thread.
            Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(1.1), RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    lock (_syncLock)
                    {
                        if (_viewIsVisible)
                            UpdateDeviceCollectionView();
                    }
                })
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.ShowVirtualPowerPanel, vc => vc.ShowVirtualPowerCTA).RegisterWith(this);
            // A change to any of these four properties refreshes the trainer labels and re-picks
            // the panel view.
            this.WhenAnyValue(
                    vc => vc.ViewModel.VirtualPowerDeviceViewModel.IsEnabled,
                    vc => vc.ViewModel.VirtualPowerDeviceViewModel.TrainerModel,
                    vc => vc.ViewModel.VirtualPowerDeviceViewModel.TrainerManufacturer,
                    vc => vc.ViewModel.VirtualPowerDeviceViewModel.TrainerResistanceLevel)
                .Subscribe(_ => SetVirtualPowerSettings()).RegisterWith(this);

            // Tracks the first virtual device in the collection: the one already there when the
            // collection is bound, then later changes. Nulls are filtered out, so once a virtual
            // device is found, VirtualDevice is never reset to null.
            this.WhenAnyObservable(vc => vc.ViewModel.Devices.Changed)
                .Select(_ => ViewModel.Devices)
                .Merge(this.WhenAnyValue(vc => vc.ViewModel.Devices))
                .Select(devices => devices?.OfType<VirtualDeviceModel>().FirstOrDefault())
                .Where(x => x != null)
                .Subscribe(d => VirtualDevice = d)
                .RegisterWith(this);

            // Watches Power through the current VirtualDevice. A null device or null power shows
            // the dash placeholder.
            this.WhenAnyValue(vc => vc.VirtualDevice.Power)
                .Subscribe(power =>
                {
                    View.VirtualPowerConnected.WattsValue.StringValue = power?.ToString() ?? Client.MetricPlaceholders.Dashes;
                    View.VirtualPowerConnected.Layout();
                })
                .RegisterWith(this);

            // The show and hide buttons both call the same toggle, so either one flips the stored
            // panel state.
            Observable.FromEventPattern(ev => View.VirtualPowerCollapsed.ShowButton.Activated += ev, ev => View.VirtualPowerCollapsed.ShowButton.Activated -= ev)
                .Subscribe(_ => this.ToggleVirtualPowerExpanded()).RegisterWith(this);

            Observable.FromEventPattern(ev => View.VirtualPowerExpanded.HideButton.Activated += ev, ev => View.VirtualPowerExpanded.HideButton.Activated -= ev)
                .Subscribe(_ => this.ToggleVirtualPowerExpanded()).RegisterWith(this);
            
        }

        /// <summary>
        /// Raising the change lets the WhenAnyValue on VirtualDevice.Power move to the newly found
        /// device.
        /// </summary>
        private VirtualDeviceModel VirtualDevice
        {
            get => _virtualDevice;
            set
            {
                _virtualDevice = value;
                OnPropertyChanged(nameof(VirtualDevice));
            }
        }

        /// <summary>
        /// Marks the view visible before rebuilding, so ItemsAdded events that arrive after this
        /// point add cells.
        /// </summary>
        public override void WillAppear()
        {
            base.WillAppear();

            SelectMainNavTab();
            ShowVirtualPowerCTA = ViewModel?.ShowVirtualPowerPanel ?? false;
            View.DeviceCellCollection.Hidden = false;
            _viewIsVisible = true;
            lock (_syncLock)
            {                
                ClearViewModels();
                // Virtual devices get no cell. ToList takes a snapshot before cells are created.
                ViewModel.Devices.Where(d => !(d is VirtualDeviceModel)).ToList().ForEach(CreateDeviceViewModel);
            }
        }

        /// <summary>
        /// Hides the collection and stops further additions before dropping every cell.
        /// </summary>
        public override void WillDisappear()
        {
            base.WillDisappear();

            View.DeviceCellCollection.Hidden = true;
            _viewIsVisible = false;
            ClearViewModels();
        }

        /// <summary>
        /// Removes each cell, deregisters its view model, then empties the list. WillAppear calls
        /// this while already holding the lock.
        /// </summary>
        private void ClearViewModels()
        {
            lock (_syncLock)
            {
                _devices.ForEach(vm =>
                {
                    View.DeviceCellCollection.RemoveViewModel(vm);
                    Deregister(vm, true);
                });
                _devices.Clear();
            }
        }

        private void SelectMainNavTab()
        {
            // Looks up the main region's container. If it is not a MainContentViewController, no
            // tab is selected.
            var manager = AppDelegate.Accessor.Get<IRegionContainerManager>();
            var tabContainer = manager.Get(manager.GetInfo(RegionNames.Main), true) as MainContentViewController;
            tabContainer?.TabRegion.Select("Devices");
        }

        /// <summary>
        /// Resolves a fresh item view model from the accessor and attaches the device model to it.
        /// </summary>
        private DeviceItemViewModel CreateItemViewModel(DeviceModel model)
        {
            var vm = ViewModel.Accessor.Get<DeviceItemViewModel>();
            vm.Model = model;
            return vm;
        }

        /// <summary>
        /// Picks between the empty view and the list. For example, count 0 shows EmptyView and
        /// hides the list, count 3 gives "3 Devices Found", and count 1 gives "1 Device Found".
        /// </summary>
        private void SetDeviceFoundCount()
        {
            var deviceCount = ViewModel?.DeviceFoundCount ?? 0;

            bool showDevices = (deviceCount) > 0;

            View.EmptyView.Hidden = showDevices;
            View.ScrollView.Hidden = !showDevices;
            View.DeviceCellCollection.Hidden = !showDevices;
            View.StatusHeader.DeviceCountValue.StringValue = (deviceCount) == 1 ? $"{deviceCount} Device Found" : $"{deviceCount} Devices Found";
        }

        private void UpdateDeviceCollectionView()
        {
            lock (_syncLock)
            {
                SetDeviceFoundCount();
            }
        }

        /// <summary>
        /// Callers hold _syncLock. Registering with the controller lets a later Deregister release
        /// the view model along with its cell.
        /// </summary>
        private void CreateDeviceViewModel(DeviceModel model)
        {
            var vm = CreateItemViewModel(model);
            _devices.Add(vm);
            View.DeviceCellCollection.AddViewModel(vm);
            vm.RegisterWith(this);
        }

        private void AddDevice(DeviceModel model)
        {
            lock (_syncLock)
            {
                // Virtual devices get no cell, as in WillAppear. Matches on Model.Id, so a device
                // reported twice still gets only one cell.
                if (model is VirtualDeviceModel || _devices.Any(x => x.Model.Id == model.Id))
                    return;

                CreateDeviceViewModel(model);
            }
        }

        /// <summary>
        /// Matches on Model.Id, so a different instance of the same device still removes its cell.
        /// </summary>
        private void RemoveDevice(DeviceModel model)
        {
            lock (_syncLock)
            {
                var itemVm = _devices.FirstOrDefault(x => x.Model.Id == model.Id);

                if (itemVm == null)
                    return;

                _devices.Remove(itemVm);
                View.DeviceCellCollection.RemoveViewModel(itemVm);
                Deregister(itemVm, true);
            }
        }

        /// <summary>
        /// The getter reads the view model, while the setter only chooses the panel view. When
        /// virtual power is enabled, the connected view wins whatever the value; otherwise true
        /// shows the expanded view and false the collapsed one.
        /// </summary>
        private bool ShowVirtualPowerCTA
        {
            get => ViewModel?.ShowVirtualPowerPanel ?? false;
            set
            {
                if (ViewModel?.VirtualPowerDeviceViewModel.IsEnabled ?? false)
                {                    
                    View.VirtualPowerContent = View.VirtualPowerConnected;
                }
                else
                {
                    View.VirtualPowerContent = value ? View.VirtualPowerExpanded : (NSView)View.VirtualPowerCollapsed;
                }
            }
        }

        /// <summary>
        /// Null trainer make or model shows dashes. A null resistance level hides both its label
        /// and its value.
        /// </summary>
        private void SetVirtualPowerSettings()
        {
            if (ViewModel?.VirtualPowerDeviceViewModel.TrainerManufacturer != null)
            {
                View.VirtualPowerConnected.TrainerMakeValue.StringValue = ViewModel.VirtualPowerDeviceViewModel.TrainerManufacturer.Name;
            }
            else
            {
                View.VirtualPowerConnected.TrainerMakeValue.StringValue = Client.MetricPlaceholders.Dashes;
            }

            if (ViewModel?.VirtualPowerDeviceViewModel.TrainerModel != null)
            {
                View.VirtualPowerConnected.TrainerModelValue.StringValue = ViewModel.VirtualPowerDeviceViewModel.TrainerModel.Name;
            }
            else
            {
                View.VirtualPowerConnected.TrainerModelValue.StringValue = Client.MetricPlaceholders.Dashes;
            }

            if (ViewModel?.VirtualPowerDeviceViewModel.TrainerResistanceLevel != null)
            {
                View.VirtualPowerConnected.ResistanceLabel.Hidden = false;
                View.VirtualPowerConnected.ResistanceValue.Hidden = false;
                View.VirtualPowerConnected.ResistanceValue.StringValue = ViewModel.VirtualPowerDeviceViewModel.TrainerResistanceLevel.Name;
            }
            else
            {
                View.VirtualPowerConnected.ResistanceLabel.Hidden = true;
                View.VirtualPowerConnected.ResistanceValue.Hidden = true;
            }

            // Re-applies the panel choice, so turning IsEnabled on or off switches to or from the
            // connected view.
            this.ShowVirtualPowerCTA = ViewModel.ShowVirtualPowerPanel;
            View.VirtualPowerConnected.NeedsLayout = true;
        }

        /// <summary>
        /// Flips ShowVirtualPowerPanel and persists it through the command. The panel view is then
        /// re-picked from the new value.
        /// </summary>
        private void ToggleVirtualPowerExpanded()
        {
            if (ViewModel == null)
                return;

            ViewModel.ShowVirtualPowerPanel = !ViewModel.ShowVirtualPowerPanel;

            ViewModel.PersistVirtualPowerPanelState.ExecuteCommand(null);

            this.ShowVirtualPowerCTA = ViewModel.ShowVirtualPowerPanel;
        }
    }
}
