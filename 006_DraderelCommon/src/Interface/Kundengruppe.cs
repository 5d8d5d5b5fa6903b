/*
 * A customer group: a WawiObject that carries only a name.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Kundengruppe: WawiObject
    {
        public string Name { get; set; }
    }
}
