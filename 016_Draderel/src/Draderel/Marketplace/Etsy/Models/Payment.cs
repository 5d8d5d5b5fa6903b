using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// A payment of a receipt; the amounts are in cents.
	/// </summary>
	public class Payment
	{
		public long payment_id { get; set; }
		public long receipt_id { get; set; }
		public long amount_gross { get; set; }
		public long adjusted_gross { get; set; }

		/// <summary>
		/// Returns an empty list when the request fails; the failure is logged.
		/// </summary>
		public static List<Payment> FindShopPaymentByReceipt(EtsyConnector connector, long shopId, long receiptId, UShop shop)
		{
			// This starts empty, so a failed request or a callback that never runs returns an
			// empty list rather than null; on OK it is replaced by the deserialized results.
			var result = new List<Payment>();

			connector.RequestAuth($"shops/{shopId}/receipts/{receiptId}/payments", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = Serializer.DeserializeEtsy<List<Payment>>(json["results"].ToString());
				}
				else
				{
					// Only a warning is logged, tagged with the shop, so callers cannot tell a
					// failure from a receipt with no payments.
					Log.Warning("FindShopPaymentByReceipt failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), shop);
				}
			});
			return result;
		}
	}

	/// <summary>
	/// A change of a payment, such as a refund.
	/// </summary>
	public class PaymentAdjustment
	{
		public long payment_adjustment_id { get; set; }
		public long payment_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string status { get; set; }

		/// <summary>
		/// Item1 holds the error text and Item2 the adjustments; one of them is null. The result is
		/// null if the callback never ran.
		/// </summary>
		public static Tuple<string, List<PaymentAdjustment>> FindPaymentAdjustments(EtsyConnector connector, long paymentId)
		{
			Tuple<string, List<PaymentAdjustment>> result = null;

			connector.RequestAuth($"payments/{paymentId}/adjustments", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, List<PaymentAdjustment>>(null, Serializer.DeserializeEtsy<List<PaymentAdjustment>>(json["results"].ToString()));
				}
				else
				{
					var message = "FindPaymentAdjustments failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, List<PaymentAdjustment>>(message, null);
				}
			});
			return result;
		}
	}
}
