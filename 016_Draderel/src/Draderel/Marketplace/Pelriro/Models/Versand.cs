using CsvHelper.Configuration;

namespace Draderel.Marketplace.Pelriro.Models {
	/// <summary>
	/// One row per item per parcel. Order, delivery and parcel data repeat on every item row of the
	/// same parcel.
	/// </summary>
	public class Versand {
		public string OrderNumber { get; set; } //orderNumber
		public int Deliveryid { get; set; } //delivery.id
		public int _itemGroupId { get; set; } //_itemGroupId
		public string Itemid { get; set; } //item.id
		public int Itemquantity { get; set; } //item.quantity
		/// <summary>
		/// The parcel id, size and weight columns are typed as int, so decimal sizes or weights or
		/// blank cells fail conversion on read.
		/// </summary>
		public int Parcelid { get; set; } //parcel.id
		public int Parcellength { get; set; } //parcel.length
		public int Parcelheight { get; set; } //parcel.height
		public int Parcelwidth { get; set; } //parcel.width
		public int Parcelweight { get; set; } //parcel.weight
		public string ParceltrackingId { get; set; } //parcel.trackingId
		public string Parcelcarrier { get; set; } //parcel.carrier
		/// <summary>
		/// Written as a number, not as true or false.
		/// </summary>
		public int ParcelisReturn { get; set; } //parcel.isReturn
	}

	public class VersandClassMap : ClassMap<Versand> {
		public VersandClassMap(){
			Map( m => m.OrderNumber, true).Name( "orderNumber");
			Map( m => m.Deliveryid, true).Name( "delivery.id");
			Map( m => m._itemGroupId, true).Name( "_itemGroupId");
			Map( m => m.Itemid, true).Name( "item.id");
			Map( m => m.Itemquantity, true).Name( "item.quantity");
			Map( m => m.Parcelid, true).Name( "parcel.id");
			Map( m => m.Parcellength, true).Name( "parcel.length");
			Map( m => m.Parcelheight, true).Name( "parcel.height");
			Map( m => m.Parcelwidth, true).Name( "parcel.width");
			Map( m => m.Parcelweight, true).Name( "parcel.weight");
			Map( m => m.ParceltrackingId, true).Name( "parcel.trackingId");
			Map( m => m.Parcelcarrier, true).Name( "parcel.carrier");
			Map( m => m.ParcelisReturn, true).Name( "parcel.isReturn");
		}

	}

}
