using System.Collections.Generic;
using System.Linq;
using System.Net;
using RestSharp;
using System;
using Newtonsoft.Json.Linq;
using Draderel.Utils;
using Draderel.Marketplace.Etsy.Models.EtsyProps;

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// Model of one marketplace listing plus static calls that create, read, update, delete and
    /// page through listings. Every call returns its result through a value that the response
    /// callback sets. That value is read right after RequestAuth returns, so the result is only
    /// there if the callback has already run by then.
    /// </summary>
    public class Listing
    {
        /// <summary>
        /// The fields up to Variations are associations and not plain listing columns. They are
        /// filled only when a response includes them.
        /// </summary>
        public User User;
        public Shop Shop;
        public ShopSection Section;
        public List<ListingImage> Images;
        public ListingImage MainImage;
        public IList<ShippingInfo> ShippingInfo;
        public ShippingTemplate ShippingTemplate;
        public IList<ShippingUpgrade> ShippingUpgrades;
        public IList<PaymentTemplate> PaymentInfo;
        public IList<ListingTranslation> Translations;
        public List<PropertyValue> Attributes;
        public ListingInventory Inventory;
        public IList<Manufacturer> Manufacturers;
        /// <summary>
        /// Kept for deserialization only. Read Inventory for product and variation data.
        /// </summary>
        [Obsolete("Deprecated: May return inaccurate data. Use the Inventory association instead.")]
        public IEnumerable<Variations_Property> Variations;
        
        public long listing_id { get; set; }
        /// <summary>
        /// The string columns marked with EtsyConverter are read through that converter and not
        /// through the default string handling.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string state { get; set; }
        public long user_id { get; set; }
        public long? category_id { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string title { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string description { get; set; }
        /// <summary>
        /// The *_tsz values are held as float, the numeric form in which the timestamps are read.
        /// </summary>
        public float creation_tsz { get; set; }
        public float ending_tsz { get; set; }
        public float original_creation_tsz { get; set; }
        public float last_modified_tsz { get; set; }
        public float price { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string currency_code { get; set; }
        public int quantity { get; set; }
        /// <summary>
        /// Deprecated: May return inaccurate data. Use the Inventory association to see information
        /// about products offered in this listing. The `sku` value of the ListingInventory.products(ListingInventoryProduct) result will
        /// contain this same information.
        /// </summary>
        public string[] sku { get; set; }
        public string[] tags { get; set; }
        public string[] category_path { get; set; }
        public long[] category_path_ids { get; set; }
        public long? taxonomy_id { get; set; }
        public long suggested_taxonomy_id { get; set; }
        public string[] taxonomy_path { get; set; }
        public string[] materials { get; set; }
        public long? shop_section_id { get; set; }
        public int? featured_rank { get; set; }
        public float state_tsz { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string url { get; set; }
        public int views { get; set; }
        public int num_favorers { get; set; }
        public long? shipping_template_id { get; set; }
        [Obsolete("Deprecated: Do not use")]
        public int shipping_profile_id { get; set; }
        public int? processing_min { get; set; }
        public int? processing_max { get; set; }
        /// <summary>
        /// The raw who_made code can be set by deserialization but cannot be read from outside.
        /// Callers use the WhoMade wrapper below.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string who_made { private get; set; }
        /// <summary>
        /// Maps the raw code to its WhoMade entry through WhoMade.Find. Setting null clears the raw
        /// code, because value?.EtsyEn yields null.
        /// </summary>
        public WhoMade WhoMade { get { return WhoMade.Find(who_made); } set { who_made = value?.EtsyEn; } }
        public bool is_supply { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string when_made { private get; set; }
        /// <summary>
        /// Same pattern as WhoMade: the raw when_made code stays private and this wrapper converts
        /// both ways through WhenMade.Find and EtsyEn.
        /// </summary>
        public WhenMade WhenMade { get { return WhenMade.Find(when_made); } set { when_made = value?.EtsyEn; } }
        public int? item_weight { get; set; }
        public item_weight_units? item_weight_units { get; set; }
        public int? item_length { get; set; }
        public int? item_width { get; set; }
        public int? item_height { get; set; }
        public item_dimension_unit item_dimension_unit { get; set; }
        public bool is_private { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string recipient { private get; set; }
        /// <summary>
        /// Converts the raw recipient code through Recipient.Find. Assigning null stores a null
        /// code.
        /// </summary>
        public Recipient Recipient { get { return Recipient.Find(recipient); } set { recipient = value?.EtsyEn; } }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string occasion { private get; set; }
        /// <summary>
        /// Converts the raw occasion code through Occasion.Find. Assigning null stores a null code.
        /// </summary>
        public Occasion Occasion { get { return Occasion.Find(occasion); } set { occasion = value?.EtsyEn; } }
        public string[] style { get; set; }
        public bool non_taxable { get; set; }
        public bool is_customizable { get; set; }
        public bool is_digital { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(EtsyConverter))]
        public string file_data { get; set; }
        public bool can_write_inventory { get; set; }
        public bool has_variations { get; set; }
        public bool should_auto_renew { get; set; }
        public language language { get; set; }

        /**
         * This endpoint is used to create a new Etsy Listing - a shop listing represents a single, active listing for an individual items for sale in a
           merchant's Etsy shop; however, listings can differ on the variations of the Etsy item so you can have one listing
           representing ten different variations of a hat and another listing describing one variation of a hat.
           The minimum requirements for creating a new Etsy listing are the quantity, title, description, price, who_made, is_supply, and when_made
         * @param quantity i[Required] The total number of Etsy items to be made available for sale in this listing.
         * @param title v[Required] A descriptive title for the listing; must be less than 140 characters.
         * @param description v[Required] A description of the item for sale.
         * @param price v[Required] The store's cost for the Etsy item for sale (or one of its variations).
         * @param who_made v[Required] Indicator as to whether the item was made by "i_did", "collective", someone else ('someone_else').
         * @param is_supply v[Required] Indicator as to whether or not the item is a supply or a finished product. 
         * @param when_made v[Required] Indicator as to the era in which the item was made.
         * @param shipping_template_id Unique numerical identification for the shipping template associated with this listing.
         * @param language Display language of listing.
         * @param materials List of materials of which this item was created.
         * @param shop_section_id Indicator as to which Etsy shop section this listing is assigned. Should be from 1 - n and should not be -1.
         * @param image_ids List of image IDs for the image to use as the primary listing image. 
         * @param state Is currently 'listed', 'draft', or 'private'
         * @param is_customizable Indicator as to whether or not the item is customizable.
         * @param non_taxable Indicator as to whether or not th item is taxable.
         * @param processing_min The minimum number of days that are necessary to process the Etsy item.
         * @param processing_max The maximum number of days that are necessary to process the Etsy item.
         * @param category_id The unique numerical ID within Etsy's category tree to which this listing will be assigned to.
         * @param taxonomy_id The unique numerical ID within Etsy's category tree to which this listing will be assigned to.
         * @param tags List of tags that describe this item for sale.
         * @param recipient The targeted recipient of the item for sale.
         * @param occasion The targeted occasion of the item for sale.
         * @param style List of styles with which this item is associated.
         * @return Returns (errorMessage AND null) or (null AND Listing)
         */
        //http://developer.Etsy.com/listings/listings/method/createListing
        public static Tuple<string, Listing> CreateListing(
            EtsyConnector connector, int quantity, string title, string description, float price,
            WhoMade who_made,   // someone_else the shop owner did not create this item themselves, i_did the store owner made the item, collective both the shop owner and other people or shops made this item
            bool is_supply, // not a supply, but a finished product
            WhenMade when_made, // era when the item was made
            long shipping_template_id, language language = language.de, IList<string> materials = null, long shop_section_id = -1,
            IList<long> image_ids = null, bool? is_customizable = null, bool? non_taxable = null, string image = null, state? state = null,
            int processing_min = -1, int processing_max = -1, long category_id = -1, long taxonomy_id = -1,
            IList<string> tags = null, Recipient recipient = null, Occasion occasion = null,
            IList<string> style = null
            )
        {
            // Stays null unless the response callback assigns it. A caller must expect null if the
            // callback has not run by the time this method returns.
            Tuple<string, Listing> value = null;

            // These keys are sent on every create. Optional fields are added below only when they
            // differ from their "not given" marker: null for references and nullables, -1 for ids
            // and day counts.
            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "quantity", quantity },
                { "title", title }, 
                { "description", description }, 
                { "price", price },
                { "who_made", who_made.EtsyEn },
                { "is_supply", who_made == WhoMade.SomeoneElse || is_supply },
                { "when_made", when_made == null? WhenMade.Between2010And2019.EtsyEn : when_made.EtsyEn },
                { "language", language }
            };

            // An empty list is still sent, as an empty string. Only null leaves the field out.
            if (materials != null)
            {
                // Double quotes, dots and percent signs are removed from each material before the
                // list is joined with commas. For example "5.5% wool" becomes "55 wool".
                parameters["materials"] =
                    string.Join(",", materials.Select(m => m.Replace("\"", "").Replace(".", "").Replace("%", ""))); // Keine Zeichen möglich
            }
            // -1 is the "not given" marker for every long and int option here, so -1 itself can
            // never be sent as a value.
            if (shipping_template_id != -1)
            {
                parameters["shipping_template_id"] = shipping_template_id;
            }
            if (shop_section_id != -1)
            {
                parameters["shop_section_id"] = shop_section_id;
            }
            if (image_ids != null)
            {
                parameters["image_ids"] = string.Join(",", image_ids);
            }
            // is_customizable is accepted by this method but is not added to the request. Only
            // non_taxable of the two flags is sent.
            if (non_taxable.HasValue)
            {
                parameters["non_taxable"] = non_taxable.Value;
            }
            if (image != null)
            {
                parameters["image"] = image;
            }
            if (state != null)
            {
                parameters["state"] = state.Value;
            }
            if (processing_min != -1)
            {
                parameters["processing_min"] = processing_min;
            }
            if (processing_max != -1)
            {
                parameters["processing_max"] = processing_max;
            }
            if (category_id != -1)
            {
                parameters["category_id"] = category_id;
            }
            if (taxonomy_id != -1)
            {
                parameters["taxonomy_id"] = taxonomy_id;
            }
            if (tags != null)
            {
                parameters["tags"] = string.Join(",", tags);
            }
            // recipient and occasion are sent in their EtsyEn form here.
            if (recipient != null)
            {
                parameters["recipient"] = recipient.EtsyEn;
            }
            if (occasion != null)
            {
                parameters["occasion"] = occasion.EtsyEn;
            }
            if (style != null)
            {
                parameters["style"] = string.Join(",", style);
            }

            // POST to "listings". Only a 201 Created status counts as success. Every other status,
            // including 200, is reported as an error.
            connector.RequestAuth(
                "listings", Method.POST,
                parameters,
                delegate (IRestResponse response)
                {
                    if (response.StatusCode == HttpStatusCode.Created)
                    {
                        var jObject = JObject.Parse(response.Content);

                        // The created listing is the first entry of the "results" array in the
                        // response.
                        value = new Tuple<string, Listing>(null, Serializer.DeserializeEtsy<Listing>(jObject["results"][0].ToString()));
                    }
                    else
                    {
                        // The error text is the response body when it has content, otherwise the
                        // HTTP status description.
                        value = new Tuple<string, Listing>("CreateListing failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                    }
                });
            return value;
        }

        /**This method will return featured Listings.
         * @param limit [Not Required] The maximum number of Listing objects to be returned by this call.
         * @param offset [Not Required] The offset of the first Listing object to be returned by this call.
         * @param page [Not Required] The page number of the results to return.
         * @param region [Not Required] Determines the featured region.
         * @return Returns (errorMessage AND null) or (null AND List of Listing)
         */
        // http://developer.Etsy.com/listings/featured_treasuries/method/findAllFeaturedListings
        public static Tuple<string, List<Listing>> FindAllFeaturedListings(EtsyConnector connector,
            int limit = 25, int offset = 0, int page = 1, string region = "__ALL_REGIONS__")
        {

            // Collects the listings of all pages. It is returned with an empty list if the first
            // page holds nothing.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>();
            // The default region value is never sent, so the call without a region parameter
            // covers all regions.
            if (region != "__ALL_REGIONS__")
            {
                parameters["region"] = region;
            }
            // Set by the callback after each page. The loop repeats while more results lie beyond
            // the pages fetched so far.
            bool needsPaging = false;
            do
            {
                // The dictionary is reused across iterations, so once page is set it stays set and
                // is overwritten with the next number on each pass. Default values (limit 25,
                // offset 0, page 1) are left out of the request.
                if (limit != 25) parameters["limit"] = limit;
                if (offset != 0) parameters["offset"] = offset;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // With no parameters at all, null is passed instead of an empty dictionary.
                connector.RequestAuth(
                    "featured_treasuries/listings", Method.GET,
                    parameters.Count > 0 ? parameters : null,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // More pages remain while the results past the offset exceed what the
                            // pages so far can hold. For example count 60, offset 0, limit 25:
                            // page 1 gives 60 > 25, page 2 gives 60 > 50, page 3 gives 60 > 75 is
                            // false, so three requests are made.
                            needsPaging = count - offset > limit * page;
                            if (needsPaging) page++;

                            // Listings are appended in page order.
                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            // On a failed page the error tuple carries a null list. The pages
                            // collected so far are dropped.
                            localValue = new Tuple<string, List<Listing>>("FindAllFeaturedListings failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                // The first failed page ends the whole call with its error.
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Returns a Listing object which contains the standard data for listings plus the id and rank of its images.
         * @param listingId [Required] The unique numerical identification for the Listing object.
         * @return Returns (errorMessage AND null) or (null AND Listing)
         */
        // http://developer.Etsy.com/listings/listings/method/getListing
        public static Tuple<string, Listing> GetListing(EtsyConnector connector, long listingId)
        {
            // Holds the single listing or the error. It stays null if the callback has not run.
            Tuple<string, Listing> value = null;
            // "includes" asks for the Images association limited to its id and rank columns,
            // together with the standard listing fields.
            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "includes", "Images(listing_image_id,rank)" }
            };
            connector.RequestAuth(string.Format("listings/{0}", listingId), Method.GET, parameters,
                delegate (IRestResponse response)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var jObject = JObject.Parse(response.Content);
                        // The listing is the first element of the "results" array.
                        value = new Tuple<string, Listing>(null, Serializer.DeserializeEtsy<Listing>(jObject["results"][0].ToString()));
                    }
                    else
                    {
                        value = new Tuple<string, Listing>("GetListing failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                    }
                });
            return value;
        }

        /// <summary>
        /// Reads only listing_id, sku, title and state of one listing, so every other field of the
        /// returned Listing keeps its default. A 404 is reported as (null, null) and not as an
        /// error, so callers must check Item2 for null even on success.
        /// </summary>
        public static Tuple<string, Listing> GetListingFast(EtsyConnector connector, long listingId)
        {
            Tuple<string, Listing> value = null;
            // "fields" restricts the response to these four columns.
            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "fields", "listing_id,sku,title,state" }
            };
            connector.RequestAuth(string.Format("listings/{0}", listingId), Method.GET, parameters,
                delegate (IRestResponse response)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var jObject = JObject.Parse(response.Content);
                        value = new Tuple<string, Listing>(null, Serializer.DeserializeEtsy<Listing>(jObject["results"][0].ToString()));
                    }
                    else if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        // Not found yields neither an error message nor a listing.
                        value = new Tuple<string, Listing>(null, null);
                    }
                    else
                    {
                        value = new Tuple<string, Listing>("GetListingFast failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                    }
                });
            return value;
        }

        /**
         * Updates a Etsy listing and returns a Listing object for the updated listing.
         * @param listing_id [Required] The unique numerical identification for the Listing object.
         * @param quantity [Required] The total number of Etsy items to be made available for sale in this listing.
         * @param title [Required] A descriptive title for the listing; must be less than 140 characters.
         * @param description [Required] A description of the Etsy item for sale.
         * @param price [Required] The store's cost for the Etsy item for sale (or one of its variations).
         * @param who_made [Required] Indicator as to whether the item was made by "i_did", "collective", someone else ('someone_else').
         * @param is_supply [Required] Indicator as to whether or not the Etsy item is a supply or a finished product. 
         * @param when_made [Required] Indicator as to the era in which the Etsy item was made.
         * @param shipping_template_id Unique numerical identification for the shipping template associated with this listing.
         * @param materials List of materials of which this item was created.
         * @param shop_section_id Indicator as to which Etsy shop section this listing is assigned. Should be from 1 - n and should not be -1.
         * @param state Is currently 'listed', 'draft', or 'private'
         * @param image_ids List of image IDs for the image to use as the primary listing image. 
         * @param renew If 'true' the listing will be renewed - defaults to 'false'. This field works over inventory.
         * @param is_customizable Indicator as to whether or not the Etsy item is customizable.
         * @param non_taxable Indicator as to whether or not th item is taxable.
         * @param processing_min The minimum number of days that are necessary to process the Etsy item.
         * @param processing_max The maximum number of days that are necessary to process the Etsy item.
         * @param category_id The unique numerical ID within Etsy's category tree to which this listing will be assigned to.
         * @param taxonomy_id The unique numerical ID within Etsy's category tree to which this listing will be assigned to.
         * @param tags List of tags that describe this item for sale.
         * @param recipient The targeted recipient of the Etsy item for sale.
         * @param occasion The targeted occasion of the Etsy item for sale.
         * @param style List of styles with which this item is associated.
         * @return Returns (errorMessage AND null) or (null AND Listing)
         */
        // http://developer.Etsy.com/listings/listings/method/updateListing
        public static Tuple<string, Listing> UpdateListing(
            EtsyConnector connector, long listingId, int? quantity = null, string title = null,
            string description = null, float? price = null, float? wholesale_price = null, IList<string> materials = null, bool? renew = null,
            long shipping_template_id = -1,
            long shop_section_id = -1, state? state = null,
            IList<long> image_ids = null, bool? is_customizable = null, float? item_weight = null,
            float? item_length = null, float? item_width = null, string item_weight_unit = null, string item_dimensions_unit = null,
            bool? non_taxable = null, long category_id = -1, long taxonomy_id = -1,
            IList<string> tags = null, WhoMade who_made = null, bool? is_supply = null,
            WhenMade when_made = null, Recipient recipient = null, Occasion occasion = null,
            IList<string> style = null, int processing_min = -1, int processing_max = -1,
            int featured_rank = -1, language language = language.de
            )
        {
            // Holds the updated listing or the error. It stays null if the callback has not run.
            Tuple<string, Listing> value = null;

            // Language is always sent, so the dictionary is never empty and the null fallback in
            // the request below is never taken.
            IDictionary<string, object> parameters = new Dictionary<string, object>() {
                { "language", language }
            };

            // Only arguments that are given are sent, so the update changes only those fields.
            // quantity and price are accepted by this method but are not added to the request.
            if (title != null) parameters["title"] = title;
            if (description != null) parameters["description"] = description;
            if (wholesale_price.HasValue) parameters["wholesale_price"] = wholesale_price.Value;
            if (materials != null)
            {
                // Quotes, dots and percent signs are removed the same way as in CreateListing.
                parameters["materials"] = String.Join(",", materials.Select(m => m.Replace("\"", "").Replace(".", "").Replace("%", ""))); // - Keine Zeichen moeglich
            }

            
            if (renew != null) parameters["renew"] = renew.Value;
            if (shipping_template_id != -1) parameters["shipping_template_id"] = shipping_template_id;
            if (shop_section_id != -1) parameters["shop_section_id"] = shop_section_id;
            if (state != null) parameters["state"] = state.Value;
            if (image_ids != null) parameters["image_ids"] = string.Join(",", image_ids);
            if (is_customizable != null) parameters["is_customizable"] = is_customizable.Value;
            if (item_weight != null) parameters["item_weight"] = item_weight.Value;
            if (item_length != null) parameters["item_length"] = item_length.Value;
            if (item_width != null) parameters["item_width"] = item_width.Value;
            if (item_weight_unit != null) parameters["item_weight_unit"] = item_weight_unit;
            if (item_dimensions_unit != null) parameters["item_dimensions_unit"] = item_dimensions_unit;
            if (non_taxable.HasValue) parameters["non_taxable"] = non_taxable.Value;
            if (category_id != -1) parameters["category_id"] = category_id;
            if (taxonomy_id != -1) parameters["taxonomy_id"] = taxonomy_id;
            if (tags != null) parameters["tags"] = String.Join(",", tags);

            // is_supply is set here first and may be overwritten in the who_made block below.
            if (is_supply != null) parameters["is_supply"] = is_supply.Value;
            if (who_made != null)
            {
                parameters["who_made"] = who_made.EtsyEn;
                // As in CreateListing, an item made by someone else is always sent as a supply.
                // This applies only when who_made is passed in this update.
                if (who_made == WhoMade.SomeoneElse)
                {
                    parameters["is_supply"] = true;
                }
                else if (is_supply != null) parameters["is_supply"] = is_supply.Value;
            }
            if (when_made != null) parameters["when_made"] = when_made.EtsyEn;

            // recipient and occasion are sent in their EtsyEn form in an update.
            if (recipient != null) parameters["recipient"] = recipient.EtsyEn;
            if (occasion != null) parameters["occasion"] = occasion.EtsyEn;
            if (style != null) parameters["style"] = String.Join(",", style);

            if (processing_min != -1) parameters["processing_min"] = processing_min;
            if (processing_max != -1) parameters["processing_max"] = processing_max;
            // -1 means "leave unchanged" for featured_rank as well.
            if (featured_rank != -1) parameters["featured_rank"] = featured_rank;

            connector.RequestAuth(
                string.Format("listings/{0}", listingId), Method.PUT,
                parameters.Count > 0 ? parameters : null,
                delegate (IRestResponse response)
                {
                    // Only 200 OK counts as success for an update. The updated listing is the
                    // first element of "results".
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var jObject = JObject.Parse(response.Content);
                        value = new Tuple<string, Listing>(null, Serializer.DeserializeEtsy<Listing>(jObject["results"][0].ToString()));
                    }
                    else
                    {
                        value = new Tuple<string, Listing>("UpdateListing failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                    }
                });
            return value;
        }

        /**
         * Completely deletes a Etsy listing.
         * @param listing_id [Required] The unique numerical identification for the Listing object.
         * @return Returns (errorMessage)
         */
        // http://developer.Etsy.com/listings/listings/method/deleteListing
        public static string DeleteListing(EtsyConnector connector, long listingId)
        {
            // Starts as an empty string. It becomes null on success and holds the message on
            // failure, so null means the listing was deleted or is already gone.
            string value = string.Empty;

            connector.RequestAuth(
                $"listings/{listingId}", Method.DELETE,
                null,
                delegate (IRestResponse response)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        value = null;
                    }
                    else if (response.Content == "Cannot delete a listing in state \"removed\".")
                    {
                        value = null;
                    }
                    else
                    {
                        value = "DeleteListing failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
                    }
                });
            return value;
        }

        /**
         * Retrieves a list of active Listings associated with a Receipt and/or created by a seller.
         * : http://developer.Etsy.com/listings/receipts/method/findAllReceiptListings
         * @param receipt_id [Required] The unique numerical identification for the Receipt object.
         * @param limit [Not Required] The maximum number of Listing objects to be returned by this call.
         * @param offset [Not Required] The offset of the first Listing object to be returned by this call.
         * @param page [Not Required] The page number of the results to return.
         * @return Returns (errorMessage AND null) or (null AND List of Listing)
         */
        public static Tuple<string, List<Listing>> FindAllReceiptListings(EtsyConnector connector,
            long receiptId, int limit = 25, int offset = 0, int page = 1)
        {

            // Collects the listings of a receipt over all pages. The paging works as in
            // FindAllFeaturedListings.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>();
            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (offset != 0) parameters["offset"] = offset;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"receipts/{receiptId}/listings", Method.GET,
                    parameters.Count > 0 ? parameters : null,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // Same rule as in FindAllFeaturedListings: fetch another page while
                            // count minus offset exceeds limit times page.
                            needsPaging = count - offset > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            localValue = new Tuple<string, List<Listing>>("FindAllReceiptListings failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                // The first failing page returns its error and drops the pages already collected.
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Retrieves all active Listings in a Shop. Individual results can be sorted using the sort_on and sort_order arguments.
         * If no additional sorting arguments are defined, the listings will be returned in order of newest to oldest.
         * : http://developer.Etsy.com/listings/shops/method/findAllShopListingsActive
         * @param shop_id [Required] The unique numerical identification for the Shop object.
         * @param limit The maximum number of results to return.
         * @param offset The offset index from which to return results.
         * @param page The page number of the results to return.
         * @param keywords Can be either a single keyword or a space-separated phrase that is used to match against listing attributes. 
         * @param sort_on The key value of the listing attribute by which to sort result.
         * @param sort_order Determines the order of the sorting of the results.
         * @param min_price Defines the minimum value for the price of an item. The price is in the format of the connector's currency_code.
         * @param max_price Defines the maximum value for the price of an item. The price is in the format of the connector's currency_code.
         * @param color Determines the visible color of the listing.
         * @param color_accuracy Defines the accuracy to which the color of a listing will match the search criteria.
         * @param tags Defines specific tags for which to search. Tags have to be comma-separated.
         * @param category Defines the category for results.
         * @param translate_keywords If enabled and the keywords need to be translated, the keywords will be translated to the specified language in mobile_language.
         * @param include_private Determines if the sorting will take into account private listings.
         * @return Returns (errorMessage AND null) or (null AND List of Listing)
         */
        public static Tuple<string, List<Listing>> FindAllShopListingsActive(EtsyConnector connector,
            long shopId, int limit = 25, int offset = 0, int page = 1, string keywords = null,
            sort_on? sort_on = null, sort_order? sort_order = null, float? min_price = null, float? max_price = null,
            string color = null, int? color_accuracy = null, IList<string> tags = null,
            string category = null, bool? translate_keywords = null, bool? include_private = null)
        {

            // Collects the active listings over all pages. The filter parameters below are set
            // once and sent unchanged with every page request.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>();

            if (keywords != null) parameters["keywords"] = keywords;
            if (sort_on != null) parameters["sort_on"] = sort_on.Value;
            if (sort_order != null) parameters["sort_order"] = sort_order.Value;
            if (min_price != null) parameters["min_price"] = min_price.Value;
            if (max_price != null) parameters["max_price"] = max_price.Value;
            if (color != null) parameters["color"] = color;
            if (color_accuracy != null) parameters["color_accuracy"] = color_accuracy.Value;
            // Tags are joined with commas, the form the tags argument expects.
            if (tags != null) parameters["tags"] = string.Join(",", tags);
            if (category != null) parameters["category"] = category;
            if (translate_keywords != null) parameters["translate_keywords"] = translate_keywords.Value;
            if (include_private != null) parameters["include_private"] = include_private.Value;

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (offset != 0) parameters["offset"] = offset;
                // page is written into the same dictionary each round, so every request carries
                // the filters and the current page number.
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/active", Method.GET,
                    parameters.Count > 0 ? parameters : null,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // For example count 30, offset 10, limit 10: page 1 gives 20 > 10,
                            // page 2 gives 20 > 20 is false, so two pages are read.
                            needsPaging = count - offset > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsActive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Gets the fields listing_id, sku, title and state of all active listings, page by page
         */
        public static Tuple<string, List<Listing>> FindActiveListingsFast(EtsyConnector connector, long shopId, int limit)
        {

            // Reads only listing_id, sku, title and state of every active listing. It always
            // starts at page 1 and has no offset.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            // Because "fields" is always present, the dictionary is never empty and is passed as
            // it is.
            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "fields", "listing_id,sku,title,state" }
            };
            int page = 1;

            bool needsPaging = false;
            do
            {
                // A limit of 25 is not sent. The request then relies on the server's page size, so
                // the paging check assumes that size is also 25.
                if (limit != 25) parameters["limit"] = limit;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/active", Method.GET,
                    parameters,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // Without an offset, another page is needed while count exceeds the
                            // listings the pages so far can hold. For example count 51, limit 25
                            // gives pages 1, 2 and 3.
                            needsPaging = count > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            // The message names FindAllShopListingsActive, so errors from this
                            // method read the same as those from the full variant.
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsActive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /// <summary>
        /// Reads the draft listings over all pages with the same paging rule as
        /// FindAllShopListingsActive, without filters.
        /// </summary>
        public static Tuple<string, List<Listing>> FindAllShopListingsDraft(EtsyConnector connector, long shopId, int limit = 25, int offset = 0, int page = 1)
        {

            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>();

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (offset != 0) parameters["offset"] = offset;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/draft", Method.GET,
                    parameters.Count > 0 ? parameters : null,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // Stops once count minus offset fits into limit times the current
                            // page.
                            needsPaging = count - offset > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsDraft failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Gets the fields listing_id, sku, title and state of all draft listings, page by page
         */
        public static Tuple<string, List<Listing>> FindDraftListingsFast(EtsyConnector connector, long shopId, int limit)
        {

            // Reads only the four fields of every draft listing from page 1 on, paging by count >
            // limit * page.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "fields", "listing_id,sku,title,state" }
            };
            int page = 1;

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/draft", Method.GET,
                    parameters,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            needsPaging = count > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            // The error text starts with "FindAllShopListingsActive failed", not
                            // with this method's name.
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsActive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Retrieves all expired Listings in a Shop.
         * @param shop_id [Required] The unique numerical identification for the Shop object.
         * @param limit The maximum number of results to return.
         * @param offset The offset index from which to return results.
         * @param page The page number of the results to return.
         * @return Returns (errorMessage AND null) or (null AND List of Listing)
         */
        public static Tuple<string, List<Listing>> FindAllShopListingsExpired(EtsyConnector connector,
            long shopId, int limit = 25, int offset = 0, int page = 1)
        {

            // Reads the expired listings over all pages with the offset-aware paging rule.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>();

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (offset != 0) parameters["offset"] = offset;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/expired", Method.GET,
                    parameters.Count > 0 ? parameters : null,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // Stops once count minus offset fits into limit times the current
                            // page.
                            needsPaging = count - offset > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsExpired failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Gets the fields listing_id, sku, title and state of all expired listings, page by page
         */
        public static Tuple<string, List<Listing>> FindExpiredListingsFast(EtsyConnector connector, long shopId, int limit)
        {

            // Reads only the four fields of every expired listing from page 1 on, paging by count
            // > limit * page.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "fields", "listing_id,sku,title,state" }
            };
            int page = 1;

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/expired", Method.GET,
                    parameters,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            needsPaging = count > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            // The error text starts with "FindAllShopListingsActive failed", not
                            // with this method's name.
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsActive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Returns an expired Listing of a Shop.
         * @param shopId [Required] The unique numerical identification for the Shop object.
         * @param listingId [Required] The unique numerical identification for the Listing object.
         * @return Returns (errorMessage AND null) or (null AND Listing)
         */
        public static Tuple<string, Listing> GetShopListingExpired(EtsyConnector connector, long shopId, long listingId)
        {
            // Holds the expired listing or the error. It stays null if the callback has not run.
            Tuple<string, Listing> value = null;

            connector.RequestAuth(string.Format("shops/{0}/listings/expired/{1}", shopId, listingId), Method.GET, null,
                delegate (IRestResponse response)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                            var jObject = JObject.Parse(response.Content);
                            // The first element of "results" is passed to
                            // DeserializeEtsy<Listing>, as in GetListing.
                            value = new Tuple<string, Listing>(null, Serializer.DeserializeEtsy<Listing>(jObject["results"][0].ToString()));
                    }
                    else
                    {
                        value = new Tuple<string, Listing>("GetShopListingExpired failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                    }
                });
            return value;
        }

        /**
         * Retrieves all inactive Listings in a Shop.
         * @param shop_id [Required] The unique numerical identification for the Shop object.
         * @param limit The maximum number of results to return.
         * @param offset The offset index from which to return results.
         * @param page The page number of the results to return.
         * @return Returns (errorMessage AND null) or (null AND List of Listing)
         */
        public static Tuple<string, List<Listing>> FindAllShopListingsInactive(EtsyConnector connector,
            long shopId, int limit = 25, int offset = 0, int page = 1)
        {

            // Reads the inactive listings over all pages with the offset-aware paging rule.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>();

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (offset != 0) parameters["offset"] = offset;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/inactive", Method.GET,
                    parameters.Count > 0 ? parameters : null,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            // Stops once count minus offset fits into limit times the current
                            // page.
                            needsPaging = count - offset > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsInactive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }

        /**
         * Gets the fields listing_id, sku, title and state of all inactive listings, page by page
         */
        public static Tuple<string, List<Listing>> FindInactiveListingsFast(EtsyConnector connector, long shopId, int limit)
        {

            // Reads only the four fields of every inactive listing from page 1 on, paging by count
            // > limit * page.
            Tuple<string, List<Listing>> value = new Tuple<string, List<Listing>>(null, new List<Listing>());

            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "fields", "listing_id,sku,title,state" }
            };
            int page = 1;

            bool needsPaging = false;
            do
            {
                if (limit != 25) parameters["limit"] = limit;
                if (page != 1) parameters["page"] = page;

                var localValue = new Tuple<string, List<Listing>>(null, new List<Listing>());

                connector.RequestAuth(
                    $"shops/{shopId}/listings/inactive", Method.GET,
                    parameters,
                    delegate (IRestResponse response)
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var jObject = JObject.Parse(response.Content);

                            var count = int.Parse(jObject["count"].ToString());
                            needsPaging = count > limit * page;
                            if (needsPaging) page++;

                            localValue.Item2.AddRange(Serializer.DeserializeEtsy<List<Listing>>(jObject["results"].ToString()));
                        }
                        else
                        {
                            // The error text starts with "FindAllShopListingsActive failed", not
                            // with this method's name.
                            localValue = new Tuple<string, List<Listing>>("FindAllShopListingsActive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                        }
                    });
                if (localValue.Item1 != null) return localValue;
                value.Item2.AddRange(localValue.Item2);
            } while (needsPaging);
            return value;
        }


        /**
         * Returns an inactive Listing of a Shop.
         * @param shopId [Required] The unique numerical identification for the Shop object.
         * @param listingId [Required] The unique numerical identification for the Listing object.
         * @return Returns (errorMessage AND null) or (null AND Listing)
         */
        public static Tuple<string, Listing> GetShopListingInactive(EtsyConnector connector, long shopId, long listingId)
        {
            // Holds the inactive listing or the error. It stays null if the callback has not run.
            Tuple<string, Listing> value = null;

            connector.RequestAuth(string.Format("shops/{0}/listings/inactive/{1}", shopId, listingId), Method.GET, null,
                delegate (IRestResponse response)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var jObject = JObject.Parse(response.Content);
                        // As in GetShopListingExpired, the first element of "results" is
                        // deserialized as one Listing.
                        value = new Tuple<string, Listing>(null, Serializer.DeserializeEtsy<Listing>(jObject["results"][0].ToString()));
                    }
                    else
                    {
                        value = new Tuple<string, Listing>("GetShopListingInactive failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
                    }
                });
            return value;
        }
    }
}
