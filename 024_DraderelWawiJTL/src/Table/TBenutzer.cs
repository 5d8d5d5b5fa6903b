/*
 * Maps rows of the user table to typed properties and makes sure one fixed service user exists.
 * Each property reads and writes the base indexer slot numbered by its Columns member.
 * GetOrCreateUnicornBenutzer is given an optional shop. With a shop, it first reruns itself on a
 * connection built from that shop's stored access settings; otherwise, or when that gives nothing,
 * it works on the passed connection. A missing user is created as one user row, one rights row and
 * one company link per mandant row. RestoreUnicornBenutzerpass then rewrites the stored password
 * in SQL from the row's own salt.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;
using System;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TBenutzer : WawiTable {
        public TBenutzer() : base(typeof(Columns)) { }
        public override string TableName => "tbenutzer";
        public string Login { get => (string)this[(int)Columns.Login]; set => this[(int)Columns.Login] = value; }
        public string Passwort { get => (string)this[(int)Columns.Passwort]; set => this[(int)Columns.Passwort] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public int Firma { get => GetValue<int>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        public string Tel { get => (string)this[(int)Columns.Tel]; set => this[(int)Columns.Tel] = value; }
        public string EMail { get => (string)this[(int)Columns.EMail]; set => this[(int)Columns.EMail] = value; }
        public string Abteilung { get => (string)this[(int)Columns.Abteilung]; set => this[(int)Columns.Abteilung] = value; }
        public string Fax { get => (string)this[(int)Columns.Fax]; set => this[(int)Columns.Fax] = value; }
        public string Mobil { get => (string)this[(int)Columns.Mobil]; set => this[(int)Columns.Mobil] = value; }
        public string Hinweis { get => (string)this[(int)Columns.Hinweis]; set => this[(int)Columns.Hinweis] = value; }
        public Guid? Salt { get => (Guid?)this[(int)Columns.Salt]; set => this[(int)Columns.Salt] = value; }


        /// <summary>
        /// Binds each Columns member to its database column. The enum index passed here is the one
        /// the properties use, so a new column needs an enum member, a line here and a property.
        /// </summary>
        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kBenutzer");
            RegisterColumn((int)Columns.Login, "cLogin");
            RegisterColumn((int)Columns.Passwort, "cPasswort");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.Abteilung, "cAbteilung");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.Salt, "iSalt");
        }

        /// <summary>
        /// The name is the key GetOrCreateUnicornBenutzer searches by. The login is the key
        /// RestoreUnicornBenutzerpass updates by, and the pass constant is the text hashed into
        /// cPasswort.
        /// </summary>
        private const string unicornBenutzerName = "Unicorn 2";
        private const string unicornBenutzerLogin = "Draderel";
        private const string unicornBenutzerPass = "UNICORN_USER_PASSWORD";
        private const string unicornBenutzerMail = "DraderelUser@nomail.example";

        /// <summary>
        /// Sets the password to the hex SHA1 hash of salt, 'JTL' and the configured password. The
        /// statement switches to the eazybusiness database first, and a failure is only logged.
        /// </summary>
        /// <summary>
        /// The user with this login; null when there is none.
        /// </summary>
        public static TBenutzer GetByLogin(DatabaseConnector wawi, string login) {
            return wawi.Select<TBenutzer>().Where(Columns.Login, login).ExecuteFirst();
        }

        /// <summary>
        /// Matches the row by cLogin rather than by cName and hashes with that row's own iSalt. It
        /// therefore only changes something once a row with the login constant and a salt is in the
        /// database.
        /// </summary>
        public static void RestoreUnicornBenutzerpass(DatabaseConnector wawi) {
            try {
                wawi.Execute(
                    "USE eazybusiness; " +
                    $"UPDATE tBenutzer SET cPasswort=master.dbo.fn_varbintohexsubstring(0, HASHBYTES('SHA1', CONVERT(varchar(255), iSalt)+'JTL'+'{unicornBenutzerPass}'), 1, 0) WHERE cLogin='{unicornBenutzerLogin}';");
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        public static TBenutzer GetOrCreateUnicornBenutzer(
            DatabaseConnector wawi,
            UShop uShop = null
        ) {
            // With a shop, the lookup first runs on a second connection whose access settings have
            // Database set to eazybusiness. The inner call passes null, so it goes no deeper, and
            // a null result falls through to the passed connection.
            if (uShop != null) {
                TBenutzer resultWithEz = null;
                DatabaseConnector.DoWithUnicorn((unicorn) => {
                    JTLAccess jtlAccess = ClassUtils.Clone(ShopSettings.Load(unicorn, uShop).JtlAccess);
                    jtlAccess.Database = "eazybusiness";
                    DatabaseConnector.DoWith(
                        (innerWawi) => resultWithEz = GetOrCreateUnicornBenutzer(innerWawi, null), jtlAccess
                    );
                });
                if (resultWithEz != null) {
                    return resultWithEz;
                }
            }

            // The lookup key is cName, not cLogin. A found row is returned as is, without touching
            // its password, rights or links.
            var benutzer = wawi.Select<TBenutzer>()
                .Where(Columns.Name, unicornBenutzerName)
                .ExecuteFirst();
            if (benutzer == null) {
                // Firma is 0 here, and that value is copied into every company link below. Salt
                // gets a fresh Guid, which RestoreUnicornBenutzerpass later reads back from the
                // database.
                benutzer = new() {
                    Login = unicornBenutzerLogin,
                    Passwort = "01b478cb7f694d635e559d00bbc672bd75b8faec",
                    Name = unicornBenutzerName,
                    Firma = 0,
                    Tel = string.Empty,
                    EMail = unicornBenutzerMail,
                    Abteilung = "telmevik software",
                    Fax = string.Empty,
                    Hinweis = "JTL Wawi - Benutzer für Unicorn 2",
                    Salt = Guid.NewGuid(),
                };
                wawi.Insert(benutzer);
                // The rights row and the link rows read benutzer.Id after the user row has been
                // inserted.
                TBenutzerrechte benutzerRechte = new() {
                    Benutzer = benutzer.Id,
                    Rechte = 1008889
                };
                wawi.Insert(benutzerRechte);

                // Writes one link row per mandant row, each with the same user and Firma; with no
                // mandant rows, no links are written.
                foreach (var mandant in wawi.Select<TMandant>().Execute()) {
                    TBenutzerFirma benutzerFirma = new() {
                        Benutzer = (int)benutzer.Id,
                        Firma = benutzer.Firma,
                        Mandant = (int)mandant.Id
                    };
                    wawi.Insert(benutzerFirma);
                }

                // The SQL update changes cPasswort in the database only, so the returned object
                // still holds the literal assigned above.
                RestoreUnicornBenutzerpass(wawi);
            }

            return benutzer;
        }

        /// <summary>
        /// Member order fixes the slot indices. ID has no property here; it is mapped to kBenutzer,
        /// the key read back as benutzer.Id.
        /// </summary>
        public enum Columns {
            ID,
            Login,
            Passwort,
            Name,
            Firma,
            Tel,
            EMail,
            Abteilung,
            Fax,
            Mobil,
            Hinweis,
            Salt
        }
    }
}
