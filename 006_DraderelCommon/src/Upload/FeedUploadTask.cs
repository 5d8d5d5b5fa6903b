using System;
using System.IO;
using System.Net;
using System.Text;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Common.Upload
{
    /// <summary>
    /// Keeps a shop's product feed (a CSV file: header line plus one line per article) on the media storage, where the
    /// marketplace fetches it from BuildFeedUrl. Each call sends one FeedAction with the licence, the shop and, where
    /// the action has them, the article id and the data (the feed name, the header or the article's line). The storage
    /// is ApplicationSettings.MediaStorageUrl (or StorageUrl when set); it answers the feed's address, or a 4xx whose
    /// text tells that the feed name or header is not yet set.
    /// </summary>
    public static class FeedUploadTask
    {
        /// <summary>When set, used instead of ApplicationSettings.MediaStorageUrl.</summary>
        public static string StorageUrl { get; set; }

        private static string Storage
        {
            get
            {
                var storage = StorageUrl.HasContent() ? StorageUrl : ApplicationSettings.Load().MediaStorageUrl;
                if (!storage.HasContent())
                {
                    throw new InvalidOperationException("No media storage configured (MediaStorageUrl)");
                }
                return storage.TrimEnd('/');
            }
        }

        /// <summary>The address the marketplace reads the shop's feed from.</summary>
        public static string BuildFeedUrl(string licenceKey, long shopId, string feedName)
        {
            return $"{Storage}/feed/{HashUtils.CalculateMd5Hash(licenceKey ?? string.Empty)}/{shopId}/{Uri.EscapeDataString(feedName ?? string.Empty)}";
        }

        public static void Sync(FeedAction action, string licenceKey, long shopId, Action<string> onSuccess, Action<Exception> onError)
        {
            Sync(action, null, null, licenceKey, shopId, onSuccess, onError);
        }

        public static void Sync(FeedAction action, string data, string licenceKey, long shopId, Action<string> onSuccess, Action<Exception> onError)
        {
            Sync(action, data, null, licenceKey, shopId, onSuccess, onError);
        }

        /// <summary>Sends the action now; onSuccess gets the storage's answer (the feed address).</summary>
        public static void Sync(FeedAction action, string data, string id, string licenceKey, long shopId, Action<string> onSuccess, Action<Exception> onError)
        {
            string answer;
            try
            {
                var address = $"{Storage}/feed/?licence={Uri.EscapeDataString(licenceKey ?? string.Empty)}&shop={shopId}&action={action}"
                              + (id != null ? "&id=" + Uri.EscapeDataString(id) : string.Empty);
                using (var client = new UploadClient(licenceKey))
                {
                    answer = Encoding.UTF8.GetString(client.UploadData(address, "POST", Encoding.UTF8.GetBytes(data ?? string.Empty))).Trim();
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                string text;
                using (var reader = new StreamReader(response.GetResponseStream() ?? Stream.Null, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                onError?.Invoke(ToException(text, e));
                return;
            }
            catch (Exception e)
            {
                onError?.Invoke(e);
                return;
            }

            onSuccess?.Invoke(answer);
        }

        private static Exception ToException(string answer, Exception inner)
        {
            var text = (answer ?? string.Empty).ToLowerInvariant();
            if (text.Contains("feedname") || text.Contains("feed name"))
            {
                return new FeedNameMissingException(answer, inner);
            }
            if (text.Contains("header"))
            {
                return new HeaderNameMissingException(answer, inner);
            }
            return new WebException(answer.HasContent() ? answer : inner.Message, inner);
        }
    }

    /// <summary>The storage knows no feed name for the shop yet (send SetFeedName first).</summary>
    public class FeedNameMissingException : Exception
    {
        public FeedNameMissingException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    /// <summary>The storage knows no header line for the shop's feed yet (send SetHeader first).</summary>
    public class HeaderNameMissingException : Exception
    {
        public HeaderNameMissingException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
