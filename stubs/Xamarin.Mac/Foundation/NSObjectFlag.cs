// Stand-in for Foundation.NSObjectFlag: marks the NSObject constructor that skips native initialisation.
namespace Foundation
{
	public sealed class NSObjectFlag
	{
		public static readonly NSObjectFlag Empty = null;

		NSObjectFlag()
		{
		}
	}
}
