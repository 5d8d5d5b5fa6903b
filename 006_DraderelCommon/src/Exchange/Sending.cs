/*
 * Carries shipment data for one order as plain settable properties, with no behaviour of its own.
 */
using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Exchange
{
    public class Sending
    {
        public string Marketplace { get; set; }
        public int ShopId { get; set; }
        public string WawiOrderId { get; set; }
        public string MarketplaceOrderId { get; set; }
        /// <summary>
        /// Nullable, so null means no date was set; SendDate below works the same way.
        /// </summary>
        public DateTime? OrderDate { get; set; }

        public string IdentCode { get; set; }
        public string Logistikparter { get; set; }
        public string SMS { get; set; }
        public string EMail { get; set; }
        public DateTime? SendDate { get; set; }
        public Kunde Kunde { get; set; }
        public Anschrift Lieferanschrift { get; set; }

        public string Between { get; set; }
    }
}
