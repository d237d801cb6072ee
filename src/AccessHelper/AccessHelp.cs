/*
 * Wraps Jet OLE DB access to password-protected Access database files in helper methods that each
 * build a connection string from ConnPrefix, the file path, the password and ConnSuffix. Each
 * method opens its own connection, runs one statement and closes it, so calls share no connection
 * or other state. Most methods first check that the file exists and return null or false if it
 * does not, and they report database errors in a message box instead of throwing. Values travel as
 * positional ? parameters, while table and column names go into the SQL text. The multi-condition
 * methods turn AccessMultItems into an AND-joined WHERE clause.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Globalization;

using ADOX;  

namespace AccessHelper
{
    public class AccessHelp
    {
        /// <summary>
        /// Every method, including the ADOX ones, uses the connection string ConnPrefix + file path
        /// + ";Jet OLEDB:Database Password=" + password + ConnSuffix, so changing this static field
        /// changes the provider for all later calls.
        /// </summary>
        static public string ConnPrefix = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        //修改Access此发票文件的数据库连接语句
        static public string ConnSuffix = ";Jet OLEDB:Engine Type=5";

        /// <summary>
        /// Creates an empty password-protected database at filePath unless a file is already there.
        /// An existing file yields true without being opened, so a wrong password or a file that is
        /// not a database is not detected here. Returns false only when Create throws, after the
        /// error has been shown.
        /// </summary>
        public bool CreateAccessDb(String filePath,String psw)
        {
             Catalog cat = new Catalog();
             if (!File.Exists(filePath))
             {
                 try
                 {
                     string connStr = ConnPrefix + filePath + ";Jet OLEDB:Database Password="+psw + ConnSuffix;
                     cat.Create(connStr);
                     // Create leaves the catalog connected to the new file; closing it releases the file.
                     ((ADODB.Connection)cat.ActiveConnection).Close();
                 }
                 catch (Exception err)
                 {
                     System.Windows.Forms.MessageBox.Show("数据库操作出错!\r\n" + err.Message, "错误提示");
                     cat = null;
                     return false;
                 }
             }

             cat = null;
             // Reached both after a successful create and when the file already existed.
             return true;
        }

        /// <summary>
        /// Reports whether conn holds a user table whose name equals TableName, compared with
        /// ordinal, case-sensitive ==. conn must already be open because the schema is read through
        /// it, and it is left open afterwards.
        /// </summary>
        public bool JudgeTableExist(OleDbConnection conn, String TableName)
        {
            int nRst = 0;
            // The restriction array filters catalog, schema, table name and table type in that
            // order. Only the type is fixed, to "TABLE", so views and system tables are left out
            // and each remaining table name is checked in the loop.
            System.Data.DataTable schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            if (schemaTable != null)
            {
                for (int i = 0; i < schemaTable.Rows.Count; i++)
                {
                    if (schemaTable.Rows[i]["TABLE_NAME"].ToString() == TableName)
                    {
                        nRst++;
                    }
                } 
            }

            if (nRst == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes sure the file exists through CreateAccessDb, then adds a table named tabName with
        /// the given columns. Returns true only after the table has been appended. If the file
        /// cannot be created, returns false. If opening the file (for example with a wrong
        /// password) or appending fails, the exception is shown in a message box and the result is
        /// false.
        /// </summary>
        public bool CreateAccessTab(String filePath,String psw,String tabName,params ADOX.Column[] colums)
        {
           bool fRet = false;	   

           string connString = ConnPrefix + filePath + ";Jet OLEDB:Database Password="+psw + ConnSuffix;
           try
           {
               if (CreateAccessDb(filePath, psw))
               {
                   ADODB.Connection cn = new
                   ADODB.ConnectionClass();
                   // ADOX works through an ADODB connection rather than the OleDbConnection used
                   // by the other methods, so the same connection string is opened here through
                   // ADODB.
                   cn.Open(connString, null, null, (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                   try
                   {
                       Catalog catalog = new Catalog();
                       catalog.ActiveConnection = cn;


                       Table newTable = new ADOX.Table();
                       newTable.Name = tabName;
                       foreach (Column column in colums)
                       {

                           // Each column is bound to this catalog before it is appended to the new
                           // table.
                           column.ParentCatalog = catalog;

                           newTable.Columns.Append(column, ADOX.DataTypeEnum.adVarWChar, 0);
                       }

                       // Appending to catalog.Tables is the step that writes the table into the
                       // file; before this call the file is unchanged.
                       catalog.Tables.Append(newTable);
                       fRet = true;
                   }
                   finally
                   {
                       // The connection is closed also when Append throws, so the file is not kept open.
                       cn.Close();
                   }
               }

           }
           catch (Exception ex)
           {
               System.Windows.Forms.MessageBox.Show("数据库操作出错!\r\n" + ex.Message, "错误提示");
               fRet = false;
           }

            return fRet;
        }
        /// <summary>
        /// 返回指定数据库文件的指定表的某项的值
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="psw"></param>
        /// <param name="CmdText"></param>
        /// <returns></returns>
        public string getValueBySqlStr(String filePath, String psw, String CmdText)
        {
            // Runs CmdText as given and returns the first column of the first row as text. Null
            // means the file is missing, the result has no rows or an error occurred. A database
            // NULL becomes an empty string through ToString, so it is not confused with having no
            // row.
            String strRet = null;

            if (!File.Exists(filePath))
            {
                return null;
            }

            String strConn = ConnPrefix + filePath + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            OleDbCommand oleComm = oleConn.CreateCommand();

            try
            {
                oleComm.CommandText = CmdText;

                oleConn.Open();

                OleDbDataReader dr = oleComm.ExecuteReader();
                if (dr.Read())
                {
                    strRet = dr.GetValue(0).ToString();

                }

                // Returning from inside try still runs the finally block, so the command and
                // connection are released on this path as well.
                return strRet;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错!\r\n" + ex.Message, "错误提示");
                strRet = null;
            }
            finally
            {
                oleComm.Dispose();
                oleConn.Close();
            }

            return strRet;


        }



        public string getFirstRowValue(String fileName, String psw, String TabName, String ItemName)
        {
            // Reads ItemName from the first row the provider returns for TabName (there is no
            // ORDER BY) and returns it trimmed. Returns null for a missing file, an empty table or
            // an error. UpdateValue uses the null result to choose between INSERT and UPDATE.
            String strRet = null;

            if (!File.Exists(fileName))
            {
                return null;
            }

            // Table and column names are placed in the SQL text as given, so they must be valid
            // Jet identifiers, bracketed if they contain spaces.
            string sqlStr = "select " + ItemName + " from " + TabName;
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            OleDbCommand oleComm = oleConn.CreateCommand();

            try
            {
                oleComm.CommandText = sqlStr;
                oleConn.Open();

                oleComm.Connection = oleConn;

                OleDbDataReader dr = oleComm.ExecuteReader();
                if (dr.Read())
                {
                    // The value is read back by the trimmed ItemName, so ItemName must be one
                    // column name as the reader names it.
                    strRet = dr[ItemName.Trim()].ToString().Trim();

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                strRet = null;
            }
            finally
            {
                oleComm.Dispose();
                oleConn.Close();
            }

            return strRet;
        }

        /// <summary>
        /// Reads ItemName from every row of TabName and returns true at the first value that, after
        /// trimming, equals Target exactly and case-sensitively. Target itself is not trimmed, so "
        /// x" never matches a stored "x". An empty table, a missing file or an error gives false.
        /// </summary>
        public bool MatchItemValue(String fileName, String psw, String TabName, String ItemName,String Target)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
          
            bool fRet = false;

            String strValue = null;
            string sqlStr = "select " + ItemName + " from " + TabName;
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            OleDbCommand oleComm = oleConn.CreateCommand();

            try
            {
                oleComm.CommandText = sqlStr;
                oleConn.Open();

                oleComm.Connection = oleConn;

                OleDbDataReader dr = oleComm.ExecuteReader();
                while (dr.Read())
                {
                    strValue = dr[ItemName.Trim()].ToString().Trim();
                    if (strValue == Target)
                    {
                        fRet = true;
                        break;
                    }

                }


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                fRet = false;
            }
            finally
            {
                oleComm.Dispose();
                oleConn.Close();
            }

            return fRet;
        }

        /// <summary>
        /// Adds one row in which only ItemName is set; the other columns take their defaults. A
        /// null NewVal is stored as an empty string.
        /// </summary>
        public bool InsertNewValue(String fileName, String psw, String TabName, String ItemName, String NewVal)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            bool fRet = false;
          

            string sqlStr = "INSERT INTO "+ TabName +"("+ItemName+") VALUES (?)";
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            OleDbCommand oleComm = oleConn.CreateCommand();

            try
            {
                oleComm.CommandText = sqlStr;
                oleComm.Parameters.AddWithValue("?", NewVal ?? string.Empty);
                oleConn.Open();

                oleComm.ExecuteNonQuery();
                fRet = true;


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                fRet = false;
            }
            finally
            {
                oleComm.Dispose();
                oleConn.Close();
                oleConn.Dispose();
            }

            return fRet;
        }

        public bool UpdateValue(String fileName, String psw, String TabName, String ItemName, String NewVal)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            bool fRet = false;
            string sqlStr;
            // A null result stands for no row, a missing file or a read error, and leads to an
            // INSERT of a single row. Any other result leads to an UPDATE, including an empty
            // string read from a NULL column.
            if (this.getFirstRowValue(fileName,psw,TabName,ItemName) == null)
            {
                sqlStr = "INSERT INTO " + TabName + "(" + ItemName + ") VALUES (?)";
            }
            else
            {
                // This UPDATE has no WHERE clause, so it sets ItemName in every row of the table,
                // not only in the first row read above.
                sqlStr =  "UPDATE " + TabName + " SET " + ItemName + "=?";
            }
            
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            OleDbCommand oleComm = oleConn.CreateCommand();

            try
            {
                oleComm.CommandText = sqlStr;
                oleComm.Parameters.AddWithValue("?", NewVal ?? string.Empty);
                oleConn.Open();

                oleComm.ExecuteNonQuery();
                fRet = true;


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                fRet = false;
            }
            finally
            {
                oleComm.Dispose();
                oleConn.Close();
                oleConn.Dispose();
            }

            return fRet;
        }
        /// <summary>
        /// 调用此函数插入新记录 
        /// </summary>
        /// <param name="fileName">数据库文件</param>
        /// <param name="psw">数据库文件的密码</param>
        /// <param name="TabName">进行插入的数据库表名</param>
        /// <param name="items">参数数组，每项为字段名和对应的值。</param>
        /// <returns></returns>
        public bool InsertNewVals(String fileName, String psw, String TabName,params AccessItem [] items )
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            bool fRet = false;
            String ItemName=null;
            String ValName = null;
            bool fFirstCount = false;
            List<object> vals = new List<object>();

            // Builds the column list and the ? list side by side, one entry per item in order, and
            // keeps the values in the same order because OLE DB matches ? parameters by position,
            // not by name. For items (A, 1) and (B, null) the statement becomes INSERT INTO T(A,B)
            // VALUES (?,?) with the values 1 and an empty string. With no items both lists stay
            // empty and nothing appears between the parentheses.
            foreach(AccessItem item in items)
            {
               
                if (!fFirstCount)
                {
                    fFirstCount = true;
                    ItemName = item.name;
                    ValName = "?";
                }
                else
                {
                    ItemName = ItemName + ","+ item.name;
                    ValName = ValName +",?";
                }
                // A null item.val is stored as an empty string.
                vals.Add(item.val ?? string.Empty);
            }

            string sqlStr = "INSERT INTO " + TabName + "(" + ItemName + ") VALUES (" + ValName + ")";
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            OleDbCommand oleComm = oleConn.CreateCommand();

            try
            {
                oleComm.CommandText = sqlStr;
                foreach (object val in vals)
                {
                    oleComm.Parameters.AddWithValue("?", val);
                }
                oleConn.Open();

                oleComm.ExecuteNonQuery();
                fRet = true;


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                fRet = false;
            }
            finally
            {
                oleComm.Dispose();
                oleConn.Close();
                oleConn.Dispose();
            }

            return fRet;
        }

        /// <summary>
        /// Fetches the ItemName column, or a comma-separated list of columns, from every row of
        /// TabName into one table of a new DataSet, not just from one row. The arguments put
        /// ItemName before TabName, the reverse of getFirstRowValue. Exceptions thrown by Fill are
        /// not caught and reach the caller.
        /// </summary>
        public System.Data.DataSet AccurateGetTabOneRecord(string fileName, string psw, string ItemName, string TabName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            System.Data.DataSet myDs = new System.Data.DataSet();
            OleDbCommand myComm = new OleDbCommand();
            OleDbDataAdapter myDa = new OleDbDataAdapter();
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            string sqlStr = "select " + ItemName + " from " + TabName;

            // An open failure (a bad password or file) is reported, and null is returned as for a
            // missing file. A Fill that throws still closes the connection.
            try
            {
                oleConn.Open();
            }
             catch (Exception ex)
             {
                 System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                 return null;
             }

            

            try
            {
                myComm.Connection = oleConn;
                myComm.CommandType = CommandType.Text;

                myComm.CommandText = sqlStr;


                myDa.SelectCommand = myComm;
                myDa.Fill(myDs);

            }
            finally
            {
                oleConn.Close();
                oleConn.Dispose();
                myDa.Dispose();
                myComm.Dispose();
            }

            return myDs;
        }

        /// <summary>
        /// 根据指定的条件一次查询数据
        /// </summary>
        /// <param name="fileName">mdb文件的名称</param>
        /// <param name="psw">mdb文件的密码</param>
        /// <param name="TabName">要操作的数据库表名</param>
        /// <param name="items">条件值</param>
        /// <returns></returns>
        public System.Data.DataSet MultCondGetTabRecord(string fileName, string psw, string TabName, params AccessMultItems[] items)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            System.Data.DataSet myDs = new System.Data.DataSet();
            OleDbCommand myComm = new OleDbCommand();
            OleDbDataAdapter myDa = new OleDbDataAdapter();
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);

            bool fFirstCount = false;
            String queryStr = "";
            List<object> queryVals = new List<object>();
            // Each item with a non-empty val adds one condition, joined with and. Fuzzy items use
            // like with the value wrapped in %, so they match anywhere in the column; the others
            // use =. For (A, "x", fuzzy), (B, "", exact), (C, "5", exact), the clause is A like ?
            // and C=? with the values %x% and 5.
            foreach (AccessMultItems item in items)
            {
                if (!item.val.Equals(string.Empty))		
                {
                    if (!fFirstCount)
                    {
                        if (item.fFuzzyQuery)
                        {
                            queryStr = item.name + " like ?";
                            queryVals.Add("%" + item.val + "%");
                        }
                        else
                        {
                            queryStr = item.name + "=?";
                            queryVals.Add(item.val);
                        }
                       fFirstCount = true;
                    }
                    else
                    {
                        if (item.fFuzzyQuery)
                        {
                            queryStr = queryStr + " and " + item.name + " like ?";
                            queryVals.Add("%" + item.val + "%");
                        }
                        else
                        {
                            queryStr = queryStr + " and " + item.name + "=?";
                            queryVals.Add(item.val);
                        }
                    }
                }
            }

            // When every val is empty, no query runs and an empty DataSet with no tables is
            // returned, not null.
            if (!queryStr.Equals(string.Empty))
            {
                string sqlStr = "select * from "+TabName+" where "+queryStr;

                try
                {
                    oleConn.Open();
                }
                 catch (Exception ex)
                 {
                     System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                     return null;
                 }

                try
                {
                    myComm.Connection = oleConn;
                    myComm.CommandType = CommandType.Text;

                    myComm.CommandText = sqlStr;
                    foreach (object val in queryVals)
                    {
                        myComm.Parameters.AddWithValue("?", val);
                    }


                    myDa.SelectCommand = myComm;
                    myDa.Fill(myDs);

                }
                finally
                {
                    // Closed also when Fill throws; closing again below does no harm.
                    oleConn.Close();
                }
                
            }
            // Also reached when no query ran, so the connection, adapter and command are released
            // on both paths.
            oleConn.Close();
            oleConn.Dispose();
            
            myDa.Dispose();
            myComm.Dispose();

            return myDs;
        }

        /// <summary>
        /// Works like MultCondGetTabRecord, but can also limit DbTime to a range of days, and it
        /// always queries: with no conditions and no range it returns the whole table. Errors,
        /// including dates that cannot be parsed, are shown in a message box. The DataSet is then
        /// returned as far as it was filled, never null once the file exists.
        /// </summary>
        public System.Data.DataSet MultCondGetTabRecordBetweenTime(string fileName, string psw, string TabName, String DbTime,String StartTime, String EndTime , params AccessMultItems[] items)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            System.Data.DataSet myDs = new System.Data.DataSet();
            OleDbCommand myComm = new OleDbCommand();
            OleDbDataAdapter myDa = new OleDbDataAdapter();
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);

            bool fFirstCount = false;
            String queryStr = "";
            List<object> queryVals = new List<object>();
            foreach (AccessMultItems item in items)
            {
                if (!item.val.Equals(string.Empty))		
                {
                    if (!fFirstCount)
                    {
                        if (item.fFuzzyQuery)
                        {
                            queryStr = item.name + " like ?";
                            queryVals.Add("%" + item.val + "%");
                        }
                        else
                        {
                            queryStr = item.name + "=?";
                            queryVals.Add(item.val);
                        }
                       fFirstCount = true;
                    }
                    else
                    {
                        if (item.fFuzzyQuery)
                        {
                            queryStr = queryStr + " and " + item.name + " like ?";
                            queryVals.Add("%" + item.val + "%");
                        }
                        else
                        {
                            queryStr = queryStr + " and " + item.name + "=?";
                            queryVals.Add(item.val);
                        }
                    }
                }
            }

            String sqlStr = string.Empty;
            // The range applies only when both StartTime and EndTime are non-empty; if only one of
            // them is set, the range is ignored.
            bool fTimeRange = !StartTime.Equals(string.Empty) && !EndTime.Equals(string.Empty);

            if (!queryStr.Equals(string.Empty))
            {
                if (fTimeRange)
                {
                    // BETWEEN follows the condition placeholders, which is why the two date
                    // parameters are added after the condition values below.
                    sqlStr = "SELECT * FROM " + TabName + " where "+ queryStr +" AND " + DbTime + " BETWEEN ? AND ?";
                }
                else
                {
                    sqlStr = "SELECT * FROM " + TabName + " where " + queryStr;
                }
            }
            else
            {
                if (fTimeRange)
                {
                    sqlStr = "SELECT * FROM " + TabName + " WHERE " + DbTime + " BETWEEN ? AND ?";
                }
                else
                {
                    sqlStr = "select * from " + TabName;
                }
            }

    
                try
                {
                    oleConn.Open();
                     myComm.Connection = oleConn;
                    myComm.CommandType = CommandType.Text;

                    myComm.CommandText = sqlStr;
                    foreach (object val in queryVals)
                    {
                        myComm.Parameters.AddWithValue("?", val);
                    }
                    if (fTimeRange)
                    {
                        // Both dates are parsed with the invariant culture. The start is cut to
                        // midnight and the end is moved to 23:59:59 of its own day, so a StartTime
                        // and EndTime naming the same day select that whole day up to its last
                        // whole second.
                        myComm.Parameters.Add("?", OleDbType.Date).Value = DateTime.Parse(StartTime, CultureInfo.InvariantCulture).Date;
                        myComm.Parameters.Add("?", OleDbType.Date).Value = DateTime.Parse(EndTime, CultureInfo.InvariantCulture).Date.Add(new TimeSpan(23, 59, 59));
                    }


                    myDa.SelectCommand = myComm;
                    myDa.Fill(myDs);
                }
                 catch (Exception ex)
                 {
                     System.Windows.Forms.MessageBox.Show("数据连接出错！\r\n" + ex.Message, "错误提示");
                 }

            
            oleConn.Close();
            oleConn.Dispose();
            myDa.Dispose();
            myComm.Dispose();

            return myDs;
        }

        /// <summary>
        /// Returns every row of TabName, or null if the file is missing or cannot be opened. A
        /// failure to open is handled the same way as in AccurateGetTabOneRecord.
        /// </summary>
        public System.Data.DataSet GetTabAllRecord(string fileName,string psw, string TabName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            System.Data.DataSet myDs = new System.Data.DataSet();
            OleDbCommand myComm = new OleDbCommand();
            OleDbDataAdapter myDa = new OleDbDataAdapter();
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            string sqlStr = "select * from " + TabName;

            try
            {
                oleConn.Open();
            }
             catch (Exception ex)
             {
                 System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                 return null;
             }

            try
            {
                myComm.Connection = oleConn;
                myComm.CommandType = CommandType.Text;

                myComm.CommandText = sqlStr;


                myDa.SelectCommand = myComm;
                // As in AccurateGetTabOneRecord, an exception thrown by Fill reaches the caller
                // after the finally block has released everything.
                myDa.Fill(myDs);

            }
            finally
            {
                oleConn.Close();
                oleConn.Dispose();
                myDa.Dispose();
                myComm.Dispose();
            }

            return myDs;
        }

        /// <summary>
        /// 调用删除一行记录
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="psw"></param>
        /// <param name="TabName"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool MultCondDelTabRecord(string fileName, string psw, string TabName,params AccessMultItems [] items)
        {
            bool fRet = false;
            if (!File.Exists(fileName))
            {
                return false;
            }
            
            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);

            // The WHERE clause and its values are built the same way as in MultCondGetTabRecord.
            bool fFirstCount = false;
            String queryStr = "";
            List<object> queryVals = new List<object>();
            foreach (AccessMultItems item in items)
            {
                if (!item.val.Equals(string.Empty))
                {
                    if (!fFirstCount)
                    {
                        if (item.fFuzzyQuery)
                        {
                            queryStr = item.name + " like ?";
                            queryVals.Add("%" + item.val + "%");
                        }
                        else
                        {
                            queryStr = item.name + "=?";
                            queryVals.Add(item.val);
                        }
                        fFirstCount = true;
                    }
                    else
                    {
                        if (item.fFuzzyQuery)
                        {
                            queryStr = queryStr + " and " + item.name + " like ?";
                            queryVals.Add("%" + item.val + "%");
                        }
                        else
                        {
                            queryStr = queryStr + " and " + item.name + "=?";
                            queryVals.Add(item.val);
                        }
                    }
                }
            }

            // When every val is empty, no DELETE runs and false is returned, so empty conditions
            // never clear the table; DelTabAllRec does that.
            if (!queryStr.Equals(string.Empty))
            {
                string sqlStr = "delete from " + TabName + " where " + queryStr;
                OleDbCommand myComm = oleConn.CreateCommand();
                

                myComm.CommandText = sqlStr;
                foreach (object val in queryVals)
                {
                    myComm.Parameters.AddWithValue("?", val);
                }

                try
                {
                    oleConn.Open();

                    myComm.ExecuteNonQuery();
                    // True means the statement ran, even if no row matched the conditions.
                    fRet = true;


                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                    fRet = false;
                }

                myComm.Dispose();
            }
            

            oleConn.Close();
            oleConn.Dispose();

            return fRet;
        }

       

        /// <summary>
        /// 清空对应表的所有记录
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="psw"></param>
        /// <param name="TabName"></param>
        /// <returns></returns>
        public bool DelTabAllRec(string fileName, string psw, string TabName)
        {
            bool fRet = false;
            if (!File.Exists(fileName))
            {
                return false;
            }

            String strConn = ConnPrefix + fileName + ";Jet OLEDB:Database Password=" + psw + ConnSuffix;
            OleDbConnection oleConn = new OleDbConnection(strConn);
            // DELETE without WHERE removes every row but keeps the table and its columns.
            string sqlStr = "DELETE FROM "+TabName;

            OleDbCommand myComm = oleConn.CreateCommand();            
            myComm.CommandText = sqlStr;

            try
            {
                oleConn.Open();

                myComm.ExecuteNonQuery();
                // True also when the table was already empty.
                fRet = true;


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("数据库操作出错！\r\n" + ex.Message, "错误提示");
                fRet = false;
            }
            finally
            {
                myComm.Dispose();
            }
            oleConn.Close();
            oleConn.Dispose();

            return fRet;
        }


    }
}
