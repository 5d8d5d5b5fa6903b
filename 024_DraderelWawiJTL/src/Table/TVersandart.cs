/*
 * Maps rows of tversandart, converts a row into the common Versandart type, and chooses a default
 * shipping method for an order. GetDefaultShipping sums the order weight and takes the delivery
 * country from the delivery address, or else from the customer address. It then asks
 * GetDefaultVersandartByGewichtUndLand for a method id from the shop settings and loads that row.
 * The id depends only on a country group (DE, AU, CH, other EU, rest) and five weight tiers, with
 * ShopSettings.DefaultShipping as the last resort. Failures are logged as warnings and become
 * default values or a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TVersandart : WawiTable, ITransformable<Versandart>
    {
        /// <summary>
        /// Each enum value is a column index that must have a matching RegisterColumn call below.
        /// </summary>
        public enum Columns
        {
            ID = 0x00,
            Name = 0x01,
            Price = 0x02,
            Aktiv = 0x03,
            Inet = 0x04,
            ZahlungsInfo = 0x05,
            MwSt = 0x06,
            DruckText = 0x07,
            VKFreiAB = 0x08,
            AuftragsText = 0x09,
            Logistik = 0x0A,
            ZusatzGewicht = 0x0B,
            EigeneVersandart = 0x0C,
            MainVersandart = 0x0D,
            VerwiegePflicht = 0x0E,
            VersandVorlage = 0x0F,
            AdressExportVorlage = 0x10,
            TrackingIDEingabePflicht = 0x11,
            Express = 0x12,
            TrackingIDRegex = 0x13,
            TrackingIDVon = 0x14,
            TrackingIDBis = 0x15,
            VersandMailNichtSenden = 0x16
        }

        public TVersandart() : base(typeof(Columns))
        {
        }

       public override string TableName => "tversandart";

        /// <summary>
        /// Nullable accessors read through 'as'. They return null for a database null and also for
        /// a value boxed as a different type, for example an int where long? is expected.
        /// </summary>
        public long? ID
        {
            get { return this[(int)Columns.ID] as long?; }
            set { this[(int)Columns.ID] = value; }
        }

        public string Name
        {
            get { return this[(int)Columns.Name] as string; }
            set { this[(int)Columns.Name] = value; }
        }

        public decimal? Price
        {
            get { return this[(int)Columns.Price] as decimal?; }
            set { this[(int) Columns.Price] = value; }
        }

        /// <summary>
        /// Aktiv comes from a text column and is decoded by DecodeStringBool. EigeneVersandart,
        /// VerwiegePflicht and Express come from integer columns and are decoded by DecodeIntBool.
        /// The setters store the bool as given.
        /// </summary>
        public bool Aktiv
        {
            get { return DecodeStringBool((int) Columns.Aktiv); }
            set { this[(int) Columns.Aktiv] = value; }
        }

        public string Inet
        {
            get { return this[(int)Columns.Inet] as string; }
            set { this[(int)Columns.Inet] = value; }
        }

        public string ZahlungsInfo
        {
            get { return this[(int)Columns.ZahlungsInfo] as string; }
            set { this[(int)Columns.ZahlungsInfo] = value; }
        }

        public float? MwSt
        {
            get { return this[(int)Columns.MwSt] as float?; }
            set { this[(int)Columns.MwSt] = value; }
        }

        public string DruckText
        {
            get { return this[(int)Columns.DruckText] as string; }
            set { this[(int)Columns.DruckText] = value; }
        }

        public decimal? VKFreiAB
        {
            get { return this[(int)Columns.VKFreiAB] as decimal?; }
            set { this[(int)Columns.VKFreiAB] = value; }
        }

        public string AuftragsText
        {
            get { return this[(int)Columns.AuftragsText] as string; }
            set { this[(int)Columns.AuftragsText] = value; }
        }

        public int? Logistik
        {
            get { return this[(int)Columns.Logistik] as int?; }
            set { this[(int)Columns.Logistik] = value; }
        }

        public float? ZusatzGewicht
        {
            get { return this[(int)Columns.ZusatzGewicht] as float?; }
            set { this[(int)Columns.ZusatzGewicht] = value; }
        }

        public bool EigeneVersandart
        {
            get { return DecodeIntBool((int)Columns.EigeneVersandart); }
            set { this[(int)Columns.EigeneVersandart] = value; }
        }

        public int? MainVersandart
        {
            get { return this[(int)Columns.MainVersandart] as int?; }
            set { this[(int)Columns.MainVersandart] = value; }
        }

        public bool VerwiegePflicht
        {
            get { return DecodeIntBool((int)Columns.VerwiegePflicht); }
            set { this[(int)Columns.VerwiegePflicht] = value; }
        }

        public int? VersandVorlage
        {
            get { return this[(int)Columns.VersandVorlage] as int?; }
            set { this[(int)Columns.VersandVorlage] = value; }
        }

        public int? AdressExportVorlage
        {
            get { return this[(int)Columns.AdressExportVorlage] as int?; }
            set { this[(int)Columns.AdressExportVorlage] = value; }
        }

        /// <summary>
        /// These tracking and mail flags stay raw byte? values and are not decoded to bool.
        /// </summary>
        public byte? TrackingIDEingabePflicht
        {
            get { return this[(int)Columns.TrackingIDEingabePflicht] as byte?; }
            set { this[(int)Columns.TrackingIDEingabePflicht] = value; }
        }

        public bool Express
        {
            get { return DecodeIntBool((int)Columns.Express); }
            set { this[(int)Columns.Express] = value; }
        }

        public string TrackingIDRegex
        {
            get { return this[(int)Columns.TrackingIDRegex] as string; }
            set { this[(int)Columns.TrackingIDRegex] = value; }
        }

        public byte? TrackingIDVon
        {
            get { return this[(int)Columns.TrackingIDVon] as byte?; }
            set { this[(int)Columns.TrackingIDVon] = value; }
        }

        public byte? TrackingIDBis
        {
            get { return this[(int)Columns.TrackingIDBis] as byte?; }
            set { this[(int)Columns.TrackingIDBis] = value; }
        }

        public byte? VersandMailNichtSenden
        {
            get { return this[(int)Columns.VersandMailNichtSenden] as byte?; }
            set { this[(int)Columns.VersandMailNichtSenden] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kVersandArt");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.Price, "fPrice");
            RegisterColumn((int) Columns.Aktiv, "cAktiv");
            RegisterColumn((int) Columns.Inet, "cInet");
            RegisterColumn((int) Columns.ZahlungsInfo, "cZahlungsInfo");
            RegisterColumn((int) Columns.MwSt, "fMwSt");
            RegisterColumn((int) Columns.DruckText, "cDruckText");
            RegisterColumn((int) Columns.VKFreiAB, "fVKFreiAB");
            RegisterColumn((int) Columns.AuftragsText, "cAuftragsText");
            RegisterColumn((int) Columns.Logistik, "kLogistik");
            RegisterColumn((int) Columns.ZusatzGewicht, "fZusatzGewicht");
            RegisterColumn((int) Columns.EigeneVersandart, "nEigeneVersandart");
            RegisterColumn((int) Columns.MainVersandart, "kMainVersandart");
            RegisterColumn((int) Columns.VerwiegePflicht, "nVerwiegePflicht");
            RegisterColumn((int) Columns.VersandVorlage, "kVersandVorlage");
            RegisterColumn((int) Columns.AdressExportVorlage, "kAdressExportVorlage");
            RegisterColumn((int) Columns.TrackingIDEingabePflicht, "nTrackingIDEingabePflicht");
            RegisterColumn((int) Columns.Express, "nExpress");
            RegisterColumn((int) Columns.TrackingIDRegex, "cTrackingIDRegex");
            RegisterColumn((int) Columns.TrackingIDVon, "nTrackingIDVon");
            RegisterColumn((int) Columns.TrackingIDBis, "nTrackingIDBis");
            RegisterColumn((int) Columns.VersandMailNichtSenden, "nVersandMailNichtSenden");
        }

        /// <summary>
        /// Copies only the id, name, own-method flag, main method and active flag, and always sets
        /// Priorität to 0. A null ID becomes WawiId 0 because Convert.ToInt64 of a null object
        /// returns 0. A null MainVersandart becomes 0 through GetValueOrDefault.
        /// </summary>
        public Versandart Convert()
        {
            var output = new Versandart();
            // System has to be written out because inside this type the method named Convert hides
            // the Convert class.
            output.WawiId = System.Convert.ToInt64(ID);
            output.Name = Name;
            output.EigeneVersandart = EigeneVersandart;
            output.MainVersandart = MainVersandart.GetValueOrDefault();
            output.Aktiv = Aktiv;
            output.Priorität = 0;
            return output;
        }

        /// <summary>
        /// Returns null when no method id is configured for the weight and country, when no row has
        /// that id, or when anything throws. The two inner try blocks let weight and country fall
        /// back to 0 and Land.DE, so an incomplete order still gets a choice.
        /// </summary>
        public static TVersandart GetDefaultShipping(DatabaseConnector wawi, Bestellung bestellung, ShopSettings shopSettings)
        {
            try
            {
                double gesamtGewicht = 0;
                try
                {
                    // Each line adds Menge times its VersandGewicht, or times its ArtikelGewicht
                    // when VersandGewicht is not positive. Example: 2 × 1.5, plus 1 line with
                    // VersandGewicht 0 and ArtikelGewicht 3, gives 6. If the sum throws, the
                    // weight stays 0 and is checked against the tiers as 0.
                    gesamtGewicht = bestellung.Artikel.Sum(x => (float)x.Menge * (x.VersandGewicht > 0 ? x.VersandGewicht : x.ArtikelGewicht));
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                Land lieferland = Land.DE;
                try
                {
                    // The delivery address wins when it and its Adresse yield a Land. A null
                    // Lieferanschrift, Adresse or Land falls through to the customer's address,
                    // and an exception there keeps Land.DE.
                    lieferland = bestellung.Lieferanschrift?.Adresse?.Land ?? bestellung.Kunde.Adresse.Land;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                long defaultVersandartId = GetDefaultVersandartByGewichtUndLand(shopSettings, gesamtGewicht, lieferland);
                // An id of 0 means that neither a tier nor DefaultShipping supplied a method.
                if (defaultVersandartId == 0)
                    return null;

                return wawi.Select<TVersandart>().Where(Columns.ID, defaultVersandartId).ExecuteFirst();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return null;
            }
        }

        /// <summary>
        /// Picks the settings group for the country, then returns the id of the first tier from 1
        /// to 5 whose id is positive and whose limit is at least the weight. The tiers are checked
        /// in order, so an earlier tier with a larger limit shadows the later ones.
        /// </summary>
        private static long GetDefaultVersandartByGewichtUndLand(ShopSettings shopSettings, double gesamtGewicht,
            Land lieferland)
        {
            double gewicht1UpTo = 0;
            double gewicht2UpTo = 0;
            double gewicht3UpTo = 0;
            double gewicht4UpTo = 0;
            double gewicht5UpTo = 0;
            long versandart1 = 0;
            long versandart2 = 0;
            long versandart3 = 0;
            long versandart4 = 0;
            long versandart5 = 0;

            // Countries are compared by Iso2 code, not by Land instance. DE, AU and CH have their
            // own settings and are checked before the EU flag, so they never fall into the EU or
            // Wo groups.
            if (lieferland.Iso2.Equals(Land.DE.Iso2))
            {
                gewicht1UpTo = shopSettings.DefaultShippingDe1UpTo;
                gewicht2UpTo = shopSettings.DefaultShippingDe2UpTo;
                gewicht3UpTo = shopSettings.DefaultShippingDe3UpTo;
                gewicht4UpTo = shopSettings.DefaultShippingDe4UpTo;
                gewicht5UpTo = shopSettings.DefaultShippingDe5UpTo;
                versandart1 = shopSettings.DefaultShippingDe1;
                versandart2 = shopSettings.DefaultShippingDe2;
                versandart3 = shopSettings.DefaultShippingDe3;
                versandart4 = shopSettings.DefaultShippingDe4;
                versandart5 = shopSettings.DefaultShippingDe5;
            }
            else if (lieferland.Iso2.Equals(Land.AU.Iso2))
            {
                gewicht1UpTo = shopSettings.DefaultShippingAu1UpTo;
                gewicht2UpTo = shopSettings.DefaultShippingAu2UpTo;
                gewicht3UpTo = shopSettings.DefaultShippingAu3UpTo;
                gewicht4UpTo = shopSettings.DefaultShippingAu4UpTo;
                gewicht5UpTo = shopSettings.DefaultShippingAu5UpTo;
                versandart1 = shopSettings.DefaultShippingAu1;
                versandart2 = shopSettings.DefaultShippingAu2;
                versandart3 = shopSettings.DefaultShippingAu3;
                versandart4 = shopSettings.DefaultShippingAu4;
                versandart5 = shopSettings.DefaultShippingAu5;
            }
            else if (lieferland.Iso2.Equals(Land.CH.Iso2))
            {
                gewicht1UpTo = shopSettings.DefaultShippingCh1UpTo;
                gewicht2UpTo = shopSettings.DefaultShippingCh2UpTo;
                gewicht3UpTo = shopSettings.DefaultShippingCh3UpTo;
                gewicht4UpTo = shopSettings.DefaultShippingCh4UpTo;
                gewicht5UpTo = shopSettings.DefaultShippingCh5UpTo;
                versandart1 = shopSettings.DefaultShippingCh1;
                versandart2 = shopSettings.DefaultShippingCh2;
                versandart3 = shopSettings.DefaultShippingCh3;
                versandart4 = shopSettings.DefaultShippingCh4;
                versandart5 = shopSettings.DefaultShippingCh5;
            }
            else if (lieferland.Eu)
            {
                gewicht1UpTo = shopSettings.DefaultShippingEu1UpTo;
                gewicht2UpTo = shopSettings.DefaultShippingEu2UpTo;
                gewicht3UpTo = shopSettings.DefaultShippingEu3UpTo;
                gewicht4UpTo = shopSettings.DefaultShippingEu4UpTo;
                gewicht5UpTo = shopSettings.DefaultShippingEu5UpTo;
                versandart1 = shopSettings.DefaultShippingEu1;
                versandart2 = shopSettings.DefaultShippingEu2;
                versandart3 = shopSettings.DefaultShippingEu3;
                versandart4 = shopSettings.DefaultShippingEu4;
                versandart5 = shopSettings.DefaultShippingEu5;
            }
            else if (!lieferland.Eu)
            {
                gewicht1UpTo = shopSettings.DefaultShippingWo1UpTo;
                gewicht2UpTo = shopSettings.DefaultShippingWo2UpTo;
                gewicht3UpTo = shopSettings.DefaultShippingWo3UpTo;
                gewicht4UpTo = shopSettings.DefaultShippingWo4UpTo;
                gewicht5UpTo = shopSettings.DefaultShippingWo5UpTo;
                versandart1 = shopSettings.DefaultShippingWo1;
                versandart2 = shopSettings.DefaultShippingWo2;
                versandart3 = shopSettings.DefaultShippingWo3;
                versandart4 = shopSettings.DefaultShippingWo4;
                versandart5 = shopSettings.DefaultShippingWo5;
            }

            // Example: limits 2, 5, 10, 0, 0 with ids 11, 12, 13, 0, 0 and a weight of 3. Tier 1
            // fails because 3 > 2, tier 2 matches, and 12 is returned. A weight equal to a limit
            // still matches that tier. A weight of 12 passes no tier and falls through to
            // DefaultShipping.
            if (versandart1 > 0 && gesamtGewicht <= gewicht1UpTo)
            {
                return versandart1;
            }

            if (versandart2 > 0 && gesamtGewicht <= gewicht2UpTo)
            {
                return versandart2;
            }

            if (versandart3 > 0 && gesamtGewicht <= gewicht3UpTo)
            {
                return versandart3;
            }

            if (versandart4 > 0 && gesamtGewicht <= gewicht4UpTo)
            {
                return versandart4;
            }

            if (versandart5 > 0 && gesamtGewicht <= gewicht5UpTo)
            {
                return versandart5;
            }

            // DefaultShipping is returned as it is, so a value of 0 there makes GetDefaultShipping
            // return null.
            return shopSettings.DefaultShipping;
        }
    }
}
