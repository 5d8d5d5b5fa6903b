/*
 * Creates a shop category on Hood under its parent category and hands the ID that Hood assigns
 * back to the ResultTask. ToXml sends the parent's ShopId and the shortened name. ParseResponse
 * reads prodCatID from the reply and completes the task with it, or fails the task when no ID came
 * back.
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
    internal class ShopCategoriesInsert : HoodRequest
    {
        private readonly Kategorie kategorie;
        private readonly ResultTask<Kategorie> task;

        internal ShopCategoriesInsert(ResultTask<Kategorie> task)
        {
            this.task = task;
            kategorie = task.Item;
        }

        public override string FunctionName => "shopCategoriesInsert";

        protected override XmlDocument ToXml(UShop shop)
        {
            var container = CreateApiContainer();
            var parentIDEle = BasisContainer.CreateElement("parentID");
            // The parent's ShopId is used only when there is a parent and its ShopId has content;
            // otherwise "0" is sent as parentID.
            if (kategorie.OberKategorie != null &&
                TextUtils.HasContent(kategorie.OberKategorie.ShopId))
                parentIDEle.InnerText = kategorie.OberKategorie.ShopId;
            else
                parentIDEle.InnerText = "0";

            var prodCatIdEle = BasisContainer.CreateElement("prodCatName");
            // The name goes through Cut with a limit of 30 and then through StripHtml, in that
            // order.
            prodCatIdEle.InnerText = kategorie.Name.Cut(30, Points.KURZ, true).StripHtml();

            container.AppendChild(parentIDEle);
            container.AppendChild(prodCatIdEle);

            BasisContainer.AppendChild(container);

            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            var shopId = FindNode(responseFromServer, "prodCatID").InnerText;
            // An ID text without content is treated as a failure, so this method completes the
            // task only with an actual ID.
            if (TextUtils.HasContent(shopId))
            {
                task.OnSuccess(shopId);
                return;
            }

            task.OnError(new ItemError("Hood returned no id").ToList());
        }

        protected override void OnError(string error, string query)
        {
            // This splits errors the same way as the other category requests: "a|b" gives two item
            // errors, and if building the list throws, the whole message becomes one error.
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
