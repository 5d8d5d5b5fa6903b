/*
 * Builds the XML request for the "auctionList" call and keeps the server's reply as an unparsed
 * document. ToXml fills the container from CreateApiContainer with status, list mode and a paging
 * window, adds auction ID and item number only when they have content, then appends it to
 * BasisContainer and returns that. Setting either identifier first switches the list mode and
 * status on this instance.
 */
using System.Xml;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Marketplace.Hood.Requests {
    class AuctionList : HoodRequest {
        private XmlDocument responseAuctions;

        public override string FunctionName {
            get { return "auctionList"; }
        }

        public int Page { get; set; }

        public string AuctionStatus { get; set; }

        public string ListMode { get; set; }

        public string AuctionId { get; set; }

        public string ItemNumber { get; set; }

        public XmlDocument ResponseAuctions {
            get { return responseAuctions; }
            set { responseAuctions = value; }
        }

        public AuctionList() {
            // This default holds only while neither AuctionId nor ItemNumber has content, because
            // ToXml overwrites it otherwise.
            ListMode = "itemData";
        }

        /// <summary>
        /// This one size sets both the groupSize sent and the stride used to compute startAt.
        /// </summary>
        private const int perPage = 1000;

        protected override XmlDocument ToXml(UShop shop) {

            // A lookup by auction ID or item number forces extended mode and the shopInventory
            // status, replacing whatever the caller set. The new values stay on the instance for
            // later calls.
            if (AuctionId.HasContent(false) || ItemNumber.HasContent(false)) {
                ListMode = "extended";
                AuctionStatus = "shopInventory";
            }

            var apiContainer = CreateApiContainer();

            var auctionStatusNode = BasisContainer.CreateElement("auctionStatus");
            auctionStatusNode.InnerText = AuctionStatus;

            var listModeNode = BasisContainer.CreateElement("listMode");
            listModeNode.InnerText = ListMode;

            var startAtNode = BasisContainer.CreateElement("startAt");
            // Page counts from zero and startAt from one, so Page 0 gives 1 and Page 2 gives 2 *
            // 1000 + 1 = 2001.
            startAtNode.InnerText = (Page * perPage + 1).ToString();

            var groupSizeNode = BasisContainer.CreateElement("groupSize");
            groupSizeNode.InnerText = perPage.ToString();

            var auctionIdNode = BasisContainer.CreateElement("auctionID");
            if (AuctionId.HasContent(false)) {
                auctionIdNode.InnerText = AuctionId;
            }

            var itemNumberNode = BasisContainer.CreateElement("itemNumber");
            if (ItemNumber.HasContent(false)) {
                itemNumberNode.InnerText = ItemNumber;
            }                

            // The four paging and mode elements are always sent in this order, ahead of any
            // identifier elements.
            apiContainer.AppendChild(auctionStatusNode);
            apiContainer.AppendChild(listModeNode);
            apiContainer.AppendChild(startAtNode);
            apiContainer.AppendChild(groupSizeNode);

            // The identifier elements are built every time but attached only when their value has
            // content, so empty ones are never sent.
            if (AuctionId.HasContent(false)) {
                apiContainer.AppendChild(auctionIdNode);
            }

            if (ItemNumber.HasContent(false)) {
                apiContainer.AppendChild(itemNumberNode);
            }
                

            BasisContainer.AppendChild(apiContainer);

            return BasisContainer;
        }

        protected override void SetSuccess() {
            
        }

        protected override void ParseResponse(XmlDocument responseFromServer) {
            // The whole reply is kept as is, and callers read it through ResponseAuctions.
            responseAuctions = responseFromServer;
        }

        protected override void OnError(string error, string query) {
            
        }
    }
}
