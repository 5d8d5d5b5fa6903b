/*
 * Internal class holding nothing but an API version constant, "v2".
 */
namespace Draderel.Marketplace.Otto_Market.Model {
	class OttoMarketReturn {
		public const string API_VERSION = "v2";
	}
}
