/*
 * Check cleans up an order's delivery address using a geocoding lookup. It first makes sure the
 * order has a customer address and a delivery address. When the shop's settings switch the feature
 * on, it snapshots the original, skips packing-station and post-office addresses, splits street
 * from house number, and sends the address as a query string assembled by Build. Each returned
 * address component is merged into the delivery address through Uebernehme, which uses a
 * similarity score to decide whether to take the new value. Uebernehme reports changes through
 * static fields that Check resets on entry, so all calls share that state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Common.Settings;
using Draderel.Utils;


namespace Draderel.Addon.Adressvalidierung
{
    public static class AdressValidierer
    {
        /// <summary>
        /// Collects each adopted value whose similarity was below 0.95, separated by " || ", and is
        /// written to the order only at the end of Check.
        /// </summary>
        private static String _changes = String.Empty;
        private static Boolean _isAdressvalidiererActive;
        /// <summary>
        /// Minimum similarity score Uebernehme needs before it takes a new value; Check caps it at
        /// 0.5.
        /// </summary>
        private static Double _differenceLimit;
        private static Boolean _hasChanged;

        /// <summary>
        /// Appends text with spaces turned into '+', then the optional separator. Returns false
        /// when text is null or empty, adding nothing, not even the separator. For example, "Haupt
        /// Straße" with " " gives "Haupt+Straße+".
        /// </summary>
        private static Boolean Build(StringBuilder sb, String text, String extra = null)
        {
            if (text.IsNullOrEmpty())
                return false;
            sb.Append(text.Replace(" ", "+"));
            if (extra != null)
                sb.Append(extra.Replace(" ", "+"));
            return true;
        }

        public static void Check(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            try
            {
                // Reset on each call, since the static state would otherwise carry changes over
                // from the previous order.
                _changes = String.Empty;
                _hasChanged = false;

                // Runs before the active check, so every order leaves with a customer address and
                // a delivery address even when validation is off.
                FillLieferanschriftIfEmpty(bestellung);
                ShopSettings adressvalidiererSettings = ShopSettings.Load(unicorn, shop);
                _isAdressvalidiererActive = adressvalidiererSettings.AdressvalidiererActive;
                if (!_isAdressvalidiererActive)
                    return;
                // The snapshot is taken before any edit. The early returns below leave it on the
                // order, while the end of Check drops it when nothing changed.
                FillLieferanschriftOriginal(bestellung);

                // Caps the threshold: a setting of 0.8 becomes 0.5, while 0.3 stays 0.3.
                _differenceLimit = Math.Min(0.5, adressvalidiererSettings.DifferenceLimit);

                IReadOnlyList<String> packstationPostfiliale = new List<String>(new string[] { "packstation", "postfiliale" });

                var lieferadresse = bestellung.Lieferanschrift.Adresse;

                // Packing-station and post-office addresses are left untouched when either word
                // appears in the street or the note, in any letter case.
                if (lieferadresse.Straße.HasContent() && lieferadresse.Straße.ContainsAny(packstationPostfiliale, StringComparison.OrdinalIgnoreCase))
                    return;
                if (lieferadresse.Anmerkung.HasContent() && lieferadresse.Anmerkung.ContainsAny(packstationPostfiliale, StringComparison.OrdinalIgnoreCase))
                    return;


                var kundenadresse = bestellung.Kunde.Adresse;
                // When the house number is empty but the street contains a digit, the street is
                // split, and the result is applied only if both parts come out non-empty. The
                // customer address is split too, though only the delivery address is geocoded.
                if (kundenadresse.Hausnummer.IsNullOrEmpty() && kundenadresse.Straße.HasContent() && kundenadresse.Straße.Any(c => Char.IsDigit(c)))
                {
                    var strHnr = AddressUtils.TrenneStrasseHausnummer(kundenadresse.Straße);
                    if (strHnr.Str.HasContent() && strHnr.Hnr.HasContent())
                    {
                        kundenadresse.Straße = strHnr.Str;
                        kundenadresse.Hausnummer = strHnr.Hnr;
                    }
                }
                if (lieferadresse.Hausnummer.IsNullOrEmpty() && lieferadresse.Straße.HasContent() && lieferadresse.Straße.Any(c => Char.IsDigit(c)))
                {
                    var strHnr = AddressUtils.TrenneStrasseHausnummer(lieferadresse.Straße);
                    if (strHnr.Str.HasContent() && strHnr.Hnr.HasContent())
                    {
                        lieferadresse.Straße = strHnr.Str;
                        lieferadresse.Hausnummer = strHnr.Hnr;
                    }
                }

                var adressString = new StringBuilder();
                // Produces e.g. "Hauptstraße+12,12345+Berlin," followed by state and country;
                // empty parts are skipped together with their separators.
                Build(adressString, lieferadresse.Straße, " ");
                Build(adressString, lieferadresse.Hausnummer, ",");
                Build(adressString, lieferadresse.PLZ, " ");
                Build(adressString, lieferadresse.Ort, ",");
                Build(adressString, lieferadresse.Bundesland, ",");
                if (lieferadresse.Land != null)
                {
                    // Uses the German country name and falls back to the English one only when the
                    // German name is empty.
                    if (!Build(adressString, lieferadresse.Land.Deutsch))
                        Build(adressString, lieferadresse.Land.Englisch);
                }

                // Wenn es nichts zu validieren gibt ist man raus
                if (adressString.Length == 0)
                    return;

                // Drops the trailing commas left when the last non-empty part had a comma
                // separator.
                var address = adressString.ToString().TrimEnd(',');
                string adressvalidiererUrl = "https://maps.googleapis.com/maps/api/geocode/json?address=" + address + "&sensor=false&language=de";
                //https://developers.google.com/maps/documentation/geocoding/

                string result;
                // A failed request counts as an empty answer, so the address stays as entered.
                try
                {
                    result = HttpUtils.Get(adressvalidiererUrl);
                }
                catch
                {
                    result = string.Empty;
                }
                if (result.IsNullOrEmpty())
                    return;

                GoogleAnswer answer = JsonConvert.DeserializeObject<GoogleAnswer>(result);

                //Das Google Resultat wird ausgewertet
                // https://developers.google.com/maps/documentation/geocoding/intro#Types

                // Wenn der Status nicht OK ist, soll der Unicorn-Wert übernommen werden.
                if (!answer.status.Equals("OK"))
                    return;
                // Only the first result is evaluated.
                if (answer.results.Length == 0)
                    return;

                // These flags record whether a route or street_number component was already taken.
                // A later street_address component is split only when neither came before it, so
                // the outcome depends on the order of the components.
                Boolean route = false;
                Boolean stnumber = false;

                foreach (var component in answer.results[0].address_components)
                {
                    // Google bevorzugt long_name gegenüber short_name
                    // DE, CA haben verschiedene kurze und logische Langnamen, 
                    // aber verschiedene Infos bei long_name vs. short_name

                    var newVal = component.long_name.WithFallback(component.short_name);
                    // Straße
                    if (component.types.Contains("route"))
                    {
                        route = true;
                        lieferadresse.Straße = Uebernehme(lieferadresse.Straße, newVal);
                    }
                    // Hauptnummer
                    if (component.types.Contains("street_number"))
                    {
                        // The lookup never replaces an existing house number; it fills one in only
                        // when the field is empty.
                        if (lieferadresse.Hausnummer.IsNullOrEmpty())
                        {
                            stnumber = true;
                            lieferadresse.Hausnummer = Uebernehme(lieferadresse.Hausnummer, newVal);
                        }
                    }
                    // Straße mit Hausnummer (aufteilen)
                    if (component.types.Contains("street_address"))
                    {
                        if (!route && !stnumber)
                        {
                            var strHnr = AddressUtils.TrenneStrasseHausnummer(newVal);
                            lieferadresse.Straße = Uebernehme(lieferadresse.Straße, strHnr.Str);
                            lieferadresse.Hausnummer = Uebernehme(lieferadresse.Hausnummer, strHnr.Hnr);
                        }
                    }
                    // PLZ
                    if (component.types.Contains("postal_code"))
                        lieferadresse.PLZ = Uebernehme(lieferadresse.PLZ, newVal);
                    // Ort
                    if (component.types.Contains("locality"))
                        lieferadresse.Ort = Uebernehme(lieferadresse.Ort, newVal);
                    // Land
                    if (component.types.Contains("country"))
                    {
                        // Ist kein Land hinterlegt, wird DE gesetzt.
                        if (lieferadresse.Land == null)
                            lieferadresse.Land = Common.Interface.Land.DE;
                    }
                }
                // sameAddress is true when the addresses are equal (ignoring case).
                // Changes are stored only if a recorded change exists and the text really differs;
                // otherwise the snapshot is dropped.
                var sameAddress = string.Equals(bestellung.Lieferanschrift.ToString(), bestellung.LieferanschriftOriginal.ToString(), StringComparison.OrdinalIgnoreCase);
                if (_hasChanged && !sameAddress)
                    bestellung.LieferanschriftChanges = _changes;
                else
                    bestellung.LieferanschriftOriginal = null;
            }
            catch (Exception ex)
            {
                // Any exception ends the check with a warning, and edits already made to the
                // delivery address stay on the order.
                Log.Warning(ex, shop);
            }
        }

        /// <summary>
        /// Fills gaps so later steps can dereference Kunde.Adresse and Lieferanschrift.Adresse. A
        /// missing customer address gets country DE, and a missing delivery address is cloned from
        /// the customer.
        /// </summary>
        private static void FillLieferanschriftIfEmpty(Bestellung bestellung)
        {
            // Es wurde keine Rechnungsanschrift übergeben.
            if (bestellung.Kunde == null)
                bestellung.Kunde = new Kunde();
            if (bestellung.Kunde.Adresse == null)
                bestellung.Kunde.Adresse = new Adresse { Land = Common.Interface.Land.DE };

            if (bestellung.Lieferanschrift == null)
            {
                bestellung.Lieferanschrift = new Anschrift();
                bestellung.Lieferanschrift = (Anschrift)bestellung.Kunde.Clone();
            }
            if (bestellung.Lieferanschrift.Adresse == null)
            {
                bestellung.Lieferanschrift.Adresse = new Adresse();
                bestellung.Lieferanschrift.Adresse = bestellung.Kunde.Adresse.Clone();
            }
        }

        /// <summary>
        /// Stores a copy of the delivery address as LieferanschriftOriginal. The empty instances
        /// created first remain as the snapshot if a clone assignment does not complete.
        /// </summary>
        private static void FillLieferanschriftOriginal(Bestellung bestellung)
        {
            bestellung.LieferanschriftOriginal = new Anschrift();
            ExceptionUtils.DoCatched(() => { bestellung.LieferanschriftOriginal = bestellung.Lieferanschrift.Clone(); });

            if (bestellung.LieferanschriftOriginal.Adresse == null)
            {
                bestellung.LieferanschriftOriginal.Adresse = new Adresse();
                ExceptionUtils.DoCatched(() => { bestellung.LieferanschriftOriginal.Adresse = bestellung.Lieferanschrift.Adresse.Clone(); });
            }
        }

        /// <summary>
        /// Returns the value to keep. It returns neu when alt is empty, or when the two are equal
        /// after trimming and ignoring case; otherwise it returns neu only if the similarity score
        /// reaches _differenceLimit. With a limit of 0.5, a score of 0.8 takes neu and records it
        /// as a change, 0.97 takes neu without recording it, and 0.3 keeps alt.
        /// </summary>
        private static String Uebernehme(String alt, String neu)
        {
            if (alt == null || alt.IsNullOrEmpty())
            {
                return neu;
            }

            // Gleich groß + einfach oder Groß/Kleinschreibung vs. Umlaute, dann directe Übernahme
            if (alt.Trim().Equals(neu.Trim(), StringComparison.OrdinalIgnoreCase))
                return neu;

            var msc = new MyStringComparer();

            // Berechne wie "sehr" welchen Wert es hat.
            float prozentualerWert = msc.IsEqual(alt, neu);
            if (prozentualerWert >= _differenceLimit)
            {
                if (prozentualerWert < 0.95)
                {
                    _hasChanged = true;
                    if(_changes.HasContent())
                        _changes += " || ";
                    _changes += neu;
                }
                return neu;
            }
            return alt;
        }
    }

    /// <summary>
    /// Shape of the geocoding JSON answer. Property names match the JSON keys, so JsonConvert maps
    /// them without attributes; Check reads only status and the results' address components.
    /// </summary>
    class GoogleAnswer
    {
        public Result[] results { get; set; }
        public string status { get; set; }
    }

    class Result
    {
        public AddressComponent[] address_components { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public string[] types { get; set; }
        public bool partial_match { get; set; }
    }

    class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public string[] types { get; set; }
    }

    /// <summary>
    /// Geometry, viewport, bounds and the corner types are all latitude/longitude data filled by
    /// deserialization; Check reads none of them.
    /// </summary>
    class Geometry
    {
        public Location location { get; set; }
        public string location_type { get; set; }
        public Viewport viewport { get; set; }
        public Bounds bounds { get; set; }
    }

    class Location
    {
        public double lat { get; set; }
        public double lng { get; set; }

    }

    class Viewport
    {
        public Northeast northeast { get; set; }
        public Northwest northwest { get; set; }
        public Southeast southeast { get; set; }
        public Southwest southwest { get; set; }
    }

    class Bounds
    {
        public Northeast northeast { get; set; }
        public Northwest northwest { get; set; }
        public Southeast southeast { get; set; }
        public Southwest southwest { get; set; }
    }

    class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    class Northwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    class Southeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

}
