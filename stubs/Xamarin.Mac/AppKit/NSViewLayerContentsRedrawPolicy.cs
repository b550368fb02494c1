// Stand-in for AppKit.NSViewLayerContentsRedrawPolicy: when a layer-backed view redraws (kept, not applied).
namespace AppKit
{
	public enum NSViewLayerContentsRedrawPolicy : long
	{
		Never = 0,
		OnSetNeedsDisplay = 1,
		DuringViewResize = 2,
		BeforeViewResize = 3,
		Crossfade = 4,
	}
}
