/*
 * Data shapes the catalogue portal's JSON is read into. Request.Send first reads a response as
 * AnswerState to check its key and state. It then reads the same text again as Answer, whose
 * answer property carries the product fields as URL-encoded strings.
 */
namespace Draderel.Addon.Katalogdaten.unicornEAN.Response
{
    public class Answer : AnswerState
    {
        public Answer()
        {
        }

        public Answers answer { get; set; }
    }

    public class Answers
    {
        public Answers()
        {
        }

        public string Id { get; set; }
        public string EAN { get; set; }
        public string MPN { get; set; }
        public string Hersteller { get; set; }
        public string Produktbezeichnung { get; set; }
        public string Kurzbeschreibung { get; set; }
        public string Langbeschreibung { get; set; }
        /// <summary>
        /// All further attributes in one key=value&amp;… string, which the connector splits apart.
        /// </summary>
        public string Attribute { get; set; }
        public string Kategorie { get; set; }
        public string PortalID { get; set; }
        public string PortalName { get; set; }
    }

    public class AnswerState
    {
        public AnswerState()
        {
        }

        public string key { get; set; }

        public int state { get; set; }

        public string[] error { get; set; }

        public bool stop { get; set; }
    }
}
