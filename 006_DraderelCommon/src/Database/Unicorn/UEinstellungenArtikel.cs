/*
 * Stores group/key/value settings per article and per shop in tEinstellungenArtikel. GetMappings
 * reads one article's rows for one shop into a nested group→key→value dictionary. SetMappings
 * hands that dictionary and the caller's new one to ForEachChangedValue, whose first callback
 * writes a key's value and whose second deletes a key. The properties are private, so rows are
 * built only by these methods, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
[Serializable()]
public sealed class UEinstellungenArtikel : UnicornTable
{
	private enum Columns
	{
		ID = 0,
		WawiArtId = 1,
		ShopId = 2,
		Group = 3,
		Key = 4,
		Value = 5
	}

	public override string TableName => "tEinstellungenArtikel";

	public UEinstellungenArtikel()
		: base(typeof(Columns))
	{
	}

	/// <summary>
	/// Setter only; it is used to fill the key columns of a new row.
	/// </summary>
	private long WawiArtId
	{
		set
		{
			base[1] = value;
		}
	}

	private long ShopId
	{
		set
		{
			base[2] = value;
		}
	}

	private string Group
	{
		get
		{
			return (string)base[3];
		}
		set
		{
			base[3] = value;
		}
	}

	private string Key
	{
		get
		{
			return (string)base[4];
		}
		set
		{
			base[4] = value;
		}
	}

	private string Value
	{
		get
		{
			return (string)base[5];
		}
		set
		{
			base[5] = value;
		}
	}

	protected override void RegisterColumns()
	{
		RegisterColumn(0, "kId");
		RegisterColumn(1, "kWawiArtId");
		RegisterColumn(2, "kShopId");
		RegisterColumn(3, "cGroup");
		RegisterColumn(4, "cKey");
		RegisterColumn(5, "cValue");
	}

	public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, UShop shop, Artikel artikel)
	{
		Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();
		// Rows with a null group or key are filtered out by the query, so the "Other" fallback
		// below does not apply to them. For a repeated group/key, the first row returned wins.
		foreach (UEinstellungenArtikel item in unicorn.Select<UEinstellungenArtikel>().Where(Columns.ShopId, shop.Id)
			.Where(Columns.WawiArtId, artikel.WawiId)
			.WhereRaw(Columns.Group, "is not null")
			.WhereRaw(Columns.Key, "is not null")
			.Execute())
		{
			string group = item.Group ?? "Other";
			if (dictionary.ContainsKey(group))
			{
				if (!dictionary[group].ContainsKey(item.Key))
				{
					dictionary.Set(group, item.Key, item.Value);
				}
			}
			else
			{
				dictionary.Set(group, item.Key, item.Value);
			}
		}
		return dictionary;
	}

	public static void SetMappings(DatabaseConnector unicorn, string user, UShop shop, Artikel artikel, Dictionary<string, Dictionary<string, string>> mappings, bool forceRefresh = false)
	{
		// Each write or delete queries the table again for exactly this article, shop, group and
		// key.
		GetMappings(unicorn, shop, artikel).ForEachChangedValue(mappings, delegate(string group, string key, string oldValue, string newValue)
		{
			List<UEinstellungenArtikel> list = unicorn.Select<UEinstellungenArtikel>().Where(Columns.WawiArtId, artikel.WawiId)
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.Group, group)
				.Where(Columns.Key, key)
				.Execute();
			// With no row yet, a new one is built from the key columns. If several rows share the
			// key, every one of them gets the new value.
			if (list.Count == 0)
			{
				list.Add(new UEinstellungenArtikel
				{
					ShopId = (int)shop.Id,
					WawiArtId = artikel.WawiId,
					Group = group,
					Key = key
				});
			}
			foreach (UEinstellungenArtikel item in list)
			{
				item.Value = newValue;
				try
				{
					unicorn.Save(item);
					Log.Verbose("User {0}, Artikel {1} {2}({3}): Set {4} from {5} to {6}", user, artikel.WawiId, shop.Marketplace, shop.Name, key, oldValue, newValue);
				}
				catch (Exception ex)
				{
					// A failed save is logged per row, so the remaining rows are still saved.
					Log.Warning(ex);
				}
			}
		}, delegate(string group, string key)
		{
			unicorn.Delete<UEinstellungenArtikel>().Where(Columns.WawiArtId, artikel.WawiId)
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.Group, group)
				.Where(Columns.Key, key)
				.Execute();
			Log.Verbose("User {0}, Artikel {1} {2}({3}): Delete {4}", user, artikel.WawiId, shop.Marketplace, shop.Name, key);
		});
	}
}
}
