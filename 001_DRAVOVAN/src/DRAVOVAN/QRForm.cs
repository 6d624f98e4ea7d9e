/*
 * Generates batches of random work-label codes, shows each one as a QR image, and records them in
 * a local SQLite file and through the ServiceReference1 SOAP client. On load, GetbakDB scans the
 * program folder for database files and fills cboDB. The cboDB selection sets wgdh, the local file
 * that txtPCNO_Leave and btnRecord_Click use; on Shown, cboMcno is filled from the service.
 * btnCreate_Click validates the inputs, gets a serial-bearing name into dt_bakdbname through
 * dt_backdb, fills dgData with codes and registers the batch with InsData. btnRecord_Click must
 * come after it: it writes the batch locally in one transaction, saves a text copy, then starts
 * bgw_exect to send the codes with Execute and check the remote result.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;
using ThoughtWorks.QRCode.Codec;
using Native;
using Networking;
namespace DRAVOVAN
{
    /// <summary>
    /// 工作标维护
    /// </summary>
    public partial class QRForm : Form
    {
        /// <summary>
        /// Set by the constructor; QRForm_Shown puts it first in cboMcno and sends it in its
        /// service query, and btnQr_Click opens PcQrCodeForm only when it is non-empty.
        /// </summary>
        string qrcode = "";//返回的二维码
        string backdbname;//返回的备份数据库
        /// <summary>
        /// Static, so every QRForm instance shares it; GetbakDB overwrites it with the first name
        /// in sort order whenever it finds two or more database files.
        /// </summary>
        public static string mindbname = "mindbkname";//数据备份

        /// <summary>
        /// Holds the name-and-size table built by the last GetbakDB call, even when that table has
        /// fewer than two rows.
        /// </summary>
        DataTable dt;//数据库库存
        /// <summary>
        /// Given by the caller; btnCreate_Click uses it three ways: it compares it with a fixed
        /// text for the 10-code cap, takes five of its characters for each code, and passes it to
        /// dt_backdb.
        /// </summary>
        string dt_year;//年代
        /// <summary>
        /// Written only by btnCreate_Click. btnRecord_Click, the background worker and its
        /// completion handler read it later, so they always use the name from the most recent
        /// generation.
        /// </summary>
        string dt_bakdbname;//备份数据库名称
        /// <summary>
        /// Assigned only in cboDB_SelectedIndexChanged, so it stays null unless GetbakDB found two
        /// or more files and selected the first of them.
        /// </summary>
        string wgdh;//工单号

        public QRForm(string qrcode, string dt_year)
        {
            InitializeComponent();
            this.qrcode = qrcode;
            this.dt_year = dt_year;
        }

        /// <summary>
        /// 产生工作标QR
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            DataQuery gb = new DataQuery();
            // The checks run in order and stop at the first box that is empty after trimming; that
            // box gets focus. Codes are generated only when txtPCNO, txtLot, txtCarrier, txtMC,
            // txtGCF and txtDIE all hold text.
            if (!(txtPCNO.Text.Trim().Length > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3026), ProcessMemory.DecryptSegmentText(3050), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtPCNO.Focus();
            }
            else if (!(txtLot.Text.Trim().Length > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3058), ProcessMemory.DecryptSegmentText(3082), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtLot.Focus();
            }
            else if (!(txtCarrier.Text.Trim().Length > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3090), ProcessMemory.DecryptSegmentText(3114), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCarrier.Focus();
            }
            else if (!(txtMC.Text.Trim().Length > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3122), ProcessMemory.DecryptSegmentText(3146), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtMC.Focus();
            }
            else if (!(txtGCF.Text.Trim().Length > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3154), ProcessMemory.DecryptSegmentText(3180), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtGCF.Focus();
            }
            else if (!(txtDIE.Text.Trim().Length > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3188), ProcessMemory.DecryptSegmentText(3212), MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtDIE.Focus();
            }
            else if (dt_year.CompareTo(ProcessMemory.DecryptSegmentText(3220)) == 0 && Number.Value > 10)
            {
                // This branch applies only when dt_year equals the fixed text and more than 10
                // codes are requested.
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3238), ProcessMemory.DecryptSegmentText(3276), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The value is lowered to 10, but no codes are made on this click, so the user has
                // to press the button again.
                Number.Value = 10;
            }
            else
            {
                // IsCompany returns true only when the service returns more than ten rows for the
                // current user. In that case generation is refused; a service error gives false
                // and lets generation proceed.
                if (IsCompany())
                {
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(3284), ProcessMemory.DecryptSegmentText(3316), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }            
                else
                {

                    #region datatable

                    //创建DataTable  
                    DataTable dtb = new DataTable(ProcessMemory.DecryptSegmentText(3324));

                    //创建DataColumn对象,说明该DataColumn对象对应的字段名和类型   
                    DataColumn dc = new DataColumn();
                    // The single column holds the generated codes; Unique = true makes the table
                    // reject a repeated code.
                    dc.ColumnName = ProcessMemory.DecryptSegmentText(3342);
                    dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(3358));
                    //设置dc对应字段的值禁止重复   
                    dc.Unique = true;
                    //把DataColumn对象添加给DataTable中的Columns集合,说明该DataColumn对象对应着该DataTable对象的一个字段   
                    dtb.Columns.Add(dc);
                    //将随机数的种子初始化为Guid值的哈希码
                    Random rn = new Random(Guid.NewGuid().GetHashCode());
                    // Each generator gets its own seed from a fresh Guid hash. Next(1000, 9999)
                    // yields 1000 to 9998 and Next(10000, 99999) yields 10000 to 99998, so these
                    // parts always have exactly four and five digits.
                    Random rn1 = new Random(Guid.NewGuid().GetHashCode());
                    Random rn2 = new Random(Guid.NewGuid().GetHashCode());
                    Random rn3 = new Random(Guid.NewGuid().GetHashCode());
                    // A fixed text starts every code, followed by five characters of dt_year.
                    string prefix = ProcessMemory.DecryptSegmentText(3388);

                    //工作标号码
                    dt_bakdbname = dt_backdb(dt_year);
                    // Without the service's name nothing is generated; dt_backdb has shown why.
                    if (dt_bakdbname.Length <= 0) return;
                    // sno is the number after the last occurrence of a fixed text in the service
                    // name, plus one. For example, a trailing "07" gives sno 8 and sszsno "08";
                    // PadLeft only widens, so 123 stays "123".
                    int sno = Convert.ToInt16(dt_bakdbname.Substring(dt_bakdbname.LastIndexOf(ProcessMemory.DecryptSegmentText(3446)) + 1)) + 1;
                    string sszsno = sno.ToString().PadLeft(2, '0');
                    // The name is rebuilt from everything before the last occurrence of a fixed
                    // text, then another fixed text, then the padded serial. btnRecord_Click,
                    // Execute and the completion check all use this incremented name.
                    dt_bakdbname = dt_bakdbname.Substring(0, dt_bakdbname.LastIndexOf(ProcessMemory.DecryptSegmentText(3452))) +
                        ProcessMemory.DecryptSegmentText(3458) + sszsno;

                    //处理编码
                    Cursor = Cursors.WaitCursor;
                    // Runs Number.Value times: 1 to 50000, as the designer sets the control's
                    // range, or at most 10 after the dt_year cap.
                    for (int i = 1; i <= Convert.ToInt32(Number.Value); i++)
                    {
                        string newid = "";
                        // Substring(2, 5) needs dt_year to have at least seven characters; a
                        // shorter value throws ArgumentOutOfRangeException.
                        newid = prefix + dt_year.Substring(2, 5);
                        //4位随机数
                        newid += rn.Next(1000, 9999).ToString();
                        //备份数据库的尾数
                        newid += sszsno;
                        //5位随机数
                        newid += rn.Next(10000, 99999).ToString();
                        //时间
                        newid += DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(3464));
                        //5位随机数
                        newid += rn1.Next(10000, 99999).ToString();
                        //时间
                        newid = newid + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(3472)) + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(3480));
                        //5位随机数
                        newid += rn2.Next(10000, 99999).ToString();

                        //DataRow的使用，声明DataRow,使用DataTable的NewRow方法创建一个与此表具有相同架构的新 DataRow
                        DataRow drw = dtb.NewRow();
                        // Because the column is unique, adding a code already in the table throws
                        // ConstraintException and ends generation for this click.
                        drw[ProcessMemory.DecryptSegmentText(3488)] = newid;

                        //把创建好的DataRow添加到相应的DataTable对象中   
                        dtb.Rows.Add(drw);

                    }
                    #endregion
                    // The wait cursor covers only the loop; the grid binding and the InsData call
                    // that follow run under the normal arrow.
                    Cursor = Cursors.Arrow;
                    //每行记录转为以行号表示
                    dgData.DataSource = dtb;
                    // The first generated code is drawn right away; hovering other rows redraws
                    // the image through dgData_CellMouseEnter.
                    if (dgData.Rows.Count > 0) CreateQR(dgData[0, 0].Value.ToString());//显示QR
                    //记录到数据库
                    if (!InsData(dt_bakdbname, txtPCNO.Text.Trim(), txtLot.Text.Trim(), txtCarrier.Text.Trim(), txtMC.Text.Trim(), txtGCF.Text.Trim(), txtDIE.Text.Trim(), cboMcno.Text))
                    {
                        // InsData gives false when the service reports a row count other than one
                        // or throws. The generated codes stay in the grid in either case.
                        MessageBox.Show(ProcessMemory.DecryptSegmentText(3504), ProcessMemory.DecryptSegmentText(3526), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// 显示二维码图像QR
        /// </summary>
        /// <param name="str">QR</param>
        private void CreateQR(string str)
        {
            //设置使用QRCodeEncoder进行字符串编码
            QRCodeEncoder qrcodeEncoder = new QRCodeEncoder();
            //设置编码方式为Byte
            qrcodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            //设置像素块大小
            qrcodeEncoder.QRCodeScale = 4;
            //设置版本的大小介于1和40之间
            qrcodeEncoder.QRCodeVersion = 7;
            //设置错误标志符
            qrcodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            //设置前景色
            qrcodeEncoder.QRCodeForegroundColor = Color.Black;
            //设置背景色
            qrcodeEncoder.QRCodeBackgroundColor = Color.White;
            // The encoded text is the code plus one of two fixed separators and the logged-in user
            // name, so the image holds more than the grid cell shows. Which separator is used
            // depends on whether the code contains a fixed text.
            if (str.IndexOf(ProcessMemory.DecryptSegmentText(3542)) >= 0)
                str = str + ProcessMemory.DecryptSegmentText(3558) + LoadData.g_username;
            else
                str = str + ProcessMemory.DecryptSegmentText(3568) + LoadData.g_username;
            //实例化二维码图形对象
            System.Drawing.Image image = qrcodeEncoder.Encode(str, System.Text.Encoding.UTF8);
            // The old image is disposed before it is replaced, so repeated hovering does not build
            // up undisposed bitmaps.
            if (picWork.Image != null) picWork.Image.Dispose();
            picWork.Image = image;
        }
        /// <summary>
        /// 显示数据行序号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgData_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //行序号
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                // A negative ColumnIndex marks the row header. The default parts are painted
                // first, then the 1-based row number is drawn right-aligned inside bounds shrunk
                // by 2 pixels; row 0 shows "1".
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                Rectangle rect = e.CellBounds;
                rect.Inflate(-2, -2);
                using (Font font = new Font(ProcessMemory.DecryptSegmentText(3582), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))))
                    TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), font, rect, e.CellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                // Marking the event handled stops the grid from painting the default header over
                // the number.
                e.Handled = true;
            }
        }
        /// <summary>
        /// 数据行进入时显示工作标代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgData_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only real cells of the first column redraw the QR; header cells report index -1 and
            // are skipped.
            if (dgData.Rows.Count > 0)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == 0)
                    {
                        string qrnno = dgData[0, e.RowIndex].Value.ToString();
                        CreateQR(qrnno);//显示QR
                    }
                }
            }
        }
        /// <summary>
        /// 通过工单号，取得当前库存数据库名称
        /// </summary>
        /// <param name="wno"></param>
        /// <returns></returns>
        private string dt_backdb(string wno)
        {
            // Sends a one-row, three-column request (table, field, other) to BuildDS with the
            // logged-in credentials, and returns a field from the first returned row. When nothing
            // is returned, it builds a name from wno and the current time; on an exception it
            // returns "".
            string dbname = "";
            try
            {
                //通过webservice读取到远程数据
                ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();
                DataTable dtb = new DataTable();
                DataColumn dc;
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(3590);//表名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(3608));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(3638);//字段名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(3656));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(3686);//其他
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(3700));
                dtb.Columns.Add(dc);

                DataRow dr = dtb.NewRow();
                dr[ProcessMemory.DecryptSegmentText(3730)] = ProcessMemory.DecryptSegmentText(3748);
                dr[ProcessMemory.DecryptSegmentText(3762)] = ProcessMemory.DecryptSegmentText(3780);
                // The third field embeds wno and the current time, formatted with a fixed pattern,
                // between fixed texts.
                dr[ProcessMemory.DecryptSegmentText(3802)] = ProcessMemory.DecryptSegmentText(3816) +
                    wno + ProcessMemory.DecryptSegmentText(3844) + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(3850)) + ProcessMemory.DecryptSegmentText(3874);
                dtb.Rows.Add(dr);
                DataSet ds = new DataSet();
                ds.Tables.Add(dtb);
                DataSet RDS = new DataSet();
                // RDS.Tables[0] must exist; if it does not, the exception lands in the catch below
                // and gives "".
                RDS = tmp.BuildDS(LoadData.g_username, LoadData.g_password, ds);
                if (RDS.Tables[0].Rows.Count > 0)
                {
                    dbname = RDS.Tables[0].Rows[0][ProcessMemory.DecryptSegmentText(3920)].ToString();
                }
                else
                {
                    // Fallback name: wno, a fixed text, the formatted current time, and a closing
                    // fixed text. btnCreate_Click then parses its tail as the serial.
                    dbname = wno + ProcessMemory.DecryptSegmentText(3934) + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(3940)) + ProcessMemory.DecryptSegmentText(3964);
                }
                return dbname;
            }
            catch (Exception Err)
            {
                // A failed call gives no name: the error is shown and the caller stops.
                MessageBox.Show(Err.Message);
                return "";
            }
        }
        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so a value stays inside one SQL string literal; for
            // example, O'Neil becomes O''Neil. null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// 记录工作标二维码数据，并转移远程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecord_Click(object sender, EventArgs e)
        {
            // Recording needs generated codes in the grid; an empty grid only shows a notice.
            if (!(dgData.Rows.Count > 0))
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(3974), ProcessMemory.DecryptSegmentText(4000), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                //如果是数据库有多个时，以第1个为记录标准
                if (cboDB.Visible)
                {
                    if (cboDB.Items.Count > 0)
                    {
                        // When cboDB is shown, only its first entry may be used for recording. Any
                        // other selection, including -1, is reset to 0 and the click ends, so the
                        // user must press again.
                        if (cboDB.SelectedIndex.CompareTo(0) != 0)
                        {
                            MessageBox.Show(ProcessMemory.DecryptSegmentText(4008), ProcessMemory.DecryptSegmentText(4062), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            cboDB.SelectedIndex = 0;
                            return;
                        }
                    }
                }
                // Cancel ends the click before anything is read or written.
                if (MessageBox.Show(ProcessMemory.DecryptSegmentText(4070), ProcessMemory.DecryptSegmentText(4100),

                   MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel) return;

                DataQuery gb = new DataQuery();
                //当前序号
                string sqlcmd = ProcessMemory.DecryptSegmentText(4108) + SqlText(dgData.Rows[0].Cells[0].Value.ToString()) + ProcessMemory.DecryptSegmentText(4188);
                // Looks up the first grid code in the local database named by wgdh; a match means
                // the batch is already there, and nothing is written.
                DataTable dtb = gb.GetDatatableFromMinDB(sqlcmd, wgdh);
                if (dtb.Rows.Count > 0)
                {
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(4194), ProcessMemory.DecryptSegmentText(4254), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    //写入本地临时库
                    SQLiteConnection tmpDbCon = new SQLiteConnection();
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        //连接字符串生成
                        SQLiteConnectionStringBuilder sqlDbConStrBR = new SQLiteConnectionStringBuilder();
                        //指定数据库文件名
                        sqlDbConStrBR.DataSource = Application.StartupPath + ProcessMemory.DecryptSegmentText(4262) + wgdh; //数据库文件
                        //连接密码
                        sqlDbConStrBR.Password = ProcessMemory.DecryptSegmentText(4268);
                        tmpDbCon.ConnectionString = sqlDbConStrBR.ToString();
                        //打开数据库
                        tmpDbCon.Open();
                        //声明事务对象
                        SQLiteTransaction tx = tmpDbCon.BeginTransaction();
                        //向数据库中添加数据
                        SQLiteCommand sqlDbCmd = new SQLiteCommand();
                        // Header insert: service name, carrier, formatted current time, code
                        // count, then batch, lot, MC, GCF, DIE and cboMcno text. Each text goes
                        // through SqlText.
                        sqlcmd = ProcessMemory.DecryptSegmentText(4302);
                        sqlcmd = sqlcmd + SqlText(dt_bakdbname) + ProcessMemory.DecryptSegmentText(4492);
                        sqlcmd = sqlcmd + SqlText(txtCarrier.Text.Trim()) + ProcessMemory.DecryptSegmentText(4502);
                        sqlcmd = sqlcmd + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(4512)) + ProcessMemory.DecryptSegmentText(4536);
                        // Number.Value is a decimal, so it is concatenated without quoting or
                        // escaping.
                        sqlcmd = sqlcmd + Number.Value.ToString() + ProcessMemory.DecryptSegmentText(4544);
                        sqlcmd = sqlcmd + SqlText(txtPCNO.Text.Trim()) + ProcessMemory.DecryptSegmentText(4560) + SqlText(txtLot.Text.Trim()) + ProcessMemory.DecryptSegmentText(4570) + SqlText(txtMC.Text.Trim()) + ProcessMemory.DecryptSegmentText(4580) + SqlText(txtGCF.Text.Trim()) + ProcessMemory.DecryptSegmentText(4590) + SqlText(txtDIE.Text.Trim()) + ProcessMemory.DecryptSegmentText(4600) + SqlText(cboMcno.Text) + ProcessMemory.DecryptSegmentText(4610);

                        sqlDbCmd.CommandText = sqlcmd;
                        sqlDbCmd.Connection = tmpDbCon;
                        sqlDbCmd.ExecuteNonQuery();

                        // One insert per grid row pairs each code with dt_bakdbname. These inserts
                        // and the header are committed together below.
                        for (int i = 0; i < dgData.Rows.Count; i++)
                        {
                            sqlcmd = ProcessMemory.DecryptSegmentText(4618);
                            sqlcmd = sqlcmd + SqlText(dgData[0, i].Value.ToString()) + ProcessMemory.DecryptSegmentText(4714);
                            sqlcmd = sqlcmd + SqlText(dt_bakdbname) + ProcessMemory.DecryptSegmentText(4724);
                            sqlDbCmd.CommandText = sqlcmd;
                            sqlDbCmd.Connection = tmpDbCon;
                            sqlDbCmd.ExecuteNonQuery();
                        }

                        //提交事务
                        tx.Commit();
                        //关闭数据库
                        tmpDbCon.Close();
                        // The local write is committed before the text file is offered; cancelling
                        // the save dialog does not stop the remote transfer.
                        Cursor = Cursors.Arrow;

                        //保存到文本文件
                        DataToTxt(dgData, dt_bakdbname);

                        //禁用按钮
                        btnCreate.Enabled = false;
                        // Disabling these buttons stops new generation or recording while the
                        // worker runs, and keeps RunWorkerAsync from being called on a busy
                        // worker, which would throw. The completion handler enables them again.
                        btnRecord.Enabled = false;
                        btnQr.Enabled = false;

                        //启动远程转移线程
                        bgw_exect.RunWorkerAsync();


                    }
                    catch (Exception Err)
                    {
                        Cursor = Cursors.Arrow;
                        // Any failure in opening, inserting, committing or saving lands here. The
                        // worker is not started, and the buttons stay enabled.
                        MessageBox.Show(Err.Message);
                    }
                    finally
                    {
                        // Closing on every outcome rolls back what was not committed.
                        tmpDbCon.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 记录到临时日志
        /// </summary>
        /// <param name="msg"></param>
        private void LogToTxt(string msg)
        {
            //记录日志
            string strLogFile = System.IO.Directory.GetCurrentDirectory() + ProcessMemory.DecryptSegmentText(4732);
            // Called from Execute on the worker thread. The log path follows the current directory
            // at call time, not the program folder.
            FileStream fs;
            StreamWriter sw;
            //判断是否已存在日志文件
            if (!File.Exists(strLogFile))
            {
                //创建文件
                fs = File.Create(strLogFile);
                //创建写入流。
                sw = new StreamWriter(fs);
                //写入指定格式
                sw.WriteLine(ProcessMemory.DecryptSegmentText(4752) + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(4788)) + ProcessMemory.DecryptSegmentText(4830));
                sw.WriteLine(msg);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            else//如果存在则追加
            {
                // Both branches write the same entry: a fixed text with the formatted time, then
                // the message. Only the file mode differs, create or append.
                fs = new FileStream(strLogFile, FileMode.Append);
                sw = new StreamWriter(fs);
                sw.WriteLine(ProcessMemory.DecryptSegmentText(4866) + DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(4902)) + ProcessMemory.DecryptSegmentText(4944));
                sw.WriteLine(msg);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
        }
        /// <summary>
        /// 转移到远程
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        private void Execute(string dbname)
        {
            //创建类实例
            DataSet ds = new DataSet();
            // Copies every grid code into a one-column table, sends it with dbname through Rman
            // with the logged-in credentials, and logs the returned text or the exception message.
            // Nothing is thrown to the worker.
            DataTable dtb = new DataTable();
            DataColumn dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(4980);//数据
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(4996));
            dtb.Columns.Add(dc);

            //读取数据并写入数组中
            for (int i = 0; i < dgData.Rows.Count; i++)
            {

                DataRow dr = dtb.NewRow();
                dr[ProcessMemory.DecryptSegmentText(5026)] = dgData[0, i].Value.ToString();
                dtb.Rows.Add(dr);
            }
            ds.Tables.Add(dtb);
            ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();

            try
            {
                //record数据作成并送webservice，并返回情报
                string rtnstring = tmp.Rman(LoadData.g_username, LoadData.g_password, dbname, ds);
                // The service reply is only logged; the completion handler checks the remote state
                // separately through existpcno.
                LogToTxt(ProcessMemory.DecryptSegmentText(5042) + rtnstring);
            }
            catch (Exception Err)
            {
                // A failed call is logged with a different fixed prefix, so a log entry shows
                // which path was taken.
                LogToTxt(ProcessMemory.DecryptSegmentText(5060) + Err.Message);
            }
        }
        /// <summary>
        /// 导出datagridview到文本文件
        /// </summary>
        /// <param name="data">datagridview</param>
        /// <returns></returns>
        private void DataToWebSql(DataGridView data, string dbname)
        {
            //保存当前目录
            string curdir = System.IO.Directory.GetCurrentDirectory();
            // Writes the grid to a tab-separated UTF-16 file that the user picks. The current
            // directory is saved first because a SaveFileDialog can change it.
            string msg;
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();   //声明SaveFileDialog对象
                saveFileDialog1.Title = ProcessMemory.DecryptSegmentText(5082);   //设置保存文件对话框标题
                saveFileDialog1.Filter = ProcessMemory.DecryptSegmentText(5104);  //设置保存文件对话框类型
                saveFileDialog1.FilterIndex = 1;      //设置起始文件类型
                // The suggested file name is dbname, a fixed text, the code count, and a fixed
                // text.
                string subfilename = Number.Value.ToString() + ProcessMemory.DecryptSegmentText(5182);
                saveFileDialog1.FileName = dbname + ProcessMemory.DecryptSegmentText(5188) + subfilename;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)//判断DialogResult枚举是否为OK
                {
                    //设置文件路径等于保存文件路径        
                    string filename = saveFileDialog1.FileName;
                    //如果文件已存在则删除
                    if (File.Exists(filename)) File.Delete(filename);
                    //读取数据并写入数组中
                    msg = "";
                    //创建文件(如果不存在则创建，如果存在则覆盖)
                    FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
                    //创建写入流。
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);//Unicode方式                    
                    //第1行，为字段值
                    for (int j = 0; j < data.Columns.Count; j++)
                    {
                        // Header row: each visible column's header text followed by a tab, so the
                        // line ends with a tab.
                        if (data.Columns[j].Visible)
                            msg = msg + data.Columns[j].HeaderText.ToString() + Convert.ToChar(9);
                    }
                    sw.WriteLine(msg);

                    //读取数据并写入数组中
                    msg = "";
                    //写入数据
                    for (int j = 0; j < data.Rows.Count; j++)
                    {
                        // Column 0 is written first and as is; only the later visible columns go
                        // through the two replacements below. A null cell becomes a fixed
                        // placeholder.
                        if (data.Columns[0].Visible)
                        {
                            if (data.Rows[j].Cells[0].Value == null)
                                msg = msg + ProcessMemory.DecryptSegmentText(5194) + Convert.ToChar(9);
                            else
                                msg = msg + data.Rows[j].Cells[0].Value.ToString() + Convert.ToChar(9);
                        }
                        for (int k = 1; k < data.Columns.Count; k++)
                        {
                            if (data.Columns[k].Visible)
                            {
                                if (data.Rows[j].Cells[k].Value == null)
                                    msg = msg + ProcessMemory.DecryptSegmentText(5200) + Convert.ToChar(9);
                                else
                                {
                                    string tmpdata = "";
                                    tmpdata = data.Rows[j].Cells[k].Value.ToString();
                                    // Each replacement runs only when its fixed text is found in
                                    // the cell value.
                                    if (tmpdata.IndexOf(ProcessMemory.DecryptSegmentText(5206)) >= 0) tmpdata = tmpdata.Replace(ProcessMemory.DecryptSegmentText(5214), ProcessMemory.DecryptSegmentText(5222));
                                    if (tmpdata.IndexOf(ProcessMemory.DecryptSegmentText(5228)) >= 0) tmpdata = tmpdata.Replace(ProcessMemory.DecryptSegmentText(5234), ProcessMemory.DecryptSegmentText(5240));
                                    msg = msg + tmpdata + Convert.ToChar(9);
                                }

                            }
                        }
                        sw.WriteLine(msg);
    
                        msg = "";
                    }
                    //关闭文件
                    sw.Close();
                    fs.Close();
                    //报告完成
                    System.IO.Directory.SetCurrentDirectory(curdir);
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(5246), ProcessMemory.DecryptSegmentText(5266), MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
                // Restored on the OK path, the cancel path and the error path alike, so later
                // relative paths such as LogToTxt's resolve as before the dialog.
                System.IO.Directory.SetCurrentDirectory(curdir);
            }
            catch (Exception Err)
            {
                System.IO.Directory.SetCurrentDirectory(curdir);                   
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// 转使用扫描程序手动输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQr_Click(object sender, EventArgs e)
        {
            // If a form with a fixed name is already open, it is brought forward and no new form
            // is made.
            Form fm = null;
            DataQuery gb = new DataQuery();
            if (gb.FormExist(ProcessMemory.DecryptSegmentText(5274)))
            {
                fm = Application.OpenForms[ProcessMemory.DecryptSegmentText(5286)];
                fm.Show();
                fm.Focus();
            }
            else
            {
                // A new PcQrCodeForm gets qrcode, the current wgdh and dt_year; with an empty
                // qrcode the click does nothing.
                if (qrcode.Length > 0)
                {
                    PcQrCodeForm fm1 = new PcQrCodeForm(qrcode, wgdh, dt_year);
                    fm1.Show();
                }
            }
        }
        /// <summary>
        /// 打开外部程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbPath_Click(object sender, EventArgs e)
        {
            try
            {
                string filepath = "";
                // Starts a process from a fixed path; any start failure is shown with a fixed
                // suffix.
                filepath = ProcessMemory.DecryptSegmentText(5298);
                System.Diagnostics.Process.Start(filepath);
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message + ProcessMemory.DecryptSegmentText(5362));
            }
        }
        /// <summary>
        /// 画面装载时查找备份数据库
        /// </summary>
        private void QRForm_Load(object sender, EventArgs e)
        {
            // Load runs before Shown, so cboDB and wgdh are settled before the service fills
            // cboMcno.
            GetbakDB();
        }
        /// <summary>
        /// 当前目录下是否有新备份数据库
        /// </summary>
        private void GetbakDB()
        {
            //备份数据库名dt
            DataTable dt = new DataTable(ProcessMemory.DecryptSegmentText(5382));
            // Collects matching files in the program folder as name and size rows, deleting files
            // of one kind. cboDB is filled only when two or more names remain.
            DataColumn dc = new DataColumn();

            //文件名
            dc.ColumnName = ProcessMemory.DecryptSegmentText(5402);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(5418));
            dt.Columns.Add(dc);
            //文件大小
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(5448);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(5464));
            dt.Columns.Add(dc);

            //取得程序目录下的文件
            string[] sqldata;
            // Only the program folder itself is searched, not subfolders.
            sqldata = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath);

            //当前
            int i = 0;
            while (i < sqldata.Length)
            {
                // A file qualifies only when its lower-cased full path contains both fixed texts.
                if (sqldata[i].ToLower().IndexOf(ProcessMemory.DecryptSegmentText(5492)) >= 0 &&
                     sqldata[i].ToLower().IndexOf(ProcessMemory.DecryptSegmentText(5502)) >= 0)
                {
                    // Qualifying files that also contain this fixed text are left alone and not
                    // listed.
                    if (sqldata[i].ToLower().IndexOf(ProcessMemory.DecryptSegmentText(5512)) >= 0)
                    {
                        i++;
                        continue;
                    }
                    else
                    {
                        //删除匹配的临时库
                        if (sqldata[i].ToLower().IndexOf(ProcessMemory.DecryptSegmentText(5534)) >= 0)
                        {
                            // Files that contain this fixed text are deleted at every load instead
                            // of being listed.
                            System.IO.File.Delete(sqldata[i]);
                        }
                        else
                        {
                            System.IO.FileInfo fz = null;
                            try
                            {
                                fz = new System.IO.FileInfo(sqldata[i]);//获取文件的大小
                            }
                            catch (Exception Err)
                            {
                                MessageBox.Show(Err.Message);
                            }
                            // Keeps the text after the last occurrence of a fixed text, the file
                            // name part of the path.
                            string fileName = sqldata[i].Substring(sqldata[i].LastIndexOf(ProcessMemory.DecryptSegmentText(5558)) + 1);
                            // Size in megabytes, rounded up: 1,258,291 bytes is about 1.2, giving
                            // 2. An empty file gives 0, and Convert.ToInt16 allows at most 32767.
                            string exeName = Math.Ceiling(fz.Length / 1024.0 / 1024.0).ToString();

                            //写入DataTable
                            DataRow drw = dt.NewRow();
                            drw[ProcessMemory.DecryptSegmentText(5564)] = fileName;
                            drw[ProcessMemory.DecryptSegmentText(5580)] = Convert.ToInt16(exeName);
                            dt.Rows.Add(drw);
                        }

                    }
                }
                i++;
            }
            DataRow[] new_table;
            this.dt = dt;
            // With zero or one file, cboDB stays hidden, wgdh stays unset, and mindbname keeps its
            // previous value.
            if (dt.Rows.Count > 1)
            {
                //排序
                new_table = dt.Select(ProcessMemory.DecryptSegmentText(5596), ProcessMemory.DecryptSegmentText(5606));
                // The first row after Select's filter and sort order becomes the shared mindbname.
                mindbname = new_table[0][ProcessMemory.DecryptSegmentText(5622)].ToString();
                //combobox
                for (i = 0; i < new_table.Length; i++)
                {
                    cboDB.Items.Add(new_table[i][ProcessMemory.DecryptSegmentText(5638)].ToString() + ProcessMemory.DecryptSegmentText(5654) + new_table[i][ProcessMemory.DecryptSegmentText(5660)].ToString() + ProcessMemory.DecryptSegmentText(5676));
                }
                // Selecting index 0 raises SelectedIndexChanged, which sets wgdh before the list
                // is shown.
                cboDB.SelectedIndex = 0;
                cboDB.Visible = true;
            }
        }
        /// <summary>
        /// 在cboDB中选择备份数据库名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // wgdh is the entry text up to the first occurrence of a fixed text, stripping the
            // size suffix added in GetbakDB.
            wgdh = cboDB.Text;
            wgdh = wgdh.Substring(0, wgdh.IndexOf(ProcessMemory.DecryptSegmentText(5682)));
            //关闭已打开的窗体
            Form fm = null;
            DataQuery gb = new DataQuery();
            // Any open form with a fixed name is closed when the database choice changes.
            if (gb.FormExist(ProcessMemory.DecryptSegmentText(5688)))
            {
                fm = Application.OpenForms[ProcessMemory.DecryptSegmentText(5700)];
                fm.Close();
            }

        }

        /// <summary>
        /// 启动转移数据库工作标数据的线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgw_exect_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread with the dt_bakdbname set by the last generation; Execute
            // handles its own errors.
            Execute(dt_bakdbname);
        }
        /// <summary>
        /// 转移数据库工作标数据的线程执行完成时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgw_exect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //执行完成
            btnCreate.Enabled = true;
            // This handler runs after Execute returns, so the buttons are enabled again whether or
            // not the transfer worked.
            btnRecord.Enabled = true;
            btnQr.Enabled = true;

            //检查远程记录以否正常
            ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();
            try
            {
                // Asks the service about dt_bakdbname; any reply other than a fixed text shows a
                // notice, and an exception shows its message with a fixed prefix.
                string rtndata = tmp.existpcno(LoadData.g_username, LoadData.g_password, dt_bakdbname);
                if (rtndata.CompareTo(ProcessMemory.DecryptSegmentText(5712)) != 0)
                {
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(5718), ProcessMemory.DecryptSegmentText(5796), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

            }
            catch (Exception Err)
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(5804) + Err.Message);
            }
        }
        /// <summary>
        /// 取得当前数据库是否可使用
        /// </summary>
        private string GetUseableDBName()
        {
            // Same request pattern as dt_backdb, with fixed texts. It returns a field of the first
            // row, or "" when no row comes back; on an exception it returns the application's
            // product version.
            string dbname = "";
            try
            {
                ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();
                DataTable dtb = new DataTable();
                DataColumn dc;
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(5824);//表名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(5842));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(5872);//字段名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(5890));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(5920);//其他
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(5934));
                dtb.Columns.Add(dc);

                DataRow dr = dtb.NewRow();
                dr[ProcessMemory.DecryptSegmentText(5964)] = ProcessMemory.DecryptSegmentText(5982);
                dr[ProcessMemory.DecryptSegmentText(6024)] = ProcessMemory.DecryptSegmentText(6042);
                dr[ProcessMemory.DecryptSegmentText(6056)] = ProcessMemory.DecryptSegmentText(6070);
                dtb.Rows.Add(dr);
                DataSet ds = new DataSet();
                ds.Tables.Add(dtb);
                DataSet RDS = new DataSet();
                RDS = tmp.BuildDS(LoadData.g_username, LoadData.g_password, ds);
                if (RDS.Tables[0].Rows.Count > 0)
                {
                    dbname = RDS.Tables[0].Rows[0][ProcessMemory.DecryptSegmentText(6138)].ToString();
                }
                else
                {
                    dbname = "";
                }
                return dbname;
            }
            catch (Exception Err)
            {
                return Application.ProductVersion;
            }
        }


        /// <summary>
        /// 画面装载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QRForm_Shown(object sender, EventArgs e)
        {
            try
            {
             
                // Sends a request that embeds qrcode, using fixed credentials instead of the
                // logged-in ones. cboMcno gets qrcode first, then one entry per returned row.
                ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();
                DataTable dtb = new DataTable();
                DataColumn dc;
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(6154);//表名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6172));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(6202);//字段名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6220));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(6250);//其他
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6264));
                dtb.Columns.Add(dc);

                DataRow dr = dtb.NewRow();
                dr[ProcessMemory.DecryptSegmentText(6294)] = ProcessMemory.DecryptSegmentText(6312);
                dr[ProcessMemory.DecryptSegmentText(6350)] = ProcessMemory.DecryptSegmentText(6368);
                dr[ProcessMemory.DecryptSegmentText(6382)] = ProcessMemory.DecryptSegmentText(6396) + qrcode + ProcessMemory.DecryptSegmentText(6458);   
                dtb.Rows.Add(dr);
                DataSet ds = new DataSet();
                ds.Tables.Add(dtb);
                DataSet RDS = new DataSet();
                RDS = tmp.BuildDS(ProcessMemory.DecryptSegmentText(6512), ProcessMemory.DecryptSegmentText(6536), ds);
                if (RDS.Tables[0].Rows.Count > 0)
                {
                    // qrcode is always item 0, so the SelectedIndex = 0 below selects it with or
                    // without returned rows.
                    cboMcno.Items.Add(qrcode);
                    for (int i = 0; i < RDS.Tables[0].Rows.Count; i++)
                    {
                        cboMcno.Items.Add(RDS.Tables[0].Rows[i][ProcessMemory.DecryptSegmentText(6546)].ToString());
                    }
                }
                else
                {
                    cboMcno.Items.Add(qrcode);
                }
                cboMcno.SelectedIndex = 0;
            }
            catch (Exception Err)
            {
                string msg = Err.Message;
                // Only an error whose message contains a fixed text restarts the application; any
                // other error leaves cboMcno empty, and InsData then receives "" as its machine
                // text.
                if (msg.IndexOf(ProcessMemory.DecryptSegmentText(6560)) >= 0)
                {
                    Application.Restart();
                }
            }
        }
        /// <summary>
        /// 保存datagridview到文本文件
        /// </summary>
        /// <param name="data"></param>
        private void DataToTxt(DataGridView data, string wgdh)
        {
            // Saves the grid codes one per line to a file the user picks. Cancelling writes
            // nothing and shows nothing; any error is shown and not passed on.
            try
            {
                //声明保存文件对话框对象
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Title = ProcessMemory.DecryptSegmentText(6586);   //设置保存文件对话框标题
                saveFileDialog1.Filter = ProcessMemory.DecryptSegmentText(6604);  //设置保存文件对话框类型
                saveFileDialog1.FilterIndex = 1;      //设置起始文件类型
                // The wgdh parameter hides the field; btnRecord_Click passes dt_bakdbname, so that
                // is the suggested name.
                saveFileDialog1.FileName = wgdh;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)//判断DialogResult枚举是否为OK
                {
                    //设置文件路径等于保存文件路径        
                    string filename = saveFileDialog1.FileName;
                    //如果文件已存在则删除
                    if (File.Exists(filename)) File.Delete(filename);
                    //创建文件
                    FileStream fs = File.Create(filename);
                    //创建写入流。
                    StreamWriter sw = new StreamWriter(fs);
                    // The writer and the file are closed even when a code fails to be written.
                    using (fs)
                    using (sw)
                    {
                        //写入数据
                        for (int i = 0; i < data.Rows.Count; i++)
                        {
                            // Two fixed texts are removed from each code before writing, and the
                            // StreamWriter's default UTF-8 encoding is used.
                            sw.WriteLine(data.Rows[i].Cells[0].Value.ToString().Replace(ProcessMemory.DecryptSegmentText(6678), "").Replace(ProcessMemory.DecryptSegmentText(6686), ""));
                        }
                        sw.Flush();   //清空缓冲区
                        sw.Close();
                        fs.Close();
                    }
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(6692), ProcessMemory.DecryptSegmentText(6712), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// 记录工作标到远程
        /// </summary>
        /// <param name="dbname">备份数据库名</param>
        /// <returns></returns>
        bool InsData(string dbname, string mextrano, string pcno, string wafer, string device, string bincode, string remark, string mcno)
        {
            // Builds a twelve-column, one-row table and sends it through BuidUPD with the
            // logged-in credentials. It returns true only when the reported count equals the
            // single row.
            ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();
            DataTable dtb = new DataTable();
            DataColumn dc;
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6720);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6734));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6764);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6780));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6810);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6822));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6852);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6864));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6894);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6908));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6938);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6952));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(6982);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(6996));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(7026);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7040));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(7070);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7084));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(7114);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7128));
            dtb.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(7158);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7172));
            dtb.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = ProcessMemory.DecryptSegmentText(7202);
            dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7216));
            dtb.Columns.Add(dc);

            DataRow dr = dtb.NewRow();
            // The columns are filled by position. btnCreate_Click passes batch, lot, carrier, MC,
            // GCF and DIE into mextrano, pcno, wafer, device, bincode and remark, so the parameter
            // names differ from their contents.
            dr[ProcessMemory.DecryptSegmentText(7246)] = dbname;
            dr[ProcessMemory.DecryptSegmentText(7260)] = mextrano;
            dr[ProcessMemory.DecryptSegmentText(7272)] = pcno;
            dr[ProcessMemory.DecryptSegmentText(7284)] = LoadData.g_username;
            dr[ProcessMemory.DecryptSegmentText(7300)] = wafer;
            dr[ProcessMemory.DecryptSegmentText(7314)] = device;
            dr[ProcessMemory.DecryptSegmentText(7328)] = bincode;
            dr[ProcessMemory.DecryptSegmentText(7342)] = remark;
            dr[ProcessMemory.DecryptSegmentText(7356)] = mcno;
            // The last three columns are always sent empty.
            dr[ProcessMemory.DecryptSegmentText(7370)] = "";
            dr[ProcessMemory.DecryptSegmentText(7384)] = "";
            dr[ProcessMemory.DecryptSegmentText(7398)] = "";


            dtb.Rows.Add(dr);

            DataSet ds = new DataSet();
            ds.Tables.Add(dtb);

            Cursor = Cursors.WaitCursor;
            try
            {
                // Success means exactly one affected row; any other count, such as 0, gives false.
                int rs = tmp.BuidUPD(LoadData.g_username, LoadData.g_password, ds);
                if (rs == dtb.Rows.Count)
                {
                    Cursor = Cursors.Arrow;
                    return true;
                }
                else
                {
                    Cursor = Cursors.Arrow;
                    return false;
                }
            }
            catch (Exception)
            {
                Cursor = Cursors.Arrow;
                // Every path, including an exception, restores the arrow cursor before returning.
                return false;
            }
        }

        /// <summary>
        /// 用批次号向数据库取得其他信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPCNO_Leave(object sender, EventArgs e)
        {
            // Runs each time focus leaves the batch box. A non-empty batch number is looked up in
            // the local database wgdh, and the first match overwrites the five other boxes.
            if (txtPCNO.Text.Trim().Length > 0)
            {
                DataQuery gb = new DataQuery();

                string sqlcmd = ProcessMemory.DecryptSegmentText(7412);
                sqlcmd = sqlcmd + ProcessMemory.DecryptSegmentText(7418) + SqlText(txtPCNO.Text.Trim()) + ProcessMemory.DecryptSegmentText(7456);

                // The batch query is wrapped inside an outer fixed query before it is sent.
                string sql = ProcessMemory.DecryptSegmentText(7466) + sqlcmd + ProcessMemory.DecryptSegmentText(7538);
                DataTable dtb = gb.GetDatatableFromMinDB(sql, wgdh);
                if (dtb.Rows.Count > 0)
                {
                    // When no row matches, the boxes keep whatever was typed before.
                    txtLot.Text = dtb.Rows[0][ProcessMemory.DecryptSegmentText(7576)].ToString();
                    txtCarrier.Text = dtb.Rows[0][ProcessMemory.DecryptSegmentText(7588)].ToString();
                    txtMC.Text = dtb.Rows[0][ProcessMemory.DecryptSegmentText(7604)].ToString();
                    txtGCF.Text = dtb.Rows[0][ProcessMemory.DecryptSegmentText(7616)].ToString();
                    txtDIE.Text = dtb.Rows[0][ProcessMemory.DecryptSegmentText(7628)].ToString();
                }
            }
        }

        /// <summary>
        /// 检查当前工单是否可用
        /// 通过取得远程名单的数据库
        /// </summary>
        private bool IsCompany()
        {

            try
            {
                // Sends the escaped user name in a request with fixed credentials. It returns true
                // only for more than ten returned rows, so 11 rows give true and 10 give false;
                // any exception also gives false.
                ServiceReference1.WebSqlsSoapClient tmp = new ServiceReference1.WebSqlsSoapClient();
                DataTable dtb = new DataTable();
                DataColumn dc;
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(7640);
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7658));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(7688);//字段名
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7706));
                dtb.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = ProcessMemory.DecryptSegmentText(7736);//其他
                dc.DataType = System.Type.GetType(ProcessMemory.DecryptSegmentText(7750));
                dtb.Columns.Add(dc);

                DataRow dr = dtb.NewRow();
                dr[ProcessMemory.DecryptSegmentText(7780)] = ProcessMemory.DecryptSegmentText(7798);
                dr[ProcessMemory.DecryptSegmentText(7830)] = ProcessMemory.DecryptSegmentText(7848);
                dr[ProcessMemory.DecryptSegmentText(7870)] = ProcessMemory.DecryptSegmentText(7884) + SqlText(LoadData.g_username) + ProcessMemory.DecryptSegmentText(7904);
                dtb.Rows.Add(dr);
                DataSet ds = new DataSet();
                ds.Tables.Add(dtb);
                DataSet RDS = new DataSet();
                RDS = tmp.BuildDS(ProcessMemory.DecryptSegmentText(7910), ProcessMemory.DecryptSegmentText(7934), ds);
                if (RDS.Tables[0].Rows.Count > 10)//通过记录数判断
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception Err)
            {
                return false;
            }
        }

    }
}
