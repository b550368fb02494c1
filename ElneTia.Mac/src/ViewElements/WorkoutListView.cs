/*
 * Hosts a charcoal-styled, dark-scrollbar list of workouts whose rows come from a nested factory.
 * That factory builds a WorkoutListItemController around a fresh view model for each row.
 * Scrolling is throttled before the hover-disabling manager is told about the window's content
 * view.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.ViewElements
{
	public class WorkoutListView : ScrollView
	{
		public WorkoutListView()
			: base(false)
		{
			WantsLayer = true;
			BackgroundColor = Colors.Charcoal;

			VerticalScroller = new ScrollBarDark
			{
				SlotInsets = new NSEdgeInsets(1, 3, 20, 3),
			};

			// RowHeight 140 matches GetRowHeight in the factory, so the two values must change
			// together.
			DocumentView = List = new PaintableListView(new ItemControllerFactory())
			{
				BackgroundColor = Colors.Charcoal,
				RowHeight = 140,
				SelectionHighlightStyle = NSTableViewSelectionHighlightStyle.None,
			};

			// Runs only after scrolling has paused for 100 ms, on the main thread; if there is no
			// window, it passes null.
			Scrolled.Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
				.Subscribe(_ => AppDelegate.Accessor.Get<IDisableHoverManager>().Execute(Window?.ContentView));
		}

		public PaintableListView List { get; }

		class ItemControllerFactory : IListItemControllerFactory
		{
			/// <summary>
			/// Generated once per factory, so every item gets the same identifier.
			/// </summary>
			readonly string _cellId = Guid.NewGuid().ToString();

			public string GetIdentifier(object item) => _cellId;

			/// <summary>
			/// The item argument is ignored, and each controller receives a new view model built
			/// from AppDelegate.Accessor.
			/// </summary>
			public IListItemController Create(object item) => new WorkoutListItemController(new WorkoutItemViewModel(AppDelegate.Accessor));
			public float GetRowHeight(object item) => 140;
		}
	}
}
