/*
 * Maps tMandant rows, each a client with a name and a database name (cDB), onto string properties.
 * ID is registered as kMandant without a property, and no query helpers are defined here.
 */
using Draderel.Common.Database;
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMandant : WawiTable
    {
        public TMandant() : base(typeof(Columns)) { }

        public enum Columns { ID, Name, DB }

        public override string TableName { get => "tMandant"; }

        public string Name
        {
            get => (string) this[(int) Columns.Name];
            set => this[(int) Columns.Name] = value;
        }

        public string DB
        {
            get => (string) this[(int) Columns.DB];
            set => this[(int) Columns.DB] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kMandant");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.DB, "cDB");
        }
    }
}
