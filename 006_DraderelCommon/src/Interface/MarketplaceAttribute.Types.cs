/*
 * Marketplace attribute data types, plus the entry kind: free input or dropdown.
 */
using System;

namespace Draderel.Common.Interface
{
    public enum MarketplaceAttributeDataType
    {
        String,
        Char,
        Integer,
        Float,
        Date,
        DateTime,
        Boolean,
        Url
    }

    public enum MarketplaceAttributeType
    {
        FreieEingabe,
        DropDown,
    }
}
