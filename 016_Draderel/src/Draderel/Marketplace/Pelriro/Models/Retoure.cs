/*
 * Maps each row of a return CSV onto a Retoure through RetoureClassMap. During reading, quantity
 * and _returnId are converted to int and returnDate to DateTime.
 */
using CsvHelper.Configuration;
using System;

namespace Draderel.Marketplace.Pelriro.Models {
	public class Retoure {
		public string OrderNumber { get; set; } //orderNumber
		public string LineItemId { get; set; } //lineItemId
		public int Quantity { get; set; } //quantity
		public string Comment { get; set; } //comment
		public string ShipmentState { get; set; } //shipmentState
		/// <summary>
		/// The date is parsed with the culture set on the CsvHelper reader, so a format that
		/// culture does not accept fails the row.
		/// </summary>
		public DateTime ReturnDate { get; set; } //returnDate
		public string ReturnTrackingId { get; set; } //returnTrackingId
		public int _returnId { get; set; } //_returnId
	}

	public class RetoureClassMap : ClassMap<Retoure> {
		public RetoureClassMap(){
			Map( m => m.OrderNumber, true).Name( "orderNumber");
			Map( m => m.LineItemId, true).Name( "lineItemId");
			Map( m => m.Quantity, true).Name( "quantity");
			Map( m => m.Comment, true).Name( "comment");
			Map( m => m.ShipmentState, true).Name( "shipmentState");
			Map( m => m.ReturnDate, true).Name( "returnDate");
			Map( m => m.ReturnTrackingId, true).Name( "returnTrackingId");
			Map( m => m._returnId, true).Name( "_returnId");
		}

	}

}
