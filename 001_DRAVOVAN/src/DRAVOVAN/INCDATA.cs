/*
 * A fixed-size dialog that binds the table it is given to a read-only grid and closes on its one
 * button; the grid takes its columns from the table's columns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVOVAN
{
    /// <summary>
    /// 文件列表
    /// </summary>
    public class INCDATA : Form
    {
        private IContainer components = null;
        private DataGridView dgvFiles;
        private Button btnClose;

        public INCDATA(DataTable files)
        {
            InitializeComponent();
            // Set after InitializeComponent, because dgvFiles is only created there.
            dgvFiles.DataSource = files;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvFiles = new DataGridView();
            this.btnClose = new Button();
            ((ISupportInitialize)(this.dgvFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvFiles
            // 
            this.dgvFiles.AllowUserToAddRows = false;
            this.dgvFiles.AllowUserToDeleteRows = false;
            this.dgvFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFiles.Location = new Point(12, 12);
            this.dgvFiles.Name = "dgvFiles";
            this.dgvFiles.ReadOnly = true;
            this.dgvFiles.RowTemplate.Height = 23;
            this.dgvFiles.Size = new Size(360, 200);
            this.dgvFiles.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(297, 222);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 29);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // INCDATA
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 263);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvFiles);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "INCDATA";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "文件列表";
            ((ISupportInitialize)(this.dgvFiles)).EndInit();
            this.ResumeLayout(false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
