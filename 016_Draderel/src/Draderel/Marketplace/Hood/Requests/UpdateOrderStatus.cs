/*
 * Sends one order status change to Hood: marked as paid, shipped with optional tracking data, or
 * cancelled. Each constructor takes a different kind of ResultTask, stores it in its own field,
 * sets the matching flag and takes the order's ShopId as OrderId. ToXml turns the flags into a
 * single statusAction for that order. ParseResponse or OnError then notify the one task that was
 * stored, since the other two fields stay null.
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
    internal class UpdateOrderStatus : HoodRequest
    {
        /// <summary>
        /// Maps shipping providers to the carrier names written into the request; a provider
        /// missing from this table yields no carrier element, only the tracking code.
        /// </summary>
        private static readonly Dictionary<VersandDienstleister, string> allowedLogistiker = new Dictionary<VersandDienstleister, string>
        {
            { VersandDienstleister.DHL, "DHL" },
            { VersandDienstleister.HERMES, "Hermes" },
            { VersandDienstleister.UPS, "UPS" },
            { VersandDienstleister.DPD, "DPD" },
            { VersandDienstleister.GLS, "GLS" },
            { VersandDienstleister.DHL_EXPRESS, "Deutsche Post" },
            { VersandDienstleister.FEDEX, "FedEx" },
            { VersandDienstleister.ILOXX, "iloxx" },
            { VersandDienstleister.TNT_FOLGIO, "TNT" },
        };

        /// <summary>
        /// Only one of these three is set per instance, depending on which constructor ran.
        /// </summary>
        private readonly ResultTask<BestellungsInfo> task1;
        private readonly ResultTask<BestellVersandInfo, VersandInfo, List<ItemError>> task2;
        private readonly ResultTask<Storno> task3;

        private bool bezahlt;
        private string order_id;
        private bool storniert;
        private string trackingCode;
        private bool versendet;

        private string carrier;

        public override string FunctionName => "updateOrderStatus";

        public string OrderId
        {
            get => order_id;
            set => order_id = value;
        }

        public bool Bezahlt
        {
            get => bezahlt;
            set => bezahlt = value;
        }

        public bool Versendet
        {
            get => versendet;
            set => versendet = value;
        }

        public bool Storniert
        {
            get => storniert;
            set => storniert = value;
        }

        public string TrackingCode
        {
            get => trackingCode;
            set => trackingCode = value;
        }

        public string Carrier
        {
            get => carrier;
            set => carrier = value;
        }

        internal UpdateOrderStatus(ResultTask<BestellungsInfo> task)
        {
            task1 = task;
            Bezahlt = true;
            OrderId = task.Item.Bestellung.ShopId;
        }

        internal UpdateOrderStatus(ResultTask<BestellVersandInfo, VersandInfo, List<ItemError>> task, UShop shop)
        {
            task2 = task;
            Versendet = true;
            OrderId = task.Item.Bestellung.ShopId;

            var found = false;
            // Takes the first tracking number found across all delivery notes and their shipping
            // infos. found is set before the carrier is mapped, so even if mapping throws, later
            // entries are skipped and that first number stays as TrackingCode.
            foreach (var info in task.Item.LieferscheinVersandInfos)
                if (!found && info.VersandInfos != null)
                    foreach (var subInfo in info.VersandInfos)
                        if (!found && subInfo.TrackingNummer.HasContent())
                            try
                            {
                                TrackingCode = subInfo.TrackingNummer;
                                found = true;
                                var versDl = subInfo.TryMapVersandDienstleister();
                                // A provider that is not in the table leaves Carrier unset.
                                if (allowedLogistiker.ContainsKey(versDl))
                                    Carrier = allowedLogistiker[versDl];
                            }
                            catch (System.Exception e)
                            {
                                // A failure here is logged as a warning and does not stop
                                // construction; the request can still be sent, possibly without
                                // tracking data.
                                Log.Warning(e, shop);
                            }
        }

        internal UpdateOrderStatus(ResultTask<Storno> task)
        {
            task3 = task;
            Storniert = true;
            OrderId = task.Item.Bestellung.ShopId;
        }

        protected override XmlDocument ToXml(UShop shop)
        {
            var container = CreateApiContainer();

            // Without an OrderId, no orders element is added to the container.
            if (TextUtils.HasContent(order_id))
            {
                var ordersEle = BasisContainer.CreateElement("orders");
                var orderEle = BasisContainer.CreateElement("order");
                var orderIdEle = BasisContainer.CreateElement("orderID");
                var statusActionEle = BasisContainer.CreateElement("statusAction");
                var sendEmailEle = BasisContainer.CreateElement("sendEmail");
                var messageTextEle = BasisContainer.CreateElement("messageText");

                // These lines make the flags mutually exclusive, with cancelled taking priority
                // over shipped and shipped over paid. For example, Versendet and Bezahlt both true
                // ends with only versendet true, and all three true ends with only storniert true.
                if (storniert) bezahlt = false;
                if (storniert) versendet = false;
                if (versendet) bezahlt = false;
                if (versendet) storniert = false;
                if (bezahlt) versendet = false;
                if (bezahlt) storniert = false;

                // If no flag is set, the action falls back to "cancelationPending", but without
                // the cancelationReason element, because storniert is false.
                var action = bezahlt ? "payed" : versendet ? "completed" : "cancelationPending";
                orderIdEle.InnerText = order_id;
                statusActionEle.InnerText = action;
                sendEmailEle.InnerText = "yes";
                messageTextEle.InnerText = "";

                orderEle.AppendChild(orderIdEle);
                orderEle.AppendChild(statusActionEle);
                orderEle.AppendChild(sendEmailEle);
                orderEle.AppendChild(messageTextEle);
                ordersEle.AppendChild(orderEle);

                if (storniert && action.Equals("cancelationPending"))
                {
                    var cancellationReasonEle = BasisContainer.CreateElement("cancelationReason");
                    cancellationReasonEle.InnerText = "revoked";
                    orderEle.AppendChild(cancellationReasonEle);
                }

                try
                {
                    // Tracking data is sent only for a shipped order with a tracking code, and the
                    // carrier element follows only when a carrier name was mapped. Exceptions are
                    // logged as warnings, and the request goes out with whatever was appended so
                    // far.
                    if (action.Equals("completed") && TrackingCode.HasContent())
                    {
                        var trackingCodeEle = BasisContainer.CreateElement("trackingCode");
                        trackingCodeEle.InnerText = TrackingCode;
                        orderEle.AppendChild(trackingCodeEle);
                        if (Carrier.HasContent())
                        {
                            var carrierEle = BasisContainer.CreateElement("carrier");
                            carrierEle.InnerText = Carrier;
                            orderEle.AppendChild(carrierEle);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Log.Warning(e, shop);
                }

                container.AppendChild(ordersEle);
            }

            BasisContainer.AppendChild(container);

            return BasisContainer;
        }

        protected override void SetSuccess()
        {
        }

        protected override void ParseResponse(XmlDocument responseFromServer)
        {
            // Exactly one task is non-null, so the reply completes only the task given to the
            // constructor, with no value.
            task1?.OnSuccess(null);
            task2?.OnSuccess(null);
            task3?.OnSuccess(null);
        }

        protected override void OnError(string error, string query)
        {
            // In the same way, the error message goes to the stored task only, as a single item
            // error.
            task1?.OnError(new ItemError(error).ToList());
            task2?.OnError(new ItemError(error).ToList());
            task3?.OnError(new ItemError(error).ToList());
        }
    }
}
