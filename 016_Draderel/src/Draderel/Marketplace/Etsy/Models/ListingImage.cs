using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Common.Upload;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// An image of a listing, with its position (rank).
	/// </summary>
	public class ListingImage
	{
		public long listing_image_id { get; set; }
		public long listing_id { get; set; }
		public int rank { get; set; }

		/// <summary>
		/// Item1 holds the error text and Item2 the images; one of them is null. The method returns
		/// what the callback set before RequestAuth returned, or null if it never ran.
		/// </summary>
		public static Tuple<string, List<ListingImage>> FindAllListingImages(EtsyConnector connector, long listingId)
		{
			Tuple<string, List<ListingImage>> result = null;

			connector.RequestAuth($"listings/{listingId}/images", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, List<ListingImage>>(null, Serializer.DeserializeEtsy<List<ListingImage>>(json["results"].ToString()));
				}
				else
				{
					var message = "FindAllListingImages failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, List<ListingImage>>(message, null);
				}
			});
			return result;
		}

		/// <summary>
		/// An image the listing does not hold (404) gives (null, null).
		/// </summary>
		public static Tuple<string, ListingImage> GetListingImage(EtsyConnector connector, long listingId, long listingImageId)
		{
			Tuple<string, ListingImage> result = null;

			connector.RequestAuth($"listings/{listingId}/images/{listingImageId}", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					// Only the first entry of "results" is read.
					result = new Tuple<string, ListingImage>(null, Serializer.DeserializeEtsy<ListingImage>(json["results"][0].ToString()));
				}
				else if (response.StatusCode == HttpStatusCode.NotFound)
				{
					// A 404 is not an error: both items are null.
					result = new Tuple<string, ListingImage>(null, null);
				}
				else
				{
					var message = "GetListingImage failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, ListingImage>(message, null);
				}
			});
			return result;
		}

		/// <summary>
		/// Uploads the image file, or with no file and an image id moves that image to the rank; with
		/// replace the file overwrites the image of that id.
		/// </summary>
		public static Tuple<string, ListingImage> UploadListingImage(EtsyConnector connector, long listingId, byte[] image, MediaFileType fileType,
			long listingImageId = -1, int rank = 1, bool replace = false)
		{
			Tuple<string, ListingImage> result = null;

			var parameters = new Dictionary<string, object>()
			{
				{ "rank", rank }
			};
			if (image != null)
			{
				// The file name is "image." plus the lower-cased name of the fileType member.
				parameters["image"] = new EtsyFile(image, "image." + fileType.ToString().ToLowerInvariant());
			}
			// -1 is the default and means no image id; it is then left out of the request.
			if (listingImageId != -1)
			{
				parameters["listing_image_id"] = listingImageId;
			}
			if (replace)
			{
				parameters["overwrite"] = true;
			}
			connector.RequestAuth($"listings/{listingId}/images", Method.POST, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, ListingImage>(null, Serializer.DeserializeEtsy<ListingImage>(json["results"][0].ToString()));
				}
				else
				{
					// Unlike the other methods, non-empty content is returned raw, without the
					// method-name prefix.
					var message = response.Content.HasContent() ? response.Content : "UploadListingImage failed: " + response.StatusDescription;
					result = new Tuple<string, ListingImage>(message, null);
				}
			});
			return result;
		}

		/// <summary>
		/// Returns null on success, else the error text.
		/// </summary>
		public static string DeleteListingImage(EtsyConnector connector, long listingId, long listingImageId)
		{
			// This starts as an empty string, not null, so if the callback never runs the caller
			// does not see the null that means success.
			string result = string.Empty;
			connector.RequestAuth($"listings/{listingId}/images/{listingImageId}", Method.DELETE, null, response =>
			{
				result = response.StatusCode == HttpStatusCode.OK
					? null
					: "DeleteListingImage failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
			});
			return result;
		}
	}

	/// <summary>
	/// A file among a request's parameters; it is sent as a multipart upload.
	/// </summary>
	public class EtsyFile
	{
		public EtsyFile(byte[] data, string fileName)
		{
			Data = data;
			FileName = fileName;
		}

		public byte[] Data { get; }
		public string FileName { get; }
	}
}
