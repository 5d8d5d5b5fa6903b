/*
 * Collects an article's media files from the Wawi database and appends them to the article as
 * ArtikelLink entries for one shop and that shop's language. AddMedienDateien loads the files in
 * Sort order and keeps those that meet two conditions: they are released for the shop with cInet
 * "y", and they have a name row in the shop language. Each link is built either from the shop's
 * web server plus the relative path, or from a stored URL. The link is then checked against the
 * link cache in the second database. Links whose name or URL already appear on the article are
 * skipped, and a failure on one file is logged without stopping the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMedienDatei : WawiTable
    {
        public TMedienDatei() : base(typeof(Columns)) { }

        public enum Columns { ID, Artikel, Pfad, URL, Kategorie, Typ, Sort }

        public override string TableName { get => "tMedienDatei"; }

        public int Artikel
        {
            get => GetValue<int>((int) Columns.Artikel);
            set => this[(int) Columns.Artikel] = value;
        }

        public string Pfad
        {
            get => (string) this[(int) Columns.Pfad];
            set => this[(int) Columns.Pfad] = value;
        }

        public string URL
        {
            get => (string) this[(int) Columns.URL];
            set => this[(int) Columns.URL] = value;
        }

        public string Kategorie
        {
            get => (string) this[(int) Columns.Kategorie];
            set => this[(int) Columns.Kategorie] = value;
        }

        public string Typ
        {
            get => (string) this[(int) Columns.Typ];
            set => this[(int) Columns.Typ] = value;
        }

        /// <summary>
        /// Read as short. AddMedienDateien orders by this column, so lower values are handled first
        /// and win when names or URLs collide.
        /// </summary>
        public short Sort
        {
            get => GetValue<short>((int) Columns.Sort);
            set => this[(int) Columns.Sort] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kMedienDatei");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.Pfad, "cPfad");
            RegisterColumn((int) Columns.URL, "cURL");
            RegisterColumn((int) Columns.Kategorie, "cKategorie");
            RegisterColumn((int) Columns.Typ, "cTyp");
            RegisterColumn((int) Columns.Sort, "nSort");
        }

        /// <summary>
        /// wawi supplies the media, shop and language tables, and unicorn supplies the shop
        /// settings and the link cache. The article's ArtikelLinks list is changed in place, and
        /// nothing is returned.
        /// </summary>
        public static void AddMedienDateien(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            List<TMedienDatei> medienDateien = wawi.Select<TMedienDatei>()
                .Where(Columns.Artikel, artikel.WawiId)
                .OrderBy(Columns.Sort)
                .Execute();

            // Without media files the method stops before any further query, including the shop
            // settings load.
            if (medienDateien.Count == 0)
                return;

            // The language configured for the shop is used when set; otherwise the standard
            // language from the Wawi database is used. Its WawiId selects the name rows below.
            Sprache language = ShopSettings.Load(unicorn, shop).Language ?? TSpracheUsed.GetSpracheStandard(wawi);

            // Keeps only assignments that belong to this shop, have cInet "y" and refer to the
            // loaded files. If none remain, the method returns before the shop and language
            // queries.
            List<TMedienDateiShop> medienDateienShop = wawi.Select<TMedienDateiShop>()
                .Where(TMedienDateiShop.Columns.Shop, shop.Id)
                .Where(TMedienDateiShop.Columns.Inet, "y")
                .WhereIn(TMedienDateiShop.Columns.MedienDatei, medienDateien.Select(medienDatei => medienDatei.Id))
                .Execute();

            if (medienDateienShop.Count == 0)
                return;

            // Loads the TShop rows for the assigned shop ids and keeps only the id and ServerWeb,
            // the base for path-based links. Because the assignments are already filtered on
            // shop.Id, this covers at most that one shop.
            var exportShops = TShop.GetByIds(wawi, medienDateienShop.Select(x => x.Shop))
                .Select(x => new { ShopId = x.Id, x.ServerWeb })
                .ToList();

            // Name rows are fetched for the chosen language only, so a file without a name in that
            // language yields no link in either branch.
            List<TMedienDateiSprache> medienDateienSprache = wawi.Select<TMedienDateiSprache>()
                .Where(TMedienDateiSprache.Columns.Sprache, language.WawiId)
                .WhereIn(TMedienDateiSprache.Columns.MedienDatei, medienDateien.Select(medienDatei => medienDatei.Id))
                .Execute();

            foreach (TMedienDatei medienDatei in medienDateien)
            {
                // The try block covers one file: an exception is logged and the loop goes on with
                // the next file.
                try
                {
                    // A non-null Pfad takes precedence, so the URL column is used only when Pfad
                    // is null, and a file with neither is ignored.
                    if (medienDatei.Pfad != null)
                    {
                        // Prüfen ob diese Datei im Shop angezeigt werden soll
                        TMedienDateiShop tMedienDateiShop = medienDateienShop.FirstOrDefault(ms => ms.MedienDatei == medienDatei.Id);
                        if (tMedienDateiShop == null)
                            continue;

                        // Without a matching TShop row there is no web server base, so the file is
                        // skipped.
                        var first = exportShops.FirstOrDefault(x => x.ShopId == tMedienDateiShop.Shop);
                        if (first == null)
                            continue;

                        TMedienDateiSprache medienDateiSprache = medienDateienSprache.FirstOrDefault(tmds => tmds.MedienDatei == medienDatei.Id);
                        if (medienDateiSprache == null)
                            continue;

                        // The URL is built from ServerWeb trimmed, a slash if missing,
                        // "mediafiles", and then Pfad. After "mediafiles" the builder never ends
                        // in "/", so the second check depends only on Pfad. For example, ServerWeb
                        // "host" with Pfad "img/a.pdf" gives "host/mediafiles/img/a.pdf", and Pfad
                        // "/img/a.pdf" gives the same result.
                        StringBuilder sbURL = new StringBuilder();
                        sbURL.Append(first.ServerWeb.Trim());
                        if (!sbURL.ToString().EndsWith("/"))
                            sbURL.Append("/");
                        sbURL.Append("mediafiles");
                        if (!sbURL.ToString().EndsWith("/") && !medienDatei.Pfad.StartsWith("/"))
                            sbURL.Append("/");
                        sbURL.Append(medienDatei.Pfad);

                        string url = sbURL.ToString();
                        if (!HtmlUtils.validateURL(url))
                            continue;
                        // IsOnline returns null for a URL not yet in the link cache. Such a URL is
                        // recorded as online and used, while a cached false skips the file.
                        bool? isOnline = ULinkCache.IsOnline(unicorn, url);
                        if (!isOnline.HasValue)
                        {
                            isOnline = true;
                            ULinkCache.AddUrl(unicorn, url, isOnline.Value);
                        }
                        if (!isOnline.Value)
                            continue;

                        ArtikelLink artikelLink = new ArtikelLink()
                        {
                            WawiId = medienDatei.Id,
                            Name = medienDateiSprache.Name,
                            Url = url
                        };
                        // The new link is dropped when any existing link has the same Name or the
                        // same Url, compared with Equals. Links added for earlier files in this
                        // loop count too, so under the Sort order the first file wins.
                        bool bIstAngehaengt = false;
                        foreach (ArtikelLink artikelLink1 in artikel.ArtikelLinks)
                        {
                            if (artikelLink1.Name.Equals(artikelLink.Name))
                            {
                                bIstAngehaengt = true;
                            }
                            if (artikelLink1.Url.Equals(artikelLink.Url))
                            {
                                bIstAngehaengt = true;
                            }
                            if (bIstAngehaengt)
                            {
                                break;
                            }
                        }
                        if (!bIstAngehaengt)
                        {
                            artikel.ArtikelLinks.Add(artikelLink);
                        }
                    }
                    else if (medienDatei.URL != null)
                    {
                        // Prüfen ob diese Datei im Shop angezeigt werden soll
                        if (!medienDateienShop.Any(ms => ms.MedienDatei == medienDatei.Id))
                            continue;

                        // This branch only checks that a shop assignment exists. The web server
                        // row isn't needed because the stored URL is used as it is.
                        TMedienDateiSprache medienDateiSprache = medienDateienSprache.FirstOrDefault(tmds => tmds.MedienDatei == medienDatei.Id);
                        if (medienDateiSprache == null)
                            continue;

                        // A URL that fails HasContent is skipped before validation and before the
                        // link cache lookup.
                        if (!(medienDatei.URL.HasContent()))
                            continue;
                        string url = medienDatei.URL;
                        if (!HtmlUtils.validateURL(url))
                            continue;
                        // The cache handling matches the path branch: an unknown URL counts as
                        // online and is recorded, and a cached false skips the file.
                        bool? isOnline = ULinkCache.IsOnline(unicorn, url);
                        if (!isOnline.HasValue)
                        {
                            isOnline = true;
                            ULinkCache.AddUrl(unicorn, url, isOnline.Value);
                        }
                        if (!isOnline.Value)
                            continue;

                        ArtikelLink artikelLink = new ArtikelLink()
                        {
                            WawiId = medienDatei.Id,
                            Name = medienDateiSprache.Name,
                            Url = medienDatei.URL
                        };

                        // The duplicate rule is the same as in the path branch: a matching Name or
                        // Url on any link already on the article, including links added earlier in
                        // this loop, prevents the add.
                        bool bIstAngehaengt = false;
                        foreach (var artikelLink1 in artikel.ArtikelLinks)
                        {
                            if (artikelLink1.Name.Equals(artikelLink.Name))
                            {
                                bIstAngehaengt = true;
                            }
                            if (artikelLink1.Url.Equals(artikelLink.Url))
                            {
                                bIstAngehaengt = true;
                            }
                            if (bIstAngehaengt)
                            {
                                break;
                            }
                        }
                        if (!bIstAngehaengt)
                        {
                            artikel.ArtikelLinks.Add(artikelLink);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged together with the shop, so the warning shows which
                    // shop's export the file failed for.
                    Log.Warning(e, shop);
                }
            }
        }
    }
}
