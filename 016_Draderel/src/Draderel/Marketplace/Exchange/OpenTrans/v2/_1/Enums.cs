namespace Draderel.Marketplace.Exchange.OpenTrans.v2._1
{
    /// <summary>
    /// Values are implicit and follow declaration order, starting at AF = 0. Inserting or
    /// reordering a member shifts every later number, so stored or transmitted integers would then
    /// map to different countries. An unset field defaults to 0 and so reads as AF, not Unknown.
    /// </summary>
    public enum CountryCodes
    {
        /// <summary>
        /// Afghanistan
        /// </summary>
        AF,
        /// <summary>
        /// Åland Islands
        /// </summary>
        AX,
        /// <summary>
        /// Albania
        /// </summary>
        AL,
        /// <summary>
        /// Algeria
        /// </summary>
        DZ,
        /// <summary>
        /// American Samoa
        /// </summary>
        AS,
        /// <summary>
        /// Andorra
        /// </summary>
        AD,
        /// <summary>
        /// Angola
        /// </summary>
        AO,
        /// <summary>
        /// Anguilla
        /// </summary>
        AI,
        /// <summary>
        /// Antarctica
        /// </summary>
        AQ,
        /// <summary>
        /// Antigua and Barbuda
        /// </summary>
        AG,
        /// <summary>
        /// Argentina
        /// </summary>
        AR,
        /// <summary>
        /// Armenia
        /// </summary>
        AM,
        /// <summary>
        /// Aruba
        /// </summary>
        AW,
        /// <summary>
        /// Australia
        /// </summary>
        AU,
        /// <summary>
        /// Austria
        /// </summary>
        AT,
        /// <summary>
        /// Azerbaijan
        /// </summary>
        AZ,
        /// <summary>
        /// Bahamas (the)
        /// </summary>
        BS,
        /// <summary>
        /// Bahrain
        /// </summary>
        BH,
        /// <summary>
        /// Bangladesh
        /// </summary>
        BD,
        /// <summary>
        /// Barbados
        /// </summary>
        BB,
        /// <summary>
        /// Belarus
        /// </summary>
        BY,
        /// <summary>
        /// Belgium
        /// </summary>
        BE,
        /// <summary>
        /// Belize
        /// </summary>
        BZ,
        /// <summary>
        /// Benin
        /// </summary>
        BJ,
        /// <summary>
        /// Bermuda
        /// </summary>
        BM,
        /// <summary>
        /// Bhutan
        /// </summary>
        BT,
        /// <summary>
        /// Bolivia (Plurinational State of)
        /// </summary>
        BO,
        /// <summary>
        /// Bonaire, Sint Eustatius and Saba
        /// </summary>
        BQ,
        /// <summary>
        /// Bosnia and Herzegovina
        /// </summary>
        BA,
        /// <summary>
        /// Botswana
        /// </summary>
        BW,
        /// <summary>
        /// Bouvet Island
        /// </summary>
        BV,
        /// <summary>
        /// Brazil
        /// </summary>
        BR,
        /// <summary>
        /// British Indian Ocean Territory (the)
        /// </summary>
        IO,
        /// <summary>
        /// Brunei Darussalam
        /// </summary>
        BN,
        /// <summary>
        /// Bulgaria
        /// </summary>
        BG,
        /// <summary>
        /// Burkina Faso
        /// </summary>
        BF,
        /// <summary>
        /// Burundi
        /// </summary>
        BI,
        /// <summary>
        /// Cambodia
        /// </summary>
        KH,
        /// <summary>
        /// Cameroon
        /// </summary>
        CM,
        /// <summary>
        /// Canada
        /// </summary>
        CA,
        /// <summary>
        /// Cabo Verde
        /// </summary>
        CV,
        /// <summary>
        /// Cayman Islands (the)
        /// </summary>
        KY,
        /// <summary>
        /// Central African Republic (the)
        /// </summary>
        CF,
        /// <summary>
        /// Chad
        /// </summary>
        TD,
        /// <summary>
        /// Chile
        /// </summary>
        CL,
        /// <summary>
        /// China
        /// </summary>
        CN,
        /// <summary>
        /// Christmas Island
        /// </summary>
        CX,
        /// <summary>
        /// Cocos (Keeling) Islands (the)
        /// </summary>
        CC,
        /// <summary>
        /// Colombia
        /// </summary>
        CO,
        /// <summary>
        /// Comoros (the)
        /// </summary>
        KM,
        /// <summary>
        /// Congo (the)
        /// </summary>
        CG,
        /// <summary>
        /// Congo (the Democratic Republic of the)
        /// </summary>
        CD,
        /// <summary>
        /// Cook Islands (the)
        /// </summary>
        CK,
        /// <summary>
        /// Costa Rica
        /// </summary>
        CR,
        /// <summary>
        /// Côte d'Ivoire
        /// </summary>
        CI,
        /// <summary>
        /// Croatia
        /// </summary>
        HR,
        /// <summary>
        /// Cuba
        /// </summary>
        CU,
        /// <summary>
        /// Curaçao
        /// </summary>
        CW,
        /// <summary>
        /// Cyprus
        /// </summary>
        CY,
        /// <summary>
        /// Czechia
        /// </summary>
        CZ,
        /// <summary>
        /// Denmark
        /// </summary>
        DK,
        /// <summary>
        /// Djibouti
        /// </summary>
        DJ,
        /// <summary>
        /// Dominica
        /// </summary>
        DM,
        /// <summary>
        /// Dominican Republic (the)
        /// </summary>
        DO,
        /// <summary>
        /// Ecuador
        /// </summary>
        EC,
        /// <summary>
        /// Egypt
        /// </summary>
        EG,
        /// <summary>
        /// El Salvador
        /// </summary>
        SV,
        /// <summary>
        /// Equatorial Guinea
        /// </summary>
        GQ,
        /// <summary>
        /// Eritrea
        /// </summary>
        ER,
        /// <summary>
        /// Estonia
        /// </summary>
        EE,
        /// <summary>
        /// Ethiopia
        /// </summary>
        ET,
        /// <summary>
        /// Falkland Islands (the) [Malvinas]
        /// </summary>
        FK,
        /// <summary>
        /// Faroe Islands (the)
        /// </summary>
        FO,
        /// <summary>
        /// Fiji
        /// </summary>
        FJ,
        /// <summary>
        /// Finland
        /// </summary>
        FI,
        /// <summary>
        /// France
        /// </summary>
        FR,
        /// <summary>
        /// French Guiana
        /// </summary>
        GF,
        /// <summary>
        /// French Polynesia
        /// </summary>
        PF,
        /// <summary>
        /// French Southern Territories (the)
        /// </summary>
        TF,
        /// <summary>
        /// Gabon
        /// </summary>
        GA,
        /// <summary>
        /// Gambia (the)
        /// </summary>
        GM,
        /// <summary>
        /// Georgia
        /// </summary>
        GE,
        /// <summary>
        /// Germany
        /// </summary>
        DE,
        /// <summary>
        /// Ghana
        /// </summary>
        GH,
        /// <summary>
        /// Gibraltar
        /// </summary>
        GI,
        /// <summary>
        /// Greece
        /// </summary>
        GR,
        /// <summary>
        /// Greenland
        /// </summary>
        GL,
        /// <summary>
        /// Grenada
        /// </summary>
        GD,
        /// <summary>
        /// Guadeloupe
        /// </summary>
        GP,
        /// <summary>
        /// Guam
        /// </summary>
        GU,
        /// <summary>
        /// Guatemala
        /// </summary>
        GT,
        /// <summary>
        /// Guernsey
        /// </summary>
        GG,
        /// <summary>
        /// Guinea
        /// </summary>
        GN,
        /// <summary>
        /// Guinea-Bissau
        /// </summary>
        GW,
        /// <summary>
        /// Guyana
        /// </summary>
        GY,
        /// <summary>
        /// Haiti
        /// </summary>
        HT,
        /// <summary>
        /// Heard Island and McDonald Islands
        /// </summary>
        HM,
        /// <summary>
        /// Holy See (the)
        /// </summary>
        VA,
        /// <summary>
        /// Honduras
        /// </summary>
        HN,
        /// <summary>
        /// Hong Kong
        /// </summary>
        HK,
        /// <summary>
        /// Hungary
        /// </summary>
        HU,
        /// <summary>
        /// Iceland
        /// </summary>
        IS,
        /// <summary>
        /// India
        /// </summary>
        IN,
        /// <summary>
        /// Indonesia
        /// </summary>
        ID,
        /// <summary>
        /// Iran (Islamic Republic of)
        /// </summary>
        IR,
        /// <summary>
        /// Iraq
        /// </summary>
        IQ,
        /// <summary>
        /// Ireland
        /// </summary>
        IE,
        /// <summary>
        /// Isle of Man
        /// </summary>
        IM,
        /// <summary>
        /// Israel
        /// </summary>
        IL,
        /// <summary>
        /// Italy
        /// </summary>
        IT,
        /// <summary>
        /// Jamaica
        /// </summary>
        JM,
        /// <summary>
        /// Japan
        /// </summary>
        JP,
        /// <summary>
        /// Jersey
        /// </summary>
        JE,
        /// <summary>
        /// Jordan
        /// </summary>
        JO,
        /// <summary>
        /// Kazakhstan
        /// </summary>
        KZ,
        /// <summary>
        /// Kenya
        /// </summary>
        KE,
        /// <summary>
        /// Kiribati
        /// </summary>
        KI,
        /// <summary>
        /// Korea (the Democratic People's Republic of)
        /// </summary>
        KP,
        /// <summary>
        /// Korea (the Republic of)
        /// </summary>
        KR,
        /// <summary>
        /// Kuwait
        /// </summary>
        KW,
        /// <summary>
        /// Kyrgyzstan
        /// </summary>
        KG,
        /// <summary>
        /// Lao People's Democratic Republic
        /// </summary>
        LA,
        /// <summary>
        /// Latvia
        /// </summary>
        LV,
        /// <summary>
        /// Lebanon
        /// </summary>
        LB,
        /// <summary>
        /// Lesotho
        /// </summary>
        LS,
        /// <summary>
        /// Liberia
        /// </summary>
        LR,
        /// <summary>
        /// Libya
        /// </summary>
        LY,
        /// <summary>
        /// Liechtenstein
        /// </summary>
        LI,
        /// <summary>
        /// Lithuania
        /// </summary>
        LT,
        /// <summary>
        /// Luxembourg
        /// </summary>
        LU,
        /// <summary>
        /// Macao
        /// </summary>
        MO,
        /// <summary>
        /// Macedonia (the former Yugoslav Republic of)
        /// </summary>
        MK,
        /// <summary>
        /// Madagascar
        /// </summary>
        MG,
        /// <summary>
        /// Malawi
        /// </summary>
        MW,
        /// <summary>
        /// Malaysia
        /// </summary>
        MY,
        /// <summary>
        /// Maldives
        /// </summary>
        MV,
        /// <summary>
        /// Mali
        /// </summary>
        ML,
        /// <summary>
        /// Malta
        /// </summary>
        MT,
        /// <summary>
        /// Marshall Islands (the)
        /// </summary>
        MH,
        /// <summary>
        /// Martinique
        /// </summary>
        MQ,
        /// <summary>
        /// Mauritania
        /// </summary>
        MR,
        /// <summary>
        /// Mauritius
        /// </summary>
        MU,
        /// <summary>
        /// Mayotte
        /// </summary>
        YT,
        /// <summary>
        /// Mexico
        /// </summary>
        MX,
        /// <summary>
        /// Micronesia (Federated States of)
        /// </summary>
        FM,
        /// <summary>
        /// Moldova (the Republic of)
        /// </summary>
        MD,
        /// <summary>
        /// Monaco
        /// </summary>
        MC,
        /// <summary>
        /// Mongolia
        /// </summary>
        MN,
        /// <summary>
        /// Montenegro
        /// </summary>
        ME,
        /// <summary>
        /// Montserrat
        /// </summary>
        MS,
        /// <summary>
        /// Morocco
        /// </summary>
        MA,
        /// <summary>
        /// Mozambique
        /// </summary>
        MZ,
        /// <summary>
        /// Myanmar
        /// </summary>
        MM,
        /// <summary>
        /// Namibia
        /// </summary>
        NA,
        /// <summary>
        /// Nauru
        /// </summary>
        NR,
        /// <summary>
        /// Nepal
        /// </summary>
        NP,
        /// <summary>
        /// Netherlands (the)
        /// </summary>
        NL,
        /// <summary>
        /// New Caledonia
        /// </summary>
        NC,
        /// <summary>
        /// New Zealand
        /// </summary>
        NZ,
        /// <summary>
        /// Nicaragua
        /// </summary>
        NI,
        /// <summary>
        /// Niger (the)
        /// </summary>
        NE,
        /// <summary>
        /// Nigeria
        /// </summary>
        NG,
        /// <summary>
        /// Niue
        /// </summary>
        NU,
        /// <summary>
        /// Norfolk Island
        /// </summary>
        NF,
        /// <summary>
        /// Northern Mariana Islands (the)
        /// </summary>
        MP,
        /// <summary>
        /// Norway
        /// </summary>
        NO,
        /// <summary>
        /// Oman
        /// </summary>
        OM,
        /// <summary>
        /// Pakistan
        /// </summary>
        PK,
        /// <summary>
        /// Palau
        /// </summary>
        PW,
        /// <summary>
        /// Palestine, State of
        /// </summary>
        PS,
        /// <summary>
        /// Panama
        /// </summary>
        PA,
        /// <summary>
        /// Papua New Guinea
        /// </summary>
        PG,
        /// <summary>
        /// Paraguay
        /// </summary>
        PY,
        /// <summary>
        /// Peru
        /// </summary>
        PE,
        /// <summary>
        /// Philippines (the)
        /// </summary>
        PH,
        /// <summary>
        /// Pitcairn
        /// </summary>
        PN,
        /// <summary>
        /// Poland
        /// </summary>
        PL,
        /// <summary>
        /// Portugal
        /// </summary>
        PT,
        /// <summary>
        /// Puerto Rico
        /// </summary>
        PR,
        /// <summary>
        /// Qatar
        /// </summary>
        QA,
        /// <summary>
        /// Réunion
        /// </summary>
        RE,
        /// <summary>
        /// Romania
        /// </summary>
        RO,
        /// <summary>
        /// Russian Federation (the)
        /// </summary>
        RU,
        /// <summary>
        /// Rwanda
        /// </summary>
        RW,
        /// <summary>
        /// Saint Barthélemy
        /// </summary>
        BL,
        /// <summary>
        /// Saint Helena, Ascension and Tristan da Cunha
        /// </summary>
        SH,
        /// <summary>
        /// Saint Kitts and Nevis
        /// </summary>
        KN,
        /// <summary>
        /// Saint Lucia
        /// </summary>
        LC,
        /// <summary>
        /// Saint Martin (French part)
        /// </summary>
        MF,
        /// <summary>
        /// Saint Pierre and Miquelon
        /// </summary>
        PM,
        /// <summary>
        /// Saint Vincent and the Grenadines
        /// </summary>
        VC,
        /// <summary>
        /// Samoa
        /// </summary>
        WS,
        /// <summary>
        /// San Marino
        /// </summary>
        SM,
        /// <summary>
        /// Sao Tome and Principe
        /// </summary>
        ST,
        /// <summary>
        /// Saudi Arabia
        /// </summary>
        SA,
        /// <summary>
        /// Senegal
        /// </summary>
        SN,
        /// <summary>
        /// Serbia
        /// </summary>
        RS,
        /// <summary>
        /// Seychelles
        /// </summary>
        SC,
        /// <summary>
        /// Sierra Leone
        /// </summary>
        SL,
        /// <summary>
        /// Singapore
        /// </summary>
        SG,
        /// <summary>
        /// Sint Maarten (Dutch part)
        /// </summary>
        SX,
        /// <summary>
        /// Slovakia
        /// </summary>
        SK,
        /// <summary>
        /// Slovenia
        /// </summary>
        SI,
        /// <summary>
        /// Solomon Islands
        /// </summary>
        SB,
        /// <summary>
        /// Somalia
        /// </summary>
        SO,
        /// <summary>
        /// South Africa
        /// </summary>
        ZA,
        /// <summary>
        /// South Georgia and the South Sandwich Islands
        /// </summary>
        GS,
        /// <summary>
        /// South Sudan
        /// </summary>
        SS,
        /// <summary>
        /// Spain
        /// </summary>
        ES,
        /// <summary>
        /// Sri Lanka
        /// </summary>
        LK,
        /// <summary>
        /// Sudan (the)
        /// </summary>
        SD,
        /// <summary>
        /// Suriname
        /// </summary>
        SR,
        /// <summary>
        /// Svalbard and Jan Mayen
        /// </summary>
        SJ,
        /// <summary>
        /// Swaziland
        /// </summary>
        SZ,
        /// <summary>
        /// Sweden
        /// </summary>
        SE,
        /// <summary>
        /// Switzerland
        /// </summary>
        CH,
        /// <summary>
        /// Syrian Arab Republic
        /// </summary>
        SY,
        /// <summary>
        /// Taiwan (Province of China)
        /// </summary>
        TW,
        /// <summary>
        /// Tajikistan
        /// </summary>
        TJ,
        /// <summary>
        /// Tanzania, United Republic of
        /// </summary>
        TZ,
        /// <summary>
        /// Thailand
        /// </summary>
        TH,
        /// <summary>
        /// Timor-Leste
        /// </summary>
        TL,
        /// <summary>
        /// Togo
        /// </summary>
        TG,
        /// <summary>
        /// Tokelau
        /// </summary>
        TK,
        /// <summary>
        /// Tonga
        /// </summary>
        TO,
        /// <summary>
        /// Trinidad and Tobago
        /// </summary>
        TT,
        /// <summary>
        /// Tunisia
        /// </summary>
        TN,
        /// <summary>
        /// Turkey
        /// </summary>
        TR,
        /// <summary>
        /// Turkmenistan
        /// </summary>
        TM,
        /// <summary>
        /// Turks and Caicos Islands (the)
        /// </summary>
        TC,
        /// <summary>
        /// Tuvalu
        /// </summary>
        TV,
        /// <summary>
        /// Uganda
        /// </summary>
        UG,
        /// <summary>
        /// Ukraine
        /// </summary>
        UA,
        /// <summary>
        /// United Arab Emirates (the)
        /// </summary>
        AE,
        /// <summary>
        /// United Kingdom of Great Britain and Northern Ireland (the)
        /// </summary>
        GB,
        /// <summary>
        /// United States of America (the)
        /// </summary>
        US,
        /// <summary>
        /// United States Minor Outlying Islands (the)
        /// </summary>
        UM,
        /// <summary>
        /// Uruguay
        /// </summary>
        UY,
        /// <summary>
        /// Uzbekistan
        /// </summary>
        UZ,
        /// <summary>
        /// Vanuatu
        /// </summary>
        VU,
        /// <summary>
        /// Venezuela (Bolivarian Republic of)
        /// </summary>
        VE,
        /// <summary>
        /// Viet Nam
        /// </summary>
        VN,
        /// <summary>
        /// Virgin Islands (British)
        /// </summary>
        VG,
        /// <summary>
        /// Virgin Islands (U.S.)
        /// </summary>
        VI,
        /// <summary>
        /// Wallis and Futuna
        /// </summary>
        WF,
        /// <summary>
        /// Western Sahara
        /// </summary>
        EH,
        /// <summary>
        /// Yemen
        /// </summary>
        YE,
        /// <summary>
        /// Zambia
        /// </summary>
        ZM,
        /// <summary>
        /// Zimbabwe
        /// </summary>
        ZW,
        /// <summary>
        /// Unknown sits after ZW, so its number equals the count of country codes above it. Any
        /// code added in front of it changes that number.
        /// </summary>
        Unknown
    }

    /// <summary>
    /// Implicit values start at 0, so an unset OrderType reads as Standard.
    /// </summary>
    public enum OrderType
    {
        Standard,
        Express,
        Release,
        Consignment
    }

    /// <summary>
    /// Members are the code names themselves, so ToString and Enum.Parse work with the code text,
    /// such as "KGM" or "C62".
    /// </summary>
    public enum QuantityCodes
    {
        /// <summary>
        /// Unknown is first and therefore 0, so a default or unassigned quantity code reads as
        /// Unknown rather than as a real unit.
        /// </summary>
        Unknown,
        /// <summary>
        /// pcs. → EA, piece (unit of packaging) 
        /// </summary>
        C62,
        /// <summary>
        /// day → DAY
        /// </summary>
        DAY,
        /// <summary>
        /// ha → HAR, hectare
        /// </summary>
        HAR,
        /// <summary>
        /// h → HUR, hour U
        /// </summary>
        HUR,
        /// <summary>
        /// kg → kilogram
        /// </summary>
        KGM,
        /// <summary>
        /// km → KTM, kilometer
        /// </summary>
        KTM,
        /// <summary>
        /// kW·h → KWH, kilowatt hour 
        /// </summary>
        KWH,
        /// <summary>
        /// ls → LS, lump sum
        /// </summary>
        LS,
        /// <summary>
        /// l → LTR, liter
        /// </summary>
        LTR,
        /// <summary>
        /// min → MIN, minute (unit of time)
        /// </summary>
        MIN,
        /// <summary>
        /// mm² → MMK, square millimeter
        /// </summary>
        MMK,
        /// <summary>
        /// mm → MMT, millimeter
        /// </summary>
        MMT,
        /// <summary>
        /// m² → MTK, square meter
        /// </summary>
        MTK,
        /// <summary>
        /// m³ → MTQ, cubic meter
        /// </summary>
        MTQ,
        /// <summary>
        /// m → MTR, meter
        /// </summary>
        MTR,
        /// <summary>
        /// NAR, number of articles
        /// </summary>
        NAR,
        /// <summary>
        /// NPR, number of pairs
        /// </summary>
        NPR,
        /// <summary>
        /// % → P1, percent
        /// </summary>
        P1,
        /// <summary>
        /// PCE, piece, item, device, rack (more than one article)
        /// </summary>
        PCE,
        /// <summary>
        /// SET, set
        /// </summary>
        SET,
        /// <summary>
        /// t → TNE, ton
        /// </summary>
        TNE,
        /// <summary>
        /// WEE, week
        /// </summary>
        WEE
    }

    /// <summary>
    /// Implicit values start at 0, so a default TaxCategory is Exemption. Any check for a missing
    /// category cannot tell it apart from a real exemption.
    /// </summary>
    public enum TaxCategory
    {
        Exemption,
        /// <summary>
        /// SpecialRate
        /// </summary>
        Parking_Rate,
        Reduced_Rate,
        Standard_Rate,
        /// <summary>
        /// ReducedRate2
        /// </summary>
        Super_Reduced_Rate,
        /// <summary>
        /// Zero_Rate is last, so it is the only member that can be appended after without shifting
        /// existing numbers.
        /// </summary>
        Zero_Rate
    }
}
