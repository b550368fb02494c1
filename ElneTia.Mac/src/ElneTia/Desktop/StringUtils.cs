/*
 * Turns a null string into the empty string and passes every other value through.
 */
namespace ElneTia.Desktop
{
    public static class StringUtils
    {
        public static string ValueOrEmpty(string value)
        {
            return value ?? string.Empty;
        }
    }
}
