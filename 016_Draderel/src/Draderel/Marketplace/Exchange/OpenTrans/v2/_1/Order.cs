using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Draderel.Marketplace.Exchange.OpenTrans.v2._1
{
    /// <summary>
    /// An openTRANS 2.1 ORDER document as a marketplace sends it: header data (ORDER_INFO with parties, payment and
    /// typed remarks), the items of ORDER_ITEM_LIST and the total of ORDER_SUMMARY. Elements are matched by their
    /// local names, so the openTRANS and BMEcat namespaces (and their prefixes) do not matter.
    /// </summary>
    public class Order
    {
        public string Id { get; set; }
        public DateTime? OrderDate { get; set; }
        public OrderType? Type { get; set; }
        public string Currency { get; set; }
        /// <summary>REMARKS by their type attribute ("payment_type", "shipping_fee", ...).</summary>
        public Dictionary<string, string> Remarks { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<Party> Parties { get; set; } = new List<Party>();
        public Payment Payment { get; set; }
        public List<OrderItem> OrderItems { get; set; } = new List<OrderItem>();
        public int? TotalItemNum { get; set; }
        /// <summary>TOTAL_AMOUNT of ORDER_SUMMARY as written in the document.</summary>
        public string TotaAmount { get; set; }

        public static Order Load(Stream stream)
        {
            return Parse(XDocument.Load(stream).Root);
        }

        /// <summary>
        /// Tolerates missing elements because Child, Text and Children accept a null parent. Even a
        /// null root yields an Order with null fields and empty lists. Only a malformed ORDER_DATE
        /// throws.
        /// </summary>
        public static Order Parse(XElement root)
        {
            var header = OrderReader.Child(root, "ORDER_HEADER");
            var info = OrderReader.Child(header, "ORDER_INFO");
            var order = new Order
            {
                Id = OrderReader.Text(info, "ORDER_ID"),
                OrderDate = OrderReader.DateTimeFromString(OrderReader.Text(info, "ORDER_DATE")),
                Currency = OrderReader.Text(info, "CURRENCY"),
                Payment = Payment.Parse(OrderReader.Child(info, "PAYMENT")),
                TotaAmount = OrderReader.Text(OrderReader.Child(root, "ORDER_SUMMARY"), "TOTAL_AMOUNT"),
                TotalItemNum = OrderReader.Int(OrderReader.Text(OrderReader.Child(root, "ORDER_SUMMARY"), "TOTAL_ITEM_NUM"))
            };

            // The type is matched case-insensitively. An unknown name leaves Type null instead of
            // throwing. Enum.TryParse also accepts any integer string, even one that is not a
            // named value.
            var type = root?.Attribute("type")?.Value;
            if (type != null && Enum.TryParse(type, true, out OrderType orderType))
                order.Type = orderType;

            // Only REMARKS that are direct children of ORDER_INFO are read. For a repeated type
            // the last one wins.
            OrderReader.ReadRemarks(info, order.Remarks);
            order.Parties.AddRange(OrderReader.Children(OrderReader.Child(info, "PARTIES"), "PARTY").Select(Party.Parse));
            order.OrderItems.AddRange(OrderReader.Children(OrderReader.Child(root, "ORDER_ITEM_LIST"), "ORDER_ITEM").Select(OrderItem.Parse));
            return order;
        }
    }

    /// <summary>A PARTY of the order with its roles ("invoice", "delivery", "buyer", ...) and its ADDRESS.</summary>
    public class Party
    {
        public string Id { get; set; }
        public List<string> Roles { get; set; } = new List<string>();
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public ContactDetails ContactDetails { get; set; }
        public string Street { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public CountryCodes? CountryCode { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string VATId { get; set; }
        public string TaxNumber { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// Every field comes from ADDRESS except the id and roles. Without ADDRESS all address
        /// fields stay null. All PARTY_ROLE elements are kept, trimmed, in document order.
        /// </summary>
        public static Party Parse(XElement party)
        {
            var address = OrderReader.Child(party, "ADDRESS");
            var result = new Party
            {
                Id = OrderReader.Text(party, "PARTY_ID"),
                Roles = OrderReader.Children(party, "PARTY_ROLE").Select(r => r.Value.Trim()).ToList(),
                Name = OrderReader.Text(address, "NAME"),
                Name2 = OrderReader.Text(address, "NAME2"),
                Name3 = OrderReader.Text(address, "NAME3"),
                ContactDetails = ContactDetails.Parse(OrderReader.Child(address, "CONTACT_DETAILS")),
                Street = OrderReader.Text(address, "STREET"),
                Zip = OrderReader.Text(address, "ZIP"),
                City = OrderReader.Text(address, "CITY"),
                Country = OrderReader.Text(address, "COUNTRY"),
                Phone = OrderReader.Text(address, "PHONE"),
                Email = OrderReader.Text(address, "EMAIL"),
                VATId = OrderReader.Text(address, "VAT_ID"),
                TaxNumber = OrderReader.Text(address, "TAX_NUMBER"),
                Remarks = OrderReader.Text(address, "ADDRESS_REMARKS")
            };

            // An empty COUNTRY_CODED gives "" here, which TryParse rejects, so CountryCode stays
            // null.
            var countryCoded = OrderReader.Text(address, "COUNTRY_CODED");
            if (countryCoded != null && Enum.TryParse(countryCoded, true, out CountryCodes code))
                result.CountryCode = code;
            return result;
        }
    }

    /// <summary>CONTACT_DETAILS of an address: the contact person.</summary>
    public class ContactDetails
    {
        public string Id { get; set; }
        /// <summary>SURNAME</summary>
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string AcademicTitle { get; set; }
        /// <summary>CONTACT_DESCR</summary>
        public string ContactName { get; set; }
        public List<string> EmailAddresses { get; set; } = new List<string>();

        public static ContactDetails Parse(XElement contact)
        {
            if (contact == null)
                return null;
            return new ContactDetails
            {
                Id = OrderReader.Text(contact, "CONTACT_ID"),
                Name = OrderReader.Text(contact, "SURNAME"),
                FirstName = OrderReader.Text(contact, "FIRST_NAME"),
                AcademicTitle = OrderReader.Text(contact, "ACADEMIC_TITLE"),
                ContactName = OrderReader.Text(contact, "CONTACT_DESCR"),
                EmailAddresses = contact.Descendants().Where(e => e.Name.LocalName == "EMAIL").Select(e => e.Value.Trim()).ToList()
            };
        }
    }

    /// <summary>PAYMENT: one of CARD, ACCOUNT, DEBIT, CHECK or CASH is set.</summary>
    public class Payment
    {
        public Card Card { get; set; }
        public Account Account { get; set; }
        public PaymentTermHolder Debit { get; set; }
        public PaymentTermHolder Check { get; set; }
        public PaymentTermHolder Cash { get; set; }

        /// <summary>
        /// Each payment kind is read on its own. Several are set at once if the document carries
        /// several.
        /// </summary>
        public static Payment Parse(XElement payment)
        {
            if (payment == null)
                return null;
            return new Payment
            {
                Card = Card.Parse(OrderReader.Child(payment, "CARD")),
                Account = Account.Parse(OrderReader.Child(payment, "ACCOUNT")),
                Debit = PaymentTermHolder.Parse(OrderReader.Child(payment, "DEBIT")),
                Check = PaymentTermHolder.Parse(OrderReader.Child(payment, "CHECK")),
                Cash = PaymentTermHolder.Parse(OrderReader.Child(payment, "CASH"))
            };
        }
    }

    public class Card
    {
        public string Type { get; set; }
        public string Number { get; set; }
        public string AuthCode { get; set; }
        public string RefNumber { get; set; }
        public string Expiration { get; set; }
        public string Holder { get; set; }

        public static Card Parse(XElement card)
        {
            if (card == null)
                return null;
            return new Card
            {
                Type = card.Attribute("type")?.Value,
                Number = OrderReader.Text(card, "CARD_NUM"),
                AuthCode = OrderReader.Text(card, "CARD_AUTH_CODE"),
                RefNumber = OrderReader.Text(card, "CARD_REF_NUM"),
                Expiration = OrderReader.Text(card, "CARD_EXPIRATION_DATE"),
                Holder = OrderReader.Text(card, "CARD_HOLDER_NAME")
            };
        }
    }

    public class Account
    {
        public string Holder { get; set; }
        public string BankName { get; set; }
        public string BankCountry { get; set; }
        public string BankCode { get; set; }
        public string BankAccount { get; set; }

        public static Account Parse(XElement account)
        {
            if (account == null)
                return null;
            return new Account
            {
                Holder = OrderReader.Text(account, "HOLDER"),
                BankName = OrderReader.Text(account, "BANK_NAME"),
                BankCountry = OrderReader.Text(account, "BANK_COUNTRY"),
                BankCode = OrderReader.Text(account, "BANK_CODE"),
                BankAccount = OrderReader.Text(account, "BANK_ACCOUNT")
            };
        }
    }

    /// <summary>DEBIT, CHECK or CASH; PaymentTerm is its PAYMENT_TERM (or its text).</summary>
    public class PaymentTermHolder
    {
        public string PaymentTerm { get; set; }

        public static PaymentTermHolder Parse(XElement element)
        {
            if (element == null)
                return null;
            var term = OrderReader.Text(element, "PAYMENT_TERM");
            // The text is used only when there is no PAYMENT_TERM and no child elements. For
            // example, <CASH> on delivery </CASH> gives "on delivery". Whitespace-only text leaves
            // the term null.
            if (term == null && !element.HasElements && element.Value.Trim().Length > 0)
                term = element.Value.Trim();
            return new PaymentTermHolder { PaymentTerm = term };
        }
    }

    /// <summary>An ORDER_ITEM: product ids, quantity, unit price with its tax, line amount and typed remarks.</summary>
    public class OrderItem
    {
        public string LineItemId { get; set; }
        public ProductId ProductId { get; set; }
        public decimal? Quantity { get; set; }
        public string OrderUnit { get; set; }
        public decimal? PriceAmount { get; set; }
        public TaxDetailsFix TaxDetailsFix { get; set; }
        public decimal? PriceLineAmount { get; set; }
        public Dictionary<string, string> Remarks { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static OrderItem Parse(XElement item)
        {
            // Without PRODUCT_PRICE_FIX, both PriceAmount and TaxDetailsFix are null.
            var price = OrderReader.Child(item, "PRODUCT_PRICE_FIX");
            var result = new OrderItem
            {
                LineItemId = OrderReader.Text(item, "LINE_ITEM_ID"),
                ProductId = ProductId.Parse(OrderReader.Child(item, "PRODUCT_ID")),
                Quantity = OrderReader.Decimal(OrderReader.Text(item, "QUANTITY")),
                OrderUnit = OrderReader.Text(item, "ORDER_UNIT"),
                PriceAmount = OrderReader.Decimal(OrderReader.Text(price, "PRICE_AMOUNT")),
                TaxDetailsFix = TaxDetailsFix.Parse(OrderReader.Child(price, "TAX_DETAILS_FIX")),
                PriceLineAmount = OrderReader.Decimal(OrderReader.Text(item, "PRICE_LINE_AMOUNT"))
            };
            OrderReader.ReadRemarks(item, result.Remarks);
            return result;
        }
    }

    public class ProductId
    {
        public string SupplierPId { get; set; }
        public string SupplierIdRef { get; set; }
        public string BuyerPId { get; set; }
        public string DescriptionShort { get; set; }

        /// <summary>
        /// There is no null check: a missing PRODUCT_ID still yields an instance with all fields
        /// null, never null.
        /// </summary>
        public static ProductId Parse(XElement product)
        {
            return new ProductId
            {
                SupplierPId = OrderReader.Text(product, "SUPPLIER_PID"),
                SupplierIdRef = OrderReader.Text(product, "SUPPLIER_IDREF"),
                BuyerPId = OrderReader.Text(product, "BUYER_PID"),
                DescriptionShort = OrderReader.Text(product, "DESCRIPTION_SHORT")
            };
        }
    }

    /// <summary>TAX_DETAILS_FIX: the tax rate as fraction (0.19) and the tax category.</summary>
    public class TaxDetailsFix
    {
        public decimal? Tax { get; set; }
        public TaxCategory? TaxCategory { get; set; }

        public static TaxDetailsFix Parse(XElement tax)
        {
            if (tax == null)
                return null;
            // TAX is stored as written with no scaling: "19" stays 19 and "0.19" stays 0.19.
            var result = new TaxDetailsFix { Tax = OrderReader.Decimal(OrderReader.Text(tax, "TAX")) };
            var category = OrderReader.Text(tax, "TAX_CATEGORY");
            if (category != null && Enum.TryParse(category, true, out TaxCategory taxCategory))
                result.TaxCategory = taxCategory;
            return result;
        }
    }

    /// <summary>Reading helpers for openTRANS documents: child elements by local name, numbers in invariant format.</summary>
    public static class OrderReader
    {
        /// <summary>
        /// Text with an offset is converted to local time, and text without one is taken as local.
        /// Text that DateTimeOffset rejects goes to DateTime.Parse, which throws FormatException if
        /// it cannot read it either.
        /// </summary>
        public static DateTime? DateTimeFromString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            if (DateTimeOffset.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var offset))
                return offset.LocalDateTime;
            return DateTime.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }

        internal static XElement Child(XElement parent, string localName)
        {
            // Matches by local name only, so namespace and prefix are ignored. Only the first
            // match counts, and later duplicates are skipped.
            return parent?.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        internal static IEnumerable<XElement> Children(XElement parent, string localName)
        {
            return parent == null ? Enumerable.Empty<XElement>() : parent.Elements().Where(e => e.Name.LocalName == localName);
        }

        internal static string Text(XElement parent, string localName)
        {
            // A missing element gives null. A present but empty element gives "", so callers that
            // check for null still see empty values.
            var value = Child(parent, localName)?.Value;
            return value?.Trim();
        }

        internal static decimal? Decimal(string text)
        {
            // NumberStyles.Any with the invariant culture treats "," as a group separator.
            // "1,234.50" gives 1234.50, and "1,5" gives 15, not 1.5. Null or unreadable text gives
            // null instead of throwing.
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : (decimal?)null;
        }

        internal static int? Int(string text)
        {
            // Only integers parse: "3.0" or "1,000" give null.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : (int?)null;
        }

        internal static void ReadRemarks(XElement parent, Dictionary<string, string> remarks)
        {
            foreach (var remark in Children(parent, "REMARKS"))
            {
                // A remark without a type attribute is stored under string.Empty, so untyped
                // remarks overwrite each other.
                var type = remark.Attribute("type")?.Value ?? string.Empty;
                remarks[type] = remark.Value.Trim();
            }
        }
    }
}
