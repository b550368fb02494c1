using System;
using System.Collections.Generic;

namespace ElneTia.Model
{
    /// <summary>
    /// One answer of a sync read: the items and the server's time of the read.
    /// </summary>
    public class SyncPageModel<TModel>
    {
        public DateTime ServerTime { get; set; }

        public List<TModel> Items { get; set; } = new List<TModel>();
    }
}
