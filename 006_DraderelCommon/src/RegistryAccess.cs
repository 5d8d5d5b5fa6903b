/*
 * Wraps a key under HKEY_LOCAL_MACHINE for reading and writing string values, reusing a cached
 * instance per path and access mode from a locked static list. Relative folders are placed under
 * the SOFTWARE path built from Firma and Produkt: setting SubPath sets Path, and setting Path
 * opens the key, creating it only in write mode. Static helpers find the highest instance number
 * and delete values or whole subtrees. Open tries the default registry view, then the 32-bit and
 * 64-bit views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Microsoft.Win32;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common
{
	public class RegistryAccess
	{
		#region Statics
		private const string Firma = "telmevik software";
		private const string Produkt = "unicorn 2";
		private const string Unicorn = @"SOFTWARE\" + Firma + @"\" + Produkt;
		private const bool USEACCESSLIST = true;

		/// <summary>
		/// Cache of every instance handed out by Get; entries are never removed, and
		/// AccessListLocker guards each lookup and add.
		/// </summary>
		private static readonly List<RegistryAccess> accessList = new List<RegistryAccess>();
		private static readonly object AccessListLocker = new object();

		/// <summary>
		/// Liefert ein RegistryAccess Objekt basierend auf dem Instanzordner.
		/// Ist seit 2.0.4332.37057 der modulare Ordner "Instanz i" ohne "Instanz " ('Instanz1') == 1.
		/// </summary>
		/// <param name="writeAccess">will write to registry</param>
		/// <returns>reg access</returns>
		public static RegistryAccess Get(bool writeAccess = false)
		{
			return Get(UnicornInstance.InstanceName, writeAccess);
		}
		/// <summary>
		/// Liefert ein RegistryAccess Objekt basierend auf dem Instanzordner.
		/// Ist seit 2.0.4332.37057 der modulare Ordner "Instanz i" ohne "Instanz " ('Instanz1') == 1.
		/// </summary>
		/// <param name="instancefolder">instance folder</param>
		/// <returns>reg access</returns>
		public static RegistryAccess Get(string instancefolder, bool writeAccess)
		{
			return Get(instancefolder, false, writeAccess);
		}

		/// <summary>
		/// Liefert ein RegistryAccess Objekt basierend auf dem Instanzordner.
		/// </summary>
		/// <param name="folder">Instanzordner [a,]{string} oder der absoulte folder [a,]{HKEY_LOCAL_MASCHINE\} unter dem Dateien abgelegt werden sollen</param>
		/// <param name="absolute">Ist folder der komplette absolute Ordnername?</param>
		/// <returns>reg access</returns>
		public static RegistryAccess Get(string folder, bool absolute, bool writeAccess)
		{
			lock (AccessListLocker)
			{
				try
				{
					// A relative request matches on SubPath and an absolute one on Path, so an
					// instance created with an absolute path has no SubPath and is not reused for
					// a relative request for the same key.
					var existing = accessList.FirstOrDefault(
						x => x.writeAccess == writeAccess && (absolute ? x.Path == folder : x.SubPath == folder));
					if (existing != null)
						return existing;
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
				// If the constructor throws because the key is missing in read mode, the exception
				// leaves the lock and nothing is cached.
				var reg = new RegistryAccess(folder, absolute, writeAccess);
				try
				{
					accessList.Add(reg);
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
				return reg;
			}
		}
		#endregion

		/// <summary>
		/// Fixed at construction; it decides whether Path may create a missing key and whether the
		/// indexer setter is allowed.
		/// </summary>
		private readonly bool writeAccess;
		private RegistryKey unicornBase;
		private string path;
		private string subPath;

		private string SubPath
		{
			get => subPath;
			set
			{
				subPath = value;
				// Example: folder "Instanz 2" gives SOFTWARE\<Firma>\<Produkt>\Instanz 2, and the
				// Path setter then opens that key.
				Path = $@"SOFTWARE\{Firma}\{Produkt}\{value}";
			}
		}
		public string Path
		{
			get => path;
			set
			{
				path = value;
				// Every path change replaces unicornBase; a read-only instance throws
				// KeyNotFoundException instead of creating a missing key.
				unicornBase = Open(value, writeAccess);
				if (unicornBase != null)
					return;

				if (writeAccess)
					unicornBase = Create(value);
				else
					throw new KeyNotFoundException("Registry path " + value + " could not be found!");
			}
		}

		private RegistryAccess(string folder, bool absolute, bool writeAccess)
		{
			this.writeAccess = writeAccess;
			if (absolute)
				Path = folder;
			else
				SubPath = folder;
		}

		public string this[string key]
		{
			// Missing values come back as null, and so do values stored with a non-string registry
			// type, because of the as cast.
			get => unicornBase.GetValue(key) as string;
			set
			{
				if (!writeAccess)
					throw new InvalidOperationException("RegistryAccess is in ReadOnly mode!");

				// A null value deletes the entry; passing false suppresses the error when that
				// value does not exist.
				if (value != null)
					unicornBase.SetValue(key, value);
				else
					unicornBase.DeleteValue(key, false);
			}
		}

		/// <summary>
		/// Export des derzeitigen registry order values als string string dictionary.
		/// </summary>
		/// <returns>string string dictionary</returns>
		public Dictionary<string, string> Export()
		{
			var result = new Dictionary<string, string>();
			foreach (var key in unicornBase.GetValueNames())
			{
				result[key] = unicornBase.GetValue(key).ToString(false);
			}
			return result;
		}

		/// <summary>
		/// Aktualisiert / schreibt den Importwert in die registry order values.
		/// </summary>
		/// <param name="dic">wertebeinflussendes Kopierobjekt</param>
		/// <returns>das neue Objekt</returns>
		public Dictionary<string, string> Import(Dictionary<string, string> dic)
		{
			foreach (var d in dic)
			{
				// Each pair goes through the indexer, so a read-only instance throws on the first
				// entry and null values delete entries; the same dictionary is returned.
				this[d.Key] = d.Value;
			}
			return dic;
		}

		public string[] GetAllKeys()
		{
			return unicornBase.GetValueNames();
		}

		public void DeleteKeyRecursively(string keyName)
		{
			unicornBase.DeleteSubKeyTree(keyName);
		}

		public void DeleteKey(string keyName)
		{
			unicornBase.DeleteSubKey(keyName);
		}

		public static int GetLastInstance()
		{
			// Keeps the largest number that ExtractDigitsToInt yields for any subkey name of the
			// base key, opened read-only; 0 is returned when the base key is missing or has no
			// subkeys.
			var unicorn = Open(Unicorn, false);
			if (unicorn == null)
				return 0;

			var last = 0;
			var keys = unicorn.GetSubKeyNames();
			foreach (var key in keys)
			{
				var instance = Convert.ToInt32(key.ExtractDigitsToInt());
				if (instance > last)
					last = instance;
			}
			return last;
		}

		public static void ClearValuesFromDraderel()
		{
			var unicorn = Open(Unicorn, true);
			if (unicorn == null)
				return;
			foreach (var valueName in unicorn.GetValueNames())
				unicorn.DeleteValue(valueName);
		}

		public static void DeleteInstanz(string instancefolder)
		{
			// Removes one instance subtree below the base key; the next two static deletes remove
			// the Produkt key and the whole Firma key in the same way.
			DeleteKeyRecursively(Unicorn, instancefolder);
		}

		public static void DeleteDraderel()
		{
			DeleteKeyRecursively(@"SOFTWARE\" + Firma, Produkt);
		}

		public static void DeleteTelmevikSoftware()
		{
			DeleteKeyRecursively("SOFTWARE", Firma);
		}

		private static void DeleteKeyRecursively(string path, string subpath)
		{
			var unicorn = Open(path, true);
			if (unicorn == null)
				return;
			try
			{
				// DeleteSubKeyTree throws ArgumentException when the subkey is absent, and that
				// case is treated as already deleted.
				unicorn.DeleteSubKeyTree(subpath);
			}
			catch (ArgumentException)
			{                                   // SubKey existiert nicht
			}
		}

		public static bool SubkeyExists(string subkey)
		{
			// Checks only the default registry view, while Open also tries the 32-bit and 64-bit
			// views.
			return Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + Firma + @"\" + Produkt + @"\" + subkey) != null;
		}

		private static RegistryKey Open(string path, bool writeAccess)
		{
			try
			{
				// A null from this view is not final: the 32-bit view and then the 64-bit view are
				// tried, and null comes back only when all three miss.
				var key = Registry.LocalMachine.OpenSubKey(path, writeAccess);
				if (key != null)
					return key;

				// Der gesamte registry baum kann auf 32Bit Systemen anders ausgelegt sein, als auf 64Bit BS: 
				// https://msdn.microsoft.com/en-us/library/windows/desktop/ms724285(v=vs.85).aspx
				using (var x86Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
				{
					key = x86Key.OpenSubKey(path, writeAccess);
				}
				if (key != null)
					return key;

				using (var x64Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
				{
					key = x64Key.OpenSubKey(path, writeAccess);
				}
				return key;
			}
			catch (KeyNotFoundException)
			{
				try
				{
					return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(path, writeAccess);
				}
				catch (KeyNotFoundException)
				{
					return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(path, writeAccess);
				}
			}
			catch (SecurityException ex)
			{
				// A SecurityException from any view is rethrown with a message about admin rights,
				// keeping the original as the inner exception.
				throw new SecurityException("Admin rights are needed for ReadWrite access!", ex);
			}
		}

		private static RegistryKey Create(string path)
		{
			try
			{
				return Registry.LocalMachine.CreateSubKey(path);
			}
			catch (KeyNotFoundException)
			{
				try
				{
					return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(path);
				}
				catch (KeyNotFoundException)
				{
					return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(path);
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new InvalidOperationException("Admin rights are needed for creating subkeys!", ex);
			}

		}
	}
}
