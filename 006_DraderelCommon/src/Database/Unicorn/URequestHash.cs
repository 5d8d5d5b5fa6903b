/*
 * Stores, per shop and article, a hash of the last request data sent together with the time it was
 * sent, so a caller can skip repeating an unchanged request. HasChanged hashes new data with
 * HashUtils.CalculateUnicornHash and compares it with the stored row, and InsertOrUpdateHash
 * writes that hash with the current time. The HasChanged, InsertOrUpdateHash and DeleteHash
 * lookups narrow by shop suffix, HTTP method and endpoint only when these are given, so the same
 * arguments find the same row in each of them. Overloads without a suffix pass string.Empty, which
 * adds no suffix filter.
 */
using System;
using Draderel.Utils;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class URequestHash : UnicornTable
    {
        const string CS_CLASS = nameof(URequestHash);

        public URequestHash()
            : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get
            {
                return "tRequestHash";
            }
        }

        public enum Columns
        {
            ID,
            ShopId,
            WawiArtId,
            HttpMethod,
            Endpoint,
            RequestSent,
            Hash,
            ShopIdSuffix
        }

        #region Columns

        /// <summary>
        /// Private; rows get their shop id only when InsertOrUpdateHash creates them.
        /// </summary>
        private long ShopId
        {
            get { return GetValue<long>(Columns.ShopId); }
            set { this[Columns.ShopId] = value; }
        }

        public long WawiArtId
        {
            get { return GetValue<long>(Columns.WawiArtId); }
            set { this[Columns.WawiArtId] = value; }
        }

        public string HttpMethod
        {
            get { return (string)this[Columns.HttpMethod]; }
            set { this[Columns.HttpMethod] = value; }
        }

        public string Endpoint
        {
            get { return (string)this[Columns.Endpoint]; }
            set { this[Columns.Endpoint] = value; }
        }

        /// <summary>
        /// Nullable; HasChanged treats a row without a send time as changed.
        /// </summary>
        public DateTime? RequestSent
        {
            get { return (DateTime?)this[Columns.RequestSent]; }
            set { this[Columns.RequestSent] = value; }
        }

        public string Hash
        {
            get { return (string)this[Columns.Hash]; }
            set { this[Columns.Hash] = value; }
        }

        /// <summary>
        /// Set only when InsertOrUpdateHash receives a non-empty suffix; otherwise the column is
        /// left unset.
        /// </summary>
        public string ShopIdSuffix
        {
            get { return (string)this[Columns.ShopIdSuffix]; }
            set { this[Columns.ShopIdSuffix] = value; }
        }
        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.WawiArtId, "kWawiArtId");
            RegisterColumn((int)Columns.HttpMethod, "cHttpMethod");
            RegisterColumn((int)Columns.Endpoint, "cEndpoint");
            RegisterColumn((int)Columns.RequestSent, "dRequestSent");
            RegisterColumn((int)Columns.Hash, "cHash");
            RegisterColumn((int)Columns.ShopIdSuffix, "cShopIdSuffix");
        }

        #region static methods

        /// <summary>
        /// Returns false only when a matching row exists, its hash equals the hash of requestData,
        /// it has a send time, and that time is not older than timeTreshold when one is given.
        /// Every other case returns true, including null data, an empty hash and any exception.
        /// </summary>
        public static bool HasChanged(DatabaseConnector unicorn, UShop uShop, string shopIdSuffix, long wawiArtId, HttpMethod httpMethod, string endpoint, object requestData, TimeSpan? timeTreshold = null)
        {
            try
            {
                if (requestData == null)
                    return true;

                string hash = HashUtils.CalculateUnicornHash(requestData);

                if (!hash.HasContent())
                    return true;

                // Only Hash and RequestSent are loaded, because these are the only values the
                // checks below read.
                var select = unicorn.Select<URequestHash>()
                                    .ExplicitColumns(Columns.Hash, Columns.RequestSent)
                                    .WithoutCache()
                                    .Where(Columns.ShopId, uShop.Id)
                                    .Where(Columns.WawiArtId, wawiArtId);

                // An empty suffix, an INVALID method or an empty endpoint adds no condition, so
                // the first row for this shop and article that matches the remaining filters is
                // used.
                if(shopIdSuffix != null && shopIdSuffix.HasContent())
                {
                    select.Where(Columns.ShopIdSuffix, shopIdSuffix);
                }

                if(httpMethod != Draderel.Utils.HttpMethod.INVALID)
                {
                    // Method names are matched in upper case, the same form InsertOrUpdateHash
                    // writes.
                    select.Where(Columns.HttpMethod, httpMethod.ToString().ToUpper());
                }

                if (endpoint.HasContent())
                {
                    select.Where(Columns.Endpoint, endpoint);
                }

                var item = select.ExecuteFirst();

                if (item == null)
                    return true;

                if(!item.Hash.Equals(hash))
                {
                    return true;
                }


                if (item.RequestSent == null)
                    return true;

                // Example: with a threshold of one hour and a send time two hours ago, RequestSent
                // lies before now minus one hour, so the method returns true and the request is
                // sent again. With a send time thirty minutes ago it falls through and returns
                // false.
                if(timeTreshold != null)
                {
                    DateTime treshold = DateTime.Now - (timeTreshold ?? new TimeSpan());

                    if (item.RequestSent < treshold)
                        return true;

                }
                return false;
            }
            catch (Exception ex)
            {
                Log.Warning("URequestHash.HasChanged():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
            }

            // on error: saver have to send
            return true;
        }
        public static bool HasChanged(DatabaseConnector unicorn, UShop uShop, long wawiArtId, HttpMethod httpMethod, string endpoint, object requestData, TimeSpan? timeTreshold = null)
        {
            return HasChanged(unicorn, uShop, string.Empty, wawiArtId, httpMethod, endpoint, requestData, timeTreshold);
        }

        /// <summary>
        /// Looks up the row with the same filters as HasChanged and either creates it or overwrites
        /// its hash. In both cases RequestSent is set to now, so a later HasChanged with equal data
        /// returns false until any threshold passes.
        /// </summary>
        public static void InsertOrUpdateHash(DatabaseConnector unicorn, UShop uShop, string shopIdSuffix, long wawiArtId, HttpMethod httpMethod, string endpoint, object requestData)
        {
            try
            {
                if (requestData == null)
                    return;

                string hash = HashUtils.CalculateUnicornHash(requestData);

                if (!hash.HasContent())
                    return;

                var select = unicorn.Select<URequestHash>()
                                    .WithoutCache()
                                    .Where(Columns.ShopId, uShop.Id)
                                    .Where(Columns.WawiArtId, wawiArtId);

                if (shopIdSuffix != null && shopIdSuffix.HasContent())
                {
                    select.Where(Columns.ShopIdSuffix, shopIdSuffix);
                }

                if (httpMethod != Draderel.Utils.HttpMethod.INVALID)
                {
                    select.Where(Columns.HttpMethod, httpMethod.ToString().ToUpper());
                }

                if (endpoint.HasContent())
                {
                    select.Where(Columns.Endpoint, endpoint);
                }

                var item = select.ExecuteFirst();

                // Insert
                if (item == null)
                {
                    // A new row stores suffix, method and endpoint only when they are given, which
                    // are the same conditions the lookup uses to find it again.
                    item = new URequestHash();
                    item.ShopId = uShop.Id;
                    item.WawiArtId = wawiArtId;
                    if (shopIdSuffix != null && shopIdSuffix.HasContent())
                    {
                        item.ShopIdSuffix = shopIdSuffix;
                    }
                    if (httpMethod != Draderel.Utils.HttpMethod.INVALID)
                    {
                        item.HttpMethod = httpMethod.ToString().ToUpper();
                    }
                    if (endpoint.HasContent())
                    {
                        item.Endpoint = endpoint;
                    }
                    item.Hash = hash;
                    item.RequestSent = DateTime.Now;

                    unicorn.Insert(item);
                }
                // Update
                else
                {
                    // Only the hash and send time change on an existing row; the columns used to
                    // find it keep the values that were loaded.
                    item.Hash = hash;
                    item.RequestSent = DateTime.Now;

                    unicorn.Update(item).Execute();
                }
            }
            catch (Exception ex)
            {
                Log.Warning("URequestHash.InsertOrUpdateHash():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
            }
        }
        public static void InsertOrUpdateHash(DatabaseConnector unicorn, UShop uShop, long wawiArtId, HttpMethod httpMethod, string endpoint, object requestData)
        {
            InsertOrUpdateHash(unicorn, uShop, string.Empty, wawiArtId, httpMethod, endpoint, requestData);
        }

        /// <summary>
        /// Removes all hash rows of the shop, or only those with the given suffix, whose single
        /// quotes are doubled for the SQL literal. A null uShop throws inside the try and is only
        /// logged.
        /// </summary>
        public static void DeleteAllForShop(DatabaseConnector unicorn, UShop uShop, string shopIdSuffix)
        {
            try
            {
                string cmdText = string.Format("DELETE FROM tRequestHash WHERE kShopId = {0}", uShop.Id);

                if(shopIdSuffix != null && shopIdSuffix.HasContent())
                {
                    cmdText += " AND cShopIdSuffix = '" + shopIdSuffix.Replace("'", "''") + "'";
                }

                unicorn.Execute(cmdText);
            }
            catch (Exception ex)
            {
                Log.Warning("URequestHash.DeleteAllForShop():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
            }
        }
        public static void DeleteAllForShop(DatabaseConnector unicorn, UShop uShop)
        {
            DeleteAllForShop(unicorn, uShop, string.Empty);
        }

        /// <summary>
        /// Removes the article's hash rows by its WawiId. A null article does nothing, and with a
        /// null uShop the rows go for every shop and the suffix is ignored.
        /// </summary>
        public static void DeleteArtikel(DatabaseConnector unicorn, Artikel artikel, UShop uShop, string shopIdSuffix)
        {
            try
            {
                if (artikel == null)
                    return;

                string cmdText = string.Format("DELETE FROM tRequestHash WHERE kWawiArtId = {0}", artikel.WawiId);

                if (uShop != null)
                {
                    cmdText += string.Format(" AND kShopId = {0}", uShop.Id);

                    if (shopIdSuffix != null && shopIdSuffix.HasContent())
                    {
                        cmdText += " AND cShopIdSuffix = '" + shopIdSuffix.Replace("'", "''") + "'";
                    }
                }

                unicorn.Execute(cmdText);
            }
            catch(Exception ex)
            {
                Log.Warning("URequestHash.DeleteArtikel():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
            }
        }
        public static void DeleteArtikel(DatabaseConnector unicorn, Artikel artikel, UShop uShop)
        {
            DeleteArtikel(unicorn, artikel, uShop, string.Empty);
        }

        /// <summary>
        /// Passes a null shop, so the article's rows are deleted across all shops.
        /// </summary>
        public static void DeleteArtikel(DatabaseConnector unicorn, Artikel artikel)
        {
            DeleteArtikel(unicorn, artikel, null, string.Empty);
        }

        /// <summary>
        /// Deletes only the first row that matches the same filters HasChanged uses; any further
        /// matches stay in the table.
        /// </summary>
        public static void DeleteHash(DatabaseConnector unicorn, UShop uShop, string shopIdSuffix, long wawiArtId, HttpMethod httpMethod, string endpoint)
        {
            try
            {
                var select= unicorn.Select<URequestHash>()
                                .WithoutCache()
                                .Where(Columns.ShopId, uShop.Id)
                                .Where(Columns.WawiArtId, wawiArtId);

                if (shopIdSuffix != null && shopIdSuffix.HasContent())
                {
                    select.Where(Columns.ShopIdSuffix, shopIdSuffix);
                }

                if (httpMethod != Draderel.Utils.HttpMethod.INVALID)
                {
                    select.Where(Columns.HttpMethod, httpMethod.ToString().ToUpper());
                }

                if (endpoint.HasContent())
                {
                    select.Where(Columns.Endpoint, endpoint);
                }

                var item = select.ExecuteFirst();

                if(item != null)
                {
                    unicorn.Delete(item).Execute();
                }
            }
            catch(Exception ex)
            {
                Log.Warning("URequestHash.DeleteHash():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
            }
        }
        public static void DeleteHash(DatabaseConnector unicorn, UShop uShop, long wawiArtId, HttpMethod httpMethod, string endpoint)
        {
            DeleteHash(unicorn, uShop, string.Empty, wawiArtId, httpMethod, endpoint);
        }

        #endregion
    }
}
