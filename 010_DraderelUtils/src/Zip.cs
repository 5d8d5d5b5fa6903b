using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Draderel.Utils
{
    /// <summary>
    /// Zip archives through SharpZipLib: open an archive and write its entries out one by one.
    /// Partial, so the writing side can stand in a file of its own.
    /// </summary>
    public static partial class Zip
    {
        /// <summary>
        /// Opens an archive for reading; walk it with GetNextEntry. The caller disposes it.
        /// </summary>
        public static ZipInputStream Open(string zipFile)
        {
            return new ZipInputStream(File.OpenRead(zipFile));
        }

        /// <summary>
        /// Writes the entry the stream stands at to target (created or overwritten), making its
        /// folder when missing.
        /// </summary>
        public static void ExtractFile(ZipInputStream zipInputStream, string target)
        {
            var directory = Path.GetDirectoryName(target);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            using (var output = File.Create(target))
            {
                zipInputStream.CopyTo(output);
            }
        }
    }
}
