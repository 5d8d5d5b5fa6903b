/*
 * Reads semicolon-separated CSV text through Csv.MapCsv with one class map per row type, and
 * checks that text identifiers survive the mapping. Each test passes a null list by ref, which the
 * call fills, and expects exactly one row.
 */
using System.Collections.Generic;
using System.IO;
using Draderel.Marketplace.Pelriro.Models;
using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Marketplace
{
    /// <summary>The Pelriro shipment and price rows read from their CSV files.</summary>
    public class PelriroTests
    {
        [Fact]
        public void A_shipment_row_keeps_a_carrier_tracking_id_with_letters()
        {
            // The header row names the columns the class map looks up; the tracking id mixes
            // letters and digits.
            const string csv = "orderNumber;delivery.id;_itemGroupId;item.id;item.quantity;parcel.id;parcel.length;parcel.height;parcel.width;parcel.weight;parcel.trackingId;parcel.carrier;parcel.isReturn\n"
                + "PO-1001;7;1;A-17;2;3;30;20;10;2;1Z999AA10123456784;UPS;0\n";
            List<Versand> rows = null;

            Csv.MapCsv<Versand, VersandClassMap>(ref rows, new StringReader(csv));

            var row = Assert.Single(rows);
            Assert.Equal("PO-1001", row.OrderNumber);
            // The comparison goes through ToString, so it holds whatever type the property has.
            Assert.Equal("1Z999AA10123456784", row.ParceltrackingId.ToString());
        }

        [Fact]
        public void A_price_row_keeps_a_variant_sku_with_letters_and_leading_zeros()
        {
            // The SKU has leading zeros and a letter, so it must stay text and not be read as a
            // number.
            const string csv = "variant-sku;value.currencyCode;value.centAmount;customType;customField.measureUnit;customField.measureQuantity;customField.basePriceCentAmount;customField.basePriceMeasureQuantity;customField.basePriceMeasureUnit\n"
                + "00417-B;EUR;1999;price;ml;500;3998;1000;l\n";
            List<Preis> rows = null;

            Csv.MapCsv<Preis, PriceImportClassMap>(ref rows, new StringReader(csv));

            var row = Assert.Single(rows);
            Assert.Equal("00417-B", row.VariantSku.ToString());
            // The cent amount is read as the whole number 1999.
            Assert.Equal(1999, row.ValuecentAmount);
        }
    }
}
