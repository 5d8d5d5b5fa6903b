/*
 * Keeps label state per shop and Wawi id in tLabel: in process, aborted, printed or failed, with
 * label bytes, message, time and computer name. Every Set method and RemoveInProcess goes through
 * GetOrCreate, which loads or creates the row and resets all four flags, the time, the computer
 * name and the label before the caller sets one flag again. As a result, a save leaves at most one
 * flag true. The Is methods count matching rows instead of loading them. The Set methods and
 * RemoveInProcess log save failures as warnings instead of throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public class ULabel : UnicornTable
	{
		/// <summary>
		/// Each member's position is its column index in the indexer and in RegisterColumns, from
		/// ID at 0 to Message at 11.
		/// </summary>
		public enum Columns
		{
			ID,
			ShopId,
			WawiId,
			LieferscheinNr,
			Datetime,
			ComputerName,
			InProcess,
			Abort,
			Print,
			Error,
			Label,
			Message 
		}

		public ULabel() : base(typeof(Columns)) { }

		public override TimeSpan CacheLifetime
		{
			get { return TimeSpan.FromSeconds(10); }
		}

		public override string TableName
		{
			get { return "tLabel"; }
		}

		private long ShopId
		{
			set { this[(int)Columns.ShopId] = value; }
		}

		public long WawiId
		{
			get { return GetValue<long>((int) Columns.WawiId); }
			private set { this[(int) Columns.WawiId] = value; }
		}

		public string LieferscheinNr
		{
			get { return (string) this[(int) Columns.LieferscheinNr]; }
			set { this[(int)Columns.LieferscheinNr] = value; }
		}

		public DateTime? Datetime
		{
            get { return (DateTime?) this[(int) Columns.Datetime]; }
			set { this[(int)Columns.Datetime] = value; }
		}

		public string ComputerName
		{
			get { return (string)this[(int)Columns.ComputerName]; }
			set { this[(int)Columns.ComputerName] = value; }
		}

		public bool InProcess
		{
			// A missing or non-bool column value reads as false, so a new row counts as not in
			// process; Abort, Print and Error read the same way.
			get { return (this[(int)Columns.InProcess] as bool?) ?? false; }
			private set { this[(int)Columns.InProcess] = value; }
		}

		public bool Abort
		{
			get { return (this[(int)Columns.Abort] as bool?) ?? false; }
			private set { this[(int)Columns.Abort] = value; }
		}

		public bool Print
		{
			get { return (this[(int)Columns.Print] as bool?) ?? false; }
			private set { this[(int)Columns.Print] = value; }
		}

		public bool Error
		{
			get { return (this[(int)Columns.Error] as bool?) ?? false; }
			private set { this[(int)Columns.Error] = value; }
		}

		public byte[] Label
		{
			get { return (byte[])this[(int)Columns.Label]; }
			private set { this[(int)Columns.Label] = value; }
		}

		public string Message
		{
			get { return (string)this[(int)Columns.Message]; }
			private set { this[(int)Columns.Message] = value; }
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.WawiId, "kWawiId");
			RegisterColumn((int)Columns.LieferscheinNr, "cLieferscheinNr");
			RegisterColumn((int)Columns.Datetime, "dDateTime");
			RegisterColumn((int)Columns.ComputerName, "cComputerName");
			RegisterColumn((int)Columns.InProcess, "bInProcess");
			RegisterColumn((int)Columns.Abort, "bAbort");
			RegisterColumn((int)Columns.Print, "bPrint");
			RegisterColumn((int)Columns.Error, "bError");
			RegisterColumn((int)Columns.Label, "xLabel");
			RegisterColumn((int)Columns.Message, "cMessage");
		}

		public static void DeleteOldLabels(DatabaseConnector unicorn)
		{
			unicorn.Execute("draderel_spDeleteOldLabels");
		}

		/// <summary>
		/// True when at least one row for this shop and Wawi id has the abort flag set. The count
		/// avoids loading the rows.
		/// </summary>
		public static bool IsAborted(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			return unicorn.AggregateFunction<ULabel>()
				.Count(Columns.ID)
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.WawiId, wawiId)
				.Where(Columns.Abort, true)
				.Execute() > 0;
		}

		/// <summary>
		/// Same count pattern as IsAborted, on the print flag.
		/// </summary>
		public static bool IsPrinted(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			return unicorn.AggregateFunction<ULabel>()
				.Count(Columns.ID)
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.WawiId, wawiId)
				.Where(Columns.Print, true)
				.Execute() > 0;
		}

		/// <summary>
		/// Same count pattern as IsAborted, on the error flag.
		/// </summary>
		public static bool IsError(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			return unicorn.AggregateFunction<ULabel>()
				.Count(Columns.ID)
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.WawiId, wawiId)
				.Where(Columns.Error, true)
				.Execute() > 0;
		}

		/// <summary>
		/// A row stamped at 09:10 counts at 10:05 but not at 10:15, so a row never cleared by
		/// RemoveInProcess stops blocking after an hour.
		/// </summary>
		public static bool IsInProcess(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			return unicorn.AggregateFunction<ULabel>()
				.Count(Columns.ID)
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.WawiId, wawiId)
				.Where(Columns.InProcess, true)
				.Where(Columns.Datetime, ">=", DateTime.Now.AddHours(-1)) //we lock the process for 1 hour
				.Execute() > 0;
		}

		/// <summary>
		/// Rows come back newest first. On any query error the warning is logged and an empty list
		/// is returned, so a failure looks like a shop without labels.
		/// </summary>
		public static List<ULabel> GetAll(DatabaseConnector unicorn, UShop shop)
		{
			var labels = new List<ULabel>();
			try
			{
				labels = unicorn.Select<ULabel>()
					.Where(Columns.ShopId, shop.Id)
					.OrderBy(Columns.Datetime, "DESC")
					.Execute();
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}	
			return labels;
		}

		/// <summary>
		/// Deletes by row id alone, whatever the row's flags are. Unlike the Set methods, it lets
		/// exceptions reach the caller.
		/// </summary>
		public static void DeleteAbortOrError(DatabaseConnector unicorn, long id)
		{
			unicorn.Delete<ULabel>()
				.Where(Columns.ID, id)
				.Execute();
		}

		/// <summary>
		/// Falls back from the system computer name to the current Windows identity name when the
		/// first is empty or "unknown", and to the literal "unknown" when both fail. It therefore
		/// never returns null or empty.
		/// </summary>
		public static string GetComputerName()
		{
			var computerName = string.Empty;
			try
			{
				computerName =  SystemInformation.ComputerName;
			}
			catch (Exception ex)
			{
                Log.Verbose(ex);
            }
			if(string.IsNullOrEmpty(computerName) || computerName == "unknown")
			{
				ExceptionUtils.DoCatched(() => computerName = AdminUtils.GetCurrentWindowsIdentityName(), true, Log.LogLevel.Verbose);
			}
			if(string.IsNullOrEmpty(computerName))
			{
				computerName = "unknown";
			}
			return computerName;
		}

		/// <summary>
		/// Returns the stored row for this shop and Wawi id, or a new unsaved one, and resets it:
		/// all four flags are cleared, the current time and computer name are stamped, and the
		/// label is replaced by one random byte. Message and LieferscheinNr are kept. Nothing is
		/// saved here, and a query failure throws to the caller.
		/// </summary>
		private static ULabel GetOrCreate(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			var label = unicorn.Select<ULabel>()
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.WawiId, wawiId)
				.ExecuteFirst();

			if(label == null)
			{
				label = new ULabel
				{
					ShopId = shop.Id,
					WawiId = wawiId
				};
			}
			label.InProcess = false;
			label.Abort = false;
			label.Print = false;
			label.Error = false;
			label.Datetime = DateTime.Now;
			label.ComputerName = GetComputerName();
			label.Label = new byte[1];
			new Random().NextBytes(label.Label);

			return label;
		}

		/// <summary>
		/// The time stamped by GetOrCreate is what IsInProcess measures its one-hour window
		/// against, so each call restarts that window.
		/// </summary>
		public static void SetInProcess(DatabaseConnector unicorn, UShop shop, long wawiId, string lieferscheinNr = "unknown")
		{
			var label = GetOrCreate(unicorn, shop, wawiId);
			label.InProcess = true;
			label.LieferscheinNr = lieferscheinNr;
			try
			{
				unicorn.Save(label);
			}
			catch(Exception ex)
			{
				Log.Warning(ex);
			}
		}

		public static void SetAbort(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			var label = GetOrCreate(unicorn, shop, wawiId);
			label.Abort = true;
			try
			{
				unicorn.Save(label);
			}
			catch(Exception ex)
			{
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// The message is cleared. With null labelBytes the row keeps the single random byte from
		/// GetOrCreate, not its earlier label.
		/// </summary>
		public static void SetPrint(DatabaseConnector unicorn, UShop shop, long wawiId, byte[] labelBytes)
		{
			var label = GetOrCreate(unicorn, shop, wawiId);
			label.Print = true;
			label.Message = string.Empty;
			if(labelBytes != null)
			{
				label.Label = labelBytes;
			}
			try
			{
				unicorn.Save(label);
			}
			catch(Exception ex)
			{
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// Read-only. With no row it returns the label of a fresh unsaved object, i.e. whatever an
		/// unset column holds, and writes nothing.
		/// </summary>
		public static byte[] GetPrint(DatabaseConnector unicorn, UShop shop, long wawiId)
		{
			var label = unicorn.Select<ULabel>()
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.WawiId, wawiId)
				.ExecuteFirst();

			if(label == null)
			{
				label = new ULabel
				{
					ShopId = shop.Id,
					WawiId = wawiId
				};
			}
			return label.Label;
		}

		/// <summary>
		/// The message is replaced only when it has content; otherwise the earlier message stays.
		/// </summary>
		public static void SetError(DatabaseConnector unicorn, UShop shop, long wawiId, string message = null)
		{
			var label = GetOrCreate(unicorn, shop, wawiId);
			label.Error = true;
			if(message.HasContent())
			{
				label.Message = message;
			}
			try
			{
				unicorn.Save(label);
			}
			catch(Exception ex)
			{
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// Because this goes through GetOrCreate, clearing the lock also clears the abort, print
		/// and error flags, replaces the label bytes and creates a row if none existed. Here the
		/// lookup failure is caught too.
		/// </summary>
		public static void RemoveInProcess(DatabaseConnector unicorn, UShop shop, long wawiId, string message = null)
		{
			try
			{
				var label = GetOrCreate(unicorn, shop, wawiId);
				label.InProcess = false;
				unicorn.Save(label);
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
		}
	}
}
