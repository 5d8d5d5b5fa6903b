/*
 * Groups a delivery note's number, timestamps, articles and shipment infos, and finds the first
 * shipment info with a tracking URL or tracking number. Both lists are created in the constructor
 * and have no setters, so callers fill them in place.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{


    public class LieferscheinVersandInfo : MappingObject
    {
        public string Hinweis;
        public List<Artikel> Artikel { get; }
        public List<VersandInfo> VersandInfos { get; }
        public string LieferscheinNr;
        public DateTime? MailVersand;
        public DateTime? Erstellt;
        public DateTime? Gedruckt;
        public bool IstFulfillment;
        public int LieferantenBestellung;
        public LieferscheinVersandInfo()
        {
            Artikel = new List<Artikel>();
            VersandInfos = new List<VersandInfo>();
        }

        /// <summary>
        /// Scans the VersandInfos of the passed object, not of this instance, and returns the first
        /// whose TrackingUrlWithFallback passes the content check, or null.
        /// </summary>
        [Obsolete("use GetFirstVersandInfoWithTrachingUrl instead")]
        public VersandInfo GetSomeVersandInfo(LieferscheinVersandInfo lieferscheinVersandInfo)
        {
            foreach (var versandInfo in lieferscheinVersandInfo.VersandInfos)
			{
				if (Draderel.Utils.TextUtils.HasContent(versandInfo.TrackingUrlWithFallback, false))
                {
                    return versandInfo;
				}
			}

            return null;
        }

    }

    public static class LieferscheinVersandInfoExtension
    {
		/// <summary>
		/// List.Find returns the first match in list order, or null when nothing matches or the
		/// list is empty.
		/// </summary>
		public static VersandInfo GetFirstVersandInfoWithTrackingUrl(this LieferscheinVersandInfo lvi)
		{
            return lvi.VersandInfos.Find(vi => vi.TrackingUrlWithFallback.HasContent());
		}
		public static VersandInfo GetFirstVersandInfoWithTrackingNumber(this LieferscheinVersandInfo lvi)
		{
            return lvi.VersandInfos.Find(vi => vi.TrackingNummer.HasContent());
		}
	}
}
