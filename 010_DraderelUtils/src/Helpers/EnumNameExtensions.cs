using System;

namespace Draderel
{
    public static class EnumNameExtensions
    {
        /// <summary>
        /// The name of an enum value (e.g. Marketplaces.Etsy gives "Etsy"); null for null.
        /// </summary>
        public static string GetName(this Enum value)
        {
            return value == null ? null : Enum.GetName(value.GetType(), value);
        }
    }
}
