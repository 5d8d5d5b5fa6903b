/*
 * Holds three plain public string fields for one portal upload batch record, with no behavior.
 */
using System;

namespace Draderel.Common.Upload
{
	public class PortalUploadBatchEntity
	{
		public String ean;
		public String marketplace;
		public String portalkategorie;
	}
}
