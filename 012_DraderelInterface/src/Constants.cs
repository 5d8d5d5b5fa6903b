/*
 * German placeholder and label texts shared across the program, each a fixed literal behind a
 * read-only static property. The Beschreibung texts stand in for missing product descriptions in
 * short, middle and long form. The middle and long forms contain HTML <br> line breaks, so they
 * are meant for HTML output.
 */
namespace Draderel.Interface
{
    public static class Constants
    {
        public static string BeschreibungFolgt { get { return "Beschreibung folgt."; } }
        public static string KurzBeschreibungFolgt { get { return "Kurzbeschreibung folgt."; } }
        public static string BeschreibungFolgtMiddle { get { return "Weitere Informationen zum Artikel erhalten Sie von uns persönlich.<br>Unsere Kontaktinformationen finden Sie im Impressum.<br><br>Vielen Dank für Ihr Verständnis."; } }
        public static string BeschreibungFolgtLong { get { return "Sehr geehrter Interessent,<br><br>dieser Artikel wurde automatisch mit unicorn 2 angelegt.<br><br>Leider war zum Zeitpunkt des Erstellens noch keine Beschreibung hinterlegt, wir holen dies aber schnellstmöglich nach.<br>Bis dahin können Sie uns auch gerne persönlich kontaktieren.<br>Unsere Kontaktinformationen finden Sie im Impressum.<br><br>Vielen Dank für Ihr Verständnis."; } }
        public static string ManufacturerUnknown { get { return "unbekannter Hersteller"; } }
        public static string Folgt { get { return "folgt"; } }
        public static string DummyImage { get { return "Dummy Image"; } }
        public static string NameFolgt { get { return "Name folgt..."; } }
        public static string NotNamed { get { return "Unbenannt"; } }
        public static string Price { get { return "Preis"; } }
        public static string AufAnfrage { get { return "auf Anfrage."; } }
        public static string NoMapping { get { return "Kein Mapping"; } }
        /// <summary>
        /// Format string with one slot for an age: string.Format with 16 gives "Freigegeben ab 16
        /// Jahren".
        /// </summary>
        public static string FreigegebenAbFormat { get { return "Freigegeben ab {0} Jahren"; } }
        /// <summary>
        /// Ends with a colon, so text such as a list of variations can follow it.
        /// </summary>
        public static string ArtikelHatVarianten { get { return "Dieser Artikel existiert in verschiedenen Variationen. <br />Bitte teilen Sie uns nach dem Kauf umgehend mit, welche Variation Sie wünschen:"; } }
        public static string Aufpreis { get { return "Aufpreis"; } }
    }
}
