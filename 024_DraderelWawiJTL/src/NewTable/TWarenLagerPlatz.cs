/*
 * Maps the tWarenLagerPlatz table to a typed row; each row carries a warehouse key in kWarenLager.
 * The properties read and write slots by index, in step with RegisterColumns and the private
 * Columns enum that queries use to name columns. A single static query turns a list of row keys
 * into the distinct warehouse keys those rows reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
  [Serializable]
  public sealed class TWarenLagerPlatz : WawiTable
  {
    public TWarenLagerPlatz()
      : base(typeof (TWarenLagerPlatz.Columns))
    {
    }

    public override string TableName
    {
      get
      {
        return "tWarenLagerPlatz";
      }
    }

    /// <summary>
    /// The kWarenLager key, read as an int; it is the value GetWarenLagerIdsByIds projects out.
    /// </summary>
    public int WarenLager
    {
      get
      {
        return this.GetValue<int>(1);
      }
      set
      {
        this[1] = value;
      }
    }

    public Decimal GewichtMax
    {
      get
      {
        return this.GetValue<Decimal>(2);
      }
      set
      {
        this[2] = value;
      }
    }

    public string Kommentar
    {
      get
      {
        return (string) this[3];
      }
      set
      {
        this[3] = value;
      }
    }

    public Decimal Laenge
    {
      get
      {
        return this.GetValue<Decimal>(4);
      }
      set
      {
        this[4] = value;
      }
    }

    public Decimal Breite
    {
      get
      {
        return this.GetValue<Decimal>(5);
      }
      set
      {
        this[5] = value;
      }
    }

    public Decimal Hoehe
    {
      get
      {
        return this.GetValue<Decimal>(6);
      }
      set
      {
        this[6] = value;
      }
    }

    public int Sort
    {
      get
      {
        return this.GetValue<int>(7);
      }
      set
      {
        this[7] = value;
      }
    }

    public string Name
    {
      get
      {
        return (string) this[8];
      }
      set
      {
        this[8] = value;
      }
    }

    public int WarenLagerPlatzTyp
    {
      get
      {
        return this.GetValue<int>(9);
      }
      set
      {
        this[9] = value;
      }
    }

    public int Status
    {
      get
      {
        return this.GetValue<int>(10);
      }
      set
      {
        this[10] = value;
      }
    }

    /// <summary>
    /// Nullable cast: a null column comes back as null rather than a default date.
    /// </summary>
    public DateTime? WmsInventurDatum
    {
      get
      {
        return (DateTime?) this[11];
      }
      set
      {
        this[11] = value;
      }
    }

    public int WmsInventur
    {
      get
      {
        return this.GetValue<int>(12);
      }
      set
      {
        this[12] = value;
      }
    }

    public int PreInvStatus
    {
      get
      {
        return this.GetValue<int>(13);
      }
      set
      {
        this[13] = value;
      }
    }

    public byte InvGezaehlt
    {
      get
      {
        return this.GetValue<byte>(14);
      }
      set
      {
        this[14] = value;
      }
    }

    public byte Gesperrt
    {
      get
      {
        return this.GetValue<byte>(15);
      }
      set
      {
        this[15] = value;
      }
    }

    public byte Prio
    {
      get
      {
        return this.GetValue<byte>(16);
      }
      set
      {
        this[16] = value;
      }
    }

    protected override void RegisterColumns()
    {
      this.RegisterColumn(0, "kWarenLagerPlatz");
      this.RegisterColumn(1, "kWarenLager");
      this.RegisterColumn(2, "fGewichtMax");
      this.RegisterColumn(3, "cKommentar");
      this.RegisterColumn(4, "fLaenge");
      this.RegisterColumn(5, "fBreite");
      this.RegisterColumn(6, "fHoehe");
      this.RegisterColumn(7, "nSort");
      this.RegisterColumn(8, "cName");
      this.RegisterColumn(9, "kWarenLagerPlatzTyp");
      this.RegisterColumn(10, "nStatus");
      this.RegisterColumn(11, "dWmsInventurDatum");
      this.RegisterColumn(12, "kWmsInventur");
      this.RegisterColumn(13, "nPreInvStatus");
      this.RegisterColumn(14, "nInvGezaehlt");
      this.RegisterColumn(15, "nGesperrt");
      this.RegisterColumn(16, "nPrio");
    }

    /// <summary>
    /// Matches the given keys against the table's ID column (kWarenLagerPlatz), loads kWarenLager
    /// for the matches and returns each warehouse key once. E.g. rows 10 and 11 in warehouse 3 plus
    /// row 12 in warehouse 5 give the two keys 3 and 5; keys with no matching row add nothing. A
    /// null list throws ArgumentNullException before any query is built.
    /// </summary>
    public static List<int> GetWarenLagerIdsByIds(DatabaseConnector wawi, List<long> warenLagerPlatzArtikelIds)
    {
      if (warenLagerPlatzArtikelIds == null)
        throw new ArgumentNullException(nameof (warenLagerPlatzArtikelIds));
      // Only the WarenLager column is selected, so the rows built here hold no other values; they
      // serve only the projection, and Distinct drops repeats when several rows share a warehouse.
      return TableObject.CachedExecute<TWarenLagerPlatz>(wawi, wawi.Select<TWarenLagerPlatz>().ExplicitColumns(new Enum[1]
      {
        Columns.WarenLager
      }).WhereIn(Columns.ID, warenLagerPlatzArtikelIds)).Select<TWarenLagerPlatz, int>(x => x.WarenLager).Distinct<int>().ToList<int>();
    }

    /// <summary>
    /// Member order fixes the slots, ID = 0 through Prio = 16, matching RegisterColumns.
    /// </summary>
    private enum Columns
    {
      ID,
      WarenLager,
      GewichtMax,
      Kommentar,
      Laenge,
      Breite,
      Hoehe,
      Sort,
      Name,
      WarenLagerPlatzTyp,
      Status,
      WmsInventurDatum,
      WmsInventur,
      PreInvStatus,
      InvGezaehlt,
      Gesperrt,
      Prio,
    }
  }
}
