// Stand-in for System.Data.OleDb with the Jet/Access engine (Microsoft.Jet.OLEDB.4.0), which do
// not exist under Mono (Mono's own System.Data.OleDb throws NotImplementedException, even from its
// finalizer). Compiled into the program, these types are used in place of the framework's
// (CS0436). Only the members AccessHelp calls; they hand on to SQLite through Mono.Data.Sqlite.
// - Of the Jet connection string only "Data Source" is used. Provider, Engine Type and
//   "Jet OLEDB:Database Password" are ignored: the password has no counterpart in SQLite here, the
//   file is not encrypted.
// - The SQL runs as given; "?" parameters are bound by position, unnamed.
// - A date parameter (OleDbType.Date or a DateTime value) is bound as text the way the program
//   stores dates, "yyyy-MM-dd" at midnight, else "yyyy-MM-dd HH:mm:ss", so that text comparisons
//   such as BETWEEN find records on the first and the last day of a range, as Jet does.
// - Close/Dispose of a connection also ends the readers opened on it, so the file is not kept
//   open (the program copies, replaces and deletes it).
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Date = 7
    }

    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection sqlite;
        private readonly List<IDisposable> openReaders = new List<IDisposable>();

        public OleDbConnection(string connectionString)
        {
            SqliteConnectionStringBuilder sb = new SqliteConnectionStringBuilder();
            sb.DataSource = DataSourceOf(connectionString);
            sb.FailIfMissing = true;
            sqlite = new SqliteConnection(sb.ConnectionString);
        }

        // The file path of a Jet connection string; '\' becomes '/' where that is the separator.
        internal static string DataSourceOf(string connectionString)
        {
            DbConnectionStringBuilder sb = new DbConnectionStringBuilder();
            sb.ConnectionString = connectionString;
            string path = sb.ContainsKey("Data Source") ? sb["Data Source"].ToString() : string.Empty;
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            foreach (IDisposable d in openReaders)
            {
                d.Dispose();
            }
            openReaders.Clear();
            sqlite.Close();
        }

        public void Dispose()
        {
            Close();
            sqlite.Dispose();
        }

        public OleDbCommand CreateCommand()
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = this;
            return cmd;
        }

        internal void Track(IDisposable reader)
        {
            openReaders.Add(reader);
        }

        // TABLE_NAME (and TABLE_TYPE "TABLE") of every user table; the restrictions are not used.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable dt = new DataTable("Tables");
            using (SqliteCommand cmd = sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master"
                    + " WHERE type = 'table' AND name NOT LIKE 'sqlite_%'";
                using (SqliteDataReader dr = cmd.ExecuteReader())
                {
                    dt.Load(dr);
                }
            }
            return dt;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbCommand()
        {
            Parameters = new OleDbParameterCollection();
            CommandType = CommandType.Text;
        }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = Connection.sqlite.CreateCommand();
            cmd.CommandText = CommandText;
            foreach (OleDbParameter p in Parameters)
            {
                cmd.Parameters.Add(new SqliteParameter { Value = p.SqliteValue() });
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = ToSqlite();
            OleDbDataReader dr = new OleDbDataReader(cmd, cmd.ExecuteReader());
            Connection.Track(dr);
            return dr;
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteCommand cmd;
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteCommand cmd, SqliteDataReader reader)
        {
            this.cmd = cmd;
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public object GetValue(int ordinal)
        {
            return reader.GetValue(ordinal);
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }

        public void Close()
        {
            reader.Close();
            cmd.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }

        // Opens and closes the connection itself when it is not open, as DbDataAdapter does.
        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand cmd = SelectCommand.ToSqlite())
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
            {
                return da.Fill(dataSet);
            }
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbParameter
    {
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }

        internal object SqliteValue()
        {
            if (Value is DateTime || (OleDbType == OleDbType.Date && Value != null && Value != DBNull.Value))
            {
                DateTime dt = Convert.ToDateTime(Value, CultureInfo.InvariantCulture);
                return dt.ToString(dt.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Value;
        }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        // The name is not used: parameters are bound by position.
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter { Value = value };
            Add(p);
            return p;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter { OleDbType = oleDbType };
            Add(p);
            return p;
        }
    }
}
