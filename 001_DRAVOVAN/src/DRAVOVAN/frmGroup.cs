/*
 * Lets the user pick one of four fixed columns of the DataView passed to the constructor, then
 * lists each distinct value of that column with its row count. Clicking a row of that list fills
 * the lower grid with the rows holding that value. Load binds the column choices before any
 * grouping can run, and grouping, counting and details all read the combo box's current
 * SelectedValue and the shared dataView. Both grids number their row headers by painting over
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Metadata;
using Native;

namespace DRAVOVAN
{
    public class frmGroup : Form
    {
        private IContainer components;
        private GroupBox grpColumn;
        private ComboBox cboColumn;
        private DataGridView dgvGroup;
        private Button btnGroup;
        private Button btnClose;
        private DataGridView dgvDetail;
        /// <summary>
        /// Holds the caller's view by reference, so each ToTable call below takes a fresh snapshot
        /// of whatever rows the view exposes at that moment.
        /// </summary>
        private DataView dataView;

        public frmGroup(DataView dataView)
        {
            InitializeComponent();
            this.dataView = dataView;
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
            if (!ProcessMemory.TryDecryptSegment(396))
                return;

            ComponentResourceManager resources = new ComponentResourceManager(Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(33554453)));
            grpColumn = new GroupBox();
            cboColumn = new ComboBox();
            dgvGroup = new DataGridView();
            btnGroup = new Button();
            btnClose = new Button();
            dgvDetail = new DataGridView();
            grpColumn.SuspendLayout();
            ((ISupportInitialize)dgvGroup).BeginInit();
            ((ISupportInitialize)dgvDetail).BeginInit();
            SuspendLayout();

            grpColumn.Controls.Add(cboColumn);
            grpColumn.Font = new Font(ProcessMemory.DecryptSegmentText(49998), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            grpColumn.Location = new Point(6, 6);
            grpColumn.Name = ProcessMemory.DecryptSegmentText(50006);
            grpColumn.Size = new Size(183, 55);
            grpColumn.TabIndex = 0;
            grpColumn.TabStop = false;
            grpColumn.Text = ProcessMemory.DecryptSegmentText(50028);

            cboColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            cboColumn.Font = new Font(ProcessMemory.DecryptSegmentText(50040), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            cboColumn.FormattingEnabled = true;
            cboColumn.Location = new Point(7, 21);
            cboColumn.Name = ProcessMemory.DecryptSegmentText(50048);
            cboColumn.Size = new Size(159, 22);
            cboColumn.TabIndex = 0;

            dgvGroup.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvGroup.Location = new Point(3, 80);
            dgvGroup.Name = ProcessMemory.DecryptSegmentText(50070);
            dgvGroup.RowTemplate.Height = 23;
            dgvGroup.Size = new Size(475, 170);
            dgvGroup.TabIndex = 1;
            dgvGroup.CellMouseUp += dgvGroup_CellMouseUp;
            dgvGroup.CellPainting += dgvGroup_CellPainting;

            btnGroup.Font = new Font(ProcessMemory.DecryptSegmentText(50100), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnGroup.Location = new Point(247, 18);
            btnGroup.Name = ProcessMemory.DecryptSegmentText(50108);
            btnGroup.Size = new Size(90, 29);
            btnGroup.TabIndex = 2;
            btnGroup.Text = ProcessMemory.DecryptSegmentText(50126);
            btnGroup.UseVisualStyleBackColor = true;
            btnGroup.Click += btnGroup_Click;

            btnClose.Font = new Font(ProcessMemory.DecryptSegmentText(50138), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnClose.Location = new Point(370, 18);
            btnClose.Name = ProcessMemory.DecryptSegmentText(50146);
            btnClose.Size = new Size(90, 29);
            btnClose.TabIndex = 3;
            btnClose.Text = ProcessMemory.DecryptSegmentText(50164);
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;

            dgvDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvDetail.Location = new Point(3, 256);
            dgvDetail.Name = ProcessMemory.DecryptSegmentText(50176);
            dgvDetail.RowTemplate.Height = 23;
            dgvDetail.Size = new Size(475, 229);
            dgvDetail.TabIndex = 4;
            dgvDetail.CellPainting += dgvDetail_CellPainting;

            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(482, 491);
            Controls.Add(dgvDetail);
            Controls.Add(btnClose);
            Controls.Add(btnGroup);
            Controls.Add(dgvGroup);
            Controls.Add(grpColumn);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject(ProcessMemory.DecryptSegmentText(50206));
            MaximizeBox = false;
            Name = ProcessMemory.DecryptSegmentText(50230);
            StartPosition = FormStartPosition.CenterScreen;
            Text = ProcessMemory.DecryptSegmentText(50250);
            Load += frmGroup_Load;
            grpColumn.ResumeLayout(false);
            ((ISupportInitialize)dgvGroup).EndInit();
            ((ISupportInitialize)dgvDetail).EndInit();
            ResumeLayout(false);
        }

        private void BindGroupColumns()
        {
            if (!ProcessMemory.TryDecryptSegment(404))
                return;

            // Each GroupCol pairs the column name used in filters with the text shown in the combo
            // box; four choices are offered.
            List<GroupCol> columns = new List<GroupCol>();
            columns.Add(new GroupCol { valueMember = ProcessMemory.DecryptSegmentText(50262), textMember = ProcessMemory.DecryptSegmentText(50274) });
            columns.Add(new GroupCol { valueMember = ProcessMemory.DecryptSegmentText(50288), textMember = ProcessMemory.DecryptSegmentText(50300) });
            columns.Add(new GroupCol { valueMember = ProcessMemory.DecryptSegmentText(50314), textMember = ProcessMemory.DecryptSegmentText(50326) });
            columns.Add(new GroupCol { valueMember = ProcessMemory.DecryptSegmentText(50344), textMember = ProcessMemory.DecryptSegmentText(50368) });
            // DisplayMember and ValueMember are set after DataSource, and SelectedValue comes from
            // whichever property ValueMember names.
            cboColumn.DataSource = columns;
            cboColumn.DisplayMember = ProcessMemory.DecryptSegmentText(50386);
            cboColumn.ValueMember = ProcessMemory.DecryptSegmentText(50410);
        }

        private void btnGroup_Click(object sender, EventArgs e)
        {
            if (ProcessMemory.TryDecryptSegment(408))
                return;

            Cursor = Cursors.WaitCursor;
            string column = cboColumn.SelectedValue.ToString();
            // ToTable with distinct set to true keeps one row per value of the chosen column.
            // Select with an empty filter then sorts those rows by that column, so source[0] below
            // is always that single column.
            DataRow[] distinctRows = dataView.ToTable(ProcessMemory.DecryptSegmentText(50436), true, new string[] { column }).Select("", column);
            DataTable table = new DataTable(ProcessMemory.DecryptSegmentText(50450));
            // CountRows copies and scans the whole view once per distinct value, so the cost grows
            // as distinct values times rows; for example, 1000 rows with 50 distinct values means
            // 50 copies and 50 scans. Views of 15000 rows or more get a message instead.
            if (dataView.Count < 15000)
            {
                table.Columns.Add(ProcessMemory.DecryptSegmentText(50460), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777219)));
                table.Columns.Add(ProcessMemory.DecryptSegmentText(50472), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777221)));
                foreach (DataRow source in distinctRows)
                {
                    DataRow row = table.NewRow();
                    row[ProcessMemory.DecryptSegmentText(50486)] = source[0].ToString();
                    // A DBNull value turns into an empty string here, which sends CountRows down
                    // its empty-value filter branch.
                    row[ProcessMemory.DecryptSegmentText(50498)] = CountRows(cboColumn.SelectedValue.ToString(), source[0].ToString());
                    table.Rows.Add(row);
                }
                // The grid binds through the table's DefaultView, so this sort decides the order
                // of the rows shown.
                table.DefaultView.Sort = ProcessMemory.DecryptSegmentText(50512);
                dgvGroup.DataSource = table;
                dgvGroup.ReadOnly = true;
                // The two widths, 310 and 85, add up to 395, which fits inside the 475-wide grid
                // beside its row header.
                dgvGroup.Columns[0].Width = 310;
                dgvGroup.Columns[0].HeaderText = ProcessMemory.DecryptSegmentText(50526);
                dgvGroup.Columns[1].Width = 85;
                dgvGroup.Columns[1].HeaderText = ProcessMemory.DecryptSegmentText(50538);
                // Automatic sort mode lets the user re-sort the counts by clicking the column
                // header.
                dgvGroup.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;
            }
            else
            {
                MessageBox.Show(this, ProcessMemory.DecryptSegmentText(50550), ProcessMemory.DecryptSegmentText(50604));
            }
            Cursor = Cursors.Arrow;
        }

        private int CountRows(string column, string value)
        {
            DataTable table = dataView.ToTable();
            string filter;
            // An empty value gets its own filter instead of an equality test with an empty string.
            // Quotes in the value are doubled so that it stays one literal of the filter text.
            if (value.Length > 0)
                filter = column + ProcessMemory.DecryptSegmentText(50612) + value.Replace("'", "''") + ProcessMemory.DecryptSegmentText(50620);
            else
                filter = column + ProcessMemory.DecryptSegmentText(50626);
            // Only the number of matches is used; the sort argument is left empty because the
            // order does not matter for a count.
            return table.Select(filter, "").Length;
        }

        private void dgvGroup_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!ProcessMemory.TryDecryptSegment(412))
                return;

            // A negative column index marks the row header cell, and header rows have a negative
            // row index, so only data-row headers are drawn here.
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                // The default parts are painted first so the number is drawn on top of them.
                // Setting Handled afterwards stops the grid from painting the cell again over the
                // number.
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                Rectangle bounds = e.CellBounds;
                bounds.Inflate(-2, -2);
                // e.RowIndex is zero-based, so the first row shows 1. The font made for each header
                // cell is released once the number is drawn.
                using (Font font = new Font(ProcessMemory.DecryptSegmentText(50646), 9f, FontStyle.Regular, GraphicsUnit.Point, 134))
                    TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), font, bounds, e.CellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                e.Handled = true;
            }
        }

        private void dgvGroup_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the column or row headers carry an index of -1 and are ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // The group value is read from the grid cell instead of the table, so the value
                // matches the row the user sees even after the grid has been re-sorted.
                ShowDetails(dgvGroup[0, e.RowIndex].Value.ToString());
            }
        }

        private void ShowDetails(string value)
        {
            if (!ProcessMemory.TryDecryptSegment(416))
                return;

            // The filter is built the same way as in CountRows, using the current combo selection
            // and the clicked group value.
            DataTable table = dataView.ToTable();
            string filter;
            if (value.Length > 0)
                filter = cboColumn.SelectedValue.ToString() + ProcessMemory.DecryptSegmentText(50654) + value.Replace("'", "''") + ProcessMemory.DecryptSegmentText(50662);
            else
                filter = cboColumn.SelectedValue.ToString() + ProcessMemory.DecryptSegmentText(50668);
            DataRow[] matches = table.Select(filter, "");
            // Clone copies only the schema, so details has the same columns in the same order.
            // This lets each field of a match be copied across by index.
            DataTable details = table.Clone();
            foreach (DataRow match in matches)
            {
                DataRow row = details.NewRow();
                for (int i = 0; i < details.Columns.Count; i++)
                {
                    row[i] = match[i];
                }
                details.Rows.Add(row);
            }
            // The view is expected to contain all eleven columns named below, because each header
            // is looked up by column name.
            dgvDetail.DataSource = details;
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50688)].HeaderText = ProcessMemory.DecryptSegmentText(50704);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50716)].HeaderText = ProcessMemory.DecryptSegmentText(50736);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50748)].HeaderText = ProcessMemory.DecryptSegmentText(50758);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50766)].HeaderText = ProcessMemory.DecryptSegmentText(50778);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50786)].HeaderText = ProcessMemory.DecryptSegmentText(50798);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50806)].HeaderText = ProcessMemory.DecryptSegmentText(50818);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50830)].HeaderText = ProcessMemory.DecryptSegmentText(50842);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50856)].HeaderText = ProcessMemory.DecryptSegmentText(50868);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50882)].HeaderText = ProcessMemory.DecryptSegmentText(50906);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50918)].HeaderText = ProcessMemory.DecryptSegmentText(50944);
            dgvDetail.Columns[ProcessMemory.DecryptSegmentText(50952)].HeaderText = ProcessMemory.DecryptSegmentText(50974);
        }

        private void dgvDetail_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!ProcessMemory.TryDecryptSegment(420))
                return;

            // Row headers are numbered the same way as in dgvGroup_CellPainting.
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                Rectangle bounds = e.CellBounds;
                bounds.Inflate(-2, -2);
                using (Font font = new Font(ProcessMemory.DecryptSegmentText(50984), 9f, FontStyle.Regular, GraphicsUnit.Point, 134))
                    TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), font, bounds, e.CellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                e.Handled = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmGroup_Load(object sender, EventArgs e)
        {
            BindGroupColumns();
        }

        /// <summary>
        /// Lets the combo box bind to a list of objects, with one property shown to the user and
        /// the other returned as the selected value.
        /// </summary>
        public class GroupCol
        {
            public string valueMember { get; set; }
            public string textMember { get; set; }
            public GroupCol() { }
        }
    }
}
