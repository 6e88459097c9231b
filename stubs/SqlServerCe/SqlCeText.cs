// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which exists only on Windows and
// Windows CE; this one keeps the local database in SQLite through Mono.Data.Sqlite.
// Text comparison as SQL Server Compact does it for a Polish database: case-insensitive, Polish
// letter order. SQLite's own rules compare bytes and fold only ASCII letters, so text columns get
// the collation SQLCE_PL (see SqlCeSql) and LIKE is done here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    [SqliteFunction(Name = "SQLCE_PL", FuncType = FunctionType.Collation)]
    internal sealed class SqlCeCollation : SqliteFunction
    {
        internal static readonly CompareInfo Polish = new CultureInfo("pl-PL").CompareInfo;

        public override int Compare(string param1, string param2)
        {
            return Polish.Compare(param1, param2, CompareOptions.IgnoreCase);
        }
    }

    // x LIKE pattern: % any text, _ one character, [abc] / [^abc] one of / none of, ignoring case.
    [SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class SqlCeLike : SqliteFunction
    {
        static readonly Dictionary<string, Regex> cache = new Dictionary<string, Regex>();

        public override object Invoke(object[] args)
        {
            // SQLite calls like(pattern, text).
            if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull)
                return null;
            string pattern = Convert.ToString(args[0], CultureInfo.InvariantCulture);
            string text = Convert.ToString(args[1], CultureInfo.InvariantCulture);
            return ToRegex(pattern).IsMatch(text) ? 1 : 0;
        }

        static Regex ToRegex(string pattern)
        {
            lock (cache)
            {
                Regex r;
                if (cache.TryGetValue(pattern, out r))
                    return r;
                StringBuilder sb = new StringBuilder("^");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char c = pattern[i];
                    int close = c == '[' ? pattern.IndexOf(']', i + 1) : -1;
                    if (c == '%') sb.Append(".*");
                    else if (c == '_') sb.Append('.');
                    else if (close > i + 1)
                    {
                        string set = pattern.Substring(i + 1, close - i - 1);
                        bool not = set.StartsWith("^");
                        if (not) set = set.Substring(1);
                        sb.Append(not ? "[^" : "[").Append(set.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                        i = close;
                    }
                    else sb.Append(Regex.Escape(c.ToString()));
                }
                sb.Append('$');
                r = new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                if (cache.Count > 500) cache.Clear();
                cache[pattern] = r;
                return r;
            }
        }
    }
}
