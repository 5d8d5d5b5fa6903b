/*
 * Pickup request data: a carrier, a pickup date and the shipments to collect, each given only by
 * its id.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Logistican.shipcloud
{
    public class Shipment
    {
        public string id { get; set; }
    }

    public class Pickup
    {
        public Carrier carrier { get; set; }
        public DateTime pickup_date { get; set; }
        public List<Shipment> shipments { get; set; }
    }
}
