// Stands in for the product's web API: what every synced item carries.
using System;

namespace ApiServer
{
    public abstract class Entity
    {
        /// <summary>Server time (UTC) of the last change; sync reads return items changed after `since`.</summary>
        public DateTime Modified { get; set; }
        /// <summary>Deleted items are sent once to a `since` read, never to a full read.</summary>
        public bool Deleted { get; set; }
        public bool BelongsTo(Member m) => !(this is IOwned o) || o.MemberId == m.Id;
    }
}
