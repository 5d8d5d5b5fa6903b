/*
 * Maps one row of tliefartikel, which links an article to a supplier, onto typed properties. The
 * row holds purchase prices, the supplier's article number, delivery data, stock and drop-shipping
 * settings. As in the other tables, each Columns ordinal names a base-class slot, RegisterColumns
 * binds it to a column, and the properties read or write that slot. The types are mixed: decimal
 * for prices and AbnahmeIntervall, double for stock, float for average delivery time, byte for
 * switches and a nullable DateTime for LbGeaendert.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TLiefartikel : WawiTable
	{
		public TLiefartikel()
			: base(typeof(Columns))
		{
			;
		}

        public enum Columns
        {
            ID,
            ArtikelKArtikel,
            LieferantKLieferant,
            EkBrutto,
            EkNetto,
            LiefArtNr,
            Waehrung,
            LiefFrist,
            Lieferbar,
            Sonstiges,
            Standard,
            MindestAbnahme,
            AbnahmeIntervall,
            Lagerbestand,
            Lieferzeit,
            DropShipping,
            DropShippingStandard,
            Name,
            DurchschnittlicheLieferzeit,
            LagerBeachten,
            LbGeaendert
        }
        
		public override string TableName
		{
			get
			{
				return "tliefartikel";
			}
		}
        
        /// <summary>
        /// Both key properties are long and map to column names that carry the referenced table's
        /// prefix, tArtikel_kArtikel and tLieferant_kLieferant.
        /// </summary>
        public long ArtikelKArtikel
		{
			get { return GetValue<long>((int)Columns.ArtikelKArtikel); }
			set { this[(int)Columns.ArtikelKArtikel] = value; }
		}
        
        public long LieferantKLieferant
		{
			get { return GetValue<long>((int)Columns.LieferantKLieferant); }
			set { this[(int)Columns.LieferantKLieferant] = value; }
		}
        
        /// <summary>
        /// EkBrutto and EkNetto are separate columns, and nothing here derives one from the other.
        /// A caller that changes a price has to set both itself.
        /// </summary>
        public decimal EkBrutto
		{
			get { return GetValue<decimal>((int)Columns.EkBrutto); }
			set { this[(int)Columns.EkBrutto] = value; }
		}

		public decimal EkNetto
		{
			get { return GetValue<decimal>((int)Columns.EkNetto); }
			set { this[(int)Columns.EkNetto] = value; }
		}
        
        public string LiefArtNr
		{
			get { return (string)this[(int)Columns.LiefArtNr]; }
			set { this[(int)Columns.LiefArtNr] = value; }
		}
        
        public string Waehrung
		{
			get { return (string)this[(int)Columns.Waehrung]; }
			set { this[(int)Columns.Waehrung] = value; }
		}
        
        public string LiefFrist
		{
			get { return (string)this[(int)Columns.LiefFrist]; }
			set { this[(int)Columns.LiefFrist] = value; }
		}
        
		public int Lieferbar
		{
			get { return GetValue<int>((int)Columns.Lieferbar); }
			set { this[(int)Columns.Lieferbar] = value; }
		}
        
        public string Sonstiges
		{
			get { return (string)this[(int)Columns.Sonstiges]; }
			set { this[(int)Columns.Sonstiges] = value; }
		}
        
		/// <summary>
		/// Standard, DropShipping, DropShippingStandard and LagerBeachten are bytes read through
		/// GetValue&lt;byte&gt;, so they hold the raw stored value.
		/// </summary>
		public byte Standard
		{
			get { return GetValue<byte>((int)Columns.Standard); }
			set { this[(int)Columns.Standard] = value; }
		}
        
		public int MindestAbnahme
		{
			get { return GetValue<int>((int)Columns.MindestAbnahme); }
			set { this[(int)Columns.MindestAbnahme] = value; }
		}
        
		/// <summary>
		/// Read as decimal, so a fractional interval passes through unchanged. MindestAbnahme
		/// beside it is an int.
		/// </summary>
		public decimal AbnahmeIntervall
		{
			get { return GetValue<decimal>((int)Columns.AbnahmeIntervall); }
			set { this[(int)Columns.AbnahmeIntervall] = value; }
		}
        
		public double Lagerbestand
		{
			get { return GetValue<double>((int)Columns.Lagerbestand); }
			set { this[(int)Columns.Lagerbestand] = value; }
		}
        
		public int Lieferzeit
		{
			get { return GetValue<int>((int)Columns.Lieferzeit); }
			set { this[(int)Columns.Lieferzeit] = value; }
		}
        
		public byte DropShipping
		{
			get { return GetValue<byte>((int)Columns.DropShipping); }
			set { this[(int)Columns.DropShipping] = value; }
		}
        
		public byte DropShippingStandard
		{
			get { return GetValue<byte>((int)Columns.DropShippingStandard); }
			set { this[(int)Columns.DropShippingStandard] = value; }
		}
        
        public string Name
		{
			get { return (string)this[(int)Columns.Name]; }
			set { this[(int)Columns.Name] = value; }
		}
        
		public float DurchschnittlicheLieferzeit
		{
			get { return GetValue<float>((int)Columns.DurchschnittlicheLieferzeit); }
			set { this[(int)Columns.DurchschnittlicheLieferzeit] = value; }
		}
        
		public byte LagerBeachten
		{
			get { return GetValue<byte>((int)Columns.LagerBeachten); }
			set { this[(int)Columns.LagerBeachten] = value; }
		}
        
		/// <summary>
		/// Cast to DateTime? instead of read through GetValue, so a null slot gives null.
		/// </summary>
		public DateTime? LbGeaendert
		{
			get { return (DateTime?)this[(int)Columns.LbGeaendert]; }
			set { this[(int)Columns.LbGeaendert] = value; }
		}

		/// <summary>
		/// Binds each ordinal to its column: ID to kLiefArtikel, then f-prefixed columns for the
		/// decimal, double and float slots, n-prefixed columns for int and byte, and c-prefixed
		/// columns for text. The date slot maps to dLBGeaendert.
		/// </summary>
		protected override void RegisterColumns()
		{
            RegisterColumn((int)Columns.ID, "kLiefArtikel");
			RegisterColumn((int)Columns.ArtikelKArtikel, "tArtikel_kArtikel");
			RegisterColumn((int)Columns.LieferantKLieferant, "tLieferant_kLieferant");
			RegisterColumn((int)Columns.EkBrutto, "fEKBrutto");
			RegisterColumn((int)Columns.EkNetto, "fEKNetto");
			RegisterColumn((int)Columns.LiefArtNr, "cLiefArtNr");
			RegisterColumn((int)Columns.Waehrung, "cWaehrung");
			RegisterColumn((int)Columns.LiefFrist, "cLiefFrist");
			RegisterColumn((int)Columns.Lieferbar, "nLieferbar");
			RegisterColumn((int)Columns.Sonstiges, "cSonstiges");
			RegisterColumn((int)Columns.Standard, "nStandard");
			RegisterColumn((int)Columns.MindestAbnahme, "nMindestAbnahme");
			RegisterColumn((int)Columns.AbnahmeIntervall, "nAbnahmeIntervall");
			RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
			RegisterColumn((int)Columns.Lieferzeit, "nLieferzeit");
			RegisterColumn((int)Columns.DropShipping, "nDropShipping");
			RegisterColumn((int)Columns.DropShippingStandard, "nDropShippingStandard");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.DurchschnittlicheLieferzeit, "fDurchschnittlicheLieferzeit");
			RegisterColumn((int)Columns.LagerBeachten, "nLagerBeachten");
			RegisterColumn((int)Columns.LbGeaendert, "dLBGeaendert");
		}
	}
}
