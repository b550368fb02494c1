/*
 * Edits the estimated-power trainer choice held by IVirtualPowerDiscovery. It uses three cascading
 * pickers over one flat Trainer list linked by ParentId: manufacturers have no parent, models
 * point to a manufacturer, and resistance levels point to a model. Picking a manufacturer refills
 * the models, and picking a model refills the levels. Load maps the stored SelectedTrainer back
 * onto the pickers. Save stores the deepest item picked, or null when disabled, and Cancel reloads
 * the stored choice.
 */
using System;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Estimated power settings: whether it is on, and the trainer make, model and resistance level
    /// it is worked out for.
    /// </summary>
    public class VirtualPowerDeviceViewModel : ViewModel
    {
        public VirtualPowerDeviceViewModel(IAccessor accessor) : base(accessor)
        {
            var discovery = Accessor.Get<IVirtualPowerDiscovery>();
            // The deepest choice wins. If enabled with a model and no level, the model is stored;
            // if only a manufacturer is picked, null is stored.
            Save = ReactiveCommand.Create(() => discovery.Select(IsEnabled ? TrainerResistanceLevel ?? TrainerModel : null));
            Cancel = ReactiveCommand.Create(() => Load(discovery));

            // Filled before the subscriptions below. Those subscriptions fire at once with null
            // and set both lower lists to empty arrays, so Load's lookups never search a null
            // list.
            TrainerManufacturers = ChildrenOf(discovery, null);
            // The one instance outlives each settings panel that disposes it, so its lists follow the
            // choices for as long as it lives.
            this.WhenAnyValue(x => x.TrainerManufacturer)
                .Subscribe(make => TrainerModels = make == null ? new Trainer[0] : ChildrenOf(discovery, make.Id));
            this.WhenAnyValue(x => x.TrainerModel)
                .Subscribe(model => TrainerResistanceLevels = model == null ? new Trainer[0] : ChildrenOf(discovery, model.Id));
            Load(discovery);
        }

        /// <summary>
        /// Returns the siblings under one parent, sorted by name; a null parentId gives the top
        /// level, the manufacturers.
        /// </summary>
        static Trainer[] ChildrenOf(IVirtualPowerDiscovery discovery, int? parentId) =>
            discovery.Trainers.Where(t => t.ParentId == parentId).OrderBy(t => t.Name).ToArray();

        /// <summary>
        /// Shows the stored choice: the chosen trainer is a model, or a resistance level of one.
        /// </summary>
        void Load(IVirtualPowerDiscovery discovery)
        {
            // Example: a stored level L under model M under manufacturer K gives parent M, whose
            // ParentId is K, so isLevel is true and model is M. A stored model M gives parent K,
            // whose ParentId is null, so model is M itself.
            var chosen = discovery.SelectedTrainer;
            var parent = discovery.Trainers.FirstOrDefault(t => t.Id == chosen?.ParentId);
            var isLevel = parent?.ParentId != null;
            var model = isLevel ? parent : chosen;
            // With nothing stored, every lookup below finds nothing, so all three pickers clear.
            IsEnabled = chosen != null;
            // The order matters. Setting the manufacturer refills TrainerModels through its
            // subscription before the model is looked up, and setting the model refills the levels
            // before the level lookup.
            TrainerManufacturer = TrainerManufacturers.FirstOrDefault(t => t.Id == model?.ParentId);
            TrainerModel = TrainerModels.FirstOrDefault(t => t.Id == model?.Id);
            // chosen cannot be null when isLevel is true, because isLevel needs a parent found
            // through chosen.
            TrainerResistanceLevel = isLevel ? TrainerResistanceLevels.FirstOrDefault(t => t.Id == chosen.Id) : null;
        }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        bool _isEnabled;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { this.RaiseAndSetIfChanged(ref _isEnabled, value); }
        }

        Trainer[] _trainerManufacturers;

        public Trainer[] TrainerManufacturers
        {
            get { return _trainerManufacturers; }
            set { this.RaiseAndSetIfChanged(ref _trainerManufacturers, value); }
        }

        Trainer[] _trainerModels;

        public Trainer[] TrainerModels
        {
            get { return _trainerModels; }
            set { this.RaiseAndSetIfChanged(ref _trainerModels, value); }
        }

        Trainer[] _trainerResistanceLevels;

        public Trainer[] TrainerResistanceLevels
        {
            get { return _trainerResistanceLevels; }
            set { this.RaiseAndSetIfChanged(ref _trainerResistanceLevels, value); }
        }

        Trainer _trainerManufacturer;

        public Trainer TrainerManufacturer
        {
            get { return _trainerManufacturer; }
            set { this.RaiseAndSetIfChanged(ref _trainerManufacturer, value); }
        }

        Trainer _trainerModel;

        public Trainer TrainerModel
        {
            get { return _trainerModel; }
            set { this.RaiseAndSetIfChanged(ref _trainerModel, value); }
        }

        Trainer _trainerResistanceLevel;

        public Trainer TrainerResistanceLevel
        {
            get { return _trainerResistanceLevel; }
            set { this.RaiseAndSetIfChanged(ref _trainerResistanceLevel, value); }
        }
    }
}
