/*
 * Declares only a public API version constant, "v1", and nothing else.
 */
namespace Draderel.Marketplace.Otto_Market.Model {
	public class OttoMarketProduct {
		public const string API_VERSION = "v1";
	}
}
