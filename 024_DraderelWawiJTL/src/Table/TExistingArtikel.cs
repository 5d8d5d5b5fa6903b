/*
 * Keeps the ids of existing Wawi articles in draderel_tExistingArtikel, a table without an Id
 * column. It fills the table either with one Insert per id or with multi-row INSERT statements
 * built as text, and Clear empties it by truncation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	///   Tabelle für alle verfügbaren Artikel.
	/// </summary>
	[Serializable]
	public class TExistingArtikel
		: WawiTable
	{
		/// <inheritdoc />
		public enum Columns
		{
			WawiId = 0
		}

		/// <inheritdoc />
		public TExistingArtikel()
			: base( typeof( Columns ) ) { }

		/// <inheritdoc />
		public override bool AllowCaching => false;

		/// <inheritdoc />
		public override string TableName => "draderel_tExistingArtikel";

		/// <inheritdoc />
		public override bool HasId => false;

		public long WawiId
		{
			get => GetValue<int>( 0 );
			set => this[0] = value;
		}

		/// <inheritdoc />
		protected override void RegisterColumns()
		{
			RegisterColumn( (int) Columns.WawiId, "kWawiId" );
		}

		public static void Clear( DatabaseConnector wawi )
		{
			wawi.Truncate<TExistingArtikel>().Execute();
		}

		/// <summary>
		/// Inserts one row per id; when an insert throws, that id is skipped and the loop goes on
		/// with the next one.
		/// </summary>
		public static void ForeachInsert( DatabaseConnector wawi, IEnumerable<long> ids )
		{
			foreach( long id in ids ) {
				try {
					wawi.Insert( new TExistingArtikel { WawiId = id } );
				} catch( Exception ) {
				}
			}
		}

		public static void BatchInsert( DatabaseConnector wawi, IEnumerable<long> ids )
		{
			if( ids == null ) {
				return;
			}

			// Duplicates are dropped so each id is inserted only once.
			var warenLagerIds = ids.Distinct().ToList();

			if( warenLagerIds.Count == 0 ) {
				return;
			}

			int warenLagerIdsMaxLength = warenLagerIds.Max().ToString().Length;
			// Each id costs its digits plus the three characters of "),(", so longer ids mean
			// smaller batches; a largest id of 123456 gives 3943 / 9 = 438 ids per statement.
			int batchSize = 3943 / ( 3 + warenLagerIdsMaxLength );

			bool firstTry = true; // ersten try ohne verzögerung

			foreach( List<long> idsBatch in warenLagerIds.Split( batchSize ) ) {
				string query = "INSERT INTO draderel_tExistingArtikel (kWawiId) VALUES (";

				query += string.Join( "),(", idsBatch );
				query += ")";

				// Each batch gets up to ten attempts and break ends them on success; from the
				// second batch on, each attempt waits one second before it runs.
				for( int i = 0; i < 10; i++ ) {
					try {
						if( !firstTry ) {
							Thread.Sleep( 1000 );
						}

						wawi.Execute( query );

						break;
					} catch( Exception ex ) {
						if( i == 4 ) {
							Log.Warning( ex );
						}
					}
				}

				firstTry = false;
			}
		}
	}
}
