/*
 * A named shop identified by its inherited WawiId. The constructor defaults give id -1 and an
 * empty name.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class WawiShop : WawiObject
    {
        public WawiShop(long wawiId = -1, string name = "")
        {
            WawiId = wawiId;
            Name = name;
        }

        public string Name { get; set; }
        public string MarketplaceName { get; set; }
    }
}
