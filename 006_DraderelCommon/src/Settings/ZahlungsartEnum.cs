namespace Draderel.Common.Settings
{
  /// <summary>
  /// How the payment method of an imported order is named in the inventory (ShopSettings.Zahlungsart):
  /// by the marketplace's name (the default, 0), by the inventory's payment method, or by both
  /// ("marketplace: payment method").
  /// </summary>
  public enum ZahlungsartEnum
  {
    Marketplace = 0,
    ZahlungsartWawi = 1,
    MarketplaceNameZahlungsartWawi = 2
  }
}
