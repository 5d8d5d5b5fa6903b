/*
 * Serializable property value with an active flag, surcharge, article number, stock, EAN and image
 * list. Each of the four constructors creates the image list empty and may also set WawiId, Wert
 * or both. Ordering uses the WawiObject base comparison first and Wert second. ToString shows
 * Wert, or the bracketed WawiId when there is no Wert.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Interface
{
    [Serializable]
    public class Eigenschaftswert : WawiObject
    {
        public Boolean Aktiv { get; set; }
        public String Wert { get; set; }
        public Decimal Aufpreis { get; set; }
        public String ArtNr { get; set; }
        public Decimal Lagerbestand { get; set; }
        public String Ean { get; set; }
        public List<ArtikelBild> ArtikelBilder { get; set; }

        public Eigenschaftswert()
        {
            ArtikelBilder = new List<ArtikelBild>();
        }

        public Eigenschaftswert(long wawiId)
        {
            ArtikelBilder = new List<ArtikelBild>();
            WawiId = wawiId;
        }

        public Eigenschaftswert(string name)
        {
            ArtikelBilder = new List<ArtikelBild>();
            Wert = name;
        }

        public Eigenschaftswert(long wawiId, string name)
        {
            ArtikelBilder = new List<ArtikelBild>();
            WawiId = wawiId;
            Wert = name;
        }

        /// <summary>
        /// An Eigenschaftswert argument is passed to the typed comparison, which also orders by
        /// Wert; any other object is passed to the base comparison.
        /// </summary>
        public override int CompareTo(object obj)
        {
            int result = obj is Eigenschaftswert ? CompareTo((Eigenschaftswert)obj) : base.CompareTo(obj);
            return result;
        }

        public int CompareTo(Eigenschaftswert other)
        {
            int result = base.CompareTo(other as WawiObject);
            // String.Compare orders null before any string, so among values with equal base keys,
            // those without a Wert sort first.
            if (result == 0) return String.Compare(Wert, other.Wert);
            return result;
        }

        public override string ToString()
        {
            // With Wert null and WawiId 42, this gives "[42]".
            return Wert ?? "[" + WawiId + "]";
        }
    }
}
