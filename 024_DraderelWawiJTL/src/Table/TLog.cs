using System;

namespace Draderel.Wawi.JTL.Table
{
  using Draderel.Utils;

  /// <summary>
  /// Tabelle tLog
  /// </summary>
  [Serializable]
  public sealed class TLog : WawiTable
  {
    #region Constructor

    /// <summary>
    /// One row per activity log entry. It has no key column, so entries are only inserted.
    /// </summary>
    public TLog()
      : base(typeof(Columns))
    {
    }

    #endregion

    public override string TableName
    {
      get
      {
        return "tLog";
      }
    }

    public override bool HasId
    {
      get
      {
        return false;
      }
    }
    #region Properties

    /// <summary>
    /// Column dDatum
    /// </summary>
    public DateTime? Datum
    {
      get
      {
        return (DateTime?)this[(int)Columns.Datum];
      }

      set
      {
        // Assigning null stores the current local time instead, so a null is never written to
        // dDatum.
        this[(int)Columns.Datum] = value ?? DateTime.Now;
      }
    }

    /// <summary>
    /// Column kBenutzer
    /// </summary>
    public int Benutzer
    {
      get
      {
        return this.GetValue<int>((int)Columns.Benutzer);
      }

      set
      {
        this[(int)Columns.Benutzer] = value;
      }
    }

    /// <summary>
    /// Column cLog
    /// </summary>
    public string Log
    {
      get
      {
        return (string)this[(int)Columns.Log];
      }

      set
      {
        this[(int)Columns.Log] = value;
      }
    }

    /// <summary>
    /// Column nTyp
    /// </summary>
    public int Typ
    {
      get
      {
        return this.GetValue<int>((int)Columns.Typ);
      }

      set
      {
        this[(int)Columns.Typ] = value;
      }
    }

    /// <summary>
    /// Column nVorgang
    /// </summary>
    public int Vorgang
    {
      get
      {
        return this.GetValue<int>((int)Columns.Vorgang);
      }

      set
      {
        this[(int)Columns.Vorgang] = value;
      }
    }
    #endregion

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      this.RegisterColumn((int)Columns.Datum, "dDatum");
      this.RegisterColumn((int)Columns.Benutzer, "kBenutzer");
      this.RegisterColumn((int)Columns.Log, "cLog");
      this.RegisterColumn((int)Columns.Typ, "nTyp");
      this.RegisterColumn((int)Columns.Vorgang, "nVorgang");
    }

    /// <summary>
    /// Neuen Log-Eintrag anlegen
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop Eintrag</param>
    /// <param name="message">Nachricht</param>
    /// <param name="type">Typ</param>
    /// <param name="action">Vorgang</param>
    public static void Write(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, string message, LogType type, LogAction action)
    {
      // Logging must never break the calling operation. Any failure, including in the user lookup,
      // is only written to the application log.
      try
      {
        TLog log = new TLog
        {
          Datum = DateTime.Now,
          Benutzer = Convert.ToInt32(TBenutzer.GetOrCreateUnicornBenutzer(wawi, uShop).Id),
          Log = TextUtils.Cut(message, 4000),
          Typ = Convert.ToInt32(type),
          Vorgang = Convert.ToInt32(action)
        };

        wawi.Insert(log);
      }
      catch (Exception ex)
      {
        Common.Logging.Log.Warning(ex);
      }
    }

    /// <summary>
    /// Loggt eine Artikeländerung in den Log
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="artikel">geänderter Artikel</param>
    /// <param name="annotation">Anmerkung</param>
    public static void ArticleChanged(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Artikel artikel, string annotation = null)
    {
      // Articles without a name are not logged at all. A missing article number is written as
      // "unknown".
      if (artikel != null && artikel.Name.HasContent())
      {
        string message = string.Format(
                 "Artikel geändert: (ArtNr: {0} - kArtikel: {1}){2}",
                 artikel.ArtikelNummer.WithFallback("unknown"),
                 artikel.WawiId,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Article, LogAction.Change);
      }
    }

