/*
 * The main window: each of its two buttons builds a new modeless form, so repeated clicks open
 * more copies. The batch form gets the name held in LoadData.g_username and today's date as eight
 * digits, for example 20240131.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVOVAN
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public class frm110 : Form
    {
        private IContainer components = null;
        private Button btnQRForm;
        private Button btnPZDetail;

        public frm110()
        {
            InitializeComponent();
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
            this.btnQRForm = new Button();
            this.btnPZDetail = new Button();
            this.SuspendLayout();
            // 
            // btnQRForm
            // 
            this.btnQRForm.Font = new Font("微软雅黑", 14.25F);
            this.btnQRForm.Location = new Point(30, 30);
            this.btnQRForm.Name = "btnQRForm";
            this.btnQRForm.Size = new Size(180, 60);
            this.btnQRForm.TabIndex = 0;
            this.btnQRForm.Text = "工作标维护";
            this.btnQRForm.UseVisualStyleBackColor = true;
            this.btnQRForm.Click += new EventHandler(this.btnQRForm_Click);
            // 
            // btnPZDetail
            // 
            this.btnPZDetail.Font = new Font("微软雅黑", 14.25F);
            this.btnPZDetail.Location = new Point(240, 30);
            this.btnPZDetail.Name = "btnPZDetail";
            this.btnPZDetail.Size = new Size(180, 60);
            this.btnPZDetail.TabIndex = 1;
            this.btnPZDetail.Text = "配置单详细";
            this.btnPZDetail.UseVisualStyleBackColor = true;
            this.btnPZDetail.Click += new EventHandler(this.btnPZDetail_Click);
            // 
            // frm110
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(450, 120);
            this.Controls.Add(this.btnPZDetail);
            this.Controls.Add(this.btnQRForm);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frm110";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "客运票面验证系统";
            this.ResumeLayout(false);
        }

        private void btnQRForm_Click(object sender, EventArgs e)
        {
            QRForm frm = new QRForm(LoadData.g_username, DateTime.Now.ToString("yyyyMMdd"));
            // Show rather than ShowDialog, so this window stays usable while the new form is open.
            frm.Show();
        }

        private void btnPZDetail_Click(object sender, EventArgs e)
        {
            frmPZDetail frm = new frmPZDetail();
            frm.Show();
        }
    }
}
