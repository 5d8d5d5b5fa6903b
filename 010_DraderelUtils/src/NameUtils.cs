using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    /// <summary>
    /// Klasse bietet unterschiedliche Helfermethoden für die Arbeit mit Namen an
    /// </summary>
    public static class NameUtils
    {
        /// <summary>
        /// Hilfsmethode zum Aufsplitten einer Namenskombination in Vorname und Nachname
        /// </summary>
        public static FirmaVornameName TrenneName(string name)
        {
            // Any exception, including a null name, falls through to the fallback that returns the
            // whole input as Nachname.
            try
            {
                string vorname = string.Empty;
                string nachname = string.Empty;
                string namenszeile = name;
                string firma = string.Empty;
                // The c/o check and the split below both ignore case, so "C/O" is split off too.
                string[] teileUngenutztendeAdressBestandteile = { "c/o", "zhd", "z.hd.", "zu händen", "zu haenden" };
                if (namenszeile.ContainsAny(teileUngenutztendeAdressBestandteile, StringComparison.OrdinalIgnoreCase))
                {
                    string[] adressbestandteile = Array.FindAll(Regex.Split(namenszeile, string.Join("|", Array.ConvertAll(teileUngenutztendeAdressBestandteile, t => Regex.Escape(t))), RegexOptions.IgnoreCase), s => s.Length > 0);
                    // Only an exact two-part split sets Firma; otherwise the whole line is still
                    // parsed as a name.
                    if (adressbestandteile.Length == 2)
                    {
                        firma = adressbestandteile[0].Trim();
                        // Drops separators left before the marker, e.g. "Acme GmbH, c/o Max
                        // Muster" gives Firma "Acme GmbH".
                        firma = firma.TrimEnd(',', ';', ':');
                        firma = firma.Trim();
                        namenszeile = adressbestandteile[1].Trim();
                    }
                }

                string[] namensteile = namenszeile.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Name hat nur einen einzelnen Bestandteil - d.h. Nachname
                if (namensteile.Length == 1)
                {
                    nachname = namensteile[0];
                }

                // Name hat zwei Bestandteile - d.h. Vor und Nachname
                else if (namensteile.Length == 2)
                {
                    vorname = namensteile[0];
                    nachname = namensteile[1];
                }

                // Name hat drei oder mehr Bestandteile - kann auch als Anrede gekennzeichnet sein!
                else if (namensteile.Length > 2)
                {
                    string ersterTeil = namensteile[0];
                    // Case-sensitive salutation match; for "Herr Max Muster" the first name is
                    // "Max", not "Herr".
                    if (new List<string> { "Herr", "Herrn", "Frau", "Firma", "Familie" }.Contains(ersterTeil))
                    {
                        vorname = namensteile[1];
                        namenszeile = namenszeile.Substring(namenszeile.IndexOf(ersterTeil, StringComparison.Ordinal) + ersterTeil.Length);
                    }
                    else
                    {
                        vorname = namensteile[0];
                    }

                    // Middle parts are never assigned directly; they show up in the leftover text
                    // below.
                    nachname = namensteile[namensteile.Length - 1];
                }

                // Whatever remains after removing the recognised parts is appended to Nachname in
                // brackets, e.g. "Max von Muster" gives Nachname "Muster ( von )".
                string rest = namenszeile;
                if (StringExtensions.HasContent(firma))
                {
                    // Only one occurrence of first and last name is removed, so a first name
                    // inside the last name stays intact.
                    rest = rest.Replace(firma, string.Empty);
                }

                if (StringExtensions.HasContent(vorname))
                {
                    rest = EntferneEinmal(rest, vorname, false);
                }

                if (StringExtensions.HasContent(nachname))
                {
                    rest = EntferneEinmal(rest, nachname, true);
                }

                if (StringExtensions.HasContent(rest))
                {
                    nachname = nachname + " (" + rest + ")";
                    if (StringExtensions.IsNullOrEmpty(firma))
                    {
                        // Without a c/o company, any leftover makes the full original input the
                        // Firma.
                        firma = name;
                    }
                }

                return new FirmaVornameName(firma, vorname, nachname);
            }
            catch (Exception)
            {
            }

            return new FirmaVornameName(string.Empty, string.Empty, name);
        }

        private static string EntferneEinmal(string text, string teil, bool vonHinten)
        {
            int i = vonHinten ? text.LastIndexOf(teil, StringComparison.Ordinal) : text.IndexOf(teil, StringComparison.Ordinal);
            return i < 0 ? text : text.Remove(i, teil.Length);
        }

        public struct FirmaVornameName
        {
            public string Firma { get; }
            public string Vorname { get; }
            public string Nachname { get; }

            /// <summary>
            /// Konstruktor
            /// </summary>
            public FirmaVornameName(string firma, string vorname, string nachname)
            {
                Firma = firma;
                Vorname = vorname;
                Nachname = nachname;
            }
        }
    }
}
