/*
 * Asks the Hood API to delete a shop category and reports the result through the ResultTask whose
 * Item is that category. The request carries the category's ShopId. A successful reply completes
 * the task with no value, and an error message is turned into a list of item errors.
 */
using System.Collections.Generic;
using System.Xml;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class ShopCategoriesDelete : HoodRequest
    {
        private readonly Kategorie kategorie;
        private readonly ResultTask<Kategorie> task;

        internal ShopCategoriesDelete(ResultTask<Kategorie> task)
        {
            this.task = task;
            kategorie = task.Item;
        }

        public override string FunctionName => "shopCategoriesDelete";

        protected override XmlDocument ToXml(UShop shop)
        {
            var container = CreateApiContainer();

            // When ShopId is the empty string, no prodCatID element is added, so the container is
            // sent without an ID.
            if (kategorie.ShopId != string.Empty)
            {
                var prodCatIdEle = BasisContainer.CreateElement("prodCatID");
                prodCatIdEle.InnerText = kategorie.ShopId;

                container.AppendChild(prodCatIdEle);
            }

            BasisContainer.AppendChild(container);

            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            task.OnSuccess(null);
        }

        protected override void OnError(string error, string query)
        {
            // A message such as "a|b" becomes two errors, "a" and "b"; if building that list
            // throws, the whole message is reported as a single error instead.
            if (error.Contains("|"))
                try
                {
                    var itemerrors = new List<ItemError>();
                    foreach (var e in error.Split('|'))
                        itemerrors.Add(new ItemError(e));
                    task.OnError(itemerrors);
                }
                catch
                {
                    task.OnError(new ItemError(error).ToList());
                }
            else
                task.OnError(new ItemError(error).ToList());
        }
    }
}
