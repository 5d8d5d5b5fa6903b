/*
 * Maps rows of tShop, each holding a shop's API key, name, web server access fields and numeric
 * flags, and offers lookups by id, by a list of ids and by API key. Get loads a row through the
 * private GetById and converts it to a WawiShop that carries only Id and Name. GetStandard probes
 * ids one by one in ascending order and returns the first one that exists.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TShop : WawiTable, ITransformable<WawiShop>
    {
        /// <summary>
        /// Private, so only queries built inside this class can filter on these columns.
        /// </summary>
        private enum Columns : int
        {
            ID = 0,
            APIKey = 1,
            Name = 2,
            ServerWeb = 3,
            BenutzerWeb = 4,
            PasswortWeb = 5,
            HttpPut = 6,
            ShopAuftragsNr = 7,
            Gesperrt = 8,
            Firma = 9,
            Angebot = 10,
            Kategorie = 11
        }

        public override string TableName { get { return "tShop"; } }

        public TShop() : base(typeof(Columns)) { }

        public string APIKey
        {
            get { return (string)this[(int)Columns.APIKey]; }
            set { this[(int)Columns.APIKey] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public string ServerWeb
        {
            get { return (string)this[(int)Columns.ServerWeb]; }
            set { this[(int)Columns.ServerWeb] = value; }
        }

        public string BenutzerWeb
        {
            get { return (string)this[(int)Columns.BenutzerWeb]; }
            set { this[(int)Columns.BenutzerWeb] = value; }
        }

        public string PasswortWeb
        {
            get { return (string)this[(int)Columns.PasswortWeb]; }
            set { this[(int)Columns.PasswortWeb] = value; }
        }

        public byte HttpPut
        {
            get { return (byte)GetValue<byte>((int)Columns.HttpPut); }
            set { this[(int)Columns.HttpPut] = value; }
        }

        public byte ShopAuftragsNr
        {
            get { return (byte)GetValue<byte>((int)Columns.ShopAuftragsNr); }
            set { this[(int)Columns.ShopAuftragsNr] = value; }
        }

        public byte Gesperrt
        {
            get { return (byte)GetValue<byte>((int)Columns.Gesperrt); }
            set { this[(int)Columns.Gesperrt] = value; }
        }

        public int Firma
        {
            get { return (int)GetValue<int>((int)Columns.Firma); }
            set { this[(int)Columns.Firma] = value; }
        }

        public byte Angebot
        {
            get { return (byte)GetValue<byte>((int)Columns.Angebot); }
            set { this[(int)Columns.Angebot] = value; }
        }

        public int Kategorie
        {
            get { return (int)GetValue<int>((int)Columns.Kategorie); }
            set { this[(int)Columns.Kategorie] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kShop");
            this.RegisterColumn((int)Columns.APIKey, "cAPIKey");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.ServerWeb, "cServerWeb");
            this.RegisterColumn((int)Columns.BenutzerWeb, "cBenutzerWeb");
            this.RegisterColumn((int)Columns.PasswortWeb, "cPasswortWeb");
            this.RegisterColumn((int)Columns.HttpPut, "nHttpPut");
            this.RegisterColumn((int)Columns.ShopAuftragsNr, "nShopAuftragsNr");
            this.RegisterColumn((int)Columns.Gesperrt, "nGesperrt");
            this.RegisterColumn((int)Columns.Firma, "kFirma");
            this.RegisterColumn((int)Columns.Angebot, "nAngebot");
            this.RegisterColumn((int)Columns.Kategorie, "kKategorie");
        }

        /// <summary>
        /// Only WawiId and Name come from this row. The constructor arguments are fixed values, the
        /// same for every shop.
        /// </summary>
        public WawiShop Convert()
        {
            var shop = new WawiShop( -1, "" );
            shop.WawiId = this.Id;
            shop.Name = this.Name;
            return shop;
        }

        /// <summary>
        /// Private; outside callers reach it through Get, which converts the row. Unlike the id
        /// lookups in other tables here, it does not reject ids &lt;= 0 before querying.
        /// </summary>
        private static TShop GetById( DatabaseConnector wawi, long shopId )
        {
            return wawi.Select<TShop>().Where( Columns.ID, shopId, false ).ExecuteFirst();
        }

        /// <summary>
        /// Runs one query per id from 1 to 199 and returns the first id that has a row. For
        /// example, if shops 3 and 5 exist, it makes three queries and returns 3. If none of these
        /// ids exists, it returns 0 after 199 queries, and ids of 200 or more are never checked.
        /// </summary>
        public static long GetStandard( DatabaseConnector wawi )
        {
            for ( int x = 1; x < 200; x++ )
            {
                var tshop = wawi.Select<TShop>().Where( Columns.ID, x, false ).ExecuteFirst();
                if ( tshop != null )
                {
                    return tshop.Id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Null when no row has that id, through the ?. on GetById.
        /// </summary>
        public static WawiShop Get( DatabaseConnector wawi, long shopId )
        {
            return GetById( wawi, shopId )?.Convert();
        }

        /// <summary>
        /// Builds a single query with an IN list over ids instead of one query per id, with
        /// Distinct applied to the selection.
        /// </summary>
        public static List<TShop> GetByIds( DatabaseConnector wawi, IEnumerable<int> ids )
        {
            return wawi.Select<TShop>().Distinct().WhereIn( Columns.ID, ids ).Execute();
        }

        /// <summary>
        /// Loads only kShop and cBenutzerWeb, so the other properties of the returned rows are not
        /// filled from the database. Every row with that API key is returned.
        /// </summary>
        public static List<TShop> GetBenutzerWebsByApiKey( DatabaseConnector wawi, string apiKey )
        {
            return wawi.Select<TShop>().ExplicitColumns( Columns.ID, Columns.BenutzerWeb ).Where( Columns.APIKey, apiKey, false ).Execute();
        }
    }
}
