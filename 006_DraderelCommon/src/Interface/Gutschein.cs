/*
 * Holds a voucher's number, discount, code and remark, and renders them as one line of text.
 */
using System;
using System.Text;

namespace Draderel.Common.Interface
{
	[Serializable]
    public class Gutschein
    {
        public string GutscheinNummer { get; set; }
        public decimal Rabatt { get; set; }
        public string Code { get; set; }
        public string Bemerkung { get; set; }

        /// <summary>
        /// Builds "Gutschein &lt;Nummer&gt; (&lt;Code&gt;) &lt;Rabatt&gt; &lt;Bemerkung&gt;". A
        /// null string part appends nothing, so Nummer "G1", Code "X", Rabatt 5 and no Bemerkung
        /// give "Gutschein G1 (X) 5 " with a trailing space.
        /// </summary>
        public override string ToString()
        {
            StringBuilder toStringBuilder = new StringBuilder();
            toStringBuilder.Append("Gutschein");
            toStringBuilder.Append(" ");
            toStringBuilder.Append(this.GutscheinNummer);
            toStringBuilder.Append(" ");
            toStringBuilder.Append("(");
            toStringBuilder.Append(this.Code);
            toStringBuilder.Append(")");
            toStringBuilder.Append(" ");
            toStringBuilder.Append(this.Rabatt);
            toStringBuilder.Append(" ");
            toStringBuilder.Append(this.Bemerkung);

            return toStringBuilder.ToString();
        }
    }
}
