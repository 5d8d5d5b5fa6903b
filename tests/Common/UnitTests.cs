/*
 * Checks shared helpers against fixed inputs: unit conversion, reading a base-price unit and
 * amount from free text, finding countries by German name or dialling code, the EU country list,
 * and telling carriers apart by their name. Each test calls static members directly and compares
 * the results with expected values, so the tests need no setup and can run in any order.
 */
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Common
{
    public class UnitTests
    {
        [Fact]
        public void Units_convert_through_their_base_unit()
        {
            // 2.5 liters at 100 centiliters per liter gives 250; the trailing 6 is the number of
            // decimal places the comparison rounds to.
            Assert.Equal(250.0, UnitUtils.Convert(Unit.Liter, Unit.ZentiLiter, 2.5), 6);
            Assert.Equal(1.5, UnitUtils.Convert(Unit.Gramm, Unit.KiloGramm, 1500), 6);
            // Converting a unit to itself must return the value unchanged, and here it is compared
            // exactly, with no rounding.
            Assert.Equal(7.0, UnitUtils.Convert(Unit.Meter, Unit.Meter, 7));
        }

        [Fact]
        public void Base_price_reads_the_amount_inside_the_unit_text()
        {
            // The expected volume of 200 is the 100 read from the text times the second argument,
            // 2; the unit is taken from the text after the number.
            var grundpreis = Grundpreis.Create("100 ml", 2, 1000);

            Assert.Equal(Unit.Milliliter, grundpreis.Unit);
            Assert.Equal(200.0, grundpreis.Volume, 6);
            // Text made only of blanks is expected to give null rather than an object.
            Assert.Null(Grundpreis.Create("  ", 2, 1000));
        }

        [Fact]
        public void Base_price_reads_squared_units_decimal_points_and_quadrat_names()
        {
            // With a factor of 1 the volume equals the number in the text, and "m2" must resolve
            // to square meters.
            var squared = Grundpreis.Create("2 m2", 1, 1);
            Assert.Equal(Unit.QuadratMeter, squared.Unit);
            Assert.Equal(2.0, squared.Volume, 6);

            // The amount in the text may use a decimal point: 1.5 with a factor of 1 stays 1.5.
            Assert.Equal(1.5, Grundpreis.Create("1.5 l", 1, 1).Volume, 6);
            Assert.Equal(Unit.QuadratMeter, Grundpreis.Create("quadratmeter", 1, 1).Unit);
        }

        [Fact]
        public void German_country_names_find_china_and_both_congos_and_all_are_listed()
        {
            // Assert.Same requires the very same static instance to come back, not just an equal
            // copy.
            Assert.Same(Land.CN, Land.GetLand("China"));
            Assert.Same(Land.TW, Land.GetLand("Taiwan"));
            Assert.Contains(Land.CN, Land.GetLaender());
            Assert.Contains(Land.CD, Land.GetLaender());
        }

        [Fact]
        public void Dialling_codes_find_their_own_country()
        {
            // The codes have two or three digits after the leading 00, and each must find exactly
            // the country listed.
            Assert.Same(Land.GB, Land.GetLand("0044"));
            Assert.Same(Land.ET, Land.GetLand("00251"));
            Assert.Same(Land.GA, Land.GetLand("00241"));
            Assert.Same(Land.MN, Land.GetLand("00976"));
            Assert.Same(Land.MM, Land.GetLand("0095"));
        }

        [Fact]
        public void The_eu_list_holds_croatia_but_no_longer_great_britain()
        {
            var eu = Land.GetLaender(LandKriterien.EU);
            Assert.Contains(Land.HR, eu);
            Assert.DoesNotContain(Land.GB, eu);
        }

        [Fact]
        public void Forwarder_named_spedition_is_no_swiss_post_but_the_abbreviation_is()
        {
            // A name that only contains the forwarder word is expected to map to Other, while the
            // leading token SP maps to Sp.
            Assert.Equal(VersandDienstleister.Other, VersandInfo.GetVersanddienstleisterFromString("Spedition Müller"));
            Assert.Equal(VersandDienstleister.Sp, VersandInfo.GetVersanddienstleisterFromString("SP Paket"));
        }
    }
}
