/*
 * Customer group as a WawiObject that adds only a name.
 */
using System;

namespace Draderel.Interface
{
    [Serializable]
    public class Kundengruppe : WawiObject
    {
        public string Name { get; set; }
    }
}
