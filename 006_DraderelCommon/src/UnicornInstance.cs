/*
 * Derives an instance number from the nearest folder in a path whose name contains FolderName, and
 * formats it as a name such as "Instanz 3". Id and IdOrError are computed once from the local path
 * and fall back to 1 or -1 when no such folder is found.
 */
using System;
using System.IO;
using Draderel.Utils;

namespace Draderel.Common
{
	public static class UnicornInstance
	{
		private const int Error = -1;
		private const int Default = 1;
		private const string FolderName = "Instanz";

		private static int Id { get; } = GetInstanceId(UnicornEnvironment.LocalPath, Default);
		private static int IdOrError { get; } = GetInstanceId(UnicornEnvironment.LocalPath, Error);

		public static string InstanceName => GetInstanceName(Id);

		private static string GetInstanceName(int id)
		{
			return string.Format("{0} {1}", FolderName, id);
		}

		public static string GetInstanceNameOrElse(string fallback)
		{
			if (fallback == null) throw new ArgumentNullException("fallback");
			if (IdOrError == Error)
				return fallback;
			return GetInstanceName(IdOrError);
		}

		public static string InstanceNameFromPath(string path)
		{
			return GetInstanceName(GetInstanceId(path, Default));
		}

		public static string GetNextFreeInstanceName(string basepath)
		{
			if (basepath == null) throw new ArgumentNullException("basepath");

			// Numbering starts after the highest instance in the registry and skips numbers whose
			// folder already exists; when none is free, the name for -1 is returned.
			var freeId = RegistryAccess.GetLastInstance() + 1;
			for (var i = freeId; i < 99999; i++)
			{
				var instance = GetInstanceName(i);
				if (!Directory.Exists(Path.Combine(basepath, instance)))
					return instance;
			}
			return GetInstanceName(Error);
		}

		private static int GetInstanceId(string path, int fallback)
		{
			var folder = Path.GetFileName(path);
			if (folder == null) return fallback;

			var id = fallback;
			// Example: for "C:\App\Instanz 2\bin", "bin" does not match, its parent "Instanz 2"
			// does, and the text after the prefix, " 2", parses to 2; a non-numeric suffix gives
			// 0, not the fallback.
			if (folder.ContainsAny(false, FolderName))
			{
				int.TryParse(folder.Substring(FolderName.Length), out id);
			}
			else if (TextUtils.HasContent(path, false))
				id = GetInstanceId(Path.GetDirectoryName(path), fallback);
			return id;
		}
	}
}
