/*
 * Fills an article from the Icecat product service and writes the result into the Wawi database.
 * OnCreate reads the settings once. Apply then decides per article whether a lookup is due and
 * queries by EAN, then by MPN with manufacturer, each first in the preferred language and then in
 * English. The first successful answer goes to VerarbeiteResponse, which merges it into the
 * in-memory Artikel, and then to SendToWawi, which saves article, description, manufacturer,
 * attributes and pictures. Freshness is kept per article in an attribute holding a dd.MM.yyyy
 * stamp, and across runs in the IcecatLastCheck setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.NewTable;
using TLog = Draderel.Wawi.JTL.Table.TLog;
using UnicornSettingsConnector = Draderel.Common.SettingsConnector;
using Hersteller = Draderel.Common.Interface.Hersteller;
using DateTimeStyles = System.Globalization.DateTimeStyles;
using TAttribut = Draderel.Wawi.JTL.Table.TAttribut;

namespace Draderel.Addon.Katalogdaten.icecat
{
    public class IcecatConnector:KatalogDatenConnector
    {
        /// <summary>
        /// Full-account credentials from the settings; Request sends them only when both have
        /// content, otherwise it falls back to the NormalUsername and NormalPassword constants.
        /// </summary>
        string fullUsername;   // loginname
        string fullPassword;
        /// <summary>
        /// Sent as the lang parameter; it defaults to "de", and the value "german" in any case is
        /// mapped to "de".
        /// </summary>
        string preferedLanguage;  // Sprache get/en de default: de

        /// <summary>
        /// Matched case-insensitively in HasProduktDatenblatt against English and German interval
        /// words; it defaults to "month".
        /// </summary>
        string updateIntervall;
        /// <summary>
        /// Defaults to five days back, so without a stored setting the one-day check in Apply
        /// passes.
        /// </summary>
        public DateTime icecatLastCheck = DateTime.Now.AddDays(-5);

        const string NormalUsername = "ICECAT_USERNAME";
        const string NormalPassword = "ICECAT_PASSWORD";
        /// <summary>
        /// All four flags are set from the same Settings.Katalogdaten value in OnCreate.
        /// icecatActive gates Apply; the other three gate the description, attribute and picture
        /// parts of VerarbeiteResponse and SendToWawi.
        /// </summary>
        public bool icecatActive;
        public bool icecatActiveDescription;
        public bool icecatActiveAttribute;
        public bool icecatActivePicture;
        /// <summary>
        /// Name of the per-article attribute whose dd.MM.yyyy value records the last successful
        /// lookup; VerarbeiteResponse writes it and HasProduktDatenblatt reads it.
        /// </summary>
        const string AttributLastUse = "unicorn|Katalogdaten|last update I";

        public IcecatConnector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
        {
        }

        /// <summary>
        /// Apply and HasProduktDatenblatt use the language, interval and flags set here, so this
        /// must run before them.
        /// </summary>
        public override void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn)
        {
            base.OnCreate(wawi, unicorn);
            this.fullUsername = this.Settings.IcecatFullUsername;
            this.fullPassword = this.Settings.IcecatFullPassword;
            this.preferedLanguage = this.Settings.IcecatPreferedLanguage ?? "de";
            if (this.preferedLanguage.ToLower().Equals("german"))
            {
                this.preferedLanguage = "de";
            }
            this.updateIntervall = this.Settings.IcecatUpdateIntervall ?? "month";
            icecatActive = this.Settings.Katalogdaten;
            icecatActiveDescription = this.Settings.Katalogdaten;
            icecatActiveAttribute = this.Settings.Katalogdaten;
            icecatActivePicture = this.Settings.Katalogdaten;

            // This local string shadows the field, hence the this. prefix below. DateTime.Parse
            // uses the current culture and throws FormatException on text it cannot read.
            var icecatLastCheck = this.Settings.IcecatLastCheck;

            if (TextUtils.HasContent(icecatLastCheck))
            {
                this.icecatLastCheck = DateTime.Parse(icecatLastCheck);
            }

            if (icecatActive)
            {
                // Only the stored setting is moved to now, while the field keeps its older value.
                // So Apply in this instance still sees a check older than a day. The settings are
                // reloaded from unicorn, and only IcecatLastCheck is set on them before saving.
                if (this.icecatLastCheck <= DateTime.Now.AddDays(-1))
                {
                    ShopSettings update = ShopSettings.Load(unicorn, Shop);
                    update.IcecatLastCheck = DateTime.Now.ToString();
                    UnicornSettingsConnector.SaveSettings(unicorn, nameof(IcecatConnector), Shop, update, false);
                }
            }

        }


        /// <summary>
        /// Runs only when the connector is active, the last check is over a day old and the article
        /// has no current data sheet. The article also needs an EAN, or an MPN with a manufacturer.
        /// Lookups go in this order: EAN in the preferred language, EAN in en, MPN with vendor in
        /// the preferred language, MPN with vendor in en. The first Success answer is merged and
        /// written, and the rest are skipped. If all fail, nothing is written, not even the stamp,
        /// so the article is tried again next time.
        /// </summary>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            if (icecatActive && icecatLastCheck < DateTime.Now.AddDays(-1))
            {
                if (!HasProduktDatenblatt(wawi,artikel))
                {
                    if ((artikel.Ean.HasContent() || (artikel.Mpn.HasContent() && artikel.Hersteller != null)) )
                    {
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        IcecatResponse icecatResponse;
                        if (artikel.Ean.HasContent())
                        {
                            Log.Info("Get icecat Data for Artikel: "+artikel.Name + " / EAN: "+artikel.Ean);
                            parameters["ean_upc"] = artikel.Ean;
                            parameters["lang"] = preferedLanguage;
                            icecatResponse = Request(parameters);
                            if (icecatResponse.Success == SuccessValue.Success)
                            {
                                VerarbeiteResponse(wawi,artikel,icecatResponse);
                                SendToWawi(wawi, artikel);
                                return;
                            }

                            // Skipped when the preferred language is already "en", so the same
                            // query is not sent twice.
                            if (!preferedLanguage.Equals("en"))
                            {
                                parameters["lang"] = "en";
                                icecatResponse = Request(parameters);
                                if (icecatResponse.Success == SuccessValue.Success)
                                {
                                     VerarbeiteResponse(wawi,artikel,icecatResponse);
                                     SendToWawi(wawi, artikel);
                                     return;
                                }
                            }

                            // A fresh dictionary keeps ean_upc out of the MPN query.
                            parameters = new Dictionary<string, object>();
                        }

                        if (artikel.Mpn.HasContent() && artikel.Hersteller != null)
                        {
                            Console.WriteLine("Get icecat Data for Artikel: "+artikel.Name + " / MPN: "+artikel.Mpn+" Producer: "+artikel.Hersteller.Name);
                            parameters["prod_id"] = artikel.Mpn;
                            parameters["vendor"] = artikel.Hersteller.Name;
                            parameters["lang"] = preferedLanguage;
                            // HttpGet rethrows WebExceptions other than 401 and 404, so they leave
                            // Apply from here or from the EAN requests above.
                            icecatResponse = Request(parameters);
                            if (icecatResponse.Success == SuccessValue.Success)
                            {
                                VerarbeiteResponse(wawi,artikel,icecatResponse);
                                SendToWawi(wawi, artikel);
                                return;
                            }

                            if (!preferedLanguage.Equals("en"))
                            {
                                parameters["lang"] = "en";
                                icecatResponse = Request(parameters);
                                if (icecatResponse.Success == SuccessValue.Success)
                                {
                                    VerarbeiteResponse(wawi,artikel,icecatResponse);
                                    SendToWawi(wawi, artikel);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the stored stamp is still within the interval, meaning no lookup is
        /// needed. A missing attribute, a null value or text not in dd.MM.yyyy form returns false.
        /// So does an unknown interval word, so such articles are looked up every time.
        /// </summary>
        bool HasProduktDatenblatt(DatabaseConnector wawi, Artikel artikel)
        {
            TArtikelAttribute attribute = TArtikelAttribute.GetByArtikelIdName(wawi,artikel.WawiId, AttributLastUse);
            if ((attribute?.Value) == null)
            {
                return false;
            }

            DateTime latestUpdate;
            if (!DateTime.TryParseExact(attribute.Value, "dd.MM.yyyy",null, DateTimeStyles.None, out latestUpdate))
            {
                return false;
            }

            switch (updateIntervall.ToLower())
            {
                case "never":
                // Once stamped, the article is never looked up again.
                case "einmalig":
                    {
                        return true;
                    }
                case "day":
                case "täglich":
                    {
                        // The stamp has no time of day, so an article stamped yesterday is due
                        // again today: yesterday at midnight plus one day is today at midnight,
                        // which is earlier than now.
                        return latestUpdate.AddDays(1) >= DateTime.Now; // nach einem Tag
                    }
                case "week":
                case "wöchentlich":
                    {
                        // Example: a stamp eight days old plus seven days lies before now, so this
                        // returns false and the article is fetched again.
                        return latestUpdate.AddDays(7) >= DateTime.Now; // nach einer Woche
                    }
                case "month":
                case "monatlich":
                    {
                        return latestUpdate.AddMonths(1) >= DateTime.Now; // nach einem Monat
                    }
                case "year":
                case "jährlich":
                    {
                        return latestUpdate.AddYears(1) >= DateTime.Now; // nach einem Jahr
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Writes the merged article back. The base row and its first description are written only
        /// when the article row can be read; a failed read is logged as a warning and the rest
        /// still runs. Name, MPN (into HAN) and EAN (into Barcode) are always copied; the
        /// descriptions only when icecatActiveDescription is set. After that come a missing
        /// manufacturer, then attributes and pictures per their flags.
        /// </summary>
        void SendToWawi(DatabaseConnector wawi, Artikel artikel)
        {
            TArtikel dbArtikel = null;
            try
            {
                dbArtikel = TArtikel.GetById(wawi, artikel.WawiId);
            }
            catch (Exception e)
            {
                Log.Warning(e.Message);
            }
            if (dbArtikel != null)
            {
                // Uses the first existing description of the article, or builds a new one for its
                // id.
                TArtikelBeschreibung dbBeschreibung = TArtikelBeschreibung.GetFirstByArtikelId(wawi, dbArtikel.Id) ?? TArtikelBeschreibung.Build(dbArtikel.Id);
                dbBeschreibung.Name = artikel.Name;
                dbArtikel.HAN = artikel.Mpn;
                dbArtikel.Barcode = artikel.Ean;
                dbArtikel.Mod = DateTime.Now;

                if (icecatActiveDescription)
                {
                    dbBeschreibung.Beschreibung = artikel.Beschreibung;
                    dbBeschreibung.KurzBeschreibung = artikel.KurzBeschreibung;
                }

                TArtikel.Save(wawi, dbArtikel);
                TArtikelBeschreibung.Save(wawi, dbBeschreibung);

                TLog.ArticleChanged(wawi, this.Shop, artikel, "(Katalogdaten)");
            }

            // A manufacturer row is created by name only when none with that name exists; the
            // article is not linked to it here.
            if (artikel.Hersteller?.Name.HasContent() == true && !THersteller.ExistsByName(wawi, artikel.Hersteller.Name))
            {
                var tHersteller = THersteller.Build(artikel.Hersteller.Name);
                THersteller.Save(wawi,tHersteller);
            }

            if (icecatActiveAttribute)
            {
                foreach (var icecatAttribut in artikel.ArtikelAttribute)
                {
                        // Titles are cut to 44 characters before both the lookup and the insert.
                        // So a 50-character title is stored and found again under its first 44
                        // characters, and repeated runs update the same row.
                        icecatAttribut.Titel = icecatAttribut.Titel.Length > 44 ? icecatAttribut.Titel.Substring(0, 44) : icecatAttribut.Titel;
                        TAttribut tAttribut = new TAttribut();
                        try
                        {
                            // An existing attribute is matched by article id and the cut title.
                            tAttribut = wawi.Select<TAttribut>().Where(TAttribut.Columns.Artikel, artikel.WawiId).Where(TAttribut.Columns.Name, icecatAttribut.Titel).ExecuteFirst();
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e.Message);
                        }

                        // For a new attribute, the value goes into a text row first, and the
                        // attribute points at that row through Text.
                        if (tAttribut == null)
                        {

                            TTextattr newTextAttribs = new TTextattr();
                            newTextAttribs.Value = icecatAttribut.Wert;
                            // Save gives the new text row its id, by which it is read back and linked.
                            wawi.Save(newTextAttribs);

                            TTextattr firstOrDefault = new TTextattr();
                            try
                            {
                                // The text row is read back by the id Save gave it; only when it
                                // is found is the attribute row created.
                                firstOrDefault = wawi.Select<TTextattr>().Where(TTextattr.Columns.ID, newTextAttribs.Id).ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex.Message);
                            }

                            if (firstOrDefault != null)
                            {
                                TAttribut newTAttrib = new TAttribut();
                                newTAttrib.Artikel = artikel.WawiId;
                                newTAttrib.Name = icecatAttribut.Titel;
                                newTAttrib.Text = firstOrDefault.Id;
                                wawi.Save(newTAttrib);
                            }
                        }
                        else
                        {
                            TTextattr newTextAttribs = new TTextattr();
                            try
                            {
                                // For an existing attribute, its linked text row is updated in
                                // place when it can be read.
                                newTextAttribs = wawi.Select<TTextattr>().Where(TTextattr.Columns.ID, tAttribut.Text).ExecuteFirst();

                            }
                            catch (Exception e)
                            {
                                Log.Warning(e.Message);
                            }

                            if (newTextAttribs != null)
                            {
                                newTextAttribs.Value = icecatAttribut.Wert;
                                wawi.Save(newTextAttribs);
                            }
                            else
                            {
                                // If the linked text row cannot be read, a new one is saved and
                                // the attribute is relinked to it, with String set to 0.
                                newTextAttribs = new TTextattr();
                                newTextAttribs.Value = icecatAttribut.Wert;
                                wawi.Save(newTextAttribs);

                                TTextattr firstOrDefault = new TTextattr();
                                try
                                {
                                    firstOrDefault = wawi.Select<TTextattr>().Where(TTextattr.Columns.ID, newTextAttribs.Id).ExecuteFirst();
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e.Message);
                                }

                                if (firstOrDefault != null)
                                {
                                    tAttribut.Text = firstOrDefault.Id;
                                    tAttribut.String = 0;
                                    wawi.Save(tAttribut);
                                }
                            }
                        }

                }
            }

            // Only pictures with downloaded bytes are written. One is skipped when the article
            // already has a picture of the same Size in KB, without comparing content or URL.
            // Example: a picture with Size 120 is not inserted if any picture of the article
            // already has Size 120.
            if (icecatActivePicture)
            {
                // Bilder
                foreach (var artikelBild in artikel.ArtikelBilder)
                {
                    if (artikelBild.Image != null && artikelBild.Image.Length > 0)
                    {
                        if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.Artikel, artikel.WawiId).Where(TArtikelBildFull.Columns.Size, Convert.ToInt32(artikelBild.Size)).ExecuteFirst() == null)
                        {
                            TArtikelBildFull wawiBild = new TArtikelBildFull();
                            wawiBild.Artikel = Convert.ToInt32(artikel.WawiId);
                            wawiBild.Path = string.Empty;
                            wawiBild.Pict = artikelBild.Image;
                            wawiBild.Size = Convert.ToInt32(artikelBild.Size);


                            #region nicht import-relevante Optionen auf Standart

                            wawiBild.DelInet = "N";
                            wawiBild.Inet = "N";
                            wawiBild.Mod = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            wawiBild.MainArtikelBild = 0;
                            #endregion

                            if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.Artikel, artikel.WawiId).ExecuteFirst() != null)
                            {
                                // Nr continues after the highest existing number, so a maximum of
                                // 3 gives 4; Convert.ToByte throws OverflowException when the
                                // result exceeds 255.
                                long max = wawi.AggregateFunction<TArtikelBildFull>().Max(TArtikelBildFull.Columns.Nr).Where(TArtikelBildFull.Columns.Artikel, artikel.WawiId).Execute();
                                if (max > 0)
                                {
                                    wawiBild.Nr = Convert.ToByte(max + 1);
                                }
                                else
                                {
                                    wawiBild.Nr = 1;
                                }

                                // InetPict takes the first free value of "01", "02" and "03",
                                // checked in that order. With "01" and "02" taken the new picture
                                // gets "03"; with all three taken it gets an empty string.
                                if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.Artikel, artikel.WawiId).Where(TArtikelBildFull.Columns.InetPict, "01").ExecuteFirst() == null)
                                {
                                    wawiBild.InetPict = "01";
                                }
                                else if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.Artikel, artikel.WawiId).Where(TArtikelBildFull.Columns.InetPict, "02").ExecuteFirst() == null)
                                {
                                    wawiBild.InetPict = "02";
                                }
                                else if (wawi.Select<TArtikelBildFull>().Where(TArtikelBildFull.Columns.Artikel, artikel.WawiId).Where(TArtikelBildFull.Columns.InetPict, "03").ExecuteFirst() == null)
                                {
                                    wawiBild.InetPict = "03";
                                }
                                else
                                {
                                    wawiBild.InetPict = string.Empty;
                                }
                            }
                            else
                            {
                                // The first picture of the article gets number 1 and slot "01".
                                wawiBild.Nr = 1;
                                wawiBild.InetPict = "01";
                            }
                            wawi.Insert(wawiBild);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the body bytes only when the status is OK, Moved or Redirect and the content
        /// type starts with "image" in any case. Every other outcome returns null, including an
        /// exception from GetResponse. The body is copied into memory in 16 KB chunks.
        /// </summary>
        private byte[] DownloadRemoteImageFile(string uri)
        {
            Console.WriteLine("Download Artikelbild from "+uri);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Proxy = ProxyUtils.DefaultProxy;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse) request.GetResponse();
            }
            catch (Exception)
            {
                Console.WriteLine("No Picture found on "+uri);
                return null;
            }

            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Moved || response.StatusCode == HttpStatusCode.Redirect)
            {

                // if the remote file was found, download it

                if (response.ContentType.StartsWith("image", System.StringComparison.OrdinalIgnoreCase))
                {
                    // read file into byte array
                    byte[] buffer = new byte[16*1024];
                    using (System.IO.Stream sourceStream = response.GetResponseStream())
                    {
                        if (sourceStream != null)
                            using (System.IO.MemoryStream destinationStream = new System.IO.MemoryStream())
                            {
                                int bytesRead;
                                while ((bytesRead = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                                    destinationStream.Write(buffer, 0, bytesRead);
                                Console.WriteLine("Download finished");
                                return destinationStream.ToArray();
                            }
                        else Console.WriteLine("GetResponseStream was null");
                        return null;
                    }
                }
            }
            Console.WriteLine("No Picture found on "+uri);
            return null;
        }
        /// <summary>
        /// Fills empty name and manufacturer, takes the MPN and any EAN from the answer, appends new
        /// description text, adds pictures and features, and stamps the last-update attribute with
        /// today's date.
        /// </summary>
        private void VerarbeiteResponse(DatabaseConnector wawi, Artikel artikel, IcecatResponse icecatResponse)
        {
            IcecatProduct icecatProduct = icecatResponse.Result;


            // Only an empty name is replaced by the answer's name.
            if (string.IsNullOrEmpty(artikel.Name))
            {
                artikel.Name = icecatProduct.Name;
                Log.Info("got new name data for {0}: {1}", artikel.Name, icecatProduct.Name);
            }

            // An existing manufacturer with an empty name gets the answer's Title with the product
            // Name removed. For example, Title "Brand Model" and Name "Model" give "Brand " with
            // its trailing space, since nothing is trimmed. No manufacturer is created when
            // Hersteller is null.
            if (artikel.Hersteller != null && artikel.Hersteller.Name.IsNullOrEmpty())
            {
                artikel.Hersteller.Name = icecatProduct.Title.Replace(icecatProduct.Name, string.Empty);
                Log.Info("got new hersteller data for {0}: {1}", artikel.Name, icecatProduct.Title.Replace(icecatProduct.Name, string.Empty));
            }

            // Any difference overwrites the article's MPN with the answer, including with an empty
            // or null value; the EAN only with one the answer holds.
            if (artikel.Mpn == null || artikel.Mpn != icecatProduct.ProdId)
            {
                artikel.Mpn = icecatProduct.ProdId;
                Log.Info("got new mpn data for {0}: {1}", artikel.Name, icecatProduct.ProdId);
            }

            if (icecatProduct.EAN.HasContent() && (artikel.Ean == null || artikel.Ean != icecatProduct.EAN))
            {
                artikel.Ean = icecatProduct.EAN;
                Log.Info("got new ean data for {0}: {1}", artikel.Name, icecatProduct.EAN);
            }

            // The product's own picture set adds at most one picture, then each gallery entry adds
            // at most one.
            if (icecatActivePicture)
            {
                this.AddArtikelBild(artikel, icecatProduct);

                foreach (var gallery in icecatProduct.ProductGallery)
                {
                    this.AddArtikelBild(artikel, gallery);
                }
            }

            if (icecatActiveDescription)
            {
                // An empty description takes the long text. Otherwise the long text is appended
                // after two <br> tags unless it is already contained, so a second run with the
                // same answer leaves "A<br><br>B" as it is instead of adding B again.
                if (artikel.Beschreibung.IsNullOrEmpty(true))
                {
                    artikel.Beschreibung = icecatProduct.LongDesc;
                    Log.Info("got new description data for {0}: {1}", artikel.Name, icecatProduct.LongDesc);
                }
                else if (!artikel.Beschreibung.Contains(icecatProduct.LongDesc))
                {
                    artikel.Beschreibung = artikel.Beschreibung + "<br><br>" + icecatProduct.LongDesc;
                    Log.Info("updated description data for {0}: {1}", artikel.Name, icecatProduct.LongDesc);
                }

                // The short description follows the same rule with ShortDesc.
                if (artikel.KurzBeschreibung.IsNullOrEmpty(true))
                {
                    artikel.KurzBeschreibung = icecatProduct.ShortDesc;
                    Log.Info("got new short description data for {0}: {1}", artikel.Name, icecatProduct.ShortDesc);
                }
                else if (!artikel.KurzBeschreibung.Contains(icecatProduct.ShortDesc))
                {
                    artikel.KurzBeschreibung = artikel.KurzBeschreibung + "<br><br>" + icecatProduct.ShortDesc;
                    Log.Info("updated short description data for {0}: {1}", artikel.Name, icecatProduct.ShortDesc);
                }
            }

            if (icecatActiveAttribute)
            {
                // Every feature is appended to the attribute list without a duplicate check;
                // SendToWawi then matches them to existing rows by cut title.
                foreach (var feature in icecatProduct.ProductFeature)
                {
                    this.AddArtikelAttribut(artikel, feature);
                }
            }

            // The stamp is saved here, before Apply calls SendToWawi, in the same dd.MM.yyyy form
            // that HasProduktDatenblatt parses.
            var artikelAttribut = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse) ?? TArtikelAttribute.Build(artikel.WawiId, AttributLastUse);
            artikelAttribut.Value = DateTime.Now.ToString("dd.MM.yyyy");
            TArtikelAttribute.Save(wawi, artikelAttribut);
        }

        /// <summary>
        /// Reads the whole response as one string. Credentials are set only when both username and
        /// password are non-empty. A 401 or 404 returns null; any other WebException, including one
        /// without a response (status 0), is logged and rethrown.
        /// </summary>
        private static string HttpGet(string uri, string username, string password)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Proxy = ProxyUtils.DefaultProxy;
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    wc.Credentials = new NetworkCredential(username, password);
                }
                try
                {
                    using (var sr = wc.OpenRead(uri))
                    {
                        if (sr == null)
                        {
                            return null;
                        }
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(sr))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }
                catch (WebException exception)
                {
                    switch ((exception.Response as HttpWebResponse)?.StatusCode ?? 0)
                    {
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.NotFound:
                            return null;
                        default:
                            Log.Warning(exception);
                            throw;
                    }
                }
            }
        }

        /// <summary>
        /// Joins the parameters as key=value pairs, separated by semicolons, in the order the
        /// dictionary enumerates them, then appends output=productxml. For example, ean_upc=X and
        /// lang=de become "ean_upc=X;lang=de;output=productxml". Values are inserted as they are.
        /// </summary>
        private IcecatResponse Request(Dictionary<string, object> parameters)
        {
            StringBuilder requestParameter = new StringBuilder();
            // first becomes true once a pair is written, so each later pair gets a leading
            // semicolon.
            bool first = false;
            foreach (string key in parameters.Keys)
            {
                if (first)
                {
                    requestParameter.Append($";{key}={parameters[key]}");
                }
                else
                {
                    requestParameter.Append($"{key}={parameters[key]}");
                    first = true;
                }
            }
            requestParameter.Append(";output=productxml");

            string requestUrl = $"https://data.Icecat.biz/xml_s3/xml_server3.cgi?{requestParameter}";

            // The configured full account is used only when both its name and password have
            // content; otherwise the constants are sent.
            bool useConfiguredAccount = TextUtils.HasContent(this.fullUsername) && TextUtils.HasContent(this.fullPassword);
            string username = useConfiguredAccount ? this.fullUsername : NormalUsername;
            string password = useConfiguredAccount ? this.fullPassword : NormalPassword;

            return new IcecatResponse(HttpGet(requestUrl, username, password));
        }

        /// <summary>
        /// Tries HighPic, Pic500x500, LowPic and ThumbPic in that order and stops at the first URL
        /// and size pair the string overload accepts, so each product adds at most one picture.
        /// </summary>
        private bool AddArtikelBild(Artikel artikel, IcecatProduct icecatProduct)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            if (icecatProduct == null)
            {
                throw new ArgumentNullException(nameof(icecatProduct));
            }

            bool result = this.AddArtikelBild(artikel, icecatProduct.HighPic, icecatProduct.HighPicSize);

            if (!result)
            {
                result = this.AddArtikelBild(artikel, icecatProduct.Pic500x500, icecatProduct.Pic500x500Size);
            }
            if (!result)
            {
                result = this.AddArtikelBild(artikel, icecatProduct.LowPic, icecatProduct.LowPicSize);
            }
            if (!result)
            {
                result = this.AddArtikelBild(artikel, icecatProduct.ThumbPic, icecatProduct.ThumbPicSize);
            }

            return result;
        }

        /// <summary>
        /// Same fallback for a gallery entry, starting with Pic and its Size, then Pic500x500,
        /// LowPic and ThumbPic.
        /// </summary>
        private bool AddArtikelBild(Artikel artikel, Gallery gallery)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            if (gallery == null)
            {
                throw new ArgumentNullException(nameof(gallery));
            }

            bool result = this.AddArtikelBild(artikel, gallery.Pic, gallery.Size);

            if (!result)
            {
                result = this.AddArtikelBild(artikel, gallery.Pic500x500, gallery.Pic500x500Size);
            }
            if (!result)
            {
                result = this.AddArtikelBild(artikel, gallery.LowPic, gallery.LowSize);
            }
            if (!result)
            {
                result = this.AddArtikelBild(artikel, gallery.ThumbPic, gallery.ThumbSize);
            }

            return result;
        }

        /// <summary>
        /// Rejects an empty URL, the URL "0", and a size that is empty, not a whole number, zero or
        /// above 2936012; only then is the file downloaded. Size is stored in KB by integer
        /// division, so 2936012 gives 2867.
        /// </summary>
        private bool AddArtikelBild(Artikel artikel, string sUrl, string sPicSize)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            if (sUrl.IsNullOrEmpty())
            {
                return false;
            }

            if (sUrl == "0")
            {
                return false;
            }

            if (sPicSize.IsNullOrEmpty())
            {
                return false;
            }

            long picSize;
            if (!long.TryParse(sPicSize, out picSize))
            {
                return false;
            }

            if (picSize == 0 || picSize > 2936012)
            {
                return false;
            }

            // The picture is added and true returned even when the download yields null, so the
            // caller's fallback stops here; SendToWawi skips entries without bytes.
            ArtikelBild bild = new ArtikelBild()
            {
                Size = picSize / 1024,
                LastChange = DateTime.Now,
                Image = this.DownloadRemoteImageFile(sUrl),
                Url = sUrl,
            };

            // The first picture in the list becomes visible and the default image.
            if (artikel.ArtikelBilder.Count == 0)
            {
                bild.AutoVisible = true;
                bild.DefaultImage = true;
            }

            artikel.ArtikelBilder.Add(bild);
            Log.Info("got new picture for {0}", artikel.Name);
            return true;
        }

        /// <summary>
        /// Creates the attribute list when it is null and appends the feature as title and value;
        /// always returns true.
        /// </summary>
        private bool AddArtikelAttribut(Artikel artikel, Feature feature)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            if (artikel.ArtikelAttribute == null)
            {
                artikel.ArtikelAttribute = new System.Collections.Generic.List<ArtikelAttribut>();
            }

            var attribut = new ArtikelAttribut
            {
                Titel = feature.Key,
                Wert = feature.Value,
            };

            artikel.ArtikelAttribute.Add(attribut);
            Log.Info("got new attribute data for {0}: {1}", artikel.Name, attribut.Titel + ": " + attribut.Wert);
            return true;
        }

    }
}
