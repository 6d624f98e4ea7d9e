/*
 * Tests for DataCon's key/value settings, statement batches, combo filling, number and date
 * checks, and user-name lookup. xUnit builds a new instance for each test, so each test gets its
 * own FreshFolder and DataCon.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using BRANOLIN;
using Xunit;

namespace DRAVOVAN.Tests
{
    public class DataConTests : IDisposable
    {
        private readonly FreshFolder folder = new FreshFolder();
        /// <summary>
        /// Declared after folder, so it is created after the folder. The constructor then makes
        /// PE_KEYVALUE without IF NOT EXISTS, which works only because each test starts without
        /// that table.
        /// </summary>
        private readonly DataCon con = new DataCon();

        public DataConTests()
        {
            con.ExecSql("CREATE TABLE PE_KEYVALUE (KEYNAME TEXT, KEYVALUE TEXT, KEYDESC TEXT)");
        }

        public void Dispose()
        {
            folder.Dispose();
        }

        [Fact]
        public void ASettingWithDescriptionIsInsertedThenUpdatedAndTheShortFormOnlyUpdates()
        {
            // Names are stored in upper case, as the UNIT row further down shows, so Port and port
            // are one setting: the second call updates the row the first one inserted, which
            // leaves a single row.
            con.setKeyValue("Port", "80", "web");
            con.setKeyValue("port", "81", "web");
            Assert.Equal("81", con.getstrKeyValue("PORT"));
            Assert.Equal(1, con.SelectData("select * from pe_keyvalue").Rows.Count);

            // The two-argument form only updates: Port becomes 82, while Missing has no row, so it
            // is not added and reads back as empty.
            con.setKeyValue("Port", "82");
            con.setKeyValue("Missing", "5");
            Assert.Equal("82", con.getstrKeyValue("port"));
            Assert.Equal("", con.getstrKeyValue("missing"));
        }

        [Fact]
        public void AMissingOrEmptyNumberSettingCountsAsOne()
        {
            // getKeyValue returns 1 for a name that is missing or whose value is empty; only a
            // stored number such as 7 comes back as itself.
            con.setKeyValue("Empty", "", "");
            con.setKeyValue("Copies", "7", "");
            Assert.Equal(1, con.getKeyValue("missing"));
            Assert.Equal(1, con.getKeyValue("empty"));
            Assert.Equal(7, con.getKeyValue("copies"));
        }

        [Fact]
        public void StatementsAreCommittedTogetherOrNotAtAll()
        {
            // A batch that succeeds returns 100. One that fails returns -1, shows exactly one
            // message box and rolls back the whole batch, so C, inserted before the failing
            // statement, is not kept.
            Assert.Equal(100, con.ExecSql(new[] {
                "INSERT INTO PE_KEYVALUE (KEYNAME,KEYVALUE) VALUES ('A','1')",
                "INSERT INTO PE_KEYVALUE (KEYNAME,KEYVALUE) VALUES ('B','2')" }));
            using (Dialogs shown = new Dialogs())
            {
                Assert.Equal(-1, con.ExecSql(new[] {
                    "INSERT INTO PE_KEYVALUE (KEYNAME,KEYVALUE) VALUES ('C','3')",
                    "INSERT INTO NO_SUCH_TABLE VALUES (1)" }));
                Assert.Single(shown.Seen);
            }
            Assert.Equal("2", con.getstrKeyValue("b"));
            Assert.Equal("", con.getstrKeyValue("c"));
        }

        [Fact]
        public void AFailedStatementLeavesTheDatabaseFreeForTheNextWrite()
        {
            // The single-statement form throws instead of showing a dialog. After both kinds of
            // failure the next write must still succeed, so neither failure may leave a
            // transaction or lock open.
            Assert.ThrowsAny<Exception>(() => con.ExecSql("INSERT INTO NO_SUCH_TABLE VALUES (1)"));
            using (new Dialogs())
            {
                Assert.Equal(-1, con.ExecSql(new[] { "INSERT INTO NO_SUCH_TABLE VALUES (1)" }));
            }
            con.setKeyValue("Port", "80", "web");
            Assert.Equal("80", con.getstrKeyValue("port"));
        }

        [Fact]
        public void AComboWithoutRowsGetsTheFallbackEntryAndTheTagComesLast()
        {
            ComboBox box = new ComboBox();
            // With no rows, the combo gets a default entry 瓶/瓶 followed by the tag 全部 as both text
            // and value; with rows and an empty tag, only the rows appear.
            con.FillComBox(box, "select keyname, keyvalue from pe_keyvalue", "全部");
            DataTable entries = (DataTable)box.DataSource;
            Assert.Equal(new object[] { "瓶", "瓶" }, entries.Rows[0].ItemArray);
            Assert.Equal(new object[] { "全部", "全部" }, entries.Rows[1].ItemArray);

            con.setKeyValue("Unit", "箱", "");
            con.FillComBox(box, "select keyname, keyvalue from pe_keyvalue", "");
            entries = (DataTable)box.DataSource;
            Assert.Equal(new object[] { "UNIT", "箱" }, entries.Rows[0].ItemArray);
            Assert.Equal(1, entries.Rows.Count);
        }

        [Fact]
        public void NumbersAndDatesAreRecognised()
        {
            Assert.True(con.isInt("42"));
            // 3000000000 is above Int32's maximum of 2147483647, so isInt rejects it; 2024-02-31
            // is not a real date, so isDateTime rejects it.
            Assert.False(con.isInt("3000000000"));
            Assert.False(con.isInt("4.2"));
            Assert.True(con.isDouble("4.5"));
            Assert.False(con.isDouble("four"));
            Assert.True(con.isDateTime("2024-01-31"));
            Assert.False(con.isDateTime("2024-02-31"));
        }

        [Fact]
        public void TheUserNameNeedsBothFilesInTheProgramFolder()
        {
            // getUserName reads SUSERNAME from Login.XML only when XP.XML also exists in the
            // program folder; with Login.XML alone it returns empty.
            string xp = Path.Combine(Application.StartupPath, "XP.XML");
            string login = Path.Combine(Application.StartupPath, "Login.XML");
            DataSet info = new DataSet();
            info.Tables.Add("LoginInfo").Columns.Add("SUSERNAME");
            info.Tables[0].Rows.Add("zhang");
            info.WriteXml(login, XmlWriteMode.WriteSchema);
            try
            {
                Assert.Equal("", con.getUserName());
                File.WriteAllText(xp, "<XP />");
                Assert.Equal("zhang", con.getUserName());
            }
            finally
            {
                // Deleted in finally because the program folder is not one of the fresh folders,
                // and leftover files would change later runs.
                File.Delete(xp);
                File.Delete(login);
            }
        }
    }
}
