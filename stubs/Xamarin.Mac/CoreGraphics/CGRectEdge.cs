// Stand-in for CoreGraphics.CGRectEdge: an edge of a rectangle.
namespace CoreGraphics
{
	public enum CGRectEdge
	{
		MinXEdge,
		MinYEdge,
		MaxXEdge,
		MaxYEdge,
	}
}
