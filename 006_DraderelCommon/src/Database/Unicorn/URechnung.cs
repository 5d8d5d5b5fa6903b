/*
 * Maps rows of the tRechnung table to objects and offers static helpers that record imported
 * marketplace invoices per shop. They also check whether an invoice is already stored, list
 * recently imported invoice ids and delete rows by shop or by order. Insert calls Exists first and
 * stores nothing when Exists returns true, which it also does on invalid input or a failed query.
 * Each helper that takes required arguments logs a warning naming every missing one and returns
 * early, and each turns exceptions into log warnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public class URechnung : UnicornTable
	{
		#region Constructors
		
		public URechnung()
			: base(typeof(Columns))
		{
		}

		#endregion

		#region Instance members
		/// <summary>
		/// Shared instance created on the first call of TABLE_NAME or COLUMN_NAME and then reused
		/// by both, so resolving a name does not build a new URechnung each time.
		/// </summary>
		static URechnung tableObject;
		
		const string CS_CLASS = "URechnung";

		#endregion

		#region Table informations
		
		public static string TABLE_NAME()
		{
			if (tableObject == null)
			{
				tableObject = new URechnung();
			}

			return tableObject.TableName;
		}

		/// <summary>
		/// Resolves the database column name through the mapping made in RegisterColumns, for
		/// example Columns.ShopId gives kShopId.
		/// </summary>
		public static string COLUMN_NAME(Columns column)
		{
			if (tableObject == null)
			{
				tableObject = new URechnung();
			}

			return tableObject.GetColumnName(column);
		}

		public override string TableName
		{
			get
			{
				return "tRechnung";
			}
		}
		#endregion

		#region Columns
		/// <summary>
		/// Each member is registered by its integer value in RegisterColumns, which is where it
		/// gets its database column name.
		/// </summary>
		public enum Columns
		{
			ID,
			ShopId,
			MarketplaceOrderId,
			MarketplaceInvoiceId,
			WawiRechnungId,
			FileLokalAbgelegt,
			ImportiertAm
		}

		#region Column properties

		public long ShopId
		{
			get { return GetValue<long>(Columns.ShopId); }
			set { this[Columns.ShopId] = value; }
		}

		public string MarketplaceOrderId
		{
			get { return (string)this[Columns.MarketplaceOrderId]; }
			// Non-null values pass through Cut(100) before they are stored, while null is stored
			// unchanged; MarketplaceInvoiceId below is handled the same way.
			set { this[Columns.MarketplaceOrderId] = (value != null ? value.Cut(100) : null); }
		}

		public string MarketplaceInvoiceId
		{
			get { return (string)this[Columns.MarketplaceInvoiceId]; }
			set { this[Columns.MarketplaceInvoiceId] = (value != null ? value.Cut(100) : null); }
		}

		public long WawiRechnungId
		{
			get { return GetValue<long>(Columns.WawiRechnungId); }
			set { this[Columns.WawiRechnungId] = value; }
		}

		public bool FileLokalAbgelegt
		{
			// A null or non-bool stored value reads as false. The setter is private, so within the
			// shown code only Insert sets it.
			get { return (this[Columns.FileLokalAbgelegt] as bool?) ?? false; }
			private set { this[Columns.FileLokalAbgelegt] = value; }
		}

		public DateTime ImportiertAm
		{
			get { return (DateTime)this[Columns.ImportiertAm]; }
			set { this[Columns.ImportiertAm] = value; }
		}
		#endregion

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.MarketplaceOrderId, "cMarketplaceOrderId");
			RegisterColumn((int)Columns.MarketplaceInvoiceId, "cMarketplaceInvoiceId");
			RegisterColumn((int)Columns.WawiRechnungId, "kWawiRechnungId");
			RegisterColumn((int)Columns.FileLokalAbgelegt, "bFileLokalAbgelegt");
			RegisterColumn((int)Columns.ImportiertAm, "dImportiertAm");
		}
		#endregion

		#region static methods

		public static void DeleteAllForShop(DatabaseConnector unicorn, UShop uShop)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				if(unicorn == null)
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(unicorn)));
				}
				if(uShop == null)
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(uShop)));
				}
				if(sb.Length > 0)
				{
					Log.Warning(string.Format("{0}.{1}():\r\n{2}", CS_CLASS, nameof(DeleteAllForShop), sb), uShop);
					return;
				}

				// The shop id is a number and is formatted straight into the statement, so for
				// shop 7 this gives DELETE FROM tRechnung WHERE kShopId = 7.
				string cmdText = string.Format("DELETE FROM {0} WHERE {1} = {2}", TABLE_NAME(), COLUMN_NAME(Columns.ShopId), uShop.Id);
				unicorn.Execute(cmdText);
			}
			catch(Exception ex)
			{
				Log.Warning("URechnung.DeleteAllForShop():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
			}
		}

		public static void DeleteAllForBestellung(DatabaseConnector unicorn, UShop uShop, string marketplaceOrderId)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				if (unicorn == null)
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(unicorn)));
				}
				if ((uShop == null))
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(uShop)));
				}
				if (marketplaceOrderId.IsNullOrEmpty())
				{
					sb.AppendLine(string.Format("Parameter {0} was null or empty", nameof(marketplaceOrderId)));
				}
				if (sb.Length > 0)
				{
					Log.Warning(string.Format("{0}.{1}():\r\n{2}", CS_CLASS, nameof(DeleteAllForBestellung), sb), uShop);
					return;
				}

				// Single quotes in the order id are doubled so the value stays one SQL string
				// literal, e.g. O'12 becomes 'O''12'.
				string cmdText = "DELETE FROM " + TABLE_NAME() + " WHERE " + COLUMN_NAME(Columns.MarketplaceOrderId) + " = '" + marketplaceOrderId.Replace("'", "''") + "'";

				if (uShop != null)
				{
					// Limits the delete to the given shop's rows, so the same order id under
					// another shop is kept.
					cmdText += string.Format(" AND {0} = {1}", COLUMN_NAME(Columns.ShopId), uShop.Id);
				}
				unicorn.Execute(cmdText);
			}
			catch(Exception ex)
			{
				Log.Warning("URechnung.DeleteAllForBestellung():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
			}
		}
		public static void Insert(DatabaseConnector unicorn, UShop uShop, string marketplaceOrderId, string marketplaceInvoiceId, long? wawiRechnungId, bool fileLokalAbgelegt, DateTime? importiertAm)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				if (unicorn == null)
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(unicorn)));
				}
				if ((uShop == null))
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(uShop)));
				}
				if(marketplaceOrderId.IsNullOrEmpty())
				{
					sb.AppendLine(string.Format("Parameter {0} was null or empty", nameof(marketplaceOrderId)));
				}
				if (marketplaceInvoiceId.IsNullOrEmpty())
				{
					sb.AppendLine(string.Format("Parameter {0} was null or empty", nameof(marketplaceInvoiceId)));
				}
				if (sb.Length > 0)
				{
					Log.Warning(string.Format("{0}.{1}():\r\n{2}", CS_CLASS, nameof(Insert), sb), uShop);
					return;
				}

				// Exists also returns true when its own input is invalid or its query fails, so in
				// those cases nothing is inserted either.
				if(Exists(unicorn, uShop, marketplaceOrderId, marketplaceInvoiceId))
				{
					Log.Warning("URechnung.Insert():\r\nInvoice already exist. unicorn will NOT import it again.", uShop);
					return;
				}

				URechnung r = new URechnung();
				// Errors while filling the new row are logged on their own and end the call before
				// unicorn.Insert runs.
				try
				{
					r.ShopId = uShop.Id;
					r.MarketplaceOrderId = marketplaceOrderId;
					r.MarketplaceInvoiceId = marketplaceInvoiceId;
					// A missing, zero or negative id leaves the WawiRechnungId column unset.
					if (wawiRechnungId.HasValue && wawiRechnungId > 0)
					{
						r.WawiRechnungId = wawiRechnungId.Value;
					}
					r.FileLokalAbgelegt = fileLokalAbgelegt;
					// Without an explicit time the current local time is recorded, and
					// GetAlreadyImportedInvoiceIds later filters on this value.
					r.ImportiertAm = importiertAm ?? DateTime.Now;
				}
				catch(Exception expr)
				{
					Log.Warning("URechnung.Insert():\r\nSomething went wront an filling variables for uRechnung:" + expr.Message.WithFallbackNoExcMsg(), uShop);
					return;
				}

				unicorn.Insert(r);
			}
			catch(Exception ex)
			{
				Log.Warning("URechnung.Insert():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
			}
		}

		/// <summary>
		/// Returns true when the shop has a row with this invoice id, narrowed by the order id only
		/// when one is given. Invalid input or an exception also yield true, so callers treat any
		/// doubt as already present.
		/// </summary>
		public static bool Exists(DatabaseConnector unicorn, UShop uShop, string marketplaceOrderId, string marketplaceInvoiceId)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				if (unicorn == null)
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(unicorn)));
				}
				if ((uShop == null))
				{
					sb.AppendLine(string.Format("Parameter {0} was null", nameof(uShop)));
				}
				if (marketplaceInvoiceId.IsNullOrEmpty())
				{
					sb.AppendLine(string.Format("Parameter {0} was null or empty", nameof(marketplaceInvoiceId)));
				}
				if (sb.Length > 0)
				{
					Log.Warning(string.Format("{0}.{1}():\r\n{2}", CS_CLASS, nameof(Exists), sb), uShop);
					return true;
				}

				// Only the ID column is loaded and the cache is skipped, because only the presence
				// of a current row matters.
				var select = unicorn.Select<URechnung>().ExplicitColumns(Columns.ID)
																	.WithoutCache()
																	.Where(Columns.ShopId, uShop.Id)
																	.Where(Columns.MarketplaceInvoiceId, marketplaceInvoiceId);
				if(marketplaceOrderId.HasContent())
				{
					select.Where(Columns.MarketplaceOrderId, marketplaceOrderId);
				}
				return (select.ExecuteFirst() != null);
			}
			catch (Exception ex)
			{
				Log.Warning("URechnung.Exists():\r\n" + ex.Message.WithFallbackNoExcMsg(), uShop);
			}
			return true;
		}

		/// <summary>
		/// Lists the distinct invoice ids imported for the shop within a window of the given number
		/// of days, counted back from the database server's GETDATE(). For days = 30 the condition
		/// on dImportiertAm is &gt;= DATEADD(day, -30, GETDATE()). On an exception the ids
		/// collected so far, possibly none, are returned.
		/// </summary>
		public static List<string> GetAlreadyImportedInvoiceIds(DatabaseConnector unicorn, UShop shop, int days)
		{
			List<string> ids = new List<string>();

			try
			{
				var res = unicorn.Select<URechnung>()
					.WithoutCache()
					.Where(Columns.ShopId, shop.Id)
					.WhereRaw("AND", Columns.ImportiertAm, string.Format(">= DATEADD(day, -{0}, GETDATE())", days))
					.Execute();

				foreach (var r in res)
				{
					// Several rows can carry the same invoice id, so each id is added to the
					// result only once.
					if(!ids.Contains(r.MarketplaceInvoiceId))
						ids.Add(r.MarketplaceInvoiceId);
				}
			}
			catch(Exception ex)
			{
				Log.Warning("URechnung.GetAlreadyImportedInvoiceIds():\r\n" + ex.Message.WithFallbackNoExcMsg(), shop);
			}
			return ids;
		}
		#endregion
	} // End class
} // End namespace
