namespace Draderel.Common.Interface
{
    /// <summary>
    /// Pending action for an item. The Quick and Prio variants are separate from a plain Mod.
    /// </summary>
    public enum ActionValue
    {
        None,
        Add,
        Mod,
        ModQuick,
        ModQuickPrio,
        Del,
        Inactive,
    }
}
