// Stand-in for CoreLocation.CLLocationCoordinate2D: a latitude and longitude. The program only imports the
// namespace; this type is what makes it exist.
namespace CoreLocation
{
	public struct CLLocationCoordinate2D
	{
		public double Latitude;
		public double Longitude;
	}
}
