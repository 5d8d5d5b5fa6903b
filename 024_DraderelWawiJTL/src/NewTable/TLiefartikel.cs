namespace Draderel.Wawi.JTL.NewTable
{
    using System;

    using Draderel.Common.Database;
    using Draderel.Utils;

    /// <summary>
    /// Repräsentiert einen Wawi Liefartikel Eintrag.
    /// </summary>
    [Serializable]
    public sealed class TLiefartikel : WawiTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TLiefartikel"/> class.
        /// </summary>
        public TLiefartikel()
             : base(typeof(Columns))
        {
        }

        /// <inheritdoc/>
        public override string TableName => "tliefartikel";

        /// <summary>
        /// Gets or sets the ArtikelKArtikel.
        /// </summary>
        public int ArtikelKArtikel
        {
            // These are the int foreign keys for article and supplier. Callers pass long ids into
            // Where, so ids above int range cannot round-trip through these properties.
            get => GetValue<int>((int)Columns.ArtikelKArtikel);
            set => this[(int)Columns.ArtikelKArtikel] = value;
        }

        /// <summary>
        /// Gets or sets the LieferantKLieferant.
        /// </summary>
        public int LieferantKLieferant
        {
            get => GetValue<int>((int)Columns.LieferantKLieferant);
            set => this[(int)Columns.LieferantKLieferant] = value;
        }

        /// <summary>
        /// Gets or sets the EkBrutto.
        /// </summary>
        public decimal EkBrutto
        {
            get => GetValue<decimal>((int)Columns.EkBrutto);
            set => this[(int)Columns.EkBrutto] = value;
        }

        /// <summary>
        /// Gets or sets the EkNetto.
        /// </summary>
        public decimal EkNetto
        {
            get => GetValue<decimal>((int)Columns.EkNetto);
            set => this[(int)Columns.EkNetto] = value;
        }

        /// <summary>
        /// Gets or sets the LiefArtNr.
        /// </summary>
        public string LiefArtNr
        {
            get => (string)this[(int)Columns.LiefArtNr];
            set => this[(int)Columns.LiefArtNr] = value;
        }

        /// <summary>
        /// Gets or sets the Waehrung.
        /// </summary>
        public string Waehrung
        {
            get => (string)this[(int)Columns.Waehrung];
            set => this[(int)Columns.Waehrung] = value;
        }

        /// <summary>
        /// Gets or sets the LiefFrist.
        /// </summary>
        public string LiefFrist
        {
            get => (string)this[(int)Columns.LiefFrist];
            set => this[(int)Columns.LiefFrist] = value;
        }

        /// <summary>
        /// Gets or sets the Lieferbar.
        /// </summary>
        public int Lieferbar
        {
            get => GetValue<int>((int)Columns.Lieferbar);
            set => this[(int)Columns.Lieferbar] = value;
        }

        /// <summary>
        /// Gets or sets the Sonstiges.
        /// </summary>
        public string Sonstiges
        {
            get => (string)this[(int)Columns.Sonstiges];
            set => this[(int)Columns.Sonstiges] = value;
        }

        /// <summary>
        /// Gets or sets the Standard.
        /// </summary>
        public byte Standard
        {
            get => GetValue<byte>((int)Columns.Standard);
            set => this[(int)Columns.Standard] = value;
        }

        /// <summary>
        /// Gets or sets the MindestAbnahme.
        /// </summary>
        public int MindestAbnahme
        {
            get => GetValue<int>((int)Columns.MindestAbnahme);
            set => this[(int)Columns.MindestAbnahme] = value;
        }

        /// <summary>
        /// Gets or sets the AbnahmeIntervall.
        /// </summary>
        public decimal AbnahmeIntervall
        {
            get => GetValue<decimal>((int)Columns.AbnahmeIntervall);
            set => this[(int)Columns.AbnahmeIntervall] = value;
        }

        /// <summary>
        /// Gets or sets the Lagerbestand.
        /// </summary>
        public decimal Lagerbestand
        {
            get => GetValue<decimal>((int)Columns.Lagerbestand);
            set => this[(int)Columns.Lagerbestand] = value;
        }

        /// <summary>
        /// Gets or sets the Lieferzeit.
        /// </summary>
        public int Lieferzeit
        {
            get => GetValue<int>((int)Columns.Lieferzeit);
            set => this[(int)Columns.Lieferzeit] = value;
        }

        /// <summary>
        /// Gets or sets the DropShipping.
        /// </summary>
        public byte DropShipping
        {
            get => GetValue<byte>((int)Columns.DropShipping);
            set => this[(int)Columns.DropShipping] = value;
        }

        /// <summary>
        /// Gets or sets the DropShippingStandard.
        /// </summary>
        public byte DropShippingStandard
        {
            get => GetValue<byte>((int)Columns.DropShippingStandard);
            set => this[(int)Columns.DropShippingStandard] = value;
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        /// <summary>
        /// Gets or sets the Durchschnittslieferzeit.
        /// </summary>
        public decimal DurchschnittlicheLieferzeit
        {
            get => GetValue<decimal>((int)Columns.DurchschnittlicheLieferzeit);
            set => this[(int)Columns.DurchschnittlicheLieferzeit] = value;
        }

        /// <summary>
        /// Gets or sets the LagerBeachten.
        /// </summary>
        public byte LagerBeachten
        {
            get => GetValue<byte>((int)Columns.LagerBeachten);
            set => this[(int)Columns.LagerBeachten] = value;
        }

        /// <summary>
        /// Gets or sets the LbGeaendert.
        /// </summary>
        public DateTime? LbGeaendert
        {
            // This is a nullable cast, so an unset timestamp stays null instead of a default date.
            get => (DateTime?)this[(int)Columns.LbGeaendert];
            set => this[(int)Columns.LbGeaendert] = value;
        }

        /// <summary>
        /// Gets or sets the VPEEinheit.
        /// </summary>
        public string VPEEinheit
        {
            get => (string)this[(int)Columns.VPEEinheit];
            set => this[(int)Columns.VPEEinheit] = value;
        }

        /// <summary>
        /// Gets or sets the VPEMenge.
        /// </summary>
        public int VPEMenge
        {
            get => GetValue<int>((int)Columns.VPEMenge);
            set => this[(int)Columns.VPEMenge] = value;
        }

        /// <summary>
        /// Gets or sets the MwSt.
        /// </summary>
        public decimal MwSt
        {
            get => GetValue<decimal>((int)Columns.MwSt);
            set => this[(int)Columns.MwSt] = value;
        }

        /// <summary>
        /// Gets or sets the LieferzeitAusLieferant.
        /// </summary>
        public byte LieferzeitAusLieferant
        {
            get => GetValue<byte>((int)Columns.LieferzeitAusLieferant);
            set => this[(int)Columns.LieferzeitAusLieferant] = value;
        }

        /// <inheritdoc/>
        protected override void RegisterColumns()
        {
            // The column registration has to stay aligned with the Columns enum order, from ID = 0
            // to LieferzeitAusLieferant = 24.
            RegisterColumn((int)Columns.ID, "kLiefArtikel");
            RegisterColumn((int)Columns.ArtikelKArtikel, "tArtikel_kArtikel");
            RegisterColumn((int)Columns.LieferantKLieferant, "tLieferant_kLieferant");
            RegisterColumn((int)Columns.EkBrutto, "fEKBrutto");
            RegisterColumn((int)Columns.EkNetto, "fEKNetto");
            RegisterColumn((int)Columns.LiefArtNr, "cLiefArtNr");
            RegisterColumn((int)Columns.Waehrung, "cWaehrung");
            RegisterColumn((int)Columns.LiefFrist, "cLiefFrist");
            RegisterColumn((int)Columns.Lieferbar, "nLieferbar");
            RegisterColumn((int)Columns.Sonstiges, "cSonstiges");
            RegisterColumn((int)Columns.Standard, "nStandard");
            RegisterColumn((int)Columns.MindestAbnahme, "nMindestAbnahme");
            RegisterColumn((int)Columns.AbnahmeIntervall, "nAbnahmeIntervall");
            RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn((int)Columns.Lieferzeit, "nLieferzeit");
            RegisterColumn((int)Columns.DropShipping, "nDropShipping");
            RegisterColumn((int)Columns.DropShippingStandard, "nDropShippingStandard");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.DurchschnittlicheLieferzeit, "fDurchschnittlicheLieferzeit");
            RegisterColumn((int)Columns.LagerBeachten, "nLagerBeachten");
            RegisterColumn((int)Columns.LbGeaendert, "dLBGeaendert");
            RegisterColumn((int)Columns.VPEEinheit, "cVPEEinheit");
            RegisterColumn((int)Columns.VPEMenge, "nVPEMenge");
            RegisterColumn((int)Columns.MwSt, "fMwSt");
            RegisterColumn((int)Columns.LieferzeitAusLieferant, "nLieferzeitAusLieferant");
        }

        /// <summary>
        /// Gibt zurück, ob ein Dropshipping Lieferant existiert.
        /// </summary>
        /// <param name="wawi">Die Wawi.</param>
        /// <param name="artikelId">Die ArtikelId.</param>
        /// <param name="stockPolicy">Soll das Lagerbestand der Lieferanten berücksichtigt werden.</param>
        /// <returns>Gibt <c>true</c> bei vorhandenem Dropshipping zurück.</returns>
        public static bool ExistsDropshippingLieferant(DatabaseConnector wawi, long artikelId, bool stockPolicy)
        {
            // Only the ID is selected because the query is an existence check and needs no row
            // data.
            SelectAction<TLiefartikel> selectAction = wawi.Select<TLiefartikel>()
                                                          .ExplicitColumns(TLiefartikel.Columns.ID)
                                                          .Where(TLiefartikel.Columns.ArtikelKArtikel, artikelId)
                                                          .Where(TLiefartikel.Columns.DropShipping, 1);

            // When stock is considered, a drop-shipping supplier with zero or negative
            // fLagerbestand does not count.
            if (stockPolicy)
            {
                // Where is called without reassigning the result, so this relies on it adding the
                // condition to selectAction itself.
                selectAction.Where(TLiefartikel.Columns.Lagerbestand, ">", 0);
            }

            // ExecuteFirst yields null when there is no match, which maps to false.
            return selectAction.ExecuteFirst() != null;
        }

        /// <summary>
        /// Gibt die kleinste positive Lieferzeit des Standardlieferanten als int? zurück.
        /// </summary>
        /// <param name="wawi">Die Wawi.</param>
        /// <param name="artikelId">Die ArtikelId.</param>
        /// <returns>Gibt die Lieferzeit als int? zurück.</returns>
        public static int? GetStandardMinLieferzeit(DatabaseConnector wawi, long artikelId)
        {
            // If more than one row has nStandard = 1, whichever comes first is used.
            TLiefartikel liefartikel = wawi.Select<TLiefartikel>()
                                           .ExplicitColumns(TLiefartikel.Columns.Lieferzeit, TLiefartikel.Columns.DurchschnittlicheLieferzeit)
                                           .Where(TLiefartikel.Columns.ArtikelKArtikel, artikelId)
                                           .Where(TLiefartikel.Columns.Standard, 1)
                                           .ExecuteFirst();

            // If there is no standard supplier row, the result is null rather than 0.
            if (liefartikel == null)
            {
                return null;
            }

            int lieferzeit = liefartikel.Lieferzeit;
            // The average is rounded half away from zero, so 2.5 becomes 3 and 2.4 becomes 2.
            int durchschnittlicheLieferzeit = (int)Math.Round(liefartikel.DurchschnittlicheLieferzeit, MidpointRounding.AwayFromZero);

            // The two values are combined with MinGreaterZero, as the summary's "smallest
            // positive" describes. For example, Lieferzeit 0 with an average of 3 is meant to
            // yield 3.
            return MathUtils.MinGreaterZero(lieferzeit, durchschnittlicheLieferzeit);
        }

        /// <summary>
        /// Enthält die Spalten.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// Entspricht der Spalte "kLiefArtikel".
            /// </summary>
            ID = 0,

            /// <summary>
            /// Entspricht der Spalte "tArtikel_kArtikel".
            /// </summary>
            ArtikelKArtikel = 1,

            /// <summary>
            /// Entspricht der Spalte "tLieferant_kLieferant".
            /// </summary>
            LieferantKLieferant = 2,

            /// <summary>
            /// Entspricht der Spalte "fEKBrutto".
            /// </summary>
            EkBrutto = 3,

            /// <summary>
            /// Entspricht der Spalte "fEKNetto".
            /// </summary>
            EkNetto = 4,

            /// <summary>
            /// Entspricht der Spalte "cLiefArtNr".
            /// </summary>
            LiefArtNr = 5,

            /// <summary>
            /// Entspricht der Spalte "cWaehrung".
            /// </summary>
            Waehrung = 6,

            /// <summary>
            /// Entspricht der Spalte "cLiefFrist".
            /// </summary>
            LiefFrist = 7,

            /// <summary>
            /// Entspricht der Spalte "nLieferbar".
            /// </summary>
            Lieferbar = 8,

            /// <summary>
            /// Entspricht der Spalte "cSonstiges".
            /// </summary>
            Sonstiges = 9,

            /// <summary>
            /// Entspricht der Spalte "nStandard".
            /// </summary>
            Standard = 10,

            /// <summary>
            /// Entspricht der Spalte "nMindestAbnahme".
            /// </summary>
            MindestAbnahme = 11,

            /// <summary>
            /// Entspricht der Spalte "nAbnahmeIntervall".
            /// </summary>
            AbnahmeIntervall = 12,

            /// <summary>
            /// Entspricht der Spalte "fLagerbestand".
            /// </summary>
            Lagerbestand = 13,

            /// <summary>
            /// Entspricht der Spalte "nLieferzeit".
            /// </summary>
            Lieferzeit = 14,

            /// <summary>
            /// Entspricht der Spalte "nDropShipping".
            /// </summary>
            DropShipping = 15,

            /// <summary>
            /// Entspricht der Spalte "nDropShippingStandard".
            /// </summary>
            DropShippingStandard = 16,

            /// <summary>
            /// Entspricht der Spalte "cName".
            /// </summary>
            Name = 17,

            /// <summary>
            /// Entspricht der Spalte "fDurchschnittlicheLieferzeit".
            /// </summary>
            DurchschnittlicheLieferzeit = 18,

            /// <summary>
            /// Entspricht der Spalte "nLagerBeachten".
            /// </summary>
            LagerBeachten = 19,

            /// <summary>
            /// Entspricht der Spalte "dLBGeaendert".
            /// </summary>
            LbGeaendert = 20,

            /// <summary>
            /// Entspricht der Spalte "cVPEEinheit".
            /// </summary>
            VPEEinheit = 21,

            /// <summary>
            /// Entspricht der Spalte "nVPEMenge".
            /// </summary>
            VPEMenge = 22,

            /// <summary>
            /// Entspricht der Spalte "fMwSt".
            /// </summary>
            MwSt = 23,

            /// <summary>
            /// Entspricht der Spalte "nLieferzeitAusLieferant".
            /// </summary>
            LieferzeitAusLieferant = 24
        }
    }
}
