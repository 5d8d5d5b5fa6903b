/*
 * Builds SQL through DatabaseConnector and the insert, update and delete actions for tShop, and
 * compares the text after squeezing its whitespace. The values are always set on entity objects or
 * passed as filters, and the assertions fix the table, column and parameter names.
 */
using System.Text.RegularExpressions;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Common
{
    /// <summary>
    /// The SQL the database actions build for a table of the product's own database (tShop).
    /// No server is contacted: the statements are only built.
    /// </summary>
    public class DatabaseActionTests
    {
        private static DatabaseConnector Connector()
        {
            // The login is only carried by the connector; no statement here is executed.
            return new DatabaseConnector(new DatabaseLogin { Instance = "127.0.0.1", Database = "DRADEREL", User = "u", Password = "p" });
        }

        private static string Flat(string sql)
        {
            // Collapses every run of whitespace, line breaks included, to one space and trims the
            // ends, so layout does not affect the comparisons.
            return Regex.Replace(sql, @"\s+", " ").Trim();
        }

        [Fact]
        public void Select_filters_by_parameter_and_orders()
        {
            var select = Connector().Select<UShop>().Where(UShop.Columns.MarketplaceId, (int)Marketplaces.Etsy).OrderBy(UShop.Columns.ID);

            // Filter parameters are named "@w" plus the column name, as in @wkMarketplaceId.
            Assert.Equal("SELECT * FROM tShop WITH (NOLOCK) WHERE kMarketplaceId = @wkMarketplaceId ORDER BY kId", Flat(select.CreateSql(true)));
            // The readable form carries the value in place of the parameter.
            Assert.Contains("kMarketplaceId = " + (int)Marketplaces.Etsy, select.ToString());
        }

        [Fact]
        public void String_in_lists_keep_an_apostrophe_of_a_value()
        {
            var db = Connector();
            var names = new[] { "O'Brien", "Main" };

            // IN lists put the values into the SQL as literals, with the apostrophe doubled:
            // O'Brien becomes 'O''Brien'.
            Assert.EndsWith("WHERE cName IN ('O''Brien', 'Main')", Flat(db.Select<UShop>().WhereIn(UShop.Columns.Name, names).CreateSql(true)));
            Assert.EndsWith("WHERE cName NOT IN ('O''Brien', 'Main')", Flat(db.Select<UShop>().WhereNotIn(UShop.Columns.Name, names).CreateSql(true)));
            // A Count aggregate builds the same IN clause as a select does.
            Assert.EndsWith("WHERE cName IN ('O''Brien', 'Main')", Flat(db.AggregateFunction<UShop>(0L).Count().WhereIn(UShop.Columns.Name, names).CreateSql(true)));
        }

        [Fact]
        public void Insert_sends_the_key_unless_the_database_generates_it()
        {
            var shop = new UShop { Id = 7, Name = "Main", Marketplace = Marketplaces.Etsy };

            // The product's tables get their key from the connector (next free id), so it is sent.
            Assert.False(shop.AutoIncrement);
            // Insert parameters are named "@c" plus the column; with AutoIncrement false, kId is
            // listed and sent.
            Assert.Equal("SET LANGUAGE deutsch; INSERT INTO tShop (kId,kMarketplaceId,cName) VALUES (@ckId,@ckMarketplaceId,@ccName); SELECT SCOPE_IDENTITY()",
                Flat(new InsertAction(x => { }, shop, shop.AutoIncrement).CreateSql()));
            // Passing true leaves out kId and @ckId, and the server's SCOPE_IDENTITY gives the
            // key.
            Assert.Equal("SET LANGUAGE deutsch; INSERT INTO tShop (kMarketplaceId,cName) VALUES (@ckMarketplaceId,@ccName); SELECT SCOPE_IDENTITY()",
                Flat(new InsertAction(x => { }, shop, true).CreateSql()));
        }

        [Fact]
        public void Update_and_delete_of_a_row_are_keyed_by_its_id()
        {
            var db = Connector();
            var shop = new UShop { Id = 7, Name = "Main", Marketplace = Marketplaces.Etsy };

            // Update sets each non-key column and finds the row by kId through the "@w" parameter.
            Assert.Equal("SET LANGUAGE deutsch; UPDATE tShop SET kMarketplaceId=@ckMarketplaceId,cName=@ccName WHERE kId = @wkId", Flat(db.Update(shop).CreateSql()));
            Assert.Equal("DELETE FROM tShop WHERE kId = @wkId", Flat(db.Delete(shop).CreateSql()));
            // A delete can also take a filter instead of a row, here on cName.
            Assert.Equal("DELETE FROM tShop WHERE cName = @wcName", Flat(db.Delete<UShop>().Where(UShop.Columns.Name, "x").CreateSql()));
        }
    }
}
