/*
 * Maps rows of tBinariesShop, each holding one binary per shop and key together with a version
 * string. Get finds a row by shop and key. SaveBinary updates that row, or creates one, and saves
 * it. LoadBinary turns the row into an Interface.Binary and writes nothing.
 */
using Draderel.Common.Database;
using Draderel.Common.Logging;
using System;
using System.Linq;
using System.Text;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public sealed class UBinariesShop : UnicornTable
	{
		/// <summary>
		/// Each member's position is its column index in the indexer and in RegisterColumns, from
		/// ID at 0 to Version at 4.
		/// </summary>
		enum Columns
		{
			ID,
			ShopId,
			Key,
			Binary,
			Version
		}

		public UBinariesShop() : base(typeof(Columns)) { }

		public override string TableName
		{
			get { return "tBinariesShop"; }
		}

		private int ShopId
		{
			set { this[(int)Columns.ShopId] = value; }
		}

		private string Key
		{
			get { return (string)this[(int)Columns.Key]; }
			set { this[(int)Columns.Key] = value; }
		}

		private byte[] Binary
		{
			get { return (byte[])this[(int)Columns.Binary]; }
			set { this[(int)Columns.Binary] = value; }
		}

		private string Version
		{
			get { return (string)this[(int)Columns.Version]; }
			set { this[(int)Columns.Version] = value; }
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.Key, "cKey");
			RegisterColumn((int)Columns.Binary, "xBinary");
			RegisterColumn((int)Columns.Version, "cVersion");
		}

		private static UBinariesShop Get(DatabaseConnector unicorn, long shopId, string binaryKey)
		{
			return
				unicorn.Select<UBinariesShop>()
					.Where(Columns.ShopId, shopId)
					.Where(Columns.Key, binaryKey)
					.ExecuteFirst();
		}

		public static void SaveBinary(DatabaseConnector unicorn, UShop shop, Interface.Binary binary)
		{
			// Only a new row gets shop and key set, with the long shop id narrowed to int. A found
			// row keeps both and only receives the new version and bytes.
			var b = Get(unicorn, shop.Id, binary.Key) ?? new UBinariesShop
			{
				ShopId = (int)shop.Id,
				Key = binary.Key
			};

			b.Version = binary.Version;
			b.Binary = binary.BinaryBytes;
			unicorn.Save(b);
		}

		public static Interface.Binary LoadBinary(DatabaseConnector unicorn, UShop shop, string binaryKey)
		{
			// When no row exists, a fresh unsaved object stands in, so the caller still gets a
			// Binary with the requested key rather than null. Its version and bytes are whatever
			// unset columns hold.
			var b = Get(unicorn, shop.Id, binaryKey) ?? new UBinariesShop
			{
				ShopId = (int)shop.Id,
				Key = binaryKey
			};

			return new Interface.Binary
			{
				ShopId = shop.Id.ToString(),
				Key = b.Key,
				Shop = shop.Convert(),
				Version = b.Version,
				BinaryBytes = b.Binary
			};
		}
	}
}
