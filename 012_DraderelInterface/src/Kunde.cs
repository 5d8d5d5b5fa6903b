/*
 * Customer record that extends Anschrift with customer numbers, birthday, VAT ID, debtor number
 * and user name, plus GuiName for a short display.
 */
using System;
using Draderel.Utils;

namespace Draderel.Interface
{
    [Serializable]
    public class Kunde : Anschrift
    {
        public String Kundennummer { get; set; }
        public String MarktplatzKundennummer { get; set; }
        public String Geburtstag { get; set; }
        public String UStId { get; set; }
        public Int32 Debitorennummer { get; set; }
        public String Benutzername { get; set; }

        public String GuiName
        {
        	get
        	{
                // Builds the first character of Vorname plus ". ", then Nachname, then Firma in
                // parentheses; each optional part is left out when HasContent is false.
                return (Vorname.HasContent() ? Vorname[0] + ". " : string.Empty) + Nachname + (Firma.HasContent() ? " (" + Firma + ")" : string.Empty);
        	}
        }
    }
}
