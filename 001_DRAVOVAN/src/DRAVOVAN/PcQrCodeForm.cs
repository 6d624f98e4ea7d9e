/*
 * Lists batches from a local database, shows the codes of one batch with an optional QR preview,
 * exports those codes, and deletes or uploads a batch through a SOAP client. Qrquery fills the
 * batch grid dgv. Clicking a batch number stores it in pcno and fills dgvCode through LoadCodes,
 * and double-clicking dgvCode exports from that grid. Deleting and uploading happen in two steps:
 * the click handler stores the batch in delPcno or uploadPcno, disables the three buttons and
 * starts a BackgroundWorker. The worker then reads only fields, and its completion handler reports
 * the result and re-enables the buttons. The constructor must supply mindb before any query runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using ThoughtWorks.QRCode.Codec;

using DRAVOVAN.ServiceReference1;
using Native;
using Networking;

namespace DRAVOVAN
{
    /// <summary>
    /// A form whose grids and dialogs run on the UI thread; only the two DoWork handlers run on
    /// worker threads, and they touch no controls.
    /// </summary>
    public class PcQrCodeForm : Form
    {
        /// <summary>
        /// Employee id from the constructor; it is passed to QRinput and written into the delete
        /// request and its command text.
        /// </summary>
        private string empid;
        private string mindbpath;
        /// <summary>
        /// Database name given to every DataQuery.GetDsFormSql call and appended to the startup
        /// path in DeleteLocalBatch.
        /// </summary>
        private string mindb;
        /// <summary>
        /// Batch being deleted; btn_batdel_Click sets it before starting bgwDelete, and both delete
        /// handlers read it afterwards.
        /// </summary>
        private string delPcno;
        /// <summary>
        /// Batch whose codes are in dgvCode; it is set only by a click on column 0 of dgv and is
        /// used as the export file name.
        /// </summary>
        private string pcno;
        /// <summary>
        /// Batch being uploaded; btnUpload_Click sets it just before bgwUpload starts, and
        /// UploadBatch and the completion check read it.
        /// </summary>
        private string uploadPcno;
        private string pcperson;

        /// <summary>
        /// Container that owns contextMenuBatches, so Dispose releases the menu with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel panelTop;
        private Panel panelCodes;
        private Button Button_query;
        private DataGridView dgvCode;
        private DateTimePicker dateTimePicker;
        private Label labelKeyno;
        private Label labelDate;
        private TextBox tb_keyno;
        private CheckBox cb_duobr;
        private Panel panelQr;
        private PictureBox pictureBoxQr;
        private SplitContainer splitContainer;
        private Panel panelBatches;
        private DataGridView dgv;
        private Label lbl_maxnum;
        private Button btn_batdel;
        /// <summary>
        /// Runs bgwDelete_DoWork off the UI thread; its completion handler re-enables the buttons
        /// disabled in btn_batdel_Click.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwDelete;
        private Button btnUpload;
        /// <summary>
        /// Runs UploadBatch off the UI thread; bgwUpload_RunWorkerCompleted re-enables the buttons
        /// afterwards.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwUpload;
        private DataGridViewTextBoxColumn colCode;
        private DataGridViewTextBoxColumn batchColumn1;
        private DataGridViewTextBoxColumn batchColumn2;
        private DataGridViewTextBoxColumn batchColumn3;
        private DataGridViewTextBoxColumn batchColumn4;
        private DataGridViewTextBoxColumn batchColumn5;
        private DataGridViewTextBoxColumn batchColumn6;
        private DataGridViewTextBoxColumn batchColumn7;
        private DataGridViewTextBoxColumn batchColumn8;
        private DataGridViewTextBoxColumn batchColumn9;
        private DataGridViewTextBoxColumn batchColumn10;
        private ContextMenuStrip contextMenuBatches;
        private ToolStripMenuItem menuSort;
        private ToolStripMenuItem menuGroup;

        /// <summary>
        /// Builds the controls only and leaves empid and mindb null; the three-argument constructor
        /// chains here first so the controls exist before the fields are set.
        /// </summary>
        public PcQrCodeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calls this() first, so InitializeComponent runs before empid and mindb are stored.
        /// </summary>
        public PcQrCodeForm(string empid, string mindb, string dt_year) : this()
        {
            this.empid = empid;
            this.mindb = mindb;
        }

        private void Button_query_Click(object sender, EventArgs e)
        {
            Qrquery();
        }

        private void Qrquery()
        {
            //查询条件
            string strwhere = "";
            DataQuery myFun = new DataQuery();

            // ShowCheckBox is on, so the date filter applies only while the picker's box is
            // ticked; the text comes in the picker's custom format.
            if (this.dateTimePicker.Checked)
                strwhere = strwhere + " and snrq='" + this.dateTimePicker.Text + "' ";
            // Single quotes in the search text are doubled before it goes inside the quoted LIKE
            // pattern, so typing ab'c yields '%ab''c%'; the text is matched against both pcno and
            // lotno.
            if (this.tb_keyno.Text.Trim().Length > 0)
            {
                string m_keyno = this.tb_keyno.Text.Trim().Replace("'", "''");
                strwhere = strwhere + " and (pcno like '%" + m_keyno + "%' or lotno like '%" + m_keyno + "%') ";
            }

            string m_sql;
            // One result row per pcno; lotcount counts each distinct lotno once, so a batch with
            // lots A, A and B gets 2. The strwhere terms all start with " and ", so they follow
            // "1=1" directly.
            m_sql = "select pcno,count(distinct lotno) lotcount,pqty,zsqty,inrq,isend from huiping where 1=1 " + strwhere + " group by pcno order by pcno";

            DataTable dt = myFun.GetDsFormSql(m_sql, mindb);


            // Clone copies the columns but not the rows, so dt1 starts empty with dt's schema, and
            // "No" is added as an extra column.
            DataTable dt1 = dt.Clone();
            dt1.Columns.Add("No");

            // Copies each row field by field into dt1 under the looked-up column names, then
            // replaces the status value with display text.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt1.NewRow();
                dr[ProcessMemory.DecryptSegmentText(16850)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(16864)];
                dr[ProcessMemory.DecryptSegmentText(16878)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(16886)];
                dr[ProcessMemory.DecryptSegmentText(16894)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(16910)];
                dr[ProcessMemory.DecryptSegmentText(16926)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(16940)];
                dr[ProcessMemory.DecryptSegmentText(16954)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(16966)];
                dr[ProcessMemory.DecryptSegmentText(16978)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(16990)];
                dr[ProcessMemory.DecryptSegmentText(17002)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(17014)];
                dr[ProcessMemory.DecryptSegmentText(17026)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(17038)];
                dr[ProcessMemory.DecryptSegmentText(17050)] = dt.Rows[i][ProcessMemory.DecryptSegmentText(17062)];
                // A row whose status equals the looked-up value is labelled 已打印 and every other
                // row 未打印; btn_batdel_Click refuses to delete when cell 4 of the current row holds
                // 已打印.
                if (dt.Rows[i][ProcessMemory.DecryptSegmentText(17074)].ToString() == ProcessMemory.DecryptSegmentText(17092))
                    dr["isend"] = "已打印";
                else
                    dr["isend"] = "未打印";

                dt1.Rows.Add(dr);
            }
            // Binding a new table also replaces its DefaultView, so any sort set through menuSort
            // is gone after each query.
            dgv.DataSource = dt1;
        }

        private void LoadCodes(string m_pcno)
        {
            this.Cursor = Cursors.WaitCursor;
            DataQuery myFun = new DataQuery();
            string m_sql = "";
            // The batch number has its quotes doubled before it is placed between the two fixed
            // parts of the statement.
            m_sql = ProcessMemory.DecryptSegmentText(17156) + m_pcno.Replace("'", "''") + ProcessMemory.DecryptSegmentText(17234);
            DataTable m_dt = myFun.GetDsFormSql(m_sql, mindb);
            // dgvCode shows whatever columns the query returns; column 0 is read as the code by
            // the preview, export and hover handlers.
            dgvCode.DataSource = m_dt;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Numbers the row headers of dgvCode.
        /// </summary>
        private void dgvCode_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // ColumnIndex below zero is the row-header cell, and RowIndex of zero or more excludes
            // the top-left corner header.
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                // Draws the default header first, so the number sits on top of the normal
                // background and border.
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                Rectangle indexRect = e.CellBounds;
                indexRect.Inflate(-2, -2);
                // Charset 134 is the GDI value for GB2312. The number is one-based, so row index 0
                // shows "1", and it is right-aligned inside a rectangle inset by 2 pixels on each
                // side.
                using (Font indexFont = new Font(ProcessMemory.DecryptSegmentText(17240), 10.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))))
                    TextRenderer.DrawText(e.Graphics,
                        (e.RowIndex + 1).ToString(),
                        indexFont,
                        indexRect,
                        e.CellStyle.ForeColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                // Handled stops the grid from painting the header again over the number.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Showing the preview renders the first code at once, so the picture box never shows a
        /// code from an earlier batch. The image is built even when the box is being cleared and
        /// the panel hidden.
        /// </summary>
        private void cb_duobr_CheckedChanged(object sender, EventArgs e)
        {
            panelQr.Visible = cb_duobr.Checked;
            if (dgvCode.Rows.Count > 0)
            {
                string m_code = dgvCode[0, 0].Value.ToString();
                ShowQrCode(m_code);
            }
        }

        /// <summary>
        /// Previews the code of the row under the mouse; any column of the row uses the value in
        /// column 0.
        /// </summary>
        private void dgvCode_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvCode.Rows.Count > 0)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    string m_code = dgvCode[0, e.RowIndex].Value.ToString();
                    if (cb_duobr.Checked)
                        ShowQrCode(m_code);
                }
            }
        }

        /// <summary>
        /// Renders one code and user into pictureBoxQr. Byte mode with UTF-8 means any characters,
        /// Chinese included, are encoded as their UTF-8 bytes.
        /// </summary>
        private void ShowQrCode(string m_code)
        {
            QRCodeEncoder qrEncoder = new QRCodeEncoder();
            qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            qrEncoder.QRCodeScale = 4;
            // Version 7 is 45 modules wide, and at scale 4 that gives 45 × 4 = 180 pixels, the
            // size of pictureBoxQr.
            qrEncoder.QRCodeVersion = 7;
            qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            qrEncoder.QRCodeForegroundColor = Color.Black;
            qrEncoder.QRCodeBackgroundColor = Color.White;
            // The text appended before the user name depends on whether the code already contains
            // a given substring; both branches end with LoadData.g_username.
            if (m_code.IndexOf(ProcessMemory.DecryptSegmentText(17248)) >= 0)
                m_code = m_code + ProcessMemory.DecryptSegmentText(17264) + LoadData.g_username;
            else
                m_code = m_code + ProcessMemory.DecryptSegmentText(17274) + LoadData.g_username;
            Image image = qrEncoder.Encode(m_code, Encoding.UTF8);
            // The previous image is disposed before being replaced, so hovering over many rows
            // does not hold one bitmap per row.
            if (pictureBoxQr.Image != null) pictureBoxQr.Image.Dispose();
            pictureBoxQr.Image = image;
        }

        /// <summary>
        /// Column 0 opens a batch's codes and column 2 opens the QRinput dialog; clicks in other
        /// columns and on header cells do nothing.
        /// </summary>
        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgv.Rows.Count > 0)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    string m_pcno;
                    if (e.ColumnIndex == 0)
                    {
                        m_pcno = dgv.Rows[e.RowIndex].Cells[0].Value.ToString();
                        // pcno is recorded before loading so the export handler uses the same
                        // batch that LoadCodes shows.
                        pcno = m_pcno;
                        LoadCodes(m_pcno);
                    }
                    if (e.ColumnIndex == 2)
                    {
                        m_pcno = dgv.Rows[e.RowIndex].Cells[0].Value.ToString();
                        // The position is taken before the dialog because Qrquery rebinds the grid
                        // and moves the current cell.
                        int m_index = dgv.CurrentRow.Index;
                        QRinput input = new QRinput(m_pcno, mindb, empid);
                        input.ShowDialog();
                        // QRinput.isconfirm is static and is read after ShowDialog returns; the
                        // list is reloaded only when it is set.
                        if (QRinput.isconfirm)
                        {
                            Qrquery();
                            // Reselects by row index, not by batch number, so after the reload the
                            // same position is current again.
                            dgv.CurrentCell = dgv.Rows[m_index].Cells[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the hand cursor over columns 0, 4, 5 and 6.
        /// </summary>
        private void dgv_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (dgv.Rows.Count > 0)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    if (e.ColumnIndex == 0 || e.ColumnIndex == 4 || e.ColumnIndex == 5 || e.ColumnIndex == 6)
                        this.Cursor = Cursors.Hand;
                }
            }
        }

        /// <summary>
        /// Does the same header numbering as dgvCode_CellPainting, for the batch grid.
        /// </summary>
        private void dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                Rectangle indexRect = e.CellBounds;
                indexRect.Inflate(-2, -2);
                using (Font indexFont = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))))
                    TextRenderer.DrawText(e.Graphics,
                        (e.RowIndex + 1).ToString(),
                        indexFont,
                        indexRect,
                        e.CellStyle.ForeColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sorts the view of the batch table by the keys chosen in frmSort; 取消 leaves it as it is.
        /// </summary>
        private void menuSort_Click(object sender, EventArgs e)
        {
            // DataSource is not a DataTable before the first query, and in that case there is
            // nothing to sort.
            DataTable table = dgv.DataSource as DataTable;
            if (table == null) return;
            frmSort sort = new frmSort(dgv.Columns);
            sort.ShowDialog();
            // frmSort.SortColumn is static, so the value is read after the dialog closes; it is
            // used as a DataView sort expression.
            if (frmSort.SortColumn.Length > 0)
                table.DefaultView.Sort = frmSort.SortColumn;
        }

        private void menuGroup_Click(object sender, EventArgs e)
        {
            DataTable table = dgv.DataSource as DataTable;
            if (table == null) return;
            // Passes the DefaultView, so the grouping sees the rows in their current sort order.
            frmGroup group = new frmGroup(table.DefaultView);
            group.ShowDialog();
        }

        /// <summary>
        /// Reached by clicking lbl_maxnum, which getjz shows only for a large database. It is
        /// checked against qrcode.db in the startup folder.
        /// </summary>
        private void btn_backup_Click(object sender, EventArgs e)
        {
            if (File.Exists(Application.StartupPath + "\\qrcode.db"))
            {
                if (MessageBox.Show("确定要备份数据库吗?", "系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) return;
                try
                {
                    // The name is yyyyMMdd followed by qrcode.dbb, which gives at most one backup
                    // name per day.
                    string strBackupName = Application.StartupPath + "\\" + System.DateTime.Now.ToString("yyyyMMdd") + "qrcode.dbb";
                    // File.Copy without overwrite throws when that day's backup already exists,
                    // and the catch below shows the message with a request to try again.
                    File.Copy(Application.StartupPath + "\\qrcode.db", strBackupName);

                    MessageBox.Show("数据库备份成功！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // After a good backup this form closes and so does any open form named 找相同;
                    // DataQuery.CheckForms decides whether that form is open.
                    this.Close();
                    Form frm = null; DataQuery myFun = new DataQuery();
                    if (myFun.CheckForms("找相同"))
                    {
                        frm = Application.OpenForms["找相同"];
                        frm.Close();
                    }

                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message + "请重新备份！");
                }
            }
        }

        /// <summary>
        /// 画面装载时检查数据库大小
        /// </summary>
        private void PcQrCodeForm_Load(object sender, EventArgs e)
        {
            getjz();
        }

        /// <summary>
        /// Sets lbl_maxnum visible once the database file reaches a size threshold.
        /// </summary>
        private void getjz()
        {
            FileInfo fi2 = null;
            try
            {
                // The file is QRForm.mindbname under the startup folder.
                fi2 = new System.IO.FileInfo(Application.StartupPath + "\\" + QRForm.mindbname);
            }
            catch (System.Exception ee1)
            {
                MessageBox.Show(ee1.Message);
            }
            // 使用size计算 
            double size = fi2.Length / 1024d / 1024d;
            // Size is in megabytes (bytes / 1024 / 1024) and is rounded up before the comparison.
            // For example, 500.2 MB becomes 501 and shows the label, while exactly 500.0 MB stays
            // at 500 and does not.
            if (System.Math.Ceiling(size) > 500)
                lbl_maxnum.Visible = true;
        }

        /// <summary>
        /// Checks and confirms a delete on the UI thread, then hands the work to bgwDelete.
        /// </summary>
        private void btn_batdel_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count <= 0)
                return;

            // Cell 0 is the batch number, cell 3 is shown as the creation date in the prompt, and
            // cell 4 holds the printed status.
            DataGridViewRow dr = dgv.CurrentRow;
            string m_pcno = dr.Cells[0].Value.ToString();
            string m_snrq = dr.Cells[3].Value.ToString();
            string isend = dr.Cells[4].Value.ToString();

            if (isend.CompareTo("已打印") == 0)
            {
                MessageBox.Show("此批号已有发物流，无法删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Stored before the prompt; if the user answers No nothing runs, and the next delete
            // overwrites the value.
            delPcno = m_pcno;
            if (MessageBox.Show("请核对是否要删除？\n\n     批次：【" + m_pcno + "】\n\n     制单日期：【" + m_snrq + "】", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                return;

            // The buttons stay disabled until bgwDelete_RunWorkerCompleted, so no second delete or
            // upload can start while this one runs.
            Button_query.Enabled = false;
            btn_batdel.Enabled = false;
            btnUpload.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            bgwDelete.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and uses only delPcno, empid, mindb and LoadData's static
        /// credentials.
        /// </summary>
        private void bgwDelete_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DataQuery myFun = new DataQuery();
            // Reads local data for the batch; the first row later supplies the integer argument of
            // BuidXMLs.
            string m_sql = ProcessMemory.DecryptSegmentText(17780) + delPcno.Replace("'", "''") + ProcessMemory.DecryptSegmentText(17858);
            DataTable m_dt = myFun.GetDsFormSql(m_sql, mindb);

            // Builds a table of twelve columns whose names and types are looked up.
            DataTable m_dt10 = new DataTable();
            DataColumn col;
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(17864), System.Type.GetType(ProcessMemory.DecryptSegmentText(17880)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(17910), System.Type.GetType(ProcessMemory.DecryptSegmentText(17934)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(17964), System.Type.GetType(ProcessMemory.DecryptSegmentText(17978)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18008), System.Type.GetType(ProcessMemory.DecryptSegmentText(18020)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18050), System.Type.GetType(ProcessMemory.DecryptSegmentText(18062)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18092), System.Type.GetType(ProcessMemory.DecryptSegmentText(18106)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18136), System.Type.GetType(ProcessMemory.DecryptSegmentText(18150)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18180), System.Type.GetType(ProcessMemory.DecryptSegmentText(18194)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18224), System.Type.GetType(ProcessMemory.DecryptSegmentText(18238)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18268), System.Type.GetType(ProcessMemory.DecryptSegmentText(18282)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18312), System.Type.GetType(ProcessMemory.DecryptSegmentText(18326)));
            col = m_dt10.Columns.Add(ProcessMemory.DecryptSegmentText(18356), System.Type.GetType(ProcessMemory.DecryptSegmentText(18370)));

            DataRow dr1;
            dr1 = m_dt10.NewRow();
            dr1[ProcessMemory.DecryptSegmentText(18400)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18412)] = "";
            // The single row carries only the user name and empid; the other ten fields are empty
            // strings.
            dr1[ProcessMemory.DecryptSegmentText(18424)] = LoadData.g_username;
            dr1[ProcessMemory.DecryptSegmentText(18440)] = empid;
            dr1[ProcessMemory.DecryptSegmentText(18464)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18478)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18492)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18506)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18520)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18534)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18548)] = "";
            dr1[ProcessMemory.DecryptSegmentText(18562)] = "";
            m_dt10.Rows.Add(dr1);

            DataSet ds = new DataSet();
            ds.Tables.Add(m_dt10);
            try
            {
                WebSqlsSoapClient WSClient = new WebSqlsSoapClient();
                // The batch and the integer from the first local row go with the one-row DataSet.
                // Any exception, including one from a result with no rows, ends here, and
                // RunWorkerCompleted runs either way.
                WSClient.BuidXMLs(LoadData.g_username, LoadData.g_password, delPcno, Convert.ToInt32(m_dt.Rows[0][ProcessMemory.DecryptSegmentText(18576)].ToString()), ds);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends. It sends the server-side delete command, and the
        /// local copy is removed only after the server reply contains the expected text.
        /// </summary>
        private void bgwDelete_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                WebSqlsSoapClient WSClient = new WebSqlsSoapClient();
                DataTable m_dt = new DataTable();
                DataColumn col;
                // Builds a one-row, three-column table that BuildDS takes as its request.
                col = m_dt.Columns.Add(ProcessMemory.DecryptSegmentText(18590), System.Type.GetType(ProcessMemory.DecryptSegmentText(18608)));
                col = m_dt.Columns.Add(ProcessMemory.DecryptSegmentText(18638), System.Type.GetType(ProcessMemory.DecryptSegmentText(18656)));
                col = m_dt.Columns.Add(ProcessMemory.DecryptSegmentText(18686), System.Type.GetType(ProcessMemory.DecryptSegmentText(18700)));

                DataRow dr1;
                dr1 = m_dt.NewRow();
                dr1[ProcessMemory.DecryptSegmentText(18730)] = ProcessMemory.DecryptSegmentText(18748);
                dr1[ProcessMemory.DecryptSegmentText(18768)] = ProcessMemory.DecryptSegmentText(18786);
                // The command text includes empid and the batch, with quotes doubled.
                dr1[ProcessMemory.DecryptSegmentText(18800)] = ProcessMemory.DecryptSegmentText(18814) + empid + ProcessMemory.DecryptSegmentText(18880) + delPcno.Replace("'", "''") + ProcessMemory.DecryptSegmentText(18918);
                m_dt.Rows.Add(dr1);

                DataSet ds = new DataSet();
                ds.Tables.Add(m_dt);
                DataSet m_ds = WSClient.BuildDS(LoadData.g_username, LoadData.g_password, ds);
                // An empty first table means no reply row, and a fixed message is shown instead.
                if (m_ds.Tables[0].Rows.Count > 0)
                {
                    string m_result = m_ds.Tables[0].Rows[0][ProcessMemory.DecryptSegmentText(18960)].ToString();
                    // The reply text is shown in both outcomes; the success text is shown as it
                    // is, and a failure gets a suffix.
                    if (m_result.IndexOf(ProcessMemory.DecryptSegmentText(18980)) >= 0)
                    {
                        int m_index = dgv.CurrentRow.Index;
                        // The order matters: the local row is deleted before Qrquery, so the
                        // reloaded list no longer contains the batch, and the same row position is
                        // then reselected.
                        DeleteLocalBatch(delPcno);
                        Qrquery();
                        dgv.CurrentCell = dgv.Rows[m_index].Cells[0];
                        MessageBox.Show(m_result, ProcessMemory.DecryptSegmentText(18992), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(m_result + ProcessMemory.DecryptSegmentText(19000), ProcessMemory.DecryptSegmentText(19048), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(19056), ProcessMemory.DecryptSegmentText(19074), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
            // These lines are outside the try, so the buttons are re-enabled whether the service
            // call succeeds, fails or throws.
            Button_query.Enabled = true;
            btn_batdel.Enabled = true;
            btnUpload.Enabled = true;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Deletes the batch from the local SQLite file directly rather than through DataQuery;
        /// errors are shown in a message box instead of being thrown to the caller.
        /// </summary>
        private void DeleteLocalBatch(string m_pcno)
        {
            SQLiteConnection conn = new SQLiteConnection();
            try
            {
                SQLiteConnectionStringBuilder connBuilder = new SQLiteConnectionStringBuilder();
                // The path is the startup folder plus a looked-up separator plus mindb, and the
                // same database is opened with a password.
                connBuilder.DataSource = Application.StartupPath + ProcessMemory.DecryptSegmentText(19082) + mindb;
                connBuilder.Password = ProcessMemory.DecryptSegmentText(19088);
                conn.ConnectionString = connBuilder.ToString();
                conn.Open();
                // The delete takes effect only when Commit runs; an exception before that skips
                // the commit.
                SQLiteTransaction tran = conn.BeginTransaction();
                SQLiteCommand cmd = new SQLiteCommand();
                string m_sql = "";
                m_sql = ProcessMemory.DecryptSegmentText(19122) + m_pcno.Replace("'", "''") + ProcessMemory.DecryptSegmentText(19218);
                cmd.CommandText = m_sql;
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
                tran.Commit();
                conn.Close();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
            finally
            {
                // Closing on every outcome rolls back a delete that was not committed.
                conn.Close();
            }
        }

        /// <summary>
        /// Exports the codes in dgvCode, either as one QR image per code when the preview box is
        /// ticked or as a single text file otherwise.
        /// </summary>
        private void dgvCode_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Acts only when column 0's header reads 批次.
            if (dgvCode.Rows.Count > 0 && dgvCode.Columns[0].HeaderText == "批次")
            {
                // pcno is set by clicking a batch, and an empty value stops the export with a
                // warning.
                if (pcno.Length <= 0)
                {
                    MessageBox.Show("没有找到条码！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (cb_duobr.Checked)
                {
                    if (MessageBox.Show("是否导出  " + pcno + "  的条码并创建为文本文件？\n导出 " + dgvCode.Rows.Count.ToString() + "条？\n将创建批次号.txt", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        return;

                    //选择文件夹
                    try
                    {
                        // The export writes into a folder the user picks; Cancel ends the export,
                        // and a folder that no longer exists ends it without a message.
                        System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                        dialog.Description = "请选择存放文件保存路径：";
                        System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        string Path = dialog.SelectedPath.Trim();
                        DirectoryInfo TheFolder = new DirectoryInfo(Path);
                        if (TheFolder.Exists)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            int m_len = 0;
                            for (int i = 0; i < dgvCode.Rows.Count; i++)
                            {
                                string m_code = dgvCode[0, i].Value.ToString();
                                m_len = m_len + 1;
                                // Each image is named by its zero-padded row index: index 7 gives
                                // "00007" and index 12 gives "00012", while an index with more
                                // than five digits such as 123456 stays as it is.
                                VWrite(Path, m_code, i.ToString().PadLeft(5, '0'));
                            }
                            this.Cursor = Cursors.Arrow;
                            // m_len is incremented once per row, so it equals the row count
                            // whenever the loop finishes without throwing.
                            if (m_len == dgvCode.Rows.Count)
                                MessageBox.Show("恭喜，导出文件创建成功！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message);
                    }
                }
                else
                {
                    if (MessageBox.Show("是否导出  " + pcno + "  的条码并创建为文本文件？\n导出 " + dgvCode.Rows.Count.ToString() + "条？\n将创建批次号.txt", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        return;
                    // Without the preview box the codes go to one text file, with pcno offered as
                    // the file name.
                    copy2file(dgvCode, pcno);
                }
            }
        }

        private void ExportGridToText(DataGridView grid, string FileName)
        {
            string olddir = Directory.GetCurrentDirectory();
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Title = ProcessMemory.DecryptSegmentText(19534);
                saveFileDialog.Filter = ProcessMemory.DecryptSegmentText(19556);
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.FileName = FileName;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string SaveFileName = saveFileDialog.FileName;
                    if (System.IO.File.Exists(SaveFileName))
                        System.IO.File.Delete(SaveFileName);
                    System.IO.FileStream myStream;
                    myStream = new System.IO.FileStream(SaveFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                    System.IO.StreamWriter myWriter = new System.IO.StreamWriter(myStream, Encoding.Unicode);
                    string columnValue = "";

                    //Check each rows in the datagridview and write each visible column into file with a tab seperator.
                    for (int i = 0; i < grid.Rows.Count; i++)
                    {
                        if (grid.Columns[0].Visible)
                        {
                            if (grid.Rows[i].Cells[0].Value == null)
                                columnValue = columnValue + ProcessMemory.DecryptSegmentText(19634) + "\t";
                            else
                                columnValue = columnValue + grid.Rows[i].Cells[0].Value.ToString() + "\t";
                        }
                        for (int j = 1; j < grid.Columns.Count; j++)
                        {
                            if (grid.Columns[j].Visible)
                            {
                                if (grid.Rows[i].Cells[j].Value == null)
                                    columnValue = columnValue + ProcessMemory.DecryptSegmentText(19640) + "\t";
                                else
                                {
                                    string cellValue = grid.Rows[i].Cells[j].Value.ToString();
                                    // A match anywhere, the first character included, is replaced.
                                    if (cellValue.IndexOf(ProcessMemory.DecryptSegmentText(19646)) >= 0)
                                        cellValue = cellValue.Replace(ProcessMemory.DecryptSegmentText(19654), ProcessMemory.DecryptSegmentText(19662));
                                    if (cellValue.IndexOf(ProcessMemory.DecryptSegmentText(19668)) >= 0)
                                        cellValue = cellValue.Replace(ProcessMemory.DecryptSegmentText(19674), ProcessMemory.DecryptSegmentText(19680));
                                    columnValue = columnValue + cellValue + "\t";
                                }
                            }
                        }
                        myWriter.WriteLine(columnValue);
                        columnValue = "";
                    }
                    myWriter.Close();
                    myStream.Close();
                    Directory.SetCurrentDirectory(olddir);
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(19686), ProcessMemory.DecryptSegmentText(19706), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                Directory.SetCurrentDirectory(olddir);
            }
            catch (Exception err)
            {
                Directory.SetCurrentDirectory(olddir);
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Checks the batch, asks a per-batch URL whether it may be uploaded, confirms with the
        /// server, and then starts bgwUpload.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count <= 0)
                return;

            DataGridViewRow dr = dgv.CurrentRow;
            string m_pcno = dr.Cells[0].Value.ToString();
            string isend = dr.Cells[4].Value.ToString();
            // Cell 4 is compared with a looked-up status; a match blocks the upload with a
            // message.
            if (isend.CompareTo(ProcessMemory.DecryptSegmentText(19714)) == 0)
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(19726), ProcessMemory.DecryptSegmentText(19766), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            string m_html = "";
            try
            {
                DataQuery myFun = new DataQuery();
                DataTable m_dt = myFun.GetDsFormSql(ProcessMemory.DecryptSegmentText(19774) + m_pcno.Replace("'", "''") + ProcessMemory.DecryptSegmentText(19852), mindb);
                // The URL comes from the last row of the query. With no rows, Rows.Count - 1 is
                // -1, the indexer throws, and the catch shows the error.
                string m_url = m_dt.Rows[m_dt.Rows.Count - 1][ProcessMemory.DecryptSegmentText(19858)].ToString();
                m_html = MyPost(m_url, "");
            }
            catch (Exception ee)
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(19874) + ee.Message);
            }
            this.Cursor = Cursors.Arrow;
            // Stops here when the request failed or the page came back empty.
            if (m_html.Length <= 0)
                return;

            // A response containing the looked-up marker only produces a message; otherwise the
            // server is asked whether the batch already exists.
            if (m_html.IndexOf(ProcessMemory.DecryptSegmentText(19886)) >= 0)
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(19900) + m_pcno + ProcessMemory.DecryptSegmentText(19918), ProcessMemory.DecryptSegmentText(19950), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                WebSqlsSoapClient WSClient = new WebSqlsSoapClient();
                try
                {
                    // existpcno returns a string; a given value means the batch is already on the
                    // server, and no upload starts.
                    string m_exist = WSClient.existpcno(LoadData.g_username, LoadData.g_password, m_pcno);
                    if (m_exist.CompareTo(ProcessMemory.DecryptSegmentText(19958)) == 0)
                    {
                        MessageBox.Show(ProcessMemory.DecryptSegmentText(19964) + m_pcno + ProcessMemory.DecryptSegmentText(19982), ProcessMemory.DecryptSegmentText(20044), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Cursor = Cursors.Arrow;
                        return;
                    }
                    if (MessageBox.Show(ProcessMemory.DecryptSegmentText(20052) + m_pcno + ProcessMemory.DecryptSegmentText(20070), ProcessMemory.DecryptSegmentText(20184), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        this.Cursor = Cursors.Arrow;
                        return;
                    }
                    Button_query.Enabled = false;
                    btn_batdel.Enabled = false;
                    btnUpload.Enabled = false;
                    this.Cursor = Cursors.WaitCursor;
                    // Stored before RunWorkerAsync so the worker reads the batch confirmed here.
                    uploadPcno = m_pcno;
                    bgwUpload.RunWorkerAsync();
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(20192) + ee.Message);
                    return;
                }
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Sends a POST with the given body and returns the response as text; it uses no form
        /// state.
        /// </summary>
        public static string MyPost(string uriStr, string postDataStr)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uriStr);
            // Each call gets a fresh cookie container, so no cookies carry over between calls, and
            // the referer is set to the URL itself.
            request.CookieContainer = new CookieContainer();
            request.Referer = uriStr;
            request.Accept = ProcessMemory.DecryptSegmentText(20206);
            request.Headers[ProcessMemory.DecryptSegmentText(20350)] = ProcessMemory.DecryptSegmentText(20384);
            request.Headers[ProcessMemory.DecryptSegmentText(20414)] = ProcessMemory.DecryptSegmentText(20446);
            request.UserAgent = ProcessMemory.DecryptSegmentText(20496);
            request.KeepAlive = true;
            request.ContentType = ProcessMemory.DecryptSegmentText(20720);
            request.Method = ProcessMemory.DecryptSegmentText(20790);
            Encoding encoding = Encoding.UTF8;
            byte[] postData = Encoding.UTF8.GetBytes(postDataStr);
            // ContentLength counts UTF-8 bytes, not characters: "" gives 0 and "中" gives 3.
            request.ContentLength = postData.Length;

            Stream requestStream = request.GetRequestStream();
            requestStream.Write(postData, 0, postData.Length);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream responseStream = response.GetResponseStream();
            // When a given response header contains the looked-up value, compressed after
            // lowercasing, the stream is wrapped in a GZipStream before reading.
            if (response.Headers[ProcessMemory.DecryptSegmentText(20802)] != null && response.Headers[ProcessMemory.DecryptSegmentText(20838)].ToLower().Contains(ProcessMemory.DecryptSegmentText(20874)))
            {
                responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
            }
            // The body is always decoded as UTF-8, whatever charset the response declares.
            StreamReader reader = new StreamReader(responseStream, encoding);
            string m_html = reader.ReadToEnd();
            reader.Close();
            responseStream.Close();
            return m_html;
        }

        /// <summary>
        /// Runs on the worker thread and sends every local value of one column for the batch to the
        /// Rman service call.
        /// </summary>
        private void UploadBatch(string m_pcno)
        {
            DataSet ds = new DataSet();
            DataTable m_dt = new DataTable();
            DataColumn col;
            // A single column, filled with one row for each local row of the batch; a batch with
            // no rows still sends an empty table.
            col = m_dt.Columns.Add(ProcessMemory.DecryptSegmentText(20886), System.Type.GetType(ProcessMemory.DecryptSegmentText(20902)));

            DataQuery myFun = new DataQuery();
            DataTable m_dt1 = myFun.GetDsFormSql(ProcessMemory.DecryptSegmentText(20932) + m_pcno.Replace("'", "''") + ProcessMemory.DecryptSegmentText(21010), mindb);
            for (int i = 0; i < m_dt1.Rows.Count; i++)
            {
                DataRow dr1 = m_dt.NewRow();
                dr1[ProcessMemory.DecryptSegmentText(21016)] = m_dt1.Rows[i][ProcessMemory.DecryptSegmentText(21032)].ToString();
                m_dt.Rows.Add(dr1);
            }
            ds.Tables.Add(m_dt);

            WebSqlsSoapClient WSClient = new WebSqlsSoapClient();
            try
            {
                // Neither the result nor an exception reaches the UI; both only go to the log, so
                // the completion handler checks the server separately.
                string m_result = WSClient.Rman(LoadData.g_username, LoadData.g_password, m_pcno, ds);
                WriteLog(ProcessMemory.DecryptSegmentText(21048) + m_result);
            }
            catch (Exception ee)
            {
                WriteLog(ProcessMemory.DecryptSegmentText(21066) + ee.Message);
            }
        }

        /// <summary>
        /// Writes a timestamped header line, then the message line, to a log file.
        /// </summary>
        private void WriteLog(string m_text)
        {
            //写日志
            string sFileName = Directory.GetCurrentDirectory() + ProcessMemory.DecryptSegmentText(21088);
            // The path is built from the process's current directory, not Application.StartupPath,
            // so the log goes wherever the current directory points when this runs.
            if (!System.IO.File.Exists(sFileName))
            {
                FileStream aFile = File.Create(sFileName); StreamWriter sw = new StreamWriter(aFile);
                sw.WriteLine(ProcessMemory.DecryptSegmentText(21108) + System.DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(21144)) + ProcessMemory.DecryptSegmentText(21186)); sw.WriteLine(m_text); sw.Flush(); sw.Close(); aFile.Close();
            }
            else
            {
                // An existing log is opened for appending, so entries accumulate; both branches
                // write the same two lines.
                FileStream aFile = new FileStream(sFileName, System.IO.FileMode.Append);
                StreamWriter sw = new StreamWriter(aFile); sw.WriteLine(ProcessMemory.DecryptSegmentText(21222) + System.DateTime.Now.ToString(ProcessMemory.DecryptSegmentText(21258)) + ProcessMemory.DecryptSegmentText(21300)); sw.WriteLine(m_text); sw.Flush(); sw.Close(); aFile.Close();
            }
        }

        /// <summary>
        /// uploadPcno was set on the UI thread before RunWorkerAsync, so the worker reads a settled
        /// value.
        /// </summary>
        private void bgwUpload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            UploadBatch(uploadPcno);
        }

        /// <summary>
        /// Runs on the UI thread and re-enables the buttons first. It then asks the server whether
        /// the batch now exists, since UploadBatch only logs its outcome.
        /// </summary>
        private void bgwUpload_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Button_query.Enabled = true;
            btn_batdel.Enabled = true;
            btnUpload.Enabled = true;
            this.Cursor = Cursors.Arrow;
            WebSqlsSoapClient WSClient = new WebSqlsSoapClient();
            try
            {
                // A given reply value picks the first message; any other reply picks the second.
                string m_exist = WSClient.existpcno(LoadData.g_username, LoadData.g_password, uploadPcno);
                if (m_exist.CompareTo(ProcessMemory.DecryptSegmentText(21336)) == 0)
                {
                    MessageBox.Show(ProcessMemory.DecryptSegmentText(21342), ProcessMemory.DecryptSegmentText(21400), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                MessageBox.Show(ProcessMemory.DecryptSegmentText(21408), ProcessMemory.DecryptSegmentText(21436), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ProcessMemory.DecryptSegmentText(21444) + ee.Message);
            }
        }

        /// <summary>
        /// Writes column 0 of the grid to a text file, one code per line.
        /// </summary>
        private void copy2file(DataGridView dgv, string FileName)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                //Use SaveFileDialog to record the file path and name to write.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Title = "导出二维码输出文件";
                saveFileDialog.Filter = "二维码输出文件|*.txt";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.FileName = FileName;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string SaveFileName = saveFileDialog.FileName;
                    // Any existing file with the chosen name is deleted first, so the export
                    // always starts from an empty file.
                    if (System.IO.File.Exists(SaveFileName))
                        System.IO.File.Delete(SaveFileName);
                    System.IO.FileStream myStream;
                    // StreamWriter without an encoding argument writes UTF-8 without a byte-order
                    // mark.
                    myStream = System.IO.File.Create(SaveFileName);
                    System.IO.StreamWriter myWriter = new System.IO.StreamWriter(myStream);
                    string columnValue = "";

                    // The writer and the file are closed even when a row fails to be written.
                    using (myStream)
                    using (myWriter)
                    {
                        //Check each rows in the datagridview and write the first column into file.
                        for (int i = 0; i < dgv.Rows.Count; i++)
                        {
                            // CR and LF are removed so each code stays on one line: "A\r\nB" is
                            // written as "AB".
                            columnValue = dgv.Rows[i].Cells[0].Value.ToString().Replace("\r", "").Replace("\n", "");
                            myWriter.WriteLine(columnValue);
                        }
                        myWriter.Flush();
                        myWriter.Close();
                        myStream.Close();
                    }
                    // Shown only after every row is written; an exception skips it and goes to the
                    // catch.
                    MessageBox.Show("恭喜，文本文件创建成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Encodes the code alone, with no user name appended, using the same settings as
        /// ShowQrCode, and saves the image under path.
        /// </summary>
        private void VWrite(string path, string m_code, string m_index)
        {
            QRCodeEncoder qrEncoder = new QRCodeEncoder();
            qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            qrEncoder.QRCodeScale = 4;
            qrEncoder.QRCodeVersion = 7;
            qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            qrEncoder.QRCodeForegroundColor = Color.Black;
            qrEncoder.QRCodeBackgroundColor = Color.White;
            Image image = qrEncoder.Encode(m_code, Encoding.UTF8);
            // Image.Save(string) chooses the file format from the image, not from the extension in
            // the name.
            image.Save(path + ProcessMemory.DecryptSegmentText(21592) + m_index + ProcessMemory.DecryptSegmentText(21598));
            // Each image is disposed right after saving, so a long export does not keep one bitmap
            // per code.
            image.Dispose();
        }

        public static Image GetThumbnailImage(Image srcImage, int width, int height)
        {
            Image bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            g.DrawImage(srcImage, new Rectangle(0, 0, width, height), new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
            return bitmap;
        }

        /// <summary>
        /// components holds contextMenuBatches, so disposing it releases the menu together with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The splitContainer is horizontal, with the batch grid above and the code grid with its
        /// QR panel below. lbl_maxnum's Click runs btn_backup_Click. components must be created
        /// before contextMenuBatches, because the menu is constructed with it as its container.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PcQrCodeForm));
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btn_batdel = new System.Windows.Forms.Button();
            this.lbl_maxnum = new System.Windows.Forms.Label();
            this.cb_duobr = new System.Windows.Forms.CheckBox();
            this.tb_keyno = new System.Windows.Forms.TextBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.labelKeyno = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.Button_query = new System.Windows.Forms.Button();
            this.panelCodes = new System.Windows.Forms.Panel();
            this.panelQr = new System.Windows.Forms.Panel();
            this.pictureBoxQr = new System.Windows.Forms.PictureBox();
            this.dgvCode = new System.Windows.Forms.DataGridView();
            this.colCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelBatches = new System.Windows.Forms.Panel();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.batchColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.batchColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bgwDelete = new System.ComponentModel.BackgroundWorker();
            this.bgwUpload = new System.ComponentModel.BackgroundWorker();
            this.components = new System.ComponentModel.Container();
            this.contextMenuBatches = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSort = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTop.SuspendLayout();
            this.panelCodes.SuspendLayout();
            this.panelQr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCode)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelBatches.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTop.Controls.Add(this.btnUpload);
            this.panelTop.Controls.Add(this.btn_batdel);
            this.panelTop.Controls.Add(this.lbl_maxnum);
            this.panelTop.Controls.Add(this.cb_duobr);
            this.panelTop.Controls.Add(this.tb_keyno);
            this.panelTop.Controls.Add(this.dateTimePicker);
            this.panelTop.Controls.Add(this.labelKeyno);
            this.panelTop.Controls.Add(this.labelDate);
            this.panelTop.Controls.Add(this.Button_query);
            this.panelTop.Location = new System.Drawing.Point(5, 6);
            this.panelTop.Name = ProcessMemory.DecryptSegmentText(21610);
            this.panelTop.Size = new System.Drawing.Size(973, 71);
            this.panelTop.TabIndex = 0;
            // 
            // btnUpload
            // 
            this.btnUpload.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21626), 14.25F);
            this.btnUpload.Location = new System.Drawing.Point(475, 4);
            this.btnUpload.Name = ProcessMemory.DecryptSegmentText(21634);
            this.btnUpload.Size = new System.Drawing.Size(88, 61);
            this.btnUpload.TabIndex = 17;
            this.btnUpload.Text = ProcessMemory.DecryptSegmentText(21652);
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btn_batdel
            // 
            this.btn_batdel.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21660), 14.25F);
            this.btn_batdel.Location = new System.Drawing.Point(640, 4);
            this.btn_batdel.Name = ProcessMemory.DecryptSegmentText(21668);
            this.btn_batdel.Size = new System.Drawing.Size(88, 61);
            this.btn_batdel.TabIndex = 16;
            this.btn_batdel.Text = ProcessMemory.DecryptSegmentText(21686);
            this.btn_batdel.UseVisualStyleBackColor = true;
            this.btn_batdel.Click += new System.EventHandler(this.btn_batdel_Click);
            // 
            // lbl_maxnum
            // 
            this.lbl_maxnum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_maxnum.AutoSize = true;
            this.lbl_maxnum.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_maxnum.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21694), 10.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_maxnum.ForeColor = System.Drawing.Color.Blue;
            this.lbl_maxnum.Location = new System.Drawing.Point(883, 15);
            this.lbl_maxnum.Name = ProcessMemory.DecryptSegmentText(21702);
            this.lbl_maxnum.Size = new System.Drawing.Size(77, 14);
            this.lbl_maxnum.TabIndex = 13;
            this.lbl_maxnum.Text = ProcessMemory.DecryptSegmentText(21718);
            this.lbl_maxnum.Visible = false;
            this.lbl_maxnum.Click += new System.EventHandler(this.btn_backup_Click);
            // 
            // cb_duobr
            // 
            this.cb_duobr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_duobr.AutoSize = true;
            this.cb_duobr.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21732), 10.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_duobr.ForeColor = System.Drawing.Color.Blue;
            this.cb_duobr.Location = new System.Drawing.Point(864, 46);
            this.cb_duobr.Name = ProcessMemory.DecryptSegmentText(21740);
            this.cb_duobr.Size = new System.Drawing.Size(96, 18);
            this.cb_duobr.TabIndex = 9;
            this.cb_duobr.Text = ProcessMemory.DecryptSegmentText(21762);
            this.cb_duobr.UseVisualStyleBackColor = true;
            this.cb_duobr.CheckedChanged += new System.EventHandler(this.cb_duobr_CheckedChanged);
            // 
            // tb_keyno
            // 
            this.tb_keyno.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21776), 14.25F);
            this.tb_keyno.Location = new System.Drawing.Point(103, 34);
            this.tb_keyno.Name = ProcessMemory.DecryptSegmentText(21784);
            this.tb_keyno.Size = new System.Drawing.Size(177, 29);
            this.tb_keyno.TabIndex = 4;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = ProcessMemory.DecryptSegmentText(21804);
            this.dateTimePicker.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21828), 14.25F);
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(103, 0);
            this.dateTimePicker.Name = ProcessMemory.DecryptSegmentText(21836);
            this.dateTimePicker.ShowCheckBox = true;
            this.dateTimePicker.Size = new System.Drawing.Size(177, 29);
            this.dateTimePicker.TabIndex = 3;
            // 
            // labelKeyno
            // 
            this.labelKeyno.AutoSize = true;
            this.labelKeyno.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21870), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelKeyno.Location = new System.Drawing.Point(9, 42);
            this.labelKeyno.Name = ProcessMemory.DecryptSegmentText(21878);
            this.labelKeyno.Size = new System.Drawing.Size(95, 12);
            this.labelKeyno.TabIndex = 2;
            this.labelKeyno.Text = ProcessMemory.DecryptSegmentText(21894);
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21914), 14.25F);
            this.labelDate.Location = new System.Drawing.Point(9, 5);
            this.labelDate.Name = ProcessMemory.DecryptSegmentText(21922);
            this.labelDate.Size = new System.Drawing.Size(104, 19);
            this.labelDate.TabIndex = 1;
            this.labelDate.Text = ProcessMemory.DecryptSegmentText(21938);
            // 
            // Button_query
            // 
            this.Button_query.Font = new System.Drawing.Font(ProcessMemory.DecryptSegmentText(21952), 14.25F);
            this.Button_query.Location = new System.Drawing.Point(301, 4);
            this.Button_query.Name = ProcessMemory.DecryptSegmentText(21960);
            this.Button_query.Size = new System.Drawing.Size(88, 61);
            this.Button_query.TabIndex = 0;
            this.Button_query.Text = ProcessMemory.DecryptSegmentText(21978);
            this.Button_query.UseVisualStyleBackColor = true;
            this.Button_query.Click += new System.EventHandler(this.Button_query_Click);
            // 
            // panelCodes
            // 
            this.panelCodes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCodes.Controls.Add(this.panelQr);
            this.panelCodes.Controls.Add(this.dgvCode);
            this.panelCodes.Location = new System.Drawing.Point(36, 19);
            this.panelCodes.Name = ProcessMemory.DecryptSegmentText(21986);
            this.panelCodes.Size = new System.Drawing.Size(889, 367);
            this.panelCodes.TabIndex = 1;
            // 
            // panelQr
            // 
            this.panelQr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelQr.Controls.Add(this.pictureBoxQr);
            this.panelQr.Location = new System.Drawing.Point(589, 104);
            this.panelQr.Name = ProcessMemory.DecryptSegmentText(22002);
            this.panelQr.Size = new System.Drawing.Size(182, 182);
            this.panelQr.TabIndex = 5;
            // 
            // pictureBoxQr
            // 
            this.pictureBoxQr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxQr.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxQr.Name = ProcessMemory.DecryptSegmentText(22018);
            this.pictureBoxQr.Size = new System.Drawing.Size(180, 180);
            this.pictureBoxQr.TabIndex = 0;
            this.pictureBoxQr.TabStop = false;
            // 
            // dgvCode
            // 
            this.dgvCode.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCode.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCode});
            this.dgvCode.Location = new System.Drawing.Point(23, 9);
            this.dgvCode.Name = ProcessMemory.DecryptSegmentText(22044);
            this.dgvCode.RowTemplate.Height = 23;
            this.dgvCode.Size = new System.Drawing.Size(516, 381);
            this.dgvCode.TabIndex = 0;
            this.dgvCode.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvCode_MouseDoubleClick);
            this.dgvCode.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCode_CellMouseEnter);
            this.dgvCode.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvCode_CellPainting);
            // 
            // colCode
            // 
            this.colCode.HeaderText = ProcessMemory.DecryptSegmentText(22074);
            this.colCode.Name = ProcessMemory.DecryptSegmentText(22092);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.Location = new System.Drawing.Point(5, 83);
            this.splitContainer.Name = ProcessMemory.DecryptSegmentText(22110);
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.panelBatches);
            this.splitContainer.Panel2.Controls.Add(this.panelCodes);
            this.splitContainer.Size = new System.Drawing.Size(973, 574);
            this.splitContainer.SplitterDistance = 250;
            this.splitContainer.TabIndex = 2;
            // 
            // panelBatches
            // 
            this.panelBatches.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBatches.Controls.Add(this.dgv);
            this.panelBatches.Location = new System.Drawing.Point(36, 13);
            this.panelBatches.Name = ProcessMemory.DecryptSegmentText(22144);
            this.panelBatches.Size = new System.Drawing.Size(520, 100);
            this.panelBatches.TabIndex = 0;
            // 
            // dgv
            // 
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.batchColumn1,
            this.batchColumn2,
            this.batchColumn3,
            this.batchColumn4,
            this.batchColumn5,
            this.batchColumn6,
            this.batchColumn7,
            this.batchColumn8,
            this.batchColumn9,
            this.batchColumn10});
            this.dgv.Location = new System.Drawing.Point(13, 18);
            this.dgv.Name = ProcessMemory.DecryptSegmentText(22160);
            this.dgv.RowTemplate.Height = 23;
            this.dgv.Size = new System.Drawing.Size(419, 59);
            this.dgv.TabIndex = 0;
            this.dgv.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellMouseEnter);
            this.dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_CellPainting);
            this.dgv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellClick);
            this.dgv.ContextMenuStrip = this.contextMenuBatches;
            // 
            // contextMenuBatches
            // 
            this.contextMenuBatches.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSort,
            this.menuGroup});
            this.contextMenuBatches.Name = "contextMenuBatches";
            // 
            // menuSort
            // 
            this.menuSort.Name = "menuSort";
            this.menuSort.Text = "排序";
            this.menuSort.Click += new System.EventHandler(this.menuSort_Click);
            // 
            // menuGroup
            // 
            this.menuGroup.Name = "menuGroup";
            this.menuGroup.Text = "分组";
            this.menuGroup.Click += new System.EventHandler(this.menuGroup_Click);
            // 
            // batchColumn1
            // 
            this.batchColumn1.HeaderText = ProcessMemory.DecryptSegmentText(22180);
            this.batchColumn1.Name = ProcessMemory.DecryptSegmentText(22200);
            // 
            // batchColumn2
            // 
            this.batchColumn2.HeaderText = ProcessMemory.DecryptSegmentText(22220);
            this.batchColumn2.Name = ProcessMemory.DecryptSegmentText(22240);
            // 
            // batchColumn3
            // 
            this.batchColumn3.HeaderText = ProcessMemory.DecryptSegmentText(22260);
            this.batchColumn3.Name = ProcessMemory.DecryptSegmentText(22280);
            // 
            // batchColumn4
            // 
            this.batchColumn4.HeaderText = ProcessMemory.DecryptSegmentText(22300);
            this.batchColumn4.Name = ProcessMemory.DecryptSegmentText(22320);
            // 
            // batchColumn5
            // 
            this.batchColumn5.HeaderText = ProcessMemory.DecryptSegmentText(22340);
            this.batchColumn5.Name = ProcessMemory.DecryptSegmentText(22360);
            // 
            // batchColumn6
            // 
            this.batchColumn6.HeaderText = ProcessMemory.DecryptSegmentText(22380);
            this.batchColumn6.Name = ProcessMemory.DecryptSegmentText(22400);
            // 
            // batchColumn7
            // 
            this.batchColumn7.HeaderText = ProcessMemory.DecryptSegmentText(22420);
            this.batchColumn7.Name = ProcessMemory.DecryptSegmentText(22440);
            // 
            // batchColumn8
            // 
            this.batchColumn8.HeaderText = ProcessMemory.DecryptSegmentText(22460);
            this.batchColumn8.Name = ProcessMemory.DecryptSegmentText(22478);
            // 
            // batchColumn9
            // 
            this.batchColumn9.HeaderText = ProcessMemory.DecryptSegmentText(22496);
            this.batchColumn9.Name = ProcessMemory.DecryptSegmentText(22516);
            // 
            // batchColumn10
            // 
            this.batchColumn10.HeaderText = ProcessMemory.DecryptSegmentText(22536);
            this.batchColumn10.Name = ProcessMemory.DecryptSegmentText(22556);
            // 
            // bgwDelete
            // 
            this.bgwDelete.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDelete_DoWork);
            this.bgwDelete.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDelete_RunWorkerCompleted);
            // 
            // bgwUpload
            // 
            this.bgwUpload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpload_DoWork);
            this.bgwUpload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUpload_RunWorkerCompleted);
            // 
            // PcQrCodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ProcessMemory.DecryptSegmentText(22576))));
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = ProcessMemory.DecryptSegmentText(22600);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ProcessMemory.DecryptSegmentText(22612);
            this.Load += new System.EventHandler(this.PcQrCodeForm_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelCodes.ResumeLayout(false);
            this.panelQr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCode)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panelBatches.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
