/*
 * Puts a file's bytes on the media storage once per content. OnCreate first asks tStorage for an
 * address stored under the file's hash and, on a hit, reports it straight away; otherwise it hands
 * the task to UploadManager, which feeds it through Write. Write gathers the content into a buffer
 * in chunks and, once all of it is there, posts it in one request and keeps the returned address.
 * Finish then records that address in tStorage, so the next task for the same hash takes the
 * shortcut, and reports it through OnSuccess, which subclasses override to use the address.
 * HandleExeption ends the task and passes the failure to the error callback.
 */
using System;
using System.IO;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Common.Upload
{
    /// <summary>
    /// Puts a file on the media storage and hands on its public address. Files are known by their
    /// MD5 hash: a file stored before (tStorage, still valid) is not sent again. The storage is
    /// the web address in ApplicationSettings.MediaStorageUrl; the file is posted there with the
    /// licence, hash and extension, and the answer is the file's address.
    /// </summary>
    public partial class MediaUploadTask : IUploadTask
    {
        private readonly MediaFile _file;
        private readonly string _licence;
        private readonly PictureFileSize _pictureFileSize;
        private readonly Action<string> _onSuccess;
        private readonly Action<Exception> _onError;
        private MemoryStream _buffer;
        private string _url;

        public MediaUploadTask(MediaFile file, string licence, PictureFileSize pictureFileSize = null, Action<string> onSuccess = null, Action<Exception> onError = null)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _licence = licence;
            // Defaulting to Undefined lets Send read Prefix without a null check.
            _pictureFileSize = pictureFileSize ?? PictureFileSize.Undefined;
            _onSuccess = onSuccess;
            _onError = onError;
        }

        public MediaUploadTask(MediaFile file, string licence, Action<string> onSuccess, Action<Exception> onError = null)
            : this(file, licence, null, onSuccess, onError)
        {
        }

        public bool Finished { get; private set; }

        /// <summary>
        /// The address of the stored file, once the upload is done.
        /// </summary>
        public string Url => _url;

        /// <summary>
        /// The MD5 hash of the content as lower-case hex (null without content).
        /// </summary>
        public static string GetFileHash(byte[] content)
        {
            if (content == null)
            {
                return null;
            }
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                // BitConverter gives "90-01-50-…"; dropping the dashes and lowering the case
                // yields the 32-character form, e.g. "900150983cd24fb0d6963f7d28e17f72" for the
                // bytes of "abc".
                return BitConverter.ToString(md5.ComputeHash(content)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        /// <summary>
        /// Uploads the file now (unless it is stored already) and reports the address.
        /// </summary>
        public virtual void OnCreate()
        {
            try
            {
                var cached = DatabaseConnector.DoWith(unicorn => UStorage.GetUrl(unicorn, _file.Hash), new UnicornLogin());
                if (cached.HasContent())
                {
                    _url = cached;
                    Finished = true;
                    OnSuccess(_url);
                    return;
                }
            }
            catch (Exception e)
            {
                // A failed lookup only costs the shortcut: the file is uploaded as if it had never
                // been stored.
                Log.Verbose(e);
            }
            UploadManager.Run(this);
        }

        public virtual void OnDestroy()
        {
            Dispose();
        }

        public bool Write(int bytes)
        {
            if (_buffer == null)
            {
                _buffer = new MemoryStream();
            }
            var content = _file.Content ?? new byte[0];
            // Copies at most the requested bytes, starting where the buffer ends: 2500 bytes of
            // content with bytes = 1000 take three calls of 1000, 1000 and 500, and the third call
            // sends.
            var count = (int)Math.Min(bytes, content.Length - _buffer.Length);
            if (count > 0)
            {
                _buffer.Write(content, (int)_buffer.Length, count);
            }
            // Empty or missing content passes this test on the first call, so an empty body is
            // posted.
            if (_buffer.Length >= content.Length)
            {
                Send(_buffer.ToArray());
                Finished = true;
            }
            return true;
        }

        public IUploadTask Finish()
        {
            if (_url.HasContent())
            {
                try
                {
                    // A failure to record the address is only logged; the upload still counts as
                    // done and is reported.
                    DatabaseConnector.DoWithUnicorn(unicorn => UStorage.AddUrl(unicorn, _url, _file.Hash, _file.Extension, _file.WawiId, _file.Size));
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
                OnSuccess(_url);
            }
            return this;
        }

        public IUploadTask HandleExeption(Exception e)
        {
            Finished = true;
            Log.Warning(e);
            _onError?.Invoke(e);
            return this;
        }

        protected virtual void OnSuccess(string url)
        {
            _onSuccess?.Invoke(url);
        }

        private void Send(byte[] content)
        {
            var storage = ApplicationSettings.Load().MediaStorageUrl;
            if (!storage.HasContent())
            {
                throw new InvalidOperationException("No media storage configured (MediaStorageUrl)");
            }
            var address = $"{storage.TrimEnd('/')}/?licence={Uri.EscapeDataString(_licence ?? string.Empty)}&hash={_file.Hash}&extension={Uri.EscapeDataString(_file.Extension)}&prefix={Uri.EscapeDataString(_pictureFileSize.Prefix)}";
            using (var client = new UploadClient(_licence))
            {
                var answer = System.Text.Encoding.UTF8.GetString(client.UploadData(address, "POST", content)).Trim();
                // Any answer that is not a valid address, an error text for example, fails the
                // task here instead of being kept as its Url.
                if (!HtmlUtils.validateURL(answer))
                {
                    throw new InvalidOperationException("The media storage answered no address: " + answer.Cut(200));
                }
                _url = answer;
            }
        }

        public void Dispose()
        {
            _buffer?.Dispose();
            // Nulling the buffer means a later Write starts again from the first byte.
            _buffer = null;
        }
    }
}
