/*
 * Line-break and truncation modes backed by long values, with WordWrap starting at zero.
 */
namespace ElneTia.Mac.PaintCode.Base
{
    public enum UILineBreakMode : long
    {
        WordWrap = 0,
        CharacterWrap,
        Clip,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation
    }
}
