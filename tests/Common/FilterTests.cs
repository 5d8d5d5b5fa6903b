using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Xunit;

namespace Backend.Tests.Common
{
    public class FilterTests
    {
        /// <summary>
        /// Returns null for a column that is not there, so a wrong name fails the assertion instead
        /// of throwing.
        /// </summary>
        private static object Column(UFilterArtikel row, string name)
        {
            for (var i = 0; i < row.ColumnCount; i++)
            {
                if (row.GetColumnName(i) == name)
                {
                    return row[i];
                }
            }
            return null;
        }

        [Fact]
        public void Price_adaptation_is_stored_as_key_value_pairs()
        {
            var filter = new FilterArtikel { Type = FilterArtikel.PriceAdaptation, ShopId = 3 };
            filter.Options[FilterArtikel.EXTRA_CHARGE] = 2;
            filter.Options[FilterArtikel.EXTRA_PERCENTAGE] = 5;
            filter.Options[FilterArtikel.EXTRA_CHARGE_ENABLED] = true;
            filter.Options[FilterArtikel.EXTRA_PERCENTAGE_ENABLED] = false;

            var row = new UFilterArtikel(filter);

            // cOption1 holds only the two amounts; the enabled flags go to cOption2.
            Assert.Equal("ExtraCharge=2|ExtraPercentage=5", Column(row, "cOption1"));
            // Options never set appear with 0 or False. The whole string is compared, so key order
            // is part of the stored format.
            Assert.Equal("Round=0|Smooth=0|SmoothEnabled=False|ExtraChargeEnabled=True|ExtraPercentageEnabled=False|Sequence=0", Column(row, "cOption2"));
        }

        [Fact]
        public void Stock_rule_keeps_direction_and_amount()
        {
            var filter = new FilterArtikel { Type = FilterArtikel.Stock };
            filter.Options[FilterArtikel.STOCK] = 10;

            var row = new UFilterArtikel(filter);

            // The direction was never set, so "Under" is the default.
            Assert.Equal("Under", Column(row, "cOption1"));
            Assert.Equal("10", Column(row, "cOption2"));
        }

        [Fact]
        public void Price_smoothing_with_the_default_options_rounds_commercially_to_whole_units()
        {
            var filter = new FilterArtikel { Type = FilterArtikel.PriceAdaptation };
            filter.Options[FilterArtikel.EXTRA_CHARGE] = 2;
            filter.Options[FilterArtikel.SMOOTH_ENABLED] = true;

            var artikel = filter.PreisanpassungUndGlätten(new Artikel { Preis = 10.70m });

            // 10.70 + 2 = 12.70, rounded commercially to whole units gives 13.00.
            Assert.Equal(13.00m, artikel.Preis);
        }
    }
}
