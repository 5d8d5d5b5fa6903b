/*
 * Stores one exchange rate per currency in table tKurs, keyed by the currency's text form. SetKurs
 * updates the row for a currency or creates it, stamping the check time, while GetUKurs and
 * GetKurs read it and fall back to a rate of -1 when no row exists.
 */
using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn {
  /// <summary>
  ///   UKurs
  /// </summary>
  [Serializable]
  public sealed class UKurs : UnicornTable {
    /// <summary>
    ///   Ausprägungen der Spalten für die Datenbank
    /// </summary>
    private enum Columns {
      ID,
      Waehrung,
      Kurs,
      LastCheck
    }

    public UKurs() : base(typeof(Columns)) {
    }


    /// <summary>
    ///   Die Datenbank Tabelle in MySQL
    /// </summary>
    public override string TableName => "tKurs";

    #region Properties

    /// <summary>
    ///   Name der Waehrung
    /// </summary>
    private string Waehrung {
      set => this[(int)Columns.Waehrung] = value;
    }

    /// <summary>
    ///   Kurs der Waehrung
    /// </summary>
    public decimal Kurs {
      get => GetValue<decimal>((int)Columns.Kurs);
      private set => this[(int)Columns.Kurs] = value;
    }


    /// <summary>
    ///   Letzte Überprüfung des Kurses
    /// </summary>
    public DateTime? LastCheck {
      get => (DateTime?)this[(int)Columns.LastCheck];
      set => this[(int)Columns.LastCheck] = value;
    }

    #endregion

    /// <summary>
    ///   Home Brew Inline Mapper Methode für Autokorrektur bei der Datenbank
    /// </summary>
    protected override void RegisterColumns() {
      RegisterColumn((int)Columns.ID, "kId");
      RegisterColumn((int)Columns.Waehrung, "cWaehrung");
      RegisterColumn((int)Columns.Kurs, "fKurs");
      RegisterColumn((int)Columns.LastCheck, "dLastCheck");
    }


    private static readonly object Locker = new();

    public static void SetKurs(DatabaseConnector unicorn, Waehrung waehrung, decimal kurs) {
      // The lookup and the save run under one lock, so two calls in this process cannot both miss
      // the row and each insert one for the same currency.
      lock (Locker) {
        var uKurs = unicorn.Select<UKurs>()
                           .Where(Columns.Waehrung, waehrung.ToString())
                           .ExecuteFirst()
                 ?? new UKurs {
                      Waehrung = waehrung.ToString()
                    };
        // An existing row keeps its id and only has rate and check time replaced.
        uKurs.Kurs = kurs;
        uKurs.LastCheck = DateTime.Now;
        unicorn.Save(uKurs);
      }
    }

    public static UKurs GetUKurs(DatabaseConnector unicorn, Waehrung waehrung) {
      var uKurs = unicorn.Select<UKurs>()
                         .Where(Columns.Waehrung, waehrung.ToString())
                         .ExecuteFirst();
      if (uKurs == null) {
        // The placeholder has no currency set and is not saved; callers see -1 as the rate.
        uKurs = new UKurs();
        uKurs.Kurs = -1;
      }

      return uKurs;
    }

    public static decimal GetKurs(DatabaseConnector unicorn, Waehrung waehrung) {
      return GetUKurs(unicorn, waehrung).Kurs;
    }
  }
}
