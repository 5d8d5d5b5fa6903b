using CsvHelper.Configuration;

namespace Draderel.Marketplace.Idealo.Models
{
    /// <summary>
    /// Reads a feed row back by the column names of IdealoArtikel.LiquidHeader, each column into the property its
    /// LiquidPattern placeholder writes from. The custom attribute columns are not read back.
    /// </summary>
    public sealed class IdealoArtikelCsvMap : ClassMap<IdealoArtikel>
    {
        /// <summary>
        /// Columns are matched by header name, so their order in the file does not matter. Renaming
        /// a feed column requires the same name change here.
        /// </summary>
        public IdealoArtikelCsvMap()
        {
            Map(m => m.Sku).Name("sku");
            Map(m => m.Ean).Name("ean");
            Map(m => m.Han).Name("han");
            Map(m => m.Hersteller).Name("hersteller");
            Map(m => m.Produktname).Name("produktname");
            Map(m => m.Preis).Name("preis");
            Map(m => m.Spezialpreis).Name("spezialpreis");
            Map(m => m.Lieferzeit).Name("lieferzeit");
            Map(m => m.Produktgruppe).Name("produktgruppe");
            Map(m => m.Produktbeschreibung).Name("produktbeschreibung");
            Map(m => m.ProduktUrl).Name("produkt_url");
            Map(m => m.BildUrl).Name("bild_url");
            Map(m => m.Farbe).Name("farbe");
            // Property names keep umlauts while column names spell them out (ä→ae, ö→oe, ü→ue,
            // ß→ss). For example, Größe reads "groesse" and Gebindestückzahl reads
            // "gebindestueckzahl".
            Map(m => m.Größe).Name("groesse");
            Map(m => m.Versandkosten).Name("versandkosten");
            Map(m => m.Vorkasse).Name("vorkasse");
            Map(m => m.Nachnahme).Name("nachnahme");
            Map(m => m.Kreditkarte).Name("kreditkarte");
            Map(m => m.PayPal).Name("paypal");
            Map(m => m.Rechnung).Name("rechnung");
            Map(m => m.Sofortüberweisung).Name("sofortueberweisung");
            Map(m => m.AmazonPay).Name("amazon_pay");
            Map(m => m.GooglePay).Name("google_pay");
            Map(m => m.Skrill).Name("skrill");
            Map(m => m.Giropay).Name("giropay");
            Map(m => m.Bankeinzug).Name("bankeinzug");
            Map(m => m.Versandkommentar).Name("versandkommentar");
            Map(m => m.Grundpreis).Name("grundpreis");
            Map(m => m.Gutschein).Name("gutschein");
            Map(m => m.Energieeffizienzklasse).Name("energieeffizienzklasse");
            Map(m => m.Gebindestückzahl).Name("gebindestueckzahl");
            Map(m => m.Pfandwert).Name("pfandwert");
            Map(m => m.DirektkaufFreigabe).Name("direktkauf_freigabe");
            Map(m => m.DirektkaufVersandart).Name("direktkauf_versandart");
            Map(m => m.DirektkaufFreigegebeneStückzahl).Name("direktkauf_freigegebene_stueckzahl");
            Map(m => m.DirektkaufLieferkostenBisZumAufstellort).Name("direktkauf_lieferkosten_bis_zum_aufstellort");
            Map(m => m.DirektkaufKostenAltgerätemitnahme).Name("direktkauf_kosten_altgeraetemitnahme");
            Map(m => m.DirektkaufRepricing).Name("direktkauf_repricing");
            Map(m => m.Pzn).Name("pzn");
            Map(m => m.DioptrienSphäre).Name("dioptrien_sphaere");
            Map(m => m.Basiskurve).Name("basiskurve");
            Map(m => m.Durchmesser).Name("durchmesser");
            Map(m => m.Zylinder).Name("zylinder");
            Map(m => m.Achse).Name("achse");
            Map(m => m.Addition).Name("addition");
            Map(m => m.KraftstoffeffizienzKEK).Name("kraftstoffeffizienz_kek");
            Map(m => m.NasshaftungNHK).Name("nasshaftung_nhk");
            Map(m => m.ExternesRollgeräuschRG).Name("externes_rollgeraeusch_rg");
            Map(m => m.RollgeräuschklasseRGK).Name("rollgeraeuschklasse_rgk");
            // The only column named in English. Its text is read as it stands into Condition.
            Map(m => m.Condition).Name("condition");
        }
    }
}
