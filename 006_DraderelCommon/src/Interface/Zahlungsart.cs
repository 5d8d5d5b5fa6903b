/*
 * Lists payment types as int values numbered by position, from Unbekannt at 0 to EU_Bestellung at
 * 87. The explicit assignments near the end each equal one more than the member before them, so
 * they give the same numbers that implicit counting would.
 */
using System;

namespace Draderel.Common.Interface
{
    public enum Zahlungsart
    {
        /// <summary>
        /// Unbekannt is 0 and therefore the default, so an unset Zahlungsart field reads as
        /// Unbekannt.
        /// </summary>
        Unbekannt,
        Überweisung,
        Vorkasse,
        Lastschrift,
        Kreditkarte,
        SofortÜberweisung,
        ClickAndBuy,
        Rechnung,
        PayPal,
        GiroPay,
        Klarna,
        Nachnahme,
        Barzahlung,
        SkrillMoneybookers,
        BillSafe,
        Treuhandservice,
        SieheAngebotsbeschreibung,
        Gutschein,
        Maestro,
        iDeal,
        EPS,
        Przelewy24,
        Mpass,
        Yapital,
        PayDirekt,
        BarzahlenDe,
        Rakuten,
        Hood,
        Auvito,
        MeinPaket,
        Shopgate,
        SumoScout,
        Hitmeister,
        Ricardo,
        DaWanda,
        PayPalExpress,
        Crowdfox,
        Idealo,
        Real,
        /// <summary>
        /// The five Obsolete DaWanda members make any use of them raise a compiler warning, but
        /// they still hold 39 to 43, so AmazonPay stays at 44 and nothing after it shifts.
        /// </summary>
        [Obsolete]
        DaWandaPortemonnaiePayPal,
        [Obsolete]
        DaWandaPortemonnaieSofortÜberweisung,
        [Obsolete]
        DaWandaPortemonnaieKreditkarte,
        [Obsolete]
        DaWandaPortemonnaieIDeal,
        [Obsolete]
        DaWandaPortemonnaiePrzelewy24,
        AmazonPay,
        Wish,
        Cdiscount,
        Etsy,
        MoneyOrder,
        Scheck,
        ManoMano,
        Check24,
        Debit,
        RicardoKreditkarteApplePayViaStripe,
        Bol,
        MetroMarkets,
        Ratenzahlung,
        InternationalMarketplaceNetwork,
        IdealoDirektkaufPayment,
        OttoMarket,
        Pelriro,
        InternationalMarketplaceNetworkEPrice,
        InternationalMarketplaceNetworkCDiscount,
        InternationalMarketplaceNetworkEMag,
        InternationalMarketplaceNetworkReal,
        InternationalMarketplaceNetworkBol,
        Wayfair,
        Kaufland,
        Breuninger,
        RechnungRatenzahlung,
        LastschriftRatenzahlung,
        Ratepay,
        HoodPay,
        NachnahmePackstation,
        NachnahmePaketdienst,
        // Names the ERP tables (024) use.
        Keine,
        UNI,
        AMAZON,
        AMAZON_CV2,
        AMAZON_PAYMENTS,
        /// <summary>
        /// AMAZON_PAYMENTS_PREMIUM is 80, and PayPalPlus is defined relative to it as 81; a member
        /// inserted directly between them would also take 81.
        /// </summary>
        AMAZON_PAYMENTS_PREMIUM,
        // Ricardo's own payment types, numbered on after AMAZON_PAYMENTS_PREMIUM.
        PayPalPlus = AMAZON_PAYMENTS_PREMIUM + 1,
        SalariumPayment,
        Abholung,
        // The Etsy connector's (016) placeholders for payment types the ERP has no own name for.
        Platzhalter1 = Abholung + 1,
        /// <summary>
        /// Platzhalter1 to Platzhalter3 take 84 to 86, and EU_Bestellung, defined as Platzhalter3 +
        /// 1, ends the enum at 87.
        /// </summary>
        Platzhalter2,
        Platzhalter3,
        // The CDiscount connector's (016) payment type for its orders.
        EU_Bestellung = Platzhalter3 + 1
    }
}
