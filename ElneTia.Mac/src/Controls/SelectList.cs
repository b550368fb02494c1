/*
 * A drop-down picker built on Button: it shows the current selection as text next to an arrow, and
 * clicking it opens a list of rows in an overlay view. The rows sit in a vertical stack inside a
 * bordered scroll view, and the list is placed directly above or below the control. Each row's
 * ControlState is observed so that UpdateHighlightStates can keep one hover or selection highlight
 * in step. Clicking a row sets SelectedItem, which updates row states, the shown text and change
 * notification, and then closes the overlay. The overlay is attached to the window's content view
 * on first open and detached when the control leaves its window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class SelectList : Button
    {
        readonly ScrollView _itemsScrollView;
        readonly View _arrow;
        /// <summary>
        /// Starts hidden. Its HiddenChanged stream drives the button's ControlState and the arrow's
        /// direction.
        /// </summary>
        readonly OverlayView _overlayView = new OverlayView(true) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
        /// <summary>
        /// Set once Toggle has attached the overlay and its constraints to a window's content view.
        /// Cleared when ViewDidMoveToWindow detaches it.
        /// </summary>
        bool _isOverlayInWindow;

        readonly TextBlock _displayItem = new TextBlock { TextColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
        readonly VerticalStackView _itemsStack = new VerticalStackView(0, false) { TranslatesAutoresizingMaskIntoConstraints = false };
        NSColor _arrowColor = Colors.White;
        public NSColor BorderColor { get; set; } = NSColor.Clear;
        public NSColor BorderColorHover { get; set; } = NSColor.Clear;
        public NSColor BorderColorSelected { get; set; } = NSColor.Clear;
        NSColor _selectedItemTextColor = Colors.White;
        NSColor _unselectedItemTextColor = Colors.White;
        NSColor _selectedItemBackgroundColor = Colors.Blue;
        NSColor _hoverItemBackgroundColor = Colors.Blue;
        NSColor _itemSeperatorColor = Colors.Black;
        NSColor _unselectedItemBackgroundColor = Colors.Charcoal;
        /// <summary>
        /// Row height in points, read by each row through IntrinsicContentSize.
        /// </summary>
        float _itemHeight = 30;

        /// <summary>
        /// Can hold the Placeholder text when the setter receives a blank value.
        /// </summary>
        string _selectedItem;

        /// <summary>
        /// One ControlState subscription per non-placeholder row. These are disposed in
        /// RemoveAllItems and Dispose.
        /// </summary>
        readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public SelectList() : this(false) { }

        /// <summary>
        /// OpensUp is fixed here for the control's lifetime. It decides both the scroll view's
        /// border side and whether the list goes above or below.
        /// </summary>
        public SelectList(bool opensUp = false) : base()
        {
            FontSize = 12;
            OpensUp = opensUp;

            _arrow = new PaintedView(DrawArrow, new CGSize(12, 9)) { TranslatesAutoresizingMaskIntoConstraints = false };
            _itemsScrollView = new BorderedScrollView(opensUp) { VerticalScroller = new ScrollBarLight(), VerticalScrollElasticity = NSScrollElasticity.None, TranslatesAutoresizingMaskIntoConstraints = false };

            // Each click opens the list if it is closed and closes it if it is open.
            Activated += (s, e) => { Toggle(); };
            _overlayView.HiddenChanged.Subscribe(hidden =>
            {
                // While the list is open the button stays Selected, so it paints with
                // BorderColorSelected. The arrow is redrawn because DrawArrow reads the overlay's
                // Hidden flag.
                ControlState = hidden ? ControlState.Normal : ControlState.Selected;
                _arrow.NeedsDisplay = true;
            });

            _overlayView.AddSubview(_itemsScrollView);
            _itemsScrollView.DocumentView = _itemsStack;

            // The stack is pinned left, top and right but not bottom, so its height comes from its
            // rows. This lets the scroll view scroll when the rows are taller than it.
            _itemsScrollView.AddConstraints(
                _itemsStack.WithSameLeft(_itemsScrollView.ContentView),
                _itemsStack.WithSameTop(_itemsScrollView.ContentView),
                _itemsStack.WithSameRight(_itemsScrollView.ContentView)
            );

            AddSubview(_arrow);
            AddSubview(_displayItem);

            // The text fills the space between the left edge and the arrow. The 0.9 multiplier
            // puts its center slightly above the control's center.
            this.AddConstraints(
                _displayItem.AtLeftOf(this, 6),
                _displayItem.WithSameCenterY(this).WithMultiplier(0.9f),
                _displayItem.AtRightOf(_arrow, 6)
            );
            this.AddConstraints(
                _arrow.AtRightOf(this, 4),
                _arrow.WithSameCenterY(this)
            );
            // Every state uses the same Draw, which only changes the border line's color.
            SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
            SetPainter(r => Draw(r, ControlState.Selected), ControlState.Selected);
            SetPainter(r => Draw(r, ControlState.Pressed), ControlState.Pressed);
            SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
        }

        /// <summary>
        /// Wraps an existing native object through the base constructor. None of the subviews,
        /// constraints or painters above are set up on this path.
        /// </summary>
        public SelectList(nint handle) : base(handle) { }

        public NSColor ArrowColor
        {
            get { return _arrowColor; }
            set
            {
                // Redraws the arrow only when the color actually changes.
                if (_arrowColor != value)
                {
                    _arrowColor = value;
                    _arrow.NeedsDisplay = true;
                }
            }
        }

        public bool OpensUp { get; }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();

            // If we opened a drop down and are hidden and no longer in a visible window we need to remove the overlay
            // from the window
            if(Window?.ContentView == null && _isOverlayInWindow)
            {
                _overlayView.RemoveFromSuperview();
                // The next Toggle will re-add the overlay and its constraints to whatever window
                // the control is in at that time.
                _isOverlayInWindow = false;
            }
        }

        /// <summary>
        /// Read only at the time of AddItems and SelectedItem assignments. Changing it later does
        /// not add, remove or rename the placeholder row.
        /// </summary>
        public string Placeholder { get; set; }

        public NSColor TextColor
        {
            get { return _displayItem.TextColor; }
            set
            {
                _displayItem.TextColor = value;
                UpdateNeedsDisplay();
            }
        }

        public NSColor SelectedItemTextColor
        {
            get { return _selectedItemTextColor; }
            set
            {
                _selectedItemTextColor = value;
                UpdateNeedsDisplay();
            }
        }

        public NSColor UnselectedItemTextColor
        {
            get { return _unselectedItemTextColor; }
            set
            {
                _unselectedItemTextColor = value;
                UpdateNeedsDisplay();
            }
        }

        public NSColor SelectedItemBackgroundColor
        {
            get { return _selectedItemBackgroundColor; }
            set
            {
                _selectedItemBackgroundColor = value;
                UpdateNeedsDisplay();
            }
        }

        public NSColor HoverItemBackgroundColor
        {
            get { return _hoverItemBackgroundColor; }
            set
            {
                _hoverItemBackgroundColor = value;
                UpdateNeedsDisplay();
            }
        }

        public NSColor ItemSeperatorColor
        {
            get { return _itemSeperatorColor; }
            set
            {
                _itemSeperatorColor = value;
                UpdateNeedsDisplay();
            }
        }

        public NSColor UnselectedItemBackgroundColor
        {
            get { return _unselectedItemBackgroundColor; }
            set
            {
                _unselectedItemBackgroundColor = value;
                UpdateNeedsDisplay();
            }
        }

        public float ItemHeight
        {
            get { return _itemHeight; }
            set
            {
                _itemHeight = value;
                // Rows pick up the new height through IntrinsicContentSize, which reads this
                // value.
                Layout();
                UpdateNeedsDisplay();
            }
        }

        public override float FontSize
        {
            get { return base.FontSize; }
            set
            {
                // Keeps the shown text in step with the button font. Rows draw their titles with
                // the parent's Font.
                base.FontSize = _displayItem.FontSize = value;
                UpdateNeedsDisplay();
            }
        }

        /// <summary>
        /// Rows read every color from the parent at draw time, so each row must be redrawn as well
        /// as the control itself.
        /// </summary>
        void UpdateNeedsDisplay()
        {
            NeedsDisplay = true;
            foreach (var child in _itemsStack.Subviews)
            {
                child.NeedsDisplay = true;
            }
        }

        public string SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A blank value becomes the placeholder when one is set. For example, "" with
                // Placeholder "Choose" stores "Choose", while "" with no placeholder is stored as
                // it is.
                _selectedItem = string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(Placeholder)
                    ? Placeholder : value;
                // Rows are matched by title, so if several rows share the selected title, all of
                // them become Selected.
                foreach (var item in _itemsStack.Subviews.OfType<SelectListItem>())
                {
                    item.ControlState = item.Title == _selectedItem ? ControlState.Selected : ControlState.Normal;
                }
                ControlState = ControlState.Normal;
                _displayItem.StringValue = _selectedItem;
                _displayItem.NeedsDisplay = true;
                // Raised on every assignment, even when the value is unchanged.
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public string[] Items
        {
            get
            {
                // Includes the placeholder row's title, because that row is also a SelectListItem.
                return _itemsStack.Subviews.OfType<SelectListItem>()
                    .Select(i => i.Title)
                    .ToArray();
            }
            set
            {
                // Clears the selection before adding the new items. As a result, AddItems falls
                // back to the first title, which is the placeholder if one is set.
                RemoveAllItems();
                AddItems(value);
            }
        }

        /// <summary>
        /// Replaces all existing rows, despite the name. An existing selection is kept even if it
        /// is not among the new items.
        /// </summary>
        public void AddItems(IEnumerable<string> items, string initialSelection = null)
        {
            RemoveAllItems(false);
            // Closes an open list. forceClose stops it from opening if it is already hidden.
            Toggle(false, true);

            if (!string.IsNullOrWhiteSpace(Placeholder))
            {
                // The placeholder row comes first and gets no ControlState subscription. It also
                // ignores clicks.
                _itemsStack.AddSubview(new SelectListItem( this ) { Title = Placeholder, IsPlaceholder = true});
            }

            // Add items
            foreach (var child in items.Select(i=>new SelectListItem( this ) { Title = i }))
            {
                _itemsStack.AddSubview(child);
                // Any row state change, such as hover or press, recomputes the highlights of all
                // rows.
                _subscriptions.Add(child.WhenAnyValue(x => x.ControlState).Subscribe(_ =>
                {
                    UpdateHighlightStates();
                }));
            }

            // Determine selected item
            if (SelectedItem == null)
            {
                // initialSelection is used only when it matches a title, which may include the
                // placeholder. For example, with Placeholder "Choose", items A and B and no
                // initialSelection, the titles are Choose, A, B, so "Choose" is picked.
                var selection = !string.IsNullOrWhiteSpace(initialSelection) && Items.Contains(initialSelection)
                              ? initialSelection
                              : Items.FirstOrDefault();
                // Writes the field directly. The setter call below then applies row states, the
                // shown text and the change notification.
                if (selection != null) { _displayItem.StringValue = _selectedItem = selection; }
            }

            // Update selection
            SelectedItem = _selectedItem;
        }

        /// <summary>
        /// Pressed and MouseOver share the hover color. The border is a 3-point-thick line placed 3
        /// points in from bounds.Bottom.
        /// </summary>
        void Draw(CGRect bounds, ControlState state)
        {
            var color = BorderColor;

            if (state == ControlState.Selected)
                color = BorderColorSelected;
            else if (state == ControlState.MouseOver || state == ControlState.Pressed)
                color = BorderColorHover;

            Shapes.DrawHorizontalLine(new CGPoint(bounds.Left, bounds.Bottom - 3), color, bounds.Width, 3);
        }

        void DrawArrow(CGRect rect)
        {
            // The arrow reflects whether the list is open, not which way it opens.
            if (_overlayView.Hidden)
                Icons.DrawIconArrowDown(ArrowColor);
            else
                Icons.DrawIconArrowUp(ArrowColor);
        }

        /// <summary>
        /// While any row is hovered, every other row, including the selected one, is reset to
        /// Normal, so only the hovered row is highlighted. Once nothing is hovered, the row
        /// matching SelectedItem is marked Selected again.
        /// </summary>
        public void UpdateHighlightStates()
        {
            var itemsMouseOver = _itemsStack.Subviews.OfType<SelectListItem>()
                .Where(i => i.ControlState == ControlState.MouseOver)
                .ToArray();
            if (itemsMouseOver.Any())
            {
                foreach (var child in _itemsStack.Subviews.OfType<SelectListItem>().Except(itemsMouseOver))
                {
                    child.ControlState = ControlState.Normal;
                }
            }
            else
            {
                var selectedItem = _itemsStack.Subviews.OfType<SelectListItem>().FirstOrDefault(i => i.Title == SelectedItem);
                if (selectedItem != null)
                {
                    selectedItem.ControlState = ControlState.Selected;
                }
            }
        }

        /// <summary>
        /// Disposes every row and every row subscription. With clearSelectedItem, it clears the
        /// selection and shown text without raising a property change.
        /// </summary>
        public void RemoveAllItems(bool clearSelectedItem = true)
        {
            foreach (var child in _itemsStack.Subviews)
            {
                child.RemoveFromSuperview();
                child.Dispose();
            }
            foreach (var sub in _subscriptions)
            {
                sub.Dispose();
            }
            _subscriptions.Clear();
            if (clearSelectedItem)
                _displayItem.StringValue = _selectedItem = null;
        }

        /// <summary>
        /// If the list is open, it closes. If it is closed and forceClose is false, it opens,
        /// attaching the overlay on first use. Calling this on a disposed control does nothing.
        /// </summary>
        public void Toggle(bool animate = true, bool forceClose = false)
        {
            try
            {
                if (!_overlayView.Hidden)
                {
                    _overlayView.Hidden = true;
                }
                else if (!forceClose)
                {
                    if (!_isOverlayInWindow)
                    {
                        _overlayView.Hidden = true;
                        // Opening needs the control to be in a window, because the overlay goes
                        // into the window's content view.
                        var view = Window.ContentView;
                        view.AddSubview(_overlayView, NSWindowOrderingMode.Below, null);
                        view.AddConstraints(_overlayView.SameAs(view));
                        // The list's height is capped at 300. It also prefers the stack's height
                        // at the weak priority of 250. A 150-point stack gives a 150-point list,
                        // while a 600-point stack gives a 300-point list that scrolls.
                        view.AddConstraints(
                        OpensUp ? _itemsScrollView.Above(this) : _itemsScrollView.Below(this),
                        _itemsScrollView.WithSameLeft(this),
                        _itemsScrollView.WithSameRight(this),
                        _itemsScrollView.Height().LessThanOrEqualTo(300),
                        _itemsScrollView.WithSameHeight(_itemsStack).SetPriority((NSLayoutPriority)250)
                        );

                        _isOverlayInWindow = true;
                    }
                    _overlayView.Hidden = false;
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Subscriptions are released only on the managed disposing path.
            base.Dispose(disposing);

            if (!disposing) { return; }

            foreach (var sub in _subscriptions)
            {
                sub.Dispose();
            }
        }

        /// <summary>
        /// One row of the list. Its height, colors and font all come from the parent, so parent
        /// setters restyle every row.
        /// </summary>
        class SelectListItem : Button
        {
            readonly SelectList _parent;
            public SelectListItem(SelectList parent) : base()
            {
                _parent = parent;
                SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
                SetPainter(r => Draw(r, ControlState.Pressed), ControlState.Pressed);
                SetPainter(r => Draw(r, ControlState.Selected), ControlState.Selected);
                SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
            }

            /// <summary>
            /// Has no intrinsic width, so its width comes from the stack and its height from
            /// ItemHeight.
            /// </summary>
            public override CGSize IntrinsicContentSize => new CGSize(NoIntrinsicMetric, _parent.ItemHeight);

            public bool IsPlaceholder { get; set; }

            public override void MouseDown(NSEvent theEvent)
            {
                if (IsPlaceholder)
                    return;
                
                base.MouseDown(theEvent);
                // The selection is set first, then the open list is closed. forceClose ensures
                // this call can only close it.
                _parent.SelectedItem = Title;
                _parent.Toggle(forceClose: true);
            }

            /// <summary>
            /// The background follows the painter's state, while the text color follows the
            /// button's Selected property. A separator line is drawn 1 point above the bottom.
            /// </summary>
            void Draw(CGRect bounds, ControlState state)
            {
                var ctx = UIGraphics.GetCurrentContext();

                if (state == ControlState.Selected)
                {
                    _parent.SelectedItemBackgroundColor.SetFill();
                }
                else if (state == ControlState.MouseOver || state == ControlState.Pressed)
                {
                    _parent.HoverItemBackgroundColor.SetFill();
                }
                else
                    _parent.UnselectedItemBackgroundColor.SetFill();

                UIBezierPath.FromRect(bounds).Fill();
                Shapes.DrawHorizontalLine(new CGPoint(0, bounds.Height - 1), _parent.ItemSeperatorColor, bounds.Width, 1);

                var attr = new UIStringAttributes
                {
                    Font = _parent.Font,
                    ForegroundColor = Selected ? _parent.SelectedItemTextColor : _parent.UnselectedItemTextColor,
                    ParagraphStyle = new NSMutableParagraphStyle { Alignment = UITextAlignment.Left }
                };

                var str = new NSAttributedString(Title ?? string.Empty, attr);
                nfloat strHeight = str.Size.Height;

                ctx.SaveState();
                ctx.ClipToRect(bounds);

                // The title starts 10 points from the left and is centered vertically. For
                // example, in a 30-point row, 14-point-tall text starts 8 points down. The clip
                // keeps long titles inside the row.
                str.DrawString(new CGRect(10, bounds.GetMinY() + (bounds.Height - strHeight)/2, bounds.Width, strHeight));

                ctx.RestoreState();
            }
        }
    }
}
