/*
 * Uploads one product image to the merchant web service as a hand-built multipart HTTP POST over a
 * raw TCP socket, working as an upload task driven from outside. OnCreate loads the shop settings
 * and API key, builds the whole request (header plus multipart body) in memory and opens a socket
 * to the host or the configured proxy. Write is then called repeatedly to push chunks until the
 * buffer is drained, and Finish reads the HTTP response, parses its JSON and records success or
 * error in the database. Failures go through HandleError, which hands back this same task for
 * another attempt until the retry count is used up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Utils;

namespace Draderel.Marketplace.Rakuten
{
	public class RakutenImageUpload : LinkedUploadTask
	{
		private const string Method = "products/addProductImage";

		private readonly UShop shop;
		private string apiKey;
		private readonly Common.Artikel artikel;
		private readonly ResultTask<Common.ArtikelBild> task;
		private readonly Common.ArtikelBild artikelBild;
		/// <summary>
		/// Number of failed attempts so far; HandleError increments it and compares it with retry,
		/// and Finish sets it to retry to stop further attempts.
		/// </summary>
		private int count;
		private readonly int retry;
		/// <summary>
		/// Extra form fields sent before the image; CreateBodyStream adds the API key under "key"
		/// when it is absent, so the caller's dictionary is changed in place.
		/// </summary>
		private readonly Dictionary<string, object> parameters;
		/// <summary>
		/// Holds the complete prepared request; Write consumes it chunk by chunk.
		/// </summary>
		private Stream outStream;
		/// <summary>
		/// Socket stream the request is written to, and from which Finish later reads the response.
		/// </summary>
		private Stream netStream;

		private readonly int taskID;
		/// <summary>
		/// Static counter shared by all instances, so each task takes the next sequential id.
		/// </summary>
		private static int taskCount;

		private RakutenShopSettings settings;
		private DateTime? start;
		private bool hostInPath;
		/// <summary>
		/// Setting this also saves the flag into the shop settings in the database, which requires
		/// settings already loaded by OnCreate; a failed save is only logged, and the in-memory
		/// value changes anyway.
		/// </summary>
		public bool HostInPath
		{
			get { return hostInPath; }
			set
			{
				hostInPath = value;
				try
				{
					settings.HostInPath = hostInPath;
					DatabaseConnector.DoWith(unicorn => SettingsConnector.SaveSettings(unicorn, "RakutenImageUpload", shop, settings, false), new UnicornLogin());
				}
				catch (Exception e)
				{
					Log.Verbose(e);
				}
			}
		}

		public RakutenImageUpload(UShop shop, Common.Artikel artikel, ResultTask<Common.ArtikelBild> task, int retry, Dictionary<string, object> parameters)
		{
			this.shop = shop;
			this.artikel = artikel;
			this.task = task;
			artikelBild = task.Item;
			this.retry = retry;
			this.parameters = parameters;
			taskID = taskCount++;
		}

		public override void OnCreate()
		{
			Log.Info("Uploading RakutenImage {0} (attemp {1})", artikelBild, count);

			// Cleared so that Write measures the upload time from the first chunk of this attempt.
			start = null;
			// Settings are reloaded on every attempt, so a host-in-path flag flipped by an earlier
			// failed write applies to this request.
			DatabaseConnector.DoWith(unicorn => settings = ShopSettings.Load(unicorn, shop).To<RakutenShopSettings>(), new UnicornLogin());
			apiKey = settings.Access.To<RakutenAccess>().GetValidKey();
			hostInPath = settings.HostInPath;
			if (artikelBild.Image != null)
			{
				string hostname = "webservice.rakuten.de";
				int port = 80;
				string basicAuth = null;
				// With a proxy configured, the socket goes to the proxy instead, keeping port 80
				// when no proxy port is set.
				if (ProxyUtils.Host != null)
				{
					hostname = ProxyUtils.Host;
					port = ProxyUtils.Port ?? port;
				}
				IPAddress[] addresses = Dns.GetHostAddresses(hostname);

				// The body is built first because its length is needed for the Content-Length
				// header; the file name carries the current time to the millisecond.
				Stream bodyStream = CreateBodyStream("----WebKitFormBoundaryuDEQbIwmU8a497Fm", "image", String.Format("image-{0:yyyy-MM-dd HH:mm:ss:fff}", DateTime.Now), "image/jpeg", new MemoryStream(artikelBild.Image));
				Stream headerStream = CreateHeaderStream(Method, bodyStream.Length, "----WebKitFormBoundaryuDEQbIwmU8a497Fm", basicAuth);
				outStream = new MemoryStream();
				headerStream.CopyTo(outStream);
				bodyStream.CopyTo(outStream);
				outStream.Position = 0;

				// Only the first resolved address is tried, as IPv4; if connecting fails, the
				// socket is closed before the exception is rethrown.
				if (addresses.Length > 0)
				{
					var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					try
					{
						socket.Connect(new IPEndPoint(addresses[0], port));
					}
					catch
					{
						socket.Close();
						throw;
					}

					// Passing true makes the stream own the socket, so disposing netStream in
					// Dispose also closes the connection.
					netStream = new NetworkStream(socket, true);
				}
				else
				{
					throw new IOException("Could not resolve host webservice.rakuten.de");
				}
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			apiKey = null;
			// Each stream is disposed in its own try block, so a failure on one still lets the
			// other be released; errors are swallowed.
			if (outStream != null)
			{
				try
				{
					outStream.Dispose();
					outStream = null;
				}
				catch
				{
				}
			}
			if (netStream != null)
			{
				try
				{
					netStream.Dispose();
					netStream = null;
				}
				catch
				{
				}
			}
			settings = null;
			start = null;
		}

		private Stream CreateHeaderStream(string method, long contentLength, string boundary, string basicAuth)
		{
			Stream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream);
			// Without host in path the request line carries only the path; with it, it carries the
			// absolute-URL form that HTTP proxies accept.
			writer.WriteLine(!HostInPath ?
					"POST /merchants/{0}?format=json HTTP/1.1" :
					"POST http://webservice.rakuten.de/merchants/{0}?format=json HTTP/1.1",
				method);

			writer.WriteLine("Host: webservice.rakuten.de");
			writer.WriteLine("Connection: keep-alive");
			writer.WriteLine("Content-Length: {0}", contentLength);
			writer.WriteLine("Content-Type: multipart/form-data; boundary={0}", boundary);

			if (TextUtils.HasContent(basicAuth) && basicAuth.Length > 1)
			{
				writer.WriteLine("Proxy-Authorization: Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(basicAuth)));
			}

			// The blank line ends the header block; Flush moves the writer's buffer into the
			// memory stream before it is rewound.
			writer.WriteLine();
			writer.Flush();

			stream.Position = 0;

			return stream;
		}

		private Stream CreateBodyStream(string boundary, string name, string fileName, string fileMime, Stream file)
		{
			Stream stream = new MemoryStream();
			// Text parts use the system's default ANSI encoding, while the header writer uses
			// StreamWriter's UTF-8 default.
			StreamWriter writer = new StreamWriter(stream, Encoding.Default);

			//Write parameters
			if (!parameters.ContainsKey("key"))
				parameters["key"] = apiKey;
			// Each non-null parameter becomes its own form-data part, serialized through
			// RakutenConnector.RakutenSerializer; parameters with null values are left out.
			foreach (string key in parameters.Keys)
			{
				var parameter = parameters[key];
				if (parameter != null)
				{
					writer.WriteLine("--" + boundary);
					writer.WriteLine("Content-Disposition: form-data; name=\"{0}\"", key);
					writer.WriteLine();
					writer.WriteLine(RakutenConnector.RakutenSerializer(parameter));
				}
			}

			//Write Image
			writer.WriteLine("--" + boundary);
			writer.WriteLine("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"", name, fileName);
			writer.WriteLine("Content-Type: {0}", fileMime);
			writer.WriteLine();
			// Flushing before copying the raw image bytes keeps the buffered part headers ahead of
			// the image in the stream.
			writer.Flush();
			file.CopyTo(stream);
			// A line break and then the boundary with a trailing "--" close the multipart body.
			writer.WriteLine();
			writer.WriteLine("--" + boundary + "--");
			writer.Flush();

			stream.Position = 0;

			return stream;
		}


		/// <summary>
		/// Copies up to bytes bytes of the prepared request to the socket and returns true while
		/// data was sent; false means the request is fully sent, and the elapsed time is logged.
		/// Example: a 10,000-byte request with bytes = 4096 sends 4096, 4096 and 1808, and a fourth
		/// call reads 0 and returns false.
		/// </summary>
		public override bool Write(int bytes)
		{
			if (start == null)
			{
				start = DateTime.Now;
			}
			bool result = false;
			byte[] buffer = new byte[bytes];
			int read = outStream.Read(buffer, 0, bytes);
			if (read > 0)
			{
				result = true;
				// A write failure flips HostInPath, so later uploads use the other request-line
				// form, and then rethrows.
				try
				{
					netStream.Write(buffer, 0, read);
				}
				catch (SocketException)
				{
					ChangeHostInPath("SocketException");
					throw;
				}
				catch (IOException)
				{
					ChangeHostInPath("IOException");
					throw;
				}
			}
			else
			{
				Log.Verbose("Uploaded {0} ({1} bytes) in {2} seconds", artikelBild, (artikelBild.Image ?? new byte[0]).Count(), (DateTime.Now - start.Value).Seconds);
			}
			return result;
		}

		private void ChangeHostInPath(string problem)
		{
			HostInPath = !HostInPath;
			Log.Verbose("{0} on writing netstream, try next images with host in path: {1}", problem, HostInPath ? "active" : "inactive");
		}

		/// <summary>
		/// Reads the response in 4 KB chunks and tries to parse after each one, so it can return as
		/// soon as the header and JSON are complete. Parse errors on partial JSON are caught. A
		/// response containing the German words for the maximum number of images becomes a
		/// synthetic error 1120, and a non-200 status returns null.
		/// </summary>
		private static RakutenResultWrapper Read(Stream from, UShop Shop)
		{
			if (from == null)
				return null;

			// Try to read complete result
			var size = 1;
			var buffer = new byte[4096];
			var data = new StringBuilder();
			string result = string.Empty;
			RakutenResultWrapper resultWrapper = null;
			while (size > 0)
			{
				size = from.Read(buffer, 0, buffer.Length);
				// ASCII decoding turns non-ASCII characters in the response into '?' before
				// parsing.
				data.Append(Encoding.ASCII.GetString(buffer, 0, size));
				result = data.ToString();

				if (TextUtils.HasContent(result))
				{
					try
					{
						// TryParse returns null until the header terminator has arrived, and
						// throws on a non-200 status or on JSON that is still incomplete.
						RakutenResultWrapper temp = TryParse(result);
						if (temp != null)
							return temp;
					}
					catch (Exception e)
					{
						try
						{
							if (TextUtils.HasContent(result) && result.ToLower().Contains("maximale") && result.ToLower().Contains("anzahl") && result.ToLower().Contains("bildern"))
							{
								Log.Info("Rakuten: reached maximum imagecount (10), stop transfer.");
								resultWrapper = new RakutenResultWrapper();
								resultWrapper.Result = new RakutenResult();
								resultWrapper.Result.SuccessRaw = -1;
								resultWrapper.Result.ErrorsRaw = new RakutenErrors();
								resultWrapper.Result.ErrorsRaw.Errors = new List<RakutenError>();
								resultWrapper.Result.ErrorsRaw.Errors.Add(new RakutenError { Code = 1120, Message = "Die maximale Anzahl von 10 Bildern ist erreicht", Help = "http://webservice.rakuten.de/documentation/method/add_product_image" });
								// Stops reading; the synthetic wrapper is returned after the loop.
								break;
							}
							else
							{
								Log.Warning("Could not read image rakuten response");
								Log.Warning(e, Shop);
								Log.Warning("Response was: {0}", Shop, result);
								// A non-200 status ends reading with null; otherwise the loop
								// reads more data and parses again.
								var headerEnd = result.IndexOf("\r\n\r\n");
								if (headerEnd > 0 && !result.Substring(0, headerEnd).Contains("200 OK"))
									return null;
							}
						}
						catch (Exception e2)
						{
							Log.Warning(e2, Shop);
						}
					}
				}
			}

			if (resultWrapper != null)
				return resultWrapper;

			// Reached when the stream ends without a successful parse; all collected text is
			// handed to the JSON deserializer as it is.
			result = data.ToString();
			if (!TextUtils.HasContent(result))
				return null;

			return JsonConvert.DeserializeObject<RakutenResultWrapper>(result);
		}

		/// <summary>
		/// Splits at the first blank line: "HTTP/1.1 200 OK\r\n...\r\n\r\n{...}" yields the JSON
		/// after the four separator characters. The status check only looks for "200 OK" anywhere
		/// in the header.
		/// </summary>
		private static RakutenResultWrapper TryParse(string text)
		{
			var header = text.IndexOf("\r\n\r\n");
			if (header > 0)
			{
				string head = text.Substring(0, header);
				if (!head.Contains("200 OK"))
				{
					throw new Exception(String.Format("Server responded not with 200 OK:\n{0}", head));
				}
				text = text.Substring(header + 4);
				return JsonConvert.DeserializeObject<RakutenResultWrapper>(text);
			}
			return null;
		}

		/// <summary>
		/// Only a Success result stores the returned image id, marks the image uploaded and ends
		/// through base.Finish; every other outcome is logged or recorded as an error and goes
		/// through HandleError, which may return this task for another attempt.
		/// </summary>
		public override IUploadTask Finish(UShop uShop)
		{
			try
			{
				var rawResult = Read(netStream, uShop);
				if (rawResult != null && rawResult.Result != null)
				{
					var result = rawResult.Result;
					return DatabaseConnector.DoWith(unicorn =>
					{
						if (result.Success == RakutenSuccess.Success)
						{
							artikelBild.ShopId = result.ImageId;
							UArtikel.Success(unicorn, shop, artikel, artikelBild, artikelBild.Hash ?? string.Empty);
							return base.Finish(uShop);
						}
						else if (result.Success == RakutenSuccess.Failure)
						{
							Log.Warning("Empty response from rakuten after uploading image", uShop);
						}
						string errorText = "No error specified";
						if (result.Errors != null && result.Errors.Count > 0)
						{
							errorText = result.Errors.Implode("\n");
							if (result.Errors.Any(error => error.Code == 1120)) // "The maximum is reached"
							{
								// Setting count to retry makes any later HandleError call give up
								// at once; the throw skips the generic ShopError record below.
								count = retry; //so HandleError stops retrying
								task.OnError(ItemError.Artikel.Bilder.Max10PicturesAllowed.ToList());
								UArtikel.Error(unicorn, shop, artikel, artikelBild, ErrorValue.UploadError, ItemError.Artikel.Bilder.Max10PicturesAllowed.Message, new List<long> { ItemError.Artikel.Bilder.Max10PicturesAllowed.Code});
								throw new ImageException(ItemError.Artikel.Bilder.Max10PicturesAllowed.Message);
							}
						}
						UArtikel.Error(unicorn, shop, artikel, artikelBild, ErrorValue.ShopError, errorText, new List<long> { -1 });
						return HandleError(null);
					}, new UnicornLogin());
				}
				else
				{
					Log.Warning("Empty response from rakuten after uploading image", uShop);
				}
				return HandleError(null);
			}
			catch (KeyNotFoundException e)
			{
				Log.Warning("Could not read unicorn login data from registry", uShop);
				Log.Warning(e, uShop);
				return HandleError(e);
			}
			catch (DatabaseException e)
			{
				Log.Warning("Could not connect to database", uShop);
				Log.Warning(e, uShop);
				return HandleError(e);
			}
			catch (Exception e)
			{
				Log.Warning("Could upload rakuten image", uShop);
				Log.Warning(e, uShop);
				return HandleError(e);
			}
		}

		/// <summary>
		/// Records the exception as a task error and reloads the shop settings, then counts the
		/// attempt like any other failure.
		/// </summary>
		public override IUploadTask HandleExeption(Exception e)
		{
			DatabaseConnector.DoWith(unicorn =>
			{
				UArtikel.Error(unicorn, shop, artikel, artikelBild, ErrorValue.TaskError, e.Message, new List<long> { -1 });
				settings = ShopSettings.Load(unicorn, shop).To<RakutenShopSettings>();
			}, new UnicornLogin());
			return HandleError(e);
		}

		/// <summary>
		/// Example with retry = 3: the first and second failures return this task again (count 1,
		/// then 2); the third makes count 3 and hands off to the base handler, with a plain
		/// Exception when none was given.
		/// </summary>
		private IUploadTask HandleError(Exception e)
		{
			count++;
			return count < retry ? this : base.HandleExeption(e ?? new Exception());
		}
	}
}
