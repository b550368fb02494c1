using System.Collections.Generic;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The trainers estimated power knows and the one chosen.
    /// </summary>
    public interface IVirtualPowerDiscovery
    {
        IReadOnlyList<Trainer> Trainers { get; }

        /// <summary>
        /// The trainer model or resistance level chosen; null while estimated power is off.
        /// </summary>
        Trainer SelectedTrainer { get; }

        void Select(Trainer trainer);
    }
}
