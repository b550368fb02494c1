namespace ElneTia.Model.V2
{
    public class MemberSettingsModel
    {
        /// <summary>
        /// From 0 to 100.
        /// </summary>
        public int SoundVolume { get; set; }
    }
}
