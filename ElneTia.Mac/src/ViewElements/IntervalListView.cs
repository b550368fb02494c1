/*
 * An interval table: a fixed 42-point header painted by DrawHeader, with a scroll view below it
 * that holds the list. Callers fill the rows through List and can reset the scroll with
 * ScrollToTop. Header columns are placed by hand at fixed x offsets, and their heights match the
 * 42-point row height.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using Foundation;
using System;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop;

namespace ElneTia.Mac.ViewElements
{
	public class IntervalListView : ElneTia.Mac.Controls.Base.View
	{
		private readonly ItemsView _itemsView = new ItemsView
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public IntervalListView()
		{
			var header = new PaintedView(DrawHeader)
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			
			AddSubview(header);
			AddSubview(_itemsView);
			
			// The header is 42 points high, the same as a row; the separator at y = 41 is its last
			// point row.
			AddConstraints(
				header.WithSameLeft(this), 
				header.WithSameTop(this), 
				header.WithSameRight(this), 
				header.Height().EqualTo(42));
			
			AddConstraints(
				_itemsView.WithSameLeft(this),
				_itemsView.Below(header),
				_itemsView.WithSameRight(this),
				_itemsView.WithSameBottom(this));
		}

		public ListView List
		{
			get { return _itemsView.List; }
		}

		private void DrawHeader(CGRect bounds)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			Shapes.DrawHorizontalLine(new CGPoint(0, 41), Colors.Grey, bounds.Width, 1);
			
			var attributes = new UIStringAttributes
			{
				Font = UIFont.FromName("SFUIDisplay-Bold", 16),
				ForegroundColor = Colors.Grey
			};
			
			// Each column starts where the previous one ends: 3+130=133, 133+85=218, then 281,
			// 359, 434, 521, 592 and 670, and the last ends at 748. Clipping to each rect keeps a
			// long title out of the next column.
			var displayRect = new CGRect(3, 8, 130, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("Name").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(133, 8, 85, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("Time").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(218, 8, 63, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("NP").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(281, 8, 78, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("Power").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(359, 8, 75, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("Target").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(434, 8, 87, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("Heart").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(521, 8, 71, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("Cadence").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(592, 8, 78, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("kJ (Cal)").DrawString(displayRect, attributes);
			context.RestoreState();

			displayRect = new CGRect(670, 8, 78, 24);
			context.SaveState();
			context.ClipToRect(displayRect);
			new NSString("TSS").DrawString(displayRect, attributes);
			context.RestoreState();
		}

		public void ScrollToTop()
		{
			_itemsView.ScrollToTop();
		}

		private class ItemsView : ScrollView
		{
			/// <summary>
			/// The default vertical scroller is turned off and then replaced with a ScrollBarLight
			/// that has inset slots and the interval background color. Elasticity None stops the
			/// view from bouncing past its ends.
			/// </summary>
			public ItemsView() : base(hasVerticalScroller: false)
			{
				VerticalScroller = new ScrollBarLight
				{
					SlotInsets = new NSEdgeInsets(1, 3, 1, 3),
					BackgroundColor = Colors.IntervalsBackground.CGColor
				};
				VerticalScrollElasticity = NSScrollElasticity.None;

				DocumentView = List;

				// The list is pinned left, top and right but not at the bottom, so its height can
				// exceed the visible area and scroll.
				this.AddConstraints(
					List.WithSameLeft(ContentView),
					List.WithSameTop(ContentView),
					List.WithSameRight(ContentView));

            }

			/// <summary>
			/// Rows are 42 points with no spacing and no selection highlight.
			/// </summary>
			public ListView List { get; } = new PaintableListView(new ItemControllerFactory())
			{
				IntercellSpacing = new CGSize(0, 0),
				RowHeight = 42,
				SelectionHighlightStyle = NSTableViewSelectionHighlightStyle.None
			};

			/// <summary>
			/// The GUID is made once per factory, so every item gets the same identifier and shares
			/// one cell kind. Create ignores its item and returns a new controller with an empty
			/// view model, and GetRowHeight always returns 42, the same as RowHeight.
			/// </summary>
			private class ItemControllerFactory : IListItemControllerFactory
			{
				private readonly string _cellId = Guid.NewGuid().ToString();

				public string GetIdentifier(object item)
				{
					return _cellId;
				}

				public IListItemController Create(object item)
				{
                    return new IntervalListItemController(new ItemViewModel<IntervalModel>());
                }

                public float GetRowHeight(object item)
				{
					return 42;
				}
			}
		}
	}
}
