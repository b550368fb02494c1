using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// A trainer make, model or resistance level, with the power curve estimated power uses.
    /// </summary>
    public class Trainer : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public double LinearFactor { get; set; }

        public double CubicFactor { get; set; }

        public double PowerAt(double speed) => LinearFactor * speed + CubicFactor * speed * speed * speed;
    }
}
