/*
 * Connects a shop to a marketplace web service in batches: it uploads and updates articles,
 * deletes them, reads sold transactions as orders and sends cancellations. AddArtikel and
 * SetArtikel first settle articles that have variant children without sending them. They then let
 * BuildItemList turn the rest into Item records through CreateItem, keeping a parallel list of
 * tasks so that the i-th item in the response is matched to the i-th task. Every request carries
 * the shared _login object, so OnCreate has to run first for the requests to carry the account's
 * username. Bestellungen pages through transactions until a page comes back empty and maps each
 * one through GetBestellung, which also links order lines to known articles and variants.
 */
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Draderel.Marketplace.SumoScout
{
    public class SumoScoutConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Proxy for the marketplace web service; every remote call in this class goes through it.
        /// </summary>
        private readonly auctionwsdlPortType client;
        /// <summary>
        /// Shared by all requests; its fields are filled in OnCreate.
        /// </summary>
        private readonly Login _login = new Login();

        /// <summary>
        /// Registers the connector with the base class under its name, together with the two
        /// features it offers.
        /// </summary>
        public SumoScoutConnector(UShop shop)
           : base(shop, "SumoScout", Features.ExportArtikel, Features.ImportStorno)
            {
                // Only Zahlungsart.SumoScout is supported, which is also the value imported orders
                // receive.
                SupportedZahlungsarten.Clear();
                SupportedZahlungsarten.Add(Zahlungsart.SumoScout);
            }

        public override void OnCreate()
        {
            base.OnCreate();

            // The user and password come from the shop's access settings.
            SumoScoutAccess sumoScoutAccess = ShopSettings.Access.To<SumoScoutAccess>();
            var loginPW = new LoginPW
            {
                username = sumoScoutAccess.User,
                password = sumoScoutAccess.Password,
            };

            // Only the username is copied into the shared login; its token field gets this fixed
            // literal.
            String msg = "getToken";
            this._login.username = loginPW.username;
            this._login.token = msg;
        }

        public override void AddArtikel(List<ResultTask<Artikel>> artikelList)
        {

            // Iterates over a copy because tasks are removed from artikelList inside the loop, and
            // removing from a List<T> while enumerating it throws InvalidOperationException.
            foreach (ResultTask<Artikel> task in artikelList.ToArray())
            {
                // These tasks succeed with a null marketplace id and take no part in the upload
                // below.
                if (task.Item.VakoArtikel.Count > 0)
                {
                    task.OnSuccess(null);
                    // Erfolg und entfernen, da verlinkt in markeplace item mit preis 0.00 anlegt  
                    artikelList.Remove(task);
                }
            }

            List<Item> items = new List<Item>();
            List<ResultTask<Artikel>> uploadable = new List<ResultTask<Artikel>>();

            // Articles that CreateItem rejects are left out of both lists. For example, with three
            // tasks where the second has a non-numeric PortalId, items holds two entries and
            // uploadable holds tasks one and three, so the indexes still line up.
            this.BuildItemList(artikelList, items, uploadable);

            // When nothing is left to send, no request is made and the remaining tasks get no
            // callback.
            if (items.Count > 0)
            {
                var request = new addItemsRequest
                {
                    version = "3.0",
                    login = this._login,
                    message = "addItems",
                    itemList = items.ToArray()
                };

                // The response items are read by position, so each one is matched to the task at
                // the same index in uploadable.
                addItemsResponse response = this.client.addItems(request);

                for (int i = 0; i < items.Count; i++)
                {
                    ResultTask<Artikel> task = uploadable[i];

                    Item item = response.itemList[i];
                    // A positive itemnum counts as success and becomes the article's marketplace
                    // id as a string. Otherwise the item's error_status is passed to the task as
                    // its error.
                    if (item.itemnum > 0)
                    {
                        task.OnSuccess(item.itemnum.ToString());
                    }
                    else
                    {
                        task.OnError(new ItemError(item.error_status, "Ask sumoscout").ToList());
                        Log.Warning("Could not add Artikel (" + item.error_status + ")");
                    }
                }
            }
        }

        /// <summary>
        /// Works like AddArtikel but calls updateItems. The items carry the itemnum parsed from
        /// each article's ShopId, which identifies the existing marketplace entry.
        /// </summary>
        public override void SetArtikel(List<ResultTask<Artikel>> artikelList)
        {
         
            foreach (ResultTask<Artikel> task in artikelList.ToArray())
            {
                if (task.Item.VakoArtikel.Count > 0)
                {
                    task.OnSuccess(null);
                    // Erfolg und entfernen, da verlinkt in markeplace item mit preis 0.00 anlegt  
                    artikelList.Remove(task);
                }
            }

            List<Item> items = new List<Item>();
            List<ResultTask<Artikel>> uploadable = new List<ResultTask<Artikel>>();

            this.BuildItemList(artikelList, items, uploadable);

            if (items.Count > 0)
            {
                var request = new updateItemsRequest
                {
                    version = "3.0",
                    login = this._login,
                    message = "updateItems",
                    itemList = items.ToArray()
                };

                updateItemsResponse response = this.client.updateItems(request);

                for (int i = 0; i < items.Count; i++)
                {
                    ResultTask<Artikel> task = uploadable[i];

                    Item item = response.itemList[i];
                    if (item.itemnum > 0)
                    {
                        task.OnSuccess(item.itemnum.ToString());
                    }
                    else
                    {
                        task.OnError(new ItemError(item.error_status, "Ask sumoscout").ToList());
                        Log.Warning("Could not update Artikel (" + item.error_status + ")");
                    }
                }
            }
        }

        /// <summary>
        /// Fills items and uploadable in step, adding a task only when CreateItem returns an Item
        /// for it. Callers depend on the two lists having equal length and matching order.
        /// </summary>
        private void BuildItemList(List<ResultTask<Artikel>> artikelList, List<Item> items,
            List<ResultTask<Artikel>> uploadable)
        {
            foreach (var task in artikelList)
            {
                Item item = this.CreateItem(task.Item);
                if (item != null)
                {
                    items.Add(item);
                    uploadable.Add(task);
                }
            }
        }

        /// <summary>
        /// Returns null when PortalId is not an integer, because that number is sent as the first
        /// category id. Otherwise it maps price, EAN, stock, texts, tax rate and weight onto a new
        /// Item.
        /// </summary>
        private Item CreateItem(Artikel artikel)
        {
            Item result = null;
            int category1;

            if (int.TryParse(artikel.PortalId, out category1))
            {
                int itemNum = 0;
                // A missing or non-numeric ShopId leaves itemNum at 0. With ShopId "1234" the item
                // carries itemnum 1234 marked as specified; with an empty ShopId the number is
                // marked unspecified and left out.
                if (TextUtils.HasContent(artikel.ShopId))
                {
                    int.TryParse(artikel.ShopId, out itemNum);
                }

                // Stock is floored to a whole number, so a Lagerbestand of 4.7 is sent as 4.
                result = new Item
                {
                    itemnum = itemNum,
                    itemnumSpecified = itemNum > 0,

                    item_price = (float)artikel.Preis,
                    item_priceSpecified = true,
                    item_ean = artikel.Ean,
                    item_quantity = (int)Math.Floor(artikel.Lagerbestand),
                    item_quantitySpecified = true,

                    item_title = artikel.Name,
                    item_description = artikel.Beschreibung,

                    category_1 = new ItemCategory { id = category1, idSpecified = true },

                    item_tax = (float)artikel.MwSt.Satz,
                    item_taxSpecified = true,
                    item_weight = artikel.ArtikelGewicht,
                };

                // Only images that JtlConnector.HasImage accepts are sent. If it accepts none,
                // images becomes an empty array rather than staying null.
                if (artikel.ArtikelBilder.Count > 0)
                {
                    List<Image> images = new List<Image>();
                    foreach (var image in artikel.ArtikelBilder)
                    {
                        if (JtlConnector.HasImage(Wawi, Shop, artikel, image))
                        {
                            images.Add(new Image
                            {
                                imageURL = image.Url
                            });
                        }
                    }
                    result.images = images.ToArray();
                }

                // Each article attribute is sent as a name/value pair built from its title and
                // value.
                if (artikel.ArtikelAttribute.Count > 0)
                {
                    List<Attribute> attributes = new List<Attribute>();
                    foreach (var attribute in artikel.ArtikelAttribute)
                    {
                        attributes.Add(new Attribute
                        {
                            name = attribute.Titel,
                            value = attribute.Wert,
                        });
                    }
                    result.attributes = attributes.ToArray();
                }
                VakoArtikel vakoArtikel;
                // When the article is itself a variant, its properties are sent as variants. The
                // variant's ShopId becomes the variant group, and source gets a fixed string.
                if ((vakoArtikel = artikel as VakoArtikel) != null)
                {
                    List<Variant> variants = new List<Variant>();
                    foreach (var attribute in vakoArtikel.Eigenschaften)
                    {
                        variants.Add(new Variant
                        {
                            name = attribute.Name,
                            value = attribute.Wert.Wert,
                        });
                    }
                    
                    result.source = "Telmevik";
                    result.variant_group = vakoArtikel.ShopId;
                    result.variants = variants.ToArray();
                }

            }

            return result;
        }

        /// <summary>
        /// int.Parse throws when ShopId is null, not numeric or outside the int range. Each of
        /// these three cases is reported through onError(null), while any other exception,
        /// including one from the service call, propagates to the caller.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                String version = "3.0";
                String returncode;
                String message = "deleteItem";
                var item = new Item
                {
                    itemnum = int.Parse(artikel.ShopId),
                    itemnumSpecified = true,
                };
                // version and message are passed by reference and returncode comes back as an out
                // value; none of them is read afterwards.
                this.client.deleteItem(ref version, out returncode, ref message, this._login, ref item);
                // Success is reported as soon as deleteItem returns without throwing.
                onSuccess(null);
            }
            catch (ArgumentNullException)
            {
                onError(null);
            }
            catch (FormatException)
            {
                onError(null);
            }
            catch (OverflowException)
            {
                onError(null);
            }
        }

        /// <summary>
        /// Each read of this property makes remote calls and builds a new list. Orders are fetched
        /// 20 per page, from midnight BestellungZeitraum days before today up to now; a value of 7
        /// starts the range at midnight seven days before today.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                var result = new List<Bestellung>();
                int bestellungZeitraum = (int)this.ShopSettings.BestellungZeitraum;

                // The loop has no upper bound on pages and ends only when a page is null or empty.
                for (int page = 1; true; page++)
                {
                    var request = new getTransactionsRequest
                    {
                        version = "3.0",
                        message = "getTransactions",
                        login = this._login,

                        target = "sold",
                        num = 20,
                        page = page,
                        fromDate = string.Format("{0:yyyy-MM-dd HH:mm:ss}",
                            DateTime.Today.AddDays(-(double)bestellungZeitraum)),
                        toDate = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now),
                    };

                    getTransactionsResponse response = this.client.getTransactions(request);

                    if (response.transactions == null || response.transactions.Length == 0)
                    {
                        break;
                    }

                    foreach (var transaction in response.transactions)
                    {
                        result.Add(this.GetBestellung(transaction));
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Maps the buyer and billing address to Kunde and the delivery address to Lieferanschrift.
        /// The status comes from shipped, then paid: a transaction with both shipped and paid above
        /// zero becomes Versendet, one with only paid becomes Bezahlt, and one with neither becomes
        /// Neu.
        /// </summary>
        private Bestellung GetBestellung(Transaction transaction)
        {
            var result = new Bestellung
            {
                Kunde = new Kunde
                {
                    Kundennummer = transaction.buyer.id.ToString(),
                    Email = TextUtils.FixEncoding(transaction.buyer.mail),
                    Anrede = TextUtils.FixEncoding(transaction.billing_address.title),
                    Firma = TextUtils.FixEncoding(transaction.billing_address.company),
                    Vorname = TextUtils.FixEncoding(transaction.billing_address.first_name),
                    Nachname = TextUtils.FixEncoding(transaction.billing_address.last_name),
                    Adresse = new Adresse
                    {
                        Straße = TextUtils.FixEncoding(transaction.billing_address.street),
                        Hausnummer = TextUtils.FixEncoding(transaction.billing_address.number),
                        PLZ = TextUtils.FixEncoding(transaction.billing_address.zip),
                        Ort = TextUtils.FixEncoding(transaction.billing_address.city),
                        Land = Land.GetLand(TextUtils.FixEncoding(transaction.billing_address.country))
                    }
                },
                Lieferanschrift = new Anschrift
                {
                    Anrede = TextUtils.FixEncoding(transaction.delivery_address.title),
                    Firma = TextUtils.FixEncoding(transaction.delivery_address.company),
                    Vorname = TextUtils.FixEncoding(transaction.delivery_address.first_name),
                    Nachname = TextUtils.FixEncoding(transaction.delivery_address.last_name),
                    Adresse = new Adresse
                    {
                        Straße = TextUtils.FixEncoding(transaction.delivery_address.street),
                        Hausnummer = TextUtils.FixEncoding(transaction.delivery_address.number),
                        PLZ = TextUtils.FixEncoding(transaction.delivery_address.zip),
                        Ort = TextUtils.FixEncoding(transaction.delivery_address.city),
                        Land = Land.GetLand(transaction.delivery_address.country)
                    },
                },
                Shop = this.Shop.Convert(),
                ShopId = TextUtils.FixEncoding(transaction.transactions_id.ToString()),
                BestellStatus = transaction.shipped > 0 ? Status.Versendet : transaction.paid > 0 ? Status.Bezahlt : Status.Neu,
                Bestelldatum = DateTime.Parse(transaction.checkout_time),
                Gesamtkosten = (decimal)transaction.totals.price,
                Zahlungsart = Zahlungsart.SumoScout,
            };

            // Each line item becomes an Artikel, plus a VakoArtikel that wraps it under the same
            // ShopId so it can be matched as a variant.
            foreach (var item in transaction.items)
            {
                var artikel = new Artikel
                {
                    ShopId = TextUtils.FixEncoding(item.itemnum.ToString()),

                    Name = TextUtils.FixEncoding(item.title),
                    MwSt = Steuer.GetSteuer((decimal)item.taxrate),
                    Menge = (decimal)item.quantity,
                    Preis = (decimal)item.price,
                };

                VakoArtikel vakoArtikel = new VakoArtikel(artikel, ShopSettings.InheritAttributeToParent)
                {
                    ShopId = artikel.ShopId
                };

                // variant_attributes holds entries separated by ";;", each written as name:value.
                // "Color:Red;;Size:XL" gives two properties; an entry without a colon, or one such
                // as "a:b:c" whose value contains a colon, does not split into exactly two parts
                // and is dropped.
                if (TextUtils.HasContent(item.variant_attributes))
                {
                    foreach (String s in item.variant_attributes.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] UVarianten = s.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                        if (UVarianten.Length == 2)
                        {
                            WertEigenschaft v = new WertEigenschaft(UVarianten[0], UVarianten[1]);
                            vakoArtikel.Eigenschaften.Add(v);
                        }
                    }
                }

                // When UVariant.UpdateFromShopIdAndParent returns true, the variant is attached to
                // the article. Otherwise the article is matched by its ShopId alone through
                // UArtikel.
                if (UVariant.UpdateFromShopIdAndParent(Unicorn, Shop, vakoArtikel))
                {
                    artikel.VakoArtikel.Add(vakoArtikel);
                }
                else
                {
                    UArtikel.UpdateFromShopId(Unicorn, Shop, artikel);
                }

                result.Artikel.Add(artikel);
            }

            return result;
        }

        /// <summary>
        /// Only runs when the order's ShopId parses as an int; otherwise neither callback is
        /// called. The cancellation sends an empty itemnums array.
        /// </summary>
        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            int transactionId;

            if (int.TryParse(info.Bestellung.ShopId, out transactionId))
            {
                var request = new cancelTransactionRequest
                {
                    login = this._login,
                    message = "cancelTransaction",
                    version = "3.0",

                    transactionId = transactionId,
                    itemnums = new CancelTransactionItemnum[0]
                };

                cancelTransactionResponse response = this.client.cancelTransaction(request);
                // Success is reported once cancelTransaction returns, whatever the response holds.
                onSuccess(null);
            }
        }

        /// <summary>
        /// This and the two Assert overrides below each return a new empty list.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>
            {
            };
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>
            {
            };
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>
            {
            };
        }
    }
}
