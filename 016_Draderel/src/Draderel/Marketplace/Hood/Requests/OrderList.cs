/*
 * Builds an "orderList" request that selects orders either by a single order ID or by a start
 * date, and keeps the server's XML reply for the caller. OrderId and DateFrom must be set before
 * ToXml runs, and ResponseOrder is filled once ParseResponse has received the response.
 */
using System.Xml;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class OrderList : HoodRequest
    {
        private string date_from;

        private string order_id;
        private XmlDocument responseOrder;

        public override string FunctionName => "orderList";

        public string DateFrom
        {
            get => date_from;
            set => date_from = value;
        }

        public string OrderId
        {
            get => order_id;
            set => order_id = value;
        }

        public XmlDocument ResponseOrder
        {
            get => responseOrder;
            set => responseOrder = value;
        }

        protected override XmlDocument ToXml(UShop shop)
        {
            var container = CreateApiContainer();
            // An OrderId with content takes precedence and DateFrom is then ignored; only when
            // OrderId is null or has no content is a dateRange sent, holding just a startDate.
            if (!TextUtils.HasContent(order_id))
            {
                var dateRangeEle = BasisContainer.CreateElement("dateRange");
                var startDateEle = BasisContainer.CreateElement("startDate");
                startDateEle.InnerText = date_from;

                dateRangeEle.AppendChild(startDateEle);

                container.AppendChild(dateRangeEle);
            }
            else
            {
                var orderIdEle = BasisContainer.CreateElement("orderID");
                orderIdEle.InnerText = order_id;

                container.AppendChild(orderIdEle);
            }
            BasisContainer.AppendChild(container);

            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            // The document is stored unparsed, so reading orders out of it is left to whoever
            // reads ResponseOrder.
            responseOrder = responseFromServer;
        }

        protected override void OnError(string error, string query)
        {
        }
    }
}
