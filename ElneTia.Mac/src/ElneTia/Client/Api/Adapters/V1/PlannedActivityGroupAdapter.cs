using System;
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V1;

namespace ElneTia.Client.Api.Adapters.V1
{
    /// <summary>
    /// Registered for the kind, which the API does not serve yet; the sync leaves it out.
    /// </summary>
    public class PlannedActivityGroupAdapter : ISyncAdapter<PlannedActivityGroup, PlannedActivityGroupModel>
    {
        public string Resource => throw new NotSupportedException("The API serves no planned activity groups.");

        public void Update(PlannedActivityGroup entity, PlannedActivityGroupModel model)
        {
            throw new NotSupportedException("The API serves no planned activity groups.");
        }
    }
}
