/*
 * Holds one shared NSString, created once, for use as a string attribute key.
 */
using Foundation;

namespace ElneTia.Mac
{
    public static class StringAttributeKeys
    {
        public static readonly NSString Link = new NSString("ElneTiaLink");
    }
}
