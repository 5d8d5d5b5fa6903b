/*
 * Shipping method as a WawiObject with a name, an own-method flag, a main method number and an
 * active flag.
 */
using System;

namespace Draderel.Interface
{
    public class Versandart : WawiObject
    {
        public String Name { get; set; }
        public Boolean EigeneVersandart { get; set; }
        public Int32 MainVersandart { get; set; }
        public Boolean Aktiv { get; set; }
    }
}
