/*
 * Describes one row of a household-product CSV sheet and tells CsvHelper how each column header
 * binds to a property. HaushaltsProdukt is a flat set of string properties.
 * HaushaltsProduktClassMap, once registered on a CsvHelper context, gives every property its
 * header name, including headers such as name.de that cannot be C# identifiers. Because every
 * property is a string, reading never fails on type conversion: numbers, codes and units arrive as
 * raw cell text, and any parsing is left to whoever consumes the object.
 */
using CsvHelper.Configuration;

namespace Draderel.Marketplace.Pelriro.Models {
	/// <summary>
	/// All properties are strings, so numeric-looking cells keep exactly what the sheet held. A
	/// Gtin such as 0401234567890 keeps its leading zero, and an empty cell becomes an empty string
	/// instead of a conversion error.
	/// </summary>
	public class HaushaltsProdukt {
		public string ProductType { get; set; } //productType
		public string BrandKey { get; set; } //BrandKey
		/// <summary>
		/// The property drops the dot from its header, so name.de becomes Namede. Only the Name
		/// call in the class map links the two, so changing the header string there breaks binding
		/// for this column.
		/// </summary>
		public string Namede { get; set; } //name.de
		public string Descriptionde { get; set; } //description.de
		public string Images { get; set; } //images
		public string Gtin { get; set; } //Gtin
		public string Sku { get; set; } //sku
		public string Tax { get; set; } //tax
		public string VariantId { get; set; } //variantId
		public string VariantAttribute { get; set; } //VariantAttribute
		public string FamilyID { get; set; } //FamilyID
		public string GroupID { get; set; } //GroupID
		public string GroupAttribute { get; set; } //GroupAttribute
		public string Warning { get; set; } //Warning
		public string ProductImageInformation { get; set; } //ProductImageInformation
		public string Color { get; set; } //Color
		public string FilterColor { get; set; } //FilterColor
		public string Motive { get; set; } //Motive
		public string Material { get; set; } //Material
		public string NonfoodCustomProductFlag { get; set; } //NonfoodCustomProductFlag
		public string ConsumerUsageStorageInstructions { get; set; } //ConsumerUsageStorageInstructions
		public string Power { get; set; } //Power
		public string PowerUOM { get; set; } //PowerUOM
		public string GeneralSize { get; set; } //GeneralSize
		/// <summary>
		/// Measures come as a value column plus a separate unit column with an EOM or UOM suffix,
		/// for example DepthOfProduct "30" with DepthOfProductEOM "cm". Both are plain strings, and
		/// nothing here checks that a pair fits together.
		/// </summary>
		public string DepthOfProduct { get; set; } //DepthOfProduct
		public string DepthOfProductEOM { get; set; } //DepthOfProductEOM
		public string HeightofProduct { get; set; } //HeightofProduct
		public string HeightofProductEOM { get; set; } //HeightofProductEOM
		public string WidthOfProduct { get; set; } //WidthOfProduct
		public string WidthOfProductEOM { get; set; } //WidthOfProductEOM
		public string LengthOfProduct { get; set; } //LengthOfProduct
		public string LengthOfProductEOM { get; set; } //LengthOfProductEOM
		public string Diameter { get; set; } //Diameter
		public string DiameterUOM { get; set; } //DiameterUOM
		public string DimensionOfProduct { get; set; } //DimensionOfProduct
		/// <summary>
		/// Volume and Volumeto are separate columns that share VolumeUOM as their one unit column.
		/// </summary>
		public string Volume { get; set; } //Volume
		public string Volumeto { get; set; } //Volumeto
		public string VolumeUOM { get; set; } //VolumeUOM
		public string ScopeOfDelivery { get; set; } //ScopeOfDelivery
		public string Fassung { get; set; } //Fassung
		public string Mpn { get; set; } //Mpn
		public string NameOfManufacturer { get; set; } //NameOfManufacturer
		public string ContactName { get; set; } //ContactName
		public string CommunicationAddress { get; set; } //CommunicationAddress
		public string Access { get; set; } //Access
		public string Care { get; set; } //Care
		public string Energiezufuhr { get; set; } //Energiezufuhr
		public string Equipment { get; set; } //Equipment
		public string GtinType { get; set; } //GtinType
		public string Inch { get; set; } //Inch
		public string KnifeBladeLength { get; set; } //KnifeBladeLength
		public string Licence { get; set; } //Licence
		public string PackageSize { get; set; } //PackageSize
		public string PartnerCategory { get; set; } //PartnerCategory
		public string Piece { get; set; } //Piece
		public string ProductWeight { get; set; } //ProductWeight
		public string ProductWeightUOM { get; set; } //ProductWeightUOM
		public string RegulatedProductName { get; set; } //RegulatedProductName
		public string Serie { get; set; } //Serie
		public string ShopItemUrl { get; set; } //ShopItemUrl
		public string Specifics { get; set; } //Specifics
		public string TradeItemCountryOfOrigin { get; set; } //TradeItemCountryOfOrigin
		public string Usage { get; set; } //Usage
		public string Variety { get; set; } //Variety
		public string WarrantyDuration { get; set; } //WarrantyDuration
		public string WarrantyDurationUOM { get; set; } //WarrantyDurationUOM


	}

