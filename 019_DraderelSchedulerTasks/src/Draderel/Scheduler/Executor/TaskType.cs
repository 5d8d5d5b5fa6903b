/*
 * Declares five named task categories as a plain enumeration.
 */
namespace Draderel.Scheduler.Executor
{
    public enum TaskType
    {
        Order,
        Quick,
        Lazy,
        AddOnly,
        ErrorReporting
    }
}
