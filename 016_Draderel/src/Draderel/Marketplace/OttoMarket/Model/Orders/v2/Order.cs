using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using System.IO;
using Draderel.Common.Logging;
using Draderel.Common.Enums;
using System.Runtime.CompilerServices;
using Draderel.Common.Interface;
using Draderel.Common.Settings;

namespace Draderel.Marketplace.OttoMarket.Model.Orders.v2
{ 
    /// <summary>
    /// 
    /// </summary>
    public partial class PartnerOrder : IEquatable<PartnerOrder>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PartnerOrder" /> class.
        /// </summary>
        public PartnerOrder(string salesOrderId = default, string orderNumber = default, DateTime? orderDate = default, DateTime? lastModifiedDate = default, List<PositionItem> positionItems = default, OrderLifecycleInformation orderLifecycleInformation = default, List<InitialServiceFee> initialServiceFees = default, Address deliveryAddress = default, Address invoiceAddress = default, List<Link> links = default)
        {
            // to ensure "salesOrderId" is required (not null)
            if (salesOrderId == null)
            {
                // Each required argument throws InvalidDataException, not ArgumentNullException.
                // Callers in this file catch Exception broadly, so either type would be caught
                // there.
                throw new InvalidDataException("salesOrderId is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                this.SalesOrderId = salesOrderId;
            }
            // to ensure "orderNumber" is required (not null)
            if (orderNumber == null)
            {
                throw new InvalidDataException("orderNumber is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                this.OrderNumber = orderNumber;
            }
            // to ensure "orderDate" is required (not null)
            if (orderDate == null)
            {
                throw new InvalidDataException("orderDate is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                this.OrderDate = orderDate;
            }

            // LastModifiedDate, InitialServiceFees and Links are optional and may be stored as
            // null. All other fields are validated as non-null, so code reading them can rely on
            // that for instances created through this constructor.
            this.LastModifiedDate = lastModifiedDate;

            // to ensure "positionItems" is required (not null)
            if (positionItems == null)
            {
                throw new InvalidDataException("positionItems is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                // Only null is rejected here. An empty position list is accepted, but GetStatus
                // and GetWaehrung later throw for it.
                this.PositionItems = positionItems;
            }
            // to ensure "orderLifecycleInformation" is required (not null)
            if (orderLifecycleInformation == null)
            {
                throw new InvalidDataException("orderLifecycleInformation is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                this.OrderLifecycleInformation = orderLifecycleInformation;
            }

            this.InitialServiceFees = initialServiceFees;
            // to ensure "deliveryAddress" is required (not null)
            if (deliveryAddress == null)
            {
                throw new InvalidDataException("deliveryAddress is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                this.DeliveryAddress = deliveryAddress;
            }
            // to ensure "invoiceAddress" is required (not null)
            if (invoiceAddress == null)
            {
                throw new InvalidDataException("invoiceAddress is a required property for PartnerOrder and cannot be null");
            }
            else
            {
                this.InvoiceAddress = invoiceAddress;
            }

            this.Links = links;
        }

        /// <summary>
        /// Gets or Sets SalesOrderId
        /// </summary>
        [JsonProperty(PropertyName = "salesOrderId")]
        public string SalesOrderId { get; }

        /// <summary>
        /// Gets or Sets OrderNumber
        /// </summary>
        [JsonProperty(PropertyName = "orderNumber")]
        public string OrderNumber { get; }

        /// <summary>
        /// Gets or Sets OrderDate
        /// </summary>
        [JsonProperty(PropertyName = "orderDate")]
        public DateTime? OrderDate { get; }

        /// <summary>
        /// Gets or Sets LastModifiedDate
        /// </summary>
        [JsonProperty(PropertyName = "lastModifiedDate")]
        public DateTime? LastModifiedDate { get; }

        [JsonProperty(PropertyName = "positionItems")]
        public List<PositionItem> PositionItems { get; }

        /// <summary>
        /// Gets or Sets OrderLifecycleInformation
        /// </summary>
        [JsonProperty(PropertyName = "orderLifecycleInformation")]
        public OrderLifecycleInformation OrderLifecycleInformation { get; }

        /// <summary>
        /// Gets or Sets InitialServiceFees
        /// </summary>
        [JsonProperty(PropertyName = "initialServiceFees")]
        public List<InitialServiceFee> InitialServiceFees { get; }

        /// <summary>
        /// Gets or Sets DeliveryAddress
        /// </summary>
        [JsonProperty(PropertyName = "deliveryAddress")]
        public Address DeliveryAddress { get; }

        /// <summary>
        /// Gets or Sets InvoiceAddress
        /// </summary>
        [JsonProperty(PropertyName = "invoiceAddress")]
        public Address InvoiceAddress { get; }

        /// <summary>
        /// Gets or Sets Links
        /// </summary>
        [JsonProperty(PropertyName = "links")]
        public List<Link> Links { get; }

        /// <summary>
        /// Create an instance of PartnerOrder from a JTL-Wawi (CSV file) Bestellung.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="bestellung"></param>
        public static PartnerOrder FromBestellung(UShop shop, Bestellung bestellung, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Input checks
            if (shop == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(PartnerOrder.FromBestellung)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.FromBestellung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location);

                throw new InvalidDataException(message);
            }
            if (bestellung == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"bestellung is a required parameter for {nameof(PartnerOrder.FromBestellung)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.FromBestellung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location, shop);

                throw new InvalidDataException(message);
            }

            // Actual function

            try
            {
                // Stays null unless at least one article exists. The constructor rejects a null
                // list, so an order without articles never gets built.
                List<PositionItem> positionItems = null;

                Address deliveryAdress = Address.FromAnschrift(shop, bestellung.Lieferanschrift);
                Address invoiceAdress = Address.FromAnschrift(shop, bestellung.Rechnungsanschrift);

                // Load artikeln, if the list is valid.
                if (bestellung.Artikel != null && bestellung.Artikel.Count > 0)
                {
                    positionItems = new List<PositionItem>();

                    foreach (var artikel in bestellung.Artikel)
                    {
                        var positionItem = PositionItem.FromInterfaceObject(shop, artikel);
                        // Articles that PositionItem.FromInterfaceObject cannot map come back as
                        // null and are dropped. The list can therefore be shorter than
                        // bestellung.Artikel, or even empty, while still passing the constructor's
                        // null check.
                        if (positionItem != null)
                        {
                            positionItems.Add(positionItem);
                        }
                    }
                }
                else
                {
                    string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                    string message = $"{nameof(bestellung)}.{nameof(bestellung.Artikel)} is required for creating the positionItem list, but it is null or empty";
                    Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.FromBestellung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location, shop);
                }

                List<InitialServiceFee> initialServiceFees = new List<InitialServiceFee>();  // There is no use for this at the moment in this class.

                List<Link> links = new List<Link>();

                // createdAt and orderDate both come from Bestelldatum, so the lifecycle start and
                // the order date stay identical for orders built here.
                OrderLifecycleInformation orderLifecycleInformation = new OrderLifecycleInformation(bestellung.Bestelldatum); // Always set the createdAt value from Bestellung.BestellDatum.
                // With no usable articles, positionItems is still null here, so the constructor
                // throws. The catch below then logs it and returns null instead of a half-filled
                // order.
                var result = new PartnerOrder(
                                salesOrderId: bestellung.ShopId,
                                orderNumber: bestellung.WawiAuftragsNummer,
                                orderDate: bestellung.Bestelldatum,
                                lastModifiedDate: DateTime.Now,
                                positionItems: positionItems,
                                orderLifecycleInformation: orderLifecycleInformation,
                                initialServiceFees: initialServiceFees,
                                deliveryAddress: deliveryAdress,
                                invoiceAddress: invoiceAdress,
                                links: links
                            );

                return result;
            }
            catch (Exception ex)
            {
                // Any failure while mapping addresses, articles or the constructor checks is
                // logged with the caller location and turned into a null return. Callers must
                // check for null rather than catch exceptions.
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.FromBestellung)) + "():\r\n" + (ex.Message.WithFallback("[no exception message]")) + "\r\n\r\ncaller:\r\n" + location, shop);
                return null;
            }
        }

        /// <summary>
        /// Calculates a status from a list of positionItems.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="positionItems"></param>
        /// <returns></returns>
        public static Status GetStatus(UShop shop, List<PositionItem> positionItems, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            #region Validation
            if (shop == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(shop)} is a required parameter for {nameof(PartnerOrder.GetStatus)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.GetStatus)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location);

                throw new InvalidDataException(message);
            }
            // An empty list is rejected as well as null, because an order status cannot be derived
            // from zero positions.
            if (positionItems == null || positionItems.Count == 0)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(positionItems)} is a required parameter for {nameof(PartnerOrder.GetStatus)}() and cannot be null or empty";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.GetStatus)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location);

                throw new InvalidDataException(message);
            }
            #endregion
            // NOT_SET is the starting value. A position only replaces it when its status compares
            // lower in the enum order, so NOT_SET is returned if no position is lower.
            Status foundValue = Status.NOT_SET;
            try
            {
                foreach (var partnerOrderPosition in positionItems)
                {
                    var valueFromCsv = partnerOrderPosition.MapFulFillmentStatus(shop); // Get the CSV value -> WAWI Status.

                    // This check runs before the minimum comparison. A single cancelled position
                    // makes the whole order CANCELLED, even if CANCELLED would not be the lowest
                    // enum value. For example, positions mapping to a low status, then CANCELLED,
                    // then another return CANCELLED at the second position.
                    if (valueFromCsv == Status.CANCELLED) // Invalid order, invoice does NOT exist.
                    {
                        return Status.CANCELLED; // Stop checking positions. Return CANCELLED immediately, because it takes priority over everything else.
                    }

                    // The order status is the lowest status among the positions. For positions
                    // whose statuses sit at enum ranks 3, 1 and 2, the result is the rank 1
                    // status, so the least advanced position decides.
                    if (valueFromCsv < foundValue) // If valueFromCsv is equal or higher, it will never do something. Actually, no real need to check against NOT_SET or NULL.
                    {
                        foundValue = valueFromCsv; // This represents the "lowest" Status value
                    }
                }
            }
            catch (Exception ex)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.GetStatus)) + "():\r\n" + (ex.Message.WithFallback("[no exception message]")) + "\r\n\r\ncaller:\r\n" + location, shop);
                return Status.ERROR; // Stop checking positions and return ERROR immediately, because exception normally indicate a bigger problem.
            }

            return foundValue; // Return the found value.
        }

        /// <summary>
        /// Calulcates a status from the value of PositionItems.
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public Status GetStatus(UShop shop, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Delegates to the static overload with this order's positions. An order whose
            // PositionItems is empty therefore throws here.
            return GetStatus(shop, PositionItems);
        }

        /// <summary>
        /// Checks if the positionItems contain different currencies. If so, a conflict exception is thrown. If everything is ok, the currency is returned.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="positionItems"></param>
        /// <returns></returns>
        public static Waehrung GetWaehrung(UShop shop, List<PositionItem> positionItems, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            #region Validation
            if (shop == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(shop)} is a required parameter for {nameof(PartnerOrder.GetWaehrung)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.GetWaehrung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location);

                throw new InvalidDataException(message);
            }
            // An empty list is rejected, so at least one position always supplies the currency on
            // the normal path.
            if (positionItems == null || positionItems.Count == 0)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(positionItems)} is a required parameter for {nameof(PartnerOrder.GetWaehrung)}() and cannot be null or empty";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.GetWaehrung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location);

                throw new InvalidDataException(message);
            }
            #endregion

            // EUR is only the initial value. The first position always overwrites it, so EUR is
            // returned directly only through the catch below.
            Waehrung foundValue = Waehrung.EUR; // It seems, that Otto Market does not supply the Currency. All data have been sent in with 3x currency. For better compatibility use EURO.
            // Despite its name, this flag is false until the first position has been read and true
            // afterwards.
            bool isFirstCheck = false;
            try
            {
                foreach (var partnerOrderPosition in positionItems)
                {
                    var valueFromPartnerOrderPosition = partnerOrderPosition.GetWaehrung(shop);

                    if (!isFirstCheck)
                    {
                        foundValue = valueFromPartnerOrderPosition;
                        isFirstCheck = true; // To trigger only once, and allow the program to continue.
                    }
                    else if (valueFromPartnerOrderPosition != foundValue)
                    {
                        throw new InvalidDataException($"Found at least 2 or more different currencies ({foundValue}, {valueFromPartnerOrderPosition}, ...). That is NOT ALLOWED, because JTL-Wawi only supports 1 currency per order.");
                    }
                }
            }
            catch (Exception ex)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.GetWaehrung)) + "():\r\n" + (ex.Message.WithFallback("[no exception message]")) + "\r\n\r\ncaller:\r\n" + location, shop);
                return Waehrung.EUR;
            }

            return foundValue;
        }

        /// <summary>
        /// Checks if the positionItems contain different currencies. If so, a conflict exception is thrown. If everything is ok, the currency is returned.
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public Waehrung GetWaehrung(UShop shop, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same rules as the static overload, applied to this order's PositionItems.
            return GetWaehrung(shop, PositionItems);
        }

        /// <summary>
        /// Creates a JTL-Wawi Bestellung from a PartnerOrder object. For better handling in the calling function (and more reuseability) the ShopSettings are needed.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="partnerorder"></param>
        /// <returns></returns>
        public static Bestellung ToBestellung(UShop shop, PartnerOrder partnerorder, ShopSettings shopSettings, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            #region Validation
            if (shop == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(shop)} is a required parameter for {nameof(PartnerOrder.ToBestellung)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.ToBestellung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location);

                throw new InvalidDataException(message);
            }
            if (partnerorder == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(partnerorder)} is a required parameter for {nameof(PartnerOrder.ToBestellung)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.ToBestellung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location, shop);

                throw new InvalidDataException(message);
            }
            if (shopSettings == null)
            {
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"{nameof(shopSettings)} is a required parameter for {nameof(PartnerOrder.ToBestellung)}() and cannot be null";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.ToBestellung)) + "():\r\n" + message + "\r\n\r\ncaller:\r\n" + location, shop);

                throw new InvalidDataException(message);
            }
            #endregion
            try
            {
                var bestellung = new Bestellung
                {
                    Shop = shop.Convert(),
                    ShopId = partnerorder.SalesOrderId,
                    Bestellnummer = partnerorder.OrderNumber,
                    BestellStatus = partnerorder.GetStatus(shop),
                    Zahlungsart = Zahlungsart.Bestellungsblockiert,
                    Bestelldatum = partnerorder.OrderDate ?? DateTime.Now, // Fallback in case of null.
                    IsExterneRechnung = false
                };

                // Bezahlt is only ever set to true. When the setting is off, it keeps whatever
                // default Bestellung gives it.
                if (shopSettings.ZahlungUebernehmen)
                {
                    bestellung.Bezahlt = true; // A dropshipping order is already paid by the endcustomer
                }

                // A currency conflict between positions does not stop the conversion, because
                // GetWaehrung logs it and returns EUR.
                bestellung.Waehrung = partnerorder.GetWaehrung(shop);

                // There is NO CustomerObject in the CSV, and the separater Anschrift objects do no show email AND the email MUST be unique, so this is a workaround.
                string emailPseudo = "nomail_" + partnerorder.SalesOrderId + "@ottomarket.nomail.com";

                // For compatibility this creates a fake customer object. It is not used in any sort of way.
                bestellung.Rechnungsanschrift = partnerorder.InvoiceAddress.ToAnschrift(shop);
                // Both addresses must be converted before the e-mail lines below, which write into
                // the returned Anschrift objects.
                bestellung.Lieferanschrift = partnerorder.DeliveryAddress.ToAnschrift(shop);

                // Invoice address, delivery address and Kunde all carry the same placeholder
                // e-mail, so they refer to one customer identity.
                bestellung.Rechnungsanschrift.Email = emailPseudo;
                bestellung.Lieferanschrift.Email = emailPseudo;

                // Kunde is copied from the invoice address after the e-mail was set, so the
                // customer mirrors the billing party, not the recipient.
                bestellung.Kunde = new Kunde
                {
                    Vorname = bestellung.Rechnungsanschrift.Vorname,
                    Nachname = bestellung.Rechnungsanschrift.Nachname,
                    Email = emailPseudo,
                    Anrede = bestellung.Rechnungsanschrift.Anrede,
                    Titel = bestellung.Rechnungsanschrift.Titel,
                    Telefon = bestellung.Rechnungsanschrift.Telefon,
                    Adresse = bestellung.Rechnungsanschrift.Adresse,
                };

                // The total is the sum of the article GesamtPreis values plus Versandkosten. For
                // articles at 10.00 and 5.50 with 4.90 shipping, Gesamtkosten is 20.40.
                decimal gesamtKosten = decimal.Zero;

                // Calculate the sum of the article prices to get gesamtKosten:

                foreach (var artikel in bestellung.Artikel)
                {
                    gesamtKosten += artikel.GesamtPreis; // Calculate the total price for the article.
                }

                // Shipping is added once per order, after the article loop, not once per article.
                gesamtKosten += bestellung.Versandkosten; // Add the shipping costs.

                bestellung.Gesamtkosten = gesamtKosten; // Set the total costs.

                return bestellung;
            }
            catch (Exception ex)
            {
                // Any failure during conversion is logged with the caller location and returned as
                // null. The three validation checks above still throw.
                string location = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Orders.v2." + (nameof(PartnerOrder)) + '.' + (nameof(PartnerOrder.ToBestellung)) + "():\r\n" + (ex.Message.WithFallback("[no exception message]")) + "\r\n\r\ncaller:\r\n" + location, shop);
                return null;
            }
        }

        /// <summary>
        /// Creates a JTL-Wawi Bestellung from the current PartnerOrder object.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="shopSettings"></param>
        /// <returns></returns>
        public Bestellung ToBestellung(UShop shop, ShopSettings shopSettings)
        {
            // The caller location is not passed on, so logs from the static method point to this
            // wrapper.
            return PartnerOrder.ToBestellung(shop, this, shopSettings);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PartnerOrder {\n");
            sb.Append("  SalesOrderId: ").Append(SalesOrderId).Append("\n");
            sb.Append("  OrderNumber: ").Append(OrderNumber).Append("\n");
            sb.Append("  OrderDate: ").Append(OrderDate).Append("\n");
            sb.Append("  LastModifiedDate: ").Append(LastModifiedDate).Append("\n");
            // Lists and nested objects are appended through their own ToString. For List<T> that
            // is the type name, not the element contents.
            sb.Append("  PositionItems: ").Append(PositionItems).Append("\n");
            sb.Append("  OrderLifecycleInformation: ").Append(OrderLifecycleInformation).Append("\n");
            sb.Append("  InitialServiceFees: ").Append(InitialServiceFees).Append("\n");
            sb.Append("  DeliveryAddress: ").Append(DeliveryAddress).Append("\n");
            sb.Append("  InvoiceAddress: ").Append(InvoiceAddress).Append("\n");
            sb.Append("  Links: ").Append(Links).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns></returns>
        public virtual string ToJson()
        {
            // Indented output serializes the public properties under their JsonProperty names,
            // such as salesOrderId and positionItems.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a PartnerOrder becomes null through the as cast and compares
            // unequal.
            return this.Equals(input as PartnerOrder);
        }

        /// <summary>
        /// Returns true if PartnerOrder instances are equal
        /// </summary>
        /// <param name="input">Instance of PartnerOrder to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PartnerOrder input)
        {
            if (input == null)
            {
                return false;
            }
            // Two properties match when both are the same reference, including both null, or when
            // Equals reports them equal. The lists are compared element by element and in order,
            // so the same positions in a different order are not equal.
            return
                (
                    this.SalesOrderId == input.SalesOrderId ||
                    (this.SalesOrderId != null &&
                    this.SalesOrderId.Equals(input.SalesOrderId))
                ) &&
                (
                    this.OrderNumber == input.OrderNumber ||
                    (this.OrderNumber != null &&
                    this.OrderNumber.Equals(input.OrderNumber))
                ) &&
                (
                    this.OrderDate == input.OrderDate ||
                    (this.OrderDate != null &&
                    this.OrderDate.Equals(input.OrderDate))
                ) &&
                (
                    this.LastModifiedDate == input.LastModifiedDate ||
                    (this.LastModifiedDate != null &&
                    this.LastModifiedDate.Equals(input.LastModifiedDate))
                ) &&
                (
                    this.PositionItems == input.PositionItems ||
                    this.PositionItems != null &&
                    input.PositionItems != null &&
                    this.PositionItems.SequenceEqual(input.PositionItems)
                ) &&
                (
                    this.OrderLifecycleInformation == input.OrderLifecycleInformation ||
                    (this.OrderLifecycleInformation != null &&
                    this.OrderLifecycleInformation.Equals(input.OrderLifecycleInformation))
                ) &&
                (
                    this.InitialServiceFees == input.InitialServiceFees ||
                    this.InitialServiceFees != null &&
                    input.InitialServiceFees != null &&
                    this.InitialServiceFees.SequenceEqual(input.InitialServiceFees)
                ) &&
                (
                    this.DeliveryAddress == input.DeliveryAddress ||
                    (this.DeliveryAddress != null &&
                    this.DeliveryAddress.Equals(input.DeliveryAddress))
                ) &&
                (
                    this.InvoiceAddress == input.InvoiceAddress ||
                    (this.InvoiceAddress != null &&
                    this.InvoiceAddress.Equals(input.InvoiceAddress))
                ) &&
                (
                    this.Links == input.Links ||
                    this.Links != null &&
                    input.Links != null &&
                    this.Links.SequenceEqual(input.Links)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Repeated multiplication by 59 overflows int quickly. Unchecked lets it wrap instead
            // of throwing OverflowException in a checked build.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41. For each non-null property the running value is
                // multiplied by 59 and that property's hash is added. Null properties are skipped,
                // not mixed in as zero.
                int hashCode = 41;
                if (this.SalesOrderId != null)
                {
                    hashCode = hashCode * 59 + this.SalesOrderId.GetHashCode();
                }
                if (this.OrderNumber != null)
                {
                    hashCode = hashCode * 59 + this.OrderNumber.GetHashCode();
                }
                if (this.OrderDate != null)
                {
                    hashCode = hashCode * 59 + this.OrderDate.GetHashCode();
                }
                if (this.LastModifiedDate != null)
                {
                    hashCode = hashCode * 59 + this.LastModifiedDate.GetHashCode();
                }
                if (this.PositionItems != null)
                {
                    // The lists contribute a hash over their elements, so two orders that Equals
                    // compares as equal hash alike even with different list instances.
                    hashCode = hashCode * 59 + this.PositionItems.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                }
                if (this.OrderLifecycleInformation != null)
                {
                    hashCode = hashCode * 59 + this.OrderLifecycleInformation.GetHashCode();
                }
                if (this.InitialServiceFees != null)
                {
                    hashCode = hashCode * 59 + this.InitialServiceFees.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                }
                if (this.DeliveryAddress != null)
                {
                    hashCode = hashCode * 59 + this.DeliveryAddress.GetHashCode();
                }
                if (this.InvoiceAddress != null)
                {
                    hashCode = hashCode * 59 + this.InvoiceAddress.GetHashCode();
                }
                if (this.Links != null)
                {
                    hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                }
                return hashCode;
            }
        }

    }
}
