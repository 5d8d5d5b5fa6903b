/*
 * Keeps the per-shop sync record of a category in MySQL table tKategorie and drives its upload
 * state. Callers find a record with GetFromWawiId and let Filter decide whether a category is new,
 * changed or unchanged. They then report the outcome through Schedule, InProgress, Success or
 * Error. Those four go through Save and Update, which load or build the record with GetOrCreate,
 * stamp shop id, hash and check time, apply the state change and persist it. Queries are scoped to
 * the shop, its playground setting and mostly to the type value "Kategorie", and a process-wide
 * list keeps a category from being reported as new twice.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using JsonSerializer = Draderel.Utils.Serializer;

namespace Draderel.Common.Database.Unicorn {
  /// <summary>
  ///   UKategorie
  /// </summary>
  [Serializable]
  public sealed class UKategorie : UnicornTable {
    /// <summary>
    ///   Kurzversion von Type CsKategorie für MySQL Typ tKategorie
    /// </summary>
    private const string CsKategorie = "Kategorie";

    /// <summary>
    ///   Ausprägungen der Spalten für die Datenbank
    /// </summary>
    public enum Columns {
      /// <summary>
      /// Each member's integer value is the index the properties below use on the row, and
      /// RegisterColumns binds that index to its MySQL column name.
      /// </summary>
      ID,
      Playground,
      WawiKatId,
      ShopKatId,
      ShopId,
      Type,
      Action,
      Status,
      Error,
      Message,
      LastCheck,
      Hash,
      ErrorCodes,
      SuppressUntil,
      ErrorCount,
      ScheduledReason,
      OberKatID
    }


    /// <summary>
    ///   Die DataRow Version der Klasse. Das herstellen der Version ist notwendig
    ///   da die Performance um das 100-1000 fache größer ist.
    /// </summary>
    public UKategorie() : base(typeof(Columns)) {
    }


    /// <summary>
    ///   Die Datenbank Tabelle in MySQL
    /// </summary>
    public override string TableName => "tKategorie";


    /// <summary>
    ///   Spiel ja/nein
    /// </summary>
    public bool Playground {
      // A null or non-boolean column value reads as false.
      get => this[(int)Columns.Playground] as bool? ?? false;
      set => this[(int)Columns.Playground] = value;
    }

    /// <summary>
    ///   Kategorie ID von Wawi
    /// </summary>
    public long WawiKatId {
      get => GetValue<long>((int)Columns.WawiKatId);
      set => this[(int)Columns.WawiKatId] = value;
    }

    /// <summary>
    ///   Ebay ID, Shopify ID, etc... Hier ist alles möglich
    /// </summary>
    public string ShopKatId {
      get => (string)this[(int)Columns.ShopKatId];
      set => this[(int)Columns.ShopKatId] = value;
    }

    /// <summary>
    ///   die Shopart id (Shopify, Ebay)
    /// </summary>
    public long ShopId {
      get => GetValue<long>((int)Columns.ShopId);
      set => this[(int)Columns.ShopId] = value;
    }

    /// <summary>
    ///   Was ist type. Hier kann man eigentlich letztenendes alles speichern
    /// </summary>
    public string Type {
      get => (string)this[(int)Columns.Type];
      set => this[(int)Columns.Type] = value;
    }

    /// <summary>
    ///   Hash an den Kategorien selber
    /// </summary>
    public string Hash {
      get => (string)this[(int)Columns.Hash];
      set => this[(int)Columns.Hash] = value;
    }

    /// <summary>
    ///   Aktion der Kategorie
    /// </summary>
    public ActionValue Action {
      get => GetEnum<ActionValue>((int)Columns.Action);
      set => SetEnum<ActionValue>((int)Columns.Action, value);
    }

    /// <summary>
    ///   Status der Kategorie
    /// </summary>
    public StatusValue Status {
      get => GetEnum<StatusValue>((int)Columns.Status);
      set => SetEnum<StatusValue>((int)Columns.Status, value);
    }

    /// <summary>
    ///   Fehler in der Kategorie
    /// </summary>
    private ErrorValue ErrorType {
      set {
        // None is stored as null rather than as an enum text, which lets the "cError IS NULL"
        // condition in GetFromWawiId match a record whose error was cleared.
        if (value == ErrorValue.None) this[(int)Columns.Error] = null;
        else SetEnum<ErrorValue>((int)Columns.Error, value);
      }
    }

    /// <summary>
    ///   Fehler Meldung in der Kategorie
    /// </summary>
    private string Message {
      get => (string)this[(int)Columns.Message];
      set => this[(int)Columns.Message] = value;
    }

    /// <summary>
    ///   letzte überprüfung der Kategorie
    /// </summary>
    public DateTime? LastCheck {
      get => (DateTime?)this[(int)Columns.LastCheck];
      set => this[(int)Columns.LastCheck] = value;
    }

    /// <summary>
    ///   all errors which could never be solved
    /// </summary>
    public List<long> ErrorCodes {
      // The column holds a JSON array of codes; a null column gives an empty list, and a value
      // that fails to parse is logged as a warning and also gives an empty list.
      get {
        var result = new List<long>();
        try {
          var serialize = (string)this[(int)Columns.ErrorCodes];
          if (serialize != null) result = JsonSerializer.DeserializeObject<List<long>>(serialize);
        }
        catch (Exception e) {
          Log.Warning(e);
        }

        return result;
      }
      // Serializes the given list to JSON text for the column; Success passes an empty list to
      // clear the codes.
      set => this[(int)Columns.ErrorCodes] = JsonSerializer.SerializeObject(value);
    }

    /// <summary>
    ///   Date until this item does not send.
    /// </summary>
    public DateTime? SuppressUntil {
      // Only Success and Error set this value, each as a moment counted from DateTime.Now at the
      // time of the call.
      get => (DateTime?)this[(int)Columns.SuppressUntil];
      private set => this[(int)Columns.SuppressUntil] = value;
    }

    public long ErrorCount {
      get => GetValue<long>((int)Columns.ErrorCount);
      set => this[(int)Columns.ErrorCount] = value;
    }

    public string ScheduledReason {
      get => (string)this[(int)Columns.ScheduledReason];
      set => this[(int)Columns.ScheduledReason] = value;
    }

    public long OberKatID {
      get => GetValue<long>((int)Columns.OberKatID);
      set => this[(int)Columns.OberKatID] = value;
    }


    /// <summary>
    ///   Home Brew Inline Mapper Methode für Autokorrektur bei der Datenbank
    /// </summary>
    protected override void RegisterColumns() {
      RegisterColumn((int)Columns.ID, "kId");
      RegisterColumn((int)Columns.Playground, "bPlayground");
      RegisterColumn((int)Columns.WawiKatId, "kWawiKatId");
      RegisterColumn((int)Columns.ShopKatId, "cShopKatId");
      RegisterColumn((int)Columns.ShopId, "kShopId");
      RegisterColumn((int)Columns.Type, "cType");
      RegisterColumn((int)Columns.Action, "cAction");
      RegisterColumn((int)Columns.Status, "cStatus");
      RegisterColumn((int)Columns.Error, "cError");
      RegisterColumn((int)Columns.Message, "cMessage");
      RegisterColumn((int)Columns.LastCheck, "dLastCheck");
      RegisterColumn((int)Columns.Hash, "cHash");
      RegisterColumn((int)Columns.ErrorCodes, "cErrorCodes");
      RegisterColumn((int)Columns.SuppressUntil, "dSuppressUntil");
      RegisterColumn((int)Columns.ErrorCount, "kErrorCount");
      RegisterColumn((int)Columns.ScheduledReason, "cScheduledReason");
      RegisterColumn((int)Columns.OberKatID, "kOberKatId");
    }

    /// <summary>
    ///   Wenn es eine freiere Kategorie als Klasse benötigst. Die hier Vorhande Klasse ist DataBase specific
    /// </summary>
    /// <returns>Eine Freie Kategorie Klasse</returns>
    public Kategorie ToKategorie() {
      // Only the Wawi id and shop id are carried over, which is enough for Delete to look up and
      // remove child categories.
      return new() {
        WawiId = WawiKatId,
        ShopId = ShopKatId
      };
    }

    /// <summary>
    /// Runs the stored procedure draderel_spReScheduleKategorie with no arguments; which rows it
    /// touches is decided in the database.
    /// </summary>
    public static void ReSchedule(DatabaseConnector unicorn) {
      unicorn.Execute("draderel_spReScheduleKategorie");
    }

    /// <summary>
    ///   Kategorie uploadfertig machen
    /// </summary>
    public static void Schedule(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ActionValue action, string reason) {
      // Marks the record as waiting for upload with the given action and reason, clearing any
      // earlier error type and message.
      Save(unicorn, shop, kategorie, uKategorie => {
        uKategorie.Action = action;
        uKategorie.Status = StatusValue.Scheduled;
        uKategorie.ErrorType = ErrorValue.None;
        uKategorie.Message = null;
        uKategorie.ScheduledReason = reason;
      });
    }

    /// <summary>
    ///   Kategorie als InProgress merken, damit der nicht mehrfach geschrieben wird
    /// </summary>
    public static void InProgress(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) {
      Save(unicorn, shop, kategorie, uKategorie => {
        // A record without an action, such as a freshly created one, gets Add; an existing action
        // is kept. Filter skips records in this status, so a category being written is not picked
        // up again.
        var action = uKategorie.Action == ActionValue.None ? ActionValue.Add : uKategorie.Action;
        uKategorie.Action = action;
        uKategorie.Status = StatusValue.InProgress;
        uKategorie.ErrorType = ErrorValue.None;
      });
    }

    /// <summary>
    ///   Kategorie als Success merken.
    /// </summary>
    public static void Success(DatabaseConnector unicorn,
                               UShop shop,
                               Kategorie kategorie,
                               ActionValue action = ActionValue.None) {
      Save(unicorn, shop, kategorie, uKategorie => {
        // One timestamp serves both LastCheck and the suppression end, overriding the LastCheck
        // that Save has just set.
        var dateTime = DateTime.Now;
        uKategorie.Status = StatusValue.Uploaded;
        uKategorie.ErrorType = ErrorValue.None;
        uKategorie.Message = null;
        uKategorie.ErrorCodes = new List<long>();
        uKategorie.LastCheck = dateTime;
        // Checks the stored action before any override below; with shop.SuppressMinutes at 15, a
        // category that was just added is suppressed for 30 minutes.
        if (uKategorie.Action == ActionValue.Add) {
          uKategorie.SuppressUntil = dateTime.AddMinutes(shop.SuppressMinutes * 2);
        }

        // Only Del and Inactive replace the stored action; the default None and any other value
        // leave it as it was.
        if (action == ActionValue.Del || action == ActionValue.Inactive) {
          uKategorie.Action = action;
        }
      });
    }

    /// <summary>
    ///   Eine Kategorie ist in der Queue Fehlerhaft
    /// </summary>
    public static void Error(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, List<ItemError> errors, bool setAdd = false) {
      // One MarketplaceAssert among the errors decides the type for the whole list; every other
      // mix is recorded as DataBaseError. Messages are joined through AsString and each code is
      // cast to long.
      var errorType = errors.Exists(x => x.ErrorType == ErrorValue.MarketplaceAssert)
          ? ErrorValue.MarketplaceAssert
          : ErrorValue.DataBaseError;
      Error(unicorn, shop, kategorie, errorType, errors.AsString(), errors.Map(error => (long)error.Code), setAdd);
    }

    /// <summary>
    ///   Eine Kategorie ist in der Queue Fehlerhaft
    /// </summary>
    public static void Error(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ErrorValue error, string message, List<long> errorCodes, bool setAdd = false) {
      Save(unicorn, shop, kategorie, uKategorie => {
        // A repeat is detected by comparing the new message with the stored one, a null stored
        // message counting as empty; errorCount is read before it is changed at the end.
        var isSameMessage = message.Equals(uKategorie.Message ?? string.Empty);
        var errorCount = uKategorie.ErrorCount;
        var action = uKategorie.Action;
        // On the tenth or later identical error in a row (stored count above 8) the action drops
        // to None; otherwise a missing action or setAdd forces Add, and quick modifications fall
        // back to a full Mod. Any other action stays.
        if (isSameMessage && errorCount > 8) {
          action = ActionValue.None;
        }
        else if (action == ActionValue.None || setAdd) {
          action = ActionValue.Add;
        }
        else if (action == ActionValue.ModQuick || action == ActionValue.ModQuickPrio) {
          action = ActionValue.Mod;
        }

        // ReSharper disable once RedundantCheckBeforeAssignment
        if (uKategorie.Action != action) uKategorie.Action = action;
        // Assert errors park the record in a status of their own, Marketplaced or Asserted; every
        // other error type puts it back to Scheduled.
        var status = error == ErrorValue.MarketplaceAssert
            ? StatusValue.Marketplaced
            : error == ErrorValue.AssertError
                ? StatusValue.Asserted
                : StatusValue.Scheduled;
        // ReSharper disable once RedundantCheckBeforeAssignment
        if (uKategorie.Status != status) uKategorie.Status = status;
        // Only the rescheduled case gets a reason naming the error type, such as
        // "UKategorie.Error, ErrorType = DataBaseError"; assert cases store an empty string.
        var scheduleReason = error == ErrorValue.MarketplaceAssert || error == ErrorValue.AssertError
            ? string.Empty
            : $"UKategorie.Error, ErrorType = {error}";
        // ReSharper disable once RedundantCheckBeforeAssignment
        if (uKategorie.ScheduledReason != scheduleReason) uKategorie.ScheduledReason = scheduleReason;
        uKategorie.ErrorType = error;
        uKategorie.Message = message;
        uKategorie.ErrorCodes = errorCodes;
        // After more than three identical errors the record is held back for one day; otherwise
        // for three times shop.SuppressMinutes, e.g. 45 minutes when that is 15.
        var suppress = isSameMessage && errorCount > 3 ? DateTime.Now.AddDays(1) : DateTime.Now.AddMinutes(shop.SuppressMinutes * 3);
        if (uKategorie.SuppressUntil != suppress) uKategorie.SuppressUntil = suppress;
        // The count grows only while the message repeats: stored 4 with the same message becomes
        // 5, and any new message restarts it at 1.
        uKategorie.ErrorCount = isSameMessage ? errorCount + 1 : 1;
      });
    }

    /// <summary>
    ///   Kategorie bearbeiten
    /// </summary>
    private static void Save(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, Action<UKategorie> onKategorie) {
      Update(unicorn, shop, kategorie, uKategorie => {
        // Runs before onKategorie, so the callback sees the new shop id, hash and check time and
        // may overwrite them. The hash stored here is what Filter later compares to detect a
        // change.
        Log.ReleaseVerbose("From {0} to {1} ({2})", uKategorie.Hash, kategorie.Hash, kategorie.HashString);
        uKategorie.ShopKatId = kategorie.ShopId;
        uKategorie.Hash = kategorie.Hash;
        uKategorie.LastCheck = DateTime.Now;
        onKategorie(uKategorie);
      });
    }

    /// <summary>
    ///   Kategorie aktualisieren
    /// </summary>
    private static void Update(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, Action<UKategorie> onKategorie) {
      // The record is read or built, changed by the callback and then saved; if the callback
      // throws, unicorn.Save is not reached.
      var uKategorie = GetOrCreate(unicorn, shop, kategorie);
      onKategorie(uKategorie);
      unicorn.Save(uKategorie);
    }

    /// <summary>
    ///   Gibt immer ein UKategorie zurück also entweder das erste aus der Datenbank oder ein Neues
    /// </summary>
    /// <returns></returns>
    public static UKategorie GetOrCreate(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) {
      var playground = ShopSettings.Load(unicorn, shop).UsePlayground;
      var result = GetFromWawiId(unicorn, shop, kategorie);
      if (result != null) return result;
      // An existing record with any status is returned unchanged; a new one is only built here and
      // not saved, which is left to the caller such as Update.
      result = new UKategorie {
        Playground = playground,
        WawiKatId = kategorie.WawiId,
        ShopId = shop.Id,
        Type = CsKategorie,
        Hash = kategorie.Hash
      };
      // The parent link is set only when the parent category already has a record for this shop;
      // otherwise OberKatID keeps its default.
      if (kategorie.OberKategorie != null) {
        var oberKat = GetFromWawiId(unicorn, shop, kategorie.OberKategorie);
        if (oberKat != null) {
          result.OberKatID = oberKat.Id;
        }
      }

      return result;
    }

    /// <summary>
    ///   Kategorie komplett entfernen aus der Datenbank
    /// </summary>
    public static void Purge(DatabaseConnector unicorn, UShop shop) {
      // Removes every row of the shop, across both playground settings and without the type
      // condition the queries use, inside ExceptionUtils.DoCatched.
      ExceptionUtils.DoCatched(() => { unicorn.Delete<UKategorie>().Where(Columns.ShopId, shop.Id).Execute(); });
    }

    public static void Delete(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) {
      try {
        // Children found through OberKatID are deleted first, each recursive call inside
        // ExceptionUtils.DoCatched; a failure while looking them up is logged as a warning and the
        // category itself is still deleted.
        var uKat = GetFromWawiId(unicorn, shop, kategorie);
        if (uKat != null) {
          var unterKategorien = unicorn.Select<UKategorie>().WithoutCache()
                                       .Where(Columns.OberKatID, uKat.Id)
                                       .Execute();
          foreach (var unterKat in unterKategorien) {
            ExceptionUtils.DoCatched(() => Delete(unicorn, shop, unterKat.ToKategorie()));
          }
        }
      }
      catch (Exception e1) {
        Log.Warning(e1);
      }

      // The delete matches on playground, shop and Wawi id only, so rows of any type value for
      // that Wawi id go as well.
      var playground = ShopSettings.Load(unicorn, shop).UsePlayground;
      unicorn.Delete<UKategorie>().Where(Columns.Playground, playground)
             .Where(Columns.ShopId, shop.Id)
             .Where(Columns.WawiKatId, kategorie.WawiId)
             .Execute();
      // With a shop id present, articles found under that id with the "Kategorie" type are marked
      // for modification through UArtikel.SetArtikelMod, and UArtikel.Delete is called with the
      // same shop id, playground and type.
      if (kategorie.ShopId.HasContent()) {
        var katArts = UArtikel.GetByShopArtId(unicorn, shop.Id, kategorie.ShopId, playground, CsKategorie);
        foreach (var artikel in katArts) {
          UArtikel.SetArtikelMod(unicorn, shop, artikel.ToArtikel(null));
          UArtikel.Delete(unicorn, shop.Id, kategorie.ShopId, playground, CsKategorie);
        }
      }
    }

    private static readonly object NewKategorienLocker = new();
    /// <summary>
    /// Process-wide memory of (shop, category) pairs that Filter has reported as new, touched only
    /// under NewKategorienLocker; nothing in this class removes entries, and membership uses the
    /// tuple's equality over both items.
    /// </summary>
    private static readonly List<(UShop, Kategorie)> NewKategorien = new();

    /// <summary>
    ///   Wenn die Kategorie ein update braucht wird diese Methode mit onChange augerufen.
    ///   Wenn die Kategorie neu ist wird onAdd ausgelhen.
    ///   Wenn die Kategorie schon in Shop angekommen ist wird onAction ausgeführt.
    ///   Wenn es nichts zu tun gibt wird nichts passieren
    /// </summary>
    public static void Filter(DatabaseConnector unicorn, UShop shop, Kategorie kategorie,
                              Action<Kategorie> onAdd,
                              Action<Kategorie> onChange,
                              Action<Kategorie> onNothingToDo) {
      var uKategorie = GetFromWawiId(unicorn, shop, kategorie);
      // Without a stored record, the first caller for a pair records it and gets onAdd; any later
      // call with an equal pair gets onNothingToDo, even if the record still does not exist.
      if (uKategorie == null) {
        var queued = false;
        lock (NewKategorienLocker) {
          var value = (shop, kategorie);
          if (!NewKategorien.Contains(value)) {
            queued = true;
            NewKategorien.Add(value);
          }
        }

        if (queued) {
          Log.Transaction("Kategorie {0} is new", kategorie);
          onAdd(kategorie);
        }
        else {
          Log.Transaction("Kategorie {0} is new but someone else already found it", kategorie);
          onNothingToDo(kategorie);
        }
      }
      else {
        // A category currently being written gets no callback at all.
        if (Equals(uKategorie.Status, StatusValue.InProgress)) {
          return;
        }

        // Copies the stored ids, status and message into the caller's Kategorie before it reaches
        // a callback.
        Update(uKategorie, kategorie);
        if (Equals(uKategorie.Status, StatusValue.Uploaded)) {
          // A missing stored hash, or one differing from the category's current hash, means the
          // uploaded state is out of date.
          if (uKategorie.Hash == null || !string.Equals(uKategorie.Hash, kategorie.Hash)) {
            Log.ReleaseVerbose("Kategorie {0} was changed from {1} to {2} ({3})", kategorie, uKategorie.Hash, kategorie.Hash, kategorie.HashString);
            onChange(kategorie);
          }
          else {
            onNothingToDo(kategorie);
          }
        }
        else {
          // Any status other than Uploaded, such as Scheduled after an error, is treated as still
          // to be added.
          Log.Transaction("Kategorie {0} is new", kategorie);
          onAdd(kategorie);
        }
      }
    }

    public static void ForAll(DatabaseConnector unicorn, UShop shop, Action<UKategorie> onAction, params StatusValue[] status) {
      var playground = ShopSettings.Load(unicorn, shop).UsePlayground;
      var query = unicorn.Select<UKategorie>().WithoutCache()
                         .Where(Columns.Playground, playground)
                         .Where(Columns.ShopId, shop.Id)
                         .Where(Columns.Type, CsKategorie);
      // Adds one status condition per given value; with no values only the shop, playground and
      // type conditions apply.
      if (status != null) {
        foreach (var value in status) query.Where(Columns.Status, value.ToString());
      }


      var successList = new List<UKategorie>();
      // All rows are collected before any onAction runs; a failing onAction is logged at verbose
      // level and the remaining rows are still processed.
      query.Execute(uKategorie => { successList.Add(uKategorie); return true; }, error => true);
      foreach (var uKategorie in successList) {
        try {
          onAction(uKategorie);
        }
        catch (Exception e) {
          Log.Verbose(e);
        }
      }
    }

    public static List<Kategorie> GetAll(DatabaseConnector unicorn, UShop shop) {
      var playground = ShopSettings.Load(unicorn, shop).UsePlayground;
      var uKategorien = unicorn.Select<UKategorie>().WithoutCache()
                               .Where(Columns.Playground, playground)
                               .Where(Columns.ShopId, shop.Id)
                               .Where(Columns.Type, CsKategorie)
                               .Execute();
      var kategorien = new List<Kategorie>();
      foreach (var k in uKategorien) {
        var kategorie = new Kategorie();
        // Each row becomes a new Kategorie carrying the stored ids, status and message.
        if (Update(k, kategorie)) kategorien.Add(kategorie);
      }

      return kategorien;
    }

    public static bool UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) {
      // Only an Uploaded record counts; when none exists the result is false and the category is
      // left as it was.
      var uKategorie = GetFromWawiId(unicorn, shop, kategorie, StatusValue.Uploaded);
      return Update(uKategorie, kategorie);
    }

    public static void UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) {
      // Each category of the article is refreshed on its own, and an exception for one does not
      // stop the rest.
      foreach (var kategorie in artikel.Kategorien) {
        try {
          UpdateFromWawiId(unicorn, shop, kategorie);
        }
        catch (Exception) {
          // ignored
        }
      }
    }

    public static bool Update(UKategorie? uKategorie, Kategorie kategorie) {
      // Copies four stored values onto the category; the result tells whether a record was there
      // to copy from.
      if (uKategorie == null) return false;
      kategorie.WawiId = uKategorie.WawiKatId;
      kategorie.ShopId = uKategorie.ShopKatId;
      kategorie.Status = uKategorie.Status;
      kategorie.Message = uKategorie.Message;
      return true;
    }

    public static UKategorie? GetFromShopKatId(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, params StatusValue[] status) {
      var playground = ShopSettings.Load(unicorn, shop).UsePlayground;
      var result = unicorn.Select<UKategorie>().WithoutCache()
                          .Where(Columns.Playground, playground)
                          .Where(Columns.ShopKatId, kategorie.ShopId)
                          .Where(Columns.ShopId, shop.Id)
                          .Where(Columns.Type, CsKategorie);
      if (status != null) {
        foreach (var stat in status) result.Where(Columns.Status, stat.ToString());
      }

      // Returns the first row matching the category's shop id, or null when none matches.
      return result.ExecuteFirst();
    }

    /// <summary>
    ///   Kategorie aus der Datenbank holen
    /// </summary>
    public static UKategorie? GetFromWawiId(DatabaseConnector unicorn, UShop shop, Kategorie kategorie,
                                            params StatusValue[] status) {
      var playground = ShopSettings.Load(unicorn, shop).UsePlayground;
      var query = unicorn.Select<UKategorie>().WithoutCache()
                         .Where(Columns.Playground, playground)
                         .Where(Columns.WawiKatId, kategorie.WawiId)
                         .Where(Columns.ShopId, shop.Id)
                         .Where(Columns.Type, CsKategorie);
      if (status != null) {
        foreach (var stat in status) query.Where(Columns.Status, stat.ToString());
      }

      // The first pass prefers a row whose shop id is non-empty and lacks "Raw" and which has no
      // error or no message; of two rows for one Wawi id, one with an empty shop id and one with
      // "123" and no error, the second is returned.
      query.WhereRaw(Columns.ShopKatId, "IS NOT NULL AND cShopKatId != '' AND cShopKatId NOT LIKE '%Raw%' AND (cError IS NULL OR cError = '' OR cMessage IS NULL OR cMessage = '')");
      var result = query.ExecuteFirst();
      if (result != null) return result;
      // Without such a row the same query runs again without the extra conditions, returning any
      // matching row or null.
      query = unicorn.Select<UKategorie>().WithoutCache()
                     .Where(Columns.Playground, playground)
                     .Where(Columns.WawiKatId, kategorie.WawiId)
                     .Where(Columns.ShopId, shop.Id)
                     .Where(Columns.Type, CsKategorie);
      if (status != null) {
        foreach (var stat in status) query.Where(Columns.Status, stat.ToString());
      }

      return query.ExecuteFirst();
    }

    /// <summary>
    ///   prüft ob eine Kategorie nicht geladen werden sollte bzw. gelöscht werden sollte
    /// </summary>
    public static bool IsSuppressed(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) {
      return false;
    }
  }
}
