/*
 * Base type for rules that change an Artikel: each instance carries a stored kind code, a target
 * (article or category), an activate or deactivate action, a position, free-form options and the
 * shop it belongs to. The kind constants re-export the byte values of FilterArtikel's rule kinds
 * under the names the filter table uses. Create is the only construction path shown, and
 * subclasses supply the effect itself through Apply.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Draderel.Common.Interface;

namespace Draderel.Common.Exchange
{
    public abstract class Filter
    {
        public enum Target
        {
            Article,
            Category
        }

        public enum FilterAction
        {
            Activate,
            Deactivate
        }

        #region Stored kinds

        /// <summary>
        /// The kinds as the filter table stores them, named after the rule kinds of FilterArtikel.
        /// </summary>
        public const byte MANUFACTURER = FilterArtikel.Manufacturer;
        public const byte CUSTOMER = FilterArtikel.Customer;
        public const byte PARENT_PRICE = FilterArtikel.Price;
        public const byte PRICE = FilterArtikel.PriceAdaptation;
        public const byte WAWI_SHOP = FilterArtikel.WawiShop;
        public const byte WAWI_SHOP_PLUS = FilterArtikel.WawiShopInvert;
        public const byte PRODUCT_STOCK = FilterArtikel.Stock;
        public const byte PARENT_DELTA = FilterArtikel.PreisDifferenz;
        public const byte QUESTION_COUNT = FilterArtikel.Pictures;
        public const byte GRADUATED_PRICES_COUNT = FilterArtikel.VariantenVakos;
        public const byte PROPERTY = FilterArtikel.DynamischerText;
        public const byte DELIVERY_TYPE = FilterArtikel.Lieferstatus;
        public const byte STOCK_CLEARANCE = FilterArtikel.Lager;
        public const byte SHIPPING_CLASS = FilterArtikel.Versandklasse;
        public const byte PRODUCT_WEIGHT = FilterArtikel.Artikelgewicht;
        public const byte UNIT_WEIGHT = FilterArtikel.Versandgewicht;
        public const byte ARTICLE_CONDITION = FilterArtikel.Zustand;

        #endregion

        /// <summary>
        /// Starts at -1, so a filter that was never given an id can be told apart from any assigned
        /// one.
        /// </summary>
        protected long id = -1;
        public long Id { get => id; set => id = value; }

        /// <summary>
        /// Virtual so a subclass can derive the kind instead of storing it. It is meant to hold one
        /// of the stored-kind constants above.
        /// </summary>
        public virtual byte Type { get; set; }

        public Target FilterTarget { get; set; }

        /// <summary>
        /// Der Filter ist aktiv
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Beschreibt welche Aktion ausgelöst werden soll
        /// </summary>
        public FilterAction Action { get; set; }

        /// <summary>
        /// Zeigt an, ob die Aktion "Aktivieren" ist
        /// </summary>
        public bool Value => Action == FilterAction.Activate;

        /// <summary>
        /// Defaults to -1 while the filter has no place in an ordering.
        /// </summary>
        public int Position { get; set; } = -1;

        /// <summary>
        /// Get-only, so callers fill this one shared dictionary rather than replacing it. It starts
        /// empty and is keyed by the same byte kind codes.
        /// </summary>
        public Dictionary<byte, string> FilterNames { get; } = new Dictionary<byte, string>();

        protected Filter() { }

        /// <summary>
        /// Filterausdrücke
        /// </summary>
        public Dictionary<string, object> Options { get; set; } = new Dictionary<string, object>();

        public int ShopId { get; set; }

        /// <summary>
        /// Both targets produce a FilterArtikel with ShopId set, so the target does not change the
        /// concrete type. Null comes back only for a Target value outside the two declared members,
        /// for example one cast from an int.
        /// </summary>
        public static Filter Create(Target target, int shop)
        {
            switch (target)
            {
                case Target.Article:
                case Target.Category:
                    return new FilterArtikel { ShopId = shop };
            }
            return null;
        }

        /// <summary>
        /// Subclasses apply their rule to the given article in place.
        /// </summary>
        public abstract void Apply(Artikel artikel);
    }
}
