// Stand-in for the classic Xamarin.Mac System.NMath: Math functions over nfloat.
namespace System
{
	public static class NMath
	{
		public const double PI = Math.PI;

		public static nfloat Max(nfloat a, nfloat b) => a > b ? a : b;
		public static nfloat Min(nfloat a, nfloat b) => a < b ? a : b;
	}
}
