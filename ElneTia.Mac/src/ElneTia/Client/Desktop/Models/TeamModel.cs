namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A team the member belongs to.
    /// </summary>
    public class TeamModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPrivate { get; set; }
    }
}
