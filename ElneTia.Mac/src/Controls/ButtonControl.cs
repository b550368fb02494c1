/*
 * Enumerations for workout icons and for the colour styles of default and outline buttons.
 */
using AppKit;
using Foundation;
using CoreGraphics;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public enum WorkoutIcon
    {
        Custom,
        Video,
        Team,
        Instructions,
        Notes
    }

    public enum DefaultButtonStyle
    {
        Green,
        Red,
        Grey,
        Blue,
        CharcoalLight
    }

    /// <summary>
    /// Shares Green, Red and Blue with DefaultButtonStyle, and adds Dark, Light and Sorting.
    /// </summary>
    public enum OutlineButtonStyle
    {
        Green,
        Dark,
        Light,
        Red,
        Sorting,
        Blue
    }
}
