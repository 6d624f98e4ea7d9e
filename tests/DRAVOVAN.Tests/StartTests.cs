/*
 * Tests the LoadData start window: its title, and that the picture and both labels sit on panel_0.
 * With no licence files, the enter picture stays enabled, and clicking it opens frmHao showing the
 * machine code that DataQuery returns. Its Shown step opens an INCDATA dialog listing the program
 * folder's text files, which must include notes.txt and leave out log.txt.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DRAVOVAN.Tests
{
    public class StartTests : FormsTest
    {
        [Fact]
        public void TheStartWindowIsBuiltAndEnterStaysEnabledWithoutLicenceFiles()
        {
            LoadData form = new LoadData();
            Assert.Equal("客运票面验证系统", form.Text);
            Panel panel = Find<Panel>(form, "panel_0");
            Assert.Same(panel, Find<PictureBox>(form, "pictureBox_0").Parent);
            Assert.Same(panel, Find<Label>(form, "label_0").Parent);
            Assert.Same(panel, Find<Label>(form, "label_1").Parent);

            using (new Dialogs())
            {
                ReportingErrors(form.Show);
            }

            Assert.True(form.Visible);
            Assert.True(Find<PictureBox>(form, "pictureBox_0").Enabled);
        }

        [Fact]
        public void EnterWithoutLicenceFilesOpensTheRegistrationWithTheMachineCode()
        {
            LoadData form = new LoadData();
            string shownCode = null;
            // The answer casts the dialog to frmHao and only copies txtCode's text; Dialogs then
            // closes the box.
            using (new Dialogs(delegate(Form dialog) { shownCode = Find<TextBox>((frmHao)dialog, "txtCode").Text; }))
            {
                Raise(Find<PictureBox>(form, "pictureBox_0"), "OnClick");
            }

            Assert.Equal(new DataQuery().GetMachineCode(), shownCode);
        }

        [Fact]
        public void ShownListsTheTextFilesOfTheProgramFolderButNotTheLog()
        {
            string notes = Path.Combine(Application.StartupPath, "notes.txt");
            string log = Path.Combine(Application.StartupPath, "log.txt");
            // One file to be listed and one to be left out, both made in the program folder and
            // deleted in the finally block.
            File.WriteAllText(notes, "");
            File.WriteAllText(log, "");
            DataTable listed = null;
            try
            {
                using (new Dialogs(delegate(Form dialog) { listed = (DataTable)Find<DataGridView>((INCDATA)dialog, "dgvFiles").DataSource; }))
                {
                    // OnShown is raised on a LoadData that is never shown, so only its Shown step
                    // runs.
                    Raise(new LoadData(), "OnShown");
                }
            }
            finally
            {
                File.Delete(notes);
                File.Delete(log);
            }

            string[] names = listed.Rows.Cast<DataRow>().Select(row => (string)row["txt"]).ToArray();
            Assert.Contains(names, name => name.EndsWith("notes.txt"));
            Assert.DoesNotContain(names, name => name.Contains("log.txt"));
        }
    }
}
