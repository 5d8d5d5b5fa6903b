/*
 * Classifies marketplace values by membership in two small lists: one of logistics providers and
 * one of marketplaces that support repricing. Each list is built as a new array on every property
 * access, and each check is a linear Contains over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Draderel.Common.Interface
{
    public static class MarketplacesExtensions
    {
        private static IReadOnlyList<Marketplaces> Logistican => new []
        {
            Marketplaces.Shipcloud,
        };
        public static Boolean IsLogistican(this Marketplaces marketplaces)
        {
            return Logistican.Contains(marketplaces);
        }

        private static IReadOnlyList<Marketplaces> Repricer => new []
        {
            Marketplaces.Idealo,
            Marketplaces.Hitmeister,
        };

        public static Boolean SupportsRepricer(this Marketplaces marketplaces)
        {
            return Repricer.Contains(marketplaces);
        }
    }
}
