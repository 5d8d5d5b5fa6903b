namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using Draderel.Common.Database;
    using Draderel.Common.Logging;

    /// <summary>
    /// This is the class for TShopUeberverkaeufeMoeglich from tShopUeberverkaeufeMoeglich.
    /// </summary>
    [Serializable]
    public sealed class TShopUeberverkaeufeMoeglich : WawiTable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TShopUeberverkaeufeMoeglich"/> class.
        /// </summary>
        public TShopUeberverkaeufeMoeglich()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets table name.
        /// </summary>
        public override string TableName =>
            "tShopUeberverkaeufeMoeglich";

        // Lokale Eigenschaften

        /// <summary>
        /// Gets or sets artikel-Id.
        /// </summary>
        public int Artikel
        {
            get
            {
                return GetValue<int>((int)Columns.Artikel);
            }

            set
            {
                this[(int)Columns.Artikel] = value;
            }
        }

        /// <summary>
        /// Gets or sets plattform.
        /// </summary>
        public string Plattform
        {
            get
            {
                return this[(int)Columns.Plattform]?.ToString();
            }

            set
            {
                this[(int)Columns.Plattform] = value;
            }
        }

        /// <summary>
        /// Gets or sets shop-Id.
        /// </summary>
        public string Shop
        {
            get
            {
                return this[(int)Columns.Shop]?.ToString();
            }

            set
            {
                this[(int)Columns.Shop] = value;
            }
        }
        #endregion

        /// <summary>
        /// Registriert die Spalten.
        /// </summary>
        protected override void RegisterColumns()
        {
            // This table has its own id column, unlike the address table, and it is registered
            // first, matching the enum order.
            RegisterColumn((int)Columns.Id, "kPlattformUeberverkaeufeMoeglich");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Plattform, "nPlattform");
            RegisterColumn((int)Columns.Shop, "kShop");
        }

        // Statics -----------------------------------------------

        /// <summary>
        /// Ob etwas explizit überverkauft werden kann.
        /// </summary>
        /// <param name="wawi">Wawi.</param>
        /// <param name="artikelId">artikelId.</param>
        /// <param name="wawiShopId">wawiShopId.</param>
        /// <returns>Ob überverkauft werden kann.</returns>
        public static bool IsUeberverkaufErlaubt(DatabaseConnector wawi, int artikelId, int wawiShopId)
        {
            bool ueberverkauft = false;

            try
            {
                // Overselling counts as allowed as soon as any row exists for the article and
                // shop; the platform column is not part of the filter.
                ueberverkauft = wawi.Select<TShopUeberverkaeufeMoeglich>().Where(Columns.Artikel, artikelId).Where(Columns.Shop, wawiShopId).ExecuteFirst() != null;
            } catch (Exception ex)
            {
                // A query error is logged and the method returns false, so overselling is then
                // treated as not allowed.
                Log.Warning(ex);
            }

            return ueberverkauft;
        }

        #region Columns Enum

        /// <summary>
        /// Columns Enum.
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// Id.
            /// </summary>
            Id,

            /// <summary>
            /// Artikel.
            /// </summary>
            Artikel,

            /// <summary>
            /// Plattform.
            /// </summary>
            Plattform,

            /// <summary>
            /// Shop.
            /// </summary>
            Shop,
        }

        #endregion
    }
}
