/*
 * Holds a named property with a language, ordered first by the WawiId comparison inherited from
 * WawiObject and, on a tie, by Name ignoring case.
 */
using Newtonsoft.Json;
using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Eigenschafts Basis. Name, ... um welche es sich handelt!
	/// </summary>
	[Serializable]
	public class EigenschaftBase : WawiObject, IComparable<EigenschaftBase>
	{
		public string Name { get; set; }

		public Sprache Sprache { get; set; }

		public EigenschaftBase() : base()
		{}

		/// <summary>
		/// Copies only WawiId from the source; Name becomes "unknown" and Sprache comes from the
		/// argument.
		/// </summary>
		public EigenschaftBase(EigenschaftBase eigenschaftBase, Sprache sprache)
		{
			this.Sprache = sprache;
			this.WawiId = eigenschaftBase.WawiId;
			this.Name = "unknown";
		}

		public override int CompareTo(object obj)
		{
			var result = this.CompareTo(obj as EigenschaftBase);
			if (result == 0) result = base.CompareTo(obj);
			return result;
		}

		public int CompareTo(EigenschaftBase other)
		{
			// Starts with WawiId
			var result = base.CompareTo(other);
			// Afterwards compare Name
			if (result == 0) return string.Compare(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
			return result;
		}
	}
}
