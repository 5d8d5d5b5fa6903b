/*
 * Maps rows of tLogistik, each holding a name, a URL, a standard flag, two code fields and two
 * template keys, to properties addressed through the Columns index. RegisterColumns binds each
 * index to its database column name. The two static lookups load only the columns they need and go
 * through TableObject.CachedExecuteFirst. They return null when the id is zero or negative, or
 * when no row is found.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TLogistik : WawiTable
    {
        public override string TableName { get { return "tLogistik"; } }

        /// <summary>
        /// Each value is the index shared by a property and its RegisterColumns entry. The enum is
        /// private, so only queries built in this class can name these columns.
        /// </summary>
        private enum Columns : int
        {
            ID = 0,
            Name = 1,
            URL = 2,
            Standard = 3,
            AmazonCC = 4,
            EbayCC = 5,
            ExportVorlage = 6,
            SendungsdatenImportVorlage = 7
        }

        public TLogistik() : base(typeof(Columns)) { }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public string URL
        {
            get { return (string)this[(int)Columns.URL]; }
            set { this[(int)Columns.URL] = value; }
        }

        /// <summary>
        /// Kept as the stored byte value and not mapped to a bool, so callers compare it with
        /// numbers.
        /// </summary>
        public byte Standard
        {
            get { return (byte)GetValue<byte>((int)Columns.Standard); }
            set { this[(int)Columns.Standard] = value; }
        }

        public string AmazonCC
        {
            get { return (string)this[(int)Columns.AmazonCC]; }
            set { this[(int)Columns.AmazonCC] = value; }
        }

        public string EbayCC
        {
            get { return (string)this[(int)Columns.EbayCC]; }
            set { this[(int)Columns.EbayCC] = value; }
        }

        public int ExportVorlage
        {
            get { return (int)GetValue<int>((int)Columns.ExportVorlage); }
            set { this[(int)Columns.ExportVorlage] = value; }
        }

        public int SendungsdatenImportVorlage
        {
            get { return (int)GetValue<int>((int)Columns.SendungsdatenImportVorlage); }
            set { this[(int)Columns.SendungsdatenImportVorlage] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kLogistik");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.URL, "cURL");
            this.RegisterColumn((int)Columns.Standard, "nStandard");
            this.RegisterColumn((int)Columns.AmazonCC, "cAmazonCC");
            this.RegisterColumn((int)Columns.EbayCC, "cEbayCC");
            this.RegisterColumn((int)Columns.ExportVorlage, "kExportVorlage");
            this.RegisterColumn((int)Columns.SendungsdatenImportVorlage , "kSendungsdatenImportVorlage");
        }

        /// <summary>
        /// Loads only cName, one column per lookup. Callers get null both for id &lt;= 0, where no
        /// query runs, and when CachedExecuteFirst finds no row.
        /// </summary>
        public static string GetNameById( DatabaseConnector wawi, int id )
        {
            if ( id <= 0 )
            {
                return null;
            }

            return TableObject.CachedExecuteFirst<TLogistik>( wawi, wawi.Select<TLogistik>().ExplicitColumns( Columns.Name ).Where( Columns.ID, id, false ) )?.Name;
        }

        /// <summary>
        /// Reads cName and cURL in one query and packs them as Item1 = Name and Item2 = URL. Null
        /// is returned instead of a tuple when id &lt;= 0 or no row is found, so callers must check
        /// before reading Item1.
        /// </summary>
        public static Tuple<string, string> GetNameUrlById( DatabaseConnector wawi, int id )
        {
            if ( id <= 0 )
            {
                return null;
            }

            TLogistik logistik = TableObject.CachedExecuteFirst<TLogistik>( wawi, wawi.Select<TLogistik>().ExplicitColumns( Columns.Name, Columns.URL ).Where( Columns.ID, id, false ) );
            if ( logistik != null )
            {
                return new Tuple<string, string>( logistik.Name, logistik.URL );
            }

            return null;
        }
    }
}
