using System;

namespace ElneTia.Model
{
    /// <summary>
    /// What every item the API syncs carries: its id, when it last changed and whether it is deleted.
    /// </summary>
    public abstract class SyncModel<TKey>
    {
        public TKey Id { get; set; }

        public DateTime Modified { get; set; }

        public bool Deleted { get; set; }
    }
}
