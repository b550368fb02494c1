/*
 * Checks two pieces of the Mac controls through their public surface: a per-state value whose
 * indexer falls back to other states when one has no value of its own, and a delegate-backed
 * binding converter.
 */
using System;
using ElneTia.Mac.Controls.Common;
using Xunit;

namespace ElneTia.Mac.Tests.UI
{
    public class ControlStateTests
    {
        [Fact]
        public void Missing_state_falls_back_to_normal_and_background_to_disabled_first()
        {
            var value = new ControlAwareValue<string>("normal");

            Assert.Equal("normal", value[ControlState.Pressed]);
            Assert.Equal("normal", value[ControlState.Background]);

            // Once Disabled has a value, Background reads it, while other missing states such as
            // MouseOver still fall back to the normal value.
            value[ControlState.Disabled] = "disabled";
            Assert.Equal("disabled", value[ControlState.Background]);
            Assert.Equal("normal", value[ControlState.MouseOver]);
        }

        [Fact]
        public void Assigning_null_removes_the_state()
        {
            var value = new ControlAwareValue<string>("normal");
            value[ControlState.Selected] = "selected";

            // Assigning null clears the entry rather than storing null, so the indexer falls back
            // to the normal value again.
            value[ControlState.Selected] = null;

            Assert.False(value.HasValueFor(ControlState.Selected));
            Assert.Equal("normal", value[ControlState.Selected]);
            // With no normal value given, a missing state reads as null rather than throwing.
            Assert.Null(new ControlAwareValue<string>()[ControlState.Pressed]);
        }

        [Fact]
        public void Delegate_converter_converts_and_refuses_an_incompatible_target()
        {
            var converter = new DelegateBindingTypeConverter<int, string>(i => "#" + i);

            Assert.True(converter.TryConvert(4, typeof(object), null, out var result));
            Assert.Equal("#4", result);
            Assert.Throws<ArgumentException>(() => converter.TryConvert(4, typeof(int), null, out _));
        }
    }
}
