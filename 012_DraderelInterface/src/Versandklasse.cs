/*
 * A WawiObject that adds only a Name string.
 */
namespace Draderel.Interface
{
	public class Versandklasse : WawiObject
	{
		public string Name { get; set; }
	}
}
