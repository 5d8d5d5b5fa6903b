using Draderel.Addon.Adressvalidierung;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Addon
{
    public class AdressValidiererTests
    {
        [Fact]
        public void An_order_without_delivery_address_is_delivered_to_a_copy_of_the_customer()
        {
            var bestellung = new Bestellung
            {
                Kunde = new Kunde
                {
                    Vorname = "Erika",
                    Nachname = "Muster",
                    Adresse = new Adresse { Straße = "Hauptstr. 5", PLZ = "10115", Ort = "Berlin", Land = Land.DE }
                }
            };

            // Without a settings database the check itself is skipped; filling in the address comes first.
            AdressValidierer.Check(null, null, bestellung);

            Assert.Equal("Erika", bestellung.Lieferanschrift.Vorname);
            Assert.Equal("Hauptstr. 5", bestellung.Lieferanschrift.Adresse.Straße);
            // The delivery address must be its own object, so a later change to it leaves the
            // customer's address as it was.
            Assert.NotSame(bestellung.Kunde.Adresse, bestellung.Lieferanschrift.Adresse);
        }

        [Fact]
        public void An_order_without_customer_gets_one_in_germany()
        {
            var bestellung = new Bestellung();

            AdressValidierer.Check(null, null, bestellung);

            // A customer made for an order without one gets Germany as its country, and the
            // delivery address is then filled from that customer.
            Assert.Equal("DE", bestellung.Kunde.Adresse.Land.Iso2);
            Assert.NotNull(bestellung.Lieferanschrift.Adresse);
        }
    }
}
