// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeFile: the database file. The SQLite library here has no encryption, so the password is kept
// as a salted SHA-256 hash in a table of the file itself and checked on every open: a wrong password
// fails as it does under SQL Server Compact. The file counts its open connections, since compacting
// (and so changing the password) needs the database closed.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeFile
    {
        internal const string PasswordTable = "__sqlce_password";

        /// <summary>
        /// Counts only connections opened by this process through this class, so InUse cannot see
        /// the file held open by another process.
        /// </summary>
        static readonly Dictionary<string, int> openConnections = new Dictionary<string, int>();

        static SqlCeFile()
        {
            SqliteFunction.RegisterFunction(typeof(SqlCeCollation));
            SqliteFunction.RegisterFunction(typeof(SqlCeLike));
        }

        // "Data Source=...;Password=..." as SQL Server Compact reads it.
        internal static void Parse(string connectionString, out string path, out string password, out bool passwordGiven)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString ?? "";
            path = "";
            password = "";
            passwordGiven = false;
            foreach (string key in b.Keys)
            {
                string k = key.ToLowerInvariant();
                string v = Convert.ToString(b[key]);
                if (k == "data source" || k == "datasource")
                    path = v;
                else if (k == "password" || k == "pwd" || k == "ssce:database password")
                {
                    password = v;
                    passwordGiven = true;
                }
            }
        }

        static string Key(string path)
        {
            return Path.GetFullPath(path);
        }

        internal static void Opened(string path)
        {
            lock (openConnections)
            {
                int n;
                openConnections.TryGetValue(Key(path), out n);
                openConnections[Key(path)] = n + 1;
            }
        }

        internal static void Closed(string path)
        {
            lock (openConnections)
            {
                int n;
                if (openConnections.TryGetValue(Key(path), out n))
                {
                    if (n <= 1) openConnections.Remove(Key(path));
                    else openConnections[Key(path)] = n - 1;
                }
            }
        }

        internal static bool InUse(string path)
        {
            lock (openConnections)
                return openConnections.ContainsKey(Key(path));
        }

        static SqliteConnection OpenSqlite(string path)
        {
            SqliteConnection c = new SqliteConnection("Data Source=" + path);
            c.Open();
            return c;
        }

        internal static void Create(string path, string password)
        {
            if (File.Exists(path))
                throw new SqlCeException("The database file already exists. Database : " + path);
            try
            {
                using (SqliteConnection c = OpenSqlite(path))
                {
                    Exec(c, "CREATE TABLE " + PasswordTable + "(salt TEXT NOT NULL, hash TEXT NOT NULL)");
                    SetPassword(c, password);
                }
            }
            catch (SqliteException e)
            {
                throw SqlCeException.From(e);
            }
        }

        // Opens the file after checking the password.
        internal static SqliteConnection Open(string path, string password)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]");
            SqliteConnection c = null;
            try
            {
                c = OpenSqlite(path);
                string salt = null, hash = null;
                using (SqliteCommand cmd = c.CreateCommand())
                {
                    // A SQLite file made without this class has no password table. The query then
                    // fails and is reported as a corrupted file, even with an empty password,
                    // where SQL Server Compact would open an unprotected file.
                    cmd.CommandText = "SELECT salt, hash FROM " + PasswordTable;
                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            salt = r.GetString(0);
                            hash = r.GetString(1);
                        }
                    }
                }
                if (salt == null || Hash(salt, password) != hash)
                    throw new SqlCeException("The specified password does not match the database password. [ Data Source = " + path + " ]");
                return c;
            }
            catch (SqliteException e)
            {
                if (c != null) c.Dispose();
                throw new SqlCeException("The database file may be corrupted. [ Data Source = " + path + " ]", e);
            }
            catch
            {
                if (c != null) c.Dispose();
                throw;
            }
        }

        internal static void SetPassword(SqliteConnection c, string password)
        {
            byte[] s = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(s);
            string salt = Convert.ToBase64String(s);
            Exec(c, "DELETE FROM " + PasswordTable);
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = "INSERT INTO " + PasswordTable + "(salt, hash) VALUES (@salt, @hash)";
                cmd.Parameters.Add(new SqliteParameter("@salt", salt));
                cmd.Parameters.Add(new SqliteParameter("@hash", Hash(salt, password)));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A null password hashes the same as an empty one, so a database made with either opens
        /// with either.
        /// </summary>
        static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + (password ?? ""))));
        }

        internal static void Exec(SqliteConnection c, string sql)
        {
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
