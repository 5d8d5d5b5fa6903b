/*
 * Connects one shop to a marketplace REST API to list, update and delete articles, import orders,
 * report shipments and cancellations, upload invoices and read shipping groups. Articles take one
 * of two paths. When the shop setting UseInventoryFeed is on, each article is rendered through the
 * shared DotLiquid template into one semicolon-separated feed record and sent with FeedUploadTask.
 * Otherwise it is posted or patched as a JSON unit. Every HTTP call is built by CreateRequest,
 * which signs it, and its response goes through the Handle overloads, which turn non-2xx responses
 * into ItemError values by matching the lowercased message text. OnCreate fills _shopSettings and
 * _access, which the feed paths and the request signer read, and several update and lookup paths
 * fall back to AddArtikel when the remote unit cannot be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exceptions.Web;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace.Hitmeister.Exchange;
using Draderel.Utils;
using static Draderel.Utils.ApiRequest;
using Draderel.Wawi.JTL.NewTable;
using Category = Draderel.Common.Interface.Kategorie;

namespace Draderel.Marketplace.Hitmeister
{
    /// <summary>
    /// One instance serves one UShop. Besides the inherited settings it keeps a typed settings
    /// view, the credentials, a cached shipping-group list and a daily-quota flag. Results are
    /// reported mostly through onSuccess and onError callbacks, not return values, so a caller must
    /// expect either callback to run zero, one or several times depending on the path taken.
    /// </summary>
    public class HitmeisterConnector : MarketplaceConnector
    {
        /// <summary>
        /// Character class of everything that is not an ASCII letter, digit, hyphen or whitespace.
        /// FixArtikelnummer removes every match, so "AB_12/3-x" becomes "AB123-x". SetArtikelSent
        /// uses a variant without the hyphen to try looser keys.
        /// </summary>
        private const string AlphaNumericMinus = @"[^a-zA-Z0-9\-\s]";

        #region dotLiquid

        /// <summary>
        /// The first string is the record template and the second is the feed header. Both list the
        /// same ten fields in the same order, so header column i names placeholder i, and a new
        /// column must be added at the same position in both. The instance is static and shared by
        /// every connector. Its HeaderHash is compared with the hash stored in the shop settings to
        /// decide whether the remote header must be replaced.
        /// </summary>
        private static readonly DotLiquid DotLiquid = new DotLiquid(
            "{{Ean}};{{Condition}};{{ListingPrice}};{{DeliveryTimeMin}};{{DeliveryTimeMax}};{{Comment}};{{OfferId}};{{Amount}};{{MinimumPrice}};{{ShippingGroup}}",
            "ean;condition;price;delivery_time_min;delivery_time_max;comment;offer_id;count;minimum_price;shipping_group");

        #endregion

        #region features

        /// <summary>
        /// Typed view of the shop settings. It stays null until OnCreate runs, and most readers use
        /// ?. so a null view behaves like inventory-feed mode being off.
        /// </summary>
        private HitmeisterShopSettings _shopSettings;
        /// <summary>
        /// Client and secret key that CreateRequest reads on every request to sign it.
        /// ValidateCredentials overwrites both after a successful check.
        /// </summary>
        private HitmeisterAccess _access;

        #endregion

        public override int MaxPicturesOnMarketplace => 50;

        #region FeedName

        /// <summary>
        /// Default feed file name. It is registered by SetFeedName and used by GetFeedUrl when the
        /// caller passes no name.
        /// </summary>
        private const string FeedName = "real.csv";

        /// <summary>
        /// Returns an empty string unless force is true or the shop uses the inventory feed. For
        /// example, force false with UseInventoryFeed null gives "", while force true with feedName
        /// null builds the URL from the licence key, the shop id and "real.csv".
        /// </summary>
        public override string GetFeedUrl(bool force = false, string feedName = null)
        {
            if (!force && _shopSettings?.UseInventoryFeed != true)
            {
                return string.Empty;
            }

            return Draderel.Common.Upload.FeedUploadTask.BuildFeedUrl(LicenceKey, Shop.Id, feedName ?? FeedName);
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Public list of lowercase snake_case attribute keys. Being readonly only stops the field
        /// from being reassigned; entries can still be added or removed through the list itself.
        /// </summary>
        public readonly List<string> Attributes = new List<string>
        {
            "ean",
            "title",
            "category",
            "description",
            "mpn",
            "picture",
            "list_price",
            "short_description",
            "additional_categories",
            "manufacturer",
            "target",
            "content_volume",
            "weight",
            "body_care_features",
            "quantity",
            "sun_protection_factor",
            "hair_colour",
            "material_composition",
            "performance",
            "colour",
            "contains_batteries",
            "length",
            "compatible_with_items",
            "waterproof",
            "compatible_with_manufacturer",
            "diameter",
            "diopter",
            "radius",
            "filling_capacity",
            "din_standard",
            "safety_guidelines",
            "grape_variety",
            "origin",
            "flavour",
            "vintage",
            "alcohol_content",
            "coffee_type",
            "decaffeinated",
            "light",
            "pattern",
            "clothing_size",
            "pant_size",
            "underbust_measurement",
            "cup_size",
            "socks_size",
            "shoe_size",
            "material",
            "ring_size",
            "hat_size",
            "glove_size",
            "belt_size",
            "display",
            "clockwork",
            "clock_face_colour",
            "watchstrap_colour",
            "width",
            "height",
            "depth",
            "mattress_hardness_grade",
            "form",
            "persons_count_max",
            "doors_count",
            "seat_height",
            "seat_depth",
            "energy_efficiency_class",
            "painting_motif",
            "artist",
            "bpjm_restriction",
            "fsk",
            "release_date",
            "media_storage_medium",
            "runtime",
            "actor",
            "director",
            "language",
            "subtitle",
            "sound_format",
            "film_genre",
            "music_format",
            "composer",
            "count_tracks",
            "tracks",
            "usk",
            "genre",
            "platforms",
            "isbn",
            "count_pages",
            "author",
            "binding",
            "books_genres",
            "reader",
            "operating_systems",
            "body_part",
            "size",
            "baby_size",
            "babyphone_range",
            "age_recommendation",
            "nappy_size",
            "weight_load_max",
            "jigsaw_pice_count",
            "jigsaw_motif",
            "eggs_count",
            "pasta_machine_type",
            "coffee_machine_features",
            "cups_count",
            "deep_fryer_features",
            "microwave_oven_features",
            "cooktop_count",
            "hotplate_technology",
            "stove_features",
            "cooktop",
            "air_flow",
            "cooler_features",
            "household_appliance_construction_type",
            "count_temperature_zone",
            "water_use",
            "place_settings_count",
            "sound_intensity",
            "knife_blade_length",
            "parts_count",
            "induction_compatible",
            "nonstick_coating",
            "papers_din_format",
            "grammage",
            "occasions",
            "illuminant_socket",
            "colour_temperature",
            "focal_min_length",
            "focal_max_length",
            "telescope_opening",
            "magnification",
            "lens_diameter",
            "dryer_technology",
            "washing_machine_capacity_max",
            "revolutions_per_minute",
            "operation_pressure_max",
            "temperature_max",
            "suitcase_features",
            "shell_type",
            "racket_game_site",
            "catching_glove_size",
            "hockey_stick_length",
            "helmet_size",
            "grip_strength",
            "sponge_thickness",
            "weatherproof",
            "tennis_stringing",
            "balance_point",
            "tennis_strings_construction",
            "engine_power",
            "bicycle_size",
            "bicycle_frame_size",
            "bicycle_suspension",
            "skiing_section",
            "boxing_glove_weight",
            "flywheel_mass",
            "ball_size",
            "squash_balls_size",
            "sewage_water_tank_filling_volume",
            "fesh_water_tank_filling_volume",
            "temperatur_min",
            "sports",
            "national_teams",
            "sport_clubs",
            "trip_length",
            "meals",
            "room_category",
            "engine_size",
            "rim_diameter",
            "rim_size",
            "offset",
            "bolt_circle",
            "tire_type",
            "car_radio_features",
            "screen_size",
            "channel_count",
            "compatible_with_key_number",
            "speed_reduction",
            "tinting",
            "battery_power",
            "paint_colour",
            "flowrate",
            "delivery_head",
            "grill_type",
            "cut_width",
            "cut_height_max",
            "split_pressure",
            "split_hub",
            "split_length_max",
            "wood_type",
            "winding",
            "breaking_load",
            "fire_class",
            "extinguishing_agents",
            "camera_pixel_max",
            "camera_features",
            "security_camera_features",
            "loading_capacity",
            "span_width",
            "voltage",
            "sandpaper_graining",
            "sword_length",
            "saw_blade_diameter",
            "cutting_depth_max",
            "planing_width_max",
            "milling_depth_max",
            "drum_volume",
            "magazine_capacity",
            "hammer_head_weight",
            "wrench_size",
            "working_height_max",
            "protective_mask_class",
            "working_width",
            "pump_pressure",
            "lift_max",
            "energy_source",
            "panelling",
            "map_material",
            "touchscreen",
            "tmc",
            "bluetooth",
            "papers_count",
            "print_process",
            "refresh_rate",
            "tv_features",
            "3d_capability",
            "display_technology",
            "hd_type",
            "screen_resolution_max",
            "wlan_possible",
            "projector_brightness",
            "projector_type",
            "projector_features",
            "aspect_ratio",
            "dvd_player_features",
            "blu_ray_player_features",
            "harddisk_capacity",
            "harddisk_recorder_features",
            "mediaplayer_features",
            "tv_receiver_features",
            "home_cinema_audio_channels",
            "home_cinema_features",
            "audio_power",
            "radio_features",
            "headset_features",
            "storage_size",
            "optical_zoom",
            "electronic_storage_media_compatibility",
            "operating_system",
            "mobile_features",
            "telephone_features",
            "battery_construction_type",
            "rechargeable_batteries_type",
            "compatible_with_battery_type",
            "processor_manufacturer",
            "memory_capacity",
            "graphic_manufacturer",
            "graphic_memory",
            "processor_clockrate",
            "laptop_features",
            "computer_connection",
            "computer_features",
            "processor_series",
            "processor_model",
            "tablet_features",
            "ebook_reader_features",
            "keyboard_layout",
            "dpi",
            "printer_features",
            "printer_technology",
            "printer_colours",
            "response_time",
            "monitor_features",
            "harddisk_form_factor",
            "harddisk_count",
            "electronics_storage_medium",
            "disk_drive_features",
            "graphic_card_slot",
            "graphic_features",
            "computer_form_factor",
            "mainboard_features",
            "processor_socket",
            "mainboard_chipset_manufacturer",
            "ram_storage_technology",
            "ram_features",
            "processor_core_count",
            "processor_features",
            "network_features",
            "case_features",
            "supported_mainboard_form_factors",
            "tv_cards_reception",
            "compatible_processor_sockets",
            "port_count",
            "wlan_speed"
        };

        /// <summary>
        /// Attribute names that GetAttributes leaves out of the mappable list. The List.Contains
        /// check is case-sensitive, so a category attribute must match an entry exactly to be
        /// dropped.
        /// </summary>
        private List<string> notMappableAttributes = new List<string>{
            "area",
            "category",
            "content_volume",
            "description",
            "ean",
            "fsk",
            "isbn",
            "manufacturer",
            "mpn",
            "picture",
            "quantity",
            "short_description",
            "title",
            "usk",
            "list_price",
        };

        #endregion

        /// <summary>
        /// Passes the marketplace name and the supported feature flags to the base connector. The
        /// feature list decides which base-class features apply to this marketplace.
        /// </summary>
        public HitmeisterConnector(UShop shop)
            : base(shop, "Hitmeister", Features.SupportsCategories, Features.SupportsCategoriesWithAttributes, Features.SupportsMarketplaceVersandKlassen, Features.SupportsMarketplaceZahlungsarten, Features.SupportsShopVersandKlassen, Features.SupportsShopZahlungsarten, Features.SupportsVariations, Features.SupportsPropertyAdmin, Features.SupportsLocalVat, Features.MergeOfferOnUpload, Features.SupportsWeight, Features.SupportsManufacturers, Features.SupportsFsk18, Features.SupportsBom)
        {
            // Replaces whatever payment methods the base registered, so Überweisung is the only
            // supported payment method.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.Überweisung);
        }

        /// <summary>
        /// Idempotent set-up. The first call loads the typed settings and credentials, turns on
        /// escaping in the shared template and, in feed mode, brings the remote feed in line with
        /// the local settings. Failures while syncing the feed are only logged, so the connector is
        /// still usable and the sync is tried again on a later OnCreate.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            // On a second call the early return skips both the settings reload and the feed sync.
            // Re-syncing after an error therefore happens through SetFeedName and SetHeader being
            // called directly, as the feed error handlers do.
            if (_shopSettings != null)
            {
                return;
            }

            _shopSettings = ShopSettings.To<HitmeisterShopSettings>();
            _access = ShopSettings.Access.To<HitmeisterAccess>();

            // EscapeStrings is set on the static template, so the setting applies to every
            // connector instance that shares it.
            DotLiquid.EscapeStrings = true;

            try
            {
                if (_shopSettings?.UseInventoryFeed == true)
                {
                    // The feed name is registered only once per shop. FeedNameUploaded stays false
                    // until SetFeedName's success callback saves it as true.
                    if (!ShopSettings.FeedNameUploaded)
                    {
                        SetFeedName();
                    }

                    // A stored hash that differs from the template's current hash, for example
                    // after the template text changed or after an error handler marked the header
                    // as missing, triggers a purge and header upload.
                    if (!ShopSettings.HeaderHash.Equals(DotLiquid.HeaderHash))
                    {
                        SetHeader();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Registers FeedName with the feed service. On success the flag is set and the shop
        /// settings are saved, with save errors only logged. On failure the flag stays false, so
        /// the next OnCreate tries again.
        /// </summary>
        private void SetFeedName()
        {
            try
            {
                FeedUploadTask.Sync(FeedAction.SetFeedName, FeedName, LicenceKey, Shop.Id,
                    success =>
                    {
                        ShopSettings.FeedNameUploaded = true;
                        ExceptionUtils.DoCatched(
                            () =>
                                SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop,
                                   ShopSettings, true), false, Log.LogLevel.Error);
                    }, error => Log.Warning(error));
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Replaces the remote feed header in three dependent steps: purge the feed, upload the
        /// header, then reschedule the shop's articles as adds so the emptied feed is refilled.
        /// Each step runs only if the one before reported success. The flags are read right after
        /// FeedUploadTask.Sync returns, so this depends on Sync having run its callbacks by then.
        /// </summary>
        private void SetHeader()
        {
            try
            {
                var purgeSuccessed = false;

                FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id,
                    success => { purgeSuccessed = true; }, error => Log.Warning(error));

                if (purgeSuccessed)
                {
                    var newHeaderSuccessed = false;

                    FeedUploadTask.Sync(FeedAction.SetHeader, DotLiquid.Header, LicenceKey, Shop.Id,
                        success =>
                        {
                            newHeaderSuccessed = true;
                            // The new hash is stored only after the header was accepted. If the
                            // upload fails, the stored and current hashes keep differing and
                            // OnCreate calls SetHeader again.
                            ShopSettings.HeaderHash = DotLiquid.HeaderHash;
                            ExceptionUtils.DoCatched(
                                () =>
                                    SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop,
                                       ShopSettings, true), false, Log.LogLevel.Error);
                        }, error => Log.Warning(error));

                    if (newHeaderSuccessed)
                    {
                        // Reschedules with ActionValue.Add because the purge above removed the
                        // existing feed records, and the articles must be rendered again under the
                        // new header.
                        ExceptionUtils.DoCatched(
                            () =>
                                UArtikel.ReSchedule(Unicorn, Shop, 
                               ActionValue.Add,
                                "HeaderHasChanged"), false, Log.LogLevel.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Empties the remote feed, only in inventory-feed mode. The outcome is logged and nothing
        /// is returned to the caller.
        /// </summary>
        public override void Purge()
        {
            if (_shopSettings?.UseInventoryFeed != true)
            {
                return;
            }

            FeedUploadTask.Sync(FeedAction.PurgeFeed, LicenceKey, Shop.Id,
                success => { Log.Info($"Purge successed for shop {Shop}"); }, error => Log.Warning(error));
        }

        /// <summary>
        /// Sends one GET for the category with its mandatory and optional attributes embedded.
        /// Mandatory names become required entries and optional names become non-required entries,
        /// and names in notMappableAttributes are skipped. Names are not deduplicated, so a name in
        /// both lists yields two entries. On an error response only a warning is logged; an
        /// exception thrown before the response is handled returns an empty list.
        /// </summary>
        public override List<MarketplaceAttribute> GetAttributes(string categoryId = null)
        {
            var marketplaceAttributes = new List<MarketplaceAttribute>();

            try
            {
                var markplaceCategoryResponse = CreateRequest(
                        string.Concat("categories", '/', "id"))
                    .WithPathParameter("id", categoryId)
                    .WithQueryParameter("embedded", "optional_attributes,mandatory_attributes")
                    .Get<HitmeisterKategorie>();

                Handle(markplaceCategoryResponse,
                    error =>
                    {
                        Log.Warning($"Could not get attributes", Shop);
                    },
                    category =>
                    {
                        try
                        {
                            try
                            {
                                if (category.MandatoryAttributes != null)
                                {
                                    // Each mandatory attribute becomes a MarketplaceAttribute with
                                    // IsRequired true. The attribute name is used as its key.
                                    foreach (var attribute in category.MandatoryAttributes)
                                    { 
                                        if (notMappableAttributes.Contains(attribute.Name)) continue;
                                        var marketplaceAttribut = new MarketplaceAttribute(attribute.Name);
                                        marketplaceAttribut.IsRequired = true;
                                        marketplaceAttributes.Add(marketplaceAttribut);
                                    }
                                }

                                if (category.OptionalAttributes != null)
                                {
                                    foreach (var attribute in category.OptionalAttributes)
                                    {
                                        if (notMappableAttributes.Contains(attribute.Name)) continue;
                                        var marketplaceAttribut = new MarketplaceAttribute(attribute.Name);
                                        marketplaceAttribut.IsRequired = false;
                                        marketplaceAttributes.Add(marketplaceAttribut);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning($"Could not get attributes", Shop);
                            Log.Warning(ex, Shop);
                        }
                    });

                // The free-text entries are added after the category request whatever its outcome,
                // so even a failed lookup returns them.
                foreach (var possibleAttribute in PossibleAttributes)
                {
                    var marketplaceAttribut = new MarketplaceAttribute(possibleAttribute.Key);
                    marketplaceAttribut.Description = possibleAttribute.Value;
                    marketplaceAttribut.IsRequired = false;
                    marketplaceAttribut.Type = MarketplaceAttributeType.FreieEingabe;
                    marketplaceAttributes.Add(marketplaceAttribut);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("HitmeisterConnector.GetAttributes():\r\n" + ex.Message, Shop);
            }

            return marketplaceAttributes;
        }

        /// <summary>
        /// Extra free-text attributes offered for every category. The key is the attribute name
        /// shown for mapping, and the value becomes its Description. GetAttributes marks each entry
        /// optional and of type FreieEingabe.
        /// </summary>
        private static readonly Dictionary<string, string> PossibleAttributes = new Dictionary<string, string>
        {
            {
                "Zustand Beschreibung",
                "Falls ein alternativer Zustand (nicht \"neu\") für real benutzt werden soll, können Sie hier noch einen Text eingeben, der den Zustand näher beschreibt. Bitte fassen Sie sich kurz (maximal 2 Sätze).\r\n\r\nBeispiel:\r\nLeichte Gebrauchsspuren (Kratzer) auf der Rückseite."
            }
        };

        /// <summary>
        /// The dictionary-based attribute API is not served here and always returns an empty
        /// dictionary.
        /// </summary>
        public override Dictionary<string, List<string>> GetAttributesOld(string categoryId = null)
        {
            return new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Removes every character matched by AlphaNumericMinus. For example "X/1 2-b" becomes "X1
        /// 2-b". Regex.Replace throws ArgumentNullException for null input, so callers pass only
        /// non-null numbers.
        /// </summary>
        private static string FixArtikelnummer(string artNr)
        {
            return Regex.Replace(artNr, AlphaNumericMinus, "");
        }

        /// <summary>
        /// Writes the cleaned number back into the article. An empty or null number is replaced by
        /// the WawiId, so null with WawiId 4711 becomes "4711".
        /// </summary>
        private static void FixArtikelnummer(Artikel artikel)
        {
            artikel.ArtikelNummer = artikel.ArtikelNummer.HasContent() ? FixArtikelnummer(artikel.ArtikelNummer) : artikel.WawiId.ToString();
        }

        #region Artikel add/set

        /// <summary>
        /// Public entry point. It allows exactly one retry after a shipping-group error.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            AddArtikel(artikel, onSuccess, onError, true);
        }

        /// <summary>
        /// Rejects variant parents, fills and pads the EAN, cleans the article number, then checks
        /// EAN uniqueness, the shop's activation and the required Name and Preis fields. In feed
        /// mode the article goes out as a feed record; otherwise it is POSTed as a unit. retry is
        /// true on the first attempt and false on the single recursive retry after a shipping
        /// error, which stops endless recursion. Errors are reported through onError and, for
        /// assertion errors, also recorded locally.
        /// </summary>
        private void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry)
        {
            if (artikel.IsVakoParent)
            {
                onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
                return;
            }

            GetAndCheckEan(artikel);

            try
            {
                FixArtikelnummer(artikel);

                // An article whose Parent has a positive WawiId different from its own counts as a
                // variation child, and the local EAN-uniqueness check is skipped for it.
                if (artikel.Parent != null && artikel.Parent.WawiId > 0 && artikel.Parent.WawiId != artikel.WawiId)
                {
                    // vako-kind
                }
                else
                {
                    if (UArtikel.EanExists(Unicorn, Shop, artikel))
                    {
                        onError(ItemError.Artikel.Allgemeines.EanNotUnique.ToList());
                        return;
                    }
                }

                // check if shop is active
                var shopInsteadOfTrigger = ShopSettings.ShopInsteadOfTrigger;

                // When ShopInsteadOfTrigger is set, the article must list that shop among its
                // Shops. With the setting 3 and shops {1, 2}, All is true and the add is refused.
                // An empty Shops list is refused as well, because All over an empty list is true.
                if (shopInsteadOfTrigger > 0 && artikel.Shops.All(x => x.WawiId != shopInsteadOfTrigger))
                {
                    onError(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList());
                    return;
                }

                // Assert returns the list of failed base fields. The same errors go to the caller
                // and into the local record, with messages joined by "; " and their codes.
                var invalidFields =
                    artikel.Assert(
                        new List<ArtikelBaseFields> {ArtikelBaseFields.Name, ArtikelBaseFields.Preis });

                if (invalidFields.Count > 0)
                {
                    onError(invalidFields);
                    UArtikel.Error(Unicorn, Shop, artikel, ErrorValue.AssertError, invalidFields.Map(error => error.Message).Implode("; "), invalidFields.Map(error => (long) error.Code));
                    return;
                }

                // In feed mode the method always returns at the end of this block, and the unit
                // API below is not used. ShopId becomes the WawiId text, which is also the key of
                // the feed record.
                if (_shopSettings?.UseInventoryFeed == true)
                {
                    // save new ean, so it will be uploaded on next inventory-upload
                    SetArtikelFlagEan(Unicorn, Shop, artikel, DateTime.Now.AddSeconds(1), true);

                    try
                    {
                        var feedArtikel = new HitmeisterCreateArtikel(artikel, retry, MarketplaceSettings, Shop, ShopSettings, IsBrandfree, LicenceKey);

                        // The rendered record has the platform newline and CRLF removed, so a
                        // value that contains such a line break cannot split the record across two
                        // feed lines. The WawiId text is the file key, which DeleteArtikel later
                        // uses to remove the record.
                        FeedUploadTask.Sync(FeedAction.AddEditFile,
                            DotLiquid.Render(feedArtikel).Replace(Environment.NewLine, string.Empty).Replace("\r\n", string.Empty),
                            artikel.WawiId.ToString(),
                            LicenceKey,
                            Shop.Id,
                            successUrl =>
                            {
                                artikel.ShopId = artikel.WawiId.ToString();
                                onSuccess(artikel.ShopId);
                            },
                            (error) =>
                            {
                                // When the feed service reports a missing feed name, the flag is
                                // cleared and saved and the name is registered again. When it
                                // reports a missing header, the stored hash is marked stale and
                                // the header is rebuilt. The article itself is not re-sent here;
                                // the caller still receives the error.
                                if (error is FeedNameMissingException)
                                {
                                    ShopSettings.FeedNameUploaded = false;
                                    ExceptionUtils.DoCatched(
                                        () =>
                                           SettingsConnector.SaveSettings(Unicorn, "Check24Connector", Shop, ShopSettings, true),
                                        false, Log.LogLevel.Error);

                                    SetFeedName();
                                }

                                if (error is HeaderNameMissingException)
                                {
                                    ShopSettings.HeaderHash = "header is missing";
                                    ExceptionUtils.DoCatched(
                                        () =>
                                           SettingsConnector.SaveSettings(Unicorn, "Check24Connector", Shop, ShopSettings, true),
                                        false, Log.LogLevel.Error);

                                    SetHeader();
                                }

                                onError(new ItemError(error.FullMessage(), true).ToList());
                            });
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    return;
                }

                // Unit API path. The payload is built from the article and the settings, and retry
                // is passed along to the constructor.
                var realArtikel = new HitmeisterCreateArtikel(artikel, retry, MarketplaceSettings, Shop, ShopSettings, false);

                // POSTs the new unit. On success the API returns the unit's location, and its last
                // path segment becomes the unit id, so a path ending in "units/12345/" gives
                // "12345" because empty segments are removed.
                var response = CreateRequest("units")
                    .Post(realArtikel);

                Log.ReleaseVerbose("Call real API to add article: {0} ({1})", artikel.Name, artikel.WawiId);

                // When the error handler below starts the retry, it returns false and Handle would
                // then call onError. The retried flag suppresses that call, so the caller only
                // sees the retry's own result.
                var retried = false;
                Handle(response, errors => { if (!retried) onError(errors); },
                    () =>
                        response.Location
                            .Handle(() =>
                            {
                                onError(new ItemError("real returned no location", false).ToList());
                            })
                            .Map(location =>
                            {
                                var parts = location.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                                if (parts.Length != 0)
                                {
                                    return parts[parts.Length - 1];
                                }

                                onError(new ItemError("real returned invalid location" + response.Location.GetOrDefault(""), false).ToList());
                                return null;
                            })
                            .Apply(location =>
                            {
                                Log.ReleaseVerbose("real API add Article successed: {0} ({1})", artikel.Name, artikel.WawiId);
                                onSuccess(location);
                                // The local record is saved only after onSuccess has received the
                                // new id.
                                UArtikel.Save(Unicorn, Shop, artikel, "Hitmeister.AddArtikel");
                            }), error =>
                            {
                                // Returning true makes Handle run the success lambda above, which
                                // then needs a Location header. Returning false makes Handle
                                // report the mapped error through the error lambda.
                                if (error == null)
                                {
                                    Log.Warning(new ArgumentNullException(nameof(error)));
                                    return false;
                                }

                                var errorMessage = error.Message;
                                var hasErrorMessage = errorMessage.HasContent();
                                var errorCode = error.Code;

                                Log.ReleaseVerbose("real API add Article failed: {0} ({1})", artikel.Name, artikel.WawiId);
                                Log.ReleaseVerbose("Code: {0}", errorCode);

                                if (errorMessage != null)
                                {
                                    Log.ReleaseVerbose("Message: {0}", errorMessage);
                                }

                                // On the first attempt, a shipping-group error code or any message
                                // containing "shipping" starts one retry with retry set to false.
                                if (retry)
                                {
                                    if (errorCode == ItemError.Artikel.Allgemeines.ShippingGroupNotFound.Code || (hasErrorMessage && errorMessage.Contains("shipping")))
                                    {
                                        retried = true;
                                        AddArtikel(artikel, onSuccess, onError, false);
                                        return false;
                                    }
                                }

                                // Only 404, 400 or the ArticleNotFound code go on to the EAN and
                                // manufacturer checks. Any other code is reported as it is.
                                if (errorCode != 404 && errorCode != 400 && errorCode != ItemError.Artikel.Allgemeines.ArticleNotFound.Code)
                                {
                                    return false;
                                }

                                // The keys are matched as case-insensitive substrings of the
                                // message. On a match the EAN is flagged for the next inventory
                                // upload, with a one-hour suppression, and the error is treated as
                                // handled if flagging succeeded.
                                string[] keys = { "item with ean", "found", "body.ean", "invalid value", "item for ean", "no " };
                                if (hasErrorMessage && errorMessage.ContainsAny(keys, StringComparison.OrdinalIgnoreCase))
                                {
                                    // save new ean, so it will be uploaded on next inventory-upload
                                    if (SetArtikelFlagEan(Unicorn, Shop, artikel, DateTime.Now.AddHours(1), true))
                                    {
                                        return true;
                                    }
                                }

                                // A missing manufacturer is reported with its own error. Returning
                                // false then makes Handle also report the response's mapped error.
                                if (artikel.Hersteller == null || artikel.Hersteller.Name.IsNullOrEmpty())
                                {
                                    onError(ItemError.Artikel.Allgemeines.ArticleHasNoManufacturer.ToList());
                                    return false;
                                }

                                return true;
                            });
            }
            catch (Exception ex)
            {
                // An exception from building or sending the request follows the same decisions as
                // the response handler: one shipping retry, EAN flagging on the listed messages,
                // then a manufacturer error or a generic error wrapping the exception. Only one
                // path reports here, so no retried flag is needed.
                var message = ex.Message;
                var hasMessage = message.HasContent();

                if (retry && hasMessage && message.Contains("shipping"))
                {
                    AddArtikel(artikel, onSuccess, onError, false);
                    return;
                }

                string[] keys = { "item with ean", "found", "body.ean", "invalid value", "item for ean", "no " };
                if (hasMessage && message.ContainsAny(keys, StringComparison.OrdinalIgnoreCase))
                {
                    // save new ean, so it will be uploaded on next inventory-upload
                    if (SetArtikelFlagEan(Unicorn, Shop, artikel, DateTime.Now.AddHours(1), true))
                    {
                        return;
                    }
                }

                if (artikel.Hersteller == null || artikel.Hersteller.Name.IsNullOrEmpty())
                {
                    onError(ItemError.Artikel.Allgemeines.ArticleHasNoManufacturer.ToList());
                }
                else
                {
                    onError(new ItemError(ex, false).ToList());
                }
            }
        }

        /// <summary>
        /// Clears the EAN_MISSING flag and, when update is true and an EAN exists, adds UploadEan
        /// with the given suppression time. Plain articles use UArtikel flags and VakoArtikel
        /// variants use UVariant flags. An existing UploadEan flag is left as it is, so its
        /// suppression time is not moved. Returns false only for a VakoArtikel whose IsVako is
        /// false, because neither branch then runs.
        /// </summary>
        private static bool SetArtikelFlagEan(DatabaseConnector unicorn, UShop uShop, Artikel artikel,
            DateTime supressUntil, bool update = true)
        {
            var success = false;

            var hasEan = artikel.Ean.HasContent();

            var vakoArtikel = artikel as VakoArtikel;
            if (vakoArtikel == null)
            {
                if (UArtikel.HasFlag(unicorn, uShop, artikel, ArtikelFlag.EAN_MISSING))
                {
                    UArtikel.ClearFlag(unicorn, uShop, artikel, ArtikelFlag.EAN_MISSING);
                }

                if (update && hasEan)
                {
                    if (!UArtikel.HasFlag(unicorn, uShop, artikel, ArtikelFlag.UploadEan))
                    {
                        UArtikel.AddFlag(unicorn, uShop, artikel, ArtikelFlag.UploadEan, supressUntil);
                    }
                }

                success = true;
            }

            if (artikel.IsVako && vakoArtikel != null)
            {
                if (UVariant.HasFlag(unicorn, uShop, vakoArtikel, UVariant.Flag.EAN_MISSING))
                {
                    UVariant.ClearFlag(unicorn, uShop, vakoArtikel, UVariant.Flag.EAN_MISSING);
                }

                if (update && hasEan)
                {
                    if (!UVariant.HasFlag(unicorn, uShop, vakoArtikel, UVariant.Flag.UploadEan))
                    {
                        UVariant.AddFlag(unicorn, uShop, vakoArtikel, UVariant.Flag.UploadEan, supressUntil);
                    }
                }

                success = true;
            }

            return success;
        }

        /// <summary>
        /// Looks up the remote units for the article's EAN. Each unit becomes a clone of the
        /// article with ShopId set to the unit id and ManualCondition parsed from the unit, with an
        /// unknown condition giving 0. When a condition is given, units whose parsed condition
        /// differs are dropped. Units without a condition string are kept whatever the filter.
        /// Without an EAN, a warning is logged and an empty list is returned.
        /// </summary>
        private List<Artikel> GetArtikelList(Artikel artikel, Condition? condition)
        {
            var result = new List<Artikel>();

            GetAndCheckEan(artikel);
            try
            {
                ApiResponse<List<HitmeisterUpdateArtikel>> eanResponse = null;
                if (artikel.Ean.HasContent())
                {
                    eanResponse = CreateRequest(
                            string.Concat("units", '/', "seller"))
                        .WithQueryParameter("ean", artikel.Ean)
                        .Get<List<HitmeisterUpdateArtikel>>();
                }

                if (eanResponse == null)
                {
                    Log.Warning($"Could not get artikel without ean, for artikel {artikel}", Shop);
                    return new List<Artikel>();
                }

                // An error response or a missing entity is only logged. The result stays empty,
                // and callers treat that as "no remote unit".
                eanResponse.Entity
                    .Handle(() =>
                    {
                        Log.Warning(
                            "Could not search for unit with ean {0}: {1} {2} {3}", Shop,
                            artikel.Ean, eanResponse.StatusCode, eanResponse.StatusMessage,
                            eanResponse.Body.TryMap(Unwrap));
                    })
                    .Apply(hitmeisterArtikelList =>
                    {
                        foreach (var hitmeisterArtikel in hitmeisterArtikelList)
                        {
                            try
                            {
                                // Each match gets its own clone, so changing ShopId or
                                // ManualCondition does not touch the caller's article.
                                var artikelCopy = artikel.Clone();

                                artikelCopy.ShopId = hitmeisterArtikel.UnitId;
                                if (hitmeisterArtikel.Condition.HasContent())
                                {
                                    artikelCopy.ManualCondition = Artikel.GetConditionFromString(hitmeisterArtikel.Condition) ?? 0;

                                    if (condition.HasValue && !condition.Equals(artikelCopy.ManualCondition))
                                    {
                                        artikelCopy = null;
                                    }
                                }

                                if (artikelCopy != null)
                                {
                                    result.Add(artikelCopy);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }
                        }
                    });
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return result;
        }

        /// <summary>
        /// Reads every listed unit page by page, 30 at a time with the item embedded, and hands
        /// each one to onArtikel as a minimal Artikel. Paging stops at the first empty page or at a
        /// response without an entity. A unit that fails to convert is logged and skipped.
        /// </summary>
        public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            try
            {
                const int limit = 30;
                var again = true;
                var offset = 0;

                while (again)
                {
                    CreateRequest(
                            string.Concat("units", '/', "seller"))
                        .WithQueryParameter("embedded", "item")
                        .WithQueryParameter("limit", limit)
                        .WithQueryParameter("offset", offset * limit)
                        .Get<List<HitmeisterGetArtikel>>()
                        .Entity
                        .Handle(() => { again = false; })
                        .Apply(hitmeisterArtikelList =>
                        {
                            if (hitmeisterArtikelList.Count == 0)
                            {
                                again = false;
                                return;
                            }

                            // The page counter moves only after a non-empty page. An empty page
                            // ends the loop through again being false.
                            offset++;

                            foreach (var hitmeisterArtikel in hitmeisterArtikelList)
                            {
                                try
                                {
                                    var artikel = new Artikel
                                    {
                                        ShopId = hitmeisterArtikel.UnitId,
                                        ArtikelNummer = hitmeisterArtikel.OfferId,
                                        Preis = (decimal) hitmeisterArtikel.ListingPrice,
                                        ManualCondition = Artikel.GetConditionFromString(hitmeisterArtikel.Condition) ?? 0
                                    };

                                    var item = hitmeisterArtikel.Item;
                                    if (item != null)
                                    {
                                        artikel.Name = item.Title;
                                        artikel.Hersteller = new Hersteller(item.Manufacturer);
                                        // The category id is stored as text in the user value of
                                        // MultiPortalId.
                                        artikel.MultiPortalId.ValueUser = item.CategoryId.ToString();

                                        // Only the first of the item's EANs is kept.
                                        if (item.Eans != null && item.Eans.Count > 0)
                                        {
                                            artikel.Ean = item.Eans[0];
                                        }
                                    }

                                    onArtikel(artikel);
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex, Shop);
                                }
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// With getForCheckIfAddIsNeedet true it returns null at once, and no remote lookup is
        /// made. Otherwise it returns the first unit from GetArtikelList filtered by the article's
        /// Condition, or null when there is none or an exception was logged.
        /// </summary>
        public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
        {
            // don't perform get for add
            if (getForCheckIfAddIsNeedet)
            {
                return null;
            }

            GetAndCheckEan(artikel);

            try
            {
                var artikelList = GetArtikelList(artikel, artikel.Condition);
                if (artikelList != null && artikelList.Count > 0)
                {
                    return artikelList[0];
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return null;
        }

        #region Update

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Public entry point. It allows one retry after a shipping-group error.
            SetArtikel(artikel, onSuccess, onError, true);
        }

        /// <summary>
        /// Updates an existing listing. In feed mode the article goes out as a feed record,
        /// followed by a best-effort PATCH of the remote unit. Otherwise it checks that the unit
        /// exists, adding it if not, and then PATCHes it. When the PATCH fails, a chain of
        /// fallbacks follows: add on not-found, or delete then add, or retry the PATCH after a
        /// re-lookup by EAN, or retry once on shipping errors. onlyCheck skips the EAN flagging
        /// step.
        /// </summary>
        private void SetArtikel(Artikel artikel, Action<string> onSuccessOriginal, Action<List<ItemError>> onError, bool retry, bool onlyCheck = false)
        {
            if (artikel.IsVakoParent)
            {
                onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
                return;
            }

            GetAndCheckEan(artikel);

            // check if shop is active
            var shopInsteadOfTrigger = ShopSettings.ShopInsteadOfTrigger;

            if (shopInsteadOfTrigger > 0 && artikel.Shops.All(artikelshop => artikelshop.WawiId != shopInsteadOfTrigger))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.ToList());
                return;
            }

            // A ShopId containing "Uni2Raw-" is reported as ArticleNotFound at once, before any
            // remote call.
            if (artikel.ShopId.HasContent() && artikel.ShopId.Contains("Uni2Raw-"))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return;
            }

            if (!onlyCheck)
            {
                // saveNewEan is true when there is no typed settings view or NoCsvUpdate is false.
                // When it is false, the call still clears EAN_MISSING but adds no UploadEan flag.
                var saveNewEan = _shopSettings == null || _shopSettings.NoCsvUpdate == false;
                SetArtikelFlagEan(Unicorn, Shop, artikel, DateTime.Now.AddSeconds(1), saveNewEan);
            }

            // Feed path. After the record is accepted and an EAN exists, the matching unit is also
            // PATCHed directly. That PATCH's outcome is not checked, and ShopId is set to the
            // WawiId text either way.
            if (_shopSettings?.UseInventoryFeed == true)
            {
                try
                {
                    var realArtikel = new HitmeisterCreateArtikel(artikel, retry, MarketplaceSettings, Shop, ShopSettings, IsBrandfree, LicenceKey);

                    FeedUploadTask.Sync(FeedAction.AddEditFile,
                        DotLiquid.Render(realArtikel).Replace(Environment.NewLine, string.Empty).Replace("\r\n", string.Empty),
                        artikel.WawiId.ToString(),
                        LicenceKey,
                        Shop.Id,
                        successUrl =>
                        {
                            try
                            {
                                if (artikel.Ean.HasContent())
                                {
                                    var hitmeisterArtikel = GetArtikel(artikel, false);
                                    if (hitmeisterArtikel != null)
                                    {
                                        CreateRequest(string.Concat("units", '/', "id"))
                                            .WithPathParameter("id", hitmeisterArtikel.ShopId)
                                            .Patch(new HitmeisterUpdateArtikel(artikel, retry, MarketplaceSettings, Shop, ShopSettings, IsBrandfree, LicenceKey));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }

                            artikel.ShopId = artikel.WawiId.ToString();
                            onSuccessOriginal(artikel.ShopId);
                        },
                        (error) =>
                        {
                            if (error is FeedNameMissingException)
                            {
                                ShopSettings.FeedNameUploaded = false;
                                ExceptionUtils.DoCatched(
                                    () =>
                                       SettingsConnector.SaveSettings(Unicorn, "Check24Connector", Shop, ShopSettings, true),
                                    false, Log.LogLevel.Error);

                                SetFeedName();
                            }

                            if (error is HeaderNameMissingException)
                            {
                                ShopSettings.HeaderHash = "header is missing";
                                ExceptionUtils.DoCatched(
                                    () =>
                                       SettingsConnector.SaveSettings(Unicorn, "Check24Connector", Shop, ShopSettings, true),
                                    false, Log.LogLevel.Error);

                                SetHeader();
                            }

                            onError(new ItemError(error.FullMessage(), true).ToList());
                        });
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }

                return;
            }

            // Wraps the caller's success callback. It waits 1 second, reads the unit back, and if
            // it is missing waits another 10 seconds and reads again; the thread is blocked during
            // both waits. If the unit is still missing, the article is added again. The reported
            // id is the found unit's ShopId, falling back to the id passed in and then to the
            // article's ShopId.
            Action<string> onSuccess = shopId =>
            {
                // give server some time to index artikel
                Thread.Sleep(1000);

                try
                {
                    var hitmeisterArtikel = GetArtikel(artikel);
                    if (hitmeisterArtikel != null)
                    {
                        // WithFallback picks the first non-empty value, so a found unit with an
                        // empty ShopId and a passed id of "123" reports "123".
                        onSuccessOriginal(hitmeisterArtikel.ShopId.WithFallback(shopId.WithFallback(artikel.ShopId)));
                    }
                    else
                    {
                        Thread.Sleep(10000);
                        hitmeisterArtikel = GetArtikel(artikel);
                        if (hitmeisterArtikel != null)
                        {
                            onSuccessOriginal(hitmeisterArtikel.ShopId.WithFallback(shopId.WithFallback(artikel.ShopId)));
                        }
                        else
                        {
                            Log.ReleaseVerbose($"Couldn't find article {artikel} but thought it was online, so add it now #1");
                            AddArtikel(artikel,
                                addSuccess =>
                                {
                                    Log.Info(
                                        "Artikel {0} wurde aus SetArtikel() heraus neu hochgeladen #0");

                                    artikel.ShopId = addSuccess;
                                    UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                        ActionValue.Add);

                                    onSuccessOriginal(artikel.ShopId);


                                    UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                        ActionValue.Add);
                                },
                                addError =>
                                {
                                    Log.Error("Artikel {0} hat beim neuen Hochladen aus SetArtikel() heraus einen Fehler verursacht. #0");
                                    addError.ForEach(fehler => Log.Warning(fehler.Message, Shop));

                                    // A failed re-add clears ShopId, deletes the local record and
                                    // reports ArticleNotFound, so the article is treated as not
                                    // listed.
                                    artikel.ShopId = null;

                                    UArtikel.Delete(Unicorn, Shop, artikel);

                                    onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                                });
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }
            };

            // When no remote unit is found, the method adds the article instead of patching it and
            // returns. An exception during the lookup is only logged, and the PATCH below is then
            // tried anyway.
            try
            {
                var hitmeisterArtikel = GetArtikel(artikel);
                if (hitmeisterArtikel == null)
                {
                    Log.ReleaseVerbose($"Couldn't find article {artikel} but thought it was online, so add it now #2");
                    AddArtikel(artikel,
                        addSuccess =>
                        {
                            Log.Info(
                                "Artikel {0} wurde aus SetArtikel() heraus neu hochgeladen #0");

                            artikel.ShopId = addSuccess;
                            UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                ActionValue.Add);

                            onSuccess(artikel.ShopId);


                            UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                ActionValue.Add);
                        },
                        addError =>
                        {
                            Log.Error("Artikel {0} hat beim neuen Hochladen aus SetArtikel() heraus einen Fehler verursacht. #0");
                            addError.ForEach(fehler => Log.Warning(fehler.Message, Shop));

                            artikel.ShopId = null;

                            UArtikel.Delete(Unicorn, Shop, artikel);

                            onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                        });
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Collects the request and response text from WithLogger, so a failed PATCH can be
            // dumped to the log in full.
            var logger = new List<string>();

            var response = CreateRequest(
                    string.Concat("units", '/', "id"))
                .WithPathParameter("id", artikel.ShopId)
                .WithLogger(log =>
                {
                    logger.Add(log);
                })
                .Patch(new HitmeisterUpdateArtikel(artikel, retry, MarketplaceSettings, Shop, ShopSettings, IsBrandfree, LicenceKey));

            Handle(response,
                err =>
                {
                    Log.Warning($"Exception on patching real article {artikel} with real id: {artikel.ShopId} and ean: {artikel.Ean}", Shop);
                    foreach (var error in err)
                    {
                        Log.Warning(error.Message, Shop);
                    }

                    if (logger.Count > 0)
                    {
                        Log.Warning("Request and response was:", Shop);
                        foreach (var vLog in logger)
                        {
                            Log.Warning(vLog, Shop);
                        }
                    }

                    // A 404 or ArticleNotFound code means the unit is gone, so the article is
                    // added again instead of patched.
                    if (err.Any(e => e.Code == 404 || e.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code))
                    {
                        Log.Info(
                            "Artikel {0} wird aus SetArtikel() heraus neu hochgeladen. #1",
                            artikel);

                        AddArtikel(artikel,
                            addSuccess =>
                            {
                                Log.Info(
                                    "Artikel {0} wurde aus SetArtikel() heraus neu hochgeladen #1");

                                artikel.ShopId = addSuccess;
                                UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                    ActionValue.Add);

                                onSuccess(artikel.ShopId);


                                UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                    ActionValue.Add);
                            },
                            addError =>
                            {
                                Log.Error("Artikel {0} hat beim neuen Hochladen aus SetArtikel() heraus einen Fehler verursacht. #1");
                                addError.ForEach(fehler => Log.Warning(fehler.Message, Shop));

                                artikel.ShopId = null;

                                UArtikel.Delete(Unicorn, Shop, artikel);

                                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                            });
                        return;
                    }

                    // For any other PATCH error the unit is deleted and then added again. If the
                    // delete itself reports not-found, the article is added directly. If the
                    // delete fails in another way, the PATCH is retried through Try, which on a
                    // 404 looks the unit up again by EAN.
                    DeleteArtikel(artikel,
                        delSuccess =>
                        {
                            Log.Info(
                                "Artikel {0} wird aus SetArtikel() heraus neu hochgeladen. #2",
                                artikel);

                            AddArtikel(artikel,
                                addSuccess =>
                                {
                                    Log.Info(
                                        "Artikel {0} wurde aus SetArtikel() heraus neu hochgeladen #2");

                                    artikel.ShopId = addSuccess;
                                    UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                        ActionValue.Add);

                                    onSuccess(artikel.ShopId);


                                    UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                        ActionValue.Add);
                                },
                                addError =>
                                {
                                    Log.Error("Artikel {0} hat beim neuen Hochladen aus SetArtikel() heraus einen Fehler verursacht. #2");
                                    addError.ForEach(fehler => Log.Warning(fehler.Message, Shop));

                                    artikel.ShopId = null;

                                    UArtikel.Delete(Unicorn, Shop, artikel);

                                    onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                                });
                        },
                        deleteError =>
                        {
                            if (deleteError.Any(error => error.Code == 404 || error.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code))
                            {
                                Log.Info(
                                    "Artikel {0} wird aus SetArtikel() heraus neu hochgeladen. #3",
                                    artikel);

                                AddArtikel(artikel,
                                    addSuccess =>
                                    {
                                        Log.Info(
                                            "Artikel {0} wurde aus SetArtikel() heraus neu hochgeladen #3");

                                        artikel.ShopId = addSuccess;
                                        UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                            ActionValue.Add);

                                        onSuccess(artikel.ShopId);


                                        UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                            ActionValue.Add);
                                    },
                                    addError =>
                                    {
                                        Log.Error("Artikel {0} hat beim neuen Hochladen aus SetArtikel() heraus einen Fehler verursacht. #3");

                                        artikel.ShopId = null;

                                        UArtikel.Delete(Unicorn, Shop, artikel);

                                        onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                                    });
                                return;
                            }

                            Try(artikel, onSuccess, error =>
                            {
                                if (error.Any(action => action.Code == 404 || action.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code))
                                {
                                    Log.Info(
                                        "Artikel {0} wird aus SetArtikel() heraus neu hochgeladen. #4",
                                        artikel);

                                    AddArtikel(artikel,
                                        addSuccess =>
                                        {
                                            Log.Info(
                                                "Artikel {0} wurde aus SetArtikel() heraus neu hochgeladen #4");

                                            artikel.ShopId = addSuccess;
                                            UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                                ActionValue.Add);

                                            onSuccess(artikel.ShopId);


                                            UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel),
                                                ActionValue.Add);
                                        },
                                        addError =>
                                        {
                                            Log.Error("Artikel {0} hat beim neuen Hochladen aus SetArtikel() heraus einen Fehler verursacht. #4");

                                            artikel.ShopId = null;

                                            UArtikel.Delete(Unicorn, Shop, artikel);

                                            onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                                        });
                                    return;
                                }

                                if (retry)
                                {
                                    // A shipping error restarts SetArtikel once with retry false.
                                    // The retry receives the wrapped onSuccess, so its success
                                    // goes through the wait-and-lookup wrapper again.
                                    if (error.Any(e => e.Code == ItemError.Artikel.Allgemeines.ShippingGroupNotFound.Code || e.Message.Contains("shipping")))
                                    {
                                        SetArtikel(artikel, onSuccess, onError, false);
                                        return;
                                    }
                                }

                                onError(error);
                            }, art => CreateRequest(string.Concat("units", '/', "id"))
                                .WithPathParameter("id", art.ShopId)
                                .Patch(new HitmeisterUpdateArtikel(artikel, retry, MarketplaceSettings, Shop, ShopSettings, IsBrandfree, LicenceKey)), "patch");
                        });
                }, onSuccess);
        }

        public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            SetArtikelQuick(artikel, onSuccess, onError, true);
        }

        /// <summary>
        /// Runs the full SetArtikel with retry enabled.
        /// </summary>
        private void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry)
        {
            SetArtikel(artikel, onSuccess, onError);
        }

        #endregion

        #region Remove

        /// <summary>
        /// Removes the listing. It refuses while the article is still active for the
        /// ShopInsteadOfTrigger shop. In feed mode it deletes the feed record keyed by WawiId and
        /// then, on success and on error alike, DELETEs each remote unit found by EAN, ignoring
        /// those results. Without the feed it DELETEs the unit by ShopId and treats not-found as
        /// success. If the delete fails and an EAN exists, it deletes every unit found for that
        /// EAN.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // check if shop is active
            if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.Any(artikelshop => artikelshop.WawiId == ShopSettings.ShopInsteadOfTrigger))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleActiveForThisShop.ToList());
                return;
            }

            Log.Info("Artikel {0} wird gelöscht.", artikel);

            GetAndCheckEan(artikel);

            var useInventoryFeed = _shopSettings?.UseInventoryFeed == true;

            try
            {
                if (useInventoryFeed)
                {
                    FeedUploadTask.Sync(FeedAction.DeleteFile, artikel.WawiId.ToString(), LicenceKey, Shop.Id,
                        success =>
                        {
                            try
                            {
                                if (artikel.Ean.HasContent())
                                {
                                    var artikelList = GetArtikelList(artikel, artikel.Condition);
                                    if (artikelList != null && artikelList.Count > 0)
                                    {
                                        foreach (var realArtikel in artikelList)
                                        {
                                            try
                                            {
                                                // Reassigning the captured artikel means the later
                                                // onSuccess receives the ShopId of the last unit
                                                // looked at, not the original article's ShopId.
                                                artikel = realArtikel;
                                                // ShopIds containing these markers are skipped, so
                                                // no remote DELETE is sent for them.
                                                if (artikel.ShopId.HasContent() && (artikel.ShopId.Contains("Uni2Raw-") || artikel.ShopId.Contains("Emulated-") || artikel.ShopId.Contains("emulatedVakoChilds")))
                                                {
                                                    continue;
                                                }

                                                Try(artikel, suc =>
                                                {

                                                }, err =>
                                                {

                                                }, art => CreateRequest(string.Concat("units", '/', "id"))
                                                    .WithPathParameter("id", art.ShopId)
                                                    .Delete(), "delete");
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Warning(ex, Shop);
                                            }
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }

                            // Success is reported after the record deletion, whatever the unit
                            // deletions returned.
                            onSuccess(artikel.ShopId);
                        },
                        error =>
                        {
                            if (error is FeedNameMissingException)
                            {
                                ShopSettings.FeedNameUploaded = false;
                                ExceptionUtils.DoCatched(
                                    () =>
                                        SettingsConnector.SaveSettings(Unicorn, "Check24Connector",
                                            Shop, ShopSettings, true), false, Log.LogLevel.Error);

                                SetFeedName();
                            }

                            if (error is HeaderNameMissingException)
                            {
                                ShopSettings.HeaderHash = "header is missing";
                                ExceptionUtils.DoCatched(
                                    () =>
                                        SettingsConnector.SaveSettings(Unicorn, "Check24Connector",
                                            Shop, ShopSettings, true), false, Log.LogLevel.Error);

                                SetHeader();
                            }

                            try
                            {
                                if (artikel.Ean.HasContent())
                                {
                                    var artikelList = GetArtikelList(artikel, artikel.Condition);
                                    if (artikelList != null && artikelList.Count > 0)
                                    {
                                        foreach (var realArtikel in artikelList)
                                        {
                                            try
                                            {
                                                artikel = realArtikel;
                                                if (artikel.ShopId.HasContent() && (artikel.ShopId.Contains("Uni2Raw-") || artikel.ShopId.Contains("Emulated-") || artikel.ShopId.Contains("emulatedVakoChilds")))
                                                {
                                                    continue;
                                                }

                                                Try(artikel, suc =>
                                                {

                                                }, err =>
                                                {

                                                }, art => CreateRequest(string.Concat("units", '/', "id"))
                                                    .WithPathParameter("id", art.ShopId)
                                                    .Delete(), "delete");
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Warning(ex, Shop);
                                            }
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }


                            // The unit cleanup runs even when the feed deletion failed; afterwards
                            // the feed error is still reported.
                            onError(new ItemError(error.FullMessage(), true).ToList());
                        });

                    // The feed path ends here. The code below runs in feed mode only if Sync
                    // threw, and in that case the useInventoryFeed checks suppress its callbacks.
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // no shopId generated. so there is no real-artikel
            if (artikel.ShopId.HasContent())
            {
                // Without the feed, placeholder ids succeed at once with an empty id. In feed mode
                // the method returns without any callback.
                if (artikel.ShopId.Contains("Uni2Raw-") || artikel.ShopId.Contains("Emulated-") || artikel.ShopId.Contains("emulatedVakoChilds"))
                {
                    if (!useInventoryFeed)
                    {
                        onSuccess(string.Empty);
                    }
                    return;
                }
            }

            // onErrorForRetry true turns off Try's message-based "not found" shortcut, so that
            // case arrives in this callback. A 404 is still treated as success inside Try.
            Try(artikel, onSuccess, error =>
            {
                if (error.Any(e => e.Code == 404 || e.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code))
                {
                    if (!useInventoryFeed)
                    {
                        onSuccess(string.Empty);
                    }

                    return;
                }

                // When the unit id fails, every unit found for the EAN is deleted instead.
                // onSuccess can therefore run once per unit, and the outer error is no longer
                // reported.
                if (artikel.Ean.HasContent())
                {
                    var artikelList = GetArtikelList(artikel, artikel.Condition);
                    if (artikelList != null && artikelList.Count > 0)
                    {
                        foreach (var realArtikel in artikelList)
                        {
                            try
                            {
                                artikel = realArtikel;
                                if (artikel.ShopId.HasContent() && (artikel.ShopId.Contains("Uni2Raw-") || artikel.ShopId.Contains("Emulated-") || artikel.ShopId.Contains("emulatedVakoChilds")))
                                {
                                    if (useInventoryFeed)
                                    {
                                        continue;
                                    }

                                    onSuccess(string.Empty);
                                    continue;
                                }

                                Try(artikel, onSuccess, errorInner =>
                                {
                                    if (errorInner.Any(e =>
                                        e.Code == 404 || e.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code))
                                    {
                                        if (!useInventoryFeed)
                                        {
                                            onSuccess(string.Empty);
                                        }

                                        return;
                                    }

                                    if (!useInventoryFeed)
                                    {
                                        onError(errorInner);
                                    }
                                }, art => CreateRequest(string.Concat("units", '/', "id"))
                                    .WithPathParameter("id", art.ShopId)
                                    .Delete(), "delete");
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }
                        }
                    }

                    return;
                }

                if (!useInventoryFeed)
                {
                    onError(error);
                }
            }, art => CreateRequest(string.Concat("units", '/', "id"))
                .WithPathParameter("id", art.ShopId)
                .Delete(), "delete", true);
        }

        /// <summary>
        /// Runs the request built by action and passes its response through Handle with extra
        /// recovery. For a "delete" method, a "not found" message (unless onErrorForRetry) or a 404
        /// counts as success. For other methods, a 404 triggers a lookup by EAN: the first unit
        /// found replaces ShopId, action runs once more, and success is reported if that second
        /// response is 2xx. Exceptions become an ItemError with code from the exception.
        /// </summary>
        private void Try(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError,
            Func<Artikel, ApiResponse> action, string method = "unknown", bool onErrorForRetry = false)
        {
            try
            {
                Handle(action(artikel), onError, () => onSuccess(null),
                    error =>
                    {
                        var handled = false;
                        if (!onErrorForRetry)
                        {
                            // This message check runs only when the caller did not ask for the
                            // error itself, through onErrorForRetry.
                            if (action.Equals("delete") || method.Equals("delete"))
                            {
                                if (error.Message.HasContent())
                                {
                                    if (error.Message.Contains("not found"))
                                    {
                                        onSuccess(null);
                                        return true;
                                    }
                                }
                            }
                        }

                        if (error.Code == 404)
                        {
                            if (action.Equals("delete") || method.Equals("delete"))
                            {
                                onSuccess(null);
                                return true;
                            }

                            GetAndCheckEan(artikel);

                            if (artikel.Ean.HasContent())
                            {
                                // Pads a 12-character EAN to 13 with a leading zero, for example
                                // "123456789012" becomes "0123456789012". GetAndCheckEan pads the
                                // same way, so the EAN is usually already 13 characters here.
                                artikel.Ean = artikel.Ean.Length == 12
                                    ? '0' + artikel.Ean
                                    : artikel.Ean;

                                FindByEan(artikel)
                                    .Apply(hitmeisterArtikel =>
                                        {
                                            artikel.ShopId = hitmeisterArtikel.UnitId;

                                            // The second attempt uses the one-argument Handle, so
                                            // its errors are dropped. Without success, handled
                                            // stays false and the original error reaches onError.
                                            if (Handle(action(artikel)))
                                            {
                                                onSuccess(artikel.ShopId);
                                                handled = true;
                                            }
                                        });
                            }
                        }

                        // false makes Handle report the original mapped error through onError.
                        return handled;
                    }
                );
            }
            catch (Exception ex)
            {
                onError(new ItemError(ex, false).ToList());
            }
        }

        /// <summary>
        /// Loads the EAN from the ERP tables when the article has none, then pads a 12-character
        /// EAN to 13 characters with a leading zero, for example "400000000001" becomes
        /// "0400000000001". Exceptions are logged and the article keeps whatever EAN it had.
        /// </summary>
        private void GetAndCheckEan(Artikel artikel)
        {
            try
            {
                if (artikel.Ean.IsNullOrEmpty())
                {
                    TArtikel.GetEan(Wawi, Shop, artikel, ShopSettings)
                        .Apply(ean =>
                        {
                            artikel.Ean = ean;
                        });
                }

                if (artikel.Ean.HasContent())
                {
                    artikel.Ean = artikel.Ean.Length == 12
                        ? '0' + artikel.Ean
                        : artikel.Ean;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Looks up the seller's units for the article's EAN and returns the first one. The result
        /// is empty when no entity came back or the list is empty. More than one match is logged,
        /// but the first is still used.
        /// </summary>
        private Option<HitmeisterCreateArtikel> FindByEan(Artikel artikel)
        {
            var test = CreateRequest(string.Concat("units", '/', "seller"))
                .WithQueryParameter("ean", artikel.Ean)
                .Get<List<HitmeisterCreateArtikel>>();

            return test.Entity
                .Apply(WarnIfMultiple)
                .Map(list => list.FirstOption());
        }

        /// <summary>
        /// Logs an error with the EAN of the first unit and the whole list serialized as JSON when
        /// more than one unit shares an EAN.
        /// </summary>
        private static void WarnIfMultiple(List<HitmeisterCreateArtikel> list)
        {
            if (list.Count > 1)
            {
                Log.Error("Multiple items with ean {0} on real ({1})",
                    list.FirstOption().Map(item => item.Ean),
                    JsonConvert.SerializeObject(list));
            }
        }

        #endregion

        #endregion

        #region Bestellung

        /// <summary>
        /// Reads one page of up to 100 orders created within the import window and fetches each new
        /// order in full, with addresses, buyer and units. It converts each with ToBestellung.
        /// Orders already stored locally for the same window are skipped by ShopId. The result is
        /// null when the page held only skipped orders, so the caller moves on to the next page; an
        /// empty list ends paging.
        /// </summary>
        private List<Bestellung> GetBestellungen(int offset)
        {
            // Maximum time range between ts_created:from and ts_created:to must not exceed 93 days.
            var importDays = Math.Min(ShopSettings.BestellungZeitraum, 90);
            var bestellungen = new List<Bestellung>();

            var skippedOrder = false;

            try
            {
                int limit = 100;

                var markplaceOrderResponse = CreateRequest(
                        string.Concat("orders", '/', "seller"))
                    .WithQueryParameter("limit", limit)
                    .WithQueryParameter("offset", offset * limit)
                    .WithQueryParameter("ts_created:from", DateTime.Now.AddDays(-importDays).ToString("yyyy-MM-dd HH:mm:ss"))
                    .Get<List<HitmeisterBestellungQuery>>();

                var alreadyImportedOrders = UBestellung.GetBestellungen(Unicorn, Shop, importDays);

                // A failed page is silently ignored, so it yields an empty list and the caller
                // stops paging.
                Handle(markplaceOrderResponse, error => { },
                    orders =>
                    {
                        try
                        {
                            foreach (var reducedOrder in orders)
                            {
                                var orderId = reducedOrder.OrderId;

                                // An order is skipped when any local order from the same window
                                // has the same ShopId.
                                if (alreadyImportedOrders.Any(o => o.ShopId == orderId))
                                {
                                    Log.Info(string.Concat("Skipped already imported order ", orderId));
                                    skippedOrder = true;
                                    continue;
                                }


                                var markplaceOrderFullResponse = CreateRequest(
                                        string.Concat("orders", '/', "id"))
                                    .WithPathParameter("id", orderId)
                                    .WithQueryParameter("embedded", "billing_address,buyer,seller_units,shipping_address")
                                    .Get<HitmeisterBestellung>();

                                Handle(markplaceOrderFullResponse, error => { }, order =>
                                {
                                    bestellungen.Add(order.ToBestellung(Unicorn, Shop, ShopSettings, _shopSettings));
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("Could not get order", Shop);
                            Log.Warning(ex, Shop);
                        }
                    });
            }
            catch (ArgumentNullException)
            {
                if (bestellungen.Count == 0 && skippedOrder)
                {
                    return null;
                }

                return bestellungen;
            }
            catch (Exception ex)
            {
                Log.Warning("Could not get order summary", Shop);
                Log.Warning(ex, Shop);
            }

            if (bestellungen.Count == 0 && skippedOrder)
            {
                return null;
            }

            return bestellungen;
        }

        /// <summary>
        /// Reads the seller's shipping groups in one request with limit 30 and no offset. Names
        /// that are empty, or equal to "auto_freeshipping" after lowercasing and trimming, are left
        /// out. Errors are logged and whatever was collected is returned.
        /// </summary>
        private List<string> GetVersandklassen()
        {
            var versandklassen = new List<string>();

            try
            {
                var markplaceOrderResponse = CreateRequest(
                        string.Concat("shipping-groups", '/', "seller"))
                    .WithQueryParameter("limit", 30)
                    .Get<List<HitmeisterVersandklassen>>();

                Handle(markplaceOrderResponse, error => { },
                    shippingClasses =>
                    {
                        try
                        {
                            foreach (var shippingClass in shippingClasses)
                            {
                                if (shippingClass != null
                                    && shippingClass.Name.HasContent()
                                    && !shippingClass.Name.ToLower().Trim().Equals("auto_freeshipping"))
                                {
                                    versandklassen.Add(shippingClass.Name);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("Could not get shipping class", Shop);
                            Log.Warning(ex, Shop);
                        }
                    });
            }
            catch (Exception ex)
            {
                Log.Warning("Could not get shipping classes", Shop);
                Log.Warning(ex, Shop);
            }

            return versandklassen;
        }

        /// <summary>
        /// Collects all new orders page by page, starting at page 0. A null page, meaning only
        /// already-imported orders, moves on to the next page, and an empty page ends the loop. For
        /// example: page 0 all skipped gives null, page 1 brings three orders, page 2 is empty, so
        /// three orders are returned. Orders are deduplicated by ShopId across pages.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                var orders = new List<Bestellung>();

                var offset = 0;

                while (true)
                {
                    var bestellungen = GetBestellungen(offset++);
                    if (bestellungen == null)
                        continue;

                    if (bestellungen.Count == 0)
                        break;

                    foreach (var bestellung in bestellungen)
                    {
                        if (orders.Any(b => b.ShopId == bestellung.ShopId))
                            continue;

                        orders.Add(bestellung);
                    }
                }

                return orders;
            }
        }

        /// <summary>
        /// Sends the invoice PDF as base64 JSON to the order-invoices endpoint, using the order's
        /// ShopId as sellerUnitId and the invoice number plus ".pdf" as file name. Error responses
        /// are collected and reported once. Exceptions, such as a null document making
        /// Convert.ToBase64String throw, are only logged and run no callback.
        /// </summary>
        public override void UploadInvoice(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                var byteArray = Convert.ToBase64String(info.Bestellung.RechnungsDokument);
                var request = new { sellerUnitId = info.Bestellung.ShopId, filename = info.Bestellung.Rechnungsnummer + ".pdf", type = "application/pdf", content = byteArray };

                var response = CreateRequest(
                        string.Concat("order-invoices"))
                    .Post(request);

                var errors = new List<ItemError>();
                Handle(response, error => errors.AddRange(error));
                if (errors.Count == 0)
                {
                    onSuccess(null);
                }
                else
                {
                    onError(errors);
                }

            }
            catch (Exception ex)
            {
                Log.Warning("Could not process order for UploadInvoice", Shop);
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Same upload as UploadInvoice, to the same endpoint, but with the credit-note document
        /// and credit-note number.
        /// </summary>
        public override void UploadRefund(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                var byteArray = Convert.ToBase64String(info.Bestellung.GutschriftDokument);
                var request = new { sellerUnitId = info.Bestellung.ShopId, filename = info.Bestellung.Gutschriftssnummer + ".pdf", type = "application/pdf", content = byteArray };

                var response = CreateRequest(
                        string.Concat("order-invoices"))
                    .Post(request);

                var errors = new List<ItemError>();
                Handle(response, error => errors.AddRange(error));
                if (errors.Count == 0)
                {
                    onSuccess(null);
                }
                else
                {
                    onError(errors);
                }

            }
            catch (Exception ex)
            {
                Log.Warning("Could not process order for UploadRefund", Shop);
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Reports shipment. The order's units are fetched and grouped by OfferId. For each
        /// delivery note that has shipping infos, each article's unit is marked sent, then every
        /// unit still open is sent with that note's tracking, and on success each VersandInfo of
        /// the note is reported. A final completion call then sends any units still open, with no
        /// tracking data.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo bestellVersandInfo, Action<VersandInfo> onSuccess,
            Action<List<ItemError>> onError)
        {
            try
            {
                GetOrderUnits(bestellVersandInfo, onError, orderUnits =>
                {
                    try
                    {
                        foreach (var pair in orderUnits)
                        {
                            ExceptionUtils.DoCatched(() =>
                            {
                                // Logs each offer id with its unit list for tracing. DoCatched
                                // keeps a logging failure from stopping the shipment.
                                Log.ReleaseVerbose("Found: {0}: {1}", pair.Key, pair.Value.Implode(", "));
                            });
                        }

                        try
                        {
                            foreach (var lieferscheinVersandInfo in bestellVersandInfo.LieferscheinVersandInfos)
                            {
                                if (lieferscheinVersandInfo.VersandInfos.Count == 0) continue;

                                var success = true;

                                foreach (var artikel in lieferscheinVersandInfo.Artikel)
                                {
                                    try
                                    {
                                        // UArtikel.Load fills the article from the local store, so
                                        // its ArtikelNummer and WawiId can be matched against the
                                        // offer ids.
                                        UArtikel.Load(Unicorn, Shop, artikel);

                                        var versandInfo = lieferscheinVersandInfo.GetFirstVersandInfoWithTrackingUrl();
                                        if (versandInfo.TrackingNummer.HasContent())
                                        {
                                            versandInfo.TrackingNummer = versandInfo.TrackingNummer.Replace(" ", string.Empty);
                                        }

                                        SetArtikelSent(error =>
                                        {
                                            success = false;
                                        }, artikel, versandInfo, orderUnits);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A KeyNotFoundException from SetArtikelSent, meaning no
                                        // unit was matched, also lands here and only sets success
                                        // to false.
                                        success = false;

                                        TryUtils.DoCatched(() => { Log.ReleaseVerbose(ex.ToString()); });
                                    }
                                }

                                // The completion callbacks reset success: true when every PATCH
                                // succeeded, false with the errors otherwise. success therefore
                                // ends up as the outcome of this completion, not of the
                                // per-article calls.
                                SetVersendetComplete(bestellVersandInfo, orderUnits, versandInfo => success = true, errors =>
                                {
                                    success = false;
                                    onError(errors);
                                }, lieferscheinVersandInfo);

                                if (success)
                                {
                                    foreach (var versandInfo in lieferscheinVersandInfo.VersandInfos)
                                    {
                                        onSuccess(versandInfo);
                                    }
                                }
                            }

                            // Called without a delivery note, so patchSend stays an empty object.
                            // Units removed by earlier successful PATCHes are not sent again.
                            SetVersendetComplete(bestellVersandInfo, orderUnits, versandInfo => { }, onError);
                        }
                        catch (Exception ex)
                        {
                            TryUtils.DoCatched(() => { Log.ReleaseVerbose(ex.ToString()); });

                            SetVersendetComplete(bestellVersandInfo, orderUnits, onSuccess, onError);
                        }
                    }
                    catch (KeyNotFoundException ex)
                    {
                        TryUtils.DoCatched(() => { Log.ReleaseVerbose(ex.ToString()); });

                        SetVersendetComplete(bestellVersandInfo, orderUnits, onSuccess, onError);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Warning("Could not process order for SetVersendet", Shop);
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Builds the send body from the first VersandInfo with a tracking URL and PATCHes it to
        /// every unit still in orderUnits. Each unit whose PATCH succeeds is removed from its list,
        /// so later calls with the same dictionary skip it. When every PATCH succeeds, onSuccess
        /// runs for every VersandInfo of every delivery note of the order, not only the one passed
        /// in.
        /// </summary>
        private void SetVersendetComplete(BestellVersandInfo bestellVersandInfo, Dictionary<string, List<SellerUnit>> orderUnits, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError, LieferscheinVersandInfo lieferscheinVersandInfo = null)
        {
            try
            {
                var success = true;

                var patchSend = new object();

                try
                {
                    if (lieferscheinVersandInfo != null)
                    {
                        var versandInfo = lieferscheinVersandInfo.GetFirstVersandInfoWithTrackingUrl();

                        if (versandInfo != null)
                        {
                            if (versandInfo.TrackingNummer.HasContent())
                            {
                                versandInfo.TrackingNummer = versandInfo.TrackingNummer.Replace(" ", string.Empty);
                            }

                            var carrier = MapVersandDienstleister(versandInfo.TryMapVersandDienstleister());

                            // Without a tracking number, the carrier is kept only when it maps to
                            // the value of VersandDienstleister.Dp or to "Other"; any other
                            // carrier is sent as "Other" with an empty tracking number.
                            if (versandInfo.TrackingNummer.HasContent())
                            {
                                patchSend = new { carrier, tracking_number = versandInfo.TrackingNummer };
                            }
                            else
                            {
                                if (carrier != "Deutsche Post" && carrier != "Other")
                                {
                                    carrier = MapVersandDienstleister(VersandDienstleister.Other);
                                }

                                patchSend = new { carrier, tracking_number = string.Empty };
                            }
                        }
                        else
                        {
                            patchSend = new { carrier = MapVersandDienstleister(VersandDienstleister.Other), tracking_number = string.Empty };
                        }
                    }

                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                var errors = new List<ItemError>();

                foreach (var pair in orderUnits)
                {
                    Log.ReleaseVerbose("Found: {0}: {1}", pair.Key, pair.Value.Implode(", "));

                    // The loop runs over a copy because the success callback removes the unit from
                    // pair.Value, and changing a List while a foreach enumerates it throws
                    // InvalidOperationException.
                    foreach (var sellerUnit in pair.Value.ToList())
                    {
                        try
                        {
                            Handle(CreateRequest(
                                    string.Concat("order-units", '/', "id", '/', "send"))
                                .WithPathParameter("id", sellerUnit.OrderUnitId)
                                .Patch(patchSend), (error) =>
                                {
                                    success = false;
                                    errors.AddRange(error);
                                }, () => pair.Value.Remove(sellerUnit));
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, Shop);
                        }
                    }
                }

                if (success)
                {
                    foreach (var lsVersandInfo in bestellVersandInfo.LieferscheinVersandInfos)
                    {
                        foreach (var versandInfo in lsVersandInfo.VersandInfos)
                        {
                            onSuccess(versandInfo);
                        }
                    }
                }
                else
                {
                    onError(errors);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Could not process order for SetVersendet", Shop);
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Finds the units for one article and marks the first one sent. The key search tries the
        /// raw article number, the number cleaned by FixArtikelnummer, the number with hyphens also
        /// removed, and the WawiId. It then repeats these on a copy of the dictionary whose keys
        /// are stripped of non-alphanumerics. For example "AB-12/3" against the key "AB123" fails
        /// twice, then matches once the hyphen is removed.
        /// </summary>
        private void SetArtikelSent(Action<List<ItemError>> onError, Artikel artikel, VersandInfo versandInfo,
            Dictionary<string, List<SellerUnit>> orderUnits)
        {
            try
            {
                var orderOption = orderUnits.GetOption(artikel.ArtikelNummer);

                Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                    artikel.ArtikelNummer, orderOption.Map(l => l.Implode(", ")));

                if (orderOption is None<List<SellerUnit>>)
                {
                    var tmpArtNr = FixArtikelnummer(artikel.ArtikelNummer);
                    orderOption = orderUnits.GetOption(tmpArtNr);

                    Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                        tmpArtNr, orderOption.Map(l => l.Implode(", ")));
                }

                if (orderOption is None<List<SellerUnit>>)
                {
                    var tmpArtNr = Regex.Replace(artikel.ArtikelNummer, @"[^a-zA-Z0-9\s]", "");
                    orderOption = orderUnits.GetOption(tmpArtNr);

                    Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                        tmpArtNr, orderOption.Map(l => l.Implode(", ")));
                }

                if (orderOption is None<List<SellerUnit>>)
                {
                    var tmpArtNr = artikel.WawiId.ToString();
                    orderOption = orderUnits.GetOption(tmpArtNr);

                    Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                        tmpArtNr, orderOption.Map(l => l.Implode(", ")));
                }

                if (orderOption is None<List<SellerUnit>>)
                {
                    var orderUnitsCopy = new Dictionary<string, List<SellerUnit>>();

                    foreach (var unit in orderUnits)
                    {
                        try
                        {
                            var test = unit.Key;

                            test = Regex.Replace(test, @"[^a-zA-Z0-9\s]", "");

                            // When two keys strip to the same text, the first one keeps the entry.
                            if (!orderUnitsCopy.ContainsKey(test))
                            {
                                orderUnitsCopy.Add(test, unit.Value);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.ReleaseVerbose(ex);
                        }
                    }

                    var tmpArtNr = artikel.ArtikelNummer;
                    orderOption = orderUnitsCopy.GetOption(tmpArtNr);

                    Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                        tmpArtNr, orderOption.Map(l => l.Implode(", ")));

                    if (orderOption is None<List<SellerUnit>>)
                    {
                        tmpArtNr = FixArtikelnummer(tmpArtNr);
                        orderOption = orderUnitsCopy.GetOption(tmpArtNr);

                        Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                            tmpArtNr, orderOption.Map(l => l.Implode(", ")));
                    }

                    if (orderOption is None<List<SellerUnit>>)
                    {
                        tmpArtNr = Regex.Replace(tmpArtNr, @"[^a-zA-Z0-9\s]", "");
                        orderOption = orderUnitsCopy.GetOption(tmpArtNr);

                        Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                            tmpArtNr, orderOption.Map(l => l.Implode(", ")));
                    }

                    if (orderOption is None<List<SellerUnit>>)
                    {
                        tmpArtNr = artikel.WawiId.ToString();
                        orderOption = orderUnitsCopy.GetOption(tmpArtNr);

                        Log.ReleaseVerbose("orderUnits.GetOption({0}) => {1}",
                            tmpArtNr, orderOption.Map(l => l.Implode(", ")));
                    }
                }

                // An empty list counts as not found. This happens when two articles share one
                // offer but earlier calls have already sent and removed all its units.
                if (orderOption is None<List<SellerUnit>> || orderOption.Get().Count == 0)
                {
                    Log.Warning("Doesnt found any orderOptions!", Shop);
                    throw new KeyNotFoundException();
                }

                orderOption.Map(units =>
                    units.FirstOption().Apply(unit =>
                    {
                        Log.ReleaseVerbose("unit => {0}", unit);

                        object patchSend = new object();

                        if (versandInfo != null)
                        {
                            var carrier = MapVersandDienstleister(versandInfo.TryMapVersandDienstleister());

                            if (versandInfo.TrackingNummer.HasContent())
                            {
                                patchSend = new { carrier, tracking_number = versandInfo.TrackingNummer };
                            }
                            else
                            {
                                if (carrier != "Deutsche Post" && carrier != "Other")
                                {
                                    carrier = MapVersandDienstleister(VersandDienstleister.Other);
                                }

                                patchSend = new { carrier, tracking_number = string.Empty };
                            }
                        }
                        else
                        {
                            patchSend = new { carrier = MapVersandDienstleister(VersandDienstleister.Other), tracking_number = string.Empty };
                        }

                        Log.ReleaseVerbose(JsonConvert.SerializeObject(patchSend));

                        Handle(CreateRequest(
                                string.Concat("order-units", '/', "id", '/', "send"))
                            .WithPathParameter("id", unit.OrderUnitId)
                            .Patch(patchSend), onError, () =>
                            {
                                // Removing the sent unit means the next article with the same
                                // offer uses the next unit.
                                units.Remove(unit);
                            });
                    }));
            }
            catch (KeyNotFoundException)
            {
                // Rethrown so the caller can tell "no matching unit" apart. Other exceptions
                // become an ItemError with code -1.
                throw;
            }
            catch (Exception ex)
            {
                onError(new ItemError(-1, ex.Message, false).ToList());
            }
        }

        /// <summary>
        /// Fetches the order with its seller units and passes them on grouped by OfferId; units
        /// without an OfferId are grouped under the key "null". A null info, order or ShopId is
        /// only logged, and neither callback runs. A failed request that left no response is
        /// reported as "Response was empty".
        /// </summary>
        private void GetOrderUnits(BestellVersandInfo bestellVersandInfo, Action<List<ItemError>> onError, Action<Dictionary<string, List<SellerUnit>>> onSuccess)
        {
            if (bestellVersandInfo == null)
            {
                Log.Warning("BestellVersandInfo is null", Shop);
                return;
            }

            if (bestellVersandInfo.Bestellung == null)
            {
                Log.Warning("Bestellung is null", Shop);
                return;
            }

            if (bestellVersandInfo.Bestellung.ShopId == null)
            {
                Log.Warning("ShopId is null", Shop);
                return;
            }

            ApiResponse<HitmeisterBestellung> markplaceOrderResponse = null;
            try
            {
                markplaceOrderResponse = CreateRequest(
                        string.Concat("orders", '/', "id"))
                    .WithPathParameter("id", bestellVersandInfo.Bestellung.ShopId)
                    .WithQueryParameter("embedded", "seller_units")
                    .WithLogger(body => { Log.ReleaseVerbose("Hitmeister.GetOrder():\n{0}", body); })
                    .Get<HitmeisterBestellung>();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            try
            {
                if (markplaceOrderResponse == null)
                {
                    onError(new ItemError("Response was empty", true).ToList());
                    return;
                }

                Handle(markplaceOrderResponse, onError, order =>
                {
                    var orderUnits = order.SellerUnits
                        .GroupBy(unit => unit.OfferId)
                        .Select(g => new
                        {
                            OfferId = g.Key ?? "null",
                            Units = g.Where(unit => true).ToList(),
                        })
                        .Where(g => g.Units.Count > 0)
                        .ToDictionary(obj => obj.OfferId, obj => obj.Units);

                    onSuccess(orderUnits);
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }

        /// <summary>
        /// Turns the carrier enum into the text the send endpoint takes. The first group is the
        /// uppercased enum name, so Gls becomes "GLS". The second group uses the name as written,
        /// EuroMail becomes "euromail", the named cases return fixed texts, and any other value
        /// becomes "Other".
        /// </summary>
        private static string MapVersandDienstleister(VersandDienstleister versandDienstleister)
        {
            switch (versandDienstleister)
            {
                case VersandDienstleister.Gls:
                case VersandDienstleister.Ups:
                case VersandDienstleister.Dpd:
                case VersandDienstleister.Hermes:
                case VersandDienstleister.Hlg:
                case VersandDienstleister.LSD:
                case VersandDienstleister.Tnt:
                case VersandDienstleister.Dhl:
                    return versandDienstleister.ToString().ToUpper();
                case VersandDienstleister.Fedex:
                    return "FedEx";
                case VersandDienstleister.Hellmann:
                case VersandDienstleister.Swiship:
                case VersandDienstleister.Nightstar:
                case VersandDienstleister.Chronopost:
                case VersandDienstleister.Streamsupply:
                case VersandDienstleister.MRW:
                case VersandDienstleister.Time4you:
                case VersandDienstleister.DBS:
                case VersandDienstleister.LaPoste:
                    return versandDienstleister.ToString();
                case VersandDienstleister.EuroMail:
                    return versandDienstleister.ToString("G").ToLower();
                case VersandDienstleister.Dp:
                    return "Deutsche Post";
                case VersandDienstleister.Tof:
                    return "trans-o-flex";
                case VersandDienstleister.KuehneNagel:
                    return "Kuehne & Nagel";
                case VersandDienstleister.SpeditionGuettler:
                    return "Spedition Guettler";
                case VersandDienstleister.OtherForwarder:
                    return "Other Hauler";
                case VersandDienstleister.Ids:
                    return "IDS Logistik";
                case VersandDienstleister.PostItaliane:
                    return "Post Italiane";
                case VersandDienstleister.TransFm:
                    return "Trans FM";
                case VersandDienstleister.Other:
                    return "Other";
                default:
                    return "Other";
            }
        }

        /// <summary>
        /// Cancels every seller unit of the order. Each unit is first cancelled with type
        /// GeneralAdjustment; if that fails with a message other than "already", it is retried with
        /// an empty body. A second error containing "already" is ignored too. onSuccess runs only
        /// when no step cleared success; a failed order lookup reports through onError only.
        /// </summary>
        public override void SetStorno(Storno storno, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                var success = true;

                Handle(CreateRequest(
                        string.Concat("orders", '/', "id"))
                    .WithPathParameter("id", storno.Bestellung.ShopId)
                    .WithQueryParameter("embedded", "seller_units")
                    .Get<HitmeisterBestellung>(), innerError =>
                    {
                        success = false;

                        onError(innerError);
                    }, order =>
                    {
                        foreach (var sellerUnit in order.SellerUnits)
                        {
                            try
                            {
                                Handle(CreateRequest(
                                            string.Concat("order-units", '/', "id", '/', "cancel"))
                                        .WithPathParameter("id", sellerUnit.OrderUnitId)
                                        .Patch(new { type = "GeneralAdjustment" }), innerError =>
                                        {
                                            // Errors whose message contains "already" are treated
                                            // as done, for units that were cancelled before.
                                            if (innerError != null && innerError.Any(error =>
                                                    error.Message != null && error.Message.ToLower().Contains("already")))
                                                return;

                                            Handle(CreateRequest(
                                                        string.Concat("order-units", '/', "id", '/', "cancel"))
                                                    .WithPathParameter("id", sellerUnit.OrderUnitId)
                                                    .Patch(new { }), innerError2 =>
                                                    {
                                                        if (innerError2 == null || !innerError2.Any(error =>
                                                            error.Message != null &&
                                                            error.Message.ToLower().Contains("already")))
                                                        {
                                                            success = false;

                                                            onError(innerError2);
                                                        }
                                                    });
                                        });
                            }
                            catch (Exception ex)
                            {
                                success = false;

                                onError(new ItemError(-1, ex.Message, false).ToList());
                            }
                        }
                    }, errorToHandle =>
                    {
                        // A clock error suppresses the shop for 3 hours and an invalid-credentials
                        // error switches the shop and its syncs off; both settings are saved and
                        // the error is still reported. Any other error counts as handled only when
                        // its message contains "already".
                        if (errorToHandle.Equals(ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong))
                        {
                            ShopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);

                            SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop, ShopSettings, true);

                            return false;
                        }

                        if (errorToHandle.Equals(ItemError.Sonstiges.Authentifizierung.CredentialsInvalid))
                        {
                            ShopSettings.ShopAktiv = false;
                            ShopSettings.SyncArtikel = false;
                            ShopSettings.SyncKategorien = false;
                            ShopSettings.SyncBestellungen = false;

                            SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop, ShopSettings, true);

                            return false;
                        }

                        if (errorToHandle.Message.IsNullOrEmpty())
                        {
                            return false;
                        }

                        return errorToHandle.Message.ToLower().Contains("already");
                    });

                if (success)
                {
                    onSuccess(null);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Could not process order for SetStorno", Shop);
                Log.Warning(ex, Shop);
            }
        }

        #endregion

        #region Handle Responses

        /// <summary>
        /// Only AddArtikel and SetArtikel give 404 a meaning of its own, EanNotValid. Every other
        /// method and code becomes an ItemError with the given code and message.
        /// </summary>
        public override ItemError MapError(string method, string message, int code, object param1, object param2)
        {
            switch (method)
            {
                case "AddArtikel":
                case "SetArtikel":
                    switch (code)
                    {
                        case 404:
                            return ItemError.Artikel.Allgemeines.EanNotValid;
                        case 400:
                        case 401:
                        case 402:
                        case 403:
                        case 500:
                        default:
                            return new ItemError(code, message, false);
                    }
                case "SetVersendet":
                    switch (code)
                    {
                        case 400:
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 500:
                        default:
                            return new ItemError(code, message, false);
                    }
                case "SetStorno":
                    switch (code)
                    {
                        case 400:
                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        default:
                            return new ItemError(code, message, false);
                    }

                default:
                    return new ItemError(code, message, false);
            }
        }

        /// <summary>
        /// Reacts to specific error codes before a retry. For 11002 the number is cleaned, and if
        /// it already exists locally the WawiId is used instead, returning whether that is free.
        /// For a missing shipping group, the source group is resolved and every class mapped to it
        /// in both settings is set to "CUSTOMSTRING". The settings are saved and the article gets a
        /// "versandgruppe" function attribute of "CUSTOMSTRING". Every other code returns true.
        /// </summary>
        public override bool HandleError(Artikel artikel, long errorCode)
        {
            if (errorCode == 11002)
            {
                FixArtikelnummer(artikel);

                if (UArtikel.ArtNrExists(Unicorn, Shop, artikel))
                {
                    artikel.ArtikelNummer = artikel.WawiId.ToString();

                    return !UArtikel.ArtNrExists(Unicorn, Shop, artikel);
                }
            }

            if (errorCode == ItemError.Artikel.Allgemeines.ShippingGroupNotFound.Code)
            {
                // The source group is taken from the "versandgruppe" function attribute, then
                // "versandkostengruppe", then the shop mapping for the article's VersandKlasse,
                // then the marketplace mapping, then an empty string.
                var source = artikel.FunktionsAttribute.Get("versandgruppe", artikel.FunktionsAttribute.Get("versandkostengruppe", ShopSettings.VersandKlassenMapping.GetWithFallback(artikel.VersandKlasse, MarketplaceSettings.VersandKlassenMapping.GetWithFallback(artikel.VersandKlasse, string.Empty))));
                if (!source.Equals("CUSTOMSTRING"))
                {
                    try
                    {
                        var keysInMappings = new List<long>();

                        // Collects every class key mapped to the source group. If classes 1 and 4
                        // both map to it, both are set to "CUSTOMSTRING" in whichever settings
                        // contain them.
                        foreach (var mapping in ShopSettings.VersandKlassenMapping.WithFallback(MarketplaceSettings.VersandKlassenMapping))
                        {
                            if (mapping.Value.Equals(source))
                            {
                                keysInMappings.Add(mapping.Key);
                            }
                        }

                        if (keysInMappings.Count > 0)
                        {
                            foreach (var keyInMapping in keysInMappings)
                            {
                                if (MarketplaceSettings.VersandKlassenMapping.ContainsKey(keyInMapping))
                                {
                                    MarketplaceSettings.VersandKlassenMapping[keyInMapping] = "CUSTOMSTRING";
                                }

                                if (ShopSettings.VersandKlassenMapping.ContainsKey(keyInMapping))
                                {
                                    ShopSettings.VersandKlassenMapping[keyInMapping] = "CUSTOMSTRING";
                                }
                            }

                            SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Marketplaces.Hitmeister, MarketplaceSettings, true);
                            SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop, ShopSettings, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    try
                    {
                        artikel.FunktionsAttribute.Add("versandgruppe", "CUSTOMSTRING");
                    }
                    catch
                    {
                        // If adding the function attribute throws, false is returned.
                        return false;
                    }
                }
            }

            return true;
        }

        public override bool HandleError(VakoArtikel vako, long errorCode)
        {
            return true;
        }

        #endregion

        #region requests

        /// <summary>
        /// Builds a request against the marketplace API base plus the endpoint, with a JSON content
        /// type and HTTP 1.1. The authenticator signs every request: the Unix seconds timestamp (90
        /// seconds after the epoch gives "90") and an HMAC-SHA256 keyed with the secret key over
        /// method, url, body and timestamp joined by newlines. It sends the client key, the
        /// timestamp and the lowercase hex signature as headers. The server's clock and time errors
        /// are mapped to LocalDateTimeWrong in Handle.
        /// </summary>
        private ApiRequest CreateRequest(string endpoint)
        {
            return new ApiRequest("https://www.real.de/api/v1/" + endpoint,
                    "application/x-www-form-urlencoded")
                .WithContentType("application/json")
                .WithHttpVersion(HttpVersion.Version11)
                .WithUserAgent("unicorn 2")
                .WithAuthenticator((request, url, method, body) =>
                {
                    var ts = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
                    var timestamp = Convert.ToInt64(ts.TotalSeconds).ToString();

                    var hmac = new System.Security.Cryptography.HMACSHA256(
                        Encoding.UTF8.GetBytes(_access.SecretKey.WithFallback("WRONG", false)));

                    var datastring = new[] {method, url, body, timestamp}.Implode("\n");
                    var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(datastring));

                    request.Header["HM-Client"] = _access.ClientKey.WithFallback("WRONG", false);
                    request.Header["HM-Timestamp"] = timestamp;
                    request.Header["HM-Signature"] = TextUtils.ToHexString(hash).ToLower();
                });
        }

        /// <summary>
        /// Convenience overloads that fill in a no-op onError, a no-op success and a handler that
        /// never claims an error.
        /// </summary>
        private static bool Handle(ApiResponse response)
        {
            return Handle(response, errors => { });
        }

        private static bool Handle(ApiResponse response, Action<List<ItemError>> onError)
        {
            return Handle(response, onError, () => { });
        }

        private static bool Handle(ApiResponse response, Action<List<ItemError>> onError, Action success)
        {
            return Handle(response, onError, success, e => false);
        }

        /// <summary>
        /// 2xx runs success and returns true. Otherwise the message is read from the body,
        /// lowercased, or else from the status message or "Unknown". It is matched against known
        /// texts in order, and the first match replaces the error. For example "resource not found:
        /// shipping" becomes ArticleNotFound, because that check comes before "shipping". handle
        /// may then claim the error, which runs success; otherwise onError gets it and the result
        /// is false.
        /// </summary>
        private static bool Handle(ApiResponse response, Action<List<ItemError>> onError, Action success,
            Func<ItemError, bool> handle)
        {
            // status code 200 requests
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                success();

                return true;
            }

            // Only the body text is lowercased. A status-message fallback keeps its case, and the
            // case-sensitive Contains checks then match only its lowercase parts.
            var body = response.Body.TryMap(Unwrap).TryMap(b => b.ToLower());

            var itemError = new ItemError(response.StatusCode, body.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")), false);

            // modify item error
            if (itemError.Message.Contains("blacklisted"))
            {
                itemError = ItemError.Artikel.Allgemeines.ArticleIsBlacklisted;
            }
            else if (itemError.Message.Contains("current status is received"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadySent;
            }
            else if (itemError.Message.Contains("current status is sent_and_autopaid"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadySent;
            }
            else if (itemError.Message.Contains("current status is sent"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadySent;
            }
            else if (itemError.Message.Contains("current status is cancelled"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadyCancelled;
            }
            else if (itemError.Message.Contains("tracking_number is not valid"))
            {
                itemError = ItemError.Bestellungen.TrackingInvalid;
            }
            else if (itemError.Message.Contains("resource not found"))
            {
                itemError = ItemError.Artikel.Allgemeines.ArticleNotFound;
            }
            else if (itemError.Message.Contains("shipping"))
            {
                itemError = ItemError.Artikel.Allgemeines.ShippingGroupNotFound;
            }
            else if (itemError.Message.Contains("future"))
            {
                itemError = ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong;
            }
            else if (itemError.Message.Contains("current time"))
            {
                itemError = ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong;
            }
            else if (itemError.Message.Contains("client was not found"))
            {
                itemError = ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
            }
            else if (itemError.Message.Contains("client not found"))
            {
                itemError = ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
            }

            if (handle(itemError))
            {
                success();

                return true;
            }

            onError(itemError.ToList());

            return false;
        }

        /// <summary>
        /// Handles a typed response with the account-level side effects. A clock error suppresses
        /// the shop for 3 hours, and invalid credentials switch off the shop and all its syncs. The
        /// settings are saved in both cases. The handler always returns false, so the error still
        /// reaches onError.
        /// </summary>
        private void Handle<T>(ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success)
        {
            Handle(response, onError, success, errorToHandle =>
            {
                if (errorToHandle.Equals(ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong))
                {
                    ShopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);

                    SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop, ShopSettings, true);

                    return false;
                }

                if (errorToHandle.Equals(ItemError.Sonstiges.Authentifizierung.CredentialsInvalid))
                {
                    ShopSettings.ShopAktiv = false;
                    ShopSettings.SyncArtikel = false;
                    ShopSettings.SyncKategorien = false;
                    ShopSettings.SyncBestellungen = false;

                    SettingsConnector.SaveSettings(Unicorn, "HitmeisterConnector", Shop, ShopSettings, true);

                    return false;
                }

                return false;
            });
        }

        /// <summary>
        /// Typed form of the core Handle with the same message mapping. On 2xx the entity is passed
        /// to success; a missing entity is reported as "No entity", yet true is still returned.
        /// </summary>
        private static bool Handle<T>(ApiResponse<T> response, Action<List<ItemError>> onError,
            Action<T> success, Func<ItemError, bool> handle)
        {
            // status code 200 requests
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                response.Entity
                    .Apply(success)
                    .Handle(() =>
                    {
                        onError(new ItemError(response.StatusCode, "No entity", false).ToList());
                    });

                return true;
            }

            var body = response.Body.TryMap(Unwrap).TryMap(b => b.ToLower());

            var itemError = new ItemError(response.StatusCode, body.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")), false);

            // modify item error
            if (itemError.Message.Contains("blacklisted"))
            {
                itemError = ItemError.Artikel.Allgemeines.ArticleIsBlacklisted;
            }
            else if (itemError.Message.Contains("current status is received"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadySent;
            }
            else if (itemError.Message.Contains("current status is sent_and_autopaid"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadySent;
            }
            else if (itemError.Message.Contains("current status is sent"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadySent;
            }
            else if (itemError.Message.Contains("current status is cancelled"))
            {
                itemError = ItemError.Bestellungen.OrderAlreadyCancelled;
            }
            else if (itemError.Message.Contains("tracking_number is not valid"))
            {
                itemError = ItemError.Bestellungen.TrackingInvalid;
            }
            else if (itemError.Message.Contains("resource not found"))
            {
                itemError = ItemError.Artikel.Allgemeines.ArticleNotFound;
            }
            else if (itemError.Message.Contains("shipping"))
            {
                itemError = ItemError.Artikel.Allgemeines.ShippingGroupNotFound;
            }
            else if (itemError.Message.Contains("future"))
            {
                itemError = ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong;
            }
            else if (itemError.Message.Contains("current time"))
            {
                itemError = ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong;
            }
            else if (itemError.Message.Contains("client was not found"))
            {
                itemError = ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
            }
            else if (itemError.Message.Contains("client not found"))
            {
                itemError = ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
            }

            if (handle(itemError))
            {
                response.Entity
                    .Apply(success)
                    .Handle(() =>
                    {
                        onError(new ItemError(response.StatusCode, "No entity", false).ToList());
                    });

                return true;
            }

            onError(itemError.ToList());

            return false;
        }

        /// <summary>
        /// Deserializes the error body and returns its Message field. Invalid JSON makes
        /// JsonConvert throw.
        /// </summary>
        private static string Unwrap(string json)
        {
            return JsonConvert.DeserializeObject<MessageWrapper>(json).Message;
        }

        #endregion

        #region CSV Upload

        /// <summary>
        /// Set by CheckUploadResponse when the import endpoint reports the daily quota. It stays
        /// true for the instance's lifetime unless other code resets it.
        /// </summary>
        public bool csvLimitReached = false;

        /// <summary>
        /// Checks the import response text for "daily quota", ignoring case. Empty responses are
        /// skipped.
        /// </summary>
        private void CheckUploadResponse(string message)
        {
            if (!message.HasContent()) return;

            if (message.ToLower().Contains("daily quota"))
            {
                Log.Warning("real reached daily csv upload limit!", Shop);
                csvLimitReached = true;
            }
        }

        /// <summary>
        /// Sends an EAN CSV as a product feed. A CSV of one line or fewer, meaning at most a
        /// header, is answered with success and not uploaded. Unless NoCsvListing is set, the bytes
        /// go to media storage and the returned URL is posted to the import-files endpoint over TLS
        /// 1.2. With NoCsvListing set only an info line is logged and neither callback runs.
        /// </summary>
        public void UploadEan(string csv, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // if empty -> skip
            if (csv.CountLines() <= 1)
            {
                onSuccess("not needet, because empty csv!");
                Log.Info("real CSV upload not needet, because empty csv");
                return;
            }

            // upload to storage, because real api wants url
            Log.Info("now upload csv file to storage for real ...");
            if (_shopSettings == null || !_shopSettings.NoCsvListing)
            {
                new MediaUploadTask(new MediaFile(MediaFileType.CSV, Encoding.UTF8.GetBytes(csv)), LicenceKey,
                    url =>
                    {
                        Log.Info("csv file successfully uploadet to storage, now post link to real " + url);

                        var product_feed = new { url, type = "PRODUCT_FEED" };

                        try
                        {
                            CreateRequest(
                                    string.Concat("import-files"))
                                .Post(product_feed, SecurityProtocolLevel.Tls12)
                                .Entity.Apply(CheckUploadResponse);

                            // After the post, a reached quota turns the result into
                            // DailyCSVLimitReached instead of success.
                            if (csvLimitReached)
                            {
                                onError(ItemError.Sonstiges.Kommunikation.DailyCSVLimitReached.ToList());
                                return;
                            }

                            Log.Info("posted link successfully to real");
                            onSuccess(url);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("Exception sending product_feed (csv) to real", Shop);
                            Log.Warning("Url: {0}", url, Shop);
                            Log.Warning(ex, Shop);

                            onError(new ItemError(ex.Message, true).ToList());
                        }
                    }, e => { onError(new ItemError(e.Message, true).ToList()); }
                ).OnCreate();
            }
            else
            {
                Log.Info("No real CSV Listing is activated!");
            }
        }

        #endregion

        #region no supported methods

        /// <summary>
        /// Categories are not created remotely. The local WawiId is returned as the category id, so
        /// 42 gives "42".
        /// </summary>
        public override void AddKategorie(Category kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(kategorie.WawiId.ToString());
        }

        public override void SetKategorie(Category kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }

        public override void DeleteKategorie(Category kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(null);
        }

        #endregion

        #region validation

        /// <summary>
        /// Reads the credentials from the given settings. A null settings object or a null access
        /// object returns false.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            var access = shopSettingsToValidate?.Access.To<HitmeisterAccess>();
            return access != null && ValidateCredentials(access.ClientKey, access.SecretKey);
        }

        /// <summary>
        /// Both keys must be non-null and non-empty. A GET for the last day of orders then checks
        /// the account. isValide starts true and becomes false only on an
        /// UnauthorizedAccessException whose message lacks "date". A 200 response stores both keys
        /// in _access.
        /// </summary>
        public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null,
            dynamic param4 = null)
        {
            if (param1 == null)
            {
                Log.Warning("param1 was null", Shop);
                return false;
            }

            if (!TextUtils.HasContent(param1))
            {
                Log.Warning("param1 has no Content", Shop);
                return false;
            }

            if (param2 == null)
            {
                Log.Warning("param2 was null", Shop);
                return false;
            }

            if (!TextUtils.HasContent(param2))
            {
                Log.Warning("param2 has no Content", Shop);
                return false;
            }

            string clientKey = param1.ToString();
            string secretKey = param2.ToString();

            Log.ReleaseVerbose("Check clientKey: " + clientKey);

            var isValide = true;

            try
            {
                if (CreateRequest(
                            string.Concat("orders", '/', "seller"))
                        .WithQueryParameter("offset", 0)
                        .WithQueryParameter("ts_created:from",
                            DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"))
                        .Get<List<HitmeisterBestellungQuery>>(true, SecurityProtocolLevel.Tls12)
                        .StatusCode
                    == 200)
                {
                    isValide = true;

                    _access.ClientKey = clientKey;
                    _access.SecretKey = secretKey;
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                Log.Warning(uae, Shop);

                if (!uae.Message.HasContent() || !uae.Message.ToLower().Contains("date"))
                {
                    isValide = false;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return isValide;
        }

        #endregion

        #region assert can init/add/edit

        /// <summary>
        /// The EAN is the only base field asserted before an article is handled.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields> { ArtikelBaseFields.Ean };
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }

        #endregion

        /// <summary>
        /// Cached shipping-group names, filled on first read of VersandKlassen. An empty result is
        /// cached too, so the groups are not fetched again for this instance.
        /// </summary>
        private List<string> _versandKlassen;

        #region VersandKlassen

        public override List<string> VersandKlassen
        {
            get
            {
                if (_versandKlassen == null)
                {
                    _versandKlassen = GetVersandklassen();
                }

                return _versandKlassen;
            }
        }

        #endregion
    }
}
