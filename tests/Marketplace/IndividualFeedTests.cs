using System.Collections.Generic;
using Draderel.Marketplace.IndividualFeed.Helper;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class IndividualFeedTests
    {
        [Fact]
        public void An_object_value_in_the_individual_feed_has_its_quotes_doubled()
        {
            var row = new IndividualFeedArtikel();

            // The dictionary is written as JSON with every quote doubled, wrapped in quotes and
            // followed by ';'.
            row.InserData(new Dictionary<string, string> { { "a", "b" } });

            Assert.Equal("\"{\"\"a\"\":\"\"b\"\"}\";", row.CustomAttributes);
        }
    }
}
