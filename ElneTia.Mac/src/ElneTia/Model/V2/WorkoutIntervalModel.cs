/*
 * One interval of a workout running from Start to End, with a target at each end and a zone name.
 */
namespace ElneTia.Model.V2
{
    public class WorkoutIntervalModel
    {
        public string Name { get; set; }

        public int Start { get; set; }

        public int End { get; set; }

        public double StartTarget { get; set; }

        public double EndTarget { get; set; }

        public string Zone { get; set; }
    }
}
