/*
 * Shared base for change-feed views that carry Id, WawiId, Status and ChangedDate columns. Derived
 * views call the protected GetAll, which reads every row uncached and maps each positive WawiId to
 * a new TObject holding the row's decoded status. It also collects the Ids of rows that have no
 * positive WawiId and hands them to DeleteNonValid, which removes them through Unicorn in chunks
 * of Chunksize, with retries. Delete offers the same chunked retry for arbitrary Ids, and a
 * variant for a single object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Common.Utils;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public abstract class VChangeCache : WawiTable
    {
        /// <summary>
        /// Number of Ids per procedure call in DeleteNonValid and Delete(list); for example, 120
        /// Ids go out as three calls of 50, 50 and 20.
        /// </summary>
        public const int Chunksize = 50;

        public enum Columns
        {
            Id = 0,
            WawiId = 1,
            Status = 2,
            ChangedDate = 3
        }

        protected VChangeCache() : base(typeof(VChangeCache.Columns))
        {
        }

        public override bool AllowCaching
        {
            get
            {
                return false;
            }
        }

        public long? WawiId
        {
            get { return GetValue<long>(Columns.WawiId); }
            // A null assignment is stored as 0, which GetAll then treats as invalid.
            set { base[(int)Columns.WawiId] = value ?? 0; }
        }

        public ActionValue? Status
        {
            // The status is stored as text; text that doesn't decode to an ActionValue comes back
            // as Unknown.
            get { return TextUtils.DecodeEnum<ActionValue>(TextUtils.ToString(base[(int)Columns.Status]), ActionValue.Unknown); }
            set { base[(int)Columns.Status] = value.ToString(); }
        }

        public DateTime? Erstelldatum
        {
            get { return (DateTime?)base[(int)Columns.ChangedDate]; }
            set { base[(int)Columns.ChangedDate] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kId");
            RegisterColumn((int)Columns.WawiId, "kWawiId");
            RegisterColumn((int)Columns.Status, "cStatus");
            RegisterColumn((int)Columns.ChangedDate, "dChangedDate");
        }

        protected static Dictionary<TObject, ActionValue> GetAll<TTable, TObject>(DatabaseConnector wawi) where TTable : VChangeCache, new() where TObject : WawiObject, new()
        {
            Dictionary<TObject, ActionValue> result = new Dictionary<TObject, ActionValue>();

            //Wegen Performanceoptimierung wird das Löschen/Invali von fehlerhaften Datensätzen ausgelagert
            List<long> invalidIds = new List<long>();

            // Reads around the cache, in line with AllowCaching being false.
            foreach (TTable table in wawi.Select<TTable>().WithoutCache().Execute())
            {
                // A null or non-positive WawiId fails this test, so the row's Id is queued for
                // deletion instead.
                if (table.WawiId > 0)
                {
                    TObject newObject = new TObject() { WawiId = table.WawiId.Value };

                    // A key gets the row's status only while its lookup yields Unknown. A key that
                    // already holds a known action keeps it, so for each object the first known
                    // status wins.
                    switch (result.Get(newObject, ActionValue.Unknown))
                    {
                        case ActionValue.Unknown:
                            result[newObject] = table.Status.Value;
                            break;
                        case ActionValue.Del:
                        case ActionValue.Add:
                        case ActionValue.ForceInsert:
                        case ActionValue.Config:
                        case ActionValue.NoWawiAction:
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    invalidIds.Add(table.Id);
                }
            }

            //Lösche per ProcedureCall alte Datensätze
            DeleteNonValid(wawi, invalidIds);

            return result;
        }

        public static void DeleteNonValid(DatabaseConnector wawi, List<long> idList)
        {
            // Null or empty lists return at once, so GetAll with no invalid rows makes no call.
            if (idList == null || idList.Count == 0) return;

            bool isFirst = true;
            foreach (List<long> chunk in idList.Split(Chunksize))
            {
                try
                {
                    string imploded = chunk.Implode(", ");

                    //Ggf. Execution Timeout (MySQL Server has gone away) abfangen, InvalID-SP sollte aber in der Regel immer funzen!
                    for (int execute = 0; execute < 10; execute++)
                    {
                        try
                        {
                            // From the second chunk on, every attempt, retries included, waits one
                            // second first; the first chunk's attempts don't wait.
                            if (!isFirst)
                            {
                                System.Threading.Thread.Sleep(1000);
                            }

                            Unicorn.DeleteNonValid(wawi, imploded);

                            break; //done
                        }
                        catch (Exception ex)
                        {
                            // The backoff is execute squared times 10 ms: 0, 10, 40 and 90 ms, up
                            // to 810 ms after the tenth failure. A warning is logged only on the
                            // fifth failure. After ten failures the chunk is skipped and the loop
                            // moves on to the next one.
                            System.Threading.Thread.Sleep(execute * execute * 10);

                            if (execute == 4)
                            {
                                Log.Warning(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures outside the retry loop, such as building the joined Id
                    // string, so that one chunk can't stop the rest.
                    Log.Warning(ex);
                }

                isFirst = false;
            }
        }

        public static void Delete(DatabaseConnector wawi, List<long> idList)
        {
            if (idList == null || idList.Count == 0) return;

            bool isFirst = true;
            // Uses the same chunking, pacing and retry as DeleteNonValid, but sends each chunk to
            // Unicorn.Delete.
            foreach (List<long> chunk in idList.Split(Chunksize))
            {
                try
                {
                    string imploded = chunk.Implode(", ");

                    //Ggf. Execution Timeout (MySQL Server has gone away) abfangen, InvalID-SP sollte aber in der Regel immer funzen!
                    for (int execute = 0; execute < 10; execute++)
                    {
                        try
                        {
                            if (!isFirst)
                            {
                                System.Threading.Thread.Sleep(1000);
                            }

                            Unicorn.Delete(wawi, imploded);

                            break; //done
                        }
                        catch (Exception ex)
                        {
                            System.Threading.Thread.Sleep(execute * execute * 10);

                            if (execute == 4)
                            {
                                Log.Warning(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                isFirst = false;
            }
        }

        /// <summary>
        /// Deletes one object by its WawiId with the same backoff of up to ten attempts but no
        /// one-second pause. Failures are never rethrown.
        /// </summary>
        public static void Delete(DatabaseConnector wawi, WawiObject wawiObject)
        {
            //Ggf. Execution Timeout (MySQL Server has gone away) abfangen, InvalID-SP sollte aber in der Regel immer funzen!
            for (int execute = 0; execute < 10; execute++)
            {
                try
                {
                    Unicorn.Delete(wawi, wawiObject.WawiId);

                    break; //done
                }
                catch (Exception ex)
                {
                    System.Threading.Thread.Sleep(execute * execute * 10);

                    if (execute == 4)
                    {
                        Log.Warning(ex);
                    }

                    continue;
                }
            }
        }
    }
}
