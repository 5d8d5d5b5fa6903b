/*
 * Base for order-related records. It wraps one Bestellung and forwards WawiId to it.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class BestellungsInfo : MappingObject
    {
        /// <summary>
        /// Reading or writing WawiId here reads or changes the wrapped Bestellung's WawiId, so the
        /// two never differ.
        /// </summary>
        public override long WawiId
        {
            get
            {
                return Bestellung.WawiId;
            }

            set
            {
                Bestellung.WawiId = value;
            }
        }

        public Bestellung Bestellung { get; }
        public bool Success { get; set; }

        public BestellungsInfo(Bestellung bestellung)
        {
            // Rejecting null here ensures the WawiId forwarding never dereferences a missing
            // order.
            Bestellung = bestellung ?? throw new ArgumentNullException(nameof(bestellung));
        }
    }
}
