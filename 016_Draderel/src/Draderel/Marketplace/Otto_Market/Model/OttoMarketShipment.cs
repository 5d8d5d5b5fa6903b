/*
 * Internal class holding nothing but an API version constant, "v1".
 */
namespace Draderel.Marketplace.Otto_Market.Model {
	class OttoMarketShipment {
		public const string API_VERSION = "v1";
	}
}
