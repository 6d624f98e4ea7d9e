/*
 * Displays the rows of a data set, read from a packed file in the working directory, as
 * tab-separated text in a fixed-size window, with a context-menu command that copies the selected
 * text. On load, loadDataWord runs the file through DecompressFile and then DecryptFile into
 * temporary files. It reads the resulting XML, with its schema, into the form's DataSet. The Load
 * handler then writes one line for each row of the first table.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using ICSharpCode.SharpZipLib.GZip;
using Networking;

/// <summary>
/// 配置单详细表
/// </summary>
namespace DRAVOVAN
{
    public class frmPZDetail : Form
    {
        private IContainer components;
        private RichTextBox rtxp;
        private Panel panel1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuCopy;
        private DataRow[] r;
        private DataSet ds;

        public frmPZDetail()
        {
            InitializeComponent();
            ds = new DataSet();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPZDetail));
            this.rtxp = new RichTextBox();
            this.panel1 = new Panel();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.menuCopy = new ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtxp
            // 
            this.rtxp.Dock = DockStyle.Fill;
            this.rtxp.Font = new Font("宋体", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.rtxp.Location = new Point(0, 0);
            this.rtxp.Name = "rtxp";
            this.rtxp.Size = new Size(884, 712);
            this.rtxp.TabIndex = 19;
            this.rtxp.Text = "";
            this.rtxp.ContextMenuStrip = this.contextMenuStrip1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rtxp);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(884, 712);
            this.panel1.TabIndex = 20;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.menuCopy });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(101, 26);
            // 
            // menuCopy
            // 
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Size = new Size(100, 22);
            this.menuCopy.Text = "复制";
            this.menuCopy.Click += new EventHandler(this.menuCopy_Click);
            // 
            // frmPZDetail
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(884, 712);
            this.Controls.Add(this.panel1);
            this.Font = new Font("宋体", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new Size(900, 750);
            this.MinimumSize = new Size(900, 750);
            this.Name = "frmPZDetail";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "配置单详细";
            this.Load += new EventHandler(this.frmPZDetail_Load);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the rows of the first loaded table, one line a row, values separated by tabs.
        /// </summary>
        private void frmPZDetail_Load(object sender, EventArgs e)
        {
            loadDataWord();
            // Tables[0] throws if the XML produced no table; Select() with no filter returns every
            // row in table order.
            r = ds.Tables[0].Select();
            string[] lines = new string[r.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Join converts each item with ToString, so a DBNull value shows as an empty field
                // between two tabs.
                lines[i] = string.Join("\t", r[i].ItemArray);
            }
            rtxp.Lines = lines;
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            rtxp.Copy();
        }

        private void loadDataWord()
        {
            // The file is read only while the data set has no tables, so a later call reuses what
            // is already loaded. If any step throws, the exception leaves the Load handler after
            // the cleanup below.
            if (ds.Tables.Count <= 0)
            {
                this.Cursor = Cursors.WaitCursor;
                DataQuery gzip = new DataQuery();
                Unpacker crypt = new Unpacker();
                string inFile = Directory.GetCurrentDirectory() + @"\~OutData.ntb";
                string tempFile = Directory.GetCurrentDirectory() + @"\~TempData.ntb";
                string tempFile1 = Directory.GetCurrentDirectory() + @"\~TempData.xml";
                try
                {
                    gzip.DecompressFile(inFile, tempFile);
                    crypt.DecryptFile(tempFile, tempFile1);
                    ds.ReadXml(tempFile1, XmlReadMode.ReadSchema);
                }
                finally
                {
                    // The temporary files are deleted and the cursor reset whether or not the
                    // read succeeds.
                    File.Delete(tempFile);
                    File.Delete(tempFile1);
                    this.Cursor = Cursors.Arrow;
                }
            }
        }
    }
}
