/*
 * Checks that CSV mapping with VersandClassMap turns a shipment row into a Versand and keeps its
 * fields.
 */
using System.Collections.Generic;
using System.IO;
using Draderel.Marketplace.Pelriro.Models;
using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Marketplace
{
    /// <summary>The Pelriro shipment rows read from their CSV file.</summary>
    public class PelriroTests
    {
        [Fact]
        public void A_shipment_row_keeps_a_carrier_tracking_id_with_letters()
        {
            // The header uses semicolons and dotted column names, and the tracking id mixes
            // letters and digits.
            const string csv = "orderNumber;delivery.id;_itemGroupId;item.id;item.quantity;parcel.id;parcel.length;parcel.height;parcel.width;parcel.weight;parcel.trackingId;parcel.carrier;parcel.isReturn\n"
                + "PO-1001;7;1;A-17;2;3;30;20;10;2;1Z999AA10123456784;UPS;0\n";
            List<Versand> rows = null;

            // MapCsv fills the list passed by ref, starting from null.
            Csv.MapCsv<Versand, VersandClassMap>(ref rows, new StringReader(csv));

            var row = Assert.Single(rows);
            Assert.Equal("PO-1001", row.OrderNumber);
            // The tracking id is compared as text, so its letters must survive the mapping.
            Assert.Equal("1Z999AA10123456784", row.ParceltrackingId.ToString());
        }
    }
}
