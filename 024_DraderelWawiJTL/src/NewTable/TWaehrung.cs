/*
 * Maps the tWaehrung table to a typed row whose properties read and write column slots by index.
 * Static lookups fetch one or all currency rows through TableObject's cached execution helpers.
 * Lookups by Waehrung turn the enum into an ISO string via WaehrungsUtil.ToIso and match it
 * against cEAMapping. RegisterColumns, the Columns enum and each property's index must agree slot
 * by slot.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
  [Serializable]
  public sealed class TWaehrung : WawiTable
  {
    public override string TableName
    {
      get
      {
        return "tWaehrung";
      }
    }

    public TWaehrung()
      : base(typeof (TWaehrung.Columns))
    {
    }

    public string Name
    {
      get
      {
        return (string) this[1];
      }
      set
      {
        this[1] = value;
      }
    }

    public string NameHTML
    {
      get
      {
        return (string) this[2];
      }
      set
      {
        this[2] = value;
      }
    }

    public Decimal Faktor
    {
      get
      {
        return this.GetValue<Decimal>(3);
      }
      set
      {
        this[3] = value;
      }
    }

    public string EAMapping
    {
      get
      {
        return (string) this[4];
      }
      set
      {
        this[4] = value;
      }
    }

    /// <summary>
    /// Reads slot 5 through DecodeIntBool, while the setter stores the bool as given; GetDefault
    /// filters this same column by the integer 1.
    /// </summary>
    public bool Standard
    {
      get
      {
        return this.DecodeIntBool(5);
      }
      set
      {
        this[5] = value;
      }
    }

    public byte VorBetrag
    {
      get
      {
        return this.GetValue<byte>(6);
      }
      set
      {
        this[6] = value;
      }
    }

    public string TrennzeichenCent
    {
      get
      {
        return (string) this[7];
      }
      set
      {
        this[7] = value;
      }
    }

    public string TrennzeichenTausend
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

    public DateTime? Aktualisiert
    {
      get
      {
        return (DateTime?) this[9];
      }
      set
      {
        this[9] = value;
      }
    }

    protected override void RegisterColumns()
    {
      this.RegisterColumn(0, "kWaehrung");
      this.RegisterColumn(1, "cName");
      this.RegisterColumn(2, "cNameHTML");
      this.RegisterColumn(3, "fFaktor");
      this.RegisterColumn(4, "cEAMapping");
      this.RegisterColumn(5, "nStandard");
      this.RegisterColumn(6, "nVorBetrag");
      this.RegisterColumn(7, "cTrennzeichenCent");
      this.RegisterColumn(8, "cTrennzeichenTausend");
      this.RegisterColumn(9, "dAktualisiert");
    }

    /// <summary>
    /// Filters on nStandard = 1; if several rows carry 1, the row returned is whichever
    /// CachedExecuteFirst yields first.
    /// </summary>
    public static TWaehrung GetDefault(DatabaseConnector wawi)
    {
      return TableObject.CachedExecuteFirst<TWaehrung>(wawi, wawi.Select<TWaehrung>().Where(Columns.Standard, 1, false));
    }

    /// <summary>
    /// Loads only fFaktor for the row whose cEAMapping equals the currency's ISO string, then
    /// narrows the decimal to double. When no row matches, the ?. chain yields null and the rate
    /// becomes Decimal.One, so an unmapped currency converts at 1.0 instead of failing.
    /// </summary>
    public static double GetKurs(DatabaseConnector wawi, Waehrung waehrung)
    {
      return (double) (TableObject.CachedExecuteFirst<TWaehrung>(wawi, wawi.Select<TWaehrung>().ExplicitColumns(new Enum[1]
      {
        Columns.Faktor
      }).Where(Columns.EAMapping, WaehrungsUtil.ToIso(waehrung), false))?.Faktor ?? Decimal.One);
    }

    public static List<TWaehrung> GetAll(DatabaseConnector wawi)
    {
      return TableObject.CachedExecute<TWaehrung>(wawi, wawi.Select<TWaehrung>());
    }

    public static TWaehrung GetFromWaehrung(DatabaseConnector wawi, Waehrung waehrung)
    {
      return TableObject.CachedExecuteFirst<TWaehrung>(wawi, wawi.Select<TWaehrung>().Where(Columns.EAMapping, WaehrungsUtil.ToIso(waehrung), false));
    }

    /// <summary>
    /// Member order is the column index, ID = 0 through Aktualisiert = 9, so inserting a member
    /// mid-list shifts every later mapping.
    /// </summary>
    public enum Columns
    {
      ID,
      Name,
      NameHTML,
      Faktor,
      EAMapping,
      Standard,
      VorBetrag,
      TrennzeichenCent,
      TrennzeichenTausend,
      Aktualisiert,
    }
  }
}
