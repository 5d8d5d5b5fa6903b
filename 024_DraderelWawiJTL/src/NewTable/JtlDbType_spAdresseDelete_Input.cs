/*
 * Carries only the address key for a delete, under the SqlType name TYPE_spAdresseDelete, with the
 * key narrowed to Int32.
 */
using System;
using static Draderel.Common.Database.CustomTypeGeneration;

namespace Draderel.Wawi.JTL.NewTable
{
    [SqlType("TYPE_spAdresseDelete", "Adresse")]
    public class JtlDbType_spAdresseDelete_Input
    {
        public JtlDbType_spAdresseDelete_Input(TAdresse tAdresse)
        {
            kAdresse = (Int32)tAdresse.Id;
        }

        public Int32 kAdresse{ get; set; }
    }
}
