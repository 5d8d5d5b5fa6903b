using System;
using System.Diagnostics;
using System.IO;

namespace Draderel.Utils
{
    /// <summary>
    /// The folders of an installation: the program folder (EnvironmentPath), the machine-wide data folder of the
    /// instance (LocalPath), and the temporary copy of the program folder that the updater and the backup manager
    /// run from, so that they can replace the files of the program folder.
    /// </summary>
    public static partial class UnicornEnvironment
    {
        /// <summary> The name of the folder beside the programs that holds their temporary copy. </summary>
        public const string TempEnvironmentFolder = "TempEnvironment";

        private static string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        /// <summary> True when the running program was started from the temporary copy. </summary>
        public static bool IsTempEnvironment => string.Equals(Path.GetFileName(BaseDirectory), TempEnvironmentFolder, StringComparison.OrdinalIgnoreCase);

        /// <summary> The program folder of the installation (also when running from its temporary copy). </summary>
        public static string EnvironmentPath => IsTempEnvironment ? Path.GetDirectoryName(BaseDirectory) : BaseDirectory;

        /// <summary> The folder that holds the temporary copy of the programs. </summary>
        public static string TempEnvironmentPath => Path.Combine(EnvironmentPath, TempEnvironmentFolder);

        /// <summary> The name of the instance's folder: the name of the program folder. </summary>
        public static string LocalFolder => Path.GetFileName(EnvironmentPath);

        /// <summary> The machine-wide data folder of this instance. </summary>
        public static string LocalPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "telmevik software", "unicorn 2", LocalFolder);

        /// <summary> Where backups are written. </summary>
        public static string BackupFolder => Path.Combine(LocalPath, "Backup");

        /// <summary> Where update roll-ups are kept. </summary>
        public static string RollupPath => Path.Combine(LocalPath, "Rollup");

        /// <summary> Where downloaded updates are kept. </summary>
        public static string UpdatePath => Path.Combine(LocalPath, "Update");

        /// <summary> The folder for temporary files of this instance. </summary>
        public static string TempDirPath => Path.Combine(LocalPath, "Temp");

        /// <summary> A new, not yet existing file name with the extension in <see cref="TempDirPath"/>. </summary>
        public static string GenerateUnicornTempFile(string extension)
        {
            Directory.CreateDirectory(TempDirPath);
            return Path.Combine(TempDirPath, Guid.NewGuid().ToString("N") + "." + extension.TrimStart('.'));
        }

        /// <summary> Starts a program of the program folder. </summary>
        public static Process RunApp(string fileName, ProcessStartInfo startInfo = null)
        {
            startInfo = startInfo ?? new ProcessStartInfo();
            startInfo.FileName = Path.Combine(EnvironmentPath, fileName);
            startInfo.WorkingDirectory = EnvironmentPath;
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Copies the program folder's files into the temporary copy (with overwrite, also those already there) and
        /// starts the program from it.
        /// </summary>
        public static Process RunLocalTemp(bool overwrite, string fileName, ProcessStartInfo startInfo = null)
        {
            Directory.CreateDirectory(TempEnvironmentPath);
            foreach (var file in Directory.GetFiles(EnvironmentPath))
            {
                var target = Path.Combine(TempEnvironmentPath, Path.GetFileName(file));
                if (overwrite || !File.Exists(target))
                    File.Copy(file, target, true);
            }
            startInfo = startInfo ?? new ProcessStartInfo();
            startInfo.FileName = Path.Combine(TempEnvironmentPath, fileName);
            startInfo.WorkingDirectory = TempEnvironmentPath;
            return Process.Start(startInfo);
        }
    }
}
