using System.ServiceModel;
using Draderel.Marketplace.SumoScout;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class SumoScoutTests
    {
        [Fact]
        public void GetTransactions_sends_the_login_and_reads_transactions_with_addresses_and_items()
        {
            // This is a canned SOAP answer. Its json_errors entry and single transaction each feed
            // one of the assertions below.
            const string answer =
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<getTransactionsResponse xmlns=\"urn:auctionwsdl\"><version>3.0</version><result>OK</result><message>getTransactions</message>" +
                "<json_errors><error xmlns=\"\"><code>1</code><message>late</message></error></json_errors>" +
                "<transactions><transaction xmlns=\"\"><transactions_id>5001</transactions_id><buyer><id>77</id><mail>k@example.org</mail></buyer>" +
                "<billing_address><first_name>Eva</first_name><last_name>Muster</last_name><street>Hauptstr.</street><number>3</number><zip>10115</zip><city>Berlin</city><country>DE</country></billing_address>" +
                "<paid>1</paid><shipped>0</shipped><checkout_time>2024-03-01 10:00:00</checkout_time><totals><price>19.9</price></totals>" +
                "<items><item><itemnum>11</itemnum><title>Tasse</title><taxrate>19</taxrate><quantity>2</quantity><price>9.95</price><variant_attributes>Farbe:Rot</variant_attributes></item></items>" +
                "</transaction></transactions></getTransactionsResponse></s:Body></s:Envelope>";
            using (var server = new LocalServer(200, "text/xml; charset=utf-8", answer))
            {
                // BasicHttpBinding speaks SOAP 1.1, so the action travels in the SOAPAction HTTP
                // header, which the local server records.
                auctionwsdlPortType client = new auctionwsdlPortTypeClient(new BasicHttpBinding(), new EndpointAddress(server.Url + "auction"));

                var response = client.getTransactions(new getTransactionsRequest("3.0", "getTransactions", new Login { username = "shop", token = "t0k" }, "seller", 20, 1, "2024-01-01 00:00:00", "2024-03-02 00:00:00"));

                // SOAP 1.1 sends the SOAPAction header value as a quoted string, so the quotes are
                // part of the expected value.
                Assert.Equal("\"urn:auctionwsdl#getTransactions\"", server.SoapAction);
                Assert.Contains(">shop</username>", server.RequestBody);
                Assert.Contains(">t0k</token>", server.RequestBody);
                // An error entry in the answer is read into the response rather than thrown.
                Assert.Equal("late", response.json_errors[0].message);
                var transaction = Assert.Single(response.transactions);
                Assert.Equal(5001, transaction.transactions_id);
                Assert.Equal("k@example.org", transaction.buyer.mail);
                Assert.Equal("Berlin", transaction.billing_address.city);
                Assert.Equal(1, transaction.paid);
                // The price is a float, so it is compared with a float literal. The double 19.9 is
                // not the same number as 19.9f and would not match.
                Assert.Equal(19.9f, transaction.totals.price);
                Assert.Equal("Farbe:Rot", Assert.Single(transaction.items).variant_attributes);
            }
        }
    }
}
