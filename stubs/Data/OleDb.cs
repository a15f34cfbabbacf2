// Stands in for System.Data.OleDb with the Jet (Access) provider, which Mono does not implement: the members the code calls, running its Jet SQL on SQLite files through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection sqlite;
        string connectionString;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        // Jet form "Provider=...;Data Source=<file>"; only Data Source is used. |DataDirectory| is the program folder.
        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                string file = "";
                foreach (string part in value.Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                        file = part.Substring(eq + 1).Trim().Trim('"');
                }
                file = file.Replace("|DataDirectory|", AppDomain.CurrentDomain.BaseDirectory).Replace('\\', IO.Path.DirectorySeparatorChar);
                sqlite = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True;Default Timeout=30");
            }
        }

        public ConnectionState State { get { return sqlite == null ? ConnectionState.Closed : sqlite.State; } }
        /// <summary>
        /// Open with no connection string set fails here with a NullReferenceException, because
        /// sqlite is still null; System.Data.OleDb throws an InvalidOperationException instead.
        /// </summary>
        public void Open() { sqlite.Open(); }
        public void Close() { if (sqlite != null) sqlite.Close(); }
        public void Dispose() { try { Close(); } catch { } }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public object Value;
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = parameterName, Value = value };
            Add(p);
            return p;
        }
    }

    public class OleDbCommand : IDisposable
    {
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }   // TableDirect: CommandText names a table, read whole
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string cmdText) { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public int ExecuteNonQuery()
        {
            // Each execution locks the OleDbConnection object, so calls that share one connection
            // run one at a time; System.Data.OleDb takes no such lock. With no Connection set,
            // lock throws ArgumentNullException, where System.Data.OleDb throws
            // InvalidOperationException.
            lock (Connection) using (SqliteCommand c = ToSqlite()) return c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            lock (Connection) using (SqliteCommand c = ToSqlite()) return c.ExecuteScalar();
        }

        /// <summary>
        /// Empty, because each execution builds and disposes its own SqliteCommand, so the command
        /// holds nothing to release.
        /// </summary>
        public void Dispose() { }

        static readonly Regex nowMinus = new Regex(@"\bnow\(\)\s*-\s*([\w.]+)", RegexOptions.IgnoreCase);
        static readonly Regex now = new Regex(@"\bnow\(\)", RegexOptions.IgnoreCase);
        static readonly Regex updateJoin = new Regex(@"^\s*UPDATE\s+(\w+)\s+INNER\s+JOIN\s+(\w+)\s+ON\s+(.*?)\s+SET\s+(.*?)(?:\s+WHERE\s+(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex localDate = new Regex(@"^\s*\d{1,4}[./-]\d{1,2}[./-]\d{1,4}\s+\d{1,2}:\d{1,2}(:\d{1,2})?\s*$");

        // Jet SQL to SQLite: placeholders ? and @name outside quotes become @p0, @p1.. bound by position (as OleDb does,
        // ignoring names; extra values are ignored, missing ones are an error); now(), now()-date in days;
        // UPDATE a INNER JOIN b ON .. SET b.x = .. WHERE .. as UPDATE b SET x = .. FROM a WHERE (on) AND (where).
        internal SqliteCommand ToSqlite()
        {
            string sql = CommandType == CommandType.TableDirect ? "SELECT * FROM [" + CommandText + "]" : CommandText;
            sql = nowMinus.Replace(sql, "(julianday('now','localtime') - julianday($1))");
            sql = now.Replace(sql, "datetime('now','localtime')");
            Match m = updateJoin.Match(sql);
            if (m.Success)
            {
                string set = m.Groups[4].Value;
                string target = Regex.Match(set, @"^\s*(\w+)\.").Groups[1].Value;
                string other = target.Equals(m.Groups[1].Value, StringComparison.OrdinalIgnoreCase) ? m.Groups[2].Value : m.Groups[1].Value;
                set = Regex.Replace(set, @"(^|,)\s*" + target + @"\.(\w+)\s*=", "$1 $2 =", RegexOptions.IgnoreCase);
                sql = "UPDATE " + target + " SET " + set + " FROM " + other + " WHERE (" + m.Groups[3].Value + ")" + (m.Groups[5].Success ? " AND (" + m.Groups[5].Value + ")" : "");
            }
            StringBuilder sb = new StringBuilder();
            int n = 0;
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; sb.Append(ch); }
                else if (ch == '\'' || ch == '"') { quote = ch; sb.Append(ch); }
                else if (ch == '?' || ch == '@')
                {
                    if (ch == '@') while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_')) i++;
                    sb.Append("@p").Append(n++);
                }
                else sb.Append(ch);
            }
            if (n > Parameters.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
            SqliteCommand c = new SqliteCommand(sb.ToString(), Connection.sqlite);
            for (int i = 0; i < n; i++) c.Parameters.AddWithValue("@p" + i, ToSqliteValue(Parameters[i].Value));
            return c;
        }

        // Values as the SQLite columns store them so they read back as Jet's: dates as ISO text (also dates given
        // as local-format strings such as "13/12/2026 9:5:0" or "2026-12-13 9:5:0"), yes/no as 1/0.
        static object ToSqliteValue(object v)
        {
            DateTime d;
            if (v == null) return DBNull.Value;
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is uint) return (long)(uint)v;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (v is string && localDate.IsMatch((string)v)
                && (DateTime.TryParse((string)v, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                    || DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)))
                return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return v;
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }

        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) { SelectCommand = new OleDbCommand(selectCommandText, connection); }

        public int Fill(DataSet dataSet)
        {
            // Fills take the same connection lock as OleDbCommand's executions, so a fill never
            // overlaps a command on that connection; System.Data.OleDb takes no such lock.
            lock (SelectCommand.Connection) using (SqliteCommand c = SelectCommand.ToSqlite()) using (SqliteDataAdapter a = new SqliteDataAdapter(c)) return a.Fill(dataSet);
        }

        public int Fill(DataTable dataTable)
        {
            lock (SelectCommand.Connection) using (SqliteCommand c = SelectCommand.ToSqlite()) using (SqliteDataAdapter a = new SqliteDataAdapter(c)) return a.Fill(dataTable);
        }

        public void Dispose() { }
    }
}
