// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeConnection: an open database file ("Data Source=path;Password=..."); opening it with a wrong
// password or a missing file fails with SqlCeException.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Unlike SQL Server Compact's SqlCeConnection, this class is not a DbConnection, so it cannot
    /// be passed where a DbConnection or IDbConnection is wanted.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        readonly string connectionString;
        string path;
        internal SqliteConnection sqlite;

        // table -> column -> declared type, read again when the schema changes
        Dictionary<string, Dictionary<string, string>> schema;
        long schemaVersion = -1;

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
            if (sqlite != null)
                throw new InvalidOperationException("The connection is already open.");
            string password;
            bool passwordGiven;
            SqlCeFile.Parse(connectionString, out path, out password, out passwordGiven);
            sqlite = SqlCeFile.Open(path, password);
            SqlCeFile.Opened(path);
        }

        public void Close()
        {
            if (sqlite == null)
                return;
            sqlite.Dispose();
            sqlite = null;
            schema = null;
            SqlCeFile.Closed(path);
        }

        public void Dispose()
        {
            Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            try { return new SqlCeTransaction(Sqlite.BeginTransaction()); }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (sqlite == null)
                    throw new InvalidOperationException("The connection is not open.");
                return sqlite;
            }
        }

        // The declared type of a column of one of the tables the statement names.
        internal string ColumnType(string sql, string column)
        {
            long version = Convert.ToInt64(Scalar("PRAGMA schema_version"));
            if (schema == null || version != schemaVersion)
            {
                schema = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                List<string> tables = new List<string>();
                using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type IN ('table', 'view')", sqlite))
                using (SqliteDataReader r = cmd.ExecuteReader())
                    while (r.Read()) tables.Add(r.GetString(0));
                foreach (string t in tables)
                {
                    Dictionary<string, string> cols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(\"" + t.Replace("\"", "\"\"") + "\")", sqlite))
                    using (SqliteDataReader r = cmd.ExecuteReader())
                        while (r.Read()) cols[Convert.ToString(r["name"])] = Convert.ToString(r["type"]);
                    schema[t] = cols;
                }
                schemaVersion = version;
            }
            foreach (KeyValuePair<string, Dictionary<string, string>> t in schema)
            {
                string decl;
                if (t.Value.TryGetValue(column, out decl) &&
                    System.Text.RegularExpressions.Regex.IsMatch(sql, @"(?<![\w])" + System.Text.RegularExpressions.Regex.Escape(t.Key) + @"(?![\w])",
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    return decl;
            }
            return null;
        }

        object Scalar(string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, sqlite))
                return cmd.ExecuteScalar();
        }
    }
}
