/*
 * Builds the XML request for the "auctionStatus" call for one article. ToXml puts that article's
 * ShopId as an auctionID inside an auctions element, wraps it in the container from
 * CreateApiContainer, appends that to BasisContainer and returns it.
 */
using System.Xml;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Marketplace.Hood.Requests {
    class AuctionStatus : HoodRequest {
        private Artikel statusArtikel;
        /// <summary>
        /// This must be set before ToXml runs, since ToXml reads its ShopId without checking for
        /// null.
        /// </summary>
        public Artikel StatusArtikel {
            get { return statusArtikel; }
            set { statusArtikel = value; }
        }

        public override string FunctionName {
            get { return "auctionStatus"; }
        }

        protected override XmlDocument ToXml(UShop shop) {

            var apiContainer = CreateApiContainer();
            var auctions = BasisContainer.CreateElement("auctions");

            // When ShopId is the empty string, no auctionID is added, yet the empty auctions
            // element is still sent.
            if (statusArtikel.ShopId != string.Empty) {
                var articleNode = BasisContainer.CreateElement("auctionID");
                articleNode.InnerText = statusArtikel.ShopId;
                auctions.AppendChild(articleNode);            
            }

            apiContainer.AppendChild(auctions);
            BasisContainer.AppendChild(apiContainer);

            return BasisContainer;
        }

        protected override void SetSuccess() {
            
        }

        protected override void ParseResponse(XmlDocument responseFromServer) {
            
        }

        protected override void OnError(string error, string query) {
            
        }
    }
}
