using Draderel.Addon.Benachrichtigungen;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Addon
{
    public class BenachrichtigungTests
    {
        private static Kunde GermanCustomer() => new Kunde { Adresse = new Adresse { Land = Land.DE } };

        [Theory]
        [InlineData("+49 151 / 123-4567", "00491511234567")]
        [InlineData("0151 1234567", "00491511234567")]
        public void A_mobile_number_is_put_in_international_form(string input, string expected)
        {
            Assert.Equal(expected, Benachrichtigung.GetMobil(input, GermanCustomer()));
        }

        [Fact]
        public void A_landline_number_is_no_mobile()
        {
            Assert.Equal(string.Empty, Benachrichtigung.GetMobil("030 1234567", GermanCustomer()));
        }
    }
}
