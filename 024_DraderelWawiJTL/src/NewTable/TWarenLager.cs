/*
 * Maps the tWarenLager table to a typed row and turns a row into a WarenLager exchange object.
 * Convert(UShop) copies address and contact fields from the row; where WithFallback passes over a
 * row value, it uses the company record from TFirma.GetFromJtlAccess, and after that a literal
 * default. The company record is loaded through the shop's Wawi and Unicorn connections and kept
 * in one Lazy. ConvertKosi applies the same layering with a caller-supplied WarenLager as the
 * second source and needs no database. The Columns enum ordinals, the RegisterColumns indexes and
 * the property indexers must stay aligned.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Common;

namespace Draderel.Wawi.JTL.NewTable
{
  [Serializable]
  public sealed class TWarenLager : WawiTable, ITransformable<WarenLager>
  {
    /// <summary>
    /// The Columns type handed to the base is the same private enum used in GetById's filter, so
    /// both describe one slot layout.
    /// </summary>
    public TWarenLager()
      : base(typeof (TWarenLager.Columns))
    {
    }

    public override string TableName
    {
      get
      {
        return "tWarenLager";
      }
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

    public string Kuerzel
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

    public string LagerTyp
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

    public string Beschreibung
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

    public string Strasse
    {
      get
      {
        return (string) this[5];
      }
      set
      {
        this[5] = value;
      }
    }

    public string PLZ
    {
      get
      {
        return (string) this[6];
      }
      set
      {
        this[6] = value;
      }
    }

    public string Ort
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

    /// <summary>
    /// Free-text country name; both conversions resolve it through Land.GetLand, but only
    /// ConvertKosi treats a null lookup result as a miss.
    /// </summary>
    public string Land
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

    public string AnsprechpartnerAnrede
    {
      get
      {
        return (string) this[9];
      }
      set
      {
        this[9] = value;
      }
    }

    public string AnsprechpartnerVorname
    {
      get
      {
        return (string) this[10];
      }
      set
      {
        this[10] = value;
      }
    }

    public string AnsprechpartnerName
    {
      get
      {
        return (string) this[11];
      }
      set
      {
        this[11] = value;
      }
    }

    public string AnsprechpartnerTel
    {
      get
      {
        return (string) this[12];
      }
      set
      {
        this[12] = value;
      }
    }

    public string AnsprechpartnerFax
    {
      get
      {
        return (string) this[13];
      }
      set
      {
        this[13] = value;
      }
    }

    public string AnsprechpartnerEMail
    {
      get
      {
        return (string) this[14];
      }
      set
      {
        this[14] = value;
      }
    }

    public string AnsprechpartnerAbteilung
    {
      get
      {
        return (string) this[15];
      }
      set
      {
        this[15] = value;
      }
    }

    public string Bundesland
    {
      get
      {
        return (string) this[16];
      }
      set
      {
        this[16] = value;
      }
    }

    /// <summary>
    /// Key columns (kFirma, kUser, and later kQuellLager, kZielLager) go through
    /// GetValue&lt;int&gt;, while string columns are plain casts, so a null text column reaches
    /// callers as null.
    /// </summary>
    public int Firma
    {
      get
      {
        return this.GetValue<int>(17);
      }
      set
      {
        this[17] = value;
      }
    }

    public int User
    {
      get
      {
        return this.GetValue<int>(18);
      }
      set
      {
        this[18] = value;
      }
    }

    /// <summary>
    /// Columns such as nFulfillment, nLagerplatzVerwaltung, nPackStationAktiv and nAktiv are
    /// exposed as raw byte values, not bools; callers compare numbers themselves.
    /// </summary>
    public byte Fulfillment
    {
      get
      {
        return this.GetValue<byte>(19);
      }
      set
      {
        this[19] = value;
      }
    }

    public byte LagerplatzVerwaltung
    {
      get
      {
        return this.GetValue<byte>(20);
      }
      set
      {
        this[20] = value;
      }
    }

    public int AuslieferungsPrio
    {
      get
      {
        return this.GetValue<int>(21);
      }
      set
      {
        this[21] = value;
      }
    }

    public byte PackStationAktiv
    {
      get
      {
        return this.GetValue<byte>(22);
      }
      set
      {
        this[22] = value;
      }
    }

    /// <summary>
    /// Slots 23 to 42 repeat one four-column group (name, separator, length, type) for dimensions 1
    /// to 5, each group starting at 23 + 4·(n − 1); e.g. Dimension3Name sits at 23 + 8 = 31 and
    /// Dimension5Typ at 39 + 3 = 42.
    /// </summary>
    public string Dimension1Name
    {
      get
      {
        return (string) this[23];
      }
      set
      {
        this[23] = value;
      }
    }

    public string Dimension1Trennzeichen
    {
      get
      {
        return (string) this[24];
      }
      set
      {
        this[24] = value;
      }
    }

    public byte Dimension1Laenge
    {
      get
      {
        return this.GetValue<byte>(25);
      }
      set
      {
        this[25] = value;
      }
    }

    public byte Dimension1Typ
    {
      get
      {
        return this.GetValue<byte>(26);
      }
      set
      {
        this[26] = value;
      }
    }

    public string Dimension2Name
    {
      get
      {
        return (string) this[27];
      }
      set
      {
        this[27] = value;
      }
    }

    public string Dimension2Trennzeichen
    {
      get
      {
        return (string) this[28];
      }
      set
      {
        this[28] = value;
      }
    }

    public byte Dimension2Laenge
    {
      get
      {
        return this.GetValue<byte>(29);
      }
      set
      {
        this[29] = value;
      }
    }

    public byte Dimension2Typ
    {
      get
      {
        return this.GetValue<byte>(30);
      }
      set
      {
        this[30] = value;
      }
    }

    public string Dimension3Name
    {
      get
      {
        return (string) this[31];
      }
      set
      {
        this[31] = value;
      }
    }

    public string Dimension3Trennzeichen
    {
      get
      {
        return (string) this[32];
      }
      set
      {
        this[32] = value;
      }
    }

    public byte Dimension3Laenge
    {
      get
      {
        return this.GetValue<byte>(33);
      }
      set
      {
        this[33] = value;
      }
    }

    public byte Dimension3Typ
    {
      get
      {
        return this.GetValue<byte>(34);
      }
      set
      {
        this[34] = value;
      }
    }

    public string Dimension4Name
    {
      get
      {
        return (string) this[35];
      }
      set
      {
        this[35] = value;
      }
    }

    public string Dimension4Trennzeichen
    {
      get
      {
        return (string) this[36];
      }
      set
      {
        this[36] = value;
      }
    }

    public byte Dimension4Laenge
    {
      get
      {
        return this.GetValue<byte>(37);
      }
      set
      {
        this[37] = value;
      }
    }

    public byte Dimension4Typ
    {
      get
      {
        return this.GetValue<byte>(38);
      }
      set
      {
        this[38] = value;
      }
    }

    public string Dimension5Name
    {
      get
      {
        return (string) this[39];
      }
      set
      {
        this[39] = value;
      }
    }

    public string Dimension5Trennzeichen
    {
      get
      {
        return (string) this[40];
      }
      set
      {
        this[40] = value;
      }
    }

    public byte Dimension5Laenge
    {
      get
      {
        return this.GetValue<byte>(41);
      }
      set
      {
        this[41] = value;
      }
    }

    public byte Dimension5Typ
    {
      get
      {
        return this.GetValue<byte>(42);
      }
      set
      {
        this[42] = value;
      }
    }

    public string EmpfaengerFirma
    {
      get
      {
        return (string) this[43];
      }
      set
      {
        this[43] = value;
      }
    }

    public int QuellLager
    {
      get
      {
        return this.GetValue<int>(44);
      }
      set
      {
        this[44] = value;
      }
    }

    public int ZielLager
    {
      get
      {
        return this.GetValue<int>(45);
      }
      set
      {
        this[45] = value;
      }
    }

    public byte Aktiv
    {
      get
      {
        return this.GetValue<byte>(46);
      }
      set
      {
        this[46] = value;
      }
    }

    public string FfnWarehouseId
    {
      get
      {
        return (string) this[47];
      }
      set
      {
        this[47] = value;
      }
    }

    public string Adresszusatz
    {
      get
      {
        return (string) this[48];
      }
      set
      {
        this[48] = value;
      }
    }

    protected override void RegisterColumns()
    {
      this.RegisterColumn(0, "kWarenLager");
      this.RegisterColumn(1, "cName");
      this.RegisterColumn(2, "cKuerzel");
      this.RegisterColumn(3, "cLagerTyp");
      this.RegisterColumn(4, "cBeschreibung");
      this.RegisterColumn(5, "cStrasse");
      this.RegisterColumn(6, "cPLZ");
      this.RegisterColumn(7, "cOrt");
      this.RegisterColumn(8, "cLand");
      this.RegisterColumn(9, "cAnsprechpartnerAnrede");
      this.RegisterColumn(10, "cAnsprechpartnerVorname");
      this.RegisterColumn(11, "cAnsprechpartnerName");
      this.RegisterColumn(12, "cAnsprechpartnerTel");
      this.RegisterColumn(13, "cAnsprechpartnerFax");
      this.RegisterColumn(14, "cAnsprechpartnerEMail");
      this.RegisterColumn(15, "cAnsprechpartnerAbteilung");
      this.RegisterColumn(16, "cBundesland");
      this.RegisterColumn(17, "kFirma");
      this.RegisterColumn(18, "kUser");
      this.RegisterColumn(19, "nFulfillment");
      this.RegisterColumn(20, "nLagerplatzVerwaltung");
      this.RegisterColumn(21, "nAuslieferungsPrio");
      this.RegisterColumn(22, "nPackStationAktiv");
      this.RegisterColumn(23, "cDimension1Name");
      this.RegisterColumn(24, "cDimension1Trennzeichen");
      this.RegisterColumn(25, "nDimension1Laenge");
      this.RegisterColumn(26, "nDimension1Typ");
      this.RegisterColumn(27, "cDimension2Name");
      this.RegisterColumn(28, "cDimension2Trennzeichen");
      this.RegisterColumn(29, "nDimension2Laenge");
      this.RegisterColumn(30, "nDimension2Typ");
      this.RegisterColumn(31, "cDimension3Name");
      this.RegisterColumn(32, "cDimension3Trennzeichen");
      this.RegisterColumn(33, "nDimension3Laenge");
      this.RegisterColumn(34, "nDimension3Typ");
      this.RegisterColumn(35, "cDimension4Name");
      this.RegisterColumn(36, "cDimension4Trennzeichen");
      this.RegisterColumn(37, "nDimension4Laenge");
      this.RegisterColumn(38, "nDimension4Typ");
      this.RegisterColumn(39, "cDimension5Name");
      this.RegisterColumn(40, "cDimension5Trennzeichen");
      this.RegisterColumn(41, "nDimension5Laenge");
      this.RegisterColumn(42, "nDimension5Typ");
      this.RegisterColumn(43, "cEmpfaengerFirma");
      this.RegisterColumn(44, "kQuellLager");
      this.RegisterColumn(45, "kZielLager");
      this.RegisterColumn(46, "nAktiv");
      this.RegisterColumn(47, "cFfnWarehouseId");
      this.RegisterColumn(48, "cAdresszusatz");
    }

    /// <summary>
    /// Keys at or below zero return null at once, so an unset 0 key costs no database round trip.
    /// </summary>
    public static TWarenLager GetById(DatabaseConnector wawi, long id)
    {
      if (id <= 0L)
        return null;
      return TableObject.CachedExecuteFirst<TWarenLager>(wawi, wawi.Select<TWarenLager>().Where(Columns.ID, id, false));
    }

    /// <summary>
    /// Parameterless overload: it only logs an error and returns null. Callers get data only from
    /// Convert(UShop) or ConvertKosi.
    /// </summary>
    public WarenLager Convert()
    {
      Log.Error("TWarenlager.Convert() DO NOT USE THIS ANYMORE, USE Convert(UShop) INSTEAD!!!");
      return null;
    }

    /// <summary>
    /// Conversion ist eine reine reduktiv form. Die ünterhaltung normaler Adressdaten von lagern ist in der Wawi nicht ganz so schön. Die Daten Sollten aus den tFirma store geholt werden wenn nicht vom Quellsystem überschrieben.
    /// </summary>
    public WarenLager Convert(UShop uShop)
    {
      // WawiId and Name are set first and directly, with no fallback; every later field runs in
      // its own DoCatched call.
      WarenLager result = new WarenLager();
      result.WawiId = this.Id;
      result.Name = this.Name;
      // Every fallback block reads tFirma.Value before checking whether the row's own value is
      // usable, so the company is loaded during the Land block on every call. The Lazy only stops
      // it from loading again. In the default Lazy mode, an exception from the factory is cached
      // and rethrown on each later Value access, so every dependent block meets the same failure.
      // A null result sends each block straight to its literal default.
      Lazy<TFirma> tFirma = new Lazy<TFirma>(() =>
      {
        TFirma tFirmaResult = null;
        // The Unicorn connection loads the shop settings that supply JtlAccess, and the Wawi
        // connection runs the TFirma lookup; the result leaves the nested lambdas through the
        // captured tFirmaResult.
        DatabaseConnector.DoWithWawi(uShop, wawi => DatabaseConnector.DoWithUnicorn(unicorn =>
        {
          ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, uShop);
          tFirmaResult = TFirma.GetFromJtlAccess(wawi, shopSettings.JtlAccess);
        }));
        return tFirmaResult;
      });
      // Three tiers: the row's Land, else the company's Land, else "Deutschland". The company's
      // own missing value is already replaced by "Deutschland" in the else branch, so the ?? below
      // only matters when no company was found.
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.Land;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string land = firma.Land;
          firmaValue = land.WithFallback("Deutschland", false);
        }
        string fallback = firmaValue ?? "Deutschland";
        string landName = lagerValue.WithFallback(fallback, false);
        // The GetLand result is stored as is here, with no Land.DE default as in ConvertKosi.
        Land resolvedLand = Draderel.Common.Interface.Land.GetLand(landName);
        result.Land = resolvedLand;
      });
      // Street, PLZ, Ort, contact surname and e-mail follow the same tiers as Land, with "unknown"
      // as the last resort.
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.Strasse;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string strasse = firma.Strasse;
          firmaValue = strasse.WithFallback("unknown", false);
        }
        string fallback = firmaValue ?? "unknown";
        string resolved = lagerValue.WithFallback(fallback, false);
        result.Straße = resolved;
      });
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.PLZ;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string plz = firma.PLZ;
          firmaValue = plz.WithFallback("unknown", false);
        }
        string fallback = firmaValue ?? "unknown";
        string resolved = lagerValue.WithFallback(fallback, false);
        result.Plz = resolved;
      });
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.Ort;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string ort = firma.Ort;
          firmaValue = ort.WithFallback("unknown", false);
        }
        string fallback = firmaValue ?? "unknown";
        string resolved = lagerValue.WithFallback(fallback, false);
        result.Ort = resolved;
      });
      // The first name never consults the company: null becomes string.Empty and any other value
      // passes through unchanged.
      TryUtils.DoCatched(() => result.AnsprechpartnerVorname = this.AnsprechpartnerVorname ?? string.Empty);
      // The contact surname falls back to TFirma.Name, the company's Name column, not a person's
      // surname column.
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.AnsprechpartnerName;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string name = firma.Name;
          firmaValue = name.WithFallback("unknown", false);
        }
        string fallback = firmaValue ?? "unknown";
        string resolved = lagerValue.WithFallback(fallback, false);
        result.AnsprechpartnerNachname = resolved;
      });
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.AnsprechpartnerEMail;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string eMail = firma.EMail;
          firmaValue = eMail.WithFallback("unknown", false);
        }
        string fallback = firmaValue ?? "unknown";
        string resolved = lagerValue.WithFallback(fallback, false);
        result.AnsprechpartnerEMail = resolved;
      });
      // Fax and telephone end in string.Empty rather than "unknown", so missing numbers come out
      // empty.
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.AnsprechpartnerFax;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string fax = firma.Fax;
          firmaValue = fax.WithFallback(string.Empty, false);
        }
        string fallback = firmaValue ?? string.Empty;
        string resolved = lagerValue.WithFallback(fallback, false);
        result.AnsprechpartnerFax = resolved;
      });
      TryUtils.DoCatched(() =>
      {
        string lagerValue = this.AnsprechpartnerTel;
        TFirma firma = tFirma.Value;
        string firmaValue;
        if (firma == null)
        {
          firmaValue = null;
        }
        else
        {
          string tel = firma.Tel;
          firmaValue = tel.WithFallback(string.Empty, false);
        }
        string fallback = firmaValue ?? string.Empty;
        string resolved = lagerValue.WithFallback(fallback, false);
        result.AnsprechpartnerTelefon = resolved;
      });
      return result;
    }

    /// <summary>
    /// Builds a WarenLager without database access. Each field takes this row's value, else the
    /// matching field of fallbackLager, else a fixed default that WithFallbackStringUnknown or
    /// WithFallbackStringEmpty applies to the fallback's value. Land resolves via GetLand, then
    /// fallbackLager.Land, then Land.DE. The first name ignores fallbackLager, and Name has no
    /// default beyond fallbackLager.Name. Nothing runs inside DoCatched, so any exception reaches
    /// the caller.
    /// </summary>
    public WarenLager ConvertKosi(WarenLager fallbackLager)
    {
      if (fallbackLager == null)
        throw new ArgumentNullException(nameof (fallbackLager));
      return new WarenLager() { WawiId = this.Id, Name = this.Name.WithFallback(fallbackLager.Name, false), Land = Draderel.Common.Interface.Land.GetLand(this.Land) ?? fallbackLager.Land ?? Draderel.Common.Interface.Land.DE, Straße = this.Strasse.WithFallback(fallbackLager.Straße.WithFallbackStringUnknown(false), false), Plz = this.PLZ.WithFallback(fallbackLager.Plz.WithFallbackStringUnknown(false), false), Ort = this.Ort.WithFallback(fallbackLager.Ort.WithFallbackStringUnknown(false), false), AnsprechpartnerVorname = this.AnsprechpartnerVorname.WithFallbackStringEmpty(false), AnsprechpartnerNachname = this.AnsprechpartnerName.WithFallback(fallbackLager.AnsprechpartnerNachname.WithFallbackStringUnknown(false), false), AnsprechpartnerEMail = this.AnsprechpartnerEMail.WithFallback(fallbackLager.AnsprechpartnerEMail.WithFallbackStringUnknown(false), false), AnsprechpartnerFax = this.AnsprechpartnerFax.WithFallback(fallbackLager.AnsprechpartnerFax.WithFallbackStringEmpty(false), false), AnsprechpartnerTelefon = this.AnsprechpartnerTel.WithFallback(fallbackLager.AnsprechpartnerTelefon.WithFallbackStringEmpty(false), false) };
    }

    /// <summary>
    /// Ordinals 0 to 48 are the column slots and must follow RegisterColumns, e.g. Aktiv = 46 ↔
    /// nAktiv and Adresszusatz = 48 ↔ cAdresszusatz.
    /// </summary>
    private enum Columns
    {
      ID,
      Name,
      Kuerzel,
      LagerTyp,
      Beschreibung,
      Strasse,
      PLZ,
      Ort,
      Land,
      AnsprechpartnerAnrede,
      AnsprechpartnerVorname,
      AnsprechpartnerName,
      AnsprechpartnerTel,
      AnsprechpartnerFax,
      AnsprechpartnerEMail,
      AnsprechpartnerAbteilung,
      Bundesland,
      Firma,
      User,
      Fulfillment,
      LagerplatzVerwaltung,
      AuslieferungsPrio,
      PackStationAktiv,
      Dimension1Name,
      Dimension1Trennzeichen,
      Dimension1Laenge,
      Dimension1Typ,
      Dimension2Name,
      Dimension2Trennzeichen,
      Dimension2Laenge,
      Dimension2Typ,
      Dimension3Name,
      Dimension3Trennzeichen,
      Dimension3Laenge,
      Dimension3Typ,
      Dimension4Name,
      Dimension4Trennzeichen,
      Dimension4Laenge,
      Dimension4Typ,
      Dimension5Name,
      Dimension5Trennzeichen,
      Dimension5Laenge,
      Dimension5Typ,
      EmpfaengerFirma,
      QuellLager,
      ZielLager,
      Aktiv,
      FfnWarehouseId,
      Adresszusatz,
    }
  }
}
