/*
 * Pairs a shop's numeric id with its name; constructors that omit either value fall back to id -1
 * or an empty name, all through the two-argument constructor.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Draderel.Interface
{
    [Serializable]
    public class WawiShop : WawiObject
    {
        public WawiShop(long wawiId, string name)
        {
            WawiId = wawiId;
            Name = name;
        }

        public WawiShop(long wawiId) : this(wawiId, string.Empty)
        {
        }

        public WawiShop(string name) : this(-1, name)
        {
        }

        public WawiShop() : this(-1, string.Empty)
        {
        }
        public string Name { get; set; }
    }
}
