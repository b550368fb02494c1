/*
 * Provides two text-field controls, secure and plain, plus NSFormatter subclasses that limit what
 * can be typed. Both fields hand focus, hover tracking, placeholder styling, per-state painters
 * and drawing to a CommonTextFieldHandler, and hold disposables through a LifetimeManager. Each
 * paints a 3-point strip whose colour depends on the control state. TextInput adds an Error state,
 * guards its StringValue against disposal, and raises PropertyChanged when its text or error flag
 * changes. SecureTextInput publishes key-up codes as an observable.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using AppKit;

using CoreGraphics;

using Foundation;
using ObjCRuntime;

using ElneTia.Client;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;

using UIFont = ElneTia.Mac.PaintCode.Base.UIFont;

namespace ElneTia.Mac.Controls
{
    public class SecureTextInput : NSSecureTextField, IControlStateAware, IHoverable, ILifetimeManager
    {
        private readonly LifetimeManager _lifetimeManager;
        private readonly CommonTextFieldHandler _commonHandler;
        /// <summary>
        /// Each KeyUp pushes the key code into this subject; subscribers reach it through
        /// KeyPressed.
        /// </summary>
        private readonly System.Reactive.Subjects.Subject<NSKey> _keyPressed;
        private CGRect[] _visibleRects;

        public SecureTextInput()
        {
            _lifetimeManager = new LifetimeManager();
            _keyPressed = new System.Reactive.Subjects.Subject<NSKey>();

            Memory.AddRef(this);

            BackgroundColor = NSColor.Clear;
            _commonHandler = new CommonTextFieldHandler(this);

            // The placeholder and the typed text share one font instance, set in a single chained
            // assignment.
            PlaceholderStringFont = Font = UIFont.FromName("SFUIDisplay-Regular", 20);
            PlaceholderStringColor = Colors.Grey;

            // Painters are registered per state with the handler. The Normal registration comes
            // from the parameter default of SetPainter.
            SetPainter(Draw);
            SetPainter(DrawActive, ControlState.Selected);
            SetPainter(DrawHover, ControlState.MouseOver);

            // Returning true for insertNewline: reports the Return command as handled, so AppKit's
            // default Return handling is skipped. Every other selector returns false and keeps its
            // default behaviour.
            DoCommandBySelector = (control, input, selector) => selector.Name == "insertNewline:";
        }

        public IObservable<NSKey> KeyPressed => _keyPressed;

        /// <summary>
        /// When no rectangles were assigned, the whole current Bounds is used. Assigning new
        /// rectangles rebuilds the hover tracking areas at once.
        /// </summary>
        public CGRect[] VisibleRects
        {
            get { return _visibleRects ?? new[] {Bounds}; }
            set
            {
                _visibleRects = value;
                UpdateTrackingAreas();
            }
        }

        public NSColor InsertionPointColor
        {
            get { return _commonHandler.InsertionPointColor; }
            set { _commonHandler.InsertionPointColor = value; }
        }

        public override string PlaceholderString
        {
            get { return Cell.PlaceholderString; }
            // Writes the same text to both the cell and the handler, so AppKit's placeholder and
            // the handler's copy stay in step; the getter reads the cell.
            set { _commonHandler.PlaceholderString = Cell.PlaceholderString = value; }
        }

        public NSFont PlaceholderStringFont
        {
            get { return _commonHandler.PlaceholderStringFont; }
            set { _commonHandler.PlaceholderStringFont = value; }
        }

        public NSColor PlaceholderStringColor
        {
            get { return _commonHandler.PlaceholderStringColor; }
            set { _commonHandler.PlaceholderStringColor = value; }
        }

        public virtual ControlState ControlState
        {
            get { return _commonHandler.ControlState; }
            set { _commonHandler.ControlState = value; }
        }

        public void SetPainter(Action<CGRect> paint, ControlState controlState = ControlState.Normal)
        {
            _commonHandler.SetPainter(paint, controlState);
        }

        /// <summary>
        /// Focus state is updated only if AppKit actually accepted first-responder status.
        /// </summary>
        public override bool BecomeFirstResponder()
        {
            var isFirstResponder = base.BecomeFirstResponder();
            if (isFirstResponder)
            {
                _commonHandler.GainFocus();
            }
            return isFirstResponder;
        }

        /// <summary>
        /// Focus is cleared in the handler before the base class finishes ending the edit.
        /// </summary>
        public override void DidEndEditing(NSNotification notification)
        {
            _commonHandler.LoseFocus();

            base.DidEndEditing(notification);
        }

        public override void MouseEntered(NSEvent theEvent)
        {
            _commonHandler.MouseEntered(theEvent);
        }

        public override void MouseExited(NSEvent theEvent)
        {
            _commonHandler.MouseExited(theEvent);
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            base.DrawRect(dirtyRect);

            _commonHandler.DrawRect(dirtyRect);
        }

        public override void KeyUp(NSEvent theEvent)
        {
            base.KeyUp(theEvent);

            // Reports the key after the base class has processed it, casting the raw key code to
            // NSKey.
            _keyPressed.OnNext((NSKey)theEvent.KeyCode);
        }

        /// <summary>
        /// Tracking areas follow VisibleRects, so hover events only fire over those rectangles.
        /// </summary>
        public override void UpdateTrackingAreas()
        {
            _commonHandler.CreateTrackingAreas(VisibleRects);

            base.UpdateTrackingAreas();
        }

        /// <summary>
        /// Tracking areas are rebuilt whenever the field joins a window, because the frame may have
        /// changed.
        /// </summary>
        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();

            UpdateTrackingAreas();
        }

        protected virtual void Draw(CGRect bounds)
        {
            Draw(bounds, Colors.GreyLighter);
        }

        protected virtual void DrawActive(CGRect bounds)
        {
            Draw(bounds, Colors.Blue);
        }

        protected virtual void DrawHover(CGRect bounds)
        {
            Draw(bounds, Colors.GreyLighter);
        }

        /// <summary>
        /// Fills a strip 3 points high across the full width, covering the last 3 points of height.
        /// For example, bounds at Y 0 with height 40 give a strip from 37 to 40.
        /// </summary>
        private static void Draw(CGRect bounds, NSColor color)
        {
            color.SetFill();
            UIBezierPath.FromRect(new CGRect(bounds.Left, bounds.Bottom - 3, bounds.Width, 3)).Fill();
        }

        public void Deregister(IDisposable item, bool dispose = false)
        {
            _lifetimeManager.Deregister(item, dispose);
        }

        public void Register(params IDisposable[] items)
        {
            _lifetimeManager.Register(items);
        }
    }

    /// <summary>
    /// Base formatter that shows any value through its ToString and converts typed text back to an
    /// NSString. Subclasses change the parsing by overriding ObjectFor.
    /// </summary>
    public class Formatter : NSFormatter
    {
        public override string StringFor(NSObject value)
        {
            // A null value displays as an empty string.
            return (value?.ToString()) ?? string.Empty;
        }

        /// <summary>
        /// Bridges the Objective-C method, whose out parameters arrive as raw pointers. The managed
        /// ObjectFor result is written back through those pointers.
        /// </summary>
        [Export("getObjectValue:forString:errorDescription:")]
        private bool _ObjectFor(IntPtr objectFor, string forString, IntPtr errorDescription)
        {
            string errorDesc = null;
            NSObject obj = null;
            // The last argument tells ObjectFor whether the caller supplied a slot for an error
            // message.
            bool ret = ObjectFor(ref obj, forString, errorDescription != IntPtr.Zero, ref errorDesc);

            if (obj != null)
            {
                // The parsed object's handle is written only when ObjectFor produced one;
                // otherwise the caller's slot is left untouched.
                Marshal.WriteIntPtr(objectFor, obj.Handle);
            }

            // An error message is passed back only if the caller asked for one and the text is
            // non-empty.
            if (errorDescription != IntPtr.Zero && !string.IsNullOrEmpty(errorDesc))
            {
                NSString desc = new NSString(errorDesc ?? string.Empty);
                Marshal.WriteIntPtr(errorDescription, desc.Handle);
            }
            return ret;
        }

        /// <summary>
        /// By default every string is accepted and passed through unchanged as an NSString.
        /// </summary>
        public virtual bool ObjectFor(ref NSObject objectFor, string forString, bool needsErrorDescription, ref string errorDescription)
        {
            objectFor = (NSString) forString;
            return true;
        }
    }

    public class IntegersOnlyInputFormatter : Formatter
    {
        /// <summary>
        /// Validates text as it is typed. Empty or whitespace input is allowed so the field can be
        /// cleared. Otherwise the text must be at most 5 characters and parse as an int: "12345"
        /// and "-12" pass, "123456" and "1.5" fail. Returning false rejects the edit.
        /// </summary>
        [Export("isPartialStringValid:newEditingString:errorDescription:")]
        public bool IsPartialStringValid(NSString partialString, ref NSString newString, ref NSString error)
        {
            if (string.IsNullOrWhiteSpace(partialString))
            {
                partialString = NSString.Empty;
                error = NSString.Empty;
                return true;
            }
            if (partialString.Length < 6 && int.TryParse(partialString, out int _))
            {
                newString = partialString;
                error = NSString.Empty;
                return true;
            }
            return false;
        }
    }

    public class NumbersOnlyInputFormatter : Formatter
    {
        [Export("isPartialStringValid:newEditingString:errorDescription:")]
        public bool IsPartialStringValid(NSString partialString, ref NSString newString, ref NSString error)
        {
            if (string.IsNullOrWhiteSpace(partialString))
            {
                partialString = NSString.Empty;
                error = NSString.Empty;
                return true;
            }
            // The pattern allows digits, an optional point and at most one digit after it, within
            // 5 characters. "12.5" and "1." pass, so the point can be typed before the decimal;
            // "12.55" and ".5" fail.
            if (partialString.Length < 6 && Regex.Match(partialString, @"^[0-9]+\.?([0-9])?$").Success)
            {
                newString = partialString;
                error = NSString.Empty;
                return true;
            }
            return false;
        }
    }

    public class TextInput : NSTextField, IControlStateAware, IHoverable, INotifyPropertyChanged, ILifetimeManager
    {
        private readonly CommonTextFieldHandler _commonHandler;
        /// <summary>
        /// True only while base.Frame is being assigned, so DidEndEditing can tell a resize apart
        /// from a real loss of focus.
        /// </summary>
        private bool _isFrameChanging;
        private CGRect[] _visibleRects;
        private readonly LifetimeManager _lifetimeManager  = new LifetimeManager();

        public event PropertyChangedEventHandler PropertyChanged;

        public TextInput()
        {
            Memory.AddRef(this);

            BackgroundColor = NSColor.Clear;
            _commonHandler = new CommonTextFieldHandler(this);

            PlaceholderStringFont = Font = UIFont.FromName("SFUIDisplay-Regular", 20);
            PlaceholderStringColor = Colors.Grey;

            SetPainter(Draw);
            SetPainter(DrawActive, ControlState.Selected);
            SetPainter(DrawHover, ControlState.MouseOver);
            SetPainter(DrawError, ControlState.Error);
        }

        public CGRect[] VisibleRects
        {
            get { return _visibleRects ?? new[] {Bounds}; }
            set
            {
                _visibleRects = value;
                UpdateTrackingAreas();
            }
        }

        public NSColor InsertionPointColor
        {
            get { return _commonHandler.InsertionPointColor; }
            set { _commonHandler.InsertionPointColor = value; }
        }

        public override string PlaceholderString
        {
            get { return Cell.PlaceholderString; }
            set { _commonHandler.PlaceholderString = Cell.PlaceholderString = value; }
        }

        public NSFont PlaceholderStringFont
        {
            get { return _commonHandler.PlaceholderStringFont; }
            set { _commonHandler.PlaceholderStringFont = value; }
        }

        public NSColor PlaceholderStringColor
        {
            get { return _commonHandler.PlaceholderStringColor; }
            set { _commonHandler.PlaceholderStringColor = value; }
        }

        public virtual ControlState ControlState
        {
            get { return _commonHandler.ControlState; }
            set { _commonHandler.ControlState = value; }
        }

        /// <summary>
        /// Also raises a change for ControlState, since the state reported by this control is read
        /// from the same handler that stores the error flag.
        /// </summary>
        public bool Errored
        {
            get { return _commonHandler.Errored; }
            set
            {
                _commonHandler.Errored = value;
                OnPropertyChanged();
                OnPropertyChanged("ControlState");
            }
        }

        public override string StringValue
        {
            // Returns null instead of throwing if the native object has already been disposed.
            get
            {
                string value = null;

                try
                {
                    value = base.StringValue;
                }
                catch (ObjectDisposedException)
                {
                }

                return value;
            }
            set
            {
                // Null is stored as an empty string. PropertyChanged is raised only if the base
                // assignment succeeded.
                value = value ?? string.Empty;
                var fireEvent = false;

                try
                {
                    base.StringValue = value;
                    fireEvent = true;
                }
                catch (ObjectDisposedException)
                {
                }

                if (fireEvent)
                {
                    OnPropertyChanged();
                }
            }
        }

        public override CGRect Frame
        {
            get { return base.Frame; }
            set
            {
                // Assigning an identical frame returns early, so the flag is not toggled and the
                // base setter is not called.
                if (Frame == value)
                    return;

                _isFrameChanging = true;
                base.Frame = value;
                _isFrameChanging = false;
            }
        }

        protected void SetPainter(Action<CGRect> paint, ControlState controlState = ControlState.Normal)
        {
            _commonHandler.SetPainter(paint, controlState);
        }

        public override bool BecomeFirstResponder()
        {
            var isFirstResponder = base.BecomeFirstResponder();
            if (isFirstResponder)
            {
                _commonHandler.GainFocus();
            }
            return isFirstResponder;
        }

        public override void DidEndEditing(NSNotification notification)
        {
            // Any DidEndEditing that arrives while the frame is being set skips LoseFocus, so a
            // resize does not clear the focused appearance.
            if (!_isFrameChanging)
            {
                _commonHandler.LoseFocus();
            }

            base.DidEndEditing(notification);
        }

        public override void DidChange(NSNotification notification)
        {
            base.DidChange(notification);

            // Typing raises PropertyChanged for StringValue, matching the notification from
            // programmatic assignments.
            OnPropertyChanged("StringValue");
        }

        public override void MouseEntered(NSEvent theEvent)
        {
            _commonHandler.MouseEntered(theEvent);
        }

        public override void MouseExited(NSEvent theEvent)
        {
            _commonHandler.MouseExited(theEvent);
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            base.DrawRect(dirtyRect);

            _commonHandler.DrawRect(dirtyRect);
        }

        public override void UpdateTrackingAreas()
        {
            _commonHandler.CreateTrackingAreas(VisibleRects);

            base.UpdateTrackingAreas();
        }

        public override void ViewDidMoveToWindow()
        {
            base.ViewDidMoveToWindow();

            UpdateTrackingAreas();
        }

        protected virtual void Draw(CGRect bounds)
        {
            Draw(bounds, Colors.GreyLighter);
        }

        protected virtual void DrawActive(CGRect bounds)
        {
            Draw(bounds, Colors.Blue);
        }

        /// <summary>
        /// Unlike SecureTextInput, hover uses Charcoal, so the strip changes visibly under the
        /// pointer.
        /// </summary>
        protected virtual void DrawHover(CGRect bounds)
        {
            Draw(bounds, Colors.Charcoal);
        }

        /// <summary>
        /// Drawn when the handler reports the Error state, which is driven by the Errored property.
        /// </summary>
        protected virtual void DrawError(CGRect bounds)
        {
            Draw(bounds, Colors.BrandRed);
        }

        private static void Draw(CGRect bounds, NSColor color)
        {
            color.SetFill();
            UIBezierPath.FromRect(new CGRect(bounds.Left, bounds.Bottom - 3, bounds.Width, 3)).Fill();
        }

        /// <summary>
        /// With no argument, the caller's member name is used, so calling this from a property
        /// setter names that property.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Deregister(IDisposable item, bool dispose = false)
        {
            _lifetimeManager.Deregister(item, dispose);
        }

        public void Register(params IDisposable[] items)
        {
            _lifetimeManager.Register(items);
        }
    }
}
