/*
 * Maps the keyless tKategorieShop table, which ties categories to shops with the cInet and
 * cDelInet flags, and drives category sync for a shop. GetFull draws a random sample of up to 120
 * categories flagged Inet = "Y" for one shop and marks each of them for modification. SetFinish
 * reports processed category ids back through the FinishKategorie procedure in chunks of 50,
 * retrying each chunk. DeleteAllKategorie removes a shop's rows here and then its category entries
 * in TQueue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using WawiProcedures = Draderel.Wawi.JTL.Procedures.Wawi;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TKategorieShop : WawiTable
    {
        /// <summary>
        /// Number of ids passed to one FinishKategorie call in SetFinish.
        /// </summary>
        public const int Chunksize = 50;
        /// <summary>
        /// Row cap for the random sample in GetFull.
        /// </summary>
        private const int MaximumSelectSize = 120;

        private enum Columns
        {
            Kategorie = 0,
            Shop,
            Inet,
            DelInet,
            InBearbeitung
        }

        public TKategorieShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKategorieShop";
        public override bool HasId => false;

        public int Kategorie
        {
            get => GetValue<int>((int) Columns.Kategorie);
            set => this[(int) Columns.Kategorie] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int) Columns.Shop);
            set => this[(int) Columns.Shop] = value;
        }

        public string Inet
        {
            get => (string) this[(int) Columns.Inet];
            set => this[(int) Columns.Inet] = value;
        }

        public string DelInet
        {
            get => (string) this[(int) Columns.DelInet];
            set => this[(int) Columns.DelInet] = value;
        }

        public bool InBearbeitung
        {
            get => (bool) this[(int) Columns.InBearbeitung];
            set => this[(int) Columns.InBearbeitung] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.Kategorie, "kKategorie");
            RegisterColumn((byte) Columns.Shop, "kShop");
            RegisterColumn((byte) Columns.Inet, "cInet");
            RegisterColumn((byte) Columns.DelInet, "cDelInet");
            RegisterColumn((byte) Columns.InBearbeitung, "nInBearbeitung");
        }

        public static void DeleteAllKategorie(DatabaseConnector wawi, TShop tShop)
        {
            wawi.Delete<TKategorieShop>()
                .Where(Columns.Shop, tShop.Id)
                .Execute();

            // Runs after the table delete and uses the same shop id for the queue cleanup.
            TQueue.DeleteAllKategorie(wawi, tShop.Id);
        }

        /// <summary>
        ///     Random bis <see cref="MaximumSelectSize" /> Kategorien
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="shopId"></param>
        /// <returns></returns>
        public static Dictionary<Kategorie, ActionValue> GetFull(DatabaseConnector wawi, long shopId)
        {
            Dictionary<Kategorie, ActionValue> dict = new Dictionary<Kategorie, ActionValue>();
            // A negative shop id returns the empty dictionary without querying.
            if (shopId < 0)
                return dict;

            List<TKategorieShop> executedLst = wawi.Select<TKategorieShop>()
                .Top(MaximumSelectSize)
                .ExplicitColumns(Columns.Kategorie)
                .Where(Columns.Shop, shopId)
                .Where(Columns.Inet, "Y")
                .Random()
                .Execute();

            // Only Kategorie is loaded, so the other properties of each row are unset. If Add
            // throws, for example on a key already present, the row is logged at verbose level and
            // skipped, and the remaining rows are still added.
            foreach (TKategorieShop sugg in executedLst)
                try
                {
                    dict.Add(new Kategorie {WawiId = sugg.Kategorie}, ActionValue.Mod);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }


            return dict;
        }

        public static void SetFinish(DatabaseConnector wawi, List<long> idList, WawiShop wawiShop)
        {
            if (wawiShop.WawiId < 0)
                return;

            if (idList == null || idList.Count == 0)
                return;

            // Stays true only during the first chunk, so only its attempts run without a
            // one-second pause. Every later attempt, retries included, waits first.
            bool first = true;
            foreach (List<long> chunk in idList.Split(Chunksize))
                try
                {
                    // Duplicates within a chunk are dropped before the ids are joined into a
                    // comma-separated list; for example, chunk [3, 3, 7] becomes "3, 7".
                    string cut = string.Join(", ", chunk.Distinct());
                    // Up to ten attempts per chunk; a successful call breaks out of the loop, and
                    // a failing one tries again.
                    for (int i = 0; i < 10; i++)
                        try
                        {
                            if (!first)
                                Thread.Sleep(1000);

                            WawiProcedures.FinishKategorie(wawi, cut, wawiShop.WawiId);
                            break;
                        }
                        catch (Exception ex)
                        {
                            // Only the failure of the fifth attempt is logged; failures of the
                            // other attempts are swallowed.
                            if (i == 4)
                                Log.Warning(ex);
                        }
                }
                catch (Exception ex)
                {
                    // Errors outside the retry loop are logged, and the next chunk still runs.
                    Log.Warning(ex);
                }
                finally
                {
                    first = false;
                }
        }
    }
}
