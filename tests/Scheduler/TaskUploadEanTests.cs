using System;
using System.Collections.Generic;
using System.Linq;
using Backend.Tests.Common;
using Draderel.Addon.Currency;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Xunit;

namespace Backend.Tests.Scheduler
{
    /// <summary>
    /// The rules the product data upload (TaskUploadEan) rests on: which articles it takes up by their flags,
    /// and the conversion of their prices into the marketplace's currency.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class TaskUploadEanTests
    {
        private readonly SqlStandIn _server;

        public TaskUploadEanTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Articles_marked_for_the_upload_are_taken_once_and_not_while_suppressed()
        {
            // CREATE DATABASE fails if UPLOADEANTEST already exists, and the database is not
            // dropped afterwards.
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE UPLOADEANTEST");
            }
            using (var unicorn = _server.Connect("UPLOADEANTEST"))
            {
                unicorn.Execute(SqlStandIn.CreateArtikelTable);
                var shop = new UShop { Id = 8801, Marketplace = Marketplaces.Hitmeister };
                var marked = new Artikel { WawiId = 11, Ean = "4006381333931" };
                var suppressed = new Artikel { WawiId = 12, Ean = "4006381333948" };

                // The flags the Real connector sets on an article with an EAN, which the upload task takes up.
                UArtikel.AddFlag(unicorn, shop, marked, ArtikelFlag.UploadEan, DateTime.Now.AddSeconds(-1));
                // This flag is dated an hour ahead, so it is not yet due and the article is held
                // back until then. The marked one was due a second ago.
                UArtikel.AddFlag(unicorn, shop, suppressed, ArtikelFlag.UploadEan, DateTime.Now.AddHours(1));
                // Only WawiArtId 11 may come back, and only once.
                Assert.Equal(new long[] { 11 }, UArtikel.WithFlag(unicorn, shop, ArtikelFlag.UploadEan, true, 350).Select(a => a.WawiArtId));

                // Once uploaded, the article waits for the marketplace and is not sent again.
                UArtikel.ReplaceFlag(unicorn, shop, marked, ArtikelFlag.UploadEan, ArtikelFlag.EanUploaded, null);
                // Once its flag is replaced, 11 no longer counts as marked. Article 12 is still
                // not due, so nothing is left.
                Assert.Empty(UArtikel.WithFlag(unicorn, shop, ArtikelFlag.UploadEan, true, 350));
            }
        }

        [Fact]
        public void The_converter_puts_the_prices_into_the_first_currency_of_the_marketplace_at_the_stored_rate()
        {
            using (var unicorn = _server.Connect())
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // tKurs holds the stored rates that the converter reads.
                unicorn.Execute("CREATE TABLE tKurs (kId INT IDENTITY(1,1) NOT NULL PRIMARY KEY, cWaehrung NVARCHAR(MAX) NULL, fKurs DECIMAL(18,4) NULL, dLastCheck DATETIME NULL)");
                // Euro is the ERP's standard currency (nStandard 1). The article's first supported
                // currency, however, is the Swiss franc.
                wawi.Execute("INSERT INTO tWaehrung (kWaehrung, cName, cEAMapping, nStandard) VALUES (1, 'Euro', 'EUR', 1)");
                UKurs.SetKurs(unicorn, Waehrung.SWISSFRANC, 0.95m);
                var artikel = new Artikel { Preis = 100m, PreisReduziert = 80m };
                artikel.SupportedWaehrungen = new List<Waehrung> { Waehrung.SWISSFRANC, Waehrung.EURO };

                // At a rate of 0.95, 100 becomes 95 and 80 becomes 76. The converted price is also
                // kept under the Swiss franc in Preise.
                new Converter(new UShop { Id = 8802 }, new ShopSettings()).Apply(wawi, unicorn, artikel);

                Assert.Equal(95m, artikel.Preis);
                Assert.Equal(76m, artikel.PreisReduziert);
                Assert.Equal(95m, artikel.Preise[Waehrung.SWISSFRANC]);
            }
        }
    }
}
