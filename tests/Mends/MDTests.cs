using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Draderel.Common;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Logistican;
using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Mends
{
    public class MDTests
    {
        [Fact]
        public void Declared_goods_value_counts_each_packed_item()
        {
            var labelInfo = new LabelInfo
            {
                Logistiker = new DHL(),
                Lieferanschrift = new Anschrift { Nachname = "Muster", Adresse = new Adresse { Straße = "Hauptstraße", Hausnummer = "1", PLZ = "10115", Ort = "Berlin", Land = Land.DE } },
                Articles = new List<LabelArticle>
                {
                    new LabelArticle { Artikel = new Artikel { Name = "Becher", ArtikelGewicht = 0.25f, Preis = 4.5m }, MaxPossibleAmount = 3 }
                },
                Parcels = new List<Parcel> { new Parcel { Weight = 200, Chosen = true } }
            };

            using (new FormLogistican(labelInfo))
            {
                ViewWeight.CalculateShouldWeightAndWarenwert();
            }

            // The article page packs all three mugs.
            Assert.Equal(13.5m, labelInfo.Warenwert);
        }

        [Fact]
        public void A_failed_ftp_upload_of_a_file_is_not_taken_for_done()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var file = Path.GetTempFileName();
            try
            {
                Assert.ThrowsAny<Exception>(() => Ftp.Upload("127.0.0.1", "backup", "secret", closedPort, true, file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
