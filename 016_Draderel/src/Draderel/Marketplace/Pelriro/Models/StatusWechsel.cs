/*
 * Maps the sku, productType and state columns of a CSV onto StatusWechsel. All three stay text, so
 * no value fails conversion.
 */
using CsvHelper.Configuration;

namespace Draderel.Marketplace.Pelriro.Models {
	public class StatusWechsel {
		public string Sku { get; set; } //sku
		public string ProductType { get; set; } //productType
		public string State { get; set; } //state
	}

	public class StateWechselClassMap : ClassMap<StatusWechsel> {
		public StateWechselClassMap(){
			Map( m => m.Sku, true).Name( "sku");
			Map( m => m.ProductType, true).Name( "productType");
			Map( m => m.State, true).Name( "state");
		}

	}

}
