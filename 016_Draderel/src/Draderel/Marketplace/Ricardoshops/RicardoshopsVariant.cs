/*
 * Holds one variant as a key string plus a dictionary mapping string names to string values.
 */
using System.Collections.Generic;

namespace Draderel.Marketplace.Ricardoshops
{
    public class RicardoshopsVariant
    {
        public RicardoshopsVariant()
        {
        }

        public string Key { get; set; }
        public Dictionary<string, string> Values { get; set; }
    }
}
