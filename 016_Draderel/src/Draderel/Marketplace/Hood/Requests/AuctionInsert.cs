/*
 * Turns a batch of queued article tasks into one auctionInsert request for the Hood marketplace,
 * then maps the reply back onto those tasks. ToXml walks the tasks in order and writes one auction
 * element per usable article, working out feature and payment flags, shipping costs, variant
 * options, attributes and images. Those flags are instance fields shared by all articles, so ToXml
 * snapshots the feature defaults once and restores them before each article. Every auction carries
 * the article's WawiId as referenceID, and ParseResponse uses it to pair server results with tasks
 * and report either success with the returned auction id or an error. OnError fails all queued
 * tasks from one request-level error text, and SetSuccess reports success with each article's
 * ShopId; ParseResponse and SetSuccess empty the queue when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Utils;
using Draderel.Wawi.JTL;

namespace Draderel.Marketplace.Hood.Requests
{
    /// <summary>
    /// Each instance carries one batch: the queued tasks, the connectors it reads settings through,
    /// and option fields that ToXml overwrites while walking the articles. The public flag
    /// properties therefore act as batch defaults, not per-article values. ToXml restores the
    /// feature flags before each article and rebuilds the payment flags from settings and
    /// attributes.
    /// </summary>
    class AuctionInsert : HoodRequest
    {
        /// <summary>
        /// ToXml receives its own shop argument, which hides this property inside that method.
        /// ParseResponse and OnError log against this property instead, so their warnings carry
        /// whatever shop was assigned here.
        /// </summary>
        public UShop shop { get; set; }

        /// <summary>
        /// Settings source. ToXml loads the shop settings, the per-article settings and the
        /// fallback shipping-group settings through this connector, and passes it to the variant
        /// filter.
        /// </summary>
        public DatabaseConnector unicorn { get; set; }

        /// <summary>
        /// Read only by the image loop, where JtlConnector.HasImage decides whether an article
        /// image is taken.
        /// </summary>
        public DatabaseConnector Wawi { get; set; }

        /// <summary>
        /// Last link of the shipping-group fallback chain. Its VersandKlassenMapping supplies the
        /// default when the shop's own mapping has no entry for the article's VersandKlasse.
        /// </summary>
        public MarketplaceSettings marketplaceSettings { get; set; }

        /// <summary>
        /// Queued article tasks in insertion order. ToXml reads them without removing any.
        /// ParseResponse and SetSuccess report an outcome to each task and then clear the list,
        /// while OnError reports to each task without clearing. Duplicates are not filtered, so a
        /// task added twice produces two auction elements with the same referenceID.
        /// </summary>
        private readonly List<ResultTask<Artikel>> artikelList = new List<ResultTask<Artikel>>();
        /// <summary>
        /// Collects every variant that ToXml turned into a productOption, across all articles of
        /// the batch; nothing in this class removes entries.
        /// </summary>
        private readonly List<VakoArtikel>         vakoList    = new List<VakoArtikel>();

        /// <summary>
        /// Written into every auction as autoRenew: yes when true, no otherwise.
        /// </summary>
        private bool renew;
        private bool useSecondCategory;

        /// <summary>
        /// Passed to ArtikelBildUploadTask when a variant image has image data but no URL yet.
        /// </summary>
        public string licencekey;

        private readonly HoodConnector _connector;
        /// <summary>
        /// The connector provides the list of supported Zahlungsart values that ToXml walks for
        /// each article.
        /// </summary>
        public AuctionInsert( HoodConnector connector ) { _connector = connector; }
        public override string FunctionName => "auctionInsert";

        /// <summary>
        /// Queues one task. ToXml reads its Item, and ParseResponse matches the response against
        /// that Item's WawiId.
        /// </summary>
        public void AddArtikel( ResultTask<Artikel> artikel )
        {
            artikelList.Add(artikel);
        }

        /// <summary>
        /// Appends the tasks in the enumeration's order, which is also the order of the auction
        /// elements in the request.
        /// </summary>
        public void AddArtikel( IEnumerable<ResultTask<Artikel>> artikel )
        {
            artikelList.AddRange(artikel);
        }

        private string category;
        /// <summary>
        /// Sent as category2ID only when UseSecondCategory is set, this field has content and the
        /// article has at least two Kategorien.
        /// </summary>
        private string category2;

        /// <summary>
        /// Feature defaults for the batch. ToXml copies these before the article loop and writes
        /// the copies back at the start of each article, so an attribute that turns a feature off
        /// for one article does not leak into the next. useCategory is not part of that reset and
        /// is never changed by ToXml.
        /// </summary>
        private bool useBold;
        private bool useBackground;
        private bool useGallery;
        private bool useCategory;
        private bool useXXLImage;
        private bool useHomepage;
        private bool useHomepageImage;

        /// <summary>
        /// Payment flags are per-article working state. ToXml clears all of them for each article,
        /// then fills them from the shop's payment settings and the article's ja/nein attributes.
        /// Values set through the payment properties below therefore do not reach the request.
        /// </summary>
        private bool usewireTransfer;
        private bool usecashOnDelivery;
        private bool usecash;
        private bool useescrow;
        private bool useseeDescription;
        private bool useclickAndBuy;
        private bool usepayPal;
        private bool usemoneyBookers;
        private bool usemoneyBookersEscrow;
        private bool useinvoice;
        private bool useBillSAFE;
        private bool useSofortueberweisung;

        public bool WireTransfer
        {
            get => usewireTransfer;
            set => usewireTransfer = value;
        }

        public bool CashOnDelivery
        {
            get => usecashOnDelivery;
            set => usecashOnDelivery = value;
        }

        public bool Cash
        {
            get => false;
            set => usecash = value;
        }

        public bool Escrow
        {
            get => useescrow;
            set => useescrow = value;
        }

        public bool SeeDescription
        {
            get => useseeDescription;
            set => useseeDescription = value;
        }

        public bool ClickAndBuy
        {
            get => useclickAndBuy;
            set => useclickAndBuy = value;
        }

        public bool PayPal
        {
            get => usepayPal;
            set => usepayPal = value;
        }

        public bool MoneyBookers
        {
            get => usemoneyBookers;
            set => usemoneyBookers = value;
        }

        public bool MoneyBookersEscrow
        {
            get => usemoneyBookersEscrow;
            set => usemoneyBookersEscrow = value;
        }

        private string ifIsSoldOutOption = "hide"; // "endLess" or "hide"

        public string IfIsSoldOut
        {
            get => ifIsSoldOutOption;
            set => ifIsSoldOutOption = value;
        }

        public string Category
        {
            get => category;
            set => category = value;
        }

        public string Category2
        {
            get => category2;
            set => category2 = value;
        }

        public bool Renew
        {
            get => renew;
            set => renew = value;
        }

        public bool UseSecondCategory
        {
            get => useSecondCategory;
            set => useSecondCategory = value;
        }

        public bool UseBold
        {
            get => useBold;
            set => useBold = value;
        }

        public bool UseBackground
        {
            get => useBackground;
            set => useBackground = value;
        }

        public bool UseGallery
        {
            get => useGallery;
            set => useGallery = value;
        }

        public bool UseCategory
        {
            get => useCategory;
            set => useCategory = value;
        }

        public bool UseXXLImage
        {
            get => useXXLImage;
            set => useXXLImage = value;
        }

        public bool UseHomepage
        {
            get => useHomepage;
            set => useHomepage = value;
        }

        public bool UseHomepageImage
        {
            get => useHomepageImage;
            set => useHomepageImage = value;
        }

        /// <summary>
        /// Builds the whole request document. For each queued task it resolves payment and feature
        /// flags and collects shipping costs. It then fills fixed and article fields and may fold
        /// variants into productOptions or into a single-variant listing. Attributes, images,
        /// payment options and ship methods follow, and finally the auction is appended. A task
        /// that fails is reported through OnError and left out; an ItemException ends the whole
        /// build.
        /// </summary>
        protected override XmlDocument ToXml( UShop shop )
        {
            // CreateApiContainer and BasisContainer come from the base request. Every element
            // below is created from BasisContainer, so all nodes belong to the same document and
            // can be appended to each other.
            var api = CreateApiContainer();

            // Holds one auction element per article that gets through the loop; it is attached to
            // the api element only after the loop.
            var auctions = BasisContainer.CreateElement("auctions");

            // Untyped shop settings. The payment settings, VersandKlassenMapping,
            // ShopInsteadOfTrigger and the delivery-time addition all come from here.
            var shopSettings = ShopSettings.Load(unicorn, shop);

            // The same shop settings loaded a second time and converted to HoodShopSettings, which
            // supplies ShopMode and UseShopCategories.
            var str = ((SettingsBase)ShopSettings.Load(unicorn, shop)).To<HoodShopSettings>();

            // Starting image limit by shop mode: Drop allows 2, Attribut 8, Variation 16. Any
            // other mode throws before the first article is touched, so no request is built.
            // Outside Drop mode every option with a non-zero price and quantity raises the limit
            // by one, and the image code caps it at 100. For example, Variation with five such
            // options allows 21 images.
            var countOfPictures = str.ShopMode switch
            {
                HoodShopSettings.ShopModeEnum.Drop => 2,
                HoodShopSettings.ShopModeEnum.Attribut => 8,
                HoodShopSettings.ShopModeEnum.Variation => 16,
                _ => throw new ArgumentOutOfRangeException()
            };

            // Snapshot taken once, before any article changes the fields. Restoring from it below
            // keeps each article's switches independent of the others.
            var defaultBold = useBold;
            var defaultBackground = useBackground;
            var defaultGallery = useGallery;
            var defaultXXLImage = useXXLImage;
            var defaultHomepage = useHomepage;
            var defaultHomepageImage = useHomepageImage;

            // Each iteration runs inside try. An ordinary exception marks only this task as failed
            // and the loop moves on. An ItemException is logged and rethrown, which stops the
            // whole document.
            foreach(var art in artikelList)
            {
                var artikel = art.Item;
                // A task without an Item is skipped with a warning and gets no error callback from
                // here.
                if( artikel == null )
                {
                    Log.Warning("artikel was null", shop);
                    continue;
                }

                try
                {
                    // Missing settings, or a missing VersandkostenGroup, raise
                    // NullReferenceException with the given text as message. The generic catch at
                    // the end turns that text into the task's ItemError.
                    var aSettings = SettingsConnector.LoadSettings(unicorn, shop, artikel);
                    if (aSettings == null)
                        throw new NullReferenceException("ArtikelSettings");
                    if( aSettings.VersandkostenGroup == null )
                        throw new NullReferenceException("VersandkostenGroup");

                    // Feature flags go back to the batch defaults. The payment flags are instead
                    // all cleared, because the next step rebuilds them from settings.
                    useBold = defaultBold; useBackground = defaultBackground; useGallery = defaultGallery; useXXLImage = defaultXXLImage;
                    useHomepage = defaultHomepage; useHomepageImage = defaultHomepageImage;
                    usewireTransfer = usecashOnDelivery = usecash = 
                        useescrow = useseeDescription = useclickAndBuy = usepayPal = usemoneyBookers = usemoneyBookersEscrow = useinvoice = 
                        useBillSAFE = useSofortueberweisung = false;

                    // Walks only the types the connector supports. For each type the last matching
                    // shop setting wins; if the shop lists none, a new ZahlungsartEinstellung for
                    // that type is used, so its default Aktiv value decides. Supported types
                    // without a case here stay cleared, as do flags such as usecash and
                    // usemoneyBookersEscrow. Those can only be turned on by an article attribute.
                    foreach(var zahlungsart in _connector.SupportedZahlungsarten)
                    {
                        var zahlungsartEinstellung = shopSettings.ZahlungsartEinstellungen?.LastOrDefault(x => x.Zahlungsart == zahlungsart) ?? new ZahlungsartEinstellung { Zahlungsart = zahlungsart };
                        switch(zahlungsart)
                        {
                            case Zahlungsart.Ueberweisung:
                                usewireTransfer = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.Nachnahme:
                                usecashOnDelivery = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.Treuhand:
                                useescrow = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.SieheBeschreibung:
                                useseeDescription = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.ClickAndBuy:
                                useclickAndBuy = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.PayPal:
                                usepayPal = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.MoneyBookers:
                                usemoneyBookers = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.Rechnung:
                                useinvoice = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.BillSAFE:
                                useBillSAFE = zahlungsartEinstellung.Aktiv;
                                break;
                            case Zahlungsart.Sofortueberweisung:
                                useSofortueberweisung = zahlungsartEinstellung.Aktiv;
                                break;
                        }
                    }

                    // One nullable scratch value is reused as the out-value of every
                    // TryGetJaNeinValue call below. Each condition reads it right after its own
                    // call, so a value from an earlier attribute never counts for a later one.
                    bool? stockPolicy = null;
                    // The feature attributes can only switch a feature off. A "ja" value never
                    // switches one on, because all feature flags start from the caller's settings for every article.
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("fett", ref stockPolicy) && stockPolicy == false )
                        useBold = false;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("hervorheben", ref stockPolicy) && stockPolicy == false )
                        useBackground = false;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("galerie", ref stockPolicy) && stockPolicy == false )
                        useGallery = false;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("xxlbild", ref stockPolicy) && stockPolicy == false )
                        useXXLImage = false;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("homepagebenutzen", ref stockPolicy) && stockPolicy == false )
                        useHomepage = false;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("homepagebildbenutzen", ref stockPolicy) && stockPolicy == false )
                        useHomepageImage = false;

                    // Payment attributes override in both directions, unlike the feature switches.
                    // ja turns a payment option on even if the shop has it off, and nein turns it
                    // off even if the shop has it on. For example, PayPal active in the shop plus
                    // paypal=nein gives no payPal option for this article.
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("wiretransfer", ref stockPolicy) )
                        usewireTransfer = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("cashondelivery", ref stockPolicy) )
                        usecashOnDelivery = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("cash", ref stockPolicy) )
                        usecash = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("escrow", ref stockPolicy) )
                        useescrow = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("seedescription", ref stockPolicy) )
                        useseeDescription = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("clickandbuy", ref stockPolicy) )
                        useclickAndBuy = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("paypal", ref stockPolicy) )
                        usepayPal = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("moneybookers", ref stockPolicy) )
                        usemoneyBookers = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("moneybookersescrow", ref stockPolicy) )
                        usemoneyBookersEscrow = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("invoice", ref stockPolicy) )
                        useinvoice = stockPolicy.Value;
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("billsafe", ref stockPolicy) )
                        useBillSAFE = stockPolicy.Value;
                    // Both spellings are accepted. Because of ||, the second key is only looked up
                    // when the first is absent, so if both exist the ASCII spelling decides.
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("sofortueberweisung", ref stockPolicy) || artikel.FunktionsAttribute.TryGetJaNeinValue("sofortüberweisung", ref stockPolicy) )
                        useSofortueberweisung = stockPolicy.Value;

                    // Shipping cost per method key for this article; the keys become shipmethod
                    // names and the values their costs. Entries placed here before the group loops
                    // take priority, because those loops skip keys that already exist.
                    var lAllVersandkosten = new Dictionary<string, double>();

                    // A pickup_nat attribute of ja adds the key with the placeholder value 1,
                    // which the shipmethods block writes as yes rather than a price. The key then
                    // also blocks any pickup_nat entry from the shipping group.
                    if( artikel.FunktionsAttribute.TryGetJaNeinValue("pickup_nat", ref stockPolicy) )
                    {
                        if( stockPolicy.Value )
                        {
                            if( !lAllVersandkosten.ContainsKey("pickup_nat") )
                                lAllVersandkosten.Add("pickup_nat", 1);
                        }
                        else if( lAllVersandkosten.ContainsKey("pickup_nat") )
                            lAllVersandkosten.Remove("pickup_nat");
                    }

                    // The article's final price as a double, compared against the free-shipping
                    // thresholds below.
                    var finalPreis = Convert.ToDouble(artikel.FinalPreis);

                    var vkGruppeFound = false;

                    // Free-shipping thresholds per region suffix. A missing key gives 0, which
                    // disables that threshold. The value under shippingCostFree_nat is held in
                    // shippingCostFreeAt, and the _at one in shippingCostFreeAt2.
                    var shippingCostFreeAt = aSettings.VersandkostenGroup.Get("shippingCostFree_nat", 0d);
                    var shippingCostFreeEu = aSettings.VersandkostenGroup.Get("shippingCostFree_eu", 0d);
                    var shippingCostFreeAt2 = aSettings.VersandkostenGroup.Get("shippingCostFree_at", 0d);
                    var shippingCostFreeCh = aSettings.VersandkostenGroup.Get("shippingCostFree_ch", 0d);
                    var shippingCostFreeInt = aSettings.VersandkostenGroup.Get("shippingCostFree_int", 0d);

                    // Copies the article's group into the cost map. A cost becomes 0 when its key
                    // contains a region suffix whose threshold is positive and the price reaches
                    // that threshold, with a 0.0001 tolerance on equality. Example: _nat threshold
                    // 50 and a _nat key costing 4.90. A price of 50.00 or 49.99995 gives 0; 49.99
                    // keeps 4.90.
                    foreach( var x in aSettings.VersandkostenGroup )
                    {
                        if( lAllVersandkosten.ContainsKey(x.Key) )
                        {
                            Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: " + x.Key);
                            continue;
                        }

                        var value = x.Value;
                        if( shippingCostFreeAt > 0 && x.Key.Contains("_nat") && ( finalPreis > shippingCostFreeAt || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeAt, 0.0001) ) )
                            value = 0;
                        if( shippingCostFreeEu > 0 && x.Key.Contains("_eu") && ( finalPreis > shippingCostFreeEu || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeEu, 0.0001) ) )
                            value = 0;
                        if( shippingCostFreeAt2 > 0 && x.Key.Contains("_at") && ( finalPreis > shippingCostFreeAt2 || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeAt2, 0.0001) ) )
                            value = 0;
                        if( shippingCostFreeCh > 0 && x.Key.Contains("_ch") && ( finalPreis > shippingCostFreeCh || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeCh, 0.0001) ) )
                            value = 0;
                        if( shippingCostFreeInt > 0 && x.Key.Contains("_int") && ( finalPreis > shippingCostFreeInt || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeInt, 0.0001) ) )
                            value = 0;

                        lAllVersandkosten[x.Key] = value;
                        // Set as soon as one key is taken from the group. A group whose keys were
                        // all pre-empted by attributes counts as not found.
                        vkGruppeFound = true;
                    }

                    // Fallback when the article's own group produced nothing. The group number
                    // comes from the versandgruppe attribute, else versandkostengruppe, else the
                    // shop mapping of VersandKlasse, else the marketplace mapping. Each inner
                    // lookup only serves as the default value of the outer one.
                    if( !vkGruppeFound )
                    {
                        var lVersandgruppe = 0;
                        var tmpVersandgruppe = artikel.FunktionsAttribute.Get(
                            "versandgruppe", artikel.FunktionsAttribute.Get(
                                "versandkostengruppe",
                                shopSettings.VersandKlassenMapping.Get(
                                    artikel.VersandKlasse, marketplaceSettings.VersandKlassenMapping.Get(artikel.VersandKlasse)
                                )
                            )
                        );

                        // A non-numeric text logs a warning and leaves 0, because TryParse sets
                        // its out value to 0 on failure; null also stays 0. Any number outside 1
                        // to 5 becomes 1, with a second warning unless it is 0. Examples: "3"
                        // stays 3; "7" warns and becomes 1; "abc" warns once and becomes 1; null
                        // silently becomes 1.
                        if( tmpVersandgruppe != null && !int.TryParse(tmpVersandgruppe, out lVersandgruppe) )
                            Log.Warning("sVersandGruppe " + tmpVersandgruppe + " is strange", shop);
                        if( lVersandgruppe < 1 || lVersandgruppe > 5 )
                        {
                            if( lVersandgruppe != 0 )
                            {
                                Log.Warning(string.Format("iVersandgruppe {0} is strange", lVersandgruppe), shop);
                            }
                            lVersandgruppe = 1;
                        }

                        // Group settings are looked up through a placeholder article whose WawiId
                        // is the negated group number, so group 3 is loaded as WawiId -3.
                        var tmpartikel = new Artikel { WawiId = -1 * lVersandgruppe };

                        // Any failure while loading or reading the group is logged at verbose
                        // level only. vkGruppeFound then stays false, and the check below fails
                        // the article.
                        try
                        {
                            var newArtikelSettings = SettingsConnector.LoadSettings(unicorn, shop, tmpartikel);

                            // The fallback group's thresholds replace the ones read from the
                            // article's settings, so the zeroing below follows the group that
                            // actually supplies the costs.
                            shippingCostFreeAt = newArtikelSettings.VersandkostenGroup.Get("shippingCostFree_nat", 0d);
                            shippingCostFreeEu = newArtikelSettings.VersandkostenGroup.Get("shippingCostFree_eu", 0d);
                            shippingCostFreeAt2 = newArtikelSettings.VersandkostenGroup.Get("shippingCostFree_at", 0d);
                            shippingCostFreeCh = newArtikelSettings.VersandkostenGroup.Get("shippingCostFree_ch", 0d);
                            shippingCostFreeInt = newArtikelSettings.VersandkostenGroup.Get("shippingCostFree_int", 0d);

                            // Same priority and zeroing rules as the article-group loop above,
                            // applied to the fallback group.
                            foreach( var x in newArtikelSettings.VersandkostenGroup )
                            {
                                if( lAllVersandkosten.ContainsKey(x.Key) )
                                {
                                    Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: " + x.Key);
                                    continue;
                                }

                                var value = x.Value;
                                if( shippingCostFreeAt > 0 && x.Key.Contains("_nat") && ( finalPreis > shippingCostFreeAt || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeAt, 0.0001) ) )
                                    value = 0;
                                if( shippingCostFreeEu > 0 && x.Key.Contains("_eu") && ( finalPreis > shippingCostFreeEu || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeEu, 0.0001) ) )
                                    value = 0;
                                if( shippingCostFreeAt2 > 0 && x.Key.Contains("_at") && ( finalPreis > shippingCostFreeAt2 || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeAt2, 0.0001) ) )
                                    value = 0;
                                if( shippingCostFreeCh > 0 && x.Key.Contains("_ch") && ( finalPreis > shippingCostFreeCh || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeCh, 0.0001) ) )
                                    value = 0;
                                if( shippingCostFreeInt > 0 && x.Key.Contains("_int") && ( finalPreis > shippingCostFreeInt || MathUtils.IsApproximatelyEqual(finalPreis, shippingCostFreeInt, 0.0001) ) )
                                    value = 0;

                                lAllVersandkosten[x.Key] = value;
                                vkGruppeFound = true;
                            }
                        }
                        catch( Exception ex )
                        {
                            Log.Verbose(ex);
                        }
                    }

                    // Without any shipping entry the article is not sent: the task gets
                    // ShippingGroupIsMissing and no auction element is created. Every article that
                    // continues past here therefore has a non-empty lAllVersandkosten.
                    if( !vkGruppeFound )
                    {
                        Log.Warning("No Shipping group was found!", shop);
                        art.OnError(ItemError.Artikel.Allgemeines.ShippingGroupIsMissing.ToList());
                        continue;
                    }

                    // From here on, elements are created first and appended later in a fixed
                    // order. A value the variant block may replace (name, description, price,
                    // quantity, codes) is appended only after that block has run.
                    var auction = BasisContainer.CreateElement("auction");

                    var qAuctionMode = BasisContainer.CreateElement("auctionMode");
                    // Every listing is sent as a shop product; publishAsAuction is set to no
                    // further down.
                    qAuctionMode.InnerText = "shopProduct";

                    var qCategoryId = BasisContainer.CreateElement("categoryID");
                    // categoryID takes the article's PortalId.
                    qCategoryId.InnerText = artikel.PortalId;

                    var qAuctionName = BasisContainer.CreateElement("auctionName");
                    // Title text in a CDATA section, limited with Cut(85). The single-variant
                    // branch may replace this element with a variant title limited to 75.
                    var cdata        = BasisContainer.CreateCDataSection(artikel.Name.Cut(85));
                    qAuctionName.AppendChild(cdata);

                    XmlElement qAuctionNameSubTitle = null;

                    // The subtitle exists only when the untertitel attribute has content.
                    // Otherwise the element stays null and is skipped at append time.
                    if (artikel.FunktionsAttribute.TryGetValue("untertitel", out var subTitle)
                        && subTitle.HasContent())
                    {
                        qAuctionNameSubTitle = BasisContainer.CreateElement("auctionNameSubTitle");
                            var cdata1               = BasisContainer.CreateCDataSection(subTitle.Cut(79));
                        qAuctionNameSubTitle.AppendChild(cdata1);
                    }
                    var qQuantity = BasisContainer.CreateElement("quantity");
                    // Stock is rounded down, so 3.7 becomes 3. The single-variant branch can
                    // replace it with the chosen variant's stock.
                    qQuantity.InnerText = Math.Floor(artikel.Lagerbestand).ToString("0");

                    var qCondition = BasisContainer.CreateElement("condition");
                    // Condition mapping. Gut, Oekotest and Warentest share usedGood, and every
                    // value not listed falls to new.
                    switch (artikel.Condition) {
                        case Condition.WieNeu:
                            qCondition.InnerText = "likeNew";
                            break;
                        case Condition.Sehrgut:
                            qCondition.InnerText = "veryGood";
                            break;
                        case Condition.Gut:
                        case Condition.Oekotest:
                        case Condition.Warentest:
                            qCondition.InnerText = "usedGood";
                            break;
                        case Condition.Lagerware:
                            qCondition.InnerText = "acceptable";
                            break;
                        case Condition.überholt:
                            qCondition.InnerText = "refurbished";
                            break;
                        case Condition.Defekt:
                            qCondition.InnerText = "defect";
                            break;
                        default:
                            qCondition.InnerText = "new";
                            break;
                    }

                    var qDescription = BasisContainer.CreateElement("description");
                    // An empty description gets the placeholder text, and anything under 100
                    // characters is padded with two breaks and a second placeholder. Text over
                    // 63989 characters is cut to its first 63988. A 70000-character text is
                    // therefore sent with 63988 characters, while one of exactly 63989 is left
                    // whole.
                    var description  = artikel.Beschreibung.HasContent() ? artikel.Beschreibung : Constants.BeschreibungFolgt();
                    if( description.Length < 100 )
                        description = description + "<br><br>" + Constants.BeschreibungFolgtMiddle();
                    if( description.Length > 63989 )
                        description = description.Substring(0, 63988);
                    var cdata2 = BasisContainer.CreateCDataSection(description);
                    qDescription.AppendChild(cdata2);

                    var qStartDate = BasisContainer.CreateElement("startDate");
                    // Start date and time come from the local clock at build time, formatted
                    // dd.MM.yyyy and HH:mm. The run length is fixed at 14 days.
                    qStartDate.InnerText = DateTime.Today.ToString("dd.MM.yyyy");

                    var qStartTime = BasisContainer.CreateElement("startTime");
                    qStartTime.InnerText = DateTime.Now.ToString("HH:mm");

                    var qDuration = BasisContainer.CreateElement("durationInDays");
                    qDuration.InnerText = "14";

                    var qRenew = BasisContainer.CreateElement("autoRenew");
                    qRenew.InnerText = renew ? "yes" : "no";

                #region VarOptions

                    var qPriceBuyNow = BasisContainer.CreateElement("priceBuyNow");
                    // Format 0.00 uses the current culture, so the decimal separator follows the
                    // machine's settings. The option check further down also treats 0,00 as zero.
                    qPriceBuyNow.InnerText = artikel.FinalPreis.ToString("0.00");

                    var qSalesTax = BasisContainer.CreateElement("salesTax");
                    qSalesTax.InnerText = artikel.MwSt.Satz.ToString("0.00");

                    // Packaging size and unit start out empty. They are filled from the article's
                    // Grundpreis; failing that, the unit comes from the first variant with a
                    // usable base price. Both are appended only after the variant block.
                    var qPackagingSize = BasisContainer.CreateElement("packagingSize");
                    var qPackagingUnit = BasisContainer.CreateElement("packagingUnit");

                    // packagingUnitAdded means the article's own Grundpreis produced a unit.
                    // noBasisprice means a variant supplied the unit instead; it is set once, so
                    // only the first variant does so. packageSizeOverWriteOption means at least
                    // one option carries its own PackagingSize, which keeps the article-level
                    // packagingSize out of the auction.
                    var packageSizeOverWriteOption = false;
                    var packagingUnitAdded         = false;
                    var noBasisprice = false;

                    if( artikel.Grundpreis != null )
                    {
                        var basisUnitString = string.Empty;
                        var volFactor = 1.0;
                        // Maps the unit to the code sent to the marketplace and to a factor that
                        // multiplies the volume before ShrinkDecimalToString(3) writes it. A unit
                        // not listed leaves the code empty, and then neither element is filled.
                        // Example: Gramm with volume 250 gives packagingUnit g and packagingSize
                        // from 250 times 1.
                        switch( artikel.Grundpreis.Unit )
                        {
                            case Unit.Gramm:
                                basisUnitString = "g";
                                break;
                            case Unit.Kilogramm:
                                basisUnitString = "kg";
                                break;
                            case Unit.Quadratzentimeter:
                                basisUnitString = "cqm";
                                break;
                            case Unit.Liter:
                                basisUnitString = "l";
                                break;
                            case Unit.Meter:
                                basisUnitString = "m";
                                volFactor = 1000;
                                break;
                            case Unit.Millimeter:
                                basisUnitString = "m";
                                break;
                            case Unit.Milliliter:
                                basisUnitString = "ml";
                                break;
                            case Unit.Zentimeter:
                                basisUnitString = "m";
                                volFactor = 0.001;
                                break;
                            case Unit.Quadratmeter:
                                basisUnitString = "qm";
                                break;
                            case Unit.Quadratmillimeter:
                                basisUnitString = "m";
                                volFactor = 0.01;
                                break;
                            case Unit.Stueck:
                                basisUnitString = "Stk";
                                break;
                        }
                        if( basisUnitString.HasContent() )
                        {
                            qPackagingSize.InnerText = ( artikel.Grundpreis.Volume * volFactor ).ShrinkDecimalToString(3);
                            qPackagingUnit.InnerText = basisUnitString;
                            packagingUnitAdded = true;
                        }
                    }

                    // Filled only under the second-category flag. Whether it is appended is
                    // decided later, together with the article's category count.
                    var qCategory2Id = BasisContainer.CreateElement("category2ID");
                    if( useSecondCategory && category2.HasContent() )
                        qCategory2Id.InnerText = category2;

                    // Each feature element gets yes only under its flag, and the same flag decides
                    // at append time whether it is sent. A disabled feature is therefore left out,
                    // not sent empty.
                    var qBold = BasisContainer.CreateElement("featureBoldTitle");
                    if( useBold )
                        qBold.InnerText = "yes";

                    var qBackground = BasisContainer.CreateElement("featureBackGroundColor");
                    if( useBackground )
                        qBackground.InnerText = "yes";

                    var qGallery = BasisContainer.CreateElement("featureGallery");
                    if( useGallery )
                        qGallery.InnerText = "yes";

                    var qCategory = BasisContainer.CreateElement("featureCategory");
                    if( useCategory )
                        qCategory.InnerText = "yes";

                    var qHomePage = BasisContainer.CreateElement("featureHomePage");
                    if( useHomepage )
                        qHomePage.InnerText = "yes";

                    var qHomePageImage = BasisContainer.CreateElement("featureHomePageImage");
                    if( useHomepageImage )
                        qHomePageImage.InnerText = "yes";

                    var qXxlImage = BasisContainer.CreateElement("featureXXLImage");
                    if( useXXLImage )
                        qXxlImage.InnerText = "yes";

                    // Up to three shop category ids, filled only when the Hood shop settings
                    // enable shop categories.
                    var qShopCategory = BasisContainer.CreateElement("prodCatID");

                    var qShopCategory2 = BasisContainer.CreateElement("prodCatID2");

                    var qShopCategory3 = BasisContainer.CreateElement("prodCatID3");
                    if( str.UseShopCategories )
                    {
                    #region kategorie

                        // Takes the first three visible categories that have a ShopId, in the
                        // article's category order. Only when none qualifies does it try their
                        // parents, then grandparents, then great-grandparents; each deeper level
                        // runs only while i is still 0. Example: two categories without ShopId
                        // whose visible parents have ids 12 and 34 give prodCatID 12 and
                        // prodCatID2 34.
                        var i = 0;
                        foreach( var cat in artikel.Kategorien )
                        {
                            if( cat.ShopId.IsNullOrEmpty() )
                                continue;
                            if( cat.Status != StatusValue.Sichtbar )
                                continue;
                            if( i >= 3 )
                                break;
                            i++;
                            switch (i) {
                                case 1:
                                    qShopCategory.InnerText = cat.ShopId;
                                    break;
                                case 2:
                                    qShopCategory2.InnerText = cat.ShopId;
                                    break;
                                case 3:
                                    qShopCategory3.InnerText = cat.ShopId;
                                    break;
                            }
                            if (i == 3)
                            {
                                break;
                            }
                        }

                        if( i == 0 )
                        {
                            foreach( var cat in artikel.Kategorien )
                            {
                                if( cat.OberKategorie == null )
                                    continue;
                                if( cat.OberKategorie.ShopId.IsNullOrEmpty() )
                                    continue;
                                if( cat.OberKategorie.Status != StatusValue.Sichtbar )
                                    continue;
                                if( i >= 3 )
                                    break;
                                i++;
                                switch (i) {
                                    case 1:
                                        qShopCategory.InnerText = cat.OberKategorie.ShopId;
                                        break;
                                    case 2:
                                        qShopCategory2.InnerText = cat.OberKategorie.ShopId;
                                        break;
                                    case 3:
                                        qShopCategory3.InnerText = cat.OberKategorie.ShopId;
                                        break;
                                }
                                if (i == 3)
                                {
                                    break;
                                }
                            }
                        }

                        if( i == 0 )
                        {
                            foreach( var cat in artikel.Kategorien )
                            {
                                if( cat.OberKategorie?.OberKategorie == null )
                                    continue;
                                if( cat.OberKategorie.OberKategorie.ShopId.IsNullOrEmpty() )
                                    continue;
                                if( cat.OberKategorie.OberKategorie.Status != StatusValue.Sichtbar )
                                    continue;
                                if( i >= 3 )
                                    break;
                                i++;
                                switch (i) {
                                    case 1:
                                        qShopCategory.InnerText = cat.OberKategorie.OberKategorie.ShopId;
                                        break;
                                    case 2:
                                        qShopCategory2.InnerText = cat.OberKategorie.OberKategorie.ShopId;
                                        break;
                                    case 3:
                                        qShopCategory3.InnerText = cat.OberKategorie.OberKategorie.ShopId;
                                        break;
                                }
                                if (i == 3)
                                {
                                    break;
                                }
                            }
                        }

                        if( i == 0 )
                        {
                            foreach( var cat in artikel.Kategorien )
                            {
                                var category = cat.OberKategorie?.OberKategorie?.OberKategorie;
                                if( category == null )
                                    continue;
                                if( category.ShopId.IsNullOrEmpty() )
                                    continue;
                                if( category.Status != StatusValue.Sichtbar )
                                    continue;
                                if( i >= 3 )
                                    break;
                                i++;
                                switch (i) {
                                    case 1:
                                        qShopCategory.InnerText = category.ShopId;
                                        break;
                                    case 2:
                                        qShopCategory2.InnerText = category.ShopId;
                                        break;
                                    case 3:
                                        qShopCategory3.InnerText = category.ShopId;
                                        break;
                                }
                                if (i == 3)
                                {
                                    break;
                                }
                            }
                        }

                        #endregion
                    }

                    // Short description with HTML stripped and limited with Cut(490). It is
                    // attached and appended only when the result has content.
                    var qDescriptionShort  = BasisContainer.CreateElement("shortDesc");
                    var qDescriptionShort2 = HtmlUtils.StripHtml(artikel.KurzBeschreibung).Cut(490);
                    var cdatashort         = BasisContainer.CreateCDataSection(qDescriptionShort2);
                    if( qDescriptionShort2.HasContent() )
                        qDescriptionShort.AppendChild(cdatashort);

                    var qStockPolicy = BasisContainer.CreateElement("ifIsSoldOut");
                    // ifIsSoldOut follows each article's StockPolicy: true sends hide, false sends
                    // endLess.
                    qStockPolicy.InnerText = artikel.StockPolicy ? "hide" : "endLess";

                    var qApproved = BasisContainer.CreateElement("isApproved");
                    qApproved.InnerText = "yes";

                    var qStartPage = BasisContainer.CreateElement("showOnStartPage");
                    // showOnStartPage is 1 or 0 from the article's Homepage flag, independent of
                    // the featureHomePage switches.
                    qStartPage.InnerText = artikel.Homepage ? "1" : "0";

                    var qAuction = BasisContainer.CreateElement("publishAsAuction");
                    qAuction.InnerText = "no";

                    var qUnit = BasisContainer.CreateElement("unit");
                    // The unit text is the volume followed by the enum name of the unit. Volume
                    // 250 with Unit.Gramm reads as 250 Gramm when ShrinkDecimalToString renders
                    // 250.
                    if( artikel.Grundpreis != null )
                        qUnit.InnerText = artikel.Grundpreis.Volume.ShrinkDecimalToString(3) + " " + artikel.Grundpreis.Unit;

                    var qListPrice = BasisContainer.CreateElement("listPrice");
                    // The list price is sent only when it is positive and more than one cent above
                    // the final price. Example: final 10.00 with UVP 10.01 fails, because 10.01 is
                    // not greater than 10.00 + 0.01, and becomes 0, which the append step skips.
                    // UVP 12.90 is sent as 12.90.
                    if(artikel.PreisUvp > 0 && artikel.PreisUvp > (decimal)(finalPreis + 0.01))
                        qListPrice.InnerText = artikel.PreisUvp.ToString("0.00");
                    else
                        qListPrice.InnerText = "0";

                    var qItemNumber = BasisContainer.CreateElement("itemNumber");
                    // itemNumber falls back to the WawiId when ArtikelNummer is empty, and is
                    // limited with Cut(40, Points.Left). Every auction is sent with
                    // itemNumberUniqueFlag 1.
                    qItemNumber.InnerText = ( artikel.ArtikelNummer.HasContent() ? artikel.ArtikelNummer : artikel.WawiId.ToString() ).Cut(40, Points.Left);

                    var qItemNumberUnique = BasisContainer.CreateElement("itemNumberUniqueFlag");
                    qItemNumberUnique.InnerText = "1";

                    var qEan = BasisContainer.CreateElement("ean");
                    // A 12-digit EAN gets a leading 0 to make 13 digits, so 123456789012 becomes
                    // 0123456789012. The padded value is written back to artikel.Ean, so the
                    // article object keeps it after this call.
                    if (artikel.Ean.HasContent())
                    {
                        if (artikel.Ean.Length == 12)
                        {
                            artikel.Ean = "0" + artikel.Ean;
                        }
                        qEan.InnerText = artikel.Ean.Trim();
                    }

                    var qIsbn = BasisContainer.CreateElement("isbn");
                    if( artikel.Isbn.HasContent() )
                        qIsbn.InnerText = artikel.Isbn;

                    var qMpn = BasisContainer.CreateElement("mpn");
                    if( artikel.Mpn.HasContent() )
                        qMpn.InnerText = artikel.Mpn;

                    var qFsk = BasisContainer.CreateElement("fsk");
                    // A negative age rating leaves the element empty, and empty elements are
                    // skipped when appending; 0 is sent.
                    if( artikel.Fsk >= 0 )
                        qFsk.InnerText = artikel.Fsk.ToString();

                    var qUsk = BasisContainer.CreateElement("usk");
                    if( artikel.Usk >= 0 )
                        qUsk.InnerText = artikel.Usk.ToString();

                    // For age-18 content without any specialShippmentFsk18 entry, one is added for
                    // the national region at the first _nat cost plus 4.5, so 4.90 becomes 9.40.
                    // The break right after Add matters, because continuing to enumerate a
                    // Dictionary after changing it throws. When no _nat key exists, nothing is
                    // added.
                    if( artikel.Fsk >= 18 || artikel.Usk >= 18 )
                    {
                        if( !lAllVersandkosten.ContainsKey("specialShippmentFsk18_nat") && !lAllVersandkosten.ContainsKey("specialShippmentFsk18_eu") &&
                            !lAllVersandkosten.ContainsKey("specialShippmentFsk18_at") && !lAllVersandkosten.ContainsKey("specialShippmentFsk18_ch") && !lAllVersandkosten.ContainsKey("specialShippmentFsk18_int") )
                        {
                            foreach( var x in lAllVersandkosten )
                            {
                                if( x.Key.Contains("_nat") )
                                {
                                    lAllVersandkosten.Add("specialShippmentFsk18_nat", x.Value + 4.5);
                                    break;
                                }
                            }
                        }
                    }

                    var qManufacturer = BasisContainer.CreateElement("manufacturer");

                    var qNIF = BasisContainer.CreateElement("noIdentifierFlag");

                    try
                    {
                        // The manufacturer name is used only if something remains after question
                        // marks are removed; it is then limited with Cut(47). Otherwise, or on any
                        // exception, the unknown-manufacturer constant is sent together with
                        // noIdentifierFlag 1.
                        if( artikel.Hersteller != null && artikel.Hersteller.Name.HasContent() && artikel.Hersteller.Name.Replace("?", "").HasContent() )
                            qManufacturer.InnerText = artikel.Hersteller.Name.Replace("?", "").Cut(47);
                        else
                        {
                            qManufacturer.InnerText = Constants.ManufacturerUnknown;
                            qNIF.InnerText = "1";
                        }
                    }
                    catch(Exception ex)
                    {
                        qManufacturer.InnerText = Constants.ManufacturerUnknown;
                        qNIF.InnerText = "1";
                        Log.Warning(ex, shop);
                    }

                    var qLittleDeliveryDaysOnStock = BasisContainer.CreateElement("deliveryDaysOnStockFrom");
                    var qLongDeliveryDaysOnStock   = BasisContainer.CreateElement("deliveryDaysOnStockTo");
                    // The fallback addition of 3 days is used when GetLieferzeitBisAddition
                    // throws. On stock, the range runs from Lieferzeit to Lieferzeit plus the
                    // addition, so Lieferzeit 2 with addition 3 is sent as 2 to 5.
                    var supplyTime                 = 3L;

                    try
                    {
                        supplyTime = artikel.GetLieferzeitBisAddition(shopSettings);
                    }catch(Exception ex)
                    {
                        Log.Warning(ex, shop);
                    }

                    qLittleDeliveryDaysOnStock.InnerText = artikel.Lieferzeit.ToString();
                    qLongDeliveryDaysOnStock.InnerText   = (artikel.Lieferzeit + supplyTime).ToString();

                    var qLittleDeliveryDaysNotOnStock = BasisContainer.CreateElement("deliveryDaysNotOnStockFrom");
                    var qLongDeliveryDaysNotOnStock   = BasisContainer.CreateElement("deliveryDaysNotOnStockTo");
                    var lengthNoStock                 = artikel.Lieferzeit;
                    var timeToLongDelivery            = artikel.Lieferzeit + supplyTime;

                    // A numeric supplytime attribute shifts both ends of the not-on-stock range.
                    // With the numbers above and supplytime 7, that range is 9 to 12. A
                    // non-numeric value is ignored, and the range then equals the on-stock one.
                    if( artikel.FunktionsAttribute.TryGetValue("supplytime", out var valueSupply)
                        && int.TryParse(valueSupply, out var intValueSupplyTime))
                    {
                        lengthNoStock += intValueSupplyTime;
                        timeToLongDelivery += intValueSupplyTime;
                    }

                    qLittleDeliveryDaysNotOnStock.InnerText = lengthNoStock.ToString();
                    qLongDeliveryDaysNotOnStock.InnerText   = timeToLongDelivery.ToString();

                    var qArtikelWeight = BasisContainer.CreateElement("weight");
                    // Weight is written with three decimals in the current culture, so 1.5 appears
                    // as 1.500 with the local separator.
                    if( artikel.ArtikelGewicht.ToString().HasContent() )
                        qArtikelWeight.InnerText = artikel.ArtikelGewicht.ToString("0.000");

                    var qIntern = BasisContainer.CreateElement("referenceID");
                    // referenceID carries the WawiId. ParseResponse maps each reply back to its
                    // task through this number, and it is appended as the last child of the
                    // auction.
                    qIntern.InnerText = artikel.WawiId.ToString();

                    #endregion

                    // Fixed children come first. Elements that depend on a flag or on content are
                    // appended only when their condition holds, and the element order in the
                    // request follows this sequence.
                    auction.AppendChild(qAuctionMode);
                    auction.AppendChild(qCategoryId);
                    auction.AppendChild(qCondition);
                    auction.AppendChild(qStartDate);
                    auction.AppendChild(qStartTime);
                    auction.AppendChild(qDuration);
                    auction.AppendChild(qRenew);
                    auction.AppendChild(qSalesTax);

                    if (useSecondCategory && artikel.Kategorien.Count >= 2)
                    {
                        auction.AppendChild(qCategory2Id);
                    }

                    if( useBold )
                        auction.AppendChild(qBold);
                    if( useBackground )
                        auction.AppendChild(qBackground);
                    if( useGallery )
                        auction.AppendChild(qGallery);
                    if( useCategory )
                        auction.AppendChild(qCategory);
                    if( useHomepage )
                        auction.AppendChild(qHomePage);
                    if( useHomepageImage )
                        auction.AppendChild(qHomePageImage);
                    if( useXXLImage )
                        auction.AppendChild(qXxlImage);
                    // The three prodCatID elements are appended according to how many Kategorien
                    // the article has.
                    if( str.UseShopCategories )
                    {
                        if( artikel.Kategorien.Count >= 1 )
                            auction.AppendChild(qShopCategory);
                        if( artikel.Kategorien.Count >= 2 )
                            auction.AppendChild(qShopCategory2);
                        if( artikel.Kategorien.Count >= 3 )
                            auction.AppendChild(qShopCategory3);
                    }

                    if( qDescriptionShort2.HasContent())
                        auction.AppendChild(qDescriptionShort);

                    auction.AppendChild(qStockPolicy);
                    auction.AppendChild(qApproved);
                    auction.AppendChild(qStartPage);
                    auction.AppendChild(qAuction);
                    if( artikel.Grundpreis != null )
                        auction.AppendChild(qUnit);
                    // The literal 0 written above for a list price below the threshold keeps the
                    // element out.
                    if (qListPrice != null && qListPrice.InnerText.HasContent() && qListPrice.InnerText != "0")
                        auction.AppendChild(qListPrice);

                    // abort becomes true when the variant block collapses the article to a single
                    // option; the image code then uses only that variant. variationForDescription
                    // holds the VakoHash of the last variant that passed the stock check.
                    // addetVakoWerteForPictures holds the distinct property values seen in options
                    // and filters the variant images.
                    var abort = false;
                    var variationForDescription = string.Empty;
                    var addetVakoWerteForPictures = new List<string>();

                    if( artikel.VakoArtikel != null &&
                        artikel.VakoArtikel.Count > 0)
                    {
                        #region productOptions

                        // Unit harmonisation. The first variant base-price unit is the reference.
                        // At the first variant with a different unit, the reference switches to
                        // the FinalUnit that UnitUtils.BaseUnits lists for that unit, or to the
                        // unit itself, and fixFound stops further changes. Any exception turns
                        // harmonisation off.
                        Unit? grunduniteFix = null;

                        var fixFound = false;

                        try
                        {
                            foreach (var vako in artikel.VakoArtikel)
                            {
                                if (vako.Grundpreis != null)
                                {
                                    if (!grunduniteFix.HasValue)
                                    {
                                        grunduniteFix = vako.Grundpreis.Unit;
                                    }
                                    else if (!fixFound && grunduniteFix != vako.Grundpreis.Unit)
                                    {
                                        var betterunit = UnitUtils.BaseUnits.FirstOrDefault(baseUnit => baseUnit.Unit == vako.Grundpreis.Unit)?.FinalUnit ??
                                                         vako.Grundpreis.Unit;
                                        grunduniteFix = betterunit;
                                        fixFound = true;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            fixFound = false;
                            grunduniteFix = null;
                            Log.Warning(ex, shop);
                        }

                        try
                        {
                            // usedValues stops two variants with the same option description from
                            // both becoming options. vakoValues and echteWerteCount count property
                            // rows across all options; together with usedValues they decide
                            // whether productOptions is sent. The last* fields keep the most
                            // recent non-empty identifiers for the single-option case.
                            var productOptions = BasisContainer.CreateElement("productOptions");

                            var usedValues = new List<string>();
                            long vakoValues = 0;
                            long echteWerteCount = 0;

                            var variationNameForDescription = string.Empty;
                            var lastMpn = string.Empty;
                            var lastEan = string.Empty;
                            var lastIsbn = string.Empty;
                            var lastPackagingSize = string.Empty;
                            decimal priceBuyNowNumeric = 0;
                            decimal lastQuantityNumeric = 0;

                            foreach (var vako in artikel.VakoArtikel)
                            {
                                try
                                {
                                    UVariant.Filter(unicorn, shop, vako, (@add) => { }, (change) => { }, (rest) => { });

                                    // With StockPolicy on, a variant that manages its own stock
                                    // and has none is left out completely.
                                    if (artikel.StockPolicy && vako.LagerAktiv && vako.Lagerbestand <= 0)
                                        continue;

                                    var productOptionName = vako.GetEigeschaftWertDescription();
                                    var finalVakoPreis = vako.FinalPreis;
                                    var preisReduzierterVako = vako.PreisReduziert;
                                    var lagerBestand = vako.Lagerbestand;

                                    // A variant without its own stock management and with no stock
                                    // takes the article's stock as its option quantity.
                                    if (artikel.StockPolicy && !vako.LagerAktiv && vako.Lagerbestand <= 0)
                                        lagerBestand = artikel.Lagerbestand;

                                    // These are recorded before the empty-name, duplicate and shop
                                    // filters below. They therefore reflect the last variant that
                                    // passed the stock check, even if a later filter drops that
                                    // variant.
                                    lastQuantityNumeric = vako.Lagerbestand;
                                    priceBuyNowNumeric = vako.FinalPreis;

                                    variationForDescription = vako.VakoHash;

                                    // Empty or repeated option descriptions are skipped, so the
                                    // first variant with a given description wins.
                                    if (productOptionName.IsNullOrEmpty(true) || usedValues.Contains(productOptionName))
                                        continue;

                                    // With ShopInsteadOfTrigger above 0, a variant that has a
                                    // Shops list is kept only if one entry's WawiId equals it. An
                                    // empty list makes TrueForAll true, so such a variant is
                                    // skipped. Variants with a null Shops list pass.
                                    if (vako.Shops != null && shopSettings.ShopInsteadOfTrigger > 0)
                                    {
                                        if (vako.Shops.TrueForAll(vakoshop => vakoshop.WawiId != shopSettings.ShopInsteadOfTrigger))
                                            continue;
                                    }

                                    usedValues.Add(productOptionName);
                                    vakoList.Add(vako);

                                    var productOption = BasisContainer.CreateElement("productOption");
                                    var qOptionPrice = BasisContainer.CreateElement("optionPrice");
                                    var qOptionQuantity = BasisContainer.CreateElement("optionQuantity");
                                    var qOptionItemnumber = BasisContainer.CreateElement("optionItemNumber");
                                    BasisContainer.CreateElement("optionName");
                                    var qOptionMpn = BasisContainer.CreateElement("mpn");
                                    var qOptionEan = BasisContainer.CreateElement("ean");
                                    XmlElement qOptionPackagingSize = null;
                                    var qOptionDetail = BasisContainer.CreateElement("optionDetails");

                                    // One nameValueList per property. Name and value are limited
                                    // with Cut(30, Points.Left) in separate try blocks, so a
                                    // failure leaves that part empty instead of dropping the row.
                                    // Every value joins the picture filter list.
                                    // variationNameForDescription grows across all options, for
                                    // example Farbe: Rot Größe: M.
                                    foreach (var eg in vako.Eigenschaften)
                                    {
                                        try
                                        {
                                            var qDetailNameValue = BasisContainer.CreateElement("nameValueList");

                                            var qDetailName = BasisContainer.CreateElement("name");
                                            var qDetailvalue = BasisContainer.CreateElement("value");

                                            var detailName = eg.Name;

                                            try
                                            {
                                                var cDetailName = BasisContainer.CreateCDataSection(detailName.Cut(30, Points.Left));
                                                qDetailName.AppendChild(cDetailName);
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.ReleaseVerbose(ex);
                                            }

                                            var detailValue = eg.Wert.ToString();
                                            try
                                            {
                                                var cDetailValue = BasisContainer.CreateCDataSection(detailValue.Cut(30, Points.Left));
                                                qDetailvalue.AppendChild(cDetailValue);
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.ReleaseVerbose(ex);
                                            }
                                            if (!addetVakoWerteForPictures.Contains(detailValue))
                                            {
                                                addetVakoWerteForPictures.Add(detailValue);
                                            }

                                            try
                                            {
                                                qDetailNameValue.AppendChild(qDetailName);
                                                qDetailNameValue.AppendChild(qDetailvalue);
                                                qOptionDetail.AppendChild(qDetailNameValue);
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.ReleaseVerbose(ex);
                                            }

                                            variationNameForDescription += (variationNameForDescription.HasContent() ? " " : "" ) + detailName + ": " + detailValue;

                                            echteWerteCount++;
                                            vakoValues++;
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.ReleaseVerbose(ex);
                                        }
                                    }

                                    try
                                    {
                                        // Option MPN and EAN are trimmed, and sent empty when
                                        // null. Unlike the article EAN, a 12-digit option EAN is
                                        // not padded. The last non-empty EAN, ISBN and MPN are
                                        // kept for the single-option case.
                                        qOptionMpn.InnerText = (vako.Mpn ?? "").Trim();
                                        qOptionEan.InnerText = (vako.Ean ?? "").Trim();

                                        if (vako.Ean.HasContent())
                                            lastEan = vako.Ean.Trim();

                                        if (vako.Isbn.HasContent())
                                            lastIsbn = vako.Isbn;

                                        if (vako.Mpn.HasContent())
                                            lastMpn = vako.Mpn;

                                        // With harmonisation active, the base-price volume is
                                        // converted to the reference unit, and both Volume and
                                        // Unit are written back to the variant. A conversion
                                        // result of 0 or less leaves the variant's own unit and
                                        // volume in place. The unit switch then works as it does
                                        // for the article.
                                        if (vako.Grundpreis != null)
                                        {
                                            string basisUnitString;

                                            if (fixFound)
                                            {
                                                var unitTmp = vako.Grundpreis.Unit;
                                                var wentVolumtry = UnitUtils.Convert(unitTmp, grunduniteFix ?? vako.Grundpreis.Unit, vako.Grundpreis.Volume);
                                                if (wentVolumtry > 0)
                                                {
                                                    vako.Grundpreis.Volume = wentVolumtry;
                                                    vako.Grundpreis.Unit = grunduniteFix ?? vako.Grundpreis.Unit;
                                                }
                                            }

                                            basisUnitString = string.Empty;
                                            var volFactor = 1.0;

                                            switch (vako.Grundpreis.Unit)
                                            {
                                                case Unit.Gramm:
                                                    basisUnitString = "g";
                                                    break;
                                                case Unit.Kilogramm:
                                                    basisUnitString = "kg";
                                                    break;
                                                case Unit.Quadratzentimeter:
                                                    basisUnitString = "cqm";
                                                    break;
                                                case Unit.Liter:
                                                    basisUnitString = "l";
                                                    break;
                                                case Unit.Meter:
                                                    basisUnitString = "m";
                                                    volFactor = 1000;
                                                    break;
                                                case Unit.Millimeter:
                                                    basisUnitString = "m";
                                                    break;
                                                case Unit.Milliliter:
                                                    basisUnitString = "ml";
                                                    break;
                                                case Unit.Zentimeter:
                                                    basisUnitString = "m";
                                                    volFactor = 0.001;
                                                    break;
                                                case Unit.Quadratmeter:
                                                    basisUnitString = "qm";
                                                    break;
                                                case Unit.Quadratmillimeter:
                                                    basisUnitString = "m";
                                                    volFactor = 0.01;
                                                    break;
                                                case Unit.Stueck:
                                                    basisUnitString = "Stk";
                                                    break;
                                            }
                                            // Each option with a mapped unit gets its own
                                            // PackagingSize element, and its text is kept as
                                            // lastPackagingSize.
                                            if (basisUnitString.HasContent())
                                            {
                                                qOptionPackagingSize = BasisContainer.CreateElement("PackagingSize");
                                                qOptionPackagingSize.InnerText =
                                                    (vako.Grundpreis.Volume * volFactor)
                                                    .ShrinkDecimalToString(3);
                                                lastPackagingSize = qOptionPackagingSize?.InnerText ?? string.Empty;

                                                // If the article itself supplied no unit, the first
                                                // option's unit code fills the article
                                                // packagingUnit; noBasisprice makes this happen only
                                                // once.
                                                if (!packagingUnitAdded && !noBasisprice)
                                                {
                                                    qPackagingUnit.InnerText = basisUnitString;
                                                    noBasisprice = true;
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.ReleaseVerbose(ex);
                                    }

                                    // Formatted like priceBuyNow; the checks below repair prices
                                    // under one cent.
                                    qOptionPrice.InnerText = finalVakoPreis.ToString("0.00");

                                    try
                                    {
                                        qOptionQuantity.InnerText = lagerBestand.ToString("0");
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.ReleaseVerbose(ex);
                                    }

                                    try
                                    {
                                        // The option item number is the variant ShopId with the
                                        // Uni2Raw- text removed, limited with Cut(20,
                                        // Points.Left). If what remains is empty or contains
                                        // neither Vako- nor Variant-, a new id is generated.
                                        // Either way the result is stored back on the variant.
                                        vako.ShopId = vako.ShopId.Replace("Uni2Raw-", string.Empty).Cut(20, Points.Left);
                                        if (vako.ShopId.IsNullOrEmpty() || !(vako.ShopId.Contains(@"Vako-") || vako.ShopId.Contains(@"Variant-")))
                                            vako.ShopId = vako.GenerateShopId(false);

                                        qOptionItemnumber.InnerText = vako.ShopId;
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.ReleaseVerbose(ex);
                                    }

                                    // A quantity that failed to format is sent as 0.
                                    if (!qOptionQuantity.InnerText.HasContent())
                                        qOptionQuantity.InnerText = "0";

                                    // For an option with no stock, a price below 0.01, or one that
                                    // does not parse, is replaced. The replacement is the final
                                    // price, or the reduced price when that is positive and more
                                    // than a cent lower. If the result is still below 0.01 it
                                    // becomes 999.99, so a final price of 0 with a reduced price
                                    // of 0 gives 999.99.
                                    try
                                    {
                                        if( int.TryParse(qOptionQuantity.InnerText, out var iStock))
                                        {
                                            if(iStock <= 0)
                                            {
                                                try
                                                {
                                                    decimal lastPriceEvenNumeric;

                                                    if (decimal.TryParse(qOptionPrice.InnerText, out lastPriceEvenNumeric))
                                                    {
                                                        if (lastPriceEvenNumeric < 0.01M)
                                                        {
                                                            lastPriceEvenNumeric = finalVakoPreis;
                                                            if (preisReduzierterVako > 0 && preisReduzierterVako < finalVakoPreis - 0.01M)
                                                                lastPriceEvenNumeric = preisReduzierterVako;

                                                            if (lastPriceEvenNumeric < 0.01M)
                                                                lastPriceEvenNumeric = 999.99M;

                                                            qOptionPrice.InnerText = lastPriceEvenNumeric.ToString("0.00");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lastPriceEvenNumeric = finalVakoPreis;
                                                        if (preisReduzierterVako > 0 && preisReduzierterVako < finalVakoPreis - 0.01M)
                                                            lastPriceEvenNumeric = preisReduzierterVako;

                                                        if (lastPriceEvenNumeric < 0.01M)
                                                            lastPriceEvenNumeric = 999.99M;

                                                        qOptionPrice.InnerText = lastPriceEvenNumeric.ToString("0.00");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    qOptionPrice.InnerText = "999.99;";
                                                    Log.Warning(ex, shop);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        qOptionPrice.InnerText = "999.99;";
                                        Log.Warning(ex, shop);
                                    }

                                    //fix prices
                                    try
                                    {
                                        // Applies the same repair to every option whatever its
                                        // stock, so an in-stock option with a zero price also ends
                                        // up with the final, reduced or 999.99 price.
                                        decimal lastPriceEvenNumeric;

                                        if (decimal.TryParse(qOptionPrice.InnerText, out lastPriceEvenNumeric))
                                        {
                                            if (lastPriceEvenNumeric < 0.01M)
                                            {
                                                lastPriceEvenNumeric = finalVakoPreis;
                                                if (preisReduzierterVako > 0 && preisReduzierterVako < finalVakoPreis - 0.01M)
                                                    lastPriceEvenNumeric = preisReduzierterVako;

                                                if (lastPriceEvenNumeric < 0.01M)
                                                    lastPriceEvenNumeric = 999.99M;

                                                qOptionPrice.InnerText = lastPriceEvenNumeric.ToString("0.00");
                                            }
                                        }
                                        else
                                        {
                                            lastPriceEvenNumeric = finalVakoPreis;
                                            if (preisReduzierterVako > 0 && preisReduzierterVako < finalVakoPreis - 0.01M)
                                                lastPriceEvenNumeric = preisReduzierterVako;

                                            if (lastPriceEvenNumeric < 0.01M)
                                                lastPriceEvenNumeric = 999.99M;

                                            qOptionPrice.InnerText = lastPriceEvenNumeric.ToString("0.00");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        qOptionPrice.InnerText = "999.99;";
                                        Log.Warning(ex, shop);
                                    }

                                    // Child order of each productOption: price, quantity, item
                                    // number, MPN, EAN, details, then the optional PackagingSize.
                                    productOption.AppendChild(qOptionPrice);
                                    productOption.AppendChild(qOptionQuantity);
                                    productOption.AppendChild(qOptionItemnumber);
                                    productOption.AppendChild(qOptionMpn);
                                    productOption.AppendChild(qOptionEan);
                                    productOption.AppendChild(qOptionDetail);
                                    if (qOptionPackagingSize != null)
                                    {
                                        productOption.AppendChild(qOptionPackagingSize);
                                        packageSizeOverWriteOption = true;
                                    }

                                    productOptions.AppendChild(productOption);

                                    // Outside Drop mode, every option with a non-zero price text
                                    // and a quantity other than 0 raises the image limit by one.
                                    if (str.ShopMode != HoodShopSettings.ShopModeEnum.Drop)
                                    {
                                        try
                                        {
                                            if (qOptionPrice.InnerText != "0" && qOptionPrice.InnerText != "0.00" && qOptionPrice.InnerText != "0,00" && qOptionQuantity.InnerText != "0")
                                                countOfPictures++;
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning(ex, shop);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.ReleaseVerbose(ex);
                                }
                            }

                            // Single-option case. It applies when there is exactly one option
                            // element, one property row, or the article has a single property
                            // name, and also exactly one productOption node; the listing is then
                            // rewritten as that variant. Otherwise options are sent only when at
                            // least two distinct descriptions and two property rows were
                            // collected.
                            if (productOptions.ChildNodes.Count == 1 || vakoValues == 1 || artikel.EigenschaftenNamen.Count == 1)
                            {
                                var productOptionsNodes = productOptions.GetElementsByTagName("productOption");

                                if (productOptionsNodes.Count == 1)
                                {
                                    // The title becomes the article name plus the variation text,
                                    // limited with Cut(75), for example Shirt - Farbe: Rot.
                                    qAuctionName = BasisContainer.CreateElement("auctionName");
                                    cdata = BasisContainer.CreateCDataSection((artikel.Name + " - " + variationNameForDescription).Cut(75));
                                    qAuctionName.AppendChild(cdata);

                                    qDescription = BasisContainer.CreateElement("description");

                                    // A red-framed German notice, saying the article is currently
                                    // only available in the named variation, is placed in front of
                                    // the existing description. If the text then grows past 63989
                                    // characters, it is cut again to 63988.
                                    description = "\r\n" +
                                        "<hr color='red' width='100%' />\r\n" +
                                        "<b><font size='+2' face='Helvetica'>ACHTUNG</font></b>\r\n" +
                                        "<br /><br />\r\n" +
                                        "<font face='Helvetica'>" +
                                        "Aktuell ist dieser Artikel nur in" +
                                        "<br /><br />\r\n" +
                                        "<b>" + variationNameForDescription + "</b>" +
                                        "<br /><br />\r\n\r\n" +
                                        "erh&auml;ltlich." +
                                        "</font>" +
                                        "<br /><br>\r\n" +
                                        "<font size='-1' face='Helvetica'>" +
                                        "<i>F&uuml;r andere Ausf&uuml;hrungen wenden Sie sich bitte an unseren Kundendienst.</i>" +
                                        "</font>\r\n" +
                                        "<hr color='red' width='100%' />" +
                                        "<br /><br />" +
                                        description;

                                    if (description.Length > 63989)
                                        description = description.Substring(0, 63988);

                                    cdata = BasisContainer.CreateCDataSection(description);

                                    qDescription.AppendChild(cdata);

                                    // Identifiers and packaging size are taken from the last
                                    // option values when present, replacing the article-level
                                    // elements before they are appended. A 12-digit EAN is padded
                                    // to 13 digits here as well.
                                    if (lastEan.HasContent())
                                    {
                                        qEan = BasisContainer.CreateElement("ean");
                                        if (lastEan.Length == 12)
                                        {
                                            lastEan = "0" + lastEan;
                                        }
                                        qEan.InnerText = lastEan.Trim();
                                    }

                                    if (lastIsbn.HasContent())
                                    {
                                        qIsbn = BasisContainer.CreateElement("isbn");
                                        qIsbn.InnerText = lastIsbn;
                                    }

                                    if (lastMpn.HasContent())
                                    {
                                        qMpn = BasisContainer.CreateElement("mpn");
                                        qMpn.InnerText = lastMpn;
                                    }

                                    if (lastPackagingSize.HasContent())
                                    {
                                        qPackagingSize = BasisContainer.CreateElement("packagingSize");
                                        qPackagingSize.InnerText = lastPackagingSize;
                                    }

                                    // Price and quantity are replaced only when positive, so a
                                    // variant with zero stock leaves the article quantity in
                                    // place. The quantity is rounded down, like the article's.
                                    if (priceBuyNowNumeric > 0)
                                    {
                                        qPriceBuyNow = BasisContainer.CreateElement("priceBuyNow");
                                        qPriceBuyNow.InnerText = priceBuyNowNumeric.ToString("0.00");
                                    }

                                    if (lastQuantityNumeric > 0)
                                    {
                                        qQuantity = BasisContainer.CreateElement("quantity");
                                        qQuantity.InnerText = Math.Floor(lastQuantityNumeric).ToString("0");
                                    }

                                    // Marks the collapse for the image code below.
                                    abort = true;
                                }
                                else
                                {
                                    Log.ReleaseVerbose("no (or multiple) productoption found");
                                }

                                // The options element itself is sent only when more than one
                                // productOption exists; in the single-option case the data sits in
                                // the main fields instead.
                                if (productOptionsNodes.Count > 1)
                                {
                                    auction.AppendChild(productOptions);
                                }
                                else
                                {
                                    Log.ReleaseVerbose("NOT append child, because options count <= 1");
                                }
                            }
                            else if (usedValues.Count >= 2 && echteWerteCount >= 2)
                            {
                                auction.AppendChild(productOptions);
                            }
                            else
                            {
                                Log.ReleaseVerbose("NOT append child, because vakowerte.count < 2 || echteWerteCount < 2");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.ReleaseVerbose(ex);
                        }

                        #endregion
                    }

                    // Packaging elements are sent only when some unit was found, and empty ones
                    // never. The article-level size is left out when options carry their own
                    // sizes.
                    if( packagingUnitAdded || noBasisprice )
                    {
                        if( qPackagingSize.InnerText.HasContent() && !packageSizeOverWriteOption )
                            auction.AppendChild(qPackagingSize);
                        if( qPackagingUnit.InnerText.HasContent() )
                            auction.AppendChild(qPackagingUnit);
                    }

                    // Appended only here, after the variant block, so they pick up any replacement
                    // elements the single-option case created.
                    auction.AppendChild(qAuctionName);
                    auction.AppendChild(qDescription);
                    auction.AppendChild(qPriceBuyNow);
                    auction.AppendChild(qQuantity);

                    if( qAuctionNameSubTitle != null )
                        auction.AppendChild(qAuctionNameSubTitle);

                    auction.AppendChild(qItemNumber);
                    auction.AppendChild(qItemNumberUnique);

                    // Each identifier is appended only when it has content.
                    if( qEan.InnerText.HasContent() )
                        auction.AppendChild(qEan);
                    if( qIsbn.InnerText.HasContent() )
                        auction.AppendChild(qIsbn);
                    if( qMpn.InnerText.HasContent() )
                        auction.AppendChild(qMpn);

                    auction.AppendChild(qManufacturer);

                    // noIdentifierFlag is sent only when the manufacturer fell back to the unknown
                    // constant.
                    if( qNIF != null && qNIF.InnerText.HasContent() )
                        auction.AppendChild(qNIF);

                    auction.AppendChild(qLittleDeliveryDaysOnStock);
                    auction.AppendChild(qLongDeliveryDaysOnStock);
                    auction.AppendChild(qLittleDeliveryDaysNotOnStock);
                    auction.AppendChild(qLongDeliveryDaysNotOnStock);

                    if( qFsk.InnerText.HasContent() )
                        auction.AppendChild(qFsk);
                    if( qUsk.InnerText.HasContent() )
                        auction.AppendChild(qUsk);
                    if( qArtikelWeight.InnerText.HasContent() )
                        auction.AppendChild(qArtikelWeight);

                    // Collects titles that are not mapped to a dedicated element, once per exact
                    // title; they are later sent as productProperties.
                    var usedValues2 = new List<ArtikelAttribut>();

                    try
                    {
                        if( artikel.ArtikelAttribute != null )
                        {
                            // Titles matching KeysWithoutDefinedValues (case-insensitive, after
                            // trimming) become an element of that name, with the value limited by
                            // Cut(30, Points.All). Titles matching KeysWithDefinedValues are sent
                            // only when the value is one of the listed values, written in the
                            // list's spelling; other values are dropped. An element of that name
                            // already under the auction blocks the new one. Everything else goes
                            // to usedValues2.
                            foreach( var attribut in artikel.ArtikelAttribute.Where(a => a.Titel.HasContent() && a.Wert.HasContent()) )
                            {
                                try
                                {
                                    var keysWithoutDefinedValue =
                                        HoodConnector.KeysWithoutDefinedValues.Find(x => x.Equals(attribut.Titel.Trim(), StringComparison.OrdinalIgnoreCase));
                                    if( keysWithoutDefinedValue != null )
                                    {
                                        var qAttribut = BasisContainer.CreateElement(keysWithoutDefinedValue);
                                        qAttribut.InnerText = attribut.Wert.Cut(30, Points.All);
                                        if( auction.SelectSingleNode(qAttribut.LocalName) == null )
                                            auction.AppendChild(qAttribut);
                                        continue;
                                    }

                                    var keysWithDefinedValues = HoodConnector.KeysWithDefinedValues.FirstOrDefault(x => x.Key.Equals(attribut.Titel.Trim(), StringComparison.OrdinalIgnoreCase));
                                    // KeysWithDefinedValues yields key/value pairs, and
                                    // FirstOrDefault returns a default pair with a null Key when
                                    // no title matches. Example: allowed values rot and Wert ROT
                                    // send rot. Wert lila sends nothing, and the attribute is not
                                    // listed as a property either.
                                    if( keysWithDefinedValues.Key != null )
                                    {
                                        //find value in list
                                        var value = keysWithDefinedValues.Value.Find(x => x.Equals(attribut.Wert.Trim(), StringComparison.OrdinalIgnoreCase));
                                        if( value != null )
                                        {
                                            var qAttribut = BasisContainer.CreateElement(keysWithDefinedValues.Key);
                                            qAttribut.InnerText = value;
                                            if( auction.SelectSingleNode(qAttribut.LocalName) == null )
                                                auction.AppendChild(qAttribut);
                                        }
                                        continue;
                                    }

                                    // This title comparison is exact and case-sensitive, unlike
                                    // the key lookups; the first attribute with a given title
                                    // wins.
                                    if( usedValues2.Find(x => x.Titel.Equals(attribut.Titel)) == null )
                                        usedValues2.Add(attribut);
                                }
                                catch(Exception ex)
                                {
                                    Log.Warning(ex, shop);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Log.Warning(ex, shop);
                    }

                    try
                    {
                        // ArtikelMerkmale follow the same rules after ArtikelAttribute. For the
                        // same element name or title, an attribute therefore takes precedence over
                        // a Merkmal.
                        if( artikel.ArtikelMerkmale != null )
                        {
                            foreach( var attribut in artikel.ArtikelMerkmale.Where(a => a.Titel.HasContent() && a.Wert.HasContent()) )
                            {
                                try
                                {
                                    var keysWithoutDefinedValue =
                                        HoodConnector.KeysWithoutDefinedValues.Find(x => x.Equals(attribut.Titel.Trim(), StringComparison.OrdinalIgnoreCase));
                                    if( keysWithoutDefinedValue != null )
                                    {
                                        var qAttribut = BasisContainer.CreateElement(keysWithoutDefinedValue);
                                        qAttribut.InnerText = attribut.Wert.Cut(30, Points.All);
                                        if( auction.SelectSingleNode(qAttribut.LocalName) == null )
                                            auction.AppendChild(qAttribut);
                                        continue;
                                    }

                                    var keysWithDefinedValues = HoodConnector.KeysWithDefinedValues.FirstOrDefault(x => x.Key.Equals(attribut.Titel.Trim(), StringComparison.OrdinalIgnoreCase));
                                    if( keysWithDefinedValues.Key != null )
                                    {
                                        //find value in list
                                        var value = keysWithDefinedValues.Value.Find(x => x.Equals(attribut.Wert.Trim(), StringComparison.OrdinalIgnoreCase));
                                        if( value != null )
                                        {
                                            var qAttribut = BasisContainer.CreateElement(keysWithDefinedValues.Key);
                                            qAttribut.InnerText = value;
                                            if( auction.SelectSingleNode(qAttribut.LocalName) == null )
                                                auction.AppendChild(qAttribut);
                                        }
                                        continue;
                                    }

                                    if( usedValues2.Find(x => x.Titel.Equals(attribut.Titel)) == null )
                                        usedValues2.Add(attribut);
                                }
                                catch(Exception ex)
                                {
                                    Log.Warning(ex, shop);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Log.Warning(ex, shop);
                    }

                    try
                    {
                        // Each collected title and value goes out unshortened in CDATA. The
                        // container is appended only when at least one entry exists.
                        if( usedValues2.Count > 0 )
                        {
                            var productProperties = BasisContainer.CreateElement("productProperties");
                            foreach( var eigenschaftenname in usedValues2 )
                            {
                                try
                                {
                                    var qDetailNameValue = BasisContainer.CreateElement("nameValueList");

                                    var qDetailName = BasisContainer.CreateElement("name");
                                    var qDetailvalue = BasisContainer.CreateElement("value");

                                    var detailName = BasisContainer.CreateCDataSection(eigenschaftenname.Titel);
                                    qDetailName.AppendChild(detailName);

                                    var detailValue = BasisContainer.CreateCDataSection(eigenschaftenname.Wert);
                                    qDetailvalue.AppendChild(detailValue);

                                    qDetailNameValue.AppendChild(qDetailName);
                                    qDetailNameValue.AppendChild(qDetailvalue);
                                    productProperties.AppendChild(qDetailNameValue);
                                }
                                catch(Exception ex)
                                {
                                    Log.Warning(ex, shop);
                                }
                            }
                            auction.AppendChild(productProperties);
                        }
                    }
                    catch(Exception ex)
                    {
                        Log.Warning(ex, shop);
                    }

                    #region images

                    // Images: first the article's own images, then variant images. All of them
                    // count against one limit and are deduplicated by hash.
                    var qImages = BasisContainer.CreateElement("images");

                    var imageCount = 0;

                    var uploadedImages = new List<string>();

                    // The mode-based limit, grown by the options, is capped at 100, the same
                    // ceiling the append checks use.
                    if( countOfPictures > 100 )
                        countOfPictures = 100;

                    // Article images are skipped if they come from Live or Download sources, if
                    // JtlConnector.HasImage rejects them, or if they have no URL. The dedupe hash
                    // is the stored Hash, else an MD5 of the URL, else an MD5 of the WawiId text.
                    foreach( var bild in artikel.ArtikelBilder )
                    {
                        try
                        {
                            if( imageCount >= countOfPictures )
                                break;

                            if( bild.Source == ArtikelBildSource.Live )
                                continue;
                            if( bild.Source == ArtikelBildSource.Download )
                                continue;

                            if( !JtlConnector.HasImage(Wawi, shop, artikel, bild) )
                                continue;

                            var hash = bild.Hash;

                            if( hash.IsNullOrEmpty() && bild.Url.HasContent() )
                                hash = bild.Url.CalculateMd5Hash();

                            if( hash.IsNullOrEmpty() )
                                hash = bild.WawiId.ToString().CalculateMd5Hash();

                            if (bild.Url.IsNullOrEmpty())
                                continue;

                            if (uploadedImages.Contains(hash))
                            {
                                Log.ReleaseVerbose("Bild was already uploaded.");
                                continue;
                            }

                            if( imageCount < 100 )
                            {
                                var qImageURL = BasisContainer.CreateElement("imageURL");
                                qImageURL.InnerText = bild.Url;
                                qImages.AppendChild(qImageURL);

                                imageCount++;
                                uploadedImages.Add(hash);
                            }
                        }
                        catch(Exception ex)
                        {
                            Log.Warning(ex, shop);
                        }
                    }

                    // usedWawiId and lastImage record that the normal variant path saw an image;
                    // the fallback after the loop uses them.
                    var usedWawiId = false;
                    ArtikelBild lastImage = null;

                    if( artikel.VakoArtikel != null )
                    {
                        foreach( var vakoa in artikel.VakoArtikel )
                        {
                            var alteImages = new List<XmlNode>();

                            // In the single-option case only the variant whose VakoHash matches is
                            // used, and its images must come first. The article images already
                            // collected are moved aside and the images element is replaced; they
                            // are re-added after that variant's images.
                            if( abort && variationForDescription.HasContent() )
                            {
                                if( variationForDescription != vakoa.VakoHash )
                                    continue;

                                foreach( XmlNode child in qImages.ChildNodes )
                                    alteImages.Add(child);

                                qImages = BasisContainer.CreateElement("images");
                            }

                            foreach( var bild in vakoa.ArtikelBilder )
                            {
                                if( imageCount >= countOfPictures )
                                    break;

                                // Variant images from Pfad sources, or without a Beschreibung, are
                                // ignored in both paths.
                                if( bild.Source == ArtikelBildSource.Pfad || bild.Beschreibung.IsNullOrEmpty())
                                    continue;

                                var hash = bild.Hash;

                                // Collapsed listing: variant images are added as plain imageURL
                                // entries, with the same hashing and deduplication as article
                                // images.
                                if( abort )
                                {
                                    if( hash.IsNullOrEmpty() && bild.Url.HasContent() )
                                        hash = bild.Url.CalculateMd5Hash();

                                    if( hash.IsNullOrEmpty() )
                                        hash = bild.WawiId.ToString().CalculateMd5Hash();

                                    if( bild.Url.IsNullOrEmpty() )
                                        continue;

                                    if( uploadedImages.Contains(hash) )
                                    {
                                        Log.ReleaseVerbose("Bild was already uploaded.");
                                        continue;
                                    }

                                    if( imageCount < 100 )
                                    {
                                        var qImageURL = BasisContainer.CreateElement("imageURL");
                                        qImageURL.InnerText = bild.Url;
                                        qImages.AppendChild(qImageURL);

                                        imageCount++;
                                        uploadedImages.Add(hash);
                                    }
                                }
                                else
                                {
                                    // Normal listing: each variant image becomes an image element
                                    // with its URL and the variant's properties. An image with
                                    // data but no URL is first handed to ArtikelBildUploadTask,
                                    // and the URL is checked again afterwards. In this path the
                                    // dedupe hash is always the MD5 of the URL.
                                    if( hash.IsNullOrEmpty() && bild.Url.HasContent() )
                                        hash = bild.Url.CalculateMd5Hash();

                                    if( hash.IsNullOrEmpty() )
                                        hash = bild.WawiId.ToString().CalculateMd5Hash();

                                    if( lastImage == null )
                                        lastImage = bild;

                                    usedWawiId = true;

                                    if( bild.Url.IsNullOrEmpty() && bild.Image != null )
                                    {
                                        var imgTask = new ArtikelBildUploadTask(bild, licencekey);
                                        imgTask.OnCreate();
                                    }

                                    if (bild.Url.HasContent())
                                    {
                                        hash = bild.Url.CalculateMd5Hash();

                                        if( uploadedImages.Contains(hash) )
                                        {
                                            Log.ReleaseVerbose("Bild was already uploaded.");
                                            continue;
                                        }

                                        try
                                        {
                                            var qImage = BasisContainer.CreateElement("image");

                                            var qImageURL = BasisContainer.CreateElement("imageURL");
                                            qImageURL.InnerText = bild.Url;
                                            qImage.AppendChild(qImageURL);

                                            var qOptionDetail = BasisContainer.CreateElement("optionDetails");

                                            var addetVakoWerte = new List<string>();

                                            foreach( var eg in vakoa.Eigenschaften )
                                            {
                                                try
                                                {
                                                    var qDetailNameValue = BasisContainer.CreateElement("nameValueList");

                                                    var qDetailName = BasisContainer.CreateElement("name");
                                                    var qDetailvalue = BasisContainer.CreateElement("value");

                                                    var detailName = eg.Name;
                                                    var cDetailName = BasisContainer.CreateCDataSection(detailName.Cut(30, Points.Left));
                                                    qDetailName.AppendChild(cDetailName);

                                                    var detailvalue = eg.Wert.ToString();
                                                    var cDetailValue = BasisContainer.CreateCDataSection(detailvalue.Cut(30, Points.Left));
                                                    qDetailvalue.AppendChild(cDetailValue);

                                                    qDetailNameValue.AppendChild(qDetailName);
                                                    qDetailNameValue.AppendChild(qDetailvalue);
                                                    qOptionDetail.AppendChild(qDetailNameValue);

                                                    if (!addetVakoWerte.Contains(detailvalue))
                                                    {
                                                        addetVakoWerte.Add(detailvalue);
                                                    }
                                                }
                                                catch(Exception ex)
                                                {
                                                    Log.Warning(ex, shop);
                                                }
                                            }

                                            qImage.AppendChild(qOptionDetail);

                                            if (imageCount < 100)
                                            {
                                                // When both lists have values, an image is kept only
                                                // if one of its property values is a substring of a
                                                // value used in the options. Example: the options
                                                // used Rot and Blau, so an image for Rot is kept and
                                                // one for Grün is dropped. If either list is empty,
                                                // the image is kept.
                                                if (addetVakoWerteForPictures.Count > 0 && addetVakoWerte.Count > 0)
                                                {
                                                    if (addetVakoWerte.FirstOrDefault(wert => addetVakoWerteForPictures.FirstOrDefault(x => x.Contains(wert)) != null ).HasContent())
                                                    {
                                                        qImages.AppendChild(qImage);
                                                        imageCount++;
                                                        uploadedImages.Add(hash);
                                                    }
                                                }
                                                else
                                                {
                                                    qImages.AppendChild(qImage);
                                                    imageCount++;
                                                    uploadedImages.Add(hash);
                                                }
                                            }
                                        }
                                        catch(Exception ex)
                                        {
                                            Log.Warning(ex, shop);
                                        }
                                    }
                                }
                            }

                            // Re-adds the article images that were moved aside, behind the chosen
                            // variant's images, as far as the 100 ceiling allows.
                            if( abort && variationForDescription.HasContent() && variationForDescription.Equals(vakoa.VakoHash) )
                            {
                                foreach( var n in alteImages )
                                {
                                    if( imageCount < 100 )
                                    {
                                        qImages.AppendChild(n);
                                        imageCount++;
                                    }
                                }
                            }
                        }
                    }

                    // An article without its own images that had a variant image in the normal
                    // path gets that first image's URL as a plain imageURL. usedWawiId guarantees
                    // lastImage is set, and the URL is read here, after the upload step above has
                    // run.
                    if (artikel.ArtikelBilder.Count == 0 )
                    {
                        if( usedWawiId && lastImage.Url.HasContent() )
                        {
                            var qImageURL = BasisContainer.CreateElement("imageURL");
                            qImageURL.InnerText = lastImage.Url;
                            if( imageCount < 100 )
                            {
                                qImages.AppendChild(qImageURL);
                                imageCount++;
                            }
                        }
                    }

                    auction.AppendChild(qImages);

                    #endregion

                #region payOptions

                    // One option element per enabled payment flag, in fixed order. The payOptions
                    // element is appended even when empty.
                    var qPayOptions = BasisContainer.CreateElement("payOptions");

                    if (usewireTransfer)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "wireTransfer";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (usecashOnDelivery)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "cashOnDelivery";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (useescrow)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "escrow";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (useseeDescription)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "seeDescription";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (useclickAndBuy)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "clickAndBuy";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (usepayPal)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "payPal";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (usemoneyBookers)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "moneyBookers";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (usemoneyBookersEscrow)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "moneyBookersEscrow";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (useinvoice)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "invoice";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (useBillSAFE)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "BillSAFE";
                        qPayOptions.AppendChild(qOption);
                    }

                    if (useSofortueberweisung)
                    {
                        var qOption = BasisContainer.CreateElement("option");
                        qOption.InnerText = "Sofortueberweisung";
                        qPayOptions.AppendChild(qOption);
                    }

                    auction.AppendChild(qPayOptions);

                #endregion

                    // One shipmethod per collected entry, named by its key. pickup_nat is sent as
                    // yes; every other value is sent as a cost with two decimals in the current
                    // culture.
                    var qshippingCostGroups = BasisContainer.CreateElement("shipmethods");
                    var i2 = 0;

                    foreach( var x in lAllVersandkosten )
                    {
                        i2++;
                        var qshippingCostGroups2 = BasisContainer.CreateElement("shipmethod");
                        qshippingCostGroups2.SetAttributeNode(BasisContainer.CreateAttribute("name"));
                        qshippingCostGroups2.SetAttribute("name", x.Key);
                        var qshippingCostGroupsvalue = BasisContainer.CreateElement("value");
                        qshippingCostGroupsvalue.InnerText = x.Key == "pickup_nat" ? "yes" : x.Value.ToString("0.00");
                        qshippingCostGroups2.AppendChild(qshippingCostGroupsvalue);
                        qshippingCostGroups.AppendChild(qshippingCostGroups2);
                    }

                    // These two fallbacks run only when nothing was written above. The first uses
                    // the article group without free-shipping zeroing; the second uses the
                    // settings of the placeholder article with WawiId -1.
                    if( i2 == 0 )
                    {
                        foreach( var x in aSettings.VersandkostenGroup )
                        {
                            var qshippingCostGroups2 = BasisContainer.CreateElement("shipmethod");
                            qshippingCostGroups2.SetAttributeNode(BasisContainer.CreateAttribute("name"));
                            qshippingCostGroups2.SetAttribute("name", x.Key);
                            var qshippingCostGroupsvalue = BasisContainer.CreateElement("value");
                            qshippingCostGroupsvalue.InnerText = x.Key == "pickup_nat" ? "yes" : x.Value.ToString("0.00");
                            qshippingCostGroups2.AppendChild(qshippingCostGroupsvalue);
                            qshippingCostGroups.AppendChild(qshippingCostGroups2);
                        }
                    }

                    if( i2 == 0 )
                    {
                        foreach( var x in SettingsConnector.LoadSettings(unicorn, shop, new Artikel { WawiId = -1 }).VersandkostenGroup )
                        {
                            var qshippingCostGroups2 = BasisContainer.CreateElement("shipmethod");
                            qshippingCostGroups2.SetAttributeNode(BasisContainer.CreateAttribute("name"));
                            qshippingCostGroups2.SetAttribute("name", x.Key);
                            var qshippingCostGroupsvalue = BasisContainer.CreateElement("value");
                            qshippingCostGroupsvalue.InnerText = x.Key == "pickup_nat" ? "yes" : x.Value.ToString("0.00");
                            qshippingCostGroups2.AppendChild(qshippingCostGroupsvalue);
                            qshippingCostGroups.AppendChild(qshippingCostGroups2);
                        }
                    }

                    auction.AppendChild(qshippingCostGroups);
                    // referenceID goes last. The finished auction then joins the batch, and the
                    // counter of auctions is raised.
                    auction.AppendChild(qIntern);
                    auctions.AppendChild(auction);

                    AuctionsCount++;
                }
                catch( ItemException ex )
                {
                    // An ItemException is not reported per task; rethrowing it ends ToXml for the
                    // whole batch.
                    Log.Warning("Could not create request", shop);
                    Log.Warning(ex.Message, shop);
                    throw;
                }
                catch( Exception ex )
                {
                    // Any other failure is reported to this task alone, with the exception message
                    // as its ItemError, and the loop continues.
                    Log.Warning("Could not create request", shop);
                    Log.Warning(ex, shop);
                    art.OnError(new ItemError(ex.Message).ToList());
                }
            }

            // The auctions element is attached once, after the loop. The api element then becomes
            // part of BasisContainer, which is the returned document.
            api.AppendChild(auctions);

            BasisContainer.AppendChild(api);
            return BasisContainer;
        }

        /// <summary>
        /// Reports success for every queued task with its Item's current ShopId, then empties the
        /// queue. A failing task, including one whose Item is null, is logged at verbose level and
        /// does not stop the others.
        /// </summary>
        protected override void SetSuccess()
        {
            try
            {
                foreach( var task in artikelList )
                {
                    try
                    {
                        var artikel = task.Item;
                        task.OnSuccess(artikel.ShopId);
                    }
                    catch(Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
                artikelList.Clear();
            }
            catch(Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Reads the /response/auction entries into two maps keyed by referenceID: confirmations
        /// for successes with a numeric auctionID, errors for everything else. It then reports each
        /// queued task by its WawiId and clears the queue. A later entry with the same referenceID
        /// replaces the earlier one in its map.
        /// </summary>
        protected override void ParseResponse( XmlDocument responseFromServer )
        {
            var confirmations = new Dictionary<long, long>();
            var errors        = new Dictionary<long, string>();

            var lastError = string.Empty;

            try
            {
                var          xmlAuctions    = responseFromServer.SelectNodes("/response/auction");
                if (xmlAuctions != null)
                    foreach (XmlNode auction in xmlAuctions)
                    {
                        // An entry without a usable status or a numeric referenceID is skipped
                        // with a warning and ends up in neither map. Its task then only gets the
                        // warning further down.
                        var xmlStatus = auction.SelectSingleNode("status");
                        if( xmlStatus == null )
                        {
                            Log.Warning("Could not parse response: status was missing", shop);
                            continue;
                        }

                        var xmlReferenzID = auction.SelectSingleNode("referenceID");
                        if( xmlReferenzID == null )
                        {
                            Log.Warning("Could not parse response: referenceID was missing", shop);
                            continue;
                        }

                        if( xmlReferenzID.InnerText.IsNullOrEmpty() )
                        {
                            Log.Warning("Could not parse response: referenceID was empty", shop);
                            continue;
                        }

                        if( !long.TryParse(xmlReferenzID.InnerText, out var referencId) )
                        {
                            Log.Warning("Could not parse response: referenceID was not a long " + xmlReferenzID.InnerText, shop);
                            continue;
                        }

                        XmlNode xmlMessage = null;
                        switch( xmlStatus.InnerText )
                        {
                            // Success needs a numeric auctionID; a missing, empty or non-numeric
                            // one is recorded as an error for that reference instead. Example:
                            // referenceID 4711 with auctionID 123 stores 123, and the task later
                            // receives 123 as text.
                            case "success":
                                var xmlAuctionID = auction.SelectSingleNode("auctionID");
                                if( xmlAuctionID == null )
                                {
                                    lastError = "Could not parse success: auctionID was missing";
                                    errors[referencId] = lastError;
                                    Log.Warning(lastError, shop);
                                    continue;
                                }

                                if( xmlAuctionID.InnerText.IsNullOrEmpty() )
                                {
                                    lastError = "Could not parse response: auctionID was empty";
                                    errors[referencId] = lastError;
                                    Log.Warning(lastError, shop);
                                    continue;
                                }

                                if (!long.TryParse(xmlAuctionID.InnerText, out var auctionId))
                                {
                                    lastError = "Could not parse success: auctionID was not a long " + xmlAuctionID.InnerText;
                                    errors[referencId] = lastError;
                                    Log.Warning(lastError, shop);
                                    continue;
                                }

                                confirmations[referencId] = auctionId;
                                break;
                            // failed keeps the server's message as the error text, or a parse
                            // message if that message is missing or empty.
                            case "failed":
                                xmlMessage = auction.SelectSingleNode("message");
                                if( xmlMessage == null )
                                {
                                    lastError = "Could not parse problems: message was missing";
                                    errors[referencId] = lastError;
                                    Log.Warning(lastError, shop);
                                    continue;
                                }

                                if( xmlMessage.InnerText.IsNullOrEmpty() )
                                {
                                    lastError = "Could not parse problems: message was empty";
                                    errors[referencId] = lastError;
                                    Log.Warning(lastError, shop);
                                    continue;
                                }

                                errors[referencId] = xmlMessage.InnerText;
                                break;
                            // not approved always yields a text containing not approved, which the
                            // task loop turns into ArticleIsBlacklisted.
                            case "not approved":
                                xmlMessage = auction.SelectSingleNode("message");
                                lastError = "Product was not approved from Hood.de";
                                if( xmlMessage != null && xmlMessage.InnerText.HasContent() )
                                    lastError = lastError + ": " + xmlMessage.InnerText;
                                errors[referencId] = lastError;
                                Log.Warning(lastError, shop);
                                break;
                            // Any other status is recorded as an error naming that status.
                            default:
                                lastError = "Could not parse response: status was invalid: " + xmlStatus.InnerText;
                                errors[referencId] = lastError;
                            Log.Warning(lastError, shop);
                                break;
                        }
                    }
            }
            catch( Exception ex )
            {
                Log.Warning("Could not parse response", shop);
                Log.Warning(ex,  shop);
            }

            // Only the reference ids are logged, not the messages.
            Log.ReleaseVerbose("Confirmations: (" + string.Join(", ", confirmations.Keys) + ")");
            Log.ReleaseVerbose("Errors: (" + string.Join(", ", errors.Keys) + ")");

            // Confirmations are checked before errors, so a reference present in both counts as a
            // success.
            foreach( var task in artikelList )
            {
                var artikel = task.Item;
                if( confirmations.TryGetValue(artikel.WawiId, out var itemNumber) )
                {
                    task.OnSuccess(itemNumber.ToString());
                }
                else if( errors.TryGetValue(artikel.WawiId, out var error) )
                {
                    if( error.IsNullOrEmpty() )
                        error = "Could not insert item";

                    // manche Artikel wurden manchmal nicht genug zurueckgegben, sollte mit dem workaround gehen
                    if (error.Contains("itemnumber already exists",
                        StringComparison.OrdinalIgnoreCase))
                    {
                        // Reads the existing auction id from the message: the text after
                        // auctionid: (any case) up to the first closing parenthesis. Example:
                        // Itemnumber already exists (auctionID: 987654) gives " 987654", which
                        // long.TryParse accepts despite the leading space, so the task succeeds
                        // with 987654. Anything that does not parse, or 0, falls through to the
                        // error handling.
                        var idxOf = error.IndexOf("auctionid:", StringComparison.InvariantCultureIgnoreCase);
                        if (idxOf >= 0)
                        {
                            idxOf += "auctionid:".Length;
                            string substr = error.Substring(idxOf);
                            if (substr.HasContent())
                            {
                                var idxOf2 = substr.IndexOf(')');
                                if (idxOf2 >= 0)
                                {
                                    substr = substr.Substring(0, idxOf2);
                                    if (substr.HasContent()
                                        && long.TryParse(substr, out var auctionId) && auctionId > 0)
                                    {
                                        task.OnSuccess(auctionId.ToString());
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    // The match is case-insensitive through ToLower.
                    if (error.HasContent() && error.ToLower().Contains("not approved"))
                    {
                        task.OnError(ItemError.Artikel.Allgemeines.ArticleIsBlacklisted.ToList());
                    }
                    else
                    {
                        task.OnError(new ItemError(error).ToList());
                    }
                }
                else
                {
                    // Such a task gets no callback from here, yet the Clear below still removes it
                    // from the queue.
                    Log.Warning(string.Format("Neither confirmations nor errors contained {0}", artikel), shop);
                }
            }
            artikelList.Clear();
        }
        /// <summary>
        /// Handles a failure of the whole request: every queued task gets the same classified
        /// error, and the queue is not cleared here. Checks run in order and the first match
        /// decides. The order is: the no-auctions text, then any of the listed phrases (ordinal
        /// comparison) as ArticleNotFound, then the non-numeric auction id text, then
        /// pipe-separated lists.
        /// </summary>
        protected override void OnError( string error, string query )
        {
            // Logged against the shop property, since this method has no shop argument.
            Log.Warning("Query was: " + query, shop);

            var filterRemove = new[]
            {
                "wurde bereits gelöscht",
                "wurde nicht gefunden",
                "exestiert nicht",
                "#xf6;scht"
            };

            foreach( var task in artikelList )
            {
                if( error.Contains("No auctions found in Request") )
                {
                    task.OnError(ItemError.Sonstiges.Kommunikation.NoProductsInRequest.ToList());
                }
                else if (error.ContainsAny(filterRemove, StringComparison.Ordinal))
                {
                    task.OnError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                }
                else if (error.Contains("auctionID not numeric"))
                {
                    task.OnError(ItemError.Artikel.Allgemeines.ShopIdIsInvalid.ToList());
                }
                else if (error.Contains("|"))
                {
                    try
                    {
                        var lErrors = new List<ItemError>();

                        // A pipe-separated text becomes one ItemError per part, so A|B gives two
                        // errors. If building them throws, the whole text is used as one error.
                        foreach (var singleerror in error.Split('|'))
                        {
                            lErrors.Add(new ItemError(singleerror));
                        }
                        task.OnError(lErrors);
                    }
                    catch
                    {
                        task.OnError(new ItemError(error).ToList());
                    }
                }
                else
                {
                    // Any other text is passed through as a single ItemError.
                    task.OnError(new ItemError(error).ToList());
                }
            }
        }
    }
}
