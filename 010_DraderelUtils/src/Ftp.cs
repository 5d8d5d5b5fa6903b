/*
 * Wraps FtpWebRequest and WebClient to list, create, upload, download, delete and rename entries
 * on an FTP or FTPS server. Each call receives the full connection settings, and most calls go
 * through CreateRequest, which builds a new single-use request, so callers need no setup and no
 * particular call order. Most methods turn backslashes in paths into forward slashes before the
 * paths are resolved against the server URI. Most methods turn a protocol-error WebException that
 * carries an FTP or HTTP response into a plain Exception whose message holds the status code and
 * description, and they rethrow other failures unchanged. CreateDirRecursively probes each path
 * prefix with List and calls CreateDir when the listing throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ICSharpCode.SharpZipLib.Core;

namespace Draderel.Utils
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and on the proxy from
    /// ProxyUtils.
    /// </summary>
    public static class Ftp
    {
        /// <summary>
        /// Lists the location the server URI itself points to, because an empty directory makes
        /// CreateRequest use the base URI unchanged.
        /// </summary>
        public static List<string> List(string server, string user, string password, long port, bool passiv, bool useSsl = false)
        {
            return List(server, user, password, port, passiv, string.Empty, useSsl);
        }

        /// <summary>
        /// Sends NLST (ListDirectory), which returns bare names one per line, and removes the
        /// requested directory's "segment/" text from each line. When the server rejects the
        /// listing, this throws a plain Exception with the status code and description, and
        /// CreateDirRecursively treats that as a directory to be created.
        /// </summary>
        public static List<string> List(string server, string user, string password, long port, bool passiv, string directory, bool useSsl = false)
        {
            // A null directory throws NullReferenceException here; the shorter overload passes
            // string.Empty instead.
            directory = directory.Replace("\\", "/");

            var request = CreateRequest(server, user, password, port, passiv, directory, WebRequestMethods.Ftp.ListDirectory, useSsl: useSsl);

            try
            {
                // GetResponse performs the login and the listing; FTP error replies surface as
                // WebException and reach the handlers below.
                using (var responseStream = request.GetResponse().GetResponseStream())
                {
                    // A missing response stream is treated as an empty listing rather than as an
                    // error.
                    if (responseStream == null)
                    {
                        return new List<string>();
                    }

                    using (var responseReader = new StreamReader(responseStream))
                    {
                        string[] localDirectory = null;
                        // Segments are split out only when the helper reports content; otherwise
                        // localDirectory stays null and every line is returned as the server sent
                        // it.
                        if (StringExtensions.HasContent(directory, false))
                        {
                            localDirectory = directory.Split(new[] { '/' });
                        }

                        var items = new List<string>();
                        // EndOfStream is checked before each read, so a listing with no lines
                        // yields an empty list.
                        while (!responseReader.EndOfStream)
                        {
                            var next = responseReader.ReadLine();
                            if (localDirectory != null && localDirectory.Length > 0)
                            {
                                // Each "segment/" occurrence is removed anywhere in the line, one
                                // segment after another. Example: directory "data/in" gives
                                // ["data","in"], so the line "data/in/a.txt" becomes "in/a.txt"
                                // and then "a.txt". A trailing slash, as CreateDirRecursively
                                // sends, adds an empty segment whose pattern "/" then strips every
                                // remaining slash.
                                next = localDirectory.Aggregate(next, (current, folder) => current.Replace(folder + "/", string.Empty));
                            }
                            items.Add(next);
                        }

                        return items;
                    }
                }
            }
            catch (WebException e)
            {
                // Timeouts and connection or name-resolution failures carry another status and are
                // rethrown as the original WebException.
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                // An FTP reply becomes a generic Exception with two lines, "Statuscode: ..." and
                // "Description: ...", so callers can no longer catch it as a WebException.
                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                // An HTTP response gets the same two-line message.
                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                // Any other response type keeps the original WebException.
                throw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates every level of directoryPath in turn, probing each prefix with List and creating
        /// it only when the listing throws for any reason. Example: "a\b" becomes "a/b", and the
        /// prefixes "a/" and "a/b/" are checked in that order. Returns false only when something
        /// outside the per-prefix probe throws, such as a null path. Because CreateDir logs its own
        /// failures, a level that could not be created still yields true, and later levels are
        /// still attempted.
        /// </summary>
        public static bool CreateDirRecursively(string server, string user, string password, long port, bool passiv, string directoryPath, bool useSsl = false)
        {
            try
            {
                directoryPath = directoryPath.Replace("\\", "/");

                // A leading slash produces an empty first folder, so the first prefix probed is
                // "/" and later prefixes lose that slash. A trailing slash produces an empty last
                // folder, which repeats the previous prefix.
                var folders = directoryPath.Split('/');
                for (var i = 0; i < folders.Length; i++)
                {
                    var nextPath = string.Empty;
                    for (var j = 0; j <= i; j++)
                    {
                        // Path.Combine joins with the platform separator, so the next line turns
                        // any backslashes back into "/" before adding the trailing slash.
                        nextPath = Path.Combine(nextPath, folders[j]);
                    }

                    nextPath = nextPath.Replace("\\", "/") + "/";
                    try
                    {
                        // The listing itself is discarded and only whether it throws decides, so
                        // authentication or network failures also lead to a creation attempt.
                        List(server, user, password, port, passiv, nextPath, useSsl);
                    }
                    catch
                    {
                        CreateDir(server, user, password, port, passiv, nextPath, useSsl);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends MKD for a single directory level. Every failure, including server error replies
        /// formatted by the inner handler, is only written to the console, so the caller cannot
        /// tell from this method whether the directory exists afterwards.
        /// </summary>
        public static void CreateDir(string server, string user, string password, long port, bool passiv, string directoryPath, bool useSsl = false)
        {
            try
            {
                directoryPath = directoryPath.Replace("\\", "/");

                var request = CreateRequest(server, user, password, port, passiv, directoryPath, WebRequestMethods.Ftp.MakeDirectory, useSsl: useSsl);
                try
                {
                    using (var resp = request.GetResponse() as FtpWebResponse)
                    {
                        // A response that is not an FtpWebResponse ends the call without logging.
                        if (resp == null) { return; }
                        Console.WriteLine(string.Format("Ftp.CreateDir: StatusCode {0} for directory {1}", resp.StatusCode, directoryPath));
                    }
                }
                catch (WebException e)
                {
                    // The inner handler builds the same status message as List, but the outer
                    // catch below writes it to the console instead of letting it reach the caller.
                    if (e.Status != WebExceptionStatus.ProtocolError)
                    {
                        throw;
                    }

                    if (e.Response == null)
                    {
                        throw;
                    }

                    var respFtp = e.Response as FtpWebResponse;
                    if (respFtp != null)
                    {
                        var ftpErr = new StringBuilder();
                        ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                        ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                        throw new Exception(ftpErr.ToString());
                    }

                    var resphTTP = e.Response as HttpWebResponse;
                    if (resphTTP != null)
                    {
                        var httpErr = new StringBuilder();
                        httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                        httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                        throw new Exception(httpErr.ToString());
                    }

                    throw;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Opens the local file read-only and uploads it under its bare file name, relative to the
        /// server URI, so folders in filePath are not recreated on the server. File-system errors
        /// such as a missing file propagate unchanged.
        /// </summary>
        public static void Upload(string server, string user, string password, long port, bool passiv, string filePath, bool useSsl = false)
        {
            try
            {
                using (FileStream readFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The inner overload catches every exception and returns false, so the
                    // WebException handling below is only reached by errors thrown here, and a
                    // false result is raised as an exception.
                    if (!Upload(server, user, password, port, passiv, Path.GetFileName(filePath), readFileStream, useSsl: useSsl))
                    {
                        throw new Exception(string.Format("Ftp.Upload: upload failed for file {0}", filePath));
                    }
                }
            }
            catch (WebException e)
            {
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                throw;
            }
        }

        /// <summary>
        /// Stores fileStream as fileName, optionally below directory, and reports the outcome as a
        /// bool. Any exception, including the status messages built by its own handler, is
        /// swallowed and turned into false. The stream is read from its current position to its
        /// end.
        /// </summary>
        public static bool Upload(string server, string user, string password, long port, bool passiv, string fileName, Stream fileStream, string directory = null, bool useSsl = false)
        {
            try
            {
                if (TextUtils.HasContent(directory, false))
                {
                    // Example: directory "out" and fileName "a.csv" become "out/a.csv", even where
                    // Path.Combine inserts a backslash. Without a directory, the name is sent as
                    // given, with no slash conversion.
                    fileName = Path.Combine(directory, fileName);
                    fileName = fileName.Replace("\\", "/");
                }

                var request = CreateRequest(server, user, password, port, passiv, fileName, WebRequestMethods.Ftp.UploadFile, useSsl: useSsl);

                try
                {
                    // The data goes through the request stream, which must be closed before
                    // GetResponse; GetResponse then waits for the server's final reply to the
                    // transfer.
                    using (var responseStream = request.GetRequestStream())
                    {
                        // StreamUtils.Copy reuses this 4 KB buffer for each read and write until
                        // the source reports end of stream.
                        var buffer = new byte[4096];
                        StreamUtils.Copy(fileStream, responseStream, buffer);
                        responseStream.Close();
                    }

                    using (var resp = request.GetResponse() as FtpWebResponse)
                    {
                        // A response that is not an FtpWebResponse still counts as success.
                        if (resp == null) { return true; }
                        Console.WriteLine(string.Format("Ftp.Upload: StatusCode {0} for file {1}", resp.StatusCode, fileName));
                        return true;
                    }
                }
                catch (WebException e)
                {
                    // The outer catch catches the exceptions built below and reduces them to
                    // false.
                    if (e.Status != WebExceptionStatus.ProtocolError)
                    {
                        throw;
                    }

                    if (e.Response == null)
                    {
                        throw;
                    }

                    var respFtp = e.Response as FtpWebResponse;
                    if (respFtp != null)
                    {
                        var ftpErr = new StringBuilder();
                        ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                        ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                        throw new Exception(ftpErr.ToString());
                    }

                    var resphTTP = e.Response as HttpWebResponse;
                    if (resphTTP != null)
                    {
                        var httpErr = new StringBuilder();
                        httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                        httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                        throw new Exception(httpErr.ToString());
                    }

                    throw;
                }
            }
            catch
            {
                return false;
            }
        }

        public static string DownloadToLocalPath(string server, string user, string password, long port, bool passiv, string fileName, string localPath, bool useSsl = false)
        {
            return string.Empty;
        }

        public static Stream Download(string server, string user, string password, long port, bool passiv, string fileName, bool useSsl = false)
        {
            return null;
        }

        /// <summary>
        /// Downloads directory/fileName with RETR and passes the open response stream to
        /// onResponseStream. The callback must finish reading before it returns, because the stream
        /// and the response are disposed right after. Example: directory "in" and fileName "a.txt"
        /// request "in/a.txt". A null directory throws from Path.Combine. Exceptions from the
        /// callback propagate; only WebExceptions are translated.
        /// </summary>
        public static void DownloadSingleFile(string server, string user, string password, long port, bool passiv, string fileName, string directory, Action<Stream> onResponseStream, bool useSsl = false)
        {
            fileName = Path.Combine(directory, fileName).Replace("\\", "/");
            var request = CreateRequest(server, user, password, port, passiv, fileName, WebRequestMethods.Ftp.DownloadFile, useSsl: useSsl);

            try
            {
                using (var response = request.GetResponse() as FtpWebResponse)
                {
                    // The callback is not called when the response is not an FtpWebResponse.
                    if (response == null) { return; }
                    using (var responseStream = response.GetResponseStream())
                    {
                        onResponseStream.Invoke(responseStream);
                    }
                }
            }
            catch (WebException e)
            {
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                throw;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when the SSL policy check reported no errors.
        /// </summary>
        private static bool ValidateRemoteCertificate(object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }

        /// <summary>
        /// Downloads each named file from directory and hands its name and content to the callback.
        /// With useSsl, each file goes through DownloadSingleFile in passive mode; otherwise one
        /// WebClient downloads each file completely into memory over plain FTP. A failure for one
        /// file is written to the console and the loop moves on, so the callback is simply not
        /// called for that file. The stream passed to the callback is disposed once the callback
        /// returns.
        /// </summary>
        public static void DownloadMultipleFiles(string server, string user, string password, long port, IEnumerable<string> fileNames, string directory, Action<string, Stream> onResponseFileNameAndStream, bool useSsl = false)
        {
            // This is built before the branch, so an invalid port fails even when useSsl is set.
            // Convert.ToInt32 throws OverflowException beyond the int range, and UriBuilder
            // rejects ports above 65535.
            var b = new UriBuilder(server) { Scheme = "ftp", Port = Convert.ToInt32(port) };
            // The process-wide SecurityProtocol is captured so the finally block can put it back.
            var protocol = ServicePointManager.SecurityProtocol;
            try
            {
                if (useSsl)
                {
                    foreach (var fileName in fileNames)
                    {
                        try
                        {
                            // Each lambda captures its own fileName, because a foreach variable is
                            // new in every iteration, so the callback receives the name that
                            // matches the stream.
                            DownloadSingleFile(server, user, password, port, true, fileName, directory, (data) => { onResponseFileNameAndStream.Invoke(fileName, data); }, useSsl);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
                else
                {
                    using (var wcl = new WebClient { Credentials = new NetworkCredential(user, password), Proxy = ProxyUtils.DefaultProxy })
                    {
                        foreach (var fileName in fileNames)
                        {
                            try
                            {
                                var fullTargetPath = Path.Combine(directory, fileName).Replace("\\", "/");
                                // An empty combined path downloads the base URI itself; otherwise
                                // the path resolves relative to the base URI, as in CreateRequest.
                                Uri u = !string.IsNullOrEmpty(fullTargetPath) ? new Uri(b.Uri, fullTargetPath) : b.Uri;
                                // DownloadData returns the whole file as a byte array, so memory
                                // use grows with file size; the MemoryStream starts at position 0.
                                using (var ms = new MemoryStream(wcl.DownloadData(u)))
                                {
                                    onResponseFileNameAndStream.Invoke(fileName, ms);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                throw;
            }
            finally
            {
                // Only SSL runs touch the global settings here. Any error while restoring is
                // ignored, so it cannot replace an exception already in flight.
                if (useSsl)
                {
                    try
                    {
                        // Delegate.Remove takes this validation handler out of the process-wide
                        // callback chain if it is present and leaves the chain unchanged
                        // otherwise.
                        ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Remove(ServicePointManager.ServerCertificateValidationCallback, new RemoteCertificateValidationCallback(ValidateRemoteCertificate));
                        ServicePointManager.SecurityProtocol = protocol;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Sends DELE for fileName exactly as passed, without slash conversion, resolved against
        /// the server URI. On success it logs the status; errors are translated as in List.
        /// </summary>
        public static void Delete(string server, string user, string password, long port, bool passiv, string fileName, bool useSsl = false)
        {
            var request = CreateRequest(server, user, password, port, passiv, fileName, WebRequestMethods.Ftp.DeleteFile, useSsl: useSsl);
            try
            {
                using (var resp = request.GetResponse() as FtpWebResponse)
                {
                    if (resp == null) { return; }
                    Console.WriteLine(string.Format("Ftp.Delete: StatusCode {0} for file {1}", resp.StatusCode, fileName));
                }
            }
            catch (WebException e)
            {
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                throw;
            }
        }

        /// <summary>
        /// A move is a rename to another path on the same server, so the call is passed on
        /// unchanged.
        /// </summary>
        public static void Move(string server, string user, string password, long port, bool passiv, string oldFullFilePath, string newFullFilePath, bool useSsl = false)
        {
            Rename(server, user, password, port, passiv, oldFullFilePath, newFullFilePath, useSsl);
        }

        /// <summary>
        /// Renames with RNFR/RNTO through FtpWebRequest's RenameTo. Both names get forward slashes
        /// and a leading "/", so the old name resolves from the server root, and any path in server
        /// is dropped. Example: "in\a.txt" and "done\a.txt" become "/in/a.txt" and "/done/a.txt".
        /// </summary>
        public static void Rename(string server, string user, string password, long port, bool passiv, string oldFileName, string newFileName, bool useSsl = false)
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

            var request = CreateRequest(server, user, password, port, passiv, oldFileName, WebRequestMethods.Ftp.Rename, newFileName, useSsl);
            try
            {
                using (var resp = request.GetResponse() as FtpWebResponse)
                {
                    if (resp == null) { return; }
                    Console.WriteLine(string.Format("Ftp.Rename: StatusCode {0} for file old {1} to file new {2}", resp.StatusCode, oldFileName, newFileName));
                }
            }
            catch (WebException e)
            {
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                throw;
            }
        }

        /// <summary>
        /// Builds an unsent FtpWebRequest for one command; the caller then calls GetRequestStream
        /// or GetResponse. fileName resolves against the server URI by standard relative
        /// resolution: with a base path "/base/", "a.txt" gives "/base/a.txt", a leading "/" starts
        /// at the root, and a base path without a trailing slash has its last segment replaced.
        /// newName is used only for Rename.
        /// </summary>
        public static FtpWebRequest CreateRequest(string server, string user, string password, long port, bool passiv, string fileName, string method, string newName = "", bool useSsl = false)
        {
            // UriBuilder gives a scheme-less server string the http scheme, which ftp then
            // replaces; the port must fit both int and the URI port range.
            var b = new UriBuilder(server) { Scheme = "ftp", Port = Convert.ToInt32(port) };
            // An ftp URI makes WebRequest.Create return an FtpWebRequest, which the cast relies
            // on.
            var result = (FtpWebRequest)WebRequest.Create(!string.IsNullOrEmpty(fileName) ? new Uri(b.Uri, fileName) : b.Uri);
            result.Proxy = ProxyUtils.DefaultProxy;

            result.Method = method;
            if (method == WebRequestMethods.Ftp.Rename)
            {
                result.RenameTo = newName;
            }
            // passiv selects passive mode, in which the client opens the data connection to a port
            // that the server names.
            result.UsePassive = passiv;
            result.Credentials = new NetworkCredential(user, password);
            // 120000 ms is two minutes, applied both to waiting for a response and to each read or
            // write on the streams.
            result.Timeout = 120000;
            result.ReadWriteTimeout = 120000;
            // Closes the control connection after the request, so each call logs in again.
            result.KeepAlive = false;
            // Turns on explicit FTPS when useSsl is set.
            result.EnableSsl = useSsl;

            return result;
        }

        /// <summary>
        /// Checks that the server accepts a login and a LIST of its base location. On success it
        /// writes whether the response stream is readable, and failures are thrown as in List. The
        /// listing itself is never read.
        /// </summary>
        public static void CheckConnection(string server, string user, string password, long port, bool passiv, bool useSsl = false)
        {
            var request = CreateRequest(server, user, password, port, passiv, string.Empty, WebRequestMethods.Ftp.ListDirectoryDetails, useSsl: useSsl);

            try
            {
                using (var resp = request.GetResponse() as FtpWebResponse)
                {
                    if (resp == null) { return; }
                    using (Stream responseStream = resp.GetResponseStream())
                    {
                        if (responseStream == null) { return; }
                        Console.WriteLine(string.Format("connection established, responseStream.CanRead is {0}", responseStream.CanRead));
                    }
                }
            }
            catch (WebException e)
            {
                // Same translation as in List.
                if (e.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }

                if (e.Response == null)
                {
                    throw;
                }

                var respFtp = e.Response as FtpWebResponse;
                if (respFtp != null)
                {
                    var ftpErr = new StringBuilder();
                    ftpErr.AppendLine(string.Format("Statuscode: {0}", respFtp.StatusCode));
                    ftpErr.AppendLine("Description: " + respFtp.StatusDescription);
                    throw new Exception(ftpErr.ToString());
                }

                var resphTTP = e.Response as HttpWebResponse;
                if (resphTTP != null)
                {
                    var httpErr = new StringBuilder();
                    httpErr.AppendLine(string.Format("Statuscode: {0}", resphTTP.StatusCode));
                    httpErr.AppendLine("Description: " + resphTTP.StatusDescription);
                    throw new Exception(httpErr.ToString());
                }

                throw;
            }
        }
    }
}
