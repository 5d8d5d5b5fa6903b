using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Draderel.Utils
{
    /// <summary>
    /// The writing side of <see cref="Zip"/>: create an archive, add files and streams, close it.
    /// </summary>
    public static partial class Zip
    {
        /// <summary> Creates (or overwrites) the archive file and opens it for writing. </summary>
        public static ZipOutputStream Create(string zipFile)
        {
            var directory = Path.GetDirectoryName(zipFile);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            var zip = new ZipOutputStream(File.Create(zipFile));
            zip.SetLevel(9);
            return zip;
        }

        /// <summary>
        /// Adds the file under its path relative to basePath (its bare name where basePath is empty or does
        /// not contain it), with forward slashes as the zip format wants.
        /// </summary>
        public static void AddFile(ZipOutputStream zip, string file, string basePath)
        {
            var fullFile = Path.GetFullPath(file);
            var name = Path.GetFileName(fullFile);
            if (!string.IsNullOrEmpty(basePath))
            {
                var fullBase = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (fullFile.StartsWith(fullBase))
                {
                    name = fullFile.Substring(fullBase.Length);
                }
            }
            using (var input = File.OpenRead(fullFile))
            {
                AddStream(zip, input, name);
            }
        }

        /// <summary> Adds the rest of the stream as an entry of that name. </summary>
        public static void AddStream(ZipOutputStream zip, Stream stream, string entryName)
        {
            zip.PutNextEntry(new ZipEntry(ZipEntry.CleanName(entryName.Replace('\\', '/'))));
            stream.CopyTo(zip);
            zip.CloseEntry();
        }

        /// <summary> Finishes the archive and closes its file. </summary>
        public static void Close(ZipOutputStream zip)
        {
            zip.Finish();
            zip.Close();
        }

        /// <summary>
        /// Zips every file below the folder into the archive, under its path relative to the folder; the
        /// archive is encrypted with the password unless that is empty.
        /// </summary>
        public static void ZipIt(string zipFile, string password, string folder)
        {
            var zip = Create(zipFile);
            if (!string.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                AddFile(zip, file, folder);
            }
            Close(zip);
        }
    }
}
