// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeDataAdapter: fills a DataTable with the rows of its select command.
using System;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : IDisposable
    {
        readonly SqlCeCommand selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            DataTable result = selectCommand.ExecuteTable();
            foreach (DataColumn c in result.Columns)
                if (!dataTable.Columns.Contains(c.ColumnName))
                    dataTable.Columns.Add(c.ColumnName, c.DataType);
            dataTable.BeginLoadData();
            foreach (DataRow r in result.Rows)
            {
                DataRow row = dataTable.NewRow();
                foreach (DataColumn c in result.Columns)
                    row[c.ColumnName] = r[c];
                dataTable.Rows.Add(row);
            }
            dataTable.EndLoadData();
            dataTable.AcceptChanges();
            return result.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
