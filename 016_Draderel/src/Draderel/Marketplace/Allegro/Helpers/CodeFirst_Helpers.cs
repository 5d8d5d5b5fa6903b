/*
 * Callbacks that receive a token, or an acceptance URL with a result.
 */
namespace Draderel.Marketplace.Allegro.Helpers
{
	internal delegate void TokenDelegate(Token token);
	internal delegate void DataAuthorisationApplicationDelegate(string urlToAcceptanceApplication, bool result);
}
