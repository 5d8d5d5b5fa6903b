using System;
using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.Metro_Markets;
using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Marketplace2
{
    public class MetroMarketsRequestTests
    {
        private static ItemError Refused(string method, string path, string body)
        {
            var response = new ApiRequest.ApiResponse
            {
                StatusCode = 400,
                HttpMethod = method,
                Body = new Some<string>(body),
                ResponseUri = new Some<Uri>(new Uri("https://app-seller-inventory.prod.de.metro-marketplace.cloud/openapi/v1/" + path))
            };
            var errors = new List<ItemError>();
            var ok = MetroMarketsRequest.Handle(response, errors.AddRange, new MetroMarketsAccess { ClientKey = "client" }, new UShop { Id = 5 });
            Assert.False(ok);
            return Assert.Single(errors);
        }

        [Fact]
        public void A_refused_offer_with_an_invalid_gtin_counts_as_an_unknown_article()
        {
            var error = Refused("POST", "offers", "{\"status\":400,\"title\":\"Bad Request\",\"invalidParams\":[{\"name\":\" GTIN \",\"reason\":\"unknown\"}]}");

            Assert.Equal(ItemError.Artikel.Allgemeines.ArticleNotFound, error);
        }

        [Fact]
        public void Other_invalid_parameters_and_plain_messages_are_mapped_by_their_kind()
        {
            Assert.Equal(ItemError.Artikel.Allgemeines.ParamterNotValid,
                Refused("PATCH", "offers", "{\"status\":400,\"invalidParams\":[{\"name\":\"price\",\"reason\":\"negative\"}]}"));
            // Without a status in the body the message's words decide.
            Assert.Equal(ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong,
                Refused("GET", "orders", "{\"message\":\"Timestamp lies in the Future\"}"));
        }
    }
}
