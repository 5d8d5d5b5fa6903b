/*
 * Maps rows of the tVersand shipment table to a typed record and turns them into VersandInfo
 * objects that carry the carrier name, the tracking URL and return tracking data. The static
 * queries select rows by id, by delivery note, by whether a tracking code is present, or by recent
 * creation. GetNonTrackingIdBestellVersandInfos goes through every shipment that has no tracking
 * code and groups the results per delivery note and per order. It does this in two dictionaries
 * that it shares with GetLieferscheinVersandInfo and GetBestellVersandInfo, and it skips shipments
 * that UVersand.Contains already reports. The four-argument ToVersandInfo first calls the
 * one-argument overload, then resolves the carrier through a chain of fallbacks, and CreateUrl
 * fills the URL placeholders. Return tracking codes are read, written and cleared with hand-built
 * SQL statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Common;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Row type for tVersand. The Columns enum passed to the base constructor supplies the integer
    /// indices that RegisterColumns binds to database column names, and that every property uses to
    /// read and write its value.
    /// </summary>
    [Serializable]
    public sealed class TVersand : WawiTable
    {
        #region columns

        /// <summary>
        /// Each member is cast to int and used as a column index in GetValue, in the indexer and in
        /// Where clauses. A new member needs a matching RegisterColumn call, or its index has no
        /// column name.
        /// </summary>
        private enum Columns
        {ID, Lieferschein, Benutzer, Logistik, IdentCode, Erstellt, Hinweis, Gewicht, VersandArt, Logistiker, FulfillmentCenter, Ankunftszeit, VerpackZeitSek, Versendet, Status, ShipmentId, Reference, ShipmentOrderId, EnclosedReturnIdentCode, ViaAmazonMWS, KartonAuftragPos, ReturnVersandart }

        #endregion

        #region constructors

        /// <summary>
        /// Passes the enum type to the base class so that the column indices are known before
        /// RegisterColumns runs.
        /// </summary>
        public TVersand() : base(typeof(Columns))
        {
        }

        #endregion

        #region Wawi specific

        public override string TableName
        {
            get
            {
                // GetRetourenTrackingId and SetRetourenTrackingId build their SQL from this name,
                // but DeleteRetourenTrackingIdByLieferscheinId writes tVersand literally, so a
                // rename has to be made in both places.
                return "tVersand";
            }
        }

        #endregion

        #region WawiTable

        /// <summary>
        /// Binds each enum index to its column name. The pairs must stay aligned, because a swapped
        /// name would make a property read and write the wrong column.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kVersand");
            RegisterColumn((int)Columns.Lieferschein, "kLieferschein");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Logistik, "kLogistik");
            RegisterColumn((int)Columns.IdentCode, "cIdentCode");
            RegisterColumn((int)Columns.Erstellt, "dErstellt");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.Gewicht, "fGewicht");
            RegisterColumn((int)Columns.VersandArt, "kVersandArt");
            RegisterColumn((int)Columns.Logistiker, "cLogistiker");
            RegisterColumn((int)Columns.FulfillmentCenter, "cFulfillmentCenter");
            RegisterColumn((int)Columns.Ankunftszeit, "dAnkunftszeit");
            RegisterColumn((int)Columns.VerpackZeitSek, "nVerpackZeitSek");
            RegisterColumn((int)Columns.Versendet, "dVersendet");
            RegisterColumn((int)Columns.Status, "nStatus");
            RegisterColumn((int)Columns.ShipmentId, "cShipmentId");
            RegisterColumn((int)Columns.Reference, "cReference");
            RegisterColumn((int)Columns.ShipmentOrderId, "cShipmentOrderId");
            RegisterColumn((int)Columns.EnclosedReturnIdentCode, "cEnclosedReturnIdentCode");
            RegisterColumn((int)Columns.ViaAmazonMWS, "nViaAmazonMWS");
            RegisterColumn((int)Columns.KartonAuftragPos, "kKartonAuftragPos");
            RegisterColumn((int)Columns.ReturnVersandart, "kReturnVersandart");
        }

        #endregion

        #region column property

        /// <summary>
        ///     Die Lieferschein Id dieses Versands
        /// </summary>
        public int Lieferschein
        {
            // Integer, decimal and nullable-int columns are read through GetValue, while string
            // and DateTime? columns are cast straight from the indexer.
            get { return GetValue<int>((int)Columns.Lieferschein); }

            set { this[(int)Columns.Lieferschein] = value; }
        }

        public int Benutzer
        {
            get { return GetValue<int>((int)Columns.Benutzer); }

            set { this[(int)Columns.Benutzer] = value; }
        }

        public int Logistik
        {
            get { return GetValue<int>((int)Columns.Logistik); }

            set { this[(int)Columns.Logistik] = value; }
        }

        public string IdentCode
        {
            get
            {
                // Strips carriage returns and line feeds and turns a null column into an empty
                // string, so callers always get a string. For example, a stored "123\r\n" is
                // returned as "123".
                return ((String)this[(int)Columns.IdentCode])?.Replace("\r",
                    string.Empty).Replace("\n", string.Empty) ?? string.Empty;
            }

            set { this[(int)Columns.IdentCode] = value; }
        }

        public DateTime? Erstellt
        {
            get { return (DateTime?)this[(int)Columns.Erstellt]; }

            set { this[(int)Columns.Erstellt] = value; }
        }

        /// <summary>
        ///     Der erstellte Hinweis auf die Auftragsnummer welche auf den Lieferschein geschrieben wird
        /// </summary>
        public string Hinweis
        {
            get { return (String)this[(int)Columns.Hinweis]; }

            set { this[(int)Columns.Hinweis] = value; }
        }

        public decimal Gewicht
        {
            get { return GetValue<decimal>((int)Columns.Gewicht); }

            set { this[(int)Columns.Gewicht] = value; }
        }

        public int VersandArt
        {
            get { return GetValue<int>((int)Columns.VersandArt); }

            set { this[(int)Columns.VersandArt] = value; }
        }

        public string Logistiker
        {
            get { return (String)this[(int)Columns.Logistiker]; }

            set { this[(int)Columns.Logistiker] = value; }
        }

        public string FulfillmentCenter
        {
            get { return (String)this[(int)Columns.FulfillmentCenter]; }

            set { this[(int)Columns.FulfillmentCenter] = value; }
        }

        public DateTime? Ankunftszeit
        {
            get { return (DateTime?)this[(int)Columns.Ankunftszeit]; }

            set { this[(int)Columns.Ankunftszeit] = value; }
        }

        public int VerpackZeitSek
        {
            get { return GetValue<int>((int)Columns.VerpackZeitSek); }

            set { this[(int)Columns.VerpackZeitSek] = value; }
        }

        /// <summary>
        ///     Das Datum welches in der Wawi gesetzt war, wann auch immer das gesetzt wurde
        /// </summary>
        public DateTime? Versendet
        {
            get { return (DateTime?)this[(int)Columns.Versendet]; }

            set { this[(int)Columns.Versendet] = value; }
        }

        /// <summary>
        ///     0 offen, 1 im Versand, 2 versendet
        /// </summary>
        public int Status
        {
            get { return GetValue<int>((int)Columns.Status); }

            set { this[(int)Columns.Status] = value; }
        }

        public string ShipmentId
        {
            // Removes carriage returns and line feeds from the stored value. There is no
            // null-conditional operator here, unlike in IdentCode.
            get { return ((String)this[(int)Columns.ShipmentId]).Replace("\r", string.Empty).Replace("\n", string.Empty); }

            set { this[(int)Columns.ShipmentId] = value; }
        }

        public string Reference
        {
            get { return ((String)this[(int)Columns.Reference]).Replace("\r", string.Empty).Replace("\n", string.Empty); }

            set { this[(int)Columns.Reference] = value; }
        }

        public string ShipmentOrderId
        {
            get { return ((String)this[(int)Columns.ShipmentOrderId]).Replace("\r", string.Empty).Replace("\n", string.Empty); }

            set { this[(int)Columns.ShipmentOrderId] = value; }
        }

        public string EnclosedReturnIdentCode
        {
            // Handled like IdentCode: line breaks are removed and null becomes an empty string.
            get { return ((String)this[(int)Columns.EnclosedReturnIdentCode])?.Replace("\r",
                                 string.Empty).Replace("\n", string.Empty) ?? string.Empty; }

            set { this[(int)Columns.EnclosedReturnIdentCode] = value; }
        }

        public int ViaAmazonMWS
        {
            get { return GetValue<int>((int)Columns.ViaAmazonMWS); }

            set { this[(int)Columns.ViaAmazonMWS] = value; }
        }

        public int KartonAuftragPos
        {
            get { return GetValue<int>((int)Columns.KartonAuftragPos); }

            set { this[(int)Columns.KartonAuftragPos] = value; }
        }

        public int? ReturnVersandart
        {
            // The value is read through GetValue<int> and then widened to int?, so the getter
            // never yields null, and ToVersandInfo tests it for a value above 0.
            get { return this.GetValue<int>((int)Columns.ReturnVersandart); }

            set { this[(int)Columns.ReturnVersandart] = value; }
        }
        #endregion

        #region creator

        /// <summary>
        /// A non-positive id returns null without querying. When bWithoutCache is set, the select
        /// bypasses the connector's cache, and ExecuteFirst returns the first matching row.
        /// </summary>
        public static TVersand GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            if (id <= 0)
                return null;

            SelectAction<TVersand> sa = wawi.Select<TVersand>().Where(Columns.ID, id, false);
            if (bWithoutCache)
                sa.WithoutCache();
            return sa.ExecuteFirst();
        }

        /// <summary>
        /// Returns null, not an empty list, for a non-positive id. The public GetByLieferschein
        /// overloads turn that null into an empty list.
        /// </summary>
        private static List<TVersand> GetByLieferscheinId(DatabaseConnector wawi, long lieferscheinId,
                                                          bool bWithoutCache)
        {
            if (lieferscheinId <= 0)
                return null;

            SelectAction<TVersand> sa = wawi.Select<TVersand>().Where(Columns.Lieferschein, lieferscheinId, false);
            if(bWithoutCache)
                sa.WithoutCache();              
            return sa.Execute();
        }

        /// <summary>
        /// Selects the shipments of one delivery note that have no tracking code yet. The clause
        /// reads "Lieferschein = id AND (IdentCode = '' OR IdentCode is null)". The parenthesis
        /// opened in the second Where is closed in the WhereRaw text, so the two calls must be
        /// changed together. A non-positive id gives an empty list.
        /// </summary>
        public static List<TVersand> GetNewByLieferscheinId(DatabaseConnector wawi, int lieferscheinId, bool bWithoutCache = false)
        {
            if (lieferscheinId <= 0)
                return new List<TVersand>();

            SelectAction<TVersand> sa = wawi.Select<TVersand>()
                .Where(Columns.Lieferschein, lieferscheinId, false)
                .Where("AND (", Columns.IdentCode, string.Empty, false)
                .WhereRaw(" OR ", Columns.IdentCode, " is null)", false);


            if (bWithoutCache)
                sa.WithoutCache();

            return sa.Execute();
        }

        /// <summary>
        /// The complement of GetNewByLieferscheinId: it selects shipments of the delivery note
        /// whose IdentCode is neither empty nor null. A non-positive id gives an empty list.
        /// </summary>
        public static List<TVersand> GetDoneByLieferscheinId(DatabaseConnector wawi, int lieferscheinId, bool bWithoutCache = false)
        {
            if (lieferscheinId <= 0)
                return new List<TVersand>();

            SelectAction<TVersand> sa = wawi.Select<TVersand>()
                .Where(Columns.Lieferschein, lieferscheinId, false)
                .Where("AND ", Columns.IdentCode, "!=", string.Empty, false)
                .WhereRaw(" AND ", Columns.IdentCode, " is not null", false);


            if (bWithoutCache)
                sa.WithoutCache();

            return sa.Execute();
        }

        /// <summary>
        /// The raw text brings its own WHERE and selects rows with no tracking code, with a
        /// shipping method or logistics id above 0, and created within the window measured against
        /// the server clock. For example, minutes = 15 produces DATEADD(minute, -15, GETDATE()).
        /// The cache is always bypassed, so repeated calls see new rows.
        /// </summary>
        public static List<TVersand> GetOfLastMinutes(DatabaseConnector wawi, int minutes)
        {
            var versandList = wawi.Select<TVersand>().WhereRaw(
                $" WHERE (cIdentCode IS NULL OR cIdentCode = '') AND (kVersandArt > 0 OR kLogistik > 0) AND dErstellt >= DATEADD(minute, -{minutes}, GETDATE())", false).WithoutCache().Execute();

            return versandList;
        }

        /// <summary>
        /// Delegates to GetByLieferscheinId with the note's Id. ToList makes a new list, and a null
        /// result becomes an empty list.
        /// </summary>
        public static List<TVersand> GetByLieferschein(DatabaseConnector wawi, TLieferschein tLieferschein, bool bWithoutCache = false)
        {
            List<TVersand> tVersands = GetByLieferscheinId(wawi, tLieferschein.Id, bWithoutCache);
            return tVersands?.ToList() ?? new List<TVersand>();
        }

        /// <summary>
        /// Same as the overload above but takes the raw id. A non-positive id yields an empty list.
        /// </summary>
        public static List<TVersand> GetByLieferschein(DatabaseConnector wawi, long lieferscheinId, bool bWithoutCache = false)
        {
            List<TVersand> tVersands = GetByLieferscheinId(wawi, lieferscheinId, bWithoutCache);
            return tVersands?.ToList() ?? new List<TVersand>();
        }

        #endregion

        #region BestellVersandInfo
        /// <summary>
        /// Collects every shipment without a tracking code across all delivery notes and builds one
        /// BestellVersandInfo per order. Each order holds its delivery notes, and each note holds
        /// its articles and the VersandInfo objects of its parcels.
        /// </summary>
        public static List<BestellVersandInfo> GetNonTrackingIdBestellVersandInfos(DatabaseConnector wawi,
                                                                                   DatabaseConnector unicorn,
                                                                                   UShop shop,
                                                                                   Land steuerRelevantesLand)
        {
            // Caches keyed by order WawiId and delivery note WawiId. They are passed to the
            // helpers so that each order and each note is loaded only once per call, even when
            // several shipments point to it.
            Dictionary<long, BestellVersandInfo> bestellVersandInfos = new Dictionary<long, BestellVersandInfo>();
            Dictionary<long, LieferscheinVersandInfo> lieferscheinVersandInfos =
                new Dictionary<long, LieferscheinVersandInfo>();
            // Matches shipments whose IdentCode is null or empty.
            foreach (TVersand tVersand in wawi.Select<TVersand>()
                                              .Where("AND (", Columns.IdentCode, "IS NULL", string.Empty, false)
                                              .Where("OR", Columns.IdentCode, "=", string.Empty, string.Empty, false)
                                              .Execute())
            {
                // Resolves the delivery note first. A null result means the note was not found,
                // and the shipment is skipped.
                LieferscheinVersandInfo ldvInfo = GetLieferscheinVersandInfo(wawi, unicorn, shop, tVersand,
                                                                             lieferscheinVersandInfos,
                                                                             steuerRelevantesLand);
                if (ldvInfo == null)
                    continue;

                // Resolves the order through the delivery note. Null means the note has no order
                // id or the order row is missing.
                BestellVersandInfo bstVInfo = GetBestellVersandInfo(wawi, bestellVersandInfos, tVersand);
                if (bstVInfo == null)
                    continue;

                // This default postal code is used only when neither the delivery address nor the
                // customer address exists. It ends up in the #PLZ# placeholder of the tracking
                // URL.
                string plz = "99999";
                // The delivery address takes precedence, and the customer's own address is the
                // fallback.
                Anschrift anschrift = bstVInfo.Bestellung.Lieferanschrift ?? bstVInfo.Bestellung.Kunde;
                Adresse adresse = anschrift?.Adresse;
                if (adresse != null)
                {
                    plz = adresse.PLZ;
                }

                VersandInfo versandInfo = tVersand.ToVersandInfo(wawi, plz, bstVInfo.Bestellung.WawiId, shop);

                // Shipments that UVersand.Contains reports for this shop and order are skipped, so
                // only unrecorded parcels are added.
                if (UVersand.Contains(unicorn, shop, bstVInfo.Bestellung, versandInfo))
                    continue;

                // A delivery note's info collects one VersandInfo per parcel.
                ldvInfo.VersandInfos.Add(versandInfo);
                // A delivery note with several parcels is added to the order's list only once.
                if (!bstVInfo.LieferscheinVersandInfos.Contains(ldvInfo))
                    bstVInfo.LieferscheinVersandInfos.Add(ldvInfo);
            }

            // Orders are cached in GetBestellVersandInfo before the Contains check runs. An order
            // whose shipments were all skipped is therefore still returned, with an empty delivery
            // note list.
            return bestellVersandInfos.Values.ToList();
        }

        /// <summary>
        /// Returns the cached info for the shipment's delivery note. Otherwise it loads the note,
        /// caches it, and fills its article list. The articles are built only on that first load,
        /// so later shipments of the same note reuse the list unchanged.
        /// </summary>
        private static LieferscheinVersandInfo GetLieferscheinVersandInfo(DatabaseConnector wawi,
                                                                          DatabaseConnector unicorn,
                                                                          UShop shop,
                                                                          TVersand tVersand,
                                                                          Dictionary<long, LieferscheinVersandInfo> lieferscheinVersandInfos,
                                                                          Land steuerRelevantesLand)
        {
            // The lookup key is tVersand.Lieferschein, but the store key is ldvInfo.WawiId. These
            // must be the same value, or every shipment reloads the note and adds its articles
            // again.
            LieferscheinVersandInfo ldvInfo = lieferscheinVersandInfos.Get(tVersand.Lieferschein);
            if (ldvInfo == null)
            {
                TLieferschein tLieferschein = TLieferschein.GetById(wawi, tVersand.Lieferschein, false);
                if (tLieferschein != null)
                {
                    // Prüfen ob bereits ein Objekt für diese Ldv vorhanden ist
                    ldvInfo = tLieferschein.ToLieferscheinVersandInfo();
                    lieferscheinVersandInfos[ldvInfo.WawiId] = ldvInfo;
                }
                else
                {
                    // Nothing is cached on failure, so the next shipment of the same note tries
                    // the load again.
                    Log.Error(new ArgumentNullException("TLieferschein"));
                    return null;
                }
            }
            else
                return ldvInfo;

            // The shop settings are loaded once per delivery note and are needed only for the
            // own-company fallback warehouse below.
            ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, shop);

            // The items are added only when the delivery note is first loaded.
            foreach (TLieferscheinPos tLieferscheinPos in TLieferscheinPos.GetByLieferscheinId(wawi, tVersand.Lieferschein, false))
            {
                // Positions for which no article id is returned are left out of the article list.
                int? artikelId = TAuftragPosition.GetArtikelIdByIdWithoutVersandGutscheinAndSoOn(wawi, tLieferscheinPos.BestellPos, false);
                if (!artikelId.HasValue)
                    continue;

                TArtikel tArtikel = TArtikel.GetById(wawi, artikelId.Value, false);
                if (tArtikel == null)
                    continue;

                // KitGroup = 1 --> Kit ohne Einzelpreis
                Draderel.Common.Artikel artikel = tArtikel.CreateMinimumArtikel(wawi, unicorn, shop, new List<Sprache> { Sprache.Deutsch }, new HashSet<Features>(), 1, steuerRelevantesLand, false);
                // The cast to long drops any fractional part of the quantity; for example, 2.5
                // becomes 2.
                artikel.Menge = (decimal)(long)tLieferscheinPos.Anzahl;
                // Lagerbestände
                try
                {
                    // The outer try covers loading the position details. If that fails, the
                    // article is still added, but without warehouse quantities.
                    foreach (VLieferscheinPosDetail vLieferscheinPosDetail in VLieferscheinPosDetail.GetByLieferscheinPos(wawi, tLieferscheinPos.Id))
                    {
                        // A failure on one detail is logged and skipped, and the other details of
                        // the position are still processed.
                        try
                        {
                            TWarenLager tWarenLager = TWarenLager.GetById(wawi, vLieferscheinPosDetail.Warenlager);
                            WarenLager lager;
                            if (tWarenLager != null)
                            {
                                // A known warehouse is converted with the shop's context.
                                lager = tWarenLager.Convert(shop);
                            }
                            else
                            {
                                // The warehouse row is missing, so a placeholder "unbekannt" with
                                // WawiId 0 is built. It takes its country and contact data from
                                // the company found through the shop's JtlAccess setting, or falls
                                // back to DE with no contact data when no company is found or the
                                // lookup throws.
                                try
                                {
                                    // Eigene Firma benutzen
                                    TFirma tFirma = TFirma.GetFromJtlAccess(wawi, shopSettings.JtlAccess);
                                    if (tFirma != null)
                                    {
                                        lager = new WarenLager { Name = "unbekannt", WawiId = 0, Land = Land.GetLandFromIso(tFirma.LandISO), AnsprechpartnerEMail = tFirma.EMail, AnsprechpartnerFax = tFirma.Fax, AnsprechpartnerNachname = tFirma.Name, AnsprechpartnerTelefon = tFirma.Tel, Ort = tFirma.Ort, Plz = tFirma.PLZ };
                                    }
                                    else
                                    {
                                        lager = new WarenLager { Name = "unbekannt", WawiId = 0, Land = Land.DE };
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex);
                                    lager = new WarenLager { Name = "unbekannt", WawiId = 0, Land = Land.DE };
                                }
                            }
                            if (lager != null)
                            {
                                // Quantities are summed per warehouse key. For example, details of
                                // 2 and 3 units for equal WarenLager keys give 5.
                                if (artikel.WarenLaeger.ContainsKey(lager))
                                {
                                    artikel.WarenLaeger[lager] += vLieferscheinPosDetail.Anzahl;
                                }
                                else
                                {
                                    artikel.WarenLaeger.Add(lager, vLieferscheinPosDetail.Anzahl);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, shop);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop);
                }
                // The article is added whether or not its warehouse data could be loaded.
                ldvInfo.Artikel.Add(artikel);
            }

            return ldvInfo;
        }

        /// <summary>
        /// Finds the order id through the delivery note, returns the cached info if there is one,
        /// and otherwise loads the order, converts it to a Bestellung and caches it. The cache is
        /// read with kBestellung and written with bstvInfo.WawiId, so the two must agree.
        /// </summary>
        private static BestellVersandInfo GetBestellVersandInfo(DatabaseConnector wawi, Dictionary<long, BestellVersandInfo> bestellVersandInfos,
                                                                TVersand tVersand)
        {
            int? kBestellung = TLieferschein.GetBestellungIdIdById(wawi, tVersand.Lieferschein);
            if (!kBestellung.HasValue) return null;

            BestellVersandInfo bstvInfo = bestellVersandInfos.Get(kBestellung.Value);
            if (bstvInfo != null) return bstvInfo;

            TAuftrag tAuftrag = TAuftrag.GetById(wawi, kBestellung.Value, false);
            if (tAuftrag == null) return null;

            bstvInfo = new BestellVersandInfo(tAuftrag.ToBestellung(wawi));
            bestellVersandInfos[bstvInfo.WawiId] = bstvInfo;
            return bstvInfo;
        }

        /// <summary>
        /// Copies the row's basic fields into a new VersandInfo. A tracking code equal to "NO
        /// TRACKING ID", compared case-insensitively through ToUpper, becomes an empty string, so
        /// "no tracking id" yields "", while any other code is passed through.
        /// </summary>
        public VersandInfo ToVersandInfo(DatabaseConnector wawi)
        {
            VersandInfo versandInfo = new VersandInfo { WawiId = Id, TrackingNummer = TextUtils.HasContent(this.IdentCode, false) && this.IdentCode.ToUpper().Equals("NO TRACKING ID") ? string.Empty : this.IdentCode, Gewicht = Gewicht, Versanddatum = Versendet, Hinweis = Hinweis, Erstelldatum = Erstellt };

            try
            {
                // The return tracking code gets the same placeholder treatment as the outbound
                // code.
                versandInfo.RetourenTrackingNummer = EnclosedReturnIdentCode != null && TextUtils.HasContent(EnclosedReturnIdentCode, false) && EnclosedReturnIdentCode.ToUpper().Equals("NO TRACKING ID") ? string.Empty : EnclosedReturnIdentCode;

                // The return carrier is looked up only when a return shipping method is set. The
                // sources are the Amazon carrier code, then the eBay carrier code, then the
                // method's name.
                if (ReturnVersandart != null && ReturnVersandart.Value > 0)
                {
                    TVersandart tVersandart = wawi.Select<TVersandart>().Where(TVersandart.Columns.ID, ReturnVersandart, false).ExecuteFirst();

                    if (tVersandart != null)
                    {
                        // vd starts as null, so the first source is always tried. A result of
                        // Other or FromEbay is reset to null, so that the next source gets its
                        // turn.
                        VersandDienstleister? vd = null;
                        if (!vd.HasValue && tVersandart.AmazonCarrierCode.HasContent())
                        {
                            vd = VersandInfo.GetVersanddienstleisterFromString(tVersandart.AmazonCarrierCode);
                            if (vd == VersandDienstleister.Other || vd == VersandDienstleister.FromEbay)
                                vd = null;
                        }
                        if (!vd.HasValue && tVersandart.EbayCarrierCode.HasContent())
                        {
                            vd = VersandInfo.GetVersanddienstleisterFromString(tVersandart.EbayCarrierCode);
                            if (vd == VersandDienstleister.Other || vd == VersandDienstleister.FromEbay)
                                vd = null;
                        }
                        if (!vd.HasValue && tVersandart.Name.HasContent())
                        {
                            vd = VersandInfo.GetVersanddienstleisterFromString(tVersandart.Name);
                            if (vd == VersandDienstleister.Other || vd == VersandDienstleister.FromEbay)
                                vd = null;
                        }
                        if (vd.HasValue && vd != VersandDienstleister.Other && vd != VersandDienstleister.FromEbay)
                        {
                            versandInfo.RetourVersanddienstleiter = vd;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged, and the object is still returned with whatever fields
                // were set before the failure.
                Log.Warning(ex);
            }
            try
            {
                // When the property gave no return code, the column is read again straight from
                // the database by row id.
                if (versandInfo.RetourenTrackingNummer.IsNullOrEmpty())
                {
                    versandInfo.RetourenTrackingNummer = GetRetourenTrackingId(wawi, this);
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"TVersand.ToVersandInfo()\r\n{ex.Message.WithFallbackNoExcMsg()}");
            }
            return versandInfo;
        }

        /// <summary>
        /// Extends the base VersandInfo with the carrier name and the tracking URL. It tries the
        /// logistics entry referenced by Logistik, then the free-text Logistiker column, and then
        /// the shipping method record. Each later step mostly runs only while the carrier name is
        /// still empty.
        /// </summary>
        public VersandInfo ToVersandInfo(DatabaseConnector wawi, string plz, long bestellId, UShop shop)
        {
            VersandInfo versandInfo = ToVersandInfo(wawi);

            // Logistiker & Tracking-Url bestimmen
            try
            {
                // Item1 is the logistics name and Item2 its URL template. A null tuple sends
                // control to the free-text Logistiker branch.
                Tuple<string, string> nameUrlById = TLogistik.GetNameUrlById(wawi, Logistik);
                if (nameUrlById != null)
                {
                    string name = nameUrlById.Item1;
                    string trackingUrl = nameUrlById.Item2;
                    // Wenn die TrackingUrl leer ist, dann alle Logistiker durchsuchen und den richtigen herausfinden
                    versandInfo.VersanddienstleisterOriginalWawi = name;
                    versandInfo.Versanddienstleister = name;
                    // An empty template is replaced by the one configured for a shop logistiker
                    // with the same name.
                    if (trackingUrl.IsNullOrEmpty())
                    {
                        ILogistiker tmp = LogistikerUtils.GetLogistiker(shop, name);
                        if (tmp != null)
                        {
                            trackingUrl = tmp.TrackingUrl;
                        }
                    }
                    // If the URL is still empty, the name is mapped to a known carrier, and a
                    // result other than Other supplies its URL with fallback.
                    if (trackingUrl.IsNullOrEmpty())
                    {
                        // unbekannte Logistiker versuchen abzufangen - fallbacklogistiker kommt mit url zurück
                        VersandInfo tmpVersandInfo = new VersandInfo { Versanddienstleister = name };
                        if (tmpVersandInfo.TryMapVersandDienstleister() != VersandDienstleister.Other)
                        {
                            trackingUrl = tmpVersandInfo.TrackingUrlWithFallback;
                        }
                    }
                    versandInfo.TrackingUrl = CreateUrl(trackingUrl, IdentCode, plz, Erstellt);
                }
                else if (TextUtils.HasContent(Logistiker, false))
                {
                    // A shop-configured logistiker that matches the free text provides both the
                    // name and the URL.
                    ILogistiker tmp = LogistikerUtils.GetLogistiker(shop, Logistiker);
                    if (tmp != null)
                    {
                        versandInfo.VersanddienstleisterOriginalWawi = tmp.Name;
                        versandInfo.Versanddienstleister = tmp.Name;
                        versandInfo.TrackingUrl = CreateUrl(tmp.TrackingUrl, IdentCode, plz, Erstellt);
                    }
                    else
                    {
                        // Without a configured match, the text is mapped directly. Other and
                        // FromEbay are ignored, which leaves the name empty.
                        VersandDienstleister vd = VersandInfo.GetVersanddienstleisterFromString(Logistiker);
                        if (vd != VersandDienstleister.Other && vd != VersandDienstleister.FromEbay)
                        {
                            versandInfo.VersanddienstleisterOriginalWawi = vd.GetName();
                            versandInfo.Versanddienstleister = vd.GetName();
                        }
                    }

                    // If the name or the URL is still missing, the mapping is run once more. A
                    // match replaces the name with its human-readable form and sets the URL.
                    if (versandInfo.Versanddienstleister.IsNullOrEmpty() || versandInfo.TrackingUrlWithFallback.IsNullOrEmpty())
                    {
                        // unbekannte Logistiker versuchen abzufangen - fallbacklogistiker kommt mit url zurück
                        VersandInfo tmpVersandInfo = new VersandInfo { Versanddienstleister = Logistiker };
                        if (tmpVersandInfo.TryMapVersandDienstleister() != VersandDienstleister.Other)
                        {
                            versandInfo.Versanddienstleister = tmpVersandInfo.HumanReadableName();
                            versandInfo.TrackingUrl = CreateUrl(tmpVersandInfo.TrackingUrlWithFallback, IdentCode, plz, Erstellt);
                        }
                    }
                }

                // When the shipment has no shipping method, it is taken from the order. Older Wawi
                // versions read it through TBestellung and newer ones through TAuftrag. The
                // assignment writes into this row object's VersandArt column.
                if (VersandArt == 0)
                {
                    try
                    {
                        // Versions below JtlConnector.MinVersion use the older order table.
                        if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                        {
                            TBestellung tBestellung = TBestellung.GetById(wawi, bestellId, false);
                            if (tBestellung != null)
                            {
                                VersandArt = Convert.ToInt32(tBestellung.VersandArt_kVersandArt);
                            }
                        }
                        else
                        {
                            int? kVersandArt = TAuftrag.GetVersandArtIdById(wawi, bestellId);
                            if (kVersandArt != null)
                            {
                                VersandArt = kVersandArt.Value;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
                // Loads the shipping method, which supplies the Express, VerwiegePflicht and
                // TrackingIDPflicht flags. teVer keeps "unknown" for the warning below when no
                // method is found.
                TVersandart tVersandart = wawi.Select<TVersandart>().Where(TVersandart.Columns.ID, VersandArt, false).ExecuteFirst();
                string teVer = "unknown";
                if (tVersandart != null)
                {
                    versandInfo.VersanddienstleisterOriginalWawi = tVersandart.Name;
                    teVer = tVersandart.Name;
                    versandInfo.Express = tVersandart.Express;
                    versandInfo.VerwiegePflicht = tVersandart.VerwiegePflicht;
                    // The required-tracking flag is converted to int, and any value above 0 counts
                    // as true.
                    versandInfo.TrackingIDPflicht = Convert.ToInt32(tVersandart.TrackingIDEingabePflicht) > 0;
                    // The shipping method is consulted for the carrier name only when the earlier
                    // steps left it empty.
                    if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                    {
                        // On newer versions, this tries in order the Amazon carrier code, the eBay
                        // carrier code, the provider type and the tracking URL template. Each step
                        // runs only while the name is still empty.
                        if (TVersion.GetVersion(wawi, shop) >= JtlConnector.MinVersion)
                        {
                            //Jetzt: Versandart nochmal laden (falls deaktiviert oder neu important gibt es die Versandart in jca nicht) und die Werte aus allen Logistisch aus der JTL VErsandart versuchen zu holen
                            TVersandart tVersandart2 = wawi.Select<TVersandart>().Where(TVersandart.Columns.ID, VersandArt, false).ExecuteFirst();
                            if (tVersandart2 != null)
                            {
                                if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                                {
                                    ILogistiker lstk = LogistikerUtils.GetLogistiker(shop, tVersandart2.AmazonCarrierCode);
                                    if (lstk != null)
                                    {
                                        versandInfo.Versanddienstleister = lstk.Name;
                                        versandInfo.TrackingUrl = CreateUrl(lstk.TrackingUrl, IdentCode, plz, Erstellt);
                                    }
                                    else
                                    {
                                        //statischer Check wegen VersandDienstleister.Other
                                        VersandDienstleister vd = VersandInfo.GetVersanddienstleisterFromString(tVersandart2.AmazonCarrierCode);
                                        if (vd != VersandDienstleister.Other && vd != VersandDienstleister.FromEbay)
                                        {
                                            versandInfo.Versanddienstleister = vd.GetName();
                                        }
                                    }
                                    if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                                    {
                                        lstk = LogistikerUtils.GetLogistiker(shop, tVersandart2.EbayCarrierCode);
                                        if (lstk != null)
                                        {
                                            versandInfo.Versanddienstleister = lstk.Name;
                                            versandInfo.TrackingUrl = CreateUrl(lstk.TrackingUrl, IdentCode, plz, Erstellt);
                                        }
                                        else
                                        {
                                            //statischer Check wegen VersandDienstleister.Other
                                            VersandDienstleister vd = VersandInfo.GetVersanddienstleisterFromString(tVersandart2.EbayCarrierCode);
                                            if (vd != VersandDienstleister.Other && vd != VersandDienstleister.FromEbay)
                                            {
                                                versandInfo.Versanddienstleister = vd.GetName();
                                            }
                                        }
                                    }
                                    if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                                    {
                                        //dann die anderen Felder probieren
                                        if (tVersandart2.ShippingServiceProviderType != null)
                                        {
                                            // The provider type maps directly to a logistiker
                                            // without going through the shop's configuration.
                                            ILogistiker tlg = TShippingServiceProvider.GetLogistiker(tVersandart2.ShippingServiceProviderType);
                                            if (tlg != null)
                                            {
                                                versandInfo.Versanddienstleister = tlg.Name;
                                                versandInfo.TrackingUrl = CreateUrl(tlg.TrackingUrl, IdentCode, plz, Erstellt);
                                            }
                                        }
                                    }
                                    if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                                    {
                                        // The URL template itself is used as the lookup key for a
                                        // configured logistiker.
                                        ILogistiker urlTmpl = LogistikerUtils.GetLogistiker(shop, tVersandart2.TrackingUrlTemplate);
                                        if (urlTmpl != null)
                                        {
                                            versandInfo.Versanddienstleister = urlTmpl.Name;
                                            versandInfo.TrackingUrl = CreateUrl(urlTmpl.TrackingUrl, IdentCode, plz, Erstellt);
                                        }
                                    }
                                }
                            }
                        }
                        // Applies on all versions: the shipping method's name is used as the
                        // lookup key, first among configured logistikers and then through direct
                        // mapping.
                        if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                        {
                            ILogistiker lstk = LogistikerUtils.GetLogistiker(shop, tVersandart.Name);
                            if (lstk != null)
                            {
                                versandInfo.Versanddienstleister = lstk.Name;
                                versandInfo.TrackingUrl = CreateUrl(lstk.TrackingUrl, IdentCode, plz, Erstellt);
                            }
                            else
                            {
                                VersandDienstleister vd = VersandInfo.GetVersanddienstleisterFromString(tVersandart.Name);
                                if (vd != VersandDienstleister.Other && vd != VersandDienstleister.FromEbay)
                                {
                                    versandInfo.Versanddienstleister = vd.GetName();
                                }
                            }
                        }
                        // As a last resort, the enum name of whatever the mapping returns is
                        // assigned, possibly "Other". After this point the name is never empty
                        // whenever a shipping method was found.
                        if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                        {
                            VersandInfo tmp = new VersandInfo { Versanddienstleister = tVersandart.Name };
                            VersandDienstleister vd = tmp.TryMapVersandDienstleister();
                            versandInfo.Versanddienstleister = vd.ToString();
                        }
                    }
                }
                // Because of the step above, this branch is reached only when no shipping method
                // record was found and the name is still empty. It then logs a warning and stores
                // Other.
                if (TextUtils.HasContent(versandInfo.Versanddienstleister, false) == false)
                {
                    Log.Warning(string.Format("Couldnt map logistiker for versandart {0} ({1}) - please rename versandart with logistikername", teVer, VersandArt));
                    versandInfo.Versanddienstleister = VersandDienstleister.Other.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the partly filled VersandInfo is returned.
                Log.Warning(ex);
            }
            return versandInfo;
        }

        /// <summary>
        /// Fills a tracking URL template. An empty template gives "", and a missing tracking code
        /// returns the template unchanged. For example, "...?id=#IdentCode#&amp;zip=#PLZ#" with
        /// code "AB 12&amp;3" and postal code "12345" gives "...?id=AB%2012%263&amp;zip=12345".
        /// </summary>
        private static string CreateUrl(string url, string identcode, string plz, DateTime? erstellt)
        {
            try
            {
                if (!TextUtils.HasContent(url, false))
                    return string.Empty;

                if (!TextUtils.HasContent(identcode, false))
                    return url;

                // Only space, ampersand, equals sign and question mark are percent-encoded, so the
                // code cannot split the query string at those characters.
                identcode = identcode.Replace(" ", "%20");
                identcode = identcode.Replace("&", "%26");
                identcode = identcode.Replace("=", "%3D");
                identcode = identcode.Replace("?", "%3F");
                // DHL ersetzt #PLZ# bei ausländischen bestellungen leider auch in dem gesamten string und zerstört damit den Link
                // DPD ersetzt ?IdentCode? verständlicherweise nicht
                url = url.Replace("#IdentCode#", identcode);
                // A null postal code removes the placeholder instead of leaving it in the URL.
                url = url.Replace("#PLZ#", plz ?? string.Empty);

                // The date placeholders become a two-digit day, a two-digit month and a four-digit
                // year. Without a creation date, they remain in the URL.
                if (erstellt != null)
                {
                    url = url.Replace("#Tag#", $"{erstellt:dd}");
                    url = url.Replace("#Monat#", $"{erstellt:MM}");
                    url = url.Replace("#Jahr#", $"{erstellt:yyyy}");
                }
            }
            catch (ArgumentNullException) { }
            catch (ArgumentException) { }
            catch (NullReferenceException) { }
            // After one of the caught exceptions, the URL is returned as far as it had been
            // replaced up to that point.
            return url;
        }

        /// <summary>
        ///     Liest die EnclosedReturnIdentCode aus Wawi aus
        /// </summary>
        /// <returns></returns>
        private static string GetRetourenTrackingId(DatabaseConnector wawi, TVersand tVersand)
        {
            // Returns null for a missing row object, a non-positive id or a missing connector, and
            // also after a failed query, which is logged.
            if (tVersand == null || tVersand.Id <= 0)
                return null;

            if (wawi == null)
                return null;

            try
            {
                // Reads the single column by primary key, so the result reflects the database, not
                // the in-memory row.
                return wawi.ExecuteWithReturnValueString($"SELECT {tVersand.TableName}.cEnclosedReturnIdentCode FROM {tVersand.TableName} WHERE {tVersand.TableName}.kVersand = {tVersand.Id}");
            }
            catch (Exception ex)
            {
                Log.Warning($"{nameof(TVersand)}.{nameof(GetRetourenTrackingId)}()\r\ntVersand.Id: {tVersand.Id}\r\n{ex.Message.WithFallbackNoExcMsg()}");
            }
            return null;
        }

        /// <summary>
        /// Writes the return tracking code of one shipment directly to the database. The in-memory
        /// row is not changed. A missing row object, a non-positive id or a missing connector makes
        /// it return without doing anything.
        /// </summary>
        public static void SetRetourenTrackingId(DatabaseConnector wawi, TVersand tVersand, string retourTrackingId)
        {
            if (tVersand == null || tVersand.Id <= 0)
                return;

            if (wawi == null)
                return;

            try
            {
                // Doubling single quotes keeps the value inside the SQL literal; for example, O'1
                // is written as O''1. A null code interpolates as an empty string, so the column
                // is set to ''.
                string escapedTrackingId = retourTrackingId?.Replace("'", "''");
                wawi.ExecuteWithReturnValueString($"UPDATE {tVersand.TableName} SET {tVersand.TableName}.cEnclosedReturnIdentCode = '{escapedTrackingId}' WHERE {tVersand.TableName}.kVersand = {tVersand.Id}");
                return;
            }
            catch (Exception ex)
            {
                // A failure is logged with the row id and the intended code, and it is not
                // rethrown.
                Log.Warning($"{nameof(TVersand)}.{nameof(SetRetourenTrackingId)}()\r\nSetRetourenTrackingId.Id: {tVersand.Id} - retourTrackingId: {retourTrackingId}\r\n{ex.Message.WithFallbackNoExcMsg()}");
            }
        }

        /// <summary>
        /// Clears the return tracking code of every shipment of one delivery note by setting it to
        /// an empty string. A non-positive id does nothing, and failures are logged, not rethrown.
        /// </summary>
        public static void DeleteRetourenTrackingIdByLieferscheinId(DatabaseConnector wawi, long kLieferschein)
        {
            if (kLieferschein <= 0)
                return;

            try
            {
                wawi.ExecuteWithReturnValueString($"UPDATE tVersand SET tVersand.cEnclosedReturnIdentCode = '' WHERE tVersand.kLieferschein = {kLieferschein}");
                return;
            }
            catch (Exception ex)
            {
                Log.Warning($"TVersand.DeleteRetourenTrackingIdByLieferscheinId()\r\n{ex.Message.WithFallbackNoExcMsg()}");
            }
        }
        #endregion
    }
}
