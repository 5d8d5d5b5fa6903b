/*
 * Parcel dimensions and weight, where weight is the label weight divided by 1000.
 */
using Draderel.Common.Interface;

namespace Draderel.Logistican.shipcloud
{
	public class Package
	{
		public int width { get; set; }
        public int height { get; set; }
        public int length { get; set; }
        public double weight { get; set; }
        public DeclaredValue declared_value { get; set; }
    }
}
