using ElneTia.Interfaces;

namespace ElneTia.NonPortable
{
    public class JsonConvert : IJsonConvert { }
}
