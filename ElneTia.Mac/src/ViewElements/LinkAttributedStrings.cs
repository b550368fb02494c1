using AppKit;
using Foundation;

namespace ElneTia.Mac.ViewElements
{
    public static class LinkAttributedStrings
    {
        /// <summary>
        /// The text as a link: white (like the labels it sits beside) with the given underline.
        /// </summary>
        public static NSAttributedString ToLinkAttrString(this string text, NSUnderlineStyle underline)
        {
            var attributes = new NSMutableDictionary();
            attributes[NSStringAttributeKey.ForegroundColor] = Colors.White;
            attributes[NSStringAttributeKey.UnderlineStyle] = NSNumber.FromInt32((int)underline);
            return new NSAttributedString(text, attributes);
        }

        /// <summary>
        /// A mutable copy whose characters in range are drawn in color.
        /// </summary>
        public static NSMutableAttributedString MutableCopy(this NSAttributedString text, NSRange range, NSColor color)
        {
            var copy = new NSMutableAttributedString(text);
            copy.AddAttribute(NSStringAttributeKey.ForegroundColor, color, range);
            return copy;
        }
    }
}
