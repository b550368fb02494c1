namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// Where a calibration is: the instruction for the rider, the speed read, and once over,
    /// whether it succeeded and the value found.
    /// </summary>
    public class CalibrationStep
    {
        public string Heading { get; set; }

        public string Detail { get; set; }

        public double? Speed { get; set; }

        public bool IsComplete { get; set; }

        public bool Succeeded { get; set; }

        public int? Offset { get; set; }
    }
}
