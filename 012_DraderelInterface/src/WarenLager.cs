/*
 * Warehouse as a WawiObject that adds only a name.
 */
using System;

namespace Draderel.Interface
{
    public class WarenLager : WawiObject
    {
        public String Name { get; set; }
    }
}
