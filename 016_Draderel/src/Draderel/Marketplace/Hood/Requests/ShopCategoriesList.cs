/*
 * Requests the shop's category tree from Hood in XML format. The whole reply document is kept
 * unparsed in ResponseCategories, for the caller to read after the call.
 */
using System.Xml;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class ShopCategoriesList : HoodRequest
    {
        private XmlDocument responseCategories;
        public override string FunctionName => "shopCategoriesList";

        public XmlDocument ResponseCategories
        {
            get => responseCategories;
            set => responseCategories = value;
        }

        protected override XmlDocument ToXml(UShop shop)
        {
            var container = CreateApiContainer();

            var formatEle = BasisContainer.CreateElement("format");
            // The format element asks for XML, which matches the XmlDocument kept in
            // ResponseCategories.
            formatEle.InnerText = "xml";
            container.AppendChild(formatEle);

            BasisContainer.AppendChild(container);

            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            responseCategories = responseFromServer;
        }

        protected override void OnError(string error, string query)
        {
        }
    }
}
