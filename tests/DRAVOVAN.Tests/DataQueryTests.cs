/*
 * Tests for DataQuery: SQLite reads, open-form lookup, settings, the DES round trip, gzip and the
 * machine code. Tests that write files either use a FreshFolder or remove their files from the
 * program folder in finally.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BRANOLIN;
using Xunit;

namespace DRAVOVAN.Tests
{
    public class DataQueryTests : FormsTest
    {
        private readonly DataQuery query = new DataQuery();

        [Fact]
        public void AQueryReadsTheRowsOfADatabaseFileInTheProgramFolder()
        {
            // DataCon writes xerpc.db in the current directory, while GetDsFormSql looks in the
            // program folder, so the current directory is switched there for the test and restored
            // afterwards.
            string previous = Directory.GetCurrentDirectory();
            string file = Path.Combine(Application.StartupPath, "xerpc.db");
            Directory.SetCurrentDirectory(Application.StartupPath);
            try
            {
                // Deleted first, so that rows left by an earlier run do not add to the count.
                File.Delete(file);
                DataCon con = new DataCon();
                con.ExecSql(new[] { "CREATE TABLE BATCH (PCNO TEXT, QTY INTEGER)", "INSERT INTO BATCH VALUES ('P1', 3)", "INSERT INTO BATCH VALUES ('P2', 5)" });

                System.Data.DataTable rows = query.GetDsFormSql("select pcno, qty from batch order by pcno", "xerpc.db");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("P2", rows.Rows[1]["pcno"]);
                // SQLite returns INTEGER columns as Int64, hence 5L rather than 5.
                Assert.Equal(5L, rows.Rows[1]["qty"]);
                // No matching rows gives an empty table, not null.
                Assert.Equal(0, query.GetDsFormSql("select pcno from batch where qty > 9", "xerpc.db").Rows.Count);
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
                File.Delete(file);
            }
        }

        [Fact]
        public void AnOpenFormIsFoundByName()
        {
            Form form = new Form { Name = "找相同" };
            form.Show();
            Assert.True(query.CheckForms("找相同"));
            // Once closed, the form leaves Application.OpenForms, so the same name is no longer
            // found.
            form.Close();
            Assert.False(query.FormExist("找相同"));
        }

        [Fact]
        public void ASettingIsWrittenAndReadBackInAFreshFolder()
        {
            using (new FreshFolder())
            {
                // Nothing is stored yet in a fresh folder, so an unknown name reads as empty. A
                // second SetConfig replaces the first value, and names match regardless of case.
                Assert.Equal("", query.ReadConfig("username"));
                query.SetConfig("username", "zhang");
                query.SetConfig("username", "li");
                Assert.Equal("li", query.ReadConfig("username"));
                Assert.Equal("li", query.ReadUserSetting("USERNAME"));
            }
        }

        [Fact]
        public void EncryptedTextComesBackOnlyWithItsKey()
        {
            string secret = query.Encrypt("2026-12-31", "key-1");
            Assert.NotEqual("2026-12-31", secret);
            Assert.Equal("2026-12-31", query.Decrypt(secret, "key-1", Encoding.Default));

            // A wrong key either fails the padding check and throws CryptographicException, or
            // yields other text; either way the plaintext is not recovered.
            string other = null;
            try
            {
                other = query.Decrypt(secret, "key-2", Encoding.Default);
            }
            catch (CryptographicException)
            {
            }
            Assert.NotEqual("2026-12-31", other);
        }

        [Fact]
        public void AGzipFileIsDecompressed()
        {
            using (new FreshFolder())
            {
                // The GZipStream must be disposed before decompressing, so that its footer is
                // written to data.gz.
                using (GZipStream zip = new GZipStream(File.Create("data.gz"), CompressionMode.Compress))
                {
                    byte[] text = Encoding.UTF8.GetBytes("配置单 1\n配置单 2");
                    zip.Write(text, 0, text.Length);
                }
                query.DecompressFile("data.gz", "data.txt");
                Assert.Equal("配置单 1\n配置单 2", File.ReadAllText("data.txt"));
            }
        }

        [Fact]
        public void TheMachineCodeIsTheSameOnEveryCall()
        {
            string code = query.GetMachineCode();
            // An MD5 hash is 16 bytes, which becomes 32 hex digits once BitConverter's dashes are
            // removed.
            Assert.Equal(32, code.Length);
            Assert.Equal(code, new DataQuery().GetMachineCode());
        }
    }
}
