/*
 * Reads and changes the stored paired devices, with one commit after every create, save or delete,
 * so each change is committed before the method returns. The repository capabilities and the unit
 * of work all arrive through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Stores paired devices through their repository; each change is committed at once.
    /// </summary>
    public class DevicePersistence : IDevicePersistence, IAntDeviceIdentityChangedListener
    {
        readonly ICanQueryByLinq<PairedDevice> _query;
        readonly ICanCreate<PairedDevice> _create;
        readonly ICanSave<PairedDevice> _save;
        readonly ICanDelete<PairedDevice> _delete;
        readonly IUnitOfWork _unitOfWork;

        public DevicePersistence(ICanQueryByLinq<PairedDevice> query, ICanCreate<PairedDevice> create, ICanSave<PairedDevice> save, ICanDelete<PairedDevice> delete, IUnitOfWork unitOfWork)
        {
            _query = query;
            _create = create;
            _save = save;
            _delete = delete;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// ToArray takes a snapshot, so later changes to the store do not alter a list already
        /// returned.
        /// </summary>
        public IReadOnlyList<PairedDevice> GetAll() => _query.Query().ToArray();

        public PairedDevice Create(string id, Action<PairedDevice> initialization)
        {
            // The id is set before the optional initializer runs, so the initializer sees it and
            // can still change it; a null initializer leaves only the id set.
            var device = _create.Create(x => { x.Id = id; initialization?.Invoke(x); }, null);
            _unitOfWork.Commit();
            return device;
        }

        public void Save(PairedDevice device)
        {
            _save.Save(device);
            _unitOfWork.Commit();
        }

        public void Delete(PairedDevice device)
        {
            _delete.Delete(device);
            _unitOfWork.Commit();
        }
    }
}
