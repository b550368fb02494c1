// Stand-in for AppKit's NSCompositingOperation.
namespace AppKit
{
	public enum NSCompositingOperation : ulong
	{
		SourceOver = 2,
	}
}
