/*
 * A text block whose attributed text can carry link attributes. Format builds such text from a
 * plain string in which [[...]] marks link text; spaces inside a link become no-break spaces so
 * the link cannot wrap. Setting AttributedStringValue records each link's range and string. On
 * mouse up, the click point is tested against each link's glyph bounding rectangle, using a text
 * storage, layout manager and container stack sized to the cell's title rectangle. LinkClicked is
 * raised with the link text, with its no-break spaces turned back into spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Client.Services.Mac;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
    public class HyperlinkTextBlock : TextBlock
    {
        /// <summary>
        /// The lazy quantifier makes "[[a]] and [[b]]" give two matches instead of one match
        /// spanning both. Group 1 holds the text between the brackets and needs at least one
        /// character.
        /// </summary>
        static readonly Regex LinkRegex = new Regex(@"\[\[(.+?)\]\]", RegexOptions.Compiled);
        /// <summary>
        /// Pairs of character range and link string, rebuilt each time AttributedStringValue is
        /// set.
        /// </summary>
        readonly List<Tuple<NSRange, string>> _linkTuples = new List<Tuple<NSRange, string>>();

        NSLayoutManager _layoutManager;
        NSTextContainer _textContainer;
        NSTextStorage _textStorage;

        public event EventHandler<EventArgs<string>> LinkClicked;

        public override NSAttributedString AttributedStringValue
        {
            get { return base.AttributedStringValue; }
            set
            {
                base.AttributedStringValue = value;
                DetermineLinkRanges();
            }
        }

        void InitializeTextManagement()
        {
            // The stack is built once, on the first click that has links, and reused afterwards.
            if (_textStorage != null)
                return;

            _textContainer = new NSTextContainer { LineFragmentPadding = 2 };
            _layoutManager = new NSLayoutManager { TypesetterBehavior = NSTypesetterBehavior.Specific_10_2_WithCompatibility };
            _textStorage = new NSTextStorage();

            _layoutManager.AddTextContainer(_textContainer);
            _textStorage.AddLayoutManager(_layoutManager);
        }

        void DetermineLinkRanges()
        {
            _linkTuples.Clear();
            var value = AttributedStringValue;
            if (value != null)
            {
                // EnumerateAttribute calls this once per attribute run. Runs without a link have a
                // null value and are skipped; the value is read as an NSString, which is what
                // Format stores.
                NSAttributedStringCallback action = delegate(NSObject v, NSRange range, ref bool stop)
                {
                    if (v != null)
                        _linkTuples.Add(new Tuple<NSRange, string>(range, ((NSString)v).ToString()));
                };
                value.EnumerateAttribute(StringAttributeKeys.Link, new NSRange(0, value.Length), NSAttributedStringEnumeration.None, action);
            }
        }

        public override void MouseUp(NSEvent theEvent)
        {
            base.MouseUp(theEvent);

            if (!_linkTuples.Any())
                return;

            var mousePointInView = ConvertPointFromView(theEvent.LocationInWindow, null);
            var textViewLocation = Cell.TitleRectForBounds(Bounds);
            // Shifts the point into title-rectangle coordinates, which match the text container's
            // coordinates.
            mousePointInView = new CGPoint(mousePointInView.X - textViewLocation.X, mousePointInView.Y - textViewLocation.Y);

            InitializeTextManagement();
            // Yosemite sets ContainerSize; other systems set Size.
            if (AppDelegate.IsYosemite)
                _textContainer.ContainerSize = Cell.TitleRectForBounds(Bounds).Size;
            else
                _textContainer.Size = Cell.TitleRectForBounds(Bounds).Size;

            _textStorage.BeginEditing();
            // The storage is refilled from the current value on every click, so the layout
            // reflects the text as it is now.
            _textStorage.SetString(AttributedStringValue);
            _textStorage.EndEditing();

            foreach (var linkTuple in _linkTuples)
            {
                // There is no break after a hit, so every link whose bounding rectangle contains
                // the point raises the event.
                if (_layoutManager.BoundingRectForGlyphRange(linkTuple.Item1, _textContainer).Contains(mousePointInView))
                {
                    if (LinkClicked != null)
                        LinkClicked(this, new EventArgs<string>(linkTuple.Item2.Replace('\xA0', ' ')));
                }
            }
        }

        /// <summary>
        /// For "See [[the docs]] now", the result is "See " in grey, "the docs" in the link color
        /// with a no-break space and a link attribute of that same string, and " now" in grey. A
        /// null linkColor becomes blue, and a null text throws from Regex.Matches.
        /// </summary>
        public static NSMutableAttributedString Format(string text, float fontSize = 12, NSColor linkColor = null)
        {
            linkColor = linkColor ?? Colors.Blue;
            var result = new NSMutableAttributedString();

            var matches = new List<Tuple<int, int, string>>();
            foreach (var m in LinkRegex.Matches(text).Cast<Match>())
            {
                var g = m.Groups[0];
                matches.Add(new Tuple<int, int, string>(g.Index, g.Length, m.Groups[1].Value));
            }

            var index = 0;
            foreach (var match in matches)
            {
                // Plain text between the end of the previous match and the start of this one.
                var s1 = text.Substring(index, match.Item1 - index);
                if (!string.IsNullOrEmpty(s1))
                {
                    result.Append(new NSAttributedString(s1, new NSStringAttributes
                    {
                        Font = UIFont.FromName("SFUIDisplay-Regular", fontSize),
                        ForegroundColor = Colors.GreyMedium
                    }));
                }

                var s2 = match.Item3.Replace(' ', '\xA0');
                if (!string.IsNullOrEmpty(s2))
                {
                    // The length is taken before appending, so the link range covers exactly the
                    // appended link text.
                    var location = result.Length;
                    result.Append(new NSAttributedString(s2, new NSStringAttributes
                    {
                        Font = UIFont.FromName("SFUIDisplay-Regular", fontSize),
                        ForegroundColor = linkColor,
                        UnderlineColor = linkColor
                    }));
                    result.AddAttribute(StringAttributeKeys.Link, new NSString(s2), new NSRange(location, s2.Length));
                }

                // Skips past the whole match, brackets included.
                index = match.Item1 + match.Item2;
            }

            // Trailing plain text after the last match, or the whole text when there are no
            // matches.
            var s3 = text.Substring(index);
            if (!string.IsNullOrEmpty(s3))
            {
                result.Append(new NSAttributedString(s3, new NSStringAttributes
                {
                    Font = UIFont.FromName("SFUIDisplay-Regular", fontSize),
                    ForegroundColor = Colors.GreyMedium
                }));
            }

            return result;
        }
    }
}
