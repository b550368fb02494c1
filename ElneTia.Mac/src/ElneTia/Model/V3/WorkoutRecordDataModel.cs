/*
 * A record's points, keyed by the string RecordId; Points starts null.
 */
using System.Collections.Generic;

namespace ElneTia.Model.V3
{
    public class WorkoutRecordDataModel
    {
        public string RecordId { get; set; }

        public List<WorkoutRecordPointModel> Points { get; set; }
    }
}