	/// <summary>
	/// Once registered on a CsvHelper context, this map replaces automatic mapping for
	/// HaushaltsProdukt. Only the members listed in the constructor are read or written, each under
	/// the header given by Name.
	/// </summary>
	public class HaushaltsProduktClassMap : ClassMap<HaushaltsProdukt> {
		/// <summary>
		/// The second argument, true, makes Map reuse an existing member map for the same property
		/// instead of adding another one. Mapping a property twice therefore only changes the
		/// settings of its single entry.
		/// </summary>
		public HaushaltsProduktClassMap(){
			// Header names are matched as written. productType, sku and tax start lowercase while
			// most others start uppercase, so a sheet with different capitalisation does not bind
			// unless the reader configuration normalises headers.
			Map( m => m.ProductType, true).Name( "productType");
			Map( m => m.BrandKey, true).Name( "BrandKey");
			// Dotted headers such as name.de are matched by their literal text; no nested object
			// is involved.
			Map( m => m.Namede, true).Name( "name.de");
			Map( m => m.Descriptionde, true).Name( "description.de");
			Map( m => m.Images, true).Name( "images");
			Map( m => m.Gtin, true).Name( "Gtin");
			Map( m => m.Sku, true).Name( "sku");
			Map( m => m.Tax, true).Name( "tax");
			Map( m => m.VariantId, true).Name( "variantId");
			Map( m => m.VariantAttribute, true).Name( "VariantAttribute");
			Map( m => m.FamilyID, true).Name( "FamilyID");
			Map( m => m.GroupID, true).Name( "GroupID");
			Map( m => m.GroupAttribute, true).Name( "GroupAttribute");
			Map( m => m.Warning, true).Name( "Warning");
			Map( m => m.ProductImageInformation, true).Name( "ProductImageInformation");
			Map( m => m.Color, true).Name( "Color");
			Map( m => m.FilterColor, true).Name( "FilterColor");
			Map( m => m.Motive, true).Name( "Motive");
			Map( m => m.Material, true).Name( "Material");
			Map( m => m.NonfoodCustomProductFlag, true).Name( "NonfoodCustomProductFlag");
			Map( m => m.ConsumerUsageStorageInstructions, true).Name( "ConsumerUsageStorageInstructions");
			Map( m => m.Power, true).Name( "Power");
			Map( m => m.PowerUOM, true).Name( "PowerUOM");
			Map( m => m.GeneralSize, true).Name( "GeneralSize");
			Map( m => m.DepthOfProduct, true).Name( "DepthOfProduct");
			Map( m => m.DepthOfProductEOM, true).Name( "DepthOfProductEOM");
			Map( m => m.HeightofProduct, true).Name( "HeightofProduct");
			Map( m => m.HeightofProductEOM, true).Name( "HeightofProductEOM");
			Map( m => m.WidthOfProduct, true).Name( "WidthOfProduct");
			Map( m => m.WidthOfProductEOM, true).Name( "WidthOfProductEOM");
			Map( m => m.LengthOfProduct, true).Name( "LengthOfProduct");
			Map( m => m.LengthOfProductEOM, true).Name( "LengthOfProductEOM");
			Map( m => m.Diameter, true).Name( "Diameter");
			Map( m => m.DiameterUOM, true).Name( "DiameterUOM");
			Map( m => m.DimensionOfProduct, true).Name( "DimensionOfProduct");
			Map( m => m.Volume, true).Name( "Volume");
			Map( m => m.Volumeto, true).Name( "Volumeto");
			Map( m => m.VolumeUOM, true).Name( "VolumeUOM");
			Map( m => m.ScopeOfDelivery, true).Name( "ScopeOfDelivery");
			Map( m => m.Fassung, true).Name( "Fassung");
			Map( m => m.Mpn, true).Name( "Mpn");
			Map( m => m.NameOfManufacturer, true).Name( "NameOfManufacturer");
			Map( m => m.ContactName, true).Name( "ContactName");
			Map( m => m.CommunicationAddress, true).Name( "CommunicationAddress");
			Map( m => m.Access, true).Name( "Access");
			Map( m => m.Care, true).Name( "Care");
			Map( m => m.Energiezufuhr, true).Name( "Energiezufuhr");
			Map( m => m.Equipment, true).Name( "Equipment");
			Map( m => m.GtinType, true).Name( "GtinType");
			Map( m => m.Inch, true).Name( "Inch");
			Map( m => m.KnifeBladeLength, true).Name( "KnifeBladeLength");
			Map( m => m.Licence, true).Name( "Licence");
			Map( m => m.PackageSize, true).Name( "PackageSize");
			Map( m => m.PartnerCategory, true).Name( "PartnerCategory");
			Map( m => m.Piece, true).Name( "Piece");
			Map( m => m.ProductWeight, true).Name( "ProductWeight");
			Map( m => m.ProductWeightUOM, true).Name( "ProductWeightUOM");
			Map( m => m.RegulatedProductName, true).Name( "RegulatedProductName");
			Map( m => m.Serie, true).Name( "Serie");
			Map( m => m.ShopItemUrl, true).Name( "ShopItemUrl");
			Map( m => m.Specifics, true).Name( "Specifics");
			Map( m => m.TradeItemCountryOfOrigin, true).Name( "TradeItemCountryOfOrigin");
			Map( m => m.Usage, true).Name( "Usage");
			Map( m => m.Variety, true).Name( "Variety");
			Map( m => m.WarrantyDuration, true).Name( "WarrantyDuration");
			// A new column needs both a property in the class and a Map call here. Otherwise it is
			// ignored on read and left out on write.
			Map( m => m.WarrantyDurationUOM, true).Name( "WarrantyDurationUOM");
		}

	}

}
