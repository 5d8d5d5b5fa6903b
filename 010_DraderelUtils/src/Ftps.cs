/*
 * Forwards each call to the Ftp method of the same name. It passes the arguments unchanged, adds a
 * final true argument, and returns whatever that call returns. No state is kept, so each call
 * carries its own server, credentials, port and passive flag. Results, errors and connection
 * handling all come from the Ftp methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Draderel.Utils
{
    public static class Ftps
    {
        #region list

        /// <summary>
        /// Lists without a directory argument; the overload below passes one through.
        /// </summary>
        public static List<string> List( string server, string user, string password, long port, bool passiv )
        {
            return Ftp.List( server, user, password, port, passiv, true );
        }

        public static List<string> List( string server, string user, string password, long port, bool passiv, string directory )
        {
            return Ftp.List( server, user, password, port, passiv, directory, true );
        }

        #endregion
        #region create dir

        /// <summary>
        /// Returns the bool result of the Ftp call directly.
        /// </summary>
        public static bool CreateDirRecursively( string server, string user, string password, long port, bool passiv, string directoryPath )
        {
          return  Ftp.CreateDirRecursively( server, user, password, port, passiv, directoryPath, true );
        }

        /// <summary>
        /// A private method that no code here calls. It forwards like the public methods but
        /// returns nothing.
        /// </summary>
        static void CreateDir( string server, string user, string password, long port, bool passiv, string directoryPath )
        {
           Ftp.CreateDir( server, user, password, port, passiv, directoryPath, true );
        }

        #endregion

        #region upload

        /// <summary>
        /// Passes only a local file path; the overload below takes a name and stream instead.
        /// </summary>
        public static void Upload( string server, string user, string password, long port, bool passiv, string filePath )
		{
            Ftp.Upload( server, user, password, port, passiv, filePath, true );
		}

        /// <summary>
        /// The directory defaults to null, and that null is passed through to Ftp unchanged.
        /// </summary>
        public static bool Upload( string server, string user, string password, long port, bool passiv, string fileName, Stream fileStream, string directory = null )
		{
			return Ftp.Upload( server, user, password, port, passiv, fileName, fileStream, directory, true );
		}

		#endregion

		#region download

		/// <summary>
		/// Returns the string produced by the Ftp call for the given local path.
		/// </summary>
		public static string DownloadToLocalPath( string server, string user, string password, long port, bool passiv, string fileName, string localPath )
		{
			return Ftp.DownloadToLocalPath( server, user, password, port, passiv, fileName, localPath, true );
		}

		public static Stream Download( string server, string user, string password, long port, bool passiv, string fileName )
		{
			return Ftp.Download( server, user, password, port, passiv, fileName, true );
		}

		/// <summary>
		/// The caller's callback receives the response stream and is passed through as is.
		/// </summary>
		public static void DownloadSingleFile( string server, string user, string password, long port, bool passiv, string fileName, string directory, Action<Stream> onResponseStream )
		{
			Ftp.DownloadSingleFile( server, user, password, port, passiv, fileName, directory, onResponseStream, true );
		}

		/// <summary>
		/// Unlike the other methods, this one takes no passive flag; the callback receives each
		/// file name with its stream.
		/// </summary>
		public static void DownloadMultipleFiles( string server, string user, string password, long port, IEnumerable<string> fileNames, string directory, Action<string, Stream> onResponseFileNameAndStream )
		{
			Ftp.DownloadMultipleFiles( server, user, password, port, fileNames, directory, onResponseFileNameAndStream, true );
		}

		#endregion

		#region delete

		public static void Delete( string server, string user, string password, long port, bool passiv, string fileName )
		{
			Ftp.Delete( server, user, password, port, passiv, fileName, true );
		}

		#endregion

		#region move/rename

		/// <summary>
		/// Move takes full paths and Rename takes file names; both forward the two names in the
		/// order given.
		/// </summary>
		public static void Move( string server, string user, string password, long port, bool passiv, string oldFullFilePath, string newFullFilePath )
		{
			Ftp.Move( server, user, password, port, passiv, oldFullFilePath, newFullFilePath, true );
		}

		public static void Rename( string server, string user, string password, long port, bool passiv, string oldFileName, string newFileName )
		{
			Ftp.Rename( server, user, password, port, passiv, oldFileName, newFileName, true );
		}
		#endregion

		#region request methods

		/// <param name="newName">new name in case of RenameFile method</param>
		public static FtpWebRequest CreateRequest( string server, string user,  string password, long port, bool passiv, string fileName, string method, string newName = "" )
		{
			// Returns the FtpWebRequest built by Ftp. newName defaults to an empty string when not
			// given.
			return Ftp.CreateRequest( server, user, password, port, passiv, fileName, method, newName, true );
		}

        /// <summary>
        /// Returns nothing, so a failed check can only surface as an exception from the Ftp call.
        /// </summary>
        public static void CheckConnection(string server, string user, string password, long port, bool passiv)
        {
            Ftp.CheckConnection(server, user, password, port, passiv, true);
        }

        #endregion
    }
}
