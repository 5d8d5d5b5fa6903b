// Stand-in for the licence server client `Key` (validate, getTrial, getStartup and the readers of its
// answer). The licence server is not here: this stand-in answers as a server that knows no key, so every
// key is refused and no trial or startup licence is handed out. The licence check stays in force.
using System;
using System.Collections.Generic;

namespace Draderel.Licence
{
    public static partial class Key
    {
        /// <summary>
        /// Asks the licence server about a key. The answer is the server's field list; this server knows
        /// no key, so it answers success = true, active = false.
        /// </summary>
        public static Dictionary<string, string> validate(string licenceKey)
        {
            return LicenceServer.Validate(licenceKey);
        }

        /// <summary>
        /// Asks for a trial licence: [licence number, customer number]. This server hands out none.
        /// </summary>
        public static List<string> getTrial(string firma, string titel, string vorname, string nachname, string geschlecht, string eMail, string strasse, string hausnummer, string plz, string ort, string land)
        {
            return LicenceServer.Register("Trial", eMail);
        }

        /// <summary>
        /// Asks for a startup licence: [licence number, customer number]. This server hands out none.
        /// </summary>
        public static List<string> getStartup(string firma, string titel, string vorname, string nachname, string geschlecht, string eMail, string strasse, string hausnummer, string plz, string ort, string land)
        {
            return LicenceServer.Register("Startup", eMail);
        }

        public static bool success(Dictionary<string, string> answer) => Flag(answer, "success");

        public static bool active(Dictionary<string, string> answer) => Flag(answer, "active");

        public static string state(Dictionary<string, string> answer) => Text(answer, "state");

        public static bool brandfree(Dictionary<string, string> answer) => Flag(answer, "brandfree");

        public static bool multishop(Dictionary<string, string> answer) => Flag(answer, "multishop");

        public static bool textspinning(Dictionary<string, string> answer) => Flag(answer, "textspinning");

        public static bool katalogdaten(Dictionary<string, string> answer) => Flag(answer, "katalogdaten");

        public static bool eanverwaltung(Dictionary<string, string> answer) => Flag(answer, "eanverwaltung");

        public static bool benachrichtigung(Dictionary<string, string> answer) => Flag(answer, "benachrichtigung");

        public static bool preisanpassung(Dictionary<string, string> answer) => Flag(answer, "preisanpassung");

        public static string getMarketPlace(Dictionary<string, string> answer) => Text(answer, "marketplace");

        public static string getKdNr(Dictionary<string, string> answer) => Text(answer, "kdnr");

        public static string getFirma(Dictionary<string, string> answer) => Text(answer, "firma");

        public static string getInhaber(Dictionary<string, string> answer) => Text(answer, "inhaber");

        public static string getEMail(Dictionary<string, string> answer) => Text(answer, "email");

        public static string getkomBASSerial(Dictionary<string, string> answer) => Text(answer, "kombasserial");

        public static string getInactiveReason(Dictionary<string, string> answer) => Text(answer, "inactivereason");

        private static string Text(Dictionary<string, string> answer, string field)
        {
            if (answer == null || !answer.TryGetValue(field, out var value) || value == null)
            {
                return string.Empty;
            }

            return value;
        }

        private static bool Flag(Dictionary<string, string> answer, string field)
        {
            var value = Text(answer, field);
            return value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1" || value.Equals("Y", StringComparison.OrdinalIgnoreCase);
        }
    }
}
