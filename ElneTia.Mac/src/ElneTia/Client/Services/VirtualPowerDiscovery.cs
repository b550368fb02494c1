/*
 * Lists trainer models from the local database and tracks which one is chosen, keeping that choice
 * as a paired-device record whose id is VirtualPowerId. The constructor restores the choice from
 * that record, and Select writes it back before raising the property change.
 */
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// The trainers from the local database; the choice is kept as the paired device VirtualPower.
    /// </summary>
    public class VirtualPowerDiscovery : ReactiveObject, IVirtualPowerDiscovery
    {
        /// <summary>
        /// Shared with VirtualPowerConnector, which gives the virtual device this same id.
        /// </summary>
        public const string VirtualPowerId = "VirtualPower";
        readonly IDevicePersistence _devicePersistence;
        Trainer _selectedTrainer;

        public VirtualPowerDiscovery(ICanQueryByLinq<Trainer> trainers, IDevicePersistence devicePersistence)
        {
            _devicePersistence = devicePersistence;
            // Read once here; trainers added to the database later are not listed.
            Trainers = trainers.Query().ToArray();
            var stored = Stored;
            // If no stored record exists or its trainer is no longer listed, the selection starts
            // null.
            _selectedTrainer = Trainers.FirstOrDefault(t => t.Id == stored?.TrainerId);
        }

        public IReadOnlyList<Trainer> Trainers { get; }

        public Trainer SelectedTrainer { get { return _selectedTrainer; } private set { this.RaiseAndSetIfChanged(ref _selectedTrainer, value); } }

        /// <summary>
        /// Reads all paired devices and picks the one with the virtual power id.
        /// </summary>
        PairedDevice Stored => _devicePersistence.GetAll().FirstOrDefault(p => p.Id == VirtualPowerId);

        /// <summary>
        /// Null with a stored record deletes it; a trainer with none creates one; a trainer with a
        /// record updates it. Null with no record changes nothing stored.
        /// </summary>
        public void Select(Trainer trainer)
        {
            var stored = Stored;
            if (trainer == null && stored != null)
                _devicePersistence.Delete(stored);
            else if (trainer != null && stored == null)
                _devicePersistence.Create(VirtualPowerId, p => p.TrainerId = trainer.Id);
            else if (trainer != null)
            {
                stored.TrainerId = trainer.Id;
                _devicePersistence.Save(stored);
            }

            // Set after persistence, so observers see the change only once it is stored.
            SelectedTrainer = trainer;
        }
    }
}
