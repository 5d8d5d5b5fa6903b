using System.Linq;
using Draderel.Addon.Katalogdaten.openEan;
using Xunit;

namespace Backend.Tests.Addon
{
    public class OpenEanResponseTests
    {
        [Fact]
        public void Reads_name_maker_before_the_comma_and_the_content_flags()
        {
            // Lines end in \r\n here and in \n alone in the next test, so both are read. Only the
            // vendor is cut at its first comma; the comma in detailname stays.
            var answer = "error=0\r\nname=Milch\r\ndetailname=Frische Vollmilch 3,5%\r\nvendor=Molkerei Acme, Hamburg\r\ncontents=3\r\n---\r\n";

            var response = new OpenEanResponse(answer);

            Assert.Equal(SuccessValue.OK, response.Success);
            Assert.Equal("Frische Vollmilch 3,5%", response.Result.Detailname);
            Assert.Equal("Molkerei Acme", response.Result.Hersteller);
            // Contents is a bit set: 3 = 1 + 2 gives exactly these two attributes.
            Assert.Equal(new[] { "koffeeinfrei", "laktosefrei" }, response.Result.Attribute.OrderBy(a => a));
        }

        [Fact]
        public void Reads_only_the_first_product_of_the_answer()
        {
            // Products are separated by "---" lines; those after the first are ignored.
            var answer = "error=0\nname=Erstes\n---\nname=Zweites\n---\nname=Drittes\n";

            var response = new OpenEanResponse(answer);

            Assert.Equal("Erstes", response.Result.Name);
        }

        [Fact]
        public void An_unknown_ean_gives_no_product()
        {
            var response = new OpenEanResponse("error=1\n---\n");

            // error=1 means the EAN is unknown; that is NotFound, and Result stays null.
            Assert.Equal(SuccessValue.NotFound, response.Success);
            Assert.Null(response.Result);
        }

        /// <summary>The flag 128 (new attributes) sets none of the seven known ones.</summary>
        [Fact]
        public void Contents_with_the_new_attributes_flag_give_only_the_flags_that_are_set()
        {
            var response = new OpenEanResponse("error=0\r\nname=Kaffee\r\ncontents=200\r\n---\r\n");

            // 200 = 128 + 64 + 8. 128 adds no attribute, and 64 and 8 give the two expected here.
            Assert.Equal(new[] { "fair gehandeltes Produkt nach FAIRTRADE™-Standard", "glutenfrei" }, response.Result.Attribute.OrderBy(a => a));
        }
    }
}
