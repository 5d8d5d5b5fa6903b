using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// An article of inventories older than JtlConnector.MinVersion (tartikel with its name,
    /// texts, gross price and tax rate in the row itself). Variation children point to their
    /// parent through kVaterArtikel.
    /// </summary>
    [Serializable]
    public sealed class TArtikel2 : WawiTable
    {
        public enum Columns
        {
            ID,
            ArtNr,
            Name,
            Aktiv,
            VaterArtikel,
            Erscheinungsdatum,
            Barcode,
            UPC,
            HAN,
            VKNetto,
            VKBrutto,
            EKNetto,
            MwSt,
            Gewicht,
            ArtGewicht,
            Stueckliste,
            Mod,
            Lagerbestand,
            Beschreibung,
            KurzBeschreibung
        }

        public TArtikel2() : base(typeof(Columns))
        {
        }

        public override string TableName => "tartikel";

        public string ArtNr
        {
            get => (string)this[(int)Columns.ArtNr];
            set => this[(int)Columns.ArtNr] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public bool Aktiv
        {
            get => DecodeStringBool((int)Columns.Aktiv);
            set => EncodeStringBool((int)Columns.Aktiv, value);
        }

        public long VaterArtikel
        {
            get => GetValue<long>((int)Columns.VaterArtikel);
            set => this[(int)Columns.VaterArtikel] = value;
        }

        public DateTime? Erscheinungsdatum
        {
            get => GetValueOrNull<DateTime>((int)Columns.Erscheinungsdatum);
            set => this[(int)Columns.Erscheinungsdatum] = value;
        }

        public string Barcode
        {
            get => (string)this[(int)Columns.Barcode];
            set => this[(int)Columns.Barcode] = value;
        }

        public string UPC
        {
            get => (string)this[(int)Columns.UPC];
            set => this[(int)Columns.UPC] = value;
        }

        public string HAN
        {
            get => (string)this[(int)Columns.HAN];
            set => this[(int)Columns.HAN] = value;
        }

        public decimal VKNetto
        {
            get => GetValue<decimal>((int)Columns.VKNetto);
            set => this[(int)Columns.VKNetto] = value;
        }

        public decimal VKBrutto
        {
            get => GetValue<decimal>((int)Columns.VKBrutto);
            set => this[(int)Columns.VKBrutto] = value;
        }

        public float EKNetto
        {
            get => GetValue<float>((int)Columns.EKNetto);
            set => this[(int)Columns.EKNetto] = value;
        }

        /// <summary>
        /// The tax rate in percent, e.g. 19.
        /// </summary>
        public float MwSt
        {
            get => GetValue<float>((int)Columns.MwSt);
            set => this[(int)Columns.MwSt] = value;
        }

        public float Gewicht
        {
            get => GetValue<float>((int)Columns.Gewicht);
            set => this[(int)Columns.Gewicht] = value;
        }

        public float ArtGewicht
        {
            get => GetValue<float>((int)Columns.ArtGewicht);
            set => this[(int)Columns.ArtGewicht] = value;
        }

        public long Stueckliste
        {
            get => GetValue<long>((int)Columns.Stueckliste);
            set => this[(int)Columns.Stueckliste] = value;
        }

        public DateTime? Mod
        {
            get => GetValueOrNull<DateTime>((int)Columns.Mod);
            set => this[(int)Columns.Mod] = value;
        }

        public decimal Lagerbestand
        {
            get => GetValue<decimal>((int)Columns.Lagerbestand);
            set => this[(int)Columns.Lagerbestand] = value;
        }

        public string Beschreibung
        {
            get => (string)this[(int)Columns.Beschreibung];
            set => this[(int)Columns.Beschreibung] = value;
        }

        public string KurzBeschreibung
        {
            get => (string)this[(int)Columns.KurzBeschreibung];
            set => this[(int)Columns.KurzBeschreibung] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikel");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn((int)Columns.Erscheinungsdatum, "dErscheinungsdatum");
            RegisterColumn((int)Columns.Barcode, "cBarcode");
            RegisterColumn((int)Columns.UPC, "cUPC");
            RegisterColumn((int)Columns.HAN, "cHAN");
            RegisterColumn((int)Columns.VKNetto, "fVKNetto");
            RegisterColumn((int)Columns.VKBrutto, "fVKBrutto");
            RegisterColumn((int)Columns.EKNetto, "fEKNetto");
            RegisterColumn((int)Columns.MwSt, "fMwSt");
            RegisterColumn((int)Columns.Gewicht, "fGewicht");
            RegisterColumn((int)Columns.ArtGewicht, "fArtGewicht");
            RegisterColumn((int)Columns.Stueckliste, "kStueckliste");
            RegisterColumn((int)Columns.Mod, "dMod");
            RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.KurzBeschreibung, "cKurzBeschreibung");
        }

        #region article

        /// <summary>
        /// A new article from this row, filled as UpdateArtikel fills it.
        /// </summary>
        public Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures)
        {
            var artikel = new Artikel { WawiId = Id };
            UpdateArtikel(wawi, unicorn, shop, supportedLanguages, artikel, supportedFeatures);
            return artikel;
        }

        public static Artikel CreateMinimumArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel2 tArtikel, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures)
        {
            return tArtikel.CreateMinimumArtikel(wawi, unicorn, shop, supportedLanguages, supportedFeatures, maxPictures);
        }

        /// <summary>
        /// The article as CreateArtikel gives it, with at most maxPictures images; the old schema
        /// has nothing else to leave out.
        /// </summary>
        public Artikel CreateMinimumArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures)
        {
            var artikel = new Artikel { WawiId = Id, MaxArtikelBilderCount = maxPictures };
            UpdateArtikel(wawi, unicorn, shop, supportedLanguages, artikel, supportedFeatures);
            return artikel;
        }

        /// <summary>
        /// Writes the row's number, name, texts, codes, prices, weights and dates onto the
        /// article, then the texts of the other languages and the images.
        /// </summary>
        public void UpdateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Artikel artikel, HashSet<Features> supportedFeatures)
        {
            Fill(artikel);
            TArtikelSprache.UpdateBeschreibung(wawi, artikel, supportedLanguages ?? new List<Sprache>());
            TArtikelBild.AddImages(unicorn, wawi, artikel);
        }

        private void Fill(Artikel artikel)
        {
            artikel.WawiId = Id;
            artikel.ArtikelNummer = ArtNr;
            artikel.Name = Name;
            artikel.Beschreibung = Beschreibung;
            artikel.KurzBeschreibung = KurzBeschreibung;
            artikel.Ean = Barcode;
            artikel.Mpn = HAN;
            artikel.MwSt = Steuer.GetSteuer(MwSt > 0 ? (decimal)MwSt : 19m);
            artikel.Preis = VKBrutto;
            artikel.EkNetto = (decimal)EKNetto;
            artikel.VersandGewicht = Gewicht;
            artikel.ArtikelGewicht = ArtGewicht;
            artikel.ErscheinungsDatum = Erscheinungsdatum;
            artikel.LastChange = Mod;
            artikel.MultiAktiv.ValueWawi = Aktiv;
            // Negative stock goes out as 0, as for the current schema.
            artikel.LagerbestandWawi = Lagerbestand > 0 ? Lagerbestand : 0;
        }

        /// <summary>
        /// Fills the variant from its own row when it has one, otherwise from the parent's, with the
        /// texts of the languages and the images as UpdateArtikel; the article is known by its id.
        /// </summary>
        public void UpdateChild(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, VakoArtikel vako, HashSet<Features> supportedFeatures, ShopSettings shopSettings)
        {
            var child = vako.WawiId > 0 ? GetById(wawi, vako.WawiId) : null;
            (child ?? this).UpdateArtikel(wawi, unicorn, shop, supportedLanguages, vako, supportedFeatures);
            if (child == null)
                vako.WawiId = -1;
            vako.Parent = artikel;
            knownArtikel[artikel.WawiId] = artikel;
        }

        /// <summary>
        /// Calls onVako with each active variation child of the article.
        /// </summary>
        public static void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<VakoArtikel> onVako, HashSet<Features> supportedFeatures, ShopSettings shopSettings, List<Sprache> supportedLanguages)
        {
            foreach (var vako in CreateVakos(wawi, unicorn, shop, supportedLanguages, artikel, supportedFeatures, shopSettings))
                onVako(vako);
        }

        /// <summary>
        /// Adds the active variation children of the article to its variants, each once; each is
        /// known by its id.
        /// </summary>
        public static void AddVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures, ShopSettings shopSettings)
        {
            foreach (var vako in CreateVakos(wawi, unicorn, shop, supportedLanguages, artikel, supportedFeatures, shopSettings))
            {
                if (artikel.VakoArtikel.All(x => x.WawiId != vako.WawiId))
                    artikel.VakoArtikel.Add(vako);
                knownArtikel[vako.WawiId] = vako;
            }
        }

        private static List<VakoArtikel> CreateVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Artikel artikel, HashSet<Features> supportedFeatures, ShopSettings shopSettings)
        {
            var children = wawi.Select<TArtikel2>()
                .Where(Columns.VaterArtikel, artikel.WawiId)
                .Where(Columns.Aktiv, "Y")
                .Execute();
            var vakos = new List<VakoArtikel>();
            foreach (var child in children)
            {
                var vako = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent);
                child.UpdateArtikel(wawi, unicorn, shop, supportedLanguages, vako, supportedFeatures);
                vakos.Add(vako);
            }

            return vakos;
        }

        /// <summary>
        /// Variants without categories of their own take the parent's.
        /// </summary>
        public static void InheritCategories(Artikel artikel)
        {
            if (artikel.VakoArtikel == null || artikel.Kategorien == null || artikel.Kategorien.Count == 0)
                return;

            foreach (var vako in artikel.VakoArtikel.Where(x => x.Kategorien == null || x.Kategorien.Count == 0))
                vako.Kategorien = new List<Kategorie>(artikel.Kategorien);
        }

        /// <summary>
        /// Writes name, EAN and MPN of the article into its row and marks it changed.
        /// </summary>
        public static void Update(DatabaseConnector wawi, UShop shop, Artikel artikel)
        {
            var tArtikel = GetById(wawi, artikel.WawiId);
            if (tArtikel == null)
                return;

            if (artikel.Name.HasContent())
                tArtikel.Name = artikel.Name;
            if (artikel.Ean.HasContent())
                tArtikel.Barcode = artikel.Ean;
            if (artikel.Mpn.HasContent())
                tArtikel.HAN = artikel.Mpn;
            tArtikel.Mod = DateTime.Now;
            wawi.Update(tArtikel).Execute();
        }

        #endregion

        #region lookups

        public static TArtikel2 GetById(DatabaseConnector wawi, long id)
        {
            return id <= 0 ? null : wawi.Select<TArtikel2>().Where(Columns.ID, id).ExecuteFirst();
        }

        public static List<TArtikel2> GetByIds(DatabaseConnector wawi, IEnumerable<long> ids)
        {
            var idList = ids?.Distinct().ToList() ?? new List<long>();
            return idList.Count == 0 ? new List<TArtikel2>() : wawi.Select<TArtikel2>().WhereIn(Columns.ID, idList).Execute();
        }

        /// <summary>
        /// An article without an id is looked up by its EAN, then by its article number; a
        /// unique hit sets WawiId.
        /// </summary>
        public static void LoadMapping(DatabaseConnector wawi, Artikel artikel)
        {
            if (artikel.WawiId > 0)
                return;

            foreach (var (column, value) in new[] { (Columns.Barcode, artikel.Ean), (Columns.ArtNr, artikel.ArtikelNummer) })
            {
                if (!value.HasContent())
                    continue;

                var treffer = wawi.Select<TArtikel2>().ExplicitColumns(Columns.ID).Where(column, value).Execute();
                if (treffer.Count == 1)
                {
                    artikel.WawiId = treffer[0].Id;
                    return;
                }
            }
        }

        /// <summary>
        /// The tax of the article's row; 19 percent when the row has no rate. The older schema's
        /// article holds one rate and no tax class, so the delivery country changes nothing.
        /// </summary>
        public static Steuer GetSteuer(DatabaseConnector wawi, UShop shop, Land lieferland, Artikel artikel)
        {
            var mwSt = GetById(wawi, artikel.WawiId)?.MwSt ?? 0;
            return Steuer.GetSteuer(mwSt > 0 ? (decimal)mwSt : 19m);
        }

        /// <summary>
        /// The article's EAN, or its UPC when the shop uses UPC instead; empty when the article is
        /// unknown.
        /// </summary>
        public static Option<string> GetEan(DatabaseConnector wawi, Artikel artikel, ShopSettings settings)
        {
            var result = Option<TArtikel2>.Create(GetById(wawi, artikel.WawiId));
            return settings.UseUpcInsteadEan ? result.Map(x => x.UPC) : result.Map(x => x.Barcode);
        }

        #endregion
    }
}
