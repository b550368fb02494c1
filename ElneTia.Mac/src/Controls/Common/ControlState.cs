/*
 * Lists the visual states a control can be in, with interfaces for controls that track their state
 * and hover area, and for a manager that adds or removes overlay views and runs over a view tree.
 */
using System.Collections.Generic;
using AppKit;
using CoreGraphics;

namespace ElneTia.Mac.Controls.Common
{
    public enum ControlState
    {
        Normal,
        Pressed,
        Selected,
        Disabled,
        MouseOver,
        Background,
        Error
    }

    /// <summary>
    /// Extends IHoverable, so state-aware controls also expose Frame and VisibleRects.
    /// </summary>
    public interface IControlStateAware : IHoverable
    {
        ControlState ControlState { get; set; }
    }

    public interface IDisableHoverManager
    {
        void AddOverlay(NSView overlayView);
        void RemoveOverlay(NSView overlayView);
        void Execute(NSView rootNode, IEnumerable<NSView> excluded = null);
    }

    public interface IHoverable
    {
        CGRect Frame { get; set; }
        CGRect[] VisibleRects { get; set; }
    }
}
