using System;

namespace Draderel.Scheduler.Executor
{
    /// <summary>
    /// Thrown when a list shared by several threads is read without holding the lock that guards it.
    /// </summary>
    public class MultiThreadAccessException : Exception
    {
        public MultiThreadAccessException(string message) : base(message)
        {
        }
    }
}
