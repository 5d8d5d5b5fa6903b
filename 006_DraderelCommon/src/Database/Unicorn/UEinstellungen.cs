/*
 * Reads and writes group/key/value rows in tEinstellungen. Plain settings live in the group
 * "Settings" and are read or upserted one key at a time. GetMappings loads every group through the
 * view draderel_vEinstellungen, creating it on demand, into a nested group→key→value dictionary
 * that a static cache holds for one minute. SetMappings compares a new nested dictionary with that
 * one, inserts, updates or deletes rows, and then stores the result back in the cache. Both
 * mapping methods lock CacheLocker, and CreateUniqueId uses its own lock to hand out a counter
 * kept as the "UniqueId" setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Draderel.Common.Database.Views;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
[Serializable()]
public sealed class UEinstellungen : UnicornTable
{
	/// <summary>
	/// Holds the last nested result of GetMappings or SetMappings and the time until which it may
	/// be returned; it is touched only under CacheLocker.
	/// </summary>
	private class UEinstellungenCache
	{
		internal DateTime LifeTime
		{
			get;
			set;
		}

		internal Dictionary<string, Dictionary<string, string>> Mappings
		{
			get;
			set;
		}
	}
	private enum Columns
	{
		ID = 0,
		Group = 1,
		Key = 2,
		Value = 3
	}

	/// <summary>
	/// Shared by every instance and thread. Until the first load, LifeTime is DateTime.MinValue and
	/// Mappings is null, so the cache is never taken as valid.
	/// </summary>
	private static readonly UEinstellungenCache Cache = new UEinstellungenCache();

	/// <summary>
	/// SetMappings holds this lock and then calls GetMappings, which locks it again; this works
	/// because a C# lock can be re-entered by the thread that owns it.
	/// </summary>
	private static readonly object CacheLocker = new object();

	private static readonly object UniqueIdLock = new object();

	public override string TableName => "tEinstellungen";

	/// <summary>
	/// Unrelated to the one-minute Cache that GetMappings and SetMappings use.
	/// </summary>
	public override TimeSpan CacheLifetime => TimeSpan.FromSeconds(30.0);

	public UEinstellungen()
		: base(typeof(Columns))
	{
	}

	public string Group
	{
		get
		{
			return (string)base[1];
		}
		set
		{
			base[1] = value;
		}
	}

	public string Key
	{
		get
		{
			return (string)base[2];
		}
		set
		{
			base[2] = value;
		}
	}

	public string Value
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

	protected override void RegisterColumns()
	{
		RegisterColumn(0, "kId");
		RegisterColumn(1, "cGroup");
		RegisterColumn(2, "cKey");
		RegisterColumn(3, "cValue");
	}

	/// <summary>
	/// Creates the view only if no object of that name exists, so repeated calls are harmless; the
	/// view hides rows whose group or key is null. CREATE VIEW must be alone in its batch, so it
	/// runs through a nested EXEC.
	/// </summary>
	private static void Stumpf_ist_Trumpf_MakeSure_draderel_vEinstellungen_Exists(DatabaseConnector unicorn)
	{
		unicorn.Execute("IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEinstellungen')\r\nEXEC('\r\n    CREATE VIEW draderel_vEinstellungen \r\n    AS\r\n        SELECT \r\n\t\t\t* \r\n\t\tFROM tEinstellungen WITH (NOLOCK)\r\n\t\tWHERE cGroup IS NOT NULL AND cKey IS NOT NULL;\r\n');\r\n");
	}

	public static ReadOnlyDictionary<string, string> GetSettingDictionary(DatabaseConnector unicorn)
	{
		// Later rows overwrite earlier ones in the dictionary, so when a key appears more than
		// once the row with the highest ID wins.
		List<UEinstellungen> list = unicorn.Select<UEinstellungen>().ExplicitColumns(Columns.Key, Columns.Value).Where(Columns.Group, "Settings")
			.OrderBy(Columns.ID)
			.Execute();
		IDictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (UEinstellungen item in list)
		{
			dictionary[item.Key] = item.Value;
		}
		return new ReadOnlyDictionary<string, string>(dictionary);
	}

	public static string GetSettingValue(DatabaseConnector unicorn, string key)
	{
		// Only the Value column is fetched; null comes back both when the key is missing and when
		// its stored value is null.
		UEinstellungen uEinstellungen = unicorn.Select<UEinstellungen>().ExplicitColumns(Columns.Value).Where(Columns.Group, "Settings")
			.Where(Columns.Key, key)
			.ExecuteFirst();
		return uEinstellungen?.Value;
	}

	/// <summary>
	/// Inserts when no row exists; otherwise it writes only when the value differs. The mapping
	/// Cache is not touched, so GetMappings can return the old value for up to a minute.
	/// </summary>
	public static void SetSettingValue(DatabaseConnector unicorn, string key, string value)
	{
		UEinstellungen uEinstellungen = unicorn.Select<UEinstellungen>().Where(Columns.Group, "Settings")
			.Where(Columns.Key, key)
			.ExecuteFirst();
		if (uEinstellungen == null)
		{
			uEinstellungen = new UEinstellungen
			{
				Group = "Settings",
				Key = key,
				Value = value
			};
			unicorn.Insert(uEinstellungen);
		}
		else if (uEinstellungen.Value != value)
		{
			uEinstellungen.Value = value;
			unicorn.Update(uEinstellungen).Execute();
		}
	}

	/// <summary>
	/// Callers receive the cached dictionary instance itself, so SetMappings' in-place changes are
	/// visible to them.
	/// </summary>
	public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, bool forceRefresh = false)
	{
		lock (CacheLocker)
		{
			// The cache serves the call only when no refresh is forced, the entry has not expired
			// and it has been filled.
			if (!forceRefresh && Cache.LifeTime > DateTime.Now && Cache.Mappings != null)
			{
				return Cache.Mappings;
			}
			Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();
			try
			{
				Stumpf_ist_Trumpf_MakeSure_draderel_vEinstellungen_Exists(unicorn);
				List<VEinstellungen> list = unicorn.Select<VEinstellungen>().Execute();
				// An empty result is returned without being cached, so the next call queries
				// again.
				if (list.Count == 0)
				{
					return dictionary;
				}
				foreach (VEinstellungen item in list)
				{
					try
					{
						UEinstellungen uEinstellungen = item.ToUEinstellungen();
						if (uEinstellungen == null)
						{
							Log.Warning("UEinstellungen.GetMappings vEinstellung.ToUEinstellungen() failed");
							continue;
						}
						string group = uEinstellungen.Group;
						string key = uEinstellungen.Key;
						string value = uEinstellungen.Value;
						// The first row returned for a group/key pair wins and later duplicates
						// are ignored, which is the opposite of GetSettingDictionary.
						if (!dictionary.ContainsKey(group))
						{
							dictionary.Set(group, key, value);
						}
						else if (!dictionary[group].ContainsKey(key))
						{
							dictionary.Set(group, key, value);
						}
					}
					catch (Exception ex)
					{
						// A row that fails to convert is logged and skipped, so the rest of the
						// rows are still read.
						Log.Warning(ex);
					}
				}
				// Only a complete, non-empty read is cached, for one minute.
				Cache.LifeTime = DateTime.Now.AddMinutes(1.0);
				Cache.Mappings = dictionary;
			}
			catch (InvalidOperationException ex2)
			{
				Log.Warning(ex2);
			}
			catch (Exception ex)
			{
				try
				{
					// When the error mentions the view, another attempt to create it lets a later
					// call succeed; this call still returns what was collected before the failure.
					if (ex.Message.Contains("vEinstellungen"))
					{
						Stumpf_ist_Trumpf_MakeSure_draderel_vEinstellungen_Exists(unicorn);
					}
				}
				catch (Exception ex3)
				{
					Log.Warning(ex3);
				}
				Log.Warning(ex);
			}
			return dictionary;
		}
	}

	/// <summary>
	/// Merges newMappings into the current mappings, which is usually the cached dictionary itself,
	/// and writes every change to the table. With allowDelete it also removes groups and keys that
	/// are absent from newMappings.
	/// </summary>
	public static void SetMappings(DatabaseConnector unicorn, string user, Dictionary<string, Dictionary<string, string>> newMappings, bool allowDelete, bool forceRefresh = false)
	{
		lock (CacheLocker)
		{
			Dictionary<string, Dictionary<string, string>> mappings = GetMappings(unicorn, forceRefresh);
			Dictionary<string, Dictionary<string, string>> dictionary;
			// The caller's dictionary is locked only while it is cloned; everything after this
			// works on the clone.
			lock (newMappings)
			{
				dictionary = ClassUtils.Clone(newMappings);
			}
			// All rows are loaded once so that each key's existing row is found in memory instead
			// of by one query per key.
			List<UEinstellungen> list = unicorn.Select<UEinstellungen>().Execute();
			foreach (KeyValuePair<string, Dictionary<string, string>> newMap in dictionary)
			{
				if (!mappings.ContainsKey(newMap.Key))
				{
					mappings.Add(newMap.Key, new Dictionary<string, string>());
				}
				foreach (KeyValuePair<string, string> newSetting in newMap.Value)
				{
					// The table row is matched separately from the in-memory entry, because a key
					// may exist in one and not the other. Each branch below therefore inserts or
					// updates as needed.
					UEinstellungen uEinstellungen = list.FirstOrDefault((UEinstellungen x) => x.Group == newMap.Key && x.Key == newSetting.Key);
					if (!mappings[newMap.Key].ContainsKey(newSetting.Key))
					{
						mappings[newMap.Key].Add(newSetting.Key, newSetting.Value);
						if (uEinstellungen == null)
						{
							UEinstellungen newRow = new UEinstellungen
							{
								Group = newMap.Key,
								Key = newSetting.Key,
								Value = newSetting.Value
							};
							unicorn.Insert(newRow);
							Log.Verbose("User " + user + ": Insert UEinstellungen Group " + newRow.Group + " Key " + newRow.Key);
						}
						else if (uEinstellungen.Value != newSetting.Value)
						{
							uEinstellungen.Value = newSetting.Value;
							unicorn.Update(uEinstellungen).Execute();
							Log.Verbose("User " + user + ": Update UEinstellungen Group " + uEinstellungen.Group + " Key " + uEinstellungen.Key);
						}
					}
					else if (mappings[newMap.Key][newSetting.Key] != newSetting.Value)
					{
						mappings[newMap.Key][newSetting.Key] = newSetting.Value;
						if (uEinstellungen == null)
						{
							UEinstellungen newRow = new UEinstellungen
							{
								Group = newMap.Key,
								Key = newSetting.Key,
								Value = newSetting.Value
							};
							unicorn.Insert(newRow);
							Log.Verbose("User " + user + ": Insert UEinstellungen Group " + newRow.Group + " Key " + newRow.Key);
						}
						else if (uEinstellungen.Value != newSetting.Value)
						{
							uEinstellungen.Value = newSetting.Value;
							unicorn.Update(uEinstellungen).Execute();
							Log.Verbose("User " + user + ": Update UEinstellungen Group " + uEinstellungen.Group + " Key " + uEinstellungen.Key);
						}
					}
				}
			}
			// With allowDelete, any group or key missing from newMappings is removed. A null entry
			// in toDelete marks a whole group for deletion; a non-null entry lists only the
			// keys to delete.
			if (allowDelete)
			{
				Dictionary<string, Dictionary<string, string>> toDelete = new Dictionary<string, Dictionary<string, string>>();
				foreach (KeyValuePair<string, Dictionary<string, string>> map in mappings)
				{
					if (!dictionary.ContainsKey(map.Key))
					{
						toDelete.Add(map.Key, null);
						continue;
					}
					foreach (KeyValuePair<string, string> setting in map.Value)
					{
						if (!dictionary[map.Key].ContainsKey(setting.Key))
						{
							if (!toDelete.ContainsKey(map.Key))
							{
								toDelete.Add(map.Key, new Dictionary<string, string>());
							}
							toDelete[map.Key].Add(setting.Key, setting.Value);
						}
					}
				}
				// Example: current {A:{x,y}, B:{z}}, new {A:{x}} gives toDelete {B:null, A:{y}},
				// so every B row is deleted and only A/y is deleted from A. The deletes run after
				// the scan, because removing entries from mappings while enumerating it would
				// throw.
				foreach (KeyValuePair<string, Dictionary<string, string>> groupToDelete in toDelete)
				{
					if (groupToDelete.Value == null)
					{
						mappings.Remove(groupToDelete.Key);
						unicorn.Delete<UEinstellungen>().Where(Columns.Group, groupToDelete.Key)
							.Execute();
						Log.Verbose("User " + user + ": Delete UEinstellungen Group " + groupToDelete.Key);
						continue;
					}
					foreach (KeyValuePair<string, string> keyToDelete in groupToDelete.Value)
					{
						mappings[groupToDelete.Key].Remove(keyToDelete.Key);
						unicorn.Delete<UEinstellungen>().Where(Columns.Group, groupToDelete.Key)
							.Where(Columns.Key, keyToDelete.Key)
							.Execute();
						Log.Verbose("User " + user + ": Delete UEinstellungen Group " + groupToDelete.Key + " Key " + keyToDelete.Key);
					}
				}
				toDelete.Clear();
			}
			// The cache is refreshed even when nothing changed.
			Cache.LifeTime = DateTime.Now.AddMinutes(1.0);
			Cache.Mappings = mappings;
		}
	}

	/// <summary>
	/// Returns the stored counter and stores counter+1. The first call ever returns 2 and stores
	/// "3"; the next call returns 3. The lock serializes callers in this process only, and
	/// WithoutCache makes sure the freshest stored value is read.
	/// </summary>
	public static int CreateUniqueId(DatabaseConnector unicorn)
	{
		lock (UniqueIdLock)
		{
			int uniqueId = 2;
			UEinstellungen uEinstellungen = unicorn.Select<UEinstellungen>().WithoutCache().Where(Columns.Group, "Settings")
				.Where(Columns.Key, "UniqueId")
				.ExecuteFirst();
			if (uEinstellungen == null)
			{
				uEinstellungen = new UEinstellungen
				{
					Group = "Settings",
					Key = "UniqueId"
				};
				uEinstellungen.Value = (uniqueId + 1).ToString();
				unicorn.Insert(uEinstellungen);
			}
			else
			{
				// uniqueId (2) is passed as the fallback value for the parse.
				uniqueId = TextUtils.CatchParseErrors<int>(uEinstellungen.Value, int.Parse, uniqueId);
				string text = (uniqueId + 1).ToString();
				if (uEinstellungen.Value != text)
				{
					uEinstellungen.Value = text;
					unicorn.Update(uEinstellungen).Execute();
				}
			}
			return uniqueId;
		}
	}

	/// <summary>
	/// Deletes each row that has a lower-kId twin with the same group, key and value, so the lowest
	/// kId of each set survives. Rows that share a group and key but differ in value all remain. A
	/// NULL group or key never compares equal, so such rows are kept. The casts make the values
	/// comparable as VARCHAR(MAX). Failures are logged and not thrown.
	/// </summary>
	public static void DeleteDuplicates(DatabaseConnector unicorn)
	{
		try
		{
			unicorn.Execute("DELETE FROM tEinstellungen WHERE kId IN ( \r\nSELECT T1.kId FROM tEinstellungen T1, tEinstellungen T2 WHERE \r\nT1.cGroup = T2.cGroup AND \r\nT1.cKey = T2.cKey AND \r\nCAST(T1.cValue AS VARCHAR(MAX)) = CAST(T2.cValue AS VARCHAR(MAX)) AND \r\nT1.kId > T2.kId )");
		}
		catch (Exception ex)
		{
			Log.Warning(ex);
		}
	}
}
}
