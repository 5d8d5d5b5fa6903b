/*
 * Extension helpers that reset a JTLAccess to defaults and test it for emptiness or for the four
 * fields a connection needs.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public static class JTLAccessExtension
    {
      /// <summary>
      /// Blanks the credentials but restores non-zero defaults: pool size 5 to 100, connection
      /// timeout 30 and command timeout 60.
      /// </summary>
      public static void Clear(this JTLAccess jtlAccess)
      {
        jtlAccess.User = string.Empty;
        jtlAccess.Password = string.Empty;
        jtlAccess.Instance = string.Empty;
        jtlAccess.Database = string.Empty;
        jtlAccess.Company = 0;
        jtlAccess.Mars = true;
        jtlAccess.Pooling = true;
        jtlAccess.MinPoolSize = 5;
        jtlAccess.MaxPoolSize = 100;
        jtlAccess.ConnectionTimeout = 30;
        jtlAccess.CommandTimeout = 60;

      }

      /// <summary>
      /// Counts as empty when the object's ToString yields just "@".
      /// </summary>
      public static bool IsNullOrEmpty(this JTLAccess jtlAccess)
      {
        return jtlAccess == null || jtlAccess.ToString().Equals("@");
      }

      public static bool IsFormallyValid(this JTLAccess jtlAccess)
      {
        return jtlAccess != null &&
               jtlAccess.Database.HasContent() &&
               jtlAccess.Instance.HasContent() &&
               jtlAccess.User.HasContent() &&
               jtlAccess.Password.HasContent();
      }

    }

}
