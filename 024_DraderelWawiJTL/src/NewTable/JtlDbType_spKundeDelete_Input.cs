/*
 * Wraps the key of one TKunde into a row of TYPE_spkundeDelete in schema Daten;
 * TKunde.ConvertToSpKundeDelete_Input builds one such row per customer.
 */
using System.Diagnostics.CodeAnalysis;
using static Draderel.Common.Database.CustomTypeGeneration;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// https://wiki.jtl-software.de/interne_api/daten/spkundedelete
    /// </summary>
    [SqlType("TYPE_spkundeDelete", "Daten")]
    public class JtlDbType_spKundeDelete_Input
    {
#pragma warning disable CS8618
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public JtlDbType_spKundeDelete_Input(TKunde tKunde)
        {
            kKunde = (int)tKunde.Id;
        }
        
        public int kKunde { get; set; } //bigint
    }
}
