/*
 * Serializable invoice line with identifiers, manufacturer, name, discount code, quantity, tax,
 * and per-unit net price and discount.
 */
using System;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
	[Serializable]
	public class RechnungsPosition
	{
		#region Properties

		/// <summary>
		/// Chains WithFallback in the order ShopId, ArtikelNummer, Ean, Mpn and ends with
		/// WithFallbackStringEmpty; ToString shows this value as the position's ID.
		/// </summary>
		public string IdentifierForBestellPosition => this.ShopId.WithFallback(this.ArtikelNummer).WithFallback(this.Ean).WithFallback(this.Mpn).WithFallbackStringEmpty();
		public string ShopId { get; set; }
		public string ArtikelNummer { get; set; }
		public string Ean { get; set; }
		public string Mpn { get; set; }
		public string Hersteller { get; set; }
		public string Name { get; set; }
		public string Rabattcode { get; set; }
		public decimal Menge { get; set; }
		public Steuer Steuer { get; set; } = null;

		#region Summen

		public decimal PreisPerUnitNetto { get; set; }
		public decimal RabattPerUnitNetto { get; set; }

		#endregion

		#endregion

		#region ToString

		public override string ToString()
		{
			return this.Name + " (ID: " + this.IdentifierForBestellPosition + ")";
		}
		#endregion
	}
}
