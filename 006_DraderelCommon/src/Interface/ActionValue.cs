/*
 * Action kinds, with None as 0. The members carry implicit values, so Lazy continues at 7 after
 * Inactive at 6. Inserting a member mid-list shifts every later value.
 */
namespace Draderel.Common.Interface
{
    public enum ActionValue
    {
        None,
        Add,
        Mod,
        ModQuick,
        ModQuickPrio,
        Del,
        Inactive,
        // Further actions the ERP connector (024) and the scheduler tasks (019) name.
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
        Variante,
        ignore,
        Full,
        Price,
        UpdateStock,
        UpdateSoldStock,
        UpdatePictures,
        UpdateMeta
    }
}
