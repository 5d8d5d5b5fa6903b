/*
 * Keeps per-category, per-shop group/key/value settings in tEinstellungenKategorie, following the
 * same read-and-diff pattern as the article table. GetMappings builds a nested group→key→value
 * dictionary for one category and shop. SetMappings writes changed or new keys and deletes removed
 * ones through the callbacks of ForEachChangedValue. Unlike the article version, SetMappings
 * catches and logs every error instead of throwing.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
[Serializable()]
public sealed class UEinstellungenKategorie : UnicornTable
{
	private enum Columns
	{
		ID = 0,
		WawiKatId = 1,
		ShopId = 2,
		Group = 3,
		Key = 4,
		Value = 5
	}

	public override string TableName => "tEinstellungenKategorie";

	public UEinstellungenKategorie()
		: base(typeof(Columns))
	{
	}

	private long WawiKatId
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
		RegisterColumn(1, "kWawiKatId");
		RegisterColumn(2, "kShopId");
		RegisterColumn(3, "cGroup");
		RegisterColumn(4, "cKey");
		RegisterColumn(5, "cValue");
	}

	public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
	{
		Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();
		// The query skips null groups and keys; for a repeated group/key, the first row returned
		// wins.
		foreach (UEinstellungenKategorie item in unicorn.Select<UEinstellungenKategorie>().Where(Columns.WawiKatId, kategorie.WawiId)
			.Where(Columns.ShopId, shop.Id)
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

	public static void SetMappings(DatabaseConnector unicorn, string user, UShop shop, Kategorie kategorie, Dictionary<string, Dictionary<string, string>> mappings, bool forceRefresh = false)
	{
		// A null or empty dictionary ends the call at once, so an empty dictionary can never
		// delete all of a category's settings.
		if (mappings == null || mappings.Count == 0)
		{
			return;
		}
		Dictionary<string, Dictionary<string, string>> currentMappings = null;
		try
		{
			currentMappings = GetMappings(unicorn, shop, kategorie);
			currentMappings.ForEachChangedValue(mappings, delegate(string group, string key, string oldValue, string newValue)
			{
				List<UEinstellungenKategorie> list = unicorn.Select<UEinstellungenKategorie>().Where(Columns.WawiKatId, kategorie.WawiId)
					.Where(Columns.ShopId, shop.Id)
					.Where(Columns.Group, group)
					.Where(Columns.Key, key)
					.Execute();
				// With no row yet, a new one is built from the key columns; if several rows match,
				// each gets the new value.
				if (list.Count == 0)
				{
					list.Add(new UEinstellungenKategorie
					{
						ShopId = (int)shop.Id,
						WawiKatId = kategorie.WawiId,
						Group = group,
						Key = key
					});
				}
				foreach (UEinstellungenKategorie item in list)
				{
					item.Value = newValue;
					try
					{
						unicorn.Save(item);
						Log.Verbose("User {0}, Kategorie {1} {2}({3}): Set {4} from {5} to {6}", user, kategorie.WawiId, shop.Marketplace, shop.Name, key, oldValue, newValue);
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}
				}
			}, delegate(string group, string key)
			{
				// A failed delete is logged for that key only, so the other changes are still
				// attempted.
				try
				{
					unicorn.Delete<UEinstellungenKategorie>().Where(Columns.WawiKatId, kategorie.WawiId)
						.Where(Columns.ShopId, shop.Id)
						.Where(Columns.Group, group)
						.Where(Columns.Key, key)
						.Execute();
					Log.Verbose("User {0}, Kategorie {1} {2}({3}): Delete {4}", user, kategorie.WawiId, shop.Marketplace, shop.Name, key);
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
			});
		}
		catch (Exception ex)
		{
			Log.Warning(ex);
		}
		if (currentMappings != null)
		{
			ExceptionUtils.DoCatched(delegate
			{
				currentMappings = null;
			}, false, Log.LogLevel.Warning);
		}
	}
}
}
