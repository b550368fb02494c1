// Stands in for the product's web API: a workout with its intervals and texts; duration, TSS, IF and zones are computed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApiServer
{
    public class Workout : Entity
    {
        /// <summary>The library's owner id: every workout that is not a member's custom one.</summary>
        public const int LibraryMemberId = 1;

        public int Id { get; set; }
        public int MemberId { get; set; } = LibraryMemberId;
        public string Name { get; set; }
        public string Description { get; set; }
        public string Goals { get; set; }
        public int DurationSeconds { get; set; }
        public double Tss { get; set; }
        public double IntensityFactor { get; set; }
        public List<string> Zones { get; set; } = new List<string>();
        public bool HasInstructions => Texts.Count > 0;
        public bool IsCustom { get; set; }
        public bool IsVideo => VideoPublisher != null;
        public bool IsRampTest { get; set; }
        public string VideoPublisher { get; set; }
        public string VideoUrl { get; set; }
        public double? ProgressionLevel { get; set; }
        public List<WorkoutTagLink> Tags { get; set; } = new List<WorkoutTagLink>();
        public List<WorkoutInterval> Intervals { get; set; } = new List<WorkoutInterval>();
        public List<WorkoutText> Texts { get; set; } = new List<WorkoutText>();
        public DateTime Created { get; set; }
        /// <summary>Seed form of the intervals: [seconds, startTarget] or [seconds, startTarget, endTarget].</summary>
        [Private] public List<double[]> Steps { get; set; }
        /// <summary>Seen only by members of a team that holds it.</summary>
        [Private] public bool TeamOnly { get; set; }

        /// <summary>Builds the intervals from Steps (when given) and computes duration, zones, IF and TSS from the intervals.</summary>
        public void Compute()
        {
            if (Steps != null)
            {
                Intervals.Clear();
                int t = 0;
                foreach (var s in Steps)
                {
                    Intervals.Add(new WorkoutInterval { Start = t, End = t + (int)s[0], StartTarget = s[1], EndTarget = s.Length > 2 ? s[2] : s[1] });
                    t += (int)s[0];
                }
                Steps = null;
            }
            for (int i = 0; i < Intervals.Count; i++)
            {
                var iv = Intervals[i];
                iv.Zone = RideMath.Zone((iv.StartTarget + iv.EndTarget) / 2);
                iv.Name ??= i == 0 && Intervals.Count > 1 ? "Warmup" : i == Intervals.Count - 1 && Intervals.Count > 2 ? "Cooldown"
                    : iv.StartTarget >= 0.75 || iv.EndTarget >= 0.75 ? "Work" : "Recovery";
            }
            DurationSeconds = Intervals.Count == 0 ? 0 : Intervals.Max(x => x.End);
            var series = Enumerable.Range(0, DurationSeconds).Select(TargetAt).ToArray();
            IntensityFactor = Math.Round(RideMath.NormalizedPower(series), 2);
            Tss = Math.Round(DurationSeconds / 3600.0 * IntensityFactor * IntensityFactor * 100, 1);
            var work = Intervals.Where(x => x.Name == "Work").ToList();
            Zones = (work.Count > 0 ? work : Intervals).Select(x => x.Zone).Distinct()
                .OrderBy(z => Array.IndexOf(RideMath.ZoneNames, z)).ToList();
        }

        /// <summary>Target (fraction of FTP) at a second of the workout; 0 past the end.</summary>
        public double TargetAt(int second)
        {
            var iv = Intervals.FirstOrDefault(x => second >= x.Start && second < x.End);
            if (iv == null) return 0;
            return iv.StartTarget + (iv.EndTarget - iv.StartTarget) * (second - iv.Start) / Math.Max(1, iv.End - iv.Start);
        }
    }
}
