using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Marketplace.CDiscount;
using Draderel.Marketplace.CDiscountAPI;
using Xunit;

namespace Backend.Tests.Marketplace2
{
    /// <summary>The Cdiscount order answer read into the ERP's customer and order state.</summary>
    public class CdiscountTests
    {
        // The converters are internal to the connector's assembly.
        private static readonly Type Converters = typeof(CdiscountConnector).Assembly.GetType("Draderel.Marketplace.CDiscount.CdiscountConverters");

        private static object Call(string method, params object[] args) => Converters.GetMethod(method).Invoke(null, args);

        private static Status State(OrderStateEnum state) => (Status)Call("ConvertOrderState", (OrderStateEnum?)state);

        [Fact]
        public void An_order_customer_gets_street_and_number_apart_and_the_extra_address_lines_as_a_note()
        {
            var address = new Address { Street = "Rue de la Paix 12", ZipCode = "75002", City = "Paris", Country = "FR", County = "N/A", Building = "B", Instructions = "Code 42" };
            var customer = new Customer { CustomerId = "C-7", FirstName = "Anne", LastName = "Martin", Civility = Civility.MRS };

            var kunde = (Kunde)Call("ConvertCDiscountCustomerToKunde", address, customer, new UShop { Id = 9231, Marketplace = Marketplaces.CDiscount });

            Assert.Equal("C-7", kunde.MarktplatzKundennummer);
            Assert.Equal("Rue de la Paix", kunde.Adresse.Straße);
            Assert.Equal("12", kunde.Adresse.Hausnummer);
            Assert.Equal("", kunde.Adresse.Bundesland);
            Assert.Contains("Building: B;", kunde.Adresse.Anmerkung);
            Assert.Contains("Instructions: Code 42;", kunde.Adresse.Anmerkung);
        }

        [Fact]
        public void Order_states_become_new_open_shipped_cancelled_or_blocked()
        {
            Assert.Equal(Status.Neu, State(OrderStateEnum.WaitingForSellerAcceptation));
            Assert.Equal(Status.Offen, State(OrderStateEnum.AcceptedBySeller));
            Assert.Equal(Status.Versendet, State(OrderStateEnum.Shipped));
            Assert.Equal(Status.Storniert, State(OrderStateEnum.CancelledByCustomer));
            Assert.Equal(Status.Blockiert, State(OrderStateEnum.BlockedWaitingForProof));
        }
    }
}
