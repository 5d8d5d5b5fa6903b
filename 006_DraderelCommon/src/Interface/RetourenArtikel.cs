/*
 * A returned article with its delivery note, quantities, shipping date, condition and reason.
 * TryMapFromBestellung searches an order for the same article by article number, then EAN, then
 * MPN. On the first match it copies the order article's ShopId onto this article. Problems are
 * logged with the shop and reported as false, not thrown.
 */
using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    public class RetourenArtikel
    {
        private const string CsClass = nameof(RetourenArtikel);

        public Artikel Artikel { get; }

        public string Status;

        public string LieferscheinNr;

        public long TageSeitVersand;

        public decimal Anzahl;

        public decimal AnzahlLieferschein;

        public DateTime? VersendetAm;

        public bool Gutgeschrieben;

        public string ZustandString;

        public string ZustandKommentar;
        public long Zustand;

        public string Grund;

        public string GrundKommentar;

        public RetourenArtikel(Artikel artikel)
        {
            Artikel = artikel ?? throw new ArgumentNullException(nameof(artikel));
        }

        public override string ToString()
        {
            return $"{Artikel}, LieferscheinNr: {LieferscheinNr}, ZustandString: {ZustandString}, Grund: {Grund}";
        }

        /// <summary>
        /// The order's articles are checked in sequence, and each one is tried on all three keys
        /// before the next. The first match ends the search. For example, if only the Ean of the
        /// second order article equals this article's Ean, the first order article fails on all
        /// three keys and the second matches on Ean.
        /// </summary>
        public bool TryMapFromBestellung(Bestellung bestellung, UShop shop)
        {
            try
            {
                // A null or empty order is logged and returns false instead of throwing.
                if (bestellung == null)
                {
                    Log.Warning($"{CsClass}.{nameof(TryMapFromBestellung)}(): bestellung was null!", shop);
                    return false;
                }

                if (bestellung.Artikel.Count == 0)
                {
                    Log.Warning($"{CsClass}.{nameof(TryMapFromBestellung)}(): Artikel was empty!", shop);
                    return false;
                }

                foreach (var orderArtikel in bestellung.Artikel)
                {
                    // Passing Artikel as the target means a match updates the ShopId of this
                    // object's own Artikel.
                    if (Map(Artikel.ArtikelNummer, orderArtikel.ArtikelNummer, orderArtikel.ShopId, Artikel, shop))
                    {
                        return true;
                    }

                    if (Map(Artikel.Ean, orderArtikel.Ean, orderArtikel.ShopId, Artikel, shop))
                    {
                        return true;
                    }

                    if (Map(Artikel.Mpn, orderArtikel.Mpn, orderArtikel.ShopId, Artikel, shop))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                // Only the exception message is logged, together with the shop.
                Log.Warning($"{CsClass}.{nameof(TryMapFromBestellung)}():\r\n" + exc.Message.WithFallbackNoExcMsg(), shop);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when both values have content and are equal by case-sensitive
        /// comparison. Two missing EANs therefore never count as a match. ShopId is overwritten
        /// only when the order article's ShopId has content.
        /// </summary>
        private bool Map(string propertyLocal, string propertyShop, string orderArtikelshopId, Artikel artikel, UShop shop)
        {
            // This check is outside the try, so its exception goes to the caller;
            // TryMapFromBestellung then catches and logs it.
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            try
            {
                if (propertyLocal.IsNullOrEmpty())
                {
                    return false;
                }

                if (propertyShop.IsNullOrEmpty())
                {
                    return false;
                }

                if (propertyLocal == propertyShop)
                {
                    if (orderArtikelshopId.HasContent())
                    {
                        artikel.ShopId = orderArtikelshopId;
                    }

                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                Log.Warning($"{CsClass}.{nameof(Map)}():\r\n" + exc.Message.WithFallbackNoExcMsg(), shop);
                return false;
            }
        }
    }
}
