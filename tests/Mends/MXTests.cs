using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Mends
{
    public class MXTests
    {
        [Fact]
        public void Base_price_reads_squared_units_decimal_points_and_quadrat_names()
        {
            var squared = Grundpreis.Create("2 m2", 1, 1);
            Assert.Equal(Unit.QuadratMeter, squared.Unit);
            Assert.Equal(2.0, squared.Volume, 6);

            Assert.Equal(1.5, Grundpreis.Create("1.5 l", 1, 1).Volume, 6);
            Assert.Equal(Unit.QuadratMeter, Grundpreis.Create("quadratmeter", 1, 1).Unit);
        }
    }
}
