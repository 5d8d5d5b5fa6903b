/*
 * Holds the recipient address that CreateLabel fills from the label's delivery address and sends
 * in a shipment request.
 */
namespace Draderel.Logistican.shipcloud
{
	public class Address
    {
        public string company { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        /// <summary>
        /// Postnummer zum Packstation separieren
        /// </summary>
        public string care_of { get; set; }
        public string street { get; set; }
        public string street_no { get; set; }
        public string city { get; set; }
        public string zip_code { get; set; }
        /// <summary>
        /// CreateLabel puts the country's Iso2 code here.
        /// </summary>
        public string country { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        /// <summary>
        /// Two-letter state code
        /// </summary>
        public string state { get; set; }
    }
}
