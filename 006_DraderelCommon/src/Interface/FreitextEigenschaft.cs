using System;

namespace Draderel.Common.Interface
{
		/// <summary>
		/// Eigenschaften Basis. Name, ...
		/// </summary>
		[Serializable]
		public class FreitextEigenschaft : EigenschaftBase
	{
		public string Wert { get; set; }

		/// <summary>
		/// Marks the free-text property as required.
		/// </summary>
		public bool Pflicht { get; set; }
	}
}
