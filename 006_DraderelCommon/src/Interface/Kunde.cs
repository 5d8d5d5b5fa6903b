/*
 * A customer record that extends an address with numbers, birthday, VAT id, user name and WawiId.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Kunde : Anschrift
    {
        public string Kundennummer { get; set; }
        public string MarktplatzKundennummer { get; set; }
        public string Geburtstag { get; set; }
        public string UStId { get; set; }
        public int Debitorennummer { get; set; }
        public string Benutzername { get; set; }

        public string GuiName
        {
            // Gives "A. Nachname (Firma)"; the initial and the bracketed company are left out when
            // empty.
            get { return (Vorname.HasContent() ? Vorname[0] + ". " : string.Empty) + Nachname + (Firma.HasContent() ? " (" + Firma + ")" : string.Empty); }
        }
        
        public long WawiId { get; set; }
    }
}
