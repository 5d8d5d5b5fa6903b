/*
 * Return record for one order. The base class holds the Bestellung, and this class adds the
 * returned article lines, a completion flag and return identifiers.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public class BestellRetourInfo : BestellungsInfo
    {
        public List<RetourenArtikel> Artikel { get; }

        public bool Complete;

        public long RMRetoure;
        public string RetoureNr;

        public DateTime? Erstellt;

        public BestellRetourInfo(Bestellung bestellung)
            : base(bestellung)
        {
            if (bestellung == null)
            {
                throw new ArgumentNullException(nameof(bestellung));
            }

            // The list starts empty. The property has no setter, so callers add to this list
            // instead of replacing it.
            Artikel = new List<RetourenArtikel>();
        }

        public override string ToString()
        {
            // The order part is written with Bestellung's own ToString.
            return $"Retoure(RMRetoure: {RMRetoure}, {Bestellung})";
        }
    }
}
