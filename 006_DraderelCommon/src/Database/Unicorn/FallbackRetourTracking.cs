using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// A return tracking id from the shop's own pool (the RetourenTrackingPool settings: carrier, prefix,
    /// numbers from start to end, suffix), for a shipment the marketplace needs one for and the ERP has none.
    /// </summary>
    public sealed class FallbackRetourTracking
    {
        private static readonly object Locker = new object();

        public VersandDienstleister Carrier { get; private set; } = VersandInfo.UnsetVersandDienstleister;

        public string Id { get; private set; } = string.Empty;

        public override string ToString() => Id;

        /// <summary>
        /// Takes the next pool number the shop has not used or reserved and reserves it (temporarily blocked,
        /// until the shipment is reported). Without a pool carrier, or with the pool used up, the carrier stays
        /// unset and the id empty.
        /// </summary>
        public static FallbackRetourTracking GetFreeId(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, string trackingNummer, VersandDienstleister carrier)
        {
            var result = new FallbackRetourTracking();
            if (shopSettings == null || !shopSettings.RetourenTrackingPoolCarrier.HasContent())
                return result;

            lock (Locker)
            {
                var used = new HashSet<string>(URetoureNoUsed.GetForUnicornShopId(unicorn, shop.Id));
                var next = Math.Max(UEinstellungenRetoure.GetNextFreeNumber(unicorn, shop, shopSettings), shopSettings.RetourenTrackingPoolStartNumber);
                for (; next >= 0 && next <= shopSettings.RetourenTrackingPoolEndNumber; next++)
                {
                    var id = shopSettings.RetourenTrackingPoolPrefix + next + shopSettings.RetourenTrackingPoolSuffix;
                    if (used.Contains(id))
                        continue;

                    URetoureNoUsed.Insert(unicorn, shop.Id, id, true);
                    UEinstellungenRetoure.SetNextFreeNumber(unicorn, shop, next + 1, shopSettings);
                    result.Carrier = VersandInfo.GetVersanddienstleisterFromString(shopSettings.RetourenTrackingPoolCarrier);
                    result.Id = id;
                    Log.Info($"Retour tracking id {id} reserved from the pool for shipment {trackingNummer} ({carrier})", shop);
                    return result;
                }
            }

            Log.Warning($"The retour tracking pool of {shop} has no free id left", shop);
            return result;
        }
    }
}
