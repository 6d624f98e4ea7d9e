/*
 * A registration dialog that puts this machine's code from DataQuery.GetMachineCode into a
 * read-only box, so the user can copy it and send it on; the code is computed once, when the form
 * is built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVOVAN
{
    /// <summary>
    /// 软件注册：显示本机机器码，用于申请授权
    /// </summary>
    public class frmHao : Form
    {
        private IContainer components = null;
        private Label labelCode;
        private TextBox txtCode;
        private Button btnClose;

        public frmHao()
        {
            InitializeComponent();
            DataQuery query = new DataQuery();
            // The box is read-only rather than disabled, so the text can still be selected and
            // copied.
            txtCode.Text = query.GetMachineCode();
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
            this.labelCode = new Label();
            this.txtCode = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // labelCode
            // 
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new Point(12, 18);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new Size(245, 12);
            this.labelCode.TabIndex = 0;
            this.labelCode.Text = "本机未注册，请将以下机器码发送给供应商：";
            // 
            // txtCode
            // 
            this.txtCode.Location = new Point(12, 42);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new Size(300, 21);
            this.txtCode.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(237, 78);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 29);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmHao
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 119);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.labelCode);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHao";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "软件注册";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
