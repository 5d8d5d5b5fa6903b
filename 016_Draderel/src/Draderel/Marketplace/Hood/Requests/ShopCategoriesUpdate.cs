/*
 * Renames a shop category on Hood. ToXml sends the category's ShopId together with its shortened
 * name, and ParseResponse completes the ResultTask with the prodCatID that Hood returns. Failures,
 * whether an error message or a reply without an ID, are passed to the task as item errors.
 */
using System.Collections.Generic;
using System.Xml;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class ShopCategoriesUpdate : HoodRequest
    {
        private readonly Kategorie kategorie;
        private readonly ResultTask<Kategorie> task;

        internal ShopCategoriesUpdate(ResultTask<Kategorie> task)
        {
            this.task = task;
            kategorie = task.Item;
        }

        public override string FunctionName => "shopCategoriesUpdate";

        protected override XmlDocument ToXml(UShop shop)
        {
            var container = CreateApiContainer();

            // Both elements depend on ShopId: when it is the empty string, the container is sent
            // without any category data.
            if (kategorie.ShopId != string.Empty)
            {
                var prodCatIdEle = BasisContainer.CreateElement("prodCatID");
                prodCatIdEle.InnerText = kategorie.ShopId;

                var prodCatNameEle = BasisContainer.CreateElement("prodCatName");
                // The name is prepared as for inserting: Cut with a limit of 30, then StripHtml.
                prodCatNameEle.InnerText = kategorie.Name.Cut(30, Points.KURZ, true).StripHtml();

                container.AppendChild(prodCatIdEle);
                container.AppendChild(prodCatNameEle);
            }

            BasisContainer.AppendChild(container);

            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            var shopId = FindNode(responseFromServer, "prodCatID").InnerText;
            // An ID without content in the reply fails the task with "Hood returned no id" rather
            // than completing it.
            if (TextUtils.HasContent(shopId))
            {
                task.OnSuccess(shopId);
                return;
            }

            task.OnError(new ItemError("Hood returned no id").ToList());
        }

        protected override void OnError(string error, string query)
        {
            // A message like "a|b" is split into one item error per part; if building that list
            // throws, the unsplit message is reported as one error.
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
