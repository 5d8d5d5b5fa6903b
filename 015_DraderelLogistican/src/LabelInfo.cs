using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Logistican
{
    /// <summary>
    /// Everything about one shipping label: read from the delivery note before the wizard, filled
    /// in by the wizard's pages (amounts, weight) and by the carrier's answer (ids, label address).
    /// </summary>
    public class LabelInfo
    {
        public long WawiId { get; set; }

        public string LieferscheinNr { get; set; }

        public string ReferenzNummer { get; set; }

        public ILogistiker Logistiker { get; set; }

        public string Versandart { get; set; }

        public Anschrift Lieferanschrift { get; set; }

        public string HinweisLieferschein { get; set; }

        public string HinweisPaket { get; set; }

        public bool IsNachnahme { get; set; }

        public double NachnahmeWert { get; set; }

        public Waehrung NachnahmeWaehrung { get; set; }

        public bool Express { get; set; }

        public bool IsExpress { get; set; }

        public bool IsVormittagsZustellung { get; set; }

        public List<LabelArticle> Articles { get; set; } = new List<LabelArticle>();

        public List<Parcel> Parcels { get; set; } = new List<Parcel>();

        /// <summary>
        /// Kilograms added to every parcel on top of its articles.
        /// </summary>
        public double Zusatzgewicht { get; set; }

        /// <summary>
        /// Grams: first the expected weight, then what the user weighed.
        /// </summary>
        public int Weight { get; set; }

        public decimal Warenwert { get; set; }

        public Waehrung Währung { get; set; }

        /// <summary>
        /// Set by the last page when the user asks for the label; false when the wizard was closed.
        /// </summary>
        public bool WizardCompleted { get; set; }

        public string ShopId { get; set; }

        public string TrackingId { get; set; }

        public string LabelUrl { get; set; }
    }

    /// <summary>
    /// An article of the delivery note and how many of it go into this parcel.
    /// </summary>
    public class LabelArticle
    {
        public Artikel Artikel { get; set; }

        public int MaxPossibleAmount { get; set; }

        public int AmountInParcel { get; set; }
    }

    /// <summary>
    /// A parcel size of the shop's settings; dimensions in centimetres, Weight in grams.
    /// </summary>
    public class Parcel
    {
        public string Name { get; set; }

        public int Length { get; set; }

        public int With { get; set; }

        public int Height { get; set; }

        public int Weight { get; set; }

        public bool Chosen { get; set; }
    }
}
