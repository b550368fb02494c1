/*
 * A base NSButton subclass that draws itself with per-state painter delegates instead of the
 * default button look. It tracks hover, press and selection in its own fields and exposes them
 * through a derived ControlState. MouseDown and MouseUp replace the native click handling, and
 * MouseUp calls PerformClick, which raises Activated. The Activated handler updates Selected and
 * raises PropertyChanged. DrawRect fills the optional background and then calls the painter for
 * the current state. Changes to Checked are also pushed into IsCheckedObservable, and disposables
 * registered on the button are released when it is disposed.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using AppKit;
using Cirrious.FluentLayouts.Touch;
using CoreGraphics;
using Foundation;
using JetBrains.Annotations;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Mac.Controls.Base
{
    public abstract class Button : NSButton, IControlStateAware, IHoverable, ILifetimeManager, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly LifetimeManager _lifetimeManager = new LifetimeManager();

        /// <summary>
        /// Painters are keyed by ControlState. Lookups fall back through ControlAwareValue, so a
        /// Normal painter alone is enough, and other states only need a painter where they should
        /// look different.
        /// </summary>
        protected readonly ControlAwareValue<Action<CGRect>> Painters = new ControlAwareValue<Action<CGRect>>();

        /// <summary>
        /// The subject starts at false and is fed only from OnPropertyChanged for Checked. Being a
        /// BehaviorSubject, it hands the latest value to each new subscriber.
        /// </summary>
        private readonly BehaviorSubject<bool> _isChecked = new BehaviorSubject<bool>(false);

        /// <summary>
        /// Pressed is true between MouseDown and MouseUp. Selected is set by the Activated handler
        /// and by the ControlState setter.
        /// </summary>
        protected bool Pressed;
        protected bool Selected;
        /// <summary>
        /// This is true while a press has been dragged outside Bounds. MouseUp reads it to cancel
        /// the click and then resets it.
        /// </summary>
        bool _draggedOff;

        protected Button(IntPtr handle) : base(handle)
        {
            Client.Memory.AddRef(this);
            Initialize();
        }

        protected Button(CGRect frameRect) : base(frameRect)
        {
            Client.Memory.AddRef(this);
            Initialize();
        }

        protected Button(bool selectable = false, bool toggleable = false)
        {
            Selectable = selectable;
            Togglable = toggleable;

            Client.Memory.AddRef(this);
            Initialize();
        }

        /// <summary>
        /// The observable has to exist before anything raises Checked. Tracking areas are built
        /// from VisibleRects, which here is still the single empty-rect fallback.
        /// </summary>
        private void Initialize()
        {
            IsCheckedObservable = _isChecked.DistinctUntilChanged();
            LayerContentsRedrawPolicy = NSViewLayerContentsRedrawPolicy.OnSetNeedsDisplay;
            InitializeButtonStates();
            this.CreateTrackingAreas(VisibleRects);
        }

        private int _horizontalPadding;
        public int HorizontalPadding
        {
            get => _horizontalPadding;
            set
            {
                if (_horizontalPadding != value)
                {
                    _horizontalPadding = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        private int _verticalPadding;
        public int VerticalPadding
        {
            get => _verticalPadding;
            set
            {
                if (_verticalPadding != value)
                {
                    _verticalPadding = value;
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        /// <summary>
        /// Padding is applied on both sides, so a HorizontalPadding of 8 and a VerticalPadding of 4
        /// pass 16 and 8 to Adjust.
        /// </summary>
        public override CGSize IntrinsicContentSize => base.IntrinsicContentSize.Adjust(HorizontalPadding * 2, _verticalPadding * 2);

        public override NSAttributedString AttributedTitle
        {
            get { return base.AttributedTitle; }
            set
            {
                base.AttributedTitle = value;
                InvalidateIntrinsicContentSize();
            }
        }

        private NSColor _backgroundColor;
        public NSColor BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                SetNeedsDisplayInRect(Bounds);
            }
        }

        public string FontFamily
        {
            get { return Font.FontName; }
            set
            {
                if (Font.FontName != value)
                {
                    Font = UIFont.FromName(value, Font.PointSize);
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public virtual float FontSize
        {
            get { return (float)Font.PointSize; }
            set
            {
                // An approximate comparison is used for the nfloat point size, so a near-equal
                // value does not rebuild the font or invalidate the layout.
                if (!Font.PointSize.Almost(value))
                {
                    Font = UIFont.FromName(Font.FontName, value);
                    InvalidateIntrinsicContentSize();
                }
            }
        }

        public override CGRect Frame
        {
            get { return base.Frame; }
            set
            {
                if (base.Frame != value)
                {
                    base.Frame = value;

                    NeedsDisplay = true;
                }
            }
        }

        private bool _mouseOver;
        public bool MouseOver
        {
            get { return _mouseOver; }
            set
            {
                if (_mouseOver == value)
                {
                    return;
                }

                _mouseOver = value;
                // The redraw and the ControlState notification are deferred through
                // AppDelegate.InvokeOnMainThread, while the field itself changes at once.
                // ControlState reads the new value immediately.
                AppDelegate.InvokeOnMainThread(() =>
                {
                    try
                    {
                        if (Painters.HasValueFor(ControlState.MouseOver))
                        {
                            SetNeedsDisplayInRect(Bounds);
                        }

                        OnPropertyChanged(nameof(ControlState));

                        NeedsDisplay = true;
                    }
                    catch (ObjectDisposedException)
                    {
                        // already disposed, nothing to redraw
                    }
                });
            }
        }

        public bool Selectable { get; }

        public bool Togglable { get; }

        public override string Title
        {
            get { return base.Title; }
            set
            {
                value = value ?? string.Empty;

                if (base.Title != value)
                {
                    base.Title = value;
                    InvalidateIntrinsicContentSize();
                    NeedsDisplay = true;
                }
            }
        }

        private CGRect[] _visibleRects;
        public CGRect[] VisibleRects
        {
            // An unset array reads as one empty rect. A caller that assigns an empty array gets no
            // rects at all, which is not the same thing.
            get { return _visibleRects ?? new[] { CGRect.Empty }; }
            set
            {
                _visibleRects = value;

                // Assigning the array rebuilds the tracking areas at once, so hover events follow
                // the new rects.
                this.CreateTrackingAreas(VisibleRects);
                UpdateTrackingAreas();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Registered disposables are released only on the explicit dispose path, not from
                // a finalizer.
                _lifetimeManager.Dispose();
            }

            base.Dispose(disposing);
        }

        public override void MouseEntered(NSEvent theEvent)
        {
            MouseOver = true;
        }

        public override void MouseExited(NSEvent theEvent)
        {
            MouseOver = false;
        }

        protected void InitializeButtonStates()
        {
            // With Selectable false, a click never changes Selected. With Togglable false, each
            // click leaves Selected true. With Togglable true, clicks alternate it: false, then
            // true, then false.
            Activated += (s, e) =>
            {
                // If not selectable, forget about it
                if (!Selectable)
                {
                    return;
                }

                // If not toggle-able always assume that we want to toggle it
                // Otherwise, only invert the actual value
                Selected = !Togglable || !Selected;

                // Checked is raised here even though only Selected changed. The handler pushes the
                // current Checked value, and DistinctUntilChanged drops it if State did not move.
                OnPropertyChanged(nameof(ControlState));
                OnPropertyChanged(nameof(State));
                OnPropertyChanged(nameof(Checked));

                NeedsDisplay = true;
            };
        }

        /// <summary>
        /// States are checked in priority order: Disabled, Selected, Pressed, MouseOver,
        /// Background, Normal. A view with no window, or one in a window that is not main, counts
        /// as Background.
        /// </summary>
        public virtual ControlState ControlState
        {
            get
            {
                if (!Enabled)
                {
                    return ControlState.Disabled;
                }

                if (Selected)
                {
                    return ControlState.Selected;
                }

                if (Pressed)
                {
                    return ControlState.Pressed;
                }

                if (MouseOver)
                {
                    return ControlState.MouseOver;
                }

                if (Window?.IsMainWindow != true)
                {
                    return ControlState.Background;
                }

                return ControlState.Normal;
            }

            set
            {
                // Only Selected and Normal change anything specific. Normal also clears MouseOver,
                // which queues its own redraw. Any other value just clears Selected and Pressed,
                // and the getter then works out the state again from Enabled, MouseOver and the
                // window.
                AppDelegate.InvokeOnMainThread(() =>
                {
                    try
                    {
                        // The state is captured before the flags change, so ControlState is raised
                        // only when the derived value actually differs.
                        ControlState oldState = ControlState;
                        if (value == ControlState.Selected)
                        {
                            Selected = true;
                            Pressed = false;
                        }
                        else if (value == ControlState.Normal)
                        {
                            Selected = false;
                            Pressed = false;
                            MouseOver = false;
                        }
                        else
                        {
                            Selected = Pressed = false;
                        }

                        NeedsDisplay = true;

                        if (oldState != ControlState)
                        {
                            OnPropertyChanged(nameof(ControlState));
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        // already disposed, nothing to redraw
                    }
                });
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (base.Enabled != value)
                {
                    base.Enabled = value;
                    OnPropertyChanged(nameof(Enabled));
                    // ControlState depends on Enabled, so both notifications are raised.
                    OnPropertyChanged(nameof(ControlState));
                }
            }
        }

        public override NSCellStateValue State
        {
            get { return base.State; }
            set
            {
                // On and Mixed both count as checked. Moving from On to Mixed redraws the button
                // but raises no Checked change, while moving from Mixed to Off does raise one.
                bool wasChecked = Checked;
                if (State != value)
                {
                    base.State = value;
                    SetNeedsDisplayInRect(Bounds);

                    if (Checked != wasChecked)
                    {
                        OnPropertyChanged(nameof(Checked));
                    }
                }
            }
        }

        public IObservable<bool> IsCheckedObservable { get; private set; }
        public bool Checked
        {
            get { return State == NSCellStateValue.On || State == NSCellStateValue.Mixed; }
            set
            {
                // Setting true only moves Off to On, so a Mixed state stays Mixed. Setting false
                // clears both On and Mixed.
                if (value && State == NSCellStateValue.Off)
                {
                    State = NSCellStateValue.On;
                }
                else if (!value)
                {
                    if (State == NSCellStateValue.On || State == NSCellStateValue.Mixed)
                    {
                        State = NSCellStateValue.Off;
                    }
                }
            }
        }

        public override void MouseDown(NSEvent theEvent)
        {
            // base.MouseDown is not called, so the native tracking loop does not run. The click is
            // raised from MouseUp instead.
            Pressed = true;
            if (Painters.HasValueFor(ControlState.Pressed))
            {
                SetNeedsDisplayInRect(Bounds);
            }
        }

        public override void MouseUp(NSEvent theEvent)
        {
            Pressed = false;
            if (Painters.HasValueFor(ControlState.Pressed))
            {
                SetNeedsDisplayInRect(Bounds);
            }
            // Pressed is already cleared, so Activated handlers see the released state.
            // A press dragged off the button and released there is cancelled.
            if (!_draggedOff)
            {
                PerformClick(this);
            }
            _draggedOff = false;
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            // This is recomputed on every drag event in view coordinates. Dragging back inside
            // Bounds before release re-arms the click.
            _draggedOff = !Bounds.Contains(ConvertPointFromView(theEvent.LocationInWindow, null));
        }

        public void SetPainter(Action<CGRect> paint, ControlState controlState = ControlState.Normal)
        {
            if (paint == null)
            {
                throw new ArgumentNullException(nameof(paint));
            }
            // The painter cannot be null, so a painter cannot be cleared through this method, even
            // though ControlAwareValue removes a key when it is set to null.
            Painters[controlState] = paint;
            SetNeedsDisplayInRect(Bounds);
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            CGContext context = NSGraphicsContext.CurrentContext.GraphicsPort;
            if (_backgroundColor != null)
            {
                context.SetFillColor(_backgroundColor.CGColor);
                // The background fills all of Bounds, not just dirtyRect.
                context.FillRect(Bounds);
            }

            Action<CGRect> paintAction = Painters[ControlState];
            if (paintAction != null)
            {
                // UIGraphics.Context is set only while the painter runs and is reset to null
                // afterwards.
                UIGraphics.Context = context;
                paintAction(Bounds);
                UIGraphics.Context = null;
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
            
            // This is the only place the Checked observable is fed. It relies on Checked being
            // announced through this path.
            if (e.PropertyName == nameof(Checked))
            {
                _isChecked.OnNext(Checked);
            }
        }

        public void Deregister(IDisposable item, bool dispose = false)
        {
            _lifetimeManager.Deregister(item, dispose);
        }

        public void Register(params IDisposable[] items)
        {
            _lifetimeManager.Register(items);
        }

        /// <summary>
        /// Lets subclasses add fluent layouts without writing "this.".
        /// </summary>
        public void AddConstraints(params FluentLayout[] layouts)
        {
            FluentLayoutExtensions.AddConstraints(this, layouts);
        }

        public static nfloat NoIntrinsicMetric => View.NoIntrinsicMetric;
    }
}
