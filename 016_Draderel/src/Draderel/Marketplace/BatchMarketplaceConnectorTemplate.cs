using System;
using System.Collections.Generic;
using System.Web;
using Draderel.Common;
using Draderel.Common.Interface;
using Draderel.Common.Enums;
using Draderel.Common.Database.Unicorn;
using Exceptions = Draderel.Common.Exceptions;

namespace Draderel.Marketplace
{
    /// <summary>
    /// Batch starting point for a new connector: each sync method gets a whole list of tasks for
    /// one call instead of one item with success and error callbacks. Every body is empty, so
    /// nothing is sent and no task is marked done.
    /// </summary>
    public class BatchMarketplaceConnectorTemplate : BatchMarketplaceConnector
    {
        /// <summary>
        /// The name string and the feature flags go to the base class; a real connector must only
        /// claim Deletion, Neuheit or Steuer once it actually handles them, because callers check
        /// these flags through MarketplaceConnectors.Supports.
        /// </summary>
        public BatchMarketplaceConnectorTemplate(UShop shop)
            : base(shop, "BatchMarketplaceConnectorTemplate", Features.Deletion | Features.Neuheit | Features.Steuer)
        {
        }

        /// <summary>
        /// An empty list here means no base fields are required by this marketplace.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        /// <summary>
        /// Empty list: no article fields are demanded before an article is synced.
        /// </summary>
        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        /// <summary>
        /// Empty list: categories carry no required fields for this marketplace.
        /// </summary>
        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }

        #region Artikel API

        /// <summary>
        /// Receives every article to be created in one call; the marketplace can take the whole
        /// list in one request.
        /// </summary>
        public override void AddArtikel(List<ResultTask<Artikel>> artikelList)
        {
        }

        /// <summary>
        /// Same batching as AddArtikel, for changes to articles already on the marketplace.
        /// </summary>
        public override void SetArtikel(List<ResultTask<Artikel>> artikelList)
        {
        }

        /// <summary>
        /// Receives all articles to remove in one call; only relevant while Deletion stays among
        /// the claimed features.
        /// </summary>
        public override void DeleteArtikel(List<ResultTask<Artikel>> artikelList)
        {
        }

        #region Crosssellings

        /// <summary>
        /// Fügt dem Artikel ein Cross-Schnittarticle hinzu.
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="artikelList"></param>
        public override void AddCrossselling(Artikel artikel, List<ResultTask<Artikel>> artikelList)
        {

        }

        /// <summary>
        /// Löscht das Cross-Schnittarticle vom übergeordneten Artikel.
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="artikelList"></param>
        public override void DeleteCrossselling(Artikel artikel, List<ResultTask<Artikel>> artikelList)
        {

        }

        #endregion

        #region Attribute

