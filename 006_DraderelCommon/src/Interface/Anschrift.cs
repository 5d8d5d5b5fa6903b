/*
 * Serializable contact record for a person or company with its Adresse, convertible to and from
 * Kunde. ToKunde builds a new Kunde from every field and uses an empty Adresse when none is set.
 * FromKunde writes a Kunde's values into this existing instance and keeps its Adresse object.
 * NewFromKunde combines a fresh instance with FromKunde, so its result always has an Adresse.
 */
using System;
using System.Text;
using Draderel.Common.Enums;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Anschrift
    {
        public string Firma { get; set; }

        public string FirmenZusatz { get; set; }

        public string Titel { get; set; }

        public string Anrede { get; set; }

        public string Vorname { get; set; }

        public string Nachname { get; set; }

        public Geschlecht Geschlecht { get; set; }

        public string Zhd { get; set; }

        public string Telefon { get; set; }

        public string Mobil { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public Adresse Adresse { get; set; }

        public string UStId { get; set; }

        /// <summary>
        /// True if at least one of Mobil, Telefon or Email has content; Fax is not counted.
        /// </summary>
        public bool HasAnyKontaktdaten()
        {
            return Mobil.HasContent() || Telefon.HasContent() || Email.HasContent();
        }

        public Kunde ToKunde()
        {
            return ToKunde(this);
        }

        /// <summary>
        /// anschrift must not be null, because its members are read at once. When Adresse is set,
        /// the new Kunde receives that same object, so a later edit through either side shows in
        /// both.
        /// </summary>
        public static Kunde ToKunde(Anschrift anschrift)
        {
            return new Kunde
            {
                Firma = anschrift.Firma,
                FirmenZusatz = anschrift.FirmenZusatz,
                Titel = anschrift.Titel,
                Anrede = anschrift.Anrede,
                Vorname = anschrift.Vorname,
                Nachname = anschrift.Nachname,
                Geschlecht = anschrift.Geschlecht,
                Zhd = anschrift.Zhd,
                Telefon = anschrift.Telefon,
                Mobil = anschrift.Mobil,
                Fax = anschrift.Fax,
                Email = anschrift.Email,
                Adresse = anschrift.Adresse ?? new Adresse(),
                UStId = anschrift.UStId
            };
        }

        public void FromKunde(Kunde kunde)
        {
            // The Adresse is created before the null check, so even a null kunde leaves a non-null
            // Adresse behind.
            if (Adresse == null) { Adresse = new Adresse(); }
            // With a null kunde, every other field keeps its current value.
            if (kunde == null)
            {
                return;
            }

            Firma = kunde.Firma;
            FirmenZusatz = kunde.FirmenZusatz;
            Titel = kunde.Titel;
            Anrede = kunde.Anrede;
            Vorname = kunde.Vorname;
            Nachname = kunde.Nachname;
            Geschlecht = kunde.Geschlecht;
            Zhd = kunde.Zhd;
            // Only street, house number, note, city, postcode and country are taken over.
            // Bundesland keeps its earlier value, and the target Adresse object stays the same
            // instance.
            if (kunde.Adresse != null)
            {
                Adresse.Straße = kunde.Adresse.Straße;
                Adresse.Hausnummer = kunde.Adresse.Hausnummer;
                Adresse.Anmerkung = kunde.Adresse.Anmerkung;
                Adresse.Ort = kunde.Adresse.Ort;
                Adresse.PLZ = kunde.Adresse.PLZ;
                Adresse.Land = kunde.Adresse.Land;
            }

            Telefon = kunde.Telefon;
            Mobil = kunde.Mobil;
            Fax = kunde.Fax;
            Email = kunde.Email;
            UStId = kunde.UStId;
        }

        /// <summary>
        /// With a null kunde, the result has an empty Adresse and null or default values in every
        /// other field.
        /// </summary>
        public static Anschrift NewFromKunde(Kunde kunde)
        {
            var anschrift = new Anschrift();
            anschrift.FromKunde(kunde);
            return anschrift;
        }

        /// <summary>
        /// There is no space before '('. For example, Anrede "A", Vorname "B" and Nachname "C" give
        /// "A B C(" followed by the Geschlecht value. A null Adresse adds nothing at the end.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(Anrede);
            sb.Append(' ');
            sb.Append(Vorname);
            sb.Append(' ');
            sb.Append(Nachname);
            sb.Append('(');
            sb.Append(Geschlecht);
            sb.Append(')');
            sb.Append(' ');
            sb.Append(Telefon);
            sb.Append(' ');
            sb.Append(Email);
            sb.Append(' ');
            sb.Append(Adresse);
            return sb.ToString();
        }
    }
}
