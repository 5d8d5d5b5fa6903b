/*
 * Carries one log record for an upload batch as plain public fields, with no behavior.
 */
using System;

namespace Draderel.Common.Upload
{
	public class LogUploadBatchEntity
	{
		public Int32 Marketplace;
		public Int32 ShopId;
		public Int32 LogType;
		public String Occurred;
		public String ShopName;
		public String Message;
	}
}
