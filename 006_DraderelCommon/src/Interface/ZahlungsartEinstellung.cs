/*
 * Settings for one payment type that is fixed at construction. Name, MarktplatzDescription,
 * Option1Enabled, Option1 and Zahlungsziel are derived from that type through switches. Option1
 * and Zahlungsziel return a stored value in preference to the type default once one has been set.
 * Aktiv is a plain flag.
 */
using System;

namespace Draderel.Common.Interface
{
    public class ZahlungsartEinstellung
    {
        bool _option1Enabled = false;
        string _option1;
        /// <summary>
        /// Nullable so that "never set" is distinct from an explicit 0. The getter uses the type
        /// defaults only while this is null.
        /// </summary>
        int? _zahlungsziel;

        public Zahlungsart Zahlungsart { get; }

        public ZahlungsartEinstellung(Zahlungsart zahlungsart)
        {
            this.Zahlungsart = zahlungsart;
        }

        public bool Aktiv { get; set; }
        /// <summary>
        /// Gives display names for the listed types. Any other type falls back to its enum
        /// identifier, for example Vorkasse → "Vorkasse".
        /// </summary>
        public string Name
        {
            get
            {
                switch (this.Zahlungsart)
                {
                    case Zahlungsart.SofortÜberweisung: return "sofortüberweisung.de";
                    case Zahlungsart.SkrillMoneybookers: return "Skrill Moneybookers";
                    case Zahlungsart.BillSafe: return "BillSAFE";
                    case Zahlungsart.SieheAngebotsbeschreibung: return "Siehe Angebotsbeschreibung";
                    case Zahlungsart.MeinPaket: return "Allyouneed";
                    case Zahlungsart.PayPalExpress: return "PayPal Express";
                    case Zahlungsart.BarzahlenDe: return "Barzahlen.de";
                    case Zahlungsart.Hitmeister: return "Kaufland";
                    case Zahlungsart.DaWandaPortemonnaiePayPal: return "DaWanda Portemonnaie PayPal";
                    case Zahlungsart.DaWandaPortemonnaieSofortÜberweisung: return "DaWanda Portemonnaie sofortüberweisung.de";
                    case Zahlungsart.DaWandaPortemonnaieKreditkarte: return "DaWanda Portemonnaie Kreditkarte";
                    case Zahlungsart.DaWandaPortemonnaieIDeal: return "DaWanda Portemonnaie iDeal";
                    case Zahlungsart.DaWandaPortemonnaiePrzelewy24: return "DaWanda Portemonnaie Przelewy24";
                    case Zahlungsart.AmazonPay: return "Amazon Pay";
                    case Zahlungsart.MoneyOrder: return "Money Order";
                    case Zahlungsart.RicardoKreditkarteApplePayViaStripe: return "Ricardo Kreditkarte / Apple Pay / Google Pay";
                    case Zahlungsart.InternationalMarketplaceNetwork: return "International Marketplace Network";
                    case Zahlungsart.IdealoDirektkaufPayment: return "Idealo Direktkauf Payment";
                    case Zahlungsart.MetroMarkets: return "METRO-Marktplatz";
                    case Zahlungsart.OttoMarket: return "OTTO market";
                    case Zahlungsart.InternationalMarketplaceNetworkEPrice: return "ePrice (by IMN)";
                    case Zahlungsart.InternationalMarketplaceNetworkCDiscount: return "CDiscount (by IMN)";
                    case Zahlungsart.InternationalMarketplaceNetworkEMag: return "eMag (by IMN)";
                    case Zahlungsart.InternationalMarketplaceNetworkReal: return "Real (by IMN)";
                    case Zahlungsart.InternationalMarketplaceNetworkBol: return "bol (by IMN)";
                    case Zahlungsart.RechnungRatenzahlung: return "Rechnung (Ratenzahlung)";
                    case Zahlungsart.LastschriftRatenzahlung: return "Lastschrift (Ratenzahlung)";

                    default: return this.Zahlungsart.ToString();
                }
            }
        }

        /// <summary>
        /// Vorkasse, PayPal and the Ricardo type get marketplace wording; every other type reuses
        /// Name.
        /// </summary>
        public string MarktplatzDescription
        {
            get
            {
                switch (this.Zahlungsart)
                {
                    case Zahlungsart.Vorkasse:
                        return "Überweisung, Vorauszahlung";
                    case Zahlungsart.PayPal:
                        return "PayPal, Vorauszahlung";
                    case Zahlungsart.RicardoKreditkarteApplePayViaStripe:
                        // The embedded "</li><li>" separators split this one string into three
                        // list items when it is placed inside an HTML list item.
                        return "Kreditkarte (via Stripe), Vorauszahlung</li><li>Apple Pay (via Stripe), Vorauszahlung</li><li>Google Pay (via Stripe), Vorauszahlung";
                    default: return Name;
                }
            }
        }

        public bool Option1Enabled
        {
            // The result depends only on Zahlungsart: true for the three PayPal variants and false
            // for all others.
            get
            {
                switch (this.Zahlungsart)
                {
                    case Zahlungsart.PayPal:
                    case Zahlungsart.PayPalExpress:
                    case Zahlungsart.DaWandaPortemonnaiePayPal:
                        return true;
                    default:
                        return false;
                }
            }
            set { _option1Enabled = value; }
        }
        public string Option1
        {
            get
            {
                // A stored value wins whenever HasContent accepts it. Otherwise the type default
                // below applies.
                if (_option1.HasContent())
                    return _option1;

                switch (this.Zahlungsart)
                {
                    case Zahlungsart.PayPal:
                    case Zahlungsart.PayPalExpress:
                    case Zahlungsart.DaWandaPortemonnaiePayPal:
                        // Placeholder text for the three PayPal variants until a real value is
                        // stored.
                        return "Ihre_PayPal@E-Mail-hier-eintragen.de";
                    default:
                        return string.Empty;
                }
            }
            set { _option1 = value; }
        }

        /// <summary>
        /// An explicit value always wins, including 0. Without one, the default is 7 for Vorkasse
        /// and both Nachnahme delivery variants, 14 for Rechnung and plain Nachnahme, and 0
        /// otherwise. Example: for Rechnung the value is 14, after setting 30 it is 30, and after
        /// setting 0 it is 0 rather than 14.
        /// </summary>
        public int Zahlungsziel
        {
            get
            {
                if (_zahlungsziel.HasValue)
                    return _zahlungsziel.Value;

                switch (this.Zahlungsart)
                {
                    case Zahlungsart.Vorkasse:
                    case Zahlungsart.NachnahmePackstation:
                    case Zahlungsart.NachnahmePaketdienst:
                        return 7;
                    case Zahlungsart.Rechnung:
                    case Zahlungsart.Nachnahme:
                        return 14;
                    default:
                        return 0;
                }
            }
            // The setter takes a plain int, so once a value is stored the type default cannot be
            // restored through this property.
            set { _zahlungsziel = value; }
        }
    }
}
