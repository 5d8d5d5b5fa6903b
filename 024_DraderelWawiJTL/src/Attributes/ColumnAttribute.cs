using System;

namespace Draderel.Wawi.JTL.Attributes
{
    /// <summary>
    /// How an empty string is written into a column.
    /// </summary>
    public enum EmptyStringValue
    {
        /// <summary>The empty string is written as it is.</summary>
        AsEmpty,

        /// <summary>The empty string is written as NULL.</summary>
        AsNull
    }

    /// <summary>
    /// Marks a member of a table's Columns enum with how its values are written.
    /// WawiTable applies it before a row is inserted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ColumnAttribute : Attribute
    {
        public ColumnAttribute(EmptyStringValue emptyStringValue)
        {
            EmptyStringValue = emptyStringValue;
        }

        public EmptyStringValue EmptyStringValue { get; }
    }
}
