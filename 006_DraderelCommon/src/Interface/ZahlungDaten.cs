/*
 * Serializable holder of bank account and payment card details. Every field is a plain string with
 * no checks or formatting, and the class has no behaviour of its own.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class ZahlungDaten
    {
        public string Bank { get; set; }
        public string KontoNummer { get; set; }
        public string Blz { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string Inhaber { get; set; }
        public string KartenTyp { get; set; }
        public string Kartennummer { get; set; }
        public string Gueltigkeit { get; set; }
        public string CVV { get; set; }
    }
}
