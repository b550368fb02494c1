// Stand-in for AppKit.NSScrollElasticity.
namespace AppKit
{
	public enum NSScrollElasticity : long
	{
		Automatic = 0,
		None = 1,
		Allowed = 2,
	}
}
