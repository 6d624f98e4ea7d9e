/*
 * Wraps an encrypted SQLite database file and a few WinForms helpers behind one class. Every query
 * or statement builds its own connection to the file named in the datasource field, with a
 * password chosen by getDataBasePwd, and closes it before returning. The key/value helpers build
 * SQL text with quoted literals and run it through SelectData and the single-statement ExecSql, so
 * read errors surface as message boxes and write errors as exceptions. The remaining methods fill
 * a combo box from a query, test whether strings parse as dates or numbers, read a user name from
 * an XML file, and export a grid to a tab-separated file.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Data.SQLite;
namespace BRANOLIN
{
    class DataCon
    {
        private ArrayList paths = new ArrayList();

        public const string connectionstring = "Data Source=ota;UID=DBA;PWD=<DB_PASSWORD>";
        /// <summary>
        /// Password returned by getDataBasePwd for any data source whose name contains the default
        /// database file name.
        /// </summary>
        private string strmypoint1 = "<DATABASE_PASSWORD>";
        public DataCon()
        {
        }
        /// <summary>
        /// A relative file name, so SQLite resolves it against the process's current working
        /// directory; DataToExcel restores that directory for this reason.
        /// </summary>
        private string datasource = "xerpc.db";
        /// <summary>
        /// Opens a fresh connection, fills a table from the query and closes it. On any error the
        /// message is shown and the table is returned as far as it was filled, usually empty, so
        /// callers such as FillComBox and the key/value readers treat a failed query like one with
        /// no rows. Closing again in finally is harmless on an already closed connection.
        /// </summary>
        public DataTable SelectData(String sql)
        {
            DataTable result = new DataTable();
            SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection();
            try
            {
                SQLiteConnectionStringBuilder strBuilder = new SQLiteConnectionStringBuilder();
                strBuilder.DataSource = datasource;
                strBuilder.Password = getDataBasePwd(datasource);
                conn.ConnectionString = strBuilder.ToString();
                conn.Open();
                SQLiteCommand cmdText = new SQLiteCommand();
                cmdText.CommandText = sql;
                cmdText.Connection = conn;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmdText);
                da.Fill(result);
                conn.Close();
                return result;
            }
            catch (Exception ex)
            {
                
                MessageBox.Show(ex.Message);
                return result;
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// The datasource parameter hides the field, so this queries whatever file the caller
        /// names, and the password follows from that name. Select("1=1") returns every row of the
        /// filled table as an array, in table order; on error the array holds whatever rows were
        /// filled, usually none.
        /// </summary>
        public DataRow[] getSelectDR(String sql, string datasource)
        {
            DataTable result = new DataTable();
            SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection();
            try
            {
                SQLiteConnectionStringBuilder strBuilder = new SQLiteConnectionStringBuilder();
                strBuilder.DataSource = datasource;
                strBuilder.Password = getDataBasePwd(datasource);
                conn.ConnectionString = strBuilder.ToString();
                conn.Open();
                SQLiteCommand cmdText = new SQLiteCommand();
                cmdText.CommandText = sql;
                cmdText.Connection = conn;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmdText);
                da.Fill(result);
                conn.Close();
                return result.Select("1=1");
            }
            catch (Exception ex)
            {
              
                MessageBox.Show(ex.Message);
                return result.Select("1=1");
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Matches by substring after lowercasing, so "data\XERPC.DB" gets the first password and
        /// "other.db" the fallback; a null name throws NullReferenceException.
        /// </summary>
        private String getDataBasePwd(string strdataname)
        {
            if (strdataname.ToLower().IndexOf("xerpc.db") >= 0)
                return strmypoint1;
            return "<SECONDARY_DATABASE_PASSWORD>";
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal, e.g. O'Brien
        /// becomes O''Brien; null becomes an empty string.
        /// </summary>
        private static String SqlText(String value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public void ExecSql(String ExecSQL)
        {
            SQLiteConnection icpCon = new System.Data.SQLite.SQLiteConnection();
            SQLiteConnectionStringBuilder strBuilder = new SQLiteConnectionStringBuilder();
            strBuilder.DataSource = datasource;
            strBuilder.Password = getDataBasePwd(datasource);
            icpCon.ConnectionString = strBuilder.ToString();
            // Open sits outside the try, so a failure to open propagates straight to the caller
            // and the finally does not run.
            icpCon.Open();
            // The single statement runs inside its own transaction; exceptions are not caught here
            // and reach the caller, unlike the array overload. Closing the connection on every
            // outcome rolls back a statement that failed.
            try
            {
                SQLiteTransaction Tra = icpCon.BeginTransaction();

                SQLiteCommand cmdText = new SQLiteCommand();

                cmdText.CommandText = ExecSQL;
                cmdText.Connection = icpCon;
                cmdText.ExecuteNonQuery();

                Tra.Commit();
            }
            finally
            {
                icpCon.Close();
            }
        }

        /// <summary>
        /// All statements share one transaction and are committed only after the last one succeeds;
        /// on any exception the error is shown, the connection closed, which rolls the transaction
        /// back, and -1 returned, otherwise 100.
        /// </summary>
        public int ExecSql(String[] ExecSQLArray)
        {
            // With an empty array the loop is skipped, an empty transaction commits and 100 is
            // still returned.
            SQLiteConnection icpCon = new System.Data.SQLite.SQLiteConnection();
            try
            {
                SQLiteConnectionStringBuilder strBuilder = new SQLiteConnectionStringBuilder();
                strBuilder.DataSource = datasource;
                strBuilder.Password = getDataBasePwd(datasource);
                icpCon.ConnectionString = strBuilder.ToString();
                icpCon.Open();
                SQLiteTransaction Tra = icpCon.BeginTransaction();
                // One command object is reused; only its text changes on each pass, and all passes
                // run on the same connection and transaction.
                SQLiteCommand cmdText = new SQLiteCommand();

                for (int i = 0; i < ExecSQLArray.Length; i++)
                {

                    cmdText.CommandText = ExecSQLArray[i];
                    cmdText.Connection = icpCon;

                    cmdText.ExecuteNonQuery();

                }

                Tra.Commit();
                icpCon.Close();

                return 100;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

                return -1;
            }
            finally
            {
                icpCon.Close();
            }
        }

        /// <summary>
        /// Builds a name/value table from the first two columns of the query result, both converted
        /// to strings. A query yielding no rows, including one that failed inside SelectData,
        /// leaves a single fixed default entry. A non-empty comboxtag is appended last as an extra
        /// entry whose name and value are both the tag; a null tag throws.
        /// </summary>
        public void FillComBox(ComboBox combox, String SelectSQL, String comboxtag)
        {
            DataTable dt = new DataTable();
            //进行表添加列，用于绑定ComboBox

            dt.Columns.Add("name");
            dt.Columns.Add("value");

            // A result with fewer than two columns makes the row copy below throw
            // IndexOutOfRangeException.
            DataTable result = SelectData(SelectSQL);

            for (int i = 0; i < result.Rows.Count; i++)
            {
                //将数据库数据添加到一个表中
                DataRow dr = dt.NewRow();
                dr[0] = result.Rows[i][0].ToString();
                dr[1] = result.Rows[i][1].ToString();
                dt.Rows.Add(dr);
            }

            if (result.Rows.Count <= 0)
            {
                DataRow dr1 = dt.NewRow();
                dr1[0] = "瓶";
                dr1[1] = "瓶";
                dt.Rows.Add(dr1);

            }

            if (comboxtag.Length > 0)
            {
                DataRow dr4 = dt.NewRow();
                dr4[0] = comboxtag;
                dr4[1] = comboxtag;
                dt.Rows.Add(dr4);
            }

            combox.DataSource = dt;
            combox.DisplayMember = "name";
            combox.ValueMember = "value";
        }

        /// <summary>
        /// Parses with the current culture, so accepted date formats vary by machine; null or
        /// unparsable text is caught and gives false.
        /// </summary>
        public bool isDateTime(string strtext)
        {
            try
            {
                DateTime atf = DateTime.Parse(strtext);
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Uses the current culture and default number styles, so thousands separators are accepted
        /// and the decimal mark depends on the machine; null gives false.
        /// </summary>
        public bool isDouble(String strtext)
        {
            try
            {
                double ab = double.Parse(strtext);
                return true;
            }
            catch
            {
                return false;
            }

        }

        public bool isInt(String strtext)
        {
            try
            {
                // int.Parse limits the range even though the result is stored in a long, e.g.
                // "3000000000" overflows and gives false.
                long ab = int.Parse(strtext);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a name only when both XML files exist in the startup folder. Login.xml is read
        /// with its schema and SUSERNAME is taken from the first LoginInfo row; a missing table,
        /// row or column throws inside the try and yields an empty string, the same as a missing
        /// file.
        /// </summary>
        public String getUserName()
        {

            DataSet ds;
            string strb;
            if (System.IO.File.Exists(Application.StartupPath + "\\XP.XML"))
            {

                if (System.IO.File.Exists(Application.StartupPath + "\\Login.XML"))
                {
                    try
                    {
                        ds = new DataSet();
                        ds.ReadXml(Application.StartupPath + "\\Login.xml", System.Data.XmlReadMode.ReadSchema);
                        strb = ds.Tables["LoginInfo"].Rows[0]["SUSERNAME"].ToString();

                        return strb;
                    }
                    catch
                    {
                        return "";
                    }

                }
                else
                {
                    return "";
                }

            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Matches keys case-insensitively by uppercasing both sides. A missing row, or a NULL or
        /// empty value (DBNull prints as an empty string), gives 1; a non-numeric value makes
        /// Convert.ToInt32 throw FormatException to the caller.
        /// </summary>
        public int getKeyValue(String keyname)
        {
            String sql = "select keyvalue from pe_keyvalue where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";

            DataTable dat = SelectData(sql);
            if (dat.Rows.Count > 0)
            {
                if (dat.Rows[0]["keyvalue"].ToString().Length > 0)
                {
                    return Convert.ToInt32(dat.Rows[0]["keyvalue"].ToString());

                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Same lookup as getKeyValue, but returns the raw text, with an empty string for a missing
        /// row or a NULL or empty value.
        /// </summary>
        public String getstrKeyValue(String keyname)
        {
            String sql = "select keyvalue from pe_keyvalue where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";

            DataTable dat = SelectData(sql);
            if (dat.Rows.Count > 0)
            {
                if (dat.Rows[0]["keyvalue"].ToString().Length > 0)
                {
                    return dat.Rows[0]["keyvalue"].ToString();

                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Update only: if no row matches the key, nothing changes and no row is inserted. An empty
        /// value stores NULL, which getKeyValue then reads as 1.
        /// </summary>
        public void setKeyValue(String keyname, String keyvalue)
        {
            String ExecSQL = "";
            if (keyvalue.Length > 0)
            {

                ExecSQL = "update pe_keyvalue set keyvalue='" + SqlText(keyvalue) + "' where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";
            }
            else
            {

                ExecSQL = "update pe_keyvalue set keyvalue=null where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";
            }
            ExecSql(ExecSQL);
        }

        /// <summary>
        /// Checks for the key first, then updates the existing row or inserts a new one with the
        /// key uppercased. On update an empty value sets both value and description to NULL; on
        /// insert an empty value is stored as an empty string, not NULL.
        /// </summary>
        public void setKeyValue(String keyname, String keyvalue, String keydesc)
        {

            String ExecSQL;
            String sql = "select keyvalue from pe_keyvalue where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";

            DataTable dat = SelectData(sql);
            if (dat.Rows.Count > 0)
            {
                if (keyvalue.Length > 0)
                    ExecSQL = "update pe_keyvalue set keyvalue='" + SqlText(keyvalue) + "',keydesc='" + SqlText(keydesc) + "' where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";
                else
                    ExecSQL = "update pe_keyvalue set keyvalue=null,keydesc=null where upper(keyname)='" + SqlText(keyname.ToUpper()) + "'";
            }
            else
            {

                ExecSQL = "INSERT INTO PE_KEYVALUE (KEYNAME,KEYVALUE,KEYDESC) VALUES ('" + SqlText(keyname.ToUpper()) + "','" + SqlText(keyvalue) + "','" + SqlText(keydesc) + "')";
            }

            ExecSql(ExecSQL);
        }

        /// <summary>
        /// Writes the visible columns of the grid as UTF-16 tab-separated text, header line first,
        /// under whatever name the user picks; every line ends with a trailing tab. Nothing happens
        /// if the dialog is cancelled.
        /// </summary>
        public void DataToExcel(DataGridView m_DataView)
        {
            string str1 = System.IO.Directory.GetCurrentDirectory();
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = "保存EXECL文件";
            fileDialog.Filter = "EXECL文件(*.xls) |*.xls |所有文件(*.*) |*.*";
            fileDialog.FilterIndex = 1;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                String fileName = fileDialog.FileName;
                // Deleting first matters because OpenOrCreate does not truncate, so a shorter
                // export would otherwise leave the tail of the old file behind.
                if (System.IO.File.Exists(fileName)) System.IO.File.Delete(fileName);


                String C_Data = "";
                FileStream objFileStream;
                StreamWriter objStreamWriter;
                objFileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
                objStreamWriter = new StreamWriter(objFileStream, Encoding.Unicode);
                for (Int32 i = 0; i < m_DataView.Columns.Count; i++)
                {
                    if (m_DataView.Columns[i].Visible == true)
                    {
                        C_Data = C_Data + m_DataView.Columns[i].HeaderText.ToString() + Convert.ToChar(9);
                    }

                }
                objStreamWriter.WriteLine(C_Data);
                C_Data = "";
                for (Int32 i = 0; i < m_DataView.Rows.Count; i++)
                {
                    // The first column is written as is, while later columns get CRLF and tab
                    // replaced with spaces so each row stays on one line and cell boundaries hold;
                    // a null cell becomes a single space.
                    if (m_DataView.Columns[0].Visible == true)
                    {
                        if (m_DataView.Rows[i].Cells[0].Value == null) C_Data = C_Data + " " + Convert.ToChar(9);
                        else C_Data = C_Data + m_DataView.Rows[i].Cells[0].Value.ToString() + Convert.ToChar(9);
                    }
                    for (Int32 j = 1; j < m_DataView.Columns.Count; j++)
                    {
                        if (m_DataView.Columns[j].Visible == true)
                        {
                            if (m_DataView.Rows[i].Cells[j].Value == null)
                                C_Data = C_Data + " " + Convert.ToChar(9);
                            else
                            {
                                String ls = "";
                                ls = m_DataView.Rows[i].Cells[j].Value.ToString();
                                if (ls.IndexOf("\r\n") >= 0) ls = ls.Replace("\r\n", " ");
                                if (ls.IndexOf("\t") >= 0) ls = ls.Replace("\t", " ");
                                C_Data = C_Data + ls + Convert.ToChar(9);
                            }
                        }
                    }
                    objStreamWriter.WriteLine(C_Data);
                    C_Data = "";
                }
                objStreamWriter.Close();
                objFileStream.Close();
                // The save dialog can change the process's current directory, and restoring it
                // keeps the relative database file name resolving as before.
                System.IO.Directory.SetCurrentDirectory(str1);
            }
        }
    }
}
