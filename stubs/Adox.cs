// Stand-in for the COM libraries ADOX (Microsoft ADO Ext. for DDL and Security) and ADODB
// (Microsoft ActiveX Data Objects), which do not exist under Mono. Only the members that
// AccessHelp.CreateAccessDb/CreateAccessTab and Form1_Load call. The database is an SQLite file
// (see stubs/OleDb.cs): Catalog.Create makes the file, Tables.Append runs CREATE TABLE through the
// connection given as ActiveConnection. Every column is made as nullable TEXT (the program only
// creates text columns), COLLATE NOCASE because Jet compares text without regard to case; Type,
// DefinedSize and Attributes are kept but not used.
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adVarWChar = 202,
        adLongVarWChar = 203
    }

    public enum ColumnAttributesEnum
    {
        adColNullable = 2
    }

    public class Catalog
    {
        public object ActiveConnection { get; set; }

        public Tables Tables { get; private set; }

        public Catalog()
        {
            Tables = new Tables(this);
        }

        // Like Jet: creates a new, empty database file (an existing file is an error) and connects to it.
        public object Create(string connStr)
        {
            string path = OleDbConnection.DataSourceOf(connStr);
            if (File.Exists(path))
            {
                throw new IOException("Database already exists: " + path);
            }
            Mono.Data.Sqlite.SqliteConnection.CreateFile(path);
            ADODB.Connection cn = new ADODB.ConnectionClass();
            cn.Open(connStr, null, null, (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
            ActiveConnection = cn;
            return cn;
        }
    }

    public class Tables
    {
        private readonly Catalog catalog;

        internal Tables(Catalog catalog)
        {
            this.catalog = catalog;
        }

        public void Append(object Item)
        {
            Table table = (Table)Item;
            ADODB.Connection cn = catalog.ActiveConnection as ADODB.Connection;
            if (cn == null || cn.ConnectionString == null)
            {
                throw new InvalidOperationException("Catalog.ActiveConnection is not an open connection.");
            }
            List<string> cols = new List<string>();
            foreach (Column column in table.Columns)
            {
                cols.Add("[" + column.Name + "] TEXT COLLATE NOCASE");
            }
            using (OleDbConnection conn = new OleDbConnection(cn.ConnectionString))
            {
                OleDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE [" + table.Name + "] (" + string.Join(", ", cols) + ")";
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }

    public class Table
    {
        public string Name { get; set; }

        public Columns Columns { get; private set; }

        public Table()
        {
            Columns = new Columns();
        }
    }

    public class Columns : List<Column>
    {
        public void Append(object Item, DataTypeEnum Type = DataTypeEnum.adVarWChar, int DefinedSize = 0)
        {
            Column column = (Column)Item;
            column.Type = Type;
            column.DefinedSize = DefinedSize;
            Add(column);
        }
    }

    public class Column
    {
        public string Name { get; set; }
        public DataTypeEnum Type { get; set; }
        public int DefinedSize { get; set; }
        public ColumnAttributesEnum Attributes { get; set; }
        public Catalog ParentCatalog { get; set; }
    }
}

namespace ADODB
{
    public enum ConnectOptionEnum
    {
        adConnectUnspecified = -1
    }

    public interface Connection
    {
        string ConnectionString { get; }
        void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = (int)ConnectOptionEnum.adConnectUnspecified);
        void Close();
    }

    // Holds only the connection string: every statement opens and closes its own SQLite
    // connection, so nothing keeps the file open; Close forgets the string.
    public class ConnectionClass : Connection
    {
        public string ConnectionString { get; private set; }

        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = (int)ConnectOptionEnum.adConnectUnspecified)
        {
            string path = OleDbConnection.DataSourceOf(ConnectionString);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            }
            this.ConnectionString = ConnectionString;
        }

        public void Close()
        {
            ConnectionString = null;
        }
    }
}
