/*
 * Static conversions from kilometers to miles, all sharing one multiplying factor.
 */
namespace ElneTia.Shared.Services
{
    public static class Services
    {
        /// <summary>
        /// Unit conversions for showing metric values in imperial units.
        /// </summary>
        public static class Conversions
        {
            /// <summary>
            /// For example, 40 km × 0.621371192 ≈ 24.85 mi.
            /// </summary>
            const double MilesPerKilometer = 0.621371192;

            public static double KilometersToMiles(double kilometers)
            {
                return kilometers * MilesPerKilometer;
            }

            /// <summary>
            /// Uses the same factor because only the distance unit changes: 30 km/h ≈ 18.64 mph.
            /// </summary>
            public static double KmPerHourToMilesPerHour(double kmPerHour)
            {
                return kmPerHour * MilesPerKilometer;
            }
        }
    }
}
