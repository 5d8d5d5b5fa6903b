using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Die Tabelle tHintergrundDienst der Wawi
    /// </summary>
    [Serializable]
    public sealed class THintergrundDienst : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// The enum order is the column index order that RegisterColumns uses.
            /// </summary>
            Sek,
            KeinShop,
            KundenUpdate,
            Aktiv,
            ReDrucken,
            WebshopAuftrag,
            KeinEbay,
            EbaySmall,
            EbayAuftrag,
            KeinAmazon,
            AmazonAuftrag,
            EbayBestand,
            Waehrung,
            Repricer
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der THintergrundDienst-Klasse
        /// </summary>
        public THintergrundDienst()
            : base(typeof(Columns)) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "tHintergrundDienst";

        /// <summary>
        /// bestimmt, ob die Tabelle als Spalten ein ID Feld hat
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// Intervall der Imports in Sekunden
        /// </summary>
        public int Sek => GetValue<int>((int)Columns.Sek);

        /// <summary>
        /// true: kein Webshop Import
        /// </summary>
        public bool KeinShop => DecodeIntBool((int)Columns.KeinShop);

        /// <summary>
        /// The flags without a summary are also integer columns decoded to bool by DecodeIntBool.
        /// </summary>
        public bool KundenUpdate => DecodeIntBool((int)Columns.KundenUpdate);

        /// <summary>
        /// true: der Import wird ausgefuehrt
        /// </summary>
        public bool Aktiv => DecodeIntBool((int)Columns.Aktiv);

        public bool ReDrucken => DecodeIntBool((int)Columns.ReDrucken);

        public bool WebshopAuftrag => DecodeIntBool((int)Columns.WebshopAuftrag);

        /// <summary>
        /// true: kein Ebay Import
        /// </summary>
        public bool KeinEbay => DecodeIntBool((int)Columns.KeinEbay);

        public bool EbaySmall => DecodeIntBool((int)Columns.EbaySmall);

        public bool EbayAuftrag => DecodeIntBool((int)Columns.EbayAuftrag);

        /// <summary>
        /// true: kein Amazon Import
        /// </summary>
        public bool KeinAmazon => DecodeIntBool((int)Columns.KeinAmazon);

        public bool AmazonAuftrag => DecodeIntBool((int)Columns.AmazonAuftrag);

        public bool EbayBestand => DecodeIntBool((int)Columns.EbayBestand);

        /// <summary>
        /// Wechselkurse pro Stunde
        /// </summary>
        public bool Waehrung => DecodeIntBool((int)Columns.Waehrung);

        /// <summary>
        /// Prüft ob der Repricer aktiviert ist, also ob die Preiserstellung aktiviert wurde
        /// >49
        /// </summary>
        public bool Repricer => DecodeIntBool((int)Columns.Repricer);
        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // The column names must match the enum order; the table has no ID column.
            RegisterColumn((int)Columns.Sek, "nSek");
            RegisterColumn((int)Columns.KeinShop, "nKeinShop");
            RegisterColumn((int)Columns.KundenUpdate, "nKundenupdate");
            RegisterColumn((int)Columns.Aktiv, "nAktiv");
            RegisterColumn((int)Columns.ReDrucken, "nReDrucken");
            RegisterColumn((int)Columns.WebshopAuftrag, "nWebshopAuftrag");
            RegisterColumn((int)Columns.KeinEbay, "nKeinEbay");
            RegisterColumn((int)Columns.EbaySmall, "nEbaySmall");
            RegisterColumn((int)Columns.EbayAuftrag, "nEbayAuftrag");
            RegisterColumn((int)Columns.KeinAmazon, "nKeinAmazon");
            RegisterColumn((int)Columns.AmazonAuftrag, "nAmazonAuftrag");
            RegisterColumn((int)Columns.EbayBestand, "nEbayBestand");
            RegisterColumn((int)Columns.Waehrung, "nWaehrung");
            RegisterColumn((int)Columns.Repricer, "nRepricer");
        }
        #endregion
        #region static methods

        /// <summary>
        /// This reads only nAktiv and bypasses the cache, so a change made in the Wawi takes effect
        /// on the next call.
        /// </summary>
        public static bool IsEnabled(DatabaseConnector wawi)
        {
            // With no row in tHintergrundDienst, the service counts as disabled.
            return wawi.Select<THintergrundDienst>()
                .WithoutCache()
                .ExplicitColumns(Columns.Aktiv)
                .ExecuteFirst()?.Aktiv ?? false;
        }
        #endregion
    }
}
