namespace ElneTia.Client.Domain
{
    public class Annotation
    {
        public string Title { get; set; }

        /// <summary>
        /// Which colour of the annotation palette the item is drawn in.
        /// </summary>
        public int StyleIndex { get; set; }
    }
}
