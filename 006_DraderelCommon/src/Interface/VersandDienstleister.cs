/*
 * Lists shipping carriers as an int-backed enum numbered by position from 0, so Dhl is 0, Other is
 * 90 and EuroMail is 101. Each member except FromEbay carries a System.ComponentModel.Description
 * attribute with a display name, which is read through reflection or TypeDescriptor. ToString and
 * Enum.Parse use only the identifiers. Because numbering follows position, adding a member
 * anywhere but the end renumbers every member after it.
 */
namespace Draderel.Common.Interface
{
    public enum VersandDienstleister
    {
        /// <summary>
        /// Dhl, at 0, is also the default value, so an unset VersandDienstleister field or
        /// default(VersandDienstleister) reads as Dhl, not as Other.
        /// </summary>
        [System.ComponentModel.Description("DHL")]
        Dhl,
        [System.ComponentModel.Description("UPS")]
        Ups,
        [System.ComponentModel.Description("DPD")]
        Dpd,
        [System.ComponentModel.Description("GLS")]
        Gls,
        [System.ComponentModel.Description("Hermes")]
        Hermes,
        /// <summary>
        /// For short identifiers such as Dp, Öp, Tof or Gdsk, the Description holds the readable
        /// name; Dp.ToString() yields "Dp", not the attribute text.
        /// </summary>
        [System.ComponentModel.Description("Deutsche Post")]
        Dp,
        /// <summary>
        /// Dhlexpress (6), DhlFreight (68) and DhlHomeDelivery (74) are separate members with their
        /// own numbers, not variants of Dhl (0); the same holds for Dpd (2) and DpdFreight (88).
        /// </summary>
        [System.ComponentModel.Description("DHL Express")]
        Dhlexpress,
        [System.ComponentModel.Description("Fedex")]
        Fedex,
        [System.ComponentModel.Description("HLG")]
        Hlg,
        [System.ComponentModel.Description("TNT")]
        Tnt,
        [System.ComponentModel.Description("Trans-O-Flex")]
        Tof,
        [System.ComponentModel.Description("iloxx")]
        Iloxx,
        [System.ComponentModel.Description("Liefery")]
        Liefery,
        /// <summary>
        /// Öp uses a non-ASCII letter, which C# allows in identifiers; Enum.Parse needs that exact
        /// character, so a spelling such as "Op" does not match.
        /// </summary>
        [System.ComponentModel.Description("Österreichische Post")]
        Öp,
        [System.ComponentModel.Description("Schweizer Post")]
        Sp,
        /// <summary>
        /// A Description may hold characters an identifier cannot, such as "!", "&amp;", "+" or
        /// spaces; Go, KuehneNagel and Tof carry text that no member name could.
        /// </summary>
        [System.ComponentModel.Description("GO! Express & Logistics")]
        Go,
        [System.ComponentModel.Description("NOXXS Logistik")]
        NoxxsLogistics,
        [System.ComponentModel.Description("Midway Logistics")]
        Midway,
        [System.ComponentModel.Description("TOMBA express")]
        Tomba,
        [System.ComponentModel.Description("Der Courier")]
        DerCourier,
        [System.ComponentModel.Description("Computer Universe")]
        ComputerUniverse,
        [System.ComponentModel.Description("DTL")]
        Dtl,
        [System.ComponentModel.Description("DACHSER")]
        Dachser,
        [System.ComponentModel.Description("Emons")]
        Emons,
        [System.ComponentModel.Description("GEL EXPRESS LOGISTIK")]
        Gel,
        [System.ComponentModel.Description("Hellmann Worldwide Logistics")]
        Hellmann,
        [System.ComponentModel.Description("Kühne + Nagel")]
        KuehneNagel,
        [System.ComponentModel.Description("Rhenus Logistics")]
        Rhenus,
        [System.ComponentModel.Description("DB Schenker")]
        Schenker,
        [System.ComponentModel.Description("Güttler Logistik")]
        SpeditionGuettler,
        [System.ComponentModel.Description("Freight Hauler Logistics")]
        Hauler,
        [System.ComponentModel.Description("KG Bursped Speditions GmbH")]
        Bursped,
        [System.ComponentModel.Description("CargoLine")]
        Cargoline,
        [System.ComponentModel.Description("IDS Systemlogistik")]
        Ids,
        [System.ComponentModel.Description("Post Italiane")]
        PostItaliane,
        [System.ComponentModel.Description("Trans MF Internationale Spedition")]
        TransFm,
        [System.ComponentModel.Description("ZUFALL")]
        Zufall,
        /// <summary>
        /// An identifier cannot begin with a digit, so only the Description keeps the leading
        /// "4PX"; passing the display text to Enum.Parse fails, and the attributes must be searched
        /// instead.
        /// </summary>
        [System.ComponentModel.Description("4PX Worldwide Express")]
        FourPx,
        [System.ComponentModel.Description("bpost")]
        BPost,
        [System.ComponentModel.Description("China EMS ePacket")]
        ChinaEms,
        [System.ComponentModel.Description("China Post")]
        ChinaPost,
        [System.ComponentModel.Description("Chronopost")]
        Chronopost,
        [System.ComponentModel.Description("CNE Express")]
        CneExpress,
        [System.ComponentModel.Description("Colis Prive")]
        ColisPrive,
        [System.ComponentModel.Description("Colissimo")]
        Colissimo,
        [System.ComponentModel.Description("SNCF Geodis")]
        Geodis,
        [System.ComponentModel.Description("La Poste")]
        LaPoste,
        [System.ComponentModel.Description("Pos Malaysia")]
        MalaysiaPost,
        [System.ComponentModel.Description("Mondial Relay")]
        MondialRelay,
        [System.ComponentModel.Description("PostNL")]
        PostNl,
        [System.ComponentModel.Description("RelaisColis")]
        RelaisColis,
        [System.ComponentModel.Description("Royal Mail")]
        RoyalMail,
        [System.ComponentModel.Description("S.F. Express")]
        SfExpress,
        [System.ComponentModel.Description("SFC Service")]
        SfcService,
        [System.ComponentModel.Description("Singapore Post")]
        SingaporePost,
        [System.ComponentModel.Description("United States Postal Service")]
        Usps,
        [System.ComponentModel.Description("Yanwen Logistics")]
        Yanwen,
        [System.ComponentModel.Description("Amati JR")]
        Amati,
        [System.ComponentModel.Description("Brtid")]
        Brtid,
        [System.ComponentModel.Description("Brtrifmit")]
        Brtrifmit,
        [System.ComponentModel.Description("Brtsped")]
        Brtsped,
        [System.ComponentModel.Description("CORREOS")]
        Correos,
        [System.ComponentModel.Description("Energo Logistic")]
        Energo,
        [System.ComponentModel.Description("FERCAM Logistics & Transport")]
        Fercam,
        [System.ComponentModel.Description("Nexive")]
        Nexive,
        [System.ComponentModel.Description("SDA Express Courier")]
        Sda,
        [System.ComponentModel.Description("SgtFlyer")]
        SgtFlyer,
        [System.ComponentModel.Description("Tecnotrans")]
        Tecnotrans,
        [System.ComponentModel.Description("DHL Freight")]
        DhlFreight,
        [System.ComponentModel.Description("Parcel.One")]
        ParcelOne,
        [System.ComponentModel.Description("eParcel")]
        EParcel,
        [System.ComponentModel.Description("Gesellschaft der Schnellkuriere GmbH & CoKG")]
        Gdsk,
        [System.ComponentModel.Description("Paket.ag & EasyLox GmbH")]
        PaketAgEasyLox,
        [System.ComponentModel.Description("BJS Distribution Ltd")]
        Bjs,
        [System.ComponentModel.Description("DHL Home Delivery")]
        DhlHomeDelivery,
        [System.ComponentModel.Description("EU Wayfair Delivery Network")]
        EuWayfairDeliveryNetwork,
        [System.ComponentModel.Description("DX Group Plc")]
        DxFreight,
        /// <summary>
        /// HermesEinrichtungsService (77) and Hermes (4) are distinct values, as are JanKrediet
        /// (78) and JanKredietLineHaul (79), even though their Descriptions share leading words.
        /// </summary>
        [System.ComponentModel.Description("Hermes Einrichtungs Service")]
        HermesEinrichtungsService,
        [System.ComponentModel.Description("jan krediet")]
        JanKrediet,
        [System.ComponentModel.Description("jan krediet Line Haul")]
        JanKredietLineHaul,
        [System.ComponentModel.Description("LKW WALTER")]
        LkwWalter,
        [System.ComponentModel.Description("Lutterworth")]
        Lutterworth,
        [System.ComponentModel.Description("Network Logistics GmbH")]
        Network,
        [System.ComponentModel.Description("Panther Logistics")]
        Panther,
        [System.ComponentModel.Description("Parcelforce Worldwide")]
        Parcelforce,
        [System.ComponentModel.Description("XDP Logistics")]
        Xdp,
        [System.ComponentModel.Description("Packeta.de eCommerce GmbH")]
        Packeta,
        [System.ComponentModel.Description("Cargo International GmbH")]
        CargoInternational,
        [System.ComponentModel.Description("DPD Freight")]
        DpdFreight,
        /// <summary>
        /// OtherForwarder (89) and Other (90) are separate members. Other sits inside the range
        /// rather than at its end, and FromEbay, right after it at 91, has no Description, so an
        /// attribute lookup on it finds none.
        /// </summary>
        [System.ComponentModel.Description("Other Forwarder")]
        OtherForwarder,
        [System.ComponentModel.Description("Other")]
        Other,
        // Names the ERP tables (024) use.
        FromEbay,
        // Carriers Pelriro names (016); appended so stored numbers stay valid.
        [System.ComponentModel.Description("Ersatz")]
        Ersatz,
        /// <summary>
        /// Spedition is 93, following FromEbay (91) and Ersatz (92), and is a different value from
        /// OtherForwarder (89).
        /// </summary>
        [System.ComponentModel.Description("Spedition")]
        Spedition,
        // Carriers the Hitmeister connector (016) names; appended so stored numbers stay valid.
        [System.ComponentModel.Description("LSD")]
        LSD,
        [System.ComponentModel.Description("Swiship")]
        Swiship,
        [System.ComponentModel.Description("Nightstar")]
        Nightstar,
        [System.ComponentModel.Description("Streamsupply")]
        Streamsupply,
        /// <summary>
        /// LSD (94), MRW (98) and DBS (100) keep all-caps identifiers, unlike most members;
        /// Enum.Parse is case-sensitive unless ignoreCase is passed, so "Mrw" matches only with
        /// that flag.
        /// </summary>
        [System.ComponentModel.Description("MRW")]
        MRW,
        [System.ComponentModel.Description("Time4you")]
        Time4you,
        [System.ComponentModel.Description("DBS")]
        DBS,
        /// <summary>
        /// EuroMail, at 101, is the highest value in the enum.
        /// </summary>
        [System.ComponentModel.Description("EuroMail")]
        EuroMail
    }
}
