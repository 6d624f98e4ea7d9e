/*
 * A confirmation dialog that shows a batch number and an employee code and leaves the user's
 * answer in the static isconfirm, which the caller reads after the dialog closes. Because the
 * field is static, every instance shares it, and each new dialog overwrites the last answer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVOVAN
{
    /// <summary>
    /// 批次确认
    /// </summary>
    public class QRinput : Form
    {
        /// <summary>
        /// True only when the last dialog was closed with 确定.
        /// </summary>
        public static bool isconfirm;

        private IContainer components = null;
        private Label labelPcno;
        private Label labelEmpid;
        private Button btnOK;
        private Button btnCancel;

        public QRinput(string pcno, string mindb, string empid)
        {
            InitializeComponent();
            // Reset here so that a dialog closed from its title bar, which runs neither click
            // handler, counts as not confirmed, whatever an earlier dialog left.
            isconfirm = false;
            labelPcno.Text = "批次号：" + pcno;
            labelEmpid.Text = "员工编码：" + empid;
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
            this.labelPcno = new Label();
            this.labelEmpid = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelPcno
            // 
            this.labelPcno.AutoSize = true;
            this.labelPcno.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelPcno.Location = new Point(20, 20);
            this.labelPcno.Name = "labelPcno";
            this.labelPcno.TabIndex = 0;
            // 
            // labelEmpid
            // 
            this.labelEmpid.AutoSize = true;
            this.labelEmpid.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelEmpid.Location = new Point(20, 50);
            this.labelEmpid.Name = "labelEmpid";
            this.labelEmpid.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new Point(60, 85);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 29);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new Point(150, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 29);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // QRinput
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 131);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelEmpid);
            this.Controls.Add(this.labelPcno);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QRinput";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批次确认";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            isconfirm = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            isconfirm = false;
            this.Close();
        }
    }
}
