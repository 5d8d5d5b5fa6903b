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
                string c = name;
                string firma = string.Empty;
                // The c/o check and the split below both ignore case, so "C/O" is split off too.
                string[] teileUngenutztendeAdressBestandteile = { "c/o", "zhd", "z.hd.", "zu händen", "zu haenden" };
                if (c.ContainsAny(teileUngenutztendeAdressBestandteile, StringComparison.OrdinalIgnoreCase))
                {
                    string[] adressbestandteile = Array.FindAll(Regex.Split(c, string.Join("|", Array.ConvertAll(teileUngenutztendeAdressBestandteile, t => Regex.Escape(t))), RegexOptions.IgnoreCase), s => s.Length > 0);
                    // Only an exact two-part split sets Firma; otherwise the whole line is still
                    // parsed as a name.
                    if (adressbestandteile.Length == 2)
                    {
                        firma = adressbestandteile[0].Trim();
                        // Drops separators left before the marker, e.g. "Acme GmbH, c/o Max
                        // Muster" gives Firma "Acme GmbH".
                        firma = firma.TrimEnd(',', ';', ':');
                        firma = firma.Trim();
                        c = adressbestandteile[1].Trim();
                    }
                }

                string[] c2 = c.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Name hat nur einen einzelnen Bestandteil - d.h. Nachname
                if (c2.Length == 1)
                {
                    nachname = c2[0];
                }

                // Name hat zwei Bestandteile - d.h. Vor und Nachname
                else if (c2.Length == 2)
                {
                    vorname = c2[0];
                    nachname = c2[1];
                }

                // Name hat drei oder mehr Bestandteile - kann auch als Anrede gekennzeichnet sein!
                else if (c2.Length > 2)
                {
                    string u = c2[0];
                    // Case-sensitive salutation match; for "Herr Max Muster" the first name is
                    // "Max", not "Herr".
                    if (new List<string> { "Herr", "Herrn", "Frau", "Firma", "Familie" }.Contains(u))
                    {
                        vorname = c2[1];
                        c = c.Substring(c.IndexOf(u, StringComparison.Ordinal) + u.Length);
                    }
                    else
                    {
                        vorname = c2[0];
                    }

                    // Middle parts are never assigned directly; they show up in the leftover text
                    // below.
                    nachname = c2[c2.Length - 1];
                }

                // Whatever remains after removing the recognised parts is appended to Nachname in
                // brackets, e.g. "Max von Muster" gives Nachname "Muster ( von )".
                string v = c;
                if (StringExtensions.HasContent(firma))
                {
                    // Only one occurrence of first and last name is removed, so a first name
                    // inside the last name stays intact.
                    v = v.Replace(firma, string.Empty);
                }

                if (StringExtensions.HasContent(vorname))
                {
                    v = EntferneEinmal(v, vorname, false);
                }

                if (StringExtensions.HasContent(nachname))
                {
                    v = EntferneEinmal(v, nachname, true);
                }

                if (StringExtensions.HasContent(v))
                {
                    nachname = nachname + " (" + v + ")";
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
