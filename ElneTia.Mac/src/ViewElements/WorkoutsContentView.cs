/*
 * An empty View subclass whose only content is a public constant of 10 named ContentTopPadding.
 */
using AppKit;
using ReactiveUI;
using ElneTia.Mac.Controls.Base;
using ElneTia.Client.Desktop.ViewModels;
using CoreGraphics;

namespace ElneTia.Mac.ViewElements
{
	public class WorkoutsContentView : View
	{
		public const int ContentTopPadding = 10;

		public WorkoutsContentView()
		{
		}
	}
}
