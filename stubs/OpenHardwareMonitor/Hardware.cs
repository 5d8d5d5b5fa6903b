// Stand-in for OpenHardwareMonitorLib (namespace OpenHardwareMonitor.Hardware), the library that reads
// device sensors. Plain stand-in: the project only names the kinds of hardware and sensors.
namespace OpenHardwareMonitor.Hardware
{
    public enum HardwareType
    {
        Mainboard,
        SuperIO,
        CPU,
        RAM,
        GpuNvidia,
        GpuAti,
        TBalancer,
        Heatmaster,
        HDD
    }

    public enum SensorType
    {
        Voltage,
        Clock,
        Temperature,
        Load,
        Fan,
        Flow,
        Control,
        Level,
        Factor,
        Power,
        Data,
        SmallData
    }
}
