/*
 * Wraps one MySqlConnection and runs category, search and token queries on it against the
 * portal_categories, portal_mapping, portal and wish_token tables. The constructor opens the
 * connection through OpenConnection, which retries and logs failures instead of throwing. Each
 * query method reopens the connection when it is not Open and runs a parameterized command, and
 * most close it again afterwards, so the shared connection is usually closed between calls.
 * GetList and GetDict turn readers into trimmed string lists or dictionaries and skip null and
 * blank values. Query failures are mostly swallowed, so callers get empty results instead of
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;


namespace Draderel.Common
{
    /// <summary>
    /// Klasse Datenbankzugriff
    /// </summary>
    public class MySQL : IDisposable
    {
        /// <summary>
        /// The one connection every method shares. The constructor creates it, and later calls
        /// close and reopen this same object instead of replacing it.
        /// </summary>
        public MySqlConnection connection = null;


        /// <summary>
        /// Connention öffnen
        /// </summary>
        public void OpenConnection(bool retry = true)
        {
            // Without a connection there is nothing to open; this can only happen if the public
            // field has been set to null.
            if (connection == null)
            {
                return;
            }


            try
            {
                // A connection that answers Ping is left as is; otherwise Open is attempted inside
                // the try, so a failure falls into the handlers below.
                if (connection.Ping() == false)
                {
                    connection.Open();
                }
            }
            catch (MySqlException mysqlex)
            {
                // A broken stream gets one more full attempt after a 500 ms pause. Passing false
                // stops the recursion after that second try, and the final open attempt below
                // still runs in this call.
                if (mysqlex.Message.HasContent() && mysqlex.Message.ToLower().Contains("reading from the stream has failed"))
                {
                    if (retry)
                    {
                        System.Threading.Thread.Sleep(500);
                        OpenConnection(false);
                    }
                }
                else
                {
                    try
                    {
                        // For any other MySQL error the open is tried once more directly, and the
                        // original exception is logged only if the connection is still not Open
                        // afterwards.
                        if (connection.State != ConnectionState.Open)
                        {
                            connection.Open();
                        }

                        if (connection.State != ConnectionState.Open)
                        {
                            Draderel.Common.Logging.Log.Warning(mysqlex);
                        }
                    }
                    catch (Exception exc)
                    {
                        Draderel.Common.Logging.Log.Warning(exc);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Non-MySQL errors get the same treatment: one direct open attempt, then a
                    // warning with the original exception if the connection is still not Open.
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    if (connection.State != ConnectionState.Open)
                    {
                        Draderel.Common.Logging.Log.Warning(ex);
                    }
                }
                catch (Exception exc)
                {
                    Draderel.Common.Logging.Log.Warning(exc);
                }
            }

            try
            {
                // Every path ends with this last open attempt, whose failure is only logged as a
                // warning and never thrown, so the connection may still be closed when the method
                // returns.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
            }
            catch (Exception exc)
            {
                Draderel.Common.Logging.Log.Warning(exc);
            }
        }


        /// <summary>
        /// Klasse zum Datenban zugriff 
        /// </summary>
        /// <param name="myConnectionString"></param>
        public MySQL(string myConnectionString)
        {
            // The connection string is handed to MySqlConnection unchanged; an exception from this
            // constructor is not caught here.
            connection = new MySqlConnection(myConnectionString);

            try
            {
                // Opening at construction is best effort: a failure is logged, the instance is
                // still returned, and later queries try to open again.
                OpenConnection(true);
            }
            catch (Exception ex)
            {
                Draderel.Common.Logging.Log.Warning(ex);
            }
        }


        /// <summary>
        /// Klasse zum Datenban zugriff freigeben 
        /// </summary>
        public void Dispose()
        {
            // Dispose on a null connection does nothing.
            if (connection == null)
            {
                return;
            }
            try
            {
                connection.Close();
            }
            catch
            {
            }
            finally
            {
                // Close errors are ignored so that Dispose still runs; a dispose failure is only
                // logged at verbose level. The field keeps its reference afterwards.
                if (connection != null)
                {
                    try
                    {
                        connection.Dispose();
                    }
                    catch (Exception exc)
                    {
                        Draderel.Common.Logging.Log.Verbose(exc);
                    }
                }
            }
        }


        /// <summary>
        /// deconstruktor - aber eigentlich nicht nötig ...
        /// </summary>
        ~MySQL()
        {
            try
            {
                // The finalizer only closes the connection, without disposing it, and ignores any
                // exception, including one from a null field.
                connection.Close();
            }
            catch
            {
            }
        }


		private static string QuoteIdentifier(string name)
		{
			// Wraps a name in backticks and doubles any backtick inside it, so it can be put into
			// SQL as an identifier: shop gives `shop` and a`b gives `a``b`. A null name is treated
			// as empty.
			return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
		}

		
		private static List<string> GetList(IDataReader reader, bool promiseIWillDisposeItLater = false, bool distinct = true, int readerIndex = 0)
		{
			// Callers must pass true to confirm that they dispose the reader themselves; false
			// throws, and so does a null reader.
			if(!promiseIWillDisposeItLater)
			{
				throw new ArgumentException("You should dispose your DataReader");
			}
			if(reader == null)
			{
				throw new ArgumentException();
			}

			List<string> result = new List<string>();
            // Reads every remaining row and collects the column at readerIndex as a trimmed
            // string. Null, DBNull and blank values are skipped, and an exception on a row skips
            // only that row.
            while(reader.Read())
            {
                try
                {
                    Object obj = reader.GetValue(readerIndex);
                    if(obj == null || obj == DBNull.Value)
                    {
                        continue;
                    }

                    string val = obj.ToString().Trim();
                    if(string.IsNullOrEmpty(val))
					{
						continue;
					}

					// With distinct, a value already collected is dropped and first-seen order is
					// kept: rows ' A', 'A', NULL and '' give [A], and without distinct they give
					// [A, A].
					if(distinct)
					{
						if(!result.Contains(val))
						{
							result.Add(val);
						}
					}
					else
					{
						result.Add(val);
					}
                }
                catch {}
            }

			return result;
		}


		private static Dictionary<string, string> GetDict(IDataReader reader, bool promiseIWillDisposeItLater = false, int readerKeyIndex = 0, int readerValueIndex = 1)
		{
			// Same preconditions as GetList: the promise flag must be true and the reader must not
			// be null.
			if(!promiseIWillDisposeItLater)
			{
				throw new ArgumentException("You should dispose your DataReader");
			}
			if(reader == null)
			{
				throw new ArgumentException();
			}

			Dictionary<string, string> ret = new Dictionary<string, string>();
            // Builds key-to-value pairs from two columns of each row and trims both. Rows with a
            // null, DBNull or blank key are skipped, and an error on a row skips only that row.
            while(reader.Read())
            {
                try
                {
					Object obj = reader.GetValue(readerKeyIndex);
                    if(obj == null || obj == DBNull.Value)
                    {
                        continue;
                    }

                    string key_value = obj.ToString().Trim();
                    if(string.IsNullOrEmpty(key_value))
					{
						continue;
					}

					string key = key_value;
					// The first row for a key wins and later rows with the same key are ignored,
					// so rows (k1, v1), (k1, v2), (k2, NULL) give {k1: v1, k2: empty string}.
					if(ret.ContainsKey(key))
					{
						continue;
					}

					// A null, DBNull or blank value is stored as an empty string, so the row is
					// kept as long as its key is usable.
					string value = string.Empty;

					obj = reader.GetValue(readerValueIndex);
					if(obj != null && obj != DBNull.Value)
					{
						string value_val = obj.ToString().Trim();
						if(!string.IsNullOrEmpty(value_val))
						{
							value = value_val;
						}
					}

					ret.Add(key, value);
                }
                catch {}
            }

			return ret;
		}


		private List<string> GetSearchResults(string marketplace, string needle)
		{
			// Both arguments are used without null checks, and GetPortalCatNames compares and
			// queries with this lowered marketplace.
			marketplace = marketplace.ToLower();
			List<string> ret = new List<string>();

			Dictionary<string, string> tempResult = new Dictionary<string, string>();

			// The exact EAN lookup runs only when the needle contains at least one digit; the
			// substring searches below always run.
			if(needle.Any(char.IsDigit))
			{
				foreach(KeyValuePair<string, string> kp in Search("EAN", needle))
				{
					if(!tempResult.ContainsKey(kp.Key))
					{
						tempResult.Add(kp.Key, kp.Value);
					}
				}
			}

			// Results are merged in a fixed order (EAN, MPN, ArtNr, Artikelname, Kategorie,
			// Suchbegriffe), and an ID that is already present keeps the marketplace from the
			// earlier search.
			foreach(KeyValuePair<string, string> kp in Search("MPN", needle))
			{
				if(!tempResult.ContainsKey(kp.Key))
				{
					tempResult.Add(kp.Key, kp.Value);
				}
			}

			foreach(KeyValuePair<string, string> kp in Search("ArtNr", needle))
			{
				if(!tempResult.ContainsKey(kp.Key))
				{
					tempResult.Add(kp.Key, kp.Value);
				}
			}

			foreach(KeyValuePair<string, string> kp in Search("Artikelname", needle))
			{
				if(!tempResult.ContainsKey(kp.Key))
				{
					tempResult.Add(kp.Key, kp.Value);
				}
			}

			foreach(KeyValuePair<string, string> kp in Search("Kategorie", needle))
			{
				if(!tempResult.ContainsKey(kp.Key))
				{
					tempResult.Add(kp.Key, kp.Value);
				}
			}

			foreach(KeyValuePair<string, string> kp in Search("Suchbegriffe", needle))
			{
				if(!tempResult.ContainsKey(kp.Key))
				{
					tempResult.Add(kp.Key, kp.Value);
				}
			}

			// Every merged hit is turned into full category path names for the requested
			// marketplace.
			ret.AddRange(GetPortalCatNames(marketplace, tempResult));

			return ret;
		}


		private List<string> GetPortalCatNames(string marketplace, Dictionary<string, string> tempResult)
		{
			List<string> portalCatNames = new List<string>();

			// Each key is used as a category ID in the marketplace named by its value, as Search
			// returns them.
			foreach(KeyValuePair<string, string> kp in tempResult)
			{
				string portalCatID;
				string portalId = kp.Value.ToLower().Trim();
				// A hit that already belongs to the requested marketplace keeps its ID as is; any
				// other hit is translated through portal_mapping.
				if(portalId.Equals(marketplace.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					portalCatID = kp.Key;
				}
				else
				{
					portalCatID = string.Empty;

					if(connection.State != ConnectionState.Open)
					{
						this.OpenConnection();
					}
						
					using(MySqlCommand command = connection.CreateCommand())
					{
						// portal_mapping is read with one column per marketplace: this selects the
						// target marketplace's column in rows where the hit's marketplace column
						// equals the hit ID. Both marketplace names enter the SQL as quoted
						// identifiers and the ID as a parameter.
						command.CommandText = "SELECT " + QuoteIdentifier(marketplace) + " FROM portal_mapping WHERE " + QuoteIdentifier(portalId) + " = @key";
						command.Parameters.AddWithValue("@key", kp.Key);
						
						try
						{
							using(MySqlDataReader reader = command.ExecuteReader())
							{
								while(reader.Read())
								{
									try
									{
										Object obj = reader.GetValue(0);
										if(obj != null && obj != DBNull.Value)
										{
											string p = obj.ToString().Trim();
											if(!string.IsNullOrEmpty(p))
											{
												// If several mapping rows match, the last non-blank
												// value wins; a failed query leaves the ID empty and
												// the hit is skipped.
												portalCatID = p;
											}
										}
									}
									catch {}
								}
							}
						}
						catch
						{
						}
					}
				}

				// Only a non-blank ID leads to a name lookup.
				if(portalCatID != null && !string.IsNullOrEmpty(portalCatID.Trim()))
				{
					if(connection.State != ConnectionState.Open)
					{
						this.OpenConnection();
					}
						
					using(MySqlCommand command = connection.CreateCommand())
					{
						// Joins root_name and up to ten sub-level names with ': ', and IFNULL
						// drops null levels: root Garden, sub_1 Tools and the rest NULL give
						// 'Garden: Tools'. A NULL root_name makes the whole value NULL, and
						// GetList skips it.
						command.CommandText = "SELECT CONCAT(root_name, IFNULL(CONCAT(': ',sub_1_name), ''), IFNULL(CONCAT(': ',sub_2_name), ''), IFNULL(CONCAT(': ',sub_3_name), ''), IFNULL(CONCAT(': ',sub_4_name), ''), IFNULL(CONCAT(': ',sub_5_name), ''), IFNULL(CONCAT(': ',sub_6_name), ''), IFNULL(CONCAT(': ',sub_7_name), ''), IFNULL(CONCAT(': ',sub_8_name), ''), IFNULL(CONCAT(': ',sub_9_name), ''), IFNULL(CONCAT(': ',sub_10_name), '')) FROM portal_categories WHERE marketplace = @marketplace AND id = @id";
						command.Parameters.AddWithValue("@marketplace", marketplace);
						command.Parameters.AddWithValue("@id", portalCatID);
						
						try
						{
							using(MySqlDataReader reader = command.ExecuteReader())
							{
								// GetList removes duplicates only within one hit's rows, so the
								// same path can be added again for another hit.
								portalCatNames.AddRange(GetList(reader, true));
							}
						}
						catch
						{
						}
					}
				}
			}

			// The connection is closed once all hits are processed, so the next query reopens it.
			connection?.Close();

			return portalCatNames ?? new List<string>();
		}


		private Dictionary<string, string> Search(string column, string needle)
		{
			Dictionary<string, string> ret = null;

			string command_val;
			// EAN is matched exactly against portal, with one row per PortalID, ordered by how
			// many portal rows share that ID.
			if(column.Equals("EAN"))
			{
				command_val = "SELECT PortalID, Marketplace FROM portal WHERE EAN = @needle GROUP BY PortalID ORDER BY COUNT(PortalID) DESC";
			}
			else
			{
				string left = "";
				string right = "";
				// Each other column name picks a side table and the column in it to match. Any
				// column not listed leaves both names empty, the query fails, and the empty
				// dictionary is returned.
				switch(column)
				{
					case "MPN":
						left = "portalMPN";
						right = "mpn";
						break;
					case "ArtNr":
						left = "portalArtNr";
						right = "artnr";
						break;
					case "Artikelname":
						left = "portalArtikelname";
						right = "artikelname";
						break;
					case "Kategorie":
						left = "portalKategorie";
						right = "kategorie";
						break;
					case "Suchbegriffe":
						left = "portalSuchbegriff";
						right = "suchbegriff";
						break;
				}
				// The side table is joined to portal through portalpk and matched as a substring
				// with LIKE, so the needle abc finds xabcx. Table and column names come from the
				// fixed strings above, and the needle goes in as a parameter.
				command_val = "SELECT PortalID, Marketplace FROM portal a INNER JOIN " + left + " b ON (b." + right + " LIKE CONCAT('%', @needle, '%') AND a.id = b.portalpk)";
			}

			if(connection.State != ConnectionState.Open)
			{
				this.OpenConnection();
			}
				
			using(MySqlCommand command = connection.CreateCommand())
			{
				command.CommandText = command_val;
				command.Parameters.AddWithValue("@needle", needle);
						
				try
				{
					using(MySqlDataReader reader = command.ExecuteReader())
					{
						ret = GetDict(reader, true, 0, 1);
					}
				}
				catch
				{
				}
			}

			// The connection is closed after each search and reopened by the next one. A failed
			// query still returns an empty dictionary, never null.
			connection?.Close();

			return ret ?? new Dictionary<string, string>();
		}


		private List<string> GetForeignCategories(string plattform, string toLookPlattform, string searchstring)
		{
			// Three steps turn a search in one marketplace into category names of another: find
			// matching category IDs in toLookPlattform, map them to plattform IDs through
			// portal_mapping, then load their full path names. An empty result at any step closes
			// the connection and returns an empty list.
			List<string> portalCatIds = null;

			if(connection.State != ConnectionState.Open)
			{
				this.OpenConnection();
			}
						
			using(MySqlCommand command = connection.CreateCommand())
			{
				// A category matches when the search string occurs in its root name or in any of
				// its ten sub-level names.
				command.CommandText = "SELECT id FROM portal_categories WHERE marketplace = @marketplace AND ( sub_10_name LIKE CONCAT('%', @search, '%') OR sub_9_name LIKE CONCAT('%', @search, '%') OR sub_8_name LIKE CONCAT('%', @search, '%') OR sub_7_name LIKE CONCAT('%', @search, '%') OR sub_6_name LIKE CONCAT('%', @search, '%') OR sub_5_name LIKE CONCAT('%', @search, '%') OR sub_4_name LIKE CONCAT('%', @search, '%') OR sub_3_name LIKE CONCAT('%', @search, '%') OR sub_2_name LIKE CONCAT('%', @search, '%') OR sub_1_name LIKE CONCAT('%', @search, '%') OR root_name LIKE CONCAT('%', @search, '%'))";
				command.Parameters.AddWithValue("@marketplace", toLookPlattform);
				command.Parameters.AddWithValue("@search", searchstring);
						
				try
				{
					using(MySqlDataReader reader = command.ExecuteReader())
					{
						portalCatIds = GetList(reader, true);
					}
				}
				catch
				{
				}
			}

			// suche nichts
			if(portalCatIds == null || portalCatIds.Count == 0)
			{
				connection?.Close();
				return new List<string>();
			}


			// suche Mapping
			List<string> mapCatIds = null;
			if(connection.State != ConnectionState.Open)
			{
				this.OpenConnection();
			}
						
			using(MySqlCommand command = connection.CreateCommand())
			{
							
				// The selected column name is plattform lowered; the compared column below uses
				// toLookPlattform unchanged.
				string query2 = "SELECT " + QuoteIdentifier(plattform.ToLower()) + " FROM portal_mapping WHERE (";
				for(int i = 0; i < portalCatIds.Count; i++)
				{
					if(i > 0)
					{
						query2 += " OR ";
					}
					// Adds one OR condition and one numbered parameter per found ID: IDs [12, 40]
					// give (`x` = @id0 OR `x` = @id1), where x is toLookPlattform.
					query2 += QuoteIdentifier(toLookPlattform) + " = @id" + i;
					command.Parameters.AddWithValue("@id" + i, portalCatIds[i]);
				}
				query2 += ")";

				command.CommandText = query2;
						
				try
				{
					using(MySqlDataReader reader = command.ExecuteReader())
					{
						mapCatIds = GetList(reader, true);
					}
				}
				catch
				{
				}
			}

			// suche nichts
			if(mapCatIds == null || mapCatIds.Count == 0)
			{
				connection?.Close();
				return new List<string>();
			}


			// suche Namen
			List<string> catNames = null;
			if(connection.State != ConnectionState.Open)
			{
				this.OpenConnection();
			}
						
			using(MySqlCommand command = connection.CreateCommand())
			{
							
				// Path names are built as in GetPortalCatNames, for all mapped IDs in one query;
				// GetList drops duplicate paths.
				string query = "SELECT CONCAT(root_name, IFNULL(CONCAT(': ',sub_1_name), ''), IFNULL(CONCAT(': ',sub_2_name), ''), IFNULL(CONCAT(': ',sub_3_name), ''), IFNULL(CONCAT(': ',sub_4_name), ''), IFNULL(CONCAT(': ',sub_5_name), ''), IFNULL(CONCAT(': ',sub_6_name), ''), IFNULL(CONCAT(': ',sub_7_name), ''), IFNULL(CONCAT(': ',sub_8_name), ''), IFNULL(CONCAT(': ',sub_9_name), ''), IFNULL(CONCAT(': ',sub_10_name), '')) FROM portal_categories WHERE marketplace = @marketplace AND (";
				command.Parameters.AddWithValue("@marketplace", plattform);
				for(int i = 0; i < mapCatIds.Count; i++)
				{
					if(i > 0)
					{
						query += " OR ";
					}
					query += "id = @id" + i;
					command.Parameters.AddWithValue("@id" + i, mapCatIds[i]);
				}
				query += ")";

				command.CommandText = query;
						
				try
				{
					using(MySqlDataReader reader = command.ExecuteReader())
					{
						catNames = GetList(reader, true);
					}
				}
				catch
				{
				}
			}

			connection?.Close();

			return catNames ?? new List<string>();
		}
		
		
        public Dictionary<string, string> GetPortal(string plattform, string searchstring)
        {
            string platformCleaned = plattform.ToLower();
            // The term is lowered, and the listed words and both quote characters are removed
            // wherever they occur as substrings, so 'Selective' becomes 'ive'. It is still passed
            // to the query as a parameter.
            searchstring = searchstring.ToLower().Replace("truncate", "");
            searchstring = searchstring.ToLower().Replace("delete", "");
            searchstring = searchstring.ToLower().Replace("select", "");
            searchstring = searchstring.ToLower().Replace("update", "");
            searchstring = searchstring.ToLower().Replace("join", "");
            searchstring = searchstring.ToLower().Replace("concat", "");
            searchstring = searchstring.ToLower().Replace("'", "");
            searchstring = searchstring.ToLower().Replace("\"", "");


            Dictionary<string, string> ret = new Dictionary<string, string>();

            if(connection.State != ConnectionState.Open)
			{
				// Unlike the other query methods, this calls Open directly and outside the try, so
				// a failure to open is thrown to the caller.
				connection.Open();
			}
						
            using(MySqlCommand command = connection.CreateCommand())
            {
                string query = "SELECT id, CONCAT(root_name, IFNULL(CONCAT(': ',sub_1_name), ''), IFNULL(CONCAT(': ',sub_2_name), ''), IFNULL(CONCAT(': ',sub_3_name), ''), IFNULL(CONCAT(': ',sub_4_name), ''), IFNULL(CONCAT(': ',sub_5_name), ''), IFNULL(CONCAT(': ',sub_6_name), ''), IFNULL(CONCAT(': ',sub_7_name), ''), IFNULL(CONCAT(': ',sub_8_name), ''), IFNULL(CONCAT(': ',sub_9_name), ''), IFNULL(CONCAT(': ',sub_10_name), '')) FROM portal_categories WHERE marketplace = @marketplace AND ( sub_10_name LIKE CONCAT('%', @search, '%') OR sub_9_name LIKE CONCAT('%', @search, '%') OR sub_8_name LIKE CONCAT('%', @search, '%') OR sub_7_name LIKE CONCAT('%', @search, '%') OR sub_6_name LIKE CONCAT('%', @search, '%') OR sub_5_name LIKE CONCAT('%', @search, '%') OR sub_4_name LIKE CONCAT('%', @search, '%') OR sub_3_name LIKE CONCAT('%', @search, '%') OR sub_2_name LIKE CONCAT('%', @search, '%') OR sub_1_name LIKE CONCAT('%', @search, '%') OR root_name LIKE CONCAT('%', @search, '%'))";

                command.CommandText = query;
                command.Parameters.AddWithValue("@marketplace", platformCleaned);
                command.Parameters.AddWithValue("@search", searchstring);

                try
                {
                    using(MySqlDataReader reader = command.ExecuteReader())
                    {
						// Keys are category IDs and values are full path names, built as in
						// GetPortalCatNames.
						foreach(KeyValuePair<string, string> kp in GetDict(reader, true, 0, 1))
						{
							string key = kp.Key;
							if(key.IsNullOrEmpty())
							{
								continue;
							}

							string value = kp.Value;
							// An entry is kept only if neither its ID nor its path is already
							// present, so of two categories with the same path only the first one
							// read is kept.
							if(!ret.ContainsKey(key) && !ret.ContainsValue(value))
							{
								ret.Add(key, value);
							}
						}
                    }
                }
                catch(Exception ex)
                {
					Draderel.Common.Logging.Log.Warning(ex);
				}
            }

			connection.Close();

            // The result is rebuilt in ascending path order; a query error, logged above, leaves
            // it empty.
            return ret.OrderBy(c => c.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
        }
		
		
		public List<Draderel.Common.Interface.Category> GetCategories(string plattform, int ebene, string id)
		{
			string platformCleaned = plattform.ToLower();

			List<Draderel.Common.Interface.Category> workerelist = new List<Draderel.Common.Interface.Category>();

            // Any error, including a failed open or query or a missing parent row, ends in the
            // empty catch below and returns an empty list.
            try
            {
                string where = string.Empty;
                Dictionary<string, object> whereParameters = new Dictionary<string, object>();
                // For ebene above zero the row for id is read first, so that its level values can
                // limit the query below to the children of that category.
                if(ebene > 0)
                {
                    List<string> categorieIds = new List<string>();

					if(connection.State != ConnectionState.Open)
					{
						this.OpenConnection();
					}
						
                    using(MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT * FROM portal_categories WHERE marketplace = @marketplace AND id = @id";
                        command.Parameters.AddWithValue("@marketplace", platformCleaned);
                        command.Parameters.AddWithValue("@id", id);
						
						using(MySqlDataReader reader = command.ExecuteReader())
						{
							while(reader.Read())
							{
								// Takes columns 2, 4, ..., 22 from the row, eleven values indexed
								// 0 to 10 in categorieIds, which depends on the column order of
								// portal_categories.
								for(int i = 2; i <= 22; i = i + 2)
								{
									categorieIds.Add((reader.GetValue(i) ?? "").ToString());
								}
							}
						}
                    }

                    // Adds one condition per level, from ebene - 1 down to 0: ebene 2 gives ' AND
                    // sub_1_name = @cat1 AND root_name = @cat0'. If id matched no row,
                    // categorieIds is empty and the indexing throws.
                    for(int i = ebene - 1; i >= 0; i--)
                    {
                        where = where + " AND " + (i > 0 ? string.Format("sub_{0}_name", i) : "root_name") + " " + (categorieIds[i] != null ? "= @cat" + i : "IS NULL");
                        whereParameters["@cat" + i] = categorieIds[i];
                    }
                }

                // Selects the name column of the requested level: root_name for 0 and sub_N_name
                // for N.
                string anfang_name = ebene == 0 ? "root_name" : string.Format("sub_{0}_name", ebene);


				if(connection.State != ConnectionState.Open)
				{
					this.OpenConnection();
				}
					
                using(MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT id, " + anfang_name + " FROM portal_categories WHERE marketplace = @marketplace" + where;
                    command.Parameters.AddWithValue("@marketplace", platformCleaned);
                    foreach(KeyValuePair<string, object> parameter in whereParameters)
                    {
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    }
					
					Dictionary<string, string> res;
					using(MySqlDataReader reader = command.ExecuteReader())
					{
						// Keyed by the name column, so children that share a name keep only the
						// first ID read. Each Category receives the ID as its first argument and
						// the name as its second.
						res = GetDict(reader, true, 1, 0);
					}

					workerelist.AddRange(res.Select(x => new Draderel.Common.Interface.Category(x.Value, x.Key, null)));
				}
            }
            catch
            {
            }

			return workerelist;
		}


        public List<Draderel.Common.Interface.PortalCategory> GetAll(string plattform)
        {
            List<Draderel.Common.Interface.PortalCategory> ret = new List<Draderel.Common.Interface.PortalCategory>();

            // An error anywhere stops reading and returns the categories collected before it.
            try
            {
                if(connection.State != ConnectionState.Open)
				{
					this.OpenConnection();
				}
					
                using(MySqlCommand command = connection.CreateCommand())
                {
                    // The platform name is passed as given, without the lowering the other methods
                    // apply.
                    command.CommandText = "SELECT * FROM portal_categories WHERE marketplace = @marketplace";
                    command.Parameters.AddWithValue("@marketplace", plattform);

                    using(MySqlDataReader reader = command.ExecuteReader())
                    {
                        while(reader.Read())
                        {
							string id = string.Empty;
							string catid = string.Empty;

							// Column 0 becomes the PortalCategory constructor argument and column
							// 1 its ID property; rows with a blank column 0 are skipped.
							Object obj = reader.GetValue(0);
							if(obj != null && obj != DBNull.Value)
							{
								string id_value = obj.ToString().Trim();
								if(!string.IsNullOrEmpty(id_value))
								{
									id = id_value;
								}
							}

							obj = reader.GetValue(1);
							if(obj != null && obj != DBNull.Value)
							{
								string catid_value = obj.ToString().Trim();
								if(!string.IsNullOrEmpty(catid_value))
								{
									catid = catid_value;
								}
							}

							if(!string.IsNullOrEmpty(id))
							{
								var portalCategory = new Draderel.Common.Interface.PortalCategory(id)
								{
									ID = catid
								};
								
								// Columns 2 to 23 are read as eleven pairs (2, 3), (4, 5), ...,
								// (22, 23). A pair becomes a sub-category, with its first value
								// passed first, only when its second value is non-blank.
								for(int i = 2; i <= 22;  i = i + 2)
								{
									string level = string.Empty;
									string subcat = string.Empty;

									obj = reader.GetValue(i);
									if(obj != null && obj != DBNull.Value)
									{
										string level_value = obj.ToString().Trim();
										if(!string.IsNullOrEmpty(level_value))
										{
											level = level_value;
										}
									}

									obj = reader.GetValue(i + 1);
									if(obj != null && obj != DBNull.Value)
									{
										string subcat_value = obj.ToString().Trim();
										if(!string.IsNullOrEmpty(subcat_value))
										{
											subcat = subcat_value;
										}
									}

									if(!string.IsNullOrEmpty(subcat))
									{
										portalCategory.AddSubCategory(new Draderel.Common.Interface.Category(level, subcat, null));
									}
								}

								ret.Add(portalCategory);
							}
                        }
                    }
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// The marketplace token stored for the merchant in the token store (table wish_token): of its
        /// rows the access token that expires last. Null when there is none or the query fails.
        /// </summary>
        public WithTokenEntry GetWishToken(string merchantId)
        {
            try
            {
                if (connection.State != ConnectionState.Open)
                {
                    this.OpenConnection();
                }

                using (MySqlCommand command = connection.CreateCommand())
                {
                    // Rows come with the latest expiry first, so the first row of access-token
                    // type is the one that expires last; rows of other token types are passed
                    // over.
                    command.CommandText = "SELECT merchant_id, merchant_user_id, expiry_time, token_type, access_token, refresh_token FROM wish_token WHERE merchant_id = @merchantId ORDER BY expiry_time DESC";
                    command.Parameters.AddWithValue("@merchantId", merchantId);

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The expiry is converted with Convert.ToDateTime, and any read or
                            // conversion error ends the search with a logged warning and a null
                            // result.
                            var entry = new WithTokenEntry
                            {
                                MerchantId = reader.GetValue(0)?.ToString(),
                                MerchantUserId = reader.GetValue(1)?.ToString(),
                                ExpiryTime = Convert.ToDateTime(reader.GetValue(2)),
                                TokenType = WithTokenEntry.ParseTokenType(reader.GetValue(3)?.ToString() ?? string.Empty),
                                AccessToken = reader.GetValue(4)?.ToString(),
                                RefreshToken = reader.GetValue(5)?.ToString()
                            };
                            if (entry.TokenType == WishTokenType.AccessToken)
                            {
                                return entry;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Draderel.Common.Logging.Log.Warning(ex);
            }

            // Also reached when no row has the access-token type. Unlike most queries here, this
            // one leaves the connection open.
            return null;
        }
    }
}
