/*
 * Deletes Hood auctions in one batch. Items queued through AddArtikel become auction IDs in the
 * request XML, and whichever outcome hook runs reports back to every queued task. The success
 * paths notify each task and empty the queue. The error path maps the server's message to one set
 * of item errors and gives that same set to each queued task.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Constants;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using System.Xml;

namespace Draderel.Marketplace.Hood.Requests
{
    internal class AuctionDelete : HoodRequest
    {
        public override string FunctionName => "auctionDelete";
        /// <summary>
        /// Stored in ToXml and used only as the logging context in OnError.
        /// </summary>
        private UShop Shop;

        /// <summary>
        /// Queues the item, whose ShopId is read later, when ToXml builds the request.
        /// </summary>
        public void AddArtikel(ResultTask<Artikel> artikel)
        {
            artikelIds.Add(artikel);
        }

        #region Protected Methods

        protected override XmlDocument ToXml(UShop shop)
        {
            Shop = shop;
            var xml = CreateApiContainer();

            var auctions = BasisContainer.CreateElement("auctions");
            // Adds one auction element per queued task, in queue order. With nothing queued, the
            // auctions element is sent empty.
            foreach (var nextArtikel in artikelIds)
            {
                var artikel = nextArtikel.Item;

                var auction = BasisContainer.CreateElement("auction");

                var auctionID = BasisContainer.CreateElement("auctionID");
                auctionID.InnerText = artikel.ShopId;
                auction.AppendChild(auctionID);

                auctions.AppendChild(auction);

                // Counts each auction written into the request.
                AuctionsCount++;
            }
            xml.AppendChild(auctions);

            BasisContainer.AppendChild(xml);
            return BasisContainer;
        }
        protected override void SetSuccess()
        {
            try
            {
                // Each task has its own try, so one failing callback does not stop the others from
                // being notified or the queue from being cleared.
                foreach (var nextArtikel in artikelIds)
                {
                    try
                    {
                        var artikel = nextArtikel.Item;
                        nextArtikel.OnSuccess(artikel.ShopId);
                    }
                    catch
                    {
                    }
                }
                artikelIds.Clear();
            }
            catch
            {
            }
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            // Wenn wir hier ankommen ist ein Arikel gelöscht worden.
            foreach (var nextArtikel in artikelIds)
            {
                // Unlike SetSuccess, this path passes null instead of the item's ShopId.
                nextArtikel.OnSuccess(null);
            }
            artikelIds.Clear();
        }

        protected override void OnError(string error, string query)
        {
            
            Log.Warning($"Query was: {query}", Shop);
            foreach (var nextArtikel in artikelIds)
            {
                // The checks run in this order, so a message that matches several of them is
                // classified by the first match. The same classification is repeated for every
                // queued task.
                if (error.Contains("No auctions found in Request"))
                {
                    nextArtikel.OnError(ItemError.Sonstiges.Kommunikation.NoProductsInRequest.ToList());
                }
                else if (error.Contains("wurde bereits gelöscht") || error.Contains("wurde nicht gefunden") || error.Contains("exestiert nicht") || error.Contains("#xf6;scht"))
                {
                    nextArtikel.OnError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                }
                else if (error.Contains("auctionID not numeric"))
                {
                    nextArtikel.OnError(ItemError.Artikel.Allgemeines.ShopIdIsInvalid.ToList());
                }
                else if (error.Contains("|"))
                {
                    try
                    {
                        var pErrors = new List<ItemError>();
                        // For example, "A|B" becomes two ItemErrors, "A" and "B".
                        var pParts = error.Split('|');
                        foreach (var nextPart in pParts)
                            pErrors.Add(new ItemError(nextPart, false));

                        nextArtikel.OnError(pErrors);
                    }
                    catch
                    {
                        nextArtikel.OnError(new ItemError(error, false).ToList());
                    }
                }
                else
                {
                    nextArtikel.OnError(new ItemError(error, false).ToList());
                }
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the tasks waiting for this request's outcome. AddArtikel fills the list and
        /// SetSuccess and ParseResponse empty it, but OnError leaves it as it is.
        /// </summary>
        private readonly List<ResultTask<Artikel>> artikelIds = new List<ResultTask<Artikel>>();

        #endregion
    }
}
