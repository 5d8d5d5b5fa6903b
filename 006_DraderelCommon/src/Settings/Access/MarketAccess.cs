/*
 * Common base for the access classes here; it adds nothing to SettingsBase.
 */
namespace Draderel.Common.Settings.Access
{
    public class MarketAccess : SettingsBase
    {
        
    }
}
