/*
 * Maps one row of the tkonfigitem table onto typed properties. The Columns enum gives each field
 * an integer slot, and RegisterColumns binds every slot to its database column name. Each property
 * reads and writes its slot through the WawiTable base's GetValue<T> and indexer. Name and Preis
 * are the two exceptions: they go through the base's DecodeIntBool and EncodeIntBool helpers so
 * callers see them as bool.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Draderel.Common.Database;
using Draderel.Common.Settings;
using Draderel.Wawi;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TKonfigitem : WawiTable
	{
		public TKonfigitem()
			: base(typeof(Columns))
		{
		}

		/// <summary>
		/// Member order gives each column its integer slot, from ID at 0 to IgnoreMultiplier at 15.
		/// The constructor hands this enum type to the base, and every member has a matching
		/// RegisterColumn call below.
		/// </summary>
		public enum Columns
		{
			ID,
			Konfiggruppe,
			Artikel,
			PosTyp,
			Selektiert,
			Empfohlen,
			Name,
			Preis,
			Sort,
			Rabatt,
			Zuschlag,
			Min,
			Max,
			Initial,
			Standardpreis,
			IgnoreMultiplier
		}

		public override string TableName => "tkonfigitem";

		public int Konfiggruppe
		{
			get => GetValue<int>((int)Columns.Konfiggruppe);
			set => this[(int)Columns.Konfiggruppe] = value;
		}

		public int Artikel
		{
			get => GetValue<int>((int)Columns.Artikel);
			set => this[(int)Columns.Artikel] = value;
		}

		public int PosTyp
		{
			get => GetValue<int>((int)Columns.PosTyp);
			set => this[(int)Columns.PosTyp] = value;
		}

		public byte Selektiert
		{
			get => GetValue<byte>((int)Columns.Selektiert);
			set => this[(int)Columns.Selektiert] = value;
		}

		public byte Empfohlen
		{
			get => GetValue<byte>((int)Columns.Empfohlen);
			set => this[(int)Columns.Empfohlen] = value;
		}

		/// <summary>
		/// The other flag-like columns such as Selektiert and Empfohlen stay byte. This one, like
		/// Preis below, is converted by DecodeIntBool and EncodeIntBool instead of being read from
		/// the slot directly.
		/// </summary>
		public bool Name
		{
			get => DecodeIntBool((int)Columns.Name);
			set => EncodeIntBool((int)Columns.Name, value);
		}

		public bool Preis
		{
			get => DecodeIntBool((int)Columns.Preis);
			set => EncodeIntBool((int)Columns.Preis, value);
		}

		public int Sort
		{
			get => GetValue<int>((int)Columns.Sort);
			set => this[(int)Columns.Sort] = value;
		}

		public byte Rabatt
		{
			get => GetValue<byte>((int)Columns.Rabatt);
			set => this[(int)Columns.Rabatt] = value;
		}

		public byte Zuschlag
		{
			get => GetValue<byte>((int)Columns.Zuschlag);
			set => this[(int)Columns.Zuschlag] = value;
		}

		/// <summary>
		/// Min, Max and Initial are read as float, while Standardpreis is read as double. The
		/// GetValue type argument and the property type have to change together.
		/// </summary>
		public float Min
		{
			get => GetValue<float>((int)Columns.Min);
			set => this[(int)Columns.Min] = value;
		}

		public float Max
		{
			get => GetValue<float>((int)Columns.Max);
			set => this[(int)Columns.Max] = value;
		}

		public float Initial
		{
			get => GetValue<float>((int)Columns.Initial);
			set => this[(int)Columns.Initial] = value;
		}

		public double Standardpreis
		{
			get => GetValue<double>((int)Columns.Standardpreis);
			set => this[(int)Columns.Standardpreis] = value;
		}

		public byte IgnoreMultiplier
		{
			get => GetValue<byte>((int)Columns.IgnoreMultiplier);
			set => this[(int)Columns.IgnoreMultiplier] = value;
		}

		/// <summary>
		/// Binds each Columns slot to its database column. ID maps to kKonfigitem, the same key
		/// column that tkonfigitempreis and tkonfigitemsprache register for their Konfigitem slot.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kKonfigitem");
			RegisterColumn((int)Columns.Konfiggruppe, "kKonfiggruppe");
			RegisterColumn((int)Columns.Artikel, "kArtikel");
			RegisterColumn((int)Columns.PosTyp, "nPosTyp");
			RegisterColumn((int)Columns.Selektiert, "bSelektiert");
			RegisterColumn((int)Columns.Empfohlen, "bEmpfohlen");
			RegisterColumn((int)Columns.Name, "bName");
			RegisterColumn((int)Columns.Preis, "bPreis");
			RegisterColumn((int)Columns.Sort, "nSort");
			RegisterColumn((int)Columns.Rabatt, "bRabatt");
			RegisterColumn((int)Columns.Zuschlag, "bZuschlag");
			RegisterColumn((int)Columns.Min, "fMin");
			RegisterColumn((int)Columns.Max, "fMax");
			RegisterColumn((int)Columns.Initial, "fInitial");
			RegisterColumn((int)Columns.Standardpreis, "fStandardpreis");
			RegisterColumn((int)Columns.IgnoreMultiplier, "bIgnoreMultiplier");
		}
	}
}
