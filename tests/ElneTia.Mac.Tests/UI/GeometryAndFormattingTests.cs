/*
 * Pins down the arithmetic of the geometry and formatting extensions with small worked values:
 * flooring and ceiling of rects and sizes, insets and offsets, trimmed number strings, and index
 * lists built from arrays.
 */
using System;
using CoreGraphics;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Extensions;
using Xunit;

namespace ElneTia.Mac.Tests.UI
{
    public class GeometryAndFormattingTests
    {
        [Fact]
        public void PixelAlign_floors_each_value_on_its_own()
        {
            var aligned = new CGRect((nfloat)1.7, (nfloat)2.2, (nfloat)10.9, (nfloat)5.5).PixelAlign();

            Assert.Equal(new CGRect(1, 2, 10, 5), aligned);
            // This is flooring, not truncation: -0.5 becomes -1, where a cast to int would give 0.
            Assert.Equal(-1, (double)new CGRect((nfloat)(-0.5), 0, 1, 1).PixelAlign().X);
        }

        [Fact]
        public void Rect_helpers_return_new_rects_and_inset_both_axes()
        {
            var rect = new CGRect(0, 0, 10, 20);

            // Inset 2 takes 2 off every side: width 10 - 4 = 6, height 20 - 4 = 16.
            Assert.Equal(new CGRect(2, 2, 6, 16), rect.Inset(2f));
            Assert.Equal(new CGRect(-3, 5, 10, 20), rect.AddX(-3).SetY(5));
            // The rect is unchanged after both calls, so the helpers hand back new values.
            Assert.Equal(new CGRect(0, 0, 10, 20), rect);
        }

        [Fact]
        public void Size_ceiling_rounds_each_side_up()
        {
            Assert.Equal(new CGSize(11, 3), new CGSize((nfloat)10.2, 3).Ceiling());
        }

        [Theory]
        [InlineData(12.0, "12")]
        [InlineData(12.5, "12.5")]
        public void Trimmed_string_drops_only_a_trailing_point_zero(double value, string expected)
        {
            // Under "0.0", 12.0 would read "12.0" and comes back as "12"; 12.5 keeps its digit.
            Assert.Equal(expected, value.ToTrimmedString("0.0"));
        }

        [Fact]
        public void Indexes_are_positions_and_null_gives_none()
        {
            var indexes = new[] { "a", "b", "c" }.ToIndexes();

            Assert.Equal(new[] { 0, 1, 2 }, Array.ConvertAll(indexes, n => n.Int32Value));
            // The static form accepts null and yields an empty result.
            Assert.Empty(Conversion.ToIndexes(null));
        }
    }
}
