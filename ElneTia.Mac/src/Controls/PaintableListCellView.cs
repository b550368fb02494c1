/*
 * A table cell view that draws itself with per-state painter actions and background colors instead
 * of subviews. When the table assigns its object value, a row number, it binds its controller to
 * that row's model. It then asks the controller for one painter per ControlState, sized to the
 * owner's width and row height. Hovering over VisibleRects switches between MouseOver and Normal.
 * Drawing in a window that is not main uses the Background state. The controller is disposed along
 * with the view.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using Graphics = ElneTia.Mac.PaintCode.Base.UIGraphics;

namespace ElneTia.Mac.Controls
{
	public class PaintableListCellView : NSTableCellView, IControlStateAware, IHoverable
	{
		readonly PaintableListView _owner;
		readonly ControlAwareValue<Action> _painters = new ControlAwareValue<Action>();

		public PaintableListCellView(PaintableListView owner, IListItemController controller)
		{
			_owner = owner;
			Controller = controller;
			// Gives the controller a back-reference to the view that draws it.
			Controller.CellView = this;
		}

		public PaintableListCellView(IntPtr handle) :
		base(handle)
		{ }

		public IListItemController Controller { get; }

		public override bool IsFlipped { get { return true; } }

		ControlAwareValue<CGColor> _backgroundColor;
		int _row;
		ControlState _controlState;
		public ControlState ControlState
		{
			get { return _controlState; }
			set
			{
				if (_controlState != value)
				{
					_controlState = value;
					SetNeedsDisplayInRect(Bounds);
				}
			}			
		}

		CGRect[] _visibleRects;
		public CGRect[] VisibleRects
		{
			// Without explicit rects, the whole frame is tracked for hover.
			get { return _visibleRects ?? new[] {Frame}; }
			set
			{
				_visibleRects = value;
				// Tracking areas are rebuilt so that hover follows the new rects.
				UpdateTrackingAreas();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			(Controller as IDisposable)?.Dispose();
		}

		public void Invalidate()
		{
			SetNeedsDisplayInRect(Bounds);
		}

		public void SetPainter(Action drawable, ControlState controlState = ControlState.Normal)
		{
			_painters[controlState] = drawable;
		}

		public void SetBackgroundColor(CGColor color, ControlState controlState = ControlState.Normal)
		{
			// The color map is created lazily. With no map, no background is filled.
			if (_backgroundColor == null) _backgroundColor = new ControlAwareValue<CGColor>();
			_backgroundColor[controlState] = color;
		}

		public void SetBackgroundColor(NSColor color, ControlState controlState = ControlState.Normal)
		{
			if (_backgroundColor == null) _backgroundColor = new ControlAwareValue<CGColor>();
			// A null NSColor stores null for that state, which means no fill.
			_backgroundColor[controlState] = color?.CGColor;
		}

		protected virtual ControlState DefaultState { get { return ControlState.Normal; } }

		public override void MouseEntered(NSEvent theEvent)
		{
			base.MouseEntered(theEvent);
			ControlState = ControlState.MouseOver;
		}

		public override void MouseExited(NSEvent theEvent)
		{
			base.MouseExited(theEvent);
			ControlState = ControlState.Normal;
		}

		public override void UpdateTrackingAreas()
		{
			this.CreateTrackingAreas(VisibleRects);
			base.UpdateTrackingAreas();
		}

		public override void DrawRect(CGRect dirtyRect)
		{
			// The state is swapped only for this draw and restored at the end. A background window
			// therefore paints its Background look without changing ControlState.
			var oldState = _controlState;
			if (!Window.IsMainWindow) _controlState = ControlState.Background;
			var ctx = NSGraphicsContext.CurrentContext?.GraphicsPort;
			if (ctx == null) return;
			Action painter;
			if (_backgroundColor != null)
			{
				var bg = _backgroundColor[_controlState];
				if (bg != null)
				{
					ctx.SetFillColor(bg);
					ctx.FillRect(Bounds);	
				}
			}
			painter = _painters[_controlState];
			if (painter != null)
			{
				// Painters draw through Graphics.Context, so it is set only for the call and
				// cleared afterward.
				Graphics.Context = ctx;
				painter();
				Graphics.Context = null;
			}
			_controlState = oldState;
		}

		bool _enabled = true;
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				ControlState = value ? DefaultState : ControlState.Disabled;
			}
		}

		public override NSObject ObjectValue
		{
			get { return base.ObjectValue; }
			set
			{
				if (value == null)
				{
					// A null value is treated like -1, meaning a row with no model.
					value = new NSNumber(-1);
				}
				base.ObjectValue = value;
				// The number is the row index supplied by ListViewDataSource.
				_row = (value as NSNumber).Int32Value;
				if (_row != -1)
				{
					Controller.Item = _owner.Items[_row];

					var bounds = _owner.Bounds;

					// One painter is fetched per ControlState value, each sized to the whole
					// table's width by RowHeight.
					foreach (ControlState state in Enum.GetValues(typeof(ControlState)))
					{
						SetPainter(Controller.GetPainter(new CGSize(bounds.Width, _owner.RowHeight), state), state);
					}
					Controller.CellView = this;
				}
				else
				{
					_row = -1;
					// For -1, only the Normal painter is cleared.
					SetPainter(null);
				}
			}
		}
	}
}
