/*
 * Manufacturer record built on WawiObject with a name, homepage and description; the second
 * constructor sets only the name.
 */
using System;

namespace Draderel.Interface
{
    [Serializable]
    public class Hersteller : WawiObject
    {
        public Hersteller()
            : base()
        {
        }

        public Hersteller(string name)
            : base()
        {
            Name = name;
        }

        public String Name { get; set; }
        public String Homepage { get; set; }
        public String Beschreibung { get; set; }
    }
}
