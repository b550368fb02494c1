/*
 * A synced annotation owned by a member, covering StartDate to EndDate, with a title, notes and an
 * integer StyleIndex.
 */
using System;

namespace ElneTia.Model.V1
{
    public class AnnotationModel : SyncModel<int>
    {
        public int MemberId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Title { get; set; }

        public int StyleIndex { get; set; }

        public string Notes { get; set; }
    }
}
