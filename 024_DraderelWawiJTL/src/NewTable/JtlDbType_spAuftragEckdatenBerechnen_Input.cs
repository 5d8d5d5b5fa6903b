/*
 * Wraps one order's key for the SQL table type named in the attribute, taking it from a TAuftrag's
 * Id cast to int.
 */
using static Draderel.Common.Database.CustomTypeGeneration;

namespace Draderel.Wawi.JTL.NewTable
{
    [SqlType("Verkauf.TYPE_spAuftragEckdatenBerechnen", "Auftrag")]
    public class JtlDbType_spAuftragEckdatenBerechnen_Input
    {
        public JtlDbType_spAuftragEckdatenBerechnen_Input(TAuftrag tAuftrag)
        {
            kAuftrag = (int)tAuftrag.Id;
        }

        public int kAuftrag { get; set; }
    }
}
