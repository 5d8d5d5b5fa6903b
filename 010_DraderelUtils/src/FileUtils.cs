/*
 * Static helpers for file housekeeping: deleting, copying when the target is missing or older, and
 * checking whether another handle holds a file open. The methods share no state.
 */
using System;
using System.IO;

namespace Draderel.Utils
{
    public static class FileUtils
    {
        public static void DeleteIfExists(string path)
        {
            if (File.Exists(path))
            {
                TryUtils.DoCatched(() => File.Delete(path));
            }
        }

        public static void CopyIfNewer(string sourceFile, string destDir)
        {
            FileInfo fi = new FileInfo(sourceFile);
            FileInfo fid = new FileInfo(Path.Combine(destDir, fi.Name));
            if (fid.Exists)
            {
                // Overwrites only when the source was written strictly later, so equal timestamps
                // leave the target untouched.
                if (fi.LastWriteTime > fid.LastWriteTime)
                {
                    fi.CopyTo(fid.FullName, true);
                }
            }
            else
            {
                // No overwrite flag is needed because the target was just seen as absent.
                fi.CopyTo(fid.FullName);
            }
        }

        public static bool IsLocked(string path)
        {
            FileStream fileStream = null;
            try
            {
                // A missing file counts as not locked.
                if (!File.Exists(path)) return false;

                FileInfo fileInfo = new FileInfo(path);
                // Requesting no sharing makes the open throw an IOException if any other handle is
                // open. Other exceptions, such as denied access, are not caught here.
                fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                fileStream?.Close();
            }

            return false;
        }

        public static void CopyIfNotExist(string fileName, string sourcePath, string destinationPath)
        {
            string destinationFile = Path.Combine(destinationPath, fileName);
            if (!File.Exists(destinationFile))
            {
                string sourceFile = Path.Combine(sourcePath, fileName);
                
                try
                {
                    // Any copy failure, such as a missing source, is silently ignored.
                    File.Copy(sourceFile, destinationFile);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
