/*
 * Stores a marketplace session's credentials, token and expiry times as settings. TokenKey only
 * accepts a new value once the token expiration has passed, while TokenKeyForce writes regardless.
 * Both expiration dates are cached in public nullable fields.
 */
using System;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Settings.Access
{
  using System;

  public class RicardoAccess : MarketAccess
  {

        public Guid TokenKey
        {
          get
          {
              try
              {
                var settings = GetSetting("TokenKey", true);

                // An unparsable stored value is logged as a warning and reads as Guid.Empty.
                return settings.HasContent() ? new Guid(settings) : Guid.Empty;
              }
              catch (Exception ex)
              {
                  Log.Warning(ex);
                  return Guid.Empty;
              }
          }
          set
          {
            // A still-valid token is never replaced here. Empty GUIDs are ignored as well.
            if (value.HasContent() && value != Guid.Empty && TokenExpirationDate < DateTime.Now)
              SetSetting("TokenKey", value, true);
          }
        }

        public Guid TokenKeyForce
        {
          get
          {
              return TokenKey;
          }
          set
          {
            if (value.HasContent() && value != Guid.Empty)
              SetSetting("TokenKey", value, true);
          }
        }
        public string Username
        {
            get { return GetSetting("Username", true); }
            set { if (value.HasContent()) SetSetting("Username", value, true); }
        }

        public string Password
        {
            get { return GetSetting("Password", true); }
            set { if (value.HasContent()) SetSetting("Password", value, true); }
        }

          public DateTime SessionExpirationDate
          {
              get
              {
                  // Without a cached value, a missing setting defaults to one month ago, so it
                  // reads as already expired.
                  if (sessionExpirationDate == null)
                      sessionExpirationDate = GetDateTimeSettings("SessionExpirationDate", DateTime.Now.AddMonths(-1));
                  return sessionExpirationDate ?? DateTime.Now;
              }
              set
              {
                  sessionExpirationDate = value;
                  SetSetting("SessionExpirationDate", value);
              }
          }


        public DateTime TokenExpirationDate
        {
          get
          {
              // After the setter has run, the cached value is returned. Otherwise the setting is
              // parsed first as a Unix timestamp, then as a date string, and falls back to now.
              if (tokenExpirationDate != null)
                  return tokenExpirationDate ?? DateTime.Now;

              var date = DateTime.Now;

              var value = GetSetting("TokenExpirationDate");
              if (!value.HasContent())
                  return date;

              try { date = TimeUtils.UnixToDateTime(Convert.ToInt32(value)); }
              catch { date = TextUtils.CatchParseErrors(value, DateTime.Parse, DateTime.Now); }

              return date;
          }
          set
          {
              tokenExpirationDate = value;

              // The stored time is moved forward in whole hours until it is no longer in the past,
              // while the cached field keeps the exact value. With now at 14:30, a value of 12:00
              // is stored as 15:00.
              var maxDateTime = value;
              while (maxDateTime < DateTime.Now)
                  maxDateTime = maxDateTime.AddHours(1);

              try { SetSetting("TokenExpirationDate", TimeUtils.DateTimeToUnix(maxDateTime)); }
              catch (Exception e)
              {
                  Log.Warning(e);
                  SetSetting("TokenExpirationDate", maxDateTime);
              }
          }
        }

        public DateTime? sessionExpirationDate;
        public DateTime? tokenExpirationDate;

        public long SessionDuration
        {

            // Reads as 30 when no SessionDuration setting exists.
            get { return GetIntSetting("SessionDuration", 30); }
            set { SetSetting("SessionDuration", value); }
        }
    }
}
