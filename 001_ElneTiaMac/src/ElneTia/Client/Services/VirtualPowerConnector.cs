using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    public class VirtualPowerConnector : IVirtualPowerConnector
    {
        public void StartVirtualPowerDeviceDiscovery()
        {
            throw new NotImplementedException();
        }
    }
}
