/*
 * Flat read model of one article with its manufacturer, stock and count columns, mapped from
 * fCreateMinimumArtikel, whose field names carry the prefixes artikel_, hersteller_, eigenschaft_
 * and artikelbild_. Each property reads or writes one slot of the base indexed store. Value types
 * go through GetValue, strings through a direct cast, and the two flags through the base
 * string-bool encoding. The Columns enum, the property indexes and RegisterColumns must stay
 * aligned.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VMinimumArtikel : WawiTable
    {
        public enum Columns
        {
            Artikel = 0,
            Artikelnummer = 1,
            Name = 2,
            Taric = 3,
            Herkunftsland = 4,
            ArtikelGewicht = 5,
            StockPolicy = 6,
            Ean = 7,
            Isbn = 8,
            Mpn = 9,
            Lieferstatus = 10,
            MwSt = 11,
            Preis = 12,
            EkNetto = 13,
            HerstellerId = 14,
            HerstellerName = 15,
            HerstellerBeschreibung = 16,
            HerstellerHomepage = 17,
            Lager = 18,
            Eigenschaften = 19,
            ArtikelBilder = 20,
            HatDropshippingLieferant = 21
        }

        /// <summary>
        /// The constructor is protected, so only derived types can create instances, and the type
        /// can't satisfy a new() constraint on its own.
        /// </summary>
        protected VMinimumArtikel() : base(typeof(Columns)) { }

        public override string TableName
        {
            // The source name is used as given, without the draderel_ prefix that the other views
            // here carry.
            get { return "fCreateMinimumArtikel"; }
        }



        /// <summary>
        /// WawiId
        /// </summary>
        public long Artikel
        {
            // Value-type columns go through GetValue rather than the direct cast that the string
            // properties use.
            get { return GetValue<long>(Columns.Artikel); }
            // Setters store the value into the slot as given; nothing is validated or converted.
            set { base[(int)Columns.Artikel] = value; }
        }

        /// <summary>
        /// Artikelnummer
        /// </summary>
        public String Artikelnummer
        {
            // A direct string cast returns null as null, and throws InvalidCastException on any
            // value that isn't a string.
            get { return (String)base[(int)Columns.Artikelnummer]; }
            set { base[(int)Columns.Artikelnummer] = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public String Name
        {
            get { return (String)base[(int)Columns.Name]; }
            set { base[(int)Columns.Name] = value; }
        }

        /// <summary>
        /// Taric
        /// </summary>
        public String Taric
        {
            get { return (String)base[(int)Columns.Taric]; }
            set { base[(int)Columns.Taric] = value; }
        }
        /// <summary>
        /// Herkunftsland
        /// </summary>
        public String Herkunftsland
        {
            get { return (String)base[(int)Columns.Herkunftsland]; }
            // The origin country is kept as raw text; no code mapping happens here.
            set { base[(int)Columns.Herkunftsland] = value; }
        }

        /// <summary>
        /// ArtikelGewicht
        /// </summary>
        public long ArtikelGewicht
        {
            // Weight is typed long here, unlike the decimal price and stock columns.
            get { return GetValue<long>(Columns.ArtikelGewicht); }
            set { base[(int)Columns.ArtikelGewicht] = value; }
        }

        /// <summary>
        /// StockPolicy
        /// </summary>
        public bool StockPolicy
        {
            // Maps to artikel_StockPolicyWawi, a string-encoded flag that DecodeStringBool turns
            // into a bool. Writes go through EncodeStringBool, so the stored value keeps that
            // encoding.
            get { return DecodeStringBool((int)Columns.StockPolicy); }
            set { EncodeStringBool((int)Columns.StockPolicy, value); }
        }

        /// <summary>
        /// Ean
        /// </summary>
        public String Ean
        {
            // Ean, Isbn and Mpn are independent string columns; nothing here checks or normalises
            // their format.
            get { return (String)base[(int)Columns.Ean]; }
            set { base[(int)Columns.Ean] = value; }
        }

        /// <summary>
        /// Isbn
        /// </summary>
        public String Isbn
        {
            get { return (String)base[(int)Columns.Isbn]; }
            set { base[(int)Columns.Isbn] = value; }
        }

        /// <summary>
        /// Mpn
        /// </summary>
        public String Mpn
        {
            get { return (String)base[(int)Columns.Mpn]; }
            set { base[(int)Columns.Mpn] = value; }
        }

        /// <summary>
        /// Lieferstatus
        /// </summary>
        public String Lieferstatus
        {
            // Lieferstatus is kept as raw text and is not decoded into a typed value.
            get { return (String)base[(int)Columns.Lieferstatus]; }
            set { base[(int)Columns.Lieferstatus] = value; }
        }

        /// <summary>
        /// MwSt
        /// </summary>
        public decimal MwSt
        {
            // MwSt, Preis and EkNetto are all read as decimal.
            get { return GetValue<decimal>(Columns.MwSt); }
            set { base[(int)Columns.MwSt] = value; }
        }

        /// <summary>
        /// Preis
        /// </summary>
        public decimal Preis
        {
            get { return GetValue<decimal>(Columns.Preis); }
            // Preis and EkNetto are separate columns; nothing here derives one from the other or
            // applies MwSt.
            set { base[(int)Columns.Preis] = value; }
        }

        /// <summary>
        /// EkNetto
        /// </summary>
        public decimal EkNetto
        {
            get { return GetValue<decimal>(Columns.EkNetto); }
            // EkNetto maps to artikel_EKNetto, whose casing differs from the property name.
            set { base[(int)Columns.EkNetto] = value; }
        }

        /// <summary>
        /// HerstellerId
        /// </summary>
        public long HerstellerId
        {
            // Manufacturer key from hersteller_WawiId, alongside the manufacturer's name,
            // description and homepage text columns.
            get { return GetValue<long>(Columns.HerstellerId); }
            set { base[(int)Columns.HerstellerId] = value; }
        }

        /// <summary>
        /// HerstellerName
        /// </summary>
        public String HerstellerName
        {
            // The manufacturer fields are plain strings on the same row, so every article row
            // repeats its manufacturer's data.
            get { return (String)base[(int)Columns.HerstellerName]; }
            set { base[(int)Columns.HerstellerName] = value; }
        }

        /// <summary>
        /// HerstellerBeschreibung
        /// </summary>
        public String HerstellerBeschreibung
        {
            get { return (String)base[(int)Columns.HerstellerBeschreibung]; }
            set { base[(int)Columns.HerstellerBeschreibung] = value; }
        }

        /// <summary>
        /// HerstellerHomepage
        /// </summary>
        public String HerstellerHomepage
        {
            get { return (String)base[(int)Columns.HerstellerHomepage]; }
            set { base[(int)Columns.HerstellerHomepage] = value; }
        }

        /// <summary>
        /// Lager
        /// </summary>
        public decimal Lager
        {
            // Stock is read as decimal from artikel_lager, which is written in lower case, unlike
            // the other artikel_ fields.
            get { return GetValue<decimal>(Columns.Lager); }
            set { base[(int)Columns.Lager] = value; }
        }

        /// <summary>
        /// Eigenschaften
        /// </summary>
        public long Eigenschaften
        {
            // Holds the eigenschaft_Anzahl value as a long number, not the properties themselves.
            get { return GetValue<long>(Columns.Eigenschaften); }
            set { base[(int)Columns.Eigenschaften] = value; }
        }

        /// <summary>
        /// ArtikelBilder
        /// </summary>
        public long ArtikelBilder
        {
            // Likewise a number, from artikelbild_Anzahl, rather than image data.
            get { return GetValue<long>(Columns.ArtikelBilder); }
            set { base[(int)Columns.ArtikelBilder] = value; }
        }

        /// <summary>
        /// HatDropshippingLieferant
        /// </summary>
        public bool HatDropshippingLieferant
        {
            // Uses the same string-bool encoding as StockPolicy, on
            // artikel_HatDropshippingLieferant.
            get { return DecodeStringBool((int)Columns.HatDropshippingLieferant); }
            set { EncodeStringBool((int)Columns.HatDropshippingLieferant, value); }
        }

        protected override void RegisterColumns()
        {
            // The index order follows the enum from 0 to 21; registering a name under another
            // index would make its property read the wrong field.
            RegisterColumn((int)Columns.Artikel, "artikel_WawiId");
            RegisterColumn((int)Columns.Artikelnummer, "artikel_Artikelnummer");
            RegisterColumn((int)Columns.Name, "artikel_Name");
            RegisterColumn((int)Columns.Taric, "artikel_Taric");
            RegisterColumn((int)Columns.Herkunftsland, "artikel_Herkunftsland");
            RegisterColumn((int)Columns.ArtikelGewicht, "artikel_ArtikelGewicht");
            RegisterColumn((int)Columns.StockPolicy, "artikel_StockPolicyWawi");
            RegisterColumn((int)Columns.Ean, "artikel_Ean");
            RegisterColumn((int)Columns.Isbn, "artikel_Isbn");
            RegisterColumn((int)Columns.Mpn, "artikel_Mpn");
            RegisterColumn((int)Columns.Lieferstatus, "artikel_Lieferstatus");
            RegisterColumn((int)Columns.MwSt, "artikel_MwSt");
            RegisterColumn((int)Columns.Preis, "artikel_Preis");
            RegisterColumn((int)Columns.EkNetto, "artikel_EKNetto");
            RegisterColumn((int)Columns.HerstellerId, "hersteller_WawiId");
            RegisterColumn((int)Columns.HerstellerName, "hersteller_Name");
            RegisterColumn((int)Columns.HerstellerBeschreibung, "hersteller_Beschreibung");
            RegisterColumn((int)Columns.HerstellerHomepage, "hersteller_Homepage");
            RegisterColumn((int)Columns.Lager, "artikel_lager");
            RegisterColumn((int)Columns.Eigenschaften, "eigenschaft_Anzahl");
            RegisterColumn((int)Columns.ArtikelBilder, "artikelbild_Anzahl");
            RegisterColumn((int)Columns.HatDropshippingLieferant, "artikel_HatDropshippingLieferant");
        }
    }
}
