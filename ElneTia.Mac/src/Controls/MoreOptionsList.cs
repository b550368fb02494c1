/*
 * Shows a button drawn as an options icon that opens a floating list of text items. On first
 * activation it inserts a hidden overlay into the window's content view, behind its other
 * subviews, and pins a triangle pointer and a vertical stack of items to the button. Each later
 * activation only unhides that overlay. Picking an item runs its action and hides the overlay
 * again. Close does the same, without running an action. The button's state mirrors the overlay:
 * Selected while the overlay shows and Normal while it is hidden. Items draw themselves with
 * colours read from the parent list.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class MoreOptionsList : Button
    {
        private readonly View _triangle;

        public MoreOptionsList(bool opensUp = false) : base(false, false)
        {
            OpensUp = opensUp;

            FontSize = 14f;

            // Activation opens the list, and the overlay's own hidden state drives the button's
            // look.
            Activated += (s, e) => OnActivated();

            // Give the look of a secondary state when open.
            _overlayView.HiddenChanged.Subscribe(hidden => ControlState = hidden ? ControlState.Normal : ControlState.Selected);

            _stack.WantsLayer = true;
            _stack.Layer.BorderColor = Colors.GreyLighter.CGColor;
            _stack.Layer.BorderWidth = 1F;

            _overlayView.AddSubview(_triangle = new PaintedView(r =>
            {
                // The triangle points toward the button: down when the list sits above the button,
                // up when it hangs below.
                if (OpensUp)
                    ViewElements.Shapes.DrawDownwardTriangle(Colors.White, r.Size, 1F, Colors.GreyLighter);
                else
                    ViewElements.Shapes.DrawUpwardTriangle(Colors.White, r.Size, 1F, Colors.GreyLighter);
            })
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            });

            _overlayView.AddSubview(_stack);

            // No Disabled painter is registered, so only these four states have a drawing
            // callback.
            SetPainter(_ => Draw(ControlState.Normal), ControlState.Normal);
            SetPainter(_ => Draw(ControlState.Selected), ControlState.Selected);
            SetPainter(_ => Draw(ControlState.Pressed), ControlState.Pressed);
            SetPainter(_ => Draw(ControlState.MouseOver), ControlState.MouseOver);
        }

        public bool OpensUp { get; }

        private void OnActivated()
        {
            // The overlay and its constraints are attached only once per window, so repeated
            // clicks do not stack duplicate constraints.
            if (!_isOverlayInWindow)
            {
                // Kept hidden while it is inserted and constrained; it is shown only at the end of
                // this method.
                _overlayView.Hidden = true;
                var contentView = Window.ContentView;

                // Passing Below with no relative view puts the overlay behind every other subview
                // of the content view.
                contentView.AddSubview(_overlayView, NSWindowOrderingMode.Below, null);
                contentView.AddConstraints(_overlayView.SameAs(contentView));
                // The triangle is 28 by 12 and centered on the button. When opening downward it
                // sits 4 points below the button; when opening upward it sits directly above.
                contentView.AddConstraints(OpensUp ? _triangle.Above(this) : _triangle.Below(this, 4), _triangle.WithSameCenterX(this), _triangle.Height().EqualTo(12), _triangle.Width().EqualTo(28));
                // The stack's right edge lines up with the triangle's right edge, so the list
                // extends to the left of the pointer.
                contentView.AddConstraints(OpensUp ? _stack.Above(_triangle) : _stack.Below(_triangle), _stack.WithSameRight(_triangle));

                _isOverlayInWindow = true;
            }

            _overlayView.Hidden = false;
        }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();
            // When the button leaves a window, the overlay is detached and the flag is cleared.
            // The next activation then re-inserts it into whatever window the button is in by
            // then.
            if (Window?.ContentView == null && _isOverlayInWindow)
            {
                _overlayView.RemoveFromSuperview();
                _isOverlayInWindow = false;
            }
        }

        private bool _isOverlayInWindow;
        private readonly OverlayView _overlayView = new OverlayView(true) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
        private readonly VerticalStackView _stack = new VerticalStackView(0, false, new NSEdgeInsets()) { TranslatesAutoresizingMaskIntoConstraints = false };

        private NSColor _color = Colors.Grey;
        /// <summary>
        /// Each colour setter marks the button for redraw, even when the value is unchanged.
        /// </summary>
        public NSColor Color
        {
            get { return _color; }
            set
            {
                _color = value;
                NeedsDisplay = true;
            }
        }

        private NSColor _hoverColor = Colors.BlueHover;
        public NSColor HoverColor
        {
            get { return _hoverColor; }
            set
            {
                _hoverColor = value;
                NeedsDisplay = true;
            }
        }

        private NSColor _selectedColor = Colors.BlueActive;
        public NSColor SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                NeedsDisplay = true;
            }
        }

        /// <summary>
        /// Items read this and the other Item colours from the parent each time they draw.
        /// </summary>
        private NSColor _itemBackgroundColor = Colors.White;
        public NSColor ItemBackgroundColor
        {
            get { return _itemBackgroundColor; }
            set
            {
                _itemBackgroundColor = value;
                NeedsDisplay = true;
            }
        }

        private NSColor _itemHoverBackgroundColor = Colors.White;
        public NSColor ItemHoverBackgroundColor
        {
            get { return _itemHoverBackgroundColor; }
            set
            {
                _itemHoverBackgroundColor = value;
                NeedsDisplay = true;
            }
        }

        private NSColor _itemTextColor = Colors.Grey;
        public NSColor ItemTextColor
        {
            get { return _itemTextColor; }
            set
            {
                _itemTextColor = value;
                NeedsDisplay = true;
            }
        }

        private NSColor _itemHoverTextColor = Colors.Blue;
        public NSColor ItemHoverTextColor
        {
            get { return _itemHoverTextColor; }
            set
            {
                _itemHoverTextColor = value;
                NeedsDisplay = true;
            }
        }


        private NSColor _itemSeperatorColor = Colors.GreyLighter;
        public NSColor ItemSeperatorColor
        {
            get { return _itemSeperatorColor; }
            set
            {
                _itemSeperatorColor = value;
                NeedsDisplay = true;
            }
        }


        /// <summary>
        /// Each call appends a new item at the end of the stack. Titles are not checked for
        /// duplicates, but ShowOption and HideOption only ever find the first item with a given
        /// title.
        /// </summary>
        public void AddItem(string item, Action action)
        {
            // Break the reference cycle if action isn't a closure defined in the called function
            if (action?.Target != null && action.Target != this && !action.Target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
            {
                // The wrapper keeps only a weak reference to the action's target and calls its
                // method by reflection with no arguments. Once the target has been collected,
                // choosing the item does nothing. Lambdas whose target is a compiler-generated
                // closure, and static methods (whose Target is null), are kept as they are.
                var actionTarget = new WeakReference(action.Target);
                var method = action.Method;

                action = () =>
                {
                    var target = actionTarget.Target;
                    if (target != null)
                        method?.Invoke(target, null);
                };
            }

            var button = new MoreOptionsListItem(this) { Title = item };
            button.Activated += (s, e) =>
            {
                // The action runs before the list is hidden; a null action just hides the list.
                action?.Invoke();
                _overlayView.Hidden = true;
            };

            _stack.AddSubview(button);
        }

        public void Close()
        {
            _overlayView.Hidden = true;
        }

        private void Draw(ControlState state)
        {
            if (state == ControlState.Selected)
                Icons.DrawMoreOptions(SelectedColor, new CGPoint(0, 5));
            else if (state == ControlState.MouseOver || state == ControlState.Pressed)
                Icons.DrawMoreOptions(HoverColor, new CGPoint(0, 5));
            else
                Icons.DrawMoreOptions(Color, new CGPoint(0, 5));
        }

        /// <summary>
        /// Matches items by exact title. If no item has that title, nothing changes.
        /// </summary>
        public void ShowOption(string item)
        {
            var option = _stack.Subviews.OfType<MoreOptionsListItem>().FirstOrDefault(b => b.Title == item);
            if (option != null)
                option.Hidden = false;
        }

        public void HideOption(string item)
        {
            var option = _stack.Subviews.OfType<MoreOptionsListItem>().FirstOrDefault(b => b.Title == item);
            if (option != null)
                option.Hidden = true;
        }
        
        /// <summary>
        /// A single row in the list, 140 by 40 while visible. It reaches its parent only through a
        /// weak reference, so the row never keeps the list alive.
        /// </summary>
        private class MoreOptionsListItem : Button
        {
            private readonly WeakReference<MoreOptionsList> _parentRef;

            public MoreOptionsListItem(MoreOptionsList parent) : base(false, false)
            {
                _parentRef = new WeakReference<MoreOptionsList>(parent);

                SetPainter(_ => Draw(ControlState.Normal), ControlState.Normal);
                SetPainter(_ => Draw(ControlState.Pressed), ControlState.Pressed);
                SetPainter(_ => Draw(ControlState.Selected), ControlState.Selected);
                SetPainter(_ => Draw(ControlState.MouseOver), ControlState.MouseOver);
            }

            private MoreOptionsList GetParent()
            {
                MoreOptionsList parent;
                return _parentRef.TryGetTarget(out parent) ? parent : null;
            }

            public override bool Hidden
            {
                get { return base.Hidden; }
                set
                {
                    // Hiding an item also invalidates its intrinsic size, which drops to 0 by 0 so
                    // the stack closes the gap it leaves.
                    if (base.Hidden != value)
                    {
                        base.Hidden = value;
                        InvalidateIntrinsicContentSize();
                    }
                }
            }

            public override CGSize IntrinsicContentSize
            {
                get { return Hidden ? new CGSize(0, 0) : new CGSize(140, 40); }
            }

            private void Draw(ControlState state)
            {
                var parent = GetParent();
                // Nothing is drawn if the parent list has already been collected.
                if (parent == null)
                    return;

                var context = UIGraphics.GetCurrentContext();

                var filledPath = UIBezierPath.FromRect(Bounds);
                // Pressed and MouseOver share the hover background, but only MouseOver switches
                // the text to the hover colour.
                if (state == ControlState.Pressed || state == ControlState.MouseOver)
                    parent.ItemHoverBackgroundColor.SetFill();
                else
                    parent.ItemBackgroundColor.SetFill();
                filledPath.Fill();

                // Draw a border along the bottom: as a seperator
                Shapes.DrawHorizontalLine(new CGPoint(0, Bounds.Height - 1.0f), parent.ItemSeperatorColor, Bounds.Width, 1.0f);


                var txt = Title ?? string.Empty;
                var attr = new UIStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Bold", parent.FontSize),
                    ForegroundColor = state == ControlState.MouseOver ? parent.ItemHoverTextColor : parent.ItemTextColor
                };
                var paraStyle = new NSMutableParagraphStyle
                {
                    Alignment = UITextAlignment.Left,
                    LineBreakMode = NSLineBreakMode.Clipping,
                };
                attr.ParagraphStyle = paraStyle;

                var attributedStr = new NSAttributedString(txt, attr);
                // Starts the text 16 points in and centers it vertically. For example, a
                // 17-point-tall line in a 40-point row gets y = 0 + (40 − 17) / 2 = 11.5. The rect
                // is as wide as the whole row, so the clip below trims anything that runs past the
                // right edge.
                var txtRect = new CGRect(16, Bounds.GetMinY() + (Bounds.Height - attributedStr.BoundingRectWithSize(new CGSize(Bounds.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin).Height) / 2, Bounds.Width, attributedStr.BoundingRectWithSize(new CGSize(Bounds.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin).Height);
                context.SaveState();
                context.ClipToRect(Bounds);
                attributedStr.DrawString(txtRect);
                context.RestoreState();
            }
        }
    }
}
