/*
 * Serializable manufacturer record deriving from WawiObject, with a name, homepage and
 * description; the string constructor sets only Name.
 */
using System;
using AutoMapper;

namespace Draderel.Common.Interface
{
	[Serializable]
	public class Hersteller : WawiObject
    {
		
        public Hersteller()
        {
        }

        public Hersteller(string name)
        {
            this.Name = name;
        }

        public string Name { get; set;  }
        public string Homepage { get; set; }
		public string Beschreibung { get; set; }
    }
}
