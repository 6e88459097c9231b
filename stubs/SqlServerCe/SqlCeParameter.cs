// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeParameter and its collection: named values (@name) handed to a command.
using System;
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter
    {
        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        // A parameter given a type but no value binds NULL.
        public SqlCeParameter(string name, SqlDbType dbType)
        {
            ParameterName = name;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public int Add(object value)
        {
            items.Add((SqlCeParameter)value);
            return items.Count - 1;
        }
    }
}
