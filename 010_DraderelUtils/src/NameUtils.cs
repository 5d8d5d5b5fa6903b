using System;
using System.Collections.Generic;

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
                // The c/o check ignores case, but the split below is case-sensitive, so "C/O" is
                // detected without being split off.
                string[] teileUngenutztendeAdressBestandteile = { "c/o", "zhd", "z.hd.", "zu händen", "zu haenden" };
                if (c.ContainsAny(teileUngenutztendeAdressBestandteile, StringComparison.OrdinalIgnoreCase))
                {
                    string[] adressbestandteile = c.Split(teileUngenutztendeAdressBestandteile, StringSplitOptions.RemoveEmptyEntries);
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
                    // Replace removes every occurrence, so a first name that also occurs inside
                    // the last name is cut out there too.
                    v = v.Replace(firma, string.Empty);
                }

                if (StringExtensions.HasContent(vorname))
                {
                    v = v.Replace(vorname, string.Empty);
                }

                if (StringExtensions.HasContent(nachname))
                {
                    v = v.Replace(nachname, string.Empty);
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
