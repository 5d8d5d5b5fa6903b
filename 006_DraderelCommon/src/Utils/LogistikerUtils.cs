using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;

namespace Draderel.Common.Utils
{
  /// <summary>
  /// The carriers the programs know, and the one a carrier name, code or tracking address names.
  /// </summary>
  public static class LogistikerUtils
  {
    /// <summary>
    /// Every carrier, one instance each.
    /// </summary>
    public static List<ILogistiker> GetAllLogistiker(UShop shop)
    {
      return new List<ILogistiker>
      {
        new DHL(), new DHLExpress(), new DPD(), new DeutschePost(), new GLS(), new Hermes(), new UPS(),
        new FedEx(), new TNT(), new ILoxx(), new Liefery(), new Packeta(), new ParcelOne(),
        new CargoInternational(), new TransOFlex(), new SchweizerPost(), new ÖsterreichischePost()
      };
    }

    /// <summary>
    /// The first carrier that takes the name as its own (ILogistiker.IsLogistiker); null when none
    /// does or the name is empty.
    /// </summary>
    public static ILogistiker GetLogistiker(UShop shop, string name)
    {
      if (string.IsNullOrWhiteSpace(name))
        return null;

      return GetAllLogistiker(shop).FirstOrDefault(logistiker => logistiker.IsLogistiker(name));
    }
  }
}
