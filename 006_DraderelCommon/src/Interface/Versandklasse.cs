/*
 * A shipping class: a WawiObject that carries only a name.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Versandklasse: WawiObject
    {
        public string Name { get; set; }
    }
}
