/*
 * Identifies a shop by numeric ID, marketplace and name in an immutable struct; ToString prints
 * the name followed by the ID and marketplace in parentheses.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public struct ShopBase
    {
        public long Id { get; }
        public Marketplaces Marketplace { get; }
        public string Name { get; }

        public ShopBase(long id, Marketplaces marketplace, string name)
        {
            Id = id;
            Marketplace = marketplace;
            Name = name;
        }

        public override string ToString()
        {
            return $"{Name} ({Id},{Marketplace})";
        }
    }
}
