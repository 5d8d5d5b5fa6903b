/*
 * Holds one search hit as two public fields, Id and Pfad.
 */
namespace Draderel.Common
{
	public class SearchResultat
	{
		public string Id;
		public string Pfad;
	}
}
