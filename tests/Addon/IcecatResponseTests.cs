using System.Linq;
using Draderel.Addon.Katalogdaten.icecat;
using Xunit;

namespace Backend.Tests.Addon
{
    public class IcecatResponseTests
    {
        /// <summary>
        /// One product with an EAN, a long description holding a literal backslash-n (two
        /// characters, not a line break, since the C# string escapes the backslash) and two
        /// features under different names.
        /// </summary>
        private const string Answer =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<ICECAT-interface>\n" +
            " <Product Code=\"1\" ID=\"4711\" Name=\"Stick 16\" Prod_id=\"ST-16\" Quality=\"ICECAT\" ReleaseDate=\"2020-01-01\" Title=\"Acme Stick 16\"" +
            " HighPic=\"h.jpg\" HighPicHeight=\"800\" HighPicSize=\"1000\" HighPicWidth=\"800\" LowPic=\"l.jpg\" LowPicHeight=\"200\" LowPicSize=\"100\" LowPicWidth=\"200\"" +
            " Pic500x500=\"p.jpg\" Pic500x500Height=\"500\" Pic500x500Size=\"500\" Pic500x500Width=\"500\" ThumbPic=\"t.jpg\" ThumbPicSize=\"10\">\n" +
            "  <EANCode EAN=\"4006381333931\"/>\n" +
            "  <ProductDescription LongDesc=\"Line one\\nLine two\" ShortDesc=\"Short\"/>\n" +
            "  <ProductFeature Value=\"16 GB\"><Feature><Name Value=\"Speicher\"/></Feature></ProductFeature>\n" +
            "  <ProductFeature Value=\"USB 3.0\"><Feature><Name Value=\"Anschluss\"/></Feature></ProductFeature>\n" +
            " </Product>\n" +
            "</ICECAT-interface>";

        [Fact]
        public void Reads_product_ean_description_and_every_feature()
        {
            var response = new IcecatResponse(Answer);

            Assert.Equal(SuccessValue.Success, response.Success);
            Assert.Equal("Stick 16", response.Result.Name);
            Assert.Equal("4006381333931", response.Result.EAN);
            // The backslash-n sequence in LongDesc comes back as an HTML line break.
            Assert.Equal("Line one<br>Line two", response.Result.LongDesc);
            // Features are keyed by feature name and compared sorted, so the order they are read
            // in does not matter.
            Assert.Equal(new[] { "Anschluss", "Speicher" }, response.Result.ProductFeature.Select(f => f.Key).OrderBy(k => k));
        }

        [Fact]
        public void An_answer_without_status_code_is_no_data()
        {
            // No Product element and so no Code attribute: the answer counts as NoData rather than
            // a failure, and Result stays null.
            var response = new IcecatResponse("<ICECAT-interface><Error>no product</Error></ICECAT-interface>");

            Assert.Equal(SuccessValue.NoData, response.Success);
            Assert.Null(response.Result);
        }
    }
}
