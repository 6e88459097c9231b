/*
 * Keeps one password-protected SQL Server Compact database file open through a single connection
 * and runs the program's SQL on it. The constructor creates the file if it does not exist, then
 * opens it. Every command runs on the open connection and joins the transaction held in a field
 * while one is in progress. Compact and zmienHaslo close the connection, let SqlCeEngine rewrite
 * the closed file, and reopen it in finally so the object stays usable after a failure.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;

namespace SubiektGTMobile.localDB
{
    /// <summary>
    /// Lokalna baza danych SQL Server Compact (SubiektGT.sdf) chroniona hasłem.
    /// </summary>
    public class DataBase
    {
        private string path;
        /// <summary>
        /// The current password; every reopen builds its connection string from this field.
        /// </summary>
        private string haslo;
        /// <summary>
        /// Null between CloseDatabase and Open; commands need it open.
        /// </summary>
        private SqlCeConnection conn;
        /// <summary>
        /// Null outside a transaction; CreateCommand attaches it to each command, so commands run
        /// between BeginTransaction and CommitTransaction or RollBack share it.
        /// </summary>
        private SqlCeTransaction transaction;

        /// <summary>
        /// Otwiera bazę danych, a gdy pliku nie ma, zakłada nową z podanym hasłem.
        /// Złe hasło kończy się wyjątkiem SqlCeException.
        /// </summary>
        public DataBase(string path, string password)
        {
            this.path = path;
            this.haslo = password;
            if (!File.Exists(path))
            {
                using (SqlCeEngine engine = new SqlCeEngine(ConnectionString(password)))
                {
                    engine.CreateDatabase();
                }
            }
            Open();
        }

        public string Path
        {
            get { return path; }
        }

        private string ConnectionString(string password)
        {
            // The values are joined as given, e.g. path "a.sdf" and password "x" give "Data
            // Source=a.sdf;Password=x;".
            return "Data Source=" + path + ";Password=" + password + ";";
        }

        private void Open()
        {
            SqlCeConnection c = new SqlCeConnection(ConnectionString(haslo));
            c.Open();
            // Set only after Open succeeded, so a failed open leaves the field unchanged.
            conn = c;
        }

        private SqlCeCommand CreateCommand(string sql, object[] parameters)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql, conn);
            cmd.Transaction = transaction;
            if (parameters != null)
                foreach (object p in parameters)
                    cmd.Parameters.Add(p);
            return cmd;
        }

        public int RunSQLNonQuery(string sql, params object[] parameters)
        {
            using (SqlCeCommand cmd = CreateCommand(sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public DataTable RunSqlQuery(string sql, params object[] parameters)
        {
            using (SqlCeCommand cmd = CreateCommand(sql, parameters))
            using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public object RunSqlQueryScalar(string sql, params object[] parameters)
        {
            using (SqlCeCommand cmd = CreateCommand(sql, parameters))
            {
                return cmd.ExecuteScalar();
            }
        }

        public bool tableExists(string name)
        {
            // COUNT(*) comes back as int, which the cast needs.
            return (int)RunSqlQueryScalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @name",
                new SqlCeParameter("@name", name)) > 0;
        }

        /// <summary>
        /// Tworzy tabelę o podanych definicjach kolumn, np. "kh_Id int PRIMARY KEY".
        /// </summary>
        public void createTable(string name, params string[] columns)
        {
            // E.g. createTable("kh", "kh_Id int", "kh_Nazwa nvarchar(50)") runs "CREATE TABLE
            // kh(kh_Id int, kh_Nazwa nvarchar(50))".
            RunSQLNonQuery("CREATE TABLE " + name + "(" + string.Join(", ", columns) + ")");
        }

        public void BeginTransaction()
        {
            transaction = conn.BeginTransaction();
        }

        public void CommitTransaction()
        {
            // Does nothing without a transaction; clearing the field makes later commands run
            // outside any transaction.
            if (transaction != null)
            {
                transaction.Commit();
                transaction = null;
            }
        }

        public void RollBack()
        {
            if (transaction != null)
            {
                transaction.Rollback();
                transaction = null;
            }
        }

        /// <summary>
        /// Kompaktuje bazę danych (baza musi być na ten czas zamknięta).
        /// </summary>
        public void Compact()
        {
            // The engine works on the file only while no connection holds it open.
            CloseDatabase();
            try
            {
                using (SqlCeEngine engine = new SqlCeEngine(ConnectionString(haslo)))
                {
                    // A null destination compacts the file in place.
                    engine.Compact(null);
                }
            }
            finally
            {
                // Reopens even when compacting failed; the exception still reaches the caller.
                Open();
            }
        }

        public void CloseDatabase()
        {
            transaction = null;
            if (conn != null)
            {
                conn.Close();
                conn = null;
            }
        }

        /// <summary>
        /// Zmienia hasło bazy danych. Zwraca false, gdy się to nie udało.
        /// </summary>
        public bool zmienHaslo(string noweHaslo)
        {
            CloseDatabase();
            try
            {
                using (SqlCeEngine engine = new SqlCeEngine(ConnectionString(haslo)))
                {
                    // Compacting rewrites the file under the password given in the destination
                    // connection string.
                    engine.Compact("Data Source=;Password=" + noweHaslo + ";");
                }
                // Updated only after Compact succeeded, so the reopen in finally uses the new
                // password on success and the old one on failure.
                haslo = noweHaslo;
                return true;
            }
            catch (SqlCeException)
            {
                // Only SqlCeException becomes false; other exceptions propagate after the reopen.
                return false;
            }
            finally
            {
                Open();
            }
        }

        public static void deleteDatabase(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }
    }
}
