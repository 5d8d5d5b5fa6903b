/*
 * Keeps a per-shop list of return numbers already used, each with the time of use and a flag
 * marking a temporary block. Insert adds a number or refreshes an existing one, and
 * GetForUnicornShopId reads the numbers newest first. The delete methods clear unblocked entries
 * after a configurable age, blocked entries after ten minutes, or one blocked number on request.
 * They build their SQL text from the column names mapped in RegisterColumns, and every static
 * method logs exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class URetoureNoUsed : UnicornTable
    {
        const string CS_CLASS = nameof(URetoureNoUsed);

        public URetoureNoUsed()
            : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get
            {
                return "tRetoureNoUsed";
            }
        }

        /// <summary>
        /// Private, so code outside this class reaches the columns only through the properties and
        /// static methods shown here.
        /// </summary>
        private enum Columns
        {
            ID,
            ShopId,
            RetoureNo,
            UsedDate,
            TempBlocked
        }

        #region Columns

        private long ShopId
        {
            get { return GetValue<long>(Columns.ShopId); }
            set { this[Columns.ShopId] = value; }
        }

        public string RetoureNo
        {
            get { return (string)this[Columns.RetoureNo]; }
            set { this[Columns.RetoureNo] = value; }
        }

        public DateTime? UsedDate
        {
            get { return (DateTime?)this[Columns.UsedDate]; }
            set { this[Columns.UsedDate] = value; }
        }

        public bool TempBlocked
        {
            // A null or non-bool stored value reads as false.
            get { return ((this[Columns.TempBlocked] as bool?) ?? false); }
            set { this[Columns.TempBlocked] = value; }
        }
        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.RetoureNo, "cRetoureNo");
            RegisterColumn((int)Columns.UsedDate, "dUsedDate");
            RegisterColumn((int)Columns.TempBlocked, "bTempBlocked");
        }
        #region static methods

        /// <summary>
        /// Static, so all calls to Insert within one process run one at a time.
        /// </summary>
        static readonly object Locker = new object();

        /// <summary>
        /// Returns the shop's return numbers ordered by UsedDate, newest first. With noTemp set,
        /// temporarily blocked rows are left out, and any error yields an empty list.
        /// </summary>
        public static List<string> GetForUnicornShopId(DatabaseConnector unicorn, long unicornShopId, bool noTemp = false)
        {
            try
            {
                var q = unicorn.Select<URetoureNoUsed>().WithoutCache()
                                                        .ExplicitColumns(Columns.RetoureNo)
                                                        .Where(Columns.ShopId, unicornShopId);
                if(noTemp)
                {
                    q.Where(Columns.TempBlocked, false);
                }
                return q.OrderByDesc(Columns.UsedDate)
                        .Execute()
                        .Select(x => x.RetoureNo)
                        .ToList();
            }
            catch (Exception ex)
            {
                Log.Warning("URetoureNoUsed.GetForUnicornShopId():\r\n" + ex.Message.WithFallbackNoExcMsg());
                return new List<string>();
            }
        }

        /// <summary>
        /// Deletes the shop's unblocked rows whose UsedDate is older than olderLimit units of
        /// olderType. With the defaults the condition is dUsedDate &lt; DATEADD(day, -42,
        /// GETDATE()).
        /// </summary>
        public static void DeleteOld(DatabaseConnector unicorn, long unicornShopId, int olderLimit = 42, string olderType = "day")
        {
            try
            {
                // olderType goes unquoted into DATEADD as its date part, so only letters are
                // accepted; anything else is logged and nothing is deleted.
                if (string.IsNullOrEmpty(olderType) || !olderType.All(char.IsLetter))
                {
                    Log.Warning("URetoureNoUsed.DeleteOld():\r\nInvalid date part: " + olderType);
                    return;
                }

                URetoureNoUsed t = new URetoureNoUsed();
                string cmdText = string.Format(
                    "DELETE FROM {0} WHERE {1}.{2} = {3} AND {4}.{5} = 0 AND {6}.{7} < DATEADD({8}, -{9}, GETDATE())",
                    t.TableName,
                    t.TableName, t.GetColumnName(Columns.ShopId), unicornShopId,
                    t.TableName, t.GetColumnName(Columns.TempBlocked),
                    t.TableName, t.GetColumnName(Columns.UsedDate), olderType, olderLimit
                );
                unicorn.Execute(cmdText);
            }
            catch (Exception ex)
            {
                Log.Warning("URetoureNoUsed.DeleteOld():\r\n" + ex.Message.WithFallbackNoExcMsg());
            }
        }

        /// <summary>
        /// Clears temporary blocks older than ten minutes, so a blocked number is freed after that
        /// time even if DeleteSpecificTempBlocked is never called for it.
        /// </summary>
        public static void DeleteOldTempBlocked(DatabaseConnector unicorn, long unicornShopId)
        {
            try
            {
                URetoureNoUsed t = new URetoureNoUsed();
                string cmdText = string.Format(
                    "DELETE FROM {0} WHERE {1}.{2} = {3} AND {4}.{5} = 1 AND {6}.{7} < DATEADD({8}, -{9}, GETDATE())",
                    t.TableName,
                    t.TableName, t.GetColumnName(Columns.ShopId), unicornShopId,
                    t.TableName, t.GetColumnName(Columns.TempBlocked),
                    t.TableName, t.GetColumnName(Columns.UsedDate), "minute", 10
                );
                unicorn.Execute(cmdText);
            }
            catch (Exception ex)
            {
                Log.Warning("URetoureNoUsed.DeleteOldTempBlocked():\r\n" + ex.Message.WithFallbackNoExcMsg());
            }
        }

        /// <summary>
        /// Removes one blocked row of the shop. A null number becomes an empty string, and single
        /// quotes are doubled for the SQL literal.
        /// </summary>
        public static void DeleteSpecificTempBlocked(DatabaseConnector unicorn, long unicornShopId, string retoureNo)
        {
            try
            {
                URetoureNoUsed t = new URetoureNoUsed();
                string cmdText = string.Format(
                    "DELETE FROM {0} WHERE {1}.{2} = {3} AND {4}.{5} = 1 AND {6}.{7} = '{8}'",
                    t.TableName,
                    t.TableName, t.GetColumnName(Columns.ShopId), unicornShopId,
                    t.TableName, t.GetColumnName(Columns.TempBlocked),
                    t.TableName, t.GetColumnName(Columns.RetoureNo), (retoureNo ?? string.Empty).Replace("'", "''")
                );
                unicorn.Execute(cmdText);
            }
            catch (Exception ex)
            {
                Log.Warning("URetoureNoUsed.DeleteSpecificTempBlocked():\r\n" + ex.Message.WithFallbackNoExcMsg());
            }
        }

        /// <summary>
        /// Adds the number, or if the shop already has it, resets UsedDate to now and replaces its
        /// block flag. The lock keeps two calls from both finding no row and inserting the same
        /// number twice.
        /// </summary>
        public static void Insert(DatabaseConnector unicorn, long unicornShopId, string retoureNo, bool tempBlocked = false)
        {
            try
            {
                lock(Locker)
                {
                    var item = unicorn.Select<URetoureNoUsed>().WithoutCache()
                                                               .Where(Columns.ShopId, unicornShopId)
                                                               .Where(Columns.RetoureNo, retoureNo)
                                                               .ExecuteFirst();
                    if (item == null)
                    {
                        item = new URetoureNoUsed() {
                            ShopId = unicornShopId,
                            RetoureNo = retoureNo,
                            UsedDate = DateTime.Now,
                            TempBlocked = tempBlocked
                        };
                        unicorn.Insert(item);
                    }
                    else
                    {
                        item.UsedDate = DateTime.Now;
                        item.TempBlocked = tempBlocked;
                        unicorn.Update(item).Execute();
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Warning("URetoureNoUsed.Insert():\r\n" + ex.Message.WithFallbackNoExcMsg());
            }
        }
        #endregion
    }
}
