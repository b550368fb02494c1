// Stand-in for a radio's search: the sensors it hears, each one answering from the given sweep on.
using System.Collections.Generic;
using System.Linq;
using ElneTia.Devices.HAL;

namespace ElneTia.Devices.Simulated
{
    public class SimulatedRadio
    {
        readonly (IHardwareDevice Device, int FromSweep)[] _sensors;
        int _sweeps;

        public SimulatedRadio(params (IHardwareDevice, int)[] sensors)
        {
            _sensors = sensors;
        }

        public IEnumerable<IHardwareDevice> Sensors => _sensors.Select(s => s.Device);

        public IEnumerable<IHardwareDevice> Search()
        {
            _sweeps++;
            return _sensors.Where(s => s.FromSweep <= _sweeps).Select(s => s.Device).ToArray();
        }
    }
}
