/*
 * Pairs an OpenHardwareMonitor hardware type with a sensor type in two public fields that the
 * constructor sets and that stay mutable afterwards.
 */
using OpenHardwareMonitor.Hardware;
using System.Management;
using System.Net.NetworkInformation;

namespace Draderel.Common.Utils
{
    public class HardwareSensor
    {
        public HardwareType hardware;
        public SensorType sensor;

        public HardwareSensor(HardwareType hardware, SensorType sensor)
        {
            this.hardware = hardware;
            this.sensor = sensor;
        }
    }
}
