using System.Collections.Generic;
using System.Reflection;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.ManoMano;
using RestSharp;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class ManoManoTests
    {
        [Fact]
        public void A_ManoMano_confirmation_the_marketplace_refuses_is_reported_as_an_error()
        {
            // The answer has status 200 but its body carries an error code and message, so the
            // refusal must be read from the body.
            using (var server = new LocalServer(200, "text/xml", "<content><code>4</code><message>order unknown</message></content>"))
            {
                var connector = new ManoManoConnector(new UShop { Id = 9201, Name = "ManoMano", Marketplace = Marketplaces.ManoMano });
                // _access and _restClient are private fields set by reflection; renaming either
                // breaks this test at run time, not at build time.
                typeof(ManoManoConnector).GetField("_access", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new ManoManoAccess { Login = "l", Password = "p" });
                typeof(ManoManoConnector).GetField("_restClient", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new RestClient(server.Url));
                var confirmed = false;
                List<ItemError> errors = null;

                connector.AcceptOrder("R-1", message => confirmed = true, e => errors = e);

                Assert.False(confirmed);
                Assert.NotNull(errors);
            }
        }
    }
}
