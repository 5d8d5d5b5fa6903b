/*
 * Empty ShopSettings subclass; every setting is inherited from the base.
 */
namespace Draderel.Common.Settings.Shops
{
    public class YategoShopSettings : ShopSettings
    {
    }
}
