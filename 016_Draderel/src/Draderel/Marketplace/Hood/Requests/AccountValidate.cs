/*
 * Asks the Hood API to validate the shop's account and hands the text of the maxProducts element
 * in the response to the callback given at construction. The error hook and the success hook never
 * call that callback.
 */
using Draderel.Common.Database.Unicorn;
using System.Xml;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class AccountValidate : HoodRequest
    {
        public override string FunctionName => "accountValidate";
        public AccountValidate(System.Action<string> onSuccess)
        {
            this.onSuccess = onSuccess;
        }

        #region Private Fields

        private readonly System.Action<string> onSuccess;

        #endregion

        #region Protected Methods

        protected override XmlDocument ToXml(UShop shop)
        {
            var xml = CreateApiContainer();
            BasisContainer.AppendChild(xml);
            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            // If the response is null or has no /response/account/maxProducts node, null is passed
            // to the callback unchanged.
            var maxProducts = responseFromServer?.SelectSingleNode("/response/account/maxProducts")?.InnerText;
            onSuccess.Invoke(maxProducts);
        }

        protected override void OnError(string error, string query)
        {
        }

        #endregion
    }
}
