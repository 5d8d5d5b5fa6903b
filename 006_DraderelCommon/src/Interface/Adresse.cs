/*
 * Serializable postal address that gives two text forms: StrHr for street plus house number, and
 * ToString for a one-line summary.
 */
using System;
using System.Text;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Adresse
    {
        public string Straße { get; set; }
        public string Hausnummer { get; set; }

        //
        // Summary:
        //     interne Anmerkung
        public string Anmerkung { get; set; }

        public string Ort { get; set; }

        public string PLZ { get; set; }

        public string Bundesland { get; set; }

        public Land Land { get; set; }

        /// <summary>
        /// string.Join turns null into an empty part. TrimEnd removes the trailing space left by a
        /// missing Hausnummer, but a missing Straße still leaves a leading space, as in " 5".
        /// </summary>
        public string StrHr => string.Join(" ", Straße, Hausnummer).TrimEnd();

        /// <summary>
        /// Null parts add nothing while their separators stay. Bundesland and Anmerkung are not
        /// included.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(Straße);
            sb.Append(' ');
            sb.Append(Hausnummer);
            sb.Append(' ');
            sb.Append("in");
            sb.Append(' ');
            sb.Append(PLZ);
            sb.Append(' ');
            sb.Append(Ort);
            sb.Append(' ');
            sb.Append('(');
            sb.Append(Land);
            sb.Append(')');
            return sb.ToString();
        }
    }
}
