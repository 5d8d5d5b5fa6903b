/*
 * Maps rows of the tversandart shipping-method table onto typed properties and chooses a shipping
 * method for an incoming order. Each property reads and writes its cell through the base-class
 * indexer, using the position of its Columns enum member, and RegisterColumns binds those
 * positions to database column names. GetDefaultShipping is the public entry point. For
 * prioritised orders it first tries GetPrioShipping; otherwise, or when that finds nothing, it
 * picks an ID from the weight or cost bands in the shop settings. When no band applies it falls
 * back to a chain of ever looser database queries, may write the ID it finds back into the
 * settings, and finally reloads that row. GetLogistiker then resolves a carrier object for a
 * loaded row and caches it in _logistiker.
 */
using System;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable {
    /// <summary>
    /// Row type for the shipping-method table. Besides column access it holds the selection logic
    /// for default and priority shipping, and a per-instance cache of the resolved carrier.
    /// </summary>
    [Serializable]
    public sealed class TVersandart : WawiTable, ITransformable <Versandart>
    {
       ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
      //// PROPERTIES ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        public enum Columns { ID, Name, Price, Aktiv, Inet, ZahlungsInfo, MwSt, DruckText, VKFreiAB, AuftragsText,
            /// <summary>
            /// The enum position is the column index. Properties pass (int)Columns.X to the
            /// indexer, and RegisterColumns pairs the same index with a database name, so a new
            /// column needs both an enum entry here and a RegisterColumn call.
            /// </summary>
            ZusatzGewicht, EigeneVersandart, MainVersandart, VerwiegePflicht, TrackingIDEingabePflicht, Express, TrackingIDRegex,
            TrackingIDVon, TrackingIDBis, Prioritaet, EtikettenDrucken, EtikettenStartRueckfrage, EtikettenFormular, VersandMailSenden,
            VersandSchnittstelle, TrackingUrlTemplate, AmazonCarrierCode, EbayCarrierCode, VersanddatenExportVorlage, VersanddatenImportVorlage, 
            AmazonPrime, ShippingServiceProviderType, MarktplatzLieferservice, Steuerklasse, EKPreis
        }


        /// <summary>
        /// Carrier cached by GetLogistiker(UShop). It stays null until a lookup succeeds, and it is
        /// reused only while its Name has content.
        /// </summary>
        private ILogistiker _logistiker;

        public override string TableName {
            get { return "tversandart"; }
        }

        public string Name {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public decimal Price {
            get { return GetValue<decimal>((int)Columns.Price); }
            set { this[(int)Columns.Price] = value; }
        }

        public bool Aktiv {
            // Aktiv is decoded as a string flag, matching the literal "Y" that the selection
            // queries filter on. The other boolean columns in this class use the integer decoder.
            get { return DecodeStringBool((int)Columns.Aktiv); }
            set { this[(int)Columns.Aktiv] = value; }
        }

        public string Inet {
            get { return (string)this[(int)Columns.Inet]; }
            set { this[(int)Columns.Inet] = value; }
        }

        public string ZahlungsInfo {
            get { return (string)this[(int)Columns.ZahlungsInfo]; }
            set { this[(int)Columns.ZahlungsInfo] = value; }
        }

        public decimal MwSt {
            get { return GetValue<decimal>((int)Columns.MwSt); }
            set { this[(int)Columns.MwSt] = value; }
        }

        public string DruckText {
            get { return (string)this[(int)Columns.DruckText]; }
            set { this[(int)Columns.DruckText] = value; }
        }

        public decimal VKFreiAB {
            get { return GetValue<decimal>((int)Columns.VKFreiAB); }
            set { this[(int)Columns.VKFreiAB] = value; }
        }

        public string AuftragsText {
            get { return (string)this[(int)Columns.AuftragsText]; }
            set { this[(int)Columns.AuftragsText] = value; }
        }

        public decimal ZusatzGewicht {
            get { return GetValue<decimal>((int)Columns.ZusatzGewicht); }
            set { this[(int)Columns.ZusatzGewicht] = value; }
        }

        public bool EigeneVersandart {
            // Integer-stored flag; the selection queries below filter on it with the literal "1".
            get { return DecodeIntBool((int)Columns.EigeneVersandart); }
            set { this[(int)Columns.EigeneVersandart] = value; }
        }

        public int MainVersandart {
            // The first fallback queries in both selection paths accept only rows where this is 0.
            get { return GetValue<int>((int)Columns.MainVersandart); }
            set { this[(int)Columns.MainVersandart] = value; }
        }

        public bool VerwiegePflicht {
            get { return DecodeIntBool((int)Columns.VerwiegePflicht); }
            set { this[(int)Columns.VerwiegePflicht] = value; }
        }

        public byte TrackingIDEingabePflicht {
            get { return GetValue<byte>((int)Columns.TrackingIDEingabePflicht); }
            set { this[(int)Columns.TrackingIDEingabePflicht] = value; }
        }

        public bool Express {
            get { return DecodeIntBool((int)Columns.Express); }
            set { this[(int)Columns.Express] = value; }
        }

        public string TrackingIDRegex {
            get { return (string)this[(int)Columns.TrackingIDRegex]; }
            set { this[(int)Columns.TrackingIDRegex] = value; }
        }

        public byte TrackingIDVon {
            get { return GetValue<byte>((int)Columns.TrackingIDVon); }
            set { this[(int)Columns.TrackingIDVon] = value; }
        }

        public byte TrackingIDBis {
            get { return GetValue<byte>((int)Columns.TrackingIDBis); }
            set { this[(int)Columns.TrackingIDBis] = value; }
        }

        public int Prioritaet {
            // Priority queries, and the final priority reload, accept only rows whose value here
            // is above 0; the default path never tests it.
            get { return GetValue<int>((int)Columns.Prioritaet); }
            set { this[(int)Columns.Prioritaet] = value; }
        }

        public byte EtikettenDrucken {
            get { return GetValue<byte>((int)Columns.EtikettenDrucken); }
            set { this[(int)Columns.EtikettenDrucken] = value; }
        }

        public byte EtikettenStartRueckfrage {
            get { return GetValue<byte>((int)Columns.EtikettenStartRueckfrage); }
            set { this[(int)Columns.EtikettenStartRueckfrage] = value; }
        }

        public int EtikettenFormular {
            get { return GetValue<int>((int)Columns.EtikettenFormular); }
            set { this[(int)Columns.EtikettenFormular] = value; }
        }

        public byte VersandMailSenden {
            get { return GetValue<byte>((int)Columns.VersandMailSenden); }
            set { this[(int)Columns.VersandMailSenden] = value; }
        }

        public byte VersandSchnittstelle {
            get { return GetValue<byte>((int)Columns.VersandSchnittstelle); }
            set { this[(int)Columns.VersandSchnittstelle] = value; }
        }

        public string TrackingUrlTemplate {
            // Used as a lookup key in GetLogistiker, and required by the first fallback query in
            // both selection paths.
            get { return (string)this[(int)Columns.TrackingUrlTemplate]; }
            set { this[(int)Columns.TrackingUrlTemplate] = value; }
        }

        public string AmazonCarrierCode {
            // First key that GetLogistiker tries. The early fallback queries require this column
            // or EbayCarrierCode to be non-null.
            get { return (string)this[(int)Columns.AmazonCarrierCode]; }
            set { this[(int)Columns.AmazonCarrierCode] = value; }
        }

        public string EbayCarrierCode {
            get { return (string)this[(int)Columns.EbayCarrierCode]; }
            set { this[(int)Columns.EbayCarrierCode] = value; }
        }

        public int VersanddatenExportVorlage {
            get { return GetValue<int>((int)Columns.VersanddatenExportVorlage); }
            set { this[(int)Columns.VersanddatenExportVorlage] = value; }
        }

        public int VersanddatenImportVorlage {
            get { return GetValue<int>((int)Columns.VersanddatenImportVorlage); }
            set { this[(int)Columns.VersanddatenImportVorlage] = value; }
        }

        public bool AmazonPrime {
            get { return DecodeIntBool((int)Columns.AmazonPrime); }
            set { this[(int)Columns.AmazonPrime] = value; }
        }

        public int? ShippingServiceProviderType {
            // Read through GetValueOrNull so the property can be null. GetLogistiker consults it
            // only when it is positive.
            get { return GetValueOrNull<int>((int)Columns.ShippingServiceProviderType); }
            set { this[(int)Columns.ShippingServiceProviderType] = value; }
        }

        public string MarktplatzLieferservice {
            get { return (string)this[(int)Columns.MarktplatzLieferservice]; }
            set { this[(int)Columns.MarktplatzLieferservice] = value; }
        }

        public int Steuerklasse {
            get { return GetValue<int>((int)Columns.Steuerklasse); }
            set { this[(int)Columns.Steuerklasse] = value; }
        }

        public decimal EKPreis {
            get { return GetValue<decimal>((int)Columns.EKPreis); }
            set { this[(int)Columns.EKPreis] = value; }
        }

       ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
      //// CONSTRUCTORRR /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Neue Instanz der Tabelle "Versandart".
        /// </summary>
        public TVersandart() : base(typeof(Columns)) {
        }


       ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
      //// OVERRIDES /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Registriert die Spalten-Informationen in der Tabelle.
        /// </summary>
        protected override void RegisterColumns() {
            // Each enum index is bound to the database column name that queries built with Columns
            // values refer to. Every enum member is registered exactly once, in enum order.
            RegisterColumn((int)Columns.ID,                               "kVersandArt");
            RegisterColumn((int)Columns.Name,                             "cName");
            RegisterColumn((int)Columns.Price,                            "fPrice");
            RegisterColumn((int)Columns.Aktiv,                            "cAktiv");
            RegisterColumn((int)Columns.Inet,                             "cInet");
            RegisterColumn((int)Columns.ZahlungsInfo,                     "cZahlungsInfo");
            RegisterColumn((int)Columns.MwSt,                             "fMwSt");
            RegisterColumn((int)Columns.DruckText,                        "cDruckText");
            RegisterColumn((int)Columns.VKFreiAB,                         "fVKFreiAB");
            RegisterColumn((int)Columns.AuftragsText,                     "cAuftragsText");
            RegisterColumn((int)Columns.ZusatzGewicht,                    "fZusatzGewicht");
            RegisterColumn((int)Columns.EigeneVersandart,                 "nEigeneVersandart");
            RegisterColumn((int)Columns.MainVersandart,                   "kMainVersandart");
            RegisterColumn((int)Columns.VerwiegePflicht,                  "nVerwiegePflicht");
            RegisterColumn((int)Columns.TrackingIDEingabePflicht,         "nTrackingIDEingabePflicht");
            RegisterColumn((int)Columns.Express,                          "nExpress");
            RegisterColumn((int)Columns.TrackingIDRegex,                  "cTrackingIDRegex");
            RegisterColumn((int)Columns.TrackingIDVon,                    "nTrackingIDVon");
            RegisterColumn((int)Columns.TrackingIDBis,                    "nTrackingIDBis");
            RegisterColumn((int)Columns.Prioritaet,                       "nPrioritaet");
            RegisterColumn((int)Columns.EtikettenDrucken,                 "nEtikettenDrucken");
            RegisterColumn((int)Columns.EtikettenStartRueckfrage,         "nEtikettenStartRueckfrage");
            RegisterColumn((int)Columns.EtikettenFormular,                "kEtikettenFormular");
            RegisterColumn((int)Columns.VersandMailSenden,                "nVersandMailSenden");
            RegisterColumn((int)Columns.VersandSchnittstelle,             "nVersandSchnittstelle");
            RegisterColumn((int)Columns.TrackingUrlTemplate,              "cTrackingUrlTemplate");
            RegisterColumn((int)Columns.AmazonCarrierCode,                "cAmazonCarrierCode");
            RegisterColumn((int)Columns.EbayCarrierCode,                  "cEbayCarrierCode");
            RegisterColumn((int)Columns.VersanddatenExportVorlage,        "kVersanddatenExportVorlage");
            RegisterColumn((int)Columns.VersanddatenImportVorlage,        "kVersanddatenImportVorlage");
            RegisterColumn((int)Columns.AmazonPrime,                      "nAmazonPrime");
            RegisterColumn((int)Columns.ShippingServiceProviderType,      "kShippingServiceProviderType");
            RegisterColumn((int)Columns.MarktplatzLieferservice,          "cMarktplatzLieferservice");
            RegisterColumn((int)Columns.Steuerklasse,                     "kSteuerklasse");
            RegisterColumn((int)Columns.EKPreis,                          "fEKPreis");
        }

        /// <summary>
        /// Erstellt ein entsprechendes <see cref="Versandart"/>-Objekt.
        /// </summary>
        /// <returns>Entsprechendes <see cref="Versandart"/>-Objekt oder null</returns>
        public Versandart Convert() {
            // Always builds and returns a new Versandart, so it never yields null. Only the row ID
            // (as WawiId), name, own-method flag, main method, active flag and priority are
            // copied; all other columns are left out.
            var versandart = new Versandart();

            versandart.WawiId             = Id;
            versandart.Name               = Name;
            versandart.EigeneVersandart   = EigeneVersandart;
            versandart.MainVersandart     = MainVersandart;
            versandart.Aktiv              = Aktiv;
            versandart.Priorität          = Prioritaet;

            return versandart;
        }

        /// <summary>
        /// Priority counterpart of GetDefaultShipping. It picks an ID from the weight bands for the
        /// delivery country; failing that, it walks fallback queries that all demand Prioritaet
        /// above 0, then reloads the chosen row under that same condition. It returns null when
        /// nothing qualifies or when anything outside the inner guards throws, and
        /// GetDefaultShipping then continues with normal selection. Unlike the default path, it
        /// never uses cost bands or the marketplace-fulfilment band set.
        /// </summary>
        private static TVersandart GetPrioShipping(DatabaseConnector wawi, Bestellung bestellung, ShopSettings shopSettings,
            DatabaseConnector unicorn, UShop shop) {
            // Holds each fallback query result. If a query throws, the variable keeps its earlier
            // value, which is null at that point.
            TVersandart tmpShipping = default(TVersandart);

            try {
                var gesamtGewicht = 0d;
                try {
                    // Weight is the sum of quantity times shipping weight, taking the article
                    // weight where the shipping weight is 0 or less. For example, 2 units with
                    // shipping weight 0 and article weight 1.5, plus 1 unit with shipping weight
                    // 3, give 2 × 1.5 + 3 = 6. An exception, such as a null article list, is
                    // logged and leaves the weight at 0.
                    gesamtGewicht = bestellung.Artikel.Sum(x => (float)x.Menge * (x.VersandGewicht > 0 ? x.VersandGewicht : x.ArtikelGewicht));
                } catch (Exception ex) {
                    Log.Warning(ex);
                }
                var lieferland = Land.DE;
                try {
                    // The delivery address country wins, then the customer's address country, then
                    // DE. A null customer only matters when the delivery country is missing; the
                    // resulting exception is logged and DE is kept.
                    lieferland = bestellung.Lieferanschrift?.Adresse?.Land ?? bestellung.Kunde.Adresse?.Land ?? lieferland;
                } catch (Exception ex) {
                    Log.Warning(ex);
                }

                // Yields a configured band ID, or the stored PremiumShipping value when no band
                // fits. A result of 0 starts the fallback chain.
                var selectedVersandart = GetPrioVersandartByGewichtUndLand(shopSettings, gesamtGewicht, lieferland);

                // Set only when the band lookup yielded 0, so the settings are rewritten only for
                // IDs found by the fallback queries.
                var anpassung = false;
                if (selectedVersandart == 0) {
                    anpassung = true;
                    try {
                        // Strictest fallback: active, own method, MainVersandart 0, priority above
                        // 0, a tracking URL template, and at least one carrier code. The raw
                        // fragments "AND (" and "OR … )" wrap the two carrier-code tests into one
                        // OR group inside the AND chain.
                        tmpShipping = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .Where(Columns.MainVersandart, "0", false)
                            .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                            .WhereRaw("AND", Columns.TrackingUrlTemplate, "is not null", false)
                            .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null", false)
                            .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    // The found row's Id becomes the candidate; a null result leaves it at 0 for
                    // the next step.
                    if (tmpShipping != null) {
                        selectedVersandart = tmpShipping.Id;
                    }
                }
                // Each later step runs only while no ID is found, and drops one more condition
                // each time: the tracking template, then the carrier codes, then MainVersandart,
                // then EigeneVersandart, then Aktiv. The priority test stays in every step.
                if (selectedVersandart == 0) {
                    try {
                        tmpShipping = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .Where(Columns.MainVersandart, "0", false)
                            .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                            .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null", false)
                            .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (tmpShipping != null) {
                        selectedVersandart = tmpShipping.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        tmpShipping = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .Where(Columns.MainVersandart, "0", false)
                            .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (tmpShipping != null) {
                        selectedVersandart = tmpShipping.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        tmpShipping = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (tmpShipping != null) {
                        selectedVersandart = tmpShipping.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        tmpShipping = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (tmpShipping != null) {
                        selectedVersandart = tmpShipping.Id;
                    }
                }
                // Loosest step: any row with priority above 0, whether active or not.
                if (selectedVersandart == 0) {
                    try {
                        tmpShipping = wawi.Select<TVersandart>()
                            .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (tmpShipping != null) {
                        selectedVersandart = tmpShipping.Id;
                    }
                }
                // Writes the fallback ID into PremiumShipping and saves the Core settings for the
                // shop. A later order with no band match then gets this ID straight from the band
                // lookup instead of querying again. If every query came up empty, the ID is still
                // 0, equals the stored value, and nothing is saved.
                if (anpassung && shopSettings.PremiumShipping != selectedVersandart) {
                    shopSettings.PremiumShipping = selectedVersandart;
                    SettingsConnector.SaveSettings(unicorn, "Core", shop, shopSettings, true);
                }
                // Reloads by ID and again requires priority above 0. A band or PremiumShipping ID
                // that points at a row with priority 0, or at no row, yields null here.
                return wawi.Select<TVersandart>()
                    .Where(Columns.ID, selectedVersandart, false)
                    .WhereRaw("AND", Columns.Prioritaet, "> 0", false)
                    .ExecuteFirst();
            } catch (Exception ex) {
                // Any failure, including the settings save or the reload, is logged and returns
                // null.
                Log.Warning(ex);
                return default(TVersandart);
            }
        }

        /// <summary>
        /// Chooses the band set for the country: DE, AT (the Au settings), CH, other EU members,
        /// and every remaining country via the Wo settings. Bands are tried from 1 to 5, and the
        /// first with an ID above 0 and a limit at least the weight wins. For example, limits 2, 5,
        /// 10 with IDs 7, 8, 9 give 8 for weight 4, and fall through to PremiumShipping for weight
        /// 12. A band with a larger limit shadows the bands after it.
        /// </summary>
        private static long GetPrioVersandartByGewichtUndLand(Common.Settings.ShopSettings shopSettings, double gesamtGewicht, Land lieferland) {
            var gewicht1UpTo = 0d;
            var gewicht2UpTo = 0d;
            var gewicht3UpTo = 0d;
            var gewicht4UpTo = 0d;
            var gewicht5UpTo = 0d;
            var versandart1 = 0L;
            var versandart2 = 0L;
            var versandart3 = 0L;
            var versandart4 = 0L;
            var versandart5 = 0L;

            // Countries are matched by ISO2 code; the Eu flag decides between the last two sets.
            if (lieferland.Iso2.Equals(Land.DE.Iso2)) {
                gewicht1UpTo = shopSettings.PremiumShippingDe1UpTo;
                gewicht2UpTo = shopSettings.PremiumShippingDe2UpTo;
                gewicht3UpTo = shopSettings.PremiumShippingDe3UpTo;
                gewicht4UpTo = shopSettings.PremiumShippingDe4UpTo;
                gewicht5UpTo = shopSettings.PremiumShippingDe5UpTo;
                versandart1 = shopSettings.PremiumShippingDe1;
                versandart2 = shopSettings.PremiumShippingDe2;
                versandart3 = shopSettings.PremiumShippingDe3;
                versandart4 = shopSettings.PremiumShippingDe4;
                versandart5 = shopSettings.PremiumShippingDe5;
            } else if (lieferland.Iso2.Equals(Land.AT.Iso2)) {
                gewicht1UpTo = shopSettings.PremiumShippingAu1UpTo;
                gewicht2UpTo = shopSettings.PremiumShippingAu2UpTo;
                gewicht3UpTo = shopSettings.PremiumShippingAu3UpTo;
                gewicht4UpTo = shopSettings.PremiumShippingAu4UpTo;
                gewicht5UpTo = shopSettings.PremiumShippingAu5UpTo;
                versandart1 = shopSettings.PremiumShippingAu1;
                versandart2 = shopSettings.PremiumShippingAu2;
                versandart3 = shopSettings.PremiumShippingAu3;
                versandart4 = shopSettings.PremiumShippingAu4;
                versandart5 = shopSettings.PremiumShippingAu5;
            } else if (lieferland.Iso2.Equals(Land.CH.Iso2)) {
                gewicht1UpTo = shopSettings.PremiumShippingCh1UpTo;
                gewicht2UpTo = shopSettings.PremiumShippingCh2UpTo;
                gewicht3UpTo = shopSettings.PremiumShippingCh3UpTo;
                gewicht4UpTo = shopSettings.PremiumShippingCh4UpTo;
                gewicht5UpTo = shopSettings.PremiumShippingCh5UpTo;
                versandart1 = shopSettings.PremiumShippingCh1;
                versandart2 = shopSettings.PremiumShippingCh2;
                versandart3 = shopSettings.PremiumShippingCh3;
                versandart4 = shopSettings.PremiumShippingCh4;
                versandart5 = shopSettings.PremiumShippingCh5;
            } else if (lieferland.Eu) {
                gewicht1UpTo = shopSettings.PremiumShippingEu1UpTo;
                gewicht2UpTo = shopSettings.PremiumShippingEu2UpTo;
                gewicht3UpTo = shopSettings.PremiumShippingEu3UpTo;
                gewicht4UpTo = shopSettings.PremiumShippingEu4UpTo;
                gewicht5UpTo = shopSettings.PremiumShippingEu5UpTo;
                versandart1 = shopSettings.PremiumShippingEu1;
                versandart2 = shopSettings.PremiumShippingEu2;
                versandart3 = shopSettings.PremiumShippingEu3;
                versandart4 = shopSettings.PremiumShippingEu4;
                versandart5 = shopSettings.PremiumShippingEu5;
            } else if (!lieferland.Eu) {
                gewicht1UpTo = shopSettings.PremiumShippingWo1UpTo;
                gewicht2UpTo = shopSettings.PremiumShippingWo2UpTo;
                gewicht3UpTo = shopSettings.PremiumShippingWo3UpTo;
                gewicht4UpTo = shopSettings.PremiumShippingWo4UpTo;
                gewicht5UpTo = shopSettings.PremiumShippingWo5UpTo;
                versandart1 = shopSettings.PremiumShippingWo1;
                versandart2 = shopSettings.PremiumShippingWo2;
                versandart3 = shopSettings.PremiumShippingWo3;
                versandart4 = shopSettings.PremiumShippingWo4;
                versandart5 = shopSettings.PremiumShippingWo5;
            }

            // A band with no ID configured (0) is skipped even when its limit fits, so the next
            // band gets its chance.
            if (gesamtGewicht <= gewicht1UpTo && versandart1 > 0) {
                return versandart1;
            }
            if (gesamtGewicht <= gewicht2UpTo && versandart2 > 0) {
                return versandart2;
            }
            if (gesamtGewicht <= gewicht3UpTo && versandart3 > 0) {
                return versandart3;
            } 
            if (gesamtGewicht <= gewicht4UpTo && versandart4 > 0) {
                return versandart4;
            }
            if (gesamtGewicht <= gewicht5UpTo && versandart5 > 0) {
                return versandart5;
            }

            return shopSettings.PremiumShipping;
        }

        /// <summary>
        /// Entry point for choosing an order's shipping method; it returns the reloaded row or
        /// null. Priority orders try GetPrioShipping first, and a null result or an exception there
        /// drops through to the normal path. The normal path measures the order by shipping cost or
        /// by weight and picks a band ID. When that ID is 0 it queries the database in fallback
        /// steps and may store the result as DefaultShipping. None of these queries, nor the final
        /// reload, test Prioritaet.
        /// </summary>
        public static TVersandart GetDefaultShipping(DatabaseConnector wawi, Bestellung bestellung, ShopSettings shopSettings,
            DatabaseConnector unicorn, UShop shop)
        {
            TVersandart versandart = default(TVersandart);
            
            try {
                // Priovarsand
                if (bestellung.Priorität > 0) {
                    try {
                        versandart = GetPrioShipping(wawi, bestellung, shopSettings, unicorn, shop);
                        if (versandart != null) {
                            return versandart;
                        }
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                }

                decimal kosten = default(decimal);
                double gesamtGewicht = 0;
                // In cost mode the weight stays 0, and in weight mode the cost stays 0. The band
                // lookup reads the same setting to decide which of the two it compares.
                if (shopSettings.UseKostenInsteadOfWeightForShipping) {
                    kosten = bestellung.Versandkosten;
                } else {
                    try {
                        // Same weight sum as in GetPrioShipping; a failure is logged and leaves
                        // the weight at 0.
                        gesamtGewicht = bestellung.Artikel.Sum(x => (float)x.Menge * (x.VersandGewicht > 0 ? x.VersandGewicht : x.ArtikelGewicht));
                    }
                    catch (Exception ex) {
                        Log.Warning(ex);
                    }
                }
                
                var lieferland = Land.DE;
                try {
                    // Same country rule as in GetPrioShipping: delivery address, then customer
                    // address, then DE.
                    lieferland = bestellung.Lieferanschrift?.Adresse?.Land ?? bestellung.Kunde.Adresse?.Land ?? lieferland;
                }
                catch (Exception ex) {
                    Log.Warning(ex);
                }

                // Orders fulfilled by the marketplace use their own band set, whatever the
                // delivery country.
                var selectedVersandart = GetDefaultVersandartByGewichtUndLand(shopSettings, gesamtGewicht, lieferland, kosten, 
                    bestellung.IsFulFillmentByMarketplace);

                var anpassung = false;
                // This fallback chain mirrors the priority one without the priority test. The
                // first query demands an active own method with MainVersandart 0, a tracking
                // template and a carrier code. Each later step drops, in turn, the tracking
                // template, the carrier codes, MainVersandart, EigeneVersandart and Aktiv.
                if (selectedVersandart == 0) {
                    anpassung = true;
                    try {
                        versandart = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .Where(Columns.MainVersandart, "0", false)
                            .WhereRaw("AND", Columns.TrackingUrlTemplate, "is not null", false)
                            .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null", false)
                            .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (versandart != null) {
                        selectedVersandart = versandart.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        versandart = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .Where(Columns.MainVersandart, "0", false)
                            .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null", false)
                            .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (versandart != null) {
                        selectedVersandart = versandart.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        versandart = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .Where(Columns.MainVersandart, "0", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (versandart != null) {
                        selectedVersandart = versandart.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        versandart = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .Where(Columns.EigeneVersandart, "1", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (versandart != null) {
                        selectedVersandart = versandart.Id;
                    }
                }
                if (selectedVersandart == 0) {
                    try {
                        versandart = wawi.Select<TVersandart>()
                            .Where(Columns.Aktiv, "Y", false)
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (versandart != null) {
                        selectedVersandart = versandart.Id;
                    }
                }
                // Last resort: the first row returned with no filter at all.
                if (selectedVersandart == 0) {
                    try {
                        versandart = wawi.Select<TVersandart>()
                            .ExecuteFirst();
                    } catch (Exception ex) {
                        Log.Warning(ex);
                    }
                    if (versandart != null) {
                        selectedVersandart = versandart.Id;
                    }
                }
                // Persists the fallback ID as DefaultShipping in the shop's Core settings, but
                // only when it differs from the stored value. Later orders without a band match
                // then reuse it directly.
                if (anpassung && shopSettings.DefaultShipping != selectedVersandart) {
                    shopSettings.DefaultShipping = selectedVersandart;
                    SettingsConnector.SaveSettings(unicorn, "Core", shop, shopSettings, true);
                }
                // Reloads by ID even when a fallback query already returned the row, so a band or
                // settings ID whose row no longer exists gives null.
                return wawi.Select<TVersandart>()
                    .Where(Columns.ID, selectedVersandart, false)
                    .ExecuteFirst();
            } catch (Exception ex) {
                // Any uncaught failure, such as a null settings object or a failed save, is logged
                // and yields null.
                Log.Warning(ex);
                return default(TVersandart);
            }
        }

        /// <summary>
        /// Same band scheme as the priority lookup, with a marketplace-fulfilment set checked
        /// before any country and an optional cost mode. In cost mode the limits are converted to
        /// decimal and compared with the order's shipping cost instead of its weight. For example,
        /// cost 4.90 against limits 5 and 10 picks band 1's ID if one is set. Returns
        /// DefaultShipping when no band matches.
        /// </summary>
        private static long GetDefaultVersandartByGewichtUndLand(Common.Settings.ShopSettings shopSettings, double gesamtGewicht,
            Land lieferland, decimal versandkosten, bool isFulFillmentByMarketplace)
        {
            var gewicht1UpTo = 0d;
            var gewicht2UpTo = 0d;
            var gewicht3UpTo = 0d;
            var gewicht4UpTo = 0d;
            var gewicht5UpTo = 0d;
            var versandart1 = 0L;
            var versandart2 = 0L;
            var versandart3 = 0L;
            var versandart4 = 0L;
            var versandart5 = 0L;

            if (isFulFillmentByMarketplace) {
                gewicht1UpTo = shopSettings.DefaultShippingFul1UpTo;
                gewicht2UpTo = shopSettings.DefaultShippingFul2UpTo;
                gewicht3UpTo = shopSettings.DefaultShippingFul3UpTo;
                gewicht4UpTo = shopSettings.DefaultShippingFul4UpTo;
                gewicht5UpTo = shopSettings.DefaultShippingFul5UpTo;
                versandart1 = shopSettings.DefaultShippingFul1;
                versandart2 = shopSettings.DefaultShippingFul2;
                versandart3 = shopSettings.DefaultShippingFul3;
                versandart4 = shopSettings.DefaultShippingFul4;
                versandart5 = shopSettings.DefaultShippingFul5;
            } else if (lieferland.Iso2.Equals(Land.DE.Iso2)) {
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
            } else if (lieferland.Iso2.Equals(Land.AT.Iso2)) {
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
            } else if (lieferland.Iso2.Equals(Land.CH.Iso2)) {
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
            } else if (lieferland.Eu) {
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
            } else if (!lieferland.Eu) {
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
            // This reads the same setting the caller used to fill either the cost or the weight,
            // so the value compared here is always the one that was filled in.
            if (shopSettings.UseKostenInsteadOfWeightForShipping) {
                if (versandart1 > 0 && versandkosten <= (decimal)gewicht1UpTo) {
                    return versandart1;
                }
                if (versandart2 > 0 && versandkosten <= (decimal)gewicht2UpTo) {
                    return versandart2;
                }
                if (versandart3 > 0 && versandkosten <= (decimal)gewicht3UpTo) {
                    return versandart3;
                }
                if (versandart4 > 0 && versandkosten <= (decimal)gewicht4UpTo) {
                    return versandart4;
                }
                if (versandart5 > 0 && versandkosten <= (decimal)gewicht5UpTo) {
                    return versandart5;
                }
            } else {
                if (versandart1 > 0 && gesamtGewicht <= gewicht1UpTo) {
                    return versandart1;
                }
                if (versandart2 > 0 && gesamtGewicht <= gewicht2UpTo) {
                    return versandart2;
                }
                if (versandart3 > 0 && gesamtGewicht <= gewicht3UpTo) {
                    return versandart3;
                }
                if (versandart4 > 0 && gesamtGewicht <= gewicht4UpTo) {
                    return versandart4;
                }
                if (versandart5 > 0 && gesamtGewicht <= gewicht5UpTo) {
                    return versandart5;
                }
            }
            return shopSettings.DefaultShipping;
        }

        /// <summary>
        /// Resolves the carrier for this row by trying, in turn, the Amazon carrier code, the eBay
        /// carrier code, the shipping service provider type, the tracking URL template and the
        /// name. The first hit is cached in _logistiker. A cached carrier is reused only if its
        /// Name has content, and a null result is not cached, so later calls repeat the lookups.
        /// </summary>
        public ILogistiker GetLogistiker(UShop uShop) {
            if (_logistiker != null && _logistiker.Name.HasContent()) {
                return _logistiker;
            }
            // The ?? operator moves on to the eBay code only when the lookup by the Amazon code
            // returns null.
            var logistiker = LogistikerUtils.GetLogistiker(uShop, AmazonCarrierCode) ?? LogistikerUtils.GetLogistiker(uShop, EbayCarrierCode);
            if (logistiker != null) {
                _logistiker = logistiker;
                return _logistiker;
            }
            // The provider type is consulted only when it is set and positive, and it goes through
            // TShippingServiceProvider.GetLogistiker.
            if (ShippingServiceProviderType != null && ShippingServiceProviderType > 0) {
                logistiker = TShippingServiceProvider.GetLogistiker(ShippingServiceProviderType);
            }
            if (logistiker != null) {
                _logistiker = logistiker;
                return _logistiker;
            }
            // Final attempts use the tracking URL template and then the row's name as lookup keys;
            // if both fail, the method returns null and leaves the cache untouched.
            logistiker = LogistikerUtils.GetLogistiker(uShop, TrackingUrlTemplate) ?? LogistikerUtils.GetLogistiker(uShop, Name);

            if (logistiker == null) {
                return null;
            }
            _logistiker = logistiker;
            return _logistiker;
        }

        /// <summary>
        /// Maps a numeric provider code to a new carrier instance on every call. Codes 0 and 1 give
        /// the DHL class, 2 gives DPD, 3 gives Hermes and 4 gives DeutschePost; null, negative and
        /// any other value give null.
        /// </summary>
        public static ILogistiker GetLogistiker(int? versanddienstleister) {
            if (versanddienstleister == null || versanddienstleister < 0) {
                return null;
            }
            switch (versanddienstleister) {
                case 0:
                case 1:
                    return new DHL();
                case 2:
                    return new DPD();
                case 3:
                    return new Hermes();
                case 4:
                    return new DeutschePost();
            }

            return null;
        }
    }
}
