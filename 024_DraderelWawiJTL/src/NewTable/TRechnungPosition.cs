/*
 * Maps rows of the invoice position table to typed properties and writes new invoice positions
 * built from order positions and marketplace invoice data. Each property reads or writes one
 * column by its Columns index, and RegisterColumns ties every index to its database column name.
 * CreateVersandpositionen and Create check their arguments, copy fields from the matching order
 * position while letting marketplace values override tax rate, net price and discount, compute
 * fixed net and gross totals, insert each row and record its new Id in rollupDic under CS_CLASS.
 * Create also reads and updates the already invoiced amount per position in the unicorn store
 * through UBestellungPosition. Rollup deletes rows by a list of Ids, which is the kind of list
 * collected in rollupDic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed partial class TRechnungPosition : WawiTable
    {
        #region enums & variables

        /// <summary>
        /// Used as the prefix of log messages and as the key under which every inserted row Id is
        /// added to rollupDic.
        /// </summary>
        private const string CS_CLASS = "TRechnungPosition";

        /// <summary>
        /// Each member's integer value is the column index passed to GetValue, the indexer and
        /// RegisterColumn, and each member gets its database column name in RegisterColumns.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// Key column; Rollup builds its DELETE condition from the column name registered for
            /// this member.
            /// </summary>
            ID,
            Rechnung,
            Auftrag,
            AuftragPosition,
            Artikel,
            ArtNr,
            Name,
            Einheit,
            Anzahl,
            MwSt,
            VkNetto,
            Rabatt,
            Type,
            KonfigVaterRechnungPos,
            StuecklisteRechnungPos,
            Gewicht,
            Versandgewicht,
            EkNetto,
            Sort,
            Steuerschluessel,
            Steuerklasse,
            WertNettoGesamtFixiert,
            WertBruttoGesamtFixiert,
        }
        #endregion

        #region constructors

        /// <summary>
        /// The base class receives the Columns enum type, which lists the columns this table works
        /// with.
        /// </summary>
        public TRechnungPosition() : base(typeof(Columns))
        { }
        #endregion

        #region properties override

        /// <summary>
        /// Includes the schema prefix, and Rollup puts this string directly into its DELETE
        /// statement.
        /// </summary>
        public override string TableName
        {
            get { return "Rechnung.tRechnungPosition"; }
        }

        /// <summary>
        /// The create methods read Id right after wawi.Insert and store it in rollupDic and as a
        /// parent reference, so they rely on the key being produced on insert.
        /// </summary>
        public override bool AutoIncrement
        {
            get { return true; }
        }
        #endregion

        #region properties

        /// <summary>
        /// The create methods cast the long tRechnung.Id to int before assigning it here.
        /// </summary>
        public int Rechnung
        {
            get { return GetValue<int>((int)Columns.Rechnung); }
            set { this[Columns.Rechnung] = value; }
        }

        public int Auftrag
        {
            get { return GetValue<int>((int)Columns.Auftrag); }
            set { this[Columns.Auftrag] = value; }
        }

        public int AuftragPosition
        {
            get { return GetValue<int>((int)Columns.AuftragPosition); }
            set { this[Columns.AuftragPosition] = value; }
        }

        /// <summary>
        /// Nullable, so shipping rows can be written with no article; the getter reads the column
        /// through GetValue&lt;int&gt;.
        /// </summary>
        public int? Artikel
        {
            get { return GetValue<int>((int)Columns.Artikel); }
            set { this[Columns.Artikel] = value; }
        }

        /// <summary>
        /// The setter shortens the value to Limit.ArtNr with Cut, and a null value is stored as
        /// null without being cut.
        /// </summary>
        public string ArtNr
        {
            get { return this[Columns.ArtNr] as string; }
            set { this[Columns.ArtNr] = value?.Cut(Limit.ArtNr); }
        }

        /// <summary>
        /// Shortened to Limit.Name on assignment, in the same way as ArtNr.
        /// </summary>
        public string Name
        {
            get { return this[Columns.Name] as string; }
            set { this[Columns.Name] = value?.Cut(Limit.Name); }
        }

        /// <summary>
        /// Shortened to Limit.Einheit on assignment; null passes through unchanged.
        /// </summary>
        public string Einheit
        {
            get { return this[Columns.Einheit] as string; }
            set { this[Columns.Einheit] = value?.Cut(Limit.Einheit); }
        }

        /// <summary>
        /// Quantity on the invoice; the create methods multiply it by VkNetto to get
        /// WertNettoGesamtFixiert, and Create sums it over existing rows to find how much of an
        /// order position is already invoiced.
        /// </summary>
        public decimal Anzahl
        {
            get { return GetValue<decimal>((int)Columns.Anzahl); }
            set { this[Columns.Anzahl] = value; }
        }

        public decimal MwSt
        {
            get { return GetValue<decimal>((int)Columns.MwSt); }
            set { this[Columns.MwSt] = value; }
        }

        /// <summary>
        /// Net unit price; the create methods use the marketplace price only when it is at least
        /// 0.01, else the order position's VKNetto.
        /// </summary>
        public decimal VkNetto
        {
            get { return GetValue<decimal>((int)Columns.VkNetto); }
            set { this[Columns.VkNetto] = value; }
        }

        /// <summary>
        /// Discount per unit; it is stored but not subtracted when the fixed totals are computed.
        /// </summary>
        public decimal Rabatt
        {
            get { return GetValue<decimal>((int)Columns.Rabatt); }
            set { this[Columns.Rabatt] = value; }
        }

        /// <summary>
        /// Copied as an int from the Type of the matching order position.
        /// </summary>
        public int Type
        {
            get { return GetValue<int>((int)Columns.Type); }
            set { this[Columns.Type] = value; }
        }

        /// <summary>
        /// In Create, a child line gets the Id of the invoice row inserted for its configurator
        /// parent, while the parent row itself gets its order position's KonfigVater key when that
        /// is positive, else null.
        /// </summary>
        public int? KonfigVaterRechnungPos
        {
            get { return GetValue<int>((int)Columns.KonfigVaterRechnungPos); }
            set { this[Columns.KonfigVaterRechnungPos] = value; }
        }

        /// <summary>
        /// Set on a line's row to the Id of the bill-of-materials head row inserted for it; head
        /// rows themselves take their order position's AuftragStueckliste key when positive, else
        /// null.
        /// </summary>
        public int? StuecklisteRechnungPos
        {
            get { return GetValue<int>((int)Columns.StuecklisteRechnungPos); }
            set { this[Columns.StuecklisteRechnungPos] = value; }
        }

        /// <summary>
        /// Always set to 0 by the create methods, like Versandgewicht.
        /// </summary>
        public decimal Gewicht
        {
            get { return GetValue<decimal>((int)Columns.Gewicht); }
            set { this[Columns.Gewicht] = value; }
        }

        public decimal Versandgewicht
        {
            get { return GetValue<decimal>((int)Columns.Versandgewicht); }
            set { this[Columns.Versandgewicht] = value; }
        }

        public decimal EkNetto
        {
            get { return GetValue<decimal>((int)Columns.EkNetto); }
            set { this[Columns.EkNetto] = value; }
        }

        /// <summary>
        /// Position of the row within the invoice; CreateVersandpositionen continues after the
        /// highest Sort for the same invoice and order, while Create starts at 1.
        /// </summary>
        public int Sort
        {
            get { return GetValue<int>((int)Columns.Sort); }
            set { this[Columns.Sort] = value; }
        }

        public int? Steuerschluessel
        {
            get { return GetValue<int>((int)Columns.Steuerschluessel); }
            set { this[Columns.Steuerschluessel] = value; }
        }


        public int? Steuerklasse
        {
            get { return GetValue<int>((int)Columns.Steuerklasse); }
            set { this[Columns.Steuerklasse] = value; }
        }

        /// <summary>
        /// Always VkNetto * Anzahl with no discount applied, e.g. 2 * 10.00 gives 20.00.
        /// </summary>
        public decimal WertNettoGesamtFixiert
        {
            get { return GetValue<decimal>((int)Columns.WertNettoGesamtFixiert); }
            set { this[Columns.WertNettoGesamtFixiert] = value; }
        }

        /// <summary>
        /// Computed from WertNettoGesamtFixiert and MwSt by Steuer.CalcBrutto.
        /// </summary>
        public decimal WertBruttoGesamtFixiert
        {
            get { return GetValue<decimal>((int)Columns.WertBruttoGesamtFixiert); }
            set { this[Columns.WertBruttoGesamtFixiert] = value; }
        }

        #endregion

        #region methods override

        /// <summary>
        /// Ties each Columns index to the name of its database column; an enum member without an
        /// entry here has no column name.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kRechnungPosition");
            RegisterColumn((int)Columns.Rechnung, "kRechnung");
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
            RegisterColumn((int)Columns.AuftragPosition, "kAuftragPosition");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Einheit, "cEinheit");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.MwSt, "fMwSt");
            RegisterColumn((int)Columns.VkNetto, "fVkNetto");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.Type, "nType");
            RegisterColumn((int)Columns.KonfigVaterRechnungPos, "kKonfigVaterRechnungPos");
            RegisterColumn((int)Columns.StuecklisteRechnungPos, "kStuecklisteRechnungPos");
            RegisterColumn((int)Columns.Gewicht, "fGewicht");
            RegisterColumn((int)Columns.Versandgewicht, "fVersandgewicht");
            RegisterColumn((int)Columns.EkNetto, "fEkNetto");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Steuerschluessel, "kSteuerschluessel");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.WertNettoGesamtFixiert, "fWertNettoGesamtFixiert");
            RegisterColumn((int)Columns.WertBruttoGesamtFixiert, "fWertBruttoGesamtFixiert");
        }
        #endregion

        #region methods

        /// <summary>
        /// Returns every invoice row of the given order and order position, in any invoice.
        /// WithoutCache makes the query go to the database instead of a cache. Any exception is
        /// logged as a warning and an empty list is returned, so a caller cannot tell a failed read
        /// from no rows; in Create that makes the already invoiced sum 0.
        /// </summary>
        public static List<TRechnungPosition> GetByAuftragPositionAuftragId(DatabaseConnector wawi, long auftragPositionId, long auftragId, UShop shop)
        {
            // Returned only from the catch block, as the empty result on failure.
            var list = new List<TRechnungPosition>();

            try
            {
                // Filters on both the order key and the order position key.
                return wawi.Select<TRechnungPosition>().
                            WithoutCache().
                            Where(Columns.Auftrag, auftragId).
                            Where(Columns.AuftragPosition, auftragPositionId).
                            Execute();
            }
            catch (Exception exc)
            {
                Log.Warning($"{nameof(TRechnungPosition)}.{nameof(GetByAuftragPositionAuftragId)}():\r\n{$"{exc.Message}".WithFallbackNoExcMsg()}", shop);
                return list;
            }
        }

        /// <summary>
        /// Writes one invoice row for each shipping position of the marketplace invoice, each
        /// matched to the order's shipping position with the same type and name. It returns false
        /// when a check fails, when a match is missing or when an exception occurs. Rows inserted
        /// before a failure stay in the table, and their Ids are already in rollupDic.
        /// </summary>
        public static bool CreateVersandpositionen(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, Rechnung rechnung, TRechnung tRechnung, TAuftrag tAuftrag, ref Dictionary<string, List<long>> rollupDic, ref Dictionary<string, decimal> rollupOriginalAmountInvoicePosition, UShop shop)
        {
            try
            {
                // All failed checks are collected first so that one warning lists every problem at
                // once.
                var sb = new StringBuilder();
                if (wawi == null) { sb.AppendLine("Parameter wawi was null"); }
                if (bestellung == null) { sb.AppendLine("Parameter bestellung was null"); }
                if (rechnung == null) { sb.AppendLine("Parameter rechnung was null"); }
                if (tRechnung == null) { sb.AppendLine("Parameter tRechnung was null"); }
                if (tAuftrag == null) { sb.AppendLine("Parameter tAuftrag was null"); }
                if (shop == null) { sb.AppendLine("Parameter shop was null"); }
                // Fails only when both lists are empty; one shipping position with no article
                // positions passes. With rechnung null, the ?. comparisons give false, so only the
                // null message is added.
                if ((rechnung?.Rechnungspositionen.Count == 0 && rechnung?.Versandpositionen.Count == 0)) { sb.AppendLine("Parameter Rechnungspositionen and Versandpositionen was empty - at least 1 position is needet"); }
                // With tAuftrag null the lifted comparison is false, so only the null message
                // appears; an Id of 0 or less is reported.
                if (tAuftrag?.Id <= 0) { sb.AppendLine("Parameter tAuftrag.Id was <= 0"); }
                // Comparing against false makes a null bestellung count as failing too, since null
                // != false is true, so both messages are logged.
                if (bestellung?.ShopId.IsNullOrEmpty() != false) { sb.AppendLine("Parameter bestellung.ShopId was null or empty"); }
                if (tRechnung?.Id <= 0) { sb.AppendLine("Parameter tRechnung.Id was <= 0"); }

                if (sb.Length > 0)
                {
                    Log.Warning($"{CS_CLASS}.{nameof(CreateVersandpositionen)}():\r\n{sb}", shop);
                    return false;
                }

                // Stays 1 when the invoice has no rows yet for this order or when the lookup
                // throws.
                var posSort = 1;

                try
                {
                    // Fetches the row with the highest Sort for this invoice and order, and new
                    // rows continue after it; e.g. existing Sort values 1 to 3 give the first
                    // shipping row Sort 4. An exception from this query is caught and ignored,
                    // leaving posSort at 1.
                    var zuletztBearbeitet = wawi.
                                            Select<TRechnungPosition>().
                                            Where(Columns.Rechnung, tRechnung.Id).
                                            Where(Columns.Auftrag, tAuftrag.Id).
                                            OrderByDesc(Columns.Sort).
                                            ExecuteFirst();

                    if (zuletztBearbeitet != null)
                    {
                        posSort = zuletztBearbeitet.Sort + 1;
                    }
                }
                catch (Exception) { /*bisher noch gar keine Rechnung vorhanden*/ }

                #region versandpositionen
                // Does nothing when Versandpositionen is empty, and the method then returns true.
                foreach (var versandpos in rechnung.Versandpositionen)
                {
                    // The order shipping position is looked up by order Id, position type and
                    // name; a missing match or one from another order stops the whole method with
                    // false.
                    var tAuftragsVersandPos = TAuftragPosition.GetVersandPosition(wawi, tAuftrag.Id, versandpos.PositionsTyp, versandpos.Name);
                    if (tAuftragsVersandPos == null || tAuftragsVersandPos.Auftrag != tAuftrag.Id)
                    {
                        Log.Warning($"{CS_CLASS}.{nameof(CreateVersandpositionen)}():\r\nEs wurde eine Versandposition im Marktplatz gefunden, für die die korrespondierende Versandposition in JTL-Wawi nicht mehr existiert.\r\nVermutlich wurden die Versandposition in JTL-Wawi nachträglich verändert,\r\nso kann unicorn jedoch keine Rechnung mehr automatisch erzeugen.", shop);
                        return false;
                    }

                    var tRechnungsVersandPos = new TRechnungPosition();
                    tRechnungsVersandPos.Rechnung = (int)tRechnung.Id;
                    tRechnungsVersandPos.Auftrag = tAuftragsVersandPos.Auftrag;
                    tRechnungsVersandPos.AuftragPosition = (int)tAuftragsVersandPos.Id;
                    // Shipping rows carry no article key.
                    tRechnungsVersandPos.Artikel = null;
                    tRechnungsVersandPos.ArtNr = tAuftragsVersandPos.ArtNr;
                    tRechnungsVersandPos.Name = tAuftragsVersandPos.Name;
                    tRechnungsVersandPos.Einheit = tAuftragsVersandPos.Einheit;
                    // The quantity comes from the marketplace position, not from the order.
                    tRechnungsVersandPos.Anzahl = versandpos.Menge;
                    // Uses the marketplace tax rate unless its Steuer is Undefined, then falls
                    // back to the order position's rate.
                    tRechnungsVersandPos.MwSt = versandpos.Steuer != Steuer.Undefined ? versandpos.Steuer.Satz : tAuftragsVersandPos.MwSt; //	tAuftragsVersandPos.MwSt	decimal
                    // A marketplace price below 0.01, including 0 or a negative value, falls back
                    // to the order price; e.g. 0.00 with an order price of 4.90 gives 4.90.
                    tRechnungsVersandPos.VkNetto = versandpos.PreisPerUnitNetto >= 0.01M ? versandpos.PreisPerUnitNetto : tAuftragsVersandPos.VKNetto; // decimal
                    // Same 0.01 threshold as for the price: a smaller marketplace discount is
                    // replaced by the order's discount.
                    tRechnungsVersandPos.Rabatt = versandpos.RabattPerUnitNetto >= 0.01M ? versandpos.RabattPerUnitNetto : tAuftragsVersandPos.Rabatt; // decimal
                    tRechnungsVersandPos.Type = (int)tAuftragsVersandPos.Type; // int
                    tRechnungsVersandPos.KonfigVaterRechnungPos = null; // int?
                    tRechnungsVersandPos.StuecklisteRechnungPos = null; // int?
                    tRechnungsVersandPos.Gewicht = 0; // decimal
                    tRechnungsVersandPos.Versandgewicht = 0; // decimal
                    tRechnungsVersandPos.EkNetto = tAuftragsVersandPos.EKNetto; // decimal
                    // Assigns the current value and then increments it, so consecutive shipping
                    // rows get consecutive Sort values.
                    tRechnungsVersandPos.Sort = posSort++; // int
                    tRechnungsVersandPos.Steuerschluessel = tAuftragsVersandPos.Steuerschluessel; // int?
                    tRechnungsVersandPos.Steuerklasse = tAuftragsVersandPos.Steuerklasse; // int?
                    // Net total is unit price times quantity, e.g. 1 * 4.90 gives 4.90; Rabatt is
                    // not subtracted.
                    tRechnungsVersandPos.WertNettoGesamtFixiert = tRechnungsVersandPos.VkNetto * tRechnungsVersandPos.Anzahl;
                    tRechnungsVersandPos.WertBruttoGesamtFixiert = Draderel.Common.Interface.Steuer.CalcBrutto(tRechnungsVersandPos.WertNettoGesamtFixiert, tRechnungsVersandPos.MwSt);
                    
                    // After the insert the row's Id is recorded in rollupDic under CS_CLASS;
                    // Rollup deletes rows by such Ids.
                    wawi.Insert(tRechnungsVersandPos);
                    RollupUtils.AddEntry(ref rollupDic, CS_CLASS, tRechnungsVersandPos.Id);
                }
                #endregion

                // Also reached when there were no shipping positions.
                return true;
            }
            catch (Exception exc)
            {
                Log.Warning($"{nameof(TRechnungPosition)}.{nameof(CreateVersandpositionen)}():\r\n{$"{exc.Message}".WithFallbackNoExcMsg()}", shop);
                return false;
            }
        }

        /// <summary>
        /// For each marketplace invoice position it finds the order position through the
        /// UBestellungPosition mapping in unicorn and checks the remaining quantity twice. It then
        /// inserts a configurator parent row and a bill-of-materials head row where the order
        /// position has them, inserts the line's own row and writes the new invoiced amount back to
        /// unicorn. It stops with false on the first failed check; rows already inserted stay and
        /// are listed in rollupDic.
        /// </summary>
        public static bool Create(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, Rechnung rechnung, TRechnung tRechnung, TAuftrag tAuftrag, ref Dictionary<string, List<long>> rollupDic, ref Dictionary<string, decimal> rollupOriginalAmountInvoicePosition, UShop shop)
        {
            try
            {
                var sb = new StringBuilder();
                if (wawi == null) { sb.AppendLine("Parameter wawi was null"); }
                if (bestellung == null) { sb.AppendLine("Parameter bestellung was null"); }
                if (rechnung == null) { sb.AppendLine("Parameter rechnung was null"); }
                if (tRechnung == null) { sb.AppendLine("Parameter tRechnung was null"); }
                if (tAuftrag == null) { sb.AppendLine("Parameter tAuftrag was null"); }
                if (shop == null) { sb.AppendLine("Parameter shop was null"); }
                if ((rechnung?.Rechnungspositionen.Count == 0 && rechnung?.Versandpositionen.Count == 0)) { sb.AppendLine("Parameter Rechnungspositionen and Versandpositionen was empty - at least 1 position is needet"); }
                if (tAuftrag?.Id <= 0) { sb.AppendLine("Parameter tAuftrag.Id was <= 0"); }
                if (bestellung?.ShopId.IsNullOrEmpty() != false) { sb.AppendLine("Parameter bestellung.ShopId was null or empty"); }
                if (tRechnung?.Id <= 0) { sb.AppendLine("Parameter tRechnung.Id was <= 0"); }

                if (sb.Length > 0)
                {
                    Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n{sb}", shop);
                    return false;
                }


                // Starts at 1 without reading existing rows, unlike CreateVersandpositionen; when
                // that method runs afterwards for the same invoice and order, its rows continue
                // after the highest Sort written here.
                var posSort = 1;
                // Invoice row of each configurator parent already inserted in this call, by its
                // order row, so lines sharing a parent share one parent row.
                var konfigVaterRechnungPosIds = new Dictionary<long, int>();
                // Positions are handled one at a time, each fully inserted before the next is
                // looked at, so a later failure leaves earlier positions in place.
                foreach (var rechnungspos in rechnung.Rechnungspositionen)
                {
                    try
                    {
                        // Resolves the marketplace position identifier to the mapping stored for
                        // this shop, shop Id and order; a null result ends the method with false.
                        var uKuerzen = UBestellungPosition.GetFromMarketplaceBestellposId(unicorn, shop, bestellung.ShopId, tAuftrag.Id, rechnungspos.IdentifierForBestellPosition);
                        try
                        {
                            if (uKuerzen != null)
                            {
                                // Records how much of this position was already invoiced before
                                // this call, keyed by identifier; only non-empty identifiers are
                                // recorded, and a repeated identifier overwrites the earlier
                                // value.
                                if (rechnungspos.IdentifierForBestellPosition != null && rechnungspos.IdentifierForBestellPosition.HasContent())
                                {
                                    rollupOriginalAmountInvoicePosition[rechnungspos.IdentifierForBestellPosition] = uKuerzen.AmountInUnicornGeneratedInvoice;
                                }
                            }
                            else
                            {
                                Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n(check uBestellungPosition) Es wurde eine Rechnungsposition ({rechnungspos}) im Marktplatz gefunden, für die es keine korrespondierende Auftragsposition in JTL-Wawi mehr gibt.\r\nVermutlich wurden die Auftragspositionen in JTL-Wawi nachträglich verändert,\r\nso kann unicorn jedoch keine Rechnung mehr automatisch erzeugen.", shop);
                                return false;
                            }

                            // The order position comes from the mapping's Wawi key and must belong
                            // to this order.
                            var tAuftragsPos = TAuftragPosition.GetById(wawi, uKuerzen.WawiBestellposId);
                            if (tAuftragsPos == null || tAuftragsPos.Auftrag != tAuftrag.Id)
                            {
                                Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n(check tAuftragPosition)Es wurde eine Rechnungsposition ({rechnungspos}) im Marktplatz gefunden, für die die korrespondierende Auftragsposition in JTL-Wawi nicht mehr existiert.\r\nVermutlich wurden die Auftragspositionen in JTL-Wawi nachträglich verändert,\r\nso kann unicorn jedoch keine Rechnung mehr automatisch erzeugen.", shop);
                                return false;
                            }

                            // First quantity check, against unicorn's count: the requested
                            // quantity may not exceed ordered minus already invoiced, plus 0.003.
                            // E.g. ordered 5 and invoiced 3 leaves 2, so 2.002 passes and 2.004
                            // fails.
                            if (rechnungspos.Menge > tAuftragsPos.Anzahl - uKuerzen.AmountInUnicornGeneratedInvoice + 0.003M)
                            {
                                Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n(check uBestellungPosition Menge): Es wurde eine Rechnungsposition im Marktplatz gefunden, die eine größere Menge hat, als in JTL-Wawi für diesen Artikel noch keine Rechnung erzeugt wurden.\r\nArtikel {tAuftragsPos.Name} (ArtNr: {tAuftragsPos.ArtNr}) soll auf der jetzt zu erzeugenden Rechnung eine Menge von {rechnungspos.Menge:F2} haben.\r\nDiese Position wurde jedoch nur {tAuftragsPos.Anzahl:F2} mal bestellt (und ist bereits {uKuerzen.AmountInUnicornGeneratedInvoice:F2} mal in anderen Rechnungen vorhanden.)", shop);
                                return false;
                            }

                            // Second check against the invoice rows the database itself holds for
                            // this order position: e.g. existing rows of 1 and 2 for an order of 5
                            // leave 2. If the read fails the sum is 0 and only the first check
                            // limits the quantity.
                            var tRechnungsPositions = GetByAuftragPositionAuftragId(wawi, tAuftragsPos.Id, tAuftrag.Id, shop);
                            decimal sumAmountInRechnungspositions = default;
                            foreach (var trp in tRechnungsPositions) { sumAmountInRechnungspositions += trp.Anzahl; }

                            if (rechnungspos.Menge > tAuftragsPos.Anzahl - sumAmountInRechnungspositions + 0.003M)
                            {
                                Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n(check tRechnungPosition Menge): Es wurde eine Rechnungsposition im Marktplatz gefunden, die eine größere Menge hat, als in JTL-Wawi für diesen Artikel noch keine Rechnung erzeugt wurden.\r\nArtikel {tAuftragsPos.Name} (ArtNr: {tAuftragsPos.ArtNr}) soll auf der jetzt zu erzeugenden Rechnung eine Menge von {rechnungspos.Menge:F2} haben.\r\nDiese Position wurde jedoch nur {tAuftragsPos.Anzahl:F2} mal bestellt (und ist bereits {uKuerzen.AmountInUnicornGeneratedInvoice:F2} mal in anderen Rechnungen vorhanden.)", shop);
                                return false;
                            }


                            // 0 means the line has no configurator parent row. When the order
                            // position has a parent already inserted in this call, TryGetValue
                            // fills this with that row's Id and the block below is skipped;
                            // otherwise the block inserts the parent row.
                            var tRechnungsPositionKonfiguratorvaterId = 0;
                            if (((long?)tAuftragsPos.KonfigVater ?? 0) > 0 && !konfigVaterRechnungPosIds.TryGetValue(tAuftragsPos.KonfigVater.Value, out tRechnungsPositionKonfiguratorvaterId))
                            {
                                // The parent order position must exist and belong to this order,
                                // or the method ends with false.
                                var ukpVater = TAuftragPosition.GetById(wawi, tAuftragsPos.KonfigVater.Value);
                                if (ukpVater == null || ukpVater.Auftrag != tAuftrag.Id)
                                {
                                    Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n(check konfigVater)Es wurde eine Rechnungsposition ({rechnungspos}) im Marktplatz gefunden, die ein Konfiguratorartikel ist. Diese Konfigurator-Vaterposition fehlt jedoch im Auftrag in JTL-Wawi.\r\nVermutlich wurden die Auftragspositionen in JTL-Wawi nachträglich verändert,\r\nso kann unicorn jedoch keine Rechnung mehr automatisch erzeugen.", shop);
                                    return false;
                                }

                                var tAuftragsKonfiguratorvaterpos = new TRechnungPosition();
                                tAuftragsKonfiguratorvaterpos.Rechnung = (int)tRechnung.Id;
                                tAuftragsKonfiguratorvaterpos.Auftrag = ukpVater.Auftrag;
                                tAuftragsKonfiguratorvaterpos.AuftragPosition = (int)ukpVater.Id;
                                tAuftragsKonfiguratorvaterpos.Artikel = ukpVater.Artikel;
                                tAuftragsKonfiguratorvaterpos.ArtNr = ukpVater.ArtNr;
                                tAuftragsKonfiguratorvaterpos.Name = ukpVater.Name;
                                tAuftragsKonfiguratorvaterpos.Einheit = ukpVater.Einheit;
                                tAuftragsKonfiguratorvaterpos.Anzahl = ukpVater.Anzahl;
                                tAuftragsKonfiguratorvaterpos.MwSt = ukpVater.MwSt;
                                tAuftragsKonfiguratorvaterpos.VkNetto = ukpVater.VKNetto;
                                tAuftragsKonfiguratorvaterpos.Rabatt = ukpVater.Rabatt;
                                tAuftragsKonfiguratorvaterpos.Type = (int)ukpVater.Type;
                                // Copies the order position key of the parent's own parent when
                                // positive, not an invoice row Id.
                                tAuftragsKonfiguratorvaterpos.KonfigVaterRechnungPos = ukpVater.KonfigVater > 0 ? ukpVater.KonfigVater : (int?)null;
                                tAuftragsKonfiguratorvaterpos.StuecklisteRechnungPos = ukpVater.AuftragStueckliste > 0 ? ukpVater.AuftragStueckliste : (int?)null;
                                tAuftragsKonfiguratorvaterpos.Gewicht = 0;
                                tAuftragsKonfiguratorvaterpos.Versandgewicht = 0;
                                tAuftragsKonfiguratorvaterpos.EkNetto = ukpVater.EKNetto;
                                // A configurator parent row is inserted for the first child line
                                // of that parent, taking its Sort before the child so it is listed
                                // directly above it; later children of it point to the same row.
                                // Its quantity and prices come from the order, not from the
                                // marketplace.
                                tAuftragsKonfiguratorvaterpos.Sort = posSort++;
                                tAuftragsKonfiguratorvaterpos.Steuerschluessel = ukpVater.Steuerschluessel;
                                tAuftragsKonfiguratorvaterpos.Steuerklasse = ukpVater.Steuerklasse;
                                // Totals use the order's price and quantity, e.g. 1 * 99.00 gives
                                // 99.00 net.
                                tAuftragsKonfiguratorvaterpos.WertNettoGesamtFixiert = tAuftragsKonfiguratorvaterpos.VkNetto * tAuftragsKonfiguratorvaterpos.Anzahl;
                                tAuftragsKonfiguratorvaterpos.WertBruttoGesamtFixiert = Draderel.Common.Interface.Steuer.CalcBrutto(tAuftragsKonfiguratorvaterpos.WertNettoGesamtFixiert, tAuftragsKonfiguratorvaterpos.MwSt);
                                wawi.Insert(tAuftragsKonfiguratorvaterpos);
                                RollupUtils.AddEntry(ref rollupDic, CS_CLASS, tAuftragsKonfiguratorvaterpos.Id);
                                tRechnungsPositionKonfiguratorvaterId = (int)tAuftragsKonfiguratorvaterpos.Id;
                                // Remembered under the parent's order position key, so later
                                // children of the same parent reuse this row instead of inserting
                                // another.
                                konfigVaterRechnungPosIds[tAuftragsPos.KonfigVater.Value] = tRechnungsPositionKonfiguratorvaterId;
                            }

                            // falls es diese pos als stuecklistenposition in Auftrag gibt, muss auch diese Rechnung eine Stückliste haben!
                            var tAuftragsRechnungsPosStueckliste_Id = 0;
                            // A line whose order position has a bill-of-materials head gets a head
                            // row inserted in front of it.
                            if ((tAuftragsPos.AuftragStueckliste ?? 0) > 0)
                            {
                                // The head order position must exist and belong to this order, or
                                // the method ends with false.
                                var ukpStueckliste = TAuftragPosition.GetById(wawi, tAuftragsPos.AuftragStueckliste.Value);
                                if (ukpStueckliste == null || ukpStueckliste.Auftrag != tAuftrag.Id)
                                {
                                    Log.Warning($"{CS_CLASS}.{nameof(Create)}():\r\n(check stueckliste) Es wurde eine Rechnungsposition ({rechnungspos}) im Marktplatz gefunden, die ein Stücklistenartikel ist. Diese Stücklisten-Vaterposition fehlt jedoch im Auftrag in JTL-Wawi.\r\nVermutlich wurden die Auftragspositionen in JTL-Wawi nachträglich verändert,\r\nso kann unicorn jedoch keine Rechnung mehr automatisch erzeugen.", shop);
                                    return false;
                                }

                                // When the head key points to the position itself, the line is the
                                // head and no extra row is inserted, so StuecklisteRechnungPos
                                // stays unset on it.
                                if (ukpStueckliste.Id != tAuftragsPos.Id)
                                {
                                    var tAuftragsRechnungPosStueckliste = new TRechnungPosition();
                                    tAuftragsRechnungPosStueckliste.Rechnung = (int)tRechnung.Id;
                                    tAuftragsRechnungPosStueckliste.Auftrag = ukpStueckliste.Auftrag;
                                    tAuftragsRechnungPosStueckliste.AuftragPosition = (int)ukpStueckliste.Id;
                                    tAuftragsRechnungPosStueckliste.Artikel = ukpStueckliste.Artikel;
                                    tAuftragsRechnungPosStueckliste.ArtNr = ukpStueckliste.ArtNr;
                                    tAuftragsRechnungPosStueckliste.Name = ukpStueckliste.Name;
                                    tAuftragsRechnungPosStueckliste.Einheit = ukpStueckliste.Einheit;
                                    tAuftragsRechnungPosStueckliste.Anzahl = ukpStueckliste.Anzahl;
                                    tAuftragsRechnungPosStueckliste.MwSt = ukpStueckliste.MwSt;
                                    tAuftragsRechnungPosStueckliste.VkNetto = ukpStueckliste.VKNetto;
                                    tAuftragsRechnungPosStueckliste.Rabatt = ukpStueckliste.Rabatt;
                                    tAuftragsRechnungPosStueckliste.Type = (int)ukpStueckliste.Type;
                                    // Copies order position keys when positive, as for the
                                    // configurator parent.
                                    tAuftragsRechnungPosStueckliste.KonfigVaterRechnungPos = (ukpStueckliste.KonfigVater ?? 0) > 0 ? ukpStueckliste.KonfigVater : (int?)null;
                                    tAuftragsRechnungPosStueckliste.StuecklisteRechnungPos = (ukpStueckliste.AuftragStueckliste ?? 0) > 0 ? ukpStueckliste.AuftragStueckliste : (int?)null;
                                    tAuftragsRechnungPosStueckliste.Gewicht = 0;
                                    tAuftragsRechnungPosStueckliste.Versandgewicht = 0;
                                    tAuftragsRechnungPosStueckliste.EkNetto = ukpStueckliste.EKNetto;
                                    // Takes the next Sort before the line's row, so the head is
                                    // listed above it.
                                    tAuftragsRechnungPosStueckliste.Sort = posSort++;
                                    tAuftragsRechnungPosStueckliste.Steuerschluessel = ukpStueckliste.Steuerschluessel;
                                    tAuftragsRechnungPosStueckliste.Steuerklasse = ukpStueckliste.Steuerklasse;
                                    tAuftragsRechnungPosStueckliste.WertNettoGesamtFixiert = tAuftragsRechnungPosStueckliste.VkNetto * tAuftragsRechnungPosStueckliste.Anzahl;
                                    tAuftragsRechnungPosStueckliste.WertBruttoGesamtFixiert = Draderel.Common.Interface.Steuer.CalcBrutto(tAuftragsRechnungPosStueckliste.WertNettoGesamtFixiert, tAuftragsRechnungPosStueckliste.MwSt);

                                    wawi.Insert(tAuftragsRechnungPosStueckliste);
                                    RollupUtils.AddEntry(ref rollupDic, CS_CLASS, tAuftragsRechnungPosStueckliste.Id);
                                    tAuftragsRechnungsPosStueckliste_Id = (int)tAuftragsRechnungPosStueckliste.Id;
                                }
                            }

                            var tRechnungsPosition = new TRechnungPosition();
                            tRechnungsPosition.Rechnung = (int)tRechnung.Id;
                            tRechnungsPosition.Auftrag = tAuftragsPos.Auftrag;
                            tRechnungsPosition.AuftragPosition = (int)tAuftragsPos.Id;
                            tRechnungsPosition.Artikel = tAuftragsPos.Artikel;
                            tRechnungsPosition.ArtNr = tAuftragsPos.ArtNr;
                            tRechnungsPosition.Name = tAuftragsPos.Name;
                            tRechnungsPosition.Einheit = tAuftragsPos.Einheit;
                            // Quantity from the marketplace, already checked against both
                            // remaining amounts above.
                            tRechnungsPosition.Anzahl = rechnungspos.Menge;
                            // Tax, price and discount follow the same fallback rules as the
                            // shipping rows.
                            tRechnungsPosition.MwSt = rechnungspos.Steuer != Steuer.Undefined ? rechnungspos.Steuer.Satz : tAuftragsPos.MwSt;
                            tRechnungsPosition.VkNetto = rechnungspos.PreisPerUnitNetto >= 0.01M ? rechnungspos.PreisPerUnitNetto : tAuftragsPos.VKNetto;
                            tRechnungsPosition.Rabatt = rechnungspos.RabattPerUnitNetto >= 0.01M ? rechnungspos.RabattPerUnitNetto : tAuftragsPos.Rabatt;
                            tRechnungsPosition.Type = (int)tAuftragsPos.Type; // int --- variiert
                            // Only set when a parent row was inserted above or for an earlier line.
                            // Otherwise the column is left unset on the new row.
                            if (tRechnungsPositionKonfiguratorvaterId > 0) { tRechnungsPosition.KonfigVaterRechnungPos = tRechnungsPositionKonfiguratorvaterId; }
                            // Set only when a head row was inserted for this line just above.
                            if (tAuftragsRechnungsPosStueckliste_Id > 0) { tRechnungsPosition.StuecklisteRechnungPos = tAuftragsRechnungsPosStueckliste_Id; }
                            tRechnungsPosition.Gewicht = 0; // decimal
                            tRechnungsPosition.Versandgewicht = 0; // decimal
                            tRechnungsPosition.EkNetto = tAuftragsPos.EKNetto;
                            // With a new configurator parent and a head row, the first line yields
                            // Sort 1 for the parent, 2 for the head and 3 for itself.
                            tRechnungsPosition.Sort = posSort++;
                            tRechnungsPosition.Steuerschluessel = tAuftragsPos.Steuerschluessel; // int?
                            tRechnungsPosition.Steuerklasse = tAuftragsPos.Steuerklasse; // int?
                            // Net total is VkNetto * Anzahl, e.g. 3 * 12.50 gives 37.50, and gross
                            // is derived from it with MwSt.
                            tRechnungsPosition.WertNettoGesamtFixiert = tRechnungsPosition.VkNetto * tRechnungsPosition.Anzahl;
                            tRechnungsPosition.WertBruttoGesamtFixiert = Draderel.Common.Interface.Steuer.CalcBrutto(tRechnungsPosition.WertNettoGesamtFixiert, tRechnungsPosition.MwSt);
                            wawi.Insert(tRechnungsPosition);
                            RollupUtils.AddEntry(ref rollupDic, CS_CLASS, tRechnungsPosition.Id);

                            // The new invoiced amount is the previous one plus this quantity, e.g.
                            // 3 + 2 gives 5, and is written back with the mapping's Wawi key and
                            // AmountInWawi.
                            decimal amountInGeneratedInvoice = uKuerzen.AmountInUnicornGeneratedInvoice + rechnungspos.Menge;
                            UBestellungPosition.InsertOrUpdate(unicorn, shop, bestellung.ShopId, tAuftrag.Id, rechnungspos.IdentifierForBestellPosition, uKuerzen.WawiBestellposId, uKuerzen.AmountInWawi, amountInGeneratedInvoice, null);
                        }
                        catch (Exception)
                        {
                            // On any exception inside the inner block the mapping is written back
                            // with its previous amount and the loop continues with the next
                            // position; rows inserted for this line before the exception stay.
                            UBestellungPosition.InsertOrUpdate(unicorn, shop, bestellung.ShopId, tAuftrag.Id, uKuerzen.MarketplaceBestellposId, uKuerzen.WawiBestellposId, uKuerzen.AmountInWawi, uKuerzen.AmountInUnicornGeneratedInvoice, null);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Catches failures of the mapping lookup and of the write-back in the
                        // inner catch, logs the position and stops with false.
                        Log.Warning($"{nameof(TRechnungPosition)}.{nameof(Create)} in foreach({nameof(rechnung.Rechnungspositionen)}) for position: {rechnungspos}:\r\n{$"{exc.Message}".WithFallbackNoExcMsg()}", shop);
                        return false;
                    }
                }
                // Reached after every position succeeded or hit the inner catch, and also when
                // Rechnungspositionen is empty.
                return true;
            }
            catch (Exception exc)
            {
                Log.Warning($"{nameof(TRechnungPosition)}.{nameof(Create)}():\r\n{$"{exc.Message}".WithFallbackNoExcMsg()}", shop);
                return false;
            }
        }

        /// <summary>
        /// Deletes the rows with the given Ids, one DELETE per Id. A null or empty list does
        /// nothing, and every failure, per Id or overall, is ignored without logging, so the caller
        /// gets no result.
        /// </summary>
        public static void Rollup(DatabaseConnector wawi, List<long> entryIdListToDelete, string details = null)
        {
            try
            {
                if (entryIdListToDelete == null || entryIdListToDelete.Count == 0)
                {
                    return;
                }

                // The instance is used only to read the table name and the key column name.
                var tRechnungPosition = new TRechnungPosition();

                foreach (var id in entryIdListToDelete)
                {
                    try
                    {
                        // Each Id is put into the statement as a number; a failing delete is
                        // skipped and the next Id is tried.
                        var delInComRefElToTgkGuide = $"DELETE FROM {tRechnungPosition.TableName} WHERE {tRechnungPosition.GetColumnName(Columns.ID)} = {id}";
                        wawi.Execute(delInComRefElToTgkGuide);
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }
        #endregion
    }
}
