/*
 * Result codes for codecheck lookups: no data (-1) or success (1).
 */
namespace Draderel.Addon.Katalogdaten.codecheck
{
    public enum SuccessValue {
        
        NoData=-1,
        
        Success=1,
    }
}
