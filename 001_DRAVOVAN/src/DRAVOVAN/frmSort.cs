/*
 * Lets the user build a sort of up to four keys from the visible columns of a grid, and hands it
 * back through the static SortColumn field for the caller to read after the form closes. The
 * constructor fills the four drop-downs before it sets loadFormPara, so the selection handlers
 * ignore the events raised while the lists are bound. The third and fourth drop-downs start
 * disabled, and each is enabled once the box before it gets a real column. OK builds the
 * expression; Cancel sets SortColumn to an empty string.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

/// <summary>
/// 排序
/// </summary>
namespace DRAVOVAN
{
    public class frmSort : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private ComboBox cbx1;
        private RadioButton checkedAsc1;
        private RadioButton checkedSort1;
        private GroupBox groupBox2;
        private ComboBox cbx2;
        private GroupBox groupBox3;
        private ComboBox cbx3;
        private GroupBox groupBox4;
        private ComboBox cbx4;
        private Button buttonOK;
        private Button buttonCancel;
        private Panel panel1;
        private Panel panel2;
        private RadioButton checkedAsc2;
        private RadioButton checkedSort2;
        private Panel panel3;
        private RadioButton checkedAsc3;
        private RadioButton checkedSort3;
        private Panel panel4;
        private RadioButton checkedAsc4;
        private RadioButton checkedSort4;

        /// <summary>
        /// Holds the result of the last close: the expression built by OK, or an empty string after
        /// Cancel. Being static, it is shared by every instance.
        /// </summary>
        public static string SortColumn = "";
        /// <summary>
        /// Stays false while the constructor binds the drop-downs, so binding does not enable the
        /// later boxes.
        /// </summary>
        bool loadFormPara = false;

        public frmSort(DataGridViewColumnCollection columns)
        {
            InitializeComponent();
            setsort1(columns);
            setsort2(columns);
            setsort3(columns);
            setsort4(columns);
            loadFormPara = true;
        }

        /// <summary>
        /// One drop-down entry: valueMember is the column's DataPropertyName used in the
        /// expression, and textMember is the header shown to the user.
        /// </summary>
        public class SortCol
        {
            public string valueMember { get; set; }
            public string textMember { get; set; }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSort));
            this.groupBox1 = new GroupBox();
            this.cbx1 = new ComboBox();
            this.checkedAsc1 = new RadioButton();
            this.checkedSort1 = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.cbx2 = new ComboBox();
            this.groupBox3 = new GroupBox();
            this.cbx3 = new ComboBox();
            this.groupBox4 = new GroupBox();
            this.cbx4 = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.checkedAsc2 = new RadioButton();
            this.checkedSort2 = new RadioButton();
            this.panel3 = new Panel();
            this.checkedAsc3 = new RadioButton();
            this.checkedSort3 = new RadioButton();
            this.panel4 = new Panel();
            this.checkedAsc4 = new RadioButton();
            this.checkedSort4 = new RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbx1);
            this.groupBox1.Location = new Point(6, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(176, 55);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "排序1";
            // 
            // cbx1
            // 
            this.cbx1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx1.FormattingEnabled = true;
            this.cbx1.Location = new Point(6, 20);
            this.cbx1.Name = "cbx1";
            this.cbx1.Size = new Size(161, 20);
            this.cbx1.TabIndex = 0;
            // 
            // checkedAsc1
            // 
            this.checkedAsc1.AutoSize = true;
            this.checkedAsc1.Checked = true;
            this.checkedAsc1.Location = new Point(2, 7);
            this.checkedAsc1.Name = "checkedAsc1";
            this.checkedAsc1.Size = new Size(47, 16);
            this.checkedAsc1.TabIndex = 2;
            this.checkedAsc1.TabStop = true;
            this.checkedAsc1.Text = "升序";
            this.checkedAsc1.UseVisualStyleBackColor = true;
            // 
            // checkedSort1
            // 
            this.checkedSort1.AutoSize = true;
            this.checkedSort1.Location = new Point(3, 29);
            this.checkedSort1.Name = "checkedSort1";
            this.checkedSort1.Size = new Size(47, 16);
            this.checkedSort1.TabIndex = 3;
            this.checkedSort1.Text = "降序";
            this.checkedSort1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbx2);
            this.groupBox2.Location = new Point(6, 69);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(176, 55);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "排序2";
            // 
            // cbx2
            // 
            this.cbx2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx2.FormattingEnabled = true;
            this.cbx2.Location = new Point(6, 20);
            this.cbx2.Name = "cbx2";
            this.cbx2.Size = new Size(161, 20);
            this.cbx2.TabIndex = 0;
            this.cbx2.SelectedValueChanged += new EventHandler(this.cbx2_SelectedValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbx3);
            this.groupBox3.Location = new Point(6, 130);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(176, 55);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "排序3";
            // 
            // cbx3
            // 
            this.cbx3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx3.Enabled = false;
            this.cbx3.FormattingEnabled = true;
            this.cbx3.Location = new Point(6, 20);
            this.cbx3.Name = "cbx3";
            this.cbx3.Size = new Size(161, 20);
            this.cbx3.TabIndex = 0;
            this.cbx3.SelectedValueChanged += new EventHandler(this.cbx3_SelectedValueChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbx4);
            this.groupBox4.Location = new Point(6, 191);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(176, 55);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "排序4";
            // 
            // cbx4
            // 
            this.cbx4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbx4.Enabled = false;
            this.cbx4.FormattingEnabled = true;
            this.cbx4.Location = new Point(6, 20);
            this.cbx4.Name = "cbx4";
            this.cbx4.Size = new Size(161, 20);
            this.cbx4.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.buttonOK.Location = new Point(250, 22);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(72, 29);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click_1);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.buttonCancel.Location = new Point(250, 69);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(72, 29);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonOK_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkedAsc1);
            this.panel1.Controls.Add(this.checkedSort1);
            this.panel1.Location = new Point(188, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(56, 55);
            this.panel1.TabIndex = 15;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkedAsc2);
            this.panel2.Controls.Add(this.checkedSort2);
            this.panel2.Location = new Point(188, 69);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(56, 55);
            this.panel2.TabIndex = 16;
            // 
            // checkedAsc2
            // 
            this.checkedAsc2.AutoSize = true;
            this.checkedAsc2.Checked = true;
            this.checkedAsc2.Location = new Point(2, 7);
            this.checkedAsc2.Name = "checkedAsc2";
            this.checkedAsc2.Size = new Size(47, 16);
            this.checkedAsc2.TabIndex = 2;
            this.checkedAsc2.TabStop = true;
            this.checkedAsc2.Text = "升序";
            this.checkedAsc2.UseVisualStyleBackColor = true;
            // 
            // checkedSort2
            // 
            this.checkedSort2.AutoSize = true;
            this.checkedSort2.Location = new Point(3, 29);
            this.checkedSort2.Name = "checkedSort2";
            this.checkedSort2.Size = new Size(47, 16);
            this.checkedSort2.TabIndex = 3;
            this.checkedSort2.Text = "降序";
            this.checkedSort2.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkedAsc3);
            this.panel3.Controls.Add(this.checkedSort3);
            this.panel3.Location = new Point(188, 130);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(56, 55);
            this.panel3.TabIndex = 17;
            // 
            // checkedAsc3
            // 
            this.checkedAsc3.AutoSize = true;
            this.checkedAsc3.Checked = true;
            this.checkedAsc3.Location = new Point(2, 7);
            this.checkedAsc3.Name = "checkedAsc3";
            this.checkedAsc3.Size = new Size(47, 16);
            this.checkedAsc3.TabIndex = 2;
            this.checkedAsc3.TabStop = true;
            this.checkedAsc3.Text = "升序";
            this.checkedAsc3.UseVisualStyleBackColor = true;
            // 
            // checkedSort3
            // 
            this.checkedSort3.AutoSize = true;
            this.checkedSort3.Location = new Point(3, 29);
            this.checkedSort3.Name = "checkedSort3";
            this.checkedSort3.Size = new Size(47, 16);
            this.checkedSort3.TabIndex = 3;
            this.checkedSort3.Text = "降序";
            this.checkedSort3.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.checkedAsc4);
            this.panel4.Controls.Add(this.checkedSort4);
            this.panel4.Location = new Point(188, 191);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(56, 55);
            this.panel4.TabIndex = 18;
            // 
            // checkedAsc4
            // 
            this.checkedAsc4.AutoSize = true;
            this.checkedAsc4.Checked = true;
            this.checkedAsc4.Location = new Point(2, 7);
            this.checkedAsc4.Name = "checkedAsc4";
            this.checkedAsc4.Size = new Size(47, 16);
            this.checkedAsc4.TabIndex = 2;
            this.checkedAsc4.TabStop = true;
            this.checkedAsc4.Text = "升序";
            this.checkedAsc4.UseVisualStyleBackColor = true;
            // 
            // checkedSort4
            // 
            this.checkedSort4.AutoSize = true;
            this.checkedSort4.Location = new Point(3, 29);
            this.checkedSort4.Name = "checkedSort4";
            this.checkedSort4.Size = new Size(47, 16);
            this.checkedSort4.TabIndex = 3;
            this.checkedSort4.Text = "降序";
            this.checkedSort4.UseVisualStyleBackColor = true;
            // 
            // frmSort
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(325, 260);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "frmSort";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "排序";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The first key has no 无 entry, so a column is always chosen for it when any is visible.
        /// Hidden columns are left out of all four lists.
        /// </summary>
        private void setsort1(DataGridViewColumnCollection DataCols)
        {
            List<SortCol> sc = new List<SortCol>();
            for (int i = 0; i < DataCols.Count; i++)
            {
                if (DataCols[i].Visible)
                {
                    SortCol sc1 = new SortCol { valueMember = DataCols[i].DataPropertyName, textMember = DataCols[i].HeaderText };
                    sc.Add(sc1);
                }
            }

            cbx1.DataSource = sc;
            cbx1.DisplayMember = "textMember";
            cbx1.ValueMember = "valueMember";
        }

        private void setsort2(DataGridViewColumnCollection DataCols)
        {
            List<SortCol> sc = new List<SortCol>();
            // Entry 0 has an empty value, which the handlers and the OK button treat as no key at
            // this level.
            SortCol sc0 = new SortCol { valueMember = "", textMember = "无" };
            sc.Add(sc0);
            for (int i = 0; i < DataCols.Count; i++)
            {
                if (DataCols[i].Visible)
                {
                    SortCol sc1 = new SortCol { valueMember = DataCols[i].DataPropertyName, textMember = DataCols[i].HeaderText };
                    sc.Add(sc1);
                }
            }

            cbx2.DataSource = sc;
            cbx2.DisplayMember = "textMember";
            cbx2.ValueMember = "valueMember";
        }

        /// <summary>
        /// Each box gets its own new list, because two boxes bound to the same list object would
        /// share one selection through the form's binding context.
        /// </summary>
        private void setsort3(DataGridViewColumnCollection DataCols)
        {
            List<SortCol> sc = new List<SortCol>();
            SortCol sc0 = new SortCol { valueMember = "", textMember = "无" };
            sc.Add(sc0);
            for (int i = 0; i < DataCols.Count; i++)
            {
                if (DataCols[i].Visible)
                {
                    SortCol sc1 = new SortCol { valueMember = DataCols[i].DataPropertyName, textMember = DataCols[i].HeaderText };
                    sc.Add(sc1);
                }
            }

            cbx3.DataSource = sc;
            cbx3.DisplayMember = "textMember";
            cbx3.ValueMember = "valueMember";
        }

        private void setsort4(DataGridViewColumnCollection DataCols)
        {
            List<SortCol> sc = new List<SortCol>();
            SortCol sc0 = new SortCol { valueMember = "", textMember = "无" };
            sc.Add(sc0);
            for (int i = 0; i < DataCols.Count; i++)
            {
                if (DataCols[i].Visible)
                {
                    SortCol sc1 = new SortCol { valueMember = DataCols[i].DataPropertyName, textMember = DataCols[i].HeaderText };
                    sc.Add(sc1);
                }
            }

            cbx4.DataSource = sc;
            cbx4.DisplayMember = "textMember";
            cbx4.ValueMember = "valueMember";
        }

        /// <summary>
        /// Wired to the Cancel button; it clears the result so the caller applies no sort.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SortColumn = "";
            this.Close();
        }

        private void cbx2_SelectedValueChanged(object sender, EventArgs e)
        {
            // This only ever enables: picking 无 again later leaves cbx3 enabled, and OK then skips
            // its empty value.
            if (loadFormPara) if (cbx2.SelectedValue.ToString() != "") cbx3.Enabled = true;
        }

        private void cbx3_SelectedValueChanged(object sender, EventArgs e)
        {
            // Same rule one level down: a real column in cbx3 enables cbx4.
            if (loadFormPara) if (cbx3.SelectedValue.ToString() != "") cbx4.Enabled = true;
        }

        /// <summary>
        /// Builds a comma-separated list of column names, each optionally followed by desc.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            string str = "";
            // Concatenating the object adds nothing if SelectedValue is null, which happens when
            // no column is visible.
            str += cbx1.SelectedValue;
            if (checkedSort1.Checked) str += " desc";

            // The first key is never bracketed; every later key is bracketed, so two keys give
            // e.g. "Name desc,[Age]".
            if (cbx2.SelectedValue.ToString() != "")
            {
                str += ",["+ cbx2.SelectedValue + "]";
                if(checkedSort2.Checked) str += " desc";
            }

            // cbx3 and cbx4 are read only while enabled, so a selection in a disabled box is
            // ignored.
            if (cbx3.Enabled)
            {
                if(cbx3.SelectedValue.ToString() != "") 
                { 
                    str += ",["+ cbx3.SelectedValue + "]";
                    if(checkedSort3.Checked) str += " desc";
                } 
            }

            if (cbx4.Enabled)
            {
                if (cbx4.SelectedValue.ToString() != "")
                {
                    str += ",["+ cbx4.SelectedValue + "]";
                    if(checkedSort4.Checked) str += " desc";
                }
            }

            // Keys Price ascending, Qty descending and Date ascending give "Price,[Qty]
            // desc,[Date]".
            SortColumn = str;
            this.Close();
        }
    }
}
