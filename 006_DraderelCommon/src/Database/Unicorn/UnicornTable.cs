using System;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Base class of every table of the product's own database (the U* tables). The columns are
    /// given by the enum the subclass passes; values are read and written by column enum or number.
    /// The key column kId is filled by the database connector (next free id), not by a key procedure.
    /// </summary>
    [Serializable]
    public abstract class UnicornTable : TableObject
    {
        protected UnicornTable(Type enumType) : base(enumType)
        {
        }

        /// <summary>
        /// The product's tables carry their own key column without an identity function, so the
        /// connector selects the next free id before each insert.
        /// </summary>
        public override bool AutoIncrement => false;

        /// <summary>
        /// The product's tables need no preparation before an insert.
        /// </summary>
        public override void PreInsert(DatabaseConnector databaseConnector)
        {
        }

        /// <summary>
        /// Assigns the database name of the column given by its enum.
        /// </summary>
        protected void RegisterColumn(Enum column, string columnName)
        {
            RegisterColumn(GetColumnNr(column), columnName);
        }

        /// <summary>
        /// The column value addressed by its column enum.
        /// </summary>
        public object this[Enum column]
        {
            get => this[GetColumnNr(column)];
            set => this[GetColumnNr(column)] = value;
        }

        /// <summary>
        /// Converts the value of a column into the requested type; a missing value gives 0 for
        /// numbers, otherwise null.
        /// </summary>
        protected T GetValue<T>(Enum column) where T : IConvertible
        {
            return GetValue<T>(GetColumnNr(column));
        }

        /// <summary>
        /// Converts the value of a column into the requested type; a missing value gives null.
        /// </summary>
        protected T? GetValueOrNull<T>(Enum column) where T : struct, IConvertible
        {
            return GetValueOrNull<T>(GetColumnNr(column));
        }
    }
}
