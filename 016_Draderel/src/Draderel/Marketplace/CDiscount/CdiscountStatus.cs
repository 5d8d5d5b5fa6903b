using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Enums;
using Draderel.Marketplace.CDiscountAPI;

namespace Draderel.Marketplace.Cdiscount
{
    /// <summary>
    /// What the connector keeps in an article's option: the id of the last package it was sent in.
    /// </summary>
    public class CdiscountOption
    {
        public string PackageId { get; set; }

        public override string ToString()
        {
            return $"PackageId: {PackageId}";
        }
    }

    /// <summary>
    /// The outcome of a product package check for one article.
    /// </summary>
    public class CdiscountProductStatus
    {
        public ArtikelFlag Flag { get; set; }

        public string Ean { get; set; }
    }

    /// <summary>
    /// The outcome of an offer package check for one article, taken from the offer's report log entry
    /// (none when the package names no entry for the article).
    /// </summary>
    public class CdiscountOfferStatus
    {
        public CdiscountOfferStatus(OfferReportLog offerReportLog)
        {
            if (offerReportLog == null)
            {
                return;
            }

            Status = offerReportLog.OfferIntegrationStatus;
            ErrorList = offerReportLog.PropertyList?
                .Select(property => new CdiscountError { ErrorMessage = $"{property.PropertyCode}: {property.PropertyError}" })
                .ToList();
        }

        public ArtikelFlag Flag { get; set; }

        public string Status { get; set; }

        public List<CdiscountError> ErrorList { get; set; }
    }

    public class CdiscountError
    {
        public string ErrorMessage { get; set; }
    }
}
