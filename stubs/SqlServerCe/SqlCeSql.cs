// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// SqlCeSql: where SQLite differs from SQL Server Compact in what the program's SQL needs.
//  - The text is rewritten: INFORMATION_SCHEMA.TABLES is read from sqlite_master; a column
//    "INT IDENTITY (s,i)" becomes SQLite's autoincrement key; text columns get the Polish
//    case-insensitive collation. A date literal 'yyyy-MM-dd' becomes 'yyyy-MM-dd 00:00:00', the text
//    a datetime is stored as, so that it compares with datetime columns as SQL Server Compact's
//    conversion to datetime does (BETWEEN '2025-03-01' AND '2025-03-05' takes in 2025-03-05 00:00).
//  - Result columns get the types SQL Server Compact gives: by declared type (int Int32, bigint
//    Int64, money Decimal, bit Boolean, datetime DateTime, nvarchar/ntext String), COUNT(...) Int32,
//    SUM/MIN/MAX/AVG(column) the column's type, other expressions by their values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        static readonly Regex informationSchemaTables = new Regex(@"\bINFORMATION_SCHEMA\s*\.\s*TABLES\b", I);
        static readonly Regex ddl = new Regex(@"^\s*(CREATE\s+TABLE|ALTER\s+TABLE)\b", I);
        static readonly Regex identity = new Regex(@"\bINT(EGER)?\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+PRIMARY\s+KEY)?", I);
        static readonly Regex textType = new Regex(@"\b(nvarchar|nchar)\s*\(\s*\d+\s*\)|\bntext\b", I);
        static readonly Regex dateLiteral = new Regex(@"'(\d{4}-\d{2}-\d{2})'", I);
        static readonly Regex aggregate = new Regex(@"^\s*(count|sum|min|max|avg)\s*\(\s*(distinct\s+)?([\w\.\[\]\*]+)\s*\)", I);

        internal static string Translate(string sql)
        {
            string s = informationSchemaTables.Replace(sql,
                "(SELECT name COLLATE NOCASE AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table'" +
                " AND substr(name, 1, 7) <> 'sqlite_' AND name <> '" + SqlCeFile.PasswordTable + "')");
            s = dateLiteral.Replace(s, "'$1 00:00:00'");
            if (ddl.IsMatch(s))
            {
                s = identity.Replace(s, "INTEGER PRIMARY KEY AUTOINCREMENT");
                s = textType.Replace(s, "$0 COLLATE SQLCE_PL");
            }
            return s;
        }

        // The .NET type of a declared SQL Server Compact column type, null if not known.
        internal static Type DeclaredType(string decl)
        {
            if (string.IsNullOrEmpty(decl))
                return null;
            string t = decl.Trim().ToLowerInvariant();
            int cut = t.IndexOfAny(new char[] { '(', ' ' });
            if (cut > 0) t = t.Substring(0, cut);
            switch (t)
            {
                case "int":
                case "integer": return typeof(int);
                case "bigint": return typeof(long);
                case "smallint": return typeof(short);
                case "tinyint": return typeof(byte);
                case "bit": return typeof(bool);
                case "money":
                case "numeric":
                case "decimal": return typeof(decimal);
                case "float": return typeof(double);
                case "real": return typeof(float);
                case "datetime": return typeof(DateTime);
                case "nvarchar":
                case "nchar":
                case "ntext":
                case "varchar":
                case "char":
                case "text": return typeof(string);
                case "uniqueidentifier": return typeof(Guid);
                case "image":
                case "varbinary":
                case "binary": return typeof(byte[]);
            }
            return null;
        }

        // Reads every row of a result into a table whose columns have SQL Server Compact's types.
        internal static DataTable Read(SqliteDataReader r, string sql, SqlCeConnection connection)
        {
            int n = r.FieldCount;
            Type[] types = new Type[n];
            List<string> items = null;
            for (int i = 0; i < n; i++)
            {
                types[i] = DeclaredType(r.GetDataTypeName(i));
                if (types[i] == null)
                {
                    if (items == null) items = SelectList(sql);
                    if (items.Count == n)
                        types[i] = AggregateType(items[i], sql, connection);
                }
            }

            List<object[]> rows = new List<object[]>();
            while (r.Read())
            {
                object[] row = new object[n];
                for (int i = 0; i < n; i++)
                    row[i] = r.GetValue(i);
                rows.Add(row);
            }

            DataTable dt = new DataTable();
            for (int i = 0; i < n; i++)
            {
                if (types[i] == null)
                    types[i] = TypeOfValues(rows, i);
                string name = r.GetName(i);
                if (string.IsNullOrEmpty(name)) name = "Column" + (i + 1);
                string unique = name;
                for (int k = 1; dt.Columns.Contains(unique); k++) unique = name + k;
                dt.Columns.Add(unique, types[i]);
            }
            foreach (object[] row in rows)
            {
                for (int i = 0; i < n; i++)
                    row[i] = To(row[i], types[i]);
                dt.Rows.Add(row);
            }
            dt.AcceptChanges();
            return dt;
        }

        // COUNT is int; SUM, MIN, MAX and AVG of a column have that column's type.
        static Type AggregateType(string item, string sql, SqlCeConnection connection)
        {
            Match m = aggregate.Match(item);
            if (!m.Success)
                return null;
            if (m.Groups[1].Value.ToLowerInvariant() == "count")
                return typeof(int);
            string column = m.Groups[3].Value;
            int dot = column.LastIndexOf('.');
            if (dot >= 0) column = column.Substring(dot + 1);
            column = column.Trim('[', ']');
            return DeclaredType(connection.ColumnType(sql, column));
        }

        // Integers as int where they fit (SQL Server Compact's literals and int arithmetic), else bigint.
        static Type TypeOfValues(List<object[]> rows, int i)
        {
            Type t = null;
            foreach (object[] row in rows)
            {
                object v = row[i];
                if (v == null || v is DBNull) continue;
                Type vt = v.GetType();
                if (vt == typeof(long))
                    vt = ((long)v >= int.MinValue && (long)v <= int.MaxValue) ? typeof(int) : typeof(long);
                if (t == null || t == typeof(int) && vt != typeof(int))
                    t = vt;
                else if (t == typeof(long) && vt == typeof(double))
                    t = vt;
            }
            return t ?? typeof(object);
        }

        static object To(object v, Type t)
        {
            if (v == null || v is DBNull)
                return DBNull.Value;
            if (t == typeof(object) || t.IsInstanceOfType(v))
                return v;
            if (t == typeof(bool))
                return Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0;
            if (t == typeof(DateTime) && v is string)
                return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
            if (t == typeof(decimal) && v is double)
                return (decimal)(double)v;
            if (t == typeof(string))
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        // The expressions between the outermost SELECT and its FROM.
        internal static List<string> SelectList(string sql)
        {
            List<string> items = new List<string>();
            int depth = 0, start = -1;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    char end = c == '[' ? ']' : c;
                    int j = sql.IndexOf(end, i + 1);
                    i = j < 0 ? sql.Length : j;
                    continue;
                }
                if (c == '(') { depth++; continue; }
                if (c == ')') { depth--; continue; }
                if (depth != 0 || !(char.IsLetter(c) || c == '_') || (i > 0 && (char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_')))
                {
                    if (depth == 0 && c == ',' && start >= 0)
                    {
                        items.Add(sql.Substring(start, i - start).Trim());
                        start = i + 1;
                    }
                    continue;
                }
                int w = i;
                while (w < sql.Length && (char.IsLetterOrDigit(sql[w]) || sql[w] == '_')) w++;
                string word = sql.Substring(i, w - i).ToLowerInvariant();
                if (start < 0 && word == "select")
                    start = w;
                else if (start >= 0 && SkipSpaces(sql, start, i) == i && (word == "distinct" || word == "all"))
                    start = w;
                else if (start >= 0 && word == "from")
                {
                    items.Add(sql.Substring(start, i - start).Trim());
                    return items;
                }
                i = w - 1;
            }
            if (start >= 0)
                items.Add(sql.Substring(start).Trim());
            return items;
        }

        static int SkipSpaces(string s, int from, int to)
        {
            while (from < to && char.IsWhiteSpace(s[from])) from++;
            return from;
        }
    }
}
