using System;
using System.Drawing;
using System.Windows.Forms;
namespace DRAVOVAN
{
    partial class QRForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QRForm));
            this.picWork = new System.Windows.Forms.PictureBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cboMcno = new System.Windows.Forms.ComboBox();
            this.txtGCF = new System.Windows.Forms.TextBox();
            this.lblInstruction = new System.Windows.Forms.Label();
            this.txtMC = new System.Windows.Forms.TextBox();
            this.cboDB = new System.Windows.Forms.ComboBox();
            this.txtDIE = new System.Windows.Forms.TextBox();
            this.liblinej = new System.Windows.Forms.Label();
            this.btnQr = new System.Windows.Forms.Button();
            this.btnRecord = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtCarrier = new System.Windows.Forms.TextBox();
            this.txtLot = new System.Windows.Forms.TextBox();
            this.Number = new System.Windows.Forms.NumericUpDown();
            this.txtPCNO = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgData = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bgw_exect = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.picWork)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Number)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.SuspendLayout();
            // 
            // picWork
            // 
            this.picWork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picWork.Location = new System.Drawing.Point(0, 0);
            this.picWork.Name = "picWork";
            this.picWork.Size = new System.Drawing.Size(180, 180);
            this.picWork.TabIndex = 0;
            this.picWork.TabStop = false;
            // 
            // btnCreate
            // 
            this.btnCreate.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.btnCreate.Location = new System.Drawing.Point(20, 327);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(116, 40);
            this.btnCreate.TabIndex = 18;
            this.btnCreate.Text = "转扫描";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cboMcno);
            this.panel1.Controls.Add(this.txtGCF);
            this.panel1.Controls.Add(this.lblInstruction);
            this.panel1.Controls.Add(this.txtMC);
            this.panel1.Controls.Add(this.cboDB);
            this.panel1.Controls.Add(this.txtDIE);
            this.panel1.Controls.Add(this.liblinej);
            this.panel1.Controls.Add(this.btnQr);
            this.panel1.Controls.Add(this.btnRecord);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.txtCarrier);
            this.panel1.Controls.Add(this.btnCreate);
            this.panel1.Controls.Add(this.txtLot);
            this.panel1.Controls.Add(this.Number);
            this.panel1.Controls.Add(this.txtPCNO);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(5, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(316, 643);
            this.panel1.TabIndex = 2;
            // 
            // cboMcno
            // 
            this.cboMcno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMcno.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.cboMcno.FormattingEnabled = true;
            this.cboMcno.Location = new System.Drawing.Point(6, 257);
            this.cboMcno.Name = "cboMcno";
            this.cboMcno.Size = new System.Drawing.Size(295, 27);
            this.cboMcno.TabIndex = 29;
            // 
            // txtGCF
            // 
            this.txtGCF.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.txtGCF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtGCF.Location = new System.Drawing.Point(129, 145);
            this.txtGCF.MaxLength = 20;
            this.txtGCF.Name = "txtGCF";
            this.txtGCF.Size = new System.Drawing.Size(172, 29);
            this.txtGCF.TabIndex = 5;
            // 
            // lblInstruction
            // 
            this.lblInstruction.AutoSize = true;
            this.lblInstruction.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblInstruction.Location = new System.Drawing.Point(17, 150);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(123, 19);
            this.lblInstruction.TabIndex = 28;
            this.lblInstruction.Text = "数据库地址：";
            // 
            // txtMC
            // 
            this.txtMC.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.txtMC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtMC.Location = new System.Drawing.Point(129, 110);
            this.txtMC.MaxLength = 30;
            this.txtMC.Name = "txtMC";
            this.txtMC.Size = new System.Drawing.Size(172, 29);
            this.txtMC.TabIndex = 4;
            // 
            // cboDB
            // 
            this.cboDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDB.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.cboDB.FormattingEnabled = true;
            this.cboDB.Location = new System.Drawing.Point(6, 294);
            this.cboDB.Name = "cboDB";
            this.cboDB.Size = new System.Drawing.Size(295, 27);
            this.cboDB.TabIndex = 26;
            this.cboDB.Visible = false;
            this.cboDB.SelectedIndexChanged += new System.EventHandler(this.cboDB_SelectedIndexChanged);
            // 
            // txtDIE
            // 
            this.txtDIE.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.txtDIE.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtDIE.Location = new System.Drawing.Point(129, 180);
            this.txtDIE.MaxLength = 20;
            this.txtDIE.Name = "txtDIE";
            this.txtDIE.Size = new System.Drawing.Size(172, 29);
            this.txtDIE.TabIndex = 6;
            // 
            // liblinej
            // 
            this.liblinej.AutoSize = true;
            this.liblinej.Cursor = System.Windows.Forms.Cursors.Hand;
            this.liblinej.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.liblinej.ForeColor = System.Drawing.Color.Blue;
            this.liblinej.Location = new System.Drawing.Point(71, 620);
            this.liblinej.Name = "liblinej";
            this.liblinej.Size = new System.Drawing.Size(154, 14);
            this.liblinej.TabIndex = 24;
            this.liblinej.Text = "用文本编辑程序打开";
            this.liblinej.Click += new System.EventHandler(this.lbPath_Click);
            // 
            // btnQr
            // 
            this.btnQr.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.btnQr.Location = new System.Drawing.Point(20, 383);
            this.btnQr.Name = "btnQr";
            this.btnQr.Size = new System.Drawing.Size(258, 40);
            this.btnQr.TabIndex = 20;
            this.btnQr.Text = "员工编码维护";
            this.btnQr.UseVisualStyleBackColor = true;
            this.btnQr.Click += new System.EventHandler(this.btnQr_Click);
            // 
            // btnRecord
            // 
            this.btnRecord.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.btnRecord.Location = new System.Drawing.Point(162, 327);
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new System.Drawing.Size(116, 40);
            this.btnRecord.TabIndex = 19;
            this.btnRecord.Text = "入库维护";
            this.btnRecord.UseVisualStyleBackColor = true;
            this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.picWork);
            this.panel3.Location = new System.Drawing.Point(60, 430);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(182, 182);
            this.panel3.TabIndex = 4;
            // 
            // txtCarrier
            // 
            this.txtCarrier.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.txtCarrier.Location = new System.Drawing.Point(129, 75);
            this.txtCarrier.MaxLength = 30;
            this.txtCarrier.Name = "txtCarrier";
            this.txtCarrier.Size = new System.Drawing.Size(172, 29);
            this.txtCarrier.TabIndex = 3;
            // 
            // txtLot
            // 
            this.txtLot.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.txtLot.Location = new System.Drawing.Point(129, 40);
            this.txtLot.MaxLength = 40;
            this.txtLot.Name = "txtLot";
            this.txtLot.Size = new System.Drawing.Size(172, 29);
            this.txtLot.TabIndex = 2;
            // 
            // Number
            // 
            this.Number.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.Number.Location = new System.Drawing.Point(129, 215);
            this.Number.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.Number.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Number.Name = "Number";
            this.Number.Size = new System.Drawing.Size(172, 29);
            this.Number.TabIndex = 7;
            this.Number.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // txtPCNO
            // 
            this.txtPCNO.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.txtPCNO.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPCNO.Location = new System.Drawing.Point(129, 5);
            this.txtPCNO.MaxLength = 30;
            this.txtPCNO.Name = "txtPCNO";
            this.txtPCNO.Size = new System.Drawing.Size(172, 29);
            this.txtPCNO.TabIndex = 0;
            this.txtPCNO.Leave += new System.EventHandler(this.txtPCNO_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(17, 220);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(123, 19);
            this.label6.TabIndex = 5;
            this.label6.Text = "盒内数量：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(36, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 19);
            this.label5.TabIndex = 4;
            this.label5.Text = "批次号：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(36, 185);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 19);
            this.label4.TabIndex = 3;
            this.label4.Text = "机种号：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(74, 115);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 19);
            this.label3.TabIndex = 2;
            this.label3.Text = "GCF：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(-2, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 19);
            this.label2.TabIndex = 1;
            this.label2.Text = "治具号：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(36, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "CP值：";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.dgData);
            this.panel4.Location = new System.Drawing.Point(327, 7);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(645, 643);
            this.panel4.TabIndex = 3;
            // 
            // dgData
            // 
            this.dgData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dgData.Location = new System.Drawing.Point(21, 10);
            this.dgData.Name = "dgData";
            this.dgData.RowTemplate.Height = 23;
            this.dgData.Size = new System.Drawing.Size(596, 364);
            this.dgData.TabIndex = 0;
            this.dgData.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgData_CellMouseEnter);
            this.dgData.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgData_CellPainting);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "截面号";
            this.Column1.Name = "Column1";
            // 
            // bgw_exect
            // 
            this.bgw_exect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_exect_DoWork);
            this.bgw_exect.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_exect_RunWorkerCompleted);
            // 
            // QRForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "QRForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "移印工作标生成与管理";
            this.Load += new System.EventHandler(this.QRForm_Load);
            this.Shown += new System.EventHandler(this.QRForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picWork)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Number)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion
        private System.Windows.Forms.PictureBox picWork;
        private System.Windows.Forms.Button btnCreate;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox txtPCNO;
        private System.Windows.Forms.NumericUpDown Number;
        private System.Windows.Forms.TextBox txtCarrier;
        private System.Windows.Forms.TextBox txtLot;
        //生成的记录
        private System.Windows.Forms.DataGridView dgData;
        private System.Windows.Forms.Button btnQr;
        private System.Windows.Forms.Button btnRecord;
        private System.Windows.Forms.Label liblinej;
        private System.Windows.Forms.TextBox txtDIE;
        //DataGridView中的第1列
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.ComboBox cboDB;
        private System.ComponentModel.BackgroundWorker bgw_exect;

        private System.Windows.Forms.TextBox txtMC;
        private System.Windows.Forms.TextBox txtGCF;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.ComboBox cboMcno;
    }
}
