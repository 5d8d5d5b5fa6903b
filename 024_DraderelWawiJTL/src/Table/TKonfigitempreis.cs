/*
 * Maps rows of tkonfigitempreis onto typed properties. Each row holds a price for a Konfigitem,
 * Kundengruppe and Shop. Properties are addressed through the Columns enum and bound to column
 * names in RegisterColumns.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TKonfigitempreis : WawiTable
	{
		public TKonfigitempreis()
			: base(typeof(Columns))
		{
		}

		public enum Columns
		{
			Konfigitem,
			Kundengruppe,
			Steuerklasse,
			Preis,
			Shop,
			Typ
		}

		public override string TableName => "tkonfigitempreis";

		/// <summary>
		/// Columns has no ID member, which matches this override. A row is described only by its
		/// Konfigitem, Kundengruppe, Steuerklasse, Shop and Typ values.
		/// </summary>
		public override bool HasId => false;

		public int Konfigitem
		{
			get => GetValue<int>((int)Columns.Konfigitem);
			set => this[(int)Columns.Konfigitem] = value;
		}

		public int Kundengruppe
		{
			get => GetValue<int>((int)Columns.Kundengruppe);
			set => this[(int)Columns.Kundengruppe] = value;
		}

		public int Steuerklasse
		{
			get => GetValue<int>((int)Columns.Steuerklasse);
			set => this[(int)Columns.Steuerklasse] = value;
		}

		/// <summary>
		/// The price is read as double, like Standardpreis in TKonfigitem.
		/// </summary>
		public double Preis
		{
			get => GetValue<double>((int)Columns.Preis);
			set => this[(int)Columns.Preis] = value;
		}

		public int Shop
		{
			get => GetValue<int>((int)Columns.Shop);
			set => this[(int)Columns.Shop] = value;
		}

		public byte Typ
		{
			get => GetValue<byte>((int)Columns.Typ);
			set => this[(int)Columns.Typ] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
			RegisterColumn((int)Columns.Kundengruppe, "kKundengruppe");
			RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
			RegisterColumn((int)Columns.Preis, "fPreis");
			RegisterColumn((int)Columns.Shop, "kShop");
			RegisterColumn((int)Columns.Typ, "nTyp");
		}

	}
}
