/*
 * Result types and endpoint choices for the DeepL translator.
 */
namespace Draderel.Addon.Translator
{
    public enum DeepLType
    {
        success,
        error
    }

    public enum DeepLEndpoint
    {
        Translation,
        Status
    }
}
