namespace ElneTia.Client.Desktop
{
    /// <summary>
    /// The gender a member gives in the profile.
    /// </summary>
    public enum Gender
    {
        Men,
        Women
    }
}
