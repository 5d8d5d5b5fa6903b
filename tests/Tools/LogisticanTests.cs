using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Logistican;
using Xunit;

namespace Backend.Tests.Tools
{
    public class LogisticanTests
    {
        [Fact]
        public void Article_page_works_out_the_expected_grams()
        {
            var labelInfo = new LabelInfo
            {
                Logistiker = new DHL(),
                Lieferanschrift = new Anschrift { Nachname = "Muster", Adresse = new Adresse { Straße = "Hauptstraße", Hausnummer = "1", PLZ = "10115", Ort = "Berlin", Land = Land.DE } },
                Zusatzgewicht = 0.5,
                Articles = new List<LabelArticle>
                {
                    new LabelArticle { Artikel = new Artikel { Name = "Becher", ArtikelGewicht = 0.2501f, Preis = 4.5m }, MaxPossibleAmount = 3 },
                    new LabelArticle { Artikel = new Artikel { Name = "Teller", VersandGewicht = 1.0f, ArtikelGewicht = 9.0f, Preis = 10m }, MaxPossibleAmount = 2 }
                },
                Parcels = new List<Parcel> { new Parcel { Weight = 200, Chosen = true }, new Parcel { Weight = 999 } }
            };

            using (new FormLogistican(labelInfo))
            {
                // The article page starts every article at its full amount; the user then packs
                // no plates into this parcel.
                labelInfo.Articles[1].AmountInParcel = 0;
                ViewWeight.CalculateShouldWeightAndWarenwert();
            }

            // 500 g extra + ceil(250.1 * 3) = 751 g of mugs + the chosen 200 g box.
            Assert.Equal(1451, labelInfo.Weight);
        }
    }
}
