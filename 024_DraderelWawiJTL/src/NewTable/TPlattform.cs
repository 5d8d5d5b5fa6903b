/*
 * Maps tPlattform rows keyed by nPlattform, each holding a cID, a name, an nInet value, a currency
 * and a type. RegisterColumns binds the private enum indexes to these columns. The one static
 * method, FixPlattformTyp, does not use these rows. It sends an ALTER FUNCTION script for
 * Verkauf.ifStorno to the database and logs any failure instead of throwing.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TPlattform : WawiTable
	{
		private enum Columns
		{
			Id,
			CID,
			Name,
			Inet,
			Waehrung,
			Typ
		}

		public const int UNICORN_PLATFORM_ID = 140;
		private const string UNICORN_NAME = "Unicorn";
		private const string UNICORN_CID = "Unicorn";
		private const int UNICORN_INET = 0;
		private const int UNICORN_TYP_ORIGINAL = 8;
		private const int UNICORN_TYP_MUSTBEFORCANCELLATIONS = 2;

		/// <summary>
		/// Private, so only code inside this class can write new TPlattform().
		/// </summary>
		private TPlattform() : base(typeof(Columns))
		{
		}

		public override string TableName => "tPlattform";

		public string CID
		{
			get => (string)this[(int)Columns.CID];
			set => this[(int)Columns.CID] = value;
		}

		public string Name
		{
			get => (string)this[(int)Columns.Name];
			set => this[(int)Columns.Name] = value;
		}

		public int Inet
		{
			get => GetValue<int>((int)Columns.Inet);
			set => this[(int)Columns.Inet] = value;
		}

		public string Waehrung
		{
			get => (string)this[(int)Columns.Waehrung];
			set => this[(int)Columns.Waehrung] = value;
		}

		public int Typ
		{
			get => GetValue<int>((int)Columns.Typ);
			set => this[(int)Columns.Typ] = value;
		}

		protected override void RegisterColumns()
		{
			// The key column is nPlattform rather than a k-prefixed name as in the other tables.
			RegisterColumn((int)Columns.Id, "nPlattform");
			RegisterColumn((int)Columns.CID, "cID");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.Inet, "nInet");
			RegisterColumn((int)Columns.Waehrung, "cWaehrung");
			RegisterColumn((int)Columns.Typ, "nTyp");
		}

		#region Statics

		/// <summary>
		/// Returns nothing and catches every exception, so the caller cannot tell whether the
		/// function was changed; only the log shows a failure. Because the script uses ALTER,
		/// Verkauf.ifStorno must already exist for it to succeed.
		/// </summary>
		public static void FixPlattformTyp(DatabaseConnector wawi)
		{
			try
			{
				// The function returns on the first match in this order: 4 if the order has any
				// tLieferschein row, 5 for tPicklistePos rows with nStatus other than 40, and 7
				// for positions on an invoice with nStorno 0. Next it returns 12 if the order's
				// platform has nTyp 9, then 1 when the order's nStorno is 1, else 0. The check
				// returning 11 for nTyp 8 is commented out inside the script. Example: an order
				// with none of those rows on an nTyp 8 platform and nStorno 1 returns 1.
				var script = "ALTER FUNCTION [Verkauf].[ifStorno] (@kAuftrag INT, @ignoreIstExterneRechnung BIT = 0)\r\n" +
							 "RETURNS INT\r\n" +
							 "AS\r\n" +
							 "BEGIN\r\n" +
							 "--Lieferscheine\r\n" +
							 "\tIF(EXISTS(SELECT 1\r\n" +
							 "\t\t\t  FROM dbo.tLieferschein\r\n" +
							 "\t\t\t  WHERE tLieferschein.kBestellung = @kAuftrag))\r\n" +
							 "\t\tRETURN 4;\r\n" +
							 "--Pickliste\r\n" +
							 "\tIF(EXISTS(SELECT 1\r\n" +
							 "\t\t\t  FROM dbo.tPicklistePos\r\n" +
							 "\t\t\t  WHERE tPicklistePos.kbestellung = @kAuftrag and tPicklistePos.nStatus <> 40))\r\n" +
							 "\t\tRETURN 5;\r\n" +
							 "--Rechnung\r\n" +
							 "\tIF(EXISTS(SELECT 1\r\n" +
							 "\t\t\t  FROM Rechnung.tRechnungPosition\r\n" +
							 "\t\t\t  JOIN Rechnung.tRechnung ON tRechnung.kRechnung = tRechnungPosition.kRechnung\r\n" +
							 "\t\t\t  WHERE tRechnungPosition.kAuftrag = @kAuftrag AND tRechnung.nStorno = 0))\r\n" +
							 "\t\tRETURN 7;\r\n" +
							 "--Unicorn\r\n" +
							 "--\tIF(EXISTS(SELECT 1\r\n" +
							 "--\t\t\t  FROM Verkauf.tAuftrag\r\n" +
							 "--\t\t\t  JOIN tPlattform ON tPlattform.nPlattform = tAuftrag.kPlattform\r\n" +
							 "--\t\t\t  WHERE tAuftrag.kAuftrag = @kAuftrag AND tPlattform.nTyp = 8))\r\n" +
							 "--\t\tRETURN 11;\r\n" +
							 "--LS-Pos\r\n" +
							 "\tIF(EXISTS(SELECT 1\r\n" +
							 "\t\t\tFROM Verkauf.tAuftrag\r\n" +
							 "\t\t\tJOIN tPlattform ON tPlattform.nPlattform = tAuftrag.kPlattform\r\n" +
							 "\t\t\tWHERE tAuftrag.kAuftrag = @kAuftrag AND tPlattform.nTyp = 9))\r\n" +
							 "\t\tRETURN 12;\r\n" +
							 "\r\n" +
							 "\tRETURN (SELECT\r\n" +
							 "\t\t\t\tCASE\r\n" +
							 "\t\t\t\t\tWHEN tAuftrag.nStorno = 1 THEN 1\r\n" +
							 "\t\t\t\t\t--WAWI-58059 WHEN tAuftrag.nIstExterneRechnung > 0 AND @ignoreIstExterneRechnung = 0 THEN 6\r\n" +
							 "\t\t\t\t\tELSE 0\r\n" +
							 "\t\t\t\tEND\r\n" +
							 "\t\t\tFROM Verkauf.tAuftrag\r\n" +
							 "\t\t\tWHERE tAuftrag.kAuftrag = @kAuftrag);\r\n" +
							 "END;";

				// The whole script goes out as one command. SQL Server requires ALTER FUNCTION to
				// be the only statement in its batch, which this script meets.
				wawi.Execute(script);
			}
			catch(Exception ex)
			{
				// Failures are only logged as warnings, so the caller carries on regardless.
				Log.Warning(ex);
			}
		}
		#endregion
	}
}
