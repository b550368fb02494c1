using System;
using System.Collections.Generic;
using ElneTia.Client.Desktop.Services;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A ridden (or uploaded) workout as the calendar shows it.
    /// </summary>
    public class WorkoutRecordModel
    {
        public string Id { get; set; }
        public int? WorkoutId { get; set; }
        public bool IsFavorite { get; set; }
        public string Name { get; set; }
        public DateTime DateTime { get; set; }
        public TimeSpan? Duration { get; set; }
        public double? Distance { get; set; }
        public double? AverageSpeed { get; set; }
        public double? Tss { get; set; }
        public double? PrescribedTss { get; set; }
        public double? Kj { get; set; }
        public double? PrescribedKj { get; set; }
        public int? NormalizedPower { get; set; }
        public int? Ftp { get; set; }
        public double? IntensityFactor { get; set; }
        public double? PrescribedIntensityFactor { get; set; }
        public List<string> Teams { get; set; }
        public bool IsCustom { get; set; }
        public bool IsOutside { get; set; }
        public bool IsVideo { get; set; }
        public string Notes { get; set; }
        public string PowerSource { get; set; }
        public IFileId Image { get; set; }

        /// <summary>
        /// The map picture of an outdoor ride, once it has been fetched.
        /// </summary>
        public IFileId OutsideImage { get; set; }

        /// <summary>
        /// The service that fetches the map picture, given by whoever reads the ride.
        /// </summary>
        public IWorkoutRecordModelService Service { get; set; }

        /// <summary>
        /// Asks for the map picture of an outdoor ride to be fetched into OutsideImage.
        /// </summary>
        public void RequestOutsideRideImage()
        {
            Service.RequestOutsideImage(this);
        }
    }
}
