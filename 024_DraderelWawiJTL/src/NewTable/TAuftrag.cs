/*
 * Maps rows of the order table Verkauf.tAuftrag to typed properties, and offers static methods
 * that read, check and update orders through the connector's Select builder. Each property getter
 * reads its cell by a raw index, while the setter writes through the private Columns enum.
 * RegisterColumns binds those same indexes to database column names, so the index, the enum
 * ordinal and the registration must stay aligned. GetByShopId and GetAllByShopId find the order
 * that belongs to a shop Bestellung by trying several external order numbers in a fixed order, and
 * ask TAuftragMergeLog for a replacement order id when a number finds nothing. ToBestellung turns
 * a row back into a Bestellung, filling in remark, customer, address and payment data from the
 * related tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.CYLATRO.NewTable;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TAuftrag : WawiTable
    {
        /// <summary>
        /// Passes the Columns enum type to WawiTable. Its ordinals (ID = 0 up to Pending = 64) are
        /// the indexes that the getters read and that RegisterColumns binds to column names.
        /// </summary>
        public TAuftrag()
            : base(typeof (TAuftrag.Columns))
        {
        }

        public override bool AutoIncrement => true;

        /// <summary>
        /// Includes the Verkauf schema. SetRechnungsSperreForSpecificWawiShop writes its own SQL
        /// text and does not use this name.
        /// </summary>
        public override string TableName => "Verkauf.tAuftrag";

        public int Benutzer
        {
            // Reads by raw index 1. That index must equal the ordinal of Columns.Benutzer and the
            // index registered for kBenutzer. The setter goes through the enum, so if the two
            // drift apart, reads and writes hit different columns. The same rule holds for every
            // GetValue index below.
            get => this.GetValue<int>(1);
            set => this[TAuftrag.Columns.Benutzer] = value;
        }

        public int Kunde
        {
            get => this.GetValue<int>(2);
            set => this[TAuftrag.Columns.Kunde] = value;
        }

        public string AuftragsNr
        {
            // String columns are cast straight from the indexer. A null cell reads as null, and a
            // cell of any other type would throw InvalidCastException.
            get => (string) this[TAuftrag.Columns.AuftragsNr];
            set => this[TAuftrag.Columns.AuftragsNr] = value;
        }

        public int Type
        {
            get => this.GetValue<int>(4);
            set => this[TAuftrag.Columns.Type] = value;
        }

        public DateTime? Erstellt
        {
            // Casting the indexer's object to DateTime? gives null for a null cell and unboxes a
            // stored DateTime otherwise.
            get => (DateTime?) this[TAuftrag.Columns.Erstellt];
            set => this[TAuftrag.Columns.Erstellt] = value;
        }

        public int Shopauftrag
        {
            get => this.GetValue<int>(6);
            set => this[TAuftrag.Columns.Shopauftrag] = value;
        }

        public int Beschreibung
        {
            get => this.GetValue<int>(7);
            set => this[TAuftrag.Columns.Beschreibung] = value;
        }

        public string Inet
        {
            get => (string) this[TAuftrag.Columns.Inet];
            set => this[TAuftrag.Columns.Inet] = value;
        }

        public string Waehrung
        {
            get => (string) this[TAuftrag.Columns.Waehrung];
            set => this[TAuftrag.Columns.Waehrung] = value;
        }

        public Decimal Faktor
        {
            get => this.GetValue<Decimal>(10);
            set => this[TAuftrag.Columns.Faktor] = value;
        }

        public int Shop
        {
            get => this.GetValue<int>(11);
            set => this[TAuftrag.Columns.Shop] = value;
        }

        public int FirmaHistory
        {
            get => this.GetValue<int>(12);
            set => this[TAuftrag.Columns.FirmaHistory] = value;
        }

        public int Platform
        {
            get => this.GetValue<int>(13);
            set => this[TAuftrag.Columns.Platform] = value;
        }

        public int Sprache
        {
            get => this.GetValue<int>(14);
            set => this[TAuftrag.Columns.Sprache] = value;
        }

        public string ExterneAuftragsnummer
        {
            get => (string) this[TAuftrag.Columns.ExterneAuftragsnummer];
            set => this[TAuftrag.Columns.ExterneAuftragsnummer] = value;
        }

        public UStFrei Steuereinstellung
        {
            // The column holds an int. The getter casts it to UStFrei and the setter stores the
            // enum's int value, so the UStFrei values must match the numbers in the column.
            get => (UStFrei) this.GetValue<int>(16);
            set => this[TAuftrag.Columns.Steuereinstellung] = (int) value;
        }

        public string EbayUsername
        {
            get => (string) this[TAuftrag.Columns.EbayUsername];
            set => this[TAuftrag.Columns.EbayUsername] = value;
        }

        public string ShopZahlungsmodul
        {
            get => (string) this[TAuftrag.Columns.ShopZahlungsmodul];
            set => this[TAuftrag.Columns.ShopZahlungsmodul] = value;
        }

        public int HatUpload
        {
            get => this.GetValue<int>(19);
            set => this[TAuftrag.Columns.HatUpload] = value;
        }

        public Decimal ZusatzGewicht
        {
            get => this.GetValue<Decimal>(20);
            set => this[TAuftrag.Columns.ZusatzGewicht] = value;
        }

        public string VersandlandISO
        {
            get => (string) this[TAuftrag.Columns.VersandlandISO];
            set => this[TAuftrag.Columns.VersandlandISO] = value;
        }

        public string VersandlandBundeslandKuerzel
        {
            get => (string) this[TAuftrag.Columns.VersandlandBundeslandKuerzel];
            set => this[TAuftrag.Columns.VersandlandBundeslandKuerzel] = value;
        }

        public string VersandlandWaehrung
        {
            get => (string) this[TAuftrag.Columns.VersandlandWaehrung];
            set => this[TAuftrag.Columns.VersandlandWaehrung] = value;
        }

        public Decimal VersandlandWaehrungFaktor
        {
            get => this.GetValue<Decimal>(24);
            set => this[TAuftrag.Columns.VersandlandWaehrungFaktor] = value;
        }

        public int VersandArt
        {
            get => this.GetValue<int>(25);
            set => this[TAuftrag.Columns.VersandArt] = value;
        }

        public int ZahlungszielTage
        {
            get => this.GetValue<int>(26);
            set => this[TAuftrag.Columns.ZahlungszielTage] = value;
        }

        public DateTime? VoraussichtlichesLieferdatum
        {
            get => (DateTime?) this[TAuftrag.Columns.VoraussichtlichesLieferdatum];
            set => this[TAuftrag.Columns.VoraussichtlichesLieferdatum] = value;
        }

        public DateTime? AuslieferDatum
        {
            get => (DateTime?) this[TAuftrag.Columns.AuslieferDatum];
            set => this[TAuftrag.Columns.AuslieferDatum] = value;
        }

        public Decimal Skonto
        {
            get => this.GetValue<Decimal>(29);
            set => this[TAuftrag.Columns.Skonto] = value;
        }

        public int SkontoTage
        {
            get => this.GetValue<int>(30);
            set => this[TAuftrag.Columns.SkontoTage] = value;
        }

        public int VorgangStatus
        {
            get => this.GetValue<int>(31);
            set => this[TAuftrag.Columns.VorgangStatus] = value;
        }

        public byte Storno
        {
            // A byte flag. GetById treats 0 as not cancelled, and GetStornoSinceDay selects rows
            // where it is 1.
            get => this.GetValue<byte>(32);
            set => this[TAuftrag.Columns.Storno] = value;
        }

        public bool KomplettAusgeliefert
        {
            // The column holds an int, and DecodeIntBool/EncodeIntBool convert it to and from
            // bool. GetNonSent filters this column with false.
            get => this.DecodeIntBool(TAuftrag.Columns.KomplettAusgeliefert);
            set => this.EncodeIntBool(TAuftrag.Columns.KomplettAusgeliefert, value);
        }

        public int LieferPrioritaet
        {
            get => this.GetValue<int>(34);
            set => this[TAuftrag.Columns.LieferPrioritaet] = value;
        }

        public bool PremiumVersand
        {
            // Same int-backed bool handling as KomplettAusgeliefert.
            get => this.DecodeIntBool(TAuftrag.Columns.PremiumVersand);
            set => this.EncodeIntBool(TAuftrag.Columns.PremiumVersand, value);
        }

        public int RueckhalteGrund
        {
            get => this.GetValue<int>(36);
            set => this[TAuftrag.Columns.RueckhalteGrund] = value;
        }

        public int Zahlungsart
        {
            get => this.GetValue<int>(37);
            set => this[TAuftrag.Columns.Zahlungsart] = value;
        }

        public int? Warenlager
        {
            get => this.GetValue<int>(38);
            set => this[TAuftrag.Columns.Warenlager] = value;
        }

        public bool IstExterneRechnung
        {
            // SetRechnungsSperreForSpecificWawiShop writes this column together with nIstReadOnly,
            // always to the same value, for every order of a shop.
            get => this.DecodeIntBool(TAuftrag.Columns.IstExterneRechnung);
            set => this.EncodeIntBool(TAuftrag.Columns.IstExterneRechnung, value);
        }

        public bool IstReadOnly
        {
            get => this.DecodeIntBool(TAuftrag.Columns.IstReadOnly);
            set => this.EncodeIntBool(TAuftrag.Columns.IstReadOnly, value);
        }

        public int? MaxLiefertage
        {
            get => this.GetValue<int>(41);
            set => this[TAuftrag.Columns.MaxLiefertage] = value;
        }

        public string OutboundId
        {
            get => (string) this[TAuftrag.Columns.OutboundId];
            set => this[TAuftrag.Columns.OutboundId] = value;
        }

        public int FulfillmentLieferant
        {
            get => this.GetValue<int>(43);
            set => this[TAuftrag.Columns.FulfillmentLieferant] = value;
        }

        public string UstId
        {
            get => (string) this[TAuftrag.Columns.UstId];
            set => this[TAuftrag.Columns.UstId] = value;
        }

        public int Archiv
        {
            get => this.GetValue<int>(45);
            set => this[TAuftrag.Columns.Archiv] = value;
        }

        public int Reserviert
        {
            get => this.GetValue<int>(46);
            set => this[TAuftrag.Columns.Reserviert] = value;
        }

        public int Debitorennr
        {
            get => this.GetValue<int>(47);
            set => this[TAuftrag.Columns.Debitorennr] = value;
        }

        public int AuftragStatus
        {
            get => this.GetValue<int>(48);
            set => this[TAuftrag.Columns.AuftragStatus] = value;
        }

        public string KundenAuftragsnummer
        {
            get => (string) this[TAuftrag.Columns.KundenAuftragsnummer];
            set => this[TAuftrag.Columns.KundenAuftragsnummer] = value;
        }

        public string AmazonServiceLevel
        {
            get => (string) this[TAuftrag.Columns.AmazonServiceLevel];
            set => this[TAuftrag.Columns.AmazonServiceLevel] = value;
        }

        public DateTime? ExternesErstelldatum
        {
            get => (DateTime?) this[TAuftrag.Columns.ExternesErstelldatum];
            set => this[TAuftrag.Columns.ExternesErstelldatum] = value;
        }

        public int Farbe
        {
            get => this.GetValue<int>(52);
            set => this[TAuftrag.Columns.Farbe] = value;
        }

        public Decimal Finanzierungskosten
        {
            get => this.GetValue<Decimal>(53);
            set => this[TAuftrag.Columns.Finanzierungskosten] = value;
        }

        public int? AuftragQuelle
        {
            get => this.GetValue<int>(54);
            set => this[TAuftrag.Columns.AuftragQuelle] = value;
        }

        public int? AuftragQuelleAktion
        {
            get => this.GetValue<int>(55);
            set => this[TAuftrag.Columns.AuftragQuelleAktion] = value;
        }

        public int? ArtikelKarton
        {
            get => this.GetValue<int>(56);
            set => this[TAuftrag.Columns.ArtikelKarton] = value;
        }

        public int? AmazonUser
        {
            get => this.GetValue<int>(57);
            set => this[TAuftrag.Columns.AmazonUser] = value;
        }

        public string KundenNr
        {
            get => (string) this[TAuftrag.Columns.KundenNr];
            set => this[TAuftrag.Columns.KundenNr] = value;
        }

        public int Kundengruppe
        {
            get => this.GetValue<int>(59);
            set => this[TAuftrag.Columns.Kundengruppe] = value;
        }

        public DateTime? ErstelltWawi
        {
            get => (DateTime?) this[TAuftrag.Columns.ErstelltWawi];
            set => this[TAuftrag.Columns.ErstelltWawi] = value;
        }

        public DateTime? AuslieferungAb
        {
            get => (DateTime?) this[TAuftrag.Columns.AuslieferungAb];
            set => this[TAuftrag.Columns.AuslieferungAb] = value;
        }

        public string KundeUstId
        {
            get => (string) this[TAuftrag.Columns.KundeUstId];
            set => this[TAuftrag.Columns.KundeUstId] = value;
        }

        public int IstDropshipping
        {
            get => this.GetValue<int>(63);
            set => this[TAuftrag.Columns.IstDropshipping] = value;
        }

        public int Pending
        {
            get => this.GetValue<int>(64);
            set => this[TAuftrag.Columns.Pending] = value;
        }

        /// <summary>
        /// Binds indexes 0 to 64, without gaps, to database column names in the order of the
        /// Columns enum. A new column needs an enum member in the same position, a RegisterColumn
        /// call with its ordinal, and a property that reads that index. Inserting a member in the
        /// middle would shift every later index.
        /// </summary>
        protected override void RegisterColumns()
        {
            this.RegisterColumn(0, "kAuftrag");
            this.RegisterColumn(1, "kBenutzer");
            this.RegisterColumn(2, "kKunde");
            this.RegisterColumn(3, "cAuftragsNr");
            this.RegisterColumn(4, "nType");
            this.RegisterColumn(5, "dErstellt");
            this.RegisterColumn(6, "kShopauftrag");
            this.RegisterColumn(7, "nBeschreibung");
            this.RegisterColumn(8, "cInet");
            this.RegisterColumn(9, "cWaehrung");
            this.RegisterColumn(10, "fFaktor");
            this.RegisterColumn(11, "kShop");
            this.RegisterColumn(12, "kFirmaHistory");
            this.RegisterColumn(13, "kPlattform");
            this.RegisterColumn(14, "kSprache");
            this.RegisterColumn(15, "cExterneAuftragsnummer");
            this.RegisterColumn(16, "nSteuereinstellung");
            this.RegisterColumn(17, "cEbayUsername");
            this.RegisterColumn(18, "cShopZahlungsmodul");
            this.RegisterColumn(19, "nHatUpload");
            this.RegisterColumn(20, "fZusatzGewicht");
            this.RegisterColumn(21, "cVersandlandISO");
            this.RegisterColumn(22, "cVersandlandBundeslandKuerzel");
            this.RegisterColumn(23, "cVersandlandWaehrung");
            this.RegisterColumn(24, "fVersandlandWaehrungFaktor");
            this.RegisterColumn(25, "kVersandArt");
            this.RegisterColumn(26, "nZahlungszielTage");
            this.RegisterColumn(27, "dVoraussichtlichesLieferdatum");
            this.RegisterColumn(28, "dAuslieferdatum");
            this.RegisterColumn(29, "fSkonto");
            this.RegisterColumn(30, "nSkontoTage");
            this.RegisterColumn(31, "kVorgangsstatus");
            this.RegisterColumn(32, "nStorno");
            this.RegisterColumn(33, "nKomplettAusgeliefert");
            this.RegisterColumn(34, "nLieferPrioritaet");
            this.RegisterColumn(35, "nPremiumVersand");
            this.RegisterColumn(36, "kRueckhaltegrund");
            this.RegisterColumn(37, "kZahlungsart");
            this.RegisterColumn(38, "kWarenlager");
            this.RegisterColumn(39, "nIstExterneRechnung");
            this.RegisterColumn(40, "nIstReadOnly");
            this.RegisterColumn(41, "nMaxLiefertage");
            this.RegisterColumn(42, "cOutboundId");
            this.RegisterColumn(43, "kFulfillmentLieferant");
            this.RegisterColumn(44, "cUstId");
            this.RegisterColumn(45, "nArchiv");
            this.RegisterColumn(46, "nReserviert");
            this.RegisterColumn(47, "nDebitorennr");
            this.RegisterColumn(48, "nAuftragStatus");
            this.RegisterColumn(49, "cKundenAuftragsnummer");
            this.RegisterColumn(50, "cAmazonServiceLevel");
            this.RegisterColumn(51, "dExternesErstelldatum");
            this.RegisterColumn(52, "kFarbe");
            this.RegisterColumn(53, "fFinanzierungskosten");
            this.RegisterColumn(54, "kAuftragQuelle");
            this.RegisterColumn(55, "nAuftragQuelleAktion");
            this.RegisterColumn(56, "kArtikelKarton");
            this.RegisterColumn(57, "kAmazonUser");
            this.RegisterColumn(58, "cKundenNr");
            this.RegisterColumn(59, "kKundengruppe");
            this.RegisterColumn(60, "dErstelltWawi");
            this.RegisterColumn(61, "dAuslieferungAb");
            this.RegisterColumn(62, "cKundeUstId");
            this.RegisterColumn(63, "nIstDropshipping");
            this.RegisterColumn(64, "nPending");
        }

        public static TAuftrag GetById(
            DatabaseConnector wawi,
            long id,
            bool bWithoutCache = false,
            bool allowSoftDeleted = true,
            bool forceReadOnly = true)
        {
            // Non-positive ids return null without a query. bWithoutCache forces a fresh read from
            // the database, as does a read that is not only for reading (forceReadOnly false): the
            // caller writes the order back, so it must not undo what was stored since a cached read.
            if (id <= 0L)
                return null;
            // Filters on Columns.ID, which is index 0 and is registered as kAuftrag, the key
            // column.
            SelectAction<TAuftrag> selectAction = wawi.Select<TAuftrag>().Where(TAuftrag.Columns.ID, id);
            if (bWithoutCache || !forceReadOnly)
                selectAction.WithoutCache();
            // ExecuteFirst can yield null when no row matches, and the return expression below
            // allows for that.
            TAuftrag auftrag = selectAction.ExecuteFirst();
            // The merchandise system deletes an order by cancelling it (Wawi.AuftragLoeschen): a
            // cancelled order is soft-deleted and reads as missing unless allowSoftDeleted.
            return allowSoftDeleted || auftrag == null || auftrag.Storno == 0 ? auftrag : null;
        }

        /// <summary>
        /// An id of 0 passes this check, but GetIdById returns null for it, so Exists(0) is false.
        /// Negative ids give false without any query.
        /// </summary>
        public static bool Exists(DatabaseConnector wawi, long id)
        {
            return id >= 0L && TAuftrag.GetIdById(wawi, id).HasValue;
        }

        /// <summary>
        /// Selects only the ID column, so just the key is loaded. Returns null for non-positive ids
        /// or when no row matches.
        /// </summary>
        private static long? GetIdById(DatabaseConnector wawi, long id)
        {
            if (id <= 0L)
                return new long?();
            return wawi.Select<TAuftrag>().ExplicitColumns(new Enum[1]
            {
                TAuftrag.Columns.ID
            }).Where(TAuftrag.Columns.ID, id).ExecuteFirst()?.Id;
        }

        /// <summary>
        /// Returns only the requested ids that exist and whose Platform equals
        /// JtlConnector.PlatformDraderel, so ids of other platforms are dropped. A null or empty
        /// input gives an empty list without a query. The input is enumerated only once, by ToList.
        /// </summary>
        public static List<long> GetIdsByIds(DatabaseConnector wawi, IEnumerable<long> ids)
        {
            if (ids == null)
                return new List<long>();
            List<long> list = ids.ToList();
            // Execute returns the matching rows, each holding only its ID, and Select projects
            // them to ids. The result's order depends on the query, not on the input order.
            return !list.Any() ? new List<long>() : wawi.Select<TAuftrag>().ExplicitColumns(new Enum[1]
            {
                TAuftrag.Columns.ID
            }).Where(TAuftrag.Columns.Platform, JtlConnector.PlatformDraderel).WhereIn(TAuftrag.Columns.ID, list).Execute().Select<TAuftrag, long>(x => x.Id).ToList<long>();
        }

        /// <summary>
        /// Sets nIstReadOnly and nIstExterneRechnung to 1 (sperren true) or 0 (sperren false) for
        /// every order whose kShop equals wawiShopId. Ids of 0 or less do nothing.
        /// </summary>
        public static void SetRechnungsSperreForSpecificWawiShop(
            DatabaseConnector wawi,
            long wawiShopId,
            bool sperren)
        {
            if (wawiShopId <= 0L)
                return;
            try
            {
                // wawiShopId is a long, so string.Format writes it as a plain number into the
                // statement. For example, wawiShopId 12 with sperren true gives "SET nIstReadOnly
                // = 1, nIstExterneRechnung = 1 WHERE kShop = 12".
                wawi.Execute(string.Format("UPDATE tAuftrag SET nIstReadOnly = {0}, nIstExterneRechnung = {1} WHERE kShop = {2}", sperren ? "1" : "0", sperren ? "1" : "0", wawiShopId));
            }
            catch (Exception ex)
            {
                // A failed update is only logged as a warning. The caller gets no exception and
                // cannot tell whether the rows changed.
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Loads only the VersandArt column. There is no id guard, so any id is queried. The result
        /// is null when no row matches, because ?. skips the property on a null row.
        /// </summary>
        public static int? GetVersandArtIdById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TAuftrag>().ExplicitColumns(new Enum[1]
            {
                TAuftrag.Columns.VersandArt
            }).Where(TAuftrag.Columns.ID, id).ExecuteFirst()?.VersandArt;
        }

        public static int? GetLieferAdresseIdById(DatabaseConnector wawi, long id)
        {
            return new int?();
        }

        /// <summary>
        /// Collects the requested order first, then every order that TAuftragMergeLog lists for
        /// this id, without duplicates.
        /// </summary>
        public static List<TAuftrag> GetSplitBestellungen(DatabaseConnector wawi, long id)
        {
            List<TAuftrag> list = new List<TAuftrag>();
            try
            {
                // GetById runs with its defaults here, so cancelled orders are included and the
                // cache may be used.
                TAuftrag requestedAuftrag = TAuftrag.GetById(wawi, id);
                if (requestedAuftrag != null)
                    list.Add(requestedAuftrag);
                foreach (int kAuftrag in TAuftragMergeLog.GetSplitBestellungen(wawi, id))
                {
                    TAuftrag tauftrag = TAuftrag.GetById(wawi, kAuftrag);
                    // Skips ids that no longer resolve to an order, and ids already in the list.
                    // For example, if the merge log returns the requested id again, it is not
                    // added twice.
                    if (tauftrag != null && !list.Any<TAuftrag>(res => res.Id == tauftrag.Id))
                        list.Add(tauftrag);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the collection, but the orders gathered so far are still
                // returned.
                Log.Warning(ex);
            }
            return list;
        }

        public static List<TAuftrag> GetStornoSinceDay(DatabaseConnector wawi, int iDays)
        {
            // Selects cancelled orders (Storno 1) of the Draderel platform created on or after
            // local now minus iDays. For example, iDays 7 at 10:00 on a given day includes orders
            // from 10:00 seven days earlier. iDays 0 gives only orders created from now on.
            return wawi.Select<TAuftrag>().Where(TAuftrag.Columns.Storno, 1).Where(TAuftrag.Columns.Platform, JtlConnector.PlatformDraderel).Where(TAuftrag.Columns.Erstellt, ">=", DateTime.Now.AddDays(-iDays)).Execute();
        }

        public static List<TAuftrag> GetNonSent(DatabaseConnector wawi)
        {
            // Unlike GetStornoSinceDay, this query has no Platform filter, so orders of every
            // platform that are not completely delivered are returned.
            return wawi.Select<TAuftrag>().Where(TAuftrag.Columns.KomplettAusgeliefert, false).Execute();
        }

        /// <summary>
        /// Resolves a Bestellung for a Wawi order id. It tries the id itself, then the id that
        /// TAuftragMergeLog maps it to, and finally a blank order that carries only the id.
        /// </summary>
        public static Bestellung GetBestellung(DatabaseConnector wawi, long wawiId)
        {
            TAuftrag tAuftrag = wawi.Select<TAuftrag>().Where(TAuftrag.Columns.ID, wawiId).ExecuteFirst();
            if (tAuftrag != null)
                return tAuftrag.ToBestellung(wawi);
            try
            {
                int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, wawiId);
                // Only a positive id from the merge log leads to a second query. Any exception
                // from the merge log or from this query is ignored, and the method falls through
                // to the blank order.
                if (newWawiOrderId > 0)
                    tAuftrag = wawi.Select<TAuftrag>().Where(TAuftrag.Columns.ID, newWawiOrderId).ExecuteFirst();
            }
            catch
            {
            }
            if (tAuftrag != null)
                return tAuftrag.ToBestellung(wawi);
            // The blank TAuftrag has only Id set. ToBestellung(wawi) still loads the remark,
            // addresses and customer by that id, so the result can hold related data even when the
            // order row itself is missing.
            return new TAuftrag()
            {
                Id = wawiId
            }.ToBestellung(wawi);
        }

        /// <summary>
        /// Returns one order for a shop Bestellung, or null. The candidates come from
        /// GetAllByShopId, and wawiArtIdAlreadyMapped lets the caller skip orders it has already
        /// assigned.
        /// </summary>
        public static TAuftrag GetByShopId(
            DatabaseConnector wawi,
            DatabaseConnector unicorn,
            UShop shop,
            Bestellung bestellung,
            List<long> wawiArtIdAlreadyMapped = null,
            bool useBestellnummerInsteadOfShopId = false,
            DateTime? oldestDate = null)
        {
            // Without an oldestDate, the cut-off is 2001-01-01 00:00:01. Every query below still
            // filters on Erstellt, so this default lets in practically every order.
            if (!oldestDate.HasValue)
                oldestDate = new DateTime(2001, 1, 1, 0, 0, 1);
            // The first search uses the name of bestellung.Shop.Marketplace. Only when that finds
            // nothing is it repeated with ManuellerMarktplatz, and only if that value is
            // non-empty.
            List<TAuftrag> auftraege = TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, bestellung.Shop.Marketplace.ToString(), useBestellnummerInsteadOfShopId, oldestDate);
            if (auftraege == null || auftraege.Count == 0)
            {
                if (string.IsNullOrEmpty(bestellung.ManuellerMarktplatz))
                    return null;
                auftraege = TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, bestellung.ManuellerMarktplatz, useBestellnummerInsteadOfShopId, oldestDate);
            }
            if (auftraege == null)
                return null;
            if (auftraege.Count == 0)
                return null;
            // Returns the first candidate whose Id is not yet in wawiArtIdAlreadyMapped. If every
            // candidate is already mapped, the loop ends and the first candidate is returned
            // anyway.
            if (wawiArtIdAlreadyMapped != null && wawiArtIdAlreadyMapped.Count > 0)
            {
                foreach (TAuftrag tauftrag in auftraege)
                {
                    if (!wawiArtIdAlreadyMapped.Contains(tauftrag.Id))
                        return tauftrag;
                }
            }
            // The candidate lists from GetAllByShopId are sorted by descending ID, or hold a
            // single row from the merge log, so First is the newest matching order.
            return auftraege.First<TAuftrag>();
        }

        /// <summary>
        /// Tries candidate external order numbers in sequence and returns the first non-empty
        /// result. Each candidate is tried by exact match, then by prefix match, then through the
        /// merge log. The candidates are the configured form, the configured-strategy form, the
        /// bare number and the number with the marketplace name. If all of them fail, the whole
        /// search runs once more based on Bestellnummer.
        /// </summary>
        public static List<TAuftrag> GetAllByShopId(
            DatabaseConnector wawi,
            DatabaseConnector unicorn,
            UShop shop,
            Bestellung bestellung,
            string marketplaceName,
            bool useBestellnummerInsteadOfShopId = false,
            DateTime? oldestDate = null)
        {
            if (!oldestDate.HasValue)
                oldestDate = new DateTime(2001, 1, 1, 0, 0, 1);
            // Shop settings come from the unicorn connector, while every order query below runs
            // against the wawi connector.
            ShopSettings shopSettings = ShopSettings.Load(unicorn, shop);
            bool useMarketplaceOrderId = shopSettings.UseMarketplaceOrderId;
            bool attachMarketplaceName = shopSettings.UseMarketplaceOrderIdStrategy == ShopSettings.UseMarketplaceOrderIdStrategyEnum.AttachToExternal;
            string shopId = bestellung.ShopId;
            // A non-empty Bestellnummer replaces ShopId as the base number for every candidate
            // below when useBestellnummerInsteadOfShopId is set or ShopId is empty.
            if (!string.IsNullOrEmpty(bestellung.Bestellnummer) && (useBestellnummerInsteadOfShopId || string.IsNullOrEmpty(shopId)))
                shopId = bestellung.Bestellnummer;
            string external;
            // With the AttachToExternal strategy, the marketplace name is appended after a space.
            // For example, shopId "4711" and marketplace "Amazon" give "4711 Amazon".
            if (attachMarketplaceName)
            {
                external = shopId + " " + marketplaceName;
            }
            else
                external = shopId;
            // Bypasses the cache so that orders imported moments ago are seen. Results are sorted
            // by descending ID, so the newest order comes first.
            List<TAuftrag> exactOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ExterneAuftragsnummer, external).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (exactOrders.Count > 0)
                return exactOrders;
            // The LIKE pattern is the candidate followed by a space and %, so it matches numbers
            // that carry a suffix. For example, "4711 %" matches "4711 Amazon" but not "47110".
            // Single quotes are doubled for the SQL literal, so O'Neil becomes O''Neil.
            List<TAuftrag> suffixOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).WhereRaw(TAuftrag.Columns.ExterneAuftragsnummer, "LIKE '" + external?.Replace("'", "''") + " %'").OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (suffixOrders.Count > 0)
                return suffixOrders;
            // A positive id from the merge log is loaded with the same date cut-off. Any exception
            // is swallowed, so the search moves on to the next candidate.
            try
            {
                int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, external);
                if (newWawiOrderId > 0)
                {
                    List<TAuftrag> mergedOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ID, newWawiOrderId).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).Execute();
                    if (mergedOrders.Count > 0)
                        return mergedOrders;
                }
            }
            catch
            {
            }
            // Built from the same inputs as external, one branch for each combination of
            // UseMarketplaceOrderId and the attach strategy.
            string configuredExternal;
            if (useMarketplaceOrderId)
            {
                if (attachMarketplaceName)
                {
                    configuredExternal = shopId + " " + marketplaceName;
                }
                else
                    configuredExternal = shopId;
            }
            else if (attachMarketplaceName)
            {
                configuredExternal = shopId + " " + marketplaceName;
            }
            else
                configuredExternal = shopId;
            List<TAuftrag> configuredExactOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ExterneAuftragsnummer, configuredExternal).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (configuredExactOrders.Count > 0)
                return configuredExactOrders;
            List<TAuftrag> configuredSuffixOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).WhereRaw(TAuftrag.Columns.ExterneAuftragsnummer, "LIKE '" + configuredExternal?.Replace("'", "''") + " %'").OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (configuredSuffixOrders.Count > 0)
                return configuredSuffixOrders;
            try
            {
                int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, configuredExternal);
                if (newWawiOrderId > 0)
                {
                    List<TAuftrag> mergedOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ID, newWawiOrderId).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).Execute();
                    if (mergedOrders.Count > 0)
                        return mergedOrders;
                }
            }
            catch
            {
            }
            // The bare shop number, without any marketplace name, regardless of the configured
            // strategy.
            List<TAuftrag> shopIdExactOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ExterneAuftragsnummer, shopId).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (shopIdExactOrders.Count > 0)
                return shopIdExactOrders;
            List<TAuftrag> shopIdSuffixOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).WhereRaw(TAuftrag.Columns.ExterneAuftragsnummer, "LIKE '" + shopId?.Replace("'", "''") + " %'").OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (shopIdSuffixOrders.Count > 0)
                return shopIdSuffixOrders;
            try
            {
                int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, shopId);
                if (newWawiOrderId > 0)
                {
                    List<TAuftrag> mergedOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ID, newWawiOrderId).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).Execute();
                    if (mergedOrders.Count > 0)
                        return mergedOrders;
                }
            }
            catch
            {
            }
            // Always appends the marketplace name after a space, even when the configured strategy
            // does not attach it.
            string externalWithMarketplace = shopId + " " + marketplaceName;
            List<TAuftrag> marketplaceExactOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ExterneAuftragsnummer, externalWithMarketplace).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (marketplaceExactOrders.Count > 0)
                return marketplaceExactOrders;
            // externalWithMarketplace is never null here because concatenation always yields a
            // string, so no null-conditional is needed.
            List<TAuftrag> marketplaceSuffixOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).WhereRaw(TAuftrag.Columns.ExterneAuftragsnummer, "LIKE '" + externalWithMarketplace.Replace("'", "''") + " %'").OrderByDesc(TAuftrag.Columns.ID).Execute();
            if (marketplaceSuffixOrders.Count > 0)
                return marketplaceSuffixOrders;
            try
            {
                int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, externalWithMarketplace);
                if (newWawiOrderId > 0)
                {
                    List<TAuftrag> mergedOrders = wawi.Select<TAuftrag>().WithoutCache().Where(TAuftrag.Columns.ID, newWawiOrderId).Where(TAuftrag.Columns.Erstellt, ">=", oldestDate).Execute();
                    if (mergedOrders.Count > 0)
                        return mergedOrders;
                }
            }
            catch
            {
            }
            // When nothing matched and this call did not already use Bestellnummer, the search
            // runs once more with useBestellnummerInsteadOfShopId true. That inner call returns
            // null at this point, so there is at most one extra pass. For example, with ShopId
            // "A1" and Bestellnummer "B2", the second pass searches for "B2". If Bestellnummer is
            // empty, the second pass repeats the searches with ShopId.
            return useBestellnummerInsteadOfShopId ? null : TAuftrag.GetAllByShopId(wawi, unicorn, shop, bestellung, marketplaceName, true, oldestDate);
        }

        /// <summary>
        /// Builds a Bestellung from this row alone, without queries. AuftragsNr becomes ShopId, the
        /// ISO currency code is mapped through WaehrungsUtil, and shipping costs are always zero.
        /// </summary>
        public Bestellung ToBestellung()
        {
            return new Bestellung()
            {
                WawiId = this.Id,
                Waehrung = WaehrungsUtil.MapFromIso(this.Waehrung),
                Versandkosten = Decimal.Zero,
                Bestelldatum = this.Erstellt,
                Lieferdatum = this.VoraussichtlichesLieferdatum,
                ShopId = this.AuftragsNr,
                KundeId = this.Kunde
            };
        }

        /// <summary>
        /// Adds data from related tables to the row-only Bestellung. Each lookup is keyed by the
        /// order id or by the ids held in this row.
        /// </summary>
        public Bestellung ToBestellung(DatabaseConnector wawi)
        {
            Bestellung bestellung = this.ToBestellung();
            bestellung.Händlerbemerkung = TAuftragText.GetAnmerkung(wawi, bestellung.WawiId);
            bestellung.Kunde = TAuftragAdresse.GetKundeFromRechnungsadresseByAuftragId(wawi, bestellung.WawiId);
            // Writes into the Kunde object assigned on the line before, so that assignment must
            // come first. The customer number comes from the customer row named by KundeId.
            bestellung.Kunde.Kundennummer = TKunde.GetById(wawi, bestellung.KundeId).KundenNr;
            bestellung.Lieferanschrift = TAuftragAdresse.GetLieferadresseAnschriftByAuftragId(wawi, bestellung.WawiId);
            // The payment method is resolved from this row's kZahlungsart value.
            bestellung.Zahlungsart = TZahlungsart.GetZahlungsart(wawi, this.Zahlungsart);
            return bestellung;
        }

        /// <summary>
        /// Wraps this order in a JtlDbType_spAuftragEckdatenBerechnen_Input built from it.
        /// </summary>
        public JtlDbType_spAuftragEckdatenBerechnen_Input ConvertToSpAuftragEckdatenBerechnen_Input_Identity() => new JtlDbType_spAuftragEckdatenBerechnen_Input(this);

        /// <summary>
        /// The ordinal of each member is the index that its property reads and that RegisterColumns
        /// registers. Reordering or inserting members shifts every later mapping.
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// Ordinal 0, registered as kAuftrag. Every lookup by id filters on this member.
            /// </summary>
            ID,
            Benutzer,
            Kunde,
            AuftragsNr,
            Type,
            Erstellt,
            Shopauftrag,
            Beschreibung,
            Inet,
            Waehrung,
            Faktor,
            Shop,
            FirmaHistory,
            Platform,
            Sprache,
            ExterneAuftragsnummer,
            Steuereinstellung,
            EbayUsername,
            ShopZahlungsmodul,
            HatUpload,
            ZusatzGewicht,
            VersandlandISO,
            VersandlandBundeslandKuerzel,
            VersandlandWaehrung,
            VersandlandWaehrungFaktor,
            VersandArt,
            ZahlungszielTage,
            VoraussichtlichesLieferdatum,
            AuslieferDatum,
            Skonto,
            SkontoTage,
            VorgangStatus,
            Storno,
            KomplettAusgeliefert,
            LieferPrioritaet,
            PremiumVersand,
            RueckhalteGrund,
            Zahlungsart,
            Warenlager,
            IstExterneRechnung,
            IstReadOnly,
            MaxLiefertage,
            OutboundId,
            FulfillmentLieferant,
            UstId,
            Archiv,
            Reserviert,
            Debitorennr,
            AuftragStatus,
            KundenAuftragsnummer,
            AmazonServiceLevel,
            ExternesErstelldatum,
            Farbe,
            Finanzierungskosten,
            AuftragQuelle,
            AuftragQuelleAktion,
            ArtikelKarton,
            AmazonUser,
            KundenNr,
            Kundengruppe,
            ErstelltWawi,
            AuslieferungAb,
            KundeUstId,
            IstDropshipping,
            Pending,
        }
    }
}
