/*
 * Builds a fixed registry of countries. Each Land carries ISO codes, German, English and French
 * names, a continent, an EU flag, a dialling code and two language values. Every constructor call
 * registers the instance in a shared set of lowercase lookup tables, one table per Art. The static
 * field initializers create all countries top to bottom, and the static constructor then repairs
 * the dialling-code entry for GB. GetLand searches the tables in Art order and returns the first
 * hit, GetLandFromIso reads only the two-letter table, and GetLaender builds new lists from the
 * German-name table, optionally filtered. Every read and write of the tables locks on the outer
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Utils;
using Newtonsoft.Json;

namespace Draderel.Interface
{
    /// <summary>
    /// All properties have private setters and are assigned only in the constructor, so a Land does
    /// not change after it is created. Newtonsoft.Json builds instances through the constructor
    /// marked JsonConstructor, which means a deserialized Land runs the same registration code as
    /// the static countries and enters the shared tables too.
    /// </summary>
    [Serializable]
    public class Land
    {
        /// <summary>
        /// The outer key picks the lookup table. The inner key is the lowercased value of the
        /// matching property and maps to the Land. Static field initializers run in textual order,
        /// so this field must stay above the country fields: each country's constructor writes into
        /// it, and otherwise it would still be null at that point and type initialization would
        /// fail. Every method in this class, the constructor included, locks on this object before
        /// touching it.
        /// </summary>
        private static readonly Dictionary<Art, Dictionary<string, Land>> mapping = new Dictionary<Art, Dictionary<string, Land>>();

        /// <summary>
        /// Names the lookup tables the constructor fills, one per member. GetLand walks
        /// Enum.GetValues, which returns the members in value order, here the declaration order.
        /// The member listed first therefore wins when a text is a key in several tables.
        /// Reordering these members changes which country GetLand returns for such a text, and
        /// adding one needs a matching registration line in the constructor.
        /// </summary>
        public enum Art
        {
            /// <summary>
            /// Searched first by GetLand, so a three-letter code such as "AUT" is resolved to AT
            /// here before any name table is tried.
            /// </summary>
            Iso3,
            /// <summary>
            /// The only table GetLandFromIso reads. Its keys are the lowercased two-letter codes,
            /// for example "de" for DE.
            /// </summary>
            Iso2,
            /// <summary>
            /// Its values are what GetLaender enumerates, so this table also serves as the list of
            /// all countries. A country missing here is missing from every list.
            /// </summary>
            Deutsch,
            /// <summary>
            /// Keys come from Englisch. CD and CG both pass "Congo", so only one of them can be
            /// stored under that key.
            /// </summary>
            Englisch,
            /// <summary>
            /// Filled from Englisch2. Countries without a second English name all register under
            /// the empty key.
            /// </summary>
            Englisch2,
            Englisch3,
            /// <summary>
            /// French names. GG and JE pass an empty French name, so they register under the empty
            /// key as well.
            /// </summary>
            Franzoesisch,
            /// <summary>
            /// Dialling codes. Shared codes keep a single owner, decided by declaration order and
            /// by the static constructor.
            /// </summary>
            Vorwahl,
            /// <summary>
            /// Keyed by the lowercased text of the language value, not by a country name. A search
            /// text equal to that text therefore also leads GetLand to a country.
            /// </summary>
            Sprache,
            /// <summary>
            /// For every static country this value comes from the constructor chain, which always
            /// passes Interface.Sprache.Englisch.
            /// </summary>
            Sprache2
        }






        #region Attribute

        /// <summary>
        /// Stored as passed in, for example "DEU". Only the table keys are lowercased. GG and JE
        /// pass an empty string, and TF passes the four-letter "TAAF".
        /// </summary>
        public string Iso3 { get; private set; }

        /// <summary>
        /// Stored as passed in, for example "DE". Its lowercased form is the key that
        /// GetLandFromIso looks up.
        /// </summary>
        public string Iso2 { get; private set; }

        /// <summary>
        /// Also used as the key of the German table that drives GetLaender. A trailing space passed
        /// here stays part of both the property and the key, as with GG.
        /// </summary>
        public string Deutsch { get; private set; }

        /// <summary>
        /// Primary English name. ToString always prints it. Two countries with the same value share
        /// one key in the English table.
        /// </summary>
        public string Englisch { get; private set; }

        /// <summary>
        /// Optional second English name. It is empty unless an overload with englisch2 is used with
        /// a non-empty value, and ToString prints it only when it has content.
        /// </summary>
        public string Englisch2 { get; private set; }

        /// <summary>
        /// Optional third English name. ToString considers it only after Englisch2 has content.
        /// </summary>
        public string Englisch3 { get; private set; }

        /// <summary>
        /// Dialling code as given, for example "0049". Countries built through overloads without a
        /// vorwahl parameter get an empty string.
        /// </summary>
        public string Vorwahl { get; private set; }

        /// <summary>
        /// French name. Like every name, it is lowercased when used as a key.
        /// </summary>
        public string Franzoesisch { get; private set; }

        /// <summary>
        /// Ist das Land Mitglied der EU.
        /// </summary>
        public bool Eu { get; private set; }

        /// <summary>
        /// German continent name that GetLaender compares verbatim: "Europa", "Asien", "Afrika",
        /// "Nordamerika" or "Suedamerika". Many island territories pass an empty string here, and
        /// TF passes "Antarktis". Those countries fall into none of the continent filters.
        /// </summary>
        public string Kontinent { get; private set; }

        /// <summary>
        /// Set to Interface.Sprache.Englisch by the constructor chain whenever a country is
        /// declared without a language argument.
        /// </summary>
        public Sprache Sprache { get; private set; }

        /// <summary>
        /// Every constructor except the JSON constructor passes Interface.Sprache.Englisch here.
        /// The caller can choose this value only through the twelve-argument constructor.
        /// </summary>
        public Sprache Sprache2 { get; private set; }

        #endregion Attribute

        #region Länder

        /// <summary>
        /// Eleven arguments select the overload taking vorwahl and sprache, which adds Sprache2 =
        /// Englisch and calls the full constructor. The fields below run top to bottom, and that
        /// order decides which country keeps a key when several register the same one.
        /// </summary>
        public static readonly Land AD = new Land("AD", "Andorra", "Andorra", false, "Europa", "Andorre", "AND", string.Empty, string.Empty, "00376", Interface.Sprache.Spanisch);
        public static readonly Land AE = new Land("AE", "Vereinigte Arabische Emirate", "United Arab Emirates", false, "Asien", "Émirats arabes", "ARE", string.Empty, string.Empty, "00971");
        public static readonly Land AF = new Land("AF", "Afghanistan", "Afghanistan", false, "Asien", "Afghanistan", "AFG", string.Empty, string.Empty, "0093");
        /// <summary>
        /// Seven arguments select the shortest overload. It chains through the englisch2, englisch3
        /// and vorwahl overloads, which fill in empty strings. AG therefore has empty Englisch2,
        /// Englisch3 and Vorwahl, Sprache Englisch and Sprache2 Englisch.
        /// </summary>
        public static readonly Land AG = new Land("AG", "Antigua und Barbuda", "Antigua and Barbuda", false, string.Empty, "Antigua-et-Barbuda", "ATG");
        public static readonly Land AI = new Land("AI", "Anguilla", "Anquilla", false, string.Empty, "Anguilla", "AIA");
        public static readonly Land AL = new Land("AL", "Albanien", "Albania", false, "Europa", "Albanie", "ALB", string.Empty, string.Empty, "00355");
        public static readonly Land AM = new Land("AM", "Armenien", "Armenia", false, "Asien", "Arménie", "ARM");
        public static readonly Land AN = new Land("AN", "Niederländische Antillen", "Netherlands Antilles", false, "Nordamerika", "Antilles néerlandaises", "ANT");
        public static readonly Land AO = new Land("AO", "Angola", "Angola", false, "Afrika", "Angola", "AGO", string.Empty, string.Empty, "00244", Interface.Sprache.Portugiesisch);
        public static readonly Land AR = new Land("AR", "Argentinien", "Argentine", false, "Suedamerika", "Argentine", "ARG", "Argentina", string.Empty, "0054", Interface.Sprache.Spanisch);
        public static readonly Land AS = new Land("AS", "Amerikanisch-Samoa", "American Samoa", false, "Ozeanien", "Samoa américaines", "ASM");
        public static readonly Land AT = new Land("AT", "Österreich", "Austria", true, "Europa", "Autriche", "AUT", string.Empty, string.Empty, "0043", Interface.Sprache.Deutsch);
        public static readonly Land AU = new Land("AU", "Australien", "Australia", false, "Ozeanien", "Australie", "AUS", string.Empty, string.Empty, "0061");
        public static readonly Land AW = new Land("AW", "Aruba", "Aruba", false, string.Empty, "Aruba", "ABW");
        public static readonly Land AZ = new Land("AZ", "Aserbaidschan", "Azerbaijani", false, "Asien", "Azerbaïdjan", "AZE", "Azerbaijan", string.Empty, "00994");
        public static readonly Land BA = new Land("BA", "Bosnien-Herzegowina", "Bosnia and Herzegovina", false, "Europa", "Bosnie-Herzégovine", "BIH", string.Empty, string.Empty, "00387", Interface.Sprache.Kroatisch);
        public static readonly Land BB = new Land("BB", "Barbados", "Barbados", false, string.Empty, "Barbade", "BRB");
        public static readonly Land BD = new Land("BD", "Bangladesch", "Bangladesh", false, "Asien", "Bangladesh", "BGD");
        public static readonly Land BE = new Land("BE", "Belgien", "Belgium", true, "Europa", "Belgique", "BEL", string.Empty, string.Empty, "0032", Interface.Sprache.Niederlaendisch);
        /// <summary>
        /// Eight arguments ending in a Sprache select the overload that passes empty strings for
        /// Englisch2, Englisch3 and Vorwahl. BF ends up with Sprache Franzoesisch, Sprache2
        /// Englisch and no dialling code.
        /// </summary>
        public static readonly Land BF = new Land("BF", "Burkina Faso", "Burkina Faso", false, "Afrika", "Burkina", "BFA", Interface.Sprache.Franzoesisch);
        public static readonly Land BG = new Land("BG", "Bulgarien", "Bulgaria", true, "Europa", "Bulgarie", "BGR", string.Empty, string.Empty, "00359");
        public static readonly Land BH = new Land("BH", "Bahrain", "Bahrain", false, "Asien", "Bahreïn", "BHR", string.Empty, string.Empty, "00973");
        public static readonly Land BI = new Land("BI", "Burundi", "Burundi", false, "Afrika", "Burundi", "BDI", Interface.Sprache.Franzoesisch);
        public static readonly Land BJ = new Land("BJ", "Benin", "Benin", false, "Afrika", "Bénin", "BEN", Interface.Sprache.Franzoesisch);
        public static readonly Land BM = new Land("BM", "Bermuda", "Bermuda", false, "Nordamerika", "Bermudes", "BMU");
        /// <summary>
        /// Eight string arguments: the last one becomes Englisch2. GetLand therefore also resolves
        /// "brunei darussalam" to BN, through the Englisch2 table.
        /// </summary>
        public static readonly Land BN = new Land("BN", "Brunei", "Brunei", false, "Asien", "Brunei", "BRN", "Brunei Darussalam");
        public static readonly Land BO = new Land("BO", "Bolivien", "Bolivia", false, "Suedamerika", "Bolivie", "BOL", string.Empty, string.Empty, "00591", Interface.Sprache.Spanisch);
        public static readonly Land BR = new Land("BR", "Brasilien", "Brazil", false, "Suedamerika", "Brésil", "BRA", string.Empty, string.Empty, "0055", Interface.Sprache.Portugiesisch);
        public static readonly Land BS = new Land("BS", "Bahamas", "Bahamas", false, string.Empty, "Bahamas", "BHS");
        public static readonly Land BT = new Land("BT", "Bhutan", "Bhutan", false, "Asien", "Bhoutan", "BTN");
        public static readonly Land BV = new Land("BV", "Bouvetinsel", "Bouvet Island", false, string.Empty, "Île Bouvet", "BVT");
        public static readonly Land BW = new Land("BW", "Botsuana", "Botswana", false, "Afrika", "Botswana", "BWA");
        public static readonly Land BY = new Land("BY", "Belarus", "Belarus", false, "Europa", "Biélorussie", "BLR", string.Empty, string.Empty, "00375");
        public static readonly Land BZ = new Land("BZ", "Belize", "Belize", false, "Nordamerika", "Belize", "BLZ");
        /// <summary>
        /// CA and US both pass "001". US is declared later, so after initialization the Vorwahl
        /// table maps "001" to US, and GetLand("001") returns US.
        /// </summary>
        public static readonly Land CA = new Land("CA", "Kanada", "Canada", false, "Nordamerika", "Canada", "CAN", string.Empty, string.Empty, "001");
        public static readonly Land CC = new Land("CC", "Kokosinseln", "Cocos Islands", false, string.Empty, "Îles Cocos", "CCK", "Cocos (Keeling) Islands");
        /// <summary>
        /// Ten arguments with Englisch2, an empty Englisch3, a dialling code and a language select
        /// the eleven-parameter overload, like most fully described countries.
        /// </summary>
        public static readonly Land CD = new Land("CD", "Demokratische Republik Kongo", "Congo", false, "Afrika", "Congo-Kinshasa", "COD", "Congo, The Democratic Republic Of The", string.Empty, "00243", Interface.Sprache.Franzoesisch);
        public static readonly Land CF = new Land("CF", "Zentralafrikanische Republik", "Central African Republic", false, "Afrika", "Centrafrique", "CAF", Interface.Sprache.Franzoesisch);
        public static readonly Land CG = new Land("CG", "Kongo", "Congo", false, "Afrika", "Congo-Brazzaville", "COG", "Congo, Republic of the", string.Empty, "00242", Interface.Sprache.Franzoesisch);
        public static readonly Land CH = new Land("CH", "Schweiz", "Switzerland", false, "Europa", "Suisse", "CHE", string.Empty, string.Empty, "0041", Interface.Sprache.Deutsch);
        public static readonly Land CI = new Land("CI", "Côte d\"Ivoire", "Côte d\"Ivoire", false, "Afrika", "Côte d\"Ivoire", "CIV", "Côte d´Ivoire", string.Empty, "00225", Interface.Sprache.Franzoesisch);
        public static readonly Land CK = new Land("CK", "Cookinseln", "Cook Islands", false, "Ozeanien", "Îles Cook", "COK");
        public static readonly Land CL = new Land("CL", "Chile", "Chile", false, "Suedamerika", "Chili", "CHL", Interface.Sprache.Spanisch);
        public static readonly Land CM = new Land("CM", "Kamerun", "Cameroon", false, "Afrika", "Cameroun", "CMR", string.Empty, string.Empty, "00237");
        /// <summary>
        /// Both optional English names are given, so CN is registered under three keys across the
        /// three English tables.
        /// </summary>
        public static readonly Land CN = new Land("CN", "China", "China", false, "Asien", "Chine", "CHN", "China, People´s Republic of", "Taiwan (Republic of China)", "0086");
        public static readonly Land CO = new Land("CO", "Kolumbien", "Colombia", false, "Suedamerika", "Colombie", "COL", string.Empty, string.Empty, "0057", Interface.Sprache.Spanisch);
        public static readonly Land CR = new Land("CR", "Costa Rica", "Costa Rica", false, "Nordamerika", "Costa Rica", "CRI", Interface.Sprache.Spanisch);
        public static readonly Land CU = new Land("CU", "Kuba", "Cuba", false, string.Empty, "Cuba", "CUB", Interface.Sprache.Spanisch);
        public static readonly Land CV = new Land("CV", "Kap Verde", "Cape Verde", false, "Afrika", "Cap-Vert", "CPV", Interface.Sprache.Portugiesisch);
        public static readonly Land CX = new Land("CX", "Weihnachtsinsel", "Christmas Island", false, string.Empty, "Île Christmas", "CXR");
        public static readonly Land CY = new Land("CY", "Zypern", "Cyprus", true, "Europa", "Chypre", "CYP", string.Empty, string.Empty, "00357", Interface.Sprache.Griechisch);
        public static readonly Land CZ = new Land("CZ", "Tschechische Republik", "Czech Republic", true, "Europa", "République tchèque", "CZE", string.Empty, string.Empty, "00420", Interface.Sprache.Tschechisch);
        public static readonly Land DE = new Land("DE", "Deutschland", "Germany", true, "Europa", "Allemagne", "DEU", string.Empty, string.Empty, "0049", Interface.Sprache.Deutsch);
        public static readonly Land DJ = new Land("DJ", "Dschibuti", "Djibouti", false, "Afrika", "Djibouti", "DJI", Interface.Sprache.Franzoesisch);
        public static readonly Land DK = new Land("DK", "Dänemark", "Denmark", true, "Europa", "Danemark", "DNK", string.Empty, string.Empty, "0045", Interface.Sprache.Daenisch);
        public static readonly Land DM = new Land("DM", "Dominica", "Dominica", false, string.Empty, "Dominique", "DMA");
        public static readonly Land DO = new Land("DO", "Dominikanische Republik", "Dominican Republic", false, string.Empty, "République dominicaine", "DOM", Interface.Sprache.Spanisch);
        public static readonly Land DZ = new Land("DZ", "Algerien", "Algeria", false, "Afrika", "Algérie", "DZA", string.Empty, string.Empty, "213");
        public static readonly Land EC = new Land("EC", "Ecuador", "Ecuador", false, "Suedamerika", "Équateur", "ECU", Interface.Sprache.Spanisch);
        public static readonly Land EE = new Land("EE", "Estland", "Estonia", true, "Europa", "Estonie", "EST", string.Empty, string.Empty, "00372");
        public static readonly Land EG = new Land("EG", "Ägypten", "Egypt", false, "Asien", "Égypte", "EGY", string.Empty, string.Empty, "0020");
        public static readonly Land EH = new Land("EH", "Westsahara", "Western Sahara", false, "Afrika", "Sahara occidental", "ESH", Interface.Sprache.Spanisch);
        public static readonly Land ER = new Land("ER", "Eritrea", "Eritrea", false, "Afrika", "Érythrée", "ERI");
        public static readonly Land ES = new Land("ES", "Spanien", "Spain", true, "Europa", "Espagne", "ESP", string.Empty, string.Empty, "0034", Interface.Sprache.Spanisch);
        public static readonly Land ET = new Land("ET", "Äthiopien", "Ethiopia", false, "Afrika", "Éthiopie", "ETH", string.Empty, string.Empty, "00251");
        public static readonly Land FI = new Land("FI", "Finnland", "Finland", true, "Europa", "Finlande", "FIN", "Åland Islands", string.Empty, "00358", Interface.Sprache.Finnisch);
        public static readonly Land FJ = new Land("FJ", "Fidschi", "Fiji", false, "Ozeanien", "Fidji", "FJI");
        public static readonly Land FK = new Land("FK", "Falklandinseln", "Falkland Islands", false, "Suedamerika", "Îles Malouines", "FLK");
        public static readonly Land FM = new Land("FM", "Mikronesien", "Micronesia", false, "Ozeanien", "Micronésie", "FSM", "Micronesia, Federated States of");
        public static readonly Land FO = new Land("FO", "Färöer", "Faroe Islands", false, "Europa", "Îles Féroé", "FRO");
        public static readonly Land FR = new Land("FR", "Frankreich", "France", true, "Europa", "France", "FRA", string.Empty, string.Empty, "0033", Interface.Sprache.Franzoesisch);
        public static readonly Land GA = new Land("GA", "Gabun", "Gabonese Republic", false, "Afrika", "Gabon", "GAB", string.Empty, string.Empty, "00241", Interface.Sprache.Franzoesisch);
        /// <summary>
        /// GG, IM and JE overwrite its "0044" key during field initialization, and the static
        /// constructor writes it back afterwards.
        /// </summary>
        public static readonly Land GB = new Land("GB", "Großbritannien", "Great Britain", false, "Europa", "Royaume-Uni", "GBR", "United Kingdom", string.Empty, "0044");
        public static readonly Land GD = new Land("GD", "Grenada", "Grenada", false, string.Empty, "Grenade", "GRD");
        public static readonly Land GE = new Land("GE", "Georgien", "Georgia", false, "Asien", "Géorgie", "GEO", string.Empty, string.Empty, "00995", Interface.Sprache.Georgisch);
        public static readonly Land GF = new Land("GF", "Französich-Guayana", "French Guiana", false, "Suedamerika", "Guyane française", "GUF");
        /// <summary>
        /// Iso3 and Franzoesisch are empty here, so GG registers under the empty key in those two
        /// tables. JE is declared later with the same empty values and replaces GG under those
        /// keys.
        /// </summary>
        public static readonly Land GG = new Land("GG", "Guernsey ", "Guernesey", false, "Europa", string.Empty, string.Empty, string.Empty, string.Empty, "0044", Interface.Sprache.Franzoesisch);
        public static readonly Land GH = new Land("GH", "Ghana", "Ghana", false, "Afrika", "Ghana", "GHA", string.Empty, string.Empty, "00233");
        public static readonly Land GI = new Land("GI", "Gibraltar", "Gibraltar", false, "Europa", "Gibraltar", "GIB", string.Empty, string.Empty, "00350");
        public static readonly Land GL = new Land("GL", "Grönland", "Greenland", false, "Nordamerika", "Groenland", "GRL");
        public static readonly Land GM = new Land("GM", "Gambia", "Gambia", false, "Afrika", "Gambie", "GMB");
        public static readonly Land GN = new Land("GN", "Guinea", "Guinea", false, "Afrika", "Guinée", "GIN", string.Empty, string.Empty, "00224", Interface.Sprache.Franzoesisch);
        public static readonly Land GP = new Land("GP", "Guadeloupe", "Guadeloupe", false, string.Empty, "Guadeloupe", "GLP");
        public static readonly Land GQ = new Land("GQ", "Äquatorialguinea", "Equatorial Guinea", false, "Afrika", "Guinée équatoriale", "GNQ", Interface.Sprache.Franzoesisch);
        public static readonly Land GR = new Land("GR", "Griechenland", "Greece", true, "Europa", "Grèce", "GRC", string.Empty, string.Empty, "0030", Interface.Sprache.Griechisch);
        public static readonly Land GS = new Land("GS", "Südgeorgien und die Südlichen Sandwichinseln", "South Georgia and the South Sandwich Islands", false, string.Empty, "Géorgie du Sud-et-les Îles Sandwich du Sud", "SGS", "South Georgia and Sandwich Islands");
        public static readonly Land GT = new Land("GT", "Guatemala", "Guatemala", false, "Nordamerika", "Guatemala", "GTM", Interface.Sprache.Spanisch);
        public static readonly Land GU = new Land("GU", "Guam", "Guam", false, "Ozeanien", "Guam", "GUM");
        public static readonly Land GW = new Land("GW", "Guinea-Bissau", "Guinea-Bissau", false, "Afrika", "Guinée-Bissau", "GNB", Interface.Sprache.Portugiesisch);
        public static readonly Land GY = new Land("GY", "Guyana", "Guyana", false, "Suedamerika", "Guyana", "GUY");
        public static readonly Land HK = new Land("HK", "Hongkong", "Hong Kong", false, "Asien", "Hong Kong", "HKG", string.Empty, string.Empty, "00852");
        public static readonly Land HM = new Land("HM", "Heard und McDonaldinseln", "Heard and the McDonald Islands", false, string.Empty, "Île Heard et îles McDonald", "HMD", "Heard Island And Mcdonald Islands");
        public static readonly Land HN = new Land("HN", "Honduras", "Honduras", false, "Nordamerika", "Honduras", "HND", Interface.Sprache.Spanisch);
        public static readonly Land HR = new Land("HR", "Kroatien", "Croatia", true, "Europa", "Croatie", "HRV", string.Empty, string.Empty, "00385", Interface.Sprache.Kroatisch);
        public static readonly Land HT = new Land("HT", "Haiti", "Haiti", false, string.Empty, "Haïti", "HTI", Interface.Sprache.Franzoesisch);
        public static readonly Land HU = new Land("HU", "Ungarn", "Hungary", true, "Europa", "Hongrie", "HUN", string.Empty, string.Empty, "0036", Interface.Sprache.Ungarisch);
        public static readonly Land ID = new Land("ID", "Indonesien", "Indonesia", false, "Asien", "Indonésie", "IDN", string.Empty, string.Empty, "0062");
        public static readonly Land IE = new Land("IE", "Irland", "Ireland", true, "Europa", "Irlande", "IRL", string.Empty, string.Empty, "00353", Interface.Sprache.Irisch);
        public static readonly Land IL = new Land("IL", "Israel", "Israel", false, "Asien", "Israël", "ISR", string.Empty, string.Empty, "00972");
        public static readonly Land IM = new Land("IM", "Insel Man", "Isle of Man", false, "Europa", "Île de Man", "IOM", string.Empty, string.Empty, "0044");
        public static readonly Land IN = new Land("IN", "Indien", "India", false, "Asien", "Inde", "IND", string.Empty, string.Empty, "0091");
        public static readonly Land IO = new Land("IO", "Britisches Territorium im Indischen Ozean", "British Indian Ocean Territory", false, string.Empty, "Territoire britannique de l\"océan Indien", "IOT");
        public static readonly Land IQ = new Land("IQ", "Irak", "Iraq", false, "Asien", "Irak", "IRQ", string.Empty, string.Empty, "00964");
        public static readonly Land IR = new Land("IR", "Iran", "Iran", false, "Asien", "Iran", "IRN", "Iran, Islamic Republic of", string.Empty, "0098");
        public static readonly Land IS = new Land("IS", "Island", "Iceland", false, "Europa", "Islande", "ISL", string.Empty, string.Empty, "00354", Interface.Sprache.Islaendisch);
        public static readonly Land IT = new Land("IT", "Italien", "Italy", true, "Europa", "Italie", "ITA", string.Empty, string.Empty, "0039", Interface.Sprache.Italienisch);
        public static readonly Land JE = new Land("JE", "Jersey", "Jèrri ", false, "Europa", string.Empty, string.Empty, string.Empty, string.Empty, "0044");
        public static readonly Land JM = new Land("JM", "Jamaika", "Jamaica", false, "Suedamerika", "Jamaïque", "JAM");
        public static readonly Land JO = new Land("JO", "Jordanien", "Jordan", false, "Asien", "Jordanie", "JOR", string.Empty, string.Empty, "00962");
        public static readonly Land JP = new Land("JP", "Japan", "Japan", false, "Asien", "Japon", "JPN");
        public static readonly Land KE = new Land("KE", "Kenia", "Kenya", false, "Afrika", "Kenya", "KEN", string.Empty, string.Empty, "00254");
        public static readonly Land KG = new Land("KG", "Kirgisistan", "Kyrgyzstan", false, "Asien", "Kirghizistan", "KGZ", Interface.Sprache.Russisch);
        public static readonly Land KH = new Land("KH", "Kambodscha", "Cambodia", false, "Asien", "Cambodge", "KHM");
        public static readonly Land KI = new Land("KI", "Kiribati", "Kiribati", false, "Ozeanien", "Kiribati", "KIR");
        public static readonly Land KM = new Land("KM", "Komoren", "Comoros", false, "Afrika", "Comores", "COM", Interface.Sprache.Franzoesisch);
        public static readonly Land KN = new Land("KN", "St. Kitts und Nevis", "Saint Kitts and Nevis", false, string.Empty, "Saint-Christophe-et-Niévès", "KNA");
        public static readonly Land KP = new Land("KP", "Nord-Korea", "Korea, North", false, "Asien", "Corée du Nord", "PRK", "Korea, Democratic People's Republic of");
        public static readonly Land KR = new Land("KR", "Süd-Korea", "Korea, South", false, "Asien", "Corée du Sud", "KOR", "Korea, Republic of");
        public static readonly Land KW = new Land("KW", "Kuwait", "Kuwait", false, "Asien", "Koweït", "KWT", string.Empty, string.Empty, "00965");
        public static readonly Land KY = new Land("KY", "Kaimaninseln", "Cayman Islands", false, string.Empty, "Îles Caïmans", "CYM");
        /// <summary>
        /// KZ and RU both pass "007". RU comes later, so the Vorwahl table keeps RU under that key.
        /// </summary>
        public static readonly Land KZ = new Land("KZ", "Kasachstan", "Kazakhstan", false, "Europa", "Kazakhstan", "KAZ", string.Empty, string.Empty, "007", Interface.Sprache.Russisch);
        public static readonly Land LA = new Land("LA", "Laos", "Laos", false, "Asien", "Laos", "LAO", "Lao People´s Democratic Republic");
        public static readonly Land LB = new Land("LB", "Libanon", "Lebanon", false, "Asien", "Liban", "LBN", string.Empty, string.Empty, "00961");
        public static readonly Land LC = new Land("LC", "St. Lucia", "Saint Lucia", false, string.Empty, "Sainte-Lucie", "LCA");
        public static readonly Land LI = new Land("LI", "Liechtenstein", "Liechtenstein", false, "Europa", "Liechtenstein", "LIE", string.Empty, string.Empty, "00423", Interface.Sprache.Deutsch);
        public static readonly Land LK = new Land("LK", "Sri Lanka", "Sri Lanka", false, "Asien", "Sri Lanka", "LKA", string.Empty, string.Empty, "0094");
        public static readonly Land LR = new Land("LR", "Liberia", "Liberia", false, "Afrika", "Libéria", "LBR");
        public static readonly Land LS = new Land("LS", "Lesotho", "Lesotho", false, "Afrika", "Lesotho", "LSO");
        public static readonly Land LT = new Land("LT", "Litauen", "Lithuania", true, "Europa", "Lituanie", "LTU", string.Empty, string.Empty, "00370");
        public static readonly Land LU = new Land("LU", "Luxemburg", "Luxembourg", true, "Europa", "Luxembourg", "LUX", string.Empty, string.Empty, "00352", Interface.Sprache.Deutsch);
        public static readonly Land LV = new Land("LV", "Lettland", "Latvia", true, "Europa", "Lettonie", "LVA", string.Empty, string.Empty, "00371");
        public static readonly Land LY = new Land("LY", "Libyen", "Libya", false, "Afrika", "Libye", "LBY", "Libyan Arab Jamahiriya", string.Empty, "00218");
        public static readonly Land MA = new Land("MA", "Marokko", "Morocco", false, "Afrika", "Maroc", "MAR", string.Empty, string.Empty, "00212");
        /// <summary>
        /// Ten arguments whose last one is a Sprache select the overload with parameters englisch2,
        /// englisch3 and sprache. The two strings after "MCO" are therefore assigned to Englisch2
        /// and Englisch3, in that order.
        /// </summary>
        public static readonly Land MC = new Land("MC", "Monaco", "Monaco", false, "Europa", "Monaco", "MCO", string.Empty, "00377", Interface.Sprache.Franzoesisch);
        public static readonly Land MD = new Land("MD", "Moldau", "Moldova", false, "Europa", "Moldavie", "MDA", "Moldova, Republic of", string.Empty, "00373", Interface.Sprache.Russisch);
        public static readonly Land ME = new Land("ME", "Montenegro", "Montenegro", false, "Europa", "Monténégro", "MNE", string.Empty, string.Empty, "00382");
        public static readonly Land MG = new Land("MG", "Madagaskar", "Madagascar", false, "Afrika", "Madagascar", "MDG", string.Empty, string.Empty, "00261", Interface.Sprache.Franzoesisch);
        public static readonly Land MH = new Land("MH", "Marshallinseln", "Marshall Islands", false, "Ozeanien", "Marshall", "MHL");
        public static readonly Land MK = new Land("MK", "Mazedonien", "Macedonia", false, "Europa", "Macédoine", "MKD", "Macedonia, The Former Yugoslav Republic of", string.Empty, "00389");
        public static readonly Land ML = new Land("ML", "Mali", "Mali", false, "Afrika", "Mali", "MLI", string.Empty, string.Empty, "00223", Interface.Sprache.Franzoesisch);
        public static readonly Land MM = new Land("MM", "Myanmar", "Myanmar", false, "Asien", "Birmanie", "MMR", string.Empty, string.Empty, "0095");
        public static readonly Land MN = new Land("MN", "Mongolei", "Mongolia", false, "Asien", "Mongolie", "MNG", string.Empty, string.Empty, "00976");
        public static readonly Land MO = new Land("MO", "Macau", "Macau", false, string.Empty, "Macao", "MAC", Interface.Sprache.Portugiesisch);
        public static readonly Land MP = new Land("MP", "Marianen", "Mariana Islands", false, "Ozeanien", "Îles Mariannes du Nord", "MNP", "Northern Mariana Islands");
        public static readonly Land MQ = new Land("MQ", "Martinique", "Martinique", false, string.Empty, "Martinique", "MTQ");
        public static readonly Land MR = new Land("MR", "Mauretanien", "Mauritania", false, "Afrika", "Mauritanie", "MRT", string.Empty, string.Empty, "00222");
        public static readonly Land MS = new Land("MS", "Montserrat", "Montserrat", false, string.Empty, "Montserrat", "MSR");
        public static readonly Land MT = new Land("MT", "Malta", "Malta", true, "Europa", "Malte", "MLT", string.Empty, string.Empty, "00356");
        public static readonly Land MU = new Land("MU", "Mauritius", "Mauritius", false, "Afrika", "Maurice", "MUS", string.Empty, string.Empty, "00230", Interface.Sprache.Franzoesisch);
        public static readonly Land MV = new Land("MV", "Malediven", "Maldives", false, "Asien", "Maldives", "MDV");
        public static readonly Land MW = new Land("MW", "Malawi", "Malawi", false, "Afrika", "Malawi", "MWI");
        public static readonly Land MX = new Land("MX", "Mexiko", "Mexico", false, "Nordamerika", "Mexique", "MEX", string.Empty, string.Empty, "0052", Interface.Sprache.Spanisch);
        public static readonly Land MY = new Land("MY", "Malaysia", "Malaysia", false, "Asien", "Malaisie", "MYS", string.Empty, string.Empty, "0060");
        public static readonly Land MZ = new Land("MZ", "Mosambik", "Mozambique", false, "Afrika", "Mozambique", "MOZ", string.Empty, string.Empty, "00258", Interface.Sprache.Portugiesisch);
        public static readonly Land NA = new Land("NA", "Namibia", "Namibia", false, "Afrika", "Namibie", "NAM", string.Empty, string.Empty, "00364");
        public static readonly Land NC = new Land("NC", "Neukaledonien", "New Caledonia", false, "Ozeanien", "Nouvelle-Calédonie", "NCL");
        public static readonly Land NE = new Land("NE", "Niger", "Niger", false, "Afrika", "Niger", "NER", string.Empty, string.Empty, "00227", Interface.Sprache.Franzoesisch);
        public static readonly Land NF = new Land("NF", "Norfolkinsel", "Norfolk Island", false, "Ozeanien", "Norfolk", "NFK");
        public static readonly Land NG = new Land("NG", "Nigeria", "Nigeria", false, "Afrika", "Nigeria", "NGA", string.Empty, string.Empty, "00234", Interface.Sprache.Franzoesisch);
        public static readonly Land NI = new Land("NI", "Nicaragua", "Nicaragua", false, "Nordamerika", "Nicaragua", "NIC", Interface.Sprache.Spanisch);
        public static readonly Land NL = new Land("NL", "Niederlande", "Netherlands", true, "Europa", "Pays-Bas", "NLD", string.Empty, string.Empty, "0031", Interface.Sprache.Niederlaendisch);
        public static readonly Land NO = new Land("NO", "Norwegen", "Norway", false, "Europa", "Norvège", "NOR", string.Empty, string.Empty, "0047", Interface.Sprache.Norwegisch);
        public static readonly Land NP = new Land("NP", "Nepal", "Nepal", false, "Asien", "Népal", "NPL");
        public static readonly Land NR = new Land("NR", "Nauru", "Nauru", false, "Ozeanien", "Nauru", "NRU");
        public static readonly Land NU = new Land("NU", "Niue", "Niue", false, "Ozeanien", "Niué", "NIU");
        public static readonly Land NZ = new Land("NZ", "Neuseeland", "New Zealand", false, "Ozeanien", "Nouvelle-Zélande", "NZL", string.Empty, string.Empty, "0064");
        public static readonly Land OM = new Land("OM", "Oman", "Oman", false, "Asien", "Oman", "OMN", string.Empty, string.Empty, "00968");
        public static readonly Land PA = new Land("PA", "Panama", "Panama", false, "Nordamerika", "Panamá", "PAN", Interface.Sprache.Spanisch);
        public static readonly Land PE = new Land("PE", "Peru", "Peru", false, "Suedamerika", "Pérou", "PER", string.Empty, string.Empty, "0051", Interface.Sprache.Spanisch);
        public static readonly Land PF = new Land("PF", "Französisch-Polynesien", "French Polynesia", false, "Ozeanien", "Polynésie française", "PYF");
        public static readonly Land PG = new Land("PG", "Papua-Neuguinea", "Papua New Guinea", false, "Ozeanien", "Papouasie-Nouvelle-Guinée", "PNG", string.Empty, string.Empty, "00675");
        public static readonly Land PH = new Land("PH", "Philippinen", "Philippines", false, "Asien", "Philippines", "PHL", string.Empty, string.Empty, "0063");
        public static readonly Land PK = new Land("PK", "Pakistan", "Pakistan", false, "Asien", "Pakistan", "PAK", string.Empty, string.Empty, "0092");
        public static readonly Land PL = new Land("PL", "Polen", "Poland", true, "Europa", "Pologne", "POL", string.Empty, string.Empty, "0048", Interface.Sprache.Polnisch);
        public static readonly Land PM = new Land("PM", "St. Pierre und Miquelon", "Saint Pierre and Miquelon", false, "Nordamerika", "Saint-Pierre-et-Miquelon", "SPM", "Saint-Pierre and Miquelon");
        public static readonly Land PN = new Land("PN", "Pitcairninseln", "Pitcairn Islands Group", false, "Ozeanien", "Pitcairn", "PCN");
        public static readonly Land PR = new Land("PR", "Puerto Rico", "Puerto Rico", false, string.Empty, "Porto Rico", "PRI");
        public static readonly Land PS = new Land("PS", "Palästina", "Palestinian territories", false, "Asien", "Palestine", "PSE", "Palestinian Territory, Occupied");
        public static readonly Land PT = new Land("PT", "Portugal", "Portugal", true, "Europa", "Portugal", "PRT", string.Empty, string.Empty, "00351", Interface.Sprache.Portugiesisch);
        public static readonly Land PW = new Land("PW", "Palau", "Palau", false, "Ozeanien", "Palaos", "PLW");
        public static readonly Land PY = new Land("PY", "Paraguay", "Paraguay", false, "Suedamerika", "Paraguay", "PRY", string.Empty, string.Empty, "00595", Interface.Sprache.Spanisch);
        public static readonly Land QA = new Land("QA", "Katar", "Qatar", false, "Asien", "Qatar", "QAT", string.Empty, string.Empty, "00974");
        public static readonly Land RE = new Land("RE", "Réunion", "Réunion", false, string.Empty, "Reunion La Réunion", "REU", string.Empty, string.Empty, "00262");
        public static readonly Land RO = new Land("RO", "Rumänien", "Romania", true, "Europa", "Roumanie", "ROU", string.Empty, string.Empty, "0040", Interface.Sprache.Rumaenisch);
        public static readonly Land RS = new Land("RS", "Serbien", "Serbia", false, "Europa", "Serbie", "SRB", "Serbia and Montenegro", "Kosovo", "00381", Interface.Sprache.Kroatisch);
        /// <summary>
        /// Declared after KZ, so "007" resolves to RU. "Russland" as Englisch2 also makes GetLand
        /// find RU by that spelling.
        /// </summary>
        public static readonly Land RU = new Land("RU", "Rußland", "Russian Federation", false, "Europa", "Russie", "RUS", "Russland", string.Empty, "007", Interface.Sprache.Russisch);
        public static readonly Land RW = new Land("RW", "Ruanda", "Rwanda", false, "Afrika", "Rwanda", "RWA", Interface.Sprache.Franzoesisch);
        public static readonly Land SA = new Land("SA", "Saudi-Arabien", "Saudi Arabia", false, "Asien", "Arabie saoudite", "SAU", string.Empty, string.Empty, "00966");
        public static readonly Land SB = new Land("SB", "Salomonen", "Solomon Islands", false, "Ozeanien", "Salomon", "SLB");
        public static readonly Land SC = new Land("SC", "Seychellen", "Seychelles", false, "Afrika", "Seychelles", "SYC", Interface.Sprache.Franzoesisch);
        public static readonly Land SD = new Land("SD", "Sudan", "Sudan", false, "Afrika", "Soudan", "SDN", string.Empty, string.Empty, "00249");
        public static readonly Land SE = new Land("SE", "Schweden", "Sweden", true, "Europa", "Suède", "SWE", string.Empty, string.Empty, "0046", Interface.Sprache.Schwedisch);
        public static readonly Land SG = new Land("SG", "Singapur", "Singapore", false, "Asien", "Singapour", "SGP", string.Empty, string.Empty, "0065");
        public static readonly Land SH = new Land("SH", "St. Helena", "St. Helena", false, string.Empty, "Sainte-Hélène", "SHN", "Saint Helena");
        public static readonly Land SI = new Land("SI", "Slowenien", "Slovenia", true, "Europa", "Slovenie", "SVN", string.Empty, string.Empty, "00386", Interface.Sprache.Slowenisch);
        public static readonly Land SJ = new Land("SJ", "Svalbard und Jan Mayen", "Svalbard and Jan Mayen Islands", false, "Europa", "Svalbard et île Jan Mayen", "SJM", "Svalbard and Jan Mayen");
        public static readonly Land SK = new Land("SK", "Slowakei", "Slovakia", true, "Europa", "Slovaquie", "SVK", string.Empty, string.Empty, "00421", Interface.Sprache.Slowakisch);
        public static readonly Land SL = new Land("SL", "Sierra Leone", "Sierra Leone", false, "Afrika", "Sierra Leone", "SLE", string.Empty, string.Empty, "00232");
        public static readonly Land SM = new Land("SM", "San Marino", "San Marino", false, "Europa", "Saint-Marin", "SMR", string.Empty, string.Empty, "00378", Interface.Sprache.Italienisch);
        public static readonly Land SN = new Land("SN", "Senegal", "Senegal", false, "Afrika", "Sénégal", "SEN", string.Empty, string.Empty, "00221", Interface.Sprache.Franzoesisch);
        public static readonly Land SO = new Land("SO", "Somalia", "Somalia", false, "Afrika", "Somalie", "SOM", string.Empty, string.Empty, "00252");
        public static readonly Land SR = new Land("SR", "Suriname", "Suriname", false, "Suedamerika", "Suriname", "SUR", Interface.Sprache.Niederlaendisch);
        /// <summary>
        /// Nine arguments with a trailing Sprache select the overload taking englisch2 and sprache.
        /// The ninth argument becomes Englisch2, and Englisch3 and Vorwahl stay empty.
        /// </summary>
        public static readonly Land ST = new Land("ST", "Sao Tomé und Principe", "Sao Tome and Principe", false, "Afrika", "Sao Tomé-et-Principe", "STP", "São Tomé and Príncipe", Interface.Sprache.Portugiesisch);
        public static readonly Land SV = new Land("SV", "El Salvador", "El Salvador", false, "Nordamerika", "Salvador", "SLV", Interface.Sprache.Spanisch);
        public static readonly Land SY = new Land("SY", "Syrien", "Syria", false, "Asien", "Syrie", "SYR", "Syrian Arab Republic", string.Empty, "00963");
        public static readonly Land SZ = new Land("SZ", "Swasiland", "Swaziland", false, "Afrika", "Swaziland", "SWZ");
        public static readonly Land TC = new Land("TC", "Turks- und Caicosinseln", "Turks and Caicos Islands", false, string.Empty, "Îles Turques-et-Caïques", "TCA");
        public static readonly Land TD = new Land("TD", "Tschad", "Chad", false, "Afrika", "Tchad", "TCD", string.Empty, string.Empty, "00235", Interface.Sprache.Franzoesisch);
        public static readonly Land TG = new Land("TG", "Togo", "Togo", false, "Afrika", "Togo", "TGO", Interface.Sprache.Franzoesisch);
        public static readonly Land TH = new Land("TH", "Thailand", "Thailand", false, "Asien", "Thaïlande", "THA");
        public static readonly Land TJ = new Land("TJ", "Tadschikistan", "Tajikistan", false, "Asien", "Tadjikistan", "TJK");
        public static readonly Land TK = new Land("TK", "Tokelau", "Tokelau", false, "Ozeanien", "Tokelau", "TKL");
        public static readonly Land TL = new Land("TL", "Timor-Leste", "Timor-Leste", false, "Asien", "Timor oriental", "TLS", Interface.Sprache.Portugiesisch);
        public static readonly Land TM = new Land("TM", "Turkmenistan", "Turkmenistan", false, "Asien", "Turkménistan", "TKM", string.Empty, string.Empty, "00993");
        public static readonly Land TN = new Land("TN", "Tunesien", "Tunisia", false, "Afrika", "Tunisie", "TUN", string.Empty, string.Empty, "00216");
        public static readonly Land TO = new Land("TO", "Tonga", "Tonga", false, "Ozeanien", "Tonga", "TON");
        public static readonly Land TR = new Land("TR", "Türkei", "Turkey", false, "Europa", "Turquie", "TUR", string.Empty, string.Empty, "0090", Interface.Sprache.Tuerkisch);
        public static readonly Land TT = new Land("TT", "Trinidad und Tobago", "Trinidad and Tobago", false, string.Empty, "Trinité-et-Tobago", "TTO");
        public static readonly Land TV = new Land("TV", "Tuvalu", "Tuvalu", false, "Ozeanien", "Tuvalu", "TUV");
        public static readonly Land TW = new Land("TW", "Taiwan", "Republic of China", false, "Asien", "Taïwan", "TWN");
        public static readonly Land TZ = new Land("TZ", "Tansania", "Tanzania", false, "Afrika", "Tanzanie", "TZA", "Tanzania, United Republic Of");
        public static readonly Land UA = new Land("UA", "Ukraine", "Ukraine", false, "Europa", "Ukraine", "UKR", string.Empty, string.Empty, "00380", Interface.Sprache.Ukrainisch);
        public static readonly Land UG = new Land("UG", "Uganda", "Uganda", false, "Afrika", "Ouganda", "UGA");
        /// <summary>
        /// Passing "United States Minor Outlying Islands" as Englisch2 makes GetLand return US for
        /// that text as well.
        /// </summary>
        public static readonly Land US = new Land("US", "Vereinigte Staaten", "United States", false, "Nordamerika", "États-Unis", "USA", "United States Minor Outlying Islands", string.Empty, "001");
        public static readonly Land UY = new Land("UY", "Uruguay", "Uruguay", false, "Suedamerika", "Uruguay", "URY", Interface.Sprache.Spanisch);
        public static readonly Land UZ = new Land("UZ", "Usbekistan", "Uzbekistan", false, string.Empty, "Ouzbékistan", "UZB");
        public static readonly Land VA = new Land("VA", "Vatikanstadt", "Vatican City State", false, "Europa", "Vatican/(Saint-Siège)", "VAT", string.Empty, string.Empty, "00379", Interface.Sprache.Italienisch);
        public static readonly Land VC = new Land("VC", "St. Vincent und die Grenadinen", "Saint Vincent and the Grenadines", false, string.Empty, "Saint-Vincent-et-les Grenadines", "VCT");
        public static readonly Land VE = new Land("VE", "Venezuela", "Venezuela", false, "Suedamerika", "Venezuela", "VEN", string.Empty, string.Empty, "0058", Interface.Sprache.Spanisch);
        public static readonly Land VG = new Land("VG", "Die Britischen Jungferninseln", "British Virgin Islands", false, "Nordamerika", "Îles Vierges britanniques", "VGB", "Virgin Islands (British)");
        public static readonly Land VI = new Land("VI", "Die Amerikanischen Jungferninseln", "Virgin Islands of the United States", false, "Nordamerika", "Îles Vierges américaines", "VIR", "Virgin Islands (U.S.)");
        public static readonly Land VN = new Land("VN", "Vietnam", "Viet Nam", false, "Asien", "Viêt", "VNM");
        public static readonly Land VU = new Land("VU", "Vanuatu", "Vanuatu", false, "Ozeanien", "Vanuatu", "VUT", Interface.Sprache.Franzoesisch);
        public static readonly Land WF = new Land("WF", "Wallis und Futuna", "Wallis and Futuna", false, "Ozeanien", "Wallis-et-Futuna", "WLF");
        public static readonly Land WS = new Land("WS", "Samoa", "Western Samoa", false, "Ozeanien", "Samoa", "WSM");
        public static readonly Land YE = new Land("YE", "Jemen", "Yemen", false, "Asien", "Yémen", "YEM", string.Empty, string.Empty, "00967");
        public static readonly Land YT = new Land("YT", "Mayotte", "Mayotte", false, string.Empty, "Mayotte", "MYT");
        public static readonly Land ZA = new Land("ZA", "SüdAfrika", "South Africa", false, "Afrika", "Afrique du Sud", "ZAF", "Südafrika", string.Empty, "0027");
        public static readonly Land ZM = new Land("ZM", "Sambia", "Zambia", false, "Afrika", "Zambie", "ZMB");
        public static readonly Land ZW = new Land("ZW", "Simbabwe", "Zimbabwe", false, "Afrika", "Zimbabwe", "ZWE");
        /// <summary>
        /// Declared last, so TF ends up as the entry under every key it shares with earlier
        /// countries, including the single Sprache2 key. Its Kontinent "Antarktis" matches no
        /// filter in GetLaender, so it appears only in the unfiltered list.
        /// </summary>
        public static readonly Land TF = new Land("TF", "Französisches Süd- und Antarktisgebiete ", "French Southern Territories", false, "Antarktis", "Antarctica", "TAAF", "Antarctica");

        /// <summary>
        /// GG, IM and JE share the dialling code of GB and are registered after it. The code goes
        /// back to GB here, so "0044" finds Great Britain.
        /// </summary>
        static Land()
        {
            // A static constructor runs once, after every static field initializer, so every
            // country is already registered when this overwrite happens. A Land constructed later
            // with "0044", for example through deserialization, would take the key again.
            lock (mapping)
            {
                mapping.Get(Art.Vorwahl)[GB.Vorwahl] = GB;
            }
        }

        #endregion Länder

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, string.Empty)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, Sprache sprache)
            :this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, string.Empty, string.Empty, string.Empty, sprache)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, string.Empty)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, Sprache sprache)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, string.Empty, sprache)
        {
        }
        
        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        /// <param name="englisch3"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, string.Empty, Interface.Sprache.Englisch)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        /// <param name="englisch3"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, Sprache sprache)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, string.Empty, sprache)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        /// <param name="englisch3"></param>
        /// <param name="vorwahl"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, vorwahl, Interface.Sprache.Englisch)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        /// <param name="englisch3"></param>
        /// <param name="vorwahl"></param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl, Sprache sprache)
            : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, vorwahl, sprache, Interface.Sprache.Englisch)
        {
        }

        /// <summary>
        /// Erzeugt ein neues Landprojekt. Alle über den Konstruktor erzeugten Länder werden in den entsprechenden Maps
        /// lookup.* gespeichert. Diese Maps können ueber getLand* gelesen werden.
        /// 
        /// </summary>
        /// <param name="iso2"></param>
        /// <param name="deutsch"></param>
        /// <param name="englisch"></param>
        /// <param name="eu"></param>
        /// <param name="kontinent"></param>
        /// <param name="franzoesisch"></param>
        /// <param name="iso3"></param>
        /// <param name="englisch2"></param>
        /// <param name="englisch3"></param>
        /// <param name="vorwahl"></param>
        [JsonConstructor]
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl, Sprache sprache, Sprache sprache2)
        {
            // Properties are assigned before the instance is put into the tables. Lookups take the
            // same lock, so they never see a half-filled Land. Missing values come from the
            // overload chain: each shorter overload passes empty strings for missing names and
            // codes and Interface.Sprache.Englisch for missing languages.
            this.Iso3 = iso3;
            this.Iso2 = iso2;
            this.Deutsch = deutsch;
            this.Englisch = englisch;
            this.Englisch2 = englisch2;
            this.Englisch3 = englisch3;
            this.Franzoesisch = franzoesisch;
            this.Eu = eu;
            this.Kontinent = kontinent;
            this.Vorwahl = vorwahl;
            this.Sprache = sprache;
            this.Sprache2 = sprache2;

            // Every construction writes into the shared tables, including deserialization through
            // this JsonConstructor. A Land created at run time therefore replaces the static
            // country under each key they share, while the static field still points at the old
            // instance. Each string argument is lowercased below, so a null string throws
            // NullReferenceException; during static initialization that surfaces as a
            // TypeInitializationException.
            lock (mapping)
            {
                //Put The Current Objects Inside To The Corresponding Mapping.
                mapping.Get(Art.Iso2)[iso2.ToLower()] = this;
                // Each assignment uses the indexer, so a duplicate key never throws. The country
                // constructed later simply replaces the earlier one under that key. Example: CD
                // and CG both pass "Congo" as the English name. After static initialization, the
                // Englisch map holds only CG under "congo", because its field is declared later.
                mapping.Get(Art.Iso3)[iso3.ToLower()] = this;
                // GetLaender enumerates this German table. A country drops out of every list when
                // a later Land registers the same lowercase German name.
                mapping.Get(Art.Deutsch)[deutsch.ToLower()] = this;
                mapping.Get(Art.Englisch)[englisch.ToLower()] = this;
                mapping.Get(Art.Englisch2)[englisch2.ToLower()] = this;
                mapping.Get(Art.Englisch3)[englisch3.ToLower()] = this;
                mapping.Get(Art.Franzoesisch)[franzoesisch.ToLower()] = this;
                // Several countries share a dialling code, for example "001" and "0044". Under
                // each code the Vorwahl map keeps only the last country constructed with it; the
                // static constructor gives "0044" back to GB. Countries without a code register
                // under the empty key.
                mapping.Get(Art.Vorwahl)[vorwahl.ToLower()] = this;
                // The key is the lowercased ToString of the language value. Many countries share a
                // language, so each key holds only the last country registered with it. GetLand
                // also searches this table and can return that country for the key text.
                mapping.Get(Art.Sprache)[sprache.ToString().ToLower()] = this;
                // The static countries all have Sprache2 Englisch, because none uses the
                // twelve-argument constructor. After initialization this table holds a single
                // entry: the last country declared.
                mapping.Get(Art.Sprache2)[sprache2.ToString().ToLower()] = this;
            }
        }
        #region LookupListen

        /// <summary>
        /// Eine Auflistung aller Länder.
        /// Die Liste wird erzeugt, indem alle Zeilen in der LookupMap verwendet werden.
        /// </summary>
        /// <returns></returns>
        public static List<Land> GetLaender()
        {
            // A new list on every call, so callers may add or remove items without touching the
            // tables. The Land objects inside are the shared instances.
            List<Land> result = new List<Land>();
            lock (mapping)
            {
                // The list follows the enumeration order of the German table and is not sorted. It
                // holds one Land per distinct lowercase German name, which equals the number of
                // declared fields only while no two countries share such a name.
                result.AddRange(mapping.Get(Art.Deutsch).Values);
            }

            return result;
        }

        /// <summary>
        /// Eine Auflistung aller Länder gemäß den angegebenen Kriterien
        /// </summary>
        /// <returns></returns>
        public static List<Land> GetLaender(LandKriterien kriterien)
        {
            // Each filtering case copies the matching values of the German table into a new list
            // under the lock, so the filters see the same set of countries as the unfiltered
            // GetLaender.
            switch (kriterien)
            {
                // The comparison is exact and case-sensitive, so only Kontinent "Europa" matches.
                // Countries with an empty Kontinent, such as AG or BB, appear in no continent
                // list.
                case LandKriterien.Europa:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.AddRange(mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Europa")));
                        }
                        return result;
                    }
                // Filters on the Eu flag alone, independent of Kontinent. Which countries match is
                // fixed by the true values passed in the declarations above.
                case LandKriterien.EU:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.AddRange(mapping.Get(Art.Deutsch).Values.Where(land => land.Eu));
                        }
                        return result;
                    }
                // Reads no table. The list always holds the static instances DE, AT and CH in that
                // order, even if a later construction replaced them in the tables.
                case LandKriterien.Dach:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.Add(DE);
                            result.Add(AT);
                            result.Add(CH);
                        }
                        return result;
                    }
                // Matches Kontinent "Nordamerika" exactly. In the data this includes, for example,
                // MX, GT, PA and GL.
                case LandKriterien.Nordamerika:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.AddRange(mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Nordamerika")));
                        }
                        return result;
                    }
                // The case is named Südamerika, but the data string is "Suedamerika" with "ue",
                // and the comparison needs that exact spelling.
                case LandKriterien.Südamerika:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.AddRange(mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Suedamerika")));
                        }
                        return result;
                    }
                // Matches Kontinent "Asien" exactly. Like every filter here, it uses the stored
                // string and not the Iso codes.
                case LandKriterien.Asien:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.AddRange(mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Asien")));
                        }
                        return result;
                    }
                // Matches Kontinent "Afrika" exactly. Countries with that continent but an empty
                // dialling code are included too, since only Kontinent is checked.
                case LandKriterien.Afrika:
                    {
                        List<Land> result = new List<Land>();
                        lock (mapping)
                        {
                            result.AddRange(mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Afrika")));
                        }
                        return result;
                    }
                // Any other LandKriterien value returns the full, unfiltered list. No case filters
                // on "Ozeanien" or "Antarktis", so countries with those continents show up only in
                // this unfiltered list.
                default:
                    return GetLaender();
            }
        }
        #endregion LookupListen

        #region Single
        /// <summary>
        /// Sucht nach einem Land dass mit dem Parameter übereinstimmt.
        /// Der Parmaeter kann jeder Wert von Iso2, Iso3, Franzoesisch, Englisch und Deutsch sein.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static Land GetLand(string text)
        {
            // A null text returns null without taking the lock.
            if (text != null)
            {
                // The keys were stored lowercased, so lowercasing the input makes the search
                // case-insensitive: "AUT", "aut" and "Aut" all find AT. Spaces are not trimmed,
                // and they count as part of a key.
                text = text.ToLower();
                lock (mapping)
                {
                    // Tables are tried in Art order (Iso3, Iso2, Deutsch, Englisch, Englisch2,
                    // Englisch3, Franzoesisch, Vorwahl, Sprache, Sprache2), and the first table
                    // containing the text decides. Example: "0049" is in no code or name table, so
                    // the loop reaches Vorwahl and returns DE.
                    foreach (Art art in Enum.GetValues(typeof(Art)))
                    {
                        Dictionary<string, Land> toSearch = mapping.Get(art);
                        // An empty text does not return null. GG and JE, for instance, register
                        // under the empty key in the Iso3 table, which is searched first, so an
                        // empty text resolves to the last such country.
                        if (toSearch.ContainsKey(text))
                        {
                            return toSearch[text];
                        }
                    }
                }
            }
            // Reached for null input or when no table contains the lowercased text.
            return null;
        }


        /// <summary>
        /// Verhält sich wie getListe, ist aber auf Iso2 (Ländercodes) beschränkt.
        /// Es ist schneller, als wenn getListe verwendet wird, ebenso wird kein Rüeckgabewert über
        /// nichtexistente Länder generiert.
        /// </summary>
        /// <param name="iso"></param>
        /// <returns></returns>
        public static Land GetLandFromIso(string iso)
        {
            // Unlike GetLand, a null iso throws NullReferenceException at ToLower. Only the Iso2
            // table is read, so three-letter codes, names and dialling codes are not matched here.
            Land result;
            lock (mapping)
            {
                // The inner lookup goes through the Get extension from Draderel.Utils rather than
                // the indexer, and runs under the same lock as all other table access.
                result = mapping.Get(Art.Iso2).Get(iso.ToLower());
            }
            return result;
        }
        #endregion Single

        /// <summary>
        /// Produces Iso2/Iso3((Deutsch/Englisch{/Englisch2{/Englisch3}})-)Kontinent. Each braced
        /// part appears only when HasContent reports content for that name.
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            // Iso2 and Iso3 are printed as stored, in the casing passed to the constructor, not as
            // the lowercased table keys.
            b.Append(Iso2);
            b.Append('/');
            b.Append(Iso3);
            b.Append('(');
            b.Append('(');
            b.Append(Deutsch);
            b.Append('/');
            b.Append(Englisch);
            // Englisch3 is checked only inside this branch, so it is never printed when Englisch2
            // lacks content, even if Englisch3 has a value.
            if (Englisch2.HasContent())
            {
                b.Append('/');
                b.Append(Englisch2);
                if (Englisch3.HasContent())
                {
                    b.Append('/');
                    b.Append(Englisch3);
                }
            }
            // The closing characters come in the order ')' '-' ')', so a country whose Kontinent
            // is "Europa" yields text ending in ")-)Europa".
            b.Append(')');
            b.Append('-');
            b.Append(')');
            // An empty Kontinent, as on many island territories, leaves the text ending in ")-)".
            b.Append(Kontinent);
            return b.ToString();
        }
    }
}
