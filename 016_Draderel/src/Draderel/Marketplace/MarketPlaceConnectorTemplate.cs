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
    /// Per-item starting point for a new connector: every method handles one object and reports
    /// through onSuccess or onError. All bodies are empty, so neither callback is ever called.
    /// </summary>
    public class MarketPlaceConnectorTemplate : MarketplaceConnector
    {
        /// <summary>
        /// Feature flags are published to callers through SupportedFeatures; keep them in line with
        /// what the connector actually implements.
        /// </summary>
        public MarketPlaceConnectorTemplate(UShop shop)
            : base(shop, "MarketPlaceConnectorTemplate", Features.Deletion | Features.Neuheit | Features.Steuer)
        {
        }

        /// <summary>
        /// An empty list means this marketplace requires no base fields.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        /// <summary>
        /// Empty list: no article fields are required before syncing.
        /// </summary>
        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        /// <summary>
        /// Empty list: categories need no fields for this marketplace.
        /// </summary>
        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }

        #region Artikel API

        /// <summary>
        /// An implementation should report once, either onSuccess with a string, presumably the
        /// marketplace's own id, or onError with the item errors.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Same callback contract as AddArtikel, for updating an article already listed.
        /// </summary>
        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Same callback contract; only matters while Deletion is among the claimed features.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        #region Crosssellings

        /// <summary>
        /// Fügt dem Artikel ein Cross-Schnittarticle hinzu.
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public override void AddCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {

        }

        /// <summary>
        /// Löscht das Cross-Schnittarticle vom übergeordneten Artikel.
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public override void DeleteCrossselling(Artikel artikel, CrossSelling crossArtikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {

        }

        #endregion

        #region Attribute

        /// <summary>
        /// Fügt an einem Artikel ein Attribut hinzu
        /// </summary>
        /// <param name="artikel">Der Artikel an den das Attribut gehängt wird</param>
        /// <param name="artikelAttribut">das  Attribut, das zum Artikel hinzugefügt werden soll</param>
        public override void AddArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Hängt ein bestehendes Attribut an einen Artikel
        /// </summary>
        /// <param name="artikel">Der Artikel an den das Attribut gehängt wird</param>
        /// <param name="artikelAttribut">das  Attribut, das zum Artikel hinzugefügt werden soll</param>
        public override void SetArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }


        /// <summary>
        /// Entfernt ein Attribut von einem Artikel.
        /// </summary>
        /// <param name="artikel">Der Artikel vom welchem das Attribut entfernt wird</param>
        /// <param name="artikelAttribut">das  Attribut, das vom Artikel entfernt werden soll</param>
        public override void DeleteArtikelAttribut(Artikel artikel, ArtikelAttribut artikelAttribut, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }
        #endregion

        #region Bilder

        /// <summary>
        /// Handles a single image of one article per call, unlike the batch template, which takes
        /// all of them at once.
        /// </summary>
        public override void AddArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Empty body: image changes are neither sent nor confirmed.
        /// </summary>
        public override void SetArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Empty body: callers waiting on a callback get none.
        /// </summary>
        public override void DeleteArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        #endregion



        #region VaKo

        /// <summary>
        /// Erstellt verschiedene Variationen des Artikels (Grösse / Farbe / Material ...)
        /// </summary>
        /// <param name="artikel">Das Parent Artikel für die Varianten angelegt werden sollen</param>
        /// <param name="vako">der anzulegende Varianten Artikel</param>
        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Ändert verschiedene Variationen des Artikels (Grösse / Farbe / Material ...)
        /// </summary>
        /// <param name="artikel">Das Parent Artikel der Varianten</param>
        /// <param name="vakoArtikel">der zu ändernde Varianten Artikel</param>
        public override void SetVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Löscht einen bestehende Variation des Artikels (Grösse / Farbe / Material ...)
        /// </summary>
        /// <param name="artikel">Das Parent Artikel der Varianten</param>
        /// <param name="vakoArtikel">der zu löschende Varianten Artikel</param>
        public override void DeleteVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }


        /// <summary>
        /// A variant image is addressed by both the parent article and the variant.
        /// </summary>
        public override void AddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Same scope as AddVakoBild; the body does nothing.
        /// </summary>
        public override void SetVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Empty body: deletions of variant images are dropped silently.
        /// </summary>
        public override void DeleteVakoBild(Artikel artikel, VakoArtikel vakoArtikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {

        }
        #endregion



        #endregion

        #region Produktkategorie API

        /// <summary>
        /// Erstellt eine neue Produktkategorie
        /// </summary>
        /// <param name="kategorie"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public override void AddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Ändert eine Produktkategorie
        /// </summary>
        /// <param name="kategorie"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public override void SetKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Löscht eine Produktkategorie
        /// </summary>
        /// <param name="kategorie"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public override void DeleteKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Categories are handed out one by one through onKategorie; here it is never invoked, and
        /// reverse is ignored.
        /// </summary>
        public override void GetKategorie(Action<Kategorie> onKategorie, bool reverse)
        {
        }

        /// <summary>
        /// Ermöglicht es einen Artikel einer bestimmten Kategorie zuzuordnen
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="kategorie"></param>
        public override void AddKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// Entfernt die Zuordnung eines Artikels zu einer Kategorie
        /// </summary>
        /// <param name="artikel"></param>
        /// <param name="kategorie"></param>
        public override void DeleteKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }
        #endregion

        #region Bestellungen API

        /// <summary>
        /// 	Liefert die Bestellungen
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            // Returns a new empty list on each read, so no orders are ever imported.
            get
            {
                return new List<Bestellung>();
            }
        }

        /// <summary>
        /// On success hands back a VersandInfo instead of a string, unlike the other callbacks
        /// here.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
        }

        /// <summary>
        /// days limits how far back cancellations are read; ignored here, and the result is always
        /// empty.
        /// </summary>
        public override List<Storno> GetStorno(int days)
        {
            return new List<Storno>();
        }

        /// <summary>
        /// Cancellations are sent one at a time, while the batch template sends them as a list.
        /// </summary>
        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {

        }

        /// <summary>
        /// Empty, unlike the batch template's "1" to "5"; callers get no shipping classes to choose
        /// from.
        /// </summary>
        public override List<string> VersandKlassen
        {
            get { return new List<string>(); }
        }

        #endregion
    }
}
