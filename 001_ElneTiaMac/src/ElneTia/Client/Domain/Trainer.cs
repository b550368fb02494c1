namespace ElneTia.Client.Domain
{
    public class Trainer
    {
        public string Name { get; set; }
    }
}
