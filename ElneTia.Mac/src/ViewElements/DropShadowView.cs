/*
 * A View subclass whose only member is ShowDropShadow, a Subject<bool> through which callers can
 * push show or hide values to subscribers.
 */
using ElneTia.Mac.Controls.Base;
using CoreGraphics;
using System.Runtime;
using System.Reactive.Subjects;

namespace ElneTia.Mac.ViewElements
{
	public class DropShadowView : View
	{
		public DropShadowView()
		{
		}

		public Subject<bool> ShowDropShadow { get; } = new Subject<bool>();
	}
}
