using System;
using System.Collections.Generic;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;

namespace Draderel.Common.Interface
{
    /// <summary>
    /// Contract that each marketplace plugin implements. Batch methods take a list of ResultTask
    /// entries, so a result can be recorded per item.
    /// </summary>
    public interface IPlugin
    {
        String Author { get; }
        String Version { get; }
        String Name { get; }

        /// <summary>
        /// Access is passed in through SetAccess and read back through GetAccessFlags.
        /// </summary>
        void SetAccess(Access access);
        Access GetAccessFlags();

        bool CheckLicence();

        /// <summary>
        /// The host checks this list before calling feature-specific methods. Keep it consistent
        /// with the methods the plugin supports.
        /// </summary>
        List<Features> SupportedFeatures { get; }

        void AddArtikel(List<ResultTask<Artikel>> artikelList);                                   // zum Anlegen von Artikel
        void SetArtikel(List<ResultTask<Artikel>> artikelList);                                   // zum Setzen von Artikel
        void DeleteArtikel(List<ResultTask<Artikel>> artikelList);                                // zum Löschen von Artikel

        /// <summary>
        /// Crossselling and attribute calls take the parent article together with the list of
        /// items.
        /// </summary>
        void AddCrossselling(Artikel artikel, List<ResultTask<Artikel>> artikelList);            // zum Anlegen von Crosssellings
        void DeleteCrossselling(Artikel artikel, List<ResultTask<Artikel>> artikelList);         // zum Löschen von Crosssellings

        void AddArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList);     // zum Anlegen von Artikelattributen
        void SetArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList);     // zum Setzen von Artikelattributen
        void DeleteArtikelAttribut(Artikel artikel, List<ResultTask<ArtikelAttribut>> attributList);  // zum Löschen von Artikelattributen

        void AddArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBilder);        // zum Anlegen von Artikelbildern
        void SetArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBilder);        // zum Setzen von Artikelbildern
        void DeleteArtikelBild(Artikel artikel, List<ResultTask<ArtikelBild>> artikelBilder);     // zum Löschen von Artikelbildern

        void AddVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList);             // zum Anlegen von Vakos
        void SetVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList);             // zum Setzen von Vakos
        void DeleteVako(Artikel artikel, List<ResultTask<VakoArtikel>> vakoArtikelList);          // zum Löschen von Vakos

        /// <summary>
        /// Variant image calls take both the parent article and the variant.
        /// </summary>
        void AddVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBilder);    // zum Anlegen von Artikelbildern
        void SetVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBilder);    // zum Setzen von Artikelbildern
        void DeleteVakoBild(Artikel artikel, VakoArtikel vakoArtikel, List<ResultTask<ArtikelBild>> artikelBilder); // zum Löschen von Artikelbildern

        void AddKategorie(List<ResultTask<Kategorie>> kategorien);                                // zum hinzufügen von Extra-Kategorien (z. B. auf der jeweiligen Plattform)
        void SetKategorie(List<ResultTask<Kategorie>> kategorien);                                // zum Bearbeiten von Extra-Kategorien (z. B. auf der jeweiligen Plattform)
        void DeleteKategorie(List<ResultTask<Kategorie>> kategorien);                             // zum löschen von Extra-Kategorie (z. B. auf der jeweiligen Plattform)

        List<Kategorie> GetKategorie();                                                           // zum holen der Kategorien-Liste
        void AddKategorieLink(Artikel artikel, List<ResultTask<Kategorie>> kategorien);           // zum Anlegen von Kategorie-Links
        void DeleteKategorieLink(Artikel artikel, List<ResultTask<Kategorie>> kategorien);        // zum Löschen von Kategorie-Links

        /// <summary>
        /// addDays is a DateTime that bounds the order search, together with the state filter.
        /// </summary>
        List<Bestellung> GetBestellungen(Bestellstate bestellstate, DateTime addDays);
        /// <summary>
        /// Each entry carries the shipment info together with a list of per-item errors.
        /// </summary>
        void SetVersendet(List<ResultTask<BestellVersandInfo, VersandInfo, List<ItemError>>> info);                // Setzt Bestellung als Versendet, siehe Storno
        void SetBezahlt(List<ResultTask<BestellungsInfo>> infos);                                 // Setzt Bestellung als Bezahlt, siehe Storno

        void SetStorno(List<ResultTask<Storno>> infos);                                           // Setzt Bestellung als Storniert
        /// <summary>
        /// days limits how far back cancellations are fetched.
        /// </summary>
        List<Storno> GetStorno(int days);

        List<String> GetVersandklassen();                                                         // Liefert alle verfügbaren Versandklassen
    }
}
