/*
 * Marker attribute for properties that carries no data; one property may carry it several times.
 */
using System;

namespace Draderel.Common.Settings.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class GuiSetterOnly : Attribute
    {
        public GuiSetterOnly()
        {
        }
    }
}
