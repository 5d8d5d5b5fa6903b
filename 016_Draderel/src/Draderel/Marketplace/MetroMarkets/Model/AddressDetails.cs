using System;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Marketplace.MetroMarkets.Model
{
	/// <summary>
	/// One address of an order (shipping or billing) as the marketplace sends it.
	/// </summary>
	public class AddressDetails
	{
		[JsonProperty(PropertyName = "firstName")]
		public string FirstName { get; set; }

		[JsonProperty(PropertyName = "lastName")]
		public string LastName { get; set; }

		[JsonProperty(PropertyName = "companyName")]
		public string CompanyName { get; set; }

		[JsonProperty(PropertyName = "addressLine1")]
		public string AddressLine1 { get; set; }

		[JsonProperty(PropertyName = "addressLine2")]
		public string AddressLine2 { get; set; }

		[JsonProperty(PropertyName = "zipCode")]
		public string ZipCode { get; set; }

		[JsonProperty(PropertyName = "city")]
		public string City { get; set; }

		[JsonProperty(PropertyName = "country")]
		public string Country { get; set; }

		[JsonProperty(PropertyName = "phone")]
		public string Phone { get; set; }

		/// <summary>
		/// The street line goes to Straße as sent (it holds the house number too); the second line
		/// becomes the note. The country is an ISO code.
		/// </summary>
		public Adresse ToAdresse(UShop shop)
		{
			try
			{
				return new Adresse
				{
					Straße = AddressLine1,
					Anmerkung = AddressLine2,
					PLZ = ZipCode,
					Ort = City,
					Land = Land.GetLandFromIso(Country),
				};
			}
			catch (Exception e)
			{
				Log.Warning("AddressDetails.ToAdresse():\r\n" + e.Message, shop);
				return null;
			}
		}

		public override string ToString()
		{
			return $"{FirstName} {LastName} {CompanyName}, {AddressLine1} {AddressLine2}, {ZipCode} {City}, {Country}";
		}
	}
}
