/*
 * Central palette of AppKit colors and shadows for the Mac views. Most entries are auto-properties
 * created once, when the class is first used, from fractional RGBA components. Expression-bodied
 * entries instead forward to another color on every read, so they follow it. Derived colors and
 * shadows read palette entries declared above them, so the order of declarations matters.
 */
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac
{
    public static class Colors
    {
        /// <summary>
        /// Returns AppKit's clear color on each read rather than a stored instance.
        /// </summary>
        public static NSColor Clear => NSColor.Clear;

        /// <summary>
        /// Channels here are fractions from 0 to 1, and alpha 1.000 makes the color fully opaque.
        /// </summary>
        public static NSColor AlmostWhite { get; } = UIColor.FromRGBA(0.973f, 0.973f, 0.973f, 1.000f);
        public static NSColor Buttercup { get; } = UIColor.FromRGBA(0.886f, 0.611f, 0.164f, 1.000f);
        public static NSColor Green { get; } = UIColor.FromRGBA(0.263f, 0.624f, 0.122f, 1.000f);
        public static NSColor GreenHover { get; } = UIColor.FromRGBA(0.463f, 0.667f, 0.259f, 1.000f);
        public static NSColor GreenPressed { get; } = UIColor.FromRGBA(0.349f, 0.525f, 0.176f, 1.000f);
        public static NSColor Blue { get; } = UIColor.FromRGBA(0.078f, 0.510f, 0.784f, 1.000f);
        public static NSColor BlueLight { get; } = UIColor.FromRGBA(0.953f, 0.973f, 0.984f, 1.000f);
        public static NSColor BlueHover { get; } = UIColor.FromRGBA(0.090f, 0.584f, 0.863f, 1.000f);
        public static NSColor BlueActive { get; } = UIColor.FromRGBA(0.086f, 0.369f, 0.592f, 1.000f);
        public static NSColor BlueOverlay { get; } = UIColor.FromRGBA(0.137f, 0.212f, 0.267f, 1.000f);
        public static NSColor IndigoHover { get; } = UIColor.FromRGBA(0.345f, 0.337f, 0.839f, 1.000f);
        public static NSColor Red { get; } = UIColor.FromRGBA(0.855f, 0.161f, 0.110f, 1.000f);
        public static NSColor RedHover { get; } = UIColor.FromRGBA(0.800f, 0.102f, 0.090f, 1.000f);
        public static NSColor RedPressed { get; } = UIColor.FromRGBA(0.710f, 0.090f, 0.082f, 1.000f);
        public static NSColor FavoriteYellow { get; } = UIColor.FromRGBA(0.980f, 0.784f, 0.000f, 1.000f);

        public static NSColor White { get; } = UIColor.FromRGBA(1f, 1f, 1f, 1f);
        /// <summary>
        /// Same channels as White but alpha 0.1, so only a tenth of its opacity shows over what
        /// lies beneath.
        /// </summary>
        public static NSColor White10 { get; } = UIColor.FromRGBA(1f, 1f, 1f, 0.1f);
        public static NSColor GreyLighter { get; } = UIColor.FromRGBA(0.941f, 0.941f, 0.941f, 1.000f);
        public static NSColor GreyLight { get; } = UIColor.FromRGBA(0.745f, 0.745f, 0.745f, 1.000f);
        public static NSColor GreyMedium { get; } = UIColor.FromRGBA(0.600f, 0.600f, 0.600f, 1.000f);
        /// <summary>
        /// Static initializers run top to bottom, so GreyMedium must stay declared above this line
        /// or it would still be null when the tint is taken; the result keeps the 0.6 grey channels
        /// with alpha 0.6.
        /// </summary>
        public static NSColor GreyMediumTint { get; } = GreyMedium.ColorWithAlpha(0.6f);
        public static NSColor Grey { get; } = UIColor.FromRGBA(0.400f, 0.400f, 0.400f, 1.000f);
        public static NSColor CharcoalLight { get; } = UIColor.FromRGBA(0.267f, 0.267f, 0.267f, 1.000f);
        public static NSColor Charcoal { get; } = UIColor.FromRGBA(0.149f, 0.149f, 0.149f, 1.000f);
        public static NSColor CharcoalDark { get; } = UIColor.FromRGBA(0.220f, 0.220f, 0.220f, 1.000f);
        public static NSColor CharcoalDarker { get; } = UIColor.FromRGBA(0.130f, 0.130f, 0.130f, 1.000f);
        /// <summary>
        /// Not a pure black: the red channel is slightly higher than green and blue. GridItemShadow
        /// and ReadableShadow both derive from it.
        /// </summary>
        public static NSColor Black { get; } = UIColor.FromRGBA(0.110f, 0.098f, 0.102f, 1.000f);
        public static NSColor BlackLighter { get; } = UIColor.FromRGBA(0.122f, 0.122f, 0.122f, 1.000f);

        public static NSColor GridItemBackground { get; } = UIColor.FromRGBA(0.169f, 0.169f, 0.169f, 1.000f);
        /// <summary>
        /// Same channels as CharcoalDark but a separate instance, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public static NSColor GridItemBackgroundHover { get; } = UIColor.FromRGBA(0.220f, 0.220f, 0.220f, 1.000f);
        /// <summary>
        /// Reads Black, which must be initialized above. Compared with this shadow, the hover
        /// variant raises alpha from 0.05 to 0.1, the vertical offset from 1.1 to 2.1 and the blur
        /// radius from 2 to 6.
        /// </summary>
        public static NSShadow GridItemShadow { get; } = new NSShadow { ShadowColor = Black.ColorWithAlpha(0.05f), ShadowOffset = new CoreGraphics.CGSize(1.1f, 1.1f), ShadowBlurRadius = 2 };
        public static NSShadow GridItemShadowHover { get; } = new NSShadow { ShadowColor = Black.ColorWithAlpha(0.1f), ShadowOffset = new CoreGraphics.CGSize(1.1f, 2.1f), ShadowBlurRadius = 6 };

        /// <summary>
        /// Keeps white text and bars readable over any background (IsShadowed).
        /// </summary>
        public static NSShadow ReadableShadow { get; } = new NSShadow { ShadowColor = Black, ShadowOffset = new CoreGraphics.CGSize(2, 3), ShadowBlurRadius = 3 };

        public static NSColor CalendarDay { get; } = UIColor.FromRGBA(0.180f, 0.180f, 0.180f, 1.000f);
        public static NSColor CalendarDayBorder { get; } = UIColor.FromRGBA(0.247f, 0.247f, 0.247f, 1.000f);
        public static NSColor CalendarTodayIndicator { get; } = UIColor.FromRGBA(0.357f, 0.722f, 0.212f, 1.000f);
        /// <summary>
        /// Expression-bodied, so this and the following calendar aliases read their source color on
        /// each access and change with it.
        /// </summary>
        public static NSColor CalendarAnnotationBackground => CharcoalLight; // Ride and workout notes
        public static NSColor CalendarAnnotationBackgroundHover => Grey;
        public static NSColor CalendarStatTitle => Grey; // At the top of the calendar month summary, e.g. TIME, TSS
        public static NSColor CalendarStatValue => GreyLight; // Values beneath the titles in the calendar month summary

        /// <summary>
        /// Takes 0 to 255 byte channels rather than fractions; the hover shade below is 12 steps
        /// lighter per channel, from 36 to 48.
        /// </summary>
        public static NSColor VirtualPowerExpanderBackground { get; } = UIColor.FromByteRGBA(36, 36, 36, 255);
        public static NSColor VirtualPowerExpanderBackgroundHover { get; } = UIColor.FromByteRGBA(48, 48, 48, 255);

        public static NSColor BrandRed { get; } = UIColor.FromRGBA(0.890f, 0.114f, 0.102f, 1.000f);
        public static NSColor IntervalsTabBackground { get; } = UIColor.FromByteRGBA(246, 246, 246, 255);
        public static NSColor IntervalsBackground { get; } = UIColor.FromByteRGBA(249, 249, 249, 255);
        public static NSColor IntervalsHover { get; } = UIColor.FromByteRGBA(250, 250, 182, 255);

        public static NSColor RoadRacer { get; } = UIColor.FromRGBA(0.984f, 0.690f, 0.000f, 1.000f);
        public static NSColor Triathlete { get; } = UIColor.FromRGBA(0.071f, 0.443f, 0.706f, 1.000f);
        public static NSColor OffRoad { get; } = UIColor.FromRGBA(0.886f, 0.541f, 0.153f, 1.000f);
        public static NSColor Enthusiast { get; } = UIColor.FromRGBA(0.216f, 0.486f, 0.110f, 1.000f);

    }
}
