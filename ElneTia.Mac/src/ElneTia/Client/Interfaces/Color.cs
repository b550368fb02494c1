namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// A colour as red, green, blue and alpha channels from 0 to 1.
    /// </summary>
    public struct Color
    {
        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }
    }
}
