/*
 * Tests the program's windows by building a form, showing it through ReportingErrors so that an
 * exception from its Load is returned rather than thrown, and clicking controls found by name or
 * read from private fields. Message boxes and dialogs are answered by a Dialogs object that lives
 * around the click that opens them, and its Seen list records which ones appeared. Tests that
 * touch files either work inside a FreshFolder or delete, in a finally block, what they made in
 * the program folder. WriteExport supplies the ~OutData.ntb export that the main and detail
 * windows load, and the FormsTest base disposes every form a test leaves open.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Networking;
using Xunit;

namespace DRAVOVAN.Tests
{
    public class FormsTests : FormsTest
    {
        /// <summary>
        /// Writes ~OutData.ntb into the working folder as the export makes it: the DataSet's XML
        /// with its schema, DES-encrypted with the unpacker's key, then gzipped.
        /// </summary>
        private static void WriteExport(DataSet data)
        {
            // The stream order fixes the file format: the XML passes through the DES encryptor
            // first and its output is then gzipped, so a reader must decompress before decrypting.
            // Unpacker.Key serves as both key and IV. Disposal runs in reverse, so the final
            // cipher block is flushed into the gzip stream before the gzip footer and the file are
            // closed.
            using (FileStream file = File.Create("~OutData.ntb"))
            using (GZipStream zip = new GZipStream(file, CompressionMode.Compress))
            using (DES des = DES.Create())
            using (CryptoStream cipher = new CryptoStream(zip, des.CreateEncryptor(Unpacker.Key, Unpacker.Key), CryptoStreamMode.Write))
            {
                // WriteSchema stores the column types with the data, so reading the export back
                // with ReadXml gives qty as int, not text.
                data.WriteXml(cipher, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Two rows in a table named Detail; the detail window test expects them back as the
        /// tab-joined lines 螺丝\t12 and 垫片\t3.
        /// </summary>
        private static DataSet Detail()
        {
            DataSet data = new DataSet();
            DataTable table = data.Tables.Add("Detail");
            table.Columns.Add("item");
            table.Columns.Add("qty", typeof(int));
            table.Rows.Add("螺丝", 12);
            table.Rows.Add("垫片", 3);
            return data;
        }

        [Fact]
        public void EachButtonOfTheMainWindowOpensItsForm()
        {
            // The export is the only file in the fresh working folder, and the detail window reads
            // it from there when its button is clicked.
            using (new FreshFolder())
            {
                WriteExport(Detail());
                frm110 main = new frm110();
                main.Show();
                // The error that ReportingErrors returns is discarded here; only the visibility
                // asserts below decide the test.
                ReportingErrors(Find<Button>(main, "btnQRForm").PerformClick);
                Find<Button>(main, "btnPZDetail").PerformClick();
                // With a predicate, Assert.Single requires exactly one open form of each type to
                // be visible.
                Assert.Single(Application.OpenForms.OfType<QRForm>(), form => form.Visible);
                Assert.Single(Application.OpenForms.OfType<frmPZDetail>(), form => form.Visible);
            }
        }

        [Fact]
        public void GeneratingWithoutABatchNumberIsRefusedAndMakesNoCodes()
        {
            QRForm form = new QRForm("E001", "20260101");
            ReportingErrors(form.Show);
            // Dialogs has no answer here and simply closes each modal box, so Seen counts the
            // message boxes raised by btnCreate: exactly one.
            using (Dialogs shown = new Dialogs())
            {
                Find<Button>(form, "btnCreate").PerformClick();
                Assert.Single(shown.Seen);
            }
            // A DataSource that is still null shows that no codes were put into the grid.
            Assert.Null(Find<DataGridView>(form, "dgData").DataSource);
        }

        [Fact]
        public void TheEmployeeButtonOpensTheBatchWindowOnlyForAnEmployeeCode()
        {
            // An empty first argument is the missing employee code; clicking btnQr must then open
            // no PcQrCodeForm at all, visible or not.
            QRForm withoutCode = new QRForm("", "20260101");
            ReportingErrors(withoutCode.Show);
            Find<Button>(withoutCode, "btnQr").PerformClick();
            Assert.Empty(Application.OpenForms.OfType<PcQrCodeForm>());

            QRForm withCode = new QRForm("E001", "20260101");
            ReportingErrors(withCode.Show);
            ReportingErrors(Find<Button>(withCode, "btnQr").PerformClick);
            Assert.Single(Application.OpenForms.OfType<PcQrCodeForm>(), form => form.Visible);
        }

        /// <summary>
        /// Three rows in the order B1, A1, A2; the two A rows differ only in pqty, so a two-key
        /// sort changes both the position of B and the order of the A rows.
        /// </summary>
        private static DataTable Batches(PcQrCodeForm form)
        {
            DataTable table = new DataTable();
            table.Columns.Add("pcno");
            table.Columns.Add("pqty", typeof(int));
            table.Rows.Add("B", 1);
            table.Rows.Add("A", 1);
            table.Rows.Add("A", 2);
            // Binding a DataTable binds its DefaultView, so a sort that the form applies through
            // the grid shows up in table.DefaultView, which Order reads.
            Field<DataGridView>(form, "dgv").DataSource = table;
            return table;
        }

        private static string Order(DataTable table)
        {
            // Reads the rows in view order, not table order, joining pcno and pqty; the unsorted
            // table gives "B1 A1 A2".
            return string.Join(" ", table.DefaultView.Cast<DataRowView>().Select(row => row["pcno"] + "" + row["pqty"]));
        }

        [Fact]
        public void SortingTheBatchesByTwoKeysOrdersTheirViewByBoth()
        {
            PcQrCodeForm form = new PcQrCodeForm("E001", "batches.db", "2026");
            ReportingErrors(form.Show);
            DataTable table = Batches(form);
            // The answer fills the sort dialog with pcno as the first key and pqty as the second,
            // picks checkedSort2 and confirms; the expected "A2 A1 B1" puts A before B and, within
            // A, pqty 2 before 1.
            using (new Dialogs(delegate(Form dialog)
            {
                Find<ComboBox>(dialog, "cbx1").SelectedValue = "pcno";
                Find<ComboBox>(dialog, "cbx2").SelectedValue = "pqty";
                Find<RadioButton>(dialog, "checkedSort2").Checked = true;
                Find<Button>(dialog, "buttonOK").PerformClick();
            }))
            {
                // A ToolStripMenuItem is not a Control, so Controls.Find cannot reach it and the
                // private field is read instead.
                Field<ToolStripMenuItem>(form, "menuSort").PerformClick();
            }
            Assert.Equal("A2 A1 B1", Order(table));
        }

        [Fact]
        public void CancellingTheSortLeavesTheBatchesUnsorted()
        {
            PcQrCodeForm form = new PcQrCodeForm("E001", "batches.db", "2026");
            ReportingErrors(form.Show);
            DataTable table = Batches(form);
            // After Cancel, DefaultView.Sort must still be empty, so the view keeps the insertion
            // order B1 A1 A2.
            using (new Dialogs(delegate(Form dialog) { Find<Button>(dialog, "buttonCancel").PerformClick(); }))
            {
                Field<ToolStripMenuItem>(form, "menuSort").PerformClick();
            }
            Assert.Equal("", table.DefaultView.Sort);
            Assert.Equal("B1 A1 A2", Order(table));
        }

        [Fact]
        public void WhileABatchIsBeingDeletedItsButtonsAreDisabled()
        {
            PcQrCodeForm form = new PcQrCodeForm("E001", "batches.db", "2026");
            ReportingErrors(form.Show);
            Batches(form);
            // The delete click works on the first grid row, so its cells 0, 3 and 4 are filled
            // before it.
            DataGridViewRow row = Field<DataGridView>(form, "dgv").Rows[0];
            row.Cells[0].Value = "B";
            row.Cells[3].Value = "2026-01-01";
            row.Cells[4].Value = "未打印";
            Button delete = Field<Button>(form, "btn_batdel");
            System.ComponentModel.BackgroundWorker worker = Field<System.ComponentModel.BackgroundWorker>(form, "bgwDelete");
            bool startedWithButtonsDisabled;
            try
            {
                // Each message box is answered with its first button, so the delete goes ahead and
                // bgwDelete starts.
                using (new Dialogs(delegate(Form dialog) { dialog.Controls.OfType<Button>().First().PerformClick(); }))
                {
                    delete.PerformClick();
                    // Read straight after the click, while the worker is still busy: delete,
                    // upload and query must all be disabled then.
                    startedWithButtonsDisabled = worker.IsBusy && !(delete.Enabled || Field<Button>(form, "btnUpload").Enabled || Field<Button>(form, "Button_query").Enabled);
                    while (worker.IsBusy) Application.DoEvents();
                }
            }
            finally
            {
                // batches.db is made in the program folder, not in a FreshFolder, so it is removed
                // even when a dialog or an assert fails.
                File.Delete(Path.Combine(Application.StartupPath, "batches.db"));
            }
            Assert.True(startedWithButtonsDisabled);
            // The button is enabled again only because the DoEvents loop let the worker's
            // completion run on this thread; without that pumping IsBusy would stay true.
            Assert.True(delete.Enabled);
        }

        /// <summary>
        /// Opens the batch window and, when its backup link is shown, clicks it and answers each
        /// message box with its first button (是, then OK). Returns the captions of those boxes.
        /// </summary>
        private static string[] Backup(PcQrCodeForm form)
        {
            // Null means the batch window's Load raised no exception.
            Assert.Null(ReportingErrors(form.Show));
            Label link = Field<Label>(form, "lbl_maxnum");
            // A hidden lbl_maxnum means no backup is offered; callers treat null as that case.
            if (!link.Visible) return null;
            using (Dialogs shown = new Dialogs(delegate(Form dialog) { dialog.Controls.OfType<Button>().First().PerformClick(); }))
            {
                // A Label has no PerformClick, so its protected OnClick is invoked as a user click
                // would.
                Raise(link, "OnClick");
                // The captions are read while the Dialogs object still lives, in the order the
                // boxes appeared.
                return shown.Seen.Select(dialog => dialog.Text).ToArray();
            }
        }

        [Fact]
        public void ALargeDatabaseOffersABackupThatIsMadeOncePerDay()
        {
            // The file at QRForm.mindbname is made 501 MiB so the batch window offers the backup,
            // and later 1 MiB so it does not; qrcode.db gets three known bytes so the copy can be
            // compared.
            string large = Path.Combine(Application.StartupPath, QRForm.mindbname);
            string database = Path.Combine(Application.StartupPath, "qrcode.db");
            // The expected copy is named from today's date in yyyyMMdd form plus qrcode.dbb, so a
            // second backup on the same day targets the same file.
            string backup = Path.Combine(Application.StartupPath, DateTime.Now.ToString("yyyyMMdd") + "qrcode.dbb");
            try
            {
                using (FileStream file = File.Create(large)) file.SetLength(501L * 1024 * 1024);
                File.WriteAllBytes(database, new byte[] { 1, 2, 3 });

                PcQrCodeForm first = new PcQrCodeForm("E001", "batches.db", "2026");
                // First backup of the day: two boxes appear, the copy holds 1, 2, 3, and the batch
                // window is no longer visible.
                Assert.Equal(new[] { "系统提示", "提示信息" }, Backup(first));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(backup));
                Assert.False(first.Visible);

                // qrcode.db now holds one byte; a second backup the same day must leave the copy
                // at 1, 2, 3, show a second box with an empty caption and keep the window open.
                File.WriteAllBytes(database, new byte[] { 4 });
                PcQrCodeForm second = new PcQrCodeForm("E001", "batches.db", "2026");
                Assert.Equal(new[] { "系统提示", "" }, Backup(second));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(backup));
                Assert.True(second.Visible);

                using (FileStream file = File.OpenWrite(large)) file.SetLength(1024 * 1024);
                Assert.Null(Backup(new PcQrCodeForm("E001", "batches.db", "2026")));
            }
            finally
            {
                // All three files live in the program folder, so they are deleted here even when
                // an assert fails.
                File.Delete(large);
                File.Delete(database);
                File.Delete(backup);
            }
        }

        [Fact]
        public void TheDetailWindowShowsTheExportedRowsOneLineEach()
        {
            using (new FreshFolder())
            {
                WriteExport(Detail());
                frmPZDetail form = new frmPZDetail();
                Assert.Null(ReportingErrors(form.Show));
                // Each exported row becomes one line, with item and qty joined by a tab.
                Assert.Equal(new[] { "螺丝\t12", "垫片\t3" }, Field<RichTextBox>(form, "rtxp").Lines);
                // Loading the export leaves no other file in the folder, and ~OutData.ntb itself
                // stays.
                Assert.Equal(new[] { "~OutData.ntb" }, Directory.GetFiles(".").Select(Path.GetFileName));
            }
        }

        [Fact]
        public void WithoutTheExportTheDetailWindowReportsTheMissingFile()
        {
            using (new FreshFolder())
            {
                // With no export in the fresh folder, the FileNotFoundException from Load reaches
                // the thread exception handler and comes back as a value.
                Exception error = ReportingErrors(new frmPZDetail().Show);
                Assert.IsType<FileNotFoundException>(error);
                Assert.Contains("~OutData.ntb", error.Message);
            }
        }

        [Fact]
        public void TheBatchConfirmationIsSetByOkAndClearedByCancel()
        {
            using (new Dialogs(delegate(Form dialog) { Find<Button>(dialog, "btnOK").PerformClick(); }))
            {
                new QRinput("P1", "batches.db", "E001").ShowDialog();
            }
            // isconfirm is static, so it outlives the dialog; OK must set it, and the second
            // dialog's Cancel must clear it again.
            Assert.True(QRinput.isconfirm);

            using (new Dialogs(delegate(Form dialog) { Find<Button>(dialog, "btnCancel").PerformClick(); }))
            {
                new QRinput("P1", "batches.db", "E001").ShowDialog();
            }
            Assert.False(QRinput.isconfirm);
        }
    }
}
