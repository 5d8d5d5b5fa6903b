/*
 * Connects a shop to the Auvito auction service through the generated serverPortTypeClient.
 * OnCreate builds that client and the login block from the shop's access settings, and every later
 * call sends the same _login with its request. Articles are listed (add and set share one upload
 * path) and deleted by auction id, shop categories are created and read back, and orders are built
 * from the winners of each article's or variant's auction. Results go back through onSuccess and
 * onError callbacks, though several paths return or catch parse errors without calling either.
 * OnCreate must run before any other member, since _client is only assigned there and stays null
 * when no URL is configured.
 */
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Common.Upload;
using Draderel.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Draderel.Marketplace.Auvito
{
    public class AuvitoConnector : MarketplaceConnector
    {
        /// <summary>
        /// Created in OnCreate only when the access settings hold a URL; every service call goes
        /// through it.
        /// </summary>
        serverPortTypeClient _client;
        /// <summary>
        /// One login block shared by every request; OnCreate fills it once per connector.
        /// </summary>
        readonly LoginInformation _login = new LoginInformation();

        /// <summary>
        /// Registers the connector under the name "Auvito" with the features Authentification,
        /// ArtikelBild, Kategorie and Bestellung.
        /// </summary>
        public AuvitoConnector(UShop shop)
            : base(shop, "Auvito", Features.Authentification, Features.ArtikelBild, Features.Kategorie, Features.Bestellung)
        {

        }

        public override void OnCreate()
        {
            base.OnCreate();
            var access = ShopSettings.Access.To<AuvitoAccess>();
            _login.AuctionUsername = access.Username;
            // Both passwords are stored in their CalculateMd5Hash form, so the plain values from
            // the settings are not placed in the login block.
            _login.AuctionPassword = access.Password.CalculateMd5Hash();
            _login.ServiceProvider = access.Provider;
            _login.ServicePassword = access.ProviderPassword.CalculateMd5Hash();
            // No client configuration file names the endpoint: the shop's setting gives the address.
            var url = access.Url;
            if (url.HasContent())
            {
                // The security mode follows the URL scheme, compared case-insensitively: an
                // "https" or "HTTPS" address gets Transport security, anything else gets None.
                var binding = new System.ServiceModel.BasicHttpBinding(url.StartsWith("https", StringComparison.OrdinalIgnoreCase)
                    ? System.ServiceModel.BasicHttpSecurityMode.Transport : System.ServiceModel.BasicHttpSecurityMode.None);
                _client = new serverPortTypeClient(binding, new System.ServiceModel.EndpointAddress(url));
            }
            // Test is false and TestSpecified is also false; by the XmlSerializer Specified
            // convention the Test element is then left out of the login block.
            _login.Test = false;
            _login.TestSpecified = false;
        }

        /// <summary>
        /// Adding and updating share UploadArtikel; the only difference in the request is the
        /// AuctionID taken from the article's shop id.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            UploadArtikel(artikel, onSuccess, onError);
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            UploadArtikel(artikel, onSuccess, onError);
        }

        private void UploadArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            //Es muss Kateogrie angegeben werden und Bilder, da kein PflichtFelder nicht gefüllt ist, kann es auch keinen Grund geben ein Artikel nicht hochzuladen

            if (artikel.VakoArtikel.Count != 0)
                return;
            // Together with the variant check above, these guards end the upload without calling
            // onSuccess or onError: articles with variants, without categories, or whose first
            // category has no shop id are not sent.
            if (artikel.Kategorien.Count <= 0)
                return;


            // Only the first category is used; any further categories of the article are not sent.
            var category = artikel.Kategorien[0];

            if (!category.HasShopId)
                return;

            try
            {

                ResultType result;
    
                // Kept when PortalId is empty. A PortalId that TryParse rejects, such as "abc",
                // sets category1 to 0 rather than 36790, because TryParse writes 0 on failure.
                int category1 = 36790;           //36790 = UNBESTIMMT
                var portalId = artikel.PortalId;
                if (portalId.HasContent())
                    int.TryParse(portalId, out category1);

                int auction = 0;
                // AuctionID is 0 when the article has no shop id or the id doesn't parse; a stored
                // id of "4711" is sent as 4711.
                if(artikel.HasShopId)
                    int.TryParse(artikel.ShopId, out auction);

                // int.Parse on the category's shop id can throw, ending in the catch blocks below
                // with no callback. Each Specified flag set to true makes the serializer write its
                // value. A Lieferzeit of 3 gives "Lieferbar in ca 3 Tagen", while 0 or less leaves
                // ShippingDetails null. Start and buy-now price are both FinalPreis.
                var itemRequestType = new AddItemRequestType
                {
                    AuctionID = auction,
                    Category1 = category1,
                    ShopCategoryID = int.Parse(category.ShopId),
                    ShopCategoryIDSpecified = true,       //bool
                    ItemName = artikel.Name,        //string
                    ItemDescription = artikel.Beschreibung,  //string
                    StartPrice = (double)artikel.FinalPreis,   //double
                    StartPriceSpecified = true,       //bool
                    ShippingDetails = artikel.Lieferzeit > 0 ? $"Lieferbar in ca {artikel.Lieferzeit} Tagen" : null,   //string
                    ItemCount = (int)artikel.Lagerbestand, //int                      Ausschreibung: Einzelartikel 1, Mehrere Artikel: Anzahl
                    ItemCountSpecified = true,   //bool
                    BuyerPaysShipping = true,  //bool
                    BuyerPaysShippingSpecified = true, //bool
                    Currency = "EUR", //string
                    BuyNow = true,    //bool   Sofort-Kauf
                    BuyNowSpecified = true,   //bool
                    BuyNowPrice = (double)artikel.FinalPreis,  //double
                    BuyNowPriceSpecified = true,  //bool
                    ReservePriceSpecified = true, //bool
                    PrivateAuction = true,   //bool    Verstecke den Käufer
                    PrivateAuctionSpecified = true,   //bool
                    PriceOffer = false,  //bool         Käufer können Angeobte abgeben
                    PriceOfferSpecified = true, //bool
                    VatRate = (double)artikel.MwSt.Satz,   //double
                    VatRateSpecified = true,     //bool   Soll die Mehrwertsteuer angezeigt werden
                    Payment = new PaymentType
                    {
                        PayWithCreditCard = ShopSettings.PaymentCreditCard,  //bool
                        PayWithCreditCardSpecified = true,    //bool
                        PayWithCash =ShopSettings.PaymentCash,    //bool
                        PayWithCashSpecified = true, //bool
                        PayWithCOD = ShopSettings.PaymentCashOnDelivery, //bool
                        PayWithCODSpecified = true,//bool
                        PayWithMoneyXfer = ShopSettings.PaymentWireTransfer, //bool
                        PayWithMoneyXferSpecified = true,   //bool
                        AcceptEscrow = ShopSettings.PaymentEscrow, //bool
                        AcceptEscrowSpecified = true,  //bool
                        LookAtDescription = ShopSettings.PaymentSeeDescription, //bool
                        LookAtDescriptionSpecified = true,    //bool
                        PayPal = ShopSettings.PaymentPayPal,    //bool
                        PayPalSpecified = true,   //bool
                        Moneybookers = ShopSettings.PaymentMoneyBookers,//bool
                        MoneybookersSpecified = true   //bool
                    }
                };

                List<string> pictureBytes = new List<string>();
                List<string> pictureUrls = new List<string>();

                List<MediaUploadTask> uploaders = new List<MediaUploadTask>();

                //Link Uploader, if images.Count >= 7
                if (artikel.ArtikelBilder.Count >= 7)
                {
                    // With 7 or more images, URLs win: an image with a URL is linked, and one with
                    // only bytes is queued for upload instead of being embedded.
                    foreach (var image in artikel.ArtikelBilder)
                    {
                        if (image.Url.HasContent())
                            pictureUrls.Add(image.Url);
                        else if (image.Image != null && image.Image.Length > 0)
                            uploaders.Add(new ArtikelBildUploadTask(image, this.LicenceKey));
                    }
                }
                else
                {
                    // With fewer than 7 images, bytes win: an image with bytes is embedded as
                    // Base64, and its URL is used only when it has no bytes.
                    foreach (var image in artikel.ArtikelBilder)
                    {
                        if (image.Image != null && image.Image.Length > 0)
                            pictureBytes.Add(Convert.ToBase64String(image.Image));
                        else if (image.Url.HasContent())
                            pictureUrls.Add(image.Url);
                    }
                }

                if (uploaders.Count > 0)
                {
                    // The upload tasks are linked into one chain and handed to UploadManager as a
                    // single unit.
                    var uploader = LinkedUploadTask.LinkNodes(uploaders);
                    UploadManager.Run(uploader);

                    // Busy-waits on the calling thread until the chain reports Finished, with no
                    // timeout, so the upload call blocks until every image task ends.
                    while (!uploader.Finished) { }

                    // The URL list is rebuilt by reading each image's Url again after the uploads;
                    // images whose Url is still empty are left out.
                    pictureUrls.Clear();
                    foreach (var image in artikel.ArtikelBilder)
                    {
                        if (image.Url.HasContent())
                            pictureUrls.Add(image.Url);
                    }
                }

                // PicUploads and PicUrls are exclusive: if any image was encoded, only the bytes
                // are sent. For example, three images, two with bytes and one with only a URL,
                // send two uploads and no URL.
                if (pictureBytes.Count > 0)
                    itemRequestType.PicUploads = new PicUploadsType
                    {
                        PicUpload = pictureBytes.ToArray()
                    };
                else
                    itemRequestType.PicUrls = new PicUrlsType { PicUrl = pictureUrls.ToArray() };

                // The out ResultType is not read; success is judged from the response alone.
                var response = _client.addItem(out result, _login, itemRequestType);

                // Success arrives in an encoded form and is read through DecodeBool. On success
                // the new AuctionID is returned as a string, otherwise the Fault text is wrapped
                // in a single ItemError.
                if (response.Success.DecodeBool())
                    onSuccess(response.AuctionID.ToString());
                else
                    onError(new ItemError(response.Fault).ToList());
               
            }
            catch (FormatException formatException)
            {

            }
            catch (OverflowException overflowException)
            {

            }
        }

        /// <summary>
        /// ShopId is parsed as the auction id; a non-numeric or out-of-range id ends in the catch
        /// blocks with no callback. Both callbacks receive null rather than an id or error list.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                ResultType result;
                var deleteItemRequestType = new DeleteItemRequestType
                {
                    AuctionID = int.Parse(artikel.ShopId)
                };
                var response = _client.deleteItem(out result, _login, deleteItemRequestType);
                if (response.Success)
                    onSuccess(null);
                else
                    onError(null);
            }
            catch (FormatException formatException)
            {

            }
            catch (OverflowException overflowException)
            {

            }
        }

        public override void AddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            ResultType result;
            AddShopCategoryRequestType request = new AddShopCategoryRequestType
            {
                CategoryName = kategorie.Name,
            };

            // The parent is sent only when it exists and already has a shop id. If that id doesn't
            // parse, the exception is caught and CategoryParentSpecified stays false, so the
            // category is sent without a parent.
            if (kategorie.OberKategorie != null && kategorie.OberKategorie.HasShopId)
            {
                try
                {
                    request.CategoryParent = int.Parse(kategorie.OberKategorie.ShopId);
                    request.CategoryParentSpecified = true;
                }
                catch (FormatException formatException)
                {

                }
                catch (OverflowException overflowException)
                {

                }
            }
                

            var response = _client.setShopCategory(out result, _login, request);

            // Only on success is the returned InsertID stored as the category's ShopId; neither
            // onSuccess nor onError is called on either outcome.
            if (response.Success)
                kategorie.ShopId = response.InsertID.ToString();
        }

        public override void SetKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public override void GetKategorie(Action<Kategorie> onKategorie, bool reverse)
        {
            ResultType result;
            ShopCategoriesRequestType request = new ShopCategoriesRequestType();

            // Each container entry becomes a new Kategorie that carries only its ShopId, passed to
            // onKategorie one at a time.
            var response = _client.getShopCategories(out result, _login, request);
            foreach (var kat in response.ShopCategoryContainer)
            {
                onKategorie(new Kategorie { ShopId = kat.ID.ToString() });
            }
        }

        public override void DeleteKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
        }

        public override List<Bestellung> Bestellungen
        {
            get
            {
                // Built fresh on every read: each access loads all of the shop's articles from the
                // database and queries the service once per article or variant.
                var _orders = new List<Bestellung>();
                var artikels = UArtikel.GetAll(Unicorn, Shop.Id);


                foreach (var artikel in artikels)
                {
                    // The try sits inside the loop, so a bad id skips only that article.
                    // int.Parse(null) raises ArgumentNullException, hence that catch. For an
                    // article with variants, a bad variant id also skips its remaining variants,
                    // while orders already added stay in the list.
                    try
                    {
                        if (artikel.VakoArtikel.Count == 0)
                        {
                            _orders.AddRange(this.CreateBestellungen(new TransactionsRequestType { AuctionID = int.Parse(artikel.ShopId) }, artikel));
                        }
                        else
                        {
                            // Each variant has its own auction id, so each is queried separately.
                            foreach (var vako in artikel.VakoArtikel)
                            {
                                var request = new TransactionsRequestType { AuctionID = int.Parse(vako.ShopId) };
                                // The clone carries only this variant in VakoArtikel, so the
                                // orders built from it name that variant.
                                var clone = new Artikel();       // Clone -Hack*
                                clone.Init(artikel);
                                clone.VakoArtikel.Add(vako);

                                _orders.AddRange(this.CreateBestellungen(request, clone));
                            }
                        }
                    }
                    catch (ArgumentNullException argumentNullException)
                    {

                    }
                    catch (FormatException formatException)
                    {

                    }
                    catch (OverflowException overflowException)
                    {

                    }
                }
                return _orders;
            }
        }

        /// <summary>
        /// Returns one order per winner of the auction; when Winners is null the list is empty.
        /// </summary>
        private List<Bestellung> CreateBestellungen(TransactionsRequestType transactionsRequestType, Artikel artikel)
        {
            List<Bestellung> orders = new List<Bestellung>();

            ResultType result;
            var response = _client.getTransactionsOnItem(out result, _login, transactionsRequestType);
            if (response.Winners != null)
            {
                foreach (var winnerType in response.Winners)
                {
                    orders.Add(CreateBestellung(winnerType, artikel));
                }
            }

            return orders;
        }

        /// <summary>
        /// Maps one winner to an order: TransactionID becomes the order's ShopId, and the buyer's
        /// main address becomes the customer's address.
        /// </summary>
        private Bestellung CreateBestellung(WinnerType winnerType, Artikel artikel)
        {
            var buyer = winnerType.Buyer;
            var adress = buyer.Adress;
            var deliveryAdress = buyer.DeliveryAdress;

            var order = new Bestellung
            {
                Shop = Shop.Convert(),
                ShopId = winnerType.TransactionID.ToString(),
                Zahlungsart = Zahlungsart.Auvito,
                Bestelldatum = winnerType.BuyDate,
                Kunde = new Kunde
                {
                    Kundennummer = buyer.MemberID.ToString(),
                    Vorname = adress.Firstname,
                    Nachname = adress.Lastname,
                    Firma = adress.Company,
                    Email = buyer.MemberEmail,
                    Adresse = new Adresse
                    {
                        Straße = adress.Street,
                        Ort = adress.City,
                        PLZ = adress.Zip,
                        Land = Land.GetLand(adress.Country)
                    }
                }
            };

            // A separate delivery address is set only when the service returns one; otherwise
            // Lieferanschrift is left unset.
            if(deliveryAdress != null)
            {
                order.Lieferanschrift = new Anschrift
                {
                    Vorname = deliveryAdress.Firstname,
                    Nachname = deliveryAdress.Lastname,
                    Firma = deliveryAdress.Company,
                    Adresse = new Adresse
                    {
                        Straße = deliveryAdress.Street,
                        Ort = deliveryAdress.City,
                        PLZ = deliveryAdress.Zip,
                        Land = Land.GetLand(deliveryAdress.Country)
                    }
                };
            }

            // A new Artikel per order, so setting Menge here does not change the article shared by
            // the other orders from the same auction.
            var orderArtikel = new Artikel();
            orderArtikel.Init(artikel);                          // Clone-Hack
            orderArtikel.VakoArtikel.AddRange(artikel.VakoArtikel);
            // The quantity ordered comes from the winner's CountItems, for example 2 when the
            // buyer took two units.
            orderArtikel.Menge = winnerType.CountItems;         // Wieviele wurde gekauft
            order.Artikel.Add(orderArtikel);

            return order;
        }

        /// <summary>
        /// All three Assert methods return a fresh empty list, so the connector reports no base,
        /// article or category fields.
        /// </summary>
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
    }
}
