namespace Draderel.Common.Interface
{
    /// <summary>
    /// The ISO 4217 code of a currency as a call on the currency itself (WaehrungsUtil.ToIso).
    /// </summary>
    public static class WaehrungExtensions
    {
        public static string ToIso(Waehrung waehrung)
        {
            return WaehrungsUtil.ToIso(waehrung);
        }
    }
}
