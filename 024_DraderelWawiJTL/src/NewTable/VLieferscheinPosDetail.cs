/*
 * Maps rows of the view Auslieferung.vLieferscheinPosDetail, which details a delivery note
 * position by quantity, warehouse, storage place name, batch and best-before date. It also fetches
 * all such rows for one position.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLieferscheinPosDetail : WawiTable
    {
        private enum Columns
        {
            Lieferschein, LieferscheinPos, Anzahl, Warenlager, WarenlagerName, WarenlagerplatzName, Charge, Mhd
        }


        public VLieferscheinPosDetail() : base(typeof(Columns))
        {
        }

        public override string TableName => "Auslieferung.vLieferscheinPosDetail";

        public Int64 Lieferschein { get { return GetValue<Int64>((int)Columns.Lieferschein); } set { this[(int)Columns.Lieferschein] = value; } }
        public Int64 LieferscheinPos { get { return GetValue<Int64>((int)Columns.LieferscheinPos); } set { this[(int)Columns.LieferscheinPos] = value; } }
        public decimal Anzahl { get { return GetValue<decimal>((int)Columns.Anzahl); } set { this[(int)Columns.Anzahl] = value; } }
        public Int64 Warenlager { get { return GetValue<Int64>((int)Columns.Warenlager); } set { this[(int)Columns.Warenlager] = value; } }
        /// <summary>
        /// Name columns are read by casting the indexer's value to string, so a null stored value
        /// comes back as null.
        /// </summary>
        public string WarenlagerName { get { return (string)this[(int)Columns.WarenlagerName]; } set { this[(int)Columns.WarenlagerName] = value; } }
        public string WarenlagerplatzName { get { return (string)this[(int)Columns.WarenlagerplatzName]; } set { this[(int)Columns.WarenlagerplatzName] = value; } }
        public string Charge { get { return (string)this[(int)Columns.Charge]; } set { this[(int)Columns.Charge] = value; } }
        /// <summary>
        /// Mhd is bound to dMHD and is nullable, so a null stored value yields null.
        /// </summary>
        public DateTime? Mhd { get { return (DateTime?)this[(int)Columns.Mhd]; } set { this[(int)Columns.Mhd] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Lieferschein, "kLieferschein");
            RegisterColumn((int)Columns.LieferscheinPos, "kLieferscheinPos");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.Warenlager, "kWarenlager");
            RegisterColumn((int)Columns.WarenlagerName, "cWarenlagerName");
            RegisterColumn((int)Columns.WarenlagerplatzName, "cWarenlagerplatzName");
            RegisterColumn((int)Columns.Charge, "cCharge");
            RegisterColumn((int)Columns.Mhd, "dMHD");
        }

        /// <summary>
        /// Returns every row whose kLieferscheinPos matches, as a list, so one position can produce
        /// several entries.
        /// </summary>
        public static List<VLieferscheinPosDetail> GetByLieferscheinPos(DatabaseConnector wawi, long lieferscheinPosId)
        {
            return wawi.Select<VLieferscheinPosDetail>()
                .Where(Columns.LieferscheinPos, lieferscheinPosId)
                .Execute();
        }
    }
}
