/*
 * Reads boolean flags from the main bundle's info dictionary, returning the given default when the
 * bundle or key is missing or the value's text is empty.
 */
using Foundation;

namespace ElneTia.Mac
{
    public static class ApplicationSettings
    {
        public static bool ReportingServiceEnabled => TryGetBool("ReportingServiceEnabled", true);

        static bool TryGetBool(string key, bool defaultValue)
        {
            var info = NSBundle.MainBundle?.ObjectForInfoDictionary(key);

            if (info == null)
            {
                return defaultValue;
            }

            return StringToBoolean(info.ToString(), defaultValue);
        }

        static bool StringToBoolean(string text, bool defaultValue)
        {
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }

            if (text == "0")
            {
                return false;
            }

            bool result;
            // TryParse accepts only true or false in any letter case; any other text except "0",
            // such as "1" or "YES", falls through to true.
            if (!bool.TryParse(text, out result))
            {
                result = true;
            }

            return result;
        }
    }
}
