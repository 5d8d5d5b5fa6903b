/*
 * Connects a shop to Idealo in two ways. Articles are checked, rendered as semicolon-separated CSV
 * rows through a DotLiquid template, and pushed through FeedUploadTask into a hosted feed. Orders,
 * confirmations, cancellations, refunds and shipping notices go straight to Idealo's order API.
 * OnCreate must run first: it picks the API version, builds the CSV header and row template
 * (adding configured custom attribute columns), and registers the feed name and header when the
 * stored flag or header hash is out of date. Order calls build requests through CreateRequestOld
 * or CreateRequestNew, and every response passes through the Handle overloads, which turn
 * non-success status codes into ItemError lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exceptions.Web;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace.Enums;
using Draderel.Marketplace.Hitmeister.Exchange;
using Draderel.Marketplace.Idealo.Models;
using Draderel.Utils;

namespace Draderel.Marketplace.Idealo
{
  public class IdealoConnector : MarketplaceConnector
  {
    private bool DEBUG;

    /// <summary>
    /// Static, so it holds for every connector in the process; when true, v2 order requests and
    /// token requests use the sandbox base URL instead of the live one.
    /// </summary>
    private static bool UseSandbox = false;

    private const string VERSION_V1 = "v1";
    private const string VERSION_V2 = "v2";
    /// <summary>
    /// Set to v2 in OnCreate when the shop uses the v2 API. It is part of every request path, and
    /// CreateRequestOld hands off to CreateRequestNew once it holds v2, so OnCreate has to run
    /// before any order call.
    /// </summary>
    public string Version = VERSION_V1;

    private const string URL_OLD = "https://checkout-api.idealo.com";
    private const string URL_NEW = "https://orders.idealo.com/api";
    private const string URL_NEW_SANDBOX = "https://orders-sandbox.idealo.com/api";
    private string url = URL_OLD;

    private Common.Settings.Access.IdealoAccess _access;

    /// <summary>
    /// Carrier names sent with v1 fulfilment. For a carrier not listed, SetVersendet passes the
    /// shipping info's own carrier text as the fallback to Get, so the carrier field is not left
    /// empty.
    /// </summary>
    private static readonly Dictionary<VersandDienstleister, string> AllowedLogistiker = new Dictionary<VersandDienstleister, string>()
        {
            {VersandDienstleister.Dp, "Deutsche Post"},
            {VersandDienstleister.Dpd, "DPD"},
            {VersandDienstleister.Hermes, "Hermes"},
            {VersandDienstleister.Fedex, "FedEx"},
            {VersandDienstleister.Dhl, "DHL"},
            {VersandDienstleister.Ups, "UPS"},
            {VersandDienstleister.Gls, "GLS"},
            {VersandDienstleister.Iloxx, "iloxx"},
            {VersandDienstleister.Go, "GO!"},
            {VersandDienstleister.NoxxsLogistics, "Noxxs Logistic"},
            {VersandDienstleister.Midway, "Midway"},
            {VersandDienstleister.Tomba, "TOMBA"},
            {VersandDienstleister.DerCourier, "Der Courier"},
        };

    private Common.Settings.Shops.IdealoShopSettings _shopSettings;

    /// <summary>
    /// The base constructor's payment, currency and language lists are cleared and replaced. Only
    /// the five payment types below, euro and German remain supported for this marketplace.
    /// </summary>
    public IdealoConnector(UShop shop) : base(shop, "Idealo", Features.Bilder, Features.Ean, Features.Lagerbestand, Features.Artikelpflege, Features.Steuer, Features.Varianten, Features.Bestellungsabholung, Features.Bestellbestätigung, Features.Stornierung, Features.ExportWithoutAuth, Features.PreisabhängigeLieferkosten, Features.IgnoreAlreadyExistingOrder)
    {
      SupportedZahlungsarten.Clear();
      SupportedZahlungsarten.Add(Zahlungsart.PayPal);
      SupportedZahlungsarten.Add(Zahlungsart.PayPalPlus);
      SupportedZahlungsarten.Add(Zahlungsart.PayPalExpress);
      SupportedZahlungsarten.Add(Zahlungsart.AmazonPay);
      SupportedZahlungsarten.Add(Zahlungsart.Idealo);

      SupportedWaehrungen.Clear();
      SupportedWaehrungen.Add(Waehrung.EURO);

      SupportedLanguages.Clear();
      SupportedLanguages.Add(Sprache.Deutsch);

      // The version string is static and filled once. Later connectors skip this block once it has
      // content, but they run it again while it is still empty.
      if(!PARTNER_MERCHANT_SOLUTION_VERSION.HasContent())
      {
        try
        {
          var buildTime = DateTimeUtils.GetBuildTimeUtc(Assembly.GetExecutingAssembly());
          // A build time more than ten years in the past is treated as unreadable. The version
          // then stays empty rather than carrying that date.
          if(buildTime > DateTime.Now.AddYears(-10))
          {
            var build = $"(Build vom: {buildTime.ToLocalTime():dd.MM.yyyy HH:mm:ss} Uhr UTC)";
            PARTNER_MERCHANT_SOLUTION_VERSION = $"{VersionUtils.Version} {build}";
          }
        }
        catch(Exception exception)
        {
          // When the build time cannot be read, the version is still set, with an "unknown build"
          // suffix, so the v2 header always gets a value after this path.
          Log.Warning(exception);
          PARTNER_MERCHANT_SOLUTION_VERSION = $"{VersionUtils.Version} (unknown build)";
        }
      }
    }

    /// <summary>
    /// Upper bound declared to the base connector; AddSetArtikelOrVako itself only considers the
    /// first five images that have a WaWi id.
    /// </summary>
    public override int MaxPicturesOnMarketplace => 50;
    private const string PARTNER_MERCHANT_SOLUTION = "unicorn 2";
    /// <summary>
    /// Sent as the Partner-Merchant-Solution-Version header on v2 and token requests; filled by the
    /// constructor.
    /// </summary>
    private static string PARTNER_MERCHANT_SOLUTION_VERSION;
    private const string INTEGRATION_PARTNER = "telmevik software GmbH";
    private const string INTERFACE_VERSION = "unknown";

    // CSV
    private Utils.DotLiquid _dotLiquid;
    /// <summary>
    /// Default feed name registered with the feed service; GetFeedUrl also falls back to it when no
    /// name is passed.
    /// </summary>
    private const string FeedName = "idealo.csv";
    private string _feedName;
    /// <summary>
    /// Extra CSV column names added in OnCreate for configured custom attributes, in the order they
    /// were appended to the header; handed to each IdealoArtikel built for upload.
    /// </summary>
    private readonly List<string> _customAttributes = new List<string>();

    /// <summary>
    /// Must run before uploads or order calls: it loads the typed shop and access settings, chooses
    /// the API version, builds the template and registers feed metadata. Registration failures are
    /// only logged, so creation itself never fails on them.
    /// </summary>
    public override void OnCreate()
    {
      base.OnCreate();
      _shopSettings = ShopSettings.To<Common.Settings.Shops.IdealoShopSettings>();
      _access = ShopSettings.Access.To<Common.Settings.Access.IdealoAccess>();

      if(_shopSettings.UseIdealoV2Api)
        Version = VERSION_V2;

      // CSV
      var headers = "sku;ean;han;hersteller;produktname;preis;spezialpreis;lieferzeit;produktgruppe;produktbeschreibung;produkt_url;bild_url;farbe;groesse;versandkosten;vorkasse;nachnahme;kreditkarte;paypal;rechnung;sofortueberweisung;amazon_pay;google_pay;skrill;giropay;bankeinzug;versandkommentar;grundpreis;gutschein;energieeffizienzklasse;gebindestueckzahl;pfandwert;direktkauf_freigabe;direktkauf_versandart;direktkauf_freigegebene_stueckzahl;direktkauf_lieferkosten_bis_zum_aufstellort;direktkauf_kosten_altgeraetemitnahme;direktkauf_repricing;pzn;dioptrien_sphaere;basiskurve;durchmesser;zylinder;achse;addition;kraftstoffeffizienz_kek;nasshaftung_nhk;externes_rollgeraeusch_rg;rollgeraeuschklasse_rgk;condition;";
      // One placeholder per fixed header column, in the same order. The final CustomAttributes
      // placeholder fills the extra columns appended to the header below, and it is exempted from
      // escaping further down so its own separators survive.
      var items = "{{Sku}};{{Ean}};{{Han}};{{Hersteller}};{{Produktname}};{{Preis}};{{Spezialpreis}};{{Lieferzeit}};{{Produktgruppe}};{{Produktbeschreibung}};{{ProduktUrl}};{{BildUrl}};{{Farbe}};{{Größe}};{{Versandkosten}};{{Vorkasse}};{{Nachnahme}};{{Kreditkarte}};{{PayPal}};{{Rechnung}};{{Sofortüberweisung}};{{AmazonPay}};{{GooglePay}};{{Skrill}};{{Giropay}};{{Bankeinzug}};{{Versandkommentar}};{{Grundpreis}};{{Gutschein}};{{Energieeffizienzklasse}};{{Gebindestückzahl}};{{Pfandwert}};{{DirektkaufFreigabe}};{{DirektkaufVersandart}};{{DirektkaufFreigegebeneStückzahl}};{{DirektkaufLieferkostenBisZumAufstellort}};{{DirektkaufKostenAltgerätemitnahme}};{{DirektkaufRepricing}};{{Pzn}};{{DioptrienSphäre}};{{Basiskurve}};{{Durchmesser}};{{Zylinder}};{{Achse}};{{Addition}};{{KraftstoffeffizienzKEK}};{{NasshaftungNHK}};{{ExternesRollgeräuschRG}};{{RollgeräuschklasseRGK}};{{Condition}};{{CustomAttributes}}";


      try
      {
        // Each configured attribute is mapped to a header name. Empty names are skipped, as are
        // names already contained in the header; because this is a plain substring test, a name
        // such as "farbe" is dropped because that column already exists. A failing attribute is
        // logged and the rest continue.
        foreach(var customAttribute in _shopSettings.CustomAttributes)
        {
          try
          {
            var header = Models.IdealoArtikel.GetHeaderName(customAttribute);
            if(header.HasContent() && !headers.Contains(header))
            {
              _customAttributes.Add(header);
              headers = $"{headers}{header};";
            }
          }
          catch(Exception exception)
          {
            Log.Warning(exception, Shop);
          }
        }
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }

      // Rendered values are escaped and newlines converted before they are placed in a row. This
      // is needed because any semicolon or line break inside a value would otherwise break the CSV
      // structure.
      _dotLiquid = new Utils.DotLiquid(items, headers)
      {
        EscapeStrings = true,
        ConvertNewLineToHtml = true
      };
      // CustomAttributes is rendered as-is, since its value already carries several columns
      // separated by semicolons.
      _dotLiquid.AddNotEscapeableProperty("CustomAttributes");

      _feedName = FeedName;

      try
      {
        // FeedNameUploaded and HeaderHash persist in ShopSettings, so these calls only go out when
        // the name was never registered or the header changed since the last registration, for
        // example after a custom attribute was added.
        if(!ShopSettings.FeedNameUploaded)
          SetFeedName();

        if(!ShopSettings.HeaderHash.Equals(_dotLiquid.HeaderHash))
          SetHeader();
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }
    }

    /// <summary>
    /// Registers the feed name with the feed service. The flag is set and the settings saved only
    /// inside the success callback, so on failure it stays false and the next OnCreate or feed
    /// error tries again.
    /// </summary>
    private void SetFeedName()
    {
      try
      {
        FeedUploadTask.Sync(FeedAction.SetFeedName, _feedName, LicenceKey, Shop.Id, (success) =>
        {
          ShopSettings.FeedNameUploaded = true;
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
        }, Log.Warning);
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }
    }

    /// <summary>
    /// Replaces the feed header in three dependent steps: purge the feed, send the new header, then
    /// store its hash and reschedule every article for modification. Each step runs only if the
    /// previous one's success callback ran before Sync returned, because the flags are read right
    /// afterwards. If the purge fails, the old hash remains and a later call retries.
    /// </summary>
    private void SetHeader()
    {
      try
      {
        // Checked again here because error handlers call this directly after overwriting
        // HeaderHash, and OnCreate's own check may be stale by the time it runs.
        if(!ShopSettings.HeaderHash.Equals(_dotLiquid.HeaderHash))
        {
          bool purgeSuccessed = false;
          FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id, (success) =>
          {
            purgeSuccessed = true;
          }, Log.Warning);

          if(purgeSuccessed)
          {
            bool newHeaderSuccessed = false;
            FeedUploadTask.Sync(FeedAction.SetHeader, _dotLiquid.Header, LicenceKey, Shop.Id, (success) =>
            {
              newHeaderSuccessed = true;
              ShopSettings.HeaderHash = _dotLiquid.HeaderHash;
              ExceptionUtils.DoCatched(() =>
              {
                SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
              }, false);
            }, Log.Warning);

            if(newHeaderSuccessed)
            {
              ExceptionUtils.DoCatched(() =>
              {
                // After a successful header change the feed is empty. Rescheduling all articles as
                // modified makes each row be rendered and uploaded again with the new columns.
                Common.Database.Unicorn.UArtikel.ReSchedule(Unicorn, Shop, ActionValue.Mod, "HeaderHasChanged");
              }, false);
            }
          }
        }
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }
    }

    /// <summary>
    /// Tells the base connector to confirm every fetched order, which leads to
    /// SetAuftragsbestätigung being called for each one.
    /// </summary>
    public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.Immer;

    /// <summary>
    /// AddArtikel, SetArtikel, AddVako and SetVako all share AddSetArtikelOrVako, because a feed
    /// upload of an item's row covers both creation and update.
    /// </summary>
    public override void AddArtikel(Common.Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      Log.Verbose("Adding artikel {0}", artikel);
      AddSetArtikelOrVako(artikel, onSuccess, onError);
    }

    public override void SetArtikel(Common.Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      Log.Verbose("Updating artikel {0}", artikel);
      AddSetArtikelOrVako(artikel, onSuccess, onError);
    }

    /// <summary>
    /// A variation is uploaded as its own feed row; the parent article is only used for the log
    /// message.
    /// </summary>
    public override void AddVako(Common.Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      Log.Verbose("Adding vako {0}::{1}", artikel, vako);
      AddSetArtikelOrVako(vako, onSuccess, onError);
    }

    public override void SetVako(Common.Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      Log.Verbose("Updating vako {0}::{1}", artikel, vako);
      AddSetArtikelOrVako(vako, onSuccess, onError);
    }

    /// <summary>
    /// Validates the item, makes sure at least one image is uploaded, renders it as one CSV row and
    /// stores it under the item's WawiId. All validation problems are gathered first and reported
    /// together through onError, and nothing is uploaded while any remain.
    /// </summary>
    private void AddSetArtikelOrVako(Common.Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      // Variation parents are rejected outright, since only concrete items become rows in the
      // feed.
      if(artikel.IsVakoParent)
      {
        onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
        return;
      }

      var uploadErrors = CheckArtikelPricing(artikel);

      ExceptionUtils.DoCatched(() =>
      {
        Common.Database.Unicorn.UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel);
      }, false);

      if(artikel.Ean.IsNullOrEmpty()) uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoEan);
      if(artikel.Mpn.IsNullOrEmpty()) uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoMPN);
      if(artikel.Hersteller == null || artikel.Hersteller.Name.IsNullOrEmpty()) uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoManufacturer);
      // The final price must be at least 0.01 and stock must be above zero. For example, a price
      // of 0.009 or a stock of 0 each add an error.
      if(artikel.FinalPreis < 0.01m) uploadErrors.Add(ItemError.Artikel.Preise.PriceMustBeGreater0);
      if(artikel.Lagerbestand <= 0m) uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoStock);
      // Names that are empty or still the default placeholder text are rejected.
      if(artikel.Name.IsNullOrEmpty() || Constants.IsDefaultText(artikel.Name)) uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoName);

      // Only the first five images with a WaWi id above zero are considered. An image with a URL
      // counts as uploaded. An image without one gets its data loaded if missing and is uploaded
      // through ArtikelBildUploadTask, and it counts only if a URL is set afterwards.
      var bilder = artikel.ArtikelBilder.Where(b => b.WawiId > 0).Take(5).ToList();
      int imagesUploaded = 0;

      bool newImages = false;
      foreach(var bild in bilder)
      {
        if(bild.Url.HasContent())
        {
          imagesUploaded++;
        }
        else
        {
          if(bild.Image == null)
            Draderel.Wawi.JTL.NewTable.TArtikelBildContent.LoadImageData(Wawi, Shop, bild, bild.ArtikelWawiId);
          if(bild.Image != null)
          {
            new ArtikelBildUploadTask(bild, LicenceKey).OnCreate();
            newImages = true;
            if(bild.Url.HasContent())
              imagesUploaded++;
          }
        }
      }

      // After new uploads, upload state is checked again and the count restarts from zero over the
      // same five images. This way an image counted in the first pass is not counted twice.
      if(newImages)
      {
        ExceptionUtils.DoCatched(() =>
        {
          Common.Database.Unicorn.UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel);
        }, false);
        imagesUploaded = 0;
        foreach(var bild in bilder)
        {
          if(bild.Url.HasContent())
          {
            imagesUploaded++;
          }
        }
      }

      // Example: five images all lacking data and URL give a count of 0, which adds the picture
      // error.
      if(imagesUploaded == 0) uploadErrors.Add(ItemError.Artikel.Bilder.ArticleMustHaveAtLeastOnePicture);

      if(uploadErrors.Count > 0)
      {
        onError(uploadErrors);
        return;
      }



      Models.IdealoArtikel idealoArtikel = null;
      try
      {
        // A conversion failure is logged and reported as a single generic error, because the
        // exception itself is not passed on.
        idealoArtikel = new Models.IdealoArtikel(artikel, Unicorn, Shop, ShopSettings, MarketplaceSettings, _shopSettings, _customAttributes);
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }

      if(idealoArtikel == null)
      {
        onError(new ItemError("Could not convert Artikel to IdealoArtikel").ToList());
        return;
      }

      // The row is stored as a file named after the WawiId. On success ShopId is set to that same
      // string, so a WawiId of 4711 gives file "4711" and ShopId "4711", which is what
      // DeleteArtikel later removes.
      FeedUploadTask.Sync(FeedAction.AddEditFile, _dotLiquid.Render(idealoArtikel), artikel.WawiId.ToString(), LicenceKey, Shop.Id, (successUrl) =>
      {
        artikel.ShopId = artikel.WawiId.ToString();
        onSuccess(artikel.ShopId);
      }, (error) =>
      {
        // A missing feed name on the service side resets the stored flag, saves it and
        // re-registers the name. The item is still reported as failed, so it is retried on a later
        // run.
        if(error is FeedNameMissingException)
        {
          ShopSettings.FeedNameUploaded = false;
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
          SetFeedName();
        }

        if(error is HeaderNameMissingException)
        {
          // Overwriting the hash with this marker makes it differ from the template's hash, so
          // SetHeader goes ahead with purge, header upload and rescheduling of all articles.
          ShopSettings.HeaderHash = "header is missing";
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
          SetHeader();
        }

        onError(new ItemError(error.FullMessage()).ToList());
      });
    }

    /// <summary>
    /// Returns a possibly empty list of marketplace-level blockers. A null article gives an empty
    /// list. An exception is logged, and the errors collected up to that point are still returned.
    /// </summary>
    private List<ItemError> CheckArtikelPricing(Common.Artikel artikel)
    {
      var uploadErrors = new List<ItemError>();
      if(artikel == null)
        return uploadErrors;

      try
      {
        // When ShopInsteadOfTrigger is set, the article must be assigned to that WaWi shop id.
        // With a setting of 3 and an article assigned to shops 1 and 2, the not-active error is
        // added.
        if(ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.TrueForAll(s => s.WawiId != ShopSettings.ShopInsteadOfTrigger))
          uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);

        if(artikel.Unverkaeuflich)
          uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);

        if(!artikel.HasPrice)
          uploadErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }

      return uploadErrors;
    }

    /// <summary>
    /// Deletes the row stored under the article's WawiId, matching the file name used when
    /// uploading. Missing feed name or header get the same recovery as in AddSetArtikelOrVako
    /// before the error is reported.
    /// </summary>
    public override void DeleteArtikel(Common.Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      Log.Verbose("Deleting artikel {0}", artikel);
      FeedUploadTask.Sync(FeedAction.DeleteFile, artikel.WawiId.ToString(), LicenceKey, Shop.Id, (success) =>
      {
        onSuccess(artikel.ShopId);
      }, (error) =>
      {
        if(error is FeedNameMissingException)
        {
          ShopSettings.FeedNameUploaded = false;
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
          SetFeedName();
        }

        if(error is HeaderNameMissingException)
        {
          ShopSettings.HeaderHash = "header is missing";
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
          SetHeader();
        }

        onError(new ItemError(error.FullMessage()).ToList());
      });
    }

    /// <summary>
    /// Same as DeleteArtikel, but the file removed is the one named after the variation's own
    /// WawiId.
    /// </summary>
    public override void DeleteVako(Common.Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      Log.Verbose("Deleting vako {0}::{1}", artikel, vako);
      FeedUploadTask.Sync(FeedAction.DeleteFile, vako.WawiId.ToString(), LicenceKey, Shop.Id, (success) =>
      {
        onSuccess(vako.ShopId);
      }, (error) =>
      {
        if(error is FeedNameMissingException)
        {
          ShopSettings.FeedNameUploaded = false;
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
          SetFeedName();
        }

        if(error is HeaderNameMissingException)
        {
          ShopSettings.HeaderHash = "header is missing";
          ExceptionUtils.DoCatched(() =>
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }, false);
          SetHeader();
        }

        onError(new ItemError(error.FullMessage()).ToList());
      });
    }

    /// <summary>
    /// Builds the public feed address from licence key, shop id and feed name, using the default
    /// name when none is given.
    /// </summary>
    public override string GetFeedUrl(bool force = false, string feedName = null)
    {
      return FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id, feedName ?? FeedName);
    }

    /// <summary>
    /// Reads a CSV stream with the IdealoArtikel column map and passes each converted row to
    /// onArtikel, one at a time.
    /// </summary>
    public override void GetArtikel(Action<Common.Artikel> onArtikel, StreamReader streamReader)
    {
      Utils.Csv.MapCsvActionOnResult<Models.IdealoArtikel, Models.IdealoArtikelCsvMap>(idealoArtikel =>
      {
        onArtikel(idealoArtikel.ToArtikel());
      }, streamReader);
    }

    /// <summary>
    /// Empties the whole hosted feed. The outcome is only logged; no stored hash or flag is
    /// changed.
    /// </summary>
    public override void Purge()
    {
      FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id, (success) =>
      {
        Log.Info($"Purge successed for shop {Shop}");
      }, Log.Warning);
    }

    /// <summary>
    /// With v1 a single call returns all open orders. With v2, pages are fetched from 0 until one
    /// comes back empty; for example, 230 orders at page size 100 give pages of 100, 100 and 30,
    /// and page 3 ends the loop. A failed page also returns an empty list and stops paging.
    /// </summary>
    public override List<Bestellung> Bestellungen
    {
      get
      {
        var bestellungen = new List<Bestellung>();
        List<Bestellung> pageBestellungen;
        for(var page = 0; (pageBestellungen = GetBestellungen(page)).Count > 0; page++)
        {
          bestellungen.AddRange(pageBestellungen);
          if(!_shopSettings.UseIdealoV2Api)
            break;
        }
        return bestellungen;
      }
    }

    /// <summary>
    /// Fetches one v2 order by its Idealo id and converts it. It returns null when the request
    /// reports an error, the order is missing, or conversion fails or returns null. Errors from
    /// Handle are dropped here, so callers only see null.
    /// </summary>
    private Bestellung GetBestellung(string idealoOrderId)
    {
      Bestellung bestellung = null;

      try
      {
        // The doubled braces in the interpolated string leave a literal {idealoOrderId} in the
        // path, which WithPathParameter then replaces with the id.
        Handle(CreateRequestNew($"orders/{{idealoOrderId}}")
          .WithPathParameter("{idealoOrderId}", idealoOrderId)
          .Get<IdealoOrderNew>(), (error) =>
          {
          }, (order) =>
          {
            if(order != null)
            {
              try
              {
                var orderBestellung = order.ToBestellung(Unicorn, Shop, ShopSettings, _shopSettings);
                if(orderBestellung != null)
                  bestellung = orderBestellung;
              }
              catch(Exception exception)
              {
                Log.Warning($"{nameof(IdealoConnector)}.{nameof(GetBestellung)}()\r\nAPIv2\r\n - order: {order}\r\n{exception.Message}", Shop);
              }
            }

          });
      }
      catch(Exception exception)
      {
        Log.Warning($"IdealoConnector.GetBestellung()\r\nAPIv2\r\n - idealoOrderId: {idealoOrderId}\r\n{exception.Message}", Shop);
      }

      return bestellung;
    }

    /// <summary>
    /// Returns one page of converted orders; exceptions are logged and yield an empty list. Page is
    /// only used by the v2 branch, as v1 has no paging.
    /// </summary>
    private List<Bestellung> GetBestellungen(int page)
    {
      var bestellungen = new List<Bestellung>();

      if(!_shopSettings.UseIdealoV2Api)
      {

        try
        {
          Handle(CreateRequestOld($"orders")
            .Get<List<IdealoOrder>>(), (error) =>
            {
            }, (orders) =>
            {
              bestellungen.AddRange(orders.Select(order => order.ToBestellung(Unicorn, Shop, ShopSettings, _shopSettings)));
            });
        }
        catch(Exception exception)
        {
          Log.Warning(exception, Shop);
        }

      }
      else
      {
        try
        {

          // BestellungZeitraum is a number of days to look back; a value of 7 filters from
          // midnight seven days before today.
          var zeitraum = (int) ShopSettings.BestellungZeitraum;
          string zeitRaumString;
          // The date is followed by a percent-encoded time and offset, which decodes to
          // T00:00+02:00, so the query value is already URL-encoded here.
          zeitRaumString = DateTime.Today.AddDays(-zeitraum).ToString("yyyy-MM-dd") + "T00%3A00%2B02%3A00";

          // Only unacknowledged orders in PROCESSING status since the cut-off are requested, 100
          // per page.
          Handle(CreateRequestNew("orders")
            .WithQueryParameter("pageNumber", page.ToString())
            .WithQueryParameter("pageSize",  "100")
            .WithQueryParameter("from", zeitRaumString)
            .WithQueryParameter("status", "PROCESSING")
            .WithQueryParameter("acknowledged", "false")
            .Get<IdealoOrderNewContainer>(), (error) =>
            {
              // On an invalid token a new one is requested right away. This poll still returns no
              // orders, and the next poll uses the new token.
              if(error.Any(e =>
                e.Code == ItemError.Sonstiges.Authentifizierung.TokenInvalid.Code))
              {
                if(CreateAccessToken())
                {
                  Log.Warning("Token was invalid, but unicorn has automatically created a new one. Please try again in 1 minute.");
                }
                else
                {
                  Log.Warning("Token was invalid, unicorn could NOT automatically created a new one. Please contact support for more help.");
                }
              }
            }, (orders) =>
            {
              if(orders != null && orders.Content != null)
              {
                foreach(var order in orders.Content)
                  try
                  {
                    // Each order is converted inside its own try, so one bad order is logged and
                    // skipped without losing the rest of the page; null results are skipped too.
                    var orderBestellung = order.ToBestellung(Unicorn, Shop, ShopSettings, _shopSettings);
                    if(orderBestellung != null)
                      bestellungen.Add(orderBestellung);
                  }
                  catch(Exception exception)
                  {
                    Log.Warning($"{nameof(IdealoConnector)}.{nameof(GetBestellungen)}()\r\nAPIv2\r\n - order: {order}\r\n{exception.Message}",
                      Shop);
                  }
              }
            });
        }
        catch(Exception exception)
        {
          Log.Warning($"IdealoConnector.GetBestellungen()\r\n{exception.Message}", Shop);
        }
      }

      return bestellungen;
    }

    /// <summary>
    /// Sends the WaWi order number, cut to 127 characters, to Idealo as the merchant order number,
    /// using a v1 PUT or a v2 POST. Success is set only by the success callback, so exceptions and
    /// error responses both end in onError.
    /// </summary>
    public override void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess,
        Action<List<ItemError>> onError)
    {
      bool success = false;
      List<ItemError> ie = null;

      if(!_shopSettings.UseIdealoV2Api)
      {

        try
        {
          var response = CreateRequestOld($"order/{info.Bestellung.ShopId}")
            .Put(new IdealoOrder {MerchantOrderNo = info.Bestellung.WawiAuftragsNummer.Cut(127, Points.Continuous)});
          if (response != null)
            Handle(response, (error) =>
              {
                ie = error;
                success = false;
              },
              () =>
              {
                success = true;
              });
        }
        catch (Exception exception)
        {
          Log.Warning(exception, Shop);
        }

      }
      else
      {

        try
        {

          var response = CreateRequestNew($"orders/{{idealoOrderId}}/merchant-order-number")
            .WithPathParameter("{idealoOrderId}", info.Bestellung.ShopId)
            .Post(new IdealoOrderNew
            {
              MerchantOrderNumber = info.Bestellung.WawiAuftragsNummer.Cut(127, Points.Continuous)
            });
          if(response != null)
            Handle(response, (error) =>
              {
                ie = error;
                success = false;
              },
              () =>
              {
                success = true;
              });
        }
        catch(Exception exception)
        {
          Log.Warning($"IdealoConnector.SetAuftragsbestätigung()\r\n{exception.Message}", Shop);
        }
      }


      if(success)
        onSuccess(info.Bestellung);
      else
      {
        // Guarantees onError always gets at least one entry, even when the failure came from an
        // exception that produced no ItemError.
        if(ie == null)
          ie = new List<ItemError>();
        if(ie.Count == 0)
          ie.Add(new ItemError("Could not set order confirmation"));

        onError(ie);
      }
    }

    /// <summary>
    /// v1 revokes the whole order with reason MERCHANT_DECLINE. v2 first loads the order, then
    /// sends one revocation per order line, identified by its SKU.
    /// </summary>
    public override void SetStorno(Storno storno, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      if(!_shopSettings.UseIdealoV2Api)
      {

        bool success = false;
        List<ItemError> ie = null;

        try
        {
          var response = CreateRequestOld($"order/{storno.Bestellung.ShopId}/revocation")
            .Put(new IdealoOrder {Reason = "MERCHANT_DECLINE"});
          if(response != null)
            Handle(response, (error) =>
              {
                ie = error;
                success = false;
              },
              (suc) =>
              {
                success = true;
              });
        }
        catch(Exception exception)
        {
          Log.Warning(exception, Shop);
        }

        if(success)
          onSuccess("");
        else
        {
          if(ie == null)
            ie = new List<ItemError>();
          if(ie.Count == 0)
            ie.Add(new ItemError("Could not set order cancellation"));

          onError(ie);
        }

      }
      else
      {

        bool success = false;
        List<ItemError> ie = new List<ItemError>();

        try
        {

          // The v2 order is fetched again to obtain its lines. A missing order or one without
          // lines fails immediately with a specific error.
          var bestellung = GetBestellung(storno.Bestellung.ShopId);
          if (bestellung == null)
          {
            onError(ItemError.Bestellungen.OrderNotFound.ToList());
            return;
          }

          if(bestellung.Artikel.Count == 0)
          {
            onError(ItemError.Bestellungen.OrderLineIdIsMissing.ToList());

            return;
          }

          // success becomes true once any line's revocation is accepted, and ie holds the errors
          // of the most recently failing line. So a partly accepted cancellation is reported as
          // success.
          foreach(var artikel in bestellung.Artikel)
          {
            try
            {
              var response = CreateRequestNew($"orders/{{idealoOrderId}}/revocations")
                .WithPathParameter("{idealoOrderId}", storno.Bestellung.ShopId)
                .Post(new SetRevokeOrderNew
                {
                  Sku = artikel.ArtikelNummer,
                  Reason = "MERCHANT_DECLINE"
                });
              if(response != null)
                Handle(response, (error) =>
                  {
                    ie = error;
                  },
                  () =>
                  {
                    success = true;
                  });
            }
            catch(Exception exception)
            {
              Log.Warning($"{nameof(IdealoConnector)}.{nameof(SetStorno)}()\r\n artikel: {artikel}\r\n{exception.Message}", Shop);
            }
          }
        }
        catch(Exception exception)
        {
          Log.Warning($"IdealoConnector.SetStorno()\r\n{exception.Message}", Shop);
        }


        if(success)
          onSuccess("");
        else
        {
          if(ie == null)
            ie = new List<ItemError>();
          if(ie.Count == 0)
            ie.Add(new ItemError("Could not set order cancellation"));

          onError(ie);
        }
      }
    }

    /// <summary>
    /// With v1 no request is made and success is reported at once. With v2 a refund is sent only
    /// for orders paid through Idealo, and it is always for the order's full Gesamtkosten in its
    /// currency's ISO code.
    /// </summary>
    public override void SetRefund(Storno storno, Action<string> onSuccess, Action<List<ItemError>> onError)
    {
      if(!_shopSettings.UseIdealoV2Api)
      {
        onSuccess("");
      }
      else
      {
        bool success = false;
        List<ItemError> ie = new List<ItemError>();

        try
        {

          var bestellung = GetBestellung(storno.Bestellung.ShopId);
          if (bestellung == null)
          {
            onError(ItemError.Bestellungen.OrderNotFound.ToList());
            return;
          }

          // Orders paid by any other method are refused with PaymentOptionNotAllowed before a
          // request is sent.
          if(bestellung.Zahlungsart != Zahlungsart.Idealo)
          {
            onError(ItemError.Bestellungen.PaymentOptionNotAllowed.ToList());

            return;
          }

          if(bestellung.Artikel.Count == 0)
          {
            onError(ItemError.Bestellungen.OrderLineIdIsMissing.ToList());

            return;
          }

          var response = CreateRequestNew($"orders/{{idealoOrderId}}/refunds")
            .WithPathParameter("{idealoOrderId}", storno.Bestellung.ShopId)
            .Post(new SetRefundOrderNew
            {
              RefundAmount = bestellung.Gesamtkosten,
              Currency = bestellung.Waehrung.ToIso()
            });
            if(response != null)
              Handle(response, (error) =>
                {
                  ie = error;
                },
                () =>
                {
                  success = true;
                });
        }
        catch(Exception exception)
        {
          Log.Warning($"IdealoConnector.SetRefund()\r\n{exception.Message}", Shop);
        }


        if(success)
          onSuccess("");
        else
        {
          if(ie == null)
            ie = new List<ItemError>();
          if(ie.Count == 0)
            ie.Add(new ItemError("Could not set order refundet"));

          onError(ie);
        }
      }
    }

    /// <summary>
    /// Reports shipment to Idealo. v1 sends one fulfilment PUT based only on the first shipping
    /// info. v2 posts once per shipping info across all delivery notes. Both end in onSuccess(null)
    /// or an onError list that always has at least one entry.
    /// </summary>
    public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
    {
      List<ItemError> ie = null;
      if(!_shopSettings.UseIdealoV2Api)
      {
        var id = info.Bestellung.ShopId;
        bool success = false;
        VersandInfo idealoVersandInfo = null;
        try
        {
          // Any exception while collecting shipping infos is treated like having none, which ends
          // in the "Could not set shipping state" error.
          idealoVersandInfo = info.GetAllVersandInfos().FirstOrDefault();
        }
        catch(Exception exception)
        {
          Log.ReleaseVerbose(exception);
        }

        if(idealoVersandInfo == null)
        {

          onError(new ItemError("Could not set shipping state").ToList());
          return;
        }

        var code = idealoVersandInfo.TrackingNummer;

        try
        {
          ApiRequest.ApiResponse<string> response;
          // With a tracking number, the carrier comes from AllowedLogistiker or, if unlisted, from
          // the shipping info's own carrier text; both values are cut to 127 characters. Without a
          // tracking number an empty order body is sent.
          if(code.HasContent())
          {
            var versandDienstleister = idealoVersandInfo.TryMapVersandDienstleister();
            var carrier = AllowedLogistiker.Get(versandDienstleister, idealoVersandInfo.Versanddienstleister);

            response = CreateRequestOld($"order/{id}/fulfillment")
                .Put(new IdealoOrder
                    { TrackingNumber = code.Cut(127, Points.Continuous), Carrier = carrier.Cut(127, Points.Continuous) });
          }
          else
          {
            response = CreateRequestOld($"order/{id}/fulfillment")
              .Put(new IdealoOrder());
          }
          if (response != null)
            Handle(response, (error) =>
              {
                ie = error;
                success = false;
              },
              (suc) =>
              {
                success = true;
              });
        }
        catch (Exception exception)
        {
          Log.Warning(exception, Shop);
        }

        if (success)
          onSuccess(null);
        else
        {
          if (ie == null)
            ie = new List<ItemError>();
          if (ie.Count == 0)
            ie.Add(new ItemError("Could not set shipping state"));

          onError(ie);
        }
        return;
      }
      else
      {
        bool success = false;

        // Delivery notes without shipping infos are skipped. If none have any, no request is sent,
        // and the shared error block after this branch reports the failure.
        foreach(var lieferscheinVersandInfo in info.LieferscheinVersandInfos)
        {
          if(lieferscheinVersandInfo.VersandInfos.Count == 0)
            continue;

          foreach(var versandInfo in lieferscheinVersandInfo.VersandInfos)
          {
            var deliveryService = MapVersandDienstleister(versandInfo.TryMapVersandDienstleister());

            var trackingNumber = versandInfo.TrackingNummer;

            try
            {
              ApiRequest.ApiResponse response;
              // Tracking and carrier are sent only if both are present; an unmapped carrier makes
              // MapVersandDienstleister return null, so a body-less POST is sent instead. The
              // carrier name is cut to 31 characters.
              if(trackingNumber.HasContent() && deliveryService.HasContent())
              {
                response = CreateRequestNew($"orders/{{idealoOrderId}}/fulfillment")
                  .WithPathParameter("{idealoOrderId}", info.Bestellung.ShopId)
                  .Post(new SetFulfillmentNew
                  {
                    Carrier = deliveryService.Cut(31, Points.Continuous),
                    TrackingCode = new List<string>
                    {
                      trackingNumber
                    }
                  });
              }
              else
              {
                response = CreateRequestNew($"orders/{{idealoOrderId}}/fulfillment")
                  .WithPathParameter("{idealoOrderId}", info.Bestellung.ShopId)
                  .Post();
              }
              if(response != null)
                Handle(response, (error) =>
                  {
                    ie = error;
                  },
                  () =>
                  {
                    success = true;
                  });
            }
            catch(Exception exception)
            {
              Log.Warning($"IdealoConnector.SetVersendet()\r\n{exception.Message}", Shop);
            }
          }
        }

        // One accepted post is enough for success. Otherwise control falls through to the shared
        // error block below, which also fills in a generic message when ie is empty.
        if(success)
        {
          onSuccess(null);
          return;
        }
      }

      if(ie == null)
        ie = new List<ItemError>();
      if(ie.Count == 0)
        ie.Add(new ItemError("Could not set shipping state"));

      onError(ie);
    }

    /// <summary>
    /// Translates the internal carrier enum into the carrier names sent with v2 fulfilment. Any
    /// carrier not listed yields null, which SetVersendet treats as unknown and so sends no
    /// tracking data.
    /// </summary>
    private static string MapVersandDienstleister(VersandDienstleister versandDienstleister)
    {
      switch(versandDienstleister)
      {
        case VersandDienstleister.CargoInternational:
          return "Cargo";
        case VersandDienstleister.DerCourier:
          return "Der Courier";
        case VersandDienstleister.Dp:
          return "Deutsche Post";
        case VersandDienstleister.Dhl:
          return "DHL";
        case VersandDienstleister.Dpd:
          return "DPD";
        case VersandDienstleister.Fedex:
          return "FedEx";
        case VersandDienstleister.Gls:
          return "GLS";
        case VersandDienstleister.Go:
          return "GO!";
        case VersandDienstleister.Hermes:
          return "Hermes";
        case VersandDienstleister.Iloxx:
          return "iloxx";
        case VersandDienstleister.Midway:
          return "Midway";
        case VersandDienstleister.NoxxsLogistics:
          return "Noxxs Logistics";
        case VersandDienstleister.Tomba:
          return "TOMBA";
        case VersandDienstleister.Ups:
          return "UPS";
        case VersandDienstleister.EParcel:
          return "eparcel";
        case VersandDienstleister.Gdsk:
          return "GdSK";
        case VersandDienstleister.PaketAgEasyLox:
          return "paket.ag";
      }

      return null;
    }

    /// <summary>
    /// Replaces the connector's _access with the candidate settings' access, so later requests from
    /// this instance use those credentials. Because CreateRequestOld hands off to CreateRequestNew
    /// under v2, the check also follows the version chosen in OnCreate.
    /// </summary>
    public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
    {
      var success = true;
      try
      {
        _access = shopSettingsToValidate.Access.To<Common.Settings.Access.IdealoAccess>();

        // Only a token-invalid error, or a request that cannot be built (no token), makes
        // validation fail. Other errors, including network exceptions swallowed by the empty
        // catch, leave success true.
        var request = CreateRequestOld("orders");
        if(request == null)
          return false;

        Handle(request.Get<IdealoOrder>(), (error) =>
        {
          if(error.Any(er =>
               er.Code == ItemError.Sonstiges.Authentifizierung.TokenInvalid.Code))
          {
            success = false;
          }
        }, (orders) =>
        {
        });
      }
      catch
      {
      }

      return success;
    }


    /// <summary>
    /// param1 is a token checked against the orders endpoint. Without it, param2, param3 and param4
    /// are taken as client id, client secret and shop id, and each must be a non-empty string.
    /// Unlike the other overload, any exception here makes validation fail.
    /// </summary>
    public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null,
        object param4 = null)
    {
      var success = true;
      try
      {
        if (_access is null) _access = new Common.Settings.Access.IdealoAccess();

        if (param1 != null)
        {
          _access.Token = param1.ToString();

          Handle(CreateRequestOld("orders").Get<IdealoOrder>(), (error) =>
          {
            if(error.Any(er =>
                 er.Code == ItemError.Sonstiges.Authentifizierung.TokenInvalid.Code))
            {
              success = false;
            }
          }, (orders) =>
          {
          });
        }
        else if (string.IsNullOrEmpty(param2 as string))
        {
          Log.Warning("Client ID is null or empty!");
          return false;
        }
        else if (string.IsNullOrEmpty(param3 as string))
        {
          Log.Warning("Client password is null or empty!");
          return false;
        }
        else if (string.IsNullOrEmpty(param4 as string))
        {
          Log.Warning("Shop ID is null or empty!");
          return false;
        }
        else
        {
          _access.ClientId = param2.ToString();
          _access.ClientSecret = param3.ToString();
          _access.ShopId = param4.ToString();
          // Setting the expiry to the minimum value makes CreateRequestNew request a fresh token
          // before the test call, which is what actually checks the client credentials.
          _access.TokenExpiresAt = DateTime.MinValue;


          // The test query looks back 31 days, using the same percent-encoded time suffix as
          // GetBestellungen.
          var monthAgo = DateTime.Today.AddDays(-31);
          var fromDate = monthAgo.ToString("yyyy-MM-dd") + "T00%3A00%2B02%3A00";

          Handle(CreateRequestNew("orders")
            .WithQueryParameter("pageNumber", 1.ToString())
            .WithQueryParameter("pageSize", "100")
            .WithQueryParameter("from", fromDate)
            .WithQueryParameter("status", "PROCESSING")
            .WithQueryParameter("acknowledged", "false")
            .Get<IdealoOrderNewContainer>(), (error) =>
            {
              if(error.Any(er =>
                er.Code == ItemError.Sonstiges.Authentifizierung.TokenInvalid.Code))
              {
                success = false;
              }
            }, (orders) =>
            {
            });
        }
      }
      catch(Exception)
      {
        success = false;
      }

      return success;
    }

    public override List<ArtikelBaseFields> AssertBase()
    {
      return new List<ArtikelBaseFields>();
    }

    public override List<ArtikelFields> AssertArtikel()
    {
      return new List<ArtikelFields>();
    }

    public override List<KategorieFields> AssertKategorien()
    {
      return new List<KategorieFields>();
    }

    /// <summary>
    /// Exchanges client id and secret for a bearer token. On success it stores the token and its
    /// expiry in _access and saves the shop settings. It returns false when access or settings are
    /// missing, on an error response, or when the reply's token or shop id does not pass the checks
    /// below.
    /// </summary>
    private bool CreateAccessToken()
    {
      if(_access == null)
      {
        Log.Warning($"IdealoConnector.{nameof(CreateAccessToken)}()\r\nCould not generate access token, because _access was null", Shop);
        return false;
      }

      if(ShopSettings == null)
      {
        Log.Warning($"IdealoConnector.{nameof(CreateAccessToken)}()\r\nCould not generate access token, because ShopSettings was null", Shop);
        return false;
      }


      var apiRequest = new ApiRequest($"{(UseSandbox ? URL_NEW_SANDBOX : URL_NEW)}" +
          $"/{Version}/oauth/token",
          "application/x-www-form-urlencoded");
      // The body is passed through unchanged when it is a string; any other object becomes null,
      // because of the as-cast.
      apiRequest.ParameterSerializer = (o) => o as string;
      apiRequest.WithContentType("application/json");
      apiRequest.WithHeader("Partner-Merchant-Solution", PARTNER_MERCHANT_SOLUTION);
      apiRequest.WithHeader("Partner-Merchant-Solution-Version", PARTNER_MERCHANT_SOLUTION_VERSION);
      apiRequest.WithHeader("Integration-Partner", INTEGRATION_PARTNER);
      apiRequest.WithHeader("Interface-Version", INTERFACE_VERSION);
      apiRequest.WithHeader("ERP-Shop-System", "JTL-Wawi");

      try
      {
        Common.Database.DatabaseConnector.DoWith(wawi =>
        {
          var wawiVersion = Draderel.Wawi.JTL.Table.TVersion.GetVersion(wawi, Shop);
          if(wawiVersion != null && wawiVersion > new Version(1, 0, 0, 0))
            apiRequest.WithHeader("ERP-Shop-System-Version", wawiVersion.ToString());
        }, ShopSettings.JtlAccess);
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }

      // Builds HTTP Basic credentials from the UTF-8 bytes of "clientId:clientSecret",
      // base64-encoded.
      var authorization = Convert.ToBase64String(Encoding.UTF8.GetBytes(_access.ClientId + ":" + _access.ClientSecret));
      apiRequest.WithHeader("Authorization", "Basic " + authorization);

      var newTokenResponse = apiRequest.Post<IdealoAccessTokenResponse>(debugResult =>
      {
        Log.Verbose($"IdealoConnector.{nameof(CreateAccessToken)}()\r\naccess token response received");
      }, Utils.SecurityProtocolLevel.Tls12);
      bool success = false;
      Handle(newTokenResponse, errors =>
      {
      }, idealoResponse =>
      {
        // A reply is accepted only if the token is non-empty and the shop id is non-zero and
        // equals the configured one as text. A reply id of 12345 matches a configured "12345" but
        // not " 12345".
        if(!idealoResponse.AccessToken.HasContent())
        {
          Log.Warning($"IdealoConnector.{nameof(CreateAccessToken)}()\r\naccess_token was null or empty", Shop);
          success = false;
        }
        else if(idealoResponse.ShopId == 0)
        {
          Log.Warning($"IdealoConnector.{nameof(CreateAccessToken)}()\r\nshop_id was 0 (invalid)", Shop);
          success = false;
        }
        else if(!idealoResponse.ShopId.ToString().Equals(_access.ShopId))
        {
          Log.Warning($"IdealoConnector.{nameof(CreateAccessToken)}()\r\nshop_id was other, than merchant submitted in unicorn 2 gui, panel market access settings", Shop);
          success = false;
        }
        else
        {
          _access.Token = idealoResponse.AccessToken.Trim();
          success = true;
          // ExpiresIn is in seconds; 3600 sets the expiry one hour ahead. A value of zero or less
          // leaves the previous expiry untouched, and a minimum-value expiry means every request
          // fetches a token again.
          if(idealoResponse.ExpiresIn > 0)
          {
            _access.TokenExpiresAt = DateTime.Now.AddSeconds(idealoResponse.ExpiresIn);
          }

          try
          {
            SettingsConnector.SaveSettings(Unicorn, nameof(IdealoConnector), Shop, ShopSettings, true);
          }
          catch(Exception exception)
          {
            Log.Warning($"IdealoConnector.{nameof(CreateAccessToken)}()\r\n{exception.Message}", Shop);
          }
        }
      });

      return success;
    }

    /// <summary>
    /// Builds a v2 request under the configured shop id with the partner, interface and ERP headers
    /// and a bearer token. It returns null when access or settings are missing or a needed token
    /// refresh fails, so callers have to cope with a null request.
    /// </summary>
    private ApiRequest CreateRequestNew(string endpoint, Dictionary<string, object> parameters = null)
    {
      if(_access == null || ShopSettings == null)
        return null;

      var apiRequest = new ApiRequest($"{(UseSandbox ? URL_NEW_SANDBOX : URL_NEW)}" +
          $"/{Version}/shops/{_access.ShopId}/{endpoint}",
          "application/x-www-form-urlencoded");
      apiRequest.ParameterSerializer = (o) => o as string;
      apiRequest.WithContentType("application/json");
      apiRequest.WithHeader("Partner-Merchant-Solution", PARTNER_MERCHANT_SOLUTION);
      apiRequest.WithHeader("Partner-Merchant-Solution-Version", PARTNER_MERCHANT_SOLUTION_VERSION);
      apiRequest.WithHeader("Integration-Partner", INTEGRATION_PARTNER);
      apiRequest.WithHeader("Interface-Version", INTERFACE_VERSION);
      apiRequest.WithHeader("ERP-Shop-System", "JTL-Wawi");

      try
      {
        Common.Database.DatabaseConnector.DoWith(wawi =>
        {
          var wawiVersion = Draderel.Wawi.JTL.Table.TVersion.GetVersion(wawi, Shop);
          if(wawiVersion != null && wawiVersion > new Version(1, 0, 0, 0))
            apiRequest.WithHeader("ERP-Shop-System-Version", wawiVersion.ToString());
        }, ShopSettings.JtlAccess);
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }

      // Tokens are renewed one minute early: one expiring in 30 seconds is refreshed, while one
      // valid for 5 more minutes is kept.
      if(_access.TokenExpiresAt <= DateTime.Now.AddMinutes(1) && !CreateAccessToken())
      {
        return null;
      }

      apiRequest.WithHeader("Authorization", "Bearer " + _access.Token.Trim());

      // Extra parameters are sent as request headers, not as query values.
      if(parameters != null)
      {
        foreach(var kvp in parameters)
        {
          apiRequest.WithHeader(kvp.Key, kvp.Value);
        }
      }



      return apiRequest;
    }

    /// <summary>
    /// Builds a v1 request that passes the token as the "key" query value. When Version is v2 it
    /// returns CreateRequestNew's request for the same endpoint instead. It returns null when there
    /// is no access or no token.
    /// </summary>
    private ApiRequest CreateRequestOld(string endpoint, Dictionary<string, object> parameters = null)
    {
      if(Version == VERSION_V2)
        return CreateRequestNew(endpoint, parameters);

      if(_access == null || _access.Token.IsNullOrEmpty())
        return null;

      var apiRequest = new ApiRequest($"{URL_OLD}/{Version}/{endpoint}",
          "application/x-www-form-urlencoded");

      apiRequest.WithContentType("application/json");
      apiRequest.WithQueryParameter("key", _access.Token.Trim());

      if(parameters != null)
      {
        foreach(var kvp in parameters)
        {
          apiRequest.WithHeader(kvp.Key, kvp.Value);
        }
      }

      apiRequest.WithHeader("ERP-Shop-System", "JTL-Wawi");
      try
      {
        Common.Database.DatabaseConnector.DoWith(wawi =>
        {
          var wawiVersion = Draderel.Wawi.JTL.Table.TVersion.GetVersion(wawi, Shop);
          if(wawiVersion != null && wawiVersion > new Version(1, 0, 0, 0))
            apiRequest.WithHeader("ERP-Shop-System-Version", wawiVersion.ToString());
        }, ShopSettings.JtlAccess);
      }
      catch(Exception exception)
      {
        Log.Warning(exception, Shop);
      }
      apiRequest.WithHeader("Integration-Partner", "unicorn");
      apiRequest.WithHeader("Interface-Version", VersionUtils.Standardversion);
      return apiRequest;
    }





    /// <summary>
    /// The Handle overloads without a type argument add empty callbacks and a handler that never
    /// absorbs an error, then all arrive at the four-argument version.
    /// </summary>
    private static bool Handle(ApiRequest.ApiResponse response)
    {
      return Handle(response, errors => { });
    }

    private static bool Handle(ApiRequest.ApiResponse response, Action<List<ItemError>> onError)
    {
      return Handle(response, onError, () => { });
    }

    private static bool Handle(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action success)
    {
      return Handle(response, onError, success, e => false);
    }

    /// <summary>
    /// Only 200, 201, 202 and 204 count as success. Other responses take the error text from the
    /// body's wrapped Message, lowercased, and fall back to the status message or "Unknown". Any
    /// text containing "unauthorized" becomes TokenInvalid. The handle predicate can absorb an
    /// error; false is returned only when onError was called.
    /// </summary>
    private static bool Handle(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action success, Func<ItemError, bool> handle)
    {
      if(response.StatusCode == 200 || response.StatusCode == 201 || response.StatusCode == 202 || response.StatusCode == 204)
      {
        success();
      }
      else
      {
        var body = response.Body.TryMap(Unwrap).TryMap(b => b.ToLower()).GetOrDefault(response.StatusMessage.GetOrDefault("Unknown"));
        var error = body.ToLower().Contains("unauthorized") ? ItemError.Sonstiges.Authentifizierung.TokenInvalid : new ItemError(response.StatusCode, body);

        if(!handle(error))
        {
          onError(error.ToList());
          return false;
        }
      }

      return true;
    }

    private static void Handle<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success)
    {
      Handle(response, onError, success, e => false);
    }

    /// <summary>
    /// Any status from 200 to 207 is success, and the entity is passed to success. If the entity is
    /// absent, onError gets "No entity", yet the method still returns true.
    /// </summary>
    private static bool Handle<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success, Func<ItemError, bool> handle)
    {
      if(response.StatusCode >= 200 && response.StatusCode <= 207)
      {
        response.Entity.Apply(success).Handle(() =>
        {
          onError(new ItemError(response.StatusCode, "No entity").ToList());
        });
      }
      else
      {
        var body = response.Body.TryMap(Unwrap).TryMap(b => b.ToLower()).GetOrDefault(response.StatusMessage.GetOrDefault("Unknown"));
        // If the unwrapped message is empty, the raw body, or the status message, is used so the
        // error text is not blank.
        if(!body.HasContent())
          body = response.Body.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown"));
        var error = body.ToLower().Contains("unauthorized") ? ItemError.Sonstiges.Authentifizierung.TokenInvalid : new ItemError(response.StatusCode, body);

        if(!handle(error))
        {
          onError(error.ToList());
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns only the Message field of a JSON error body. A body whose message reads
    /// "Unauthorized" is then lowercased by the callers and mapped to TokenInvalid.
    /// </summary>
    private static string Unwrap(string json)
    {
      return JsonConvert.DeserializeObject<MessageWrapper>(json).Message;
    }
  }
}
