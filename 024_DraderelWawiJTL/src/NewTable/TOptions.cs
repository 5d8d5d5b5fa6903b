/*
 * Models the key/value table tOptions (cKey, cValue). The static GetValue looks up one key and
 * returns its value, or an empty string.
 */
using Draderel.Common.Database;
using System;
using System.Linq;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TOptions : WawiTable
    {
        public TOptions() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tOptions"; }
        }

        private enum Columns
        {
            /// <summary>
            /// There is no ID slot: Key is index 0 and maps to cKey, Value is index 1 and maps to
            /// cValue.
            /// </summary>
            Key,
            Value,
        }

        public string Key
        {
            get { return (string)this[(int)Columns.Key]; }
            set { this[(int)Columns.Key] = value; }
        }

        public string Value
        {
            get { return (string)this[(int)Columns.Value]; }
            set { this[(int)Columns.Value] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Key, "cKey");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        /// <summary>
        /// A null connector or null key throws ArgumentNullException. A blank key, a missing row
        /// and a null cValue all give an empty string, so callers cannot tell an absent option from
        /// an empty one.
        /// </summary>
        public static String GetValue(DatabaseConnector wawi, String key)
        {
            if (wawi == null)
            {
                throw new ArgumentNullException(nameof(wawi));
            }

            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (string.IsNullOrWhiteSpace(key))
            {
                return string.Empty;
            }

            var value = wawi.Select<TOptions>().Where(Columns.Key, key, false).ExecuteFirst();

            return value?.Value ?? string.Empty;
        }
    }
}
