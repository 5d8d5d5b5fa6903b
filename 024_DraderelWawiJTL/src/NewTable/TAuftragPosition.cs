namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Draderel.Common.Database;
    using Draderel.Common.Interface;
    using Draderel.Utils;
    using Draderel.Wawi.JTL.Procedures;

    /// <inheritdoc />
    [Serializable]
    public sealed class TAuftragPosition : WawiTable
    {
        /// <summary>
        /// The member order of this enum is the column index used by RegisterColumns and the base
        /// constructor, so new members belong at the end and existing ones must not be reordered.
        /// </summary>
        private enum Columns
        {
            ID,

            /// <summary>
            /// (Artikelnummer)
            /// </summary>
            Artikel,

            /// <summary>
            /// (Bestellungen — kBestellung) (Referenzkey)
            /// </summary>
            Auftrag,

            /// <summary>
            /// Artikelnummer
            /// </summary>
            ArtNr,

            /// <summary>
            /// reserviert
            /// </summary>
            Reserviert,

            /// <summary>
            /// Artikelbezeichnung in der Bestellung/Angebot
            /// </summary>
            Name,

            /// <summary>
            /// Hinweis der auch im Auftrag erscheint
            /// </summary>
            Hinweis,

            /// <summary>
            /// Stueck
            /// </summary>
            Anzahl,

            /// <summary>
            /// Einkaufspreis Netto Position
            /// </summary>
            EKNetto,

            /// <summary>
            /// Verkaufspreis Netto Position
            /// </summary>
            VKNetto,

            /// <summary>
            /// Rabatt
            /// </summary>
            Rabatt,

            /// <summary>
            /// Umsatzsteuer kleiner gleich 3 Stellen
            /// </summary>
            MwSt,

            /// <summary>
            /// Sort has no summary here; its meaning is carried by the Sort property, which sets
            /// the display order of positions within an order.
            /// </summary>
            Sort,

            /// <summary>
            /// Artikelbezeichnung im Artikelstamm
            /// </summary>
            NameStandard,

            /// <summary>
            /// (Steuersätze — kSteuerklasse) >>> Gibt die Steuerklasse an, mit welcher der Artikel / die Position
            /// im der JTL-Wawi verwaltet wird
            /// </summary>
            Steuerklasse,

            /// <summary>
            /// Positionstyp
            /// </summary>
            Type,

            /// <summary>
            /// Einheit
            /// </summary>
            Einheit,

            /// <summary>
            /// Hat Uploads
            /// </summary>
            HatUpload,

            /// <summary>
            /// Vaterkonfigurationsartikel PrimaryKey
            /// </summary>
            KonfigVater,

            /// <summary>
            /// (Konfiguration — kKonfigitem) >>> Referenz Artikelkonfiguration Index
            /// </summary>
            Konfigitem,

            /// <summary>
            /// Amazon BestellungPos PrimaryKey
            /// </summary>
            AmazonBestellungPos,

            /// <summary>
            /// (Auftrag — kAuftrag)
            /// </summary>
            AuftragStueckliste,

            /// <summary>
            /// Ebay Transaction PrimaryKey
            /// </summary>
            EbayTransaction,

            /// <summary>
            /// Einheit Bestand / Einheit Vk
            /// </summary>
            Faktor,

            /// <summary>
            /// (Steuersätze — kSteuerschluessel) >>> Gibt den Steuerschlüssel an, mit welcher der Artikel / die Position
            /// im externen Service (bspw. DATEV) verwaltet wird
            /// </summary>
            Steuerschluessel,

            /// <summary>
            /// Positions - Nettowert bezogen nach Steuerung
            /// </summary>
            WertNettoGesamtFixiert,

            /// <summary>
            /// Positions - Bruttowert bezogen nach Steuerung
            /// </summary>
            WertBruttoGesamtFixiert,
        }

        /// <inheritdoc />
        public TAuftragPosition()
            : base(typeof(Columns))
        {
        }

        /// <inheritdoc />
        public override bool AutoIncrement => true;

        /// <inheritdoc />
        public override string TableName => "Verkauf.tAuftragPosition";

        /// <summary>
        /// <para> Artikelnummer </para>
        /// Foreign Key (Artikel.kArtikel)
        /// </summary>
        public int Artikel
        {
            get => GetValue<int>(Columns.Artikel);
            set => this[Columns.Artikel] = value;
        }

        /// <summary>
        /// <para> Auftrag Primärschlüssel </para>
        /// Foreign Key (Auftrag.kAuftrag)
        /// </summary>
        public int Auftrag
        {
            get => GetValue<int>(Columns.Auftrag);
            set => this[Columns.Auftrag] = value;
        }

        /// <summary>
        /// Reservierte Menge des Artikels
        /// </summary>
        public int Reserviert
        {
            get => GetValue<int>(Columns.Reserviert);
            set => this[Columns.Reserviert] = value;
        }

        /// <summary>
        /// <para> Steuerklasse id. </para>
        /// Foreign Key (Steuerklasse.kSteuerklasse)
        /// </summary>
        public int Steuerklasse
        {
            get => GetValue<int>(Columns.Steuerklasse);
            set => this[Columns.Steuerklasse] = value;
        }

        /// <summary>
        /// MwSt in Prozent
        /// </summary>
        public decimal MwSt
        {
            get => GetValue<decimal>(Columns.MwSt);
            set => this[Columns.MwSt] = value;
        }

        /// <summary>
        /// (Bestandsmenge im Vertriebseinheitsformat)
        /// </summary>
        public decimal Anzahl
        {
            get => GetValue<decimal>(Columns.Anzahl);
            set => this[Columns.Anzahl] = value;
        }

        /// <summary>
        /// Positionsrabatt
        /// </summary>
        public decimal Rabatt
        {
            get => GetValue<decimal>(Columns.Rabatt);
            set => this[Columns.Rabatt] = value;
        }

        /// <summary>
        /// Artikelbezeichnung der Position
        /// </summary>
        public string Name
        {
            get => (string)this[Columns.Name];
            // Longer names are cut to 250 characters before storing, so text beyond that is lost
            // on save rather than rejected.
            set => this[Columns.Name] = value?.Cut(250);
        }

        /// <summary>
        /// Verkaufspreis Netto
        /// </summary>
        public decimal VKNetto
        {
            get => GetValue<decimal>(Columns.VKNetto);
            set => this[Columns.VKNetto] = value;
        }

        /// <summary>
        /// Artikelnummer
        /// </summary>
        public string ArtNr
        {
            get => (string)this[Columns.ArtNr];
            // The article number is cut to 95 characters on assignment; lookups by a longer number
            // will not match what was stored.
            set => this[Columns.ArtNr] = value?.Cut(95);
        }

        /// <summary>
        /// <para> 0 -&gt; Standardtyp, 1 -&gt; Artikel, 2 -&gt; Gutschein, 3 -&gt; Versandpos, 4 -&gt; Fremdartikel, 5 -&gt; Kupon </para>
        /// </summary>
        public BestellposType Type
        {
            // The stored int is cast straight to the enum, so an unknown type code yields an
            // undefined enum value instead of an error.
            get => (BestellposType)GetValue<int>(Columns.Type);
            set => this[Columns.Type] = (int)value;
        }

        /// <summary>
        /// Hinweis, Bemerkungen zur Position, evtl. Seriennummer oder Liefertermin etc.
        /// </summary>
        public string Hinweis
        {
            get => (string)this[Columns.Hinweis];
            // Notes are cut to 1995 characters; callers appending serial numbers or dates should
            // keep within that limit.
            set => this[Columns.Hinweis] = value?.Cut(1995);
        }

        /// <summary>
        /// Hat die Position Uploads?
        /// </summary>
        public int HatUpload
        {
            get => GetValue<int>(Columns.HatUpload);
            set => this[Columns.HatUpload] = value;
        }

        /// <summary>
        /// <para> Konfigurationsvater </para>
        /// Foreign Key (kKonfigVater)
        /// </summary>
        public int? KonfigVater
        {
            // Because GetValue returns a plain int, this getter never yields null; a database NULL
            // shows up as whatever GetValue returns for a missing value.
            get => (int?)GetValue<int>(Columns.KonfigVater);
            set => this[Columns.KonfigVater] = value;
        }

        /// <summary>
        /// <para> Referenz Artikelkonfiguration Index </para>
        /// Foreign Key (kKonfigitem)
        /// </summary>
        public int? Konfigitem
        {
            get => (int?)GetValue<int>(Columns.Konfigitem);
            set => this[Columns.Konfigitem] = value;
        }

        /// <summary>
        /// Einkaufspreis Netto
        /// </summary>
        public decimal EKNetto
        {
            get => GetValue<decimal>(Columns.EKNetto);
            set => this[Columns.EKNetto] = value;
        }

        /// <summary>
        /// <para> Referenz auf die eBay-Transaktion, für die die Position angelegt wurde. </para>
        /// Foreign Key (EbayTransaction.kEbayTransaction)
        /// </summary>
        public string EbayTransaction
        {
            get => (string)this[Columns.EbayTransaction];
            set => this[Columns.EbayTransaction] = value;
        }

        /// <summary>
        /// Sortierung der Positionen
        /// </summary>
        public int Sort
        {
            get => GetValue<int>(Columns.Sort);
            set => this[Columns.Sort] = value;
        }

        /// <summary>
        /// <para> Auftrag Stückliste </para>
        /// Foreign Key (kAuftragStueckliste)
        /// </summary>
        public int? AuftragStueckliste
        {
            get => (int?)GetValue<int>(Columns.AuftragStueckliste);
            set => this[Columns.AuftragStueckliste] = value;
        }

        /// <summary>
        /// Artikelbezeichnung im Artikelstamm
        /// </summary>
        public string NameStandard
        {
            get => (string)this[Columns.NameStandard];
            set => this[Columns.NameStandard] = value?.Cut(250);
        }

        /// <summary>
        /// Einheit der Position
        /// </summary>
        public string Einheit
        {
            get => (string)this[Columns.Einheit];
            set => this[Columns.Einheit] = value?.Cut(250);
        }

        /// <summary>
        /// <para> Steuerschlüssel id </para>
        /// Foreign Key (Steuerschluessel.kSteuerschluessel)
        /// </summary>
        public int? Steuerschluessel
        {
            get => (int?)GetValue<int>(Columns.Steuerschluessel);
            set => this[Columns.Steuerschluessel] = value;
        }

        /// <summary>
        /// Einheit Bestand / Einheit Vk
        /// </summary>
        public decimal Faktor
        {
            get => GetValue<decimal>(Columns.Faktor);
            set => this[Columns.Faktor] = value;
        }

        /// <summary>
        /// Fixierte Netto Summe fuer eine Position
        /// </summary>
        public decimal? WertNettoGesamtFixiert
        {
            // As with the nullable keys, the value passes through GetValue<decimal> first, so an
            // unfixed total is not reported as null.
            get => (decimal?)GetValue<decimal>(Columns.WertNettoGesamtFixiert);
            set => this[Columns.WertNettoGesamtFixiert] = value;
        }

        /// <summary>
        /// Fixierte Brutto Summe fuer eine Position
        /// </summary>
        public decimal? WertBruttoGesamtFixiert
        {
            get => (decimal?)GetValue<decimal>(Columns.WertBruttoGesamtFixiert);
            set => this[Columns.WertBruttoGesamtFixiert] = value;
        }

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            // Each enum member is bound to its database column name here; a member left
            // unregistered cannot be read or written.
            RegisterColumn((int)Columns.ID, "kAuftragPosition");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Reserviert, "nReserviert");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.EKNetto, "fEkNetto");
            RegisterColumn((int)Columns.VKNetto, "fVKNetto");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.MwSt, "fMwSt");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.NameStandard, "cNameStandard");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.Type, "nType");
            RegisterColumn((int)Columns.Einheit, "cEinheit");
            RegisterColumn((int)Columns.HatUpload, "nHatUpload");
            RegisterColumn((int)Columns.KonfigVater, "kKonfigVater");
            RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
            RegisterColumn((int)Columns.AmazonBestellungPos, "kAmazonBestellungPos");
            RegisterColumn((int)Columns.AuftragStueckliste, "kAuftragStueckliste");
            RegisterColumn((int)Columns.EbayTransaction, "kEbayTransaction");
            RegisterColumn((int)Columns.Faktor, "fFaktor");
            RegisterColumn((int)Columns.Steuerschluessel, "kSteuerschluessel");
            RegisterColumn((int)Columns.WertNettoGesamtFixiert, "fWertNettoGesamtFixiert");
            RegisterColumn((int)Columns.WertBruttoGesamtFixiert, "fWertBruttoGesamtFixiert");
        }

        /// <summary>
        /// Versandposition ermitteln (Es kann zu einer Bestellung mehrere Versandpositionen geben. Ein Best-Effort wird ausgeübt.)
        /// </summary>
        public static TAuftragPosition GetVersandPosition(DatabaseConnector wawi, long auftragId, BestellposType positionsTyp, string positionsName)
        {
            // Any failure in the query, including a null connector, ends up in the outer catch and
            // makes the method return null.
            try
            {
                List<TAuftragPosition> auftragPositions = wawi.Select<TAuftragPosition>()
                    .Where(Columns.Auftrag, auftragId)
                    .Where(Columns.Type, Convert.ToInt32(positionsTyp))
                    .Execute();
                // No position of the requested type means no shipping line; exactly one is
                // returned without comparing names.
                if (auftragPositions.Count == 0) return null;
                if (auftragPositions.Count == 1) return auftragPositions[0];

                try
                {
                    // With several candidates, each is scored by edit distance between the
                    // requested name and its stored name; the lowest score wins. Example: "DHL
                    // Paket" against "DHL Paket" scores 0, against "DPD Paket" scores 2.
                    Dictionary<TAuftragPosition, int> distDict = new Dictionary<TAuftragPosition, int>();
                    foreach (TAuftragPosition auftragPosition in auftragPositions)
                    {
                        int dist = StringDistance.GetDamerauLevenshteinDistance(positionsName, auftragPosition.Name);
                        // Rows are distinct objects used as keys, so equal names never collide
                        // here.
                        distDict.Add(auftragPosition, dist);
                    }

                    // OrderBy is stable, so on a tie the earliest row from the query result is
                    // chosen.
                    return distDict
                        .OrderBy(entry => entry.Value)
                        .First().Key;
                }
                catch (Exception)
                {
                    // If scoring fails, for example on a null name, the first row from the query
                    // is used as a fallback.
                    return auftragPositions[0];
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Bestellposition anhand der Wawi-Id abrufen
        /// </summary>
        public static TAuftragPosition GetById(DatabaseConnector wawi, long id)
        {
            // Ids of zero or below are treated as absent and skip the database round trip.
            if (id <= 0)
                return null;

            TAuftragPosition auftragPosition = wawi
                .Select<TAuftragPosition>()
                .Where(Columns.ID, id)
                .ExecuteFirst();

            return auftragPosition;
        }
        
        /// <summary>
        /// Artikelid von Bestellposition anhand der Wawi-Id abrufen
        /// </summary>
        public static int? GetArtikelIdById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
        {
            if (id <= 0)
                return null;
            
            // Only the article column is loaded, so other properties of the returned row stay
            // unset.
            var selA = wawi
                .Select<TAuftragPosition>()
                .ExplicitColumns(Columns.Artikel)
                .Where(Columns.ID, id);
            // WithoutCache forces a fresh read when the position may have just changed.
            if (bWithoutCache)
                selA.WithoutCache();
            
            TAuftragPosition auftragPosition = selA
                .ExecuteFirst();

            return auftragPosition?.Artikel;
        }

        /// <summary>
        /// Returns the article id only for standard and article positions; vouchers, shipping,
        /// foreign articles and coupons yield null.
        /// </summary>
        public static int? GetArtikelIdByIdWithoutVersandGutscheinAndSoOn(DatabaseConnector wawi, int id, bool bWithoutCache = false)
        {
            if (id <= 0)
                return null;

            // The Type column is loaded alongside the article, so the type check below works on
            // the stored position type.
            var selA = wawi
                .Select<TAuftragPosition>()
                .ExplicitColumns(Columns.Artikel, Columns.Type)
                .Where(Columns.ID, id);
            if (bWithoutCache)
                selA.WithoutCache();

            var positionTyps = new List<BestellposType>() { BestellposType.Freiposition, BestellposType.Artikel };
            var auftragPosition = selA
                .ExecuteFirst(); // 0 standard, 1 artikel, 2 Gutschein, 3 Versand, 4 Fremdartikel , 5 Kupon

            if (auftragPosition == null) return null;

            if (positionTyps.Contains(auftragPosition.Type))
                return auftragPosition.Artikel;

            return null; //für Gutscheine, Versandkosten etc.
        }

        /// <summary>
        /// Alle Bestellpositionen zu einer Bestellung ermitteln
        /// </summary>
        public static List<TAuftragPosition> GetByBestellungId(DatabaseConnector wawi, long bestellungId, bool onlyWithArtikelIds = false, bool onlyTypeArtikel = false, bool bWithoutCache = false)
        {
            // An empty list is returned for ids of zero or below so callers can iterate without a
            // null check.
            if (bestellungId <= 0)
                return new List<TAuftragPosition>();  // Null-Object pattern

            var sel = wawi
                .Select<TAuftragPosition>()
                .Where(Columns.Auftrag, bestellungId);
            if (bWithoutCache)
                sel.WithoutCache();

            // Filters combine with AND: both flags together return only article-type lines that
            // reference an article.
            if (onlyWithArtikelIds)
                sel
                    .Where(Columns.Artikel, ">", 0);

            if(onlyTypeArtikel)
                sel
                    .Where(Columns.Type, Convert.ToInt32(BestellposType.Artikel));

            return sel.Execute();
        }

        /// <summary>
        /// Alle Artikelids und Anzahlen von Bestellpositionen zu einer Bestellung ermitteln.
        /// onlyMerchantHandled keeps the goods the merchant ships (article and free positions), not
        /// vouchers, coupons or fees; withShippingCosts keeps the shipping positions beside them.
        /// </summary>
        public static List<(int ArtikelId, decimal Anzahl)> GetArtikelIdAnzahlByBestellungId(DatabaseConnector wawi, long bestellungId, bool onlyWithArtikelIds = false, bool onlyTypeArtikel = false, bool onlyMerchantHandled = false, bool withShippingCosts = false)
        {
            if (bestellungId <= 0)
                return new List<(int ArtikelId, decimal Anzahl)>();  // Null-Object pattern

            var sel = wawi
                .Select<TAuftragPosition>()
                .ExplicitColumns(Columns.Artikel, Columns.Anzahl)
                .Where(Columns.Auftrag, bestellungId);

            if (onlyWithArtikelIds)
                sel
                    .Where(Columns.Artikel, ">", 0);

            if(onlyTypeArtikel)
                sel
                    .Where(Columns.Type, Convert.ToInt32(BestellposType.Artikel));

            if (onlyMerchantHandled)
                sel
                    .WhereIn(Columns.Type, (withShippingCosts
                        ? new[] { BestellposType.Freiposition, BestellposType.Artikel, BestellposType.Versand, BestellposType.Versandzuschlag }
                        : new[] { BestellposType.Freiposition, BestellposType.Artikel }).Select(x => (int)x));

            // Only article id and quantity are loaded, so each row is reduced to that pair.
            return sel.Execute().Select(x => (x.Artikel, x.Anzahl)).ToList();
        }
        
        /// <summary>
        /// Existieren überhaupt Position für diese Bestellung?
        /// </summary>
        public static bool ExistsAnyByBestellungId(DatabaseConnector wawi, long bestellungId)
        {
            // Unlike the other lookups, an id of zero is passed to the query here.
            if (bestellungId < 0) 
                return false;

            return GetFirstIdByBestellungId(wawi, bestellungId).HasValue;
        }

        private static long? GetFirstIdByBestellungId(DatabaseConnector wawi, long bestellungId)
        {
            if (bestellungId < 0) 
                return null;

            // #magic-shortcut-if-not-exists-with-all-columns-can-only-be-needed-column-here
            TAuftragPosition firstPosition = wawi
                .Select<TAuftragPosition>()
                .ExplicitColumns(Columns.ID)
                .Where(Columns.Auftrag, bestellungId)
                .ExecuteFirst();

            // Only the key column is loaded, which is enough to tell whether any position exists.
            return firstPosition?.Id;
        }

        /// <summary>
        /// A null position is ignored without error; changes go through the
        /// Wawi.AuftragPositionAendern call rather than a direct table update.
        /// </summary>
        public static void Update(DatabaseConnector wawi, TAuftragPosition tAuftragPosition)
        {
            if (tAuftragPosition == null)
                return;

            Wawi.AuftragPositionAendern(wawi, tAuftragPosition);
        }

        /// <summary>
        /// Gross price of one unit (VKNetto with MwSt), to the cent, as the marketplaces give an order line's price.
        /// </summary>
        public decimal VKPreis => Math.Round(Steuer.CalcBrutto(VKNetto, MwSt), 2);
    }
}
