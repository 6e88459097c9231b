// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeCommand: one SQL statement with its @parameters, run on SQLite after SqlCeSql has mended
// what SQLite reads otherwise; results come back with SQL Server Compact's column types.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        readonly string commandText;
        readonly SqlCeConnection connection;
        readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public SqlCeTransaction Transaction { get; set; }

        public int ExecuteNonQuery()
        {
            try
            {
                using (SqliteCommand cmd = Prepare())
                    return cmd.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                throw SqlCeException.From(e);
            }
        }

        // The first column of the first row, null when there is no row.
        public object ExecuteScalar()
        {
            DataTable dt = ExecuteTable();
            return dt.Rows.Count > 0 && dt.Columns.Count > 0 ? dt.Rows[0][0] : null;
        }

        internal DataTable ExecuteTable()
        {
            try
            {
                using (SqliteCommand cmd = Prepare())
                using (SqliteDataReader r = cmd.ExecuteReader())
                    return SqlCeSql.Read(r, cmd.CommandText, connection);
            }
            catch (SqliteException e)
            {
                throw SqlCeException.From(e);
            }
        }

        SqliteCommand Prepare()
        {
            SqliteCommand cmd = new SqliteCommand(SqlCeSql.Translate(commandText), connection.Sqlite);
            if (Transaction != null)
                cmd.Transaction = Transaction.inner;
            foreach (SqlCeParameter p in parameters.items)
                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            return cmd;
        }

        public void Dispose()
        {
        }
    }
}
