/*
 * Maps each list item to a controller, a reuse identifier and a row height; each controller then
 * draws one cell.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls.Base
{
    public interface IListItemControllerFactory
    {
        IListItemController Create(object item);
        string GetIdentifier(object item);
        float GetRowHeight(object item);
    }

    public interface IListItemController
    {
        PaintableListCellView CellView { set; }
        object Item { get; set; }
        /// <summary>
        /// Returns a drawing action for the given size; the state defaults to Normal.
        /// </summary>
        Action GetPainter(CGSize size, ControlState controlState = ControlState.Normal);
    }
}
