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
        // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
        Lazy,
        LazyAdd,
        Replicate,
        Reset,
        Rebuild,
        ForceAll,
        Config,
        ForceInsert,
        Unknown,
        Info,
        Wawi,
        OutputOnly,
        NoWawiAction,
        Insert = Add,
        Update = Mod,
        Delete = Del,
        // Names the scheduler tasks (019) use for the same meanings.
        DELETE = Del,
        UPDATE = Mod,
        New = Add,
        Upload = Add,
        Deactivate = Inactive,
        Nop = None,
        NoAction = None,
        Set = Mod,
        delete = Del,
        Variante = NoWawiAction + 1,
        ignore,
        Full,
        Price,
        UpdateStock,
        UpdateSoldStock,
        UpdatePictures,
        UpdateMeta
    }
}
