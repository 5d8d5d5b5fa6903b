/*
 * Sort and listing-state choices for Etsy models, numbered from 0 in declaration order.
 */
using System;

namespace Draderel.Marketplace.Etsy.Models
{
    public enum sort_order { up, down }
    public enum sort_on { created, price, score }
    public enum state { active, removed, sold_out, expired, [Obsolete("Deprecated: Please ignore.")] alchemy, inactive, draft, [Obsolete("Deprecated: Please ignore.")] create, @private, unavailable }
}
