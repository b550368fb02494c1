using System;
using System.Collections.Generic;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The paired devices kept in the local database.
    /// </summary>
    public interface IDevicePersistence
    {
        IReadOnlyList<PairedDevice> GetAll();

        PairedDevice Create(string id, Action<PairedDevice> initialization);

        void Save(PairedDevice device);

        void Delete(PairedDevice device);
    }
}
