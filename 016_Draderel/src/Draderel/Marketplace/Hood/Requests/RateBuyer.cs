/*
 * Sends a positive buyer rating with a feedback text for one order and reports the outcome to that
 * order's task. The order's ShopId becomes the orderID. The rating value is fixed, so only the
 * text varies.
 */
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using System.Xml;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class RateBuyer : HoodRequest
    {
        public override string FunctionName => "rateBuyer";

        internal RateBuyer(ResultTask<Bestellung> task)
        {
            this.task = task;
        }

        #region Public Properties

        /// <summary>
        /// Read in ToXml; if it has no content, no orders element is built.
        /// </summary>
        public string Feedback { get; set; }

        #endregion

        #region Protected Methods

        protected override XmlDocument ToXml(UShop shop)
        {
            var xml = CreateApiContainer();
            // If either the ShopId or Feedback fails TextUtils.HasContent, the container is
            // returned with no order in it.
            if (TextUtils.HasContent(task.Item.ShopId) && TextUtils.HasContent(Feedback))
            {
                var orders = BasisContainer.CreateElement("orders");
                var order = BasisContainer.CreateElement("order");

                var orderID = BasisContainer.CreateElement("orderID");
                orderID.InnerText = task.Item.ShopId;
                order.AppendChild(orderID);

                var rating = BasisContainer.CreateElement("rating");
                rating.InnerText = "positiv";
                order.AppendChild(rating);

                var ratingText = BasisContainer.CreateElement("ratingText");
                // Wrapping the text in a CDATA section stops characters such as < and & in the
                // feedback from being parsed as markup.
                var cData = BasisContainer.CreateCDataSection(Feedback);
                ratingText.AppendChild(cData);
                order.AppendChild(ratingText);

                orders.AppendChild(order);
                xml.AppendChild(orders);
            }
            BasisContainer.AppendChild(xml);
            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            // Success carries no value, so null is passed on.
            task?.OnSuccess(null);
        }

        protected override void OnError(string error, string query)
        {
            // The whole server message becomes a single ItemError, unlike in AuctionDelete, which
            // splits messages on '|'.
            task?.OnError(new ItemError(error, false).ToList());
        }

        #endregion

        #region Private Fields

        private readonly ResultTask<Bestellung> task;

        #endregion
    }
}
