/*
 * Draws one activity item: a black box holding the activity-type icon on the left, and beside it a
 * vertical stack of the activity name, a thin grey rule, and a row of duration, TSS and distance
 * stat tiles, with a race-priority drawing overlaid on the whole item. Callers push data through
 * the properties. Most setters ignore an unchanged value, and otherwise update a text block, mark
 * a painted view for redraw, or show or collapse a stat tile. Tracking areas built from
 * VisibleRects deliver mouse enter and exit events, which flip MouseOver and swap the background
 * colour.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Client;
using ElneTia.Client.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Model.Enums;
using static ElneTia.Mac.ViewElements.Shapes;

namespace ElneTia.Mac.ViewElements
{
    public class GenericActivityItemView : View, IHoverable
    {
        const bool SHOW_DATE = false;
        const bool USE_ZEPLIN_DESIGN = false;

        /// <summary>
        /// Item height in points, used as the icon box height, which fixes the whole item's height,
        /// and to size the underline (140 / 140f = 1 point).
        /// </summary>
        public static readonly int StandardHeight = 140;

        readonly PaintedView _activityIcon;
        readonly PaintedView _racePriorityView;
        readonly NSStackView _stats;
        readonly Controls.TextBlock _nameTextBlock;
        readonly Controls.TextBlock _dateTextBlock;
        readonly ActivitySimpleStatView _durationStat;
        readonly ActivitySimpleStatView _distanceStat;
        readonly ActivitySimpleStatView _tssStat;

        /// <summary>
        /// Backing fields for the properties below; most setters compare against them, so repeating
        /// a value causes no redraw and no layout change.
        /// </summary>
        ActivityType _activityType;
        DateTime? _date;
        bool _isCompleted;
        bool _isMetric;
        int? _distance;
        TimeSpan? _duration;
        string _name;
        RacePriority _racePriority;
        int? _tss;
        /// <summary>
        /// Null until VisibleRects is assigned; the getter substitutes a single empty rectangle in
        /// that case.
        /// </summary>
        CGRect[] _visibleRects;
        bool _mouseOver;

        /// <summary>
        /// The icon is painted by DrawIcon, which reads this property at draw time, so a change
        /// only has to mark the icon view for redisplay.
        /// </summary>
        public ActivityType ActivityType
        {
            get { return _activityType; }
            set
            {
                if (_activityType != value)
                {
                    _activityType = value;
                    _activityIcon.NeedsDisplay = true;
                }
            }
        }

        /// <summary>
        /// The format gives the full weekday, abbreviated month, two-digit day and four-digit year,
        /// then a literal "at" and a 12-hour time with AM/PM; the backslash keeps the t literal
        /// instead of starting a format specifier. A null date sets the text to null.
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    _dateTextBlock.StringValue = value?.ToString("dddd, MMM dd, yyyy a\\t h:mm tt");
                }
            }
        }

        /// <summary>
        /// The date text is shown only while IsCompleted is true; it starts hidden, matching the
        /// false default, so nothing changes until the value becomes true.
        /// </summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                if (_isCompleted != value)
                {
                    _isCompleted = value;
                    _dateTextBlock.Hidden = !value;
                }
            }
        }

        /// <summary>
        /// Has no equality check, so every assignment rewrites the distance text and replaces the
        /// tile's caption, including the "DISTANCE" caption set in the constructor.
        /// </summary>
        public bool IsMetric
        {
            get { return _isMetric; }
            set
            {
                _isMetric = value;
                RefreshDistanceValue();

                _distanceStat.Title = value ? "METERS" : "YARDS";
            }
        }

        /// <summary>
        /// The field is stored before RefreshDistanceValue runs because that method reads
        /// _distance, not the incoming value. A null distance collapses the tile; any number,
        /// including 0, shows it.
        /// </summary>
        public int? Distance
        {
            get { return _distance; }
            set
            {
                if (_distance != value)
                {
                    _distance = value;
                    RefreshDistanceValue();

                    SetCollapsibleStatVisibility(_distanceStat, value.HasValue);
                }
            }
        }

        /// <summary>
        /// Uses TimeSpan's default formatting, so 90 minutes appears as "01:30:00". A null duration
        /// collapses the tile.
        /// </summary>
        public TimeSpan? Duration
        {
            get { return _duration; }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    _durationStat.Value = value?.ToString();

                    SetCollapsibleStatVisibility(_durationStat, value.HasValue);
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    _nameTextBlock.StringValue = value;
                }
            }
        }

        /// <summary>
        /// Rendered by DrawRacePriority in the overlay view, so a change only schedules that view's
        /// redraw.
        /// </summary>
        public RacePriority RacePriority
        {
            get { return _racePriority; }
            set
            {
                if (_racePriority != value)
                {
                    _racePriority = value;
                    _racePriorityView.NeedsDisplay = true;
                }
            }
        }

        /// <summary>
        /// Shown as the plain integer, for example 85 as "85"; null collapses the tile.
        /// </summary>
        public int? Tss
        {
            get { return _tss; }
            set
            {
                if (_tss != value)
                {
                    _tss = value;
                    _tssStat.Value = value?.ToString();

                    SetCollapsibleStatVisibility(_tssStat, value.HasValue);
                }
            }
        }

        void DrawRacePriority(CGRect frame)
        {
            // No race priority draws nothing. Any other value gets a brand-red line and the enum
            // member's name, drawn 8 points right of the frame origin.
            if (RacePriority == RacePriority.None) return;

            DrawHorizontalLine(frame.Location, Colors.BrandRed, frame.Width);

            // The enum's "g" format yields the member name, or the number when the value has no
            // named member.
            new Foundation.NSAttributedString(RacePriority.ToString("g"), new NSStringAttributes
            {
                Font = UIFont.FromName("SFUIDisplay-Bold", 24f),
                ForegroundColor = Colors.BrandRed
            }).DrawAtPoint(frame.Location.AddX(8f));
        }

        /// <summary>
        /// Each assignment rebuilds the tracking areas from the new rectangles and then asks AppKit
        /// to refresh them; assigning null falls back to the single empty rectangle.
        /// </summary>
        public CGRect[] VisibleRects
        {
            get
            {
                return _visibleRects ?? new[]
                           {
                               CGRect.Empty
                           };
            }
            set
            {
                _visibleRects = value;
                this.CreateTrackingAreas(VisibleRects);
                UpdateTrackingAreas();
            }
        }

        public GenericActivityItemView()
        {
            // Tracking areas are created before any subview exists, using the single empty
            // rectangle because _visibleRects is still null; they change only when a caller
            // assigns VisibleRects.
            this.CreateTrackingAreas(VisibleRects);
            
            BackgroundColor = Colors.GridItemBackground;

            _stats = new NSStackView
            {
                Orientation = NSUserInterfaceLayoutOrientation.Horizontal,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            var iconBackground = new View
            {
                BackgroundColor = Colors.Black,
                TranslatesAutoresizingMaskIntoConstraints = false,                
            };
            // PaintedView calls DrawIcon to paint, so the icon always reflects ActivityType as of
            // the latest redraw.
            _activityIcon = new PaintedView(DrawIcon)
                       {
                           TranslatesAutoresizingMaskIntoConstraints = false
                       };

            iconBackground.AddSubview(_activityIcon);
            iconBackground.AddConstraints(
                _activityIcon.WithSameCenterX(iconBackground),
                _activityIcon.WithSameCenterY(iconBackground),
                _activityIcon.Width().EqualTo(73f),
                _activityIcon.Height().EqualTo(53f)
            );

            AddSubview(iconBackground);
            // The 140-point box is pinned to both top and bottom, so the item itself is 140 points
            // tall; its 195-point width decides where the text column begins.
            AddConstraints(
                iconBackground.WithSameLeft(this),
                iconBackground.Height().EqualTo(StandardHeight),
                iconBackground.Width().EqualTo(195f),
                iconBackground.WithSameTop(this),
                iconBackground.WithSameBottom(this)
            );

            var stackView = new NSStackView
                            {
                                Orientation = NSUserInterfaceLayoutOrientation.Vertical,
                                TranslatesAutoresizingMaskIntoConstraints = false
                            };

            var nameContainer = new View
                                {
                                    TranslatesAutoresizingMaskIntoConstraints = false,
                                };
            // The name and stats containers share this low priority (51), letting layout favour
            // the underline container when spare height is shared out.
            nameContainer.SetContentHuggingPriorityForOrientation(51f, NSLayoutConstraintOrientation.Vertical);

            _nameTextBlock = new Controls.TextBlock
                             {
                                Font = UIFont.FromName("SFUIDisplay-Bold", 24f),
                                Editable = false,
                                LineBreakMode = NSLineBreakMode.TruncatingTail,
                                StringValue = "Name",
                                TranslatesAutoresizingMaskIntoConstraints = false,
                             };
            // Low compression resistance lets the name shrink and truncate at the tail instead of
            // pushing the item wider.
            _nameTextBlock.SetContentCompressionResistancePriority(51f, NSLayoutConstraintOrientation.Horizontal);
            _nameTextBlock.SetContentCompressionResistancePriority(51f, NSLayoutConstraintOrientation.Vertical);

            _nameTextBlock.SetContentHuggingPriorityForOrientation(51f, NSLayoutConstraintOrientation.Horizontal);
            _nameTextBlock.SetContentHuggingPriorityForOrientation(51f, NSLayoutConstraintOrientation.Vertical);
            nameContainer.AddSubview(_nameTextBlock);
            // The right edge is bounded only by less-than-or-equal, so a short name keeps its
            // natural width while a long one stops at the container edge.
            nameContainer.AddConstraints(
                _nameTextBlock.WithSameTop(nameContainer),
                _nameTextBlock.WithSameBottom(nameContainer),
                _nameTextBlock.WithSameLeft(nameContainer),
                _nameTextBlock.Right().LessThanOrEqualTo(0f).RightOf(nameContainer)
            );

            _dateTextBlock = new Controls.TextBlock
                             {
                                 Alignment = NSTextAlignment.Right,
                                 Font = UIFont.FromName("SFUIDisplay-Regular", 13f),
                                 Hidden = true,
                                 TextColor = Colors.CalendarStatTitle,
                                 TranslatesAutoresizingMaskIntoConstraints = false
                             };
            
            stackView.AddView(nameContainer, NSStackViewGravity.Leading);
            stackView.AddConstraints(
                nameContainer.WithSameLeft(stackView),
                nameContainer.WithSameRight(stackView)
            );

            var underlineContainer = new View
                                     {
                                         TranslatesAutoresizingMaskIntoConstraints = false
                                     };
            var underline = new View
                            {
                                BackgroundColor = NSColor.FromRgb(0.314f, 0.314f, 0.314f),
                                TranslatesAutoresizingMaskIntoConstraints = false
                            };
            underline.SetContentHuggingPriorityForOrientation(55f, NSLayoutConstraintOrientation.Vertical);
            underline.SetContentCompressionResistancePriority(55f, NSLayoutConstraintOrientation.Vertical);
            underlineContainer.AddSubview(underline);
            // The rule is 140 / 140f = 1 point high and vertically centred, so any extra height
            // given to its container becomes equal space above and below it.
            underlineContainer.AddConstraints(
                underline.WithSameLeft(underlineContainer),
                underline.WithSameRight(underlineContainer),
                underline.WithSameCenterY(underlineContainer),
                underline.Height().EqualTo(StandardHeight/140f)
            );

            // The container must be at least 2 points tall, resists compression weakly (51), and
            // hugs at 249, more strongly than the name and stats containers at 51.
            underlineContainer.SetContentCompressionResistancePriority(51f, NSLayoutConstraintOrientation.Vertical);
            underlineContainer.SetContentHuggingPriorityForOrientation(249f, NSLayoutConstraintOrientation.Vertical);
            stackView.AddView(underlineContainer, NSStackViewGravity.Leading);
            stackView.AddConstraints(
                underlineContainer.WithSameLeft(stackView),
                underlineContainer.WithSameRight(stackView),
                underlineContainer.Height().GreaterThanOrEqualTo(2f)
            );

            _durationStat = new ActivitySimpleStatView
                            {
                                Title = "DURATION",
                                TranslatesAutoresizingMaskIntoConstraints = false,
                            };

            _tssStat = new ActivitySimpleStatView
                       {
                           Title = "TSS",
                           TranslatesAutoresizingMaskIntoConstraints = false
                       };

            _distanceStat = new ActivitySimpleStatView
                            {
                                Title = "DISTANCE",
                                TranslatesAutoresizingMaskIntoConstraints = false,
                            };

            // The order of these calls fixes the left-to-right order of the tiles: duration, then
            // TSS, then distance.
            _stats.AddView(_durationStat, NSStackViewGravity.Leading);
            _stats.AddView(_tssStat, NSStackViewGravity.Leading);
            _stats.AddView(_distanceStat, NSStackViewGravity.Leading);

            // All three tiles start collapsed and appear only when Duration, Tss or Distance
            // receives a non-null value.
            SetCollapsibleStatVisibility(_durationStat, false);
            SetCollapsibleStatVisibility(_tssStat, false);
            SetCollapsibleStatVisibility(_distanceStat, false);

            var statsContainer = new View
                                 {
                                     TranslatesAutoresizingMaskIntoConstraints = false
                                 };
            _stats.SetContentCompressionResistancePriority(51f, NSLayoutConstraintOrientation.Vertical);

            statsContainer.SetContentCompressionResistancePriority(51f, NSLayoutConstraintOrientation.Vertical);
            statsContainer.SetContentHuggingPriorityForOrientation(51f, NSLayoutConstraintOrientation.Vertical);
            statsContainer.AddSubview(_stats);
            // The stats row fills its container exactly, so the container's low vertical
            // priorities govern how much height the row gets.
            statsContainer.AddConstraints(_stats.SameAs(statsContainer));
            stackView.AddView(statsContainer, NSStackViewGravity.Leading);
            stackView.AddConstraints(statsContainer.WithSameLeft(stackView), statsContainer.WithSameRight(stackView));

            // Priorities just under the usual low level of 250 let the stack stretch to meet the
            // constraints below rather than hold its content size.
            stackView.SetHuggingPriority(249f, NSLayoutConstraintOrientation.Vertical);
            stackView.SetHuggingPriority(249f, NSLayoutConstraintOrientation.Horizontal);

            stackView.AddConstraints(
                _stats.WithSameLeft(stackView),
                _stats.WithSameRight(stackView)
            );

            AddSubview(stackView);
            // The 20-point gaps at the left and right and the 14-point insets at the top and
            // bottom leave 140 − 28 = 112 points of height for name, rule and stats.
            AddConstraints(
                stackView.ToRightOf(iconBackground, 20f),
                stackView.AtRightOf(this, 20f),
                stackView.AtTopOf(this, 14f),
                stackView.AtBottomOf(this, 14f)
            );

            // Added last and sized to the whole item, so the race-priority drawing lies over the
            // icon and text.
            _racePriorityView = new PaintedView(DrawRacePriority)
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            AddSubview(_racePriorityView);
            AddConstraints(_racePriorityView.SameAs(this));
        }

        /// <summary>
        /// AppKit delivers these through the tracking areas built from VisibleRects.
        /// </summary>
        public override void MouseEntered(NSEvent theEvent) { MouseOver = true; }
        public override void MouseExited(NSEvent theEvent) { MouseOver = false; }

        /// <summary>
        /// Returns early on an unchanged value. Otherwise it swaps between the normal and hover
        /// background colours and marks the whole view for redisplay.
        /// </summary>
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

                BackgroundColor = value ? Colors.GridItemBackgroundHover : Colors.GridItemBackground;
                SetNeedsDisplayInRect(Bounds);
                NeedsDisplay = true;
            }
        }

        /// <summary>
        /// Priority 1000 is NSStackView's must-hold level and 0 its not-visible level, so a tile is
        /// either always shown or detached from the row, and the remaining tiles close up.
        /// </summary>
        void SetCollapsibleStatVisibility(NSView stat, bool visible)
        {
            _stats.SetVisibilityPriority(visible ? 1000f : 0f, stat);
        }

        /// <summary>
        /// Cycling, running and swimming have their own icons; every other value falls to the
        /// generic icon, all drawn in the same light charcoal colour.
        /// </summary>
        void DrawIcon(CGRect rect)
        {
            switch (ActivityType)
            {
                case ActivityType.Cycling:
                    Icons.DrawCyclingActivityIcon(rect, Colors.CharcoalLight, true);
                    break;
                case ActivityType.Running:
                    Icons.DrawRunActivityIcon(rect, Colors.CharcoalLight, true);
                    break;
                case ActivityType.Swimming:
                    Icons.DrawSwimActivityIcon(rect, Colors.CharcoalLight, true);
                    break;
                default:
                    Icons.DrawGenericActivityIcon(rect, Colors.CharcoalLight, true);
                    break;
            }
        }

        /// <summary>
        /// A null distance shows "--", although Distance also collapses the tile then; otherwise
        /// the stored integer is shown as is, for example 1500 as "1500".
        /// </summary>
        void RefreshDistanceValue()
        {
            _distanceStat.Value = _distance?.ToString() ?? "--";
        }
    }
}
