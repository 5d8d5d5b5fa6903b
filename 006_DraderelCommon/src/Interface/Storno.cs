/*
 * Records the cancellation of an order, built on BestellungsInfo. It stores who cancelled, when, a
 * reason code and a free-text remark. It also turns the reason code into fixed German display
 * text.
 */
namespace Draderel.Common.Interface
{
    using System;

    [Serializable]
    public class Storno : BestellungsInfo
    {
        /// <summary>
        /// The reason defaults to StornoReason.Undefined when omitted. The other properties stay at
        /// their defaults until set.
        /// </summary>
        public Storno(Bestellung bestellung, StornoReason reason = StornoReason.Undefined)
            : base(bestellung)
        {
            // This check runs only after base(bestellung) has already executed with the argument.
            if (bestellung == null)
            {
                throw new ArgumentNullException(nameof(bestellung));
            }

            this.Reason = reason;
        }

        public int StornoBenutzer { get; set; }

        /// <summary>
        /// Nullable, so an unset cancellation date is kept distinct from any real date.
        /// </summary>
        public DateTime? Stornierungsdatum { get; set; }

        public StornoReason Reason { get; set; }

        public string Bemerkung { get; set; }

        /// <summary>
        /// Recomputed on each read from Reason, so changing Reason changes this text immediately.
        /// </summary>
        public string ReasonAsString
        {
            get
            {
                switch (this.Reason)
                {
                    case StornoReason.LowStock:
                        return "Warenbestand zu niedrig";
                    case StornoReason.CancelledByCustomer:
                        return "Stornierung durch Kunde";
                    case StornoReason.PaymentRefused:
                        return "Zahlung verweigert";
                    case StornoReason.LitigationSuspicion:
                        return "Rechtsstreitigkeiten";
                    case StornoReason.FraudSuspicion:
                        return "Betrugsverdacht";
                    case StornoReason.RefusedBySeller:
                        return "Storniert durch Händler";
                    case StornoReason.NoShipment:
                        return "Bestellung wurde nicht versendet";
                    case StornoReason.NonPickedUpByCustomer:
                        return "Bestellung wurde vom Kunde nicht abgeholt";
                    case StornoReason.AutomaticCancellation:
                        return "Automatische Stornierung nach mehr als 72 Stunden";
                    case StornoReason.WrongPrice:
                        return "Falscher Preis";
                    case StornoReason.WrongProductData:
                        return "Der Artikel ist anders als beschrieben";
                    case StornoReason.CancelledByMarketplace:
                        return "Storniert durch Marktplatz";
                    case StornoReason.DelayedInventory:
                        return "Lieferant hat derzeit Lieferschwierigkeiten";
                    case StornoReason.ProductExchange:
                        return "Produkt wird umgetauscht";
                    case StornoReason.ShippingAddressUndeliverable:
                        return "Die gewünschte Lieferadresse kann vom Logistiker nicht beliefert werden";
                    // Any value not listed falls here, including StornoReason.Undefined and values
                    // cast from unknown integers.
                    default:
                        return "Unbekannt";
                }
            }
        }
    }
}
