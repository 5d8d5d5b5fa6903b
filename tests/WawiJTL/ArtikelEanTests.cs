using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> The EAN that the connectors send, read from the ERP's article table on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ArtikelEanTests
    {
        private readonly SqlStandIn _server;

        public ArtikelEanTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void GetEan_reads_the_barcode_of_the_article_and_nothing_for_an_unknown_one()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                wawi.Execute("INSERT INTO tversion (cVersion) VALUES ('1.5.47.0')");
                wawi.Execute("INSERT INTO tArtikel (kArtikel, cArtNr, cAktiv, cBarcode, cUPC) VALUES (7, 'A-7', 'N', '4006381333931', '036000291452')");
                var shop = new UShop { Id = 4711, Name = "Main", Marketplace = Marketplaces.Etsy };
                var settings = new ShopSettings();

                // An inactive article counts too: the EAN is read without the active filter.
                var ean = TArtikel.GetEan(wawi, shop, new Artikel { WawiId = 7 }, settings);
                Assert.True(ean.HasValue);
                Assert.Equal("4006381333931", ean.Get());

                Assert.False(TArtikel.GetEan(wawi, shop, new Artikel { WawiId = 8 }, settings).HasValue);
            }
        }
    }
}
