/*
 * Wraps SSH.NET's SftpClient in static helpers that list, create, upload, download, delete and
 * rename remote entries. Most operations come as three overloads: server/user/password, the same
 * plus a port, and a ConnectionInfo form that does the work. The first two build their
 * ConnectionInfo through CreateConnectionInfo, where a port of 0 selects the constructor without a
 * port. Each ConnectionInfo method that talks to the server opens its own client, connects, and
 * throws a message naming host, port and user if not connected. It then performs its action and
 * disconnects, so no connection is shared between calls.
 */
using Renci.SshNet;
using Renci.SshNet.Sftp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Draderel.Utils
{
    public static class Sftp
    {

        #region ListDirectories

        /// <summary>
        /// Passes port 0, so the connection is built without an explicit port.
        /// </summary>
        public static List<string> ListDirectories(string server, string user, string password, string directoryPath = null)
        {
            return Sftp.ListDirectories(server, user, password, 0, directoryPath);
        }
        /// <summary>
        /// Returns the full remote paths of the subdirectories of path, taken from the directory
        /// list of ListAll(ConnectionInfo, string); files are left out.
        /// </summary>
        public static List<string> ListDirectories(string server, string user, string password, long port = 0, string path = null)
        {
            List<string> entries = new List<string>();
            var listsAll = ListAll(CreateConnectionInfo(server, user, password, port), path);
            if (listsAll != null)
            {
                foreach (var entry in listsAll.Item1)
                {
                    entries.Add(entry.FullName);
                }
            }
            return entries;
        }

        #endregion

        #region ListFiles

        public static List<string> ListFiles(string server, string user, string password, string directoryPath = null)
        {
            return Sftp.ListFiles(server, user, password, 0, directoryPath);
        }
        /// <summary>
        /// Same listing as ListDirectories, but it keeps the second list, so the full path of every
        /// non-directory entry is returned.
        /// </summary>
        public static List<string> ListFiles(string server, string user, string password, long port = 0, string path = null)
        {
            List<string> entries = new List<string>();
            var listsAll = ListAll(CreateConnectionInfo(server, user, password, port), path);
            if (listsAll != null)
            {
                foreach (var entry in listsAll.Item2)
                {
                    entries.Add(entry.FullName);
                }
            }
            return entries;
        }

        #endregion

        #region ListAll(entries)

        /// <summary>
        /// Overload without a port; both lists still come from a single listing.
        /// </summary>
        public static Tuple<List<string>, List<string>> ListAll(string server, string user, string password, string directoryPath = null)
        {
            return Sftp.ListAll(server, user, password, 0, directoryPath);
        }
        /// <summary>
        /// Converts both SftpFile lists of the ConnectionInfo overload into full-path strings, with
        /// directories in Item1 and files in Item2.
        /// </summary>
        public static Tuple<List<string>, List<string>> ListAll(string server, string user, string password, long port = 0, string path = null)
        {
            List<string> dirNames = new List<string>();
            List<string> fileNames = new List<string>();

            var listsAll = ListAll(CreateConnectionInfo(server, user, password, port), path);
            if (listsAll != null)
            {
                foreach (var entry in listsAll.Item1)
                {
                    dirNames.Add(entry.FullName);
                }
                foreach (var entry in listsAll.Item2)
                {
                    fileNames.Add(entry.FullName);
                }
            }
            return new Tuple<List<string>, List<string>>(dirNames, fileNames);
        }

        /// <summary>
        /// A port greater than zero is cast to int and passed explicitly; zero or a negative value
        /// uses the constructor without a port. The same password method carries user and password,
        /// and no other authentication method is offered.
        /// </summary>
        public static ConnectionInfo CreateConnectionInfo(string server, string user, string password, long port = 0)
        {
            ConnectionInfo ConInfo = null;
            if (port > 0)
            {
                ConInfo = new ConnectionInfo(
                           server,
                           (int)port,
                           user,
                           new PasswordAuthenticationMethod(user, password));
            }
            else
            {
                ConInfo = new ConnectionInfo(
                  server,
                  user,
                  new PasswordAuthenticationMethod(user, password));
            }
            return ConInfo;
        }
        /// <summary>
        /// Performs one non-recursive listing and splits it into directories and everything else.
        /// </summary>
        public static Tuple<List<SftpFile>, List<SftpFile>> ListAll(ConnectionInfo conInfo, string directoryPath = null)
        {
            List<SftpFile> sftpEntryDetails;
            List<SftpFile> onlyDirs = new List<SftpFile>();
            List<SftpFile> onlyFiles = new List<SftpFile>();
            using (var sftp = new SftpClient(conInfo))
            {
                // Exceptions thrown by Connect propagate as they are. The IsConnected check adds a
                // message with host, port and user, but leaves the password out.
                sftp.Connect();
                if (!sftp.IsConnected)
                {
                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.AppendLine($"Could not connect to {conInfo.Host}: {conInfo.Port} via sftp");
                    sbErrMsg.AppendLine("with username: " + conInfo.Username);
                    sbErrMsg.AppendLine("and password: #not shown here#");
                    throw new Exception(sbErrMsg.ToString());
                }
                // The path given to ListDirectory comes from directoryPath.WithFallback with "."
                // as the fallback value. ToList collects the entries while the client is still
                // connected, because they are only read after Disconnect and disposal.
                sftpEntryDetails = (sftp.ListDirectory(directoryPath.WithFallback(
                    "."
                    , false))
                    )?.ToList();
                // A null listing is treated as an empty directory.
                if (sftpEntryDetails == null)
                    sftpEntryDetails = new List<SftpFile>();

                sftp.Disconnect();
            }
            foreach (var file in sftpEntryDetails)
            {
                // The "." and ".." entries are skipped, so neither the directory itself nor its
                // parent appears among the results.
                if (file.IsDirectory && file.Name.Equals(@".")) continue;//should not happen
                if (file.IsDirectory && file.Name.Equals(@"..")) continue;//contained on Root. Not Wanted

                // Entries are de-duplicated by Name within each list. Each check scans the list
                // built so far, so the cost grows with the square of the entry count. Anything
                // that is not a directory, whatever its kind, goes into the files list.
                if (file.IsDirectory && !onlyDirs.Any((dir) => dir.Name == file.Name))
                    onlyDirs.Add(file);
                if (!file.IsDirectory && !onlyFiles.Any((file_) => file_.Name == file.Name))
                    onlyFiles.Add(file);
            }
            return new Tuple<List<SftpFile>, List<SftpFile>>(onlyDirs, onlyFiles);
        }

        #endregion

        #region CreateFolder

        public static void CreateDirectory(string server, string user, string password, string directoryPath)
        {
            Sftp.CreateDirectory(server, user, password, 0, directoryPath);
        }
        public static void CreateDirectory(string server, string user, string password, long port, string directoryPath)
        {
            Sftp.CreateDirectory(Sftp.CreateConnectionInfo(server, user, password, port), directoryPath);
        }
        /// <summary>
        /// Creates a single directory level on its own connection; nested paths go through
        /// CreateDirRecursively.
        /// </summary>
        public static void CreateDirectory(ConnectionInfo conInfo, string directoryPath)
        {
            using (var sftp = new SftpClient(conInfo))
            {
                sftp.Connect();
                if (!sftp.IsConnected)
                {
                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.AppendLine($"Could not connect to {conInfo.Host}: {conInfo.Port} via sftp");
                    sbErrMsg.AppendLine("with username: " + conInfo.Username);
                    sbErrMsg.AppendLine("and password: #not shown here#");
                    throw new Exception(sbErrMsg.ToString());
                }
                sftp.CreateDirectory(directoryPath);
                sftp.Disconnect();
            }
        }

        public static bool CreateDirRecursively(string server, string user, string password, string directoryPath)
        {
            return Sftp.CreateDirRecursively(server, user, password, 0, directoryPath);
        }
        public static bool CreateDirRecursively(string server, string user, string password, long port, string directoryPath)
        {
            return Sftp.CreateDirRecursively(Sftp.CreateConnectionInfo(server, user, password, port), directoryPath);
        }
        /// <summary>
        /// Walks the path one level at a time: "a/b/c" is probed as "a/", then "a/b/", then
        /// "a/b/c/". Each level is probed with ListAll and created only if that listing throws, so
        /// a level that already exists is left alone. Each probe and each creation opens its own
        /// connection.
        /// </summary>
        public static bool CreateDirRecursively(ConnectionInfo conInfo, string directoryPath)
        {
            try
            {
                // Backslashes become forward slashes before splitting, so Windows-style input
                // splits on the same separator.
                directoryPath = directoryPath.Replace("\\", "/");//Sftp use /
                string[] dirs = directoryPath.Split('/');
                for (int dirIndex = 0; dirIndex < dirs.Length; dirIndex++)
                {
                    string createDir = string.Empty;
                    for (int i = 0; i <= dirIndex; i++)
                    {
                        // Path.Combine uses the local platform separator, which may be a
                        // backslash; the Replace below restores forward slashes, and the trailing
                        // "/" is appended to every level.
                        createDir = Path.Combine(createDir, dirs[i]);
                    }
                    createDir = createDir.Replace("\\", "/") + "/";
                    try
                    {
                        // Any exception here, not only a missing directory, leads to a create
                        // attempt.
                        Sftp.ListAll(conInfo, createDir);
                    }
                    catch
                    {
                        Sftp.CreateDirectory(conInfo, createDir);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // An exception from a create attempt ends the walk: its message goes to the
                // console and false is returned, and any levels created so far stay in place.
                Console.WriteLine(ex.Message);
                return false;
            }
        }
        #endregion

        #region Upload

        /// <summary>
        /// Throws when the upload fails, unlike the Stream overloads, which return false.
        /// </summary>
        public static void Upload(string server, string user, string password, string filePath, string directoryPath = null)
        {
            Sftp.Upload(server, user, password, 0, filePath, directoryPath);
        }
        public static void Upload(string server, string user, string password, long port, string filePath, string directoryPath = null)
        {
            Sftp.Upload(Sftp.CreateConnectionInfo(server, user, password, port), filePath, directoryPath);
        }
        /// <summary>
        /// Uploads the local file under its own file name, and turns the false result of the stream
        /// overload into an exception naming the file, host and port. A missing local file throws
        /// from the FileStream constructor before any connection is made.
        /// </summary>
        public static void Upload(ConnectionInfo conInfo, string filePath, string directoryPath = null)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                if (!Sftp.Upload(conInfo, Path.GetFileName(filePath), fileStream, directoryPath))
                    throw new Exception($"Could not upload {filePath} to {conInfo.Host}: {conInfo.Port} via sftp");
            }
        }
        public static bool Upload(string server, string user, string password, string fileName, Stream fileStream, string directoryPath = null)
        {
            return Sftp.Upload(server, user, password, 0, fileName, fileStream, directoryPath);
        }
        public static bool Upload(string server, string user, string password, long port, string fileName, Stream fileStream, string directoryPath = null)
        {
            return Sftp.Upload(Sftp.CreateConnectionInfo(server, user, password, port), fileName, fileStream, directoryPath);
        }
        /// <summary>
        /// Returns false instead of throwing for every failure, including the exception from the
        /// connection check, so the connection error text is lost at this level.
        /// </summary>
        public static bool Upload(ConnectionInfo conInfo, string fileName, Stream fileStream, string directoryPath = null)
        {
            try
            {
                // A directory is prepended only when TextUtils.HasContent(directoryPath, false)
                // holds; otherwise fileName is used as the remote path as given.
                if (TextUtils.HasContent(directoryPath, false))
                {
                    fileName = Path.Combine(directoryPath, fileName);
                }

                // Path.Combine may insert a backslash, so all separators become forward slashes;
                // directory "in" and name "a.txt" give "in/a.txt".
                fileName = fileName.Replace("\\", "/");

                using (var sftp = new SftpClient(conInfo))
                {
                    sftp.Connect();
                    if (!sftp.IsConnected)
                    {
                        StringBuilder sbErrMsg = new StringBuilder();
                        sbErrMsg.AppendLine($"Could not connect to {conInfo.Host}: {conInfo.Port} via sftp");
                        sbErrMsg.AppendLine("with username: " + conInfo.Username);
                        sbErrMsg.AppendLine("and password: #not shown here#");
                        throw new Exception(sbErrMsg.ToString());
                    }
                    // The stream stays owned by the caller and is not disposed here.
                    sftp.UploadFile(fileStream, fileName);
                    sftp.Disconnect();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region DownloadFile

        public static void DownloadMultipleFiles(string server, string user, string password, IEnumerable<string> fileNames, string directory, Action<string, Stream> onResponseFileNameAndStream)
        {
            Sftp.DownloadMultipleFiles(server, user, password, 0, fileNames, directory, onResponseFileNameAndStream);
        }
        public static void DownloadMultipleFiles(string server, string user, string password, long port, IEnumerable<string> fileNames, string directory, Action<string, Stream> onResponseFileNameAndStream)
        {
            Sftp.DownloadMultipleFiles(Sftp.CreateConnectionInfo(server, user, password, port), fileNames, directory, onResponseFileNameAndStream);
        }
        /// <summary>
        /// Downloads several files over one shared connection; a failed connection throws before
        /// any file is tried.
        /// </summary>
        public static void DownloadMultipleFiles(ConnectionInfo conInfo, IEnumerable<string> fileNames, string directory, Action<string, Stream> onResponseFileNameAndStream)
        {
            using (var sftp = new SftpClient(conInfo))
            {
                sftp.Connect();
                if (!sftp.IsConnected)
                {
                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.AppendLine($"Could not connect to {conInfo.Host}: {conInfo.Port} via sftp");
                    sbErrMsg.AppendLine("with username: " + conInfo.Username);
                    sbErrMsg.AppendLine("and password: #not shown here#");
                    throw new Exception(sbErrMsg.ToString());
                }
                // Per-file errors, including exceptions thrown by the callback, are written to the
                // console and the loop moves on, so a failed file never reaches the caller as an
                // exception.
                foreach (var fileName in fileNames)
                {
                    try
                    {
                        // The remote path is directory joined with the name, normalised to forward
                        // slashes.
                        string remoteDownloadFilePath = Path.Combine(directory, fileName).Replace("\\", "/");
                        using (var ms = new MemoryStream())
                        {
                            sftp.DownloadFile(remoteDownloadFilePath, ms);
                            // The buffer is rewound so the callback reads from the start. It is
                            // disposed as soon as the callback returns, so the callback must
                            // consume or copy it before returning.
                            ms.Seek(0, SeekOrigin.Begin);
                            onResponseFileNameAndStream(fileName, ms);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                sftp.Disconnect();
            }
        }
        #endregion

        #region Delete

        public static void Delete(string server, string user, string password, string fileNameOrDirectoryName)
        {
            Sftp.Delete(server, user, password, 0, fileNameOrDirectoryName);
        }
        public static void Delete(string server, string user, string password, long port, string fileNameOrDirectoryName)
        {
            Sftp.Delete(Sftp.CreateConnectionInfo(server, user, password, port), fileNameOrDirectoryName);
        }

        /// <summary>
        /// Deletes a file, or a directory together with everything under it. A path that does not
        /// exist is ignored without error.
        /// </summary>
        public static void Delete(ConnectionInfo conInfo, string fileNameOrDirectoryName)
        {
            using (var sftp = new SftpClient(conInfo))
            {
                sftp.Connect();
                if (!sftp.IsConnected)
                {
                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.AppendLine($"Could not connect to {conInfo.Host}: {conInfo.Port} via sftp");
                    sbErrMsg.AppendLine("with username: " + conInfo.Username);
                    sbErrMsg.AppendLine("and password: #not shown here#");
                    throw new Exception(sbErrMsg.ToString());
                }

                fileNameOrDirectoryName = fileNameOrDirectoryName.Replace("\\", "/");

                if (sftp.Exists(fileNameOrDirectoryName))
                {
                    var file = sftp.Get(fileNameOrDirectoryName);
                    // A null result returns straight away; the using block still disposes the
                    // client, and only Disconnect is skipped.
                    if (file == null)
                        return;
                    if (file.IsDirectory)
                    {
                        // The directory is emptied before DeleteDirectory runs. Files are removed
                        // on this connection, and subdirectories by a recursive call that opens a
                        // new connection for each level.
                        var files = sftp.ListDirectory(fileNameOrDirectoryName);
                        foreach (var fileEntryToDel in files)
                        {
                            if (fileEntryToDel.Name != "." && fileEntryToDel.Name != "..")
                            {
                                if (fileEntryToDel.IsDirectory)
                                    Delete(conInfo, fileEntryToDel.FullName);
                                else
                                    sftp.DeleteFile(fileEntryToDel.FullName);
                            }
                        }
                        sftp.DeleteDirectory(fileNameOrDirectoryName);
                    }
                    else
                        sftp.DeleteFile(file.FullName);
                }

                sftp.Disconnect();
            }

        }

        #endregion

        #region Move

        public static void Move(string server, string user, string password, string oldFullFilePath, string newFullFilePath)
        {
            Sftp.Move(server, user, password, 0, oldFullFilePath, newFullFilePath);
        }
        public static void Move(string server, string user, string password, long port, string oldFullFilePath, string newFullFilePath)
        {
            Sftp.Move(Sftp.CreateConnectionInfo(server, user, password, port), oldFullFilePath, newFullFilePath);
        }
        /// <summary>
        /// Moving is a rename of the full path, so Rename's path rules apply.
        /// </summary>
        public static void Move(ConnectionInfo conInfo, string oldFullFilePath, string newFullFilePath)
        {
            Sftp.Rename(conInfo, oldFullFilePath, newFullFilePath);
            return;
        }

        #endregion

        #region Rename

        public static void Rename(string server, string user, string password, string oldFileName, string newFileName)
        {
            Sftp.Rename(server, user, password, 0, oldFileName, newFileName);
        }
        public static void Rename(string server, string user, string password, long port, string oldFileName, string newFileName)
        {
            Sftp.Rename(Sftp.CreateConnectionInfo(server, user, password, port), oldFileName, newFileName);
        }

        /// <summary>
        /// Both paths have their backslashes converted and get a leading "/" when it is missing, so
        /// "in\a.txt" becomes "/in/a.txt". Relative input is therefore resolved from the server
        /// root, not from the login directory.
        /// </summary>
        public static void Rename(ConnectionInfo conInfo, string oldFileName, string newFileName)
        {
            oldFileName = oldFileName.Replace("\\", "/");
            newFileName = newFileName.Replace("\\", "/");
            if (!oldFileName.StartsWith("/"))
            {
                oldFileName = "/" + oldFileName;
            }
            if (!newFileName.StartsWith("/"))
            {
                newFileName = "/" + newFileName;
            }
            using (var sftp = new SftpClient(conInfo))
            {
                sftp.Connect();
                if (!sftp.IsConnected)
                {
                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.AppendLine($"Could not connect to {conInfo.Host}: {conInfo.Port} via sftp");
                    sbErrMsg.AppendLine("with username: " + conInfo.Username);
                    sbErrMsg.AppendLine("and password: #not shown here#");
                    throw new Exception(sbErrMsg.ToString());
                }

                // There is no catch here, so any exception from RenameFile propagates to the
                // caller.
                sftp.RenameFile(oldFileName, newFileName);

                sftp.Disconnect();
            }
        }

        #endregion

    }
}
