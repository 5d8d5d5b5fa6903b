/*
 * Maps shipment rows of tVersand and turns them into VersandInfo objects. The static getters
 * filter by id, by delivery note and by whether IdentCode is filled, and return null or an empty
 * list for ids of zero or below without querying. GetNonTrackingIdBestellVersandInfos walks
 * shipments without an IdentCode, groups them per delivery note and per order through two
 * dictionaries that live for one call, and uses ToVersandInfo to resolve carrier name and tracking
 * URL. CreateUrl fills placeholders in a carrier URL template, and Save writes tracking data back
 * onto an existing row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TVersand : WawiTable
    {
        /// <summary>
        /// Private, so filters on these columns can only be built inside this class; the slot order
        /// must match RegisterColumns.
        /// </summary>
        private enum Columns
        {
            ID = 0,
            Lieferschein = 1,
            Benutzer = 2,
            Logistik = 3,
            IdentCode = 4,
            Erstellt = 5,
            Hinweis = 6,
            Gewicht = 7,
            VersandArt = 8,
            Logistiker = 9,
            FulfillmentCenter = 10,
            Ankunftszeit = 11,
            VerpackZeitSek = 12,
            Versendet = 13
        }

        #region Properties

        public override string TableName
        {
            get { return "tVersand"; }
        }

        public int Lieferschein
        {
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

        /// <summary>
        /// The getter strips every CR and LF but the setter stores the value as given, so a written
        /// value can read back shorter; all tracking-number logic below goes through this getter.
        /// </summary>
        public string IdentCode
        {
            get
            {
                // \r\n entfernt weil ountBeginString acuh beim importieren geprüft wird, jetzt haben aber alle aktuell verbuchten Markierungen ein \r\n. Echt toll gelößt!
                return (this[(int)Columns.IdentCode] as string)?.Replace("\r", string.Empty).Replace("\n", string.Empty);
            }
            
            set { this[(int)Columns.IdentCode] = value; }
        }

        /// <summary>
        /// Date slots are read with as DateTime?, so a null or non-date slot yields null rather
        /// than throwing.
        /// </summary>
        public DateTime? Erstellt
        {
            get { return this[(int) Columns.Erstellt] as DateTime?; }
            set { this[(int) Columns.Erstellt] = value; }
        }

        public string Hinweis
        {
            get { return this[(int)Columns.Hinweis] as string; }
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
            get { return this[(int)Columns.Logistiker] as string; }
            set { this[(int)Columns.Logistiker] = value; }
        }

        public string FulfillmentCenter
        {
            get { return this[(int)Columns.FulfillmentCenter] as string; }
            set { this[(int)Columns.FulfillmentCenter] = value; }
        }

        public DateTime? Ankunftszeit
        {
            get { return this[(int)Columns.Ankunftszeit] as DateTime?; }
            set { this[(int)Columns.Ankunftszeit] = value; }
        }

        public int VerpackZeitSek
        {
            get { return GetValue<int>((int)Columns.VerpackZeitSek); }
            set { this[(int)Columns.VerpackZeitSek] = value; }
        }

        public DateTime? Versendet
        {
            get { return this[(int) Columns.Versendet] as DateTime?; }
            set { this[(int) Columns.Versendet] = value; }
        }

        #endregion

        public TVersand()
            : base(typeof(Columns))
        {
        }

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
        }


        public static TVersand GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            // Ids of zero or below return null without touching the database.
            if (id <= 0)
                return null;

            SelectAction<TVersand> selectAction = wawi.Select<TVersand>().Where(Columns.ID, id);
            if (bWithoutCache)
                selectAction.WithoutCache();

            return selectAction.ExecuteFirst();
        }

        public static IEnumerable<TVersand> GetByLieferscheinId(DatabaseConnector wawi, long lieferscheinId, bool bWithoutCache = false)
        {
            // An invalid delivery note id gives an empty list, so callers can enumerate the result
            // without a null check.
            if (lieferscheinId <= 0)
                return new List<TVersand>();

            SelectAction<TVersand> selectAction = wawi.Select<TVersand>()
                .Where(Columns.Lieferschein, lieferscheinId);

            if (bWithoutCache)
                selectAction.WithoutCache();

            return selectAction.Execute();
        }

        public static IEnumerable<TVersand> GetNewByLieferscheinId(DatabaseConnector wawi, int lieferscheinId, bool bWithoutCache = false)
        {
            if (lieferscheinId <= 0)
                return new List<TVersand>();

            // Selects the delivery note's shipments whose IdentCode is empty or null; the "AND ("
            // and " is null)" fragments bracket the OR so it cannot widen the delivery note
            // filter.
            SelectAction<TVersand> selectAction = wawi.Select<TVersand>()
                .Where(Columns.Lieferschein, lieferscheinId)
                .Where("AND (", Columns.IdentCode, string.Empty).WhereRaw(" OR ", Columns.IdentCode, " is null)");

            if (bWithoutCache)
                selectAction.WithoutCache();

            return selectAction.Execute();
        }

        public static IEnumerable<TVersand> GetDoneByLieferscheinId(DatabaseConnector wawi, int lieferscheinId, bool bWithoutCache = false)
        {
            if (lieferscheinId <= 0)
                return new List<TVersand>();

            // The opposite set: shipments of the delivery note whose IdentCode is neither empty
            // nor null.
            SelectAction<TVersand> selectAction = wawi.Select<TVersand>()
                .Where(Columns.Lieferschein, lieferscheinId)
                .Where("AND ", Columns.IdentCode, "!=", string.Empty).WhereRaw(" AND ", Columns.IdentCode, " is not null");

            if (bWithoutCache)
                selectAction.WithoutCache();

            return selectAction.Execute();
        }

        public static List<TVersand> GetDoneSinceMaxOneMonth(DatabaseConnector wawi, DateTime dtErstellt)
        {
            // Rows need a filled IdentCode and must pass two lower bounds on Erstellt, the given
            // date and one month before the database server's current time, so dtErstellt can
            // narrow the window but never extend it past one month.
            return wawi.Select<TVersand>()
                .Where(Columns.IdentCode, "!=", string.Empty)
                .WhereRaw(" AND ", Columns.IdentCode, " is not null")
                .Where(Columns.Erstellt, ">=", dtErstellt)
                .WhereRaw(" AND ", Columns.Erstellt, ">= DateAdd(mm,-1,GETDATE())")
                .Execute();
        }

        public static void Save(DatabaseConnector wawi, VersandInfo info)
        {
            // Looks the row up by the VersandInfo's WawiId; when no row exists, nothing is saved
            // and no error is raised.
            TVersand tVersand = wawi.Select<TVersand>().Where(Columns.ID, info.WawiId).ExecuteFirst();

            if (tVersand == null)
                return;

            // Only tracking number, weight and shipping date are copied; every other column keeps
            // its stored value.
            tVersand.IdentCode = info.TrackingNummer;
            tVersand.Gewicht = info.Gewicht;
            tVersand.Versendet = info.Versanddatum;
            wawi.Save(tVersand);
        }
        
        public static List<BestellVersandInfo> GetNonTrackingIdBestellVersandInfos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Land steuerRelevantesLand)
        {
            // Both dictionaries live only for this call, orders keyed by order id and delivery
            // notes by delivery note id, so each is loaded once however many shipments point to
            // it.
            Dictionary<long, BestellVersandInfo> bestellVersandInfos = new Dictionary<long, BestellVersandInfo>();
            Dictionary<long, LieferscheinVersandInfo> lieferscheinVersandInfos = new Dictionary<long, LieferscheinVersandInfo>();

            foreach (TVersand tVersand in wawi.Select<TVersand>()
                .Where("AND (", Columns.IdentCode, "IS NULL", string.Empty)
                .Where("OR", Columns.IdentCode, "=", string.Empty, string.Empty).Execute())
            {
                // The delivery note is resolved first; a shipment whose delivery note is not found
                // is skipped before its order is looked up.
                LieferscheinVersandInfo lieferscheinVersandInfo = GetLieferscheinVersandInfo(wawi, unicorn, shop, tVersand, lieferscheinVersandInfos, steuerRelevantesLand);

                if(lieferscheinVersandInfo == null)
                    continue;

                // The order enters the dictionary here, before the link check below, so an order
                // whose shipments are all skipped later still appears in the result with an empty
                // delivery note list.
                BestellVersandInfo bestellVersandInfo = GetBestellVersandInfo(wawi, bestellVersandInfos, tVersand);

                if (bestellVersandInfo == null)
                    continue;

                // Fallback postcode for tracking URLs when no address is found; a found address's
                // PLZ is used as it is, even when empty.
                string plz = "99999";
                Bestellung tBestellung = bestellVersandInfo.Bestellung;
                // The delivery address is chosen over the customer whenever it exists; if it has
                // no Adresse, the customer's address is not tried.
                Adresse adresse = (tBestellung.Lieferanschrift ?? tBestellung.Kunde)?.Adresse;
                if (adresse != null)
                {
                    plz = adresse.PLZ;
                }

                VersandInfo versandInfo = tVersand.ToVersandInfo(wawi, plz, tBestellung.WawiId, shop);

                //Muss noch gecheckt, ob im UNICORN die versandinfo bereits verlinkt
                bool bContains = UVersand.Contains(unicorn, shop, tBestellung, versandInfo);
                // A skipped shipment is not added to its delivery note either, although the
                // delivery note stays cached for later shipments.
                if (bContains)
                {
                    continue;
                }

                // A delivery note with several shipments is added to its order's list only once.
                lieferscheinVersandInfo.VersandInfos.Add(versandInfo);
                if (!bestellVersandInfo.LieferscheinVersandInfos.Contains(lieferscheinVersandInfo))
                    bestellVersandInfo.LieferscheinVersandInfos.Add(lieferscheinVersandInfo);
            }

            // The list follows the dictionary's enumeration and is not sorted.
            return bestellVersandInfos.Values.ToList();
        }

        /// <summary>
        /// Loads a delivery note once per id and caches it. Its articles are added only when it is
        /// first loaded.
        /// </summary>
        private static LieferscheinVersandInfo GetLieferscheinVersandInfo(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TVersand tVersand, Dictionary<long, LieferscheinVersandInfo> lieferscheinVersandInfos, Land steuerRelevantesLand)
        {
            LieferscheinVersandInfo lvi = lieferscheinVersandInfos.Get(tVersand.Lieferschein);
            if (lvi == null)
            {
                TLieferschein tLieferschein = TLieferschein.GetById(wawi, tVersand.Lieferschein);
                if (tLieferschein != null)
                {
                    lvi = tLieferschein.ToLieferscheinVersandInfo();
                    // Stored under the info's own WawiId, while the lookup above uses
                    // tVersand.Lieferschein, so a later cache hit needs those two ids to agree.
                    lieferscheinVersandInfos[lvi.WawiId] = lvi;
                }
                else
                {
                    // A missing delivery note is logged and yields null, which makes the caller
                    // skip the shipment; nothing is cached, so the next shipment with the same id
                    // queries again.
                    Log.Error(new ArgumentNullException(nameof(TLieferschein)));
                    return null;
                }
            }
            else
                return lvi;

            foreach (TLieferscheinPos tLieferscheinPos in TLieferscheinPos.GetByLieferscheinId(wawi, tVersand.Lieferschein))
            {
                // Each position reaches its article through its order position; positions without
                // an article id, or whose article row is missing, are left out of the list.
                long? artikelId = TBestellpos.GetArtikelIdById(wawi, tLieferscheinPos.BestellPos);
                if (!artikelId.HasValue)
                    continue;

                JTL.NewTable.TArtikel artikel = JTL.NewTable.TArtikel.GetById(wawi, artikelId.Value);

                if (artikel == null)
                    continue;

                // Builds a reduced article in German only, with an empty feature set and the
                // caller's tax-relevant country.
                Common.Artikel tmp = artikel.CreateMinimumArtikel(wawi, unicorn, shop, new List<Sprache> { Sprache.Deutsch }, new HashSet<Common.Enums.Features>(), 1, steuerRelevantesLand);
                // The quantity comes from the delivery note position, not from the order position.
                tmp.Menge = (long)tLieferscheinPos.Anzahl;
                lvi.Artikel.Add(tmp);
            }

            return lvi;
        }

        /// <summary>
        /// Resolves the order id from the delivery note and caches the order under its WawiId.
        /// </summary>
        private static BestellVersandInfo GetBestellVersandInfo(DatabaseConnector wawi, Dictionary<long, BestellVersandInfo> bestellVersandInfos, TVersand tVersand)
        {
            // The order id comes from the delivery note; without one, the caller skips the
            // shipment.
            int? tBestellungId = TLieferschein.GetBestellungIdIdById(wawi, tVersand.Lieferschein);
            if (!tBestellungId.HasValue)
                return null;

            BestellVersandInfo bestellVersandInfo = bestellVersandInfos.Get(tBestellungId.Value);
            if (bestellVersandInfo != null)
                return bestellVersandInfo;

            TBestellung tBestellung = TBestellung.GetById(wawi, tBestellungId.Value);
            if (tBestellung == null)
                return null;

            bestellVersandInfo = new BestellVersandInfo(tBestellung.ToBestellung(wawi));
            // Stored under the new info's WawiId, while the lookup above uses the order id taken
            // from the delivery note.
            bestellVersandInfos[bestellVersandInfo.WawiId] = bestellVersandInfo;

            return bestellVersandInfo;
        }

        public VersandInfo ToVersandInfo()
        {
            VersandInfo versandInfo = new VersandInfo();

            versandInfo.WawiId = Id;
            // The text "NO TRACKING ID" in any letter case becomes an empty tracking number, so
            // "no tracking id" gives ""; any other IdentCode, already stripped of CR and LF, is
            // passed through, null included.
            versandInfo.TrackingNummer = (this.IdentCode.HasContent() && this.IdentCode.ToUpper().Equals("NO TRACKING ID")) ? string.Empty : this.IdentCode;
            versandInfo.Gewicht = Gewicht;
            versandInfo.Versanddatum = Versendet;
            versandInfo.Hinweis = Hinweis;

            return versandInfo;
        }

        public VersandInfo ToVersandInfo(DatabaseConnector wawi, string plz, long bestellId, UShop shop)
        {
            // Starts from the plain mapping, then fills carrier, tracking URL and shipping method
            // flags; the outer try logs any failure as a warning and returns whatever was filled
            // so far.
            VersandInfo versandInfo = this.ToVersandInfo();

            try
            {
                //JTL7
                Tuple<string, string> data = TLogistik.GetNameUrlById(wawi, this.Logistik);
                // First source: the logistics record for Logistik; its name becomes the carrier
                // even when the shop knows no carrier by that name.
                if (data != null)
                {
                    string logistikerName = data.Item1;
                    string logistikerUrl = data.Item2;
                    versandInfo.Versanddienstleister = logistikerName;

                    // With no URL on the record, the URL template of the shop's carrier with that
                    // name is used; if neither gives one, CreateUrl returns an empty string.
                    if (logistikerUrl.IsNullOrEmpty())
                    {
                        // Angelehnt an getFirstMatchingLogistiker von unicorn 1
                        ILogistiker logistikerFromShop = Draderel.Common.Utils.LogistikerUtils.GetLogistiker(shop, logistikerName);
                        if (logistikerFromShop != null)
                            logistikerUrl = logistikerFromShop.TrackingUrl;
                    }

                    versandInfo.TrackingUrl = CreateUrl(logistikerUrl, this.IdentCode, plz, Erstellt);
                }
                // Legacy bullshit - solange nicht alle IDs zusammengepasst sind wird der Logistikername gefiltert
                else if (Logistiker.HasContent())
                {
                    ILogistiker logistikerFromShop = Draderel.Common.Utils.LogistikerUtils.GetLogistiker(shop, Logistiker);
                    if (logistikerFromShop != null)
                    {
                        versandInfo.Versanddienstleister = logistikerFromShop.Name;
                        versandInfo.TrackingUrl = CreateUrl(logistikerFromShop.TrackingUrl, this.IdentCode, plz, Erstellt);
                    }
                }

                // A shipping method id of 0 is filled from the order; the setter writes it into
                // this row object, so later reads of VersandArt see the new id, but nothing is
                // saved here.
                if (VersandArt == 0)
                {
                    // Databases older than the connector's minimum version read the method from
                    // the order row, newer ones through TAuftrag; a failure here is only a warning
                    // and leaves VersandArt at 0 for the lookup below.
                    try
                    {
                        //JTL7
                        if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                        {
                            TBestellung tBestellung = TBestellung.GetById(wawi, bestellId);
                            if (tBestellung != null)
                            {
                                VersandArt = Convert.ToInt32(tBestellung.VersandArt_kVersandArt);
                            }
                        }
                        else
                        {
                            int? versandartId = JTL.NewTable.TAuftrag.GetVersandArtIdById(wawi, bestellId);
                            if (versandartId.HasValue)
                            {
                                VersandArt = versandartId.Value;
                            }

    
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
                // The shipping method is looked up even when VersandArt is still 0; if no row is
                // found, Express and both duty flags are not set here and the log names the method
                // "unknown".
                TVersandart tVersandart = wawi.Select<TVersandart>().Where(TVersandart.Columns.ID, VersandArt).ExecuteFirst();
       
                string infoVersandart = "unknown";
                if (tVersandart != null)
                {
                    //Temp - JTL 7
                    infoVersandart = tVersandart.Name;
                    versandInfo.Express = tVersandart.Express;
                    versandInfo.VerwiegePflicht = tVersandart.VerwiegePflicht;
                    // Tracking input counts as required only when the value is present and
                    // converts to a number above zero: 1 gives true, while 0 or null gives false.
                    versandInfo.TrackingIDPflicht = tVersandart.TrackingIDEingabePflicht.HasValue && Convert.ToInt32(tVersandart.TrackingIDEingabePflicht) > 0;

                    // Third source, used only while no carrier is set: the shop's carrier whose
                    // name matches the shipping method's name.
                    if (!versandInfo.Versanddienstleister.HasContent())
                    {
                        ILogistiker logistikerFromShop = Draderel.Common.Utils.LogistikerUtils.GetLogistiker(shop, tVersandart.Name);
                        if (logistikerFromShop != null)
                        {
                            versandInfo.Versanddienstleister = logistikerFromShop.Name;
                            versandInfo.TrackingUrl = CreateUrl(logistikerFromShop.TrackingUrl, this.IdentCode, plz, Erstellt);
                        }

                        // On newer databases, three more values of the shipping method are tried
                        // in turn as carrier names, two carrier-code columns and then the tracking
                        // URL template, each one only while no carrier is set.
                        if (TVersion.GetVersion(wawi, shop) >= JtlConnector.MinVersion)
                        {
                            // JTL8
                            JTL.NewTable.TVersandart tVersandartError = wawi.Select<JTL.NewTable.TVersandart>().Where(JTL.NewTable.TVersandart.Columns.ID, VersandArt).ExecuteFirst();
                            if (tVersandartError != null)
                            {
                                if (!versandInfo.Versanddienstleister.HasContent())
                                {
                                    ILogistiker logistikerFromShopError = Draderel.Common.Utils.LogistikerUtils.GetLogistiker(shop, tVersandartError.AmazonCarrierCode);
                                    if (logistikerFromShopError != null)
                                    {
                                        versandInfo.Versanddienstleister = logistikerFromShopError.Name;
                                        versandInfo.TrackingUrl = CreateUrl(logistikerFromShopError.TrackingUrl, this.IdentCode, plz, Erstellt);
                                    }

                                    if (!versandInfo.Versanddienstleister.HasContent())
                                    {
                                        logistikerFromShopError = Draderel.Common.Utils.LogistikerUtils.GetLogistiker(shop, tVersandartError.EbayCarrierCode);
                                        if (logistikerFromShopError != null)
                                        {
                                            versandInfo.Versanddienstleister = logistikerFromShopError.Name;
                                            versandInfo.TrackingUrl = CreateUrl(logistikerFromShopError.TrackingUrl, this.IdentCode, plz, Erstellt);
                                        }
                                        if (!versandInfo.Versanddienstleister.HasContent())
                                        {
                                            logistikerFromShopError = Draderel.Common.Utils.LogistikerUtils.GetLogistiker(shop, tVersandartError.TrackingUrlTemplate);
                                            if (logistikerFromShopError != null)
                                            {
                                                versandInfo.Versanddienstleister = logistikerFromShopError.Name;
                                                versandInfo.TrackingUrl = CreateUrl(logistikerFromShopError.TrackingUrl, this.IdentCode, plz, Erstellt);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                    }    
                }

                // The warning asks for the shipping method to be renamed after a carrier, which
                // the third source above would then match.
                if (!versandInfo.Versanddienstleister.HasContent())
                {
                    Log.Warning($"Couldnt map logistiker for versandart {infoVersandart} ({VersandArt}) - please rename versandart with logistikername");
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return versandInfo;
        }

        private static string CreateUrl(string url, string identcode, string plz, DateTime? erstellt)
        {
            try
            {
                if (!url.HasContent())
                    return string.Empty; //Keine Url da, kann also auch nicht an den Shop übertragen werden

                if (!identcode.HasContent())
                    return url; //Identicode hat keinen Inhalt


                // Escapes only space, &, = and ? so the code cannot break the URL's query, e.g.
                // "AB 1&2" becomes "AB%201%262"; other characters, % included, stay as they are.
                identcode = identcode.Replace(" ", "%20");
                identcode = identcode.Replace("&", "%26");
                identcode = identcode.Replace("=", "%3D");
                identcode = identcode.Replace("?", "%3F");
                
                // Placeholders are matched literally and case-sensitively; a null postcode becomes
                // an empty string.
                url = url.Replace("#IdentCode#", identcode);
                url = url.Replace("#PLZ#", plz ?? string.Empty);

                // Date placeholders are filled only when the creation date is known and otherwise
                // stay in the URL as written; day and month have two digits, the year four.
                if (erstellt.HasValue)
                {
                    url = url.Replace("#Tag#", $"{erstellt.Value:dd}");
                    url = url.Replace("#Monat#", $"{erstellt:MM}");
                    url = url.Replace("#Jahr#", $"{erstellt:yyyy}");
                }
            }
            catch (ArgumentNullException) { }
            catch (ArgumentException) { }
            catch (NullReferenceException) { }

            return url;
        }
    }
}
