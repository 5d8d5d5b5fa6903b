/*
 * Shipping charge line on an invoice with name, quantity, tax, and per-unit net price and
 * discount; ToString returns only the name.
 */
namespace Draderel.Common.Interface
{
    public class VersandPosition
    {
        #region Properties

        public string Name { get; set; }
        public decimal Menge { get; set; }
		public Steuer Steuer { get; set; } = null;
		/// <summary>
		/// New positions are typed Versand unless the caller sets another BestellposType.
		/// </summary>
		public BestellposType PositionsTyp { get; set; } = BestellposType.Versand;

		#region Summen

		public decimal PreisPerUnitNetto { get; set; }
		public decimal RabattPerUnitNetto { get; set; }

		#endregion

		#endregion

		#region ToString
		public override string ToString()
        {
            return this.Name;
        }
		#endregion
	}
}