        /// <summary>
        /// Fügt an einem Artikel ein Attribut hinzu
        /// </summary>
        /// <param name="artikel">Der Artikel an den das Attribut gehängt wird</param>
        /// <param name="attributList">die Attribute, die zum Artikel hinzugefügt werden sollen</param>
        public override void AddArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList)
        {
        }

        /// <summary>
        /// Hängt ein bestehendes Attribut an einen Artikel
        /// </summary>
        /// <param name="artikel">Der Artikel an den das Attribut gehängt wird</param>
        /// <param name="attributList">das  Attribut, das zum Artikel hinzugefügt werden soll</param>
        public override void SetArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList)
        {
        }


        /// <summary>
        /// Entfernt ein Attribut von einem Artikel.
        /// </summary>
        /// <param name="artikel">Der Artikel vom welchem das Attribut entfernt wird</param>
        /// <param name="attributList">die Attribute, die vom Artikel entfernt werden sollen</param>
        public override void DeleteArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList)
        {
        }
        #endregion

        #region Bilder

        /// <summary>
        /// Images arrive grouped per parent article, so one call covers all images of that article.
        /// </summary>
        public override void AddArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBildList)
        {
        }

        public override void SetArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBildList)
        {
        }

        public override void DeleteArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBildList)
        {
        }

        #endregion



        #region VaKo

        /// <summary>
        /// Erstellt verschiedene Variationen des Artikels (Grösse / Farbe / Material ...)
        /// </summary>
        /// <param name="artikel">Das Parent Artikel für die Varianten angelegt werden sollen</param>
        /// <param name="vakoArtikelList"></param>
        public override void AddVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {
        }

        /// <summary>
        /// Ändert verschiedene Variationen des Artikels (Grösse / Farbe / Material ...)
        /// </summary>
        /// <param name="artikel">Das Parent Artikel der Varianten</param>
        /// <param name="vakoArtikelList"></param>
        public override void SetVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {
        }

        /// <summary>
        /// Löscht einen bestehende Variation des Artikels (Grösse / Farbe / Material ...)
        /// </summary>
        /// <param name="artikel">Das Parent Artikel der Varianten</param>
        /// <param name="vakoArtikelList">die zu löschenden Varianten Artikel</param>
        public override void DeleteVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {
        }


        /// <summary>
        /// Variant images are scoped to both the parent article and the single variant.
        /// </summary>
        public override void AddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBildList)
        {
        }

        public override void SetVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBildList)
        {
        }

        /// <summary>
        /// Left empty, so removing a variant image has no effect on the marketplace.
        /// </summary>
        public override void DeleteVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBildList)
        {

        }
        #endregion



        #endregion

        #region Produktkategorie API

        /// <summary>
        /// Erstellt eine neue Produktkategorie
        /// </summary>
        /// <param name="kategorieList"></param>
        public override void AddKategorie(List<ResultTask<Kategorie>> kategorieList)
        {
        }

        /// <summary>
        /// Ändert eine Produktkategorie
        /// </summary>
        /// <param name="kategorieList"></param>
        public override void SetKategorie(List<ResultTask<Kategorie>> kategorieList)
        {
        }

        /// <summary>
        /// Löscht eine Produktkategorie
        /// </summary>
        /// <param name="kategorieList"></param>
        public override void DeleteKategorie(List<ResultTask<Kategorie>> kategorieList)
        {
        }

        /// <summary>
        /// Streams categories through the callback instead of returning a list; with an empty body
        /// the callback is never invoked, and reverse is ignored.
        /// </summary>
        public override void GetKategorie(Action<Kategorie> onKategorie, bool reverse)
        {
        }

        /// <summary>
        /// Ermöglicht es einen Artikel einer bestimmten Kategorie zuzuordnen
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="kategorieList"></param>
        public override void AddKategorieLink(Artikel artikel, List<ResultTask<Kategorie>> kategorieList)
        {
        }

        /// <summary>
        /// Entfernt die Zuordnung eines Artikels zu einer Kategorie
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="kategorieList"></param>
        public override void DeleteKategorieLink(Artikel artikel, List<ResultTask<Kategorie>> kategorieList)
        {
        }

        #endregion

        #region Bestellungen API
        /// <summary>
        /// A fresh empty list on every read, so no orders are ever imported from this template.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                return new List<Bestellung>();
            }
        }

        /// <summary>
        /// Each task pairs the shipping input with a VersandInfo result and a list of item errors,
        /// unlike the other task lists that carry one type.
        /// </summary>
        public override void SetVersendet(List<ResultTask<BestellVersandInfo, VersandInfo, List<Exceptions.ItemError>>> infos)
        {
        }

        public override void SetBezahlt(List<ResultTask<BestellungsInfo>> infos)
        {
        }

        public override void SetStorno(List<ResultTask<Storno>> infos)
        {
        }

        /// <summary>
        /// days bounds how far back cancellations are fetched; the template ignores it and reports
        /// none.
        /// </summary>
        public override List<Storno> GetStorno(int days)
        {
            return new List<Storno>();
        }

        /// <summary>
        /// Fixed shipping classes "1" to "5", built anew on each read; replace them with the values
        /// the marketplace accepts.
        /// </summary>
        public override List<string> VersandKlassen
        {
            get { return new List<string>() { "1", "2", "3", "4", "5" }; }
        }

        #endregion

    }
}
