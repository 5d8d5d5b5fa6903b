using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Repräsentation der Tabelle tArtikelSprache der JTL-Wawi
    /// </summary>
    [Serializable]
    public class TArtikelSprache : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order is the column index order used by RegisterColumns.
            /// </summary>
            Artikel,
            Sprache,
            Name,
            Beschreibung,
            KurzBeschreibung,
            Seo,
            Plattform
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TArtikelSprache-Klasse
        /// </summary>
        public TArtikelSprache()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "tArtikelSprache";

        /// <summary>
        /// bestimmt, ob die Tabelle als Spalten ein ID Feld hat
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// Die ID des Artikel
        /// </summary>
        public int Artikel
        {
            // kArtikel is read as int, while Artikel.WawiId is used in queries as the filter
            // value.
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        /// <summary>
        /// Die ID der Sprache
        /// </summary>
        public int Sprache
        {
            get => GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }

        /// <summary>
        /// Bezeichnung des Artikel
        /// </summary>
        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        /// <summary>
        /// Artikelbeschreibung
        /// </summary>
        public string Beschreibung
        {
            get => (string)this[(int)Columns.Beschreibung];
            set => this[(int)Columns.Beschreibung] = value;
        }

        /// <summary>
        /// Kurzbeschreibung des Artikel
        /// </summary>
        public string KurzBeschreibung
        {
            get => (string)this[(int)Columns.KurzBeschreibung];
            set => this[(int)Columns.KurzBeschreibung] = value;
        }

        /// <summary>
        /// SEO Wort um eine schöne URL zu bekommen
        /// </summary>
        public string Seo
        {
            get => (string)this[(int)Columns.Seo];
            set => this[(int)Columns.Seo] = value;
        }

        /// <summary>
        /// ID der Plattform
        /// </summary>
        public int Plattform
        {
            // kPlattform is mapped but not used as a filter in UpdateBeschreibung, so any
            // platform's row can be picked.
            get => GetValue<int>((int)Columns.Plattform);
            set => this[(int)Columns.Plattform] = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // The table has no ID column; rows are found by kArtikel and kSprache.
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.KurzBeschreibung, "cKurzBeschreibung");
            RegisterColumn((int)Columns.Seo, "cSeo");
            RegisterColumn((int)Columns.Plattform, "kPlattform");
        }

        #endregion

        #region static methods

        /// <summary>
        /// Aktualisiert die Beschreibung anhand der tArtikelSprache Tabelle und überschreibt Artikel.Beschreibung
        /// Die Option ArtikelSprache ist dafür verantwortlich, dass die korrekten Übersetzungen verwendet werden
        /// </summary>
        /// <param name="wawi">Datenbankverbindung</param>
        /// <param name="artikel">Artikel bei dem man Beschreibungen haben möchte</param>
        /// <param name="supportedLanguages">Liste mit unterstützten Sprachen des Marktplatzes (min Standardsprache)</param>
        public static void UpdateBeschreibung(DatabaseConnector wawi, Artikel artikel, List<Sprache> supportedLanguages)
        {
            // The three dictionaries are created on demand, so the lookups below never see null.
            if (artikel.Beschreibungen == null)
                artikel.Beschreibungen = new Dictionary<Sprache, string>();
            if (artikel.KurzBeschreibungen == null)
                artikel.KurzBeschreibungen = new Dictionary<Sprache, string>();
            if (artikel.Bezeichnungen == null)
                artikel.Bezeichnungen = new Dictionary<Sprache, string>();

            // Languages that cannot be resolved through TSpracheUsed are skipped without any
            // entry.
            foreach (var sprache in supportedLanguages)
            {
                var articleLanguage = TSpracheUsed.GetSpracheByIso(wawi, sprache);

                if (articleLanguage == null)
                    continue;

                // For the default language, missing texts are filled from the article's own
                // fields, with no database query. The title is not filled in this branch.
                if (articleLanguage.Standard)
                {
                    // An existing non-empty text is never overwritten; only missing or empty
                    // entries are filled.
                    if (artikel.Beschreibungen.TryGetValue(articleLanguage, out var text) == false ||
                        text.IsNullOrEmpty())
                        artikel.Beschreibungen[articleLanguage] = artikel.Beschreibung;

                    if (artikel.KurzBeschreibungen.TryGetValue(articleLanguage, out text) == false ||
                        text.IsNullOrEmpty())
                        artikel.KurzBeschreibungen[articleLanguage] = artikel.KurzBeschreibung;
                }
                else
                {
                    // For every other language, the database is queried only if at least one of
                    // the three texts is missing or empty.
                    var needDescription = artikel.Beschreibungen.TryGetValue(articleLanguage, out var text) == false ||
                                     text.IsNullOrEmpty();

                    var needShortDescription =
                        artikel.KurzBeschreibungen.TryGetValue(articleLanguage, out text) == false ||
                        text.IsNullOrEmpty();

                    var needTitle = artikel.Bezeichnungen.TryGetValue(articleLanguage, out text) == false ||
                                     text.IsNullOrEmpty();

                    // Skipping here saves one query per language when all texts are already
                    // present.
                    if (needDescription == false && needShortDescription == false && needTitle == false)
                        continue;
                    
                    //Beschreibung darf nicht Null sein
                    var tArtikelSprache = wawi.Select<TArtikelSprache>()
                        .Where(Columns.Artikel, artikel.WawiId)
                        .WhereRaw(Columns.KurzBeschreibung, "is not null")
                        .WhereRaw(Columns.Beschreibung, "is not null")
                        .Where(Columns.Sprache, articleLanguage.WawiId)
                        .ExecuteFirst();

                    // Rows where either description is NULL are left out by the query, so such a
                    // language stays unfilled.
                    if (tArtikelSprache == null)
                        continue;

                    if (needDescription)
                        artikel.Beschreibungen[articleLanguage] = tArtikelSprache.Beschreibung;

                    // The row's value is used even if it is an empty string, because the query
                    // only excludes NULL.
                    if (needShortDescription )
                        artikel.KurzBeschreibungen[articleLanguage] = tArtikelSprache.KurzBeschreibung;

                    // cName has no NULL filter, so the title may be set to null.
                    if (needTitle)
                        artikel.Bezeichnungen[articleLanguage] = tArtikelSprache.Name;
                }
            }
        }

        #endregion
    }
}
