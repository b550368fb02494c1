/*
 * Builds the calendar screen: a title, a View Online button with a refresh control beside it, a
 * calendar list, a loading indicator, a gradient shadow and a stack holding the Add and Today
 * buttons. The constructor creates these views, adds them and constrains them. Where the button
 * stack goes depends on AppDelegate.IsAtLeastMojave. Layout reloads the list's table on every
 * pass. IsLoading switches the screen between the list with its buttons and the loading view.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class CalendarView : View
    {
		/// <summary>
		/// Holds AddButton and TodayButton; only the stack, not the buttons, is placed relative to
		/// the rest of the view, at the end of the constructor.
		/// </summary>
		readonly NSStackView _buttonStack = new NSStackView {
			TranslatesAutoresizingMaskIntoConstraints = false,
			WantsLayer = true
		};

		public TextBlock MainTitle { get; } = new TextBlock {
            FontFamily = "BebasNeueBold",
            FontSize = 48,
            StringValue = "CALENDAR",
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public WorkoutsRefreshControl RefreshControl { get; } = new WorkoutsRefreshControl {
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public NSButton AddButton { get; } = new AddButton {
			ToolTip = "Add event online",
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public NSButton TodayButton { get; } = new DefaultButton {
			Style = DefaultButtonStyle.CharcoalLight,
			Title = "Today",
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public NSButton ViewOnlineButton { get; } = new PopoutButton {
			Title = "View Online",
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public CalendarListView ListView { get; } = new CalendarListView {
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public LoadingView LoadingView { get; } = new LoadingView {
			TranslatesAutoresizingMaskIntoConstraints = false
		};

        public CalendarView()
        {
            {
                // A 10-point gradient strip pinned to the list's top edge; it starts hidden and is
                // shown only while the list reports that it has scrolled.
                var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black))
                {
                    Hidden = true,
                    TranslatesAutoresizingMaskIntoConstraints = false
                };

                // DistinctUntilChanged means Hidden is set only when the scrolled state flips, not
                // on every event; the subscription is registered with this view through
                // RegisterWith.
                ListView.Scrolled.DistinctUntilChanged()
                    .Subscribe(didScroll => dropShadow.Hidden = !didScroll)
                    .RegisterWith(this);
                
                _buttonStack.AddView(AddButton, NSStackViewGravity.Leading);
				_buttonStack.AddView(TodayButton, NSStackViewGravity.Leading);
                
				_buttonStack.AddConstraints(
					AddButton.Width().EqualTo(50),
	                AddButton.WithSameHeight(_buttonStack),
	                TodayButton.WithSameHeight(_buttonStack)
                );
                
                // In AppKit, later subviews draw above earlier ones, so the list goes first and
                // the title, loading view, shadow and button stack draw over it.
                AddSubview(ListView);
                AddSubview(MainTitle);
                AddSubview(ViewOnlineButton);
                AddSubview(RefreshControl);
                AddSubview(LoadingView);
                AddSubview(dropShadow);
                AddSubview(_buttonStack);

                this.AddConstraints(
                    MainTitle.AtLeftOf(this, 44),
                    MainTitle.AtTopOf(this, 26)
                );

                this.AddConstraints(
                    ViewOnlineButton.AtTopOf(this, 40),
                    ViewOnlineButton.AtRightOf(this, 44),
                    ViewOnlineButton.Height().EqualTo(24)
                );

                this.AddConstraints(
                    RefreshControl.ToLeftOf(ViewOnlineButton, 10),
                    RefreshControl.WithSameTop(ViewOnlineButton),
                    RefreshControl.WithSameHeight(ViewOnlineButton)
                );

                this.AddConstraints(
                    ListView.AtLeftOf(this, 44),
                    ListView.Below(MainTitle, 14),
                    ListView.AtRightOf(this, 44),
                    ListView.WithSameBottom(this)
                );
                
				this.AddConstraints(
					LoadingView.WithSameCenterX(ListView),
	                LoadingView.WithSameCenterY(ListView)
				);

				this.AddConstraints(
                    dropShadow.WithSameLeft(this),
                    dropShadow.AtTopOf(ListView),
                    dropShadow.WithSameRight(this),
					dropShadow.Height().EqualTo(10)
                );
            }

	        // When IsAtLeastMojave is true, the 44-point-high stack sits over the list's
	        // bottom-right corner. Otherwise it is 24 high, centered horizontally and
	        // bottom-aligned with RefreshControl, matching ViewOnlineButton's 24-point height.
	        if (AppDelegate.IsAtLeastMojave)
	        {
				this.AddConstraints(
					_buttonStack.AtBottomOf(ListView, 40),
					_buttonStack.AtRightOf(ListView, 40),
					_buttonStack.Height().EqualTo(44)
				);
	        }
	        else
	        {
				this.AddConstraints(
					_buttonStack.WithSameBottom(RefreshControl),
					_buttonStack.WithSameCenterX(this),
					_buttonStack.Height().EqualTo(24)
				);
	        }
        }

        public override void Layout()
        {
            base.Layout();

            // This runs after base.Layout, so the reload sees frames that are already updated.
            ListView.List.ReloadData();
        }

		/// <summary>
		/// The getter reads LoadingView's visibility rather than a stored flag. Setting true hides
		/// AddButton, TodayButton and the list and shows LoadingView; ViewOnlineButton and
		/// RefreshControl stay visible. For example, after IsLoading = true, ListView.Hidden is
		/// true and the getter returns true.
		/// </summary>
		public bool IsLoading
		{
			get => !LoadingView.Hidden;
			set
			{
				AddButton.Hidden = TodayButton.Hidden = ListView.Hidden = value;
				NeedsDisplay = _buttonStack.NeedsDisplay = true;

				LoadingView.Hidden = !value;
			}
		}
	}
}
