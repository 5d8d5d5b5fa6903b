/*
 * Turns one TKunde into a row of TYPE_spKundenDatenDelete in schema Daten, carrying its key and
 * three byte options. The constructor fixes all three options at 0, so a caller who wants other
 * values must set the properties after construction. TKunde.ConvertToSpKundenDatenDelete_Input
 * passes these rows on without changing the options.
 */
using System.Diagnostics.CodeAnalysis;
using static Draderel.Common.Database.CustomTypeGeneration;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// https://wiki.jtl-software.de/interne_api/daten/spkundendatendelete
    /// </summary>
    [SqlType("TYPE_spKundenDatenDelete", "Daten")]
    public class JtlDbType_spKundenDatenDelete_Input
    {
#pragma warning disable CS8618
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
        public JtlDbType_spKundenDatenDelete_Input(TKunde tKunde)
        {
            kKunde = (int)tKunde.Id;
            nObfuskieren = 0;
            nAuftraegeRechnungenBearbeiten = 0;
            nAlterAuftraegeRechnungenInJahrenFuerLoeschung = 0;
        }
        
        public int kKunde { get; set; }                              //bigint
        public byte nObfuskieren { get; set; }                       //tinyint
        public byte nAuftraegeRechnungenBearbeiten { get; set; }     //tinyint
        public byte nAlterAuftraegeRechnungenInJahrenFuerLoeschung { get; set; }     //tinyint
    }
}
