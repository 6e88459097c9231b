// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeEngine: creates a database file and compacts it. Compacting rewrites the file with its data
// (SQLite's VACUUM INTO), in place or to another file, and may give it a new password; it needs the
// database closed, as SQL Server Compact does.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            string path, password;
            bool passwordGiven;
            SqlCeFile.Parse(connectionString, out path, out password, out passwordGiven);
            SqlCeFile.Create(path, password);
        }

        // destConnectionString: null or without a Data Source compacts in place; its Password, when
        // given, becomes the password of the compacted database, else the password stays.
        public void Compact(string destConnectionString)
        {
            string path, password, destPath = "", destPassword = null;
            bool passwordGiven, destPasswordGiven = false;
            SqlCeFile.Parse(connectionString, out path, out password, out passwordGiven);
            if (destConnectionString != null)
                SqlCeFile.Parse(destConnectionString, out destPath, out destPassword, out destPasswordGiven);
            if (!destPasswordGiven)
                destPassword = password;
            bool inPlace = destPath.Length == 0;
            if (!inPlace && File.Exists(destPath))
                throw new SqlCeException("The database file already exists. Database : " + destPath);
            // Only connections opened by this process are counted. SQL Server Compact also refuses
            // when another process has the file open.
            if (SqlCeFile.InUse(path))
                throw new SqlCeException("There is a file sharing violation. A different process might be using the file. [ " + path + " ]");

            string temp = path + ".compact";
            if (File.Exists(temp)) File.Delete(temp);
            try
            {
                using (SqliteConnection source = SqlCeFile.Open(path, password))
                    SqlCeFile.Exec(source, "VACUUM INTO '" + temp.Replace("'", "''") + "'");
                using (SqliteConnection c = SqlCeFile.Open(temp, password))
                    SqlCeFile.SetPassword(c, destPassword);
            }
            catch (SqliteException e)
            {
                if (File.Exists(temp)) File.Delete(temp);
                throw SqlCeException.From(e);
            }
            if (inPlace)
            {
                File.Delete(path);
                File.Move(temp, path);
            }
            else
                File.Move(temp, destPath);
        }

        public void Dispose()
        {
        }
    }
}
