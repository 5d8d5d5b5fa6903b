using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Eigentliche Eigenschaft
	/// </summary>
	[Serializable]
	public class Eigenschaftswert : WawiObject
	{
		public bool Aktiv { get; set; }

		public string Wert { get; set; }

		public decimal Aufpreis { get; set; }

		public string ArtNr { get; set; }

		public decimal Lagerbestand { get; set; }

		/// <summary>
		/// Every constructor initialises this list so it starts empty rather than null, but the
		/// setter accepts null.
		/// </summary>
		List<ArtikelBild> _ArtikelBilder;

		public List<ArtikelBild> ArtikelBilder
		{
			get
			{
				return _ArtikelBilder;
			}
			set
			{
				_ArtikelBilder = value;
			}
		}

		public string Ean { get; set; }

		public Sprache Sprache { get; set; }

		public Eigenschaftswert()
		{
			this._ArtikelBilder = new List<ArtikelBild>();
		}

		public Eigenschaftswert(long wawiId)
		{
			this._ArtikelBilder = new List<ArtikelBild>();
			this.WawiId = wawiId;
		}

		public Eigenschaftswert(string name)
		{
			this._ArtikelBilder = new List<ArtikelBild>();
			this.Wert = name;
		}

		/// <summary>
		/// Chained constructor already sets WawiId and the list; the list is created again here.
		/// </summary>
		public Eigenschaftswert(long wawiId, string name) : this(wawiId)
		{
			this._ArtikelBilder = new List<ArtikelBild>();
			this.Wert = name;
		}

		/// <summary>
		/// An Eigenschaftswert argument is passed to the typed CompareTo(Eigenschaftswert) below,
		/// which also orders by Wert; any other object is passed to the base comparison.
		/// </summary>
		public override int CompareTo(object obj)
		{
			var result = obj is Eigenschaftswert ? CompareTo((Eigenschaftswert)obj) : base.CompareTo(obj);
			return result;
		}

		/// <summary>
		/// Ordinal-insensitive? No: string.Compare without options is culture-sensitive and
		/// case-sensitive, unlike EigenschaftBase which ignores case.
		/// </summary>
		public int CompareTo(Eigenschaftswert other)
		{
			// Starts with WawiId
			var result = base.CompareTo(other);

			// after this compare value | will not get reached if the eigenschaft are diffrent!!!
			if (result == 0) result = string.Compare(this.Wert, other.Wert);
			return result;
		}

		public override string ToString()
		{
			// Without a Wert the WawiId is shown in brackets, e.g. "[42]".
			return this.Wert ?? ("[" + WawiId.ToString() + "]");
		}


	}





}
