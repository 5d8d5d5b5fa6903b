/*
 * Stores log entries in table tLastError with time, level and message, the level kept as a short
 * number. Static helpers delete all entries except those at Update level, read the entries of
 * recent days, and empty the table once it holds more than 1000 rows.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database.Licence;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn {
  [Serializable]
  public class ULastError : UnicornTable {
    private const string CsTableName = "tLastError";

    private enum Columns {
      ID,
      DateTime,
      Type,
      Message
    }

    public ULastError() : base(typeof(Columns)) {
    }

    public override string TableName => CsTableName;

    public DateTime? DateTime {
      set => this[(int)Columns.DateTime] = value;
      get => (DateTime?)this[(int)Columns.DateTime];
    }

    public Log.LogLevel Type {
      set => this[(int)Columns.Type] = (short)value;
      get => (Log.LogLevel)GetValue<short>((int)Columns.Type);
    }

    public string Message {
      set => this[(int)Columns.Message] = value;
      get => (string)this[(int)Columns.Message];
    }

    protected override void RegisterColumns() {
      RegisterColumn((int)Columns.ID, "kId");
      RegisterColumn((int)Columns.DateTime, "dDateTime");
      RegisterColumn((int)Columns.Type, "kType");
      RegisterColumn((int)Columns.Message, "cMessage");
    }

    public static void DeleteAllButUpdate(DatabaseConnector unicorn) {
      // Compares the stored level number with the numeric value of Log.LogLevel.Update.
      unicorn.Delete<ULastError>().Where(Columns.Type, "!=", (int)Log.LogLevel.Update).Execute();
    }

    private static long Count(DatabaseConnector unicorn) {
      return unicorn.AggregateFunction<ULastError>().Count(Columns.ID).Execute();
    }

    public static List<ULastError> GetLastErrors(DatabaseConnector unicorn, byte lastDays = 7) {
      var now = System.DateTime.Now;
      // With the default of 7, entries stamped at or after this moment seven days ago are
      // returned; the byte parameter caps the window at 255 days.
      var datum = now.Add(TimeSpan.FromDays(-lastDays));
      return unicorn.Select<ULastError>().Where(Columns.DateTime, ">=",  datum).Execute();
    }

    public static void Clear() {
      MasterLogin? masterLogin = null;
      try {
        var unicornLogin = new UnicornLogin();
        var licenceLogin = new LicenceLogin();
        // The master login combines the licence password with the database and instance of the
        // regular login; if building it throws, a warning is logged and nothing is deleted.
        masterLogin = new MasterLogin {
          Password = licenceLogin.Password,
          Database = unicornLogin.Database,
          Instance = unicornLogin.Instance
        };
      }
      catch (Exception e1) {
        Log.Warning(e1);
      }

      if (masterLogin != null) {
        try {
          DatabaseConnector.DoWith(unicorn => {
            // TRUNCATE removes every row, the Update-level ones included, once the count passes
            // 1000.
            if (Count(unicorn) > 1000) {
              const string sqlDeleteAllButUpdate = "TRUNCATE TABLE tLastError";
              unicorn.Execute(sqlDeleteAllButUpdate);
              Log.Warning("We just truncated tLastError");
            }
          }, masterLogin);
        }
        catch (Exception e2) {
          Log.Warning(e2);
        }
      }
    }
  }
}
