using System.Data.SqlClient;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Common
{
    /// <summary>
    /// The action an article is marked with, stored as the text the product's SQL reads.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ArtikelActionTests
    {
        private readonly SqlStandIn _server;

        public ArtikelActionTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_uploaded_article_marked_for_deletion_is_stored_as_Del_where_the_deletion_queue_and_service_read_it()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE ACTIONTEST");
            }
            using (var unicorn = _server.Connect("ACTIONTEST"))
            {
                unicorn.Execute(SqlStandIn.CreateArtikelTable);
                var shop = new UShop { Id = 8812 };
                var artikel = new Artikel { WawiId = 31, ShopId = "D-1" };
                // The article is first recorded as uploaded with Add, so the deletion below
                // applies to an article already on the marketplace.
                UArtikel.Success(unicorn, shop, artikel, "hash", ActionValue.Add);

                // For an uploaded article a requested Del stays Del.
                Assert.Equal(ActionValue.Del, UArtikel.CheckAction(unicorn, shop, artikel, false, ActionValue.Del, false, false, null));

                // What the trigger trAddDeletedArtikelToQueue takes into the deletion queue.
                using (var connection = new SqlConnection($"Server={_server.Instance};Database=ACTIONTEST;User Id=sa;Password=test"))
                using (var command = new SqlCommand("SELECT COUNT(*) FROM tArtikel WHERE cType = 'Artikel' AND cStatus = 'Scheduled' AND (cAction = 'Del' OR cAction = 'Inactive')", connection))
                {
                    connection.Open();
                    Assert.Equal(1, System.Convert.ToInt32(command.ExecuteScalar()));
                }
                // What the deletion service's thread asks for.
                Assert.Equal(new long[] { 3 }, unicorn.SelectModuloIds<UArtikel>(UArtikel.Columns.WawiArtId, 4, "Artikel", shop, ActionValue.Del, StatusValue.Scheduled));
            }
        }
    }
}
