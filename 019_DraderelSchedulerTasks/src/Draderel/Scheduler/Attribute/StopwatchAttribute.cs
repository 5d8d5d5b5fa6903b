using System;

namespace Draderel.Scheduler.Attribute
{
    /// <summary>
    /// Marks a service method whose run time is worth watching. It is a marker only: nothing
    /// weaves timing code into the marked methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class StopwatchAttribute : System.Attribute
    {
    }
}
