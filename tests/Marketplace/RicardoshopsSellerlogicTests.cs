using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Upload;
using Draderel.Marketplace;
using Draderel.Marketplace.Sellerlogic;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class RicardoshopsSellerlogicTests
    {
        [Fact]
        public void Ricardoshops_and_Sellerlogic_shops_get_their_connectors()
        {
            // The connector is matched by its type name only, so this check holds only as long as
            // the class keeps that name.
            Assert.Equal("RicardoshopsConnector", MarketplaceConnectors.Create(new UShop { Id = 9401, Marketplace = Marketplaces.Ricardoshops }).GetType().Name);
            Assert.IsType<SellerlogicConnector>(MarketplaceConnectors.Create(new UShop { Id = 9402, Marketplace = Marketplaces.Sellerlogic }));
        }

        [Fact]
        public void Sellerlogic_sends_an_article_as_one_feed_row_keyed_by_its_wawi_id_and_takes_that_id()
        {
            using (var server = new LocalServer(200, "text/plain", "https://storage.example/feed/x/9403/sellerlogic.csv"))
            {
                // The storage address is static and shared by every test. It points at the local
                // server here and is cleared in the finally block, so it never leaks into other
                // tests.
                FeedUploadTask.StorageUrl = server.Url;
                try
                {
                    var connector = new SellerlogicConnector(new UShop { Id = 9403, Marketplace = Marketplaces.Sellerlogic });
                    var artikel = new Artikel { WawiId = 4711 };
                    string shopId = null;
                    var errors = new List<ItemError>();

                    connector.AddArtikel(artikel, id => shopId = id, errors.AddRange);

                    Assert.Empty(errors);
                    // The shop id is the article's WawiId as text: 4711 becomes "4711". It comes
                    // back both through the callback and on the article itself.
                    Assert.Equal("4711", shopId);
                    Assert.Equal("4711", artikel.ShopId);
                    Assert.Equal("/feed/", server.RequestPath);
                    Assert.Equal("?licence=&shop=9403&action=AddEditFile&id=4711", server.RequestQuery);
                    // One row with a value for each of the feed's columns.
                    Assert.Equal(connector.GetAttributes().Count - 1, server.RequestBody.Count(c => c == ';'));
                }
                finally
                {
                    FeedUploadTask.StorageUrl = null;
                }
            }
        }
    }
}
