using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Beschreibt ein Artikel, dass gekauft werden kann!
	/// </summary>
	[Serializable]
	public class CrossSelling : Artikel
	{

	}
}
