/*
 * Binds rows of a price CSV to Preis objects through PriceImportClassMap, mapping dotted headers
 * such as value.centAmount to flat properties.
 */
using CsvHelper.Configuration;

namespace Draderel.Marketplace.Pelriro.Models {
	public class Preis {
		public string VariantSku { get; set; } //variant-sku
		public string ValuecurrencyCode { get; set; } //value.currencyCode
		/// <summary>
		/// The amount is whole cents held in an int, so 12.99 is read as 1299. A cell with a
		/// decimal point, or a blank cell, fails conversion for that row.
		/// </summary>
		public int ValuecentAmount { get; set; } //value.centAmount
		public string CustomType { get; set; } //customType
		public string CustomFieldmeasureUnit { get; set; } //customField.measureUnit
		public int CustomFieldmeasureQuantity { get; set; } //customField.measureQuantity
		public int CustomFieldbasePriceCentAmount { get; set; } //customField.basePriceCentAmount
		public int CustomFieldbasePriceMeasureQuantity { get; set; } //customField.basePriceMeasureQuantity
		public string CustomFieldbasePriceMeasureUnit { get; set; } //customField.basePriceMeasureUnit
	}

	public class PriceImportClassMap : ClassMap<Preis> {
		/// <summary>
		/// The four int columns make this map strict, accepting only whole numbers there. The unit,
		/// currency and customType columns stay free text.
		/// </summary>
		public PriceImportClassMap(){
			Map( m => m.VariantSku, true).Name( "variant-sku");
			Map( m => m.ValuecurrencyCode, true).Name( "value.currencyCode");
			Map( m => m.ValuecentAmount, true).Name( "value.centAmount");
			Map( m => m.CustomType, true).Name( "customType");
			Map( m => m.CustomFieldmeasureUnit, true).Name( "customField.measureUnit");
			Map( m => m.CustomFieldmeasureQuantity, true).Name( "customField.measureQuantity");
			Map( m => m.CustomFieldbasePriceCentAmount, true).Name( "customField.basePriceCentAmount");
			Map( m => m.CustomFieldbasePriceMeasureQuantity, true).Name( "customField.basePriceMeasureQuantity");
			Map( m => m.CustomFieldbasePriceMeasureUnit, true).Name( "customField.basePriceMeasureUnit");
		}

	}

}
