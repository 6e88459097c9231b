// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeException: every failure of the database engine (bad SQL, broken constraint, wrong password,
// missing file) reaches the caller as this type, as it does under SQL Server Compact.
using System;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        internal SqlCeException(string message) : base(message)
        {
        }

        internal SqlCeException(string message, Exception inner) : base(message, inner)
        {
        }

        // The SQLite message with its "SQLite error" heading left off.
        internal static SqlCeException From(Mono.Data.Sqlite.SqliteException e)
        {
            string message = e.Message;
            int nl = message.IndexOf('\n');
            if (message.StartsWith("SQLite error") && nl >= 0)
                message = message.Substring(nl + 1).Trim();
            return new SqlCeException(message, e);
        }
    }
}
