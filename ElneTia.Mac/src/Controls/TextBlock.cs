/*
 * Read-only, unselectable, borderless label built on the project's TextField, with white text by
 * default.
 */
using System;
using AppKit;

namespace ElneTia.Mac.Controls
{
    public class TextBlock : TextField
    {
        public TextBlock()
        {
            Bordered = false;
            // Background drawing stays on but uses a clear colour, so whatever lies behind the
            // label shows through.
            DrawsBackground = true;
            Editable = false;
            Selectable = false;

            BackgroundColor = NSColor.Clear;
            TextColor = Colors.White;
        }

        public TextBlock(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Casts Colors.ReadableShadow under the content.
        /// </summary>
        public bool IsShadowed
        {
            // Reports true for any shadow that is set, not only the readable one.
            get { return Shadow != null; }
            set { Shadow = value ? Colors.ReadableShadow : null; }
        }
    }
}
