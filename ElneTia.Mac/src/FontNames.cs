namespace ElneTia.Mac
{
    /// <summary>
    /// Font names as UIFont.FromName takes them (family-style, as in "SFUIDisplay-Bold").
    /// </summary>
    public static class FontNames
    {
        public const string RobotoRegular = "Roboto-Regular";
        public const string RobotoThin = "Roboto-Thin";
    }
}
