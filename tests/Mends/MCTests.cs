using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Backend.Tests.Common;
using Xunit;

namespace Backend.Tests.Mends
{
    public class MCTests
    {
        [Fact]
        public void Dhl_accepts_a_number_whose_check_digit_is_the_remainder_by_seven()
        {
            // 123456790 = 7 * 17636684 + 2
            Assert.True(new DHL().IsValidTrackingNumber("1234567902"));
            Assert.False(new DHL().IsValidTrackingNumber("1234567903"));
        }

        [Fact]
        public void Price_smoothing_with_the_default_options_rounds_commercially_to_whole_units()
        {
            var filter = new FilterArtikel { Type = FilterArtikel.PriceAdaptation };
            filter.Options[FilterArtikel.EXTRA_CHARGE] = 2;
            filter.Options[FilterArtikel.SMOOTH_ENABLED] = true;

            var artikel = filter.PreisanpassungUndGlätten(new Artikel { Preis = 10.70m });

            Assert.Equal(13.00m, artikel.Preis);
        }
    }

    [Collection(SqlStandInCollection.Name)]
    public class MCDatabaseTests
    {
        private readonly SqlStandIn _server;

        public MCDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Updated_shop_settings_are_saved()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE MCSETTINGS");
            }
            using (var db = _server.Connect("MCSETTINGS"))
            {
                db.Execute("CREATE TABLE tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                var shop = new UShop { Id = 8902, Marketplace = Marketplaces.Etsy };

                ShopSettings.Update(db, shop, "test", settings => settings.ShopAktiv = true);

                Assert.Equal("True", UEinstellungenShop.GetMappings(db, shop, true)["Settings"]["ShopAktiv"]);
            }
        }
    }
}
