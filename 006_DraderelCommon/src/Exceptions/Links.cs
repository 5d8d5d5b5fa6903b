/*
 * Holds links shown alongside error messages. Link keeps a raw url and optional display text, and
 * derives a url that always carries a scheme and a label without one. Links offers a fixed set of
 * shared, read-only Link instances for help pages, check-digit tools and error-code articles.
 */
using System;
using Draderel.Utils;

namespace Draderel.Common.Exceptions
{
    public class Link
    {
        private readonly string _url;
        private readonly string _text;

        /// <summary>
        /// The text defaults to empty, which makes the Text property fall back to the url.
        /// </summary>
        public Link(string url, string text = "")
        {
            _url = url;
            _text = text;
        }

        public string Url => _url.StartsWith("http") ? _url : "http://" + _url;
        public string Text => (_text.HasContent() ? _text : _url).Replace("http://", "").Replace("https://", "");
    }

    public static class Links
    {
        /// <summary>
        /// Each entry is created once, at type initialization, from a url alone, so its Text is
        /// that url without its scheme.
        /// </summary>
        public static readonly Link IsbnTest = new ("http://www.pruefziffer.de/isbntest.php4");
        public static readonly Link EanTest = new ("http://www.pruefziffer.de/eantest.php4");
        public static readonly Link Gs1EanTest = new ("https://www.gs1-germany.de/gs1-consult/services-tools/pruefziffernrechner/");

        public static readonly Link FixPicture = new ("http://www.fixpicture.org/");
        public static readonly Link SpeedTest = new ("http://speedtest-1.unitymedia.de");
        public static readonly Link CdiscountCreationError = new ("https://seller.cdiscount.com/Reports/All/Offer");
        public static readonly Link TicketErstellen = new ("http://go.vendor.example/ticketerstellen");
        public static readonly Link KundenCenter = new ("https://kundencenter.vendor.example");
        public static readonly Link FallbackLagerbestand = new ("http://go.vendor.example/fallbackagerbestand");
        public static readonly Link Lieferzeit = new ("http://go.vendor.example/lieferzeit");
        public static readonly Link PortalKategirienMappen = new ("http://go.vendor.example/portalkatmappen");
        public static readonly Link StockPolicyNotAllowed = new ("http://go.vendor.example/error11047");
        public static readonly Link StringNotSupportsHtml = new ("http://go.vendor.example/error12004");
        public static readonly Link InvalidBasepriceUnit = new ("http://go.vendor.example/error13015");
        public static readonly Link VariantCountWasDifferentFromVariantValueCount = new ("http://go.vendor.example/error15019");
        public static readonly Link ApiKeyMissing = new ("http://go.vendor.example/error51001");
        public static readonly Link UsernameMissing = new ("http://go.vendor.example/error51007");
        public static readonly Link PasswordMissing = new ("http://go.vendor.example/error51011");
        public static readonly Link TokenMissing = new ("http://go.vendor.example/error51013");
        public static readonly Link LogViewer = new ("http://go.vendor.example/logviewer");
        public static readonly Link AttributAnlegen = new ("https://portal.vendor.example/support/solutions/articles/26000033687-wie-lege-ich-in-der-jtl-wawi-die-attribute-richtig-an-");
    }
}
