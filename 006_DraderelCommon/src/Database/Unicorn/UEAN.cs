/*
 * Maps rows of table tEAN onto typed properties. Each property reads or writes the base indexer
 * slot whose number matches a Columns value, and RegisterColumns binds the same slot numbers to
 * SQL column names, so the enum, the indexer numbers and the registrations must stay in step. Sync
 * goes through the base class's string-to-bool helpers instead of a plain cast.
 */
using System;

namespace Draderel.Common.Database.Unicorn
{
[Serializable()]
public sealed class UEAN : UnicornTable
{
	public enum Columns
	{
		ID = 0,
		EAN = 1,
		Sync = 2,
		MPN = 3,
		Hersteller = 4,
		Produktbezeichnung = 5,
		Kurzbeschreibung = 6,
		Langbeschreibung = 7,
		Attribute = 8
	}

	public UEAN() : base(typeof(Columns))
	{
	}

	public override string TableName => "tEAN";

	public string EAN
	{
		get
		{
			return (string)base[1];
		}
		set
		{
			base[1] = value;
		}
	}

	public bool Sync
	{
		get
		{
			return DecodeStringBool(2);
		}
		set
		{
			EncodeStringBool(2, value);
		}
	}

	public string MPN
	{
		get
		{
			return (string)base[3];
		}
		set
		{
			base[3] = value;
		}
	}

	public string Hersteller
	{
		get
		{
			return (string)base[4];
		}
		set
		{
			base[4] = value;
		}
	}

	public string Produktbezeichnung
	{
		get
		{
			return (string)base[5];
		}
		set
		{
			base[5] = value;
		}
	}

	public string Kurzbeschreibung
	{
		get
		{
			return (string)base[6];
		}
		set
		{
			base[6] = value;
		}
	}

	public string Langbeschreibung
	{
		get
		{
			return (string)base[7];
		}
		set
		{
			base[7] = value;
		}
	}

	public string Attribute
	{
		get
		{
			return (string)base[8];
		}
		set
		{
			base[8] = value;
		}
	}

	/// <summary>
	/// Slot 0 (kId) is registered here, but no property in this class exposes it.
	/// </summary>
	protected override void RegisterColumns()
	{
		RegisterColumn(0, "kId");
		RegisterColumn(1, "kEAN");
		RegisterColumn(2, "bSync");
		RegisterColumn(3, "cMPN");
		RegisterColumn(4, "cHersteller");
		RegisterColumn(5, "cProduktbezeichnung");
		RegisterColumn(6, "cKurzbeschreibung");
		RegisterColumn(7, "cLangbeschreibung");
		RegisterColumn(8, "cAttribute");
	}
}
}
