/*
 * Parses an XML API response into a result tree and exposes the success value and, for successful
 * responses, paging data found under any list entry. Read returns false on every path that doesn't
 * throw, and lookup or format failures are swallowed, so properties keep whatever was set before
 * the failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Draderel.Utils;

namespace Draderel.Marketplace.Rakuten
{
	public class RakutenResponse : IResponseReader
	{
		private int retryCount = 6;
		public Uri Url { get; private set; }
		public SuccessValue Success { get; private set; }
		public Paging Paging { get; private set; }
		public XmlResult Result { get; private set; }

		public bool Read(string url, string response, object shop)
		{
			var reader = XmlReader.Create(new StringReader(response));
			Result = XmlResult.Create(reader);
			if (Result == null)
			{
				throw new NullReferenceException("Result must not be null");
			}

			try
			{
				// Descends into the result node first; the success number is read as a long and
				// then cast to the enum.
				Result = Result["result"];
				Success = (SuccessValue)(long)Result["success"];
				switch (Success)
				{
					case SuccessValue.Success:
						// If several list entries carry paging data, the last one read wins.
						foreach (var resultKey in Result.Keys)
						{
							if (Result[resultKey].Type == ResultType.List && Result[resultKey].Contains("paging"))
							{
								var tmpResult = Result[resultKey]["paging"];
								Paging = new Paging
								{
									Total = (int)(long)tmpResult["total"],
									Page = (int)(long)tmpResult["page"],
									Pages = (int)(long)tmpResult["pages"],
									PerPage = (int)(long)tmpResult["per_page"],
								};
							}
						}
						break;
					default:
						break;
				}
				return false;
			}
			catch (InvalidOperationException)
			{
			}
			catch (IndexOutOfRangeException)
			{
			}
			catch (KeyNotFoundException)
			{
			}
			catch (FormatException)
			{
			}
			return false;
		}

		public bool Error(string url, Exception e)
		{
			return false;
		}
	}
	public class Paging
	{
		public int Total { get; internal set; }
		public int Page { get; internal set; }
		public int Pages { get; internal set; }
		public int PerPage { get; internal set; }
	}
}
