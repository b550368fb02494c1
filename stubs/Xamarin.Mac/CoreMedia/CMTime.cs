// Stand-in for CoreMedia.CMTime: a time as a rational number (value / timescale).
namespace CoreMedia
{
	public struct CMTime
	{
		public long Value;
		public int TimeScale;

		public CMTime(long value, int timescale)
		{
			Value = value;
			TimeScale = timescale;
		}

		public double Seconds => TimeScale == 0 ? double.NaN : (double)Value / TimeScale;
	}
}
