namespace ElneTia.Model
{
    /// <summary>
    /// A workout's tag; the sort order places it in a progression.
    /// </summary>
    public class WorkoutTagLinkModel
    {
        public int TagId { get; set; }

        public int? SortOrder { get; set; }
    }
}
