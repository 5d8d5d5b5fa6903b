using System;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// One attribute of a marketplace an article attribute is mapped to (see
    /// ShopSettings.AttributMappingNew, stored as JSON).
    /// </summary>
    [Serializable]
    public class AttributDefinitionObject
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
