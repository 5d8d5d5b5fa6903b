/*
 * Links orders to invoices in Verkauf.tAuftragRechnung, whose rows hold just an order id and an
 * invoice id. CreateNewEntry inserts a pair only if it is not already present. For each new insert
 * it notes the invoice id in a rollup dictionary under the key "TAuftragRechnung". Rollup takes a
 * list of invoice ids and deletes every link row that carries one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TAuftragRechnung : WawiTable
    {
        public enum Columns { Auftrag, Rechnung }

        public TAuftragRechnung() : base(typeof(Columns)) { }

        public override string TableName { get { return "Verkauf.tAuftragRechnung"; } }
        public override bool HasId { get { return false; } }


        public int Auftrag { get { return GetValue<int>((int)Columns.Auftrag); } set { this[(int)Columns.Auftrag] = value; } }
        public int Rechnung { get { return GetValue<int>((int)Columns.Rechnung); } set { this[(int)Columns.Rechnung] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
            RegisterColumn((int)Columns.Rechnung, "kRechnung");
        }



        /// <summary>
        /// Erstellt einen neuen AuftragRechnung Tabellen Eintrag für einen übergebenen Auftrag Rechnung
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="kAuftrag"></param>
        /// <param name="kRechnung"></param>
        /// <param name="rollupDic"></param>
        /// <param name="shop"></param>
        /// <returns>False bei fehler</returns>
        public static bool CreateNewEntry(DatabaseConnector wawi, int kAuftrag, int kRechnung, ref Dictionary<string, List<long>> rollupDic, UShop shop)
        {
            if (wawi == null)
                return false;
            if (kAuftrag <= 0)
                return false;
            if (kRechnung <= 0)
                return false;

            try
            {
                TAuftragRechnung auftragRechnung = wawi.Select<TAuftragRechnung>().Where(Columns.Auftrag, kAuftrag).Where(Columns.Rechnung, kRechnung).ExecuteFirst();
                // An existing pair counts as success and returns before the insert, so no rollup
                // id is recorded for it.
                if (auftragRechnung != null)
                    return true;

                auftragRechnung = new TAuftragRechnung();
                auftragRechnung.Auftrag = kAuftrag;
                auftragRechnung.Rechnung = kRechnung;

                wawi.Insert(auftragRechnung);

                // Only newly inserted links are recorded, keyed by nameof so the key always equals
                // the class name.
                RollupUtils.AddEntry(ref rollupDic, nameof(TAuftragRechnung), kRechnung);

                return true;

            }
            catch (Exception e)
            {
                Log.Warning("TAuftragRechnung Objekt konnte nicht in JTL-Wawi Datenbank eingefügt werden. Genaue Fehlermeldung: " + e.Message, shop);
                return false;
            }
        }

        public static void Rollup(DatabaseConnector wawi, List<long> entryIdListToDelete, string details = null)
        {
            try
            {
                // A null or empty list is a no-op.
                if (entryIdListToDelete == null || entryIdListToDelete.Count == 0)
                    return;

                TAuftragRechnung tJTLO = new TAuftragRechnung();

                foreach (long i in entryIdListToDelete)
                {
                    try
                    {
                        // Deletes by kRechnung alone, so every order linked to that invoice loses
                        // its row. Each id has its own try, so one failing delete neither stops
                        // the rest nor reports anything.
                        string qry = string.Format("DELETE FROM {0} WHERE {1} = {2}", tJTLO.TableName, tJTLO.GetColumnName(Columns.Rechnung), i);
                        wawi.Execute(qry);
                    }
                    catch (Exception)
                    {
                        //Rollup failed
                    }
                }
            }
            catch (Exception)
            {
                //Rollup failed
            }
        }
    }
}
