/*
 * Makes sure a saved search filter on one custom attribute (kAttribut) exists in
 * tBenutzerSuchfilter for the unicorn user of a shop. CreateIfNotExist gets that user, builds the
 * filter name from the marketplace and shop names, and builds a JSON filter value around the
 * attribute key. It inserts a row only when no row with that user, filter type 0, mode 0 and name
 * exists. Success is reported by looking the row up again after the insert.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    /// <summary>
    /// Gespeicherte Suchfilter eines Benutzers [Tabelle: tBenutzerSuchfilter]
    /// </summary>
    [Serializable]
    public sealed class TBenutzerSuchfilter : WawiTable
    {
        #region const

        private const int MODUS = 0;

        #endregion

        public TBenutzerSuchfilter() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Public, unlike the Columns enums of the other tables here, so code outside the class can
        /// refer to these slots.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Benutzer = 1,
            FilterTyp = 2,
            Modus = 3,
            Name = 4,
            Value = 5
        }

        #region Properties

        public override string TableName => "tBenutzerSuchfilter";

        public int Benutzer
        {
            get => GetValue<int>((int)Columns.Benutzer);
            set => this[(int)Columns.Benutzer] = value;
        }

        public int FilterTyp
        {
            get => GetValue<int>((int)Columns.FilterTyp);
            set => this[(int)Columns.FilterTyp] = value;
        }

        public int Modus
        {
            get => GetValue<int>((int)Columns.Modus);
            set => this[(int)Columns.Modus] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public string Value
        {
            get => (string)this[(int)Columns.Value];
            set => this[(int)Columns.Value] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBenutzerSuchfilter");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.FilterTyp, "nFilterTyp");
            RegisterColumn((int)Columns.Modus, "nModus");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        /// <summary>
        /// Returns true when the filter already exists or is found after the insert. Returns false
        /// when the re-check finds nothing or any step throws, and a thrown exception is logged as
        /// a warning.
        /// </summary>
        public static bool CreateIfNotExist(DatabaseConnector wawi,
            string marketplaceName,
            string shopName,
            int kAttribut,
            DatabaseConnector unicorn,
            UShop uShop)
        {
            try
            {
                TBenutzer user = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, uShop);
                // The name is what the existence checks match on, so the same marketplace and shop
                // names always find the same filter. For example, marketplace "M" and shop "S"
                // give "unicorn 2: M (Shop: S): Artikel mit Warnungen".
                string suchfilterName =
                    $"unicorn 2: {marketplaceName} (Shop: {shopName}): Artikel mit Warnungen";

                // Only kAttribut is inserted into the JSON, as a bare number such as 42; the
                // marketplace and shop names go only into the filter name.
                string jsonValue = "{" +
                                   "  \"AllgemeinFilterDto\": null," +
                                   "  \"KategorieFilterDto\": null," +
                                   "  \"MerkmalFilterDto\": null," +
                                   "  \"ErweitertSucheAttributFilterDto\": null," +
                                   "  \"EigeneFelderFilterDto\": {" +
                                   "    \"FilterRuleCondition\": 0," +
                                   "    \"FilterConditions\": [" +
                                   "      {" +
                                   "        \"EigenesFeldKey\": {" +
                                   $"          \"kAttribut\": {kAttribut}" +
                                   "        }," +
                                   "        \"StringCondition\": 1," +
                                   "        \"SearchValue\": \" \"" +
                                   "      }" +
                                   "    ]" +
                                   "  }," +
                                   "  \"LieferantenFilterDto\": null," +
                                   "  \"ShopFilterDto\": null," +
                                   "  \"VordefinierteFilterDto\": null" +
                                   "}";

                // Only rows with this user, filter type 0, mode 0 and this name count. A row with
                // the same name under another user or type does not stop a new insert.
                if (wawi
                    .ExistsFunction<TBenutzerSuchfilter>()
                    .WithoutCache()
                    .Where(Columns.Benutzer, user.Id)
                    .Where(Columns.FilterTyp, 0)
                    .Where(Columns.Modus, 0)
                    .Where(Columns.Name, suchfilterName)
                    .Execute())
                {
                    return true;
                }

                // FilterTyp and Modus are 0 so the new row meets the conditions of the checks
                // before and after it.
                TBenutzerSuchfilter filter = new TBenutzerSuchfilter
                {
                    Benutzer = Convert.ToInt32(user.Id),
                    FilterTyp = 0,
                    Modus = 0,
                    Name = suchfilterName,
                    Value = jsonValue
                };

                wawi.Insert(filter);

                // The result comes from querying again with the first check's conditions, not from
                // Insert.
                return wawi
                    .ExistsFunction<TBenutzerSuchfilter>()
                    .WithoutCache()
                    .Where(Columns.Benutzer, user.Id)
                    .Where(Columns.FilterTyp, 0)
                    .Where(Columns.Modus, 0)
                    .Where(Columns.Name, suchfilterName)
                    .Execute();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return false;
        }

        #endregion
    }
}
