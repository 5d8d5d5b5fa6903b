using CsvHelper.Configuration;

namespace Draderel.Marketplace.Crowdfox
{
    /// <summary>
    /// One row of a Crowdfox order file: one ordered item with the delivery address. Values are read as text; the
    /// connector strips quotes and parses numbers itself.
    /// </summary>
    public class CrowdfoxOrdersCsv
    {
        public string OrderNumber { get; set; }
        public string AccountNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Additional { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Street { get; set; }
        public string StreetNo { get; set; }
        public string Postal { get; set; }
        public string City { get; set; }
        public string Shippingcost { get; set; }
        public string SKU { get; set; }
        public string ProductName { get; set; }
        public string ManufacturerName { get; set; }
        /// <summary>One piece unless the file is read with the quantity column (multi quantity).</summary>
        public string Quantity { get; set; } = "1";
        public string Price { get; set; }
    }

    /// <summary>
    /// Columns by header name (camelCase as in the confirmation file, orderIdentNumber for the order number). Without
    /// multi quantity each row is one piece (Quantity stays "1").
    /// </summary>
    public class CrowdfoxCsvMap : ClassMap<CrowdfoxOrdersCsv>
    {
        public CrowdfoxCsvMap()
        {
            Map(m => m.OrderNumber).Name("orderIdentNumber", "orderNumber", "OrderNumber");
            Map(m => m.AccountNumber).Name("accountNumber", "AccountNumber").Default(string.Empty);
            Map(m => m.FirstName).Name("firstName", "FirstName");
            Map(m => m.LastName).Name("lastName", "LastName");
            Map(m => m.Additional).Name("additional", "Additional").Default(string.Empty);
            Map(m => m.Email).Name("email", "Email").Default(string.Empty);
            Map(m => m.Phone).Name("phone", "Phone").Default(string.Empty);
            Map(m => m.Street).Name("street", "Street");
            Map(m => m.StreetNo).Name("streetNo", "StreetNo").Default(string.Empty);
            Map(m => m.Postal).Name("postal", "Postal");
            Map(m => m.City).Name("city", "City");
            Map(m => m.Shippingcost).Name("shippingcost", "shippingCost", "Shippingcost");
            Map(m => m.SKU).Name("sku", "SKU");
            Map(m => m.ProductName).Name("productName", "ProductName");
            Map(m => m.ManufacturerName).Name("manufacturerName", "ManufacturerName").Default(string.Empty);
            Map(m => m.Price).Name("price", "Price");
        }
    }

    /// <summary>As CrowdfoxCsvMap, with the ordered quantity read from the quantity column.</summary>
    public class CrowdfoxCsvMapMultiQuantity : CrowdfoxCsvMap
    {
        public CrowdfoxCsvMapMultiQuantity()
        {
            Map(m => m.Quantity).Name("quantity", "Quantity");
        }
    }
}
