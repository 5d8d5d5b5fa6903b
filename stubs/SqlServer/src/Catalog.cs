// Stand-in for Microsoft SQL Server: the catalog views the programs read (sysobjects, syscolumns, sysdatabases,
// sys.*, INFORMATION_SCHEMA.*), made as temporary tables from SQLite's own schema just before a statement reads them.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Catalog
    {
        private static string Objects(string n) => n + " NOT LIKE 'sqlite\\_%' ESCAPE '\\' AND " + n + " NOT LIKE '\\_\\_%' ESCAPE '\\'";
        private static readonly string UserObjects = Objects("name");
        private const string Created = "'2020-01-01 00:00:00.000'";

        public static void Refresh(SqlSession session, SqliteConnection conn, ICollection<string> tables)
        {
            foreach (var table in tables)
            {
                string sql;
                switch (table)
                {
                    case "__sysobjects":
                        // Every object gets the same fixed creation date, uid 1 and schema 1 here,
                        // unlike SQL Server, which records each object's own.
                        sql = @"CREATE TEMP TABLE __sysobjects (name TEXT COLLATE NOCASE, id INTEGER, object_id INTEGER, xtype TEXT COLLATE NOCASE,
                                  type TEXT COLLATE NOCASE, type_desc TEXT, uid INTEGER, schema_id INTEGER, parent_obj INTEGER, parent_object_id INTEGER,
                                  crdate TEXT, create_date TEXT, modify_date TEXT, is_ms_shipped INTEGER, category INTEGER);
                                INSERT INTO __sysobjects SELECT name, tsql_objid(name), tsql_objid(name), t, t, d, 1, 1, 0, 0, " + Created + ", " + Created + ", " + Created + @", 0, 0 FROM
                                  (SELECT name, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS t, CASE type WHEN 'table' THEN 'USER_TABLE' ELSE 'VIEW' END AS d
                                   FROM main.sqlite_master WHERE type IN ('table', 'view') AND " + UserObjects + @"
                                   UNION ALL SELECT name, 'U', 'USER_TABLE' FROM temp.sqlite_master WHERE type = 'table' AND " + UserObjects + @"
                                   UNION ALL SELECT name, type, CASE type WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'TR' THEN 'SQL_TRIGGER' ELSE 'SQL_SCALAR_FUNCTION' END FROM main.__procedures);";
                        break;
                    case "__syscolumns":
                        // Length and max_length are always -1 and the type ids always 0 here,
                        // unlike SQL Server, which reports each column's size and type.
                        sql = @"CREATE TEMP TABLE __syscolumns (id INTEGER, object_id INTEGER, name TEXT COLLATE NOCASE, colid INTEGER, column_id INTEGER,
                                  type_name TEXT, length INTEGER, max_length INTEGER, isnullable INTEGER, is_nullable INTEGER, is_identity INTEGER, xtype INTEGER, system_type_id INTEGER, user_type_id INTEGER);
                                INSERT INTO __syscolumns SELECT tsql_objid(m.name), tsql_objid(m.name), p.name, p.cid + 1, p.cid + 1, p.type,
                                  -1, -1, 1 - p.""notnull"", 1 - p.""notnull"", CASE WHEN p.pk = 1 AND p.type = 'INTEGER' AND m.sql LIKE '%AUTOINCREMENT%' THEN 1 ELSE 0 END, 0, 0, 0
                                FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') AND " + Objects("m.name") + ";";
                        break;
                    case "__sysindexes":
                        // Every index shows as type 2 and never as a primary key here, unlike SQL
                        // Server, which reports each index's own kind.
                        sql = @"CREATE TEMP TABLE __sysindexes (name TEXT COLLATE NOCASE, object_id INTEGER, id INTEGER, index_id INTEGER, indid INTEGER, type INTEGER, is_unique INTEGER, is_primary_key INTEGER);
                                INSERT INTO __sysindexes SELECT substr(name, length(tbl_name) + 3), tsql_objid(tbl_name), tsql_objid(tbl_name), rowid, rowid, 2,
                                  CASE WHEN sql LIKE 'CREATE UNIQUE%' THEN 1 ELSE 0 END, 0 FROM main.sqlite_master WHERE type = 'index' AND sql IS NOT NULL;";
                        break;
                    case "__is_tables":
                        sql = @"CREATE TEMP TABLE __is_tables (TABLE_CATALOG TEXT COLLATE NOCASE, TABLE_SCHEMA TEXT COLLATE NOCASE, TABLE_NAME TEXT COLLATE NOCASE, TABLE_TYPE TEXT);
                                INSERT INTO __is_tables SELECT $db, 'dbo', name, CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END
                                FROM main.sqlite_master WHERE type IN ('table', 'view') AND " + UserObjects + ";";
                        break;
                    case "__is_columns":
                        sql = @"CREATE TEMP TABLE __is_columns (TABLE_CATALOG TEXT COLLATE NOCASE, TABLE_SCHEMA TEXT COLLATE NOCASE, TABLE_NAME TEXT COLLATE NOCASE,
                                  COLUMN_NAME TEXT COLLATE NOCASE, ORDINAL_POSITION INTEGER, COLUMN_DEFAULT TEXT, IS_NULLABLE TEXT, DATA_TYPE TEXT COLLATE NOCASE,
                                  CHARACTER_MAXIMUM_LENGTH INTEGER, NUMERIC_PRECISION INTEGER, NUMERIC_SCALE INTEGER);
                                INSERT INTO __is_columns SELECT $db, 'dbo', m.name, p.name, p.cid + 1, p.dflt_value, CASE p.""notnull"" WHEN 1 THEN 'NO' ELSE 'YES' END,
                                  CASE WHEN p.type = 'INTEGER' THEN 'int' WHEN instr(p.type, '(') > 0 THEN substr(p.type, 1, instr(p.type, '(') - 1) WHEN p.type = '' THEN 'nvarchar' ELSE p.type END,
                                  CASE WHEN instr(p.type, 'char') > 0 THEN (CASE WHEN instr(p.type, '(') > 0 THEN CAST(substr(p.type, instr(p.type, '(') + 1) AS INTEGER) ELSE -1 END) END,
                                  NULL, NULL
                                FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') AND " + Objects("m.name") + ";";
                        break;
                    case "__is_routines":
                        sql = @"CREATE TEMP TABLE __is_routines (ROUTINE_CATALOG TEXT, ROUTINE_SCHEMA TEXT, ROUTINE_NAME TEXT COLLATE NOCASE, ROUTINE_TYPE TEXT, ROUTINE_DEFINITION TEXT);
                                INSERT INTO __is_routines SELECT $db, 'dbo', name, CASE type WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END, definition FROM main.__procedures WHERE type IN ('P', 'FN');";
                        break;
                    case "__schemas":
                        sql = @"CREATE TEMP TABLE __schemas (name TEXT COLLATE NOCASE, schema_id INTEGER, principal_id INTEGER);
                                INSERT INTO __schemas VALUES ('dbo', 1, 1), ('guest', 2, 2), ('INFORMATION_SCHEMA', 3, 3), ('sys', 4, 4);";
                        break;
                    case "__database_principals":
                        sql = @"CREATE TABLE IF NOT EXISTS main.__users (name TEXT PRIMARY KEY COLLATE NOCASE, created TEXT);
                                CREATE TEMP TABLE __database_principals (name TEXT COLLATE NOCASE, principal_id INTEGER, type TEXT, type_desc TEXT, default_schema_name TEXT, create_date TEXT);
                                INSERT INTO __database_principals VALUES ('public', 0, 'R', 'DATABASE_ROLE', NULL, " + Created + "), ('dbo', 1, 'S', 'SQL_USER', 'dbo', " + Created + @"),
                                  ('guest', 2, 'S', 'SQL_USER', 'guest', " + Created + @");
                                INSERT INTO __database_principals SELECT name, 4 + rowid, 'S', 'SQL_USER', 'dbo', created FROM main.__users;";
                        break;
                    case "__server_principals":
                        sql = @"CREATE TEMP TABLE __server_principals (name TEXT COLLATE NOCASE, loginname TEXT COLLATE NOCASE, principal_id INTEGER, type TEXT, type_desc TEXT,
                                  is_disabled INTEGER, default_database_name TEXT, create_date TEXT);
                                INSERT INTO __server_principals VALUES ('sa', 'sa', 1, 'S', 'SQL_LOGIN', 0, 'master', " + Created + "), ('public', 'public', 2, 'R', 'SERVER_ROLE', 0, NULL, " + Created + @"),
                                  ('sysadmin', 'sysadmin', 3, 'R', 'SERVER_ROLE', 0, NULL, " + Created + ");";
                        break;
                    case "__sysdatabases":
                        sql = @"CREATE TEMP TABLE __sysdatabases (name TEXT COLLATE NOCASE, dbid INTEGER, database_id INTEGER, state INTEGER, state_desc TEXT, status INTEGER,
                                  filename TEXT, physical_name TEXT, crdate TEXT, create_date TEXT, compatibility_level INTEGER, recovery_model_desc TEXT, user_access_desc TEXT, is_read_only INTEGER);";
                        break;
                    case "__master_files":
                        sql = @"CREATE TEMP TABLE __master_files (database_id INTEGER, file_id INTEGER, name TEXT COLLATE NOCASE, physical_name TEXT, type INTEGER, type_desc TEXT, size INTEGER, state_desc TEXT);";
                        break;
                    default:
                        continue;
                }
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "DROP TABLE IF EXISTS temp." + table + "; " + sql;
                    cmd.Parameters.AddWithValue("$db", session.Database);
                    cmd.ExecuteNonQuery();
                }
                if (table == "__sysdatabases" || table == "__master_files" || table == "__server_principals") FillServerWide(session, conn, table);
            }
        }

        private static void FillServerWide(SqlSession session, SqliteConnection conn, string table)
        {
            var dbs = session.ServerRef.Databases();
            using (var cmd = conn.CreateCommand())
            {
                if (table == "__server_principals")
                {
                    using (var m = session.Connection("master").CreateCommand())
                    {
                        m.CommandText = "CREATE TABLE IF NOT EXISTS __logins (name TEXT PRIMARY KEY COLLATE NOCASE, created TEXT); SELECT name, created FROM __logins";
                        using (var r = m.ExecuteReader())
                        {
                            int id = 100;
                            while (r.Read())
                            {
                                cmd.Parameters.Clear();
                                cmd.CommandText = "INSERT INTO temp.__server_principals VALUES ($n, $n, $i, 'S', 'SQL_LOGIN', 0, 'master', $c)";
                                cmd.Parameters.AddWithValue("$n", r.GetString(0));
                                cmd.Parameters.AddWithValue("$i", id++);
                                cmd.Parameters.AddWithValue("$c", r.IsDBNull(1) ? "" : r.GetString(1));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    return;
                }
                for (int i = 0; i < dbs.Count; i++)
                {
                    string mdf = Path.Combine(session.ServerRef.DataFolder, dbs[i] + ".mdf");
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("$n", dbs[i]);
                    cmd.Parameters.AddWithValue("$i", i + 1);
                    cmd.Parameters.AddWithValue("$f", mdf);
                    cmd.Parameters.AddWithValue("$l", Path.Combine(session.ServerRef.DataFolder, dbs[i] + "_log.ldf"));
                    // Every database shows the same state, level, recovery model and file size
                    // here, unlike SQL Server, which reports each database's own settings.
                    cmd.CommandText = table == "__sysdatabases"
                        ? "INSERT INTO temp.__sysdatabases VALUES ($n, $i, $i, 0, 'ONLINE', 0, $f, $f, " + Created + ", " + Created + ", 150, 'SIMPLE', 'MULTI_USER', 0)"
                        : "INSERT INTO temp.__master_files VALUES ($i, 1, $n, $f, 0, 'ROWS', 1024, 'ONLINE'), ($i, 2, $n || '_log', $l, 1, 'LOG', 1024, 'ONLINE')";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
