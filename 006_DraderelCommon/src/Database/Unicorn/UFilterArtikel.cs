/*
 * Maps rows of tFilterArtikel to and from the exchange type FilterArtikel. Each row is one article
 * filter per shop, with a position, filter type, active flag, action name and two option text
 * columns. The constructor taking a FilterArtikel packs the options that belong to its filter type
 * into Option1 and Option2. CreateFilter unpacks them into a new FilterArtikel and checks numeric
 * options on the way. Most types store one or two plain values, while the price filter packs
 * name=value pairs separated by '|'. Delete turns a FilterArtikel into a row, removes it, then
 * clears the cache for this table type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exchange;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class UFilterArtikel : UnicornTable
    {
        public enum Columns
        {
            ID = 0,
            ShopId = 1,
            Position = 2,
            Filter = 3,
            Active = 4,
            Action = 5,
            Option1 = 6,
            Option2 = 7
        }

        public enum Round
        {
            Commercial,
            Up,
            Down
        }

        public enum Even
        {
            x00,
            x00_x50,
            x99,
            x99_x49,
            x95,
            x95_x45
        }

        public enum ExtraSequence
        {
            FixFirst,
            PercentFirst
        }

        public UFilterArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "tFilterArtikel";

        #region spaltenzuordnung

        private int ShopId
        {
            get => GetValue<int>((int)Columns.ShopId);
            set => this[(int)Columns.ShopId] = value;
        }

        private int Position
        {
            get => GetValue<int>((int)Columns.Position);
            set => this[(int)Columns.Position] = value;
        }

        private int Filter
        {
            get => GetValue<int>((int)Columns.Filter);
            set => this[(int)Columns.Filter] = value;
        }

        /// <summary>
        /// Kept in the text column cActive; the base-class helpers DecodeStringBool and
        /// EncodeStringBool convert between that text and bool.
        /// </summary>
        private bool Active
        {
            get => DecodeStringBool((int)Columns.Active);
            set => EncodeStringBool((int)Columns.Active, value);
        }

        /// <summary>
        /// Holds the FilterAction member name written by ToString in the constructor. CreateFilter
        /// parses it back with Enum.Parse, so renaming a FilterAction member makes stored rows with
        /// the old name throw ArgumentException when read.
        /// </summary>
        private string Action
        {
            get => (string)this[(int)Columns.Action];
            set => this[(int)Columns.Action] = value;
        }

        private string Option1
        {
            get => (string)this[(int)Columns.Option1];
            set => this[(int)Columns.Option1] = value;
        }

        private string Option2
        {
            get => (string)this[(int)Columns.Option2];
            set => this[(int)Columns.Option2] = value;
        }

        /// <summary>
        /// Binds each Columns index to its database column name; the indices must match the enum
        /// values the properties use.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Position, "kPosition");
            RegisterColumn((int)Columns.Filter, "cFilter");
            RegisterColumn((int)Columns.Active, "cActive");
            RegisterColumn((int)Columns.Action, "cAction");
            RegisterColumn((int)Columns.Option1, "cOption1");
            RegisterColumn((int)Columns.Option2, "cOption2");
        }

        #endregion

        private static List<UFilterArtikel> GetByShopId(DatabaseConnector unicorn, long shopId)
        {
            var selection = unicorn.Select<UFilterArtikel>()
                .Where(Columns.ShopId, shopId)
                .OrderBy(Columns.Position);

            return CachedExecute(unicorn, selection);
        }

        private static UFilterArtikel GetPreisanpassungByShopId(DatabaseConnector unicorn, long shopId)
        {
            var selection = unicorn.Select<UFilterArtikel>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Filter, (byte)Exchange.Filter.PRICE);

            return CachedExecuteFirst(unicorn, selection);
        }

        public static List<FilterArtikel> Get(DatabaseConnector unicorn, long shopId)
        {
            return new List<FilterArtikel>();
        }

        public static List<FilterArtikel> Get(DatabaseConnector unicorn, UShop shop)
        {
            return new List<FilterArtikel>();
        }

        public static FilterArtikel GetPreisanpassungByShop(DatabaseConnector unicorn, UShop shop)
        {
            return null;
        }

        public static List<UFilterArtikel> GetAll(DatabaseConnector unicorn)
        {
            return new List<UFilterArtikel>();
        }

        public static Dictionary<long, List<Filter>> GetAllByShop(DatabaseConnector unicorn)
        {
            return new Dictionary<long, List<Filter>>();
        }

        /// <summary>
        /// The row is built by the FilterArtikel constructor, so the options for the filter's type
        /// must be present. The table cache is cleared only after Execute returns, so a failing
        /// delete throws before the cache is touched.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, UShop shop, FilterArtikel filter)
        {
            unicorn.Delete(new UFilterArtikel(filter)).Execute();
            ClearCache<UFilterArtikel>(unicorn);
        }

        /// <summary>
        /// Copies the common fields, then fills Option1 and Option2 according to the filter type;
        /// types not listed leave both option columns unset. Most cases call ToString on their
        /// options, so a null option value there throws NullReferenceException.
        /// </summary>
        public UFilterArtikel(FilterArtikel filterArtikel) : this()
        {
            Id = filterArtikel.Id;
            ShopId = (int)filterArtikel.ShopId;
            Position = filterArtikel.Position;
            Filter = filterArtikel.Type;
            Active = filterArtikel.IsActive;
            Action = filterArtikel.Action.ToString();

            // Filter holds the int form of filterArtikel.Type and is compared with the
            // Exchange.Filter values.
            switch (Filter)
            {
                case (int)Exchange.Filter.MANUFACTURER:
                    Option1 = filterArtikel.Options[FilterArtikel.MANUFACTURER].ToString();
                    break;

                // Comparison filters store the over/under choice in Option1 and the threshold in
                // Option2. PARENT_DELTA, PRODUCT_STOCK, QUESTION_COUNT, GRADUATED_PRICES_COUNT and
                // both weight filters use the same layout.
                case (int)Exchange.Filter.PARENT_PRICE:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.PRICE].ToString();
                    break;

                case (int)Exchange.Filter.PARENT_DELTA:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.DELTA].ToString();
                    break;

                case (int)Exchange.Filter.CUSTOMER:
                    Option1 = filterArtikel.Options[FilterArtikel.CUSTOMER].ToString();
                    break;

                case (int)Exchange.Filter.PRICE:
                    {
                        // Option1 carries the extra charge and percentage only when either is
                        // enabled, and a null amount is written as 0. For example, an enabled
                        // charge of 2.5 with a null percentage gives
                        // "ExtraCharge=2.5|ExtraPercentage=0". Convert.ToBoolean treats a null
                        // option as false.
                        if (Convert.ToBoolean(filterArtikel.Options[FilterArtikel.EXTRA_CHARGE_ENABLED]) || Convert.ToBoolean(filterArtikel.Options[FilterArtikel.EXTRA_PERCENTAGE_ENABLED]))
                        {
                            // CreateFilter uses the text before '=' directly as the option key, so
                            // these literal names must equal the FilterArtikel key constants for
                            // values to come back under the same keys.
                            Option1 = $"ExtraCharge={filterArtikel.Options[FilterArtikel.EXTRA_CHARGE] ?? "0"}" + "|" +
                                $"ExtraPercentage={filterArtikel.Options[FilterArtikel.EXTRA_PERCENTAGE] ?? "0"}";
                        }
                        else
                        {
                            Option1 = string.Empty;
                        }

                        // Option2 holds rounding, smoothing, the three flags and the sequence
                        // whenever smoothing or either extra is enabled. The flags are written by
                        // bool.ToString as True or False, which Convert.ToBoolean reads back.
                        if (Convert.ToBoolean(filterArtikel.Options[FilterArtikel.SMOOTH_ENABLED]) ||
                            Convert.ToBoolean(filterArtikel.Options[FilterArtikel.EXTRA_CHARGE_ENABLED]) ||
                            Convert.ToBoolean(filterArtikel.Options[FilterArtikel.EXTRA_PERCENTAGE_ENABLED]))
                        {
                            Option2 = $"Round={filterArtikel.Options[FilterArtikel.ROUND] ?? "0"}" + "|" +
                                $"Smooth={filterArtikel.Options[FilterArtikel.SMOOTH] ?? "0"}" + "|" +
                                $"SmoothEnabled={Convert.ToBoolean(filterArtikel.Options[FilterArtikel.SMOOTH_ENABLED] ?? false)}" + "|" +
                                $"ExtraChargeEnabled={Convert.ToBoolean(filterArtikel.Options[FilterArtikel.EXTRA_CHARGE_ENABLED] ?? false)}" + "|" +
                                $"ExtraPercentageEnabled={Convert.ToBoolean(filterArtikel.Options[FilterArtikel.EXTRA_PERCENTAGE_ENABLED] ?? false)}" + "|" +
                                $"Sequence={filterArtikel.Options[FilterArtikel.SEQUENCE] ?? "0"}";
                        }
                        else
                        {
                            Option2 = string.Empty;
                        }

                        break;
                    }

                case (int)Exchange.Filter.WAWI_SHOP:
                    Option1 = filterArtikel.Options[FilterArtikel.WAWI_SHOP].ToString();
                    break;

                // Stores the same WAWI_SHOP option as the plain WAWI_SHOP filter, and CreateFilter
                // reads both back under that key.
                case (int)Exchange.Filter.WAWI_SHOP_PLUS:
                    Option1 = filterArtikel.Options[FilterArtikel.WAWI_SHOP].ToString();
                    break;

                case (int)Exchange.Filter.PRODUCT_STOCK:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.STOCK].ToString();
                    break;

                case (int)Exchange.Filter.QUESTION_COUNT:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.COUNT].ToString();
                    break;

                case (int)Exchange.Filter.GRADUATED_PRICES_COUNT:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.COUNT].ToString();
                    break;

                case (int)Exchange.Filter.PROPERTY:
                    Option1 = filterArtikel.Options[FilterArtikel.PROPERTY].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.TEXT].ToString();
                    break;

                case (int)Exchange.Filter.DELIVERY_TYPE:
                    Option1 = filterArtikel.Options[FilterArtikel.DELIVERY].ToString();
                    break;

                case (int)Exchange.Filter.STOCK_CLEARANCE:
                    Option1 = filterArtikel.Options[FilterArtikel.LAGER].ToString();
                    break;

                case (int)Exchange.Filter.SHIPPING_CLASS:
                    Option1 = filterArtikel.Options[FilterArtikel.SHIPPING_CLASS].ToString();
                    break;

                case (int)Exchange.Filter.PRODUCT_WEIGHT:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.ARTIKELGEWICHT].ToString();
                    break;

                case (int)Exchange.Filter.UNIT_WEIGHT:
                    Option1 = filterArtikel.Options[FilterArtikel.OVER_UNDER].ToString();
                    Option2 = filterArtikel.Options[FilterArtikel.VERSANDGEWICHT].ToString();
                    break;

                case (int)Exchange.Filter.ARTICLE_CONDITION:
                    Option1 = filterArtikel.Options[FilterArtikel.CONDITION].ToString();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a FilterArtikel from the row's columns. Enum.Parse throws ArgumentException for
        /// an unknown action name, and Convert.ToByte throws OverflowException for a Filter value
        /// outside 0 to 255.
        /// </summary>
        private FilterArtikel CreateFilter()
        {
            var filter = new FilterArtikel
            {
                Id = Id,
                IsActive = Active,

                Action = (Filter.FilterAction)Enum.Parse(typeof(Filter.FilterAction), Action),
                Position = Position,
                ShopId = ShopId,
                Type = Convert.ToByte(Filter)
            };

            switch (filter.Type)
            {
                case (int)Exchange.Filter.MANUFACTURER:
                    // TryParse only checks the text: the option keeps the stored string, and a
                    // null or unparsable value leaves the option out.
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.MANUFACTURER] = Option1;
                    }
                    break;

                case (int)Exchange.Filter.PARENT_PRICE:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    // Over/under is always set, with null becoming empty. double.TryParse uses the
                    // current culture, so whether a decimal text such as "2.5" passes depends on
                    // it.
                    if (double.TryParse(Option2, out _))
                    {
                        filter.Options[FilterArtikel.PRICE] = Option2;
                    }
                    break;

                case (int)Exchange.Filter.PARENT_DELTA:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    if (double.TryParse(Option2, out _))
                    {
                        filter.Options[FilterArtikel.DELTA] = Option2;
                    }
                    break;

                case (int)Exchange.Filter.CUSTOMER:
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.CUSTOMER] = Option1;
                    }
                    break;

                case (int)Exchange.Filter.PRICE:
                    {
                        // Null compares unequal to string.Empty, so two null columns also enter
                        // this branch. They join to "|", both parts are empty and skipped, and no
                        // flags are set. Two empty strings instead take the else branch, which
                        // sets all three flags to false.
                        if (Option1 != string.Empty || Option2 != string.Empty)
                        {
                            // Both columns are joined with '|' and split into name=value parts, so
                            // "ExtraCharge=2.5|ExtraPercentage=0" plus the Option2 pairs give one
                            // part per pair.
                            var options = ((Option1 ?? string.Empty) + "|" + (Option2 ?? string.Empty)).Split('|');

                            foreach (var option in options)
                            {
                                if (string.IsNullOrEmpty(option))
                                {
                                    continue;
                                }

                                if (!option.Contains('='))
                                {
                                    continue;
                                }

                                // Split('=') keeps only the text between the first and second '=';
                                // for "a=b=c" the value is "b".
                                var key = option.Split('=')[0];
                                var value = option.Split('=')[1];

                                if (string.IsNullOrEmpty(key))
                                {
                                    continue;
                                }

                                // Parts with an empty name or value are skipped, so those options
                                // stay absent from the result.
                                if (string.IsNullOrEmpty(value))
                                {
                                    continue;
                                }

                                // The three enabled flags are stored as bool. Convert.ToBoolean
                                // accepts True or False in any case and throws FormatException for
                                // other text, which is not caught here. Other options stay
                                // strings, and a name that appears twice keeps its later value, so
                                // Option2 wins over Option1.
                                if (key.Equals(FilterArtikel.SMOOTH_ENABLED) ||
                                    key.Equals(FilterArtikel.EXTRA_CHARGE_ENABLED) ||
                                    key.Equals(FilterArtikel.EXTRA_PERCENTAGE_ENABLED))
                                {
                                    if (filter.Options.ContainsKey(key))
                                    {
                                        filter.Options[key] = Convert.ToBoolean(value);
                                    }
                                    else
                                    {
                                        filter.Options.Add(key, Convert.ToBoolean(value));
                                    }
                                }
                                else
                                {
                                    if (filter.Options.ContainsKey(key))
                                    {
                                        filter.Options[key] = value;
                                    }
                                    else
                                    {
                                        filter.Options.Add(key, value);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Both columns empty means no price options, so all three flags are
                            // set explicitly to false.
                            filter.Options[FilterArtikel.SMOOTH_ENABLED] = false;
                            filter.Options[FilterArtikel.EXTRA_CHARGE_ENABLED] = false;
                            filter.Options[FilterArtikel.EXTRA_PERCENTAGE_ENABLED] = false;
                        }
                        break;
                    }

                case (int)Exchange.Filter.WAWI_SHOP:
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.WAWI_SHOP] = Option1;
                    }
                    break;

                case (int)Exchange.Filter.WAWI_SHOP_PLUS:
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.WAWI_SHOP] = Option1;
                    }
                    break;

                case (int)Exchange.Filter.PRODUCT_STOCK:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    if (double.TryParse(Option2, out _))
                    {
                        filter.Options[FilterArtikel.STOCK] = Option2;
                    }
                    break;

                case (int)Exchange.Filter.QUESTION_COUNT:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    // int.TryParse only validates; the option keeps the stored text, not the
                    // parsed count.
                    if (int.TryParse(Option2, out int count1))
                    {
                        filter.Options[FilterArtikel.COUNT] = Option2;
                    }
                    break;

                case (int)Exchange.Filter.GRADUATED_PRICES_COUNT:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    if (int.TryParse(Option2, out int count2))
                    {
                        filter.Options[FilterArtikel.COUNT] = Option2;
                    }
                    break;

                // Property and text are always set, with a null column becoming an empty string.
                case (int)Exchange.Filter.PROPERTY:
                    filter.Options[FilterArtikel.PROPERTY] = Option1 ?? string.Empty;
                    filter.Options[FilterArtikel.TEXT] = Option2 ?? string.Empty;
                    break;

                case (int)Exchange.Filter.DELIVERY_TYPE:
                    // Stored without a check, so a null column gives a null option.
                    filter.Options[FilterArtikel.DELIVERY] = Option1;
                    break;

                case (int)Exchange.Filter.STOCK_CLEARANCE:
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.LAGER] = Option1;
                    }
                    break;

                case (int)Exchange.Filter.SHIPPING_CLASS:
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.SHIPPING_CLASS] = Option1;
                    }
                    break;

                case (int)Exchange.Filter.PRODUCT_WEIGHT:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    if (double.TryParse(Option2, out _))
                    {
                        filter.Options[FilterArtikel.ARTIKELGEWICHT] = Option2;
                    }
                    break;

                case (int)Exchange.Filter.UNIT_WEIGHT:
                    filter.Options[FilterArtikel.OVER_UNDER] = Option1 ?? string.Empty;
                    if (double.TryParse(Option2, out _))
                    {
                        filter.Options[FilterArtikel.VERSANDGEWICHT] = Option2;
                    }
                    break;

                case (int)Exchange.Filter.ARTICLE_CONDITION:
                    if (long.TryParse(Option1, out _))
                    {
                        filter.Options[FilterArtikel.CONDITION] = Option1;
                    }
                    break;

                default:
                    break;
            }

            return filter;
        }
    }
}
