/*
 * Goods value and ISO currency that CreateLabel declares on a package.
 */
namespace Draderel.Logistican.shipcloud
{
	public class DeclaredValue
	{
		public decimal amount { get; set; }
        public string currency { get; set; }
    }
}
