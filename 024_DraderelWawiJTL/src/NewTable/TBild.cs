using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// An image of the inventory (tBild) without its content: size, hash, dimensions and the time
    /// of the last change. TBildContent reads the content itself.
    /// </summary>
    [Serializable]
    public sealed class TBild : WawiTable
    {
        public enum Columns
        {
            Id,
            Dateigroesse,
            Hash,
            Breite,
            Hoehe,
            /// <summary>
            /// The enum order is the column index used by the accessors and RegisterColumns.
            /// </summary>
            Aenderung
        }

        public TBild() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBild";

        public long Dateigroesse
        {
            // The file size is read as long.
            get => GetValue<long>((int)Columns.Dateigroesse);
            set => this[(int)Columns.Dateigroesse] = value;
        }

        public string Hash
        {
            get => (string)this[(int)Columns.Hash];
            set => this[(int)Columns.Hash] = value;
        }

        public int Breite
        {
            get => GetValue<int>((int)Columns.Breite);
            set => this[(int)Columns.Breite] = value;
        }

        public int Hoehe
        {
            get => GetValue<int>((int)Columns.Hoehe);
            set => this[(int)Columns.Hoehe] = value;
        }

        public DateTime? Aenderung
        {
            // Empty when no change time is stored.
            get => GetValueOrNull<DateTime>((int)Columns.Aenderung);
            set => this[(int)Columns.Aenderung] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kBild");
            RegisterColumn((int)Columns.Dateigroesse, "nDateigroesse");
            RegisterColumn((int)Columns.Hash, "cHash");
            RegisterColumn((int)Columns.Breite, "nBreite");
            RegisterColumn((int)Columns.Hoehe, "nHoehe");
            RegisterColumn((int)Columns.Aenderung, "dAenderung");
        }

        /// <summary>
        /// The images with these ids; no ids give an empty list without a query.
        /// </summary>
        public static List<TBild> GetFromIds(DatabaseConnector wawi, IEnumerable<int> ids)
        {
            // Distinct keeps duplicate ids out of the IN list. The empty check avoids an IN list
            // with no values, which SQL does not accept.
            var idList = ids.Distinct().ToList();
            if (idList.Count == 0)
                return new List<TBild>();

            // Ids without an image are simply absent from the result, and the order follows the
            // database, not the given ids.
            return wawi.Select<TBild>().WhereIn(Columns.Id, idList).Execute();
        }
    }
}
