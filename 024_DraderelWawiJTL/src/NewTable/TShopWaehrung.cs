namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Draderel.Common.Database;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Common.Utils;

    /// <summary>
    /// This is the class for TShopWaehrung from tShopWaehrung.
    /// </summary>
    [Serializable]
    public sealed class TShopWaehrung : WawiTable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TShopWaehrung"/> class.
        /// </summary>
        public TShopWaehrung()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets table name.
        /// </summary>
        public override string TableName =>
            "tShopWaehrung";

        /// <summary>
        /// Gets a value indicating whether the table has an id.
        /// </summary>
        public override bool HasId =>
            false;

        // Lokale Eigenschaften

        /// <summary>
        /// Gets or sets webshop-Id.
        /// </summary>
        public int WebShop
        {
            get
            {
                return GetValue<int>((int)Columns.WebShop);
            }

            set
            {
                this[(int)Columns.WebShop] = value;
            }
        }

        /// <summary>
        /// Gets or sets waehrung-Id.
        /// </summary>
        public int Waehrung
        {
            get
            {
                return GetValue<int>((int)Columns.Waehrung);
            }

            set
            {
                this[(int)Columns.Waehrung] = value;
            }
        }

        /// <summary>
        /// Gets or sets standard.
        /// </summary>
        public bool Standard
        {
            get
            {
                return this.DecodeIntBool((int)Columns.Standard);
            }

            set
            {
                // The value is stored as a bool directly, while the getter decodes the column as
                // an integer flag.
                this[(int)Columns.Standard] = value;
            }
        }

        /// <summary>
        /// Registriert die Spalten.
        /// </summary>
        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.WebShop, "kWebShop");
            this.RegisterColumn((int)Columns.Waehrung, "kWaehrung");
            this.RegisterColumn((int)Columns.Standard, "nStandard");
        }

        #endregion

        // Statics -----------------------------------------------

        /// <summary>
        /// Gets all Waehrungen from a special Shop.
        /// </summary>
        /// <param name="wawi">wawiConnector.</param>
        /// <param name="wawiShopId">wawiShopId.</param>
        /// <returns>List of Waehrungen.</returns>
        public static List<Waehrung> GetWaehrungenByShop(
            DatabaseConnector wawi,
            long wawiShopId)
        {
            List<Waehrung> waehrungList = new List<Waehrung>();

            try
            {
                // select the fitting ids
                foreach (var singleWaehrung in wawi.Select<TShopWaehrung>().
                    Where(Columns.WebShop, wawiShopId).Execute())
                {
                    // Rows with a currency id of zero or less are skipped.
                    if (singleWaehrung != null && singleWaehrung.Waehrung > 0)
                    {
                        // asign ids to currencies
                        var tWaehrung = wawi.Select<TWaehrung>().Where(TWaehrung.Columns.ID, singleWaehrung.Waehrung).ExecuteFirst();
                        if (tWaehrung != null)
                        {
                            // Currencies are mapped through their EAMapping code; duplicates are
                            // dropped below, so the list holds each currency once.
                            Waehrung newWaehrung = WaehrungsUtil.MapFromIso(tWaehrung.EAMapping);

                            // if new, add to list
                            if (!waehrungList.Contains(newWaehrung))
                            {
                                waehrungList.Add(newWaehrung);
                            }
                        }
                    }
                }
            } catch (Exception ex)
            {
                // On error the currencies collected so far are returned, possibly an empty list.
                Log.Warning(ex);
            }
            return waehrungList;
        }

        /// <summary>
        /// Set default waehrungen for new shops.
        /// </summary>
        /// <param name="wawi">wawiConnector.</param>
        /// <param name="tShop">tShop.</param>
        /// <param name="supportedWaehrungen">Liste an in Unicorn unterstützte Währungen.</param>
        public static void SetWaehrungenToShop(
            DatabaseConnector wawi,
            TShop tShop,
            List<Waehrung> supportedWaehrungen = null)
        {
            if (wawi == null)
            {
                throw new ArgumentNullException(nameof(wawi));
            }

            if (tShop == null)
            {
                throw new ArgumentNullException(nameof(tShop));
            }

            var hasDefined = false;
            var hasDefault = false;
            List<TWaehrung> tWeahrungList = TWaehrung.GetAll(wawi);
            // With a supported list given, only those currencies are linked; if none of them is
            // found, all currencies are used again, as when no list is given.
            if (supportedWaehrungen != null && supportedWaehrungen.Count > 0)
            {
                tWeahrungList.Clear();
                foreach (var item in supportedWaehrungen)
                {
                    var tW = TWaehrung.GetFromWaehrung(wawi, item);
                    if (tW != null)
                    {
                        tWeahrungList.Add(tW);
                        // hasDefined marks that the supported list is in use, which switches on
                        // the default handling below.
                        hasDefined = true;
                    }
                }

                if (tWeahrungList.Count == 0)
                {
                    tWeahrungList = TWaehrung.GetAll(wawi);
                }
            }

            foreach (var tWaehrung in tWeahrungList)
            {
                try
                {
                    // An existing link is left unchanged, so calling this again for the same shop
                    // inserts nothing twice.
                    var tShopWaehrung = wawi.Select<TShopWaehrung>().
                        Where(Columns.WebShop, Convert.ToInt32(tShop.Id)).
                        Where(Columns.Waehrung, Convert.ToInt32(tWaehrung.Id)).
                        ExecuteFirst();
                    if (tShopWaehrung == null)
                    {
                        tShopWaehrung = new TShopWaehrung()
                        {
                            WebShop = Convert.ToInt32(tShop.Id),
                            Waehrung = Convert.ToInt32(tWaehrung.Id),
                            Standard = tWaehrung.Standard,
                        };

                        // In supported-list mode the first newly inserted link is made the default
                        // unless an existing default link was met earlier in the loop; a default
                        // seen later does not stop this.
                        if (!hasDefault && hasDefined)
                        {
                            // Wenn wir einen Standard suchen und ihn hier einfügen...
                            tShopWaehrung.Standard = true;
                            hasDefault = true;
                        }

                        wawi.Insert(tShopWaehrung);
                    } else
                    {
                        // Existing default links count only when they come before a new insert in
                        // the loop order.
                        if (tShopWaehrung.Standard && hasDefined)
                        {
                            hasDefault = true;
                        }
                    }
                } catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
        }

        /// <summary>
        /// Lösche alle angegebenen Währungen für einen bestimmten Shop.
        /// </summary>
        /// <param name="wawi">wawiConnector.</param>
        /// <param name="tShop">tShop.</param>
        public static void DeleteAllWaehrungen(
            DatabaseConnector wawi, TShop tShop)
        {
            // Removes every currency link of the shop; errors are logged at error level and not
            // rethrown.
            ExceptionUtils.DoCatched(() =>
            wawi.Delete<TShopWaehrung>().Where(Columns.WebShop, tShop.Id).Execute(), false, Log.LogLevel.Error);
        }

        #region Columns Enum

        /// <summary>
        /// Columns Enum.
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// WebShop.
            /// </summary>
            WebShop,

            /// <summary>
            /// Waehrung.
            /// </summary>
            Waehrung,

            /// <summary>
            /// Standard.
            /// </summary>
            Standard,
        }

        #endregion
    }
}
