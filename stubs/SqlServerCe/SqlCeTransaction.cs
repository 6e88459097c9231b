// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeTransaction: a SQLite transaction on the connection that began it.
using System;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// SQL Server Compact's transaction is disposable and rolls back when disposed; this one has no
    /// Dispose.
    /// </summary>
    public sealed class SqlCeTransaction
    {
        internal readonly SqliteTransaction inner;

        internal SqlCeTransaction(SqliteTransaction inner)
        {
            this.inner = inner;
        }

        public void Commit()
        {
            try { inner.Commit(); }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }

        public void Rollback()
        {
            try { inner.Rollback(); }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }
    }
}
