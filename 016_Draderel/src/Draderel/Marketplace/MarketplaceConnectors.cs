/*
 * Builds one marketplace connector per shop id and caches it, finding the connector class by name
 * through reflection over the executing assembly. Create looks in a concurrent cache keyed on
 * shop.Id. On a miss, CreateNew scans the assembly once for types whose names end in "connector",
 * picks the one matching the shop's Marketplace value, and instantiates it with the shop. Any
 * failure (no type list, no match, a constructor error, or a result that is not a
 * MarketplaceConnector) yields a DummyConnector, and that dummy is cached like a real connector.
 * Supports and GetSupportedFeatures go through Create, so calling them can construct the
 * connector.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Marketplace.Dummy;

namespace Draderel.Marketplace
{
    public static class MarketplaceConnectors
    {
        #region Shops

        /// <summary>
        /// Filled on the first uncached CreateNew and reused afterwards; it stays null if the scan
        /// throws, so the scan is retried for the next uncached shop.
        /// </summary>
        private static Type[] _typesEndingWithConnector;

        private static readonly ConcurrentDictionary<long, MarketplaceConnector> CachedConnectors =
            new ConcurrentDictionary<long, MarketplaceConnector>();

        public static MarketplaceConnector Create(UShop shop)
        {
            // Keyed by id only, so a later shop object with the same id gets the connector built
            // for the first; under contention the factory may run more than once, but only one
            // result is stored.
            return CachedConnectors.GetOrAdd(shop.Id, x => CreateNew(shop));
        }

        public static bool Supports(UShop shop, Features feature)
        {
            return GetSupportedFeatures(shop).Contains(feature);
        }

        public static HashSet<Features> GetSupportedFeatures(UShop shop)
        {
            return Create(shop).SupportedFeatures;
        }

        private static MarketplaceConnector CreateNew(UShop shop)
        {
            Type t;

            try
            {
                if (_typesEndingWithConnector == null)
                {
                    var allTypes = Assembly.GetExecutingAssembly().GetTypes();
                    _typesEndingWithConnector = Array.FindAll(allTypes, x => x.Name.EndsWith("connector", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (ReflectionTypeLoadException ex)
            {
                Log.Error(ex);
                foreach (var loaderException in ex.LoaderExceptions)
                {
                    Log.Error(loaderException);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Could not load connector for {0}", shop.Marketplace, shop);
                Log.Error(ex, shop);
            }

            if (_typesEndingWithConnector==null)
            {
                return new DummyConnector(shop);
            }

            // A Marketplace value of "Foo" gives "Fooconnector", which matches a type named
            // FooConnector because the comparison ignores case.
            var connectorName = $"{shop.Marketplace}connector";
            t = Array.Find(_typesEndingWithConnector,
               x => string.Equals(x.Name, connectorName, StringComparison.OrdinalIgnoreCase));

            if (t == null)
            {
                Log.Error("Could not locate connector for {0}", shop.Marketplace, shop);
                return new DummyConnector(shop);
            }

            try
            {
                // The type needs a constructor taking the shop; otherwise the exception is caught
                // below and a dummy is returned.
                var connector = Activator.CreateInstance(t, shop);
                return connector as MarketplaceConnector ?? new DummyConnector(shop);
            }
            catch (StackOverflowException ex)
            {
                Log.Error("StackOverflowException on load assemblies for connector for {0}", shop.Marketplace, shop);
                Log.Error(ex, shop);
            }
            catch (ReflectionTypeLoadException ex)
            {
                Log.Error(ex);
                foreach (var loaderException in ex.LoaderExceptions)
                {
                    Log.Error(loaderException);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Could not load connector for {0}", shop.Marketplace, shop);
                Log.Error(ex, shop);
            }

            return new DummyConnector(shop);
        }

        #endregion

    }
}
