/*
 * A return built on an order's info, adding type, the article, a refund flag and amounts. The null
 * check on the order runs only after the base constructor has received it.
 */
using System;

namespace Draderel.Common.Interface
{
    public class Retour: BestellungsInfo
    {
        public string Typ { get; set; }
    
        public Artikel Artikel { get; set; }
        
        public bool HinVersandErstattung { get; set; }
        public float VersandErstattung { get; set; }
        public float Wertminderung { get; set; }

        public Retour(Bestellung bestellung) : base(bestellung)
        {
            if (bestellung == null)
            {
                throw new ArgumentNullException(nameof(bestellung));
            }
        }
    }
}
