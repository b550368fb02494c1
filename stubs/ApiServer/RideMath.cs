// Stands in for the product's web API: the training-load arithmetic the server does on workouts and rides.
using System;
using System.Linq;

namespace ApiServer
{
    public static class RideMath
    {
        public static readonly string[] ZoneNames = { "Recovery", "Endurance", "Tempo", "SweetSpot", "Threshold", "VO2Max", "Anaerobic" };
        static readonly double[] ZoneTops = { 0.55, 0.75, 0.87, 0.94, 1.05, 1.20, double.MaxValue };

        public static string Zone(double fractionOfFtp) => ZoneNames[Array.FindIndex(ZoneTops, top => fractionOfFtp < top)];

        /// <summary>Fourth root of the mean fourth power of the 30-second rolling average (of one value a second).</summary>
        public static double NormalizedPower(double[] perSecond)
        {
            if (perSecond.Length == 0) return 0;
            int window = Math.Min(30, perSecond.Length);
            double sum = perSecond.Take(window).Sum(), acc = 0;
            int n = 0;
            for (int i = window; ; i++)
            {
                acc += Math.Pow(sum / window, 4);
                n++;
                if (i >= perSecond.Length) break;
                sum += perSecond[i] - perSecond[i - window];
            }
            return Math.Pow(acc / n, 0.25);
        }

        /// <summary>Fills a record's summary from its one-a-second data: averages, NP, IF, TSS, kJ, distance (km) and average speed (km/h).</summary>
        public static void Summarize(WorkoutRecord r)
        {
            var p = r.Data.Select(x => x.Power).ToArray();
            r.DurationSeconds = p.Length;
            r.AvgPower = Math.Round(p.Average());
            r.NormalizedPower = Math.Round(NormalizedPower(p));
            r.IntensityFactor = r.Ftp > 0 ? Math.Round(r.NormalizedPower / r.Ftp, 2) : 0;
            r.Tss = r.Ftp > 0 ? Math.Round(p.Length * r.NormalizedPower * r.IntensityFactor / (r.Ftp * 3600.0) * 100, 1) : 0;
            r.Kilojoules = Math.Round(p.Sum() / 1000);
            r.Distance = Math.Round(r.Data.Sum(x => x.Speed) / 3600, 2);
            r.AverageSpeed = Math.Round(r.Data.Average(x => x.Speed), 1);
            var hr = r.Data.Where(x => x.HeartRate > 0).Select(x => x.HeartRate).ToArray();
            r.AvgHeartRate = hr.Length > 0 ? Math.Round(hr.Average()) : 0;
            r.MaxHeartRate = hr.Length > 0 ? hr.Max() : 0;
            var cad = r.Data.Where(x => x.Cadence > 0).Select(x => x.Cadence).ToArray();
            r.AvgCadence = cad.Length > 0 ? Math.Round(cad.Average()) : 0;
        }

        /// <summary>Flat-road speed (km/h) that a power holds against air drag: P = 0.18 v³ with v in m/s.</summary>
        public static double SpeedFor(double power) => Math.Round(Math.Cbrt(Math.Max(0, power) / 0.18) * 3.6, 1);
    }
}
