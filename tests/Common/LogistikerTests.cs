using Draderel.Common.Exchange.Logistiker;
using Xunit;

namespace Backend.Tests.Common
{
    public class LogistikerTests
    {
        [Fact]
        public void Dhl_accepts_a_number_whose_check_digit_is_the_remainder_by_seven()
        {
            // 123456790 = 7 * 17636684 + 2
            Assert.True(new DHL().IsValidTrackingNumber("1234567902"));
            // The same nine digits with check digit 3 instead of 2.
            Assert.False(new DHL().IsValidTrackingNumber("1234567903"));
        }
    }
}