    /// <summary>
    /// An Auftrag hinzugefügt
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="bestellung">Bestellungsobjext - shop</param>
    /// <param name="annotation">Anmerkung</param>
    public static void OrderAdded(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Bestellung bestellung, string annotation = null)
    {
      // Orders without a shop id are silently skipped.
      if (bestellung != null && bestellung.ShopId.HasContent())
      {
        string message = string.Format(
                 "Auftrag erstellt: Auftrag {0}{1}",
                 bestellung.ShopId,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Order, LogAction.Create);
      }
    }

    /// <summary>
    /// Auftrag hat sich verändert
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="bestellung">Bestellungsobjext - shop</param>
    /// <param name="annotation">Anmerkung</param>
    public static void OrderChanged(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Bestellung bestellung, string annotation = null)
    {
      if (bestellung != null && bestellung.ShopId.HasContent())
      {
        string message = string.Format(
                 "Auftrag geändert: Auftrag {0}{1}",
                 bestellung.ShopId,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Order, LogAction.Change);
      }
    }

    /// <summary>
    /// Transaktion rückgängig gemacht
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="bestellungIdentifier">Bestellungsobjext - Identifier</param>
    /// <param name="annotation">Anmerkung</param>
    public static void OrderRollup(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, string bestellungIdentifier, string annotation = null)
    {
      string message = string.Format(
               "Auftrag hatte Fehler, Rollup ausgeführt: Auftrag {0}{1}",
               bestellungIdentifier,
               TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

      Write(wawi, uShop, message, LogType.Order, LogAction.Delete);
    }

    /// <summary>
    /// Transaktion rückgängig gemacht
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="invoiceIdentifier">Rechnung - Identifier</param>
    /// <param name="annotation">Anmerkung</param>
    public static void InvoiceRollup(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, string invoiceIdentifier, string annotation = null)
    {
      string message = string.Format(
               "Rechnungserzeugung hatte Fehler, Rollup ausgeführt: Rechnung {0}{1}",
               invoiceIdentifier,
               TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

      Write(wawi, uShop, message, LogType.Invoice, LogAction.Delete);
    }

    /// <summary>
    /// Bezahlstatus des Shops, sowie der Datumswert für diesen Vorgang, wurde erfolgreich in den Bestellstatus synchronisiert.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="bestellung">Bestellungsobjext - shop</param>
    /// <param name="annotation">Anmerkung</param>
    public static void OrderSetPaid(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Bestellung bestellung, string annotation = null)
    {
      // Only orders with a total of at least 0.01 are logged. Zero-amount and negative orders
      // produce no payment entry.
      if (bestellung != null && bestellung.ShopId.HasContent() && bestellung.Gesamtkosten >= 0.01m)
      {
        string message = string.Format(
                 "Zahlung gesetzt: Bestellung {0} Betrag: {1}{2}",
                 bestellung.ShopId,
                 bestellung.Gesamtkosten,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Order, LogAction.Change);
      }
    }

    /// <summary>
    /// Eine PDF-Rechnung kam hoch.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="bestellung">Bestellungsobjext - shop</param>
    /// <param name="annotation">Anmerkung</param>
    public static void OrderInvoiceUploaded(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Bestellung bestellung, string annotation = null)
    {
      // Only ShopId is checked. An empty invoice number still produces an entry.
      if (bestellung != null && bestellung.ShopId.HasContent())
      {
        string message = string.Format(
                 "Rechnung hochgeladen: Bestellung {0} Rechnungsnummer: {1}{2}",
                 bestellung.ShopId,
                 bestellung.Rechnungsnummer,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Order, LogAction.Change);
      }
    }

    /// <summary>
    /// Eine PDF-Gutschrift kam hoch.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="bestellung">Bestellungsobjext - shop</param>
    /// <param name="annotation">Anmerkung</param>
    public static void OrderRefundUploaded(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Bestellung bestellung, string annotation = null)
    {
      // Only ShopId is checked. An empty credit note number still produces an entry.
      if (bestellung != null && bestellung.ShopId.HasContent())
      {
        string message = string.Format(
                 "Gutschrift hochgeladen: Bestellung {0} Gutschriftsnummer: {1}{2}",
                 bestellung.ShopId,
                 bestellung.Gutschriftssnummer,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Order, LogAction.Change);
      }
    }

    /// <summary>
    /// Ein Kunde wurde hinzugegfügt
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="kunde">Kunde reference mit wawi oder shopid</param>
    /// <param name="annotation">Anmerkung</param>
    public static void CustomerAdded(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Kunde kunde, string annotation = null)
    {
      // Customers without a customer number are not logged, even when they have a database or shop
      // id.
      if (kunde != null && kunde.Kundennummer.HasContent())
      {
        string message = string.Format(
                 "Kunde angelegt: Kunde {0}{1}",
                 kunde.Kundennummer,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Customer, LogAction.Create);
      }
    }

    /// <summary>
    /// Ein Kunde hat sich geändert
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="uShop">uShop instance</param>
    /// <param name="kunde">Kunde reference mit wawi oder shopid</param>
    /// <param name="annotation">Anmerkung</param>
    public static void CustomerChanged(Common.Database.DatabaseConnector wawi, Common.Database.Unicorn.UShop uShop, Common.Interface.Kunde kunde, string annotation = null)
    {
      if (kunde != null && kunde.Kundennummer.HasContent())
      {
        string message = string.Format(
                 "Kundendaten geändert: Kunde {0}{1}",
                 kunde.Kundennummer,
                 TextUtils.HasContent(annotation) ? " " + annotation : string.Empty);

        Write(wawi, uShop, message, LogType.Customer, LogAction.Change);
      }
    }

    #region Columns

    /// <summary>
    /// Column names
    /// </summary>
    public enum Columns
    {
      /// <summary>
      /// Datum (DateTime)
      /// </summary>
      Datum,//dDatum
      /// <summary>
      /// Benutzer (int)
      /// </summary>
      Benutzer,// kBenutzer
      /// <summary>
      /// Log-Eintrag als String
      /// </summary>
      Log,// cLog
      /// <summary>
      /// Typ des Logeintrages
      /// </summary>
      Typ,// nTyp
      /// <summary>
      /// Vorgang des Logeintrages
      /// </summary>
      Vorgang// nVorgang
    }
    #endregion

    /// <summary>
    /// Vorgang/ Vorgangsart
    /// </summary>
    public enum LogAction
    {
      /// <summary>
      /// Erstellt
      /// </summary>
      Create = 1,
      /// <summary>
      /// Veränderung / Edit
      /// </summary>
      Change = 2,
      /// <summary>
      /// Löschen
      /// </summary>
      Delete = 3
    }

    /// <summary>
    /// Vorgangstyp
    /// </summary>
    public enum LogType
    {
      /// <summary>
      /// Artikelvorgang
      /// </summary>
      Article = 1,
      /// <summary>
      /// Bestellungvorgang
      /// </summary>
      Order = 2,
      /// <summary>
      /// Rechnungvorgang
      /// </summary>
      Invoice = 3,
      /// <summary>
      /// Stornorechnungsvorgang
      /// </summary>
      InvoiceCorrection = 4,
      /// <summary>
      /// Kundenvorgang
      /// </summary>
      Customer = 5,
      /// <summary>
      /// Herstellervorgang
      /// </summary>
      Distributor = 6,
      /// <summary>
      /// Vorgang für den Bestellintervall
      /// </summary>
      OrderInterval = 7,
      /// <summary>
      /// Zahlungsvorgang
      /// </summary>
      Payment = 8,
      /// <summary>
      /// Kategorievorgang
      /// </summary>
      Category = 9,
      /// <summary>
      /// Sonstiger Vorgang
      /// </summary>
      Other = 10,
      /// <summary>
      /// Unterschriftsvorgang
      /// </summary>
      Signature = 11,
      /// <summary>
      /// Mail-Vorgang
      /// </summary>
      Mail = 12,
      /// <summary>
      /// Auftrag
      /// </summary>
      DistributorOrder = 13
    }
  }
}
