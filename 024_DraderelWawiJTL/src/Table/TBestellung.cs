using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using TZahlungsart = Draderel.Wawi.CYLATRO.Table.TZahlungsart;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// An order of inventories older than JtlConnector.MinVersion (tBestellung). Newer
    /// inventories keep orders in tAuftrag. The columns are the parameters of spBestellungAnlegen.
    /// </summary>
    [Serializable]
    public sealed class TBestellung : WawiTable
    {
        /// <summary>
        /// Properties and RegisterColumns cast each member to int, so values and column names are
        /// tied to members by name. A new member needs a property and a RegisterColumn call.
        /// </summary>
        public enum Columns
        {
            ID,
            Rechnung_kRechnung,
            Benutzer_kBenutzer,
            Adresse_kAdresse,
            Text_kText,
            Kunde_kKunde,
            BestellNr,
            Type,
            Anmerkung,
            Erstellt,
            Zahlungsziel,
            VersandArt_kVersandArt,
            VersandBruttoPreis,
            Rabatt,
            InetBestellung,
            VersandInfo,
            Versandt,
            IdentCode,
            Beschreibung,
            Inet,
            Lieferdatum,
            BestellHinweis,
            Erloeskonto,
            Waehrung,
            Faktor,
            Shop,
            Firma,
            Logistik,
            Platform,
            Sprache,
            Gutschein,
            Gedruckt,
            MailVersandt,
            InetBestellNr,
            ZahlungsArt,
            LieferAdresse,
            RechnungsAdresse,
            IGL,
            UStFrei,
            Status,
            VersandMail,
            ZahlungsMail,
            UserName,
            Verwendungszweck,
            Skonto,
            Color,
            Storno,
            ModulID,
            ZahlungsTyp,
            HatUpload,
            ZusatzGewicht,
            KomplettAusgeliefert,
            Bezahlt,
            SplitBestellung,
            PUIZahlungsdaten,
            Prio,
            VersandlandISO,
            UstId,
            Premium,
            RueckhalteGrund,
            FulfillmentLieferant,
            Kundenauftragsnummer,
            AmazonServiceLevel,
            IstReadOnly,
            IstExterneRechnung,
            Kampagne,
            KampagneParam,
            KampagneName,
            UserAgent,
            Referrer,
            MaxLiefertage,
        }

        /// <summary>
        /// The column set comes from the Columns enum; RegisterColumns supplies the database name
        /// of each member.
        /// </summary>
        public TBestellung() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellung";

        /// <summary>
        /// The platform number of the orders this add-on imports (as JtlConnector.PlatformDraderel).
        /// </summary>
        private const int PlatformDraderel = 140;

        public int Rechnung_kRechnung
        {
            get => GetValue<int>((int)Columns.Rechnung_kRechnung);
            set => this[(int)Columns.Rechnung_kRechnung] = value;
        }

        public long Benutzer_kBenutzer
        {
            get => GetValue<long>((int)Columns.Benutzer_kBenutzer);
            set => this[(int)Columns.Benutzer_kBenutzer] = value;
        }

        public int Adresse_kAdresse
        {
            get => GetValue<int>((int)Columns.Adresse_kAdresse);
            set => this[(int)Columns.Adresse_kAdresse] = value;
        }

        public long Text_kText
        {
            get => GetValue<long>((int)Columns.Text_kText);
            set => this[(int)Columns.Text_kText] = value;
        }

        /// <summary>
        /// kKunde is read as long, but ToBestellung narrows it to int for KundeId.
        /// </summary>
        public long Kunde_kKunde
        {
            get => GetValue<long>((int)Columns.Kunde_kKunde);
            set => this[(int)Columns.Kunde_kKunde] = value;
        }

        public string BestellNr
        {
            get => (string)this[(int)Columns.BestellNr];
            set => this[(int)Columns.BestellNr] = value;
        }

        public string Type
        {
            get => (string)this[(int)Columns.Type];
            set => this[(int)Columns.Type] = value;
        }

        public string Anmerkung
        {
            get => (string)this[(int)Columns.Anmerkung];
            set => this[(int)Columns.Anmerkung] = value;
        }

        /// <summary>
        /// Read with GetValueOrNull, so the getter can yield null. GetStornoSinceDay filters on
        /// this column, and ToBestellung copies it to Bestelldatum.
        /// </summary>
        public DateTime? Erstellt
        {
            get => GetValueOrNull<DateTime>((int)Columns.Erstellt);
            set => this[(int)Columns.Erstellt] = value;
        }

        public int Zahlungsziel
        {
            get => GetValue<int>((int)Columns.Zahlungsziel);
            set => this[(int)Columns.Zahlungsziel] = value;
        }

        public long VersandArt_kVersandArt
        {
            get => GetValue<long>((int)Columns.VersandArt_kVersandArt);
            set => this[(int)Columns.VersandArt_kVersandArt] = value;
        }

        /// <summary>
        /// fVersandBruttoPreis is read as float while the other money columns use decimal.
        /// ToBestellung does not read it.
        /// </summary>
        public float VersandBruttoPreis
        {
            get => GetValue<float>((int)Columns.VersandBruttoPreis);
            set => this[(int)Columns.VersandBruttoPreis] = value;
        }

        public decimal Rabatt
        {
            get => GetValue<decimal>((int)Columns.Rabatt);
            set => this[(int)Columns.Rabatt] = value;
        }

        public int InetBestellung
        {
            get => GetValue<int>((int)Columns.InetBestellung);
            set => this[(int)Columns.InetBestellung] = value;
        }

        public string VersandInfo
        {
            get => (string)this[(int)Columns.VersandInfo];
            set => this[(int)Columns.VersandInfo] = value;
        }

        public DateTime? Versandt
        {
            get => GetValueOrNull<DateTime>((int)Columns.Versandt);
            set => this[(int)Columns.Versandt] = value;
        }

        public string IdentCode
        {
            get => (string)this[(int)Columns.IdentCode];
            set => this[(int)Columns.IdentCode] = value;
        }

        public string Beschreibung
        {
            get => (string)this[(int)Columns.Beschreibung];
            set => this[(int)Columns.Beschreibung] = value;
        }

        public string Inet
        {
            get => (string)this[(int)Columns.Inet];
            set => this[(int)Columns.Inet] = value;
        }

        public DateTime? Lieferdatum
        {
            get => GetValueOrNull<DateTime>((int)Columns.Lieferdatum);
            set => this[(int)Columns.Lieferdatum] = value;
        }

        public int BestellHinweis
        {
            get => GetValue<int>((int)Columns.BestellHinweis);
            set => this[(int)Columns.BestellHinweis] = value;
        }

        public string Erloeskonto
        {
            get => (string)this[(int)Columns.Erloeskonto];
            set => this[(int)Columns.Erloeskonto] = value;
        }

        public string Waehrung
        {
            get => (string)this[(int)Columns.Waehrung];
            set => this[(int)Columns.Waehrung] = value;
        }

        public decimal Faktor
        {
            get => GetValue<decimal>((int)Columns.Faktor);
            set => this[(int)Columns.Faktor] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
        }

        /// <summary>
        /// GetByShopId matches this against the company of the shop's access.
        /// </summary>
        public int Firma
        {
            get => GetValue<int>((int)Columns.Firma);
            set => this[(int)Columns.Firma] = value;
        }

        public int Logistik
        {
            get => GetValue<int>((int)Columns.Logistik);
            set => this[(int)Columns.Logistik] = value;
        }

        /// <summary>
        /// Orders imported by this add-on carry PlatformDraderel (140) here; GetByShopId and
        /// GetStornoSinceDay filter on it.
        /// </summary>
        public int Platform
        {
            get => GetValue<int>((int)Columns.Platform);
            set => this[(int)Columns.Platform] = value;
        }

        public int Sprache
        {
            get => GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }

        public decimal Gutschein
        {
            get => GetValue<decimal>((int)Columns.Gutschein);
            set => this[(int)Columns.Gutschein] = value;
        }

        public DateTime? Gedruckt
        {
            get => GetValueOrNull<DateTime>((int)Columns.Gedruckt);
            set => this[(int)Columns.Gedruckt] = value;
        }

        public DateTime? MailVersandt
        {
            get => GetValueOrNull<DateTime>((int)Columns.MailVersandt);
            set => this[(int)Columns.MailVersandt] = value;
        }

        /// <summary>
        /// Holds the marketplace order number. GetByShopId looks orders up by it, and ToBestellung
        /// copies it to ShopId.
        /// </summary>
        public string InetBestellNr
        {
            get => (string)this[(int)Columns.InetBestellNr];
            set => this[(int)Columns.InetBestellNr] = value;
        }

        /// <summary>
        /// kZahlungsArt, which ToBestellung(wawi) resolves into a payment method.
        /// </summary>
        public int ZahlungsArt
        {
            get => GetValue<int>((int)Columns.ZahlungsArt);
            set => this[(int)Columns.ZahlungsArt] = value;
        }

        /// <summary>
        /// kLieferAdresse, the value GetLieferAdresseIdById returns.
        /// </summary>
        public int LieferAdresse
        {
            get => GetValue<int>((int)Columns.LieferAdresse);
            set => this[(int)Columns.LieferAdresse] = value;
        }

        public int RechnungsAdresse
        {
            get => GetValue<int>((int)Columns.RechnungsAdresse);
            set => this[(int)Columns.RechnungsAdresse] = value;
        }

        public int IGL
        {
            get => GetValue<int>((int)Columns.IGL);
            set => this[(int)Columns.IGL] = value;
        }

        public int UStFrei
        {
            get => GetValue<int>((int)Columns.UStFrei);
            set => this[(int)Columns.UStFrei] = value;
        }

        public string Status
        {
            get => (string)this[(int)Columns.Status];
            set => this[(int)Columns.Status] = value;
        }

        public DateTime? VersandMail
        {
            get => GetValueOrNull<DateTime>((int)Columns.VersandMail);
            set => this[(int)Columns.VersandMail] = value;
        }

        public DateTime? ZahlungsMail
        {
            get => GetValueOrNull<DateTime>((int)Columns.ZahlungsMail);
            set => this[(int)Columns.ZahlungsMail] = value;
        }

        public string UserName
        {
            get => (string)this[(int)Columns.UserName];
            set => this[(int)Columns.UserName] = value;
        }

        public string Verwendungszweck
        {
            get => (string)this[(int)Columns.Verwendungszweck];
            set => this[(int)Columns.Verwendungszweck] = value;
        }

        public decimal Skonto
        {
            get => GetValue<decimal>((int)Columns.Skonto);
            set => this[(int)Columns.Skonto] = value;
        }

        public int Color
        {
            get => GetValue<int>((int)Columns.Color);
            set => this[(int)Columns.Color] = value;
        }

        /// <summary>
        /// Stored as int rather than bool; GetStornoSinceDay matches the value 1.
        /// </summary>
        public int Storno
        {
            get => GetValue<int>((int)Columns.Storno);
            set => this[(int)Columns.Storno] = value;
        }

        public string ModulID
        {
            get => (string)this[(int)Columns.ModulID];
            set => this[(int)Columns.ModulID] = value;
        }

        public int ZahlungsTyp
        {
            get => GetValue<int>((int)Columns.ZahlungsTyp);
            set => this[(int)Columns.ZahlungsTyp] = value;
        }

        public int HatUpload
        {
            get => GetValue<int>((int)Columns.HatUpload);
            set => this[(int)Columns.HatUpload] = value;
        }

        public decimal ZusatzGewicht
        {
            get => GetValue<decimal>((int)Columns.ZusatzGewicht);
            set => this[(int)Columns.ZusatzGewicht] = value;
        }

        /// <summary>
        /// The int column nKomplettAusgeliefert is exposed as bool through DecodeIntBool and
        /// EncodeIntBool. Premium, IstReadOnly and IstExterneRechnung work the same way.
        /// </summary>
        public bool KomplettAusgeliefert
        {
            get => DecodeIntBool((int)Columns.KomplettAusgeliefert);
            set => EncodeIntBool((int)Columns.KomplettAusgeliefert, value);
        }

        public DateTime? Bezahlt
        {
            get => GetValueOrNull<DateTime>((int)Columns.Bezahlt);
            set => this[(int)Columns.Bezahlt] = value;
        }

        public int SplitBestellung
        {
            get => GetValue<int>((int)Columns.SplitBestellung);
            set => this[(int)Columns.SplitBestellung] = value;
        }

        public string PUIZahlungsdaten
        {
            get => (string)this[(int)Columns.PUIZahlungsdaten];
            set => this[(int)Columns.PUIZahlungsdaten] = value;
        }

        public int Prio
        {
            get => GetValue<int>((int)Columns.Prio);
            set => this[(int)Columns.Prio] = value;
        }

        public string VersandlandISO
        {
            get => (string)this[(int)Columns.VersandlandISO];
            set => this[(int)Columns.VersandlandISO] = value;
        }

        public string UstId
        {
            get => (string)this[(int)Columns.UstId];
            set => this[(int)Columns.UstId] = value;
        }

        public bool Premium
        {
            get => DecodeIntBool((int)Columns.Premium);
            set => EncodeIntBool((int)Columns.Premium, value);
        }

        public int RueckhalteGrund
        {
            get => GetValue<int>((int)Columns.RueckhalteGrund);
            set => this[(int)Columns.RueckhalteGrund] = value;
        }

        public int FulfillmentLieferant
        {
            get => GetValue<int>((int)Columns.FulfillmentLieferant);
            set => this[(int)Columns.FulfillmentLieferant] = value;
        }

        public string Kundenauftragsnummer
        {
            get => (string)this[(int)Columns.Kundenauftragsnummer];
            set => this[(int)Columns.Kundenauftragsnummer] = value;
        }

        public string AmazonServiceLevel
        {
            get => (string)this[(int)Columns.AmazonServiceLevel];
            set => this[(int)Columns.AmazonServiceLevel] = value;
        }

        public bool IstReadOnly
        {
            get => DecodeIntBool((int)Columns.IstReadOnly);
            set => EncodeIntBool((int)Columns.IstReadOnly, value);
        }

        public bool IstExterneRechnung
        {
            get => DecodeIntBool((int)Columns.IstExterneRechnung);
            set => EncodeIntBool((int)Columns.IstExterneRechnung, value);
        }

        public string Kampagne
        {
            get => (string)this[(int)Columns.Kampagne];
            set => this[(int)Columns.Kampagne] = value;
        }

        public string KampagneParam
        {
            get => (string)this[(int)Columns.KampagneParam];
            set => this[(int)Columns.KampagneParam] = value;
        }

        public string KampagneName
        {
            get => (string)this[(int)Columns.KampagneName];
            set => this[(int)Columns.KampagneName] = value;
        }

        public string UserAgent
        {
            get => (string)this[(int)Columns.UserAgent];
            set => this[(int)Columns.UserAgent] = value;
        }

        public string Referrer
        {
            get => (string)this[(int)Columns.Referrer];
            set => this[(int)Columns.Referrer] = value;
        }

        public int MaxLiefertage
        {
            get => GetValue<int>((int)Columns.MaxLiefertage);
            set => this[(int)Columns.MaxLiefertage] = value;
        }

        /// <summary>
        /// Each Columns member is registered with its tBestellung column name. Database names carry
        /// a type prefix (k, c, d, n, f) that the member names drop.
        /// </summary>
        protected override void RegisterColumns()
        {
            // Columns.ID is kBestellung, the key that GetById filters on and GetByShopId orders
            // by.
            RegisterColumn((int)Columns.ID, "kBestellung");
            RegisterColumn((int)Columns.Rechnung_kRechnung, "kRechnung");
            RegisterColumn((int)Columns.Benutzer_kBenutzer, "kBenutzer");
            RegisterColumn((int)Columns.Adresse_kAdresse, "kAdresse");
            RegisterColumn((int)Columns.Text_kText, "kText");
            RegisterColumn((int)Columns.Kunde_kKunde, "kKunde");
            RegisterColumn((int)Columns.BestellNr, "cBestellNr");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Anmerkung, "cAnmerkung");
            RegisterColumn((int)Columns.Erstellt, "dErstellt");
            RegisterColumn((int)Columns.Zahlungsziel, "nZahlungsziel");
            RegisterColumn((int)Columns.VersandArt_kVersandArt, "kVersandArt");
            RegisterColumn((int)Columns.VersandBruttoPreis, "fVersandBruttoPreis");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.InetBestellung, "kInetBestellung");
            RegisterColumn((int)Columns.VersandInfo, "cVersandInfo");
            RegisterColumn((int)Columns.Versandt, "dVersandt");
            RegisterColumn((int)Columns.IdentCode, "cIdentCode");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.Lieferdatum, "dLieferdatum");
            RegisterColumn((int)Columns.BestellHinweis, "kBestellHinweis");
            RegisterColumn((int)Columns.Erloeskonto, "cErloeskonto");
            RegisterColumn((int)Columns.Waehrung, "cWaehrung");
            RegisterColumn((int)Columns.Faktor, "fFaktor");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Logistik, "kLogistik");
            RegisterColumn((int)Columns.Platform, "nPlatform");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Gutschein, "fGutschein");
            RegisterColumn((int)Columns.Gedruckt, "dGedruckt");
            RegisterColumn((int)Columns.MailVersandt, "dMailVersandt");
            // This string is the column name and differs in case from the property name
            // InetBestellNr.
            RegisterColumn((int)Columns.InetBestellNr, "cInetBestellnr");
            RegisterColumn((int)Columns.ZahlungsArt, "kZahlungsArt");
            RegisterColumn((int)Columns.LieferAdresse, "kLieferAdresse");
            RegisterColumn((int)Columns.RechnungsAdresse, "kRechnungsAdresse");
            RegisterColumn((int)Columns.IGL, "nIGL");
            RegisterColumn((int)Columns.UStFrei, "nUStFrei");
            RegisterColumn((int)Columns.Status, "cStatus");
            RegisterColumn((int)Columns.VersandMail, "dVersandMail");
            RegisterColumn((int)Columns.ZahlungsMail, "dZahlungsMail");
            RegisterColumn((int)Columns.UserName, "cUserName");
            RegisterColumn((int)Columns.Verwendungszweck, "cVerwendungszweck");
            RegisterColumn((int)Columns.Skonto, "fSkonto");
            RegisterColumn((int)Columns.Color, "kColor");
            RegisterColumn((int)Columns.Storno, "nStorno");
            RegisterColumn((int)Columns.ModulID, "cModulID");
            RegisterColumn((int)Columns.ZahlungsTyp, "nZahlungsTyp");
            RegisterColumn((int)Columns.HatUpload, "nHatUpload");
            RegisterColumn((int)Columns.ZusatzGewicht, "fZusatzGewicht");
            RegisterColumn((int)Columns.KomplettAusgeliefert, "nKomplettAusgeliefert");
            RegisterColumn((int)Columns.Bezahlt, "dBezahlt");
            RegisterColumn((int)Columns.SplitBestellung, "kSplitBestellung");
            RegisterColumn((int)Columns.PUIZahlungsdaten, "cPUIZahlungsdaten");
            RegisterColumn((int)Columns.Prio, "nPrio");
            RegisterColumn((int)Columns.VersandlandISO, "cVersandlandISO");
            RegisterColumn((int)Columns.UstId, "cUstId");
            RegisterColumn((int)Columns.Premium, "nPremium");
            RegisterColumn((int)Columns.RueckhalteGrund, "kRueckhalteGrund");
            RegisterColumn((int)Columns.FulfillmentLieferant, "kFulfillmentLieferant");
            RegisterColumn((int)Columns.Kundenauftragsnummer, "cKundenauftragsnummer");
            RegisterColumn((int)Columns.AmazonServiceLevel, "cAmazonServiceLevel");
            RegisterColumn((int)Columns.IstReadOnly, "nIstReadOnly");
            RegisterColumn((int)Columns.IstExterneRechnung, "nIstExterneRechnung");
            RegisterColumn((int)Columns.Kampagne, "cKampagne");
            RegisterColumn((int)Columns.KampagneParam, "cKampagneParam");
            RegisterColumn((int)Columns.KampagneName, "cKampagneName");
            RegisterColumn((int)Columns.UserAgent, "cUserAgent");
            RegisterColumn((int)Columns.Referrer, "cReferrer");
            RegisterColumn((int)Columns.MaxLiefertage, "nMaxLiefertage");
        }

        /// <summary>
        /// The order as the shared model has it; ShopId is the marketplace order number and
        /// shipping costs are not read.
        /// </summary>
        public Bestellung ToBestellung()
        {
            // The currency is mapped from the ISO code in cWaehrung. KundeId takes the long kKunde
            // cast to int.
            return new Bestellung
            {
                WawiId = Id,
                Waehrung = WaehrungsUtil.MapFromIso(Waehrung),
                Versandkosten = decimal.Zero,
                Bestelldatum = Erstellt,
                Lieferdatum = Lieferdatum,
                ShopId = InetBestellNr,
                KundeId = (int)Kunde_kKunde
            };
        }

        /// <summary>
        /// ToBestellung with the merchant's note, the customer of the invoice address, the
        /// delivery address and the payment method.
        /// </summary>
        public Bestellung ToBestellung(DatabaseConnector wawi)
        {
            Bestellung bestellung = ToBestellung();
            bestellung.Händlerbemerkung = Anmerkung;
            // GetKunde and GetAnschrift receive the order built above, so they must run after
            // ToBestellung().
            bestellung.Kunde = TRechnungsadresse.GetKunde(wawi, bestellung);
            bestellung.Lieferanschrift = TLieferadresse.GetAnschrift(wawi, bestellung);
            // TZahlungsart is the CYLATRO table through the using alias. It is looked up by this
            // order's kZahlungsArt.
            bestellung.Zahlungsart = TZahlungsart.GetZahlungsart(wawi, ZahlungsArt);
            return bestellung;
        }

        /// <summary>
        /// Ids of zero or below are never queried and yield null; bWithoutCache forces a fresh read
        /// instead of a cached result.
        /// </summary>
        public static TBestellung GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            if (id <= 0)
                return null;

            var select = wawi.Select<TBestellung>().Where(Columns.ID, id);
            if (bWithoutCache)
                select.WithoutCache();

            return select.ExecuteFirst();
        }
        /// <summary>
        /// The order's delivery address id; null for an unknown order.
        /// </summary>
        public static int? GetLieferAdresseIdById(DatabaseConnector wawi, long id)
        {
            // This always goes through GetById's default read. Unlike GetKundeIdById, it offers no
            // way to force a fresh read.
            return GetById(wawi, id)?.LieferAdresse;
        }

        /// <summary>
        /// The order's customer id; null for an unknown order.
        /// </summary>
        public static long? GetKundeIdById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            return GetById(wawi, id, bWithoutCache)?.Kunde_kKunde;
        }

        /// <summary>
        /// The order this add-on imported (platform 140) for the shop under the marketplace's order
        /// number. The older schema holds no shop of this add-on on an order (its kShop is 0); it
        /// holds the company of the shop's access (kFirma), so shops of one company are not told
        /// apart.
        /// </summary>
        public static TBestellung GetByShopId(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            // A null order, or one without a marketplace number, returns null before any query
            // runs.
            if (string.IsNullOrEmpty(bestellung?.ShopId))
                return null;

            // If several orders share the marketplace number, platform and company, the one with
            // the highest kBestellung is returned. The shop settings are loaded from unicorn on
            // every call.
            return wawi.Select<TBestellung>()
                .Where(Columns.InetBestellNr, bestellung.ShopId)
                .Where(Columns.Platform, PlatformDraderel)
                .Where(Columns.Firma, (int)ShopSettings.Load(unicorn, shop).JtlAccess.Company)
                .OrderByDesc(Columns.ID)
                .ExecuteFirst();
        }

        /// <summary>
        /// The cancelled orders of this add-on (platform 140) created in the last days.
        /// </summary>
        public static List<TBestellung> GetStornoSinceDay(DatabaseConnector wawi, int days)
        {
            // The cutoff is local midnight today minus days. For example, days = 0 covers today
            // only, and days = 2 covers today and the two days before. The result has no ordering
            // and no row limit.
            return wawi.Select<TBestellung>()
                .Where(Columns.Storno, 1)
                .Where(Columns.Platform, PlatformDraderel)
                .Where(Columns.Erstellt, ">=", DateTime.Now.Date.AddDays(-days))
                .Execute();
        }
    }
}
